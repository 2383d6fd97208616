namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 导入时用以判断客户重复的栏位 (选中者为 true)
    /// </summary>
    public class RepeatItem
    {
        /// <summary>客户名称</summary>
        public bool CUS_NM_LINE { get; set; }

        /// <summary>电话</summary>
        public bool CUS_PHONE_NO { get; set; }

        /// <summary>电子邮件</summary>
        public bool CUS_EMAIL { get; set; }
    }
}
