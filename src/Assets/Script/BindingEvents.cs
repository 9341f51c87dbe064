/*
 * Sets up a grid rule system from object names. On Start it can configure the player's movement,
 * then sorts "Z_" word objects into item and verb words, hands them to the PlayerController, and
 * fires any "is"/"has" rules already spelled out on the grid. Each verb has an AnythingIsX method
 * that registers a splicing event with the player and binds success and failure callbacks to an
 * AnythingIsX_Details method. That method switches an effect on or off for objects named "S_" plus
 * the word's suffix. Objects are found by name substring, so names act as shared state.
 */
using System.Collections.Generic;

using System.Linq;

using Assets.Script.Public.Controller.Model;

using UnityEngine;


/// <summary>
/// Expects a PlayerController and a DeformationEvents on the same GameObject. Both are fetched in
/// Start, and the binding methods use them without null checks, so AddBinding and Binding_Actions
/// depend on Start having run first.
/// </summary>
public class BindingEvents : MonoBehaviour
{
    /// <summary>
    /// The player object is the registry for splicing events, to-hit events and the immovable,
    /// movable and pull tag lists. Every effect in this class is applied through it.
    /// </summary>
    PlayerController _player;
    /// <summary>
    /// Read only by ItemAHasItemB, which hands "has" deformations to it.
    /// </summary>
    DeformationEvents _deformationEvents;
    /// <summary>
    /// Holds only the helpers from the latest AddBinding call, which clears the list before
    /// refilling it. Only Binding reads it.
    /// </summary>
    List<BindingHelper> _bindingHelpers = new List<BindingHelper>();
    /// <summary>
    /// Verb substrings filled by InitActionNames. Init uses them to tell verb words from item
    /// words.
    /// </summary>
    List<string> _actionNames = new List<string>();
    /// <summary>
    /// Checked only in Start, and set back to false once the automatic setup has finished.
    /// </summary>
    public bool isAutoBindingEvents = false;
    // Start is called before the first frame update
    void Start()
    {
        // GetComponent returns null when the component is absent, which would make the later setup
        // and binding calls fail.
        _player = GetComponent<PlayerController>();
        _deformationEvents = GetComponent<DeformationEvents>();

        //测试
        GameObject.FindGameObjectsWithTag("Untagged")
        .ToList()
        .ForEach(c =>
        {
            // Every object tagged "Untagged" is logged and moved to z 2, the same depth the stop
            // and push effects use when they are switched off.
            print(c.name);

            c.transform.localPosition =
            new Vector3(
                c.transform.localPosition.x,
                c.transform.localPosition.y, 2
                );
        });

        // Automatic setup. It builds the player's Move, assigns the animator, and then runs Init,
        // which needs the grid assigned here.
        if (isAutoBindingEvents)
        {
            var s = new SwitchAnima();

            Move move = _player.GetMove();

            // The run and idle animations, the direction, the controller and the size below all
            // come from this one record, so they stay consistent with each other.
            var an = s.GetAnimator(s.GetIsUsingAnimator());

            move.Move_Animation = an.Run;
            move.Idle_Animation = an.Idle;


            // FindObjectOfType returns null when no such object is found. The delegate assignment
            // two statements later dereferences anythingMove, so a MoveAnything must exist in the
            // scene.
            move.anythingMove = FindObjectOfType<MoveAnything>();
            move.grid = FindObjectOfType<Grid>();
            move.IsPlayPi = true;
            move.IsTurn = true;
            move.Movement_X = 1;
            move.Movement_Y = 1;
            move.Move_Speed = 5f;

            // The MoveAnything instance gets the player's SplicingEvent_Check as its delegate.
            // This is how moves made through it reach the player's rule checking.
            move.anythingMove.splicingItemMoveAfert_D = _player.SplicingEvent_Check;
            move.Direction = an.Direction;


            // Every Move field is filled before it is written back, so the player only ever
            // receives the finished configuration.
            _player.SetMove(move);


            _player.GetComponent<Animator>().runtimeAnimatorController = an.runtimeAnimatorController;

            // Only x and y come from the animator record; z stays 1.
            _player.gameObject.transform.localScale = new Vector3(an.Size.x, an.Size.y, 1);
            // Must follow the grid assignment above, because InitEvents reads
            // _player.GetMove().grid to find the neighbours of each copula word.
            Init();
            isAutoBindingEvents = false;
        }

        // Runs on every Start whether or not the setup branch ran. It comes after the "Untagged"
        // pass, so a word object caught by both passes ends at z -1 rather than 2.
        GetItems("Z_").ForEach(c =>
         {
             var posi = c.transform.localPosition;

             posi.z = -1;
             c.transform.localPosition = posi;
         });
    }

    /// <summary>
    /// 初始化动词
    /// </summary>
    private void InitActionNames()
    {
        // Twelve verbs, matched as substrings of object names in Init. For example, "Z_push"
        // counts as a verb word because it contains "push".
        _actionNames.Add("stop");
        _actionNames.Add("push");
        _actionNames.Add("you");
        _actionNames.Add("win");
        _actionNames.Add("sink");
        _actionNames.Add("weak");
        _actionNames.Add("hot");
        _actionNames.Add("melt");
        _actionNames.Add("open");
        _actionNames.Add("shut");
        _actionNames.Add("defeat");
        _actionNames.Add("pull");
    }

    /// <summary>
    /// 初始化变形物件
    /// </summary>
    private void Init()
    {
        //初始化动词
        InitActionNames();

        //初始化D层标识集合
        var items =
        (Resources.FindObjectsOfTypeAll(typeof(Collider2D)) as Collider2D[])
                .Where(g => g.name.Contains("Z_"))
                .Select(e => e.gameObject)
                .ToList();


        //改变样式
        items.ForEach(c =>
        {
            // Each "Z_" object needs a SpriteRenderer, or the material assignment below throws.
            var material = Resources.Load<Material>("Levels/Materials/Fail");
            var sprite = c.GetComponent<SpriteRenderer>();
            // After assignment, reading renderer.material gives the renderer its own instance.
            // Tinting it with the sprite's colour therefore changes only this object, not the
            // shared Fail asset.
            sprite.material = material;
            sprite.material.color = sprite.color;
        });

        List<string> itemNames = new List<string>();

        List<string> actionTypes = new List<string>();

        // Any name containing "is" or "has" anywhere is left out here, because copula words are
        // read by InitEvents instead. For example, "Z_is" is skipped, "Z_push" goes to
        // actionTypes, and "Z_rock" goes to itemNames.
        items
        .Where(c => !c.name.Contains("is") && !c.name.Contains("has"))
        .ToList()
        .ForEach(c =>
        {
            // FirstOrDefault yields null when the name contains none of the verb substrings, which
            // sends the name to itemNames.
            if (_actionNames.FirstOrDefault(e => c.name.Contains(e)) != null)
            {
                actionTypes.Add(c.name);
            }
            else
            {
                itemNames.Add(c.name);
            }
        });


        // The player must receive both lists before InitEvents runs, because InitEvents looks up
        // the splicing events the player holds.
        _player.BindingSplicingEvent_Actions(itemNames, actionTypes);

        // "is" words are evaluated before "has" words, so any "is" success events fire first.
        InitEvents("Z_is");
        InitEvents("Z_has");

    }

