/*
 * Start binds two items to two actions, one to one, and passes them to the linked PlayerController
 * once, with null for the item-pair list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Init_13 : MonoBehaviour
{
    public PlayerController _player;
    private void Start()
    {
        List<string> itemNames = new List<string>();
        itemNames.Add("Z_jj");
        itemNames.Add("Z_flag");

        List<string> actNames = new List<string>();
        actNames.Add("Z_you");
        actNames.Add("Z_win");

        List<BindingHelper> bindingHelper = new List<BindingHelper>();
        bindingHelper.Add(new BindingHelper() { itemName = "Z_flag", actionName = "Z_win" });
        // IsRun is left unset here, unlike the Z_you bindings that set it to false.
        bindingHelper.Add(new BindingHelper() { itemName = "Z_jj", actionName = "Z_you" });
        _player.BindingSplicingEvent_Actions(itemNames, actNames, bindingHelper, null);
    }

    // Update is called once per frame
    private void Update()
    {

    }


}
