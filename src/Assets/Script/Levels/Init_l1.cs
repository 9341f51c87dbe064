/*
 * Hands one PlayerController this level's four object tags, four ActionType rules and an empty
 * binding list in a single call when the scene starts.
 */
using Assets.Script.Public.Controller.Model;
using System.Collections.Generic;
using UnityEngine;
public class Init_l1 : MonoBehaviour
{


    public PlayerController _player;

    // Start is called before the first frame update
    void Start()
    {
        List<string> nouns = new List<string>();
        nouns.Add("Z_box");
        nouns.Add("Z_wall");
        nouns.Add("Z_jj");
        nouns.Add("Z_flag");

        List<ActionType> actions = new List<ActionType>();
        actions.Add(ActionType.PUSH);
        actions.Add(ActionType.YOU);
        actions.Add(ActionType.WIN);
        actions.Add(ActionType.STOP);

        // Passed empty, so this level gives no noun-to-action pairs.
        List<BindingHelper> bindingHelpers = new List<BindingHelper>();
        

        _player.BindingSplicingEvent(nouns, actions, bindingHelpers);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
