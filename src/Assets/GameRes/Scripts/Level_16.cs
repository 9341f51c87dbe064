/*
 * Start lists five items and five actions and passes five bindings to the linked PlayerController,
 * with null for the item-pair list. No item in this setup is bound to Z_you.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level_16 : MonoBehaviour
{
    public PlayerController _player;
    private void Start()
    {
        List<string> itemNames = new List<string>();
        itemNames.Add("Z_flag");
        itemNames.Add("Z_key_1");
        itemNames.Add("Z_door_2");
        itemNames.Add("Z_door_3");
        itemNames.Add("Z_box_2");

        List<string> actNames = new List<string>();
        actNames.Add("Z_win");
        actNames.Add("Z_push_2");
        actNames.Add("Z_stop_1");
        actNames.Add("Z_open_1");
        actNames.Add("Z_push_1");

        List<BindingHelper> bindingHelper = new List<BindingHelper>();
        bindingHelper.Add(new BindingHelper() { itemName = "Z_flag", actionName = "Z_win" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_door_2", actionName = "Z_stop_1" });
        // Z_key_1 appears in two entries in a row, with Z_push_2 here and Z_open_1 next, so the
        // list carries two actions for one item. How both are applied depends on
        // BindingSplicingEvent_Actions.
        bindingHelper.Add(new BindingHelper() { itemName = "Z_key_1", actionName = "Z_push_2" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_key_1", actionName = "Z_open_1" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_door_3", actionName = "Z_push_1" });

        _player.BindingSplicingEvent_Actions(itemNames, actNames, bindingHelper, null);

    }

    // Update is called once per frame
    private void Update()
    {

    }
}
