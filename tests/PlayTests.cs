/*
 * Plays level 7 boards built by Play and Rule, pressing keys and asserting on cells, facing, rule
 * success, footsteps and dialog text. The traced moves depend on the exact coordinates in each
 * scene text, and on the player start that is given as the last argument where it matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Playing a level: moves, pushing, rules, win and lose (PlayerController, MoveAnything, BindingEvents, DeformationEvents).</summary>
public class PlayTests : Level
{
    [Fact]
    public void A_key_moves_the_player_a_cell_turns_it_and_leaves_a_footstep()
    {
        Play(7, Rule("jj", "you", -3, 2));
        var player = One("S_jj_Player");
        // A single held frame is enough to leave the pi footstep clone at once, before the move
        // finishes.
        Host.HoldKey(KeyCode.D);
        Host.Frame();
        Host.ReleaseKey(KeyCode.D);
        Assert.NotNull(GameObject.Find("pi(Clone)"));
        Host.Run(0.3f);
        Assert.Equal(new Vector3Int(-2, -2, 0), Cell(player));
        // Moving right faces y 180; after A A the player is back at -3,-2 facing 0.
        Assert.Equal(180f, player.transform.rotation.eulerAngles.y, 1);
        Key(KeyCode.A);
        Key(KeyCode.A);
        Assert.Equal(new Vector3Int(-3, -2, 0), Cell(player));
        Assert.Equal(0f, player.transform.rotation.eulerAngles.y, 1);
        Host.Run(1f);
        // After 1 s the footstep clone is gone.
        Assert.Null(GameObject.Find("pi(Clone)"));
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void Words_and_push_objects_move_in_chains_and_wall_and_stop_block()
    {
        // The player at -3,-2 has boxes at -2 and -1 in its row and the stop flag directly above
        // the cell it moves into.
        Play(7, Rule("jj", "you", -3, 2) + Rule("box", "push", -3, 1) + Rule("flag", "stop", 1, 2) +
            $"S_box: @-2,-2 {Box}\nS_box (1): @-1,-2 {Box}\nS_flag: @-2,-1 {Box}", "@-3,-2");
        // One D pushes the whole chain: player to -2, boxes to -1 and 0.
        Key(KeyCode.D);
        Assert.Equal(new Vector3Int(-2, -2, 0), Cell(One("S_jj_Player")));
        Assert.Equal(new[] { -1, 0 }, Named("S_box").Select(b => Cell(b).x).OrderBy(x => x));
        // W is refused because the flag at -2,-1 is stop.
        Key(KeyCode.W);
        Assert.Equal(new Vector3Int(-2, -2, 0), Cell(One("S_jj_Player")));
        // Three presses bring the boxes to 2,3 and the player to 1; the fourth press leaves all
        // three in place.
        for (int i = 0; i < 4; i++) Key(KeyCode.D);
        Assert.Equal(new[] { 2, 3 }, Named("S_box").Select(b => Cell(b).x).OrderBy(x => x));
        Assert.Equal(new Vector3Int(1, -2, 0), Cell(One("S_jj_Player")));
    }

    [Fact]
    public void Pushing_a_word_into_line_forms_the_rule_and_pushing_it_away_breaks_it()
    {
        // From 2,-2 two W presses push Z_win from 2,0 to 2,1, lining up flag, is and win along y
        // 1.
        Play(7, Rule("jj", "you", -3, 2) + $"Z_flag: @0,1 {Box}\nZ_is (1): @1,1 {Box}\nZ_win: @2,0 {Box}\nS_flag: @3,-2 {Box}", "@2,-2");
        var win = One("Z_win");
        Assert.False(Success(win));
        Key(KeyCode.W);
        Key(KeyCode.W);
        Assert.Equal(new Vector3Int(2, 1, 0), Cell(win));
        Assert.True(Success(win) && Success(One("Z_flag")));
        // A rule that holds gives S_flag a child named "win".
        Assert.NotNull(One("S_flag").transform.Find("win"));
        // The third W pushes Z_win to 2,2. Success turns false at once, but the child is only gone
        // after a 0.1 s run.
        Key(KeyCode.W);
        Assert.False(Success(win));
        Host.Run(0.1f);
        Assert.Null(One("S_flag").transform.Find("win"));
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void Touching_a_win_object_wins_rewards_a_key_saves_the_level_and_opens_its_door()
    {
        DoorBefore(7);
        // The " (1)" suffix keeps the second rule's word names apart from the first's. D D walks
        // from -3 to the flag at -1,-2.
        Play(7, Rule("jj", "you", -3, 2) + Rule("flag", "win", 1, 2, " (1)") + $"S_flag: @-1,-2 {Box}");
        Key(KeyCode.D);
        Key(KeyCode.D);
        Assert.StartsWith("游戏胜利！恭喜你得到1把钥匙", DialogText());
        Click("GameUI/DialogMessage/Cancel");
        // After the dialog is cancelled the key count reads 4. The level is saved, its door is set
        // to IsOpen, and 2.5 s later the scene is SelectLevels.
        Assert.Equal("4", KeyCount());
        Assert.True(new Data().GetLevel(7));
        Assert.Equal("IsOpen", new Data().GetDoor("Level7").state);
        Host.Run(2.5f);
        Assert.Equal("SelectLevels", Host.ActiveScene);
    }

    [Fact]
    public void Being_the_win_object_wins_at_once()
    {
        // W pushes Z_win from -1,-1 to -1,0, forming jj is win beside the player, and the win
        // dialog appears with no further move.
        Play(7, Rule("jj", "you", -3, 2) + $"Z_jj: @-3,0 {Box}\nZ_is (1): @-2,0 {Box}\nZ_win: @-1,-1 {Box}", "@-1,-2");
        Key(KeyCode.W);
        Assert.Contains("游戏胜利", DialogText());
    }

    [Fact]
    public void X_is_you_hands_control_over()
    {
        Play(7, Rule("jj", "you", -3, 2) + $"Z_box: @-3,0 {Box}\nZ_is (1): @-2,0 {Box}\nZ_you: @-1,-1 {Box}\nS_box: @3,-2 {Box}", "@-1,-2");
        // Forms "Z_box Z_is (1) Z_you" at y 0. S_box is renamed S_box_Player, yet jj is you still
        // holds, so A moves both: the box 3→2 and jj -1→-2.
        Key(KeyCode.W);
        var box = Named("S_box").Single();
        Assert.Equal("S_box_Player", box.name);
        Key(KeyCode.A);
        Assert.Equal(new Vector3Int(2, -2, 0), Cell(box));
        Assert.Equal(new Vector3Int(-2, -1, 0), Cell(One("S_jj_Player")));
    }

    [Fact]
    public void Breaking_the_last_you_rule_shows_game_over_a_second_later()
    {
        Play(7, Rule("jj", "you", -3, 1), "@-1,0");
        Key(KeyCode.W);
        // Right after the rule breaks there is no dialog; the loss text appears after a 1 s run,
        // and no PlayerController remains.
        Assert.Null(DialogText());
        Host.Run(1f);
        Assert.Equal("游戏失败！是否重玩本关", DialogText());
        Assert.Empty(Resources.FindObjectsOfTypeAll(typeof(PlayerController)));
    }
}