    /// <summary>
    /// Reads each copula word together with its grid neighbours, once left to right and once top to
    /// bottom. When the resulting string equals a registered splicing event's triggerName, it fires
    /// that event's success handler at start.
    /// </summary>
    private void InitEvents(string copula)
    {

        //初始化所有有关于状态的事件测试
        var items =
       (Resources.FindObjectsOfTypeAll(typeof(Collider2D)) as Collider2D[])
                .Where(g => g.name.Contains(copula))
                .Select(e => e.gameObject)
                .ToList();

        // The grid comes from the player's Move, which the setup branch in Start fills before Init
        // calls this method.
        var grid = _player.GetMove().grid;

        // The lookup below uses this list, taken once before the loop.
        var sps = _player.GetAllSplicingEvent();

        //查找物体上下左右有没有G层
        items.ForEach(d =>
        {

            // Two names are built: triggerName for the horizontal reading and anotherTriggerName
            // for the vertical one.
            string triggerName = string.Empty;

            string anotherTriggerName = string.Empty;

            // "has" words are wrapped in '+', so a horizontal "has" name reads like
            // "Z_rock+Z_has+Z_key". ItemAHasItemB later splits such names on '+'.
            if (copula.Contains("has"))
            {
                triggerName = "+" + d.name + "+";
                anotherTriggerName = "+" + d.name + "+";
            }
            else
            {
                triggerName = d.name;
                anotherTriggerName = d.name;

            }

            // The cell one to the left of the word is probed. Only the first collider at that
            // point contributes its name, and an empty cell leaves the name unchanged.
            Vector3Int grid_left = grid.WorldToCell(d.transform.localPosition); //G在D左边
            grid_left.x -= 1;

            Collider2D[] left_items = Physics2D.OverlapPointAll(grid.CellToWorld(grid_left));

            if (left_items.Length != 0)
            {
                // The left neighbour is prepended and the right one appended, so "Z_rock", "Z_is",
                // "Z_push" in a row give "Z_rockZ_isZ_push".
                triggerName = left_items[0].name + triggerName;
            }

            Vector3Int grid_right = grid.WorldToCell(d.transform.localPosition); //G在D右边
            grid_right.x += 1;

            Collider2D[] right_items = Physics2D.OverlapPointAll(grid.CellToWorld(grid_right));

            if (right_items.Length != 0)
            {
                triggerName += right_items[0].name;
            }



            // The vertical reading works the same way: the top neighbour is prepended and the
            // bottom one appended, giving top-to-bottom order.
            Vector3Int grid_top = grid.WorldToCell(d.transform.localPosition); //G在D上边
            grid_top.y += 1;

            Collider2D[] top_items = Physics2D.OverlapPointAll(grid.CellToWorld(grid_top));

            if (top_items.Length != 0)
            {
                anotherTriggerName = top_items[0].name + anotherTriggerName;

            }
            Vector3Int grid_descend = grid.WorldToCell(d.transform.localPosition); //G在D下边
            grid_descend.y -= 1;

            Collider2D[] descend_items = Physics2D.OverlapPointAll(grid.CellToWorld(grid_descend));

            if (descend_items.Length != 0)
            {
                anotherTriggerName += descend_items[0].name;

            }

            //方向1

            var sp = sps.FirstOrDefault(c => c.triggerName == triggerName);

            if (sp != null)
            {
                print(sp.triggerName + "初始化成功");
                // SuccessEvent may be null, in which case ?. skips the call. The count still
                // rises, and ItemAHasItemB only accepts "has" events whose SuccessCount is above
                // 0.
                sp.SuccessEvent?.Invoke();
                sp.SuccessCount += 1;

                //出于展示目的,将完成变形策略的物体变色
                sp.triggerItem.ForEach(dd =>
                 {
                     // The Success material is loaded inside the loop for each trigger object.
                     // Each of those objects needs a SpriteRenderer.
                     var material = Resources.Load<Material>("Levels/Materials/Success");
                     var sprite = dd.GetComponent<SpriteRenderer>();
                     sprite.material = material;
                     sprite.material.color = sprite.color;
                 });
            }


            // The same lookup and success handling for the vertical reading.
            var sp1 = sps.FirstOrDefault(c => c.triggerName == anotherTriggerName);

            if (sp1 != null)
            {
                print(sp1.triggerName + "初始化成功");
                sp1.SuccessEvent?.Invoke();
                sp1.SuccessCount += 1;

                //出于展示目的,将完成变形策略的物体变色
                sp1.triggerItem.ForEach(dd =>
                {
                    var material = Resources.Load<Material>("Levels/Materials/Success");
                    var sprite = dd.GetComponent<SpriteRenderer>();
                    sprite.material = material;
                    sprite.material.color = sprite.color;
                });

            }

        });

    }

