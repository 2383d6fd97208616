/*
 * Holds one work scheme as a plain data record: title, an optional date range, coded status and
 * priority, free text, and a participant list of MultiSelect entries, with no logic of its own.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.Entities.Studio
{
    /// <summary>
    /// 实体类 SCHEME (工作方案)
    /// </summary>
    [Serializable]
    public class Scheme
    {
        public string SCH_KEY { get; set; }
        public string SCH_TITLE { get; set; }
        /// <summary>
        /// Nullable, so either end of the date range may be absent, and an absent end reads as null
        /// rather than DateTime.MinValue.
        /// </summary>
        public DateTime? SCH_START_DT { get; set; }
        public DateTime? SCH_END_DT { get; set; }
        /// <summary>状态 (CODE_DESCR 'SCH_STATUS_CD')</summary>
        public int? SCH_STATUS_CD { get; set; }
        /// <summary>优先级 (CODE_DESCR 'SCH_PRIORITY')</summary>
        public int? SCH_PRIORITY { get; set; }
        public string SCH_CONTENT { get; set; }
        public string SCH_REMARKS { get; set; }
        /// <summary>参与者 (MULTI_SELECT 'SCHEME')；为空时不改</summary>
        public List<MultiSelect> SCH_PARTICIPANTS { get; set; }
        public string SCH_CREATE_BY { get; set; }
        public string SCH_LST_MAINT_BY { get; set; }
    }
}
