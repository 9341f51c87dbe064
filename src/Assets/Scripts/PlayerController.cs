/*
 * Turns keyboard input into grid moves for a player object. Each move is resolved against walls,
 * pushable blocks, pullable items and name-matched hit events, then added to the shared move queue
 * in _move.anythingMove._moveQueues. Objects are sorted into these kinds only by substring matches
 * on their GameObject names. Splicing events are ordered lists of colliders: given a moved item
 * and the cell it left, SplicingEvent_Check walks the item's row and column as they were before
 * and after the move. Sequences that become complete fire success handling, and sequences the move
 * broke fire failure handling. SetMove must supply a grid at the origin first, because every cell
 * calculation uses _move.grid.
 */
using Assets.Script.Public.Controller;
using Assets.Script.Public.Controller.Model;
using Assets.Script.Public.Helper;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// RequireComponent makes sure a BoxCollider2D and an Animator exist, so the
/// GetComponent&lt;Collider2D&gt;() and GetComponent&lt;Animator&gt;() calls in Awake find one.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(Animator))]
public class PlayerController : MonoBehaviour
{
    public bool IsAnd;
    /// <summary>
    /// When set, every move the player actually makes stores its target cell through
    /// data.SetPlayerPos.
    /// </summary>
    public bool IsRecord;

    private Data data;

    private void Awake()
    {
        data = new Data();
        // A directional light is created only when no GameObject named "Light" exists, so repeated
        // Awake calls in one scene add at most one.
        if (!GameObject.Find("Light"))
        {
            GameObject light = new GameObject
            {
                transform =
                {
                    localPosition = new Vector3(0, 0, -10),
                    localScale = new Vector3(1,1,1),
                }
            };
            light.AddComponent<Light>().type = LightType.Directional;
            light.name = "Light";
        }
        // These components are taken from this GameObject and replace the field initialisers; the
        // BindingSplicingEvent overloads forward their helper lists to them.
        _bindingEvents = GetComponent<BindingEvents>();
        _deformationEvents = GetComponent<DeformationEvents>();

        animation = GetComponent<Animator>();
        // Blocking is decided by Physics2D.OverlapPointAll lookups on target cells in this class,
        // not by collisions, so the player's own collider is made a trigger.
        GetComponent<Collider2D>().isTrigger = true;
        // Default push category: any collider whose name contains "Z_" can be pushed, and a push
        // by the player starts with a count of 99, which caps one chain at 99 blocks (see
        // MovableItemMove).
        _movableItem.Add(new MovableItem
        {
            MaxMovableItemCoutn = 99,
            Tag = "Z_"
        });


        // Any name containing "Wall" blocks movement, unless the same name also matches a movable
        // tag.
        _immovableItems.Add("Wall");
    }

    /// <summary>
    /// GetKey stays true on every frame a key is held, so each held key calls Move_Player.
    /// AddMoveQueue ignores a request while the player already has an entry in the move queue, so
    /// holding a key does not stack moves.
    /// </summary>
    void Update()
    {
        if (Input.GetKey(KeyCode.W))
        {
            Move_Player(MoveTo.上);
        }

        if (Input.GetKey(KeyCode.S))
        {
            Move_Player(MoveTo.下);
        }
        if (Input.GetKey(KeyCode.A))
        {
            Move_Player(MoveTo.左);
        }

        if (Input.GetKey(KeyCode.D))
        {
            Move_Player(MoveTo.右);
        }

    }


    /// <summary>
    /// 人物移动
    /// </summary>
    public void Move_Player(MoveTo moveTo)
    {
        // The offset is counted in cells: MoveTo.上 and 下 change y by _move.Movement_Y, and 右 and 左
        // change x by _move.Movement_X.
        Vector3Int v3i = new Vector3Int(0, 0, 0);
        switch (moveTo)
        {
            case MoveTo.上:

                v3i.y += _move.Movement_Y;
                // Items in _pullItems stay attached only when the new direction is opposite to
                // pullType. Example: pressing S into a pullable box records pullType 1 (下) and
                // registers the box without moving the player; pressing W next keeps the list, and
                // the box moves up together with the player. Any other direction clears the list.
                if (_pullItems.pullType != (int)MoveTo.下)
                {
                    _pullItems.pullItems.Clear();
                    _pullItems.pullType = -1;
                }
                break;
            case MoveTo.下:
                v3i.y -= _move.Movement_Y;
                if (_pullItems.pullType != (int)MoveTo.上)
                {
                    _pullItems.pullItems.Clear();
                    _pullItems.pullType = -1;
                }
                break;
            case MoveTo.右:
                v3i.x += _move.Movement_X;

                if (_pullItems.pullType != (int)MoveTo.左)
                {
                    _pullItems.pullItems.Clear();
                    _pullItems.pullType = -1;
                }
                // If _move.Direction is "Left", moving right uses Rotate.Right (180° about Y) and
                // moving left uses Rotate.Left (0°); any other value swaps the two.
                if (_move.Direction == "Left")
                {
                    Player_Rotate(Rotate.Right);
                }
                else
                {
                    Player_Rotate(Rotate.Left);
                }

                break;
            case MoveTo.左:
                v3i.x -= _move.Movement_X;

                if (_pullItems.pullType != (int)MoveTo.右)
                {
                    _pullItems.pullItems.Clear();
                    _pullItems.pullType = -1;
                }
                if (_move.Direction == "Left")
                {
                    Player_Rotate(Rotate.Left);
                }
                else
                {
                    Player_Rotate(Rotate.Right);
                }
                break;
        }

        // After a reset, or on the very first move, the current direction becomes the pull
        // direction, so a following move the opposite way keeps whatever was pulled.
        if (_pullItems.pullType == -1)
        {
            _pullItems.pullType = (int)moveTo;
        }
        // Here v3i is a relative offset; for the player, AddMoveQueue adds it to the current cell.
        AddMoveQueue(this.gameObject, v3i);
        v3i = new Vector3Int(0, 0, 0);
    }

