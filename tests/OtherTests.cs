/*
 * Exercises touch input, a walking snail, a shooting plant and levels run by tag-based level
 * scripts. Each test builds a scene from text, drives frames through Host and asserts on object
 * state. The two touch tests share the Disabled object to check that input leaves its
 * PlayerController off. The tag-based tests share the Tagged board and reach it through
 * PlayTagged, which goes from Home through the level loader as level 8.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Touch controls, the snail, the shooter, and the tag-based levels.</summary>
public class OtherTests : Level
{
    [Fact]
    public void Touching_an_arrow_moves_the_players_and_highlights_it_until_the_touch_ends()
    {
        Play(7, Rule("jj", "you", -3, 2) + Disabled);
        // The arrow's world position is used as the touch point, so the touch lands on that
        // button.
        var right = GameObject.Find("Canvas_Input/Right");
        var p = right.transform.position;
        Host.SetTouch(new Vector2(p.x, p.y), TouchPhase.Began);
        Host.Frame();
        // Alpha 1 while the touch is held; after Ended it falls to 0.392, compared to three
        // decimals.
        Assert.Equal(1f, right.GetComponent<Image>().color.a);
        Host.Run(0.3f);
        Host.SetTouch(new Vector2(p.x, p.y), TouchPhase.Ended);
        Host.Frame();
        Assert.Equal(0.392f, right.GetComponent<Image>().color.a, 3);
        Host.Run(0.3f);
        // Only the direction is checked: any x past the start column -3 passes.
        Assert.True(Cell(One("S_jj_Player")).x > -3);
        // S_box's controller was created disabled and must still be off after touch input.
        Assert.False(One("S_box").GetComponent<PlayerController>().enabled);
        Assert.Equal(0, Host.ExceptionCount);
    }

    /// <summary>
    /// A second object carrying a PlayerController whose enabled flag is set false in the scene
    /// text.
    /// </summary>
    private const string Disabled = "S_box: @2,1 SpriteRenderer BoxCollider2D PlayerController PlayerController.enabled=false";

    [Fact]
    public void The_joystick_shows_where_a_touch_begins_off_the_ui_and_a_drag_moves_the_players()
    {
        Play(7, Rule("jj", "you", -3, 2) + Disabled);
        var stick = GameObject.Find("Canvas_Input/Joystick");
        // (500, 300) lies off every input button, so the touch opens the joystick there instead of
        // pressing an arrow.
        Host.SetTouch(new Vector2(500, 300), TouchPhase.Began);
        Host.Frame();
        Assert.True(stick.GetComponent<Canvas>().enabled);
        // The joystick canvas is placed at the touch's x, 500.
        Assert.Equal(500f, stick.transform.position.x);
        // The drag goes from y 300 to 420, straight up by 120, and ends with the player at -3,-1.
        Host.SetTouch(new Vector2(500, 420), TouchPhase.Moved);
        Host.Frame();
        Host.SetTouch(new Vector2(500, 420), TouchPhase.Ended);
        Host.Run(0.3f);
        Assert.Equal(new Vector3Int(-3, -1, 0), Cell(One("S_jj_Player")));
        // Ending the touch hides the joystick again.
        Assert.False(stick.GetComponent<Canvas>().enabled);
        Assert.False(One("S_box").GetComponent<PlayerController>().enabled);
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void The_snail_walks_left_and_turns_at_its_walls()
    {
        // Two trigger walls at x -2 and 2 bound a snail starting at 0.
        Scene("Snail", "LeftWall_Snail: @-2,0 BoxCollider2D BoxCollider2D.isTrigger=true\nRightWall_Snail: @2,0 BoxCollider2D BoxCollider2D.isTrigger=true\nSnail: @0,0 BoxCollider2D Snail_Walk");
        Host.LoadScene("Snail");
        var snail = GameObject.Find("Snail").transform;
        // Timeline: after 1 s it is left of -0.5; by 2 s it faces y 180 after the left wall; by
        // 2.7 s it is right of 0.5; by 3.3 s it faces 0 again after the right wall.
        Host.Run(1f);
        Assert.True(snail.position.x < -0.5f);
        Host.Run(1f);
        Assert.Equal(180f, snail.rotation.eulerAngles.y, 1);
        Host.Run(0.7f);
        Assert.True(snail.position.x > 0.5f);
        Host.Run(0.6f);
        Assert.Equal(0f, snail.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void The_shooter_fires_a_bullet_at_each_end_of_its_attack_and_it_dies_on_collision()
    {
        // The Bullet template sits at 50,50, far from the plant, so only its clones fly; the
        // muzzle child is 0.8 right of the plant and the target 3 right.
        Scene("Shooter", "Bullet: @50,50 BoxCollider2D BoxCollider2D.size=0.1,0.1 Bullet Bullet.attackD=右 Bullet.FlySpeed=3\n" +
            "Plant: @0,0 AnythingAttack AnythingAttack.Bullet=Bullet AnythingAttack.AttackPosition=Plant/Muzzle\nPlant/Muzzle: @0.8,0\nTarget: @3,0 BoxCollider2D");
        Host.LoadScene("Shooter");
        // A 0.1-wide box spans only ±0.05 around x 0, well clear of the muzzle at 0.8.
        GameObject.Find("Plant").GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);
        Host.Run(1.05f);
        // FindObjectsOfTypeAll also returns the template; Unity names instances "(Clone)", so the
        // filter keeps only fired bullets.
        var bullets = Resources.FindObjectsOfTypeAll(typeof(Bullet)).Cast<Bullet>().Where(b => b.name.EndsWith("(Clone)")).ToList();
        Assert.Single(bullets);
        var start = bullets[0].transform.position.x;
        Host.Run(0.3f);
        Assert.True(bullets[0].transform.position.x > start);
        Host.Run(0.7f);
        // Another 0.7 s later, the first clone is no longer found at all.
        Assert.DoesNotContain(Resources.FindObjectsOfTypeAll(typeof(Bullet)).Cast<Bullet>(), b => b == bullets[0]);
        Assert.Equal(0, Host.ExceptionCount);
    }

    /// <summary>
    /// The wall rows start at -4,3 and are 9 wide by 7 high, so walls fill x -4 and 4 and y 3 and
    /// -3, leaving an open area x -3..3, y -2..2. The player starts at -3,-2.
    /// </summary>
    private const string Tagged = "Grid: Grid\nGrid/Wall: Tilemap TilemapCollider2D\nrows Grid/Wall @-4,3\n#########\n#.......#\n#.......#\n#.......#\n#.......#\n#.......#\n#########\nMoveAnything: MoveAnything\n" +
        "Player: @-3,-2 SpriteRenderer BoxCollider2D BoxCollider2D.size=0.3,0.3 Animator PlayerController BindingEvents BindingEvents.isAutoBindingEvents=true DeformationEvents tag=Player\n";

    /// <summary>A tag-based level of the test's own, reached from Home as level 8.</summary>
    private void PlayTagged(string scene)
    {
        // The scene text is stored as Level8. Level and door data are initialised after Home loads
        // and before the loader runs with Levels = 8; 2.5 s of frames then follow.
        Scene("Level8", scene);
        Host.LoadScene("Home");
        var data = new Data();
        data.LevelsXmlInit();
        data.DoorXmlInit();
        new SelectLevels { Levels = 8 }.LoadingLevelsScenes();
        Host.Run(2.5f);
    }

    [Theory]
    [InlineData("Level1", "box", "Box")]
    [InlineData("Level2", "flag", "Flag")]
    public void Hand_bound_levels_bind_rules_by_name_on_tags_and_jj_is_x_takes_its_look_and_animation_and_gives_up_control(string script, string noun, string tag)
    {
        // From -3,-2, D D reaches -1,-2, and W pushes the noun word from -1,-1 to -1,0. That
        // completes the row Z_jj, Z_is (1) and the noun at y 0, leaving the player at -1,-1.
        PlayTagged(Tagged + $"Rules: {script} {script}.Player=Player\n" + Rule("jj", "you", -3, 2) +
            $"Z_jj (1): @-3,0 {Box}\nZ_is (1): @-2,0 {Box}\nZ_{noun}: @-1,-1 {Box}\n{tag}: @2,-2 SpriteRenderer BoxCollider2D BoxCollider2D.size=0.8,0.8 Animator Animator.runtimeAnimatorController=Anim/{tag} tag={tag}");
        var player = GameObject.Find("Player");
        Key(KeyCode.D);
        Key(KeyCode.D);
        Key(KeyCode.W);
        Assert.Equal(tag, player.tag);
        Assert.Equal(0.8f, player.GetComponent<BoxCollider2D>().size.x, 3);
        Assert.Equal(tag, player.GetComponent<Animator>().runtimeAnimatorController.name);
        // The controller is removed, not disabled, so the next D leaves the player at -1,-1.
        Assert.Null(player.GetComponent<PlayerController>());
        Key(KeyCode.D);
        Assert.Equal(new Vector3Int(-1, -1, 0), Cell(player));
    }

    [Theory]
    [InlineData("Level1")]
    [InlineData("Level2")]
    public void Breaking_jj_is_you_takes_control_from_every_jj_and_Level1_shows_game_over_a_second_later(string script)
    {
        // The player starts at -1,0 under the rule placed at -3,1, and one W ends it. Statue is
        // tagged Player but has no controller.
        PlayTagged(Tagged.Replace("@-3,-2", "@-1,0") + $"Rules: {script} {script}.Player=Player\n" + Rule("jj", "you", -3, 1) +
            "Statue: @3,2 SpriteRenderer BoxCollider2D tag=Player");
        Key(KeyCode.W);
        Assert.Equal(0, Host.ExceptionCount);
        Assert.Empty(Resources.FindObjectsOfTypeAll(typeof(PlayerController)));
        Assert.Null(GameObject.Find("Canvas_GameOver"));
        // Level2 is only checked for having no immediate game over.
        if (script == "Level2") return;
        var clock = System.Diagnostics.Stopwatch.StartNew();
        // Polls with real sleeps between frames, giving up after 5000 ms, rather than advancing
        // Host time.
        while (GameObject.Find("Canvas_GameOver") == null && clock.ElapsedMilliseconds < 5000)
        {
            System.Threading.Thread.Sleep(20);
            Host.Frame();
        }
        Assert.NotNull(GameObject.Find("Canvas_GameOver"));
    }

    [Fact]
    public void Level4_dies_on_die_unless_push_is_push_and_wins_on_the_flag()
    {
        // D D W builds "Z_push Z_is (1) Z_push (1)" at y 0. A A then brings the player to -3,-1,
        // the die object's start cell, with no dialog.
        PlayTagged(Tagged + "Rules: Level4 Level4.Player=Player\n" +
            $"Z_push: @-3,0 {Box}\nZ_is (1): @-2,0 {Box}\nZ_push (1): @-1,-1 {Box}\ndie: @-3,-1 {Box}\nFlag: @2,-2 {Box}");
        Key(KeyCode.D);
        Key(KeyCode.D);
        Key(KeyCode.W);
        Key(KeyCode.A);
        Key(KeyCode.A);
        Assert.Equal(new Vector3Int(-3, -1, 0), Cell(GameObject.Find("Player")));
        Assert.Null(DialogText());
        Key(KeyCode.S);
        // S returns to -3,-2, and five D presses carry x from -3 to 2, the flag's cell.
        for (int i = 0; i < 5; i++) Key(KeyCode.D);
        Assert.Contains("游戏胜利", DialogText());
    }

    [Fact]
    public void Level4_touching_die_is_game_over()
    {
        // A die object one cell right of the start: one D is enough for the loss dialog and for
        // the controller to be removed.
        PlayTagged(Tagged + "Rules: Level4 Level4.Player=Player\n" + $"die: @-2,-2 {Box}");
        Key(KeyCode.D);
        Assert.Equal("游戏失败！是否重玩本关", DialogText());
        Assert.Null(GameObject.Find("Player").GetComponent<PlayerController>());
    }
}
