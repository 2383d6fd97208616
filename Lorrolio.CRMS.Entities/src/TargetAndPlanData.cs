using System;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 SALES_GOALS 的任务计划 (员工在 SGO_START_DT 至 SGO_END_DT 间的任务：类型 SGO_GOAL_TYP_CD，次数 SGO_CALL_CNT，
    /// 成交类 (3) 另有金额 SGO_TRAN_AMT)，连同列表的查询条件与分页
    /// </summary>
    [Serializable]
    public class TargetAndPlanData
    {
        public int SGO_KEY { get; set; }
        /// <summary>任务人 (员工编号)；查询列表时为登录员工</summary>
        public string SGO_EMP_NO { get; set; }
        /// <summary>任务人姓名 (读取时)</summary>
        public string EMP_NAME { get; set; }
        public int SGO_GOAL_TYP_CD { get; set; }
        public int SGO_PERIOD { get; set; }
        public int SGO_CALL_CNT { get; set; }
        public decimal SGO_TRAN_AMT { get; set; }
        public DateTime SGO_START_DT { get; set; }
        public DateTime SGO_END_DT { get; set; }
        /// <summary>备注</summary>
        public string SGO_DEFAULT { get; set; }
        public string SGO_CREATE_BY { get; set; }
        public DateTime SGO_CTREATE_DT { get; set; }
        public string SGO_LST_MAINT_BY { get; set; }
        public DateTime SGO_LST_MAINT_DT { get; set; }
        /// <summary>已完成的次数 (读取时)</summary>
        public int Complete { get; set; }
        /// <summary>未完成的次数 (读取时)</summary>
        public int UnComplete { get; set; }
        /// <summary>列表的查询条件 (以 " where " 起首)</summary>
        public string CondStr { get; set; }
        public int PageIndex { get; set; }
        public int RecordCount { get; set; }
    }
}