    /// <summary>
    /// The signature matches SplicingEvent_Check, so that method can be passed as a callback of
    /// this type.
    /// </summary>
    public delegate void SplicingItemMoveAfert_D(Collider2D collider2D, Vector3Int v3i);
    /// <summary>
    /// 触发拼接事件
    /// </summary>
    public void SplicingEvent_Check(Collider2D splicingItem, Vector3Int BeforeV3I)
    {
        // SplicingEvent_Check receives an item that moved and the cell it left. It collects the
        // events completed around the old cell and then around the new cell, and runs failure
        // handling for those that no longer hold. Items whose name contains "jj" also switch the
        // player back to the idle animation.
        if (splicingItem.name.Contains("jj"))
        {
            animation.Play(_move.Idle_Animation);
        }

        // The check stops here unless the item is in a registered event or its name contains
        // "and". The inner FirstOrDefault returns a Collider2D, which Unity's implicit bool
        // conversion makes true only when it was found and is not destroyed.
        if (_splicingEvent.FirstOrDefault(c => c.triggerItem.FirstOrDefault(d => d == splicingItem)) == null
            && !splicingItem.name.Contains("and"))
        {
            return;
        }
        Vector3Int GridPos = _move.grid.WorldToCell(splicingItem.gameObject.transform.localPosition);

        #region
        List<Collider2D> collider2Ds_Before = new List<Collider2D>();
        List<Collider2D> collider2Ds_Before_tmp = new List<Collider2D>();

        List<SplicingEvent> splicingEvents_Before = new List<SplicingEvent>();
        // This pass rebuilds the old layout around BeforeV3I and fills splicingEvents_Before with
        // events that were complete there.
        SplicingItemBeforeMoving(ref collider2Ds_Before, ref collider2Ds_Before_tmp, splicingItem, BeforeV3I, ref splicingEvents_Before);
        #endregion



        List<Collider2D> collider2Ds = new List<Collider2D>();
        List<Collider2D> collider2Ds_tmp = new List<Collider2D>();

        List<SplicingEvent> splicingEvents_Afert = new List<SplicingEvent>();
        // This pass scans the current layout; sequences completed by the move fire success inside
        // Check_SplicingEvent and are listed in splicingEvents_Afert.
        SplicingItemAfertMoving(ref collider2Ds, ref collider2Ds_tmp, splicingItem, ref splicingEvents_Afert);



        // Events are compared by reference: each event complete before the move and absent after
        // it goes to ExecuteFailureEvent.
        splicingEvents_Before.ForEach(failure =>
        {
            if (splicingEvents_Afert.FirstOrDefault(d => d == failure)
            ==
            null || splicingEvents_Afert.Count == 0)
                ExecuteFailureEvent(failure);
        });
    }


