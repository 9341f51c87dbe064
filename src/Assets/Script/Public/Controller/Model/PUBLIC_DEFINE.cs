namespace Assets.Script.Public.Controller.Model
{
    /// <summary>
    /// 切片类型
    /// </summary>
    public enum SlicingType
    {
        /// <summary>
        /// Has
        /// </summary>
        Has,
        /// <summary>
        /// Change
        /// </summary>
        Change,
        /// <summary>
        /// else 
        /// </summary>
        Else
    }
}
