using UnityEngine;

/// <summary>
/// 规则类型，这里用于记录当前规则类型 
/// 这里的规则直接为 物体上有该类型即表现
/// </summary>
public enum ActionType
{
    /// <summary>
    /// 阻挡
    /// </summary>
    STOP,
    /// <summary>
    /// 可以推动
    /// </summary>
    PUSH,
    /// <summary>
    /// 胜利
    /// </summary>
    WIN,
    /// <summary>
    /// 角色移动
    /// </summary>
    YOU,
    /// <summary>
    /// 沉没
    /// </summary>
    SINK,
    /// <summary>
    /// 弱
    /// </summary>
    WEAK,
    /// <summary>
    /// 失败
    /// </summary>
    DEFEAT,
    /// <summary>
    /// 热
    /// </summary>
    HOT,
    /// <summary>
    /// 融化
    /// </summary>
    MELT,
    /// <summary>
    /// 开
    /// </summary>
    OPEN,
    /// <summary>
    /// 关
    /// </summary>
    SHUT,
    /// <summary>
    /// 可以拉动
    /// </summary>
    PULL,
}
