/*
 * Serializable holder for one extra customer phone. It mirrors CustContactManPhone field for
 * field, except that it belongs to a customer and has no creation time.
 */
using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST_PHONES (客户其他电话)：CPH_PHONE_TYP_CD 存于 CPH_TYP_CD 列
    /// </summary>
    [Serializable]
    public class CustPhones
    {
        public int CPH_KEY { get; set; }
        /// <summary>
        /// Customer key as a string, while the row key CPH_KEY is an int.
        /// </summary>
        public string CPH_CUST_KEY { get; set; }
        public int CPH_PHONE_TYP_CD { get; set; }
        public string CPH_PHONE_CNTRY { get; set; }
        public string CPH_PHONE_AREA_CD { get; set; }
        public string CPH_PHONE_NO { get; set; }
        public string CPH_PHONE_EXT { get; set; }
        public string CPH_CREATE_BY { get; set; }
        public string CPH_LST_MAINT_BY { get; set; }
        public DateTime CPH_LST_MAINT_DT { get; set; }
    }
}
