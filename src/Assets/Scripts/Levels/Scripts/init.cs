/*
 * In Start, hands the assigned PlayerController two noun names, two ActionType verbs and one
 * pairing: Z_jj with YOU and IsRun false. Z_flag and WIN get no pairing.
 */
using System.Collections.Generic;
using Assets.Script.Public.Controller.Model;
using UnityEngine;

public class init : MonoBehaviour
{
    public PlayerController _player;

    public void 变成旗子()
    {
    }
    private void Start()
    {
        List<string>noun = new List<string>()
        {
            "Z_jj", "Z_flag",
        };
        List<ActionType> verb = new List<ActionType>()
        {
            ActionType.YOU,ActionType.WIN
        };
        List<BindingHelper> helpers = new()
        {
            new BindingHelper(){itemName = "Z_jj",actionType = ActionType.YOU,IsRun = false},
        };
       _player.BindingSplicingEvent(noun,verb,helpers);
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
