/*
 * Business layer for activities. Most methods pass straight through to ActivityDA; three do work
 * of their own. GetCondition turns a saved custom query's values into an SQL condition fragment.
 * GetList picks the page size from system settings, falling back to appSettings.
 * SendEmailToAssignNo mails the people involved when an activity is assigned. GetCondition stores
 * its result in the UserQuery it is given, and the caller later passes that string as strWhere to
 * GetList.
 */
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL
{
    /// <summary>
    /// 业务逻辑类 ActivityBL (活动 ACTIVITY)
    /// </summary>
    public class ActivityBL
    {
        private readonly ActivityDA dal = new ActivityDA();

        /// <summary>
        /// 按编号取活动，没有时返回null
        /// </summary>
        public Activity GetModel(string key)
        {
            return dal.GetModel(key);
        }

        public bool Update(Activity model)
        {
            return dal.Update(model);
        }

        public bool Add(Activity model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (活动模块的可查询列：7131 主题、7132 客户名称)
        /// </summary>
        public void GetCondition(UserQuery userQuery, int moduleId)
        {
            // Each clause begins with " AND ", so the result can be appended to a condition the
            // data layer already has. With no usable values the result stays an empty string.
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    // A blank value means no filter for that column.
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Single quotes are doubled because the value goes inside an N'...' literal.
                    // For column 7131, the value ab'c yields " AND A.ACT_SUBJECT LIKE N'%ab''c%'".
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    // Only columns 7131 and 7132 add a clause, and any other column ID is ignored.
                    // The aliases A and C must match the query that receives this string.
                    switch (detail.UQD_ColumnID)
                    {
                        case 7131:
                            where.Append(" AND A.ACT_SUBJECT LIKE N'%" + value + "%'");
                            break;
                        case 7132:
                            where.Append(" AND C.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 活动列表第 pageIndex 页 (条件以 " and " 起首)，总笔数填入 recordCount
        /// </summary>
        public DataTable GetList(int pageIndex, string strSort, string empNo, string strWhere, ref int recordCount)
        {
            // If the PageSize setting is missing or converts to 0, the DefaultPageSize appSetting
            // is used instead.
            SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfoEnum.PageSize);
            int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
            return dal.GetList(pageIndex, size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size, strSort, empNo, strWhere, out recordCount);
        }

        /// <summary>
        /// 删除活动 (及其成员与提醒)
        /// </summary>
        public bool Delete(string key)
        {
            return dal.Delete(key);
        }

        /// <summary>
        /// 同上，总笔数带回 recordCount (关联记录的活动列表 RelateActivityList)；列表本不按员工筛选 (与员工的关系在 EMP_REL、CUST_REL)，
        /// relateAll 时亦然
        /// </summary>
        public DataTable GetList(int pageIndex, string strSort, string empNo, string strWhere, out int recordCount, bool relateAll)
        {
            // recordCount is an out parameter here, so it must be assigned before being passed by
            // ref to the other overload, which then overwrites it.
            recordCount = 0;
            return GetList(pageIndex, strSort, empNo, strWhere, ref recordCount);
        }

        /// <summary>
        /// 提醒窗口打开活动时去掉其提醒 (rmdType 为提醒的类别，1 活动)
        /// </summary>
        public void RemoveRemind(string actKey, string rmdType, string empNo)
        {
            // An empty rmdType falls back to 1, the activity reminder type.
            dal.RemoveRemind(actKey, string.IsNullOrEmpty(rmdType) ? 1 : Method.FixToInt(rmdType));
        }
        /// <summary>
        /// 员工与活动负责人的关系：是负责人本人时为 1，否则为 0
        /// </summary>
        public int GetEmpRel(string assignNo, string empNo)
        {
            // Returns 0 when assignNo is null or empty, even if empNo is empty too.
            return !string.IsNullOrEmpty(assignNo) && assignNo == empNo ? 1 : 0;
        }
        /// <summary>
        /// 活动指派给别人时，以邮件通知负责人 (负责人有改变时也通知原负责人) 与建立人；经公司发信服务器
        /// </summary>
        public void SendEmailToAssignNo(string assignNo, string originalAssignNo, string createBy, Activity model)
        {
            // The new assignee and the creator are always listed. The previous assignee is added
            // only when there was one and it differs from the new one.
            List<string> empNos = new List<string> { assignNo, createBy };
            if (!string.IsNullOrEmpty(originalAssignNo) && originalAssignNo != assignNo)
            {
                empNos.Add(originalAssignNo);
            }
            EmployeeBL empBl = new EmployeeBL();
            string title = MutiLanguageHelper.GetMutillanguage("SalesBehavior_ActivityInfo") + " " + model.ActSubject;
            // Key, subject and description are HTML-encoded because the body is HTML joined by a
            // br tag.
            string content = System.Web.HttpUtility.HtmlEncode(model.ActKey + " " + model.ActSubject) + "<br/>" + System.Web.HttpUtility.HtmlEncode(model.ActDescription);
            // Distinct sends one mail per person, for example when the creator is also the
            // assignee. Empty numbers and employees without an email address are skipped.
            foreach (string empNo in empNos.Distinct())
            {
                EMPLOYEE emp = string.IsNullOrEmpty(empNo) ? null : empBl.GetModel(empNo);
                if (emp != null && !string.IsNullOrEmpty(emp.EMP_EMAIL))
                {
                    SetRemidMsgBL.SendMail(emp.EMP_EMAIL, title, content);
                }
            }
        }

        /// <summary>
        /// 最新的三个活动 (条件以 " and " 起首)：编号、主题、计划开始、建立时间、客户
        /// </summary>
        public DataTable GetTopList(string strWhere)
        {
            return dal.GetTopList(strWhere);
        }
    }
}
