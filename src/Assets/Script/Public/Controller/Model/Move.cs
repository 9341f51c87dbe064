using UnityEngine;
namespace Assets.Script.Public.Controller.Model
{
    /// <summary>
    /// 移动设置
    /// </summary>
    public class Move
    {
        /// <summary>
        /// 网格
        /// </summary>
        public Grid grid;
        /// <summary>
        /// 物体移动队列
        /// </summary>
        public MoveAnything anythingMove;
        /// <summary>
        /// 每次移动的格数
        /// </summary>
        public int Movement_X;
        /// <summary>
        /// Cells per step on each axis. Move_Player adds or subtracts these from the player's cell,
        /// so a value of 1 moves one cell per accepted key press.
        /// </summary>
        public int Movement_Y;
        /// <summary>
        /// 移动速度
        /// </summary>
        public float Move_Speed;
        /// <summary>
        /// 是否转向
        /// </summary>
        public bool IsTurn;
        /// <summary>
        /// 是否留下脚印
        /// </summary>
        public bool IsPlayPi;
        /// <summary>
        /// 人物朝向
        /// </summary>
        public string Direction;
        /// <summary>
        /// 移动动画
        /// </summary>
        public string Move_Animation;
        /// <summary>
        /// 待机动画
        /// </summary>
        public string Idle_Animation;
    }
}
