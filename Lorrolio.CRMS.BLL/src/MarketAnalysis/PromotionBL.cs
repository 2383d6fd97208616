/*
 * Business layer for product promotions. It maps promotion rows to the Promotion entity and turns
 * the screen's product list and customer-group table into the flat tables PromotionDA saves. It
 * also drives the test, execute and finish steps per customer group. GetPromotionCustGroup
 * rebuilds the screen's customer-group table from stored rows, and CustGroupTable reads that
 * layout back by position, so the two must keep matching columns. Cross-sell prompts are read,
 * status-checked and updated here, and GetPromotionReport combines per-group sales with prompt
 * counts into contact and close rates.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.MarketAnalysis.Promotion;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.MarketAnalysis
{
    /// <summary>
    /// 业务逻辑类 PromotionBL (产品推广 PROMOTION，客制查询模块 ConstUtil.MODULE_ID.MARKETANALYSIS_PROMOTION)
    /// </summary>
    public class PromotionBL
    {
        private readonly PromotionDA dal = new PromotionDA();

        /// <summary>
        /// 按编号取推广，没有时返回 null
        /// </summary>
        public Entities.MarketAnalysis.Promotion GetPromotionByID(int promotionID)
        {
            // Only the first row is used; a null table or no rows means no such promotion.
            DataTable dt = dal.GetPromoMasterData(promotionID);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            Entities.MarketAnalysis.Promotion model = new Entities.MarketAnalysis.Promotion();
            // PRO_PROM_ID and PRO_STAT_CD go through Convert.ToInt32, which throws on DBNull, so
            // both must hold values; the nullable date columns become null instead.
            model.PRO_PROM_ID = Convert.ToInt32(row["PRO_PROM_ID"]);
            model.PRO_PROM_NM = row["PRO_PROM_NM"].ToString();
            model.PRO_START_DT = row["PRO_START_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["PRO_START_DT"]);
            model.PRO_END_DT = row["PRO_END_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["PRO_END_DT"]);
            model.PRO_STAT_CD = Convert.ToInt32(row["PRO_STAT_CD"]);
            model.PRO_PROMOTION_DESC = row["PRO_PROMOTION_DESC"].ToString();
            // A null flag reads as not a test promotion.
            model.PRO_TEST_FG = row["PRO_TEST_FG"] != DBNull.Value && Convert.ToBoolean(row["PRO_TEST_FG"]);
            model.PRO_EXEC_DT = row["PRO_EXEC_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["PRO_EXEC_DT"]);
            model.PRO_EXEC_END_DT = row["PRO_EXEC_END_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["PRO_EXEC_END_DT"]);
            return model;
        }

        /// <summary>
        /// 删除新建状态的推广及其产品、客户群
        /// </summary>
        public bool Delete(int promotionID)
        {
            return dal.DeletePromotion(promotionID.ToString());
        }

        /// <summary>
        /// 到期的执行中推广置为已完成
        /// </summary>
        public void AutoEnd()
        {
            dal.AutoFinishPromotion();
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (推广模块的可查询列：4002001 推广名称)
        /// </summary>
        public void GetCondition(ref UserQuery userQuery, int moduleId)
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
                    // Single quotes are doubled so the value stays inside the N'...' literal.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        // Only the promotion name is searchable; other column IDs add nothing.
                        case 4002001:
                            where.Append(" AND PRO_PROM_NM LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            // Always overwritten, so a query with no values clears any earlier filter.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 推广列表第 pageIndex 页 (where 为整个 WHERE 子句)
        /// </summary>
        public DataTable Search(int pageIndex, string where, string order, ref int recordCount)
        {
            // The ref recordCount is handed on as an out argument, so the data access call assigns
            // it and its value on entry is ignored.
            return dal.Search(pageIndex, ListPageSize, where, order, out recordCount);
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
    
        /// <summary>
        /// 客户当前的交叉销售提示
        /// </summary>
        public DataTable GetXsellByCustKey(string custKey)
        {
            return dal.GetXsellByCustKey(custKey);
        }

        /// <summary>
        /// 交叉销售提示 xsellID 是否还可处理：1 仍开放，0 已不在，2 已关闭
        /// </summary>
        public int StatusChanged(int xsellID)
        {
            // A null result means the prompt no longer exists (0). Otherwise flag 0 maps to 1,
            // still open, and any other flag maps to 2, closed; e.g. flag 3 gives 2.
            object flag = dal.GetXsellFlag(xsellID);
            if (flag == null)
            {
                return 0;
            }
            return Method.FixToInt(flag) == 0 ? 1 : 2;
        }

        /// <summary>
        /// 交叉销售提示 xsellID 的处理结果 (状态、拒绝原因、备注)
        /// </summary>
        public bool UpdateXsell(int xsellID, int status, int? rejectReason, int version, string remarks, string empNo)
        {
            // A null rejectReason is sent as an empty string, and the fourth argument is always
            // empty.
            return dal.UpdateXsell(xsellID.ToString(), status.ToString(), rejectReason == null ? "" : rejectReason.ToString(), "", remarks);
        }

        /// <summary>
        /// 新建推广 (状态 0) 及其产品、客户群 (custGroups 为推广画面的客户群表：0 CustomerGroup、1 试做比例、3/4 试做起止日期、5 状态)，返回新编号，失败时 0
        /// </summary>
        public int Insert(string name, DateTime startDate, DateTime endDate, string desc, List<ProductListE> products, DataTable custGroups, string empNo, bool isTest)
        {
            // isTest becomes 1 or 0, and the dates are sent as DateTime.ToString() text, so their
            // format follows the current culture. Both child tables are built here from the screen
            // data.
            return dal.InsertPromoData(name, startDate.ToString(), endDate.ToString(), desc, isTest ? 1 : 0, empNo, ProductTable(products), CustGroupTable(custGroups, isTest));
        }

        /// <summary>
        /// 修改推广，重写其产品与客户群
        /// </summary>
        public bool Update(int promotionID, string name, DateTime startDate, DateTime endDate, string desc, List<ProductListE> products, DataTable custGroups, string empNo, bool isTest)
        {
            // Same conversions as Insert, applied to the existing promotionID.
            return dal.UpdatePromoData(promotionID, name, startDate.ToString(), endDate.ToString(), desc, isTest ? 1 : 0, empNo, ProductTable(products), CustGroupTable(custGroups, isTest));
        }

        /// <summary>
        /// 推广的产品
        /// </summary>
        public List<ProductListE> GetPromotionProduct(int promotionID)
        {
            List<ProductListE> list = new List<ProductListE>();
            ProductListBL productBL = new ProductListBL();
            // Each stored product code is reloaded through ProductListBL. Codes with no matching
            // product are dropped, so the list can be shorter than the stored rows.
            foreach (DataRow row in dal.GetPromoProdCodes(promotionID).Rows)
            {
                ProductListE prod = productBL.GetModel(row["PPD_PROD_CD"].ToString());
                if (prod != null)
                {
                    list.Add(prod);
                }
            }
            return list;
        }

        /// <summary>
        /// 推广的客户群，列与推广画面的客户群表相同
        /// </summary>
        public DataTable GetPromotionCustGroup(int promotionID)
        {
            DataTable data = new DataTable();
            // The first column holds the whole CustomerGroup object, which CustGroupTable later
            // casts back to read the key.
            data.Columns.Add(new DataColumn("CustGroup", typeof(Entities.MarketAnalysis.CustomerGroup)));
            data.Columns.Add("TestPercent");
            data.Columns.Add("TestQty");
            data.Columns.Add("StartDate");
            data.Columns.Add("EndDate");
            data.Columns.Add("TestStatusCD");
            data.Columns.Add("TestStatus");
            // Positions matter: CustGroupTable reads columns 0, 1, 3, 4 and 5 by index.
            data.Columns.Add("RowGuid");
            CustomerGroupBL groupBL = new CustomerGroupBL();
            foreach (DataRow row in dal.GetPromoCustGroup(promotionID).Rows)
            {
                // Rows without a group key, or whose group no longer loads, are skipped.
                if (row["PCGR_GRP_KEY"] == DBNull.Value)
                {
                    continue;
                }
                Entities.MarketAnalysis.CustomerGroup group = groupBL.GetCustomerGroupByID(Convert.ToInt32(row["PCGR_GRP_KEY"]));
                if (group == null)
                {
                    continue;
                }
                DataRow dr = data.NewRow();
                dr[0] = group;
                dr[1] = row["PCGR_TEST_PCT"];
                dr[2] = row["PCGR_TEST_CNT"];
                dr[3] = row["PCGR_TEST_SDT"];
                dr[4] = row["PCGR_TEST_EDT"];
                // Position 5 gets StatusValue as text and position 6 gets the status flag.
                // TestStatusCD therefore carries the code that CustGroupTable saves back as
                // StatusValue.
                dr[5] = row["StatusValue"].ToString();
                dr[6] = row["PCGR_STATUS_FLG"];
                // A fresh GUID per row on every load gives each row an identifier that is not
                // stored.
                dr[7] = Guid.NewGuid().ToString();
                data.Rows.Add(dr);
            }
            return data;
        }

        /// <summary>
        /// 推广中客户群的状态，客户群不在推广中时 -1
        /// </summary>
        public int GetTestStatus(int promotionID, int custGroupKey)
        {
            object status = dal.GetCustGroupStatus(promotionID, custGroupKey);
            // Both a missing row and a null status give -1.
            return status == null || status == DBNull.Value ? -1 : Convert.ToInt32(status);
        }

        /// <summary>
        /// 对客户群的前 testQty 个客户试做推广 (推广与客户群置为测试)
        /// </summary>
        public bool TestPromotion(int promotionID, int custGroupKey, DateTime startDate, DateTime endDate, int testQty, List<ProductListE> products)
        {
            // Keys and dates are passed as text, as in ExecutePromotion.
            return dal.TestPromotion(promotionID.ToString(), ProductTable(products), custGroupKey.ToString(), startDate.ToString(), endDate.ToString(), testQty);
        }

        /// <summary>
        /// 终止客户群的试做
        /// </summary>
        public bool StopTestPromotion(int promotionID, int custGroupKey)
        {
            return dal.StopTestPromotion(promotionID.ToString(), custGroupKey.ToString());
        }

        /// <summary>
        /// 对客户群执行推广 (推广置为执行中)
        /// </summary>
        public bool ExecutePromotion(int promotionID, int custGroupKey, DateTime startDate, DateTime endDate, List<ProductListE> products)
        {
            // The last argument is always empty here.
            return dal.ExecPromotion(promotionID.ToString(), ProductTable(products), custGroupKey.ToString(), startDate.ToString(), endDate.ToString(), string.Empty);
        }

        /// <summary>
        /// 终止推广 (推广置为已完成，执行中的客户群置为结束)
        /// </summary>
        public bool FinishPromotion(int promotionID)
        {
            // "0" is sent when no group is in status 2.
            string custGroupKey = "0";
            // If several groups are in status 2, the last one in row order is passed on; e.g.
            // groups 5 and 8 both executing give "8".
            foreach (DataRow row in dal.GetPromoCustGroup(promotionID).Rows)
            {
                if (row["StatusValue"] != DBNull.Value && Convert.ToInt32(row["StatusValue"]) == 2) // 客户群状态 2 执行中
                {
                    custGroupKey = row["PCGR_GRP_KEY"].ToString();
                }
            }
            return dal.FinishPromotion(promotionID.ToString(), custGroupKey);
        }

        /// <summary>
        /// 执行中的推广的结束日期与其交叉销售提示的有效期
        /// </summary>
        public bool UpdateXsellExpirationDate(int promotionID, DateTime endDate)
        {
            return dal.UpdateExePromoDate(promotionID.ToString(), endDate);
        }

        /// <summary>
        /// 客户群中得到推广的客户 (主联系人、负责业务员)
        /// </summary>
        public DataTable GetCustInProcess(int promotionID, int custGroupKey)
        {
            return dal.GetCustInProcess(promotionID, custGroupKey);
        }

        /// <summary>
        /// 推广效果：custGroups 为 "客户群;起始日期$结束日期" 以 ',' 分隔；每客户群一行：0 编号、1 名称、2 得到提示的客户数、
        /// 3 购买客户数、4 销售额、5 起始日期、6 结束日期、7 接触率 (已处理提示的客户 %)、8 成交率 (购买客户 %)
        /// </summary>
        public DataTable GetPromotionReport(string promotionID, string custGroups)
        {
            DataTable data = new DataTable();
            data.Columns.Add("CustGroupKey");
            data.Columns.Add("CustGroupName");
            data.Columns.Add("CustXsellCount", typeof(int));
            data.Columns.Add("BuyerCount", typeof(int));
            data.Columns.Add("SalesAmount", typeof(decimal));
            data.Columns.Add("StartDate", typeof(DateTime));
            data.Columns.Add("EndDate", typeof(DateTime));
            data.Columns.Add("JCL", typeof(double));
            data.Columns.Add("CJL", typeof(double));
            foreach (string item in custGroups.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string key = item.Split(';')[0];
                // Each entry must hold ';' and then '$'. key is the text before the first ';', and
                // the rest splits into start and end; e.g. "12;S$E" gives key 12, start S and end
                // E. An entry with no ';' makes Substring throw.
                string[] dates = item.Substring(key.Length + 1).Split('$');
                // Convert.ToDateTime parses with the current culture, so both dates must be in a
                // format it accepts.
                DateTime start = Convert.ToDateTime(dates[0]);
                DateTime end = Convert.ToDateTime(dates[1]);
                DataTable report = dal.PromoReport(promotionID, start, end, key);
                // Groups with no report row are left out of the result.
                if (report == null || report.Rows.Count == 0)
                {
                    continue;
                }
                // Prompt counts come from a separate query, and its first row must exist, or
                // Rows[0] throws.
                DataRow count = dal.GetXsellCount(Convert.ToInt32(promotionID), Convert.ToInt32(key)).Rows[0];
                int xsell = Method.FixToInt(count["XsellCount"]);
                int buyers = Method.FixToInt(report.Rows[0]["BuyerCount"]);
                DataRow dr = data.NewRow();
                dr[0] = key;
                dr[1] = report.Rows[0]["CustGroupName"];
                dr[2] = xsell;
                dr[3] = buyers;
                dr[4] = Method.FixToDec(report.Rows[0]["SalesAmount"]);
                dr[5] = start;
                dr[6] = end;
                // Contact rate is handled prompts over prompts as a percentage to two places; e.g.
                // 30 handled of 120 gives 25. Zero prompts gives 0 rather than dividing.
                dr[7] = xsell == 0 ? 0 : Math.Round(Method.FixToInt(count["HandledCount"]) * 100.0 / xsell, 2);
                // Close rate is buyers over prompted customers; e.g. 9 buyers of 120 gives 7.5.
                dr[8] = xsell == 0 ? 0 : Math.Round(buyers * 100.0 / xsell, 2);
                data.Rows.Add(dr);
            }
            return data;
        }

        /// <summary>
        /// 产品表 (PPD_PROD_CD 为产品编号)
        /// </summary>
        private static DataTable ProductTable(List<ProductListE> products)
        {
            // Builds one PPD_PROD_CD row per product number. An empty list gives an empty table,
            // and a null list throws in foreach.
            DataTable dt = new DataTable();
            dt.Columns.Add("PPD_PROD_CD");
            foreach (ProductListE prod in products)
            {
                dt.Rows.Add(prod.PROD_PROD_NO);
            }
            return dt;
        }

        /// <summary>
        /// 推广画面的客户群表转为 PROM_CUST_GRP_REL 的列
        /// </summary>
        private static DataTable CustGroupTable(DataTable custGroups, bool isTest)
        {
            DataTable dt = new DataTable();
            // Column order matches the values added below.
            dt.Columns.Add("PCGR_GRP_KEY", typeof(int));
            dt.Columns.Add("PCGR_TEST_FLG");
            dt.Columns.Add("StatusValue");
            dt.Columns.Add("PCGR_TEST_PCT");
            dt.Columns.Add("PCGR_TEST_SDT");
            dt.Columns.Add("PCGR_TEST_EDT");
            foreach (DataRow row in custGroups.Rows)
            {
                // row[0] must be a CustomerGroup, as GetPromotionCustGroup stores it, or the cast
                // throws. Every row gets the same test flag from isTest. Blank strings and DBNull
                // both become DBNull, and non-blank dates are parsed with Convert.ToDateTime.
                dt.Rows.Add(((Entities.MarketAnalysis.CustomerGroup)row[0]).CG_CUST_GRP_KEY, isTest ? "1" : "0",
                    row[5] == DBNull.Value || row[5].ToString() == "" ? (object)DBNull.Value : row[5],
                    row[1] == DBNull.Value || row[1].ToString() == "" ? (object)DBNull.Value : row[1],
                    row[3] == DBNull.Value || row[3].ToString() == "" ? (object)DBNull.Value : Convert.ToDateTime(row[3]),
                    row[4] == DBNull.Value || row[4].ToString() == "" ? (object)DBNull.Value : Convert.ToDateTime(row[4]));
            }
            return dt;
        }
}
}
