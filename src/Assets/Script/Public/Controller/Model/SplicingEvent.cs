using System;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Script.Public.Controller.Model
{
    /// <summary>
    /// 拼接事件，触发物体按顺序连成一行或一列时成立
    /// </summary>
    [Serializable]
    public class SplicingEvent
    {
        /// <summary>
        /// 事件名称
        /// </summary>
        public string triggerName;
        /// <summary>
        /// 触发物体
        /// </summary>
        public List<Collider2D> triggerItem = new List<Collider2D>();
        /// <summary>
        /// 切片类型
        /// </summary>
        public SlicingType slicingType = SlicingType.Else;
        /// <summary>
        /// 成立时执行
        /// </summary>
        public Action SuccessEvent;
        /// <summary>
        /// 不再成立时执行
        /// </summary>
        public Action FailureEvent;
        /// <summary>
        /// Above 0 means the event is currently formed. When the matching Repeat flag is off, each
        /// action fires only while its own count is 0.
        /// </summary>
        public int SuccessCount;
        public int FailureCount;
        /// <summary>
        /// 是否重复执行
        /// </summary>
        public bool RepeatSuccess;
        /// <summary>
        /// When true, FailureEvent fires on every break instead of once per reset of FailureCount.
        /// </summary>
        public bool RepeatFailure;
    }
}
