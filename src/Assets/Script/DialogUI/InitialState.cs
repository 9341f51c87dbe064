using UnityEngine;

/// <summary>
/// 初始化服务器后的状态
/// </summary>
public enum InitialState
{
    /// <summary>
    /// As value 0, success is also the default for an unassigned InitialState.
    /// </summary>
    成功,
    失败
}
