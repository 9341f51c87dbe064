/*
 * Sets up a rule-word puzzle level in which sentences of a noun, Z_is and a word switch behaviours
 * on and off for tagged scene objects. Awake takes the PlayerController from Player and runs InIt
 * to register the Z_ tag as movable and every trigger's three-word sequence. It then applies the
 * starting rules (Box push, Twall stop, Flag win) and binds each trigger name to an enable and a
 * disable callback. Property callbacks add or remove a tag from the controller's movable or
 * immovable sets, or move control onto tagged objects, while noun callbacks reskin one tag as
 * another through ki. Removing a YOU rule starts a background thread that raises playeref after a
 * second, and Update then shows the game-over canvas if no PlayerController is left.
 */
using Assets.Script.Public.Controller.Model;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;

public class Level1 : MonoBehaviour
{
    //主角
    public GameObject Player;
    //主角的movable单例
    private MovableItem movableItem = new MovableItem();
    //Player类
    private PlayerController _playerC;
    //主角死亡信标，有记录主角死亡时将播放逻辑失败界面
    private bool playeref = false;

    void Start()
    {

    }

    void Awake()
    {
        //获取主角身上的Player类对象
        _playerC = Player.GetComponent<PlayerController>();

        //添加初始化
        InIt();
        //设置对象初始成员
        {
            // These calls apply the starting rules directly; boxispush, wallisstop and flagiswin,
            // together with jjisyou, are the triggers bound below with true as the last argument.
            WhoIsPush(true, "Box");
            WhoIsStop(true, "Twall");
            WhoIsWin(true, "Flag");
        }
        //添加事件绑定
        {

            // Throughout, the word jj maps to the tag Player and wall maps to Twall. Property
            // triggers get both an enable and a disable callback, so breaking the sentence undoes
            // the effect.
            _playerC.BindingSplicingEvent("jjisyou", () => { WhoIsYou(true, "Player"); }, () => { WhoIsYou(false, "Player"); }, true);

            // jjisstop is the only binding that passes false explicitly; the other property
            // triggers leave out the fourth argument.
            _playerC.BindingSplicingEvent("jjisstop", () => { WhoIsStop(true, "Player"); }, () => { WhoIsStop(false, "Player"); }, false);

            _playerC.BindingSplicingEvent("jjispush", () => { WhoIsPush(true, "Player"); }, () => { WhoIsPush(false, "Player"); });

            _playerC.BindingSplicingEvent("jjiswin", () => { WhoIsWin(true, "Player"); }, () => { WhoIsWin(false, "Player"); });


            // Noun-to-noun triggers get only an enable callback, so once ki has retagged and
            // reskinned the objects, breaking the sentence does not turn them back.
            _playerC.BindingSplicingEvent("jjisbox", () => { ki("Player", "Box"); });

            _playerC.BindingSplicingEvent("jjiswall", () => { ki("Player", "Twall"); });

            _playerC.BindingSplicingEvent("jjisflag", () => { ki("Player", "Flag"); });


            _playerC.BindingSplicingEvent("wallispush", () => { WhoIsPush(true, "Twall"); }, () => { WhoIsPush(false, "Twall"); });

            _playerC.BindingSplicingEvent("wallisstop", () => { WhoIsStop(true, "Twall"); }, () => { WhoIsStop(false, "Twall"); }, true);

            _playerC.BindingSplicingEvent("wallisyou", () => { WhoIsYou(true, "Twall"); }, () => { WhoIsYou(false, "Twall"); });

            _playerC.BindingSplicingEvent("walliswin", () => { WhoIsWin(true, "Twall"); }, () => { WhoIsWin(false, "Twall"); });


            _playerC.BindingSplicingEvent("wallisbox", () => { ki("Twall", "Box"); });

            _playerC.BindingSplicingEvent("wallisflag", () => { ki("Twall", "Flag"); });

            _playerC.BindingSplicingEvent("wallisjj", () => { ki("Twall", "Player"); });


            _playerC.BindingSplicingEvent("boxispush", () => { WhoIsPush(true, "Box"); }, () => { WhoIsPush(false, "Box"); }, true);

            _playerC.BindingSplicingEvent("boxisstop", () => { WhoIsStop(true, "Box"); }, () => { WhoIsStop(false, "Box"); });

            _playerC.BindingSplicingEvent("boxisyou", () => { WhoIsYou(true, "Box"); }, () => { WhoIsYou(false, "Box"); });

            _playerC.BindingSplicingEvent("boxiswin", () => { WhoIsWin(true, "Box"); }, () => { WhoIsWin(false, "Box"); });


            _playerC.BindingSplicingEvent("boxiswall", () => { ki("Box", "Twall"); });

            _playerC.BindingSplicingEvent("boxisjj", () => { ki("Box", "Player"); });

            _playerC.BindingSplicingEvent("boxisflag", () => { ki("Box", "Flag"); });


            _playerC.BindingSplicingEvent("flagisyou", () => { WhoIsYou(true, "Flag"); }, () => { WhoIsYou(false, "Flag"); });

            _playerC.BindingSplicingEvent("flagispush", () => { WhoIsPush(true, "Flag"); }, () => { WhoIsPush(false, "Flag"); });

            _playerC.BindingSplicingEvent("flagisstop", () => { WhoIsStop(true, "Flag"); }, () => { WhoIsStop(false, "Flag"); });

            _playerC.BindingSplicingEvent("flagiswin", () => { WhoIsWin(true, "Flag"); }, () => { WhoIsWin(false, "Flag"); }, true);


            _playerC.BindingSplicingEvent("flagisbox", () => { ki("Flag", "Box"); });

            _playerC.BindingSplicingEvent("flagiswall", () => { ki("Flag", "Twall"); });

            _playerC.BindingSplicingEvent("flagisjj", () => { ki("Flag", "Player"); });

        }

        //实例化movable
        void InIt()
        {
            {
                movableItem = new MovableItem();
                movableItem.Tag = "Z_";
                // The tag Z_ is registered with a cap of 20, while tags made pushable through
                // WhoIsPush get 100.
                movableItem.MaxMovableItemCoutn = 20;
                _playerC.AddMovableItem(movableItem);
            }
            // 替换规则
            {
                // Each trigger name is paired with the ordered words noun, Z_is, then a property
                // or noun. For example, wallispush is Z_wall, Z_is, Z_push, and Awake uses that
                // same name in BindingSplicingEvent to attach its callbacks.
                SplicingEvent se = new SplicingEvent();
                se = new SplicingEvent();
                se.triggerName = "wallispush";
                List<string> name = new List<string>();
                name.Add("Z_wall");
                name.Add("Z_is");
                name.Add("Z_push");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "wallisstop";
                name = new List<string>();
                name.Add("Z_wall");
                name.Add("Z_is");
                name.Add("Z_stop");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "wallisyou";
                name = new List<string>();
                name.Add("Z_wall");
                name.Add("Z_is");
                name.Add("Z_you");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "wallisbox";
                name = new List<string>();
                name.Add("Z_wall");
                name.Add("Z_is");
                name.Add("Z_box");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "wallisflag";
                name = new List<string>();
                name.Add("Z_wall");
                name.Add("Z_is");
                name.Add("Z_flag");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "wallisjj";
                name = new List<string>();
                name.Add("Z_wall");
                name.Add("Z_is");
                name.Add("Z_jj");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "walliswin";
                name = new List<string>();
                name.Add("Z_wall");
                name.Add("Z_is");
                name.Add("Z_win");
                _playerC.AddSplicingEvent_Names(se, name);

                // Each of the four nouns gets seven triggers, covering the four properties and the
                // three other nouns, which makes 28 in all, matching the 28 bindings in Awake.
                se = new SplicingEvent();
                se.triggerName = "flagisjj";
                name = new List<string>();
                name.Add("Z_flag");
                name.Add("Z_is");
                name.Add("Z_jj");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "flagisbox";
                name = new List<string>();
                name.Add("Z_flag");
                name.Add("Z_is");
                name.Add("Z_box");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "flagiswall";
                name = new List<string>();
                name.Add("Z_flag");
                name.Add("Z_is");
                name.Add("Z_wall");
                _playerC.AddSplicingEvent_Names(se, name);
                se.triggerName = "flagispush";
                name = new List<string>();
                name.Add("Z_flag");
                name.Add("Z_is");
                name.Add("Z_push");
                _playerC.AddSplicingEvent_Names(se, name);
                se.triggerName = "flagiswin";
                name = new List<string>();
                name.Add("Z_flag");
                name.Add("Z_is");
                name.Add("Z_win");
                _playerC.AddSplicingEvent_Names(se, name);
                se.triggerName = "flagisstop";
                name = new List<string>();
                name.Add("Z_flag");
                name.Add("Z_is");
                name.Add("Z_stop");
                _playerC.AddSplicingEvent_Names(se, name);
                se.triggerName = "flagisyou";
                name = new List<string>();
                name.Add("Z_flag");
                name.Add("Z_is");
                name.Add("Z_you");
                _playerC.AddSplicingEvent_Names(se, name);

                se = new SplicingEvent();
                se.triggerName = "boxispush";
                name = new List<string>();
                name.Add("Z_box");
                name.Add("Z_is");
                name.Add("Z_push");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "boxisstop";
                name = new List<string>();
                name.Add("Z_box");
                name.Add("Z_is");
                name.Add("Z_stop");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "boxisyou";
                name = new List<string>();
                name.Add("Z_box");
                name.Add("Z_is");
                name.Add("Z_you");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "boxiswall";
                name = new List<string>();
                name.Add("Z_box");
                name.Add("Z_is");
                name.Add("Z_wall");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "boxisflag";
                name = new List<string>();
                name.Add("Z_box");
                name.Add("Z_is");
                name.Add("Z_flag");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "boxisjj";
                name = new List<string>();
                name.Add("Z_box");
                name.Add("Z_is");
                name.Add("Z_jj");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "boxiswin";
                name = new List<string>();
                name.Add("Z_box");
                name.Add("Z_is");
                name.Add("Z_win");
                _playerC.AddSplicingEvent_Names(se, name);

                se = new SplicingEvent();
                se.triggerName = "jjisyou";
                name = new List<string>();
                name.Add("Z_jj");
                name.Add("Z_is");
                name.Add("Z_you");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "jjispush";
                name = new List<string>();
                name.Add("Z_jj");
                name.Add("Z_is");
                name.Add("Z_push");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "jjisstop";
                name = new List<string>();
                name.Add("Z_jj");
                name.Add("Z_is");
                name.Add("Z_stop");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "jjiswin";
                name = new List<string>();
                name.Add("Z_jj");
                name.Add("Z_is");
                name.Add("Z_win");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "jjisbox";
                name = new List<string>();
                name.Add("Z_jj");
                name.Add("Z_is");
                name.Add("Z_box");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "jjiswall";
                name = new List<string>();
                name.Add("Z_jj");
                name.Add("Z_is");
                name.Add("Z_wall");
                _playerC.AddSplicingEvent_Names(se, name);
                se = new SplicingEvent();
                se.triggerName = "jjisflag";
                name = new List<string>();
                name.Add("Z_jj");
                name.Add("Z_is");
                name.Add("Z_flag");
                _playerC.AddSplicingEvent_Names(se, name);
            }
        }

    }
    private void Update()
    {

        // playeref is raised only by DeathCheck, one second after a YOU rule is removed. By then
        // the destroyed components are gone, since Unity's Destroy takes effect at the end of the
        // frame.
        if (playeref)
        {
            // FindObjectsOfTypeAll counts every loaded PlayerController, including those on
            // inactive objects, so the game-over canvas appears only when none is left anywhere.
            if (((PlayerController[])Resources.FindObjectsOfTypeAll(typeof(PlayerController))).Length == 0)
            {
                PageSwitching.AddShow(PageSwitching.SelectGameObject("GameUI", "Canvas_GameOver"));
            }
            // Cleared whether or not the canvas was shown, so each DeathCheck leads to exactly one
            // check.
            playeref = false;
        }


    }
    public void InitEvent(string[][] events)
    {
        // Registers the wallispush word sequence and the jjisyou binding in the same form InIt and
        // Awake use.
        SplicingEvent se = new SplicingEvent();
        se.triggerName = "wallispush";
        List<string> name = new List<string>();
        name.Add("Z_wall");
        name.Add("Z_is");
        name.Add("Z_push");
        _playerC.AddSplicingEvent_Names(se, name);

        _playerC.BindingSplicingEvent("jjisyou", () => { WhoIsYou(true, "Player"); }, () => { WhoIsYou(false, "Player"); }, true);

    }

