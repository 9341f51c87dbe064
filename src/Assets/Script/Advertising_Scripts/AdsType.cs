using UnityEngine;
/// <summary>
/// 广告类型
/// </summary>
public enum AdsType
{
    /// <summary>
    /// 激励广告
    /// </summary>
    激励广告,
    /// <summary>
    /// 插屏视频广告
    /// </summary>
    插屏视频广告,
    /// <summary>
    /// 插屏图片广告
    /// </summary>
    插屏图片广告
}
