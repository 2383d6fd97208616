using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST_CONTACTMAN (客户联系人)
    /// </summary>
    [Serializable]
    public class CustContactMan
    {
        public string CCM_KEY { get; set; }
        public string CCM_NAME { get; set; }
        public string CCM_TEL { get; set; }
        public string CCM_CUST_KEY { get; set; }
        public string CCM_EMAIL { get; set; }
        public string CCM_MOBILE_PHONE { get; set; }
        public string CCM_ACCEPT_EMAIL { get; set; }
        public string CCM_ACCEPT_SMS { get; set; }
    }
}
