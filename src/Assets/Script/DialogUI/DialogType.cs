using UnityEngine;

/// <summary>
/// Dlog 的类型,这个是跟本地的弹窗根据这个要求弹出按钮
/// </summary>
public enum DialogType
{
    /// <summary>
    /// Members take implicit values from 0, so reordering them changes their numbers.
    /// </summary>
    确认和取消,
    确认
}
