using System;

namespace Lorrolio.CRMS.Entities.CustomerService
{
    /// <summary>
    /// 实体类 ADVISORIES (客户咨询)：投诉画面所读的栏位
    /// </summary>
    [Serializable]
    public class Advisories
    {
        public string ADV_KEY { get; set; }
        public string ADV_CREATE_BY { get; set; }
    }
}
