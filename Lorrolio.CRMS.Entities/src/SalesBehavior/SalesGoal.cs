/*
 * Holds one year's sales goal for an employee or a team, with the amount for each month kept as a
 * list of detail objects. The detail objects carry no goal key or year of their own, so they
 * belong to a goal only through its DETAIL_LIST.
 */
using System;
using System.Collections.Generic;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 SALES_GOAL (一名员工或一个团队一年的销售目标)，各月金额在 DETAIL_LIST (SALES_GOAL_DETAIL)
    /// </summary>
    [Serializable]
    public class SalesGoal
    {
        public int SGO_KEY { get; set; }
        public string SGO_EMP_NO { get; set; }
        /// <summary>员工姓名 (读取时)</summary>
        public string SGO_EMP_NAME { get; set; }
        public int SGO_GOAL_YEAR { get; set; }
        /// <summary>1 员工，2 团队</summary>
        public int SGO_TYPE_CD { get; set; }
        public string SGO_REMARK { get; set; }
        public string SGO_CREATE_BY { get; set; }
        public DateTime SGO_CREATE_DT { get; set; }
        public string SGO_LST_MAINT_BY { get; set; }
        public DateTime SGO_LST_MAINT_DT { get; set; }
        /// <summary>
        /// No constructor creates this list, so it is null until a caller assigns one.
        /// </summary>
        public List<SalesGoalDetail> DETAIL_LIST { get; set; }
    }

    /// <summary>
    /// 实体类 SALES_GOAL_DETAIL (销售目标一个月的金额)
    /// </summary>
    [Serializable]
    public class SalesGoalDetail
    {
        public int SGD_KEY { get; set; }
        public int SGD_MONTH { get; set; }
        public decimal SGD_GOAL_AMT { get; set; }
        public string SGD_REMARK { get; set; }
    }
}
