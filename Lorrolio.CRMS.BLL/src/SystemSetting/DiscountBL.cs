/*
 * Reads and writes the discount type, kept as text in SYS_INFO entry 13, through SysInfoBL. A
 * missing entry reads as 0. Update reports success when SysInfoBL.Update returns a count above 0,
 * and the value is stored as its decimal string.
 */
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 DiscountBL (折扣种类，代码 DISCOUNT_TYPE_CD，存于 SYS_INFO 13)
    /// </summary>
    public class DiscountBL
    {
        private const int DISCOUNT_TYPE = 13;
        private readonly SysInfoBL sysInfo = new SysInfoBL();

        /// <summary>
        /// 取折扣种类
        /// </summary>
        public int GetDiscountType()
        {
            Lorrolio.CRMS.Entities.SystemSetting.SysInfo info = sysInfo.Select(DISCOUNT_TYPE);
            return info == null ? 0 : Method.FixToInt(info.Sys_Value);
        }

        /// <summary>
        /// 修改折扣种类
        /// </summary>
        public bool Update(int discountType)
        {
            return sysInfo.Update(DISCOUNT_TYPE, discountType.ToString()) > 0;
        }
    }
}
