/*
 * Start builds three name lists and one item-pair list for the scene and hands them all to the
 * linked PlayerController in a single call. Update is empty, so this setup runs once, when Unity
 * calls Start before the first frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class Init_12 : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector; if it is left empty, the call at the end of Start throws.
    /// </summary>
    public PlayerController _player;
    private void Start()
    {
        List<string> itemNames = new List<string>();
        itemNames.Add("Z_box_1");
        itemNames.Add("Z_wall");
        itemNames.Add("Z_jj");
        itemNames.Add("Z_door_2");
        itemNames.Add("Z_flag");
        itemNames.Add("Z_box_2");
        itemNames.Add("Z_bee");
        itemNames.Add("Z_door_1");

        List<string> actNames = new List<string>();
        actNames.Add("Z_push_1");
        actNames.Add("Z_you");
        actNames.Add("Z_win");
        actNames.Add("Z_stop");
        actNames.Add("Z_weak_1");
        actNames.Add("Z_defeat_0");
        actNames.Add("Z_push_2");

        // Each entry pairs one string from itemNames with one from actNames, and the strings must
        // be spelled exactly as in those lists. Only the Z_jj entry sets IsRun, to false; the
        // other entries keep BindingHelper's default.
        List<BindingHelper> bindingHelper = new List<BindingHelper>();
        bindingHelper.Add(new BindingHelper() { itemName = "Z_wall", actionName = "Z_stop" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_jj", actionName = "Z_you", IsRun = false });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_flag", actionName = "Z_win" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_door_1", actionName = "Z_push_2" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_bee", actionName = "Z_defeat_0" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_box_1", actionName = "Z_push_1" });

        // Z_door_2 and Z_box_2 are in itemNames but in none of the bindings above; they are paired
        // here instead.
        List<DeformationHelper> dfs = new List<DeformationHelper>()
        {
            new DeformationHelper(){ ItemA="Z_door_2",ItemB="Z_box_2"}
        };

        _player.BindingSplicingEvent_Actions(itemNames, actNames, bindingHelper, dfs);

    }

    // Update is called once per frame
    private void Update()
    {

    }


}
