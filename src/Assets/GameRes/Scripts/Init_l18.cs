/*
 * Start lists six items and eight actions and binds each item to exactly one action. It passes the
 * lists to the linked PlayerController in one call, with null for the item-pair list, once, when
 * the scene starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class Init_l18 : MonoBehaviour
{
    public PlayerController _player;
    private void Start()
    {
        List<string> itemNames = new List<string>();
        itemNames.Add("Z_jj");
        itemNames.Add("Z_bee");
        // The " (1)" suffix is part of the name string, and the binding below repeats it exactly.
        itemNames.Add("Z_door_1 (1)");
        itemNames.Add("Z_key_1 (2)");
        itemNames.Add("Z_wall");
        itemNames.Add("Z_key_1 (1)");

        List<string> actNames = new List<string>();
        actNames.Add("Z_you");
        actNames.Add("Z_push (1)");
        actNames.Add("Z_stop_11");
        actNames.Add("Z_defeat_0");
        actNames.Add("Z_stop_22");
        actNames.Add("Z_open_1");
        actNames.Add("Z_win");
        actNames.Add("Z_shut_1");

        List<BindingHelper> bindingHelper = new List<BindingHelper>();
        // IsRun = false is set only on this entry.
        bindingHelper.Add(new BindingHelper() { itemName = "Z_jj", actionName = "Z_you", IsRun = false });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_bee", actionName = "Z_push (1)" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_door_1 (1)", actionName = "Z_stop_11" });
        // The two keys differ only by their suffix: Z_key_1 (2) gets Z_defeat_0 here, and Z_key_1
        // (1) gets Z_open_1 in the last entry.
        bindingHelper.Add(new BindingHelper() { itemName = "Z_key_1 (2)", actionName = "Z_defeat_0" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_wall", actionName = "Z_stop_22" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_key_1 (1)", actionName = "Z_open_1" });


        _player.BindingSplicingEvent_Actions(itemNames, actNames, bindingHelper, null);
    }

    // Update is called once per frame
    private void Update()
    {

    }
}
