using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Home, ads, loading, the map, the level list, the character picker, tips and panels.</summary>
public class MenuTests : Level
{
    [Fact]
    public void The_sound_button_flips_the_saved_state_and_the_next_start_reads_it()
    {
        Host.LoadScene("Home");
        Click("GameUI/Home/Sound");
        Assert.Equal(0f, GameObject.Find("bgm").GetComponent<AudioSource>().volume);
        Host.Reset();
        Host.SaveFolder = SaveFolder;
        Host.ScenesFolder = SceneFolder;
        Host.LoadScene("Home");
        Assert.Equal("Close", new Data().GetSoundState());
        Assert.Equal(0f, GameObject.Find("bgm").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void Watching_an_ad_gives_a_key_and_no_ad_ready_says_so()
    {
        Host.LoadScene("Home");
        Click("GameUI/Home/PlayAds");
        Click("GameUI/DialogMessage/Confirm");
        Assert.Equal("4", KeyCount());
        Host.Reset();
        Host.SaveFolder = SaveFolder;
        Host.ScenesFolder = SceneFolder;
        Scene("Home", File.ReadAllText(Path.Combine(SceneFolder, "Home.scene")).Replace(" HomeInit", ""));
        Host.LoadScene("Home");
        PageSwitching.Show("GameUI", new[] { "Home", "GameSetting" });
        new Data().PlayAds();
        Assert.Equal("广告未准备好！请稍后重试", DialogText());
    }

    [Fact]
    public void Start_shows_the_loading_screen_then_the_map_with_its_buttons_wired()
    {
        Host.LoadScene("Home");
        Click("GameUI/Home/StatrBut");
        Assert.True(GameObject.Find("GameUI/LoadingScenes").activeSelf);
        Host.Run(0.5f);
        float early = GameObject.Find("LoadingScenesSlider").GetComponent<Slider>().value;
        Assert.InRange(early, 0.1f, 0.99f);
        Host.Run(2f);
        Assert.Equal("SelectLevels", Host.ActiveScene);
        Assert.Null(GameObject.Find("GameUI/LoadingScenes"));
        Assert.NotNull(GameObject.Find("GameUI/Canvas_Input"));
        Assert.False(GameObject.Find("GameUI/GameSetting/Bar_Show").transform.Find("Restart").gameObject.activeSelf);
        Click("GameUI/GameSetting/Bar_Show/Return");
        Click("GameUI/DialogMessage/Confirm");
        Assert.NotNull(GameObject.Find("GameUI/Home"));
    }

    [Fact]
    public void The_map_saves_the_walk_colours_won_levels_and_a_door_costs_a_key()
    {
        Host.LoadScene("Home");
        var data = new Data();
        data.LevelsXmlInit();
        data.GetLevel(1);
        data.SetLevel(1, true);
        new SelectLevels().LoadingSelectScenes();
        Host.Run(2.5f);
        Assert.StartsWith("Success", One("S_level_1").GetComponent<SpriteRenderer>().sharedMaterial.name);
        Assert.StartsWith("Fail", One("S_level_2").GetComponent<SpriteRenderer>().sharedMaterial.name);
        Key(KeyCode.W);
        Assert.Equal(new Vector3(-6, -4, -1), new Data().GetPlayerPos());
        Key(KeyCode.W);
        Assert.Contains("必须过关第2关", DialogText());
        Click("GameUI/DialogMessage/Cancel");
        Key(KeyCode.W);
        Assert.Equal(new Vector3Int(-6, -4, 0), Cell(One("S_jj_Player")));
        Click("GameUI/DialogMessage/Confirm");
        Host.Frame();
        Assert.Equal("2", KeyCount());
        Assert.Empty(Named("S_door"));
        Key(KeyCode.W);
        Key(KeyCode.W);
        Assert.Equal("是否要进入第2关吗？", DialogText());
        Click("GameUI/DialogMessage/Confirm");
        Host.Run(2.5f);
        Assert.Equal("Level2", Host.ActiveScene);
    }

    [Fact]
    public void A_door_with_too_few_keys_offers_an_ad()
    {
        Host.LoadScene("Home");
        new Data().AddKey(-3);
        new SelectLevels().LoadingSelectScenes();
        Host.Run(2.5f);
        Key(KeyCode.W);
        Key(KeyCode.W);
        Assert.Equal("钥匙不足，不能开门，是否观看广告获取钥匙", DialogText());
        Click("GameUI/DialogMessage/Confirm");
        Host.Frame();
        Assert.Equal("1", KeyCount());
        Assert.Single(Named("S_door"));
    }

    [Fact]
    public void The_level_list_on_a_new_save_has_a_button_per_level_image_that_loads_its_own()
    {
        Host.LoadScene("Home");
        Click("GameUI/Home/Levels");
        var content = GameObject.Find("SelectGameLevels/Scroll View/Viewport/Content").transform;
        Assert.Equal(new[] { "第1关", "第2关" }, content.Cast<Transform>().Select(t => t.Find("Text").GetComponent<Text>().text));
        content.GetChild(0).GetComponent<Button>().onClick.Invoke();
        Host.Run(2.5f);
        Assert.Equal("Level1", Host.ActiveScene);
        Assert.Equal(2, HelperInfo.LevelTotal);
        Click("GameUI/GameSetting/Bar_Show/Return");
        Assert.Equal("是否要退出本关返回选关界面？", DialogText());
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void The_picker_unlocks_with_keys_refuses_too_few_and_switches_the_level_character()
    {
        Host.LoadScene("Home");
        Click("GameUI/Home/SelectAnimatorBtn");
        Assert.Equal("正使用", GameObject.Find("Chicken_HeaderText_selected").GetComponent<Text>().text);
        Assert.Equal("需2钥匙", GameObject.Find("Mushroom_HeaderText_lock").GetComponent<Text>().text);
        Tap("Bunny");
        Click("GameUI/DialogMessage/Confirm");
        Assert.Equal("钥匙数量不足！请通过观看广告，闯关获取钥匙！", DialogText());
        Click("GameUI/DialogMessage/Cancel");
        Tap("Rino");
        Assert.Equal("是否花费4把钥匙解锁犀牛", DialogText());
        new Data().AddKey(1);
        Click("GameUI/DialogMessage/Confirm");
        Assert.Equal("0", KeyCount());
        Assert.Equal("Rino", new SwitchAnima().GetIsUsingAnimator());
        Assert.True(new SwitchAnima().GetAnimator("Rino").IsUnlock);
        Click("GameUI/GameSetting/Bar_Show/Return");
        Click("GameUI/DialogMessage/Confirm");
        Host.Frame();
        Assert.Null(GameObject.Find("Rino"));
        Play(7, Rule("jj", "you", -3, 2));
        Assert.Equal(2.5f, One("S_jj_Player").transform.localScale.x);
    }

    private static void Tap(string character)
    {
        var screen = Camera.main.WorldToScreenPoint(GameObject.Find(character).transform.position);
        Host.SetTouch(new Vector2(screen.x, screen.y), TouchPhase.Began);
        Host.Frame();
        Host.SetTouch(new Vector2(screen.x, screen.y), TouchPhase.Ended);
        Host.Frame();
    }

    [Fact]
    public void Help_shows_the_help_text_and_exit_quits()
    {
        Host.LoadScene("Home");
        Click("GameUI/GameSetting/Bar_Show/Tips");
        Assert.Equal("帮  助", GameObject.Find("Canvas_Tips/Text").GetComponent<Text>().text);
        Assert.NotNull(GameObject.Find("Help_Text"));
        Click("GameUI/Canvas_Tips/Tips_Button");
        Click("GameUI/Home/ExitBut");
        Click("GameUI/DialogMessage/Confirm");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void In_a_level_tips_list_its_words_restart_asks_to_replay_and_return_warns_of_the_door()
    {
        DoorBefore(7);
        Play(7, Rule("jj", "you", -3, 2) + Rule("box", "push", -3, 1, " (1)"));
        Click("GameUI/GameSetting/Bar_Show/Tips");
        var tips = GameObject.Find("Canvas_Tips/Scroll View/Viewport/Canvas").transform.Cast<Transform>()
            .Select(t => t.Find("Text_eKeyAndcVal").GetComponent<Text>().text).OrderBy(t => t);
        Assert.Equal(new[] { "BOX--箱子", "JJ--鸡", "PUSH--推动", "YOU--你" }, tips);
        Click("GameUI/Canvas_Tips/Tips_Button");
        Click("GameUI/GameSetting/Bar_Show/Return");
        Assert.StartsWith("本关卡未胜利", DialogText());
        Click("GameUI/DialogMessage/Cancel");
        Click("GameUI/GameSetting/Bar_Show/Restart");
        Assert.Equal("是否消费一把钥匙重新开始?", DialogText());
        Click("GameUI/DialogMessage/Confirm");
        Assert.Equal("2", KeyCount());
        new Data().SetLevel(7, true);
        Host.Run(2.5f);
        Assert.Equal("Level7", Host.ActiveScene);
        Click("GameUI/GameSetting/Bar_Show/Return");
        Assert.Equal("是否要退出本关返回选关界面？", DialogText());
    }

    [Fact]
    public void Game_over_with_too_few_keys_offers_an_ad_and_cancel_goes_to_the_map()
    {
        DoorBefore(7).AddKey(-3);
        Play(7, Rule("jj", "you", -3, 1), "@-1,0");
        Key(KeyCode.W);
        Host.Run(1f);
        Assert.Equal("游戏失败！是否消费一把钥匙重新开始?", DialogText());
        Click("GameUI/DialogMessage/Confirm");
        Assert.Equal("钥匙数量不足，是否观看广告重新开始？", DialogText());
        Click("GameUI/DialogMessage/Cancel");
        Host.Run(2.5f);
        Assert.Equal("SelectLevels", Host.ActiveScene);
    }

    [Fact]
    public void The_panels_wire_their_buttons_when_shown_and_the_header_slides()
    {
        Host.LoadScene("Home");
        new Data().LevelsXmlInit();
        HelperInfo.Levels = 2;
        HelperInfo.LevelTotal = 2;
        PageSwitching.AddShow("GameUI", "Canvas_GameWin");
        Assert.False(GameObject.Find("Canvas_GameWin").transform.Find("Button_NextLevel").gameObject.activeSelf);
        Click("GameUI/Canvas_GameWin/Button_ReturnMenu");
        Assert.Null(GameObject.Find("GameUI/Canvas_GameWin"));
        PageSwitching.Show("GameUI", new[] { "Canvas_GameOver" });
        Click("GameUI/Canvas_GameOver/Button_SelectiveClearance");
        Assert.NotNull(GameObject.Find("GameUI/Home"));
        Assert.Null(GameObject.Find("GameUI/Canvas_GameOver"));
        var bar = GameObject.Find("Bar_Show").transform;
        var shown = bar.localPosition;
        Click("GameUI/GameSetting/Bar_Show/Toggle");
        Host.Run(1f);
        Assert.Equal("Bar_Hide", bar.name);
        Assert.True(bar.localPosition.x > shown.x);
        Assert.InRange(bar.Find("Toggle").position.x, 20f, 780f);
        Click("GameUI/GameSetting/Bar_Hide/Toggle");
        Host.Run(1f);
        Assert.Equal(shown, bar.localPosition);
        Click("GameUI/GameSetting/Header/Menu");
        Assert.NotNull(GameObject.Find("GameSetting/Details"));
        Assert.Null(GameObject.Find("GameSetting/Header"));
        Click("GameUI/GameSetting/Details/Close");
        Assert.Null(GameObject.Find("GameSetting/Details"));
        Assert.NotNull(GameObject.Find("GameSetting/Header/ReturnHome"));
        Assert.NotNull(GameObject.Find("GameSetting/Bar_Show/Tips"));
        HelperInfo.Levels = 1;
        PageSwitching.AddShow("GameUI", "Canvas_GameWin");
        Click("GameUI/Canvas_GameWin/Button_NextLevel");
        Host.Run(2.5f);
        Assert.Equal("Level2", Host.ActiveScene);
    }
}
