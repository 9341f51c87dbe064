/*
 * Click handlers for the game UI. StartGame and ReutrnSelectLevels switch panels under GameUI and
 * start level loading. GameSettingTips opens Canvas_Tips either as help text or as a tip list
 * built from the current level's Z_ items, and CloseGameSettingTips hides it again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIClickEvent : MonoBehaviour
{
    /// <summary>
    /// 进入游戏，加载关卡列表
    /// </summary>
    public void StartGame()
    {
        print("进入游戏");
        //将首页隐藏命名
        PageSwitching.AddHide(GameObject.Find("GameUI"), "Home");
        SelectLevels selectLevels = new SelectLevels();
        selectLevels.LoadingSelectScenes();
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    public void ExitGame()
    {
        Application.Quit();
    }
    /// <summary>
    /// 返回关卡选择
    /// </summary>
    public void ReutrnSelectLevels()
    {
        PageSwitching.AddHide(GameObject.Find("GameUI"), "Home");
        PageSwitching.AddHide(GameObject.Find("GameUI"), "Canvas_Input");
        // SelectGameLevels is shown before it is looked up, because GameObject.Find only returns
        // active objects.
        PageSwitching.AddShow(GameObject.Find("GameUI"), "SelectGameLevels");
        GameObject.Find("SelectGameLevels").GetComponent<LoadLevels>().LoadingLevels();
    }

    /// <summary>
    /// 显示提示或帮助
    /// </summary>
    /// <param name="flag">false:帮助列表 true:游戏设置</param>
    public void GameSettingTips(bool flag)
    {
        PageSwitching.AddShow(GameObject.Find("GameUI"), "Canvas_Tips");
        //关卡名
        Scene scene = SceneManager.GetActiveScene();
        //获取当前关卡物品集合
        BindingEvents bindingEvents = new BindingEvents();
        //删除所有提示物体信息
        foreach (Transform t in GameObject.Find("Canvas_Tips/Scroll View/Viewport/Canvas").transform)
        {
            // Destroy is deferred to the end of the frame, so the old entries still exist while
            // the new list is being built.
            Destroy(t.gameObject);
        }
        Button closeTips = GameObject.Find("Tips_Button").GetComponent<Button>();
        // Clearing first means repeated openings register only one close handler.
        closeTips.onClick.RemoveAllListeners();
        closeTips.onClick.AddListener(() => {
            CloseGameSettingTips();
        });
        if (flag)
        {
            //如果是游戏提示，则隐藏帮助文本，调整主标题
            PageSwitching.AddHide(GameObject.Find("Scroll View"), "Help_Text");
            GameObject.Find("Canvas_Tips/Text").GetComponent<Text>().text = "提  示";
            //存放关卡物体名称的列表
            List<string> names = new List<string>();
            //遍历当前关卡物体的集合，填充names集合,这些物体的名称为Z_开头
            foreach (GameObject go in bindingEvents.GetItems("Z_"))
            {
                // Keeps the text between the first and second underscore with spaces removed; for
                // example, Z_Fuel Cap_2 becomes FuelCap. Several items sharing a name yield one
                // tip after the HashSet below.
                string name = go.name.Split('_')[1].Replace(" ","");
                names.Add(name);
            }
            //去掉重复元素
            foreach (string name in new HashSet<string>(names))
            {
                if (name != null && !"".Equals(name))
                {
                    //根据名称查询对应提示,提示关联pName,如果pName为空则用当前关卡的装饰物赋值图片
                    var tipsDto = new Data().GetTip(name);
                    if (tipsDto != null)
                    {
                        //按键名称
                        GameObject gameObject = Instantiate(Resources.Load("UI/Preform/GameSetting/Tips")) as GameObject;
                        GameObject text = gameObject.transform.Find("Text_eKeyAndcVal").gameObject;
                        // Each entry shows the key upper-cased, two dashes, then val, next to an
                        // image chosen below.
                        text.GetComponent<Text>().text = tipsDto.key.ToUpper() + "--" + tipsDto.val;
                        gameObject.transform.localScale = new Vector3(1, 1, 1);
                        GameObject go = gameObject.transform.Find("Image_object").gameObject;
                        print("tipsDto.pName:"+tipsDto.pName);
                        // The image source is tried in this order: a sprite from Levels/Images
                        // named by pName; then the sprite, colour and cloned children of the first
                        // S_ item with the same name in the level; otherwise the image is removed
                        // and the text recentred.
                        if (tipsDto.pName != null && !"".Equals(tipsDto.pName))
                        {
                            //如果pName不为空
                            go.GetComponent<Image>().sprite = Resources.Load("Levels/Images/" + tipsDto.pName, typeof(Sprite)) as Sprite;
                        }
                        else
                        {
                            
                            //提示无，从当前关卡找装饰物如果没找到就将提示本文本框向中间移动
                            List<GameObject> items = bindingEvents.GetItems("S_" + name);
                            if (items != null && items.ToArray().Length > 0)
                            {
                                //获取当前装饰物
                                GameObject gameD = items.ToArray()[0];
                                go.AddComponent<SpriteRenderer>();
                                Image image = go.GetComponent<Image>();
                                image.sprite = gameD.GetComponent<SpriteRenderer>().sprite;
                                image.color = gameD.GetComponent<SpriteRenderer>().color;
                                //连接层，比如加油口上加个盖子
                                foreach (Transform tf in gameD.transform)
                                {
                                    // Setting transform.parent keeps each clone's world position
                                    // rather than its local offset.
                                    Instantiate(tf.gameObject).transform.parent=go.transform;
                                }
                            }
                            else
                            {
                                Destroy(go);
                                text.transform.localPosition = new Vector3(0, 0, 0);
                            }
                        }
                        // Each new entry is parented to whichever active object GameObject.Find
                        // returns for the name Canvas.
                        GameObject canvas = GameObject.Find("Canvas");
                        gameObject.transform.parent = canvas.transform;
                    }
                }
            }
            // Value 1 is the top end of a vertical scrollbar with the default bottom-to-top
            // direction, so the rebuilt list opens at its start.
            GameObject.Find("Scrollbar").GetComponent<Scrollbar>().value = 1;
        }
        else
        {
            GameObject.Find("Canvas_Tips/Text").GetComponent<Text>().text = "帮  助";
            PageSwitching.AddShow(GameObject.Find("Scroll View"), "Help_Text");
        }
    }

    public void CloseGameSettingTips()
    {
        PageSwitching.AddHide(GameObject.Find("GameUI"), "Canvas_Tips");
    }

}
