/*
 * In Start, gives the assigned PlayerController seven noun names, six verb names and six pairings
 * through the string-based overload, with null as the fourth argument.
 */
using System.Collections.Generic;
using Assets.Script.Public.Controller.Model;
using UnityEngine;

public class init_7 : MonoBehaviour
{
    public PlayerController _player;

    // Start is called before the first frame update
    void Start()
    {
        List<string> noun= new List<string>()
        {
            "Z_jj_2", "Z_jj_1","Z_box","Z_lava_2","Z_lava_1","Z_flag","Z_wall"
        };
        List<string> verb = new List<string>()
        {
            "Z_stop","Z_push","Z_melt","Z_hot","Z_you","Z_win"
        };
        // Z_lava_2 is the one noun left unpaired. Z_jj_1 takes Z_you with IsRun false, while
        // Z_jj_2 gets Z_melt.
        List<BindingHelper> helpers = new List<BindingHelper>()
        {
            new BindingHelper(){itemName = "Z_jj_1",actionName = "Z_you",IsRun = false},
            new BindingHelper(){itemName = "Z_box",actionName = "Z_push"},
            new BindingHelper(){itemName = "Z_jj_2",actionName = "Z_melt"},
            new BindingHelper(){itemName = "Z_lava_1",actionName = "Z_hot"},
            new BindingHelper(){itemName = "Z_flag",actionName = "Z_win"},
            new BindingHelper(){itemName = "Z_wall",actionName = "Z_stop"},
            
        };
        _player.BindingSplicingEvent_Actions(noun,verb,helpers,null);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
