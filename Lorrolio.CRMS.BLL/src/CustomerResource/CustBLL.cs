/*
 * Business layer for customers. Most methods pass straight through to one CustDAL call; the rest
 * do their work here. The query builders turn a UserQuery's column id/value pairs into SQL
 * fragments stored back in UQ_WhereString, which a later list call receives as strWhere. The list
 * methods map view settings into an owner-filter flag and take their page size from ListPageSize.
 * ImportFromExcel reads a sheet and matches each row against existing customers, then either
 * updates the match or creates a customer with a main contact.
 */
using System;
using System.Configuration;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustBLL (客户)
    /// </summary>
    public class CustBLL
    {
        /// <summary>
        /// Created with each CustBLL and used by every method, including each row of the import
        /// loop.
        /// </summary>
        private readonly CustDAL dal = new CustDAL();

        /// <summary>
        /// 按跟进周期检查客户：超过周期没有跟进的客户退回公共客户；周期未设置(0)时不检查
        /// </summary>
        public void CheckCustByFollowUpCycle()
        {
            // The current local time is passed as the point against which the follow-up cycle is
            // measured.
            dal.CheckCustByFollowUpCycle(DateTime.Now);
        }

        public DataTable GetCustListByAuth(string strWhere, string strTop, string strSort)
        {
            // Makes the same DAL call as GetList(strWhere, strTop, strSort); no authority
            // condition is added here, so any restriction has to come in strWhere.
            return dal.GetList(strWhere, strTop, strSort);
        }

        public string CheckCust(string custName, string empNo, bool isManager)
        {
            return dal.CheckCust(custName, empNo, isManager);
        }

        public void UpdateModifyDT(string custKey, string empNo)
        {
            dal.UpdateModifyDT(custKey, empNo);
        }

        /// <summary>
        /// 按客户编号取客户(带负责人姓名、完整地址)，没有时返回null
        /// </summary>
        public Cust SearchCustByKey(string custKey)
        {
            return dal.SearchCustByKey(custKey);
        }

        /// <summary>
        /// 记下客户最近的活动时间
        /// </summary>
        public void UpdateActiveDT(DateTime activeDT, string custKey)
        {
            dal.UpdateActiveDT(activeDT, custKey);
        }

        /// <summary>
        /// 客户电话是否已存在
        /// </summary>
        public bool CheckPhoneExists(string phoneNo, string strWhere)
        {
            return dal.CheckPhoneExists(phoneNo, strWhere);
        }

        public DataTable GetList(string strWhere, string strTop, string strSort)
        {
            return dal.GetList(strWhere, strTop, strSort);
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (客户模块的可查询列：201 客户名称、202 电话、203 负责人；公共客户 10090 的 1009001 客户名称、1009002 电话)
        /// </summary>
        public void GetCondition(UserQuery userQuery, int moduleId)
        {
            // Each matching detail appends a clause starting with " AND ", so the result is either
            // empty or ready to follow an existing condition.
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Single quotes are doubled so the value stays inside the N'...' literal it is
                    // put into; for example O'Neil becomes O''Neil.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    // Unknown column ids add nothing; the customer-list and public-customer ids
                    // share the same clauses.
                    switch (detail.UQD_ColumnID)
                    {
                        case 201:
                        case 1009001:
                            where.Append(" AND CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                        case 202:
                        case 1009002:
                            where.Append(" AND CUS_PHONE_NO LIKE N'%" + value + "%'");
                            break;
                        // For an owner name, the EXISTS subquery ties CUST_EMP_REL to the outer
                        // row through the unqualified CUST_KEY, so the outer query has to expose
                        // that column.
                        case 203:
                            where.Append(" AND EXISTS (SELECT 1 FROM CUST_EMP_REL r JOIN EMPLOYEE e ON e.EMP_EMP_NO = r.CER_EMP_NO WHERE r.CER_CUST_KEY = CUST_KEY AND e.EMP_NAME LIKE N'%" + value + "%')");
                            break;
                    }
                }
            }
            // The previous UQ_WhereString is always replaced, and becomes an empty string when no
            // detail had a value.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 客户列表第 pageIndex 页；viewType 3 (我负责的) 或不能看全部 (isShowAll) 时只列 empNo 负责的客户
        /// </summary>
        public DataTable GetList(int pageIndex, string strSort, int viewType, string empNo, string strWhere, bool isShowAll, out int totalCount, string joinTable)
        {
            // The owner-filter flag is true when viewType is 3 or the user may not see all. For
            // example, viewType 1 with isShowAll true lists everyone, while viewType 3 lists only
            // empNo's customers either way.
            return dal.GetList(pageIndex, ListPageSize, strSort, empNo, strWhere, viewType == 3 || !isShowAll, out totalCount, joinTable);
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                // This is read on every access, so each use of ListPageSize fetches the PageSize
                // system setting again.
                SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                // A missing record or a value converting to 0 falls back to appSettings
                // DefaultPageSize. For example, a setting of "20" gives 20, and a setting of "0"
                // with DefaultPageSize 15 gives 15.
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }

        /// <summary>
        /// 删除客户：1 已删除，2 客户有订单或合同，不删除
        /// </summary>
        public int Delete(string custKey)
        {
            return dal.Delete(custKey);
        }

        /// <summary>
        /// 新增客户报表 (Reports/NewCustList)
        /// </summary>
        public DataTable GetNewCustList(string strWhere, string strSort)
        {
            return dal.GetNewCustList(strWhere, strSort);
        }

        /// <summary>
        /// 客户生日报表 (Reports/BirthdayCustList)
        /// </summary>
        public DataTable GetBirthdayCustList(string strWhere, string strSort)
        {
            return dal.GetBirthdayCustList(strWhere, strSort);
        }

        /// <summary>
        /// 客户趋势报表 (Reports/CustTrends)
        /// </summary>
        public DataTable GetCustTrend(string custWhere, string soWhere, int interval)
        {
            return dal.GetCustTrend(custWhere, soWhere, interval);
        }

        /// <summary>
        /// 客户价值分布报表 (Reports/CustFromList)
        /// </summary>
        public DataTable GetReportData(string strWhere)
        {
            return dal.GetReportData(strWhere);
        }

        /// <summary>
        /// 由群发对象查询 (模块 3) 的条件值定出：SendObject (列 301，2 联系人，其他为客户 1)、Owner (304 负责人姓名)、
        /// ViewRange (305)，以及 UQ_WhereString (302 客户名称、303 联系人姓名)
        /// </summary>
        public void GetGroupMailSendCondition(ref UserQuery userQuery, int moduleId)
        {
            StringBuilder where = new StringBuilder();
            // SendObject is set to "1" before the loop, so a query without column 301 targets
            // customers.
            userQuery.SendObject = "1";
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Values are trimmed here, unlike in the other builders, so Owner, ViewRange
                    // and the 301 check see no surrounding spaces; quotes are doubled only where a
                    // value enters SQL.
                    string value = detail.UQD_ColumnValue.Trim();
                    switch (detail.UQD_ColumnID)
                    {
                        case 301:
                            // Only an exact "2" selects contacts; "1", "3" or any other text falls
                            // back to "1".
                            userQuery.SendObject = value == "2" ? "2" : "1";
                            break;
                        case 302:
                            where.Append(" AND CUS_NM_LINE LIKE N'%" + value.Replace("'", "''") + "%'");
                            break;
                        case 303:
                            where.Append(" AND CCM_NAME LIKE N'%" + value.Replace("'", "''") + "%'");
                            break;
                        // Owner and ViewRange are written only when their column has a value;
                        // otherwise they keep whatever the UserQuery already held.
                        case 304:
                            userQuery.Owner = value;
                            break;
                        case 305:
                            userQuery.ViewRange = value;
                            break;
                    }
                }
            }
            // Only columns 302 and 303 feed the where string; 303 filters on CCM_NAME, so the
            // consuming query has to include the contact table.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 群发对象 (sendObject 1 客户，2 联系人) 的一页，总行数记入 condition.RecordsCount
        /// </summary>
        public DataTable GetListSelect_ContactMan(SelectCondition condition, int sendObject)
        {
            return dal.GetListSelect_ContactMan(condition, sendObject);
        }

        /// <summary>
        /// 群发对象列表按列排序：排序列即列表的列 (查询已带各列，不需连接)
        /// </summary>
        public static SelectCondition SetSearchOrderField_Contact(string sortExpression, SelectCondition condition, string sendObject)
        {
            // Mutates and returns the same SelectCondition; sendObject does not change the result.
            condition.ShowOrderField = sortExpression;
            // The join string is cleared so that no join from an earlier sort is left on the
            // condition.
            condition.CurrentJoinStr = string.Empty;
            return condition;
        }

        /// <summary>
        /// 客户的咨询 (REQ_TYPE 1) 与投诉 (REQ_TYPE 2) 第 pageIndex 页，按日期倒序
        /// </summary>
        public DataTable Get_ADV_AND_CLP_MORE(int pageSize, int pageIndex, out int recordCount, string custKey)
        {
            return dal.Get_ADV_AND_CLP_MORE(pageSize, pageIndex, out recordCount, custKey);
        }

        /// <summary>
        /// 新增客户及其主要联系人 (建立人为负责人)
        /// </summary>
        public bool NewCust(Cust model)
        {
            return dal.NewCust(model);
        }

        /// <summary>
        /// 修改客户资料
        /// </summary>
        public bool Update(Cust model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 把来电号码分成区号与电话：0 开头的固定电话，010、02X 取三位区号，其余取四位；其他号码没有区号
        /// </summary>
        public System.Collections.Generic.List<string> SplitTelphone(string callNum)
        {
            string area = "";
            // callNum must not be null, because Trim would throw a NullReferenceException.
            string tel = callNum.Trim();
            // Only numbers longer than four characters that start with 0 get an area code; for
            // example "95588" or "0123" return an empty area and the number unchanged.
            if (tel.Length > 4 && tel.StartsWith("0"))
            {
                // A second digit of 1 or 2 means a three-digit code: "01088886666" gives "010" and
                // "88886666", while "075512345678" gives "0755" and "12345678".
                int len = (tel[1] == '1' || tel[1] == '2') ? 3 : 4;
                area = tel.Substring(0, len);
                tel = tel.Substring(len);
            }
            // There are always two entries, the area first and then the number.
            return new System.Collections.Generic.List<string> { area, tel };
        }

        /// <summary>
        /// 员工与客户的关系 (CustomAuthEnum：1 负责人，2 有关系，0 无)
        /// </summary>
        public int GetCustEmpRel(string custKey, string empNo)
        {
            return dal.GetCustEmpRel(custKey, empNo);
        }

        /// <summary>
        /// 公共客户列表第 pageIndex 页 (strWhere 已限定没有负责人的客户；公共客户不按负责人筛选)
        /// </summary>
        public DataTable GetPublicList(int pageIndex, string strSort, int viewType, string empNo, string strWhere, bool isShowAll, ref int totalCount, string joinTable)
        {
            // The owner-filter flag is always false here, so viewType and isShowAll do not narrow
            // the public list; only strWhere does. totalCount is filled through the DAL's out
            // parameter.
            return dal.GetList(pageIndex, ListPageSize, strSort, empNo, strWhere, false, out totalCount, joinTable);
        }

        /// <summary>
        /// 按客户编号取客户，没有时返回null
        /// </summary>
        public Cust GetModel(string custKey)
        {
            // Makes the same call as SearchCustByKey.
            return dal.SearchCustByKey(custKey);
        }

        /// <summary>
        /// 客户的相关客户 (strTop 如 "TOP 3")
        /// </summary>
        public DataTable GetRelationList(string custKey, string strTop, string strWhere, string empNo)
        {
            return dal.GetRelationList(custKey, strTop, strWhere, empNo);
        }

        public bool AddRelation(string custKey, string relCustKey, int relType, ref int keyOut)
        {
            // keyOut is passed by reference so the DAL can set it.
            return dal.AddRelation(custKey, relCustKey, relType, ref keyOut);
        }

        public bool ExistsRel(int key)
        {
            return dal.ExistsRel(key);
        }

        public bool DeleteRelation(int key)
        {
            return dal.DeleteRelation(key);
        }

        /// <summary>
        /// 客户列表的导出：fdOrder 为选中的客户列表栏位 (SETWINDOW 10010 的 SW_ID，逗号分隔，依此次序)，strSort 为列表的排序；
        /// viewType 3 时只导出 empNo 负责的客户；不可导出电话 (ifExportTel) 时不含电话栏位；
        /// fdValue 返回须按文字导出的电话栏位 (逗号分隔)
        /// </summary>
        public DataTable GetExportList(string fdOrder, string strSort, int viewType, string empNo, string strWhere, bool ifExportTel, ref string fdValue)
        {
            // Only viewType 3 restricts the export to empNo's customers; unlike GetList, no
            // isShowAll check is applied here.
            return dal.GetExportList(fdOrder, strSort, empNo, strWhere, viewType == 3, ifExportTel, ref fdValue);
        }

        /// <summary>
        /// 客户的咨询 (REQ_TYPE 1) 与投诉 (REQ_TYPE 2)，按日期倒序；strTop 如 "TOP 3"
        /// </summary>
        public DataTable GetRequestAndComplaint(string custKey, string strTop)
        {
            return dal.GetRequestAndComplaint(custKey, strTop);
        }
        /// <summary>
        /// 电话为 phoneNo 的客户 (REL：empNo 是否为其负责人)
        /// </summary>
        public DataSet SearchCustsByPhone(string phoneNo, string empNo)
        {
            return dal.SearchCustsByPhone(phoneNo, empNo);
        }
        /// <summary>
        /// 由客制查询的条件值组成资源分配/移转的查询条件 UQ_WhereString (rel 为 CUST_EMP_REL；资源移转模块 10005 的可查询列：
        /// 1000501 客户名称、1000502 负责人、1000503 负责人部门；资源分配模块 10030 的 1003001 客户名称、1003002 电话、1003003 负责人)
        /// </summary>
        public void GetResourceAllocCondition(UserQuery userQuery, int moduleId)
        {
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Quotes are doubled as in GetCondition. The clauses rely on the caller's
                    // aliases: rel for CUST_EMP_REL in the transfer ids, and c and e for the
                    // customer and employee in the allocation ids.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 1000501:
                            where.Append(" AND EXISTS (SELECT 1 FROM CUST cq WHERE cq.CUST_KEY = rel.CER_CUST_KEY AND cq.CUS_NM_LINE LIKE N'%" + value + "%')");
                            break;
                        case 1000502:
                            where.Append(" AND EXISTS (SELECT 1 FROM EMPLOYEE eq WHERE eq.EMP_EMP_NO = rel.CER_EMP_NO AND eq.EMP_NAME LIKE N'%" + value + "%')");
                            break;
                        case 1000503:
                            where.Append(" AND EXISTS (SELECT 1 FROM EMPLOYEE eq INNER JOIN DEPT dq ON dq.DEPT_ID = eq.EMP_DEPT_NO WHERE eq.EMP_EMP_NO = rel.CER_EMP_NO AND dq.DEPT_NAME LIKE N'%" + value + "%')");
                            break;
                        case 1003001:
                            where.Append(" AND c.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                        case 1003002:
                            where.Append(" AND c.CUS_PHONE_NO LIKE N'%" + value + "%'");
                            break;
                        case 1003003:
                            where.Append(" AND e.EMP_NAME LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            userQuery.UQ_WhereString = where.ToString();
        }
        /// <summary>
        /// 资源移转列表 (客户与负责员工的关系) 第 pageIndex 页；isAllView 3 时只列 empNo 可看的员工负责的；recordCount 为总行数
        /// </summary>
        public DataTable Get_ResourseMove_List(int pageSize, int pageIndex, ref int recordCount, string strWhere, string joinStr, string sort, int isAllView, string empNo, string countJoin)
        {
            // isAllView is reduced to a bool for the DAL, which is true only for 3.
            return dal.GetResourceMoveList(pageSize, pageIndex, ref recordCount, strWhere, joinStr, sort, isAllView == 3, empNo, countJoin);
        }

        /// <summary>
        /// 分配客户的列表第 pageIndex 页：不能看全部 (showAll) 时只列 empNo 负责的客户，showPublic 时只列没有负责人的客户；
        /// 每页不超过 Method.max_allocklist 行
        /// </summary>
        public DataTable GetResetResourceList(int pageIndex, string strWhere, string strSort, string empNo, bool showPublic, bool showAll, ref int totalCount)
        {
            // The page size is the smaller of ListPageSize and Method.max_allocklist; for example
            // 50 and 30 give 30. ListPageSize may be read twice here, and each read queries the
            // setting.
            int size = ListPageSize > Method.max_allocklist ? Method.max_allocklist : ListPageSize;
            // The DAL's restriction flag is the inverse of showAll; showPublic goes through
            // unchanged.
            return dal.GetResetResourceList(pageIndex, size, strWhere, strSort, empNo, showPublic, !showAll, out totalCount);
        }
        /// <summary>
        /// 客户交给 newEmp (op 2 为移交：接替 oldEmp)
        /// </summary>
        public bool UpdateEscOwer(string custKey, string newEmp, string maintBy, int relType, string oldEmp, int op)
        {
            return dal.UpdateEscOwer(custKey, newEmp, maintBy, relType, oldEmp, op);
        }
        /// <summary>
        /// 客户查询第 pageIndex 页 (客户、主要联系人、负责人)
        /// </summary>
        public DataTable GetCustomerEmpList(int pageSize, int pageIndex, string strSort, string strWhere, out int totalCount)
        {
            return dal.GetCustomerEmpList(pageSize, pageIndex, strSort, strWhere, out totalCount);
        }
    
        /// <summary>
        /// 从标准格式的 Excel 文件导入客户：第一个工作表，第一行为标题，各列依次为客户名称、电话、电子邮件、地址、联系人、手机、备注。
        /// 与已有客户比对 fldMtchs 所列的栏位 (CUS_NM_LINE, CUS_PHONE_NO, CCM_EMAIL)，matchMode 1 任一相同、2 全部相同即为重复：
        /// overWrite 时以文件的资料修改该客户，否则不导入并写入 msg。owner 不空时为新客户的负责人，否则为 empNo。
        /// 返回 1 有客户导入或修改，0 没有，-1 文件不能读取
        /// </summary>
        public int ImportFromExcel(string filePath, string empNo, string fldMtchs, int matchMode, bool overWrite, string owner, ref StringBuilder msg)
        {
            // The sheet is read with the title-row setting on. Messages number rows as i + 2,
            // counting the title as row 1; a file that cannot be read gives -1.
            DataTable sheet = new ImportMapperBL().ExecleDs(new ImportSetting { ExcleWithTitle = true }, filePath, true, false);
            if (sheet == null)
            {
                return -1;
            }
            // The SYS_VALUE of settings "4" and "3" is read once before the loop and becomes every
            // new contact's SMS and email acceptance value; a missing or empty result gives null.
            DataTable sms = new ImportColumnBL().GetSysInfo("4");
            DataTable email = new ImportColumnBL().GetSysInfo("3");
            string acceptSms = sms != null && sms.Rows.Count > 0 ? Method.FixToString(sms.Rows[0]["SYS_VALUE"]) : null;
            string acceptEmail = email != null && email.Rows.Count > 0 ? Method.FixToString(email.Rows[0]["SYS_VALUE"]) : null;
            int done = 0;
            for (int i = 0; i < sheet.Rows.Count; i++)
            {
                // There are always seven cells; columns the sheet lacks become empty strings, so a
                // three-column sheet still imports name, phone and email.
                string[] cells = new string[7];
                for (int c = 0; c < cells.Length; c++)
                {
                    cells[c] = c < sheet.Columns.Count ? Method.FilterSpecialChar(Method.FixToString(sheet.Rows[i][c])) : string.Empty;
                }
                // A row without a customer name is reported and skipped; for example, the first
                // data row is reported as row 2.
                if (cells[0] == string.Empty)
                {
                    msg.AppendFormat("<span style=\"color:Red;\">{0}</span><br/>", string.Format(MutiLanguageHelper.GetMutillanguage("SystemSetting_ImportRowNoCustName"), i + 2));
                    continue;
                }
                // Matching uses only the name, phone and email cells; the result is the matched
                // customer's key, or null when there is no match.
                string custKey = dal.FindImportMatch(fldMtchs, matchMode, cells[0], cells[1], cells[2]);
                // A match without overWrite is reported with its row number and name, and is not
                // imported.
                if (custKey != null && !overWrite)
                {
                    msg.AppendFormat("<span style=\"color:Red;\">{0}</span><br/>", string.Format(MutiLanguageHelper.GetMutillanguage("SystemSetting_ImportRowCustExists"), i + 2, cells[0]));
                    continue;
                }
                // On overwrite the stored customer is loaded, so fields the file does not set keep
                // their stored values.
                Cust model = custKey != null ? dal.SearchCustByKey(custKey) : new Cust();
                // Only name, phone, email, address and remark come from the file; the contact and
                // mobile cells (4 and 5) are used only for new customers.
                model.CUS_NM_LINE = cells[0];
                model.CUS_PHONE_NO = cells[1];
                model.CUS_EMAIL = cells[2];
                model.CUS_ADDR_LINE = cells[3];
                model.CUS_REMARK = cells[6];
                bool ok;
                if (custKey != null)
                {
                    // An update records empNo as the last maintainer, even when owner is given.
                    model.CUS_LST_MAINT_BY = empNo;
                    ok = dal.Update(model);
                }
                else
                {
                    // A new customer gets fresh keys for both the customer and its contact from
                    // IDGenerator. The creator, which is owner when given and otherwise empNo, is
                    // the one NewCust makes responsible.
                    model.CUST_KEY = IDGenerator.GetID(ConstantEnum.AutoIDType.Cust);
                    model.CUS_CREATE_BY = string.IsNullOrEmpty(owner) ? empNo : owner;
                    CustContactMan contact = new CustContactMan();
                    contact.CCM_KEY = IDGenerator.GetID(ConstantEnum.AutoIDType.CustContactMan);
                    contact.CCM_NAME = cells[4];
                    contact.CCM_MOBILE_PHONE = cells[5];
                    contact.CCM_ACCEPT_SMS = acceptSms;
                    contact.CCM_ACCEPT_EMAIL = acceptEmail;
                    model.ContactMan = contact;
                    ok = dal.NewCust(model);
                }
                // A failed Update or NewCust adds no message and is simply not counted.
                if (ok)
                {
                    done++;
                }
            }
            // The return value says only whether anything succeeded: 1 for at least one row, 0
            // when every row was skipped or failed.
            return done > 0 ? 1 : 0;
        }
    }
}
