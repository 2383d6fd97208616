using System;

namespace Lorrolio.CRMS.Entities.Studio
{
    /// <summary>
    /// 实体类 MEMO (备忘)
    /// </summary>
    [Serializable]
    public class Memo
    {
        public string MEMO_KEY { get; set; }
        public string MEMO_TITLE { get; set; }
        public DateTime MEMO_DT { get; set; }
        public string MEMO_CONTENT { get; set; }
        /// <summary>是否提醒</summary>
        public bool MEMO_RemindFg { get; set; }
        public int MEMO_RemindTime { get; set; }
        public int MEMO_RemindType { get; set; }
        public string MEMO_LST_MAINT_BY { get; set; }
        public DateTime MEMO_LST_MAINT_DT { get; set; }
    }
}
