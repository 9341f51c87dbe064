/*
 * Builds the level's rules in Awake. It resolves the PlayerController, registers each sequence of
 * Z_ object names under a trigger name, applies the starting properties, and then binds each
 * trigger to an on callback and an off callback. The callbacks change the level in three ways:
 * they adjust the controller's movable and immovable tags, add or remove PlayerController copies
 * on tagged objects, or reshape objects into another kind and retag them. Every helper works by
 * tag, so it reaches the active objects that carry that tag when it runs.
 */
using System.Linq;
using Assets.Script.Public.Controller.Model;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class Level2 : MonoBehaviour
{
    /// <summary>
    /// Optional; when it is left empty, Awake looks up the scene object named Player instead.
    /// </summary>
    [FormerlySerializedAs("player")] [Header("当前关卡角色")] 
    public GameObject Player;

    /// <summary>
    /// Set once in Awake and used by every helper below, so none of the helpers can work before
    /// Awake has run.
    /// </summary>
    private PlayerController _playerC;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    /// <summary>
    /// Overwritten by InIt and by each BindingToMove(true, ...) call; the field only carries the
    /// instance most recently handed to AddMovableItem.
    /// </summary>
    MovableItem movableItem = new MovableItem();
    /// <summary>
    /// The controller is resolved first because InIt and the Binding helpers use it; InIt registers
    /// the trigger names before the callbacks are bound to them.
    /// </summary>
    private void Awake()
    {
        if (Player == null)
        {
            _playerC = GameObject.Find("Player").GetComponent<PlayerController>();
        }
        else
        {
            _playerC=Player.GetComponent<PlayerController>();
        }
        
        // InIt is a local function declared further down in Awake; C# allows a local function to
        // be called before its declaration.
        InIt();

        // Starting state applied directly: Box becomes movable with a limit of 100, Twall is added
        // as immovable, and Flag only prints its win message.
        BindingToMove(true,"Box");
        BindingIsStop(true,"Twall");
        BindingIsWin(true,"Flag");
        
        
        // Each binding takes a trigger name, a callback for true, a callback for false, and a
        // flag. That flag is true only for jjisyou, wallisstop and flagiswin.
        _playerC.BindingSplicingEvent("jjisyou",()=>OtherBindingIsYou(true,"Player"),()=>OtherBindingIsYou(false,"Player"),true);
        
        _playerC.BindingSplicingEvent("jjisstop",()=>BindingIsStop(true,"Player"),()=>BindingIsStop(false,"Player"),false);
        _playerC.BindingSplicingEvent("jjispush",()=>BindingToMove(true,"Player"),()=>BindingToMove(false,"Player"),false);
        _playerC.BindingSplicingEvent("jjiswin",()=>BindingIsWin(true,"Player"),()=>BindingIsWin(false,"Player"),false);
        // Reshaping bindings pass null as the second callback, so this level supplies nothing that
        // undoes the change.
        _playerC.BindingSplicingEvent("jjiswall",()=>ObjectChange("Player","Twall"),null,false);
        _playerC.BindingSplicingEvent("jjisflag",()=>ObjectChange("Player","Flag"),null,false);
        
        // The wallisbox, flagisbox and jjisbox triggers and every boxis trigger are registered in
        // InIt but get no binding in this method.
        _playerC.BindingSplicingEvent("wallispush",()=>BindingToMove(true,"Twall"),()=>BindingToMove(false,"Twall"),false);
        _playerC.BindingSplicingEvent("wallisstop",()=>BindingIsStop(true,"Twall"),()=>BindingIsStop(false,"Twall"),true);
        _playerC.BindingSplicingEvent("wallisyou",()=>OtherBindingIsYou(true,"Twall"),()=>OtherBindingIsYou(false,"Twall"),false);
        _playerC.BindingSplicingEvent("walliswin",()=>BindingIsWin(true,"Twall"),()=>BindingIsWin(false,"Twall"),false);
        _playerC.BindingSplicingEvent("wallisflag",()=>ObjectChange("Twall","Flag"),null,false);
        _playerC.BindingSplicingEvent("wallisjj",()=>ObjectChange("Twall","Player"),null,false);

        _playerC.BindingSplicingEvent("flagisyou",()=>OtherBindingIsYou(true,"Flag"),()=>OtherBindingIsYou(false,"Flag"),false);
        _playerC.BindingSplicingEvent("flagispush",()=>BindingToMove(true,"Flag"),()=>BindingToMove(false,"Flag"),false);
        _playerC.BindingSplicingEvent("flagisstop",()=>BindingIsStop(true,"Flag"),()=>BindingIsStop(false,"Flag"),false);
        _playerC.BindingSplicingEvent("flagiswin",()=>BindingIsWin(true,"Flag"),()=>BindingIsWin(false,"Flag"),true);
        _playerC.BindingSplicingEvent("flagiswall",()=>ObjectChange("Flag","Twall"),null,false);
        _playerC.BindingSplicingEvent("flagisjj",()=>ObjectChange("Flag","Player"),null,false);

        
        /// <summary>
        /// 属性初始化区
        /// </summary>
        void InIt()
        {
            
            // Registers Z_ as a movable tag with MaxMovableItemCoutn 20, while BindingToMove uses
            // 100.
            movableItem=new MovableItem();
            movableItem.Tag = "Z_";
            movableItem.MaxMovableItemCoutn = 20;

            _playerC.AddMovableItem(movableItem);

            // Writes the trigger name onto the given event, then registers the names in order; for
            // example, wallispush becomes Z_wall, Z_is, Z_push.
            void AddRule(SplicingEvent splicingEvent, string triggerName, params string[] names)
            {
                splicingEvent.triggerName = triggerName;
                _playerC.AddSplicingEvent_Names(splicingEvent, names.ToList());
            }

            AddRule(new SplicingEvent(), "wallispush", "Z_wall", "Z_is", "Z_push");
            AddRule(new SplicingEvent(), "wallisstop", "Z_wall", "Z_is", "Z_stop");
            AddRule(new SplicingEvent(), "wallisyou", "Z_wall", "Z_is", "Z_you");
            AddRule(new SplicingEvent(), "wallisbox", "Z_wall", "Z_is", "Z_box");
            AddRule(new SplicingEvent(), "wallisflag", "Z_wall", "Z_is", "Z_flag");
            AddRule(new SplicingEvent(), "wallisjj", "Z_wall", "Z_is", "Z_jj");
            AddRule(new SplicingEvent(), "walliswin", "Z_wall", "Z_is", "Z_win");

            AddRule(new SplicingEvent(), "flagisjj", "Z_flag", "Z_is", "Z_jj");
            AddRule(new SplicingEvent(), "flagisbox", "Z_flag", "Z_is", "Z_box");
            // One SplicingEvent instance is passed to all five flag rules below, and each AddRule
            // call overwrites its triggerName before registering it, so the object ends with
            // flagisyou.
            var flagEvent = new SplicingEvent();
            AddRule(flagEvent, "flagiswall", "Z_flag", "Z_is", "Z_wall");
            AddRule(flagEvent, "flagispush", "Z_flag", "Z_is", "Z_push");
            AddRule(flagEvent, "flagiswin", "Z_flag", "Z_is", "Z_win");
            AddRule(flagEvent, "flagisstop", "Z_flag", "Z_is", "Z_stop");
            AddRule(flagEvent, "flagisyou", "Z_flag", "Z_is", "Z_you");

            AddRule(new SplicingEvent(), "boxispush", "Z_box", "Z_is", "Z_push");
            AddRule(new SplicingEvent(), "boxisstop", "Z_box", "Z_is", "Z_stop");
            AddRule(new SplicingEvent(), "boxisyou", "Z_box", "Z_is", "Z_you");
            AddRule(new SplicingEvent(), "boxiswall", "Z_box", "Z_is", "Z_wall");
            AddRule(new SplicingEvent(), "boxisflag", "Z_box", "Z_is", "Z_flag");
            AddRule(new SplicingEvent(), "boxisjj", "Z_box", "Z_is", "Z_jj");
            AddRule(new SplicingEvent(), "boxiswin", "Z_box", "Z_is", "Z_win");

            AddRule(new SplicingEvent(), "jjisyou", "Z_jj", "Z_is", "Z_you");
            AddRule(new SplicingEvent(), "jjispush", "Z_jj", "Z_is", "Z_push");
            AddRule(new SplicingEvent(), "jjisstop", "Z_jj", "Z_is", "Z_stop");
            AddRule(new SplicingEvent(), "jjiswin", "Z_jj", "Z_is", "Z_win");
            AddRule(new SplicingEvent(), "jjisbox", "Z_jj", "Z_is", "Z_box");
            AddRule(new SplicingEvent(), "jjiswall", "Z_jj", "Z_is", "Z_wall");
            AddRule(new SplicingEvent(), "jjisflag", "Z_jj", "Z_is", "Z_flag");
        }
    }

    /// <summary>
    /// 设定是否能被stop
    /// </summary>
    void BindingIsStop(bool ed, string whoTag)
    {
        // true adds whoTag to the controller's immovable list and false removes it; Awake applies
        // it to Twall, and the jjisstop, wallisstop and flagisstop bindings toggle Player, Twall
        // and Flag.
        if (ed)
        {
            _playerC.AddImmovableItems(whoTag);
        }
        else
        {
            _playerC.RemoveImmovableItems(whoTag);
        }
    }
    /// <summary>
    /// 当前WALL 
    /// </summary>
    void OtherBindingIsStop(bool ed)
    {
        // true gives each object tagged Twall its own PlayerController, filled from _playerC
        // through CloneAll; false destroys that controller and the object's Animation component.
        if (ed)
        {
            var list=GameObject.FindGameObjectsWithTag("Twall").ToList();
            list.ForEach(c =>
            {
                c.AddComponent<PlayerController>().CloneAll(_playerC);
            });
        }
        else
        {
            var list=GameObject.FindGameObjectsWithTag("Twall").ToList();
            list.ForEach(c =>
            {
                var it = c.GetComponent<PlayerController>();
                Destroy(it);
                Destroy(c.GetComponent<Animation>());
            });
        }
    }
    /// <summary>
    /// 输出触碰whoTag是否胜利
    /// </summary>
    /// <param name="ed">是否添加或移除约定</param>
    /// <param name="whoTag">作用对象的TAG</param>
    internal static void BindingIsWin(bool ed, string whoTag)
    {
        // Only prints a message and changes no game state; being static, it reads no instance
        // fields.
        if (ed)
        {
            print($"触碰{whoTag}胜利");
        }
        else
        {
            print($"取消触碰{whoTag}胜利");
        }
    }

    /// <summary>
    /// 意思是whoTag这个对象是否可以移动
    /// </summary>
    void BindingToMove(bool ed, string whoTag)
    {
        // Each true call builds a new MovableItem for whoTag with a limit of 100; false removes it
        // by tag through RemoveMovableItem.
        if (ed)
        {
            movableItem=new MovableItem();
            movableItem.Tag = whoTag;
            movableItem.MaxMovableItemCoutn = 100;
        
            _playerC.AddMovableItem(movableItem);
        }
        else
        {
            _playerC.RemoveMovableItem(whoTag);
        }
    }
    /// <summary>
    /// whoTag这个对象是否YOU
    /// </summary>
    /// <param name="whoTag">作用对象的TAG</param>
    void OtherBindingIsYou(bool ed, string whoTag)
    {
        // true adds a PlayerController to each object carrying whoTag and copies _playerC's
        // settings into it with CloneAll.
        if (ed)
        {
            var list=GameObject.FindGameObjectsWithTag(whoTag).ToList();
            list.ForEach(c =>
            {
                c.AddComponent<PlayerController>().CloneAll(_playerC);
            });
        }
        else
        {
            // false destroys the first PlayerController and the Animator on each object; Unity's
            // Destroy removes them at the end of the current frame.
            var list=GameObject.FindGameObjectsWithTag(whoTag).ToList();
            list.ForEach(c =>
            {
                var it = c.GetComponent<PlayerController>();
                Destroy(it);
                Destroy(c.GetComponent<Animator>());
            });
        }
    }

    /// <summary>
    /// 修改对象外壳
    /// </summary>
    /// <param name="who">约定作用对象</param>
    /// <param name="toWho">转移的对象</param>
    void ObjectChange(string who, string toWho)
    {
        #region 可能 

        // Templates are looked up before the loop retags anything.
        var list=GameObject.FindGameObjectsWithTag(toWho).ToList();
        
        var changeList=GameObject.FindGameObjectsWithTag(who).ToList();
        changeList.ForEach(c =>
        {
            var sprite = c.GetComponent<SpriteRenderer>();
            // When at least one object already carries toWho, the first one found serves as the
            // template. Its sprite, collider size and scale are copied, and an Animator or
            // PlayerController is recreated only if the template has one. For example,
            // ObjectChange("Player", "Flag") gives each Player the flag's look and drops its
            // controller unless that Flag carries one.
            if (list!=null&&list.ToArray().Length>0)
            {
                var item = list.ToArray()[0];
                sprite.sprite = item.GetComponent<SpriteRenderer>().sprite;
                c.GetComponent<BoxCollider2D>().size = item.GetComponent<BoxCollider2D>().size;
                c.GetComponent<Transform>().localScale = item.GetComponent<Transform>().localScale;
                Destroy(c.GetComponent<Animator>());
                Destroy(c.GetComponent<PlayerController>());
                if (item.GetComponent<Animator>()!=null)
                {
                    c.AddComponent<Animator>().runtimeAnimatorController = item.GetComponent<Animator>().runtimeAnimatorController;
                }

                if (item.GetComponent<PlayerController>()!=null)
                {
                   
                    // The new controller is filled from _playerC through CloneAll, not from the
                    // template's own controller.
                    c.AddComponent<PlayerController>().CloneAll(_playerC);
                    
                }
            }
            else
            {
                // With no live template, the prefab of the same name under Levels/Prefab/Level1 in
                // Resources is used instead. If it fails to load, item is null and the next line
                // throws.
                var item = (GameObject)Resources.Load($"Levels/Prefab/Level1/{toWho}");
                sprite.sprite = item.GetComponent<SpriteRenderer>().sprite;
                                c.GetComponent<BoxCollider2D>().size = item.GetComponent<BoxCollider2D>().size;
                c.GetComponent<Transform>().localScale = item.GetComponent<Transform>().localScale;
                Destroy(c.GetComponent<Animator>());
                Destroy(c.GetComponent<PlayerController>());
                // This branch never adds a PlayerController, so the changed objects end without
                // one.
                if (item.GetComponent<Animator>() != null)
                {
                    var it = c.AddComponent<Animator>();
                    var it2 = item.GetComponent<Animator>();
                    it.runtimeAnimatorController = it2.runtimeAnimatorController;
                }
            }

            // Retagging happens last, so later tag lookups such as OtherBindingIsYou or another
            // ObjectChange treat the object as toWho.
            c.tag = toWho;
        });
        
        #endregion
    }
}
