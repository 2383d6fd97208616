namespace Lorrolio.CRMS.BLL.MarketAnalysis
{
    /// <summary>
    /// 业务逻辑类 PromotionBL (产品推广 PROMOTION，模块 MarketAnalysis_OperationPromotion)
    /// </summary>
    public class PromotionBL
    {
    }
}
