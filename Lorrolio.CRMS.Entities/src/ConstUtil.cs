/*
 * The nested enum lets its one member be cast to the int 40020 where a module id is expected.
 */
namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 常量：客制查询所用的模块号
    /// </summary>
    public class ConstUtil
    {
        public enum MODULE_ID
        {
            /// <summary>产品推广 (PromotionList)</summary>
            MARKETANALYSIS_PROMOTION = 40020
        }
    }
}
