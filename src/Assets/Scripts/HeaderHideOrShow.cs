/*
 * Slides the parent header in and out horizontally. Start computes the shown and hidden positions
 * from the GameUI and parent rect sizes and registers a click toggle, and Update moves the parent
 * toward the chosen target at 500 units per second. The parent's name carries the state, so it
 * must contain _Show or _Hide for the toggle to switch.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 顶部隐藏和显示
/// </summary>
public class HeaderHideOrShow : MonoBehaviour
{

    private Transform parent;
    private Vector3 ShowPos;
    private Vector3 HidePos;

    private Vector3 pos;

    private bool IsMove = false;

    // Start is called before the first frame update
    void Start()
    {
        parent = transform.parent;
        float ScreenWidth = GameObject.Find("GameUI").GetComponent<RectTransform>().rect.width;
        float ScreenHeight = GameObject.Find("GameUI").GetComponent<RectTransform>().rect.height;
        // With GameUI at 1920x1080 and a 400x100 parent, HidePos is (1160, 440) and ShowPos is
        // (710, 440). With a centred pivot, the hidden position pushes the parent fully past the
        // right edge, and the shown position keeps a 50-unit margin.
        float width = parent.GetComponent<RectTransform>().rect.width / 2;
        float height = parent.GetComponent<RectTransform>().rect.height / 2;
        //隐藏时的坐标
        HidePos.x = ScreenWidth / 2 + width;
        HidePos.y = ScreenHeight / 2 - height - 50f;
        //显示时的坐标
        ShowPos.x = ScreenWidth / 2 - width - 50;
        ShowPos.y = ScreenHeight / 2 - height - 50f;
        parent.localPosition = ShowPos;
        Button Hide_Show = GetComponent<Button>();
        Hide_Show.onClick.RemoveAllListeners();
        Hide_Show.onClick.AddListener(()=> { 
            string name = parent.name;
            if (name.Contains("Show"))
            {
                transform.localEulerAngles = new Vector3(0, 0, 180);
                pos = HidePos;
                parent.name = name.Replace("_Show", "_Hide");
            }else
            {
                transform.localEulerAngles = new Vector3(0, 0, 0);
                pos = ShowPos;
                parent.name = name.Replace("_Hide", "_Show");
            }
            IsMove = true;
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (IsMove)
            parent.transform.localPosition = Vector3.MoveTowards(parent.transform.localPosition, pos, 500 * Time.deltaTime);
        if (parent.transform.localPosition == pos)
            IsMove = false;
    }
}
