/*
 * Carries one customer demand record as plain properties: the property-based counterpart of
 * SalesCustQuestionData for the same table, with an added link to an opportunity.
 */
using System;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 SALES_CUST_QUESTION (客户需求，新版；客户需求的旧版画面用 Entities.SalesBehavior.SalesCustQuestionData)：SCQ_QUEST_STATUS_CD 1 已关闭，SCQ_QUEST_LEVEL_CD 紧急程度
    /// </summary>
    [Serializable]
    public class SalesCustQuestion
    {
        public string SCQ_KEY { get; set; }
        public string SCQ_CUST_KEY { get; set; }
        public string SCQ_CCM_KEY { get; set; }
        /// <summary>所属商机 (SALES_REFERRL.SRF_KEY)</summary>
        public string SCQ_SRF_KEY { get; set; }
        public string SCQ_QUEST_TITLE { get; set; }
        /// <summary>
        /// Held as int here, while SalesCustQuestionData reads the same column as short; values
        /// must fit a short when moved between the two.
        /// </summary>
        public int SCQ_QUEST_STATUS_CD { get; set; }
        public DateTime SCQ_QUEST_DT { get; set; }
        public string SCQ_QUEST_CONTENT { get; set; }
        public int SCQ_QUEST_LEVEL_CD { get; set; }
        /// <summary>
        /// Dates are not nullable, so a missing date reads as DateTime.MinValue instead of null.
        /// </summary>
        public DateTime SCQ_LAST_DEAL_DT { get; set; }
        public DateTime SCQ_RESULT_DT { get; set; }
        public string SCQ_RESULT_CONTENT { get; set; }
        public string SCQ_CREATE_BY { get; set; }
        public DateTime SCQ_CREATE_DT { get; set; }
        public string SCQ_LST_MAINT_BY { get; set; }
        public DateTime SCQ_LST_MAINT_DT { get; set; }
        public string SCQ_REMARK { get; set; }
        public string SCQ_DEFAULT { get; set; }
    }
}
