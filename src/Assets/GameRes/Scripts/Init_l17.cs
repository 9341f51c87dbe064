/*
 * Start lists eight items and eight actions and binds seven of the items, one action each. It
 * passes them to the linked PlayerController in one call, with null for the item-pair list, once,
 * when the scene starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class Init_l17 : MonoBehaviour
{
    public PlayerController _player;
    private void Start()
    {
        List<string> itemNames = new List<string>();
        itemNames.Add("Z_jj");
        itemNames.Add("Z_flag");
        itemNames.Add("Z_box_2");
        itemNames.Add("Z_water_2");
        itemNames.Add("Z_wall");
        itemNames.Add("Z_box_1");
        itemNames.Add("Z_bee");
        itemNames.Add("Z_water_1");


        List<string> actNames = new List<string>();
        actNames.Add("Z_you");
        actNames.Add("Z_win");
        actNames.Add("Z_sink");
        actNames.Add("Z_stop");
        actNames.Add("Z_push");
        actNames.Add("Z_melt");
        actNames.Add("Z_defeat_0");
        actNames.Add("Z_hot");

        List<BindingHelper> bindingHelper = new List<BindingHelper>();
        // IsRun = false is set only on this entry.
        bindingHelper.Add(new BindingHelper() { itemName = "Z_jj", actionName = "Z_you", IsRun = false });
        // The two water items get different actions: Z_water_2 gets Z_sink here and Z_water_1 gets
        // Z_hot in the last entry.
        bindingHelper.Add(new BindingHelper() { itemName = "Z_water_2", actionName = "Z_sink" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_wall", actionName = "Z_stop" });
        // The boxes are split the same way: Z_box_2 gets Z_melt and Z_box_1 gets Z_push.
        bindingHelper.Add(new BindingHelper() { itemName = "Z_box_2", actionName = "Z_melt" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_box_1", actionName = "Z_push" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_bee", actionName = "Z_defeat_0" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_water_1", actionName = "Z_hot" });


        _player.BindingSplicingEvent_Actions(itemNames, actNames, bindingHelper, null);

    }

    // Update is called once per frame
    private void Update()
    {

    }
}
