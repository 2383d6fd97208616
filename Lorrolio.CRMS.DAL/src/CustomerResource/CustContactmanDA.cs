/*
 * Reads and writes contact rows in CUST_CONTACTMAN through one shared SqlHelper. Add and Update
 * take the first row of the CUST_CONTACTMAN table inside a CustContactmanData and bind its columns
 * to named parameters. The read methods build SELECT text, load it into a DataSet table named
 * CUST_CONTACTMAN and return it. The translated reads replace code columns with their CODE_DESCR
 * text. Delete only sets CCM_DEL_FG to 1; the list and existence queries skip those rows, while
 * GetModel and GetTranCodeModel do not filter on the flag.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类:CustContactmanDA
    /// </summary>
    public class CustContactmanDA
    {

        /// <summary>
        /// Static, so every CustContactmanDA instance sends its SQL through the same helper, which
        /// is obtained once when the class is first used.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// GetModel fills {0} with AppendFormat after EscapeSql has doubled any quotes, so the key
        /// stays inside the quoted literal.
        /// </summary>
        public static readonly string GETCONTACTMAN_SQL = "SELECT * FROM CUST_CONTACTMAN WHERE CCM_KEY='{0}'";

        /// <summary>
        /// Each subquery looks up a code's description in CODE_DESCR, choosing the code family by
        /// CDE_INT_TYP_CD. Each result is aliased back to the original column name, so a caller
        /// reading CCM_LEVEL gets text instead of the stored integer. A code with no CODE_DESCR
        /// entry comes back as NULL.
        /// </summary>
        public static readonly string GET_TRAN_CONTACTMAN_SQL = @"SELECT	CCM_KEY,CCM_NAME,CCM_NICKNAME,
		                                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD='CCM_LEVEL' AND CDE_CODE=CCM_LEVEL) CCM_LEVEL,
		                                                                    CCM_OFC_TEL,CCM_MOB,CCM_HOME_TEL,CCM_EMAIL,CCM_HOMEPAGE,CCM_QQ,CCM_MSN,
		                                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD='PER_MARIT_STAT_CD' AND CDE_CODE = CCM_MARIT_STAT_CD) CCM_MARIT_STAT_CD,
		                                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD='PER_EDUC_LEVEL_CD' AND CDE_CODE = CCM_STUDENT_CD) CCM_STUDENT_CD,
		                                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD='CCM_HEALTH_CD' AND CDE_CODE = CCM_HEALTH_CD) CCM_HEALTH_CD,
		                                                                    CCM_DEFORMITY,CCM_CR_DT,CCM_UP_DT 
                                                                    FROM CUST_CONTACTMAN  WHERE CCM_KEY='{0}'";

        /// <summary>
        /// Doubles every single quote so the value cannot end the literal it is placed in: a'b
        /// becomes a''b, and the clause reads CCM_KEY='a''b'. A null input stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region IDataAccess实现

        /// <summary>
        /// 增加联系人
        /// </summary>
        public bool Add(CustContactmanData custContactman)
        {
            // Only the first row is written. A missing table, an empty table or a missing column
            // throws here or in the assignments below. Those lines run before the try, so these
            // cases raise an exception instead of returning false.
            DataRow custContactmanRow=custContactman.Tables["CUST_CONTACTMAN"].Rows[0];
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CUST_CONTACTMAN(");
            strSql.Append("CCM_KEY,CCM_CUST_KEY,CCM_NAME,CCM_NICKNAME,CCM_LEVEL,CCM_TEL,CCM_EMAIL,CCM_HOMEPAGE,CCM_QQ,CCM_MSN,CCM_MARIT_STAT_CD,CCM_STUDENT_CD,CCM_HEALTH_CD,CCM_DEFORMITY,CCM_INC,CCM_HOUSE,CCM_FAMILY,CCM_CREATE_DT,CCM_CREATE_BY,CCM_REMARK,CCM_DEFAULT)");
            strSql.Append(" values (");
            strSql.Append("@CCM_KEY,@CCM_CUST_KEY,@CCM_NAME,@CCM_NICKNAME,@CCM_LEVEL,@CCM_TEL,@CCM_EMAIL,@CCM_HOMEPAGE,@CCM_QQ,@CCM_MSN,@CCM_MARIT_STAT_CD,@CCM_STUDENT_CD,@CCM_HEALTH_CD,@CCM_DEFORMITY,@CCM_INC,@CCM_HOUSE,@CCM_FAMILY,@CCM_CREATE_DT,@CCM_CREATE_BY,@CCM_REMARK,@CCM_DEFAULT)");
            // The assignments below set values by array index, so adding or moving a parameter
            // here means renumbering every assignment. The SQL text binds by parameter name, so
            // its column order is independent of this array.
            SqlParameter[] parameters= {
					new SqlParameter("@CCM_KEY", SqlDbType.NVarChar),						
					new SqlParameter("@CCM_CUST_KEY", SqlDbType.NVarChar),  
                    new SqlParameter("@CCM_NAME", SqlDbType.NVarChar),  
                    new SqlParameter("@CCM_NICKNAME", SqlDbType.NVarChar), 
					new SqlParameter("@CCM_LEVEL", SqlDbType.Int,4),
					new SqlParameter("@CCM_TEL", SqlDbType.NVarChar),	
                    new SqlParameter("@CCM_EMAIL", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_HOMEPAGE", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_QQ", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_MSN", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_MARIT_STAT_CD", SqlDbType.Int,4),
                    new SqlParameter("@CCM_STUDENT_CD", SqlDbType.Int,4),
                    new SqlParameter("@CCM_HEALTH_CD", SqlDbType.Int,4),
                    new SqlParameter("@CCM_DEFORMITY", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_INC", SqlDbType.Money,8),
                    new SqlParameter("@CCM_HOUSE", SqlDbType.Money,8),
                    new SqlParameter("@CCM_FAMILY", SqlDbType.Int,4),
                    new SqlParameter("@CCM_CREATE_DT", SqlDbType.DateTime),
                    new SqlParameter("@CCM_CREATE_BY", SqlDbType.NVarChar),						
					new SqlParameter("@CCM_REMARK", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_DEFAULT", SqlDbType.NVarChar)
                                        };
            // Row values are passed as they are, so a DBNull column is sent as SQL NULL.
            parameters[0].Value = custContactmanRow["CCM_KEY"];
            parameters[1].Value = custContactmanRow["CCM_CUST_KEY"];
            parameters[2].Value = custContactmanRow["CCM_NAME"];
            parameters[3].Value = custContactmanRow["CCM_NICKNAME"];
            parameters[4].Value = custContactmanRow["CCM_LEVEL"];
            parameters[5].Value = custContactmanRow["CCM_TEL"];
            parameters[6].Value = custContactmanRow["CCM_EMAIL"];
            parameters[7].Value = custContactmanRow["CCM_HOMEPAGE"];
            parameters[8].Value = custContactmanRow["CCM_QQ"];
            parameters[9].Value = custContactmanRow["CCM_MSN"];
            parameters[10].Value = custContactmanRow["CCM_MARIT_STAT_CD"];
            parameters[11].Value = custContactmanRow["CCM_STUDENT_CD"];
            parameters[12].Value = custContactmanRow["CCM_HEALTH_CD"];
            parameters[13].Value = custContactmanRow["CCM_DEFORMITY"];
            parameters[14].Value = custContactmanRow["CCM_INC"];
            parameters[15].Value = custContactmanRow["CCM_HOUSE"];
            parameters[16].Value = custContactmanRow["CCM_FAMILY"];
            // The creation date and creator come from the row, not the server, so the caller must
            // fill them before calling Add.
            parameters[17].Value = custContactmanRow["CCM_CREATE_DT"];
            parameters[18].Value = custContactmanRow["CCM_CREATE_BY"];
            parameters[19].Value = custContactmanRow["CCM_REMARK"];
            parameters[20].Value = custContactmanRow["CCM_DEFAULT"];
            // Any exception from the statement is caught and becomes false; the exception itself
            // never reaches the caller. Only this call is guarded.
            try
            {
                database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 更新联系人
        /// </summary>
        public bool Update(CustContactmanData custContactman)
        {
            // Same first-row rule as Add. The row must also contain CCM_LST_MAINT_DT,
            // CCM_LST_MAINT_BY, CCM_PHONE_AREA and CCM_PHONE_EXT, which Add never reads.
            DataRow custContactmanRow = custContactman.Tables["CUST_CONTACTMAN"].Rows[0];
            StringBuilder strSql = new StringBuilder();
            // Every listed column is overwritten from the row, and a DBNull in the row sets it to
            // NULL. The CCM_CREATE_ columns are not in the list, so an update leaves them as they
            // are.
            strSql.Append("update CUST_CONTACTMAN set ");
            strSql.Append("CCM_CUST_KEY=@CCM_CUST_KEY,");
            strSql.Append("CCM_NAME=@CCM_NAME,");
            strSql.Append("CCM_NICKNAME=@CCM_NICKNAME,");
            strSql.Append("CCM_LEVEL=@CCM_LEVEL,");
            strSql.Append("CCM_TEL=@CCM_TEL,");
            strSql.Append("CCM_EMAIL=@CCM_EMAIL,");
            strSql.Append("CCM_HOMEPAGE=@CCM_HOMEPAGE,");
            strSql.Append("CCM_QQ=@CCM_QQ,");
            strSql.Append("CCM_MSN=@CCM_MSN,");
            strSql.Append("CCM_MARIT_STAT_CD=@CCM_MARIT_STAT_CD,");
            strSql.Append("CCM_STUDENT_CD=@CCM_STUDENT_CD,");
            strSql.Append("CCM_HEALTH_CD=@CCM_HEALTH_CD,");
            strSql.Append("CCM_DEFORMITY=@CCM_DEFORMITY,");
            strSql.Append("CCM_INC=@CCM_INC,");
            strSql.Append("CCM_HOUSE=@CCM_HOUSE,");
            strSql.Append("CCM_FAMILY=@CCM_FAMILY,");
            strSql.Append("CCM_LST_MAINT_DT=@CCM_LST_MAINT_DT,");
            strSql.Append("CCM_LST_MAINT_BY=@CCM_LST_MAINT_BY,");
            strSql.Append("CCM_REMARK=@CCM_REMARK,");
            strSql.Append("CCM_DEFAULT=@CCM_DEFAULT,");
            strSql.Append("CCM_PHONE_AREA=@CCM_PHONE_AREA,");
            strSql.Append("CCM_PHONE_EXT=@CCM_PHONE_EXT");
            strSql.Append(" where CCM_KEY=@CCM_KEY");
            // @CCM_KEY is last (index 22) because it feeds only the WHERE clause. As in Add, the
            // index-based assignments below depend on this order.
            SqlParameter[] parameters = {
					new SqlParameter("@CCM_CUST_KEY", SqlDbType.NVarChar),  
                    new SqlParameter("@CCM_NAME", SqlDbType.NVarChar),  
                    new SqlParameter("@CCM_NICKNAME", SqlDbType.NVarChar), 
					new SqlParameter("@CCM_LEVEL", SqlDbType.Int,4),
					new SqlParameter("@CCM_TEL", SqlDbType.NVarChar),	
                    new SqlParameter("@CCM_EMAIL", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_HOMEPAGE", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_QQ", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_MSN", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_MARIT_STAT_CD", SqlDbType.Int,4),
                    new SqlParameter("@CCM_STUDENT_CD", SqlDbType.Int,4),
                    new SqlParameter("@CCM_HEALTH_CD", SqlDbType.Int,4),
                    new SqlParameter("@CCM_DEFORMITY", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_INC", SqlDbType.Money,8),
                    new SqlParameter("@CCM_HOUSE", SqlDbType.Money,8),
                    new SqlParameter("@CCM_FAMILY", SqlDbType.Int,4),
                    new SqlParameter("@CCM_LST_MAINT_DT", SqlDbType.DateTime),
                    new SqlParameter("@CCM_LST_MAINT_BY", SqlDbType.NVarChar),						
					new SqlParameter("@CCM_REMARK", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_DEFAULT", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_PHONE_AREA", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_PHONE_EXT", SqlDbType.NVarChar),
					new SqlParameter("@CCM_KEY", SqlDbType.NVarChar)

                                        };
            parameters[0].Value = custContactmanRow["CCM_CUST_KEY"];
            parameters[1].Value = custContactmanRow["CCM_NAME"];
            parameters[2].Value = custContactmanRow["CCM_NICKNAME"];
            parameters[3].Value = custContactmanRow["CCM_LEVEL"];
            parameters[4].Value = custContactmanRow["CCM_TEL"];
            parameters[5].Value = custContactmanRow["CCM_EMAIL"];
            parameters[6].Value = custContactmanRow["CCM_HOMEPAGE"];
            parameters[7].Value = custContactmanRow["CCM_QQ"];
            parameters[8].Value = custContactmanRow["CCM_MSN"];
            parameters[9].Value = custContactmanRow["CCM_MARIT_STAT_CD"];
            parameters[10].Value = custContactmanRow["CCM_STUDENT_CD"];
            parameters[11].Value = custContactmanRow["CCM_HEALTH_CD"];
            parameters[12].Value = custContactmanRow["CCM_DEFORMITY"];
            parameters[13].Value = custContactmanRow["CCM_INC"];
            parameters[14].Value = custContactmanRow["CCM_HOUSE"];
            parameters[15].Value = custContactmanRow["CCM_FAMILY"];
            parameters[16].Value = custContactmanRow["CCM_LST_MAINT_DT"];
            parameters[17].Value = custContactmanRow["CCM_LST_MAINT_BY"];
            parameters[18].Value = custContactmanRow["CCM_REMARK"];
            parameters[19].Value = custContactmanRow["CCM_DEFAULT"];
            parameters[20].Value = custContactmanRow["CCM_PHONE_AREA"];
            parameters[21].Value = custContactmanRow["CCM_PHONE_EXT"];
            parameters[22].Value = custContactmanRow["CCM_KEY"];
            // Exceptions pass on to the caller, so Update either returns true or throws. The
            // affected-row count is not checked, so a key that matches no row still returns true.
            try
            {
                database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 删除联系人
        /// </summary>
        public void Delete(string ccmKey)
        {

            StringBuilder strSql = new StringBuilder();
            // The row stays in the table with CCM_DEL_FG set to 1. GetTranslateList,
            // GetTranslateListByCustKey and Exists leave such rows out through their CCM_DEL_FG<>1
            // conditions.
            strSql.Append("UPDATE CUST_CONTACTMAN SET CCM_DEL_FG=1 WHERE CCM_KEY=@CCM_KEY");
            // The key parameter is declared with size 18, unlike the unsized key parameters in Add
            // and Update.
            SqlParameter[] parameters = {
					new SqlParameter("@CCM_KEY", SqlDbType.NVarChar,18)			};
            parameters[0].Value =ccmKey;

            // There is no try block and no return value, so failures reach the caller, and nothing
            // reports whether a row matched.
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public CustContactmanData GetModel(string ccmKey)
        {
            // Both null and empty keys are rejected before any SQL is built.
            if (string.IsNullOrEmpty(ccmKey))
            {
                throw new ArgumentNullException("CCM_KEY");
            }

            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(GETCONTACTMAN_SQL, EscapeSql(ccmKey));
            CustContactmanData ccmData = new CustContactmanData();
            // The typed data set is filled under the table name CUST_CONTACTMAN, and the check
            // below reads the table by that same name.
            database.LoadData(strSql.ToString(), ccmData, "CUST_CONTACTMAN");
            // When no row matches, the method returns null rather than an empty data set, so
            // callers must test for null.
            if (ccmData.Tables["CUST_CONTACTMAN"].Rows.Count > 0)
            {

                return ccmData;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 得到翻译后的数据
        /// </summary>
        public DataSet GetTranCodeModel(string ccmKey)
        {
            // Uses the same key rule and the same null-on-no-row result as GetModel. The result is
            // a plain DataSet whose code columns hold descriptions, so it cannot be passed to Add
            // or Update, which take CustContactmanData.
            if (string.IsNullOrEmpty(ccmKey))
            {
                throw new ArgumentNullException("CCM_KEY");
            }

            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(GET_TRAN_CONTACTMAN_SQL, EscapeSql(ccmKey));
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "CUST_CONTACTMAN");
            if (ds.Tables["CUST_CONTACTMAN"].Rows.Count > 0)
            {
                return ds;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 带查询条件的数据列表
        /// </summary>
        public DataSet GetTranslateList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Uses the same translated columns as GET_TRAN_CONTACTMAN_SQL but leaves out the WHERE
            // clause, so the branch below can add the deleted-row filter.
            strSql.Append("SELECT \r\n\t                            [CCM_KEY],[CCM_NAME],[CCM_NICKNAME],\r\n\t                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'CCM_LEVEL' AND CDE_CODE=[CCM_LEVEL]) [CCM_LEVEL],\r\n\t                            [CCM_OFC_TEL],[CCM_MOB],[CCM_HOME_TEL],[CCM_EMAIL],[CCM_HOMEPAGE],[CCM_QQ],[CCM_MSN],\r\n\t                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'PER_MARIT_STAT_CD' AND CDE_CODE=[CCM_MARIT_STAT_CD]) [CCM_MARIT_STAT_CD],\r\n\t                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'PER_EDUC_LEVEL_CD' AND CDE_CODE=[CCM_STUDENT_CD]) [CCM_STUDENT_CD],\r\n\t                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'CCM_HEALTH_CD' AND CDE_CODE=[CCM_HEALTH_CD]) [CCM_HEALTH_CD],\r\n\t                            [CCM_DEFORMITY],[CCM_CR_DT],[CCM_UP_DT] \r\n                            FROM CUST_CONTACTMAN \r\n            ");
            // A null strWhere throws at Trim, and whitespace-only input counts as no filter.
            // Otherwise strWhere is appended word for word, so it must be a valid condition on
            // CUST_CONTACTMAN columns. For CCM_NAME like 'A%' the query ends with where
            // CCM_DEL_FG<>1 and CCM_NAME like 'A%'. Because AND binds tighter than OR, a condition
            // a or b gives (CCM_DEL_FG<>1 and a) or b.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where CCM_DEL_FG<>1 and " + strWhere);
            }
            else
            {
                strSql.Append(" where CCM_DEL_FG<>1");
            }
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "CUST_CONTACTMAN");
            // When nothing matches, an empty table is returned, not null, unlike GetModel.
            return ds;
        }
        /// <summary>
        /// 根据custKey得到翻译后的List数据
        /// </summary>
        public DataSet GetTranslateListByCustKey(string custKey)
        {
            StringBuilder strSql = new StringBuilder();
            // Lists one customer's contacts that are not soft-deleted, with codes translated, and
            // higher CCM_CHIEFLY_FG values first. Unlike GetTranslateList, it returns CCM_TEL,
            // income, house, family, remark and the create and maintenance columns. The key is
            // placed in {0} after its quotes are doubled.
            strSql.AppendFormat(@"SELECT 
	                            [CCM_KEY],CCM_CUST_KEY,[CCM_NAME],[CCM_NICKNAME],
	                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'CCM_LEVEL' AND CDE_CODE=[CCM_LEVEL]) [CCM_LEVEL],
	                            [CCM_TEL],[CCM_EMAIL],[CCM_HOMEPAGE],[CCM_QQ],[CCM_MSN],
	                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'PER_MARIT_STAT_CD' AND CDE_CODE=[CCM_MARIT_STAT_CD]) [CCM_MARIT_STAT_CD],
	                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'PER_EDUC_LEVEL_CD' AND CDE_CODE=[CCM_STUDENT_CD]) [CCM_STUDENT_CD],
	                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'CCM_HEALTH_CD' AND CDE_CODE=[CCM_HEALTH_CD]) [CCM_HEALTH_CD],
	                            [CCM_DEFORMITY],CCM_INC,CCM_HOUSE,CCM_FAMILY,CCM_CREATE_DT,CCM_LST_MAINT_DT,CCM_CREATE_BY,CCM_LST_MAINT_BY,CCM_REMARK  
                            FROM CUST_CONTACTMAN  WHERE CCM_CUST_KEY ='{0}' AND CCM_DEL_FG<>1 order by CCM_CHIEFLY_FG desc 
            ", EscapeSql(custKey));
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "CUST_CONTACTMAN");
            // A customer with no contacts gets an empty CUST_CONTACTMAN table, not null.
            return ds;
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ccmKey)
        {
            StringBuilder strSql = new StringBuilder();
            // count(1) counts matching rows that are not soft-deleted, so a deleted contact
            // reports as absent here even though GetModel still loads it.
            strSql.Append("select count(1) from CUST_CONTACTMAN where CCM_KEY='" + EscapeSql(ccmKey) + "' AND CCM_DEL_FG<>1");
            return database.Exists(strSql.ToString());
        }

        #endregion  IDataAccess实现
    }
}
