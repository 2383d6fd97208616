/*
 * Carries one announcement with its title, content, audience, publish state and release date, and
 * the people who created and last changed it.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.Entities.Studio
{
    /// <summary>
    /// 实体类 BULLETIN (公告)
    /// </summary>
    [Serializable]
    public class Bulletin
    {
        public string BUL_KEY { get; set; }
        public string BUL_TITLE { get; set; }
        public string BUL_CONTENT { get; set; }
        /// <summary>发送对象：1 全部员工，2 指定人</summary>
        public int BUL_SEND_TYPE { get; set; }
        /// <summary>状态 (CODE_DESCR 'BUL_STATUS_CD')：0 未发布，1 已发布</summary>
        public int BUL_STATUS_CD { get; set; }
        /// <summary>
        /// Nullable, so a bulletin that is not yet published can have no release date at all, and
        /// readers must check HasValue before using it.
        /// </summary>
        public DateTime? BUL_RELEASE_DT { get; set; }
        /// <summary>指定的接收人 (MULTI_SELECT 'BULLETIN')；为空时不改</summary>
        public List<MultiSelect> BUL_ACP_EMP { get; set; }
        public string BUL_CREATE_BY { get; set; }
        /// <summary>发布人姓名 (EMPLOYEE.EMP_NAME)</summary>
        public string BUL_Create_Name { get; set; }
        public string BUL_LST_MAINT_BY { get; set; }
    }
}
