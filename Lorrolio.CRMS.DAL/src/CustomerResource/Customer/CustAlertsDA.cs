/*
 * Reads and writes customer alert rows in CUST_ALERTS through the shared SqlHelper. Where alerts
 * are listed, their indicator and type codes are turned into descriptions from CODE_DESCR. Each
 * method builds one SQL statement, binds the caller's values as SqlParameters, and returns either
 * a DataTable or the affected-row count from ExecuteNonqueryWithParam. Create and update take a
 * parameter array built by the caller, whose names must match the placeholders in their SQL. No
 * state is kept apart from the static helper, so the methods can be called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Lorrolio.CRMS.Common;


namespace Lorrolio.CRMS.DAL.CustomerResource.Customer
{
    /// <summary>
    /// 客戶警示
    /// </summary>
    public class CustAlertsDA
    {
        /// <summary>
        /// GetInstance is called once and the result is held in a static field, so every instance
        /// of this class works through the same helper.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 獲取客戶警示列表
        /// </summary>
        /// <param name="CustKey"></param>
        /// <returns></returns>
        public DataTable GetCustAlertsList(string CustKey)
        {

            // Both codes are inner-joined to CODE_DESCR, each under its own CDE_INT_TYP_CD. An
            // alert whose indicator or type has no description row is therefore left out. The raw
            // type code is kept as TYP beside its description, and the highest CAL_KEY comes
            // first.
            string strsql = @"SELECT a.CAL_KEY,CAL_CUST_KEY,b.CDE_CODE_DESCR as CAL_ALER_IND,c.CDE_CODE_DESCR as CAL_ALER_TYP_CD,a.CAL_ALER_EXPLAIN,CAL_ALER_TYP_CD as TYP from CUST_ALERTS a
                    inner join CODE_DESCR b on a.CAL_ALER_IND=b.CDE_CODE AND B.CDE_INT_TYP_CD='CAL_ALER_IND' 
                    INNER JOIN CODE_DESCR c on a.CAL_ALER_TYP_CD=c.CDE_CODE AND c.CDE_INT_TYP_CD='CAL_ALER_TYP_CD'
                    WHERE CAL_CUST_KEY=@CustKey order by CAL_KEY DESC";
            SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@CustKey", SqlDbType.NVarChar) };
            // A null key is sent as an empty string, not as DBNull.
            pms[0].Value = CustKey ?? "";

            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, strsql, ref dt, pms);
            return dt;
        }


        /// <summary>
        /// 刪除客戶警示
        /// </summary>
        /// <param name="CAL_KEYS"></param>
        /// <returns></returns>
        public int DeleteCustAlerts(System.Collections.ArrayList CAL_KEYS)
        {
            // An empty list returns 0 without a database call; a null list throws on Count.
            if (CAL_KEYS.Count > 0)
            {
                string strsql = "DELETE FROM CUST_ALERTS WHERE CAL_KEY IN ({0})";
                string TEMP = "";
                SqlParameter[] pms = new SqlParameter[CAL_KEYS.Count];
                // Each key gets its own numbered parameter. For three keys the text becomes
                // "@CAL_KEY0,@CAL_KEY1,@CAL_KEY2," and the trailing comma is cut off below before
                // the text is placed inside IN (...). Keys are sent as strings through ToString,
                // so a null element throws.
                for (int i = 0; i < CAL_KEYS.Count; i++)
                {
                    TEMP = TEMP + "@CAL_KEY" + i + ",";
                    pms[i] = new SqlParameter("@CAL_KEY" + i, CAL_KEYS[i].ToString());
                }
                if (TEMP.Length > 0)
                {
                    TEMP = TEMP.Substring(0, TEMP.Length - 1);
                }
                strsql = string.Format(strsql, TEMP);
                return database.ExecuteNonqueryWithParam(CommandType.Text, strsql, pms);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 獲取客戶警示
        /// </summary>
        /// <param name="CALKEY"></param>
        /// <returns></returns>
        public DataTable GetCustAlertInfo(string CALKEY)
        {
            DataTable dt = new DataTable();
            // Unlike the list query, this returns the raw codes plus the create and maintenance
            // audit columns of the alert.
            string strsql = "SELECT CAL_KEY,CAL_CUST_KEY,CAL_ALER_IND,CAL_ALER_TYP_CD,CAL_ALER_EXPLAIN,CAL_LST_MAINT_DT,CAL_LST_MAINT_BY,CAL_CREATE_DT,CAL_CREATE_BY from CUST_ALERTS";
            strsql += " WHERE CAL_KEY=@CAL_KEY";
            SqlParameter[] parameter = new SqlParameter[] { new SqlParameter("@CAL_KEY", DbType.Int16) };
            parameter[0].Value = CALKEY;
            database.LoadData(CommandType.Text, strsql, ref dt, parameter);
            return dt;
        }

        /// <summary>
        /// 新增客戶警示
        /// </summary>
        /// <param name="pms"></param>
        /// <returns></returns>
        public int CreateCustAlert(SqlParameter[] pms)
        {
            // The caller's array must carry all eight parameters named here. CAL_KEY is not among
            // the inserted columns, so no value for it is given by this statement.
            string strsql = @"insert into CUST_ALERTS 
                            (CAL_CUST_KEY,CAL_ALER_IND,CAL_ALER_TYP_CD,CAL_ALER_EXPLAIN,
                            CAL_LST_MAINT_DT,CAL_LST_MAINT_BY,CAL_CREATE_DT,CAL_CREATE_BY)
                            VALUES 
                            (@CAL_CUST_KEY,@CAL_ALER_IND,@CAL_ALER_TYP_CD,@CAL_ALER_EXPLAIN,
                            @CAL_LST_MAINT_DT,@CAL_LST_MAINT_BY,@CAL_CREATE_DT,@CAL_CREATE_BY)";
            return database.ExecuteNonqueryWithParam(CommandType.Text, strsql, pms);
        }

        /// <summary>
        /// 更新客戶警示
        /// </summary>
        /// <param name="pms"></param>
        /// <returns></returns>
        public int UpdateCustAlert(SqlParameter[] pms)
        {
            // Only the two codes, the explanation and the maintenance stamp change. The customer
            // key and the create columns keep their values, and @CAL_KEY picks the row.
            string strsql = @"update CUST_ALERTS SET 
                            CAL_ALER_IND=@CAL_ALER_IND,
                            CAL_ALER_TYP_CD=@CAL_ALER_TYP_CD,
                            CAL_ALER_EXPLAIN=@CAL_ALER_EXPLAIN,
                            CAL_LST_MAINT_DT=@CAL_LST_MAINT_DT,
                            CAL_LST_MAINT_BY=@CAL_LST_MAINT_BY
                            WHERE CAL_KEY=@CAL_KEY";

            return database.ExecuteNonqueryWithParam(CommandType.Text, strsql, pms);
        }

        /// <summary>
        /// 獲取客戶警示種類數據
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllAlerInd()
        {
            // Returns code/description pairs in CDE_CODE_NUM order under CAL_ALER_IND, the same
            // type the list query uses to translate indicators.
            string strsql = "select CDE_CODE,CDE_CODE_DESCR from CODE_DESCR WHERE CDE_INT_TYP_CD='CAL_ALER_IND' ORDER BY CDE_CODE_NUM";
            DataTable dt = new DataTable();
            database.LoadData(strsql, ref dt);
            return dt;
        }

        /// <summary>
        /// 獲取客戶當前的警示信息
        /// </summary>
        /// <param name="CustKey"></param>
        /// <param name="Info"></param>
        /// <returns></returns>
        public int GetCustCurrentAlertInd(string CustKey, out string Info)
        {
            // TOP 1 with descending CAL_KEY picks the customer's alert with the highest key, which
            // this method treats as the current one.
            string strSql = @"SELECT TOP 1 CAL_ALER_TYP_CD,CAL_ALER_EXPLAIN FROM CUST_ALERTS WHERE CAL_CUST_KEY=@CustKey ORDER BY CAL_KEY DESC";
            SqlParameter[] pms = new SqlParameter[1]{
                new SqlParameter("@CustKey",SqlDbType.NVarChar,18)
            };
            pms[0].Value = CustKey;
            DataTable dt = null;
            database.LoadData(CommandType.Text, strSql, ref dt, pms);
            // Info is set to an empty string first, so it has a value even when no alert is found.
            Info = "";

            if (dt != null && dt.Rows.Count > 0)
            {
                Info = dt.Rows[0][1] == System.DBNull.Value ? "" : System.Convert.ToString(dt.Rows[0][1]);
                // Column 0 is the type code converted to int. Column 1 is the explanation, with
                // DBNull mapped to "".
                return Convert.ToInt32(dt.Rows[0][0]);
            }
            else
            {
                // -1 tells the caller that no alert row came back for this customer.
                return -1;
            }
        }
    }
}
