/*
 * Question list logic. GetCondition turns a user's custom query values into an SQL fragment and
 * stores it back on the UserQuery. GetList passes such a fragment, the page index and the
 * configured page size to SalesCustQuestionDAL. The page size is read from SYS_INFO on every list
 * call, and single-record reads and writes pass through unchanged.
 */
using System.Configuration;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 SalesCustQuestionBL (客户需求 SALES_CUST_QUESTION；本命名空间的 SalesCustQuestion 是旧版的业务类，实体在 Entities)
    /// </summary>
    public class SalesCustQuestionBL
    {
        private readonly SalesCustQuestionDAL dal = new SalesCustQuestionDAL();

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (需求模块 92 的可查询列：6145 主题、6146 客户名称、6147 记录人)
        /// </summary>
        public void GetCondition(UserQuery userQuery, int moduleId)
        {
            // Each non-empty value adds one " AND ... LIKE N'%value%'" clause, so the fragment
            // starts with AND and must follow an existing condition. With no details, or only
            // empty values, it is an empty string.
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Single quotes are doubled so the value stays inside the literal: for column
                    // 6146, A'B gives " AND c.CUS_NM_LINE LIKE N'%A''B%'". Column IDs other than
                    // the three cases add nothing, and UQ_WhereString is replaced on every call.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 6145:
                            where.Append(" AND q.SCQ_QUEST_TITLE LIKE N'%" + value + "%'");
                            break;
                        case 6146:
                            where.Append(" AND c.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                        case 6147:
                            where.Append(" AND e.EMP_NAME LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 需求列表第 pageIndex 页 (strWhere 以 " and " 起首；q 需求、c 客户、SR 商机、e 记录人)，总笔数带回 recordCount
        /// </summary>
        public DataTable GetList(int pageIndex, string strWhere, string strSort, out int recordCount, string empNo)
        {
            return dal.GetList(pageIndex, ListPageSize, strWhere, strSort, out recordCount, empNo);
        }

        /// <summary>
        /// 按编号取需求，没有时返回null
        /// </summary>
        public Entities.SalesCustQuestion GetModel(string key)
        {
            return dal.GetModel(key);
        }

        /// <summary>
        /// 删除需求与其附件记录
        /// </summary>
        public bool Delete(string key)
        {
            return dal.Delete(key);
        }

        public bool Add(Entities.SalesCustQuestion model)
        {
            return dal.Add(model);
        }

        public bool Update(Entities.SalesCustQuestion model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                // Re-read on each access. A missing record, or a value that FixToInt turns into 0,
                // falls back to the DefaultPageSize app setting. For example, Sys_Value "20" gives
                // 20, and an absent record with DefaultPageSize "15" gives 15.
                SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }
    }
}
