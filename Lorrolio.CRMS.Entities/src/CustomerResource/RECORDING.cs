/*
 * Serializable holder for one call recording. It ties a phone number and call time to an employee,
 * a customer and a contact, with the audio file path and create and update audit fields.
 */
using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 RECORDING (电话录音)
    /// </summary>
    [Serializable]
    public class RECORDING
    {
        public int RE_KEY { get; set; }
        public string RE_PHONE { get; set; }
        public DateTime RE_CALL_TIME { get; set; }
        public string RE_EMP_NO { get; set; }
        public string RE_CUST_KEY { get; set; }
        /// <summary>
        /// Contact key, stored separately from the customer key RE_CUST_KEY.
        /// </summary>
        public string RE_CCM_KEY { get; set; }
        public string RE_FILE_PATH { get; set; }
        /// <summary>呼叫类型</summary>
        public int CallType { get; set; }
        public string RE_CREATE_BY { get; set; }
        /// <summary>
        /// Non-nullable, so an unset time reads as DateTime.MinValue.
        /// </summary>
        public DateTime RE_CREATE_DT { get; set; }
        public string RE_UPDATE_BY { get; set; }
        public DateTime RE_UPDATE_DT { get; set; }
        /// <summary>客户名称</summary>
        public string Re_cust_name { get; set; }
        /// <summary>联系人名称</summary>
        public string Re_link_name { get; set; }
        /// <summary>负责人姓名</summary>
        public string Re_emp_name { get; set; }
    }
}
