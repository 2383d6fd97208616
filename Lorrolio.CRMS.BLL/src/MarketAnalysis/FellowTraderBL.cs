/*
 * Business layer for competitor records and their links, products and strategies, delegating
 * almost everything to FellowTraderDA. Add and Update share one Save call, told apart by its
 * insert flag. GetCondition turns a custom query's column values into an AND-prefixed filter
 * fragment stored back on the UserQuery. GetList takes a where string and pages with the list
 * screen's page size.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.MarketAnalysis;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.MarketAnalysis
{
    /// <summary>
    /// 业务逻辑类 FellowTraderBL (竞争对手 RIVALIFO，模块 40040)
    /// </summary>
    public class FellowTraderBL
    {
        private readonly FellowTraderDA dal = new FellowTraderDA();

        public FellowTrader GetModel(string key)
        {
            return dal.GetModel(key);
        }

        public List<FellowTraderLink> GetLinkList(string key)
        {
            return dal.GetLinkList(key);
        }

        public List<FellowTraderProd> GetProdList(string key)
        {
            return dal.GetProdList(key);
        }

        public List<FellowTraderPloy> GetPloyList(string key)
        {
            return dal.GetPloyList(key);
        }

        public bool Add(FellowTrader model)
        {
            // true selects insert; Update passes false to the same Save.
            return dal.Save(model, true);
        }

        public bool Update(FellowTrader model)
        {
            return dal.Save(model, false);
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (竞争对手模块的可查询列：4004001 名称、4004002 负责人)
        /// </summary>
        public void GetCondition(ref UserQuery userQuery, int moduleId)
        {
            // Each filled condition adds its own leading AND, so the result is either empty or
            // starts with " AND " and can only be appended after another condition.
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    // Blank values add nothing, so a query with no values leaves UQ_WhereString
                    // empty.
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Single quotes are doubled so the value stays inside the N'...' literal; e.g.
                    // a'b becomes a''b.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    // Column IDs other than these two add nothing to the filter.
                    switch (detail.UQD_ColumnID)
                    {
                        case 4004001:
                            where.Append(" AND RIVA_NAME LIKE N'%" + value + "%'");
                            break;
                        case 4004002:
                            where.Append(" AND RIVA_PRINCIPAL LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            // UQ_WhereString is always overwritten, even when no condition applies.
            userQuery.UQ_WhereString = where.ToString();
        }

        public DataTable GetList(int pageIndex, string strWhere, string strSort, ref int recordCount)
        {
            // Page size comes from ListPageSize, which is re-read on each call.
            return dal.GetList(pageIndex, ListPageSize, strWhere, strSort, ref recordCount);
        }

        public void Delete(string key)
        {
            dal.Delete(key);
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                // SysInfo is looked up first; when it yields 0 or has no record, appSettings
                // DefaultPageSize is used.
                SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }
    }
}
