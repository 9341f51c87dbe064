/*
 * Turns inspector-defined "A is B" and "A has B" rules into splicing events registered on the
 * PlayerController on the same object. AddBinding replaces the rule list and calls Binding, which
 * registers each valid rule and attaches a callback. When an "is" rule succeeds, every scene
 * object named after A takes on B's sprite, color, scale, rotation, collider size and animator
 * controller, and is renamed after B. It then checks for game over and re-fires satisfied rules
 * about B. All object lookups go through GetItems, a name-substring scan over every loaded
 * Collider2D.
 */
using Assets.Script.Public.Controller.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class DeformationEvents : MonoBehaviour
{
    [SerializeField]
    [Header("变形事件，物体A is 物体B成立")]
    List<DeformationHelper> _deformationHelpers = new List<DeformationHelper>();

    PlayerController _player;
    /// <summary>
    /// Every binding and detail method dereferences _player, so they only work after Awake and with
    /// a PlayerController present.
    /// </summary>
    private void Awake()
    {
        _player = GetComponent<PlayerController>();
    }
    ///建立变形事件绑定，如果 物体A is 物体B 成立的情况下，会执行一件事情
    void Binding()
    {
        _deformationHelpers.ForEach(c =>
        {
            // Split always returns at least one element, so in effect only the emptiness checks
            // filter rules here.
            if (!string.IsNullOrEmpty(c.ItemA) && !string.IsNullOrEmpty(c.ItemB) && c.ItemA.Split('_').Length > 0 && c.ItemB.Split('_').Length > 0)
            {
                switch (c.deformationType)
                {
                    case DeformationType.变形:
                        ItemAChangeItemB(c);
                        break;
                    case DeformationType.Has:
                        ItemAHasItemB(c);
                        break;
                    default:
                        break;
                }
            }

        });
    }
    /// <summary>
    /// 为物体A拥有物体B绑定事件
    /// </summary>
    void ItemAHasItemB(DeformationHelper dh)
    {
        // The trigger name is plain concatenation, e.g. "Z_cat" and "Z_fish" give
        // "Z_cathasZ_fish". The list passed next holds the three trigger item names in order.
        var li = dh.ItemA + "has" + dh.ItemB;

        var splicingEvents = _player.AddSplicingEvent_Names(new SplicingEvent()
        {
            triggerName = li,
            slicingType = SlicingType.Has
        }, new List<string>() { dh.ItemA, "Z_" + "has", dh.ItemB });
        // An empty result leaves the rule unbound. Has-rules forward the rule's own isRun flag.
        if (splicingEvents.Count > 0)
        {
            splicingEvents.ForEach(c =>
            {
                _player.BindingSplicingEvent(c, () =>
                {
                    Empty(dh);
                }, null, dh.isRun);
            });
        }
    }
    void Empty(DeformationHelper dh)
    {
    }
    /// <summary>
    /// 为物体A拥有物体B绑定事件具体实现
    /// </summary>
    public void ItemAHasItemB_Details(DeformationHelper ceh)
    {
        // Unlike the is-version, A is taken by its exact ItemA name, and only the single object
        // GameObject.Find returns is restyled.
        var SAA = ceh.ItemA;
        // The part after the first underscore picks B's look object, e.g. ItemB "Z_fish" gives
        // "S_fish". A name without an underscore throws here.
        var Sbb = "S_" + ceh.ItemB.Split('_')[1];

        var Sb = GetItems(Sbb).FirstOrDefault();

        Animator[] GetAllAnimator = Resources.FindObjectsOfTypeAll(typeof(Animator)) as Animator[];
        // This matches the animator by exact name, whereas the is-version uses Contains.
        var firstAnimator = GetAllAnimator.FirstOrDefault(c => c.name == Sbb);
        // If no "S_" object exists for B, the parked "D_" template copy supplies its look instead.
        if (!Sb)
        {
            Sb = GetItems("D_" + ceh.ItemB.Split('_')[1]).FirstOrDefault();
        }
        int temp = 0;

        var Ag = _player.GetMove().grid;

        var A = GetItems(SAA).FirstOrDefault();
        var listD = GetItems("D_" + ceh.ItemA.Split('_')[1]).FirstOrDefault();
        // On first use, A is cloned without its PlayerController, parked at (99,99,99) and named
        // "D_" plus its suffix. Its original look then survives restyling and can serve later
        // rules as a B.
        if (listD == null)
        {
            var mmm = Instantiate(A);
            if (mmm.GetComponent<PlayerController>())
            {
                Destroy(mmm.GetComponent<PlayerController>());
            }
            mmm.transform.localPosition = new Vector3(99, 99, 99);
            mmm.name = "D_" + ceh.ItemA.Split('_')[1];
        }
        var ASR = GameObject.Find(SAA);
        temp++;
        // These three branches give ASR B's animator controller, adding an Animator if needed, or
        // clear its controller when B has none.
        if (firstAnimator != null && GetAllAnimator.FirstOrDefault(d => d.gameObject == ASR) == null)
        {
            ASR.AddComponent<Animator>().runtimeAnimatorController = firstAnimator.runtimeAnimatorController;
        }
        if (firstAnimator != null && GetAllAnimator.FirstOrDefault(d => d.gameObject == ASR) != null)
        {
            ASR.GetComponent<Animator>().runtimeAnimatorController = firstAnimator.runtimeAnimatorController;
        }
        if (firstAnimator == null && GetAllAnimator.FirstOrDefault(d => d.gameObject == ASR) != null)
        {
            ASR.GetComponent<Animator>().runtimeAnimatorController = null;
        }
        ASR.GetComponent<SpriteRenderer>().sprite = Sb.GetComponent<SpriteRenderer>().sprite;
        ASR.GetComponent<SpriteRenderer>().color = Sb.GetComponent<SpriteRenderer>().color;
        ASR.transform.localScale = Sb.transform.localScale;
        ASR.transform.localRotation = Sb.transform.localRotation;
        ASR.GetComponent<BoxCollider2D>().size = Sb.GetComponent<BoxCollider2D>().size;
        // temp is always 1 here, so ASR becomes e.g. "S_fish_1".
        ASR.name = Sbb + "_" + temp;

        // Satisfied events whose first trigger names B's "Z_" object are replayed once per
        // distinct triggerName. Has-type events are excluded. Every event's triggerItem must have
        // at least one entry.
        var all = _player.GetAllSplicingEvent().Where(c => c.triggerItem[0].name.Contains("Z_" + ceh.ItemB.Split('_')[1]) && c.SuccessCount > 0&&c.slicingType!=SlicingType.Has);

        all.Select(d => d.triggerName).Distinct().ToList().ForEach(c =>
        {

            print(c);
            all.FirstOrDefault(d => d.triggerName == c).SuccessEvent?.Invoke();
        }
        );

    }
    /// <summary>
    /// 为物体A变成物体B绑定事件
    /// </summary>
    void ItemAChangeItemB(DeformationHelper dh)
    {
        // E.g. "Z_rock" and "Z_wall" give the trigger name "Z_rockisZ_wall".
        var li = dh.ItemA + "is" + dh.ItemB;
        var splicingEvents = _player.AddSplicingEvent_Names(new SplicingEvent()
        {
            triggerName = li,
            slicingType = SlicingType.Change
        }, new List<string>() { dh.ItemA, "Z_" + "is", dh.ItemB });
        if (splicingEvents.Count > 0)
        {
            splicingEvents.ForEach(c =>
            {
                // Is-rules always pass false where has-rules pass isRun.
                _player.BindingSplicingEvent(c, () =>
                {
                    ItemAChangeItemB_Details(dh);
                }, null, false);
            });
        }
    }
    /// <summary>
    /// 为物体A变成物体B绑定事件具体实现
    /// </summary>
    private void ItemAChangeItemB_Details(DeformationHelper ceh)
    {
        // E.g. ItemA "Z_rock" and ItemB "Z_wall" give SAA "S_rock" and Sbb "S_wall".
        var SAA = "S_" + ceh.ItemA.Split('_')[1];
        var Sbb = "S_" + ceh.ItemB.Split('_')[1];
        GameObject Sb = GetItems(Sbb).FirstOrDefault();

        Animator[] GetAllAnimator = Resources.FindObjectsOfTypeAll(typeof(Animator)) as Animator[];
        var firstAnimator = GetAllAnimator.FirstOrDefault(c => c.name.Contains(Sbb));
        if (!Sb)
        {
            Sb = GetItems("D_" + ceh.ItemB.Split('_')[1]).FirstOrDefault();
        }
        int temp = 0;


        var Ag = _player.GetMove().grid;

        var A = GetItems(SAA).FirstOrDefault();

        if (GetItems("D_" + ceh.ItemA.Split('_')[1]).FirstOrDefault() == null)
        {
            var mm = Instantiate(A);
            if (mm.GetComponent<PlayerController>())
            {
                Destroy(mm.GetComponent<PlayerController>());
            }
            mm.transform.localPosition = new Vector3(99, 99, 99);
            mm.name = "D_" + ceh.ItemA.Split('_')[1];
        }

        // Because matching is by substring, "S_rock" also restyles objects such as "S_rocket".
        GetItems(SAA).ForEach(c =>
        {

            temp++;
            if (firstAnimator != null && GetAllAnimator.FirstOrDefault(d => d.gameObject == c) == null)
            {
                // GetAllAnimator was captured before this AddComponent, so the next check still
                // sees no Animator on c. The controller is therefore set only once.
                c.AddComponent<Animator>().runtimeAnimatorController = firstAnimator.runtimeAnimatorController;
            }
            if (firstAnimator != null && GetAllAnimator.FirstOrDefault(d => d.gameObject == c) != null)
            {
                c.GetComponent<Animator>().runtimeAnimatorController = firstAnimator.runtimeAnimatorController;
            }
            if (firstAnimator == null && GetAllAnimator.FirstOrDefault(d => d.gameObject == c) != null)
            {
                c.GetComponent<Animator>().runtimeAnimatorController = null;
            }
            c.GetComponent<SpriteRenderer>().sprite = Sb.GetComponent<SpriteRenderer>().sprite;
            c.GetComponent<SpriteRenderer>().color = Sb.GetComponent<SpriteRenderer>().color;
            c.transform.localScale = Sb.transform.localScale;
            c.transform.localRotation = Sb.transform.localRotation;
            c.GetComponent<BoxCollider2D>().size = Sb.GetComponent<BoxCollider2D>().size;
            // Objects are numbered in scan order, e.g. "S_wall_1", "S_wall_2".
            c.name = Sbb + "_" + temp;

        });
        var all = _player.GetAllSplicingEvent();
        // Calls GameOver(true) when a satisfied event has ItemA first and a "you" third item, but
        // none has ItemB first. Event triggerItem lists need at least three entries.
        if (all.FirstOrDefault(c => c.triggerItem[0].name == ceh.ItemB && c.triggerItem[2].name.Contains("you") && c.SuccessCount > 0) == null
            && all.FirstOrDefault(c => c.triggerItem[0].name == ceh.ItemA && c.triggerItem[2].name.Contains("you") && c.SuccessCount > 0) != null)
        {
            HelperInfo.GameOver(true);
        }
        // Same replay as in the has-version, but Change-type events are the ones excluded.
        var all1 = _player.GetAllSplicingEvent().Where(c => c.triggerItem[0].name.Contains("Z_" + ceh.ItemB.Split('_')[1]) && c.SuccessCount > 0 && c.slicingType != SlicingType.Change);

        all1.Select(d => d.triggerName).Distinct().ToList().ForEach(c =>
        {
            print(c);
            all1.FirstOrDefault(d => d.triggerName == c).SuccessEvent?.Invoke();
        }
        );

    }
    /// <summary>
    /// 获取物体
    /// </summary>
    /// <returns></returns>
    private List<GameObject> GetItems(string item)
    {
        // FindObjectsOfTypeAll also returns inactive objects and non-scene assets, so matches can
        // include objects not visible in the scene.
        Collider2D[] GetAllC2D = Resources.FindObjectsOfTypeAll(typeof(Collider2D)) as Collider2D[];


        return GetAllC2D.Where(g => g.name.Contains(item)).Select(e => e.gameObject).ToList();
    }
    public void AddBinding(List<DeformationHelper> deformationHelpers)
    {
        // Clearing only replaces the local list; nothing here unregisters events bound earlier.
        _deformationHelpers.Clear();
        _deformationHelpers.AddRange(deformationHelpers);
        Binding();
    }
    public void AddBinding(DeformationHelper deformation)
    {
        _deformationHelpers.Clear();
        _deformationHelpers.Add(deformation);
        Binding();
    }

}
[Serializable]
public class BindingHelper
{
    public string itemName;
    public ActionType actionType;
    public string actionName;
    public InitialState initialState;
    public bool IsRun = true;
}
/// <summary>
/// One rule. ItemA and ItemB are names whose text after the first underscore is used to build "S_"
/// and "D_" lookup names.
/// </summary>
[Serializable]
public class DeformationHelper
{
    public string ItemA;
    public string ItemB;
    public DeformationType deformationType;
    public bool isRun;
}
