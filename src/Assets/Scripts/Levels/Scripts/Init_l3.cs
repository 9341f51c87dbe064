/*
 * Configures the level once, in Start. It hands the assigned PlayerController three lists: the
 * noun object names, the ActionType verbs, and the pairs that join them. The lists are built fresh
 * and nothing is kept on this component afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class Init_l3 : MonoBehaviour
{
    public PlayerController _player;

    private void Start()
    {
        var noun = new List<string>() {
            "Z_box",
            "Z_wall",
            "Z_jj",
            "Z_flag",
            "Z_water"
        };

        var verb = new List<ActionType>() {
            ActionType.PUSH,
            ActionType.YOU,
            ActionType.WIN,
            ActionType.STOP,
            ActionType.SINK
        };

        var helper = new List<BindingHelper>()
        {
            new BindingHelper(){itemName = "Z_box",actionType = ActionType.PUSH},
            new BindingHelper(){itemName = "Z_wall",actionType = ActionType.STOP},
            new BindingHelper(){itemName = "Z_jj",actionType = ActionType.YOU,IsRun = false},
            new BindingHelper(){itemName = "Z_flag",actionType = ActionType.WIN},
            new BindingHelper(){itemName = "Z_water",actionType = ActionType.SINK}
        };

        // This call uses the ActionType overload, and _player is read without a null check.
        _player.BindingSplicingEvent(noun, verb, helper);

    }
    

    // Update is called once per frame
    void Update()
    {
        
    }
}
