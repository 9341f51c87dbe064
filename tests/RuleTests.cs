/*
 * Checks what rule words do to objects on level 7 boards: vanishing on touch, sinking, pulling,
 * turning one noun into another, leaving one behind, building splicing events, and a level
 * script's own lists. Rules come from Rule calls or from word objects placed in a row, then keys
 * are pressed and the state of each object is asserted.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Script.Public.Controller.Model;
using UnityEngine;
using Xunit;

/// <summary>What the rules do to objects, as BindingEvents and DeformationEvents bind them.</summary>
public class RuleTests : Level
{
    [Theory]
    [InlineData("water,sink", "S_water: @-1,-2", "S_water")]
    [InlineData("bee,defeat", "S_bee: @-1,-2", "S_jj_Player")]
    [InlineData("box,weak;box,push", "S_box: @2,-2", "S_box")]
    [InlineData("jj,melt;lava,hot", "S_lava: @-1,-2", "S_jj_Player")]
    [InlineData("key,open;key,push;door,shut", "S_key: @-1,-2\nS_door: @1,-2", "S_door")]
    public void A_rule_makes_an_object_vanish_when_it_is_touched(string rules, string objects, string vanishes)
    {
        // Each "noun,property" pair becomes a rule at x -3: the first at y 1 with no suffix, then
        // y 0 with " (1)", then y -1 with " (2)". jj is you sits at y 2 with " (9)", so no suffix
        // is repeated.
        var words = rules.Split(';').Select((r, i) => Rule(r.Split(',')[0], r.Split(',')[1], -3, 1 - i, i == 0 ? "" : $" ({i})"));
        Play(7, Rule("jj", "you", -3, 2, " (9)") + string.Concat(words) + string.Join("\n", objects.Split('\n').Select(o => o + " " + Box)),
            vanishes == "S_box" ? "@1,-2" : "@-3,-2");
        // Captured before moving, so the same object's activeSelf is checked afterwards.
        var target = Named(vanishes).Single();
        for (int i = 0; i < 4; i++) Key(KeyCode.D);
        Assert.False(target.activeSelf);
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void A_broken_sink_rule_sinks_nothing_pushed_into_another_object()
    {
        // The water object is not in the player's path at the start.
        Play(7, Rule("jj", "you", -3, 2) + Rule("water", "sink", 1, 1, " (1)") + Rule("water", "push", -3, 0, " (2)") +
            $"S_water: @0,-1 {Box}\nS_box: @-2,-1 {Box}", "@3,0");
        Key(KeyCode.W);
        Key(KeyCode.S);
        Key(KeyCode.S);
        // From 3,-1 the A presses push the water from 0,-1 onto the box's cell at -2,-1; both stay
        // active there.
        for (int i = 0; i < 4; i++) Key(KeyCode.A);
        Assert.True(One("S_water").activeSelf && One("S_box").activeSelf);
        Assert.Equal(Cell(One("S_box")), Cell(One("S_water")));
    }

    [Fact]
    public void A_pull_object_follows_the_player()
    {
        Play(7, Rule("jj", "you", -3, 2) + Rule("box", "pull", -3, 1, " (1)") + $"S_box: @1,-2 {Box}", "@0,-2");
        Key(KeyCode.D);
        Key(KeyCode.A);
        Host.Run(0.3f);
        Key(KeyCode.A);
        Host.Run(0.3f);
        // D leaves the player at 0, so A A ends with the player at -2 and the box following at -1.
        Assert.Equal(new Vector3Int(-2, -2, 0), Cell(One("S_jj_Player")));
        Assert.Equal(new Vector3Int(-1, -2, 0), Cell(One("S_box")));
    }

    [Fact]
    public void Noun_is_noun_turns_every_such_object_into_the_other()
    {
        // W pushes Z_flag to -1,0, forming box is flag; the two S_box objects should become flags
        // beside the one existing S_flag.
        Play(7, Rule("jj", "you", -3, 2) + $"Z_box: @-3,0 {Box}\nZ_is (1): @-2,0 {Box}\nZ_flag: @-1,-1 {Box}\nS_box: @2,-2 {Box}\nS_box (1): @3,-2 {Box}\nS_flag: @3,1 {Box}", "@-1,-2");
        Key(KeyCode.W);
        Assert.DoesNotContain(Named("S_box"), g => g.activeInHierarchy);
        // The x < 50 bound leaves out any S_flag at x 50 or beyond.
        Assert.Equal(3, Named("S_flag").Count(g => g.activeInHierarchy && g.transform.position.x < 50));
    }

    [Fact]
    public void Noun_has_noun_leaves_the_other_where_the_first_vanished()
    {
        Play(7, Rule("jj", "you", -3, 2) + Rule("box", "weak", -3, 1, " (1)") + Rule("box", "push", -3, 0, " (2)") +
            $"Z_box: @-3,-1 {Box}\nZ_has: @-2,-1 {Box}\nZ_flag: @-1,-1 {Box}\nS_box: @2,-2 {Box}\nS_flag: @3,2 {Box}", "@1,-2");
        // The player at 1,-2 pushes the weak box from 2 to 3 and then against the wall; it
        // vanishes and "box has flag" leaves one flag at 3,-2.
        for (int i = 0; i < 3; i++) Key(KeyCode.D);
        var left = Named("S_flag").Where(g => g.activeInHierarchy && Cell(g) == new Vector3Int(3, -2, 0)).ToList();
        Assert.Single(left);
        Assert.Empty(Named("S_box"));
    }

    [Fact]
    public void Splicing_events_are_made_for_every_line_of_the_named_words_on_the_board()
    {
        Play(7, Rule("jj", "you", -3, 2) + $"Z_is (1): @1,1 {Box}");
        var player = One("S_jj_Player").GetComponent<PlayerController>();
        // The board has two is objects, Z_is and Z_is (1), so one jj, two is and one you give two
        // events, named by joining the object names.
        var names = player.AddSplicingEvent_Names(new SplicingEvent { triggerName = "t" }, new List<string> { "Z_jj", "Z_is", "Z_you" });
        Assert.Equal(new[] { "Z_jjZ_isZ_you", "Z_jjZ_is (1)Z_you" }, names);
        Assert.Equal(3, player.GetAllSplicingEvent().First(e => e.triggerName == "Z_jjZ_is (1)Z_you").triggerItem.Count);
        // With no Z_has on the board, or only one word given, no names are produced.
        Assert.Empty(player.AddSplicingEvent_Names(new SplicingEvent { triggerName = "t" }, new List<string> { "Z_jj", "Z_has", "Z_you" }));
        Assert.Empty(player.AddSplicingEvent_Names(new SplicingEvent { triggerName = "t" }, new List<string> { "Z_jj" }));
    }

    [Fact]
    public void A_level_script_sets_its_rules_from_its_lists()
    {
        // Init_l3 is given the player through its _player field. D is refused by S_wall at 0,-2,
        // leaving the player at -1,-2, and S_wall appears among the immovable items.
        Play(7, Rule("jj", "you", -3, 2) + $"S_wall: @0,-2 {Box}\nS_water: @1,0 {Box}", "@-1,-2", "Init: Init_l3 Init_l3._player=S_jj_Player");
        Key(KeyCode.D);
        Assert.Equal(new Vector3Int(-1, -2, 0), Cell(One("S_jj_Player")));
        Assert.Contains("S_wall", One("S_jj_Player").GetComponent<PlayerController>().GetImmovableItems());
        Assert.NotNull(One("S_jj_Player").GetComponent<PlayerController>().GetToHitEvent("Z_wateris Z_sink".Replace(" ", "")));
    }
}
