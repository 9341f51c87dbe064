/*
 * Configures the level in Start by giving the assigned PlayerController seven noun names, seven
 * verb names and seven pairings in one string-based call. Each listed noun and each listed verb is
 * used in exactly one pairing.
 */
using System.Collections.Generic;
using Assets.Script.Public.Controller.Model;
using UnityEngine;

public class Int_l9 : MonoBehaviour
{
    public PlayerController _player;

    // Start is called before the first frame update
    void Start()
    {
        List<string> noun= new List<string>()
        {
            "Z_jj_1", "Z_box","Z_wall", "Z_jj_2","Z_flag","Z_gear","Z_lava"
        };
        // The verb name Z_push (1), with its space and brackets, is repeated verbatim in the Z_box
        // pairing below.
        List<string> verb = new List<string>()
        {
            "Z_push (1)","Z_win","Z_you","Z_stop","Z_defeat_0","Z_melt","Z_hot"
        };
        // Z_jj_1 and Z_jj_2 are separate nouns: Z_jj_2 takes Z_you with IsRun false, while Z_jj_1
        // is paired with Z_melt.
        List<BindingHelper> helpers = new List<BindingHelper>()
        {
            new BindingHelper(){itemName = "Z_box",actionName = "Z_push (1)"},
            new BindingHelper(){itemName = "Z_wall",actionName = "Z_stop"},
            new BindingHelper(){itemName = "Z_jj_2",actionName = "Z_you",IsRun = false},
            new BindingHelper(){itemName = "Z_gear",actionName = "Z_defeat_0"},
            new BindingHelper(){itemName = "Z_flag",actionName = "Z_win"},
            new BindingHelper(){itemName = "Z_jj_1",actionName = "Z_melt"},
            new BindingHelper(){itemName = "Z_lava",actionName = "Z_hot"},
        };
        _player.BindingSplicingEvent_Actions(noun,verb,helpers,null);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
