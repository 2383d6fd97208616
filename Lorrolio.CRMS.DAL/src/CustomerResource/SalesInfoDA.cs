/*
 * Totals a customer's ordered quantity and amount per product name. Only orders whose ODMT_STATUS
 * is 1 and whose ODMT_EFFICIENT_DT falls in an inclusive date range are counted. The arguments are
 * quote-escaped and formatted into the SQL text. Here the SqlHelper is held per instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 销售信息
    /// </summary>
    public class SalesInfoDA
    {
        private SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 客户产品销售统计列表
        /// </summary>
        /// <param name="custKey">客户KEY</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束时间</param>
        /// <returns></returns>
        public DataTable GetProductTotalList(string custKey,string startDate,string endDate)
        {
            // dateadd(day,1,…) and then dateadd(ss,-1,…) turn endDate into the last second of that
            // day, so an end date D includes orders up to D 23:59:59.
            string sql = @"select i.ODIT_SKNAME product ,sum(i.ODIT_QTY) nums,sum(i.ODIT_STOT) total from ORDERMAST m,ORDERITEM i where m.odmt_no = i.ODIT_NO and m.ODMT_STATUS=1 and m.odmt_cust_key = '{0}' and m.ODMT_EFFICIENT_DT between '{1}' and dateadd(ss,-1,dateadd(day,1,'{2}')) group by ODIT_SKNAME ";
            sql = string.Format(sql, EscapeQuotes(custKey), EscapeQuotes(startDate), EscapeQuotes(endDate));
            DataTable oDt = null;
            // Any exception is swallowed and null is returned, just as when nothing was loaded.
            try
            {
                database.LoadData(sql, ref oDt);
            }
            catch (Exception)
            { }
            return oDt;
        }

        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
