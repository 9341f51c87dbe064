/*
 * Turns touches on four on-screen direction buttons into player moves. On each frame with a touch,
 * Update raycasts the first touch against the UI, highlights the topmost button hit and dims the
 * other three, and calls Move_Player with the matching direction on every enabled
 * PlayerController. Input is ignored while the DialogMessage panel under GameUI is active. All
 * buttons are dimmed again when the touch lands off the UI or ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 触屏按钮
/// </summary>
public class InputClick : MonoBehaviour
{
    private GameObject left;
    private GameObject right;
    private GameObject up;
    private GameObject down;

    private GameObject pos;

    float width;
    float height;

    // Start is called before the first frame update
    void Start()
    {
        left = transform.Find("Left").gameObject;
        up = transform.Find("Up").gameObject;
        right = transform.Find("Right").gameObject;
        down = transform.Find("Down").gameObject;

        // Half the screen size minus half this rect's size; for example, a 1920-wide screen and a
        // 400-wide rect give 760.
        width = HelperInfo.ScreenWidth / 2 - GetComponent<RectTransform>().rect.width / 2;
        height = HelperInfo.ScreenHeight / 2 - GetComponent<RectTransform>().rect.height / 2;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            //如果顶部提示框已显示则不监听事件
            if (PageSwitching.SelectGameObject("GameUI","DialogMessage").activeInHierarchy)
            {
                return;
            }
            //获取触控
            Touch touch = Input.GetTouch(0);
            //获取触发点
            var touchPos = touch.position;
            //获取当前点对应的UI元素
            PointerEventData pointerEventData = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            // Only the first touch is read; other fingers are ignored.
            pointerEventData.position = new Vector2(touchPos.x, touchPos.y);
            // RaycastAll sorts its hits, so list[0] is the topmost UI element under the finger. A
            // touch on a child of a button does not match any of the four button objects.
            List<RaycastResult> list = new List<RaycastResult>();
            //获取射线检测
            UnityEngine.EventSystems.EventSystem.current.RaycastAll(pointerEventData, list);
            //如果点在UI触控区域
            if (list.Count > 0)
            {
                //获取所有玩家
                PlayerController[] players = Resources.FindObjectsOfTypeAll(typeof(PlayerController)) as PlayerController[];
                // FindObjectsOfTypeAll can also return inactive objects, so only components whose
                // enabled flag is true are moved. At most one of the four checks matches list[0].
                // Move_Player runs on every frame the touch stays on a button, not just on the
                // first press.
                if (list[0].gameObject == right)
                {
                    //让按钮的透明度提升看起来像被点击了
                    Color color = right.GetComponent<Image>().color;
                    color.a = 1f;
                    right.GetComponent<Image>().color = color;
                    //其他按钮透明度还原
                    color.a = 0.392f;
                    // The other buttons take the pressed button's RGB with alpha 0.392, so all
                    // four share one colour and differ only in alpha.
                    up.GetComponent<Image>().color = color;
                    left.GetComponent<Image>().color = color;
                    down.GetComponent<Image>().color = color;
                    //让玩家移动
                    players.Where(c => c.enabled == true).ToList().ForEach(player => player.Move_Player(PlayerController.MoveTo.右));
                }
                if (list[0].gameObject == left)
                {
                    Color color = left.GetComponent<Image>().color;
                    color.a = 1f;
                    left.GetComponent<Image>().color = color;
                    color.a = 0.392f;
                    up.GetComponent<Image>().color = color;
                    right.GetComponent<Image>().color = color;
                    down.GetComponent<Image>().color = color;
                    players.Where(c => c.enabled == true).ToList().ForEach(player => player.Move_Player(PlayerController.MoveTo.左));
                }
                if (list[0].gameObject == up)
                {
                    Color color = up.GetComponent<Image>().color;
                    color.a = 1f;
                    up.GetComponent<Image>().color = color;
                    color.a = 0.392f;
                    left.GetComponent<Image>().color = color;
                    right.GetComponent<Image>().color = color;
                    down.GetComponent<Image>().color = color;
                    players.Where(c => c.enabled == true).ToList().ForEach(player => player.Move_Player(PlayerController.MoveTo.上));
                }
                if (list[0].gameObject == down)
                {
                    Color color = down.GetComponent<Image>().color;
                    color.a = 1f;
                    down.GetComponent<Image>().color = color;
                    color.a = 0.392f;
                    left.GetComponent<Image>().color = color;
                    right.GetComponent<Image>().color = color;
                    up.GetComponent<Image>().color = color;
                    players.Where(c => c.enabled == true).ToList().ForEach(player => player.Move_Player(PlayerController.MoveTo.下));
                }
            }
            else
            {
                //刚开始手指触碰在UI中，但最后没有碰到UI就将按钮透明度还原
                Color color = left.GetComponent<Image>().color;
                color.a = 0.392f;
                left.GetComponent<Image>().color = color;
                right.GetComponent<Image>().color = color;
                down.GetComponent<Image>().color = color;
                up.GetComponent<Image>().color = color;
            }
            //如果手指离开屏幕
            if (touch.phase == TouchPhase.Ended)
            {
                // This runs after the branch above, so on the frame a touch ends over a button,
                // the move still fires once before the highlight is cleared.
                Color color = left.GetComponent<Image>().color;
                color.a = 0.392f;
                left.GetComponent<Image>().color = color;
                right.GetComponent<Image>().color = color;
                down.GetComponent<Image>().color = color;
                up.GetComponent<Image>().color = color;
            }
        }
    }

    private void OnEnable()
    {
    }
}
