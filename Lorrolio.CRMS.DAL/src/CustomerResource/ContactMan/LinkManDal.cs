/*
 * Reads and writes contact-person rows for customers in the CUST_CONTACTMAN table, with hobbies
 * stored in CCM_HOBBY and per-screen field settings read from SETWINDOW. Creating and editing a
 * contact goes through the CreateLinkMan and UpdateLinkMan stored procedures, or through the plain
 * SQL Add and Update methods. Each of these takes its values from the first row of the
 * CUST_CONTACTMAN table inside a LinkManData. Deletion is soft: rows get CCM_DEL_FG=1, and every
 * list, lookup and Exists query filters them out with CCM_DEL_FG<>1. All methods share one static
 * SqlHelper. Values spliced into SQL text pass through EscapeSql, but the strWhere arguments of
 * the list methods are appended exactly as given.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerData;

namespace Lorrolio.CRMS.DAL.CustomerResource.ContactMan
{   
    /// <summary>
    /// 数据访问类:客户联系人表
    /// </summary>
    public class LinkManDal
    {
        /// <summary>
        /// One helper, taken from SqlHelper.GetInstance, is held in a static field, so every
        /// LinkManDal instance and every method below uses the same object for each query and
        /// command.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();
        #region Language Command
        /// <summary>
        /// Template for String.Format or AppendFormat; {0} is replaced by an escaped CCM_KEY. It
        /// has no CCM_DEL_FG filter, so GetModel also returns soft-deleted contacts.
        /// </summary>
        public static readonly string GETCONTACTMAN_SQL
            = @"SELECT * FROM CUST_CONTACTMAN WHERE CCM_KEY='{0}'";
        #endregion Language Command

        #region Language Command
        /// <summary>
        /// Same single-contact lookup, but level, marital status, education and health codes are
        /// swapped for their CDE_CODE_DESCR text from CODE_DESCR, matched by CDE_INT_TYP_CD. A code
        /// with no matching description comes back as NULL in that column.
        /// </summary>
        public static readonly string GET_TRAN_CONTACTMAN_SQL
             = @"SELECT	CCM_KEY,CCM_NAME,CCM_NICKNAME,
		                                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD='CCM_LEVEL' AND CDE_CODE=CCM_LEVEL) CCM_LEVEL,
		                                                                    CCM_OFC_TEL,CCM_MOB,CCM_HOME_TEL,CCM_EMAIL,CCM_HOMEPAGE,CCM_QQ,CCM_MSN,
		                                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD='PER_MARIT_STAT_CD' AND CDE_CODE = CCM_MARIT_STAT_CD) CCM_MARIT_STAT_CD,
		                                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD='PER_EDUC_LEVEL_CD' AND CDE_CODE = CCM_STUDENT_CD) CCM_STUDENT_CD,
		                                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD='CCM_HEALTH_CD' AND CDE_CODE = CCM_HEALTH_CD) CCM_HEALTH_CD,
		                                                                    CCM_DEFORMITY,CCM_CR_DT,CCM_UP_DT ,CCM_SMSSERVICE ,CCM_DOB
                                                                    FROM CUST_CONTACTMAN  WHERE CCM_KEY='{0}'";
        #endregion Language Command

        #region 客户联系人
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so a value can sit inside a '...' SQL literal: O'Neil
            // becomes O''Neil, and WHERE CCM_KEY='O''Neil' then matches the stored O'Neil. Null
            // stays null; concatenated into SQL it then adds nothing, which gives ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 添加客户联系人
        /// </summary>
        /// <param name="model">客户联系人数据实体</param>
        /// <param name="hobbyList">兴趣爱好列表</param>
        /// <param name="flag">受影响的行数</param>
        public bool AddLinkMan(LinkManData model, string hobbyList, out int flag)
        {
            // A null model, or an empty first table, returns false with flag 0 before any
            // parameter is built or any database call is made.
            if (model == null || model.Tables[0].Rows.Count == 0)
            {
                flag = 0;
                return false;
            }
            if (model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_KEY"] == null || model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_CUST_KEY"] == null) 
            {
                flag = 0;
                return false; 
            }

            #region 组织新增语句
            // These parameters are bound by name to the CreateLinkMan stored procedure, so a name
            // must match the procedure's own parameter name, not its array position. The lengths
            // given, such as 18 for keys and 1000 for the hobby list, set the declared parameter
            // size.
            SqlParameter[] param = new SqlParameter[]
					{
						new SqlParameter("@CCM_KEY",SqlDbType.NVarChar,18),
						new SqlParameter("@CCM_CUST_KEY",SqlDbType.NVarChar,18),
						new SqlParameter("@CCM_NAME",SqlDbType.NVarChar,60),
						new SqlParameter("@CCM_NICKNAME",SqlDbType.NVarChar,60),
						new SqlParameter("@CCM_LEVEL",SqlDbType.SmallInt),
						new SqlParameter("@CCM_TEL",SqlDbType.NVarChar,20),
						new SqlParameter("@CCM_EMAIL",SqlDbType.NVarChar,50),
						new SqlParameter("@CCM_HOMEPAGE",SqlDbType.NVarChar,200),
						new SqlParameter("@CCM_QQ",SqlDbType.NVarChar,20),
						new SqlParameter("@CCM_MSN",SqlDbType.NVarChar,50),
						new SqlParameter("@CCM_MARIT_STAT_CD",SqlDbType.Int),
                        new SqlParameter("@CCM_STUDENT_CD",SqlDbType.Int),
						new SqlParameter("@CCM_HEALTH_CD",SqlDbType.Int),
						new SqlParameter("@CCM_DEFORMITY",SqlDbType.NVarChar,500),
						new SqlParameter("@CCM_INC",SqlDbType.Money),
						new SqlParameter("@CCM_HOUSE",SqlDbType.Money),
						new SqlParameter("@CCM_FAMILY",SqlDbType.Int),
						new SqlParameter("@CCM_CREATE_DT",SqlDbType.DateTime),
						new SqlParameter("@CCM_LST_MAINT_DT",SqlDbType.DateTime),
						new SqlParameter("@CCM_CREATE_BY",SqlDbType.NVarChar,18),
						new SqlParameter("@CCM_LST_MAINT_BY",SqlDbType.NVarChar,18),
                        new SqlParameter("@CCM_REMARK",SqlDbType.NVarChar,100),
						new SqlParameter("@CCM_DEFAULT",SqlDbType.NVarChar,500),
						new SqlParameter("@hobbyList",SqlDbType.NVarChar,1000),
                        new SqlParameter("@CCM_SEX_CD",SqlDbType.SmallInt),
                        new SqlParameter("@CCM_NATIVE_PLACE",SqlDbType.NVarChar,200),
                        new SqlParameter("@CCM_OCCUP",SqlDbType.NVarChar,20),
                        new SqlParameter("@CCM_CHIEFLY_FG",SqlDbType.Bit),
                        new SqlParameter("@CCM_SMSService",SqlDbType.Bit),
                        new SqlParameter("@CCM_DOB",SqlDbType.DateTime)};

            // Every value comes from row 0 of the CUST_CONTACTMAN table. The DataRow indexer
            // throws ArgumentException if a named column is not in that table, and DBNull values
            // pass through as SQL NULL. The index on the left has to line up with the parameter
            // order declared above.
            param[0].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_KEY"];
            param[1].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_CUST_KEY"];
            param[2].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_NAME"];
            param[3].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_NICKNAME"];
            param[4].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_LEVEL"];
            param[5].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_TEL"];
            param[6].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_EMAIL"];
            param[7].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_HOMEPAGE"];
            param[8].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_QQ"];
            param[9].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_MSN"];
            param[10].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_MARIT_STAT_CD"];
            param[11].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_STUDENT_CD"];
            param[12].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_HEALTH_CD"];
            param[13].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_DEFORMITY"];
            param[14].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_INC"];
            param[15].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_HOUSE"];
            param[16].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_FAMILY"];
            param[17].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_CREATE_DT"];
            param[18].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_LST_MAINT_DT"];
            param[19].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_CREATE_BY"];
            param[20].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_LST_MAINT_BY"];
            param[21].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_REMARK"];
            param[22].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_DEFAULT"];   
            // An empty or null hobby list is sent as DBNull. Otherwise the raw string is passed on
            // as it is, and how it is split up is left to the stored procedure.
            if (string.IsNullOrEmpty(hobbyList)) 
            {
                param[23].Value = DBNull.Value;
            }
            else param[23].Value = hobbyList;
            param[24].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_SEX_CD"];
            param[25].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_NATIVE_PLACE"];
            param[26].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_OCCUP"];
            param[27].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_CHIEFLY_FG"];
            param[28].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_SMSSERVICE"];
            param[29].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_DOB"];

            #endregion 组织新增语句
            // An out parameter has to be assigned on every path, so flag starts at 0 before the
            // call that may throw.
            flag = 0;
            try
            {
                // flag receives the count ExecuteNonqueryWithParam returns for the procedure call,
                // and the method's result depends only on whether that count is above zero.
                flag = database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "CreateLinkMan", param);
            }
            catch (Exception ex)
            {
                // When ExceptionManager.HandleException returns true, the original exception is
                // rethrown with its stack. When it returns false, the failure turns into flag 0
                // and a false result.
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw;
                }
                else
                {
                    flag = 0;
                    return false;
                }
            }
            // A positive affected count, for example 1 after one insert, means success. A count of
            // 0, and the negative value SQL Server returns under SET NOCOUNT ON, both give false.
            return flag > 0 ? true : false;
        }

        /// <summary>
        /// 增加个客户联系人
        /// </summary>
        public bool Add(LinkManData custContactman)
        {

            // Only the first row is used. A table with no rows makes Rows[0] throw
            // IndexOutOfRangeException, because this method has no null or empty guard.
            DataRow r = custContactman.Tables["CUST_CONTACTMAN"].Rows[0];
            #region  语句
     	    // The insert writes a smaller set of columns than AddLinkMan sends. Sex, native place,
     	    // occupation, primary flag and hobbies are not written here, so those columns get
     	    // their table defaults.
     	    StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into CUST_CONTACTMAN(");			
			strSql.Append("CCM_KEY,CCM_CUST_KEY,CCM_NAME,CCM_NICKNAME,CCM_LEVEL,CCM_TEL,CCM_EMAIL,CCM_HOMEPAGE,CCM_QQ,CCM_MSN,CCM_MARIT_STAT_CD,CCM_STUDENT_CD,CCM_HEALTH_CD,CCM_DEFORMITY,CCM_INC,CCM_HOUSE,CCM_FAMILY,CCM_CREATE_DT,CCM_CREATE_BY,CCM_LST_MAINT_DT,CCM_LST_MAINT_BY,CCM_REMARK,CCM_DEFAULT,CCM_SMSSERVICE,CCM_DOB)");
			strSql.Append(" values (");
			strSql.Append("@CCM_KEY,@CCM_CUST_KEY,@CCM_NAME,@CCM_NICKNAME,@CCM_LEVEL,@CCM_TEL,@CCM_EMAIL,@CCM_HOMEPAGE,@CCM_QQ,@CCM_MSN,@CCM_MARIT_STAT_CD,@CCM_STUDENT_CD,@CCM_HEALTH_CD,@CCM_DEFORMITY,@CCM_INC,@CCM_HOUSE,@CCM_FAMILY,@CCM_CREATE_DT,@CCM_CREATE_BY,@CCM_LST_MAINT_DT,@CCM_LST_MAINT_BY,@CCM_REMARK,@CCM_DEFAULT,@CCM_SMSSERVICE,@CCM_DOB)");
			// These names must match the @ placeholders in the VALUES list built above. A name
			// present in the SQL but missing here makes SQL Server reject the statement.
			SqlParameter[] parameters = {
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
					new SqlParameter("@CCM_LST_MAINT_DT", SqlDbType.DateTime),
					new SqlParameter("@CCM_LST_MAINT_BY", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_REMARK",SqlDbType.NVarChar),
					new SqlParameter("@CCM_DEFAULT", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_SMSSERVICE",SqlDbType.Bit),
                    new SqlParameter("@CCM_DOB",SqlDbType.DateTime)};
            #endregion 语句
			// Values are copied straight from the row, so DBNull stays SQL NULL. The row must
			// contain every column named here, or the indexer throws before the insert runs.
			parameters[0].Value = r["CCM_KEY"];
			parameters[1].Value = r["CCM_CUST_KEY"];
			parameters[2].Value = r["CCM_NAME"];
			parameters[3].Value = r["CCM_NICKNAME"];
			parameters[4].Value = r["CCM_LEVEL"];
			parameters[5].Value = r["CCM_TEL"];
			parameters[6].Value = r["CCM_EMAIL"];
			parameters[7].Value = r["CCM_HOMEPAGE"];
			parameters[8].Value = r["CCM_QQ"];
			parameters[9].Value = r["CCM_MSN"];
			parameters[10].Value = r["CCM_MARIT_STAT_CD"];
			parameters[11].Value = r["CCM_STUDENT_CD"];
			parameters[12].Value = r["CCM_HEALTH_CD"];
			parameters[13].Value = r["CCM_DEFORMITY"];
			parameters[14].Value = r["CCM_INC"];
			parameters[15].Value = r["CCM_HOUSE"];
			parameters[16].Value = r["CCM_FAMILY"];
			parameters[17].Value = r["CCM_CREATE_DT"];
			parameters[18].Value = r["CCM_CREATE_BY"];
			parameters[19].Value = r["CCM_LST_MAINT_DT"];
			parameters[20].Value = r["CCM_LST_MAINT_BY"];
            parameters[21].Value = r["CCM_REMARK"];
			parameters[22].Value = r["CCM_DEFAULT"];
            parameters[23].Value = r["CCM_SMSSERVICE"];
            parameters[24].Value = r["CCM_DOB"];
            // The affected row count is ignored. Any exception from the command, such as a
            // duplicate CCM_KEY, is caught and turned into false, and otherwise the method returns
            // true.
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
        /// 更新
        /// </summary>
        public bool Update(LinkManData custContactman)
        {
            #region  语句
            // Every listed column is overwritten from row 0, including the creation date and
            // creator. A caller must therefore load the full row first, for example through
            // GetModel, or those fields are replaced with whatever the row holds.
            DataRow r = custContactman.Tables["CUST_CONTACTMAN"].Rows[0];
            StringBuilder strSql = new StringBuilder();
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
            strSql.Append("CCM_CREATE_DT=@CCM_CREATE_DT,");
            strSql.Append("CCM_CREATE_BY=@CCM_CREATE_BY,");
            strSql.Append("CCM_LST_MAINT_DT=@CCM_LST_MAINT_DT,");
            strSql.Append("CCM_LST_MAINT_BY=@CCM_LST_MAINT_BY,");
            strSql.Append("CCM_REMARK=@CCM_REMARK,");
            strSql.Append("CCM_DEFAULT=@CCM_DEFAULT,");
            strSql.Append("CCM_SMSSERVICE=@CCM_SMSSERVICE,");
            strSql.Append("CCM_DOB=@CCM_DOB,");
            strSql.Append("CCM_PHONE_AREA=@CCM_PHONE_AREA,");
            strSql.Append("CCM_PHONE_EXT=@CCM_PHONE_EXT");
            // Only the row whose CCM_KEY equals the row's key is changed. If no row matches,
            // nothing is updated, yet the method still returns true.
            strSql.Append(" where CCM_KEY=@CCM_KEY");
            // The key parameter comes last here, unlike the insert arrays. The value assignments
            // below follow this order, ending with CCM_KEY at index 26.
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
					new SqlParameter("@CCM_CREATE_DT", SqlDbType.DateTime),
					new SqlParameter("@CCM_CREATE_BY", SqlDbType.NVarChar),
					new SqlParameter("@CCM_LST_MAINT_DT", SqlDbType.DateTime),
					new SqlParameter("@CCM_LST_MAINT_BY", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_REMARK",SqlDbType.NVarChar),
					new SqlParameter("@CCM_DEFAULT", SqlDbType.NVarChar),
                    new SqlParameter("@CCM_SMSSERVICE",SqlDbType.Bit),
                    new SqlParameter("@CCM_DOB",SqlDbType.DateTime),
                    new SqlParameter("@CCM_PHONE_AREA",SqlDbType.NVarChar),
                    new SqlParameter("@CCM_PHONE_EXT",SqlDbType.NVarChar),
					new SqlParameter("@CCM_KEY", SqlDbType.NVarChar)};
            #endregion 语句
            // The row must also have CCM_PHONE_AREA and CCM_PHONE_EXT columns, which the insert
            // methods never read. A LinkManData without them throws at those two lines.
            parameters[0].Value = r["CCM_CUST_KEY"];
            parameters[1].Value = r["CCM_NAME"];
            parameters[2].Value = r["CCM_NICKNAME"];
            parameters[3].Value = r["CCM_LEVEL"];
            parameters[4].Value = r["CCM_TEL"];
            parameters[5].Value = r["CCM_EMAIL"];
            parameters[6].Value = r["CCM_HOMEPAGE"];
            parameters[7].Value = r["CCM_QQ"];
            parameters[8].Value = r["CCM_MSN"];
            parameters[9].Value = r["CCM_MARIT_STAT_CD"];
            parameters[10].Value = r["CCM_STUDENT_CD"];
            parameters[11].Value = r["CCM_HEALTH_CD"];
            parameters[12].Value = r["CCM_DEFORMITY"];
            parameters[13].Value = r["CCM_INC"];
            parameters[14].Value = r["CCM_HOUSE"];
            parameters[15].Value = r["CCM_FAMILY"];
            parameters[16].Value = r["CCM_CREATE_DT"];
            parameters[17].Value = r["CCM_CREATE_BY"];
            parameters[18].Value = r["CCM_LST_MAINT_DT"];
            parameters[19].Value = r["CCM_LST_MAINT_BY"];
            parameters[20].Value = r["CCM_REMARK"];
            parameters[21].Value = r["CCM_DEFAULT"];
            parameters[22].Value = r["CCM_SMSSERVICE"];
            parameters[23].Value = r["CCM_DOB"];
            parameters[24].Value = r["CCM_PHONE_AREA"];
            parameters[25].Value = r["CCM_PHONE_EXT"];
            parameters[26].Value = r["CCM_KEY"];
            // Any exception from the update reaches the caller, so a false result is never
            // returned by this overload.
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
        /// 更新客户联系人
        /// </summary>
        /// <param name="model">客户联系人实体对象信息</param>
        /// <param name="hobbyList">兴趣爱好列表</param>
        public bool Update(LinkManData model, string hobbyList)
        {
            // flag is local here, so callers only see the boolean: true when UpdateLinkMan reports
            // more than zero affected rows.
            int flag = 0;
            if (model == null || model.Tables[0].Rows.Count == 0)
            {
                flag = 0;
                return false;
            }
            if (model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_KEY"] == null || model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_CUST_KEY"] == null)
            {
                flag = 0;
                return false; 
            }
			// Same layout as AddLinkMan's array with two phone fields added at the end, bound by
			// name to the UpdateLinkMan procedure. CCM_KEY selects the row to change and must be
			// present in the model row.
			SqlParameter[] param= new SqlParameter[]
					{
						new SqlParameter("@CCM_KEY",SqlDbType.NVarChar,18),
						new SqlParameter("@CCM_CUST_KEY",SqlDbType.NVarChar,18),
						new SqlParameter("@CCM_NAME",SqlDbType.NVarChar,60),
						new SqlParameter("@CCM_NICKNAME",SqlDbType.NVarChar,60),
						new SqlParameter("@CCM_LEVEL",SqlDbType.SmallInt),
						new SqlParameter("@CCM_TEL",SqlDbType.NVarChar,20),
						new SqlParameter("@CCM_EMAIL",SqlDbType.NVarChar,50),
						new SqlParameter("@CCM_HOMEPAGE",SqlDbType.NVarChar,200),
						new SqlParameter("@CCM_QQ",SqlDbType.NVarChar,20),
						new SqlParameter("@CCM_MSN",SqlDbType.NVarChar,50),
						new SqlParameter("@CCM_MARIT_STAT_CD",SqlDbType.Int),
						new SqlParameter("@CCM_STUDENT_CD",SqlDbType.Int),
                        new SqlParameter("@CCM_HEALTH_CD",SqlDbType.Int),
						new SqlParameter("@CCM_DEFORMITY",SqlDbType.NVarChar,500),
						new SqlParameter("@CCM_INC",SqlDbType.Money),
						new SqlParameter("@CCM_HOUSE",SqlDbType.Money),
						new SqlParameter("@CCM_FAMILY",SqlDbType.Int),
						new SqlParameter("@CCM_CREATE_DT",SqlDbType.DateTime),
						new SqlParameter("@CCM_LST_MAINT_DT",SqlDbType.DateTime),
						new SqlParameter("@CCM_CREATE_BY",SqlDbType.NVarChar,18),
						new SqlParameter("@CCM_LST_MAINT_BY",SqlDbType.NVarChar,18),
						new SqlParameter("@CCM_REMARK",SqlDbType.NVarChar,100),
						new SqlParameter("@CCM_DEFAULT",SqlDbType.NVarChar,500),
						new SqlParameter("@hobbyList",SqlDbType.NVarChar,1000),
                        new SqlParameter("@CCM_SEX_CD",SqlDbType.SmallInt),
                        new SqlParameter("@CCM_NATIVE_PLACE",SqlDbType.NVarChar,200),
                        new SqlParameter("@CCM_OCCUP",SqlDbType.NVarChar,20),
                        new SqlParameter("@CCM_CHIEFLY_FG",SqlDbType.Bit),
                        new SqlParameter("@CCM_SMSSERVICE",SqlDbType.Bit),
                        new SqlParameter("@CCM_DOB",SqlDbType.DateTime),
                        new SqlParameter("@CCM_PHONE_AREA",SqlDbType.NVarChar),
                        new SqlParameter("@CCM_PHONE_EXT",SqlDbType.NVarChar)
					};

			param[0].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_KEY"];
			param[1].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_CUST_KEY"];
			param[2].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_NAME"];
			param[3].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_NICKNAME"];
			param[4].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_LEVEL"];
			param[5].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_TEL"];
			param[6].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_EMAIL"];
			param[7].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_HOMEPAGE"];
			param[8].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_QQ"];
			param[9].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_MSN"];
			param[10].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_MARIT_STAT_CD"];
			param[11].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_STUDENT_CD"];
			param[12].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_HEALTH_CD"];
			param[13].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_DEFORMITY"];
			param[14].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_INC"];
			param[15].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_HOUSE"];
			param[16].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_FAMILY"];
			param[17].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_CREATE_DT"];
			param[18].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_LST_MAINT_DT"];
			param[19].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_CREATE_BY"];
			param[20].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_LST_MAINT_BY"];
			param[21].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_REMARK"];
            param[22].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_DEFAULT"];
            // As in AddLinkMan, an empty hobby list goes to the procedure as DBNull rather than an
            // empty string.
            if (string.IsNullOrEmpty(hobbyList))
            {
                param[23].Value = DBNull.Value;
            }
            else param[23].Value = hobbyList;
            param[24].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_SEX_CD"];
			param[25].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_NATIVE_PLACE"];
			param[26].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_OCCUP"];
			param[27].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_CHIEFLY_FG"];
            param[28].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_SMSSERVICE"];
            param[29].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_DOB"];
            param[30].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_PHONE_AREA"];
            param[31].Value = model.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_PHONE_EXT"];
            try
            {
                // The returned count decides the result. Exceptions go through the same handler
                // choice as AddLinkMan: rethrow, or return false.
                flag = database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "UpdateLinkMan", param);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw;
                }
                else
                {
                    flag = 0;
                    return false;
                }
            }
            // Returns true for a positive affected count and false for zero or a negative count.
            return flag > 0 ? true : false;

        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Delete(string ccmKey)
        {
            // This delete is soft: the row stays and CCM_DEL_FG is set to 1. The list, Exists and
            // SetMainLinkMan queries then ignore it, while GetModel and GetLinkManByKey still
            // return it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE CUST_CONTACTMAN SET CCM_DEL_FG=1 WHERE CCM_KEY=@CCM_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@CCM_KEY", SqlDbType.NVarChar,18)		};
            parameters[0].Value = ccmKey;

            // The affected count is discarded. An unknown key changes nothing and raises nothing,
            // and errors from the helper reach the caller.
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除多条数据
        /// </summary>
        public bool DeleteByKeyList(string ccmKeyList)
        {
            // Takes a comma-separated list of contact keys and soft-deletes all of them except the
            // primary contacts. It returns false for an empty list, or when every key was a
            // primary contact.
            if (string.IsNullOrEmpty(ccmKeyList))
                return false;
            // Split keeps spaces and empty entries. For example, "A, B" yields "A" and " B", and
            // the second only matches a key that really begins with a space.
            string[] ccmKeyArray = ccmKeyList.Split(',');

            string where = string.Empty;
            foreach (string ccmKey in ccmKeyArray)
            {
                // Each key costs one query in CheckLinkManPrimary. A key flagged as primary is
                // left out of the condition, so the customer's main contact survives a bulk
                // delete.
                if (!CheckLinkManPrimary(ccmKey))
                {
                    where += "CCM_KEY = '" + EscapeSql(ccmKey) + "' or ";
                }
            }
            // Removes the trailing " or " added by the loop. For "CCM_KEY = 'A' or CCM_KEY = 'B'
            // or ", the last "or" is found and cutting one character before it leaves "CCM_KEY =
            // 'A' or CCM_KEY = 'B'".
            int pos = where.LastIndexOf("or");
            where = pos == -1 ? where : where.Substring(0, pos - 1);

            // An empty condition means no key qualified. Returning here avoids running an UPDATE
            // with an empty WHERE.
            if (string.Equals(where, string.Empty))
                return false;

            // Returns true when at least one row was marked deleted. Keys that do not exist simply
            // match nothing.
            return database.ExecuteNonquery(" UPDATE CUST_CONTACTMAN SET CCM_DEL_FG=1 Where " + where) > 0 ? true : false;
        }

        /// <summary>
        /// Counts rows that have this key and ccm_chiefly_fg = 1, so the answer is true only when
        /// the key belongs to a contact flagged as primary. The count ignores CCM_DEL_FG.
        /// </summary>
        private bool CheckLinkManPrimary(string ccmKey)
        {
            bool isPrimary = false;
            string sql = @"SELECT count(*) from CUST_CONTACTMAN WHERE ccm_chiefly_fg = 1 AND CCM_KEY ='" + EscapeSql(ccmKey) + "'";
            object obj = database.ExecuteScalar(sql);
            // COUNT(*) always gives a number. The DBNull test therefore only guards the Convert
            // call, and any count above zero means primary.
            if (!(obj is DBNull))
            {
                if (Convert.ToInt32(obj) > 0)
                {
                    isPrimary = true;
                }
            }
            return isPrimary;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public LinkManData GetModel(string ccmKey)
        {
            // An empty or null key throws ArgumentNullException naming CCM_KEY, instead of
            // querying for a blank key.
            if (string.IsNullOrEmpty(ccmKey))
            {
                throw new ArgumentNullException("CCM_KEY");
            }
            StringBuilder strSql = new StringBuilder();
            // The escaped key fills the {0} slot inside the quoted literal of GETCONTACTMAN_SQL.
            strSql.AppendFormat(GETCONTACTMAN_SQL, EscapeSql(ccmKey));
            LinkManData ds = new LinkManData();

            // LoadData fills the result under the table name CUST_CONTACTMAN, which is the name
            // the check below and the write methods use to read the row.
            database.LoadData(strSql.ToString(), ds, "CUST_CONTACTMAN");
            // No matching row gives null rather than an empty LinkManData, so callers must test
            // for null before reading Tables[...].Rows[0].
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
        /// 得到一个对象实体
        /// </summary>
        public DataSet GetTranCodeModel(string ccmKey)
        {
            // Same contract as GetModel: an empty key throws, and no match gives null. The result
            // is a plain DataSet whose code columns hold description text instead of numeric
            // codes.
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
        /// 获得分页数据列表
        /// </summary>
        public DataSet GetTranslateList(string userID, string strWhere, int pageCurrent, int pageSize, out int recordsCount)
        {
            // Parameters for the Pagination stored procedure. The whole SELECT built below travels
            // as @QueryStr, declared as NVarChar 4000. @RecordsCount and @PageCount come back as
            // output values.
            SqlParameter[] parameters = {
					new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),
					new SqlParameter("@PageSize",SqlDbType.Int),
					new SqlParameter("@PageCurrent",SqlDbType.Int),
					new SqlParameter("@RecordsCount",SqlDbType.Int),
					new SqlParameter("@PageCount",SqlDbType.Int)};
            StringBuilder strSql = new StringBuilder();
            // The select joins customers (inner, so a contact with no customer row is left out)
            // and employees (left, so creator and maintainer names may be NULL). Coded columns
            // become CODE_DESCR text, and CCM_SEX_CD 1 becomes 男 while any other value, NULL
            // included, becomes 女.
            strSql.Append(@"SELECT 
[CCM_KEY],CCM_CUST_KEY,CUS_NM_LINE,CUS_TYP_CD,[CCM_NAME],[CCM_NICKNAME],
(SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'CCM_LEVEL' AND CDE_CODE=[CCM_LEVEL]) [CCM_LEVEL],
 [CCM_TEL],[CCM_EMAIL],[CCM_HOMEPAGE],[CCM_QQ],[CCM_MSN],
 (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'PER_MARIT_STAT_CD' AND CDE_CODE=[CCM_MARIT_STAT_CD]) [CCM_MARIT_STAT_CD],
(SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'PER_EDUC_LEVEL_CD' AND CDE_CODE=[CCM_STUDENT_CD]) [CCM_STUDENT_CD],
 (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'CCM_HEALTH_CD' AND CDE_CODE=[CCM_HEALTH_CD]) [CCM_HEALTH_CD],
[CCM_DEFORMITY],CCM_INC,CCM_HOUSE,CCM_FAMILY,CCM_CREATE_DT,CCM_LST_MAINT_DT,a.EMP_NAME CCM_CREATE_BY ,b.EMP_NAME CCM_LST_MAINT_BY,CCM_SEX_CD =case CCM_SEX_CD when 1 then '男' else '女'end ,CCM_DEFAULT ,CCM_REMARK,CCM_CHIEFLY_FG,CCM_OCCUP,CCM_NATIVE_PLACE,CCM_SMSSERVICE,CCM_DOB
 FROM CUST_CONTACTMAN inner join cust on(cust_key=ccm_cust_key) 
left join employee a on a.emp_emp_no = CCM_CREATE_BY
left join employee b on b.emp_emp_no = CCM_LST_MAINT_BY ");
            // When Authorization.ValidateSales returns true, results are narrowed to contacts of
            // customers whose cus_emp_id equals the user_emp_key of this user in the users table.
            // If no user matches, the subquery yields NULL and no rows are returned.
            if (Authorization.ValidateSales(userID))
            {
                // A caller condition is combined with AND before the deleted-flag and ownership
                // filters, so it should be a complete boolean expression with no leading WHERE or
                // AND.
                if (strWhere.Trim() != "")
                {
                    strWhere = strWhere + " and CCM_DEL_FG<>1 and ccm_cust_key in (select cust_key from cust where cus_emp_id = (select user_emp_key from users where user_id = '" + EscapeSql(userID) + "'))";
                    strSql.Append(" where " + strWhere);
                }
                else
                {
                    strSql.Append(" where CCM_DEL_FG<>1 and ccm_cust_key in (select cust_key from cust where cus_emp_id = (select user_emp_key from users where user_id = '" + EscapeSql(userID) + "'))");
                }
            }
            else
            {
                if (strWhere.Trim() != "")
                {
                    // When the sales filter does not apply, the deleted-flag test comes first and
                    // the caller's condition is appended after AND without parentheses. A
                    // condition containing OR would therefore bind outside the CCM_DEL_FG test.
                    strSql.Append(" where CCM_DEL_FG<>1 and " + strWhere);
                }
                else
                {
                    strSql.Append(" where CCM_DEL_FG<>1 ");
                }
            }
			// The SQL text is passed as data to the stored procedure. Paging is applied there, and
			// this method only passes the page size and the current page number.
			parameters[0].Value = strSql.ToString();
			parameters[1].Value = pageSize;
			parameters[2].Value = pageCurrent;
			// Output direction lets the procedure write totals back into these parameter objects.
			// They can only be read after LoadData has returned.
			parameters[3].Direction = ParameterDirection.Output;
			parameters[4].Direction = ParameterDirection.Output;
			DataSet ds = new DataSet();
			database.LoadData(CommandType.StoredProcedure,"Pagination", ds,"CUST_CONTACTMAN", parameters);
			// Only the total record count is returned. The page count output is filled by the
			// procedure but is not read here.
			recordsCount = Convert.ToInt32(parameters[3].Value);
			return ds;
        }

        /// <summary>
        /// Same paged query as the overload above without the sales-ownership filter, so every
        /// non-deleted contact matching strWhere is visible.
        /// </summary>
        public DataSet GetTranslateList(string strWhere, int pageCurrent, int pageSize, out int recordsCount)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),
					new SqlParameter("@PageSize",SqlDbType.Int),
					new SqlParameter("@PageCurrent",SqlDbType.Int),
					new SqlParameter("@RecordsCount",SqlDbType.Int),
					new SqlParameter("@PageCount",SqlDbType.Int)};
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"SELECT 
[CCM_KEY],CCM_CUST_KEY,CUS_NM_LINE,CUS_TYP_CD,[CCM_NAME],[CCM_NICKNAME],
(SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'CCM_LEVEL' AND CDE_CODE=[CCM_LEVEL]) [CCM_LEVEL],
 [CCM_TEL],[CCM_EMAIL],[CCM_HOMEPAGE],[CCM_QQ],[CCM_MSN],
 (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'PER_MARIT_STAT_CD' AND CDE_CODE=[CCM_MARIT_STAT_CD]) [CCM_MARIT_STAT_CD],
(SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'PER_EDUC_LEVEL_CD' AND CDE_CODE=[CCM_STUDENT_CD]) [CCM_STUDENT_CD],
 (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'CCM_HEALTH_CD' AND CDE_CODE=[CCM_HEALTH_CD]) [CCM_HEALTH_CD],
[CCM_DEFORMITY],CCM_INC,CCM_HOUSE,CCM_FAMILY,CCM_CREATE_DT,CCM_LST_MAINT_DT,a.EMP_NAME CCM_CREATE_BY ,b.EMP_NAME CCM_LST_MAINT_BY,CCM_SEX_CD =case CCM_SEX_CD when 1 then '男' else '女'end ,CCM_DEFAULT ,CCM_REMARK,CCM_CHIEFLY_FG,CCM_OCCUP,CCM_NATIVE_PLACE,CCM_SMSSERVICE,CCM_DOB
 FROM CUST_CONTACTMAN inner join cust on(cust_key=ccm_cust_key) 
left join employee a on a.emp_emp_no = CCM_CREATE_BY
left join employee b on b.emp_emp_no = CCM_LST_MAINT_BY ");
          
            // Trim means a condition made only of spaces counts as empty, and only the
            // deleted-flag filter is applied. A null strWhere throws NullReferenceException here.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where CCM_DEL_FG<>1 and " + strWhere);
            }
            else
            {
                strSql.Append(" where CCM_DEL_FG<>1");
            }
            parameters[0].Value = strSql.ToString();
            parameters[1].Value = pageSize;
            parameters[2].Value = pageCurrent;
            parameters[3].Direction = ParameterDirection.Output;
            parameters[4].Direction = ParameterDirection.Output;
            DataSet ds = new DataSet();
            database.LoadData(CommandType.StoredProcedure, "Pagination", ds, "CUST_CONTACTMAN", parameters);
            recordsCount = Convert.ToInt32(parameters[3].Value);
            return ds;
        }

        /// <summary>
        /// 获取联系人信息
        /// </summary>
        public DataSet GetTranslateList(string strWhere)
        {
            // Unpaged version of the list query. It returns every matching row and keeps the raw
            // CCM_CREATE_BY and CCM_LST_MAINT_BY values instead of employee names.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"SELECT 
[CCM_KEY],CCM_CUST_KEY,CUS_NM_LINE,CUS_TYP_CD,[CCM_NAME],[CCM_NICKNAME],
(SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'CCM_LEVEL' AND CDE_CODE=[CCM_LEVEL]) [CCM_LEVEL],
 [CCM_TEL],[CCM_EMAIL],[CCM_HOMEPAGE],[CCM_QQ],[CCM_MSN],
 (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'PER_MARIT_STAT_CD' AND CDE_CODE=[CCM_MARIT_STAT_CD]) [CCM_MARIT_STAT_CD],
(SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'PER_EDUC_LEVEL_CD' AND CDE_CODE=[CCM_STUDENT_CD]) [CCM_STUDENT_CD],
 (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'CCM_HEALTH_CD' AND CDE_CODE=[CCM_HEALTH_CD]) [CCM_HEALTH_CD],
[CCM_DEFORMITY],CCM_INC,CCM_HOUSE,CCM_FAMILY,CCM_CREATE_DT,CCM_LST_MAINT_DT,CCM_CREATE_BY,CCM_LST_MAINT_BY,CCM_SEX_CD =case CCM_SEX_CD when 1 then '男' else '女'end ,CCM_DEFAULT,CCM_REMARK,CCM_CHIEFLY_FG,CCM_OCCUP,CCM_NATIVE_PLACE,CCM_SMSSERVICE,CCM_DOB
 FROM CUST_CONTACTMAN   inner join cust on(cust_key=ccm_cust_key) ");
            // The caller condition is appended after "CCM_DEL_FG<>1 and" exactly as given, and a
            // blank or whitespace condition falls back to the deleted-flag filter alone.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where CCM_DEL_FG<>1 and " + strWhere);
            }
            else
            {
                strSql.Append(" where CCM_DEL_FG<>1");
            }
            DataSet ds = new DataSet();
            database.LoadData(
                strSql.ToString(),
                ds,
                "CUST_CONTACTMAN");
            return ds;
        }

        /// <summary>
        /// 获取联系人信息
        /// </summary>
        public DataSet GetTranslateListByCustKey(string custKey)
        {
            // Lists all non-deleted contacts of one customer. Sorting on CCM_CHIEFLY_FG DESC puts
            // the contact flagged as primary (1) before the others (0).
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"SELECT 
	                            [CCM_KEY],CCM_CUST_KEY,CUS_NM_LINE,CUS_TYP_CD,[CCM_NAME],[CCM_NICKNAME],
	                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'CCM_LEVEL' AND CDE_CODE=[CCM_LEVEL]) [CCM_LEVEL],
	                            [CCM_TEL],[CCM_EMAIL],[CCM_HOMEPAGE],[CCM_QQ],[CCM_MSN],
	                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'PER_MARIT_STAT_CD' AND CDE_CODE=[CCM_MARIT_STAT_CD]) [CCM_MARIT_STAT_CD],
	                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'PER_EDUC_LEVEL_CD' AND CDE_CODE=[CCM_STUDENT_CD]) [CCM_STUDENT_CD],
	                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'CCM_HEALTH_CD' AND CDE_CODE=[CCM_HEALTH_CD]) [CCM_HEALTH_CD],
	                            [CCM_DEFORMITY],CCM_INC,CCM_HOUSE,CCM_FAMILY,CCM_CREATE_DT,CCM_LST_MAINT_DT,CCM_CREATE_BY,CCM_LST_MAINT_BY,CCM_SEX_CD =case CCM_SEX_CD when 1 then '男' else '女'end ,CCM_DEFAULT,CCM_REMARK,CCM_CHIEFLY_FG,CCM_OCCUP,CCM_NATIVE_PLACE,CCM_SMSSERVICE,CCM_DOB
                            FROM CUST_CONTACTMAN  inner join cust on(cust_key=ccm_cust_key) WHERE CCM_CUST_KEY ='{0}' and CCM_DEL_FG<>1 ORDER BY CCM_CHIEFLY_FG DESC
            ", EscapeSql(custKey));
            // An unknown customer key gives a DataSet whose CUST_CONTACTMAN table has no rows
            // rather than null, unlike GetModel.
            DataSet ds = new DataSet();
            database.LoadData(
                strSql.ToString(),
                ds,
                "CUST_CONTACTMAN");
            return ds;
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ccmKey)
        {
            // Builds a count query that ignores soft-deleted rows, so a contact marked by Delete
            // reports as not existing. The yes/no decision on the count is made by
            // database.Exists.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from CUST_CONTACTMAN where CCM_DEL_FG<>1 AND CCM_KEY='" + EscapeSql(ccmKey) + "' ");
            return database.Exists(strSql.ToString());
        }

        /// <summary>
        /// 获取兴趣爱好
        /// </summary>
        /// <param name="LinkManId">联系人ID</param>
        public DataTable GetLinkManHobbyByKey(string LinkManId)
        {
            // Returns every CCM_HOBBY row stored under this contact key. An unknown key gives an
            // empty table.
            DataTable result = new DataTable();
            string strSql = "Select * from CCM_HOBBY where CCM_KEY = '" + EscapeSql(LinkManId) + "'";
            try
            {
                database.LoadData(strSql, ref result);
            }
            catch (Exception ex)
            {
                // When the handler returns false the exception is swallowed and the method returns
                // whatever the table holds, usually empty, so callers cannot tell a failure from
                // "no hobbies".
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw;
                }
            }
            return result;
        }

        /// <summary>
        /// 获取联系人值
        /// </summary>   
        public DataTable GetLinkManByKey(string LinkManId)
        {
            // Raw row lookup with no CCM_DEL_FG filter, returned as a DataTable instead of the
            // typed LinkManData that GetModel fills.
            DataTable result = new DataTable();
            string strSql = "Select * from CUST_CONTACTMAN where CCM_KEY = '" + EscapeSql(LinkManId) + "'";
            try
            {
                database.LoadData(strSql, ref result);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw;
                }
            }
            return result;
        }

        /// <summary>
        /// 获取联系人模块的字段配置
        /// </summary>
        public DataTable GetLinkManFields()
        {
            // Reads the SETWINDOW rows for one fixed SW_PROG value that have SW_SHOW_FG = 1,
            // ordered by SW_SEQ. The caller gets the visible field configuration in display order.
            string strSql = "SELECT * FROM SETWINDOW WHERE SW_PROG = '" + 10020 + "' and SW_SHOW_FG = 1 ORDER BY SW_SEQ";
            DataTable result = new DataTable();
            try
            {
                database.LoadData(strSql, ref result);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    // Rethrows when the handler asks for it. Otherwise the possibly empty table is
                    // returned, as in the two methods above.
                    throw ex;
                }
            }

            return result;
        }

        /// <summary>
        /// Makes one contact the primary contact of a customer. It first checks that the contact
        /// key exists and is not soft-deleted, and otherwise returns false without changing
        /// anything.
        /// </summary>
        public bool SetMainLinkMan(string custID, string linkManID)
        {
            string sql = "SELECT COUNT(*) FROM CUST_CONTACTMAN WHERE ccm_key='" + EscapeSql(linkManID) + "' And CCM_DEL_FG <> 1";
            object obj = database.ExecuteScalar(sql);
            // COUNT always returns a number, so Convert.ToInt32 gets an integer. Zero means the
            // contact is missing or deleted.
            if (Convert.ToInt32(obj) > 0)
            {
                // Two UPDATE statements sent as one batch: the first clears ccm_chiefly_fg for
                // every contact of the customer, and the second sets it to 1 for the chosen
                // contact. That leaves the chosen contact as the only one flagged.
                sql = @"update CUST_CONTACTMAN set ccm_chiefly_fg = 0 where ccm_cust_key = '{0}'
                       update CUST_CONTACTMAN set ccm_chiefly_fg = 1 where ccm_key = '{1}'";
                sql += string.Format(sql, EscapeSql(custID), EscapeSql(linkManID));

                // Any exception from the batch is caught and reported as false. Whether either
                // update touched a row does not change the true result.
                try
                {
                    database.ExecuteNonquery(sql);
                    return true;
                }
                catch
                {
                    return false;
                }

            }
            // Reached only when the existence check found no active contact with this key.
            return false;
        }
        #endregion 客户联系人
    }

}
