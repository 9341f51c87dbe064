/*
 * Start lists four items and four actions and binds three of the items. It passes them to the
 * linked PlayerController once, with null for the item-pair list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level_15 : MonoBehaviour
{
    public PlayerController _player;
    private void Start()
    {
        List<string> itemNames = new List<string>();
        itemNames.Add("Z_flag");
        itemNames.Add("Z_bee");
        itemNames.Add("Z_jj");
        itemNames.Add("Z_box");

        List<string> actNames = new List<string>();
        actNames.Add("Z_you");
        actNames.Add("Z_defeat_0");
        actNames.Add("Z_win");
        actNames.Add("Z_push_1");

        List<BindingHelper> bindingHelper = new List<BindingHelper>();
        // Z_flag gets Z_defeat_0 here, while the other scripts that bind Z_flag give it Z_win.
        bindingHelper.Add(new BindingHelper() { itemName = "Z_flag", actionName = "Z_defeat_0" });
        // IsRun is left unset here, unlike the Z_you bindings that set it to false.
        bindingHelper.Add(new BindingHelper() { itemName = "Z_jj", actionName = "Z_you" });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_box", actionName = "Z_push_1" });

        _player.BindingSplicingEvent_Actions(itemNames, actNames, bindingHelper, null);
    }

    // Update is called once per frame
    private void Update()
    {

    }
}
