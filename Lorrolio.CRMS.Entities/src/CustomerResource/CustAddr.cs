/*
 * Serializable holder for one extra address of a customer. It has an int row key and the owning
 * customer's string key. Country, state and city are numeric ids, while the zip code and address
 * line are free text.
 */
using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST_ADDR (客户其他地址)
    /// </summary>
    [Serializable]
    public class CustAddr
    {
        public int CA_KEY { get; set; }
        public string CA_CUST_KEY { get; set; }
        public int CA_ADDR_TYP { get; set; }
        public int CA_ADDR_COUNTRY_ID { get; set; }
        public int CA_ADDR_STATE_ID { get; set; }
        public int CA_ADDR_CITY_ID { get; set; }
        public string CA_ADDR_ZIP_CD { get; set; }
        public string CA_ADDR_LINE { get; set; }
        public string CA_CREATE_BY { get; set; }
        public string CA_LST_MAINT_BY { get; set; }
        public DateTime CA_LST_MAINT_DT { get; set; }
    }
}
