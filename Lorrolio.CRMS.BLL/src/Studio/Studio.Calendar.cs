/*
 * Lookup helpers that turn employee IDs, dictionary codes and customer keys into display names,
 * returning a text fallback when the input matches nothing. The employee lookup routes errors
 * through ExceptionManager, while the other two call other business classes directly and let their
 * errors propagate.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.Studio
{
    /// <summary>
    /// 日程模块服务类.
    /// </summary>
    class Calendar
    {
        #region  成员方法

        /// <summary>
        /// 获得根据员工ID查看员工姓名.
        /// </summary>
        public string GetEmpNameByEmpNo(string empId)
        {
            string empName;

            try
            {
                Employee empDA = new Employee();
                EmployeeData employeeData = new EmployeeData();
                empDA.GetEmployeeById(employeeData, empId);
                // GetEmployeeById fills the passed dataset. When the EMPLOYEE table has no rows,
                // the result is the fixed unknown-name text rather than an empty string.
                if (employeeData.Tables["EMPLOYEE"].Rows.Count > 0)
                {
                    empName = employeeData.Tables["EMPLOYEE"].Rows[0]["EMP_NAME"].ToString();
                }
                else
                {
                    empName = "未知";
                }
            }
            catch (Exception ex)
            {
                // HandleException decides whether the original exception is rethrown. If it is
                // not, an empty string is returned, which callers can tell apart from the
                // unknown-name text used when no employee matches.
                if (ExceptionManager.HandleException(ex, "CRMS"))
                    throw;

                return "";
            }

            return empName;
        }

        /// <summary>
        /// Get Dictionary Value by Dict No and Key.
        /// </summary>
        /// <param name="dictionaryNo">Dictionary No</param>
        /// <param name="dictScript">Dictionary Key</param>
        /// <returns>Dictionary Value</returns>
        public string GetDictionaryNameByNo(string dictionaryNo, string dictScript)
        {
            Lorrolio.CRMS.BLL.SystemSetting.CodeDescription codeBO = new Lorrolio.CRMS.BLL.SystemSetting.CodeDescription();
            string dictName = "";
            // Any dictScript value other than the two cases falls through and returns an empty
            // string.
            switch (dictScript)
            {
                case "costType":    //费用类型
                    dictName = codeBO.GetCodeDescrName("SCS_COSTS_TYPE_CD", dictionaryNo);
                    break;
                case "costState":    //费用状态
                    dictName = dictionaryNo;
                    // costState carries a boolean as text. Only exactly "True" maps to the
                    // written-off label; anything else, including "true" or an empty string, maps
                    // to the not-written-off label.
                    if (dictName == "True")
                    {
                        dictName = "已核销";
                    }
                    else
                    {
                        dictName = "未核销";
                    }
                    break;
            }
            return dictName;
        }
        /// <summary>
        /// 根据客户Key得到客户名称
        /// </summary>
        /// <param name="custKey">The CustKey</param>
        /// <returns></returns>
        public string GetCustNameByCustKey(string custKey)
        {
            // A null or empty key returns an empty name without querying the customer layer.
            if (string.IsNullOrEmpty(custKey))
                return "";
            else
            {
                Lorrolio.CRMS.BLL.Customer customer = new Lorrolio.CRMS.BLL.Customer();
                return customer.GetCustomerInfoByCustKey(custKey).CustName;
            }
        }
        #endregion
    }
}
