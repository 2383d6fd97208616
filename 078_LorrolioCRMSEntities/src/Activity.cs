using System;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 ACTIVITY (活动)
    /// </summary>
    [Serializable]
    public class Activity
    {
        public string ActKey { get; set; }
        public string ActSubject { get; set; }
        public string ActCusKey { get; set; }
        /// <summary>被指派的员工</summary>
        public string ActAssignTo { get; set; }
        /// <summary>状态 (2 已结束)</summary>
        public int ActStatus { get; set; }
        /// <summary>是否提醒</summary>
        public bool ActRemindFg { get; set; }
        public DateTime ActPlanStartDt { get; set; }
        public string ActRelateModule { get; set; }
        public string ActRelateKey { get; set; }
        public string ActUpdateBy { get; set; }
        public DateTime ActUpdateDt { get; set; }
        public int ActType { get; set; }
        public string ActCcmKey { get; set; }
        public string ActContactDesc { get; set; }
        public string ActRemarks { get; set; }
        public string ActCreateBy { get; set; }
        public DateTime ActCreateDt { get; set; }
        public string ActDescription { get; set; }
    }
}