    /// <summary>
    /// 绑定指令事件
    /// </summary>
    public void Binding_Actions(List<BindingHelper> bhs)
    {
        // Dispatches each helper by substring of actionName in this fixed order: stop, push, win,
        // you, sink, weak, defeat, hot, melt, open, shut, pull. The first match handles the helper
        // and returns. A helper that matches no verb is ignored.
        bhs.ForEach(c =>
        {
            // Helpers without an itemName are skipped. Every handler derives the "S_" tag from the
            // part of itemName after the first underscore.
            if (string.IsNullOrEmpty(c.itemName) || c.itemName.Split('_').Length == 0)
            {
                return;
            }


            // ToString().ToLower() on the enum gives "stop" and so on. Contains is case sensitive,
            // so actionName must carry the verb in lower case.
            if (c.actionName.Contains(ActionType.STOP.ToString().ToLower()))
            {
                AnythingIsStop(c);
                return;
            }

            if (c.actionName.Contains(ActionType.PUSH.ToString().ToLower()))
            {

                AnythingIsPush(c);
                return;
            }

            if (c.actionName.Contains(ActionType.WIN.ToString().ToLower()))
            {

                AnythingIsWin(c);
                return;
            }

            if (c.actionName.Contains(ActionType.YOU.ToString().ToLower()))
            {

                AnythingIsYou(c);
                return;
            }

            if (c.actionName.Contains(ActionType.SINK.ToString().ToLower()))
            {

                AnythingIsSink(c);
                return;
            }

            if (c.actionName.Contains(ActionType.WEAK.ToString().ToLower()))
            {

                AnythingIsWeak(c);
                return;
            }
            if (c.actionName.Contains(ActionType.DEFEAT.ToString().ToLower()))
            {
                //负向命令
                AnythingIsDefeat(c);
                return;
            }

            if (c.actionName.Contains(ActionType.HOT.ToString().ToLower()))
            {
                //正向命令
                AnythingIsHot(c);
                return;
            }

            if (c.actionName.Contains(ActionType.MELT.ToString().ToLower()))
            {
                //负向命令
                AnythingIsMelt(c);
                return;
            }

            if (c.actionName.Contains(ActionType.OPEN.ToString().ToLower()))
            {
                //正向命令
                AnythingIsOpen(c);
                return;
            }
            if (c.actionName.Contains(ActionType.SHUT.ToString().ToLower()))
            {
                //负向命令
                AnythingIsShut(c);
                return;
            }

            if (c.actionName.Contains(ActionType.PULL.ToString().ToLower()))
            {

                AnythingIsPull(c);
                return;
            }
        });
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    private void Binding()
    {
        //初始化单词–指令–主单词
        _bindingHelpers.ForEach(c =>
        {
            // Same skip rule as Binding_Actions, applied to the helpers stored by AddBinding.
            if (string.IsNullOrEmpty(c.itemName) || c.itemName.Split('_').Length == 0)
            {
                return;
            }

            // Unlike Binding_Actions, the choice here comes from actionType. actionName is
            // overwritten with "Z_" plus the lower-case enum name, for example PUSH becomes
            // "Z_push". Enum values not listed here do nothing.
            switch (c.actionType)
            {

                case ActionType.STOP:
                    c.actionName = "Z_" + ActionType.STOP.ToString().ToLower();
                    AnythingIsStop(c);
                    break;
                case ActionType.PUSH:
                    c.actionName = "Z_" + ActionType.PUSH.ToString().ToLower();
                    AnythingIsPush(c);
                    break;
                case ActionType.WIN:
                    c.actionName = "Z_" + ActionType.WIN.ToString().ToLower();
                    AnythingIsWin(c);
                    break;
                case ActionType.YOU:
                    c.actionName = "Z_" + ActionType.YOU.ToString().ToLower();
                    AnythingIsYou(c);
                    break;
                case ActionType.SINK:
                    c.actionName = "Z_" + ActionType.SINK.ToString().ToLower();
                    AnythingIsSink(c);
                    break;
                case ActionType.WEAK:
                    c.actionName = "Z_" + ActionType.WEAK.ToString().ToLower();
                    AnythingIsWeak(c);
                    break;
                //负向命令
                case ActionType.DEFEAT:
                    c.actionName = "Z_" + ActionType.DEFEAT.ToString().ToLower();
                    AnythingIsDefeat(c);
                    break;

                case ActionType.HOT:
                    //正向命令
                    c.actionName = "Z_" + ActionType.HOT.ToString().ToLower();
                    AnythingIsHot(c);
                    break;
                case ActionType.MELT:
                    //负向命令
                    c.actionName = "Z_" + ActionType.MELT.ToString().ToLower();
                    AnythingIsMelt(c);
                    break;

                case ActionType.OPEN:
                    //正向命令
                    c.actionName = "Z_" + ActionType.OPEN.ToString().ToLower();
                    AnythingIsOpen(c);
                    break;
                case ActionType.SHUT:
                    //负向命令
                    c.actionName = "Z_" + ActionType.SHUT.ToString().ToLower();
                    AnythingIsShut(c);
                    break;
                case ActionType.PULL:

                    c.actionName = "Z_" + ActionType.PULL.ToString().ToLower();
                    AnythingIsPull(c);
                    break;
            }

        });
    }

    #region 绑定所有变形指令 
    /// <summary>
    /// 阻碍的物件
    /// </summary>
    private void AnythingIsStop(BindingHelper bh)
    {
        // Example: itemName "Z_rock" with actionName "Z_stop" gives "Z_rockisZ_stop".
        var EventName = bh.itemName + "is" + bh.actionName;

        // The three words itemName, "Z_is" and actionName are passed as the rule's conditions. The
        // returned list holds the event names that the callbacks below are bound to.
        var eventNames = _player.AddSplicingEvent_Names(new SplicingEvent()

        {
            //变形策略名称

            triggerName = EventName,

        }, new List<string>() {

            //变形策略条件
            bh.itemName,
            "Z_is",
            bh.actionName

        });

        // The tag is "S_" plus the second underscore segment: "Z_rock" becomes "S_rock", and
        // "Z_big_rock" would give "S_big". itemName must contain an underscore with text after it,
        // or index 1 throws.
        var item = "S_" + bh.itemName.Split('_')[1];

        bool IsSuccess = false;

        if (bh.initialState == InitialState.失败)
        {
            IsSuccess = false;
        }


        // Only 成功 sets the start state to true; every other initial state leaves it false.
        if (bh.initialState == InitialState.成功)
        {
            IsSuccess = true;
        }

        // IsRun applies the start state immediately. Without it, the effect changes only when the
        // player invokes one of the bound callbacks.
        if (bh.IsRun)
        {
            AnythingIsStop_Details(IsSuccess, item);
        }

        eventNames.ForEach(c =>
               {
                   // Each closure captures item, so later success or failure targets the same "S_"
                   // tag. IsSuccess is passed as the event's starting state.
                   _player.BindingSplicingEvent(c, () =>
                   {
                       //触发成功变形物件
                       AnythingIsStop_Details(true, item);
                   }, () =>
                   {
                       //触发失败变形物件
                       AnythingIsStop_Details(false, item);
                   }, IsSuccess
                   );

               });
    }

    /// <summary>
    /// Switches the stop effect: z 1 with the tag added to the immovable list when on, z 2 with the
    /// tag removed when off. Across this class, word objects sit at z -1, You objects at 0, push at
    /// 0.5, stop at 1 and switched-off objects at 2.
    /// </summary>
    private void AnythingIsStop_Details(bool IsSuccess, string item)
    {
        GetItems(item).ForEach
    (c =>
{
    if (IsSuccess)
    {
        c.transform.localPosition = new Vector3(c.transform.localPosition.x, c.transform.localPosition.y, 1f);
    }
    else
    {
        c.transform.localPosition = new Vector3(c.transform.localPosition.x, c.transform.localPosition.y, 2f);

    }
});

        // The immovable list is keyed by the tag string, so adding and removing must use the same
        // "S_" value.
        if (IsSuccess)
        {
            _player.AddImmovableItems(item);
        }
        else
        {
            _player.RemoveImmovableItems(item);
        }
    }

    /// <summary>
    /// Same registration pattern as AnythingIsStop, with the push effect.
    /// </summary>
    private void AnythingIsPush(BindingHelper bh)
    {

        var EventName = bh.itemName + "is" + bh.actionName;

        var eventNames = _player.AddSplicingEvent_Names(new SplicingEvent()

        {
            //变形策略名称

            triggerName = EventName,

        }, new List<string>() {

            //变形策略条件
            bh.itemName,
            "Z_is",
            bh.actionName

        });

        var item = "S_" + bh.itemName.Split('_')[1];


        bool IsSuccess = false;

        if (bh.initialState == InitialState.失败)
        {
            IsSuccess = false;
        }


        if (bh.initialState == InitialState.成功)
        {
            IsSuccess = true;
        }


        // Applies the start state now when IsRun is set.
        if (bh.IsRun)
        {
            AnythingIsPush_Details(IsSuccess, item);
        }

        eventNames.ForEach(c =>
               {
                   _player.BindingSplicingEvent(c, () =>
                   {
                       //触发成功变形物件
                       AnythingIsPush_Details(true, item);
                   },
                   () =>
                   {
                       //触发失败变形物件
                       AnythingIsPush_Details(false, item);
                   }, IsSuccess
                   );

               });
    }

    /// <summary>
    /// Switches the push effect for every object whose name contains the tag: z 0.5 and movable
    /// when on, z 2 and removed when off.
    /// </summary>
    private void AnythingIsPush_Details(bool IsSuccess, string item)
    {
        GetItems(item).ForEach(c =>
        {
            if (IsSuccess)
            {
                c.transform.localPosition = new Vector3(c.transform.localPosition.x, c.transform.localPosition.y, 0.5f);

            }
            else
            {
                c.transform.localPosition = new Vector3(c.transform.localPosition.x, c.transform.localPosition.y, 2f);

            }
        });


        if (IsSuccess)
        {
            // Registered with a MaxMovableItemCoutn of 99 and the tag as its key.
            // RemoveMovableItem later removes it by the same tag.
            _player.AddMovableItem(new MovableItem() { MaxMovableItemCoutn = 99, Tag = item });
        }
        else
        {
            _player.RemoveMovableItem(item);
        }
    }


    /// <summary>
    /// 胜利物件
    /// </summary>
    private void AnythingIsWin(BindingHelper bh)
    {
        // EventName is also reused as the to-hit event name, which is why it is passed on to
        // AnythingIsWin_Details.
        var EventName = bh.itemName + "is" + bh.actionName; //变形策略名称

        var eventNames = _player.AddSplicingEvent_Names(new SplicingEvent()
        {
            //变形策略名称

            triggerName = EventName,

        }, new List<string>() {

            //变形策略条件
            bh.itemName,
            "Z_is",
            bh.actionName

        });

        var item = "S_" + bh.itemName.Split('_')[1];

        bool IsSuccess = false;

        if (bh.initialState == InitialState.失败)
        {
            IsSuccess = false;
        }


        if (bh.initialState == InitialState.成功)
        {
            IsSuccess = true;
        }


        if (bh.IsRun)
        {
            // The start state is applied now only when IsRun is set.
            AnythingIsWin_Details(IsSuccess, EventName, item);
        }

        eventNames.ForEach(c =>
               {
                   _player.BindingSplicingEvent(c, () =>
                   {
                       //触发成功变形物件
                       AnythingIsWin_Details(true, EventName, item);
                   },
                   () =>
                   {
                       //触发失败变形物件
                       AnythingIsWin_Details(false, EventName, item);
                   }, IsSuccess
                   );

               });
    }

    /// <summary>
    /// When on, attaches a "win" child effect to each tagged object. The game is then won either
    /// immediately, if a You object is already among them, or on a later Player hit. When off, it
    /// removes the child and the hit event.
    /// </summary>
    private void AnythingIsWin_Details(bool IsSuccess, string EventName, string item)
    {
        if (IsSuccess)
        {
            GetItems(item).ForEach(c =>
            {
                // The prefab is loaded inside the loop, once for each tagged object.
                var winEffect = Resources.Load("Levels/Prefab/Win") as GameObject;

                var win = Instantiate(winEffect);

                win.transform.parent = c.transform;

                // The child's scale is the inverse of the parent's. For a parent at (2, 2, 1) the
                // child gets (0.5, 0.5, 1), so the effect keeps the prefab's world size.
                win.transform.localScale = new Vector3(1f / c.transform.localScale.x, 1f / c.transform.localScale.y, 1f / c.transform.localScale.z);

                win.transform.localPosition = new Vector3(0, 0, -1f);


                // The fixed name lets the failure branch find the child with
                // transform.Find("win").
                win.name = "win";
            });


            // AnythingIsYou_Details appends "_Player" to You objects. A tagged object whose name
            // contains "Player" is therefore both win and You, and the game ends at once.
            if (GetItems(item).FirstOrDefault(c => c.name.Contains("Player")) != null)
            {
                HelperInfo.GameWin();
            }
            else
            {
                // Otherwise a to-hit pairing of "Player" with the tag is registered under
                // EventName, and Win is the handler.
                _player.AddToHitEvent(new ToHitEvent() { triggerName = EventName, triggerItemA = "Player", triggerItemB = item });

                _player.BindingToHitEvent(EventName, Win);
            }

        }
        else
        {
            GetItems(item).ForEach(c =>
            {
                // Find returns one direct child named "win" per object, and only that one is
                // destroyed.
                var win = c.transform.Find("win");
                if (win != null)
                {
                    GameObject.Destroy(win.gameObject);
                }
            });

            _player.RemoveToHitEvent(EventName);

        }
    }

    /// <summary>
    /// To-hit handler for win rules. It logs the two names and ends the game as won.
    /// </summary>
    private void Win(ToHitItems hitItems)
    {
        print(hitItems.ItemA.name + "撞击了" + hitItems.ItemB.name + ";;;;游戏胜利");
        HelperInfo.GameWin();
    }


    /// <summary>
    /// 玩家物体
    /// </summary>
    private void AnythingIsYou(BindingHelper bh)
    {

        var EventName = bh.itemName + "is" + bh.actionName;

        var eventNames = _player.AddSplicingEvent_Names(new SplicingEvent()
        {
            //变形策略名称

            triggerName = EventName,

        }, new List<string>() {

            //变形策略条件
            bh.itemName,
            "Z_is",
            bh.actionName

        });

        var item = "S_" + bh.itemName.Split('_')[1];


        bool IsSuccess = false;

        // 成功 starts the rule as true; every other initial state starts it as false.
        if (bh.initialState == InitialState.成功)
        {
            IsSuccess = true;
        }
        else
        {
            IsSuccess = false;
        }


        if (bh.IsRun)
        {
            // The start state is applied now only when IsRun is set.
            AnythingIsYou_Details(IsSuccess, item);
        }

        eventNames.ForEach(c =>
        {
            _player.BindingSplicingEvent(c, () =>
                {
                    //触发成功变形物件
                    AnythingIsYou_Details(true, item);
                },
                () =>
                {
                    //触发失败变形物件
                    AnythingIsYou_Details(false, item);
                }, IsSuccess
                );

        });
    }

    /// <summary>
    /// When on, makes each tagged object controllable and checks for a win at its position. When
    /// off, strips control from matching objects and schedules the defeat check.
    /// </summary>
    private void AnythingIsYou_Details(bool IsSuccess, string item)
    {

        // The to-hit list is read once, before any object is changed.
        var tohit = _player.GetToHitEvents();

        if (IsSuccess)
        {
            GetItems(item).ForEach(c =>
            {
                // Unity's Object comparison treats a missing component as false. Only objects
                // without a PlayerController get one, and CloneAll copies settings from this
                // object's player.
                if (c.GetComponent<PlayerController>() == false)
                {
                    c.AddComponent<PlayerController>().CloneAll(_player);
                }
                // The suffix is added only once. Win_Details looks for "Player" in names, and the
                // failure branch removes "_Player" again.
                if (c.name.IndexOf("_Player") < 0)
                {
                    c.name = c.name + "_Player";
                }

                c.transform.localPosition = new Vector3(c.transform.localPosition.x, c.transform.localPosition.y, 0);

                // Every collider at the object's position is compared with each to-hit event whose
                // name contains "win". If a collider's name contains that event's triggerItemB,
                // the game is won immediately; this includes the object itself.
                Physics2D.OverlapPointAll(c.transform.localPosition)
                        .ToList()
                        .ForEach(mt =>
                        {
                            if (tohit.FirstOrDefault(b => b.triggerName.Contains("win") && mt.name.Contains(b.triggerItemB)) != null)
                            {
                                //判断游戏是否胜利
                                HelperInfo.GameWin();
                            }
                        });

            });
        }
        else
        {

            // Cancelling any pending check means only one IsDie runs, one second after the latest
            // failure. Two failures 0.5 s apart give a single check 1 s after the second.
            CancelInvoke("IsDie");

            (Resources
            .FindObjectsOfTypeAll(typeof(PlayerController)) as PlayerController[])
            .Where(c => c.enabled && c.name.Contains(item))
            .ToList()
            .ForEach(c =>
            {
                // A component's name is its GameObject's name, so this renames the object itself.
                c.name = c.name.Replace("_Player", "");

                // DestroyImmediate removes the component at once, so the delayed IsDie no longer
                // finds it.
                DestroyImmediate(c);
            });

            Invoke("IsDie", 1f);
        }
    }

    /// <summary>
    /// 判断游戏是否失败
    /// </summary>
    private void IsDie()
    {
        // Counts every PlayerController whose GameObject is active in the hierarchy, whether or
        // not the component is enabled. A count of zero ends the game.
        bool isDie =
                 ((Resources
            .FindObjectsOfTypeAll(typeof(PlayerController)) as PlayerController[])
            .Where(c => c.gameObject.activeInHierarchy == true)
            .ToList()).Count == 0;
        if (isDie)
        {
            HelperInfo.GameOver(true);
        }

    }

    /// <summary>
    /// 沉没物件
    /// </summary>
    private void AnythingIsSink(BindingHelper bh)
    {
        var EventName = bh.itemName + "is" + bh.actionName; //变形策略名称

        var eventNames = _player.AddSplicingEvent_Names(new SplicingEvent()
        {
            //变形策略名称

            triggerName = EventName,

        }, new List<string>() {

            //变形策略条件
            bh.itemName,
            "Z_is",
            bh.actionName

        });

        var item = "S_" + bh.itemName.Split('_')[1];

        bool IsSuccess = false;


        // Same start-state rule as AnythingIsYou.
        if (bh.initialState == InitialState.成功)
        {
            IsSuccess = true;
        }
        else
        {
            IsSuccess = false;
        }

        if (bh.IsRun)
        {
            // The start state is applied now only when IsRun is set.
            AnythingIsSink_Details(IsSuccess, EventName, item);
        }

        eventNames.ForEach(c =>
               {
                   _player.BindingSplicingEvent(c, () =>
                   {
                       //触发成功变形物件
                       AnythingIsSink_Details(true, EventName, item);
                   }, () =>
                   {
                       //触发失败变形物件
                       AnythingIsSink_Details(false, EventName, item);
                   }, IsSuccess
                   );

               });
    }

    /// <summary>
    /// toHitItems here is the "S_" tag string. The sink pairing is registered in both orders, with
    /// "_" first under EventName and with the tag first under EventName + "_1". The failure branch
    /// removes both.
    /// </summary>
    private void AnythingIsSink_Details(bool IsSuccess, string EventName, string toHitItems)
    {
        if (IsSuccess)
        {

            _player.AddToHitEvent(new ToHitEvent() { triggerName = EventName, triggerItemA = "_", triggerItemB = toHitItems });

            _player.BindingToHitEvent(EventName, AnythingIsSink_ToHit);

            _player.AddToHitEvent(new ToHitEvent() { triggerName = EventName + "_1", triggerItemA = toHitItems, triggerItemB = "_" });

            _player.BindingToHitEvent(EventName + "_1", AnythingIsSink_ToHit);
        }
        else
        {
            _player.RemoveToHitEvent(EventName);
            _player.RemoveToHitEvent(EventName + "_1");
        }
    }

    /// <summary>
    /// Shared by sink rules and the "OPEN_SHUT" pairing. Unless ItemA has a "has" rule, both
    /// colliding objects are deactivated. IsDie then runs without delay, so losing the last active
    /// controller ends the game at once.
    /// </summary>
    private void AnythingIsSink_ToHit(ToHitItems toHitItems)
    {

        if (!ItemAHasItemB(toHitItems))
        {
            toHitItems.ItemA.SetActive(false);
            toHitItems.ItemB.SetActive(false);
        }

        IsDie();
    }

    /// <summary>
    /// 虚弱物件
    /// </summary>
    private void AnythingIsWeak(BindingHelper bh)
    {

        var EventName = bh.itemName + "is" + bh.actionName; //变形策略名称

        var eventNames = _player.AddSplicingEvent_Names(new SplicingEvent()
        {
            //变形策略名称

            triggerName = EventName,

        }, new List<string>() {

            //变形策略条件
            bh.itemName,
            "Z_is",
            bh.actionName

        });

        // Same tag derivation as the other verbs, for example "Z_ice" becomes "S_ice".
        var item = "S_" + bh.itemName.Split('_')[1];

        bool IsSuccess = false;

        if (bh.initialState == InitialState.成功)
        {
            IsSuccess = true;
        }
        else
        {
            IsSuccess = false;
        }


        if (bh.IsRun)
        {
            // The start state is applied now only when IsRun is set.
            AnythingIsWeak_Details(IsSuccess, EventName, item);
        }

        eventNames.ForEach(c =>
               {
                   _player.BindingSplicingEvent(c, () =>
                   {
                       //触发成功变形物件
                       AnythingIsWeak_Details(true, EventName, item);
                   }, () =>
                   {
                       //触发失败变形物件
                       AnythingIsWeak_Details(false, EventName, item);
                   }, IsSuccess
                   );

               });


    }

    /// <summary>
    /// When on, pairs the tag with the literal "S_" under EventName, with AnythingIsWeak_ToHit as
    /// the handler. When off, removes that event.
    /// </summary>
    private void AnythingIsWeak_Details(bool IsSuccess, string EventName, string toHitItems)
    {
        if (IsSuccess)
        {
            _player.AddToHitEvent(new ToHitEvent() { triggerName = EventName, triggerItemA = toHitItems, triggerItemB = "S_" });

            _player.BindingToHitEvent(EventName, AnythingIsWeak_ToHit);

        }
        else
        {
            _player.RemoveToHitEvent(EventName);

        }
    }

    /// <summary>
    /// Only ItemA is deactivated, unless it has a "has" rule. The defeat check follows immediately.
    /// </summary>
    private void AnythingIsWeak_ToHit(ToHitItems toHitItems)
    {
        if (!ItemAHasItemB(toHitItems))
        {
            toHitItems.ItemA.SetActive(false);

        }

        IsDie();
    }

    /// <summary>
    /// 击败物件
    /// </summary>
    private void AnythingIsDefeat(BindingHelper bh)
    {

        var EventName = bh.itemName + "is" + bh.actionName; //变形策略名称

        var eventNames = _player.AddSplicingEvent_Names(new SplicingEvent()
        {
            //变形策略名称

            triggerName = EventName,

        }, new List<string>() {

            //变形策略条件
            bh.itemName,
            "Z_is",
            bh.actionName

        });

        // Same tag derivation as the other verbs.
        var item = "S_" + bh.itemName.Split('_')[1];


        bool IsSuccess = false;

        if (bh.initialState == InitialState.成功)
        {
            IsSuccess = true;
        }
        else
        {
            IsSuccess = false;
        }


        if (bh.IsRun)
        {
            // The start state is applied now only when IsRun is set.
            AnythingIsDefeat_Details(IsSuccess, EventName, item);
        }

        eventNames.ForEach(c =>
               {
                   _player.BindingSplicingEvent(c, () =>
                   {
                       //触发成功变形物件
                       AnythingIsDefeat_Details(true, EventName, item);
                   }, () =>
                   {
                       //触发失败变形物件
                       AnythingIsDefeat_Details(false, EventName, item);
                   }, IsSuccess
                   );

               });
    }

    /// <summary>
    /// When on, pairs "Player" with the tag under EventName. When off, removes it.
    /// </summary>
    private void AnythingIsDefeat_Details(bool IsSuccess, string EventName, string itemName)
    {
        if (IsSuccess)
        {
            _player.AddToHitEvent(new ToHitEvent() { triggerName = EventName, triggerItemA = "Player", triggerItemB = itemName });

            _player.BindingToHitEvent(EventName, AnythingIsDefeat_ToHit);
        }
        else
        {
            _player.RemoveToHitEvent(EventName);

        }
    }

    /// <summary>
    /// Deactivates ItemA only, unless a "has" rule applies, then checks for defeat.
    /// </summary>
    private void AnythingIsDefeat_ToHit(ToHitItems toHitItems)
    {
        if (!ItemAHasItemB(toHitItems))
        {
            toHitItems.ItemA.SetActive(false);

        }

        IsDie();
    }

    /// <summary>
    /// 炽热物件
    /// </summary>
    private void AnythingIsHot(BindingHelper bh)
    {

        var EventName = bh.itemName + "is" + bh.actionName; //变形策略名称

        var eventNames = _player.AddSplicingEvent_Names(new SplicingEvent()
        {
            //变形策略名称

            triggerName = EventName,

        }, new List<string>() {

            //变形策略条件
            bh.itemName,
            "Z_is",
            bh.actionName

        });

        // Same tag derivation as the other verbs.
        var item = "S_" + bh.itemName.Split('_')[1];


        bool IsSuccess = false;

        if (bh.initialState == InitialState.成功)
        {
            IsSuccess = true;
        }
        else
        {
            IsSuccess = false;
        }


        if (bh.IsRun)
        {
            // The start state is applied now only when IsRun is set.
            AnythingIsHot_Details(IsSuccess, EventName, item);
        }

        eventNames.ForEach(c =>
               {
                   _player.BindingSplicingEvent(c, () =>
                   {
                       //触发成功变形物件
                       AnythingIsHot_Details(true, EventName, item);
                   }, () =>
                   {
                       //触发失败变形物件
                       AnythingIsHot_Details(false, EventName, item);
                   }, IsSuccess
                   );

               });
    }

    /// <summary>
    /// Hot and melt work through name suffixes and one shared "MELT_HOT" pairing of "melt" with
    /// "hot". The suffix puts the word into the object's name.
    /// </summary>
    private void AnythingIsHot_Details(bool IsSuccess, string EventName, string itemName)
    {
        if (IsSuccess)
        {
            GetItems(itemName)
                .ForEach(c =>
                {
                    // The suffix is appended on each success call, so repeated calls stack it. The
                    // failure branch's Replace removes every copy.
                    c.name += "_hot";
                });

            // Whichever of hot or melt switches on first registers "MELT_HOT"; the second finds it
            // and skips.
            if (_player.GetToHitEvents().FirstOrDefault(c => c.triggerName == "MELT_HOT") == null)
            {
                _player.AddToHitEvent(new ToHitEvent()
                {
                    triggerName = "MELT_HOT",
                    triggerItemA = "melt",
                    triggerItemB = "hot"
                });

                _player.BindingToHitEvent("MELT_HOT", MeltToHitHot);
            }

        }
        else
        {
            GetItems(itemName)
                .ForEach(c =>
                {
                    if (c.name.IndexOf("_hot") > -1)
                    {
                        c.name = c.name.Replace("_hot", "");
                    }
                });

            // The failure branch removes the shared "MELT_HOT" event, which both hot and melt
            // rules use.
            _player.RemoveToHitEvent("MELT_HOT");

        }
    }
    /// <summary>
    /// Handler for "MELT_HOT". It deactivates ItemA unless a "has" rule applies, then checks for
    /// defeat.
    /// </summary>
    private void MeltToHitHot(ToHitItems toHitItems)
    {
        if (!ItemAHasItemB(toHitItems))
        {
            toHitItems.ItemA.SetActive(false);
        }

        IsDie();
    }

    /// <summary>
    /// 融解物件
    /// </summary>
    private void AnythingIsMelt(BindingHelper bh)
    {
        var EventName = bh.itemName + "is" + bh.actionName; //变形策略名称

        var eventNames = _player.AddSplicingEvent_Names(new SplicingEvent()
        {
            //变形策略名称

            triggerName = EventName,

        }, new List<string>() {

            //变形策略条件
            bh.itemName,
            "Z_is",
            bh.actionName

        });

        // Same tag derivation as the other verbs.
        var item = "S_" + bh.itemName.Split('_')[1];


        bool IsSuccess = false;

        if (bh.initialState == InitialState.成功)
        {
            IsSuccess = true;
        }
        else
        {
            IsSuccess = false;
        }


        if (bh.IsRun)
        {
            // The start state is applied now only when IsRun is set.
            AnythingIsMelt_Details(IsSuccess, item);
        }

        eventNames.ForEach(c =>
               {
                   _player.BindingSplicingEvent(c, () =>
                   {
                       //触发成功变形物件
                       AnythingIsMelt_Details(true, item);
                   }, () =>
                   {
                       //触发失败变形物件
                       AnythingIsMelt_Details(false, item);
                   }, IsSuccess
                   );

               });


    }

    /// <summary>
    /// Mirror of AnythingIsHot_Details with the "_melt" suffix and the same shared "MELT_HOT"
    /// event.
    /// </summary>
    private void AnythingIsMelt_Details(bool IsSuccess, string itemName)
    {
        if (IsSuccess)
        {
            GetItems(itemName)
              .ForEach(c =>
              {
                  c.name += "_melt";
              });

            // Registered only if hot has not already added it.
            if (_player.GetToHitEvents().FirstOrDefault(c => c.triggerName == "MELT_HOT") == null)
            {
                _player.AddToHitEvent(new ToHitEvent()
                {
                    triggerName = "MELT_HOT",
                    triggerItemA = "melt",
                    triggerItemB = "hot"
                });

                _player.BindingToHitEvent("MELT_HOT", MeltToHitHot);
            }
        }
        else
        {
            GetItems(itemName)
                .ForEach(c =>
                {
                    if (c.name.IndexOf("_melt") > -1)
                    {
                        c.name = c.name.Replace("_melt", "");
                    }
                });

            // Both the hot and melt failure branches remove this same event.
            _player.RemoveToHitEvent("MELT_HOT");

        }
    }

    /// <summary>
    /// 开启物件
    /// </summary>
    private void AnythingIsOpen(BindingHelper bh)
    {

        var EventName = bh.itemName + "is" + bh.actionName; //变形策略名称

        var eventNames = _player.AddSplicingEvent_Names(new SplicingEvent()
        {
            //变形策略名称

            triggerName = EventName,
        }, new List<string>() {

            //变形策略条件
            bh.itemName,
            "Z_is",
            bh.actionName

        });

        // Same tag derivation as the other verbs.
        var item = "S_" + bh.itemName.Split('_')[1];

        bool IsSuccess = false;

        if (bh.initialState == InitialState.成功)
        {
            IsSuccess = true;
        }
        else
        {
            IsSuccess = false;
        }

        if (bh.IsRun)
        {
            // The start state is applied now only when IsRun is set.
            AnythingIsOpen_Details(IsSuccess, EventName, item);
        }

        eventNames.ForEach(c =>
               {
                   _player.BindingSplicingEvent(c, () =>
                   {
                       //触发成功变形物件
                       AnythingIsOpen_Details(true, EventName, item);
                   }, () =>
                   {
                       //触发失败变形物件
                       AnythingIsOpen_Details(false, EventName, item);
                   }, IsSuccess
                   );

               });
    }

    /// <summary>
    /// Open and shut use "_open" and "_shut" suffixes and one shared "OPEN_SHUT" pairing.
    /// </summary>
    private void AnythingIsOpen_Details(bool IsSuccess, string EventName, string itemName)
    {
        if (IsSuccess)
        {
            GetItems(itemName)
                .ForEach(c =>
                {
                    c.name += "_open";
                });

            if (_player.GetToHitEvents().FirstOrDefault(c => c.triggerName == "OPEN_SHUT") == null)
            {
                _player.AddToHitEvent(new ToHitEvent()
                {
                    triggerName = "OPEN_SHUT",
                    triggerItemA = "open",
                    triggerItemB = "shut"
                });

                // Handled by AnythingIsSink_ToHit, so a hit between the two deactivates both
                // objects unless a "has" rule applies.
                _player.BindingToHitEvent("OPEN_SHUT", AnythingIsSink_ToHit);
            }
        }
        else
        {
            GetItems(itemName)
                .ForEach(c =>
                {
                    if (c.name.IndexOf("_open") > -1)
                    {
                        c.name = c.name.Replace("_open", "");
                    }
                });

            // Both the open and shut failure branches remove this shared event.
            _player.RemoveToHitEvent("OPEN_SHUT");

        }
    }

    /// <summary>
    /// 关闭物件
    /// </summary>
    private void AnythingIsShut(BindingHelper bh)
    {

        var EventName = bh.itemName + "is" + bh.actionName; //变形策略名称

        var eventNames = _player.AddSplicingEvent_Names(new SplicingEvent()
        {
            //变形策略名称

            triggerName = EventName,
        }, new List<string>() {

            //变形策略条件
            bh.itemName,
            "Z_is",
            bh.actionName
        });

        // Same tag derivation as the other verbs.
        var item = "S_" + bh.itemName.Split('_')[1];

        bool IsSuccess = false;

        if (bh.initialState == InitialState.成功)
        {
            IsSuccess = true;
        }
        else
        {
            IsSuccess = false;
        }

        if (bh.IsRun)
        {
            // The start state is applied now only when IsRun is set.
            AnythingIsShut_Details(IsSuccess, EventName, item);
        }



        eventNames.ForEach(c =>
               {
                   _player.BindingSplicingEvent(c, () =>
                   {
                       //触发成功变形物件
                       AnythingIsShut_Details(true, EventName, item);
                   }, () =>
                   {
                       //触发失败变形物件
                       AnythingIsShut_Details(false, EventName, item);
                   }, IsSuccess
                   );

               });
    }

    /// <summary>
    /// Mirror of AnythingIsOpen_Details with the "_shut" suffix. It registers "OPEN_SHUT" only if
    /// open has not already done so.
    /// </summary>
    private void AnythingIsShut_Details(bool IsSuccess, string EventName, string itemName)
    {
        if (IsSuccess)
        {
            GetItems(itemName)
                .ForEach(c =>
                {
                    c.name += "_shut";
                });
            if (_player.GetToHitEvents().FirstOrDefault(c => c.triggerName == "OPEN_SHUT") == null)
            {
                _player.AddToHitEvent(new ToHitEvent()
                {
                    triggerName = "OPEN_SHUT",
                    triggerItemA = "open",
                    triggerItemB = "shut"
                });

                _player.BindingToHitEvent("OPEN_SHUT", AnythingIsSink_ToHit);
            }
        }
        else
        {
            GetItems(itemName)
                .ForEach(c =>
                {

                    if (c.name.IndexOf("_shut") > -1)
                    {
                        c.name = c.name.Replace("_shut", "");

                    }
                });

            _player.RemoveToHitEvent("OPEN_SHUT");

        }
    }
    /// <summary>
    /// Returning true makes the callers skip deactivation. It hands ItemA and the "has" target to
    /// DeformationEvents instead.
    /// </summary>
    private bool ItemAHasItemB(ToHitItems toHitItems)
    {
        // Takes the first event whose name contains "has", that has fired at least once, and whose
        // first trigger item's second underscore segment appears in ItemA's name. For example,
        // trigger "Z_rock" gives "rock", which matches ItemA "S_rock".
        var ap = _player.GetAllSplicingEvent().FirstOrDefault(c => c.triggerName.Contains("has") && toHitItems.ItemA.name.Contains(c.triggerItem[0].name.Split('_')[1]) && c.SuccessCount > 0);
        if (ap != null)
        {
            // A name such as "Z_rock+Z_has+Z_key" splits into three parts, and Last() yields
            // "Z_key" as the target.
            var listnames = ap.triggerName.Split('+');
            //两个都能碰撞才判断为能撞击
            _deformationEvents.ItemAHasItemB_Details(new DeformationHelper() { ItemA = toHitItems.ItemA.name, ItemB = listnames.Last() });

            return true;
        }

        return false;
    }


    /// <summary>
    /// 吸引物件
    /// </summary>
    private void AnythingIsPull(BindingHelper bh)
    {

        var EventName = bh.itemName + "is" + bh.actionName; //变形策略名称

        var eventNames = _player.AddSplicingEvent_Names(new SplicingEvent()
        {
            //变形策略名称

            triggerName = EventName,

        }, new List<string>() {

            //变形策略条件
            bh.itemName,
            "Z_is",
            bh.actionName

        });

        // Same tag derivation as the other verbs.
        var item = "S_" + bh.itemName.Split('_')[1];

        bool IsSuccess = false;

        if (bh.initialState == InitialState.失败)
        {
            IsSuccess = false;
        }


        if (bh.initialState == InitialState.成功)
        {
            IsSuccess = true;
        }

        if (bh.IsRun)
        {
            // The start state is applied now only when IsRun is set.
            AnythingIsPull_Details(IsSuccess, item);
        }

        eventNames.ForEach(c =>
               {
                   _player.BindingSplicingEvent(c, () =>
                   {
                       //触发成功变形物件
                       AnythingIsPull_Details(true, item);
                   }, () =>
                   {
                       //触发失败变形物件
                       AnythingIsPull_Details(false, item);
                   }, IsSuccess
                   );

               });
    }

    /// <summary>
    /// Adds or removes the tag in the player's pull list; nothing else changes here.
    /// </summary>
    private void AnythingIsPull_Details(bool IsSuccess, string item)
    {

        if (IsSuccess)
        {
            _player.AddPullItems(item);
        }
        else
        {
            _player.RemovePullItems(item);
        }
    }


    #endregion


    /// <summary>
    /// 获取指定物体的所有GameObject
    /// </summary>
    public List<GameObject> GetItems(string item)
    {
        List<GameObject> items = new List<GameObject>();

        // FindObjectsOfTypeAll also returns inactive objects. Matching is by substring, so
        // "S_rock" also matches "S_rock_hot". An object with two colliders appears twice in the
        // result.
        items =
        (Resources
                .FindObjectsOfTypeAll(typeof(Collider2D))
                as Collider2D[])
                .Where(g => g.name.Contains(item))
                .Select(e => e.gameObject)
                .ToList();

        return items;
    }

    /// <summary>
    /// Replaces the stored helpers and binds them at once. This method removes none of the events
    /// earlier calls registered with the player.
    /// </summary>
    public void AddBinding(List<BindingHelper> bindingHelpers)
    {
        _bindingHelpers.Clear();
        _bindingHelpers.AddRange(bindingHelpers);
        Binding();
    }
    /// <summary>
    /// Single-helper form of AddBinding. It also clears the stored list before binding.
    /// </summary>
    public void AddBinding(BindingHelper bindingHelpers)
    {
        _bindingHelpers.Clear();
        _bindingHelpers.Add(bindingHelpers);
        Binding();
    }

}
