/*
 * Holds static game state (sound flags, current level number and count, screen size) and runs the
 * end-of-level flows. GameOver and GameWin each create fresh Data, Dialog and SelectLevels objects
 * and chain dialogs whose callbacks reload the level, go to level select, spend or grant keys, or
 * play an ad through Data.PlayAds. The static Levels value must hold the current level before
 * either is called, since both build their lookups from it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HelperInfo : MonoBehaviour
{
    //所有玩家信息
    public static bool IsMusicClose;
    public static bool IsSoundClose;

    public static int Levels;//游戏进程
    public static int LevelTotal;//当前关卡数量

    public static int ScreenWidth;
    public static int ScreenHeight;

    // Start is called before the first frame update
    public void Start()
    {
        ScreenWidth = Screen.width;
        ScreenHeight = Screen.height;
    }

    /// <summary>
    /// 游戏结束，调用该方法将判断玩家是否有剩余机会
    /// </summary>
    public static void GameOver(bool isOver = true)
    {
        var data = new Data();
        var dialog = new Dialog();
        var selectLevels = new SelectLevels();
        // Doors are matched by LevelName, e.g. Levels = 3 looks for "Level3"; a null result means
        // no door leads to this level, and the free replay prompt is used instead of the key
        // prompt.
        var door = data.GetDoor("Level" + Levels);
        // When isOver is false the title stays empty and the outer Cancel handlers do nothing,
        // leaving the current scene in place.
        var Title = "";
        if (isOver)//如果不是观看广告失败，而是游戏真的失败了。才跳到主页面
        {
            Title = "游戏失败！";
        }
        if (door == null)
        {
            dialog.Show(new DialogDto()
            {
                dialogType = DialogType.确认和取消,
                Text = Title + "是否重玩本关",
                Confirm = () =>
                {
                    selectLevels.Levels = Levels;
                    //清除场景再重新加载场景
                    selectLevels.LoadingLevelsScenes();

                },
                Cancel = () =>
                {
                    //取消则直接跳转到选关界面
                    if (isOver)//如果不是观看广告失败，而是游戏真的失败了。才跳到主页面
                        selectLevels.LoadingSelectScenes();
                }
            });
            return;
        }
        //弹提示框，让玩家选择是直接进行游戏还是消费一把钥匙重玩本关
        dialog.Show(new DialogDto()
        {
            dialogType = DialogType.确认和取消,
            Text = Title + "是否消费一把钥匙重新开始?",
            Confirm = () =>
            {
                //确认键重新游玩本关,判断钥匙数量是否足够
                if (data.GetKeyCount() < 1)
                {//钥匙数量不足
                    // Shown from inside the outer Confirm handler; Show clears the buttons'
                    // listeners, so the outer handlers are replaced by these.
                    dialog.Show(new DialogDto()
                    {
                        dialogType = DialogType.确认和取消,
                        Text = "钥匙数量不足，是否观看广告重新开始？",
                        Confirm = () =>
                        {
                            // PlayAds adds one key before running this action, which then spends
                            // it, so with 0 keys the count goes 0 → 1 → 0.
                            data.PlayAds(() =>
                            {
                                selectLevels.Levels = Levels;
                                //清除场景再重新加载场景
                                selectLevels.LoadingLevelsScenes();
                                //重新加载后再消费掉钥匙
                                data.AddKey(-1);
                            });
                        },
                        Cancel = () =>
                        {
                            //取消则直接跳转到选关界面
                            selectLevels.LoadingSelectScenes();
                        }
                    });
                    return;
                }
                data.AddKey(-1);
                selectLevels.Levels = Levels;
                //清除场景再重新加载场景
                selectLevels.LoadingLevelsScenes();
            },
            Cancel = () =>
            {
                //取消则直接跳转到选关界面
                if (isOver)//如果不是观看广告失败，而是游戏真的失败了。才跳到主页面
                    selectLevels.LoadingSelectScenes();
            }
        });
    }

    /// <summary>
    /// 游戏胜利
    /// </summary>
    public static void GameWin()
    {
        //提示获取一把钥匙
        var data = new Data();
        var dialog = new Dialog();
        var selectLevels = new SelectLevels();
        // GetLevel creates an IsFail entry for a level never seen before, so a first win reads
        // false here.
        if (data.GetLevel(Levels) == false)//代表是第一次过关
        {
            print("第一次过关");
            dialog.Show(new DialogDto()
            {
                dialogType = DialogType.确认和取消,
                Text = "游戏胜利！恭喜你得到1把钥匙。是否观看广告获取双倍奖励",
                Confirm = () =>
                {
                    // PlayAds already grants one key in its own reward handler, so this path ends
                    // with 3 keys added against 1 on Cancel.
                    data.PlayAds(() =>
                    {
                        selectLevels.LoadingSelectScenes();
                        data.AddKey(2);
                    });
                },
                Cancel = () =>
                {
                    data.AddKey();
                    selectLevels.LoadingSelectScenes();//取消则直接跳转到选关界面
                }
            });
        }
        else
        {
            dialog.Show(new DialogDto()
            {
                dialogType = DialogType.确认,
                Text = "游戏胜利！",
                Confirm = () =>
                {
                    selectLevels.LoadingSelectScenes();
                }
            });
        }
        //修改制定关卡的状态
        data.SetLevel(Levels, true);
        // SetLevel above runs as soon as the dialog is shown, not on a click, and relies on the
        // GetLevel call having created the level node; then the door leading to "Level" + Levels,
        // if any, is set to IsOpen.
        var door = data.GetDoor("Level" + Levels);
        if (door != null)
        {
            door.state = "IsOpen";
            data.SetDoor(door);
        }
    }
    /// <summary>
    /// 隐藏输入界面
    /// </summary>
    public static void GameGG()
    {
        PageSwitching.AddHide("GameUI", "Canvas_Input");
    }
}
