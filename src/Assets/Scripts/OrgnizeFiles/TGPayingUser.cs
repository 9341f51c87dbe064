namespace Together
{
    /// <summary>
    /// 付费用户枚举
    /// </summary>
    public enum TGPayingUser
    {
        // 非付费用户（历史订单数 == 0）
        TGNonPayingUser = 0,
        // 小额付费用户（1 <= 历史订单数 <= 5）
        TGSmallPaymentUser = 1,
        //中等付费用户（6 <= 历史订单数 <= 49）
        TGMediumPaymentUser = 2,
        //大额付费用户（历史订单数 >= 50）
        TGLargePaymentUser = 3,
    }
}
