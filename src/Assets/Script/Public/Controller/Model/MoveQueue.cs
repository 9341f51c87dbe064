using UnityEngine;
namespace Assets.Script.Public.Controller.Model
{
    /// <summary>
    /// 移动队列中的一项
    /// </summary>
    public class MoveQueue
    {
        /// <summary>
        /// 移动的物体
        /// </summary>
        public GameObject Anything;
        /// <summary>
        /// 目标格子
        /// </summary>
        public Vector3Int V3Int;
        /// <summary>
        /// 移动前的格子
        /// </summary>
        public Vector3Int BeforeV3I;
        /// <summary>
        /// Filled from the Move settings whenever an entry is queued.
        /// </summary>
        public Grid grid;
        /// <summary>
        /// Units per second. Each frame the object moves at most Move_Speed * deltaTime toward
        /// V3Int.
        /// </summary>
        public float Move_Speed;
    }
}
