/*
 * Serializable holder for one reminder that points at another record through a key plus a type
 * code. It copies that record's title and planned time next to the reminder's own time and lead
 * value. Every property is a plain get/set over a private field with no checks, so any combination
 * of values can be stored.
 */
using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 REMIND (活动、备忘的提醒)；标题与计划时间取自所提醒的记录
    /// </summary>
    [Serializable]
    public class Remind
    {
        /// <summary>
        /// Explicit empty constructor; all fields start as null.
        /// </summary>
        public Remind()
        { }

        private string _rmd_relate_key;
        /// <summary>
        /// 所提醒记录的编号 (ACT_KEY / MEMO_KEY)
        /// </summary>
        public string RmdRelateKey
        {
            set { _rmd_relate_key = value; }
            get { return _rmd_relate_key; }
        }
        /// <summary>
        /// Nullable, so a reminder can be built before its record type is known; nothing in this
        /// class limits the value to 1 or 2.
        /// </summary>
        private int? _rmd_relate_typ_cd;
        /// <summary>
        /// 记录类别：1 活动，2 备忘
        /// </summary>
        public int? RmdRelateTypCd
        {
            set { _rmd_relate_typ_cd = value; }
            get { return _rmd_relate_typ_cd; }
        }
        private DateTime? _rmd_rmind_time;
        /// <summary>
        /// 提醒时间
        /// </summary>
        public DateTime? RmdRmindTime
        {
            set { _rmd_rmind_time = value; }
            get { return _rmd_rmind_time; }
        }
        private int? _rmd_rmind_value;
        /// <summary>
        /// 提前提醒的数值
        /// </summary>
        public int? RmdRmindValue
        {
            set { _rmd_rmind_value = value; }
            get { return _rmd_rmind_value; }
        }
        private string _rmd_rmind_title;
        /// <summary>
        /// 标题 (活动主题 / 备忘标题)
        /// </summary>
        public string RmdRmindTitle
        {
            set { _rmd_rmind_title = value; }
            get { return _rmd_rmind_title; }
        }
        private DateTime? _rmd_plan_time;
        /// <summary>
        /// 计划时间 (活动计划开始时间 / 备忘时间)
        /// </summary>
        public DateTime? RmdPlanTime
        {
            set { _rmd_plan_time = value; }
            get { return _rmd_plan_time; }
        }
    }
}
