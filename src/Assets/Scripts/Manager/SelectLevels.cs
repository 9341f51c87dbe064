/*
 * Starts a scene load through the LoadingScenes component on GameUI, either "Level" plus the
 * stored number or the SelectLevels scene, setting IsLevel first so the load callback sets up the
 * matching buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevels : MonoBehaviour
{

    public int Levels;

    public void LoadingLevelsScenes()
    {
        LoadingScenes LoadingScenes = GameObject.Find("GameUI").GetComponent<LoadingScenes>();
        // The load callback reads HelperInfo.Levels for the door and level data, so it is set
        // before loading starts.
        HelperInfo.Levels = Levels;
        LoadingScenes.IsLevel = true;
        LoadingScenes.StartLoading("Level" + HelperInfo.Levels);
        print("进入第" + Levels + "关");
    }

    public void LoadingSelectScenes()
    {
        LoadingScenes LoadingScenes = GameObject.Find("GameUI").GetComponent<LoadingScenes>();
        LoadingScenes.IsLevel = false;
        LoadingScenes.StartLoading("SelectLevels");

    }

}
