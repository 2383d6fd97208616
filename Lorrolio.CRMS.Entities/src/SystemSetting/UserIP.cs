/*
 * Records one allowed login address entry for a user: a type code, a start value and an end value,
 * and who created and last changed it, with times. IP_TYPE_CD is a short, not an int.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 USER_IP (用户允许登录的IP)：IP_TYPE_CD 0 单个地址，1 地址段，2 模糊地址
    /// </summary>
    [Serializable]
    public class UserIP
    {
        public int IP_ID { get; set; }
        public string IP_USER_ID { get; set; }
        public short IP_TYPE_CD { get; set; }
        public string IP_VAL_START { get; set; }
        public string IP_VAL_END { get; set; }
        public string IP_CREATE_BY { get; set; }
        public DateTime IP_CREATE_DT { get; set; }
        public string IP_LAST_MAINT_BY { get; set; }
        public DateTime IP_LAST_MAINT_DT { get; set; }
    }
}
