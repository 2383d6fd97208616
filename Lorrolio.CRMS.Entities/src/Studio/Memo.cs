/*
 * Carries one memo entry, with an optional date and optional reminder settings.
 */
using System;

namespace Lorrolio.CRMS.Entities.Studio
{
    /// <summary>
    /// 实体类 MEMO (记事本)
    /// </summary>
    [Serializable]
    public class Memo
    {
        public string MEMO_KEY { get; set; }
        public string MEMO_TITLE { get; set; }
        /// <summary>
        /// Nullable, so a memo can exist with no date; null stays distinct from DateTime.MinValue.
        /// </summary>
        public DateTime? MEMO_DT { get; set; }
        public string MEMO_CONTENT { get; set; }
        /// <summary>是否提醒 (MEMO_REMIND_FG)</summary>
        public bool MEMO_RemindFg { get; set; }
        /// <summary>提前多少 (MEMO_REMINDTIME)，单位见 MEMO_RemindType</summary>
        public int? MEMO_RemindTime { get; set; }
        /// <summary>提醒单位 (MEMO_REMINDTYPE, CODE_DESCR 'ActRmdType_CD')</summary>
        public short? MEMO_RemindType { get; set; }
        public string MEMO_CREATE_BY { get; set; }
        /// <summary>
        /// Creation and maintenance dates are not nullable and read as DateTime.MinValue when
        /// unset.
        /// </summary>
        public DateTime MEMO_CREATE_DT { get; set; }
        public string MEMO_LST_MAINT_BY { get; set; }
        public DateTime MEMO_LST_MAINT_DT { get; set; }
    }
}
