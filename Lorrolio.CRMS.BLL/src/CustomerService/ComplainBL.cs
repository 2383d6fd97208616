/*
 * Business layer for complaints. GetCondition converts user query details into an " AND ..."
 * filter on COMPLAINT alias C and stores it on the query, and callers pass that filter to
 * Get_CLP_List. The other methods forward to one shared ComplainDA, which also builds the
 * Complaint entity.
 */
using System.Data;
using System.Text;
using Lorrolio.CRMS.DAL.CustomerService;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerService;

namespace Lorrolio.CRMS.BLL.CustomerService
{
    /// <summary>
    /// 业务逻辑类 ComplainBL (投诉)
    /// </summary>
    public class ComplainBL
    {
        private readonly ComplainDA dal = new ComplainDA();

        /// <summary>
        /// 投诉对象(部门)名称列表 (DEPT_ID, LAN_ID, LAN_VALUE)
        /// </summary>
        /// <param name="strWhere">以 " AND ..." 起首、对 L.LAN_ID / L.LAN_VALUE 的条件</param>
        public DataTable GetObjList(string strWhere)
        {
            return dal.GetObjList(strWhere);
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (投诉列表模块 22 的可查询列 2201 投诉编号、2202 客户名称、2203 投诉主题，
        /// 选择投诉模块 20020 的 2211、2212、2213 同此)
        /// </summary>
        public void GetCondition(UserQuery userQuery, int moduleId)
        {
            // The builder starts empty, so UQ_WhereString is cleared even when no detail has a
            // value.
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    // Empty values are skipped, so fields the user left blank do not narrow the
                    // list.
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Doubling quotes keeps the value inside one N'...' literal. Example: O'Hara
                    // becomes N'%O''Hara%'.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    // Each pair of ids, list module and picker module, targets the same C column.
                    // Ids not listed here add no condition.
                    switch (detail.UQD_ColumnID)
                    {
                        case 2201:
                        case 2211:
                            where.Append(" AND C.CLP_KEY LIKE N'%" + value + "%'");
                            break;
                        case 2202:
                        case 2212:
                            where.Append(" AND C.CLP_CUST_NAME LIKE N'%" + value + "%'");
                            break;
                        case 2203:
                        case 2213:
                            where.Append(" AND C.CLP_SUBJECT LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            // Each appended piece starts with " AND", so the result can follow a base WHERE clause
            // directly.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 投诉列表第 pageIndex 页
        /// </summary>
        /// <param name="strWhere">以 " AND ..." 起首、对 COMPLAINT (别名 C) 的条件</param>
        /// <param name="strFields">两处调用都传空</param>
        /// <param name="strJoin">排序或客制查询所需的 JOIN</param>
        /// <param name="strSort">排序栏位与方向</param>
        public DataTable Get_CLP_List(int pageSize, int pageIndex, ref int recordCount, string strWhere, string strFields, string strJoin, string strSort)
        {
            // The paging values, strWhere, strJoin and strSort reach ComplainDA in that order.
            // recordCount comes back by reference as the total for all pages.
            return dal.Get_CLP_List(pageSize, pageIndex, ref recordCount, strWhere, strJoin, strSort);
        }

        /// <summary>
        /// 按编号取投诉，没有时返回null
        /// </summary>
        public Complaint GetModel(string clpKey)
        {
            return dal.GetModel(clpKey);
        }

        public bool Add(Complaint model)
        {
            return dal.Add(model);
        }

        public bool Update(Complaint model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 只改投诉的状态 (结案、重新开启)
        /// </summary>
        public bool UpdateStatus(Complaint model)
        {
            return dal.UpdateStatus(model);
        }

        /// <summary>
        /// 删除投诉及其处理记录
        /// </summary>
        public bool Delete(string clpKey)
        {
            return dal.Delete(clpKey);
        }

        /// <summary>
        /// 客户投诉报表 (Reports/CustComplaintList)
        /// </summary>
        public DataTable GetComplaintList(string strWhere, string strSort)
        {
            // strWhere and strSort are placed into the report query by the DA.
            return dal.GetComplaintList(strWhere, strSort);
        }
    }
}
