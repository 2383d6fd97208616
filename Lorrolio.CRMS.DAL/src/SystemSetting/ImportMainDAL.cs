/*
 * Reads and writes import batches in Import_Main and undoes a batch by deleting the customers
 * listed for it in Import_Main_Detail. Undo runs its five deletes and the status update on one
 * connection inside one transaction, so a batch is either fully undone or left as it was.
 * GetImportMainList passes a built query to the Pagination stored procedure and reads the row
 * count from its output parameter. GetModel and Add read and insert single batch rows, and every
 * method goes through the one static SqlHelper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 Import_Main (客户导入批次)，Import_Main_Detail 记录每批导入的客户
    /// </summary>
    public class ImportMainDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 撤消导入：删除该批导入的客户及其联系人、地址、电话、负责人，批次状态改为 2 (已撤消)
        /// </summary>
        /// <returns>批次存在并已撤消</returns>
        public bool Undo(int mainId)
        {
            // Subquery text reused in every delete; it picks the customer keys of the batch
            // through the same @IMN_MAINID name, so each statement must be given that parameter
            // again.
            string custKeys = "(SELECT IMD_CUST_KEY FROM Import_Main_Detail WHERE IMD_MAIN_ID = @IMN_MAINID)";
            // Rows keyed by customer are removed before the CUST rows themselves; CUST can still
            // be deleted last because the subquery reads Import_Main_Detail, which none of these
            // statements touch.
            string[] deletes = {
                "DELETE FROM CUST_EMP_REL WHERE CER_CUST_KEY IN " + custKeys,
                "DELETE FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY IN " + custKeys,
                "DELETE FROM CUST_ADDR WHERE CA_CUST_KEY IN " + custKeys,
                "DELETE FROM CUST_PHONES WHERE CPH_CUST_KEY IN " + custKeys,
                "DELETE FROM CUST WHERE CUST_KEY IN " + custKeys
            };
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            // Every statement below is given this transaction, so a failure in any of them also
            // rolls back the deletes that already ran.
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                foreach (string sql in deletes)
                {
                    // A new SqlParameter is built for each call because one SqlParameter object
                    // can only belong to one command's parameter collection at a time.
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, new SqlParameter("@IMN_MAINID", mainId));
                }
                int n = database.ExecuteNonqueryWithParam(CommandType.Text,
                    "UPDATE Import_Main SET IMN_STATUS = 2 WHERE IMN_MAINID = @IMN_MAINID", tran, new SqlParameter("@IMN_MAINID", mainId));
                // No Import_Main row has this id: the deletes are rolled back too, so an unknown
                // id changes nothing even when Import_Main_Detail has rows for it.
                if (n < 1)
                {
                    tran.Rollback();
                    return false;
                }
                tran.Commit();
                return true;
            }
            catch
            {
                // Any exception, including one from a delete, ends here; the caller only sees
                // false, the same result as an unknown batch id.
                tran.Rollback();
                return false;
            }
            finally
            {
                // The connection opened at the start is closed on every path, the early false
                // return included.
                conn.Close();
            }
        }

        /// <summary>
        /// 导入批次第 pageIndex 页 (Import_Main 与建立人姓名 EMP_NAME)：where 以 "WHERE" 起首，order 如 "IMN_MAINID desc"
        /// </summary>
        public DataTable GetImportMainList(int pageSize, int pageIndex, string order, string where, out int total)
        {
            // where is appended after the LEFT JOIN, so it must be empty or start with WHERE, e.g.
            // "WHERE IMN_STATUS = 2". param[3] is @RecordsCount and is read back by index after
            // the call, so the order of this array must stay as it is.
            SqlParameter[] param = {
                new SqlParameter("@QueryStr", "SELECT M.*, E.EMP_NAME FROM Import_Main M LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = M.IMR_CREATE_BY " + where),
                new SqlParameter("@PageSize", pageSize), new SqlParameter("@PageCurrent", pageIndex),
                new SqlParameter("@RecordsCount", SqlDbType.Int) { Direction = ParameterDirection.Output },
                new SqlParameter("@PageCount", SqlDbType.Int) { Direction = ParameterDirection.Output },
                new SqlParameter("@FdOrder", order) };
            DataTable dt = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref dt, param);
            // Output value written by the Pagination procedure and read back through the same
            // SqlParameter object.
            total = (int)param[3].Value;
            return dt;
        }

        /// <summary>
        /// 取导入批次；没有时返回 null
        /// </summary>
        public Lorrolio.CRMS.Entities.SystemSetting.ImportMain GetModel(int mainId)
        {
            DataTable dt = null;
            // Only IMN_MAINID and IMN_REMARK are selected; the other properties of the returned
            // model keep their default values.
            database.LoadData(CommandType.Text, "SELECT IMN_MAINID, IMN_REMARK FROM Import_Main WHERE IMN_MAINID = @IMN_MAINID", ref dt, new SqlParameter("@IMN_MAINID", mainId));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // IMN_MAINID is taken from the argument rather than the row, since the WHERE makes
            // them equal.
            return new Lorrolio.CRMS.Entities.SystemSetting.ImportMain { IMN_MAINID = mainId, IMN_REMARK = Method.FixToString(dt.Rows[0]["IMN_REMARK"]) };
        }
    

        /// <summary>
        /// 新增导入批次，返回影响的笔数
        /// </summary>
        public int Add(Lorrolio.CRMS.Entities.SystemSetting.ImportMain model)
        {
            // Nullable strings are sent as DBNull.Value because a SqlParameter whose Value is null
            // is not sent at all; the caller supplies IMN_MAINID, so the key is not generated by
            // this insert. Returns the affected row count, 1 on success.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "INSERT INTO Import_Main (IMN_MAINID, IMN_MODULE_ID, IMN_ATTA_ORIG_NAME, IMN_ATTA_FILENAME, IMN_STATUS, IMN_TOTAL_COUNT, IMN_SUCCESS_COUNT, IMN_FAIL_COUNT, IMN_REMARK, IMR_CREATE_BY, IMR_CREATE_DT) " +
                "VALUES (@IMN_MAINID, @IMN_MODULE_ID, @IMN_ATTA_ORIG_NAME, @IMN_ATTA_FILENAME, @IMN_STATUS, @IMN_TOTAL_COUNT, @IMN_SUCCESS_COUNT, @IMN_FAIL_COUNT, @IMN_REMARK, @IMR_CREATE_BY, @IMR_CREATE_DT)",
                new SqlParameter("@IMN_MAINID", model.IMN_MAINID), new SqlParameter("@IMN_MODULE_ID", model.IMN_MODULE_ID),
                new SqlParameter("@IMN_ATTA_ORIG_NAME", (object)model.IMN_ATTA_ORIG_NAME ?? DBNull.Value), new SqlParameter("@IMN_ATTA_FILENAME", (object)model.IMN_ATTA_FILENAME ?? DBNull.Value),
                new SqlParameter("@IMN_STATUS", model.IMN_STATUS), new SqlParameter("@IMN_TOTAL_COUNT", model.IMN_TOTAL_COUNT),
                new SqlParameter("@IMN_SUCCESS_COUNT", model.IMN_SUCCESS_COUNT), new SqlParameter("@IMN_FAIL_COUNT", model.IMN_FAIL_COUNT),
                new SqlParameter("@IMN_REMARK", (object)model.IMN_REMARK ?? DBNull.Value), new SqlParameter("@IMR_CREATE_BY", (object)model.IMR_CREATE_BY ?? DBNull.Value),
                new SqlParameter("@IMR_CREATE_DT", model.IMR_CREATE_DT));
        }
    }
}
