/*
 * Represents one customer with address, phone, classification, personal and firm details, reserved
 * custom fields, and status and audit columns, plus display-only values such as the responsible
 * employee's name and the origin name. Columns the record always has use plain int, bool or
 * DateTime, so an unset one reads as 0, false or DateTime.MinValue. Optional details use nullable
 * types, so a missing value stays null instead of looking like zero.
 */
using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST (客户)
    /// </summary>
    [Serializable]
    public class Cust
    {
        /// <summary>
        /// CUST_COMMUNICATION.CC_CUST_KEY and CUST_Emails.CE_CUST_KEY hold this same string to
        /// point back to the customer.
        /// </summary>
        public string CUST_KEY { get; set; }
        public string CUS_NM_LINE { get; set; }
        /// <summary>主要联系人 (没有联系人时各栏为空)</summary>
        public CustContactMan ContactMan { get; set; }
        /// <summary>负责人编号</summary>
        public string CUS_EMP_ID { get; set; }
        /// <summary>负责人姓名 (EMPLOYEE.EMP_NAME)</summary>
        public string EMP_NAME { get; set; }
        public string CUS_PHONE_NO { get; set; }
        public string CUS_EMAIL { get; set; }
        /// <summary>
        /// Country, state and city are held as numeric IDs. CUS_ADDRESS_DETAILS is a separate
        /// string that does not update when these IDs change.
        /// </summary>
        public int CUS_ADDR_COUNTRY_ID { get; set; }
        public int CUS_ADDR_STATE_ID { get; set; }
        public int CUS_ADDR_CITY_ID { get; set; }
        public string CUS_ADDR_LINE { get; set; }
        /// <summary>完整地址：国家、省、市的名称加上地址</summary>
        public string CUS_ADDRESS_DETAILS { get; set; }
        public int CUS_TYP_CD { get; set; }
        public string CUS_ADDR_ZIP_CD { get; set; }
        /// <summary>
        /// The phone is split into separate country, area-code, number and extension strings, and
        /// nothing here validates or combines them.
        /// </summary>
        public string CUS_PHONE_CNTRY { get; set; }
        public string CUS_PHONE_AREA_CD { get; set; }
        public string CUS_PHONE_EXT { get; set; }
        public string CUS_FAX_NO { get; set; }
        public int CUS_IMPORTANCE_CD { get; set; }
        /// <summary>
        /// As a plain int, a contact cycle of 0 cannot be told apart from one that was never set.
        /// </summary>
        public int CUS_CONTACT_CYC_DAYS { get; set; }
        public string CUS_HOME_URL { get; set; }
        public string CUS_REMARK { get; set; }
        public string CUS_NAME_KEY { get; set; }
        /// <summary>
        /// The origin code and info are set independently of CUS_ORIGIN_NAME, so the name can fall
        /// out of step if either of them changes.
        /// </summary>
        public int CUS_ORIGIN_CD { get; set; }
        public string CUS_ORIGIN_INFO { get; set; }
        /// <summary>客户来源的名称 (来源客户或营销活动的名称)</summary>
        public string CUS_ORIGIN_NAME { get; set; }
        /// <summary>
        /// From here the personal and firm details are nullable, where null means not recorded and
        /// 0 is a real value.
        /// </summary>
        public int? CUS_SEX_CD { get; set; }
        public DateTime? CUS_BIRTHDAY { get; set; }
        public int? CUS_NATION_CD { get; set; }
        public int? CUS_EDUCATION_CD { get; set; }
        public int? CUS_LAN_CD { get; set; }
        public string CUS_DEPT { get; set; }
        public string CUS_POST { get; set; }
        public int? CUS_MARRITAL_STAT_CD { get; set; }
        public int? CUS_CHILDREN_QTY { get; set; }
        public decimal? CUS_REVENUE { get; set; }
        public int? CUS_HOUSE { get; set; }
        public string CUS_HOBBY { get; set; }
        public int? CUS_INDUSTRY_CD { get; set; }
        public int? CUS_INDUSTRY_STATUS_CD { get; set; }
        public int? CUS_FIRM_SCALE { get; set; }
        public int? CUS_EMP_QTY { get; set; }
        public decimal? CUS_NET_INCOME { get; set; }
        public decimal? CUS_TOTAL_OUTPUT { get; set; }
        public decimal? CUS_PROPERTY { get; set; }
        public string CUS_OPEN_BANK { get; set; }
        public string CUS_BANK_ACCOUNT { get; set; }
        public DateTime? CUS_ANNIVERSARY { get; set; }
        /// <summary>
        /// The reserved fields are fifteen text, five date and ten dropdown slots. Dropdown slots
        /// hold int codes, not labels.
        /// </summary>
        public string CUS_RES_FLD_1 { get; set; }
        public string CUS_RES_FLD_2 { get; set; }
        public string CUS_RES_FLD_3 { get; set; }
        public string CUS_RES_FLD_4 { get; set; }
        public string CUS_RES_FLD_5 { get; set; }
        public string CUS_RES_FLD_6 { get; set; }
        public string CUS_RES_FLD_7 { get; set; }
        public string CUS_RES_FLD_8 { get; set; }
        public string CUS_RES_FLD_9 { get; set; }
        public string CUS_RES_FLD_10 { get; set; }
        public string CUS_RES_FLD_11 { get; set; }
        public string CUS_RES_FLD_12 { get; set; }
        public string CUS_RES_FLD_13 { get; set; }
        public string CUS_RES_FLD_14 { get; set; }
        public string CUS_RES_FLD_15 { get; set; }
        public DateTime? CUS_RESDATE_FLD_1 { get; set; }
        public DateTime? CUS_RESDATE_FLD_2 { get; set; }
        public DateTime? CUS_RESDATE_FLD_3 { get; set; }
        public DateTime? CUS_RESDATE_FLD_4 { get; set; }
        public DateTime? CUS_RESDATE_FLD_5 { get; set; }
        public int? CUS_RESDROPDOWN_FLD_1 { get; set; }
        public int? CUS_RESDROPDOWN_FLD_2 { get; set; }
        public int? CUS_RESDROPDOWN_FLD_3 { get; set; }
        public int? CUS_RESDROPDOWN_FLD_4 { get; set; }
        public int? CUS_RESDROPDOWN_FLD_5 { get; set; }
        public int? CUS_RESDROPDOWN_FLD_6 { get; set; }
        public int? CUS_RESDROPDOWN_FLD_7 { get; set; }
        public int? CUS_RESDROPDOWN_FLD_8 { get; set; }
        public int? CUS_RESDROPDOWN_FLD_9 { get; set; }
        public int? CUS_RESDROPDOWN_FLD_10 { get; set; }
        public string CUS_CREATE_BY { get; set; }
        /// <summary>
        /// CUS_CLOSE_DT reads DateTime.MinValue until it is assigned, even while CUS_CLOSE_FG is
        /// false, so check the flag before trusting the date.
        /// </summary>
        public int CUS_STAT_CD { get; set; }
        public bool CUS_CLOSE_FG { get; set; }
        public string CUS_CLOSE_BY { get; set; }
        public DateTime CUS_CLOSE_DT { get; set; }
        public bool CUS_EMAIL_ACCEPT { get; set; }
        /// <summary>
        /// The since, last-transaction and last-activity dates also read DateTime.MinValue when
        /// they were never assigned.
        /// </summary>
        public DateTime CUS_SINCE_DT { get; set; }
        public DateTime CUS_LST_TRANS_DT { get; set; }
        public string CUS_LST_MAINT_BY { get; set; }
        public DateTime CUS_LST_ACTIVITY_DT { get; set; }
    }
}
