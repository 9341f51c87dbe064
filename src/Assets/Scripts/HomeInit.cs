/*
 * Sets up the home screen on Awake. It shows the Home and GameSetting pages, applies the saved
 * sound state, and initialises animators, tip data and ads. It then wires the ad, sound,
 * animator-select, start, exit and tips buttons, clearing old listeners first. TipsInit rewrites
 * the stored tip list using the active animator's Remarks for the "jj" entry, and the animator
 * picker also calls it after a switch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class HomeInit : MonoBehaviour
{
	private Data data;
	private Dialog dialog;
	UIClickEvent uce = new UIClickEvent();
	private SwitchAnima  switchAnima;


    private void Awake()
    {
		PageSwitching.Show("GameUI", new[] { "Home", "GameSetting" });
		data = new Data();
		dialog = new Dialog();
		switchAnima = new SwitchAnima();
		SoundInit();
		switchAnima.InitAnimators();
		#region 界面按钮
		Button pa = GameObject.Find("PlayAds").GetComponent<Button>();//播放广告
		pa.onClick.RemoveAllListeners();
		data.TipsXmlInit();
		AdsInit();
		Ads ads = new Ads();
		pa.onClick.AddListener(()=> {
			dialog.Show(new DialogDto
			{
				dialogType = DialogType.确认和取消,
				Text = "是否要观看广告获取1把钥匙",
				Confirm = () =>
				{
					data.PlayAds();
				}
			});
		
		});
		Button sound = GameObject.Find("Sound").GetComponent<Button>();//音乐开关
		sound.onClick.RemoveAllListeners();
		sound.onClick.AddListener(()=> {
			data.SettingSound();
		});


		Button sa = GameObject.Find("SelectAnimatorBtn").GetComponent<Button>();//风格选择
		sa.onClick.RemoveAllListeners();
		sa.onClick.AddListener(() => {
			PageSwitching.Show("GameUI", new[] { "GameSetting","SelectAnimator" });
		});
		// The key count is read and shown once, when Awake runs.
		int keyCount = data.GetKeyCount();
		GameObject.Find("KeyCount").GetComponent<Text>().text = keyCount.ToString();
		#endregion
		Button open_ExitBut = PageSwitching.SelectGameObject("Home", "ExitBut").GetComponent<Button>();//退出游戏
		Button open_StatrBut = PageSwitching.SelectGameObject("Home","StatrBut").GetComponent<Button>();//开始游戏
		open_StatrBut.onClick.RemoveAllListeners();
		open_ExitBut.onClick.RemoveAllListeners();
		// This local shadows the field; the start and exit closures use this local.
		UIClickEvent uce = new UIClickEvent();

		open_StatrBut.onClick.AddListener(() =>
		{
			uce.StartGame();

		});
		open_ExitBut.onClick.AddListener(delegate /*玩家按下退出游戏按钮时执行*/
		{
			this.dialog.Show(new DialogDto
			{
				Confirm = () =>
				{
					uce.ExitGame();
				},
				dialogType = DialogType.确认和取消,
				Text = "确认退出游戏吗？"
			});
		});

		TipsInit();

		Button tips = GameObject.Find("GameSetting").transform.GetChild(0).Find("Tips").GetComponent<Button>();
		tips.onClick.RemoveAllListeners();
		tips.onClick.AddListener(()=> {
			UIClickEvent tipsEvent = new UIClickEvent();
			tipsEvent.GameSettingTips(false);
		});
	}

    
    void Update()
	{
		
	}
	/// <summary>
	/// Initialises the ad SDK and requests a preload; the message is printed right after these
	/// calls.
	/// </summary>
	private void AdsInit()
    {
		Together.TGSDK.Initialize("YOUR_TGSDK_APP_ID");
		Together.TGSDK.PreloadAd();
		print("广告预加载成功");
	}
	/// <summary>
	/// Sound state is either "Open" or "Close"; any other value leaves the volume and icon
	/// unchanged.
	/// </summary>
	private void SoundInit()
	{
		string SoundState = data.GetSoundState();
		if (SoundState == "Open")
		{
			GameObject.Find("bgm").GetComponent<AudioSource>().volume = 1;
			GameObject.Find("Sound").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Button/openSound");
		}
		else if (SoundState == "Close")
		{
			GameObject.Find("bgm").GetComponent<AudioSource>().volume = 0;
			GameObject.Find("Sound").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Button/closeSound");
		}
	}
	/// <summary>
	/// Builds a map from key to [display text, pName] and stores each entry through SetTip,
	/// numbered from 1 in enumeration order.
	/// </summary>
	public void TipsInit()
    {
		Dictionary<string, string[]> dicName = new Dictionary<string, string[]>();
		dicName.Add("box", new string[] { "箱子", "box" });
		dicName.Add("push", new string[] { "推动", "" });
		dicName.Add("stop", new string[] { "停止", "" });
		dicName.Add("flag", new string[] { "旗子", "" });
		SwitchAnima sa = new SwitchAnima();
		string isUsingId = sa.GetIsUsingAnimator();
		// The "jj" tip takes the active animator's Remarks; every key is distinct, since a
		// repeated Add would throw.
		SwitchAnima.AnimatorDto animator = sa.GetAnimator(isUsingId);
		dicName.Add("jj", new string[] { animator.Remarks , "" });
		dicName.Add("door", new string[] { "门", "" });
		dicName.Add("win", new string[] { "胜利", "" });
		dicName.Add("you", new string[] { "你", "" });
		dicName.Add("wall", new string[] { "墙", "wall" });
		dicName.Add("bee", new string[] { "蜜蜂", "" });
		dicName.Add("gear", new string[] { "齿轮", "" });
		dicName.Add("hot", new string[] { "热的", "" });
		dicName.Add("melt", new string[] { "融化", "" });
		dicName.Add("water", new string[] { "水", "" });
		dicName.Add("weak", new string[] { "不牢固", "" });
		dicName.Add("defeat", new string[] { "失败", "" });
		dicName.Add("key", new string[] { "钥匙", "" });
		dicName.Add("open", new string[] { "打开", "" });
		dicName.Add("shut", new string[] { "关闭", "" });
		dicName.Add("sink", new string[] { "下沉", "" });
		Data.TipsDto td = new Data.TipsDto();
		int num = 1;
		// data is assigned here, so TipsInit does not depend on Awake having run.
		data = new Data();
		foreach (KeyValuePair<string, string[]> key in dicName)
		{
			td = new Data.TipsDto();
			td.key = key.Key;
			td.val = key.Value[0];
			td.pName = key.Value[1];
			td.num = num;
			data.SetTip(td);
			num += 1;
		}
	}
}
