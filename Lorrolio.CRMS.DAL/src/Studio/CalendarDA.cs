/*
 * Reads and writes rows of the MY_CALENDAR table, one entry at a time or as filtered lists, all
 * through the shared SqlHelper held in a static field. Add and Update bind the columns of the
 * first row of the MY_CALENDAR table inside a MyCalendarData dataset as parameters.
 * GetRealByCalendarId fills that same dataset table by key, so loading, editing and updating an
 * entry all work on one row. Exists and GetRealByCalendarId put values straight into the SQL text,
 * while the write and filter methods pass them as parameters.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;
using System.Text;
using System.Data.SqlClient;
using System.Globalization;

namespace Lorrolio.CRMS.DAL.Studio
{
    /// <summary>
    /// 数据访问类:CalendarDA
    /// </summary>
    public class CalendarDA
    {
        /// <summary>
        /// Base query that GetRealByCalendarId extends with its where clause; the trailing space
        /// keeps the appended text apart from the table name.
        /// </summary>
        public const string CALENDAR_COMM_SQL = "SELECT * FROM MY_CALENDAR ";

        public static SqlHelper database = SqlHelper.GetInstance();
        
        /// <summary>
        /// The values are placed inside quotes in the SQL text itself, so each one must be escaped
        /// first, as Exists does.
        /// </summary>
        public static readonly string EXIST_SQL = "SELECT MC_KEY FROM MY_CALENDAR WHERE MC_DT = '{0:yyyy-MM-dd HH:mm:ss}' AND MC_EMP_NO = '{1}' AND MC_TITLE = '{2}'";

        private static string EscapeSql(string value)
        {
            // Doubles every single quote so that text such as it's becomes it''s and stays inside
            // one SQL string literal; null is returned as null, which string.Format then writes as
            // empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        public bool Exists(DateTime calendarDate, string userId, string calendarTitle)
        {
            // The date reaches the template already as text in invariant culture with a T between
            // date and time, so the pattern in the placeholder has no effect on it. The result is
            // true when at least one row matches the date, employee and title together.
            return database.Exists(string.Format(EXIST_SQL, calendarDate.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture), EscapeSql(userId), EscapeSql(calendarTitle)));
        }

        public int GetMaxId()
        {
            return database.GetMaxID("MC_KEY", "MY_CALENDAR");
        }

        public int Add(MyCalendarData calendarReal)
        {
            // The key is assigned before the row is read, because the insert binds the row's
            // MC_KEY column rather than this property.
            calendarReal.McKey = GetMaxId();
            // Only the first row is written, and a dataset whose table has no rows throws here.
            DataRow row = calendarReal.Tables["MY_CALENDAR"].Rows[0];
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into MY_CALENDAR(");
            strSql.Append("MC_KEY,MC_EMP_NO,MC_DT,MC_TITLE,MC_CONTENT,MC_CREATE_DT)");
            strSql.Append(" values (");
            strSql.Append("@MC_KEY,@MC_EMP_NO,@MC_DT,@MC_TITLE,@MC_CONTENT,@MC_CREATE_DT)");
            SqlParameter[] parameters = {
					new SqlParameter("@MC_KEY", SqlDbType.Int,4),
					new SqlParameter("@MC_EMP_NO", SqlDbType.NVarChar),
					new SqlParameter("@MC_DT", SqlDbType.DateTime),
					new SqlParameter("@MC_TITLE", SqlDbType.NVarChar),
					new SqlParameter("@MC_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@MC_CREATE_DT", SqlDbType.DateTime)};
            parameters[0].Value = row["MC_KEY"];
            parameters[1].Value = row["MC_EMP_NO"];
            parameters[2].Value = row["MC_DT"];
            parameters[3].Value = row["MC_TITLE"];
            parameters[4].Value = row["MC_CONTENT"];
            parameters[5].Value = row["MC_CREATE_DT"];

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
            // Returns the key as it stands in the row, parsed from its text form.
            return int.Parse(row["MC_KEY"].ToString());
       }
        public void Update(MyCalendarData calendarReal)
        {
            DataRow row = calendarReal.Tables["MY_CALENDAR"].Rows[0];
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update MY_CALENDAR set ");
            strSql.Append("MC_EMP_NO=@MC_EMP_NO,");
            strSql.Append("MC_DT=@MC_DT,");
            strSql.Append("MC_TITLE=@MC_TITLE,");
            strSql.Append("MC_CONTENT=@MC_CONTENT,");
            // MC_CREATE_DT is not in the set list, so the creation time is kept; the maintenance
            // time is taken from the row, so the caller must fill it before calling.
            strSql.Append("MC_LST_MAINT_DT=@MC_LST_MAINT_DT");
            strSql.Append(" where MC_KEY=@MC_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@MC_KEY", SqlDbType.Int,4),
					new SqlParameter("@MC_EMP_NO", SqlDbType.NVarChar),
					new SqlParameter("@MC_DT", SqlDbType.DateTime),
					new SqlParameter("@MC_TITLE", SqlDbType.NVarChar),
					new SqlParameter("@MC_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@MC_LST_MAINT_DT", SqlDbType.DateTime)};
            parameters[0].Value = row["MC_KEY"];
            parameters[1].Value = row["MC_EMP_NO"];
            parameters[2].Value = row["MC_DT"];
            parameters[3].Value = row["MC_TITLE"];
            parameters[4].Value = row["MC_CONTENT"];
            parameters[5].Value = row["MC_LST_MAINT_DT"];
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }
      public void Delete(int MC_KEY)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete MY_CALENDAR ");
            strSql.Append(" where MC_KEY=@MC_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@MC_KEY", SqlDbType.Int,4)};
            parameters[0].Value = MC_KEY;
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
      public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from MY_CALENDAR ");
            // The caller's fragment is appended unchanged and must be a valid predicate. A
            // whitespace-only fragment adds no where clause, and a null fragment throws on Trim.
            if (strWhere.Trim()!="")
            {
                strSql.Append(" where " + strWhere);
            }
            // Most recently maintained entries come first.
            strSql.Append(" order by MC_LST_MAINT_DT desc ");
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(),ds, "MY_CALENDAR");
            return ds;
        }

       //--過濾查詢

       public DataTable FilterData(string startDate , string endDate,string employeeID )
       {

           // The end bound is concatenated with ' 23:59:59' inside SQL, so an end value with a
           // date only covers that whole day. SQL Server converts both strings to dates to compare
           // with mc_dt, and between includes both ends.
           string strsql = "select * from MY_CALENDAR where mc_dt between @startDate and @endDate + ' 23:59:59' and MC_EMP_NO = @employeeID order by MC_LST_MAINT_DT desc ";
           SqlParameter[] parameters = {
					new SqlParameter("@startDate", SqlDbType.NVarChar),
					new SqlParameter("@endDate", SqlDbType.NVarChar),
					new SqlParameter("@employeeID", SqlDbType.NVarChar)};
           // Null arguments become empty strings so every parameter carries a value; an empty end
           // bound turns into ' 23:59:59' alone.
           parameters[0].Value = startDate ?? "";
           parameters[1].Value = endDate ?? "";
           parameters[2].Value = employeeID ?? "";

           DataTable dt = new DataTable();
           database.LoadData(CommandType.Text, strsql, ref dt, parameters);
           return dt;

       }


        /// <summary>
        /// 這個方法主要是在日程加載中用到，通過id得到相應的信息，然後填充進DataSet中
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="calendarDS">記錄集</param>
        public void GetRealByCalendarId( int id,  MyCalendarData calendarDS)
        {
            // An int always formats to a non-empty string, so this test always passes and the id
            // text can hold only digits and a minus sign.
            if ( id.ToString() != "" )
            {
                string strSql = CALENDAR_COMM_SQL + " where MC_KEY = " + id;
                // Rows are loaded into the dataset's MY_CALENDAR table, which Add and Update later
                // read from.
                database.LoadData(strSql, calendarDS, "MY_CALENDAR");
            }
        }
    }
}
