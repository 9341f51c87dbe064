using UnityEngine;

/// <summary>
/// 变形的类型
/// </summary>
public enum DeformationType
{
    变形,
    /// <summary>
    /// Separate from SlicingType.Has; the two enums do not convert implicitly.
    /// </summary>
    Has
}
