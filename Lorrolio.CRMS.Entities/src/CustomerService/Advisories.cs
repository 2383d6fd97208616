/*
 * Serializable holder for one customer inquiry. It carries type, date and source codes and the
 * product details. It also holds the problem summary and description, plus its own copy of the
 * customer's name, phone, mail and address next to the customer key. Status and current handler
 * track progress, and SO_ATTACHMENTS travels with the record.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.Entities.CustomerService
{
    /// <summary>
    /// 实体类 ADVISORIES (客户咨询)
    /// </summary>
    [Serializable]
    public class Advisories
    {
        public string ADV_KEY { get; set; }
        /// <summary>咨询类型 (CCN_CONS_TYPE_CD)</summary>
        public int ADV_TYPE { get; set; }
        public DateTime ADV_DATE { get; set; }
        public string ADV_CUST_KEY { get; set; }
        /// <summary>
        /// Customer name, phone, mail and address are held as separate fields here rather than read
        /// through ADV_CUST_KEY.
        /// </summary>
        public string ADV_CUST_NAME { get; set; }
        public string ADV_CUST_TEL { get; set; }
        public string ADV_CUST_MAIL { get; set; }
        public int ADV_CUST_COUNTRYID { get; set; }
        public int ADV_CUST_PROVINCEID { get; set; }
        public int ADV_CUST_CITYID { get; set; }
        public string ADV_CUST_DETAILADDR { get; set; }
        public string ADV_CONTACTS { get; set; }
        public string ADV_PROD_CD { get; set; }
        public int ADV_PROD_PROBLEM_TYPE { get; set; }
        /// <summary>
        /// Decimal, so fractional quantities such as 2.5 can be held.
        /// </summary>
        public decimal ADV_PROD_QTY { get; set; }
        public int ADV_PROD_CATEGORY { get; set; }
        public int ADV_SOURCE { get; set; }
        public string ADV_PRO_SUMMAR { get; set; }
        public string ADV_PRO_DESC { get; set; }
        /// <summary>状态 (COMP_STATE_CD：1 处理中，2 已结案)</summary>
        public int ADV_STATUS { get; set; }
        /// <summary>
        /// Employee currently handling the inquiry, distinct from its creator ADV_CREATE_BY.
        /// </summary>
        public string ADV_CURRENT_PROC_BY { get; set; }
        public string ADV_CREATE_BY { get; set; }
        /// <summary>建立人的姓名 (EMPLOYEE.EMP_NAME，只读)</summary>
        public string ADV_ESCOWNER_NAME { get; set; }
        public DateTime ADV_CREATE_DT { get; set; }
        public string ADV_LST_MAINT_BY { get; set; }
        public DateTime ADV_LST_MAINT_DT { get; set; }
        /// <summary>随咨询保存的附件 (新增或删除的)</summary>
        public List<ATTACHMENT> SO_ATTACHMENTS { get; set; }
    }
}
