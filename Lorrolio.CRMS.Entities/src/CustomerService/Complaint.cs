/*
 * Serializable holder for one customer complaint. The customer's contact and address are copied
 * onto it, along with the subject, target, problem type and description, solution, status, and the
 * people who create and handle it. SO_ATTACHMENTS travels with the record, and CLP_TYPE decides
 * how CLP_TARGET is read.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.Entities.CustomerService
{
    /// <summary>
    /// 实体类 COMPLAINT (客户投诉)
    /// </summary>
    [Serializable]
    public class Complaint
    {
        public string CLP_KEY { get; set; }
        /// <summary>投诉类型 (COMP_TYP_CD：0 产品投诉，其他的投诉对象为 CLP_TARGET 的文字)</summary>
        public int CLP_TYPE { get; set; }
        public DateTime CLP_DATE { get; set; }
        public string CLP_CUST_KEY { get; set; }
        public string CLP_CUST_NAME { get; set; }
        public string CLP_CUST_TEL { get; set; }
        public string CLP_CONTACTS { get; set; }
        public int CLP_CUST_COUNTRYID { get; set; }
        /// <summary>
        /// Province and city codes are ints; Advisories names the same kind of fields with ID
        /// suffixes instead.
        /// </summary>
        public int CLP_PROVINCE_CD { get; set; }
        public int CLP_CITY_CD { get; set; }
        public string CLP_CUST_EMAIL { get; set; }
        public string CLP_CUST_DETAIL_ADDR { get; set; }
        public string CLP_SUBJECT { get; set; }
        /// <summary>投诉对象：产品投诉时为产品编号，否则为对象的名称</summary>
        public string CLP_TARGET { get; set; }
        /// <summary>投诉对象类型 (COMP_OBJ_TYP_CD，2 员工)</summary>
        public int CLP_TARGET_TYPE { get; set; }
        public int CLP_PROD_TYPE_CD { get; set; }
        public int CLP_PROB_TYPE { get; set; }
        public string CLP_PROB_DESC { get; set; }
        /// <summary>
        /// Source code of the complaint, an int like ADV_SOURCE in Advisories.
        /// </summary>
        public int CLP_CMP_SOURCE { get; set; }
        /// <summary>
        /// Solution text is kept apart from the problem description CLP_PROB_DESC and the general
        /// CLP_DESC.
        /// </summary>
        public string CLP_SOLUTION { get; set; }
        public string CLP_DESC { get; set; }
        /// <summary>状态 (COMP_STATE_CD：1 处理中，2 结案)</summary>
        public int CLP_STATUS { get; set; }
        /// <summary>
        /// Employee currently handling the complaint; CLP_EMP_NO holds its creator, and
        /// CLP_CREATE_BY is a separate audit field.
        /// </summary>
        public string CLP_CURRENT_PROC_BY { get; set; }
        /// <summary>投诉的建立人 (负责人)</summary>
        public string CLP_EMP_NO { get; set; }
        /// <summary>建立人的姓名 (读出时由 EMPLOYEE 取得)</summary>
        public string CLP_ESCOWNER_NAME { get; set; }
        public string CLP_CREATE_BY { get; set; }
        public DateTime CLP_CREATE_DT { get; set; }
        public string CLP_LST_MAINT_BY { get; set; }
        public DateTime CLP_LST_MAINT_DT { get; set; }
        /// <summary>随记录一起保存的附件改动 (新上传、标记删除的)</summary>
        public List<ATTACHMENT> SO_ATTACHMENTS { get; set; }
    }
}
