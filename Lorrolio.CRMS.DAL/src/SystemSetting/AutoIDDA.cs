/*
 * Stores and reads numbering records in the AUTOID table, each picked out by the pair AID_CLASS
 * and AID_PER. Exists, GetModel and Update select a record by that pair, and AddIDRecord inserts
 * one. GetID calls the GenUniqueID stored procedure and returns its output parameter. Every
 * statement runs through the static SqlHelper with parameters.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据层 自动编号
    /// </summary>
    public class AutoIDDA
    {
        /// <summary>
        /// Static, so one helper from SqlHelper.GetInstance serves every instance of this class.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 检查是否存在自动编号
        /// </summary>
        /// <param name="aidClass"></param>
        /// <param name="aidPre"></param>
        /// <returns></returns>
        public bool Exists(string aidClass, string aidPre)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from AUTOID");
            strSql.Append(" where AID_CLASS = @AID_CLASS AND AID_PER= @AID_PER");
            SqlParameter[] param = {
                 new SqlParameter("@AID_CLASS", SqlDbType.NVarChar),
                 new SqlParameter("@AID_PER", SqlDbType.NVarChar)
                                   };
            // Null arguments are sent as DBNull.Value, since SqlClient does not send a parameter
            // whose Value is null.
            param[0].Value = (object)aidClass ?? DBNull.Value;
            param[1].Value = (object)aidPre ?? DBNull.Value;
            DataSet ds = new DataSet();
            database.LoadData(CommandType.Text, strSql.ToString(), ds, "AUTOID", param);
            // Returns false when the helper yields no table or no row; otherwise returns whether
            // the count in the first column is positive.
            return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && Convert.ToInt32(ds.Tables[0].Rows[0][0]) > 0;
        }
        /// <summary>
        /// 增加自动编号
        /// </summary>
        /// <param name="model"></param>
        public void AddIDRecord(AutoIDData model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into AUTOID(");
            strSql.Append("AID_CLASS,AID_PER,AID_ID,AID_DATE,AID_DEFAULT)");
            strSql.Append(" values (");
            strSql.Append("@AID_CLASS,@AID_PER,@AID_ID,@AID_DATE,@AID_DEFAULT)");
            SqlParameter[] prams = {
					new SqlParameter("@AID_CLASS", SqlDbType.NVarChar),
					new SqlParameter("@AID_PER", SqlDbType.NVarChar),
					new SqlParameter("@AID_ID", SqlDbType.NVarChar),
					new SqlParameter("@AID_DATE", SqlDbType.DateTime),
					new SqlParameter("@AID_DEFAULT", SqlDbType.NVarChar)			};
            prams[0].Value = model.AidClass;
            prams[1].Value = model.AidPer;
            prams[2].Value = model.AidId;
            prams[3].Value = model.AidDate;
            // A null AidDefault is stored as an empty string; the other properties are passed as
            // they are.
            prams[4].Value = model.AidDefault == null ? string.Empty : model.AidDefault;
            database.ExecuteNonqueryWithParam(strSql.ToString(), prams);
        }
        /// <summary>
        /// 更新自动编码
        /// </summary>
        /// <param name="model"></param>
        public void Update(AutoIDData model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update AUTOID set ");
            strSql.Append("AID_DATE=@AID_DATE,");
            strSql.Append("AID_ID=@AID_ID");
            // Only AID_DATE and AID_ID change; the key pair selects the row, and a pair with no
            // record updates nothing.
            strSql.Append(" where AID_CLASS=@AID_CLASS AND AID_PER = @AID_PER ");
            SqlParameter[] prams = {					
					new SqlParameter("@AID_DATE", SqlDbType.DateTime),
					new SqlParameter("@AID_ID", SqlDbType.NVarChar),
                    new SqlParameter("@AID_CLASS", SqlDbType.NVarChar),
                    new SqlParameter("@AID_PER", SqlDbType.NVarChar)
                                    };
            prams[0].Value = model.AidDate;
            prams[1].Value = model.AidId;
            prams[2].Value = model.AidClass;
            prams[3].Value = model.AidPer;
            database.ExecuteNonqueryWithParam(strSql.ToString(), prams);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        /// <param name="aidClass"></param>
        /// <param name="aidPre"></param>
        /// <returns></returns>
        public AutoIDData GetModel(string aidClass, string aidPre)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from AUTOID ");
            strSql.Append(" where AID_CLASS=@AID_CLASS AND AID_PER=@AID_PER");
            SqlParameter[] param = {
                 new SqlParameter("@AID_CLASS", SqlDbType.NVarChar),
                 new SqlParameter("@AID_PER", SqlDbType.VarChar)
                                   };
            param[0].Value = aidClass;
            param[1].Value = aidPre;
            // The object created here is the one returned, so the result is never null.
            AutoIDData model = new AutoIDData();
            database.LoadData(CommandType.Text, strSql.ToString(), model, "AUTOID", param);
            return model;
        }
        public string GetID(string idType)
        {
            string spName = "GenUniqueID";
            SqlParameter[] prams = {
					new SqlParameter("@IDClass", SqlDbType.NVarChar,20),
                    new SqlParameter("@Result", SqlDbType.NVarChar,32)					
									};
            prams[0].Value = idType;
            // @Result is an output parameter of up to 32 characters, while @IDClass is limited to
            // 20.
            prams[1].Direction = ParameterDirection.Output;
            database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, spName, prams);
            // The output value is read after execution; Convert.ToString turns a DBNull result
            // into an empty string.
            return Convert.ToString(((SqlParameter)prams.GetValue(1)).Value);
        }
    }
}
