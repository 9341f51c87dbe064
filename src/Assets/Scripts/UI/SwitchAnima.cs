/*
 * Keeps a roster of playable characters in Data.xml under WTK/Animators and turns each entry into
 * an AnimatorDto for the rest of the game. InitAnimators seeds the roster once, with a shared
 * IsUsing value on the Animators node and one Animator child per character. GetAnimator and
 * GetAllAnimator read entries back, parse the text fields and load the matching
 * RuntimeAnimatorController from Resources. SetIsUsingAnimator and SetAnimator read a node, change
 * one value and write it back through the same XMLManager. Callers are expected to run
 * InitAnimators before the read methods, since those return null when the Animators node is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Besides the XML manager it holds only the data field, and every call queries the XML again, so
/// an AnimatorDto is a snapshot. Changing a DTO has no effect on the file until SetAnimator writes
/// it back.
/// </summary>
public class SwitchAnima
{
    private Data data = new Data();
    /// <summary>
    /// Every query, update and insert in this class goes through this one manager bound to
    /// Data.xml, so all methods share the same stored roster.
    /// </summary>
    private XMLManager xml = new XMLManager("Data.xml");
    /// <summary>
    /// 根据唯一编码查询动画信息
    /// </summary>
    public AnimatorDto GetAnimator(string Id)
    {
        // Builds an XPath predicate that picks the Animator element whose ID attribute equals Id,
        // for example WTK/Animators/Animator[@ID='Bunny'].
        XMLHelper animatorXML = xml.QueryXMLNodes("WTK/Animators/Animator[@ID='" + Id + "']");

        // Returns null for an unknown Id instead of throwing, so callers must check the result
        // before using it.
        if (animatorXML == null) { return null; }
        //实例化dto 
        AnimatorDto anima = new AnimatorDto();
        //编号
        anima.Id = Id;
        //待机
        anima.Idle = animatorXML.Values.Find(c => (c.Key == "Idle")).Value;
        //移动动画
        anima.Run = animatorXML.Values.Find(c => (c.Key == "Run")).Value;
        //加载RuntimeAnimatorController
        anima.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(animatorXML.Values.Find(c => (c.Key == "Path")).Value);
        //是否解锁
        anima.IsUnlock = (animatorXML.Values.Find(c => (c.Key == "IsUnlock")).Value == "True") ? true : false;
        //价格
        anima.Price = Convert.ToInt32(animatorXML.Values.Find(c => (c.Key == "Price")).Value);
        //备注
        anima.Remarks = animatorXML.Values.Find(c => (c.Key == "Remarks")).Value;
        //大小
        var Size_str = animatorXML.Values.Find(c => (c.Key == "Size")).Value.Split('_');
        // Size is stored as "width_height", so "2.5_2.5" splits into ["2.5","2.5"]. Parsing with
        // the invariant culture keeps the dot as the decimal separator on devices whose locale
        // uses a comma, where "2.5" would otherwise be read wrongly or rejected.
        float x = Convert.ToSingle(Size_str[0], CultureInfo.InvariantCulture);
        float y = Convert.ToSingle(Size_str[1], CultureInfo.InvariantCulture);
        // The two parsed halves become the x and y of the vector, so "3_3" gives (3, 3).
        anima.Size = new Vector2(x, y);
        //方向
        anima.Direction = animatorXML.Values.Find(c => (c.Key == "Direction")).Value;

        // The DTO carries the loaded controller as well as the state names, so the caller can
        // assign it to an Animator and play Idle or Run by name.
        return anima;
    }
    /// <summary>
    /// 查询所有动画信息
    /// </summary>
    public List<AnimatorDto> GetAllAnimator()
    {
        // Reads the parent node once and builds every DTO from its child nodes, instead of
        // querying each Animator by ID as GetAnimator does.
        var animatorsXML = xml.QueryXMLNodes("WTK/Animators");
        // A missing Animators node gives null rather than an empty list, which is the case before
        // InitAnimators has run.
        if (animatorsXML == null) { return null; }
        // An Animators node with no children gives an empty list rather than null.
        List<AnimatorDto> animatorDtos = new List<AnimatorDto>();
        // Each child is treated as an Animator entry with the same keys that InitAnimators writes,
        // and the list keeps the order of XmlSubnode.
        animatorsXML.XmlSubnode.ForEach(animator =>
        {
            AnimatorDto anima = new AnimatorDto();
            // Here the ID comes from the node's own ID value, because there is no parameter to
            // copy it from.
            anima.Id = animator.Values.Find(c => (c.Key == "ID")).Value;
            anima.Idle = animator.Values.Find(c => (c.Key == "Idle")).Value;
            anima.Run = animator.Values.Find(c => (c.Key == "Run")).Value;
            // Resources.Load takes a path relative to a Resources folder, without a file
            // extension, and returns null when no controller exists at that path.
            anima.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(animator.Values.Find(c => (c.Key == "Path")).Value);
            // Only the exact string "True" counts as unlocked, so "true" or any other text reads
            // as locked. This matches the "True"/"False" strings that SetAnimator writes.
            anima.IsUnlock = (animator.Values.Find(c => (c.Key == "IsUnlock")).Value == "True") ? true : false;
            // Convert.ToInt32 throws on text that is not a whole number, so one bad Price value
            // stops the whole list from loading.
            anima.Price = Convert.ToInt32(animator.Values.Find(c => (c.Key == "Price")).Value);
            anima.Remarks = animator.Values.Find(c => (c.Key == "Remarks")).Value;
            // Same "width_height" format and invariant-culture parsing as in GetAnimator.
            var Size_str = animator.Values.Find(c => (c.Key == "Size")).Value.Split('_');
            float x = Convert.ToSingle(Size_str[0], CultureInfo.InvariantCulture);
            float y = Convert.ToSingle(Size_str[1], CultureInfo.InvariantCulture);
            anima.Size = new Vector2(x, y);
            anima.Direction = animator.Values.Find(c => (c.Key == "Direction")).Value;
            animatorDtos.Add(anima);
        }
        );
        // The list is built fresh on each call, so adding to or removing from it does not touch
        // the stored roster.
        return animatorDtos;
    }

    /// <summary>
    /// 获取当前选中的人物
    /// </summary>
    public string GetIsUsingAnimator()
    {
        // The selected character is stored once as an IsUsing value on the Animators node, not as
        // a flag on each Animator.
        var animatorsXML = xml.QueryXMLNodes("WTK/Animators");
        var isUsing = animatorsXML.Values.Find(c => (c.Key == "IsUsing")).Value;
        // Returns the ID of the selected character, which can be passed to GetAnimator. After
        // seeding it is "Chicken".
        return isUsing;
    }
    /// <summary>
    /// 设置当前人物
    /// </summary>
    public void SetIsUsingAnimator(string ID)
    {
        // Read-modify-write: the node is fetched, its IsUsing value is changed in memory, and the
        // change is saved only by the UpdateXML call that follows.
        var animatorsXML = xml.QueryXMLNodes("WTK/Animators");
        // The ID is stored as given and is not checked against the Animator entries.
        animatorsXML.Values.Find(c => (c.Key == "IsUsing")).Value = ID;
        // Writes the edited node back to the same path it was read from. Without this call the new
        // selection would be lost.
        xml.UpdateXML("WTK/Animators", animatorsXML);
    }
    /// <summary>
    /// 保存一个动画
    /// </summary>
    /// <param name="ad">实体对象</param>
    public void SetAnimator(AnimatorDto ad)
    {
        // Looks up the stored entry that matches the DTO's Id. An Id with no matching entry
        // returns early and nothing is saved.
        XMLHelper animator = xml.QueryXMLNodes("WTK/Animators/Animator[@ID='" + ad.Id + "']");
        if (animator == null) { return; }
        // Only the unlock state is copied from the DTO. Changes to Price, Size, Run, Idle or any
        // other field are not persisted. The value is written as "True" or "False", the exact
        // strings the read methods check for.
        animator.Values.Find(c => (c.Key == "IsUnlock")).Value = (ad.IsUnlock == true) ? "True" : "False";
        // The update path is rebuilt from the node's own stored ID, so the same element that was
        // read is the one written back.
        xml.UpdateXML("WTK/Animators/Animator[@ID='" + animator.Values.Find(c => (c.Key == "ID")).Value + "']", animator);
    }
    /// <summary>
    /// 初始化xml中的动画
    /// </summary>
    public void InitAnimators()
    {
        // Seeding happens only when there is no Animators node, so on later runs the saved unlock
        // states and selection are left as they are.
        if (xml.QueryXMLNodes("WTK/Animators") == null)
        {

            // The Animators container, with IsUsing defaulting to "Chicken", must be created first
            // because every following AddXML targets WTK/Animators.
            xml.AddXML("WTK", new List<XMLHelper>()
            {
                new XMLHelper(){Key="Animators",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="IsUsing",Value="Chicken"}
                    }
                }
            });
            //小鸡
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Chicken is the only entry seeded with IsUnlock "True", which matches the
                 // default IsUsing, so the starting character is already owned. Run and Idle are
                 // state names inside the controller loaded from Path.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="Chicken"},
                        new XMLHelper(){ Key="Path",Value="Animation/Chicken/Chicken"},
                        new XMLHelper(){ Key="Run",Value="Run"},
                        new XMLHelper(){ Key="Idle",Value="Idle"},
                        new XMLHelper(){ Key="IsUnlock",Value="True"},
                        new XMLHelper(){ Key="Price",Value="1"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="鸡"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });
            //粉兔子
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Bunny uses Size "2.5_2.5", which parses to a (2.5, 2.5) vector. It costs 6, the
                 // highest price in the seed data.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="Bunny"},
                        new XMLHelper(){ Key="Path",Value="Animation/Bunny/Bunny"},
                        new XMLHelper(){ Key="Run",Value="Run"},
                        new XMLHelper(){ Key="Idle",Value="Idle"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="6"},
                        new XMLHelper(){ Key="Size",Value="2.5_2.5"},
                        new XMLHelper(){ Key="Remarks",Value="粉兔子"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });
            //绿猪
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Run maps to the controller's "Walk" state here, so the Run field names a state
                 // and not an action.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="AngryPig"},
                        new XMLHelper(){ Key="Path",Value="Animation/AngryPig/AngryPig"},
                        new XMLHelper(){ Key="Run",Value="Walk"},
                        new XMLHelper(){ Key="Idle",Value="Idle"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="3"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="绿猪"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });

            //蝙蝠
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Run and Idle both name "Flying", so this character shows the same animation
                 // whether it is moving or standing still.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="Bat"},
                        new XMLHelper(){ Key="Path",Value="Animation/Bat/Bat"},
                        new XMLHelper(){ Key="Run",Value="Flying"},
                        new XMLHelper(){ Key="Idle",Value="Flying"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="3"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="蝙蝠"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });
            //蓝鸟
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // The Path's last segment is "Flying" rather than the ID, so the loaded
                 // controller is the asset at Animation/BlueBird/Flying.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="BlueBird"},
                        new XMLHelper(){ Key="Path",Value="Animation/BlueBird/Flying"},
                        new XMLHelper(){ Key="Run",Value="Flying"},
                        new XMLHelper(){ Key="Idle",Value="Flying"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="3"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="蓝鸟"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });
            //蜥蜴
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Standard Run/Idle pair with a price of 4 and the default "3_3" size.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="Chameleon"},
                        new XMLHelper(){ Key="Path",Value="Animation/Chameleon/Chameleon"},
                        new XMLHelper(){ Key="Run",Value="Run"},
                        new XMLHelper(){ Key="Idle",Value="Idle"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="4"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="蜥蜴"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });

            //鸭子
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Run maps to the controller's "Fall" state for this character.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="Duck"},
                        new XMLHelper(){ Key="Path",Value="Animation/Duck/Duck"},
                        new XMLHelper(){ Key="Run",Value="Fall"},
                        new XMLHelper(){ Key="Idle",Value="Idle"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="4"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="鸭子"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });
            //酋长
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Direction is "Right" here, while most entries use "Left". The value is stored
                 // as text and passed through to AnimatorDto.Direction unchanged.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="MaskDude"},
                        new XMLHelper(){ Key="Path",Value="Animation/MaskDude/MaskDube"},
                        new XMLHelper(){ Key="Run",Value="Run"},
                        new XMLHelper(){ Key="Idle",Value="Idle"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="6"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="酋长"},
                        new XMLHelper(){Key="Direction",Value="Right"}
                    }
                }

            });

            //蘑菇头
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Priced at 2, among the cheapest of the locked entries.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="Mushroom"},
                        new XMLHelper(){ Key="Path",Value="Animation/Mushroom/Mushroom"},
                        new XMLHelper(){ Key="Run",Value="Run"},
                        new XMLHelper(){ Key="Idle",Value="Idle"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="2"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="蘑菇头"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });
            //忍者蛙
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // One of the entries seeded with Direction "Right" and price 6.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="NinjaFrog"},
                        new XMLHelper(){ Key="Path",Value="Animation/NinjaFrog/NinjaFrog"},
                        new XMLHelper(){ Key="Run",Value="Run"},
                        new XMLHelper(){ Key="Idle",Value="Idle"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="6"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="忍者蛙"},
                        new XMLHelper(){Key="Direction",Value="Right"}
                    }
                }

            });
            //粉色睡衣
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Direction "Right", price 6, default "3_3" size.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="PinkMan"},
                        new XMLHelper(){ Key="Path",Value="Animation/PinkMan/PinkMan"},
                        new XMLHelper(){ Key="Run",Value="Run"},
                        new XMLHelper(){ Key="Idle",Value="Idle"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="6"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="粉色睡衣男"},
                        new XMLHelper(){Key="Direction",Value="Right"}
                    }
                }

            });
            //胖萝卜头
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Idle maps to the "Idle2" state rather than "Idle", and the size is "2.5_2.5".
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="Radish"},
                        new XMLHelper(){ Key="Path",Value="Animation/Radish/Radish"},
                        new XMLHelper(){ Key="Run",Value="Run"},
                        new XMLHelper(){ Key="Idle",Value="Idle2"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="3"},
                        new XMLHelper(){ Key="Size",Value="2.5_2.5"},
                        new XMLHelper(){ Key="Remarks",Value="胖萝卜头"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });
            //犀牛
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Uses the smaller "2.5_2.5" size with a price of 4.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="Rino"},
                        new XMLHelper(){ Key="Path",Value="Animation/Rino/Rino"},
                        new XMLHelper(){ Key="Run",Value="Run"},
                        new XMLHelper(){ Key="Idle",Value="Idle"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="4"},
                        new XMLHelper(){ Key="Size",Value="2.5_2.5"},
                        new XMLHelper(){ Key="Remarks",Value="犀牛"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });
            //史莱姆
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Run and Idle both name "IdleRun", so the same state plays while moving and
                 // while still.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="Slime"},
                        new XMLHelper(){ Key="Path",Value="Animation/Slime/Slime"},
                        new XMLHelper(){ Key="Run",Value="IdleRun"},
                        new XMLHelper(){ Key="Idle",Value="IdleRun"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="3"},
                        new XMLHelper(){ Key="Size",Value="2.5_2.5"},
                        new XMLHelper(){ Key="Remarks",Value="史莱姆"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });
            //蜗牛
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Run maps to "Walk", like AngryPig.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="Snail"},
                        new XMLHelper(){ Key="Path",Value="Animation/Snail/Snail"},
                        new XMLHelper(){ Key="Run",Value="Walk"},
                        new XMLHelper(){ Key="Idle",Value="Idle"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="3"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="蜗牛"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });

            //潜水男
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // Direction "Right" and price 6, like NinjaFrog and PinkMan.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="VirtualGuy"},
                        new XMLHelper(){ Key="Path",Value="Animation/VirtualGuy/VirtualGuy"},
                        new XMLHelper(){ Key="Run",Value="Run"},
                        new XMLHelper(){ Key="Idle",Value="Idle"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="6"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="潜水男"},
                        new XMLHelper(){Key="Direction",Value="Right"}
                    }
                }

            });
            //大石头
            xml.AddXML("WTK/Animators", new List<XMLHelper>()
            {
                new XMLHelper(){
                 // State names carry a numeric suffix ("Run1", "Idle1"), which must match the
                 // state names inside the Rocks controller.
                 Key="Animator",Values=new List<XMLHelper>()
                    {
                        new XMLHelper(){ Key="ID",Value="Rocks"},
                        new XMLHelper(){ Key="Path",Value="Animation/Rocks/Rocks"},
                        new XMLHelper(){ Key="Run",Value="Run1"},
                        new XMLHelper(){ Key="Idle",Value="Idle1"},
                        new XMLHelper(){ Key="IsUnlock",Value="False"},
                        new XMLHelper(){ Key="Price",Value="2"},
                        new XMLHelper(){ Key="Size",Value="3_3"},
                        new XMLHelper(){ Key="Remarks",Value="大石头怪"},
                        new XMLHelper(){Key="Direction",Value="Left"}
                    }
                }

            });
        }
    }

    /// <summary>
    /// 动画des对象
    /// </summary>
    public class AnimatorDto
    {
        /// <summary>
        /// 编号
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// RuntimeAnimatorController
        /// </summary>
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>
        /// 移动动画
        /// </summary>
        public string Run { get; set; }
        /// <summary>
        /// 待机动画
        /// </summary>
        public string Idle { get; set; }
        /// <summary>
        /// 是否解锁
        /// </summary>
        public bool IsUnlock { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public int Price { get; set; }
        /// <summary>
        /// 尺寸
        /// </summary>
        public Vector2 Size { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }
        /// <summary>
        /// 方向
        /// </summary>
        public string Direction { get; set; }
    }


}
