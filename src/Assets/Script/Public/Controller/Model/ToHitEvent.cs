using System;
namespace Assets.Script.Public.Controller.Model
{
    /// <summary>
    /// 撞击事件，名称含 triggerItemA 的物体撞到名称含 triggerItemB 的物体时执行
    /// </summary>
    [Serializable]
    public class ToHitEvent
    {
        /// <summary>
        /// 事件名称
        /// </summary>
        public string triggerName;
        /// <summary>
        /// Both are matched as substrings of object names, not as exact names.
        /// </summary>
        public string triggerItemA;
        public string triggerItemB;
        /// <summary>
        /// 撞击时执行
        /// </summary>
        public Action<ToHitItems> SuccessEvent;
        public bool IsMoable;
    }
}
