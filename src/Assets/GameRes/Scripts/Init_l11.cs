/*
 * Start binds six of the eight listed items to actions and pairs the other two, Z_door_2 and
 * Z_flag_1, through a DeformationHelper. It passes all four lists to the linked PlayerController
 * in one call, once, when the scene starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class Init_l11 : MonoBehaviour
{
    public PlayerController _player;
    private void Start()
    {
        List<string> itemNames = new List<string>();
        itemNames.Add("Z_wall");
        itemNames.Add("Z_flag_1");
        itemNames.Add("Z_flag_2");
        itemNames.Add("Z_jj_1");
        itemNames.Add("Z_jj_2");
        itemNames.Add("Z_door_2");
        itemNames.Add("Z_door_1");
        itemNames.Add("Z_water");

        List<string> actNames = new List<string>();
        actNames.Add("Z_stop");
        actNames.Add("Z_win");
        actNames.Add("Z_you");
        actNames.Add("Z_push (1)");
        actNames.Add("Z_hot");
        actNames.Add("Z_melt");

        List<BindingHelper> bindingHelper = new List<BindingHelper>();
        bindingHelper.Add(new BindingHelper() { itemName = "Z_wall", actionName = "Z_stop" });
        // There are two jj items. Only Z_jj_2 gets Z_you, with IsRun set to false, while Z_jj_1
        // gets Z_melt below.
        bindingHelper.Add(new BindingHelper() { itemName = "Z_jj_2", actionName = "Z_you", IsRun = false });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_flag_2", actionName = "Z_win" });
        // The action string keeps the " (1)" suffix exactly as it is written in actNames.
        bindingHelper.Add(new BindingHelper() { itemName = "Z_door_1", actionName = "Z_push (1)" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_jj_1", actionName = "Z_melt" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_water", actionName = "Z_hot" });

        // ItemA and ItemB are the two items that are left out of the bindings above, so every
        // listed item is used in exactly one place.
        List<DeformationHelper> dfs = new List<DeformationHelper>()
        {
            new DeformationHelper(){ ItemA="Z_door_2",ItemB="Z_flag_1"}
        };

        _player.BindingSplicingEvent_Actions(itemNames, actNames, bindingHelper, dfs);

    }

    // Update is called once per frame
    private void Update()
    {

    }


}
