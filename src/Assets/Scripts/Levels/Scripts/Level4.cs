/*
 * Configures the level on the Player object's controller in Awake. A hit between Player and die
 * calls 死亡, and a hit between Player and Flag calls 胜利. Box and Z_ are registered as movable, and
 * the pushisdefeat rule toggles the death hit event. Both end handlers report to HelperInfo and
 * then destroy only the PlayerController component, not the Player object.
 */
using System.Collections.Generic;
using Assets.Script.Public.Controller.Model;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class Level4 : MonoBehaviour
{
    [FormerlySerializedAs("player")] [Header("当前关卡角色")] 
    public GameObject Player;

    private PlayerController _playerC;
    private void Start()
    {
       
    }

    public void 死亡(ToHitItems toHitItems)
    {
        print("死亡");
        HelperInfo.GameOver(true);
        Destroy(_playerC);
    }

    public void 胜利(ToHitItems toHitItems)
    {
        print("胜利");
        HelperInfo.GameWin();
        Destroy(_playerC);
    }

    private void Awake()
    {
        // 获取人物
        _playerC = Player.GetComponent<PlayerController>();
        
        #region 初始化碰撞行为

        // Each hit event is added first and then bound under the same triggerName; mu repeats this
        // pair when it restores 死亡.
        ToHitEvent toHitEvent = new ToHitEvent();
        toHitEvent.triggerItemA = "Player";
        toHitEvent.triggerItemB = "die";
        toHitEvent.triggerName = "死亡";
        toHitEvent.IsMoable = true;
        _playerC.AddToHitEvent(toHitEvent);
        _playerC.BindingToHitEvent("死亡",死亡);
        
        toHitEvent = new ToHitEvent();
        toHitEvent.triggerItemA = "Player";
        toHitEvent.triggerItemB = "Flag";
        toHitEvent.triggerName = "胜利";
        toHitEvent.IsMoable = true;
        _playerC.AddToHitEvent(toHitEvent);
        _playerC.BindingToHitEvent("胜利",胜利);
        #endregion
        
        print("初始化成功");
        
        var movableItem=new MovableItem();
        movableItem.Tag = "Box";
        movableItem.MaxMovableItemCoutn = 20;

        _playerC.AddMovableItem(movableItem);
        
        movableItem=new MovableItem();
        movableItem.Tag = "Z_";
        movableItem.MaxMovableItemCoutn = 20;

        _playerC.AddMovableItem(movableItem);

        #region movablebox

        SplicingEvent splicingEvent = new SplicingEvent();
        splicingEvent.triggerName = "pushisdefeat";
        var nameList = new List<string>() { "Z_push", "Z_is (1)", "Z_push (1)" };
        _playerC.AddSplicingEvent_Names(splicingEvent,nameList);
        // While the three named objects form the rule, mu removes the 死亡 hit event. When the rule
        // breaks, mu adds an identical event back and binds it again.
        _playerC.BindingSplicingEvent("pushisdefeat",()=>mu(true,"Player"),()=>mu(false,"Player"),false);
        #endregion
    }

    /// <summary>
    /// 移除或恢复死亡碰撞事件
    /// </summary>
    void mu(bool ed,string whoTag)
    {
        if (ed)
        {
           _playerC.RemoveToHitEvent("死亡") ;
        }
        else
        {
            _playerC.AddToHitEvent(new ToHitEvent() { triggerItemA = "Player", triggerItemB = "die", triggerName = "死亡", IsMoable = true });
            _playerC.BindingToHitEvent("死亡", 死亡);
        }
       
    }
    
}
