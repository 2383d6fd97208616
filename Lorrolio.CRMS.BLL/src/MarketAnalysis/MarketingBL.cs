/*
 * Business layer for marketing activities, delegating loads, saves, status changes and the
 * automatic close of ended activities to MarketingDA. Add and Update share Save, told apart by its
 * insert flag. GetCondition builds an AND-prefixed filter from custom-query values into
 * UQ_WhereString. The two GetList overloads page with the list screen's page size; one passes a
 * join table and the other an empty one.
 */
using System.Configuration;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.MarketAnalysis.Marketing;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.MarketAnalysis
{
    /// <summary>
    /// 业务逻辑类 MarketingBL (营销活动 MARKETING，模块 19)
    /// </summary>
    public class MarketingBL
    {
        private readonly MarketingDA dal = new MarketingDA();

        /// <summary>
        /// 按市场活动编号取营销活动，没有时返回null
        /// </summary>
        public Entities.MarketAnalysis.Marketing GetModel(string key)
        {
            return dal.GetModel(key);
        }

        public bool Add(Entities.MarketAnalysis.Marketing model)
        {
            // true selects insert; Update passes false to the same Save.
            return dal.Save(model, true);
        }

        public bool Update(Entities.MarketAnalysis.Marketing model)
        {
            return dal.Save(model, false);
        }

        /// <summary>
        /// Activity status and audit status are written by separate data access calls, and status
        /// is passed on without any range check here.
        /// </summary>
        public bool UpdateStatus(string key, int status)
        {
            return dal.UpdateStatus(key, status);
        }

        public bool UpdateAuditStatus(string key, int status)
        {
            return dal.UpdateAuditStatus(key, status);
        }

        public bool Delete(string key)
        {
            return dal.Delete(key);
        }

        /// <summary>
        /// 结束日期已过的营销活动自动置为完成
        /// </summary>
        public void AutoEnd()
        {
            dal.AutoEnd();
        }

        /// <summary>
        /// 审核中而审批单已不通过的营销活动
        /// </summary>
        public DataTable GetMarketActivities()
        {
            return dal.GetMarketActivities();
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (营销活动模块的可查询列：1901 活动名称、1902 活动编号)
        /// </summary>
        public void GetCondition(ref UserQuery userQuery, int moduleId)
        {
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    // Blank values add nothing, so a query with no values leaves an empty filter.
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Single quotes are doubled so the value stays inside the N'...' literal; e.g.
                    // a'b becomes a''b.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 1901:
                            where.Append(" AND MKT_NAME LIKE N'%" + value + "%'");
                            break;
                        // The activity number is matched with LIKE as well, so a partial number
                        // also matches.
                        case 1902:
                            where.Append(" AND MKT_KEY LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            // Always overwritten, even when no condition applied.
            userQuery.UQ_WhereString = where.ToString();
        }

        public DataTable GetList(int pageIndex, string strWhere, string strSort, ref int recordCount, string joinTable)
        {
            // The ref recordCount is handed on as an out argument, so the data access call must
            // assign it and its value on entry is not used.
            return dal.GetList(pageIndex, ListPageSize, strWhere, strSort, out recordCount, joinTable);
        }

        public DataTable GetList(int pageIndex, string strWhere, string strSort, out int recordCount)
        {
            // Same query with an empty join table.
            return dal.GetList(pageIndex, ListPageSize, strWhere, strSort, out recordCount, "");
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                // SysInfo is read on every access; a missing record or a value converting to 0
                // falls back to appSettings DefaultPageSize.
                SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }
    }
}
