/*
 * Start binds items to ActionType values instead of action-name strings. It passes them to
 * PlayerController's BindingSplicingEvent, which is not the method the other scripts call, and it
 * takes no item-pair list.
 */
using System.Collections.Generic;
using UnityEngine;
using static PlayerController;

public class Init_lv2 : MonoBehaviour
{
    public PlayerController _player;

    private void Start()
    {
        List<string> itemNames = new List<string>();
        itemNames.Add("Z_wall");
        itemNames.Add("Z_jj");
        itemNames.Add("Z_flag");
        List<ActionType> actTypes = new List<ActionType>();
        actTypes.Add(ActionType.YOU);
        actTypes.Add(ActionType.WIN);
        actTypes.Add(ActionType.STOP);
        List<BindingHelper> bindingHelper = new List<BindingHelper>();
        // These entries fill actionType instead of actionName, which matches the ActionType list
        // passed to BindingSplicingEvent.
        bindingHelper.Add(new BindingHelper() { itemName = "Z_wall", actionType = ActionType.STOP });
        bindingHelper.Add(new BindingHelper() { itemName = "Z_jj", actionType = ActionType.YOU, IsRun = false });
        _player.BindingSplicingEvent(itemNames, actTypes, bindingHelper);
    }

    // Update is called once per frame
    private void Update()
    {

    }


}
