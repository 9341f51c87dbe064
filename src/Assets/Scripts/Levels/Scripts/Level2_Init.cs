/*
 * Wires test callbacks in Awake. It binds two print-only triggers and an empty hit handler on the
 * assigned PlayerController, then registers one rule, hhh, from four names.
 */
using System.Collections.Generic;
using Assets.Script.Public.Controller.Model;
using UnityEngine;

public class Level2_Init : MonoBehaviour
{
    public PlayerController _player;
    public UnityEngine.Tilemaps.Tile tile;
    void Awake()
    {
        _player.BindingSplicingEvent("Test1",Test1_True,Test1_False,false);
        _player.BindingSplicingEvent("Test2",Test2_True,Test2_False,false);
        _player.BindingToHitEvent("HitToMovable",HitEvent);

        SplicingEvent splicingEvent = new SplicingEvent();
        splicingEvent.triggerName = "hhh";
        // The names gg, is, you and push are registered in that order under hhh, and no callback
        // is bound to hhh here.
        _player.AddSplicingEvent_Names(splicingEvent,new List<string>() {"gg","is","you","push"});

    }

  
    // Update is called once per frame
    void Update()
    {
        
    }

    private void HitEvent(ToHitItems items)
    {
        
    }

    void Test1_True()
    {
        print("Test1_True");
    }
    void Test1_False()
    {
        print("Test1_False");
    }
    void Test2_True()
    {
        print("Test2_True");
    }

    void Test2_False()
    {
        print("Test2_False");
    }
}
