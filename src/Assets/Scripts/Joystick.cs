/*
 * Shows a floating joystick while the screen is touched and turns the drag into player moves. When
 * the first touch is not over any UI, the joystick canvas is enabled and placed at
 * touch.rawPosition. The offset between that point and touch.position picks one axis and, past 100
 * pixels, a direction; this moves the knob to the ring edge and calls Move_Player on enabled
 * players. With no touch, the canvas is hidden and the knob is recentred.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 移动设备移动杆脚本
/// </summary>
public class Joystick : MonoBehaviour
{
    //摇杆大圆的半径
    private float radius;

    // Start is called before the first frame update
    void Start()
    {
        //摇杆大圆的半径
        radius = GetComponent<RectTransform>().rect.width / 2;
        //计算摇杆开销
        float radius2 = transform.Find("stick_bg/stick").GetComponent<RectTransform>().rect.width / 2;
        // Subtracting the knob's half width keeps the knob inside the ring: a 300-wide ring and a
        // 100-wide knob give 150 - 50 = 100.
        radius -= radius2;
        Debug.Log(radius);
    }

    // Update is called once per frame
    void Update()
    {
        //当有触控时激活摇杆组件
        if (Input.touchCount > 0)
        {
            //获取触控信息
            Touch touch = Input.GetTouch(0);
            //获取点击位置
            var position = touch.rawPosition;
            //获取触控位置对应UI元素
            PointerEventData pointerEventData = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            pointerEventData.position = new Vector2(position.x, position.y);
            //将获取的UI元素添加到列
            List<RaycastResult> list = new List<RaycastResult>();
            UnityEngine.EventSystems.EventSystem.current.RaycastAll(pointerEventData, list);
            if (list.Count == 0)
            {
                //如果不是UI触控就激活摇杆组件
                GetComponent<Canvas>().enabled = true;
                transform.position = position;
            }
            //计算触控的差值
            Vector2 distance = position - touch.position;
            //移动值
            Vector3 v3 = new Vector3(0, 0, 0);
            //用于计算摇杆偏移的X轴应偏移距离与Y轴偏移距离
            float distanceX = 0;
            float distanceY = 0;
            // Worked case: rawPosition (500, 400) and position (350, 420) give distance (150,
            // -20). Here x dominates and exceeds 100, so the knob goes to (-radius, 0) and players
            // move 左.
            distanceX= Math.Abs(distance.x);
            distanceY = Math.Abs(distance.y);
            //获取所有玩家
            PlayerController[] players = Resources.FindObjectsOfTypeAll(typeof(PlayerController)) as PlayerController[];
            if (distanceX > distanceY)
            {
                //判断左右摇动
                if (distance.x > 100)
                {
                    //摇杆向左移动
                    v3.x -= radius;
                    players.Where(c => c.enabled == true).ToList().ForEach(player => player.Move_Player(PlayerController.MoveTo.左));
                }
                else if (distance.x < -100)
                {
                    //移动杆向右移动
                    v3.x += radius;
                    players.Where(c => c.enabled == true).ToList().ForEach(player => player.Move_Player(PlayerController.MoveTo.右));
                }
            }
            // When the two magnitudes are equal, neither branch runs and the knob stays centred.
            // An offset within 100 on the dominant axis also leaves it centred, with no move.
            if (distanceX < distanceY)
            {
                //判断上下摇动
                if (distance.y > 100)
                {
                    //摇杆向下移动
                    v3.y -= radius;
                    players.Where(c => c.enabled == true).ToList().ForEach(player => player.Move_Player(PlayerController.MoveTo.下));
                }
                else if (distance.y < -100)
                {
                    //摇杆向上移动
                    v3.y += radius;
                    players.Where(c => c.enabled == true).ToList().ForEach(player => player.Move_Player(PlayerController.MoveTo.上));
                }
            }
            //应用组件
            transform.Find("stick_bg/stick").localPosition = v3;



        }
        else
        {
            GetComponent<Canvas>().enabled = false;
            transform.Find("stick_bg/stick").localPosition = new Vector3(0, 0, 0);
        }
    }
}
