using System;
namespace Assets.Script.Public.Controller.Model
{
    /// <summary>
    /// 可推动物体
    /// </summary>
    [Serializable]
    public class MovableItem
    {
        /// <summary>
        /// 名称中包含的标签
        /// </summary>
        public string Tag;
        /// <summary>
        /// 一次最多推动的数量
        /// </summary>
        public int MaxMovableItemCoutn;
    }
}
