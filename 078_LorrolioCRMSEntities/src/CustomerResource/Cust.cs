using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST (客户)
    /// </summary>
    [Serializable]
    public class Cust
    {
        public string CUST_KEY { get; set; }
        public string CUS_NM_LINE { get; set; }
        /// <summary>主要联系人 (没有联系人时各栏为空)</summary>
        public CustContactMan ContactMan { get; set; }
        /// <summary>负责人编号</summary>
        public string CUS_EMP_ID { get; set; }
        /// <summary>负责人姓名 (EMPLOYEE.EMP_NAME)</summary>
        public string EMP_NAME { get; set; }
        public string CUS_PHONE_NO { get; set; }
        public string CUS_EMAIL { get; set; }
        public int CUS_ADDR_COUNTRY_ID { get; set; }
        public int CUS_ADDR_STATE_ID { get; set; }
        public int CUS_ADDR_CITY_ID { get; set; }
        public string CUS_ADDR_LINE { get; set; }
        /// <summary>完整地址：国家、省、市的名称加上地址</summary>
        public string CUS_ADDRESS_DETAILS { get; set; }
    }
}
