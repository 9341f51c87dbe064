/*
 * Configures the level in Start by giving the assigned PlayerController six noun names, six verb
 * names and five pairings in one string-based call, with null as the fourth argument.
 */
using System.Collections.Generic;
using Assets.Script.Public.Controller.Model;
using UnityEngine;

public class Init_l8 : MonoBehaviour
{
    public PlayerController _player;

    // Start is called before the first frame update
    void Start()
    {
        List<string> noun= new List<string>()
        {
            "Z_box", "Z_wall","Z_jj", "Z_flag","Z_bee","Z_gear"
        };
        List<string> verb = new List<string>()
        {
            "Z_push_2","Z_win","Z_you","Z_stop","Z_push_1","Z_defeat_0"
        };
        // Only five pairs are listed, so Z_gear and Z_win stay without a pairing, and Z_flag is
        // paired with Z_defeat_0 rather than Z_win.
        List<BindingHelper> helpers = new List<BindingHelper>()
        {
            new BindingHelper(){itemName = "Z_box",actionName = "Z_push_2"},
            new BindingHelper(){itemName = "Z_wall",actionName = "Z_stop"},
            new BindingHelper(){itemName = "Z_jj",actionName = "Z_you",IsRun = false},
            new BindingHelper(){itemName = "Z_flag",actionName = "Z_defeat_0"},
            new BindingHelper(){itemName = "Z_bee",actionName = "Z_push_1"},
        };
        _player.BindingSplicingEvent_Actions(noun,verb,helpers,null);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
