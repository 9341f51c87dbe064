/*
 * Prepares the level-select map. Level markers are coloured by whether their level is recorded as
 * passed, doors saved as open are removed, and the Return button asks for confirmation before
 * showing Home. The scene's PlayerController is then moved to the saved position and given two hit
 * events, one for touching a door and one for touching a level marker. Both handlers work through
 * the shared Data instance and act only after the player confirms in a Dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Script.Public.Controller.Model;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelInit : MonoBehaviour
{
    private Dialog dialog;
    private PlayerController _player;
    Data data;

    // Start is called before the first frame update
    void Start()
    {
        dialog = new Dialog();
        data = new Data();
        LevelInit();
        DoorInit();

        var returnbtn= GameObject.Find("Return").GetComponent<Button>();
        // Listeners are cleared before adding, so running Start again does not stack a second
        // handler; the Tips button below is handled the same way.
        returnbtn.onClick.RemoveAllListeners();
        returnbtn.onClick.AddListener(() =>
        {
            dialog.Show(new DialogDto()
            {
                dialogType = DialogType.确认和取消,
                Text = "是否返回首页吗",
                Confirm = () =>
                {
                    PageSwitching.Show("GameUI", new[] { "Home", "GameSetting" });
                    var btn = GameObject.Find("GameSetting").transform.GetChild(0).Find("Tips").GetComponent<Button>();
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        new UIClickEvent().GameSettingTips(false);
                    });
                }
            });

           
            
        });
        
        
        // 标记主角初始化----
        _player = FindObjectOfType<PlayerController>();
        _player.IsRecord = true;
        _player.gameObject.transform.localPosition = data.GetPlayerPos();

        _player.AddToHitEvent(new ToHitEvent()
        {
            triggerItemA = "Player",
            triggerItemB = "S_door",
            triggerName = "PlayerOpenDoor",
            SuccessEvent = PlayerOpenDoor
        });
        _player.AddToHitEvent(new ToHitEvent()
        {
            triggerItemA = "Player",
            triggerItemB = "S_level",
            triggerName = "PlayerJoinLevel",
            SuccessEvent = PlayerJoinLevel
        });
        // 标记主角初始化----
    }

    private void Update()
    {
    }

    private void PlayerOpenDoor(ToHitItems toHitItems)
    {
        // With no key, the player is offered an ad instead, and the guard below then ends the
        // handler.
        if (data.GetKeyCount() < 1)
        {
            dialog.Show(new DialogDto()
            {
                dialogType = DialogType.确认和取消,
                Text = "钥匙不足，不能开门，是否观看广告获取钥匙",
                Confirm = () => { data.PlayAds(null); }
            });
        }

        if (data.GetKeyCount() < 1) return;

        // 门编号
        var arr = toHitItems.ItemB.name.Split('_').ToList();
        var num = arr.FindIndex(c => c == "door");
        var DoorID = Convert.ToInt32(arr[num + 1]);

        // 拿门数据
        var door = data.GetDoor(toHitItems.ItemB);
        // 是否要过关
        var levelName = door.levelName.Replace("Level", "");

        // A door with no level name opens permanently: a key is spent and IsOpen is saved, and
        // DoorInit uses that to remove the door on the next load. A door tied to a level, such as
        // Level5 (shown as 5 in the prompt), also costs a key, but nothing is saved here, so
        // DoorInit will not remove it.
        if (string.IsNullOrEmpty(door.levelName))
        {
            _player.IsRecord = true;
            dialog.Show(new DialogDto()
            {
                dialogType = DialogType.确认和取消,
                Text = "是否消耗1把钥匙永久打开此门?",
                Confirm = () =>
                {
                    Destroy(toHitItems.ItemB);
                    data.AddKey(-1);
                    data.SetDoor(new Data.DoorDto
                    {
                        num = DoorID,
                        state = "IsOpen"
                    });
                }
            });
        }
        else
        {
            _player.IsRecord = false;
            dialog.Show(new DialogDto()
            {
                dialogType = DialogType.确认和取消,
                Text = "是否消耗1把钥匙打开此门?(必须过关第"+levelName+"关才能永久打开)",
                Confirm = () =>
                {
                    Destroy(toHitItems.ItemB);
                    data.AddKey(-1);
                }
            });
        }
    }

    private void PlayerJoinLevel(ToHitItems toHitItems)
    {
        // The level number is the last underscore part of the marker name, for example S_level_7
        // gives 7. A passed level only changes the prompt, and both branches load the same scene.
        var s = Convert.ToInt32(toHitItems.ItemB.name.Split('_').Last());
        if (data.GetLevel(s))
        {
            dialog.Show(new DialogDto
            {
                dialogType = DialogType.确认和取消,
                Text = "该重玩本关卡，重玩关卡将不奖励钥匙？",
                Confirm = () =>
                {
                    new SelectLevels {Levels = s}.LoadingLevelsScenes();
                }
            });
        }
        else
        {
            dialog.Show(new DialogDto
            {
                dialogType = DialogType.确认和取消,
                Text = "是否要进入第" + s + "关吗？",
                Confirm = () => { new SelectLevels {Levels = s}.LoadingLevelsScenes(); }
            });
        }
    }


    // 关卡初始化 --------
    private void LevelInit()
    {
        // LevelsXmlInit runs before GetLevel reads completion state, and GetItems matches any
        // collider whose name contains level.
        data.LevelsXmlInit();
        GetItems("level").ForEach(c =>
        {
            var l = Convert.ToInt32(c.name.Split('_').Last());
            Material material;
            if (data.GetLevel(l))
            {
                material = Resources.Load<Material>("Levels/Materials/Success");
            }
            else
            {
                material = Resources.Load<Material>("Levels/Materials/Fail");
            }

            var sprite = c.GetComponent<SpriteRenderer>();
            sprite.material = material;
            // Reading sprite.material gives the renderer its own material copy, and the sprite's
            // tint is written back onto it so the loaded material keeps the marker's colour.
            sprite.material.color = sprite.color;
        });
    }

    // 门初始化 --------
    private void DoorInit()
    {
        data.DoorXmlInit();
        GetItems("S_door").ForEach(c =>
        {
            var door = data.GetDoor(c);
            // Only doors whose saved state is IsOpen are destroyed; all other doors stay on the
            // map.
            if (door.state == "IsOpen") Destroy(c);
        });
    }


    private List<GameObject> GetItems(string item)
    {
        // FindObjectsOfTypeAll also returns inactive objects, and the match is a substring of the
        // name, so item also matches longer names that contain it.
        return ((Collider2D[]) Resources.FindObjectsOfTypeAll(typeof(Collider2D))).Where(g => g.name.Contains(item))
            .Select(e => e.gameObject).ToList();
    }
}
