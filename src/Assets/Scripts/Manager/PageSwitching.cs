/*
 * Static helpers that switch direct children of a UI parent on or off, the parent given as an
 * object or found by name. Show activates the listed children and deactivates the rest, and Hide
 * inverts the list before calling Show. AddShow and AddHide change only matching children, and
 * SelectGameObject looks one up. Children whose names contain UIClickEvent, EventSystem or Main
 * Camera are never deactivated by Show or Hide.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PageSwitching : MonoBehaviour
{


    public static void Show(string ParentNode, string[] ShowNode)
    {
        // GameObject.Find returns only active objects, so the string overloads need the parent
        // active.
        foreach (Transform item in GameObject.Find(ParentNode).transform)
        {
            // Names must match exactly; the exempt names are matched as substrings on the next
            // branch.
            if (System.Array.IndexOf(ShowNode, item.name) > -1)
            {
                item.gameObject.SetActive(true);
            }
            else if (!item.name.Contains("UIClickEvent") && !item.name.Contains("EventSystem") && !item.name.Contains("Main Camera"))
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    public static void Show(GameObject ParentNode, string[] ShowNode)
    {
        foreach (Transform item in ParentNode.transform)
        {
            if (System.Array.IndexOf(ShowNode, item.name) > -1)
            {
                item.gameObject.SetActive(true);
            }
            else if (!item.name.Contains("UIClickEvent") && !item.name.Contains("EventSystem") && !item.name.Contains("Main Camera"))
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the first direct child with that name, or null; grandchildren aren't searched.
    /// </summary>
    public static GameObject SelectGameObject(GameObject ParentNode, string Node)
    {
        GameObject obj = ParentNode;
        GameObject go = null;
        foreach (Transform item in obj.transform)
        {
            if (item.name == Node)
            {
                go = item.gameObject;
                break;
            }
        }

        return go;
    }

    public static GameObject SelectGameObject(string ParentNode, string Node)
    {
        GameObject go = null;
        foreach (Transform item in GameObject.Find(ParentNode).transform)
        {
            if (item.name == Node)
            {
                go = item.gameObject;
                break;
            }
        }

        return go;
    }
    /// <summary>
    /// With children A, B and C, Hide with ["B"] calls Show with ["A", "C"], so B goes inactive and
    /// exempt names stay as they are.
    /// </summary>
    public static void Hide(string ParentNode, string[] ShowNode)
    {
        List<string> hideNode = new List<string>();
        foreach (Transform item in GameObject.Find(ParentNode).transform)
        {
            if (System.Array.IndexOf(ShowNode, item.name) == -1)
            {
                hideNode.Add(item.name);
            }
        }
        Show(ParentNode, hideNode.ToArray());
    }

    public static void Hide(GameObject ParentNode, string[] ShowNode)
    {
        List<string> hideNode = new List<string>();
        foreach (Transform item in ParentNode.transform)
        {
            if (System.Array.IndexOf(ShowNode, item.name) == -1)
            {
                hideNode.Add(item.name);
            }
        }
        Show(ParentNode, hideNode.ToArray());
    }

    public static void AddShow(GameObject obj)
    {
        obj.SetActive(true);
    }

    public static void AddHide(GameObject obj)
    {
        obj.SetActive(false);
    }
    /// <summary>
    /// Changes every child with that name, if several share it, and leaves all others untouched.
    /// </summary>
    public static void AddShow(GameObject ParentNode, string Node)
    {
        foreach (Transform item in ParentNode.transform)
        {
            if (item.name == Node)
                item.gameObject.SetActive(true);
        }
    }
    public static void AddShow(string ParentNode, string Node)
    {
        foreach (Transform item in GameObject.Find(ParentNode).transform)
        {
            if (item.name == Node)
                item.gameObject.SetActive(true);
        }
    }

    public static void AddHide(GameObject ParentNode, string Node)
    {
        foreach (Transform item in ParentNode.transform)
        {
            if (item.name == Node)
                item.gameObject.SetActive(false);
        }
    }
    public static void AddHide(string ParentNode, string Node)
    {
        foreach (Transform item in GameObject.Find(ParentNode).transform)
        {
            if (item.name == Node)
                item.gameObject.SetActive(false);
        }
    }



}
