/*
 * Reads and saves the company profile kept in COMPANY_INFO, including a logo image. The sevaInfo
 * overload that takes a logo replaces the whole table with one new row inside a transaction and
 * carries the current CP_INFO value over. The other overload updates the text columns of every row
 * and leaves the logo and CP_INFO unchanged. Both read the caller's first DataTable row by column
 * index in a fixed order that differs from the table's own column order. readImage returns an open
 * reader whose connection closes when the reader is closed.
 */
using System;
using Lorrolio.CRMS.Common;
using System.Data;
using System.Data.SqlClient;


namespace Lorrolio.CRMS.DAL.SystemSetting
{
    public class CompanyDA
    {
        public static SqlHelper database = SqlHelper.GetInstance();

        //查DataTable
        private DataTable GetDataTable(String strSQL)
        {
            // Fills a new table with the result of the query, for read-only lookups.
            DataTable datatable = new DataTable();
            database.LoadData(strSQL, ref datatable);
            return datatable;
        }

        public DataTable GetCompanyInfo()
        {
            string strSQL = "select CP_NAME,CP_ADDR,CP_TEL,CP_FAX,CP_ZIP,CP_EMAIL,CP_HOMEPAGE,CP_SERVICE_NO,CP_INFO from COMPANY_INFO";
            return GetDataTable(strSQL);
        }

