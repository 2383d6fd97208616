/*
 * Maintains the SYS_AUTOID configuration rows, keyed by SAI_CLASS, each holding SAI_PRE, SAI_SINCE
 * and SAI_LONG values. Lookups load rows into a SysAutoIDData under the table name SYS_AUTOID
 * through the shared SqlHelper. Update writes these settings and copies the prefix into the AUTOID
 * row of the same class inside one transaction.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类:SysAutoIDA
    /// </summary>
    public class SysAutoIDA
    {
        /// <summary>
        /// One helper is obtained when the class is first used and is shared by every instance;
        /// Update also borrows its connection.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();

        public SysAutoIDA()
        { }

     
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string idClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from SYS_AUTOID");
            // Builds a quoted literal instead of using a parameter. A null class becomes an empty
            // string, and each quote is doubled, so A'B is sent as 'A''B'.
            strSql.AppendFormat(" where SAI_CLASS= '{0}'", (idClass ?? string.Empty).Replace("'", "''"));
            return database.Exists(strSql.ToString());
        }

        #region GetModelTransEntity

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SysAutoIDData GetModel(string idType)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from SYS_AUTOID ");
            strSql.Append(" where SAI_CLASS=@SAI_CLASS");
            SqlParameter[] parameters = {
					new SqlParameter("@SAI_CLASS", SqlDbType.NVarChar)
			};
            parameters[0].Value = idType;
            SysAutoIDData returnModelData = new SysAutoIDData();
            // Fills the model with the row or rows whose SAI_CLASS matches idType.
            database.LoadData(CommandType.Text, strSql.ToString(), returnModelData, "SYS_AUTOID",parameters);
            return returnModelData;

        }


        #endregion  GetModelTransEntity



        #region GetModelTransEntity

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SysAutoIDData GetAllIDConfig()
        {
            StringBuilder strSql = new StringBuilder();
            // Loads every class except 'F', sorted by SAI_CLASS.
            strSql.Append("select * from SYS_AUTOID where sai_class<>'F' order by SAI_CLASS");
            
            SysAutoIDData returnModelData = new SysAutoIDData();
            database.LoadData(strSql.ToString(), returnModelData, "SYS_AUTOID");
            return returnModelData;

        }


        #endregion  GetModelTransEntity

    

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(SysAutoIDData model)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSql2 = new StringBuilder();
            strSql.Append("update SYS_AUTOID set ");
            strSql.Append("SAI_PRE=@SAI_PRE,");
            strSql.Append("SAI_SINCE=@SAI_SINCE,");
            strSql.Append("SAI_LONG=@SAI_LONG");
            strSql.Append(" where SAI_CLASS=@SAI_CLASS");
            SqlParameter[] parameters = {
					new SqlParameter("@SAI_PRE", SqlDbType.NVarChar),
					new SqlParameter("@SAI_SINCE", SqlDbType.Int,4),
					new SqlParameter("@SAI_LONG", SqlDbType.SmallInt,2),
					new SqlParameter("@SAI_CLASS", SqlDbType.NVarChar)};
            parameters[0].Value = model.SaiPre;
            parameters[1].Value = model.SaiSince;
            parameters[2].Value = model.SaiLong;
            parameters[3].Value = model.SaiClass;
            // A second statement copies the new prefix into AID_PER of the AUTOID row with the
            // same class.
            strSql2.Append("update AUTOID set ");

            strSql2.Append(" AID_PER=@AID_PER ");
            strSql2.Append(" where AID_CLASS= @AID_CLASS");
            SqlParameter[] parameters2 = {
					new SqlParameter("@AID_CLASS", SqlDbType.NVarChar),
					new SqlParameter("@AID_PER", SqlDbType.NVarChar)
                    };
            parameters2[0].Value = model.SaiClass;
            parameters2[1].Value = model.SaiPre;
            // Uses the helper's own connection, so both updates share one transaction. Open and
            // BeginTransaction sit outside the try, so a failure there propagates instead of
            // returning false.
            SqlConnection cn = database.Conn as SqlConnection;
            cn.Open();
            SqlTransaction tran = cn.BeginTransaction();
            try
            {

                // Both statements run under the same transaction, so either both changes commit
                // or, on an exception, both are rolled back.
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql.ToString(), tran,parameters);
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql2.ToString(), tran, parameters2);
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
                // Runs after the commit or rollback, whatever the result.
                cn.Close();
            }

        }



        #endregion  BasicMethod


    }
}
