/*
 * Reads and writes marketing activities in the MARKETING table, with their employee links in
 * MARKETING_EMP_REL and their principals and participants in MULTI_SELECT. Every method goes
 * through the one shared static SqlHelper. Multi-statement writes open the helper's connection,
 * run inside one SqlTransaction, and roll back to return false on any exception. List searches
 * hand a finished SELECT text to the "Pagination" stored procedure and read the record and page
 * counts back from output parameters. There are two families of methods: an older Hashtable and
 * DataTable API (InsertMarketData, SearchMarket, PostAudi…), and a newer entity-based API
 * (GetModel, Save, GetList, UpdateStatus…).
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

namespace Lorrolio.CRMS.DAL.MarketAnalysis.Marketing
{
    /// <summary>
    /// 市场分析——市场营销功能类
    /// </summary>
    public class MarketingDA
    {
        /// <summary>
        /// Static, so every MarketingDA instance shares one helper and its Conn; it is created once
        /// when the type initialises.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Runs raw SQL text without parameters and returns the table that LoadData fills through
        /// the ref argument.
        /// </summary>
        public DataTable GetDataTable(string strSQL)
        {
            DataTable t = new DataTable();
            database.LoadData(strSQL, ref t);
            return t;
        }

        /// <summary>
        /// 获取所有市场活动
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllMarketing()
        {
            string SQL = "Select * from Marketing";
            return this.GetDataTable(SQL);
        }
        /// <summary>
        /// 获取所有市场部门
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllDepartment()
        {
            string SQL = "Select * from Department";
            return this.GetDataTable(SQL);
        }
        /// <summary>
        /// 获取对应部门的员工信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetEmpByDeptNo(string DeptNo)
        {
            // Single quotes are doubled because DeptNo is placed inside a quoted SQL literal
            // below; a null DeptNo throws here.
            DeptNo = DeptNo.Replace("'", "''");
            // Keeps employees of the department that are not number '1', not flagged deleted, and
            // that have a users row with state 0 and delete flag 0.
            string SQL = string.Format("Select * from EMPLOYEE Where EMP_DEPT_NO='{0}' and EMP_EMP_NO<>'1' and EMP_DEL_FG=0 and EMP_EMP_NO IN (select user_emp_key from users where user_state_cd=0 and user_del_fg=0)", DeptNo);
            return this.GetDataTable(SQL);
        }

        /// <summary>
        /// 插入市场数据
        /// </summary>
        /// <param name="htData">市场数据哈希表</param>
        /// <returns></returns>
        public bool InsertMarketData(Hashtable htData, string strEmpNo, string marketKey)
        {
            // The parameters are built before the connection opens and outside the try, so a value
            // that fails Int32, Decimal or DateTime conversion throws to the caller instead of
            // returning false.
            SqlParameter[] param = MatchSQLParms(htData);
            string sql = @"insert into MARKETING 
                            (MKT_KEY,MKT_NAME,MKT_STATUS_CD,MKT_TYPE_CD,MKT_TARGET,MKT_GOAL,
                            MKT_DESC,MKT_BEGIN_DATE,MKT_END_DATE,MKT_EXPECTED_CHARGE,
                            MKT_REAL_CHARGE,MKT_EXPECTED_OPPORTUNITIES,MKT_REAL_OPPORTUNITIES,
                            MKT_CHARGE_DEPT,MKT_CHARGE_EMP_NO,MKT_CREATE_BY,MKT_CREATE_DT,
                            MKT_LST_MAINT_BY,MKT_LST_MAINT_DT,MKT_AUDI_EMP_NO)
                            VALUES
                            (@MKT_KEY,@MKT_NAME,@MKT_STATUS_CD,@MKT_TYPE_CD,@MKT_TARGET,@MKT_GOAL,
                            @MKT_DESC,@MKT_BEGIN_DATE,@MKT_END_DATE,@MKT_EXPECTED_CHARGE,
                            @MKT_REAL_CHARGE,@MKT_EXPECTED_OPPORTUNITIES,@MKT_REAL_OPPORTUNITIES,
                            @MKT_CHARGE_DEPT,@MKT_CHARGE_EMP_NO,@MKT_CREATE_BY,@MKT_CREATE_DT,
                            @MKT_LST_MAINT_BY,@MKT_LST_MAINT_DT,@MKT_AUDI_EMP_NO)";
            // The connection is opened here and always closed in finally; the main row and all
            // relation rows share one transaction, so either all of them are written or none are.
            SqlConnection Conn = (SqlConnection)database.Conn;
            Conn.Open();
            SqlTransaction tran = Conn.BeginTransaction();
            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, param);
                // Employee numbers arrive '|'-separated, e.g. "E01|E02" gives two relation rows
                // for marketKey; an empty string still yields one empty-string entry that is
                // inserted.
                string[] empNos = strEmpNo.Split('|');
                foreach (string empNo in empNos)
                {
                    sql = @"insert into marketing_emp_rel (MER_MKT_KEY,MER_EMP_NO) values(@MER_MKT_KEY,@MER_EMP_NO)";
                    SqlParameter[] param1 = new SqlParameter[2]{
                new SqlParameter("@MER_EMP_NO", SqlDbType.NVarChar,18),
                new SqlParameter("@MER_MKT_KEY", SqlDbType.NVarChar,18)};
                    param1[0].Value = empNo;
                    param1[1].Value = marketKey;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, param1);
                }
                // Commit only after every relation insert succeeds; any failure goes to the catch
                // and rolls back the MARKETING insert too.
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
                Conn.Close();
            }
        }

        /// <summary>
        /// 更新市场数据
        /// </summary>
        /// <param name="htData">市场数据哈希表</param>
        /// <returns></returns>
        public bool UpdateMarketData(Hashtable htData, string strEmpNo, string marketKey)
        {
            // As in InsertMarketData, conversion errors from MatchSQLParms surface as exceptions,
            // not as false.
            SqlParameter[] param = MatchSQLParms(htData);
            //更新
            string sql = @"UPDATE MARKETING SET 
                            MKT_NAME=@MKT_NAME,MKT_STATUS_CD=@MKT_STATUS_CD,MKT_TYPE_CD=@MKT_TYPE_CD,
                            MKT_TARGET=@MKT_TARGET,MKT_GOAL=@MKT_GOAL,MKT_DESC=@MKT_DESC,MKT_BEGIN_DATE=@MKT_BEGIN_DATE,
                            MKT_END_DATE=@MKT_END_DATE,MKT_EXPECTED_CHARGE=@MKT_EXPECTED_CHARGE,
                            MKT_REAL_CHARGE=@MKT_REAL_CHARGE,MKT_EXPECTED_OPPORTUNITIES=@MKT_EXPECTED_OPPORTUNITIES,
                            MKT_REAL_OPPORTUNITIES=@MKT_REAL_OPPORTUNITIES,MKT_CHARGE_DEPT=@MKT_CHARGE_DEPT,
                            MKT_CHARGE_EMP_NO=@MKT_CHARGE_EMP_NO,MKT_LST_MAINT_BY=@MKT_LST_MAINT_BY,MKT_LST_MAINT_DT=@MKT_LST_MAINT_DT,
                            MKT_AUDI_EMP_NO=@MKT_AUDI_EMP_NO
                            WHERE MKT_KEY=@MKT_KEY";
            SqlConnection Conn = (SqlConnection)database.Conn;
            Conn.Open();
            SqlTransaction tran = Conn.BeginTransaction();
            try
            {
                // The UPDATE uses the MKT_KEY from htData, while the relation rows below use
                // marketKey, so the two must hold the same key.
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, param);
                //删除员工关系数据
                sql = "DELETE FROM MARKETING_EMP_REL WHERE MER_MKT_KEY=@MER_MKT_KEY";
                SqlParameter[] param2 = new SqlParameter[1]{new SqlParameter("@MER_MKT_KEY",SqlDbType.NVarChar,18)};
                param2[0].Value = marketKey;
                // Every existing relation row for the activity is deleted before the inserts, so
                // the employee list is replaced as a whole rather than merged.
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, param2);
                //更新员工关系数据
                string[] empNos = strEmpNo.Split('|');
                foreach (string empNo in empNos)
                {
                    sql = @"insert into marketing_emp_rel (MER_MKT_KEY,MER_EMP_NO) values(@MER_MKT_KEY,@MER_EMP_NO)";
                    SqlParameter[] param1 = new SqlParameter[2]{
                new SqlParameter("@MER_EMP_NO", SqlDbType.NVarChar,18),
                new SqlParameter("@MER_MKT_KEY", SqlDbType.NVarChar,18)};
                    param1[0].Value = empNo;
                    param1[1].Value = marketKey;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, param1);
                }
                // The UPDATE, the DELETE and the inserts commit together; a failure in any of them
                // restores the previous relations.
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
                Conn.Close();
            }

        }
        /// <summary>
        /// 获取对应市场关系员工的数据
        /// </summary>
        /// <param name="MarketKey">市场主键</param>
        /// <returns></returns>
        public DataTable GetAllEmpRel(string MarketKey)
        {
            string sql = @"SELECT MER_MKT_KEY,EMP_EMP_NO,EMP_NAME 
                            from marketing_emp_rel INNER JOIN EMPLOYEE ON EMP_EMP_NO=MER_EMP_NO
                            WHERE MER_MKT_KEY=@MarketKey";
            SqlParameter[] param = { new SqlParameter("@MarketKey", SqlDbType.NVarChar,18) };
            param[0].Value = MarketKey;
            DataTable dt = null;
            // LoadData fills dt through the ref argument; the code assumes it is non-null
            // afterwards.
            database.LoadData(CommandType.Text, sql, ref dt, param);
            if (dt.Rows.Count == 0)
            {
                // When the activity has no linked employees, one row with every column null is
                // added, so callers always get at least one row.
                dt.Rows.Add(dt.NewRow());
            }
            return dt;
        }


        /// <summary>
        /// Turns each Hashtable entry into a SqlParameter named "@"+key, so entries bind by name
        /// and the Hashtable's unordered enumeration does not matter.
        /// </summary>
        private SqlParameter[] MatchSQLParms(Hashtable htParms)
        {
            SqlParameter[] parms = new SqlParameter[htParms.Count];
            int count = 0;
            foreach (DictionaryEntry de in htParms)
            {
                SqlParameter parm = new SqlParameter();
                string strKey = de.Key as string;
                parm.ParameterName = "@" + strKey;

                // The status, type and opportunity keys become Int; an empty string becomes
                // DBNull, e.g. "" gives NULL and "12" gives 12; any other non-numeric text makes
                // Convert.ToInt32 throw.
                if (strKey == "MKT_STATUS_CD" || strKey == "MKT_TYPE_CD" || strKey == "MKT_EXPECTED_OPPORTUNITIES" || strKey == "MKT_REAL_OPPORTUNITIES")
                {
                    parm.SqlDbType = SqlDbType.Int;
                    if (string.Equals(de.Value.ToString(), string.Empty))
                        parm.Value = DBNull.Value;
                    else
                        parm.Value = Convert.ToInt32(de.Value);
                }
                else if (strKey == "MKT_EXPECTED_CHARGE" || strKey == "MKT_REAL_CHARGE")
                {
                    // The charge keys become Money and follow the same empty-to-DBNull rule, using
                    // Convert.ToDecimal.
                    parm.SqlDbType = SqlDbType.Money;
                    if (string.Equals(de.Value.ToString(), string.Empty))
                        parm.Value = DBNull.Value;
                                            else 
                    parm.Value = Convert.ToDecimal(de.Value);
                }
                else if (strKey == "MKT_BEGIN_DATE" || strKey == "MKT_END_DATE" || strKey == "MKT_CREATE_DT" || strKey == "MKT_LST_MAINT_DT")
                {
                    // The date keys become DateTime; "" becomes NULL and other text is parsed by
                    // Convert.ToDateTime.
                    parm.SqlDbType = SqlDbType.DateTime;
                    if (string.Equals(de.Value.ToString(), string.Empty))
                        parm.Value = DBNull.Value;
                    else
                        parm.Value = Convert.ToDateTime(de.Value);
                }
                else
                {
                    // Every other key becomes NVarChar(500); a value that is not a string becomes
                    // null through the 'as' cast.
                    parm.SqlDbType = SqlDbType.NVarChar;
                    parm.Size = 500;
                    parm.Value = de.Value as string;
                }
                // The array has exactly htParms.Count slots, one per entry, filled in enumeration
                // order.
                parms[count] = parm;
                count++;
            }
            return parms;
        }

        /// <summary>
        /// 查找市场信息
        /// </summary>
        /// <param name="parms">市场信息哈希表</param>
        /// <returns></returns>
        public DataTable SearchMarket(Hashtable parms,int currentPage,out int recordsCount,out int pageCount)
        {
            // Each @NAME placeholder in the WHERE clause stands in for one filter; the loop below
            // replaces it with a condition or with "1 = 1".
            String strSql = @"select MKT_KEY,MKT_NAME,CDE_CODE_DESCR as MKT_STATUS_CD,MKT_STATUS_CD as StatusValue,
                            MKT_BEGIN_DATE,MKT_END_DATE,MKT_EXPECTED_CHARGE,MKT_REAL_CHARGE,MKT_EXPECTED_OPPORTUNITIES,
                            MKT_REAL_OPPORTUNITIES,EMP_NAME AS MKT_CHARGE_EMP_NO 
                            from MARKETING
                            INNER JOIN CODE_DESCR ON CDE_INT_TYP_CD='MKT_STATUS_CD' and CDE_CODE=MKT_STATUS_CD
                            inner join EMPLOYEE ON EMP_EMP_NO=MKT_CHARGE_EMP_NO 
                            WHERE @MKT_NAME AND @MKT_STATUS_CD AND @MKT_BEGIN_DATE AND @MKT_END_DATE AND @MKT_KEY AND @MKT_TYPE_CD";
            int count = 0;
            foreach (DictionaryEntry de in parms)
            {
                string strKey = de.Key as string;
                // A key has the form "operator,column", so keys[0] is the SQL operator and keys[1]
                // is the column and placeholder name.
                string[] keys = strKey.Split(',');
                // Empty, "-1", "%" and "%%" count as "no filter", so the placeholder for that
                // column becomes "1 = 1".
                if ((de.Value as string) != "" && (de.Value as string) != "-1" && (de.Value as string) != "%" && (de.Value as string) != "%%")
                {
                    // Single quotes are doubled because the value is written inside a quoted
                    // literal.
                    string value = Convert.ToString(de.Value).Replace("'", "''");
                    // If the placeholder appears outside string literals, it is replaced in place;
                    // for example "like,MKT_NAME" with "%fair%" gives MKT_NAME like '%fair%'.
                    // Otherwise the condition is appended with " and ".
                    if (CustomerServiceCenter.QuestionnaireAccess.ReplaceOutsideLiterals(strSql, "@" + keys[1], "") != strSql)
                        strSql = CustomerServiceCenter.QuestionnaireAccess.ReplaceOutsideLiterals(strSql, "@" + keys[1], keys[1] + " " + keys[0] + " '" + value + "'");
                    else
                        strSql = strSql + " and " + keys[1] + " " + keys[0] + " '" + value + "'";
                }
                else
                {
                    strSql = CustomerServiceCenter.QuestionnaireAccess.ReplaceOutsideLiterals(strSql, "@" + keys[1], "1 = 1");
                }
                count++;
            }
            SqlParameter[] param = new SqlParameter[6]{
                new SqlParameter("@QueryStr",SqlDbType.VarChar,4000),new SqlParameter("@PageSize",SqlDbType.Int),
                new SqlParameter("@PageCurrent",SqlDbType.Int),new SqlParameter("@RecordsCount",SqlDbType.Int),
                new SqlParameter("@PageCount",SqlDbType.Int),new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
            };
            // The whole SELECT goes to Pagination as @QueryStr, with 10 rows per page and the page
            // number from currentPage.
            param[0].Value = strSql;
            param[1].Value = 10;
            param[2].Value = currentPage;
            // RecordsCount and PageCount are outputs the procedure sets; they are read back after
            // LoadData and cast straight to int.
            param[3].Direction = ParameterDirection.Output;
            param[4].Direction = ParameterDirection.Output;
            // Paging is ordered by MKT_KEY.
            param[5].Value = "MKT_KEY";
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            recordsCount = (int)param[3].Value;
            pageCount = (int)param[4].Value;
            // The same parameter array, now holding the output values, is passed to a Service for
            // Function.MARKET_SEARCH through SetReportSQL.
            Service service = new Service("", Function.MARKET_SEARCH);
            service.SetReportSQL(SQLType.Insert, "Pagination", param);
            return t;
        }
        /// <summary>
        /// 删除市场活动
        /// </summary>
        /// <param name="MarketKey">市场KEY</param>
        /// <returns>删除成功/失败</returns>
        public bool DeleteMarket(string MarketKey)
        {
            // The MARKETING row and its relation rows are deleted in one transaction; any
            // exception rolls back both and returns false.
            SqlConnection Conn = (SqlConnection)database.Conn;
            Conn.Open();
            SqlTransaction tran = Conn.BeginTransaction();
            try
            {
                string sql = @"DELETE FROM marketing WHERE MKT_KEY=@MarketKey";
                SqlParameter[] param1 = new SqlParameter[1] { new SqlParameter("@MarketKey", SqlDbType.NVarChar, 18) };
                param1[0].Value = MarketKey;
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, param1);

                sql = @"DELETE FROM MARKETING_EMP_REL WHERE MER_MKT_KEY=@MarketKey";
                SqlParameter[] param2 = new SqlParameter[1] { new SqlParameter("@MarketKey", SqlDbType.NVarChar, 18) };
                param2[0].Value = MarketKey;
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, param2);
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
                Conn.Close();
            }
        }
        /// <summary>
        /// 获取市场主档表信息
        /// </summary>
        /// <param name="MarketKey">市场KEY</param>
        /// <returns>市场主档信息</returns>
        public DataTable GetMarketMasterData(string MarketKey)
        {
            string sql = @"select MKT_KEY,MKT_NAME,CDE_CODE_DESCR as MKT_STATUS_CD,MKT_STATUS_CD as StatusValue,MKT_TYPE_CD,MKT_TARGET,MKT_GOAL,
                            MKT_DESC,MKT_BEGIN_DATE,MKT_END_DATE,MKT_EXPECTED_CHARGE,
                            MKT_REAL_CHARGE,MKT_EXPECTED_OPPORTUNITIES,MKT_REAL_OPPORTUNITIES,EMP_NAME AS MKT_AUDI_EMP,MKT_AUDI_EMP_NO,MKT_AUDI_MEMO,
                            MKT_CHARGE_DEPT,MKT_CHARGE_EMP_NO from MARKETING
			                INNER JOIN CODE_DESCR ON CDE_INT_TYP_CD='MKT_STATUS_CD' and CDE_CODE=MKT_STATUS_CD
                            LEFT JOIN EMPLOYEE ON EMP_EMP_NO=MKT_AUDI_EMP_NO
                            WHERE MKT_KEY=@MarketKey";
            SqlParameter[] param1 = new SqlParameter[1] { new SqlParameter("@MarketKey", SqlDbType.NVarChar, 18) };
            param1[0].Value = MarketKey;
            DataTable DT = null;
            database.LoadData(CommandType.Text, sql, ref DT, param1);
            return DT;
        }
        /// <summary>
        /// 发布市场活动
        /// </summary>
        /// <param name="MarketKey">市场KEY</param>
        /// <param name="EmpNo">操作员工号</param>
        /// <returns>成功/失败</returns>
        public bool PostAudi(string MarketKey,string EmpNo)
        {
            // Sets MKT_STATUS_CD to the fixed value 1 and stamps the maintainer and the current
            // time; no transaction, and any exception becomes false.
            string sql = @"UPDATE MARKETING SET MKT_STATUS_CD=1,MKT_LST_MAINT_BY=@MKT_LST_MAINT_BY,MKT_LST_MAINT_DT=@MKT_LST_MAINT_DT WHERE MKT_KEY=@MKT_KEY";
            SqlParameter[] param1 = new SqlParameter[3]{
                new SqlParameter("@MKT_KEY",SqlDbType.NVarChar,18),
                new SqlParameter("@MKT_LST_MAINT_BY",SqlDbType.NVarChar,18),
                new SqlParameter("@MKT_LST_MAINT_DT",SqlDbType.DateTime)
            };
            param1[0].Value = MarketKey;
            param1[1].Value = EmpNo;
            param1[2].Value = DateTime.Now;
            try
            {
                // The affected-row count is not checked, so an unknown MarketKey still returns
                // true.
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, param1);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 市场活动审核
        /// </summary>
        /// <param name="MarketKey">市场KEY</param>
        /// <param name="AudiStatus">审核状态</param>
        /// <param name="AudiMemo">审核意见</param>
        /// <param name="EmpNo">操作员工号</param>
        /// <returns>成功/失败</returns>
        public bool Audi(string MarketKey, bool AudiStatus, string AudiMemo, string EmpNo)
        {
            string sql = @"UPDATE MARKETING SET MKT_STATUS_CD=@MKT_STATUS_CD,MKT_AUDI_MEMO=@AUDIMEMO,MKT_LST_MAINT_BY=@MKT_LST_MAINT_BY,MKT_LST_MAINT_DT=@MKT_LST_MAINT_DT WHERE MKT_KEY=@MKT_KEY";
            SqlParameter[] param1 = new SqlParameter[5]{
                new SqlParameter("@MKT_STATUS_CD",SqlDbType.Int),
                new SqlParameter("@AUDIMEMO",SqlDbType.NVarChar,500),
                new SqlParameter("@MKT_KEY",SqlDbType.NVarChar,18),
                new SqlParameter("@MKT_LST_MAINT_BY",SqlDbType.NVarChar,18),
                new SqlParameter("@MKT_LST_MAINT_DT",SqlDbType.DateTime)
            };
            // An approving AudiStatus stores status 3; a rejecting one stores 2.
            if(AudiStatus)
                param1[0].Value = 3;
            else
                param1[0].Value = 2;
            // The memo is cut to 500 characters to fit the NVarChar(500) parameter; e.g. 620
            // characters keep the first 500. A null AudiMemo throws here, before the try.
            param1[1].Value = AudiMemo.Length > 500 ? AudiMemo.Substring(0, 500) : AudiMemo;
            param1[2].Value = MarketKey;
            param1[3].Value = EmpNo;
            param1[4].Value = DateTime.Now;
            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, param1);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 市场活动执行
        /// </summary>
        /// <param name="MarketKey">市场KEY</param>
        /// <param name="EmpNo">操作员工号</param>
        /// <returns>成功/失败</returns>
        public bool Exec(string MarketKey, string EmpNo)
        {
            // Moves the activity to status 4 and records who changed it and when; a missing key
            // still returns true.
            string sql = @"UPDATE MARKETING SET MKT_STATUS_CD=@MKT_STATUS_CD,MKT_LST_MAINT_BY=@MKT_LST_MAINT_BY,MKT_LST_MAINT_DT=@MKT_LST_MAINT_DT WHERE MKT_KEY=@MKT_KEY";
            SqlParameter[] param1 = new SqlParameter[4]{
                new SqlParameter("@MKT_STATUS_CD",SqlDbType.Int),
                new SqlParameter("@MKT_KEY",SqlDbType.NVarChar,18),
                new SqlParameter("@MKT_LST_MAINT_BY",SqlDbType.NVarChar,18),
                new SqlParameter("@MKT_LST_MAINT_DT",SqlDbType.DateTime)
            };
            param1[0].Value = 4;
            param1[1].Value = MarketKey;
            param1[2].Value = EmpNo;
            param1[3].Value = DateTime.Now;
            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, param1);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 市场活动完成
        /// </summary>
        /// <param name="MarketKey">市场KEY</param>
        /// <param name="EmpNo">操作员工号</param>
        /// <param name="RealCharge">实际费用</param>
        /// <param name="RealOpp">实际机会数</param>
        /// <returns>成功/失败</returns>
        public bool Finish(string MarketKey, string EmpNo, string RealCharge, string RealOpp)
        {
            string sql = @"UPDATE MARKETING SET MKT_STATUS_CD=@MKT_STATUS_CD,
                            MKT_REAL_CHARGE=@MKT_REAL_CHARGE,MKT_REAL_OPPORTUNITIES=@MKT_REAL_OPPORTUNITIES,
                            MKT_LST_MAINT_BY=@MKT_LST_MAINT_BY,MKT_LST_MAINT_DT=@MKT_LST_MAINT_DT 
                            WHERE MKT_KEY=@MKT_KEY";
            SqlParameter[] param1 = new SqlParameter[6]{
                new SqlParameter("@MKT_STATUS_CD",SqlDbType.Int),
                new SqlParameter("@MKT_KEY",SqlDbType.NVarChar,18),
                new SqlParameter("@MKT_LST_MAINT_BY",SqlDbType.NVarChar,18),
                new SqlParameter("@MKT_LST_MAINT_DT",SqlDbType.DateTime),
                new SqlParameter("@MKT_REAL_CHARGE",SqlDbType.Decimal),
                new SqlParameter("@MKT_REAL_OPPORTUNITIES",SqlDbType.Int)
            };
            // Finishing sets status 5 and stores the real charge and opportunity count.
            param1[0].Value = 5;
            param1[1].Value = MarketKey;
            param1[2].Value = EmpNo;
            param1[3].Value = DateTime.Now;
            // An empty string stores 0; other text is converted outside the try, so bad input
            // throws instead of returning false.
            param1[4].Value = RealCharge == "" ? 0 : Convert.ToDecimal(RealCharge);
            param1[5].Value = RealOpp == "" ? 0 : Convert.ToInt32(RealOpp);
            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, param1);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 获取已审核市场
        /// </summary>
        public DataTable GetEffectiveMarketing()
        {
            // Returns key and name for activities whose status code is 4 or higher; any load error
            // returns null.
            string sql = "select MKT_KEY,MKT_NAME from marketing where mkt_status_cd>=4";
            DataTable Dt = null;
            try
            {
                database.LoadData(sql, ref Dt);
                return Dt;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 获取实际转化机会数
        /// </summary>
        /// <param name="MarketKey">市场键</param>
        /// <returns></returns>
        public int GetRealOpp(string MarketKey)
        {
            // Counts sales referrals whose customer has CUS_ORIGIN_CD 2 and whose CUS_ORIGIN_IFO
            // equals the marketing key.
            string sql = @"SELECT COUNT(SRF_NO) FROM SALES_REFERRL a
                            inner join CUST b on b.CUST_KEY=a.SRF_CUST_KEY
                             WHERE b.CUS_ORIGIN_CD=2 AND b.CUS_ORIGIN_IFO=@MarketKey";
            SqlParameter[] param = { new SqlParameter("@MarketKey", SqlDbType.NVarChar,18) };
            param[0].Value = MarketKey;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, param);
            // COUNT always yields one row; the row and DBNull checks only make sure the result
            // falls back to 0.
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0][0] == System.DBNull.Value)
                    return 0;
                return Convert.ToInt32(dt.Rows[0][0]);
            }

            return 0;
        }

        /// <summary>
        /// 按市场活动编号取营销活动，没有时返回null
        /// </summary>
        public Lorrolio.CRMS.Entities.MarketAnalysis.Marketing GetModel(string MarketKey)
        {
            string sql = "SELECT * FROM MARKETING WHERE MKT_KEY=@MKT_KEY";
            SqlParameter[] param = { new SqlParameter("@MKT_KEY", SqlDbType.NVarChar, 18) };
            // A null key becomes DBNull, and MKT_KEY = NULL matches no rows, so the method then
            // returns null.
            param[0].Value = (object)MarketKey ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, param);
            // Both a null table and an empty result mean "not found".
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            Lorrolio.CRMS.Entities.MarketAnalysis.Marketing model = new Lorrolio.CRMS.Entities.MarketAnalysis.Marketing();
            model.MKT_KEY = Method.FixToString(row["MKT_KEY"]);
            model.MKT_NAME = Method.FixToString(row["MKT_NAME"]);
            // Nullable columns map to null on DBNull, while string and int columns go through the
            // Method helpers.
            model.MKT_AUDIT_STATUS = Method.FixToInt(row["MKT_AUDIT_STATUS"]);
            model.MKT_STATUS_CD = row["MKT_STATUS_CD"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["MKT_STATUS_CD"]);
            model.MKT_TYPE_CD = row["MKT_TYPE_CD"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["MKT_TYPE_CD"]);
            model.MKT_TARGET = Method.FixToString(row["MKT_TARGET"]);
            model.MKT_GOAL = Method.FixToString(row["MKT_GOAL"]);
            model.MKT_DESC = Method.FixToString(row["MKT_DESC"]);
            model.MKT_BEGIN_DATE = row["MKT_BEGIN_DATE"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["MKT_BEGIN_DATE"]);
            model.MKT_END_DATE = row["MKT_END_DATE"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["MKT_END_DATE"]);
            model.MKT_EXPECTED_CHARGE = row["MKT_EXPECTED_CHARGE"] == DBNull.Value ? (decimal?)null : Convert.ToDecimal(row["MKT_EXPECTED_CHARGE"]);
            model.MKT_REAL_CHARGE = row["MKT_REAL_CHARGE"] == DBNull.Value ? (decimal?)null : Convert.ToDecimal(row["MKT_REAL_CHARGE"]);
            model.MKT_EXPECTED_OPPORTUNITIES = row["MKT_EXPECTED_OPPORTUNITIES"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["MKT_EXPECTED_OPPORTUNITIES"]);
            model.MKT_REAL_OPPORTUNITIES = row["MKT_REAL_OPPORTUNITIES"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["MKT_REAL_OPPORTUNITIES"]);
            // MKT_CHARGE_DEPT stays null for DBNull; otherwise it is converted through
            // Method.FixToInt. Principals and participants are not loaded here.
            model.MKT_CHARGE_DEPT = row["MKT_CHARGE_DEPT"] == DBNull.Value ? (int?)null : Method.FixToInt(row["MKT_CHARGE_DEPT"]);
            model.MKT_CREATE_BY = Method.FixToString(row["MKT_CREATE_BY"]);
            model.MKT_LST_MAINT_BY = Method.FixToString(row["MKT_LST_MAINT_BY"]);
            return model;
        }

        /// <summary>
        /// 新增 (isNew) 或修改营销活动；负责人、参与人不为 null 时重写其 MULTI_SELECT 行 ('MARKETING'，类型 0、1)，第一个负责人记入 MKT_CHARGE_EMP_NO
        /// </summary>
        public bool Save(Lorrolio.CRMS.Entities.MarketAnalysis.Marketing model, bool isNew)
        {
            // INSERT stamps create and maintenance with @BY and GETDATE(); UPDATE stamps only
            // maintenance with @MAINT and never touches the create columns.
            string sql = isNew
                ? @"INSERT INTO MARKETING (MKT_KEY, MKT_NAME, MKT_STATUS_CD, MKT_AUDIT_STATUS, MKT_TYPE_CD, MKT_TARGET, MKT_GOAL, MKT_DESC, MKT_BEGIN_DATE, MKT_END_DATE,
 MKT_EXPECTED_CHARGE, MKT_REAL_CHARGE, MKT_EXPECTED_OPPORTUNITIES, MKT_REAL_OPPORTUNITIES, MKT_CHARGE_DEPT, MKT_CHARGE_EMP_NO, MKT_CREATE_BY, MKT_CREATE_DT, MKT_LST_MAINT_BY, MKT_LST_MAINT_DT)
 VALUES (@KEY, @NAME, @STATUS, @AUDIT, @TYPE, @TARGET, @GOAL, @DESC, @BEGIN, @END, @ECHARGE, @RCHARGE, @EOPP, @ROPP, @DEPT, @CHARGE, @BY, GETDATE(), @BY, GETDATE())"
                : @"UPDATE MARKETING SET MKT_NAME = @NAME, MKT_STATUS_CD = @STATUS, MKT_AUDIT_STATUS = @AUDIT, MKT_TYPE_CD = @TYPE, MKT_TARGET = @TARGET, MKT_GOAL = @GOAL,
 MKT_DESC = @DESC, MKT_BEGIN_DATE = @BEGIN, MKT_END_DATE = @END, MKT_EXPECTED_CHARGE = @ECHARGE, MKT_REAL_CHARGE = @RCHARGE, MKT_EXPECTED_OPPORTUNITIES = @EOPP,
 MKT_REAL_OPPORTUNITIES = @ROPP, MKT_CHARGE_DEPT = @DEPT, MKT_CHARGE_EMP_NO = ISNULL(@CHARGE, MKT_CHARGE_EMP_NO), MKT_LST_MAINT_BY = @MAINT, MKT_LST_MAINT_DT = GETDATE() WHERE MKT_KEY = @KEY";
            // The row write and both MULTI_SELECT rewrites share one transaction; any failure
            // rolls back all of them and returns false.
            SqlConnection conn = (SqlConnection)database.Conn;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                // @CHARGE is the MS_SELECT_KEY of the first principal, or null when there is none;
                // on UPDATE, ISNULL then keeps the stored MKT_CHARGE_EMP_NO.
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran,
                    SqlHelperExtensions.Param("@KEY", model.MKT_KEY), SqlHelperExtensions.Param("@NAME", model.MKT_NAME),
                    SqlHelperExtensions.Param("@STATUS", model.MKT_STATUS_CD), SqlHelperExtensions.Param("@AUDIT", model.MKT_AUDIT_STATUS),
                    SqlHelperExtensions.Param("@TYPE", model.MKT_TYPE_CD), SqlHelperExtensions.Param("@TARGET", model.MKT_TARGET),
                    SqlHelperExtensions.Param("@GOAL", model.MKT_GOAL), SqlHelperExtensions.Param("@DESC", model.MKT_DESC),
                    SqlHelperExtensions.Param("@BEGIN", model.MKT_BEGIN_DATE), SqlHelperExtensions.Param("@END", model.MKT_END_DATE),
                    SqlHelperExtensions.Param("@ECHARGE", model.MKT_EXPECTED_CHARGE), SqlHelperExtensions.Param("@RCHARGE", model.MKT_REAL_CHARGE),
                    SqlHelperExtensions.Param("@EOPP", model.MKT_EXPECTED_OPPORTUNITIES), SqlHelperExtensions.Param("@ROPP", model.MKT_REAL_OPPORTUNITIES),
                    SqlHelperExtensions.Param("@DEPT", model.MKT_CHARGE_DEPT == null ? null : model.MKT_CHARGE_DEPT.ToString()),
                    SqlHelperExtensions.Param("@BY", model.MKT_CREATE_BY), SqlHelperExtensions.Param("@MAINT", model.MKT_LST_MAINT_BY),
                    SqlHelperExtensions.Param("@CHARGE", model.MKT_PRINCIPAL == null || model.MKT_PRINCIPAL.Count == 0 ? null : model.MKT_PRINCIPAL[0].MS_SELECT_KEY));
                // Type 0 holds principals and type 1 holds participants; each is rewritten only
                // when its list is not null.
                SaveSelected(tran, model.MKT_KEY, 0, model.MKT_PRINCIPAL);
                SaveSelected(tran, model.MKT_KEY, 1, model.MKT_PARTICIPANT);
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

        /// <summary>
        /// Replaces the MULTI_SELECT rows of one relation type for this activity; it must run on
        /// the caller's transaction so the delete and the inserts commit or roll back together.
        /// </summary>
        private void SaveSelected(SqlTransaction tran, string key, int type, System.Collections.Generic.List<Lorrolio.CRMS.Entities.SystemSetting.MultiSelect> list)
        {
            // A null list leaves the existing rows untouched, while an empty list deletes them all
            // and inserts nothing.
            if (list == null)
            {
                return;
            }
            // The delete is limited to class 'MARKETING', this key and this type, so the other
            // type's rows survive.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM MULTI_SELECT WHERE MS_RALATION_CLASS = N'MARKETING' AND MS_RALATION_KEY = @KEY AND MS_SELECT_TYPE = @TYPE", tran,
                SqlHelperExtensions.Param("@KEY", key), SqlHelperExtensions.Param("@TYPE", type));
            foreach (Lorrolio.CRMS.Entities.SystemSetting.MultiSelect ms in list)
            {
                // Rows are inserted in list order, one per MultiSelect, each with its key and
                // display name.
                database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO MULTI_SELECT (MS_RALATION_CLASS, MS_RALATION_KEY, MS_SELECT_KEY, MS_SELECT_NM, MS_SELECT_TYPE) VALUES (N'MARKETING', @KEY, @SEL, @NM, @TYPE)", tran,
                    SqlHelperExtensions.Param("@KEY", key), SqlHelperExtensions.Param("@SEL", ms.MS_SELECT_KEY), SqlHelperExtensions.Param("@NM", ms.MS_SELECT_NM), SqlHelperExtensions.Param("@TYPE", type));
            }
        }

        /// <summary>
        /// 营销活动列表第 pageIndex 页 (负责人为 MULTI_SELECT 中的第一个，状态为 MKT_STATUS_CD 的说明)
        /// </summary>
        public DataTable GetList(int pageIndex, int pageSize, string strWhere, string strSort, out int recordCount, string joinTable)
        {
            // The LEFT JOIN keeps activities whose status has no CODE_DESCR entry, with
            // MKT_STATUS_NM left null; MKT_STATUS_CD is cast to nvarchar(10) to compare with
            // CDE_CODE.
            string query = "SELECT MARKETING.*, c.CDE_CODE_DESCR AS MKT_STATUS_NM,"
                + " (SELECT TOP 1 s.MS_SELECT_NM FROM MULTI_SELECT s WHERE s.MS_RALATION_CLASS = N'MARKETING' AND s.MS_RALATION_KEY = MARKETING.MKT_KEY AND s.MS_SELECT_TYPE = 0) AS MKT_PRINCIPAL_NM"
                + " FROM MARKETING LEFT JOIN CODE_DESCR c ON c.CDE_INT_TYP_CD = N'MKT_STATUS_CD' AND c.CDE_CODE = CAST(MARKETING.MKT_STATUS_CD AS nvarchar(10)) "
                + joinTable + " WHERE 1 = 1 " + strWhere;
            SqlParameter[] param = new SqlParameter[6]{
                new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),new SqlParameter("@PageSize",SqlDbType.Int),
                new SqlParameter("@PageCurrent",SqlDbType.Int),new SqlParameter("@RecordsCount",SqlDbType.Int),
                new SqlParameter("@PageCount",SqlDbType.Int),new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
            };
            param[0].Value = query;
            param[1].Value = pageSize;
            param[2].Value = pageIndex;
            param[3].Direction = ParameterDirection.Output;
            param[4].Direction = ParameterDirection.Output;
            // A blank sort falls back to newest-created first.
            param[5].Value = string.IsNullOrEmpty(strSort.Trim()) ? "MKT_CREATE_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // Only the record count is returned; the page count output is read by the procedure
            // but not passed on.
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 审核中、其审批单已不通过 (AU_STAT_CD 3) 的营销活动：MKT_KEY、MKT_AUDIT_STATUS、AU_STAT_CD
        /// </summary>
        public DataTable GetMarketActivities()
        {
            DataTable dt = null;
            // Joins each activity to its AUDIT rows of AU_REL_TYP_CD 6 and keeps those where
            // MKT_AUDIT_STATUS is 2 and AU_STAT_CD is 3.
            database.LoadData(CommandType.Text, "SELECT m.MKT_KEY, m.MKT_AUDIT_STATUS, a.AU_STAT_CD FROM MARKETING m JOIN AUDIT a ON a.AU_REL_KEY = m.MKT_KEY AND a.AU_REL_TYP_CD = 6 WHERE m.MKT_AUDIT_STATUS = 2 AND a.AU_STAT_CD = 3", ref dt);
            return dt;
        }

        /// <summary>
        /// 结束日期已过的生效、执行中营销活动置为完成 (6)
        /// </summary>
        public void AutoEnd()
        {
            // DateTime.Today is midnight, so an activity ending today is not closed until the next
            // day; only rows with status 1 or 5 move to 6.
            database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE MARKETING SET MKT_STATUS_CD = 6 WHERE MKT_STATUS_CD IN (1, 5) AND MKT_END_DATE < @TODAY",
                SqlHelperExtensions.Param("@TODAY", DateTime.Today));
        }

        /// <summary>
        /// Returns true only when at least one row changed; errors propagate, and MKT_LST_MAINT_BY
        /// is left as it was.
        /// </summary>
        public bool UpdateStatus(string key, int status)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE MARKETING SET MKT_STATUS_CD = @STATUS, MKT_LST_MAINT_DT = GETDATE() WHERE MKT_KEY = @KEY",
                SqlHelperExtensions.Param("@STATUS", status), SqlHelperExtensions.Param("@KEY", key)) > 0;
        }

        /// <summary>
        /// Same contract as UpdateStatus, but writes MKT_AUDIT_STATUS and leaves MKT_STATUS_CD
        /// alone.
        /// </summary>
        public bool UpdateAuditStatus(string key, int status)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE MARKETING SET MKT_AUDIT_STATUS = @STATUS, MKT_LST_MAINT_DT = GETDATE() WHERE MKT_KEY = @KEY",
                SqlHelperExtensions.Param("@STATUS", status), SqlHelperExtensions.Param("@KEY", key)) > 0;
        }

        /// <summary>
        /// 删除营销活动及其负责人、参与人
        /// </summary>
        public bool Delete(string key)
        {
            // One batch deletes the MULTI_SELECT rows and MARKETING_EMP_REL rows before the
            // MARKETING row. It opens no explicit transaction, and it returns true when the helper
            // reports more than zero affected rows.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "DELETE FROM MULTI_SELECT WHERE MS_RALATION_CLASS = N'MARKETING' AND MS_RALATION_KEY = @KEY; DELETE FROM MARKETING_EMP_REL WHERE MER_MKT_KEY = @KEY; DELETE FROM MARKETING WHERE MKT_KEY = @KEY",
                SqlHelperExtensions.Param("@KEY", key)) > 0;
        }
    }
}
