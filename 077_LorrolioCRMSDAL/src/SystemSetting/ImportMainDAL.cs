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
            string custKeys = "(SELECT IMD_CUST_KEY FROM Import_Main_Detail WHERE IMD_MAIN_ID = @IMN_MAINID)";
            string[] deletes = {
                "DELETE FROM CUST_EMP_REL WHERE CER_CUST_KEY IN " + custKeys,
                "DELETE FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY IN " + custKeys,
                "DELETE FROM CUST_ADDR WHERE CA_CUST_KEY IN " + custKeys,
                "DELETE FROM CUST_PHONES WHERE CPH_CUST_KEY IN " + custKeys,
                "DELETE FROM CUST WHERE CUST_KEY IN " + custKeys
            };
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                foreach (string sql in deletes)
                {
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, new SqlParameter("@IMN_MAINID", mainId));
                }
                int n = database.ExecuteNonqueryWithParam(CommandType.Text,
                    "UPDATE Import_Main SET IMN_STATUS = 2 WHERE IMN_MAINID = @IMN_MAINID", tran, new SqlParameter("@IMN_MAINID", mainId));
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
                tran.Rollback();
                return false;
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