    /// <summary>
    /// 当前正确事件列表
    /// </summary>
    /// <param name="collider2Ds"></param>
    /// <param name="splicingEvents"></param>
    /// <param name="splicingItem"></param>
    /// <returns></returns>
    private bool SuccessEvent(List<Collider2D> collider2Ds, List<SplicingEvent> splicingEvents, Collider2D splicingItem)
    {
        // Success fires only when exactly one event equals the list in order and exactly one event
        // contains every listed collider. Example: list [A,B] with events [A,B] and [A,B,C] fails
        // the second test, because both events contain A and B. Unlike ExecuteSuccessEvent, this
        // path neither resets sibling failure counts nor changes materials.
        if (splicingEvents.Where(c => c.triggerItem.SequenceEqual(collider2Ds)).ToList().Count == 1
            &&
            splicingEvents.Where(
                c => c.triggerItem.Intersect(collider2Ds).ToList().Count == collider2Ds.Count
                ).ToList().Count == 1
            )
        {

            SplicingEvent success = splicingEvents.FirstOrDefault(c => c.triggerItem.SequenceEqual(collider2Ds));
            if (success.RepeatSuccess)
            {
                success.SuccessEvent?.Invoke();
            }
            else if (success.SuccessCount == 0)
            {
                success.SuccessEvent?.Invoke();
                success.SuccessCount++;
                success.FailureCount = 0;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scans from the item's current cell up, then down, into Y_List, then left, then right, into
    /// X_List. Only events containing the item are considered, and each cell is read with the
    /// physics overload of RelevantItems.
    /// </summary>
    private void SplicingItemAfertMoving(ref List<Collider2D> X_List, ref List<Collider2D> Y_List, Collider2D splicingItem, ref List<SplicingEvent> refSplicingEvents)
    {
        var v3i = _move.grid.WorldToCell(splicingItem.gameObject.transform.localPosition);
        var splicingEvent = _splicingEvent.Where(c => c.triggerItem.FirstOrDefault(d => d == splicingItem)).ToList();


        Vector3Int v1 = v3i;
        while (true)
        {
            // Upward steps insert at index 0 and downward steps append, so Y_List reads top to
            // bottom; in the same way X_List reads left to right. A walk stops at an empty cell,
            // at a collider that cannot extend a sequence, or when a sequence completes.
            if (RelevantItems(ref Y_List, splicingEvent, v1, true, ref refSplicingEvents, splicingItem, false))
            {
                v1.y++;
                continue;
            }
            break;
        }
        // The downward walk restarts at the item's own cell. That collider is already in the list,
        // so RelevantItems accepts it without checks and the walk moves past it.
        v1 = v3i;
        SuccessEvent(Y_List, splicingEvent, splicingItem);

        while (true)
        {
            if (RelevantItems(ref Y_List, splicingEvent, v1, false, ref refSplicingEvents, splicingItem, false))
            {
                v1.y--;
                continue;
            }
            break;
        }


        while (true)
        {
            if (RelevantItems(ref X_List, splicingEvent, v3i, true, ref refSplicingEvents, splicingItem, true))
            {
                v3i.x--;
                continue;
            }
            break;
        }
        // The cell is recomputed so the rightward walk also restarts at the item, for the same
        // reason.
        v3i = _move.grid.WorldToCell(splicingItem.gameObject.transform.localPosition);
        SuccessEvent(X_List, splicingEvent, splicingItem);

        while (true)
        {
            if (RelevantItems(ref X_List, splicingEvent, v3i, false, ref refSplicingEvents, splicingItem, true))
            {
                v3i.x++;
                continue;
            }
            break;
        }
    }
    /// <summary>
    /// Same four walks as the after-move scan, but around the cell the item left, and only over
    /// events that include the item and still have SuccessCount above zero, meaning those counted
    /// as complete.
    /// </summary>
    private void SplicingItemBeforeMoving(ref List<Collider2D> X_List, ref List<Collider2D> Y_List, Collider2D item, Vector3Int pos, ref List<SplicingEvent> refSplicingEvents)
    {
        Vector3Int v3i = pos;

        List<SplicingEvent> splicingEvent = _splicingEvent.Where(c => c.triggerItem.FirstOrDefault(d => d == item && c.SuccessCount > 0)).ToList();




        //上
        Vector3Int CollidersPos_X = v3i;
        Vector3Int CollidersPos_Y = v3i;
        while (true)
        {
            // A queued move whose BeforeV3I equals this cell stands for the object that stood
            // there before moving. Its collider is used instead of what OverlapPointAll finds now,
            // which recreates the layout as it was before the move.
            var moving = _move.anythingMove._moveQueues.FirstOrDefault(c => c.BeforeV3I == CollidersPos_Y);
            if (moving != null)
            {
                if (RelevantItems(ref Y_List, splicingEvent, CollidersPos_Y, true, moving, ref refSplicingEvents, item, false))
                {
                    CollidersPos_Y.y++;
                    continue;
                }
            }
            else
            {
                if (RelevantItems(ref Y_List, splicingEvent, CollidersPos_Y, true, ref refSplicingEvents, item, false))
                {
                    CollidersPos_Y.y++;
                    continue;
                }
            }
            break;
        }
        // Reset so the downward walk starts again from the old cell.
        CollidersPos_Y = v3i;




        //下
        while (true)
        {
            var moving = _move.anythingMove._moveQueues.FirstOrDefault(c => c.BeforeV3I == CollidersPos_Y);
            if (moving != null)
            {
                if (RelevantItems(ref Y_List, splicingEvent, CollidersPos_Y, false, moving, ref refSplicingEvents, item, false))
                {
                    CollidersPos_Y.y--;
                    continue;
                }
            }
            else
            {
                if (RelevantItems(ref Y_List, splicingEvent, CollidersPos_Y, false, ref refSplicingEvents, item, false))
                {
                    CollidersPos_Y.y--;
                    continue;
                }
            }
            break;
        }


        //左
        while (true)
        {
            var moving = _move.anythingMove._moveQueues.FirstOrDefault(c => c.BeforeV3I == CollidersPos_X);
            if (moving != null)
            {
                if (RelevantItems(ref X_List, splicingEvent, CollidersPos_X, true, moving, ref refSplicingEvents, item, true))
                {
                    CollidersPos_X.x--;
                    continue;
                }
            }
            else
            {
                if (RelevantItems(ref X_List, splicingEvent, CollidersPos_X, true, ref refSplicingEvents, item, true))
                {
                    CollidersPos_X.x--;
                    continue;
                }
            }
            break;
        }
        // Reset so the rightward walk starts again from the old cell.
        CollidersPos_X = v3i;


        //右
        while (true)
        {
            var moving = _move.anythingMove._moveQueues.FirstOrDefault(c => c.BeforeV3I == CollidersPos_X);
            if (moving != null)
            {
                if (RelevantItems(ref X_List, splicingEvent, CollidersPos_X, false, moving, ref refSplicingEvents, item, true))
                {
                    CollidersPos_X.x++;
                    continue;
                }
            }
            else
            {
                if (RelevantItems(ref X_List, splicingEvent, CollidersPos_X, false, ref refSplicingEvents, item, true))
                {
                    CollidersPos_X.x++;
                    continue;
                }
            }
            break;
        }
    }

    /// <summary>
    /// Queue-based overload: the candidate is the collider of getMM.Anything, and pos is not read.
    /// It returns true, so the walk continues, when that collider is already listed or is accepted
    /// and added.
    /// </summary>
    private bool RelevantItems(ref List<Collider2D> collider2Ds, List<SplicingEvent> GetRelevantItems, Vector3Int pos, bool IsInsert, MoveQueue getMM, ref List<SplicingEvent> refSplicingEvents, Collider2D item, bool isX)
    {

        if (collider2Ds.FirstOrDefault(c => c == getMM.Anything.GetComponent<Collider2D>()) == null)
        {

            if (Check_SplicingEvent(ref collider2Ds, GetRelevantItems, getMM.Anything.GetComponent<Collider2D>(), IsInsert, ref refSplicingEvents, item, isX) == true)
            {
                if (IsInsert == true)
                {
                    collider2Ds.Insert(0, getMM.Anything.GetComponent<Collider2D>());
                }
                else
                {
                    collider2Ds.Add(getMM.Anything.GetComponent<Collider2D>());
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    private bool RelevantItems(ref List<Collider2D> collider2Ds, List<SplicingEvent> GetRelevantItems, Vector3Int pos, bool IsInsert, ref List<SplicingEvent> refSplicingEvents, Collider2D splicingItem, bool isX)
    {

        // Only the first collider at the cell is considered. An empty cell ends the walk, while an
        // already-listed collider continues it without being checked again.
        Collider2D[] MoveToItems = Physics2D.OverlapPointAll(_move.grid.CellToWorld(pos));

        if (MoveToItems.Length != 0)
        {

            if (collider2Ds.FirstOrDefault(c => c == MoveToItems[0]) == null)
            {

                if (Check_SplicingEvent(ref collider2Ds, GetRelevantItems, MoveToItems[0], IsInsert, ref refSplicingEvents, splicingItem, isX) == true)
                {
                    if (IsInsert == true)
                    {
                        collider2Ds.Insert(0, MoveToItems[0]);
                    }
                    else
                    {
                        collider2Ds.Add(MoveToItems[0]);
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Decides whether collider2D may extend collider2Ds at the front (IsInsert) or at the back. An
    /// empty list accepts anything. Example with event [A,B,C], walking left from C: list [C]; B
    /// gives [B,C], a valid run, and is inserted; A gives [A,B,C], an exact match, so success
    /// fires.
    /// </summary>
    private bool Check_SplicingEvent(ref List<Collider2D> collider2Ds, List<SplicingEvent> splicingEvents, Collider2D collider2D, bool IsInsert, ref List<SplicingEvent> refSplicingEvents, Collider2D splicingItem, bool isX)
    {
        if (collider2Ds.Count == 0)
        {
            return true;
        }

        bool flag = true;
        List<Collider2D> collider2Ds_tmp = new List<Collider2D>();
        collider2Ds_tmp.AddRange(collider2Ds);
        // The candidate must belong to at least one of the given events, otherwise the walk stops.
        if (splicingEvents.FirstOrDefault(c => c.triggerItem.FirstOrDefault(d => d == collider2D) != null) != null)
        {
            if (IsInsert == true)
            {
                collider2Ds_tmp.Insert(0, collider2D);
            }
            else
            {
                collider2Ds_tmp.Add(collider2D);
            }
        }
        else
        {
            return false;
        }
        // At least one event must contain every collider of the extended list.
        if ((from c in splicingEvents
             where c.triggerItem.Intersect(collider2Ds_tmp).ToList().Count == collider2Ds_tmp.Count
             select c).ToList().Count == 0
         )
        {
            return false;
        }
        var SuccessEvent = (from c in splicingEvents
                            where c.triggerItem.Intersect(collider2Ds_tmp).ToList().Count == collider2Ds_tmp.Count
                            select c).ToList();

        int SuccessEvent_Count = SuccessEvent.Count;
        // For each such event, the extended list must appear as an unbroken run of triggerItem
        // starting where its first element sits; a mismatch or running past the end drops that
        // event. Example with trigger [A,B,C]: [B,C] starts at index 1 and matches, but [C,B]
        // starts at index 2 and needs index 3, so it is dropped.
        foreach (var item in SuccessEvent)
        {
            int A = item.triggerItem.FindIndex(d => d == collider2Ds_tmp.First());
            for (int a = 0; a < collider2Ds_tmp.Count; a++)
            {
                if (A + a < item.triggerItem.Count)
                {
                    if (collider2Ds_tmp[a] != item.triggerItem[A + a])
                    {
                        SuccessEvent_Count--;
                        break;
                    }
                }
                else
                {
                    SuccessEvent_Count--;
                    break;
                }
            }
        }
        if (SuccessEvent_Count == 0)
        {
            flag = false;
        }


        // On an exact, unique match the event fires and is recorded in refSplicingEvents. The
        // shared list is then cleared and reseeded with the moved item, so the opposite walk
        // restarts from it. Returning false ends the current walk and stops the caller from adding
        // collider2D again.
        if (splicingEvents.Where(c => c.triggerItem.SequenceEqual(collider2Ds_tmp)).ToList().Count == 1)
        {
            var tmp = splicingEvents.FirstOrDefault(c => c.triggerItem.SequenceEqual(collider2Ds_tmp));
            ExecuteSuccessEvent(tmp);
            refSplicingEvents.Add(tmp);
            collider2Ds.Clear();
            collider2Ds.Add(splicingItem);
            flag = false;
        }
        return flag;
    }


    private void ExecuteSuccessEvent(SplicingEvent success)
    {
        // With RepeatSuccess the action runs every time. Otherwise it runs only while SuccessCount
        // is 0, and the count then goes to 1.
        if (success.RepeatSuccess)
        {
            success.SuccessEvent?.Invoke();
        }
        else if (success.SuccessCount == 0)
        {
            success.SuccessEvent?.Invoke();
            success.SuccessCount++;
            success.FailureCount = 0;
            // Failure counts of all events with the same name are reset, so breaking any of them
            // later can fire failure again.
            _splicingEvent.Where(c => c.triggerName == success.triggerName).ToList().ForEach(c =>
            {
                c.FailureCount = 0;
            });
        }
        // Each trigger item gets the Success material, and the SpriteRenderer's color is copied
        // into it to keep the sprite's tint; every trigger item needs a SpriteRenderer.
        success.triggerItem.ForEach(d => {
            var material = Resources.Load<Material>("Levels/Materials/Success");
            var spriteRanderer = d.GetComponent<SpriteRenderer>();
            spriteRanderer.material = material;
            spriteRanderer.material.color = spriteRanderer.color;
        });
    }

    private void ExecuteFailureEvent(SplicingEvent failure)
    {
        // With RepeatFailure the action runs every time. Otherwise it runs only while FailureCount
        // is 0.
        if (failure.RepeatFailure)
        {
            failure.FailureEvent?.Invoke();
        }
        else if (failure.FailureCount == 0)
        {
            failure.FailureEvent?.Invoke();
            failure.FailureCount++;
            // Zeroing SuccessCount on same-named events removes them from the before-move scan and
            // lets their one-time success fire again.
            _splicingEvent.Where(c => c.triggerName == failure.triggerName).ToList().ForEach(c =>
            {
                c.SuccessCount = 0;
            });
        }
        failure.triggerItem.ForEach(d => {
            // This runs after the reset, so an item keeps its Success material while it belongs to
            // any event still counted as complete; the others get the Fail material.
            if (_splicingEvent.FirstOrDefault(e=>e.triggerItem.Contains(d)&&e.SuccessCount>0) == null)
            {
                var material = Resources.Load<Material>("Levels/Materials/Fail");
                var spriteRanderer = d.GetComponent<SpriteRenderer>();
                spriteRanderer.material = material;
                spriteRanderer.material.color = spriteRanderer.color;
            }
            
        });
    }

    /// <summary>
    /// 移动可推动物体
    /// </summary>
    /// <param name="colliders"> 物体碰撞器 </param>
    /// <param name="MoveGridPos"> 位置 </param>
    /// <param name="Tag"> 标签 </param> 
    /// <param name="Count"> 数量 </param>
    public bool MovableItemMove(Collider2D colliders, Vector3Int MoveGridPos, string Tag, int Count)
    {

        // Decides whether colliders can shift by the offset MoveGridPos, pushing whatever is in
        // its target cell first, and queues it when the whole chain can move. Untagged objects
        // return true so they never block; wall-only objects return false.
        var temp1 = _movableItem.FirstOrDefault(c => colliders.name.Contains(c.Tag));
        var temp2 = _immovableItems.FirstOrDefault(c => colliders.name.Contains(c));
        if (temp1 == null && temp2 == null)
        {
            //没有标签，不是门
            return true;
        }

        // A blocked wall fires every "weak" hit event whose triggerItemA is in its name, with
        // ItemB null.
        if (temp2 != null && temp1 == null)
        {
            _toHitEvent.Where(c => c.triggerName.Contains("weak")
            && colliders.name.Contains(c.triggerItemA)).ToList().ForEach(d => { d.SuccessEvent?.Invoke(new ToHitItems { ItemA = colliders.gameObject, ItemB = null }); });
            return false;
        }
        // Count caps the chain. The player passes 99, the first block recurses with 98, and so on;
        // the block that receives 0 returns false, so at most 99 blocks move in a row.
        if (Count == 0)
        {
            return false;
        }

        //检查物体是否可移动
        if (_movableItem.FirstOrDefault(d => colliders.name.Contains(d.Tag)) != null)
        {
            //获取物体格子位置，物体已经移动到的位置
            Vector3Int GridPos = _move.grid.WorldToCell(colliders.transform.localPosition);
            //要移动到位置
            GridPos += MoveGridPos;
            Collider2D[] GetItem = Physics2D.OverlapPointAll(_move.grid.CellToWorld(GridPos));


            bool flag = true;
            bool IsPullState = true;
            if (GetItem.Length != 0)
            {
                foreach (var item in GetItem)
                {
                    // Hit events fire only against occupants that are not pushable; a pushable
                    // occupant is handled by the recursive push instead.
                    List<ToHitEvent> toHitEvents = _toHitEvent.Where(c =>
                colliders.name.Contains(c.triggerItemA) && item.name.Contains(c.triggerItemB)).ToList();
                    MovableItem isMove = _movableItem.FirstOrDefault(c => item.name.Contains(c.Tag));
                    if (toHitEvents.Count > 0 && isMove == null)
                    {
                        toHitEvents.ForEach(e => { e.SuccessEvent?.Invoke(new ToHitItems { ItemA = colliders.gameObject, ItemB = item.gameObject }); });
                    }

                    if (IsPullState)
                    {
                        // --Count changes the local counter, so a second collider on the same
                        // target cell gets one less than the first. The first refusal ends the
                        // loop.
                        flag = MovableItemMove(item, MoveGridPos, Tag, --Count);
                        if (!flag)
                        {
                            break;
                        }
                    }

                }

                // A block is queued only after everything ahead of it has been accepted, so the
                // block farthest ahead is queued first.
                if (flag)
                {
                    // GridPos is an absolute cell, which the non-player branch of AddMoveQueue
                    // uses as the target unchanged.
                    AddMoveQueue(colliders.gameObject, GridPos);
                }
                else
                {
                    _toHitEvent.Where(c => c.triggerName.Contains("weak")
            && colliders.name.Contains(c.triggerItemA)).ToList().ForEach(d => { d.SuccessEvent?.Invoke(new ToHitItems { ItemA = colliders.gameObject, ItemB = null }); });
                }
            }
            else
            {
                AddMoveQueue(colliders.gameObject, GridPos);
            }
            return flag;
        }
        return true;
    }

    /// <summary>
    /// These values, cast to int, are stored in _pullItems.pullType, where -1 means no direction.
    /// </summary>
    public enum MoveTo
    {
        上 = 0,
        下 = 1,
        左 = 2,
        右 = 3
    }

    /// <summary>
    /// The values are Y rotations in degrees and go straight into Quaternion.Euler.
    /// </summary>
    private enum Rotate
    {
        Left = 0,
        Right = 180
    }
    private void Player_Rotate(Rotate rotate)
    {
        // Turning is skipped entirely unless _move.IsTurn is set.
        if (!_move.IsTurn)
        {
            return;
        }
        transform.rotation = Quaternion.Euler(0, (int)rotate, 0);
    }




    /// <summary>
    /// Follows a line of pullable items starting beside collider2D in direction pos and adds each
    /// to _pullItems.pullItems. It stops at an empty cell, at a first collider whose name is not
    /// pullable, or at an item already listed, which also ends the recursion.
    /// </summary>
    private void CheckPullItem(Collider2D collider2D, Vector3Int pos)
    {
        Vector3Int GridPos = _move.grid.WorldToCell(collider2D.transform.localPosition);
        GridPos += pos;


        Collider2D[] pullItems = Physics2D.OverlapPointAll(_move.grid.CellToWorld(GridPos));
        if (pullItems.Length == 0)
        {
            return;
        }
        if (_canPullItems.FirstOrDefault(c => pullItems[0].name.Contains(c)) == null)
        {
            return;
        }
        if (_pullItems.pullItems.FirstOrDefault(c => c == pullItems[0].gameObject) == null)
        {
            _pullItems.pullItems.Add(pullItems[0].gameObject);
            CheckPullItem(pullItems[0], pos);
        }

    }
    /// <summary>
    /// v3i means two things: for the player it is an offset from the current cell, and for any
    /// other object it is the absolute target cell. Objects that already have a queue entry are
    /// ignored.
    /// </summary>
    private void AddMoveQueue(GameObject anything, Vector3Int v3i)
    {

        if (_move.anythingMove._moveQueues.FirstOrDefault(c => c.Anything == anything) == null)
        {
            Vector3Int BV3I = _move.grid.WorldToCell(anything.transform.localPosition);
            // The cell's z comes from the local z truncated to int, so queued entries carry the
            // object's depth.
            BV3I.z = (int)anything.transform.localPosition.z;
            if (anything == gameObject)
            {
                #region 判断所有Collider2d有事物，可移动或不可移动
                Vector3Int GridPos = BV3I;
                GridPos += v3i;
                Collider2D[] colliders = Physics2D.OverlapPointAll(_move.grid.CellToWorld(GridPos));
                bool isImmovable = false;
                bool isPull = false;
                // A name counts as a wall when it matches an immovable entry and no movable tag;
                // otherwise it counts as pullable when it contains a _canPullItems entry.
                colliders.ToList().Select(d => d.name).ToList().ForEach(d =>
                {
                    var temp1 = _immovableItems.FirstOrDefault(c => d.Contains(c));
                    var temp2 = _movableItem.FirstOrDefault(c => d.Contains(c.Tag));
                    if (temp1 != null && temp2 == null)
                    {
                        isImmovable = true;
                    }
                    else if (_canPullItems.FirstOrDefault(c => d.Contains(c)) != null)
                    {
                        isPull = true;
                    }
                });
                #endregion
                // Moving into a pullable item only registers the first collider at the target and
                // the chain behind it; the player does not move this step, and the next opposite
                // move drags them.
                if (isPull)
                {
                    if (_pullItems.pullItems.FirstOrDefault(c => c == colliders[0].gameObject) == null)
                    {
                        _pullItems.pullItems.Add(colliders[0].gameObject);
                    }
                    CheckPullItem(colliders[0], v3i);
                    return;
                }
                // Weak hit events fire here, but the push loop below still runs; the player's move
                // is cancelled later by isImmovable.
                if (isImmovable)
                {
                    _toHitEvent.Where(c => c.triggerName.Contains("weak") && anything.name.Contains(c.triggerItemA)).ToList().ForEach(d => { d.SuccessEvent?.Invoke(new ToHitItems { ItemA = anything, ItemB = null }); });
                }



                bool flag = true;

                if (colliders.Length != 0)
                {
                    foreach (var item in colliders)
                    {
                        int isMoveItem = 1;


                        List<ToHitEvent> toHitEvents = _toHitEvent.Where(c =>
                this.name.Contains(c.triggerItemA) && item.name.Contains(c.triggerItemB)).ToList();
                        MovableItem isMove = _movableItem.FirstOrDefault(c => item.name.Contains(c.Tag));
                        if (toHitEvents.Count > 0 && isMove == null)
                        {
                            toHitEvents.ForEach(e => { e.SuccessEvent?.Invoke(new ToHitItems { ItemA = gameObject, ItemB = item.gameObject }); });
                        }


                        if (isMoveItem != 0 && isMove != null)
                        {
                            // The push starts with this category's MaxMovableItemCoutn as the
                            // chain limit, and the first refused push stops the loop.
                            flag = MovableItemMove(item, v3i, item.tag, isMove.MaxMovableItemCoutn);
                            if (!flag)
                            {
                                break;
                            }
                        }

                    }
                }

                // The move animation plays whether or not the move goes through.
                if (_move.Move_Animation != null)
                {
                    animation.Play(_move.Move_Animation);
                }
                if (flag && !isImmovable)
                {
                    // Pulled items are queued with the same offset before the player, and they
                    // take the player's depth for z.
                    _pullItems.pullItems.ToList().ForEach(c =>
                    {
                        Vector3Int tmp = _move.grid.WorldToCell(c.transform.localPosition) + v3i;
                        tmp.z = (int)anything.transform.localPosition.z;
                        _move.anythingMove._moveQueues.Add(new MoveQueue
                        {
                            Anything = c,
                            V3Int = tmp,
                            grid = _move.grid,
                            Move_Speed = _move.Move_Speed,
                            BeforeV3I = _move.grid.WorldToCell(c.transform.localPosition)
                        });

                    });
                    Vector3Int tmp1 = GridPos;
                    tmp1.z = (int)anything.transform.localPosition.z;
                    _move.anythingMove._moveQueues.Add(new MoveQueue
                    {
                        Anything = gameObject,
                        V3Int = tmp1,
                        grid = _move.grid,
                        Move_Speed = _move.Move_Speed,
                        BeforeV3I = BV3I
                    });
                    if (IsRecord)
                    {
                        data.SetPlayerPos(tmp1);
                    }
                    // The effect is spawned at the player's cell before the move, at z 1 and half
                    // scale, and destroyed after one second.
                    if (_move.IsPlayPi)
                    {
                        GameObject pi = Instantiate(Resources.Load<GameObject>("Items/P/pi"));
                        pi.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 1);
                        pi.transform.localScale = new Vector3(0.5f, 0.5f, 0);
                        pi.GetComponent<Animator>().Play("p");
                        Destroy(pi, 1);
                    }
                }
                else
                {
                    _toHitEvent.Where(c => c.triggerName.Contains("weak")
            && anything.name.Contains(c.triggerItemA)).ToList().ForEach(d => { d.SuccessEvent?.Invoke(new ToHitItems { ItemA = anything, ItemB = null }); });
                }
            }
            else
            {
                // For a non-player object, v3i is already the target cell; only z is replaced with
                // the object's depth.
                Vector3Int tmp1 = v3i;
                tmp1.z = (int)anything.transform.localPosition.z;
                _move.anythingMove._moveQueues.Add(new MoveQueue
                {
                    Anything = anything.gameObject,
                    V3Int = tmp1,
                    grid = _move.grid,
                    Move_Speed = _move.Move_Speed,
                    BeforeV3I = BV3I
                });
            }

        }
    }

    /// <summary>
    /// Supplies the grid, step sizes, speed, animation names, turning flags and the shared move
    /// queue; replace it through SetMove.
    /// </summary>
    private Move _move = new Move();

    /// <summary>
    /// Overwrites both actions on every event with this name. IsSuccess raises SuccessCount to at
    /// least 1, marking the event as already complete: its one-time success will not fire, and
    /// because the before-move scan includes it, a move that breaks it fires failure.
    /// </summary>
    public void BindingSplicingEvent(string eventName, Action success_Action = null, Action failure_Action = null, bool IsSuccess = false)
    {
        if (_splicingEvent.FirstOrDefault(c => c.triggerName == eventName) == null)
        {
            print($"不存在<{eventName}>拼接事件");
            return;
        }
        _splicingEvent.Where(c => c.triggerName == eventName).ToList().ForEach(c =>
        {
            c.SuccessEvent = success_Action;
            c.FailureEvent = failure_Action;
            if (IsSuccess) c.SuccessCount = Math.Max(c.SuccessCount, 1);
        });
    }

    /// <summary>
    /// These overloads forward their helpers to the BindingEvents or DeformationEvents component
    /// found in Awake.
    /// </summary>
    public void BindingSplicingEvent(List<BindingHelper> bindingHelpers)
    {
        _bindingEvents.AddBinding(bindingHelpers);
    }

    public void BindingSplicingEvent(BindingHelper bindingHelper)
    {
        _bindingEvents.AddBinding(bindingHelper);
    }
    public void BindingSplicingEvent(DeformationHelper deformationHelper)
    {
        _deformationEvents.AddBinding(deformationHelper);
    }
    public void BindingSplicingEvent(List<DeformationHelper> deformationHelpers)
    {
        _deformationEvents.AddBinding(deformationHelpers);
    }
    /// <summary>
    /// Builds one DeformationHelper for every ordered pair of distinct names and one BindingHelper
    /// per name and action, each starting at 失败 and not running. Example: 3 names and 2 actions
    /// give 6 pair helpers and 6 binding helpers.
    /// </summary>
    public void BindingSplicingEvent(List<string> strs, List<ActionType> actionTypes, List<BindingHelper> bindingHelpers)
    {
        List<DeformationHelper> dh_list = new List<DeformationHelper>();

        List<BindingHelper> bh_list = new List<BindingHelper>();
        strs.ForEach(a =>
        {
            strs.Where(d => d != a).ToList().ForEach(b =>
            {
                DeformationHelper dh = new DeformationHelper
                {
                    ItemA = a,
                    ItemB = b
                };
                dh_list.Add(dh);
            });
            actionTypes.ForEach(action =>
            {
                BindingHelper bh = new BindingHelper
                {
                    itemName = a,

                    actionType = action,
                    initialState = InitialState.失败,
                    IsRun = false

                };
                bh_list.Add(bh);
            });
        });

        // Every entry must match a generated helper by itemName and actionType; otherwise
        // FirstOrDefault returns null and the assignment throws. Matching entries switch to 成功 and
        // take the given IsRun.
        bindingHelpers.ForEach(c =>
        {
            var temp = bh_list.FirstOrDefault(d => d.itemName == c.itemName && d.actionType == c.actionType);
            temp.initialState = InitialState.成功;
            temp.IsRun = c.IsRun;
        });
        _bindingEvents.AddBinding(bh_list);
        _deformationEvents.AddBinding(dh_list);
    }
    /// <summary>
    /// Each ordered pair gets two helpers, one 变形 and one Has, so 3 names give 6 of each. Bindings
    /// here are keyed by actionName and registered through Binding_Actions.
    /// </summary>
    public void BindingSplicingEvent_Actions(List<string> strs, List<string> actionTypes, List<BindingHelper> bindingHelpers, List<DeformationHelper> hasInit = null)
    {
        List<DeformationHelper> dh_list = new List<DeformationHelper>();

        List<BindingHelper> bh_list = new List<BindingHelper>();

        List<DeformationHelper> has_list = new List<DeformationHelper>();
        strs.ForEach(a =>
        {
            strs.Where(d => d != a).ToList().ForEach(b =>
            {
                DeformationHelper dh = new DeformationHelper
                {
                    ItemA = a,
                    ItemB = b,
                    deformationType = DeformationType.变形
                };
                dh_list.Add(dh);
                DeformationHelper dh1 = new DeformationHelper
                {
                    ItemA = a,
                    ItemB = b,
                    deformationType = DeformationType.Has
                };
                has_list.Add(dh1);
            });
            actionTypes.ForEach(action =>
            {
                BindingHelper bh = new BindingHelper
                {
                    itemName = a,

                    actionName = action,
                    initialState = InitialState.失败,
                    IsRun = false
                };
                bh_list.Add(bh);
            });
        });

        bindingHelpers.ForEach(c =>
        {
            var temp = bh_list.FirstOrDefault(d => d.itemName == c.itemName && d.actionName == c.actionName);
            temp.initialState = InitialState.成功;
            temp.IsRun = c.IsRun;
        });
        if (hasInit != null)
        {
            // Each hasInit entry must match a generated Has pair by ItemA and ItemB, which is then
            // marked running.
            hasInit.ForEach(c =>
            {
                var temp = has_list.FirstOrDefault(d => d.ItemA == c.ItemA && d.ItemB == c.ItemB);
                temp.deformationType = DeformationType.Has;
                temp.isRun = true;
            });
        }
        _bindingEvents.Binding_Actions(bh_list);
        _deformationEvents.AddBinding(dh_list);
        _deformationEvents.AddBinding(has_list);
    }

    /// <summary>
    /// Same generation as the overload above with no overrides, so every binding stays 失败 and not
    /// running.
    /// </summary>
    public void BindingSplicingEvent_Actions(List<string> strs, List<string> actionTypes)
    {
        List<DeformationHelper> dh_list = new List<DeformationHelper>();

        List<BindingHelper> bh_list = new List<BindingHelper>();
        List<DeformationHelper> has_list = new List<DeformationHelper>();
        strs.ForEach(a =>
        {
            strs.Where(d => d != a).ToList().ForEach(b =>
            {
                DeformationHelper dh = new DeformationHelper
                {
                    ItemA = a,
                    ItemB = b,
                    deformationType = DeformationType.变形

                };
                dh_list.Add(dh);

                DeformationHelper dh1 = new DeformationHelper
                {
                    ItemA = a,
                    ItemB = b,
                    deformationType = DeformationType.Has

                };
                has_list.Add(dh1);
            });
            actionTypes.ForEach(action =>
            {
                BindingHelper bh = new BindingHelper
                {
                    itemName = a,

                    actionName = action,
                    initialState = InitialState.失败,
                    IsRun = false

                };
                bh_list.Add(bh);
            });
        });

        _bindingEvents.Binding_Actions(bh_list);
        _deformationEvents.AddBinding(dh_list);
        _deformationEvents.AddBinding(has_list);
    }

    public void BindingToHitEvent(string eventName, Action<ToHitItems> success_Action)
    {
        if (_toHitEvent.FirstOrDefault(c => c.triggerName == eventName) == null)
        {
            print($"不存在<{eventName}>拼接事件");
            return;
        }
        // Only the first event with this name gets the action, and a null action leaves the
        // existing one in place.
        if (success_Action != null)
        {
            _toHitEvent.FirstOrDefault(c => c.triggerName == eventName).SuccessEvent = success_Action;
        }

    }

    public bool SetMove(Move move)
    {
        if (move.grid == null)
        {
            print("网格不能为空");
            return false;
        }
        // The grid's local position must equal the origin under Unity's Vector3 equality; a
        // rejected Move leaves the previous _move in place.
        if (move.grid.transform.localPosition != new Vector3Int(0, 0, 0))
        {
            print("网格坐标必须为0,0,0");
            return false;
        }
        _move = move;
        return true;
    }


    public Move GetMove()
    {
        return _move;
    }

    /// <summary>
    /// Categories match when their Tag is a substring of a GameObject name; when several match, the
    /// first in the list wins.
    /// </summary>
    [SerializeField, Header("可推动物体")]
    private List<MovableItem> _movableItem = new List<MovableItem>();

    public bool AddMovableItem(MovableItem movableItem)
    {
        try
        {
            // A second category with the same Tag is refused, and any exception during the check
            // returns false.
            if (_movableItem.Where(c => c.Tag == movableItem.Tag).ToList().Count > 0)
            {
                print($"已经存在相同可推动物体分类<{movableItem.Tag}>");
                return false;
            }
            _movableItem.Add(movableItem);
            return true;
        }
        catch
        {
            return false;
        }

    }

    public bool RemoveMovableItem(MovableItem movableItem)
    {
        try
        {
            // Matching is by reference; when nothing matches, Remove gets null and returns false.
            return _movableItem.Remove(_movableItem.FirstOrDefault(c => c == movableItem));
        }
        catch
        {
            return false;
        }
    }

    public bool RemoveMovableItem(string TagName)
    {
        try
        {
            return _movableItem.Remove(_movableItem.FirstOrDefault(c => c.Tag == TagName));
        }
        catch
        {
            return false;
        }
    }

    public MovableItem GetMovableItem(string Tag)
    {
        return _movableItem.FirstOrDefault(c => c.Tag == Tag);
    }

    /// <summary>
    /// Entries are substrings of GameObject names, not Unity tags.
    /// </summary>
    [SerializeField, Header("不可用移动物体(墙)")]
    private List<string> _immovableItems = new List<string>();

    public void AddImmovableItems(string TagName)
    {
        // Duplicates are checked by exact string, while use elsewhere is by substring.
        if (_immovableItems.FirstOrDefault(c => c == TagName) != null)
        {
            print($"已经存在{TagName}不能重复添加");
            return;
        }
        _immovableItems.Add(TagName);
    }

    public void RemoveImmovableItems(string TagName)
    {
        var temp = _immovableItems.FirstOrDefault(c => c == TagName);
        if (temp == null)
        {
            print($"当前不可移动物体中，不存在{TagName}");
            return;
        }
        _immovableItems.Remove(temp);
    }

    public List<string> GetImmovableItems()
    {
        return _immovableItems;
    }


    /// <summary>
    /// Several events may share one triggerName, and the count resets in ExecuteSuccessEvent and
    /// ExecuteFailureEvent apply across all of them.
    /// </summary>
    [SerializeField, Header("拼接事件")]
    private List<SplicingEvent> _splicingEvent = new List<SplicingEvent>();
    /// <summary>
    /// 获取拼接事件
    /// </summary>
    /// <param name="TriggerName"></param>
    /// <returns></returns>
    public SplicingEvent GetSplicingEvent(string TriggerName)
    {
        return _splicingEvent.FirstOrDefault(c => c.triggerName == TriggerName);
    }
    /// <summary>
    /// 获取所有拼接事件
    /// </summary>
    /// <returns></returns>
    public List<SplicingEvent> GetAllSplicingEvent()
    {
        return _splicingEvent;
    }


    public bool RemoveSplicingEvent(string EventName)
    {
        if (_splicingEvent.FirstOrDefault(c => c.triggerName == EventName) == null)
        {
            print($"不存在<{EventName}>拼接事件");
            return false;
        }
        // ToList takes a snapshot first, so removing from _splicingEvent does not change the
        // sequence being iterated.
        _splicingEvent.Where(c => c.triggerName == EventName).ToList().ForEach(d =>
        {
            _splicingEvent.Remove(d);
        });
        return true;
    }


    public bool RemoveSplicingEvent(SplicingEvent splicingEvent)
    {
        if (_splicingEvent.FirstOrDefault(c => c == splicingEvent) == null)
        {
            print($"不存在<{splicingEvent.triggerName}>拼接事件");
            return false;
        }
        _splicingEvent.Remove(splicingEvent);

        return true;
    }


    public bool AddSplicingEvent(SplicingEvent splicingEvent)
    {
        // An event needs a name and at least two trigger colliders.
        if (string.IsNullOrEmpty(splicingEvent.triggerName) || splicingEvent.triggerItem.Count < 2)
        {
            print($"触发物体(Collider2D)不能小于2，事件名称不能为空");
            return false;
        }

        // An event with the same colliders in the same order is refused without a message; the
        // same colliders in a different order are accepted.
        if (_splicingEvent.FirstOrDefault(c => c.triggerItem.SequenceEqual(splicingEvent.triggerItem)) != null)
        {
            return false;
        }

        _splicingEvent.Add(splicingEvent);
        return true;
    }
    /// <summary>
    /// 绑定拼接事件
    /// </summary>
    /// <param name="splicingEvent"></param>
    /// <param name="GameObjectNames"></param>
    public List<string> AddSplicingEvent_Names(SplicingEvent splicingEvent, List<string> GameObjectNames)
    {
        // The template's triggerItem is replaced with an empty list, and at least two names are
        // required.
        if (string.IsNullOrEmpty(splicingEvent.triggerName) || GameObjectNames.Count < 2)
        {
            print($"触发物体(Collider2D)不能小于2，事件名称不能为空");
            return new List<string>();
        }

        List<List<GameObject>> gameObjects = new List<List<GameObject>>();

        splicingEvent.triggerItem = new List<Collider2D>();

        // FindObjectsOfTypeAll also returns inactive objects, and each name collects every
        // collider whose name contains it.
        Collider2D[] GetAllC2D = Resources.FindObjectsOfTypeAll(typeof(Collider2D)) as Collider2D[];
        GameObjectNames.ForEach(c =>
        {
            gameObjects.Add((from e in GetAllC2D
                             where e.name.Contains(c)
                             select e.gameObject).ToList());
        });
        // Each list returned here becomes the trigger list of one new event, in its order; an
        // empty result adds nothing.
        List<List<GameObject>> list = DescartesGameObject.Descartes(gameObjects, 0);
        if (list.Count == 0)
        {
            print($"场上单词不足拼接{splicingEvent.triggerName}");
            return new List<string>();
        }
        List<string> names = new List<string>();
        list.ForEach(c =>
        {
            SplicingEvent splicingEvent1 = new SplicingEvent();
            string StringName = string.Empty;

            // Names containing "has" are wrapped in plus signs. Example: "A", "hasX", "B" gives
            // "A", then "A+hasX+", then "A+hasX+B".
            c.Select(d => d.GetComponent<Collider2D>()).ToList().ForEach(r =>
                    {
                        if (r.name.Contains("has"))
                        {
                            StringName = $"{StringName}+{r.name}+";
                        }
                        else
                        {
                            StringName += r.name;
                        }
   
                    });

            names.Add(StringName);
            // When the template name contains "Z_", each event is named after its own combination.
            splicingEvent1.triggerName = splicingEvent.triggerName.Contains("Z_") ? StringName : splicingEvent.triggerName;
            splicingEvent1.triggerItem = c.Select(d => d.GetComponent<Collider2D>()).ToList();
            splicingEvent1.slicingType = splicingEvent.slicingType;
            // Only name, trigger items and slicingType are copied, so actions and counts start at
            // their defaults. Duplicate sequences are skipped but their names are still returned.
            if (_splicingEvent.FirstOrDefault(ee => ee.triggerItem.SequenceEqual(splicingEvent1.triggerItem)) == null)
            {
                _splicingEvent.Add(splicingEvent1);
            }
            else
            {
                print("拼接事件中存在相同拼接物体" + StringName  + "------" + splicingEvent1.triggerName);
            }
        });
        return names;
    }

    public bool UpdateSplicingEvent(SplicingEvent splicingEvent)
    {
        // The lookup is by reference, so the argument must be the registered instance, and it
        // still needs at least two items.
        var temp = _splicingEvent.FirstOrDefault(c => c == splicingEvent);

        if (temp == null)
        {
            print($"不存在<{splicingEvent.triggerName}>拼接事件");
            return false;
        }

        if (splicingEvent.triggerItem.Count < 2)
        {
            print($"触发物体(Collider2D)不能小于2");
            return false;
        }

        temp.triggerItem = splicingEvent.triggerItem;
        temp.triggerName = splicingEvent.triggerName;
        return true;
    }




    /// <summary>
    /// triggerItemA is matched against the mover's name and triggerItemB against what it hits.
    /// Events whose name contains "weak" fire with ItemB null when the mover is blocked.
    /// </summary>
    [SerializeField, Header("撞击事件")]
    private List<ToHitEvent> _toHitEvent = new List<ToHitEvent>();

    /// <summary>
    /// 获取撞击事件
    /// </summary>
    /// <param name="EventName"></param>
    /// <returns></returns>
    public ToHitEvent GetToHitEvent(string EventName)
    {
        return _toHitEvent.FirstOrDefault(c => c.triggerName == EventName);
    }
    /// <summary>
    /// 获取所有事件撞击事件
    /// </summary>
    /// <returns></returns>
    public List<ToHitEvent> GetToHitEvents()
    {
        return _toHitEvent;
    }


    /// <summary>
    /// 移除撞击事件
    /// </summary>
    /// <param name="EventName"></param>
    /// <returns></returns>
    public bool RemoveToHitEvent(string EventName)
    {
        if (_toHitEvent.FirstOrDefault(c => c.triggerName == EventName) == null)
        {
            print($"不存在<{EventName}>撞击事件");
            return false;
        }
        // Snapshot before removal, so the list is not changed during enumeration.
        _toHitEvent.Where(c => c.triggerName == EventName).ToList().ForEach(d =>
        {
            _toHitEvent.Remove(d);
        });
        return true;
    }
    /// <summary>
    /// 移除撞击事件
    /// </summary>
    /// <param name="toHitEvent"></param>
    /// <returns></returns>
    public bool RemoveToHitEvent(ToHitEvent toHitEvent)
    {
        var temp = _toHitEvent.FirstOrDefault(c => c == toHitEvent);
        if (temp == null)
        {
            print($"不存在<{toHitEvent.triggerName}>撞击事件");
            return false;
        }

        _toHitEvent.Remove(temp);
        return true;
    }
    /// <summary>
    /// 添加撞击事件
    /// </summary>
    /// <param name="toHitEvent"></param>
    /// <returns></returns>
    public bool AddToHitEvent(ToHitEvent toHitEvent)
    {
        // Names must be unique, and triggerItemA, triggerItemB and triggerName must all be
        // non-empty.
        if (_toHitEvent.FirstOrDefault(c => c.triggerName == toHitEvent.triggerName) != null)
        {
            print($"已存在<{toHitEvent.triggerName}>撞击事件，不能重复添加");
            return false;
        }
        if (string.IsNullOrEmpty(toHitEvent.triggerItemA) ||
            string.IsNullOrEmpty(toHitEvent.triggerItemB) ||
            string.IsNullOrEmpty(toHitEvent.triggerName))
        {
            print("triggerItemA、triggerItemB、triggerName不能为空,叼你妈的");
            return false;
        }
        _toHitEvent.Add(toHitEvent);
        return true;
    }
    /// <summary>
    /// Replaced in Awake by this GameObject's Animator, which plays _move.Move_Animation and
    /// _move.Idle_Animation.
    /// </summary>
    private Animator animation = new Animator();


    private BindingEvents _bindingEvents = new BindingEvents();
    private DeformationEvents _deformationEvents = new DeformationEvents();


    /// <summary>
    /// pullItems is filled by AddMoveQueue and CheckPullItem; pullType holds a MoveTo value as int,
    /// or -1.
    /// </summary>
    public PullItems _pullItems = new PullItems();
    /// <summary>
    /// 可拉动物体
    /// </summary>
    private List<string> _canPullItems = new List<string>();
    public void AddPullItems(string itemName)
    {
        // Duplicates are allowed, and RemovePullItems removes only the first equal entry.
        _canPullItems.Add(itemName);
    }

    public void RemovePullItems(string itemName)
    {
        _canPullItems.Remove(itemName);
    }

    /// <summary>
    /// The four lists are assigned by reference, so both controllers then share and change the same
    /// lists and binding components; _canPullItems, _pullItems and IsRecord are not taken over.
    /// </summary>
    public void CloneAll(PlayerController pc)
    {
        _move = pc._move;
        _immovableItems = pc._immovableItems;
        _movableItem = pc._movableItem;
        _splicingEvent = pc._splicingEvent;
        _toHitEvent = pc._toHitEvent;
        _bindingEvents = pc._bindingEvents;
        _deformationEvents = pc._deformationEvents;
    }
}
