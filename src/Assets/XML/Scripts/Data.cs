/*
 * Persists game progress in "Data.xml" through XMLManager under a WTK root: key count, sound
 * state, last ad time, level states, doors, player position and tips. Readers create a default
 * node on first access (3 keys, sound Open, level IsFail, door IsClose, position -6_-5_-1) and
 * query again before reading it. Setters query a node, change a child value and write it back with
 * UpdateXML, so they rely on the matching getter having created the node first. Several methods
 * also update scene objects found by name, and PlayAds links the reward ad to the key count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using Together;
using System;
using System.Runtime.InteropServices;

public partial class Data
{
    private XMLManager xml;
    private Ads ads;
    private Dialog dialog;
    public Data()
    {
        // Every Data instance opens its own XMLManager on the same file name; HelperInfo creates a
        // new Data on each call.
        xml = new XMLManager("Data.xml");
        this.ads = new Ads();
        this.dialog = new Dialog();
    }

    /// <summary>
    /// Count may be negative to spend keys, e.g. a stored "3" with Count = -1 becomes "2".
    /// </summary>
    public void AddKey(int Count = 1)
    {
        var keys = xml.QueryXMLNodes("WTK/Keys");
        if (keys == null)
        {
            xml.AddXML("WTK", new List<XMLHelper>() {
                new XMLHelper(){Key = "Keys",Values = new List<XMLHelper>(){
                    new XMLHelper(){Key = "Count",Value = "3"}
                } }
            });
        }
        // Queried again because keys is still null right after the default node was added.
        keys = xml.QueryXMLNodes("WTK/Keys");
        keys.Values.FirstOrDefault(c => c.Key == "Count").Value = (Convert.ToInt32(keys.Values.FirstOrDefault(c => c.Key == "Count").Value) + Count).ToString();
        xml.UpdateXML("WTK/Keys", keys);
        // Needs a scene object named "KeyCount" with a Text; the label is refreshed from the
        // stored value rather than the local sum.
        GameObject.Find("KeyCount").GetComponent<Text>().text = GetKeyCount().ToString();
    }

    /// <summary>
    /// 获取钥匙数量，没有则新建为3把
    /// </summary>
    public int GetKeyCount()
    {
        var keys = xml.QueryXMLNodes("WTK/Keys");
        if (keys == null)
        {
            xml.AddXML("WTK", new List<XMLHelper>() {
                new XMLHelper(){Key = "Keys",Values = new List<XMLHelper>(){
                    new XMLHelper(){Key = "Count",Value = "3"}
                } }
            });
            keys = xml.QueryXMLNodes("WTK/Keys");
        }
        // The count is stored as text and parsed on each read.
        return Convert.ToInt32(keys.Values.FirstOrDefault(c => c.Key == "Count").Value);
    }

    /// <summary>
    /// 设置声音
    /// </summary>
    public void SettingSound()
    {
        // GetSoundState runs first because it creates the Sound node when absent, so the query
        // below finds it.
        var state = GetSoundState();
        var sound = xml.QueryXMLNodes("WTK/Sound");
        // Toggle: "Open" mutes the "bgm" AudioSource, shows the closeSound icon and stores
        // "Close"; "Close" does the reverse; any other stored value changes nothing.
        if (state == "Open")
        {
            GameObject.Find("bgm").GetComponent<AudioSource>().volume = 0f;
            GameObject.Find("Sound").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Button/closeSound");
            sound.Values.FirstOrDefault(c => c.Key == "State").Value = "Close";
            xml.UpdateXML("WTK/Sound", sound);
        }
        else if (state == "Close")
        {
            GameObject.Find("bgm").GetComponent<AudioSource>().volume = 1f;
            GameObject.Find("Sound").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Button/openSound");
            sound.Values.FirstOrDefault(c => c.Key == "State").Value = "Open";
            xml.UpdateXML("WTK/Sound", sound);
        }
    }
    /// <summary>
    /// 获取声音状态
    /// </summary>
    /// <returns></returns>
    public string GetSoundState()
    {
        var sound = xml.QueryXMLNodes("WTK/Sound");
        if (sound == null)
        {
            xml.AddXML("WTK", new List<XMLHelper>() {
                new XMLHelper(){Key = "Sound",Values = new List<XMLHelper>(){
                    new XMLHelper(){Key = "State",Value = "Open"}
                } }
            });
        }
        // Re-queried since the node may have just been added.
        sound = xml.QueryXMLNodes("WTK/Sound");
        return sound.Values.FirstOrDefault(c => c.Key == "State").Value;
    }

    /// <summary>
    /// 返回广告播放上一次播放时间
    /// </summary>
    /// <returns></returns>
    public DateTime GetLastTimePlayAds()
    {
        var adsTime = xml.QueryXMLNodes("WTK/PlayAdsTime");
        if (adsTime == null)//如果为空则新建一个并返回默认时间
        {
            var t = HelpDate.DateToC(DateTime.Now);
            xml.AddXML("WTK", new List<XMLHelper>() {
                new XMLHelper(){Key = "PlayAdsTime",Values = new List<XMLHelper>(){
                   new XMLHelper(){Key = "Time",Value = t.ToString()}
               } }
            });
            // The first call stores the current time but returns DateTime's default (its minimum
            // value), so the elapsed time PlayAds logs is very large on the first run.
            return new DateTime();
        }
        // The stored value is a millisecond count from HelpDate.DateToC, turned back into local
        // time.
        return HelpDate.CToDateTime(Convert.ToInt64(xml.QueryXMLNodes("WTK/PlayAdsTime").Values.Find(c => c.Key == "Time").Value));
    }

    public void UpdatePlayAdsTime()
    {
        var adsTime = xml.QueryXMLNodes("WTK/PlayAdsTime");
        // Assumes the PlayAdsTime node exists; PlayAds calls GetLastTimePlayAds, which creates it,
        // before starting the ad.
        adsTime.Values.Find(c => c.Key == "Time").Value = HelpDate.DateToC(DateTime.Now).ToString();
        xml.UpdateXML("WTK/PlayAdsTime", adsTime);
    }

    public void PlayAds(Action action = null)
    {
        Debug.Log("广告初始化");
        // These TGSDK callbacks are reassigned on every call and only log.
        TGSDK.PreloadAdSuccessCallback = (ret) =>
        {
            //广告加载成功
            Debug.Log("广告配置数据获取成功");
        };

        TGSDK.PreloadAdFailedCallback = (error) =>
        {
            //广告加载失败
            Debug.Log("广告配置数据获取失败");
        };
        //视频广告播放状态回调 可以在广告播放成功和失败的回调里面写发放奖励的业务逻辑
        TGSDK.AwardVideoLoadedCallback = delegate (string ret)
        {
            Debug.Log("奖励视频广告已经准备好");
        };

        bool isReturn = false;
        // With no network a single-button notice is shown and the method returns before any ad, so
        // the caller's action never runs.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            dialog.Show(new DialogDto()
            {
                dialogType = DialogType.确认,
                Text = "当前网络不可用，请连接网络后再试",
                Confirm = () =>
                {
                    isReturn = true;
                }
            });
            isReturn = true;
        }
        if (isReturn)
        {
            return;
        }
        //获取钥匙数量
        Text KeyCount = GameObject.Find("KeyCount").GetComponent<Text>();
        // The KeyCount label fetched above is captured by the reward handler; the time since the
        // last ad, read here, is only logged and does not gate playback.
        var time = GetLastTimePlayAds();
        Debug.Log("返回时间：" + time);
        var t = DateTime.Now - time;
        Debug.Log("两次时间相差" + t.TotalMinutes + "分钟");
        //播放奖励视频广告
        ads._PlayAds(AdsType.激励广告, () =>
        {
            // In the reward handler: record the ad time, add one key, refresh the label, then run
            // the caller's action, so any key change in the action stacks on this +1.
            UpdatePlayAdsTime();
            AddKey(1);
            KeyCount.text = GetKeyCount().ToString();
            action?.Invoke();
        });
        Debug.Log("开始播放");
    }

    /// <summary>
    /// Door record as read from the XML: num is the door ID, state is set to "IsClose" on creation
    /// and "IsOpen" by GameWin, levelName is the level it leads to.
    /// </summary>
    public class DoorDto
    {
        public int num { get; set; }//传送门XMLID
        public string state { get; set; }//传送门状态
        public string levelName { get; set; }//关卡名
    }

    public class TipsDto
    {
        public int num { get; set; }//标签ID
        public string key { get; set; }//标签Key
        public string val { get; set; }//标签Val
        public string pName { get; set; }//标签图片名字
    }

    #region 生成XML文件
    /// <summary>
    /// 生成Levels节点
    /// </summary>
    public void LevelsXmlInit()
    {
        // GetLevel adds its entries under WTK/Levels, the container created here when absent.
        if (xml.QueryXMLNodes("WTK/Levels") == null)
        {
            xml.AddXML("WTK", new List<XMLHelper>() {
                new XMLHelper(){Key = "Levels"}
            });
        }
    }
    /// <summary>
    /// 获取制定关卡状态，去XML里找该关卡是否有数据。如果没有就新建并返回false，如果有就返回XML里的内容
    /// </summary>
    /// <param name="num">关卡ID</param>
    /// <returns></returns>
    public bool GetLevel(int num)
    {
        // E.g. num = 3 uses the path WTK/Levels/Level3, created with State "IsFail" if absent;
        // only an exact "IsWin" returns true.
        if (xml.QueryXMLNodes("WTK/Levels/Level" + num) == null)
        {
            xml.AddXML("WTK/Levels", new List<XMLHelper>() {
                new XMLHelper(){Key = "Level" + num,Values = new List<XMLHelper>(){
                    new XMLHelper(){ Key = "State",Value = "IsFail"}
                } }
            });
        }
        if (xml.QueryXMLNodes("WTK/Levels/Level" + num).Values.FirstOrDefault(c => c.Key == "State").Value == "IsWin")
            return true;
        return false;
    }
    /// <summary>
    /// 修改制定关卡状态
    /// </summary>
    /// <param name="num">关卡ID</param>
    /// <param name="IsWin">true胜利  false失败</param>
    public void SetLevel(int num, bool IsWin)
    {
        // The node must already exist, so GetLevel(num) has to run first, as GameWin does.
        var level = xml.QueryXMLNodes("WTK/Levels/Level" + num);
        string r = string.Empty;
        if (IsWin)
        {
            r = "IsWin";
        }
        else
        {
            r = "IsFail";
        }
        level.Values.Find(c => c.Key == "State").Value = r;
        xml.UpdateXML("WTK/Levels/Level" + num, level);
    }

    /// <summary>
    /// 生成Doors节点
    /// </summary>
    public void DoorXmlInit()
    {
        if (xml.QueryXMLNodes("WTK/Doors") == null)
        {
            xml.AddXML("WTK", new List<XMLHelper>() {
                new XMLHelper(){Key = "Doors"}
            });
        }
    }
    /// <summary>
    /// 获取传送门，不存在则新建
    /// </summary>
    /// <param name="dd"></param>
    /// <returns></returns>
    public DoorDto GetDoor(GameObject dd)
    {
        // The ID is the token after "door" in the object name, e.g. "x_door_5" gives "5"; if no
        // token equals "door", FindIndex gives -1 and the first token is used.
        var arr = dd.name.Split('_').ToList();
        int i = arr.FindIndex(c => c == "door");
        var num = arr[i + 1];
        //获取孩子的个数
        int childCount = dd.transform.childCount;
        string levelName = string.Empty;
        // The level name is the child's name only when there is exactly one child; otherwise it
        // stays empty.
        if (childCount == 1)//获取关卡名
        {
            levelName = dd.transform.GetChild(0).name;
        }

        var r = xml.QueryXMLNodes("WTK/Doors/Door[@ID='" + num + "']");
        if (r == null)
        {
            xml.AddXML("WTK/Doors", new List<XMLHelper>() {
                new XMLHelper(){Key = "Door",Values = new List<XMLHelper>(){
                    new XMLHelper(){ Key = "ID",Value = num},
                    new XMLHelper(){ Key = "State",Value = "IsClose"},
                    new XMLHelper(){ Key = "LevelName",Value = levelName},
                } }
            });
        }
        // Re-queried after a possible insert; a non-numeric ID makes Convert.ToInt32 throw
        // FormatException.
        r = xml.QueryXMLNodes("WTK/Doors/Door[@ID='" + num + "']");
        return new DoorDto()
        {
            num = Convert.ToInt32(num),
            state = r.Values.FirstOrDefault(c => c.Key == "State").Value,
            levelName = r.Values.FirstOrDefault(c => c.Key == "LevelName").Value
        };
    }
    /// <summary>
    /// 设置传送门状态
    /// </summary>
    /// <param name="dd"></param>
    public void SetDoor(DoorDto dd)
    {
        var door = xml.QueryXMLNodes("WTK/Doors/Door[@ID='" + dd.num + "']");
        // Only State is written back; num selects the node and levelName is not stored.
        door.Values.Find(c => c.Key == "State").Value = dd.state;
        xml.UpdateXML("WTK/Doors/Door[@ID='" + dd.num + "']", door);
    }
    /// <summary>
    /// 根据关卡名寻找传送门标签
    /// </summary>
    /// <param name="LevelName"></param>
    /// <returns></returns>
    public DoorDto GetDoor(string LevelName)
    {
        // Matches by LevelName and returns null when none exists, which GameOver uses to pick its
        // replay prompt.
        var r = xml.QueryXMLNodes("WTK/Doors/Door[@LevelName='" + LevelName + "']");
        if (r == null)
        {
            return null;
        }
        return new DoorDto()
        {
            num = Convert.ToInt32(r.Values.FirstOrDefault(c => c.Key == "ID").Value),
            state = r.Values.FirstOrDefault(c => c.Key == "State").Value,
            levelName = r.Values.FirstOrDefault(c => c.Key == "LevelName").Value
        };
    }

    /// <summary>
    /// Player实体类
    /// </summary>
    public class Player
    {
        public Vector3 vector3 { get; set; }
    }
    /// <summary>
    /// 获取玩家坐标
    /// </summary>
    /// <returns></returns>
    public Vector3 GetPlayerPos()
    {
        //监测是否有玩家节点
        if (xml.QueryXMLNodes("WTK/Player") == null)
        {
            xml.AddXML("WTK", new List<XMLHelper>() {
                new XMLHelper(){Key = "Player" }
            });
        }
        // Pos is created separately from Player, so a Player node without Pos still gets the
        // default.
        if (xml.QueryXMLNodes("WTK/Player/Pos") == null)
        {
            xml.AddXML("WTK/Player", new List<XMLHelper>() {
                new XMLHelper(){Key = "Pos" ,Values = new List<XMLHelper>(){
                    new XMLHelper(){Key = "Vector3",Value = "-6_-5_-1" }
                }}
            });
        }
        var v3 = xml.QueryXMLNodes("WTK/Player/Pos").Values.Find(c => c.Key == "Vector3").Value;
        // Stored as "x_y_z", e.g. the default "-6_-5_-1" parses to (-6, -5, -1); parsing uses the
        // current culture.
        float x = Convert.ToSingle(v3.Split('_')[0]);
        float y = Convert.ToSingle(v3.Split('_')[1]);
        float z = Convert.ToSingle(v3.Split('_')[2]);
        return new Vector3(x, y, z);
    }
    /// <summary>
    /// 设置玩家坐标
    /// </summary>
    /// <param name="vector3"></param>
    public void SetPlayerPos(Vector3 vector3)
    {
        // Assumes the Pos node exists, which GetPlayerPos creates; coordinates are joined with '_'
        // to match its parser.
        var v3 = xml.QueryXMLNodes("WTK/Player/Pos");
        v3.Values.Find(c => c.Key == "Vector3").Value = vector3.x + "_" + vector3.y + "_" + vector3.z;
        xml.UpdateXML("WTK/Player/Pos", v3);
    }

    /// <summary>
    /// 生成Tips节点
    /// </summary>
    public void TipsXmlInit()
    {
        if (xml.QueryXMLNodes("WTK/Tips") == null)
        {
            xml.AddXML("WTK", new List<XMLHelper>() {
                new XMLHelper(){Key = "Tips"}
            });
        }
    }
    /// <summary>
    /// 修改设置标签
    /// </summary>
    /// <param name="td"></param>
    /// <returns></returns>
    public void SetTip(TipsDto td)
    {
        var tip = xml.QueryXMLNodes("WTK/Tips/Tip[@ID='" + td.num + "']");
        if (tip == null)//找不到，说明不存在，则需要新建
        {
            // A new Tip stores all four fields; the early return skips the update path.
            xml.AddXML("WTK/Tips", new List<XMLHelper>() {
                new XMLHelper(){Key = "Tip",Values = new List<XMLHelper>(){
                    new XMLHelper(){ Key = "ID",Value = $"{td.num}"},
                    new XMLHelper(){ Key = "Key",Value = td.key},
                    new XMLHelper(){ Key = "Val",Value = td.val},
                    new XMLHelper(){ Key = "PictureName",Value = td.pName}
                } }
            });
            return;
        }
        // For an existing Tip the ID stays unchanged and the other three fields are overwritten.
        tip.Values.Find(c => c.Key == "Key").Value = td.key;
        tip.Values.Find(c => c.Key == "Val").Value = td.val;
        tip.Values.Find(c => c.Key == "PictureName").Value = td.pName;
        xml.UpdateXML("WTK/Tips/Tip[@ID='" + td.num + "']", tip);
    }
    /// <summary>
    /// 根据key取出标签内容
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public TipsDto GetTip(string key)
    {
        // Looks up by Key and returns null when no Tip matches; the stored ID is parsed back to
        // int.
        var tip = xml.QueryXMLNodes("WTK/Tips/Tip[@Key='" + key + "']");
        if (tip == null)
        {
            return null;
        }
        return new TipsDto()
        {
            num = Convert.ToInt32(tip.Values.FirstOrDefault(c => c.Key == "ID").Value),
            key = tip.Values.FirstOrDefault(c => c.Key == "Key").Value,
            val = tip.Values.FirstOrDefault(c => c.Key == "Val").Value,
            pName = tip.Values.FirstOrDefault(c => c.Key == "PictureName").Value
        };
    }
    #endregion
}
