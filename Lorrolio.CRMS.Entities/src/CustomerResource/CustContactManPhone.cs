/*
 * Serializable holder for one extra phone of a contact. The number is split into a type code and
 * country, area, number and extension strings, with create and last-maintain audit fields.
 */
using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST_CONTACTMAN_PHONE (联系人其他电话)：CMPH_CUST_KEY 为联系人编号 CCM_KEY
    /// </summary>
    [Serializable]
    public class CustContactManPhone
    {
        public int CMPH_KEY { get; set; }
        public string CMPH_CUST_KEY { get; set; }
        public int CMPH_PHONE_TYP_CD { get; set; }
        public string CMPH_PHONE_CNTRY { get; set; }
        public string CMPH_PHONE_AREA_CD { get; set; }
        public string CMPH_PHONE_NO { get; set; }
        public string CMPH_PHONE_EXT { get; set; }
        public string CMPH_CREATE_BY { get; set; }
        public string CMPH_LST_MAINT_BY { get; set; }
        public DateTime CMPH_LST_MAINT_DT { get; set; }

        /// <summary>
        /// Creation time is kept alongside the last-maintain fields; CustPhones has no such field.
        /// </summary>
        public DateTime CMPH_CREATE_DT { get; set; }
    }
}
