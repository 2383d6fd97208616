/*
 * Business layer for yearly sales goals of employees and teams. Most methods forward to
 * SalesGoalDAL. The two dashboard methods query goals, sales and reference counts over several
 * date ranges, derive pace figures in memory, and return a DataSet whose tables are named Table,
 * Table1 and so on, in order. GetMonthSummary holds the month pace arithmetic that both dashboards
 * share.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.CRMSetting;
using Lorrolio.CRMS.Entities.SalesBehavior;

namespace Lorrolio.CRMS.BLL.CRMSetting
{
    /// <summary>
    /// 业务逻辑类 SalesGoalBL (年度销售目标：员工、团队)
    /// </summary>
    public class SalesGoalBL
    {
        private readonly SalesGoalDAL dal = new SalesGoalDAL();

        /// <summary>
        /// 登录员工是否已为 empNo (自己、下属员工或下属团队) 设定了 year 年的目标
        /// </summary>
        /// <param name="currentLoginEmpId">登录员工的编号</param>
        /// <param name="empNo">员工编号或团队编号</param>
        /// <param name="year">年</param>
        public bool Exists(int currentLoginEmpId, string empNo, int year)
        {
            // The login employee ID is passed to the data layer as a string.
            return dal.Exists(currentLoginEmpId.ToString(), empNo, year);
        }

        /// <summary>
        /// 员工本月的目标统计 (一笔)：EMP_NAME, SGD_GOAL_AMT, SALES_AMT, REMAIN, REMAIN_DAYS, RUNRATE (按已过天数推算的全月销售),
        /// SCHEDULED (按已过天数应达成的目标), MONTH_EXCESS (超出应达成的金额), MONTH_EXCESS_PERCENT
        /// </summary>
        private DataTable GetMonthSummary(string empNo, DateTime day)
        {
            // The range covers the whole month: from its first day up to the first day of the next
            // month.
            DateTime monthStart = new DateTime(day.Year, day.Month, 1);
            // The second argument 1 is the goal type for an employee. In the team loop, that same
            // argument carries each row's SHOW_TYPE.
            DataTable dt = dal.GetGoalAndSales(empNo, 1, day.Year, day.Month, day.Month, monthStart, monthStart.AddMonths(1));
            dt.Columns.Add("EMP_NAME", typeof(string));
            dt.Columns.Add("REMAIN", typeof(decimal));
            dt.Columns.Add("REMAIN_DAYS", typeof(int));
            dt.Columns.Add("RUNRATE", typeof(decimal));
            dt.Columns.Add("SCHEDULED", typeof(decimal));
            dt.Columns.Add("MONTH_EXCESS", typeof(decimal));
            dt.Columns.Add("MONTH_EXCESS_PERCENT", typeof(decimal));
            // Only the first row is read, so the query must return at least one row.
            DataRow dr = dt.Rows[0];
            dr["EMP_NAME"] = Method.GetEmpNameByID(empNo);
            decimal goal = Convert.ToDecimal(dr["SGD_GOAL_AMT"]);
            decimal sales = Convert.ToDecimal(dr["SALES_AMT"]);
            int days = DateTime.DaysInMonth(day.Year, day.Month);
            // Pace is linear over the days of the month. Example: goal 3000, sales 1200, day 10 of
            // a 30-day month gives SCHEDULED 1000, REMAIN 1800, REMAIN_DAYS 20, RUNRATE 3600,
            // MONTH_EXCESS 200 and MONTH_EXCESS_PERCENT 20.
            decimal scheduled = goal * day.Day / days;
            dr["REMAIN"] = goal - sales;
            dr["REMAIN_DAYS"] = days - day.Day;
            // day.Day is at least 1, so this division never divides by zero.
            dr["RUNRATE"] = sales / day.Day * days;
            dr["SCHEDULED"] = scheduled;
            dr["MONTH_EXCESS"] = sales - scheduled;
            // A zero goal makes scheduled 0, and the percentage is then reported as 0 instead of
            // dividing.
            dr["MONTH_EXCESS_PERCENT"] = scheduled == 0 ? 0 : (sales - scheduled) / scheduled * 100;
            return dt;
        }

        /// <summary>
        /// 依次放入 DataSet (表名 Table、Table1、Table2 ...)
        /// </summary>
        private static void AddTable(DataSet ds, DataTable dt)
        {
            // The table count is read before Add, so names run Table, Table1, Table2, matching the
            // indexes in the method comments.
            dt.TableName = ds.Tables.Count == 0 ? "Table" : "Table" + ds.Tables.Count;
            ds.Tables.Add(dt);
        }

        /// <summary>
        /// 个人主页的销售目标与销售参考：
        /// 0 本月统计 (见 GetMonthSummary)；1-4 本月、本季、本半年、本年的目标与实绩 (SGD_GOAL_AMT, SALES_AMT)；
        /// 5-8 本年、本月、本周、今天的销售参考数 (各 5 笔 Num：沟通、销售机会、约会、新客户、成交订单)
        /// </summary>
        /// <param name="empNo">员工编号</param>
        public DataSet GetUserSalesGoalDetail(string empNo)
        {
            DateTime now = DateTime.Now;
            DateTime today = now.Date;
            DateTime yearStart = new DateTime(now.Year, 1, 1);
            // Quarter start month: month 5 gives (4 / 3) * 3 + 1 = 4, so the quarter covers months
            // 4 to 6.
            int quarterFrom = (now.Month - 1) / 3 * 3 + 1;
            int halfFrom = now.Month <= 6 ? 1 : 7;
            // Weeks start on Monday: Monday steps back 0 days and Sunday steps back 6.
            DateTime weekStart = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));

            DataSet ds = new DataSet();
            AddTable(ds, GetMonthSummary(empNo, now));
            // Table 1 is a copy of the month summary, because that table already holds the month
            // goal and sales. A copy is needed since a DataTable can belong to only one DataSet.
            AddTable(ds, ds.Tables[0].Copy());
            // For a quarter starting in month 4, the range runs from yearStart plus 3 months to
            // yearStart plus 6 months, the first day of the next quarter.
            AddTable(ds, dal.GetGoalAndSales(empNo, 1, now.Year, quarterFrom, quarterFrom + 2, yearStart.AddMonths(quarterFrom - 1), yearStart.AddMonths(quarterFrom + 2)));
            AddTable(ds, dal.GetGoalAndSales(empNo, 1, now.Year, halfFrom, halfFrom + 5, yearStart.AddMonths(halfFrom - 1), yearStart.AddMonths(halfFrom + 5)));
            AddTable(ds, dal.GetGoalAndSales(empNo, 1, now.Year, 1, 12, yearStart, yearStart.AddYears(1)));
            // Reference counts for year, month, week and day, each passed as a period start and
            // the start of the following period.
            AddTable(ds, dal.GetReferenceCounts(empNo, yearStart, yearStart.AddYears(1)));
            AddTable(ds, dal.GetReferenceCounts(empNo, yearStart.AddMonths(now.Month - 1), yearStart.AddMonths(now.Month)));
            AddTable(ds, dal.GetReferenceCounts(empNo, weekStart, weekStart.AddDays(7)));
            AddTable(ds, dal.GetReferenceCounts(empNo, today, today.AddDays(1)));
            return ds;
        }

        /// <summary>
        /// 员工与其下属的本月销售目标统计：
        /// 0 员工本人 (见 GetMonthSummary)；1 他为下属员工 (SHOW_TYPE 1) 与下属团队 (SHOW_TYPE 2) 所设的目标，
        /// 每笔 SGO_EMP_NO, EMP_NAME, SHOW_TYPE, SGD_GOAL_AMT, SALES_AMT, RUNRATE, TRACKING (实绩占应达成目标的百分比)
        /// </summary>
        /// <param name="empNo">员工编号</param>
        /// <param name="year">年，-1 为今年</param>
        public DataSet GetUserTeamSalesGoalDetail(string empNo, int year)
        {
            DateTime now = DateTime.Now;
            // For year -1, 0 or the current year, now is used. Any other year keeps today's month
            // and day, clamped to that month's length, so day 29 in a 28-day February becomes 28.
            DateTime day = year <= 0 || year == now.Year ? now
                : new DateTime(year, now.Month, Math.Min(now.Day, DateTime.DaysInMonth(year, now.Month)));
            DateTime monthStart = new DateTime(day.Year, day.Month, 1);
            int days = DateTime.DaysInMonth(day.Year, day.Month);

            DataTable team = dal.GetTeamGoals(empNo, day.Year);
            team.Columns.Add("SGD_GOAL_AMT", typeof(decimal));
            team.Columns.Add("SALES_AMT", typeof(decimal));
            team.Columns.Add("RUNRATE", typeof(decimal));
            team.Columns.Add("TRACKING", typeof(decimal));
            foreach (DataRow dr in team.Rows)
            {
                // Each subordinate row gets its own month query, with its SHOW_TYPE telling an
                // employee from a team.
                DataRow amt = dal.GetGoalAndSales(dr["SGO_EMP_NO"].ToString(), Convert.ToInt32(dr["SHOW_TYPE"]), day.Year, day.Month, day.Month,
                    monthStart, monthStart.AddMonths(1)).Rows[0];
                decimal goal = Convert.ToDecimal(amt["SGD_GOAL_AMT"]);
                decimal sales = Convert.ToDecimal(amt["SALES_AMT"]);
                decimal scheduled = goal * day.Day / days;
                dr["SGD_GOAL_AMT"] = goal;
                dr["SALES_AMT"] = sales;
                dr["RUNRATE"] = sales / day.Day * days;
                // TRACKING is sales as a percentage of the scheduled amount: 1200 against 1000
                // gives 120. It is 0 when there is no goal.
                dr["TRACKING"] = scheduled == 0 ? 0 : sales / scheduled * 100;
            }

            DataSet ds = new DataSet();
            // The owner's summary uses the same adjusted day, so both tables describe the same
            // month.
            AddTable(ds, GetMonthSummary(empNo, day));
            AddTable(ds, team);
            return ds;
        }

        /// <summary>
        /// 新目标的 12 个月 (SGD_KEY 0、SGD_MONTH 1-12、SGD_GOAL_AMT 0、SGD_REMARK 空)
        /// </summary>
        public DataTable InitSalesGoalDetail()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("SGD_KEY", typeof(int));
            dt.Columns.Add("SGD_MONTH", typeof(int));
            dt.Columns.Add("SGD_GOAL_AMT", typeof(decimal));
            dt.Columns.Add("SGD_REMARK", typeof(string));
            for (int month = 1; month <= 12; month++)
            {
                dt.Rows.Add(0, month, 0m, "");
            }
            return dt;
        }

        /// <summary>
        /// 按编号取目标 (连同员工姓名)，没有时返回null
        /// </summary>
        public SalesGoal GetModel(int sgoKey)
        {
            return dal.GetModel(sgoKey);
        }

        /// <summary>
        /// 目标的各月金额 (SGD_KEY, SGD_MONTH, SGD_GOAL_AMT, SGD_REMARK)，按月
        /// </summary>
        public DataTable GetDetails(int sgoKey)
        {
            return dal.GetDetails(sgoKey);
        }

        /// <summary>
        /// 新增目标与其各月金额，返回其编号
        /// </summary>
        public int Add(SalesGoal model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 更新目标的员工与各月金额
        /// </summary>
        public void Update(SalesGoal model)
        {
            dal.Update(model);
        }

        /// <summary>
        /// 目标列表第 pageIndex 页 (SGO_KEY, SGO_EMP_NO, EMP_NAME, SGO_GOAL_YEAR, 目标 TARGET_AMT, 已完成 COMPLETED_AMT, 未完成 UNCOMPLETED_AMT)：
        /// empNo 设定的或为他设定的员工目标；strWhere 以 " and " 接在条件后
        /// </summary>
        public DataTable GetList(int pageIndex, string strWhere, string strSort, out int recordCount, string empNo)
        {
            // The page size is read from settings again on every call.
            return dal.GetList(pageIndex, ListPageSize, strWhere, strSort, out recordCount, empNo);
        }

        /// <summary>
        /// 删除目标与其各月金额
        /// </summary>
        public bool Delete(int sgoKey)
        {
            return dal.Delete(sgoKey);
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                Lorrolio.CRMS.Entities.SystemSetting.SysInfo info = new SystemSetting.SysInfoBL().Select((int)Lorrolio.CRMS.Entities.ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                // A missing setting, or one converting to 0, falls back to the DefaultPageSize
                // appSetting.
                return size == 0 ? Method.FixToInt(System.Configuration.ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }
    }
}
