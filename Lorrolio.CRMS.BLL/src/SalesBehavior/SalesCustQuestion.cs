/*
 * Customer-question business logic. Most calls pass straight to SalesCustQuestionDA. Two
 * permission checks turn a looked-up question row into a 0, 1 or 2 code. Helpers resolve customer
 * names and code descriptions through other BLL classes. Each instance owns one data-access
 * object, and every read and write of question records goes through it, while reminders go through
 * SysRemind instead.
 */
namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    using Lorrolio.CRMS.BLL;
    using Lorrolio.CRMS.BLL.Studio;
    using Lorrolio.CRMS.BLL.SystemSetting;
    using Lorrolio.CRMS.Common;
    using Lorrolio.CRMS.DAL.CustomerResource;
    using Lorrolio.CRMS.DAL.SalesBehavior;
    using Lorrolio.CRMS.Entities.CustomerData;
    using Lorrolio.CRMS.Entities.SalesBehavior;
    using System;
    using System.Data;

    public class SalesCustQuestion
    {
        private SalesCustQuestionDA dal = new SalesCustQuestionDA();

        /// <summary>
        /// Creates a customer-problem reminder through SysRemind from the date, employee, object
        /// key, content and customer key, and returns true whatever the reminder call produced.
        /// </summary>
        public bool AddCustQuestion(string employeeID, DateTime occurDate, string reminObjectKey, string content, string relCustKey)
        {
            SysRemind sysRemind = new SysRemind();
            string remindKey = sysRemind.GenerateRemindMessage(RemindMessageType.CustomerProblem, occurDate, employeeID, reminObjectKey, content, relCustKey);
            return true;
        }

        /// <summary>
        /// 新增客户需求。
        /// </summary>
        /// <param name="salesCQ"></param>
        public void Add(SalesCustQuestionData salesCQ)
        {
            this.dal.Add(salesCQ);
        }

        /// <summary>
        /// Returns 0, 1 or 2. It gives 0 when authorUserId lacks design rights on customer liaison,
        /// when the lookup returns null or no row, or when userId is the creator but the status
        /// code is not "1". It gives 1 when userId is the creator and the status code is "1", and 2
        /// when someone else created the question. Example: with creator "U1" and status "1",
        /// userId "U1" gives 1 and "U2" gives 2.
        /// </summary>
        public int CanDelete(string userId, string custQestKey, string authorUserId)
        {
            int num = 0;
            string userID = "";
            if (Authorization.Validate(authorUserId, Function.CustomerLiaison, Operate.Design))
            {
                DataSet set = this.dal.CanDelete(userID, custQestKey);
                if (set != null)
                {
                    // The lookup must return a table named SALES_CUST_QUESTION, and only its first
                    // row is read.
                    DataTable table = set.Tables["SALES_CUST_QUESTION"];
                    if (table.Rows.Count == 0)
                    {
                        num = 0;
                    }
                    else if (table.Rows[0]["SCQ_CREATE_BY"].ToString() == userId)
                    {
                        if (table.Rows[0]["SCQ_QUEST_STATUS_CD"].ToString() == "1")
                        {
                            num = 1;
                        }
                    }
                    else
                    {
                        num = 2;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Uses the same 0/1/2 scheme as CanDelete, with no authorization check. Ownership here
        /// means the customer's assigned employee number from CustomerDA equals employeeId.
        /// Example: a customer owned by "E7" with status "1" gives 1 for "E7" and 2 for "E8", and
        /// "E7" with status "2" gives 0.
        /// </summary>
        public int CanUpdate(string employeeId, string custQestKey)
        {
            int num = 0;
            string userID = "";
            // Reuses the CanDelete row lookup to read SCQ_CUST_KEY and SCQ_QUEST_STATUS_CD.
            DataSet set = this.dal.CanDelete(userID, custQestKey);
            if (set != null)
            {
                DataTable table = set.Tables["SALES_CUST_QUESTION"];
                if (table.Rows.Count > 0)
                {
                    string custKey = table.Rows[0]["SCQ_CUST_KEY"].ToString();
                    string custEmpNo = CustomerDA.GetCustomerEmployeeNo(custKey);
                    if (custEmpNo == employeeId)
                    {
                        if (table.Rows[0]["SCQ_QUEST_STATUS_CD"].ToString() == "1")
                        {
                            num = 1;
                        }
                    }
                    else
                    {
                        num = 2;
                    }
                }
            }
            return num;
        }

        public bool Delete(string salesCQKey)
        {
            return this.dal.Delete(salesCQKey);
        }

        public bool Exists()
        {
            return true;
        }

        /// <summary>
        /// A null or empty custNo returns an empty string with no lookup; otherwise the customer's
        /// CusNmLine is returned with surrounding spaces trimmed.
        /// </summary>
        public string GetCustomerNameByNo(string custNo)
        {
            if (!string.IsNullOrEmpty(custNo))
            {
                Lorrolio.CRMS.BLL.Customer customer = new Lorrolio.CRMS.BLL.Customer();
                return customer.SearchCustomerByKey(custNo).CusNmLine.Trim();
            }
            return "";
        }

        public DataTable GetCustRelationInfor(string custKey)
        {
            return this.dal.GetCustRelationInfor(custKey);
        }

        /// <summary>
        /// A null or empty custKey returns null without a lookup.
        /// </summary>
        public CustData GetCustomerByCustKey(string custKey)
        {
            if (!string.IsNullOrEmpty(custKey))
            {
                Lorrolio.CRMS.BLL.Customer customer = new Lorrolio.CRMS.BLL.Customer();
                return customer.SearchCustomerByKey(custKey);
            }
            return null;
        }

        /// <summary>
        /// dictScript picks the code table: "urgency" reads SCS_QUEST_LEVEL_CD and "state" reads
        /// SCS_QUEST_STATUS_CD. Any other value, including a different letter case, returns an
        /// empty string.
        /// </summary>
        public string GetDictionaryNameByNo(string dictionaryNo, string dictScript)
        {
            CodeDescription description = new CodeDescription();
            string descr = "";
            switch (dictScript)
            {
                case "urgency":
                    descr = description.GetCodeDescrName("SCS_QUEST_LEVEL_CD", dictionaryNo);
                    break;
                case "state":
                    descr = description.GetCodeDescrName("SCS_QUEST_STATUS_CD", dictionaryNo);
                    break;
            }
            return descr;
        }

        public SalesCustQuestionData GetListByDemandKey(string custDemandKey)
        {
            if (!string.IsNullOrEmpty(custDemandKey))
            {
                // Doubling single quotes keeps the key inside the SQL literal, so a'b becomes
                // 'a''b'. A null or empty key returns null before any query runs.
                string strWhere = " SCQ_KEY = '" + custDemandKey.Replace("'", "''") + "' ";
                return this.dal.GetList(strWhere);
            }
            return null;
        }

        /// <summary>
        /// 获得客户需求
        /// </summary>
        /// <returns>客户需求表</returns>
        public DataTable GetListByCondition(string username, string userid, string custNo, string CreatorNo, string urgency, string questionTheme, string date1, string date2, string questionDescript, string showOrder)
        {
            return this.dal.GetListByCondition(username, userid, custNo, CreatorNo, urgency, questionTheme, date1, date2, questionDescript, showOrder);
        }

        public DataTable GetListByCondition(string username, string userid)
        {
            return this.dal.GetListByCondition(username, userid);
        }

        public DataTable GetUpFilesBLL(string key)
        {
            return this.dal.GetUpFiles(key);
        }

        public bool IsExistFileBLL(string sca_key, string fileName)
        {
            return this.dal.IsExistFile(sca_key, fileName);
        }

        public void Update(SalesCustQuestionData salesCQ)
        {
            this.dal.Update(salesCQ);
        }

        public void UpdateUpFilesInfoBLL(DataTable value, DataTable valueOLD, string url)
        {
            this.dal.UpdateUpFilesInfo(value, valueOLD, url);
        }
    }
}
