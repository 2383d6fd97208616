/*
 * Thin data-access wrapper that runs three sales-report stored procedures through the shared
 * SqlHelper singleton and hands back their result sets as DataTables. Each method follows the same
 * pattern: it builds typed VarChar parameters, fills them from the string arguments in declaration
 * order, and lets LoadData fill a DataTable passed by reference. Dates and group ids are passed as
 * strings, so parsing and validation happen inside the procedures.
 */
using System.Data;
using System.Data.SqlClient;  
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
	public class ReportData
	{
        SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Runs "SalesTotal" with the interval, date range and customer-group id, and returns the
        /// table LoadData produces.
        /// </summary>
        public DataTable GetSalesTotalData(string interval, string startDate, string endDate, string custGroupID)
        {
            // Parameter sizes cap the values sent to the procedure: a string longer than its
            // declared Size, such as a group-id list over 200 characters, is truncated before it
            // is sent.
            SqlParameter[] param = {
					new SqlParameter("@Interval", SqlDbType.VarChar, 20),
					new SqlParameter("@StartDate", SqlDbType.VarChar, 20),
					new SqlParameter("@EndDate", SqlDbType.VarChar,20),
					new SqlParameter("@CustGroupID", SqlDbType.VarChar, 200)
                                   };

            param[0].Value = interval;
            param[1].Value = startDate;
            param[2].Value = endDate;
            param[3].Value = custGroupID;

            DataTable dt = null;
            // dt starts as null and is returned exactly as LoadData leaves it, so callers should
            // be ready for null if nothing is assigned.
            database.LoadData(CommandType.StoredProcedure, "SalesTotal",ref dt, param);

            return dt;
        }

        /// <summary>
        /// Takes the same inputs as GetSalesTotalData but runs "SalesTotalAnalyse".
        /// </summary>
        public DataTable GetSalesAnalyseData(string interval, string startDate, string endDate, string custGroupID)
        {
            SqlParameter[] param = {
					new SqlParameter("@Interval", SqlDbType.VarChar, 20),
					new SqlParameter("@StartDate", SqlDbType.VarChar, 20),
					new SqlParameter("@EndDate", SqlDbType.VarChar,20),
					new SqlParameter("@CustGroupID", SqlDbType.VarChar, 200)
                                   };

            param[0].Value = interval;
            param[1].Value = startDate;
            param[2].Value = endDate;
            param[3].Value = custGroupID;

            DataTable dt = null;
            database.LoadData(CommandType.StoredProcedure, "SalesTotalAnalyse", ref dt, param);

            return dt;
        }

        /// <summary>
        /// Runs "SalesEmployeeAnalyse"; employeeKey may hold several keys in one string of up to
        /// 400 characters.
        /// </summary>
        public DataTable GetSalesEmployeeAnalyse(string employeeKey, string startDate, string endDate)
        {
            SqlParameter[] param = {
					new SqlParameter("@employeeKeys", SqlDbType.VarChar, 400),
					new SqlParameter("@startDate", SqlDbType.VarChar, 20),
					new SqlParameter("@endDate", SqlDbType.VarChar,20)
                                   };

            param[0].Value = employeeKey;
            param[1].Value = startDate;
            param[2].Value = endDate;

            DataTable dt = null;
            database.LoadData(CommandType.StoredProcedure, "SalesEmployeeAnalyse", ref dt, param);

            return dt;
        }
	}
}