    //设置石头
    void WhoIsStop(bool ec, string whoTag)
    {
        // Stop is modelled as membership of whoTag in the controller's immovable set; true adds
        // the tag and false removes it.
        if (ec)
        {
            _playerC.AddImmovableItems(whoTag);
        }
        else
        {
            _playerC.RemoveImmovableItems(whoTag);
        }
    }
    //设置胜利
    void WhoIsWin(bool ec, string whoTag)
    {
        // Win only prints a message in either branch; no other state changes here.
        if (ec)
        {
            MonoBehaviour.print("触碰" + whoTag + "胜利");
        }
        else
        {
            MonoBehaviour.print("取消触碰" + whoTag + "胜利");
        }
    }
    //设置品种
    void WhoIsPush(bool ec, string whoTag)
    {
        if (ec)
        {
            // Each enable registers a fresh MovableItem for whoTag with a cap of 100, and
            // disabling passes only the tag to RemoveMovableItem.
            movableItem = new MovableItem();
            movableItem.Tag = whoTag;
            movableItem.MaxMovableItemCoutn = 100;
            _playerC.AddMovableItem(movableItem);
        }
        else
        {
            _playerC.RemoveMovableItem(whoTag);
        }
    }
    //设置是不是操控主角
    void WhoIsYou(bool ec, string whoTag)
    {
        if (ec)
        {
            // Gives every object carrying whoTag its own PlayerController copied from _playerC by
            // CloneAll, so control is shared by every object with the tag; for example, boxisyou
            // makes each Box controlled.
            GameObject.FindGameObjectsWithTag(whoTag).ToList().ForEach(c =>
            {
                c.AddComponent<PlayerController>().CloneAll(_playerC);
            });
        }
        else
        {
            // Strips the controller and animator from every object with whoTag, including the
            // original Player when whoTag is Player.
            GameObject.FindGameObjectsWithTag(whoTag).ToList().ForEach(c =>
            {
                var p = c.GetComponent<PlayerController>();

                Destroy(p);
                Destroy(c.GetComponent<Animator>());
            });
            // The thread only waits one second without blocking the main thread; it touches no
            // Unity object and just raises playeref for Update.
            new Thread(DeathCheck).Start();
        }

    }


