using System;

namespace Lorrolio.CRMS.Entities.CustomerService
{
    /// <summary>
    /// 实体类 RETURN_VISIT (咨询、投诉的处理与回访记录)
    /// </summary>
    [Serializable]
    public class ReturnVisit
    {
        public int REV_ID { get; set; }
        /// <summary>咨询 (ADV_KEY) 或投诉 (CLP_KEY) 的编号</summary>
        public string REV_ADV_CLP_KEY { get; set; }
        /// <summary>1 咨询，2 投诉</summary>
        public int REV_TYPE { get; set; }
        public DateTime REV_DEALWITH_DT { get; set; }
        public string REV_DEALWITH_BY { get; set; }
        public string REV_RESULT { get; set; }
        /// <summary>处理方式 (COMP_PROCESS_TYPE：1 处理，2 回访，3 产品更换)</summary>
        public int REV_RESULT_TYPE { get; set; }
        public int REV_CUST_SATIS { get; set; }
        public int REV_NEXT_ACTION { get; set; }
        public string REV_WAIT_EMP_NO { get; set; }
        public bool REV_COMPLETE_FG { get; set; }
        public DateTime REV_CREAT_DT { get; set; }
    }
}
