/*
 * Keeps a customer's income records in CUST_INCOME. Inserts, updates and deletes send their values
 * as SqlParameters, while the two per-customer queries put the escaped customer key into a quoted
 * literal. None of these methods catch exceptions, so database errors reach the caller.
 * GetCustIncomeList adds a readable name for the income type from CODE_DESCR, and
 * GetCustIncomeAmount totals the amounts for one customer.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerData;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类:CustIncome
    /// </summary>
    public class CustIncomeDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Doubles single quotes so the key can be placed inside '...' in the two queries below. A
        /// null key is written as nothing, giving ''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void InsertCustIncome(CustIncomeData model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CUST_INCOME(");
            strSql.Append("CI_CUST_KEY,CI_INC_TYP_CD,CI_INC_TOT_AMT,CI_INC_HIGH_AMT,CI_INC_LOW_AMT,CI_INC_SRC_CD,CI_INC_EFF_DT,CI_CREATE_BY,CI_CREATE_DT)");
            strSql.Append(" values (");
            strSql.Append("@CI_CUST_KEY,@CI_INC_TYP_CD,@CI_INC_TOT_AMT,@CI_INC_HIGH_AMT,@CI_INC_LOW_AMT,@CI_INC_SRC_CD,@CI_INC_EFF_DT,@CI_CREATE_BY,@CI_CREATE_DT)");
            SqlParameter[] parameters = {
					new SqlParameter("@CI_CUST_KEY", SqlDbType.NVarChar),
					new SqlParameter("@CI_INC_TYP_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@CI_INC_TOT_AMT", SqlDbType.Decimal,9),
					new SqlParameter("@CI_INC_HIGH_AMT", SqlDbType.Decimal,9),
					new SqlParameter("@CI_INC_LOW_AMT", SqlDbType.Decimal,9),
					new SqlParameter("@CI_INC_SRC_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@CI_INC_EFF_DT", SqlDbType.DateTime),
					new SqlParameter("@CI_CREATE_BY", SqlDbType.NVarChar),
					new SqlParameter("@CI_CREATE_DT", SqlDbType.DateTime)};
            parameters[0].Value = model.CiCustKey;
            parameters[1].Value = model.CiIncTypCd;
            parameters[2].Value = model.CiIncTotAmt;
            parameters[3].Value = model.CiIncHighAmt;
            parameters[4].Value = model.CiIncLowAmt;
            parameters[5].Value = model.CiIncSrcCd;
            parameters[6].Value = model.CiIncEffDt;
            parameters[7].Value = model.CiCreateBy;
            parameters[8].Value = model.CiCreateDt;

            // SqlParameters in text commands are bound by name, so the array order only has to
            // agree with the indexes used to set the values above.
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新客户收入信息
        /// </summary>
        public void ModifCustIncomInfo(CustIncomeData model)
        {
            // Every listed column, including CI_CUST_KEY, is replaced with the model's value for
            // the row chosen by CI_KEY. The CI_CREATE_ columns are not touched, so the creation
            // data survives the update.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update CUST_INCOME set ");
            strSql.Append("CI_CUST_KEY=@CI_CUST_KEY,");
            strSql.Append("CI_INC_TYP_CD=@CI_INC_TYP_CD,");
            strSql.Append("CI_INC_TOT_AMT=@CI_INC_TOT_AMT,");
            strSql.Append("CI_INC_HIGH_AMT=@CI_INC_HIGH_AMT,");
            strSql.Append("CI_INC_LOW_AMT=@CI_INC_LOW_AMT,");
            strSql.Append("CI_INC_SRC_CD=@CI_INC_SRC_CD,");
            strSql.Append("CI_INC_EFF_DT=@CI_INC_EFF_DT,");
            strSql.Append("CI_LST_MAINT_DT=@CI_LST_MAINT_DT,");
            strSql.Append("CI_LST_MAINT_BY=@CI_LST_MAINT_BY");
            strSql.Append(" where CI_KEY=@CI_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@CI_CUST_KEY", SqlDbType.NVarChar),
					new SqlParameter("@CI_INC_TYP_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@CI_INC_TOT_AMT", SqlDbType.Decimal,9),
					new SqlParameter("@CI_INC_HIGH_AMT", SqlDbType.Decimal,9),
					new SqlParameter("@CI_INC_LOW_AMT", SqlDbType.Decimal,9),
					new SqlParameter("@CI_INC_SRC_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@CI_INC_EFF_DT", SqlDbType.DateTime),
                    new SqlParameter("@CI_LST_MAINT_DT", SqlDbType.DateTime),
					new SqlParameter("@CI_LST_MAINT_BY", SqlDbType.NVarChar),
                    new SqlParameter("@CI_KEY", SqlDbType.Int)};
            parameters[0].Value = model.CiCustKey;
            parameters[1].Value = model.CiIncTypCd;
            parameters[2].Value = model.CiIncTotAmt;
            parameters[3].Value = model.CiIncHighAmt;
            parameters[4].Value = model.CiIncLowAmt;
            parameters[5].Value = model.CiIncSrcCd;
            parameters[6].Value = model.CiIncEffDt;
            parameters[7].Value = model.CiLstMaintDt;
            parameters[8].Value = model.CiLstMaintBy;
            parameters[9].Value = model.CiKey;

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public void Delete(StringBuilder ciKey, string custKey)
        {
            StringBuilder strSql = new StringBuilder();
            // ciKey holds a comma-separated key list, and empty pieces from doubled or trailing
            // commas are dropped.
            string[] keys = ciKey.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] names = new string[keys.Length];
            // One extra slot at the end holds the customer key parameter.
            SqlParameter[] parameters = new SqlParameter[keys.Length + 1];
            for (int i = 0; i < keys.Length; i++)
            {
                names[i] = "@CI_KEY" + i;
                parameters[i] = new SqlParameter(names[i], SqlDbType.Int, 4);
                // Each piece is trimmed of spaces and single quotes before parsing, so '3', '7'
                // gives 3 and 7, named @CI_KEY0 and @CI_KEY1. A piece that is not a whole number
                // makes int.Parse throw before anything is sent to the database.
                parameters[i].Value = int.Parse(keys[i].Trim().Trim('\'').Trim());
            }
            parameters[keys.Length] = new SqlParameter("@CI_CUST_KEY", SqlDbType.NVarChar);
            // A null customer key is sent as an empty string, so only rows with an empty
            // CI_CUST_KEY could match.
            parameters[keys.Length].Value = custKey ?? string.Empty;
            strSql.Append("delete CUST_INCOME ");
            // For keys 3 and 7 the statement ends with where CI_KEY in (@CI_KEY0,@CI_KEY1) AND
            // CI_CUST_KEY= @CI_CUST_KEY. Keys that belong to another customer are therefore left
            // alone.
            strSql.AppendFormat(" where CI_KEY in ({0}) AND CI_CUST_KEY= @CI_CUST_KEY", string.Join(",", names));
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }
        /// <summary>
        /// Deletes by key alone, without the customer check that the list overload applies.
        /// </summary>
        public void Delete(int ciKey)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete CUST_INCOME ");
            strSql.Append(" where CI_KEY=@CI_KEY");
            SqlParameter[] parameters = { new SqlParameter("@CI_KEY", SqlDbType.Int, 4) };
            parameters[0].Value = ciKey;
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public CustIncomeData GetModel(int CI_KEY)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from CUST_INCOME ");
            strSql.Append(" where CI_KEY=@CI_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@CI_KEY", SqlDbType.Int,4)			};
            parameters[0].Value = CI_KEY;

            CustIncomeData custIncData = new CustIncomeData();
            database.LoadData(CommandType.Text, strSql.ToString(), custIncData, "CUST_INCOME", parameters);
            // The entity is returned even when no row has that key, so callers cannot test it for
            // null.
            return custIncData;
        }
        /// <summary>
        /// 获取客户收入信息
        /// </summary>
        public DataSet GetCustIncomeList(string custKey)
        {
            StringBuilder strSql = new StringBuilder();
            // The name lookup uses code type CI_INC_TYP_CD. ISNULL only covers a NULL description,
            // so a type code with no CODE_DESCR row still yields NULL in CI_INC_TYP_CD_NAME.
            strSql.Append(@"select [CI_KEY],[CI_CUST_KEY],
                [CI_INC_TYP_CD],
                (SELECT ISNULL(CDE_CODE_DESCR,'') FROM CODE_DESCR C WHERE C.CDE_INT_TYP_CD='CI_INC_TYP_CD'  AND C.CDE_CODE= CUST_INCOME.CI_INC_TYP_CD)  CI_INC_TYP_CD_NAME,
                [CI_INC_TOT_AMT],[CI_INC_HIGH_AMT],[CI_INC_LOW_AMT],[CI_INC_SRC_CD],[CI_INC_EFF_DT],[CI_LST_MAINT_DT],[CI_LST_MAINT_BY],[CI_CREATE_BY],[CI_CREATE_DT] ");
            strSql.AppendFormat(" FROM CUST_INCOME  WHERE CI_CUST_KEY = '{0}'", EscapeSqlValue(custKey));
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "CUST_INCOME");
            // Always returns the dataset, which may have no rows.
            return ds;
        }

        /// <summary>
        /// 查客户的年收入
        /// </summary>
        public decimal GetCustIncomeAmount(string custKey)
        {
            // SUM over no rows gives NULL, which comes back as DBNull and becomes 0 below.
            string sql = string.Format("SELECT SUM(CI_INC_TOT_AMT) FROM CUST_INCOME WHERE CI_CUST_KEY = '{0}'", EscapeSqlValue(custKey));
            object result = database.ExecuteScalar(sql);
            // Convert.IsDBNull(null) is false and Convert.ToDecimal(null) returns 0, so a null
            // result also ends up as 0.
            if (!Convert.IsDBNull(result))
            {
                return Convert.ToDecimal(result);
            }
            return 0.00m;
        }

    }
}