        public bool sevaInfo(DataTable dt, int FileLength, byte[] FileByte)
        {
            // Uses the helper's connection object, opens it for the transaction, and the finally
            // block closes it on every path.
            SqlConnection conn = (SqlConnection)(database.Conn);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                String strSql = "insert into  COMPANY_INFO(CP_NAME,CP_ADDR,CP_TEL,CP_FAX,CP_ZIP,CP_EMAIL,CP_HOMEPAGE,CP_SERVICE_NO,CP_LOGO,CP_INFO) values(@CP_NAME,@CP_ADDR,@CP_TEL,@CP_FAX,@CP_ZIP,@CP_EMAIL,@CP_HOMEPAGE,@CP_SERVICE_NO,@CP_LOGO,@CP_INFO)";
                // CP_INFO is read before the delete, because the new row takes its value from the
                // current row and the caller's table does not supply it.
                String cpInfo = getCPINFO();
                String delStrSql = "delete COMPANY_INFO";


                SqlParameter[] param ={
                               new SqlParameter("@CP_NAME",SqlDbType.NVarChar),
                               new SqlParameter("@CP_ADDR",SqlDbType.NVarChar),
                               new SqlParameter("@CP_TEL",SqlDbType.NVarChar),
                               new SqlParameter("@CP_FAX",SqlDbType.NVarChar),
                               new SqlParameter("@CP_ZIP",SqlDbType.NVarChar),
                               new SqlParameter("@CP_EMAIL",SqlDbType.NVarChar),
                               new SqlParameter("@CP_HOMEPAGE",SqlDbType.NVarChar),
                               new SqlParameter("@CP_SERVICE_NO",SqlDbType.NVarChar),
                               new SqlParameter("@CP_LOGO",SqlDbType.Binary,FileLength),
                               new SqlParameter("@CP_INFO",SqlDbType.NVarChar,64)
                           };
                // Index mapping: 0 name, 1 tel, 2 fax, 3 zip, 4 email, 5 homepage, 6 address, 7
                // service number, so a table from GetCompanyInfo, where address is at index 1,
                // would not line up.
                param[0].Value = dt.Rows[0][0].ToString();
                param[1].Value = dt.Rows[0][6].ToString();
                param[2].Value = dt.Rows[0][1].ToString();
                param[3].Value = dt.Rows[0][2].ToString();
                param[4].Value = dt.Rows[0][3].ToString();
                param[5].Value = dt.Rows[0][4].ToString();
                param[6].Value = dt.Rows[0][5].ToString();
                param[7].Value = dt.Rows[0][7].ToString();
                param[8].Value = FileByte;
                param[9].Value = cpInfo;

                // Delete and insert share one transaction, so the table ends holding exactly this
                // one row, or stays as it was if either statement fails.
                database.ExecuteNonquery(CommandType.Text, delStrSql, trans);

                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, param);
                trans.Commit();
                return true;
            }
            catch
            {
                // Any exception rolls back both statements and is reported as false instead of
                // being thrown.
                trans.Rollback();
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        private String getCPINFO()
        {
            String strSql = "select CP_INFO from COMPANY_INFO";
            Object obj = database.ExecuteScalar(strSql);

            // With no row the scalar is null and an empty string is returned; a DBNull value also
            // turns into an empty string through ToString.
            if (obj != null)
            {
                return obj.ToString();
            }
            return "";
        }

        public bool sevaInfo(DataTable dt)
        {
            try
            {
                // No where clause, so every row of COMPANY_INFO is updated.
                string strSql = "Update COMPANY_INFO set CP_NAME = @CP_NAME,CP_ADDR=@CP_ADDR,CP_TEL=@CP_TEL,CP_FAX=@CP_FAX,CP_ZIP=@CP_ZIP,CP_EMAIL=@CP_EMAIL,CP_HOMEPAGE=@CP_HOMEPAGE,CP_SERVICE_NO=@CP_SERVICE_NO";

                SqlParameter[] param ={
                               new SqlParameter("@CP_NAME",SqlDbType.NVarChar),
                               new SqlParameter("@CP_ADDR",SqlDbType.NVarChar),
                               new SqlParameter("@CP_TEL",SqlDbType.NVarChar),
                               new SqlParameter("@CP_FAX",SqlDbType.NVarChar),
                               new SqlParameter("@CP_ZIP",SqlDbType.NVarChar),
                               new SqlParameter("@CP_EMAIL",SqlDbType.NVarChar),
                               new SqlParameter("@CP_HOMEPAGE",SqlDbType.NVarChar),
                               new SqlParameter("@CP_SERVICE_NO",SqlDbType.NVarChar)
                           };
                // Same index mapping as the logo overload: address comes from index 6.
                param[0].Value = dt.Rows[0][0].ToString();
                param[1].Value = dt.Rows[0][6].ToString();
                param[2].Value = dt.Rows[0][1].ToString();
                param[3].Value = dt.Rows[0][2].ToString();
                param[4].Value = dt.Rows[0][3].ToString();
                param[5].Value = dt.Rows[0][4].ToString();
                param[6].Value = dt.Rows[0][5].ToString();
                param[7].Value = dt.Rows[0][7].ToString();               

                database.ExecuteNonqueryWithParam(strSql, param);

                return true;

            }
            catch
            {
                // Failures are reported only as false, and the exception is dropped.
                return false;
            }
        }

        public DataTable editInfo()
        {
            // Only rows whose CP_NAME is the literal '-1' match, so the result has these eight
            // columns plus any such rows.
            string strSQL = "select CP_NAME,CP_ADDR,CP_TEL,CP_FAX,CP_ZIP,CP_EMAIL,CP_HOMEPAGE,CP_SERVICE_NO from COMPANY_INFO  where cp_name ='-1'";
            DataTable datatable = new DataTable();
            database.LoadData(strSQL, ref datatable);
            return datatable;
        }
        //讀取圖片
        public SqlDataReader readImage()
        {
            SqlHelper sqlH = SqlHelper.GetInstance();
            SqlConnection conn = (SqlConnection)(sqlH.Conn);
            SqlCommand comm = new SqlCommand();
            comm.CommandText = "select CP_LOGO from COMPANY_INFO";
            comm.Connection = conn;
            conn.Open();
            // With CloseConnection the caller must close the reader to release the connection; it
            // yields CP_LOGO for every row.
            return comm.ExecuteReader(CommandBehavior.CloseConnection);
        }


    }
}
