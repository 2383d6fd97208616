/*
 * Builds chart-ready DataTables for the customer and product analysis reports by running aggregate
 * SQL against the order, customer, product and complaint tables. Period reports (lost customers,
 * active customers, single-product quantity and amount) split the date range into intervals and
 * run one count or sum query per interval. Product reports run a single query that returns one row
 * per listed product. Every report table shares the Title/XTitle/XValue/YTitle/YValue layout, with
 * captions filled only on the first row, and period reports also carry each row's window bounds in
 * Cond1 and Cond2. Identifier lists given in strIn are turned into SQL parameters by BuildInList
 * before the private GetDataTable overload runs the query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using Lorrolio.CRMS.Common;
namespace Lorrolio.CRMS.DAL.MarketAnalysis.Reports
{
    /// <summary>
    /// Has no instance state of its own; every method works only through the shared static database
    /// helper, so any instance behaves the same.
    /// </summary>
    public class MIAReportsDA
    {
        #region 数据访问
        /// <summary>
        /// Static, so one helper obtained from SqlHelper.GetInstance serves every instance and
        /// every report query in this class.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();
        #endregion
        #region 客户磨损趋势报表
        /// <summary>
        /// 获取分析报表统计数据表
        /// </summary>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="Interval"></param>
        /// <param name="strIn">客户群标识串</param>
        /// <returns></returns>
        public DataTable GetRptCustLost(DateTime StartDate, DateTime EndDate, DateInterval Interval, double EachCycCnt, string strIn)
        {
            DataTable result = new DataTable();

            // Column layout shared by the period reports: Cond1 and Cond2 hold the bounds of the
            // row's time window, the title columns hold captions set on the first row only, XValue
            // is the period label and YValue the number found for that window.
            result.Columns.Add("Cond1", typeof(DateTime));
            result.Columns.Add("Cond2", typeof(DateTime));
            result.Columns.Add("Cond1Title", typeof(string));
            result.Columns.Add("Cond2Title", typeof(string));
            result.Columns.Add("Title", typeof(string));
            result.Columns.Add("XTitle", typeof(string));
            result.Columns.Add("XValue", typeof(string));
            result.Columns.Add("YTitle", typeof(string));
            result.Columns.Add("YValue", typeof(double));
            DateTime Condition1, Condition2;
            string IntervalName = DateTimeEx.GetDateIntervalName(Interval);
            // EndDate is moved one day later before measuring so the end day itself falls inside
            // the counted span; dateDiff is the number of intervals and so the number of rows, and
            // a value below 1 skips the loop and returns a table with columns but no rows.
            double dateDiff = Convert.ToDouble(DateTimeEx.DateDiff(Interval, StartDate, EndDate.AddDays(1)));
            string sql = string.Empty;

            for (double i = 1; i <= dateDiff; i++)
            {
                // Each row looks back over a window of EachCycCnt intervals that ends where period
                // i ends: with monthly intervals and EachCycCnt = 3, row 1 starts at StartDate
                // plus (1 − 3) = −2 months, and Condition2 is three months later minus one second,
                // which is the last second of the first month after StartDate.
                Condition1 = DateTimeEx.DateAdd(Interval, StartDate, i - EachCycCnt);
                // Subtracting one second keeps BETWEEN, which includes both ends, from matching
                // orders stamped at the exact instant that follows the window.
                Condition2 = DateTimeEx.DateAdd(Interval, Condition1, EachCycCnt).AddSeconds(-1);

                DataRow NewRow = result.NewRow();
                // Only the first row carries the report and axis captions; later rows leave these
                // columns null.
                if (i == 1) //第一行
                {
                    NewRow["Title"] = "客户磨损分析报表\r\n\n开始时间:" + StartDate.ToShortDateString() + "          结束时间:" + EndDate.ToShortDateString();
                    NewRow["Cond1Title"] = "开始时间";
                    NewRow["Cond2Title"] = "结束时间";
                    NewRow["XTitle"] = "数据周期";
                    NewRow["YTitle"] = "流失客户数量";
                }
                NewRow["Cond1"] = Condition1;
                NewRow["Cond2"] = Condition2;
                // The label is the 1-based period number followed by the interval's display name
                // from DateTimeEx.
                NewRow["XValue"] = "第" + i.ToString() + IntervalName;
                //Y轴值
                sql = "Select count(cust_key) as YValue from cust where cus_stat_cd=1 and cust_key not in " +
                       "(Select distinct ODMT_CUST_KEY from ordermast where ODMT_EFFICIENT_DT " +
                       " Between '" + Condition1.ToString("yyyy-MM-dd HH:mm:ss") + "' And '" + Condition2.ToString("yyyy-MM-dd HH:mm:ss") + "') and CUS_CLOSE_DT<'" + Condition1.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                // The query above counts a customer as lost when its status code is 1, it has no
                // order effective inside the window, and its CUS_CLOSE_DT is before the window
                // start. Window bounds are written into the SQL as text, while keys go through
                // parameters collected in a fresh list for each period, so numbering restarts at
                // @IN0 for every query.
                List<SqlParameter> prams = new List<SqlParameter>();
                // When a group string is given, customers are further limited to members of those
                // groups; BuildInList appends one parameter per key to prams and returns their
                // names for the IN list.
                if (!string.IsNullOrEmpty(strIn)) //如果客户群查询条件指定
                    sql = sql + " and cust_key in(select CGR_CUST_KEY from CUST_CUST_GRP_REL" +
                           " Where CGR_GRP_KEY IN (" + BuildInList(strIn, prams) + "))";
                // An aggregate query without GROUP BY returns one row even when nothing matches,
                // so Rows[0] is read directly.
                DataRow dataRow = GetDataTable(sql, prams.ToArray()).Rows[0];
                // COUNT does not yield NULL, but the DBNull check still maps a missing value to 0
                // so YValue is set to a number.
                if (!Convert.IsDBNull(dataRow["YValue"]))
                    NewRow["YValue"] = dataRow["YValue"];
                else
                    NewRow["YValue"] = 0;
                result.Rows.Add(NewRow);
            }
            return result;
        }
        #endregion

        #region 客户趋势分析报表
        /// <summary>
        /// 统计客户趋势报表数据
        /// </summary>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="Interval"></param>
        /// <param name="SearchType">类型</param>
        /// <param name="strIn">类型值</param>
        /// <returns></returns>
        public DataTable GetRptCustActive(DateTime StartDate, DateTime EndDate, DateInterval Interval,
            string SearchType, string strIn)
        {
            DataTable result = new DataTable();
            result.Columns.Add("Cond1", typeof(DateTime));
            result.Columns.Add("Cond2", typeof(DateTime));
            result.Columns.Add("Cond1Title", typeof(string));
            result.Columns.Add("Cond2Title", typeof(string));
            result.Columns.Add("Title", typeof(string));
            result.Columns.Add("XTitle", typeof(string));
            result.Columns.Add("XValue", typeof(string));
            result.Columns.Add("YTitle", typeof(string));
            result.Columns.Add("YValue", typeof(double));
            DateTime Condition1, Condition2;
            string IntervalName = DateTimeEx.GetDateIntervalName(Interval);
            double dateDiff = Convert.ToDouble(DateTimeEx.DateDiff(Interval, StartDate, EndDate.AddDays(1)));
            string sql = string.Empty;
            for (double i = 1; i <= dateDiff; i++)
            {
                // Unlike the lost-customer report, each window here is exactly one interval: row i
                // runs from StartDate plus i−1 intervals to one second before StartDate plus i
                // intervals.
                Condition1 = DateTimeEx.DateAdd(Interval, StartDate, i - 1);
                Condition2 = DateTimeEx.DateAdd(Interval, Condition1, 1).AddSeconds(-1);
                DataRow NewRow = result.NewRow();
                if (i == 1) //第一行
                {
                    NewRow["Title"] = "客户趋势分析报表\r\n\n开始时间:" + StartDate.ToShortDateString() + "          结束时间:" + EndDate.ToShortDateString();
                    NewRow["Cond1Title"] = "开始时间";
                    NewRow["Cond2Title"] = "结束时间";
                    NewRow["XTitle"] = "数据周期";
                    NewRow["YTitle"] = "活跃客户数量";
                }
                NewRow["Cond1"] = Condition1;
                NewRow["Cond2"] = Condition2;
                NewRow["XValue"] = "第" + i.ToString() + IntervalName;
                //Y轴值

                sql = "Select count(cust_key) as YValue from cust where cus_stat_cd=1 and " +
                       " cust_key in (Select distinct ODMT_CUST_KEY from ordermast where ODMT_EFFICIENT_DT " +
                       " Between '" + Condition1.ToString("yyyy-MM-dd HH:mm:ss") + "' And '" + Condition2.ToString("yyyy-MM-dd HH:mm:ss") + "')";
                // The query above counts customers with status code 1 that have at least one order
                // effective inside the window.
                List<SqlParameter> prams = new List<SqlParameter>();
                // SearchType decides how strIn is read: "CustGroup" treats it as group keys
                // resolved through CUST_CUST_GRP_REL and "Cust" as customer keys. Any other value,
                // like an empty strIn, adds no filter, so all active customers are counted.
                if (!string.IsNullOrEmpty(strIn))
                    if (SearchType == "CustGroup")
                        sql = sql + " and cust_key in(select CGR_CUST_KEY from CUST_CUST_GRP_REL" +
                               " Where CGR_GRP_KEY IN (" + BuildInList(strIn, prams) + "))";
                    else if (SearchType == "Cust")
                        sql = sql + " and cust_key in(" + BuildInList(strIn, prams) + ")";
                DataRow dataRow = GetDataTable(sql, prams.ToArray()).Rows[0];
                if (!Convert.IsDBNull(dataRow["YValue"]))
                    NewRow["YValue"] = dataRow["YValue"];
                else
                    //如果数据库里面统计出来的字段为null,其实应为0
                    NewRow["YValue"] = 0;
                result.Rows.Add(NewRow);
            }
            return result;
        }
        #endregion
        #region 获取表
        /// <summary>
        /// 获取表
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string strSQL)
        {
            // Runs strSQL exactly as given with no parameters, so the caller must supply a
            // complete statement; LoadData fills result through the ref argument.
            DataTable result = new DataTable();
            database.LoadData(strSQL, ref result);
            return result;
        }

        private DataTable GetDataTable(string strSQL, SqlParameter[] prams)
        {
            // Results are loaded into a DataSet table named "Result"; if the helper adds no table,
            // an empty DataTable is returned instead of null.
            DataSet ds = new DataSet();
            database.LoadData(CommandType.Text, strSQL, ds, "Result", prams);
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// 将标识串(逗号分隔的字符串或数字常量)转换为参数占位符列表
        /// </summary>
        private static string BuildInList(string strIn, List<SqlParameter> prams)
        {
            // Tokens are separated by commas or whitespace. A token starting with a quote,
            // optionally prefixed by N, is a string literal in which two quotes stand for one; any
            // other token must parse as a decimal. Example: N'A''B', 12 gives "@IN0,@IN1" with
            // @IN0 = "A'B" and @IN1 = 12.
            List<string> names = new List<string>();
            // A null strIn is treated as empty and yields no tokens.
            string text = strIn ?? string.Empty;
            int pos = 0;
            while (pos < text.Length)
            {
                char c = text[pos];
                // Separators are skipped one character at a time, so runs like ", ," or leading
                // and trailing spaces create no empty entries.
                if (char.IsWhiteSpace(c) || c == ',') { pos++; continue; }
                // An N directly followed by a quote is dropped and the quote is handled as the
                // start of a string literal; an N not followed by a quote falls to the number
                // branch and fails there.
                if ((c == 'N' || c == 'n') && pos + 1 < text.Length && text[pos + 1] == '\'') { pos++; c = '\''; }
                object value;
                if (c == '\'')
                {
                    StringBuilder item = new StringBuilder();
                    pos++;
                    while (true)
                    {
                        // Reaching the end of the text before a closing quote means the literal is
                        // unterminated, reported as ArgumentException.
                        if (pos >= text.Length) throw new ArgumentException("strIn");
                        if (text[pos] == '\'')
                        {
                            // A doubled quote inside the literal adds one quote character; a
                            // single quote closes the literal.
                            if (pos + 1 < text.Length && text[pos + 1] == '\'') { item.Append('\''); pos += 2; continue; }
                            pos++;
                            break;
                        }
                        item.Append(text[pos++]);
                    }
                    value = item.ToString();
                }
                else
                {
                    // A bare token runs until the next comma or whitespace, so "12abc" is one
                    // token and fails to parse, while "1 2" becomes two numbers.
                    int start = pos;
                    while (pos < text.Length && text[pos] != ',' && !char.IsWhiteSpace(text[pos])) pos++;
                    decimal number;
                    // Only an optional leading sign and a decimal point are accepted, read with
                    // the invariant culture, so "-3.5" parses while "1e3" or "$5" throws.
                    if (!decimal.TryParse(text.Substring(start, pos - start), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
                        throw new ArgumentException("strIn");
                    value = number;
                }
                // Names are numbered from prams.Count, so a list that already holds parameters
                // continues the numbering instead of reusing @IN0.
                string name = "@IN" + prams.Count.ToString(CultureInfo.InvariantCulture);
                prams.Add(new SqlParameter(name, value));
                names.Add(name);
            }
            // With no tokens the list becomes NULL, and IN (NULL) matches no row, so an empty or
            // blank strIn filters everything out.
            return names.Count > 0 ? string.Join(",", names) : "NULL";
        }
        #endregion
        #region 产品销售量分析报表
        /// <summary>
        /// 产品销售量总销售量报表
        /// </summary>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="strIn"></param>
        /// <returns></returns>
        public DataTable GetRptProductSalesQuantity(DateTime StartDate, DateTime EndDate, string strIn)
        {
            DataTable result = new DataTable();
            result.Columns.Add("Title", typeof(string));
            result.Columns.Add("XTitle", typeof(string));
            result.Columns.Add("XValue", typeof(string));
            result.Columns.Add("YTitle", typeof(string));
            result.Columns.Add("YValue", typeof(double));

            // Time of day is dropped from StartDate by round-tripping through its short date
            // string in the current culture.
            DateTime StartDate1 = Convert.ToDateTime(StartDate.ToShortDateString());
            // The upper bound is one day after EndDate less one second, so an EndDate at midnight
            // includes that whole day up to 23:59:59.
            DateTime EndDate1 = DateTimeEx.DateAdd(DateInterval.Day, EndDate, 1).AddSeconds(-1);
            string sql;
            List<SqlParameter> prams = new List<SqlParameter>();
            // Returns one row per product whose code is in strIn. The correlated subquery sums
            // ODIT_QTY over that product's order items whose order is effective in the range, and
            // gives NULL for a product with no such items. strIn always goes through BuildInList,
            // so an empty strIn returns no products.
            sql = "select prod_short_desc as XValue,(select sum(ODIT_QTY) " +
                   "from orderitem where odit_skno=prod_prod_cd and odit_no in " +
                   "(SELECT ODMT_NO FROM ORDERMAST WHERE ODMT_EFFICIENT_DT between '" + StartDate1.ToString("yyyy-MM-dd HH:mm:ss") + "' And '" + EndDate1.ToString("yyyy-MM-dd HH:mm:ss") + "')) YValue " +
                   "from product where prod_prod_cd in (" + BuildInList(strIn, prams) + ")";
            DataTable dt = GetDataTable(sql, prams.ToArray());

            //Y轴值
            int i = 1;
            // Captions are written only on the first output row via the i counter; if the query
            // returns no rows, the result table stays empty and no captions are set.
            foreach (DataRow dr in dt.Rows)
            {
                DataRow NewRow = result.NewRow();
                if (i == 1) //第一行
                {
                    NewRow["Title"] = "总销售量分析报表\r\n\n开始时间:" + StartDate.ToShortDateString() + "          结束时间:" + EndDate.ToShortDateString();
                    NewRow["XTitle"] = "产品名称";
                    NewRow["YTitle"] = "销售数量";
                }
                NewRow["XValue"] = dr["XValue"];
                // A NULL from the subquery means no sales in the range and is stored as 0.
                if (!Convert.IsDBNull(dr["YValue"]))
                    NewRow["YValue"] = dr["YValue"];
                else
                    NewRow["YValue"] = 0;
                result.Rows.Add(NewRow);
                i++;
            }
            return result;
        }
        /// <summary>
        /// 产品销售量总销售额报表
        /// </summary>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="strIn"></param>
        /// <returns></returns>
        public DataTable GetRptProductSaleroom(DateTime StartDate, DateTime EndDate, string strIn)
        {
            DataTable result = new DataTable();
            result.Columns.Add("Title", typeof(string));
            result.Columns.Add("XTitle", typeof(string));
            result.Columns.Add("XValue", typeof(string));
            result.Columns.Add("YTitle", typeof(string));
            result.Columns.Add("YValue", typeof(double));

            // Same bounds as the quantity report: from midnight of StartDate to one second before
            // the day after EndDate.
            DateTime StartDate1 = Convert.ToDateTime(StartDate.ToShortDateString());
            DateTime EndDate1 = DateTimeEx.DateAdd(DateInterval.Day, EndDate, 1).AddSeconds(-1);
            string sql;
            List<SqlParameter> prams = new List<SqlParameter>();
            // Same shape as the quantity report, but sums ODIT_STOT per product instead of
            // ODIT_QTY.
            sql = "select prod_short_desc as XValue,(select sum(ODIT_STOT) " +
                   "from orderitem where odit_skno=prod_prod_cd and odit_no in " +
                   "(SELECT ODMT_NO FROM ORDERMAST WHERE ODMT_EFFICIENT_DT between '" + StartDate1.ToString("yyyy-MM-dd HH:mm:ss") + "' And '" + EndDate1.ToString("yyyy-MM-dd HH:mm:ss") + "')) as YValue " +
                   "from product where prod_prod_cd in (" + BuildInList(strIn, prams) + ")";

            DataTable dt = GetDataTable(sql, prams.ToArray());
            //Y轴值
            int i = 1;
            foreach (DataRow dr in dt.Rows)
            {
                DataRow NewRow = result.NewRow();
                if (i == 1) //第一行
                {
                    NewRow["Title"] = "总销售额分析报表\r\n\n开始时间:" + StartDate.ToShortDateString() + "          结束时间:" + EndDate.ToShortDateString();
                    NewRow["XTitle"] = "产品名称";
                    NewRow["YTitle"] = "销售额";
                }
                NewRow["XValue"] = dr["XValue"];
                if (!Convert.IsDBNull(dr["YValue"]))
                    NewRow["YValue"] = dr["YValue"];
                else
                    NewRow["YValue"] = 0;
                result.Rows.Add(NewRow);
                i++;
            }
            return result;
        }

        #endregion
        #region 产品满意度分析报表
        /// <summary>
        /// 产品满意度分析总报表
        /// </summary>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="strIn"></param>
        /// <returns></returns>
        public DataTable GetRptProductComplaint(DateTime StartDate, DateTime EndDate, string strIn)
        {
            DataTable result = new DataTable();
            result.Columns.Add("Title", typeof(string));
            result.Columns.Add("XTitle", typeof(string));
            result.Columns.Add("XValue", typeof(string));
            result.Columns.Add("YTitle", typeof(string));
            result.Columns.Add("YValue", typeof(double));

            DateTime StartDate1 = Convert.ToDateTime(StartDate.ToShortDateString());
            DateTime EndDate1 = DateTimeEx.DateAdd(DateInterval.Day, EndDate, 1).AddSeconds(-1);
            string sql;
            List<SqlParameter> prams = new List<SqlParameter>();
            // For each listed product, counts rows of CUST_COMPLAINTS_OBJECT naming that product
            // whose complaint was created in the range. COUNT in the subquery gives 0 rather than
            // NULL when nothing matches, and products not in strIn are left out.
            sql = "select prod_short_desc as XValue,(select Count(CMO_OBJECT_ID) " +
                   "from CUST_COMPLAINTS_OBJECT where CMO_OBJECT_ID=prod_prod_cd and CMO_CMP_NO in " +
                   "(SELECT CCMP_CCMP_NO FROM CUST_COMPLAINTS WHERE CCMP_CREATE_DT between '" + StartDate1.ToString("yyyy-MM-dd HH:mm:ss") + "' And '" + EndDate1.ToString("yyyy-MM-dd HH:mm:ss") + "')) YValue " +
                   "from product where prod_prod_cd in (" + BuildInList(strIn, prams) + ")";
            DataTable dt = GetDataTable(sql, prams.ToArray());
            //Y轴值
            int i = 1;
            foreach (DataRow dr in dt.Rows)
            {
                DataRow NewRow = result.NewRow();
                if (i == 1) //第一行
                {
                    NewRow["Title"] = "产品满意度分析报表\r\n\n开始时间:" + StartDate.ToShortDateString() + "          结束时间:" + EndDate.ToShortDateString();
                    NewRow["XTitle"] = "产品名称";
                    NewRow["YTitle"] = "投诉次数";
                }
                NewRow["XValue"] = dr["XValue"];
                if (!Convert.IsDBNull(dr["YValue"]))
                    NewRow["YValue"] = dr["YValue"];
                else
                    NewRow["YValue"] = 0;
                result.Rows.Add(NewRow);
                i++;
            }
            return result;
        }
        #endregion
        #region 产品销售量－单体分析
        /// <summary>
        /// 获取分析产品销售量单体分析报表统计数据表
        /// </summary>
        /// <param name="StartDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="Interval">日期区间类型</param>
        /// <param name="strIn">产品标识串</param>
        /// <returns></returns>
        public DataTable GetRptSingleProductSalesQuantity(DateTime StartDate, DateTime EndDate, DateInterval Interval, string strIn)
        {
            DataTable result = new DataTable();
            result.Columns.Add("Cond1", typeof(DateTime));
            result.Columns.Add("Cond2", typeof(DateTime));
            result.Columns.Add("Cond1Title", typeof(string));
            result.Columns.Add("Cond2Title", typeof(string));
            result.Columns.Add("Title", typeof(string));
            result.Columns.Add("XTitle", typeof(string));
            result.Columns.Add("XValue", typeof(string));
            result.Columns.Add("YTitle", typeof(string));
            result.Columns.Add("YValue", typeof(double));
            DateTime Condition1, Condition2;
            string IntervalName = DateTimeEx.GetDateIntervalName(Interval);
            double dateDiff = Convert.ToDouble(DateTimeEx.DateDiff(Interval, StartDate, EndDate.AddDays(1)));
            string sql = string.Empty;

            for (double i = 1; i <= dateDiff; i++)
            {
                // One-interval windows as in the active-customer report: row i covers period i
                // from its first instant to one second before the next period starts.
                Condition1 = DateTimeEx.DateAdd(Interval, StartDate, i - 1);
                Condition2 = DateTimeEx.DateAdd(Interval, Condition1, 1).AddSeconds(-1);

                DataRow NewRow = result.NewRow();
                if (i == 1) //第一行
                {
                    NewRow["Title"] = "产品销售量分析报表\r\n\n开始时间:" + StartDate.ToShortDateString() + "          结束时间:" + EndDate.ToShortDateString();
                    NewRow["Cond1Title"] = "开始时间";
                    NewRow["Cond2Title"] = "结束时间";
                    NewRow["XTitle"] = "数据周期";
                    NewRow["YTitle"] = "销售数量";
                }
                NewRow["Cond1"] = Condition1;
                NewRow["Cond2"] = Condition2;
                NewRow["XValue"] = "第" + i.ToString() + IntervalName;
                //Y轴值
                sql = "Select Sum(ODIT_QTY) as YValue from orderitem where ODIT_NO in" +
                       "(Select distinct ODMT_NO from ordermast where ODMT_EFFICIENT_DT " +
                       " Between '" + Condition1.ToString("yyyy-MM-dd HH:mm:ss") + "' And '" + Condition2.ToString("yyyy-MM-dd HH:mm:ss") + "')";
                // The query above sums quantities of order items whose order is effective within
                // the window; SUM over no rows gives NULL, which is turned into 0 below.
                List<SqlParameter> prams = new List<SqlParameter>();
                // Without strIn, every product's items are summed; with it, only items whose
                // ODIT_SKNO is among the listed codes count.
                if (!string.IsNullOrEmpty(strIn))
                    sql = sql + " and ODIT_SKNO in(" + BuildInList(strIn, prams) + ")";
                DataRow dataRow = GetDataTable(sql, prams.ToArray()).Rows[0];
                if (!Convert.IsDBNull(dataRow["YValue"]))
                    NewRow["YValue"] = dataRow["YValue"];
                else
                    NewRow["YValue"] = 0;
                result.Rows.Add(NewRow);
            }
            return result;
        }
        /// <summary>
        /// 获取分析产品销售额单体分析报表统计数据表
        /// </summary>
        /// <param name="StartDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="Interval">日期区间类型</param>
        /// <param name="strIn">产品标识串</param>
        /// <returns></returns>
        public DataTable GetRptSingleProductSaleroom(DateTime StartDate, DateTime EndDate, DateInterval Interval, string strIn)
        {
            DataTable result = new DataTable();
            result.Columns.Add("Cond1", typeof(DateTime));
            result.Columns.Add("Cond2", typeof(DateTime));
            result.Columns.Add("Cond1Title", typeof(string));
            result.Columns.Add("Cond2Title", typeof(string));
            result.Columns.Add("Title", typeof(string));
            result.Columns.Add("XTitle", typeof(string));
            result.Columns.Add("XValue", typeof(string));
            result.Columns.Add("YTitle", typeof(string));
            result.Columns.Add("YValue", typeof(double));
            DateTime Condition1, Condition2;
            string IntervalName = DateTimeEx.GetDateIntervalName(Interval);
            double dateDiff = Convert.ToDouble(DateTimeEx.DateDiff(Interval, StartDate, EndDate.AddDays(1)));
            string sql = string.Empty;
            for (double i = 1; i <= dateDiff; i++)
            {
                // Same windows and product filter as the single-product quantity report, summing
                // ODIT_STOT instead of ODIT_QTY.
                Condition1 = DateTimeEx.DateAdd(Interval, StartDate, i - 1);
                Condition2 = DateTimeEx.DateAdd(Interval, Condition1, 1).AddSeconds(-1);
                DataRow NewRow = result.NewRow();
                if (i == 1) //第一行
                {
                    NewRow["Title"] = "产品销售额分析报表\r\n\n开始时间:" + StartDate.ToShortDateString() + "          结束时间:" + EndDate.ToShortDateString();
                    NewRow["Cond1Title"] = "开始时间";
                    NewRow["Cond2Title"] = "结束时间";
                    NewRow["XTitle"] = "数据周期";
                    NewRow["YTitle"] = "销售额";
                }
                NewRow["Cond1"] = Condition1;
                NewRow["Cond2"] = Condition2;
                NewRow["XValue"] = "第" + i.ToString() + IntervalName;
                //Y轴值
                sql = "Select sum(ODIT_STOT) as YValue from orderitem where ODIT_NO in" +
                       "(Select distinct ODMT_NO from ordermast where ODMT_EFFICIENT_DT " +
                       " Between '" + Condition1.ToString("yyyy-MM-dd HH:mm:ss") + "' And '" + Condition2.ToString("yyyy-MM-dd HH:mm:ss") + "')";
                List<SqlParameter> prams = new List<SqlParameter>();
                if (!string.IsNullOrEmpty(strIn))
                    sql = sql + " and ODIT_SKNO in(" + BuildInList(strIn, prams) + ")";
                DataRow dataRow = GetDataTable(sql, prams.ToArray()).Rows[0];
                if (!Convert.IsDBNull(dataRow["YValue"]))
                    NewRow["YValue"] = dataRow["YValue"];
                else
                    NewRow["YValue"] = 0;
                result.Rows.Add(NewRow);
            }
            return result;
        }
        #endregion
    }
}
