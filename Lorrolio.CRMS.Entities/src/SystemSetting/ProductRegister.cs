/*
 * Numbers the product editions 1 to 3 as an enum nested inside ProductRegister.
 */
namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 产品注册信息
    /// </summary>
    public class ProductRegister
    {
        /// <summary>
        /// 产品版本
        /// </summary>
        public enum ProductType
        {
            /// <summary>
            /// Starting at 1 leaves 0, the enum's default value, matching no edition.
            /// </summary>
            CRMPub = 1,
            CRMStandard = 2,
            CRMProfession = 3
        }
    }
}
