/*
 * Supplies a PlayerController with this level's seven noun tags, seven action tags and six
 * noun-to-action pairs in one call at Start, all named in the form Z_word_number. Unlike Init_l1,
 * the actions here are tag strings rather than ActionType values, and they go to
 * BindingSplicingEvent_Actions.
 */
using Assets.Script.Public.Controller.Model;
using System.Collections.Generic;
using UnityEngine;
public class Init_l10 : MonoBehaviour
{
    public PlayerController _player;

    // Start is called before the first frame update
    void Start()
    {
        // 名词列表
        List<string> nouns = new List<string>();
        nouns.Add("Z_key_2");
        nouns.Add("Z_key_1");
        nouns.Add("Z_jj_1");
        nouns.Add("Z_door_2");
        nouns.Add("Z_door_1");
        nouns.Add("Z_flag_1");
        nouns.Add("Z_wall_1");

        // 行为列表
        List<string> actions = new List<string>();
        actions.Add("Z_open_1");
        actions.Add("Z_push_1");
        actions.Add("Z_you_1");
        actions.Add("Z_shut_1");
        actions.Add("Z_win_1");
        actions.Add("Z_stop_1");
        actions.Add("Z_stop_2");

        // 分离规则->绑定规则
        List<BindingHelper> bindingHelpers = new List<BindingHelper>();
        // Each helper pairs one entry of nouns with one entry of actions by name; Z_flag_1 and
        // Z_win_1 are listed but appear in no pair.
        bindingHelpers.Add(new BindingHelper()
        {
            itemName = "Z_key_2",
            actionName = "Z_open_1",
        });
        bindingHelpers.Add(new BindingHelper()
        {
            itemName = "Z_key_1",
            actionName = "Z_push_1",
        });
        // The only pair that sets IsRun, and it sets it to false; the other pairs keep whatever
        // default BindingHelper gives.
        bindingHelpers.Add(new BindingHelper()
        {
            itemName = "Z_jj_1",
            actionName = "Z_you_1",
            IsRun = false,
        });
        bindingHelpers.Add(new BindingHelper()
        {
            itemName = "Z_door_1",
            actionName = "Z_shut_1",
        });
        bindingHelpers.Add(new BindingHelper()
        {
            itemName = "Z_wall_1",
            actionName = "Z_stop_2",
        });

        bindingHelpers.Add(new BindingHelper()
        {
            itemName = "Z_door_2",
            actionName = "Z_stop_1",
        });
        
        _player.BindingSplicingEvent_Actions(nouns, actions, bindingHelpers);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
