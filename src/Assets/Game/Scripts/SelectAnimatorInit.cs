/*
 * Builds and runs a sideways-scrolling picker of character animators. On enable it loads every
 * animator entry and lays the characters out left to right, each with a background frame and a
 * header and footer label. Each frame, a one-finger drag pans the camera, and a tap that starts
 * and ends on the same character opens a dialog to unlock it with keys or make it the active one.
 * The layout fields vector3, interval_Width and camerawidth are set while building and reused by
 * Update to clamp panning. switchSelected swaps the frames and label names between the old and new
 * active character, and UpdateTextPos keeps the screen-space labels over their world-space frames
 * after each pan.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class SelectAnimatorInit : MonoBehaviour
{
	private Transform Content;
	private SwitchAnima switchAnima;
	private float cameraheight; // 屏幕高度
	private float camerawidth;//屏幕宽度
	/// <summary>
	/// Set by GetBg to half the scaled width of a background frame. That works out to 0.1 of the
	/// view width, and OnEnable spaces characters by multiples of it.
	/// </summary>
	private float interval_Width;//动画物体间隔
	/// <summary>
	/// Layout cursor. GetBg resets it to the left view edge at z -8, and OnEnable advances x per
	/// character, so after building it holds the x of the rightmost character, which Update uses as
	/// the pan limit.
	/// </summary>
	private Vector3 vector3;
	private Dialog dialog;
	private Data data;
	/// <summary>
	/// Id of the active animator; taps on it are ignored.
	/// </summary>
	string isUsing;
	Camera camera;
	GameObject cover;
	/// <summary>
	/// Name under the finger at Began, compared with the name at Ended to recognise a tap.
	/// </summary>
	string startName = string.Empty;
	string endName = string.Empty;
	Vector2 startPos;
	/// <summary>
	/// Set by any Moved phase, so a drag that ends is not treated as a tap.
	/// </summary>
	bool isMove;
	/// <summary>
	/// Header and footer labels named "&lt;Id&gt;_FooterText" or
	/// "&lt;Id&gt;_HeaderText_&lt;state&gt;"; UpdateTextPos and switchSelected split these names on
	/// '_' to get the Id, label kind and state.
	/// </summary>
	List<Text> list_Text;
	void Start()
	{

	}
	private void Update()
	{
		// Only the first touch is read. Began, Moved, Canceled and other phases return early, so
		// the tap handling below runs only on Ended.
		if(Input.touchCount > 0)
        {
			var touch = Input.GetTouch(0);
			switch (touch.phase)
			{
				case TouchPhase.Began:
					startPos = touch.position;
					GetName(touch, ref startName);
					isMove = false;
					return;
				case TouchPhase.Ended:
					break;
				case TouchPhase.Moved:
					// Pixel offset divided by 100 and subtracted, so content follows the finger: a
					// 200-pixel swipe right moves the camera 2 units left. startPos is reset so
					// the next offset is incremental.
					Vector2 offset = touch.position - startPos;//yidong
					startPos = touch.position;
					Vector3 defaultCa = camera.transform.localPosition;
					Vector3 newCa = defaultCa;
					newCa.x -= offset.x / 100;
					// Left bound is 0; right bound is the rightmost character's x minus half the
					// view width plus 1.5 intervals.
					if (newCa.x < 0)
						newCa.x = 0;
					if (newCa.x > vector3.x - camerawidth / 2 + interval_Width * 1.5f)
					{
						newCa.x = vector3.x - camerawidth / 2 + interval_Width * 1.5f;
					}
					// The step is capped at 40 units per second, about 0.67 units per frame at 60
					// fps.
					camera.transform.localPosition = Vector3.MoveTowards(defaultCa, newCa, 40 * Time.deltaTime);
					// The cover follows the main camera in x and y so it stays centered in view.
					cover.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, cover.transform.position.z);
					isMove = true;
					// Labels live in screen space, so they must be moved after every camera move.
					UpdateTextPos();
					return;
				case TouchPhase.Canceled:
					return;
				default:
					return;
			}
			if (isMove)
				return;
			string endName = string.Empty;
			GetName(touch, ref endName);
			// A tap counts only when both the start and end points resolve to the same character
			// name.
			if (!string.IsNullOrEmpty(startName) && !string.IsNullOrEmpty(endName))
			{
				if (startName == endName)
				{
					string name = endName;
					if (isUsing == name)
						return;
					SwitchAnima.AnimatorDto animDto = switchAnima.GetAnimator(name);
					if (!animDto.IsUnlock)
					{
						// Locked character: on confirm, the key count is checked against Price,
						// keys are deducted by adding a negative amount, the entry is saved as
						// unlocked, and then it is made active.
						dialog.Show(new DialogDto { dialogType = DialogType.确认和取消, Text = "是否花费" + animDto.Price + "把钥匙解锁" + animDto.Remarks,
						Confirm=()=>
                        {
							Debug.Log("点击确认");
							int keyC = data.GetKeyCount();
							Debug.Log("钥匙数量"+ keyC);
							if(keyC < animDto.Price)
							{
								dialog.Show(new DialogDto { dialogType = DialogType.确认和取消, Text = "钥匙数量不足！请通过观看广告，闯关获取钥匙！"});
								return;
							}
							data.AddKey(-animDto.Price);
							switchAnima.SetAnimator(new SwitchAnima.AnimatorDto { Id = name, IsUnlock = true });
							switchSelected(name);
						} });
					}
					else
					{

						dialog.Show(new DialogDto {dialogType = DialogType.确认和取消,Text ="是否切换为"+ animDto.Remarks,Confirm = () => {
							switchSelected(name);
						} });
					}
				}
			}
			startName = string.Empty;
			endName = string.Empty;
		}
	}
	/// <summary>
	/// Raycasts the UI first. Only when no UI element is hit does it test 2D colliders at the
	/// touch's world point, taking the parent name of the first collider, which is the character
	/// object owning the frame. If UI was hit, name keeps its incoming value.
	/// </summary>
	private void GetName(Touch touch, ref string name)
    {
		PointerEventData eventData = new PointerEventData(EventSystem.current);
		//有鼠标的设备可对touch.poise进行转换
		eventData.position = new Vector2(touch.position.x, touch.position.y);

		List<RaycastResult> result = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventData, result);
		if (result.Count == 0)
		{

			Collider2D[] c2d = Physics2D.OverlapPointAll(Camera.main.ScreenPointToRay(touch.position).origin);
			if (c2d.Length > 0)
			{
				name = c2d[0].transform.parent.name;
				return;
			}
			name = string.Empty;
		}
	}
	/// <summary>
	/// Same lookup as the touch overload, taking a screen position instead.
	/// </summary>
	private void GetName(Vector3 pos, ref string name)
	{
		PointerEventData eventData = new PointerEventData(EventSystem.current);
		//有鼠标的设备可对touch.poise进行转换
		eventData.position = new Vector2(pos.x, pos.y);

		List<RaycastResult> result = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventData, result);
		if (result.Count == 0)
		{

			Collider2D[] c2d = Physics2D.OverlapPointAll(Camera.main.ScreenPointToRay(pos).origin);
			if (c2d.Length > 0)
			{
				name = c2d[0].transform.parent.name;
				return;
			}
			name = string.Empty;
		}
	}
	/// <summary>
	/// Demotes the current active character, then promotes name. Any exception stops the remaining
	/// steps and is only printed.
	/// </summary>
	private void switchSelected(string name)
    {
		try
		{
		GameObject _parent = GameObject.Find("selected_bg").transform.parent.gameObject;
		// Relies on the frame being the parent's first child; Destroy takes effect at the end of
		// the frame.
		Destroy(_parent.transform.GetChild(0).gameObject);
		GameObject default_bg = GameObject.Instantiate(GameObject.Find("Default_Bg"));
		default_bg.transform.parent = _parent.transform;
		default_bg.transform.localPosition = new Vector3(0, 0, 1);
		default_bg.name = "default_bg";
		// Keeps the Id and kind parts of the old header's name and replaces its state with
		// "default".
		var _old_text = list_Text.FirstOrDefault(c => c.name.Contains("selected"));
		_old_text.name = _old_text.name.Split('_')[0] + "_" + _old_text.name.Split('_')[1] + "_default";
		_old_text.text = "已拥有";
		isUsing = name;
		switchAnima.SetIsUsingAnimator(name);
		GameObject _parent2 = GameObject.Find(name);
		Destroy(_parent2.transform.GetChild(0).gameObject);
		GameObject selected_bg = GameObject.Instantiate(GameObject.Find("Selected_Bg"));
		selected_bg.transform.parent = _parent2.transform;
		selected_bg.transform.localPosition = new Vector3(0, 0, 1);
		selected_bg.name = "selected_bg";
		// Header labels are added to list_Text before footers, so the first match on the Id is the
		// header.
		var _new_text = list_Text.FirstOrDefault(c => c.name.Contains(name));
		_new_text.name = _new_text.name.Split('_')[0] + "_" + _new_text.name.Split('_')[1] + "_selected";
		_new_text.text = "正使用";
		// Rewrites the tip entries so the tip for the active character uses its Remarks.
		HomeInit homeInit = new HomeInit();
		homeInit.TipsInit();
        }catch(System.Exception e)
        {
			print(e.Message);
        }
	}
	/// <summary>
	/// For each label, finds the character by the Id part, then the "header" or "footer" anchor
	/// under its first child, and projects that anchor to screen space.
	/// </summary>
	private void UpdateTextPos()
	{
		list_Text.ForEach(c =>
		{
			string name = c.name.Split('_')[0];
			string isHead = c.name.Split('_')[1];
			Vector3 vector = new Vector3();
			if (isHead == "HeaderText")
			{
				Transform header_text_pos = GameObject.Find(name).transform.GetChild(0).transform.Find("header").transform;
				vector = Camera.main.WorldToScreenPoint(header_text_pos.position);
			}
			if (isHead == "FooterText")
			{
				Transform footer_text_pos = GameObject.Find(name).transform.GetChild(0).transform.Find("footer").transform;
				vector = Camera.main.WorldToScreenPoint(footer_text_pos.position);
			}
			c.transform.position = vector;
		});
	}
	/// <summary>
	/// Rebuilds the whole picker each time the object is enabled. The view size must be computed
	/// before GetBg, which reads it and also resets vector3 and interval_Width.
	/// </summary>
	private void OnEnable()
	{
		camera = FindObjectOfType<Camera>();
		camera.transform.position = new Vector3(0, 0, camera.transform.position.z);
		dialog = new Dialog();
		switchAnima = new SwitchAnima();
		data = new Data();
		Destroy(GameObject.Find("Cover"));
		GameObject objPrefab = Resources.Load<GameObject>("Levels/LoadBackground/Cover");
		cover = Instantiate(objPrefab);
		cover.name = "Cover";
		cover.transform.localPosition = new Vector3(0, 0, -6.5f);
		// Orthographic view height: size 5 gives height 10, and with a 16:9 aspect the width is
		// about 17.78.
		cameraheight = Camera.main.orthographicSize * 2;//屏幕高度
		camerawidth = cameraheight * Camera.main.aspect; //屏幕宽度
		List<SwitchAnima.AnimatorDto> list = switchAnima.GetAllAnimator();
		list_Text = new List<Text>();
		GameObject default_bg = GetBg("Default_Bg");
		GameObject lock_bg = GetBg("Lock_Bg");
		GameObject selected_bg = GetBg("Selected_Bg");
		isUsing = switchAnima.GetIsUsingAnimator();
		int index = 0;
        // Clears labels from a previous build under this UI transform.
        foreach (Transform item in this.transform)
        {
			Destroy(item.gameObject);
        }
		// OrderByDescending is a stable sort, so unlocked entries come first and each group stays
		// ordered by ascending Price.
		list.OrderBy(c=>c.Price).OrderByDescending(c=>c.IsUnlock).ToList().ForEach(c =>
		{
			// With a view width of 17.78 the interval is 1.778. The first x is -8.89 + 2.67 =
			// -6.22, and each later character is 4.44 further right.
			if (++index == 1)
				vector3.x += interval_Width * 1.5f;
			else
				vector3.x += interval_Width * 2.5f;
			// Removes a leftover object with the same Id from an earlier build.
			Destroy(GameObject.Find(c.Id));
			GameObject Animator = new GameObject();
			SpriteRenderer spriteRenderer = Animator.AddComponent<SpriteRenderer>();
			spriteRenderer.sprite = Resources.Load<Sprite>("Animation/Chicken/Chicken");
			Animator animator = Animator.AddComponent<Animator>();
			animator.runtimeAnimatorController = c.runtimeAnimatorController;
			animator.Play(c.Idle);
			Animator.transform.localScale = new Vector3(c.Size.x, c.Size.y, 1);
			Animator.name = c.Id;
			Vector3 scale = Animator.transform.localScale;
			// The bounds already include Size, so the character ends up 0.2 of the view height
			// both tall and wide.
			scale.y *= cameraheight / spriteRenderer.bounds.size.y * 0.2f;
			scale.x *= cameraheight / spriteRenderer.bounds.size.x * 0.2f;
			Animator.transform.localScale = new Vector3(scale.x, scale.y, 1);
			Animator.transform.localPosition = vector3;
			GameObject selected = null;
			string selected_bg_name = string.Empty;
			Vector3 local = new Vector3();
			string tips = string.Empty;
			string menu = string.Empty;
			// State picks the frame, its z offset, the header text and the state suffix: active,
			// then locked, otherwise owned.
			if (isUsing == c.Id)
			{
				selected = Instantiate(selected_bg);
				selected_bg_name = "selected_bg";
				local = new Vector3(0, 0, 1);
				tips = "正使用";
				menu = "selected";
			}
			else if (c.IsUnlock == false)
			{
				selected = Instantiate(lock_bg);
				selected_bg_name = "lock_bg";
				local = new Vector3(0, 0, -1);
				tips = "需" + c.Price + "钥匙";
				menu = "lock";
			}
			else
			{
				selected = Instantiate(default_bg);
				selected_bg_name = "default_bg";
				local = new Vector3(0, 0, 1);
				tips = "已拥有";
				menu = "default";
			}
			selected.transform.parent = Animator.transform;
			selected.transform.localPosition = local;
			selected.name = selected_bg_name;

			// The footer shows Remarks and the header shows the state text, each placed at the
			// frame's "footer" and "header" anchors.
			Text footerText = Instantiate(Resources.Load<Text>("UI/Preform/SelectAnimator/Footer_Text"));
			footerText.name = c.Id + "_FooterText";
			footerText.text = c.Remarks;
			footerText.transform.parent = this.transform;
			Transform footer_text_pos = selected.transform.Find("footer").transform;
			Vector3 vector = Camera.main.WorldToScreenPoint(footer_text_pos.position);
			footerText.transform.position = vector;

			Text headerText = Instantiate(Resources.Load<Text>("UI/Preform/SelectAnimator/Header_Text"));
			headerText.name = c.Id + "_HeaderText_" + menu;
			headerText.text = tips;
			headerText.transform.parent = this.transform;
			Transform header_text_pos = selected.transform.Find("header").transform;
			vector = Camera.main.WorldToScreenPoint(header_text_pos.position);
			headerText.transform.position = vector;
			list_Text.Add(headerText);
			list_Text.Add(footerText);
		});
		#region 返回
		// Listeners are cleared first because OnEnable can run again. On confirm it destroys every
		// character object and shows the home pages.
		Button ret = GameObject.Find("Return").GetComponent<Button>();
		ret.onClick.RemoveAllListeners();
		ret.onClick.AddListener(() => {
			dialog.Show(new DialogDto
			{
				dialogType = DialogType.确认和取消,
				Text = "是否返回首页吗",
				Confirm = () =>
					{
						list.ForEach(c =>
						{
							Destroy(GameObject.Find(c.Id));
						});
						PageSwitching.Show("GameUI", new[] { "Home", "GameSetting" });
					}
			});
		});
		#endregion
		// Stretches the cover so it fills the view.
		MatchingAnimatorToCamera(cover);
	}
	/// <summary>
	/// Loads a frame prefab, destroys any earlier instance of the same name, and clones it
	/// off-screen at (99, 99) scaled to 0.6 of the view height and 0.2 of the view width. The clone
	/// serves as the template that OnEnable copies per character.
	/// </summary>
	GameObject GetBg(string Path)
	{
		GameObject _obj = Resources.Load("UI/Preform/SelectAnimator/" + Path) as GameObject;
		Destroy(GameObject.Find(Path));
		SpriteRenderer spriteRenderer = _obj.GetComponent<SpriteRenderer>();
		GameObject temp = Instantiate(_obj, new Vector3(99, 99, 0), _obj.transform.rotation);//随便写个看不见的地方实例化，然后调整大小
		Vector3 myvec = temp.transform.localScale;
		myvec.y = cameraheight / spriteRenderer.bounds.size.y * 0.6f;
		myvec.x = camerawidth / spriteRenderer.bounds.size.x * 0.2f;
		temp.transform.localScale = myvec;
		temp.name = Path;
		interval_Width = spriteRenderer.bounds.size.x / 2 * myvec.x;
		vector3 = new Vector3(-camerawidth/2, 0, -8);
		return temp;
	}
	/// <summary>
	/// 匹配等比缩放
	/// </summary>
	/// <param name="_objanimator"></param>
	void MatchingAnimatorToCamera(GameObject _objanimator)
	{
		SpriteRenderer spriteRenderer = new SpriteRenderer();
		if (_objanimator != null)
		{
			spriteRenderer = _objanimator.GetComponent<SpriteRenderer>();
		}
		// Multiplies the scale by view size over current bounds so the sprite fills the view, then
		// centers it on the camera, keeping its z.
		Vector3 myvec = _objanimator.transform.localScale;
		float cameraheight = Camera.main.orthographicSize * 2;//屏幕高度
		float camerawidth = cameraheight * Camera.main.aspect; //屏幕宽度
		myvec.x *= camerawidth / spriteRenderer.bounds.size.x;
		myvec.y *= cameraheight / spriteRenderer.bounds.size.y;
		_objanimator.transform.localScale = myvec;
		_objanimator.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, _objanimator.transform.position.z);
	}
}