    //3AM线程，延迟1秒对是否还有主角进行检测
    void DeathCheck()
    {
        // Sleeps 1000 ms, and a new thread is started for each removed YOU rule.
        Thread.Sleep(1000);
        playeref = true;
    }
    void ki(string who, string toWho)
    {
        // Targets are collected before the loop, so retagging the who objects inside it does not
        // change the list of templates.
        var arr2 = GameObject.FindGameObjectsWithTag(toWho).ToList();
        GameObject.FindGameObjectsWithTag(who).ToList().ForEach(c =>
        {
            //临时记录who的传图对象
            var _this = c.GetComponent<SpriteRenderer>();
            //判断寻找到的目标列表是否不为空
            if (arr2 != null && arr2.ToArray().Length != 0)
            {
                //记录看要变成的目标
                GameObject temp = arr2.ToArray()[0];
                _this.sprite = temp.GetComponent<SpriteRenderer>().sprite;
                c.GetComponent<BoxCollider2D>().size = temp.GetComponent<BoxCollider2D>().size;
                c.GetComponent<Transform>().localScale = temp.GetComponent<Transform>().localScale;
                Destroy(c.GetComponent<Animator>());
                // The old animator and controller are removed first, so the object ends up
                // animated or controllable only if the template is.
                Destroy(c.GetComponent<PlayerController>());
                if (temp.GetComponent<Animator>() != null)
                {
                    c.AddComponent<Animator>().runtimeAnimatorController =
                        temp.GetComponent<Animator>().runtimeAnimatorController;
                }

                if (temp.GetComponent<PlayerController>() != null)
                {
                    // The new controller is cloned from _playerC, not from the template, so it
                    // gets the level's shared settings.
                    c.AddComponent<PlayerController>().CloneAll(_playerC);
                }
            }
            else
            {
                // With no toWho object left in the scene, the template comes from the prefab at
                // Levels/Prefab/Level1/ plus the tag, for example Levels/Prefab/Level1/Flag. This
                // branch copies the sprite, collider, scale and animator but never adds a
                // PlayerController.
                var temp = (GameObject)Resources.Load("Levels/Prefab/Level1/" + toWho);
                _this.sprite = temp.GetComponent<SpriteRenderer>().sprite;
                c.GetComponent<BoxCollider2D>().size = temp.GetComponent<BoxCollider2D>().size;
                c.GetComponent<Transform>().localScale = temp.GetComponent<Transform>().localScale;
                Destroy(c.GetComponent<Animator>());
                Destroy(c.GetComponent<PlayerController>());
                if (temp.GetComponent<Animator>() != null)
                {
                    var target = c.AddComponent<Animator>();
                    var targetB = temp.GetComponent<Animator>();
                    target.runtimeAnimatorController = targetB.runtimeAnimatorController;

                }


            }

            // After retagging, the object answers to every later rule that names toWho and drops
            // out of searches for who.
            c.tag = toWho;
        });
    }
}
