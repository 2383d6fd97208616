/*
 * Stores sales customer questions in SALES_CUST_QUESTION and their attachments in
 * SALES_CUST_ATTACHED, where SCA_KEY holds the question key. Single-record reads and writes use
 * typed parameters through the instance's SqlHelper. Search methods build WHERE text with values
 * run through EscapeSql, and accept an ORDER BY only when it matches a column-list pattern.
 * UpdateUpFilesInfo and Delete open the helper's connection and run their statements in one
 * transaction; UpdateUpFilesInfo then removes files on disk that the new attachment list no longer
 * names. Search methods also hand their final SQL to a Service report object.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SalesBehavior;
using System.IO;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    public class SalesCustQuestionDA
    {
        //查询用sql 语句
        public static readonly string SEARCH_COMMON_SQL = "SELECT * FROM SALES_CUST_QUESTION ";

        //排序字段格式: 列名 [asc|desc], ...
        private static readonly Regex OrderByPattern = new Regex(@"^\s*[\w.]+(\s+(asc|desc))?(\s*,\s*[\w.]+(\s+(asc|desc))?)*\s*$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Each instance takes its helper from SqlHelper.GetInstance() when it is constructed.
        /// </summary>
        private SqlHelper database = SqlHelper.GetInstance();
        public SalesCustQuestionDA()
        { }

        


        #region 业务机会附件
        /// <summary>
        /// 修改附件信息
        /// </summary>
        /// <param name="value">新信息</param>
        /// <param name="valueOLD">原始信息</param>
        /// <param name="url">要删除的文件路径</param>
        public void UpdateUpFilesInfo(DataTable value, DataTable valueOLD, string url)
        {
            // The connection is opened here, and every statement receives tran, so the delete and
            // the inserts commit or roll back together. On failure the rollback runs and the
            // exception is rethrown; the finally block closes the connection either way.
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                string delFileInfo;
                SqlParameter[] parameters;
                // All old attachment rows are deleted through the key in column 1 of the first old
                // row, which assumes every old row shares that key.
                if (valueOLD != null)
                {
                    if (valueOLD.Rows.Count != 0)
                    {
                        delFileInfo = "DELETE SALES_CUST_ATTACHED WHERE SCA_KEY = @SCA_KEY";
                        parameters = new SqlParameter[]{
						 new SqlParameter("@SCA_KEY",SqlDbType.NVarChar)		};
                        parameters[0].Value = valueOLD.Rows[0][1].ToString();
                        database.ExecuteNonqueryWithParam(CommandType.Text, delFileInfo, tran, parameters);
                    }
                }

                // value must not be null, because its Rows are read without a check. Columns 1, 2
                // and 3 are used as key, file name and file URL, matching the SELECT order in
                // GetUpFiles.
                if (value.Rows.Count != 0)
                {
                    string sbAdd = "INSERT INTO SALES_CUST_ATTACHED(SCA_KEY,SCA_ATTACHED_FILE_NAME,SCA_ATTACHED_FILE_URL) VALUES(@SCA_KEY,@SCA_ATTACHED_FILE_NAME,@SCA_ATTACHED_FILE_URL)";
                    // Every new row is inserted, including unchanged ones, since all old rows for
                    // the key were just deleted.
                    for (int i = 0; i < value.Rows.Count; i++)
                    {
                        parameters = new SqlParameter[]{
						 new SqlParameter("@SCA_KEY",SqlDbType.NVarChar),
						 new SqlParameter("@SCA_ATTACHED_FILE_NAME",SqlDbType.NVarChar),
						 new SqlParameter("@SCA_ATTACHED_FILE_URL",SqlDbType.NVarChar)		};
                        parameters[0].Value = value.Rows[i][1].ToString();
                        parameters[1].Value = value.Rows[i][2].ToString();
                        parameters[2].Value = value.Rows[i][3].ToString();
                        database.ExecuteNonqueryWithParam(CommandType.Text, sbAdd, tran, parameters);
                    }
                }
                tran.Commit();
            }
            catch
            {
                //回滚事务
                tran.Rollback();
                throw;
            }
            finally
            {
                conn.Close();
            }
            // The file cleanup runs only after a successful commit, because the catch above
            // rethrows. Errors here are swallowed, so the database change stands even if a file is
            // left on disk.
            try
            {
                if (valueOLD != null)
                {
                    for (int i = 0; i < valueOLD.Rows.Count; i++)
                    {
                        int count = 0;
                        // An old file survives if any new row has the same column 3 text. Example:
                        // old {a.doc, b.doc}, new {b.doc}; only a.doc is deleted.
                        for (int j = 0; j < value.Rows.Count; j++)
                        {
                            if (valueOLD.Rows[i][3].ToString() == value.Rows[j][3].ToString())
                            {
                                count = count + 1;
                                break;
                            }
                        }
                        if (count == 0)
                        {
                            // The path is url, a backslash and the stored column 3 value; a file
                            // already missing is skipped.
                            if (File.Exists(url + "\\" + valueOLD.Rows[i][3].ToString()))
                            {
                                File.Delete(url + "\\" + valueOLD.Rows[i][3].ToString());
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 查询附件信息
        /// </summary>
        /// <param name="key">客户联系键</param>
        /// <returns></returns>
        public DataTable GetUpFiles(string key)
        {
            try
            {
                string sbGe = "";
                // Single quotes in key are doubled before it is placed between quotes. Columns
                // come back in the order that UpdateUpFilesInfo reads by index.
                sbGe = "SELECT SCA_ID, SCA_KEY,SCA_ATTACHED_FILE_NAME,SCA_ATTACHED_FILE_URL FROM SALES_CUST_ATTACHED WHERE SCA_KEY = '" + EscapeSql(key) + "'";
                DataTable dt = new DataTable();
                database.LoadData(sbGe, ref dt);
                return dt;
            }
            catch
            {
                // Any exception yields null, while a key with no attachments yields an empty
                // table, so callers must tell the two apart.
                return null;
            }
        }

        /// <summary>
        /// 验证上传的客户联系前附件是否已经存在
        /// </summary>
        /// <param name="sca_key">活动计划</param>
        /// <param name="fileName">附件名称</param>
        /// <returns></returns>
        public bool IsExistFile(string sca_key, string fileName)
        {
            try
            {
                string sql = "SELECT COUNT(*) FROM SALES_CUST_ATTACHED WHERE SCA_KEY = '" + EscapeSql(sca_key) + "' AND SCA_ATTACHED_FILE_NAME = '" + EscapeSql(fileName) + "'";
                // Both values are escaped and quoted; the COUNT(*) scalar is converted to int.
                object count = database.ExecuteScalar(sql);
                if (count != null)
                {
                    return Convert.ToInt32(count) > 0;
                }
                return false;
            }
            catch
            {
                // An error is reported as "exists", so a caller that blocks duplicates will also
                // block the upload when the check fails.
                return true;
            }
        }
        #endregion

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return database.GetMaxID("SCQ_KEY", "SALES_CUST_QUESTION");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string SCQ_KEY)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from SALES_CUST_QUESTION");
            strSql.Append(" where SCQ_KEY= @SCQ_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@SCQ_KEY", SqlDbType.VarChar)			};
            parameters[0].Value = SCQ_KEY;

            // The key is sent as a VarChar parameter, while Add and Update declare it as NVarChar.
            return database.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public string Add(SalesCustQuestionData model)
        {
            // The column list, the @ list and the parameter array must stay in the same order,
            // because values are set by array index.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into SALES_CUST_QUESTION(");
            strSql.Append("SCQ_KEY,SCQ_CUST_KEY,SCQ_CCM_KEY,SCQ_QUEST_TITLE,SCQ_QUEST_STATUS_CD,SCQ_QUEST_DT,SCQ_QUEST_CONTENT,SCQ_QUEST_LEVEL_CD,SCQ_LAST_DEAL_DT,SCQ_RESULT_DT,SCQ_RESULT_CONTENT,SCQ_ATTACHED_FILE_NAME,SCQ_ATTACHED_FILE_URL,SCQ_REMIND_FG,SCQ_CREATE_BY,SCQ_CREATE_DT,SCQ_REMARK,SCQ_DEFAULT)");
            strSql.Append(" values (");
            strSql.Append("@SCQ_KEY,@SCQ_CUST_KEY,@SCQ_CCM_KEY,@SCQ_QUEST_TITLE,@SCQ_QUEST_STATUS_CD,@SCQ_QUEST_DT,@SCQ_QUEST_CONTENT,@SCQ_QUEST_LEVEL_CD,@SCQ_LAST_DEAL_DT,@SCQ_RESULT_DT,@SCQ_RESULT_CONTENT,@SCQ_ATTACHED_FILE_NAME,@SCQ_ATTACHED_FILE_URL,@SCQ_REMIND_FG,@SCQ_CREATE_BY,@SCQ_CREATE_DT,@SCQ_REMARK,@SCQ_DEFAULT)");
            SqlParameter[] parameters = {
					new SqlParameter("@SCQ_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_CUST_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_CCM_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_QUEST_TITLE", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_QUEST_STATUS_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@SCQ_QUEST_DT", SqlDbType.DateTime),
					new SqlParameter("@SCQ_QUEST_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_QUEST_LEVEL_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@SCQ_LAST_DEAL_DT", SqlDbType.DateTime),
					new SqlParameter("@SCQ_RESULT_DT", SqlDbType.DateTime),
					new SqlParameter("@SCQ_RESULT_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_ATTACHED_FILE_NAME", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_ATTACHED_FILE_URL", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_REMIND_FG", SqlDbType.Bit,1),
					new SqlParameter("@SCQ_CREATE_BY", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_CREATE_DT", SqlDbType.DateTime),
					new SqlParameter("@SCQ_REMARK", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_DEFAULT", SqlDbType.NVarChar)};
            // Index i of this block feeds the i-th parameter above. Adding a column means touching
            // all four lists.
            parameters[0].Value = model.ScqKey;
            parameters[1].Value = model.ScqCustKey;
            parameters[2].Value = model.ScqCcmKey;
            parameters[3].Value = model.ScqQuestTitle;
            parameters[4].Value = model.ScqQuestStatusCd;
            parameters[5].Value = model.ScqQuestDt;
            parameters[6].Value = model.ScqQuestContent;
            parameters[7].Value = model.ScqQuestLevelCd;
            parameters[8].Value = model.ScqLastDealDt;
            parameters[9].Value = model.ScqResultDt;
            parameters[10].Value = model.ScqResultContent;
            parameters[11].Value = model.ScqAttachedFileName;
            parameters[12].Value = model.ScqAttachedFileUrl;
            parameters[13].Value = model.ScqRemindFg;
            parameters[14].Value = model.ScqCreateBy;
            parameters[15].Value = model.ScqCreateDt;
            parameters[16].Value = model.ScqRemark;
            parameters[17].Value = model.ScqDefault;
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
            // The key is supplied by the caller and returned unchanged; nothing is generated here.
            return model.ScqKey;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(SalesCustQuestionData model)
        {
            // SCQ_KEY appears only in the WHERE clause, and the create columns are not in SET, so
            // the key and creation data are kept while the maintenance columns come from the
            // model.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update SALES_CUST_QUESTION set ");
            strSql.Append("SCQ_CUST_KEY=@SCQ_CUST_KEY,");
            strSql.Append("SCQ_CCM_KEY=@SCQ_CCM_KEY,");
            strSql.Append("SCQ_QUEST_TITLE=@SCQ_QUEST_TITLE,");
            strSql.Append("SCQ_QUEST_STATUS_CD=@SCQ_QUEST_STATUS_CD,");
            strSql.Append("SCQ_QUEST_DT=@SCQ_QUEST_DT,");
            strSql.Append("SCQ_QUEST_CONTENT=@SCQ_QUEST_CONTENT,");
            strSql.Append("SCQ_QUEST_LEVEL_CD=@SCQ_QUEST_LEVEL_CD,");
            strSql.Append("SCQ_LAST_DEAL_DT=@SCQ_LAST_DEAL_DT,");
            strSql.Append("SCQ_RESULT_DT=@SCQ_RESULT_DT,");
            strSql.Append("SCQ_RESULT_CONTENT=@SCQ_RESULT_CONTENT,");
            strSql.Append("SCQ_ATTACHED_FILE_NAME=@SCQ_ATTACHED_FILE_NAME,");
            strSql.Append("SCQ_ATTACHED_FILE_URL=@SCQ_ATTACHED_FILE_URL,");
            strSql.Append("SCQ_REMIND_FG=@SCQ_REMIND_FG,");
            strSql.Append("SCQ_LST_MAINT_DT=@SCQ_LST_MAINT_DT,");
            strSql.Append("SCQ_LST_MAINT_BY=@SCQ_LST_MAINT_BY,");
            strSql.Append("SCQ_REMARK=@SCQ_REMARK,");
            strSql.Append("SCQ_DEFAULT=@SCQ_DEFAULT");
            strSql.Append(" where SCQ_KEY=@SCQ_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@SCQ_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_CUST_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_CCM_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_QUEST_TITLE", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_QUEST_STATUS_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@SCQ_QUEST_DT", SqlDbType.DateTime),
					new SqlParameter("@SCQ_QUEST_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_QUEST_LEVEL_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@SCQ_LAST_DEAL_DT", SqlDbType.DateTime),
					new SqlParameter("@SCQ_RESULT_DT", SqlDbType.DateTime),
					new SqlParameter("@SCQ_RESULT_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_ATTACHED_FILE_NAME", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_ATTACHED_FILE_URL", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_REMIND_FG", SqlDbType.Bit,1),
					new SqlParameter("@SCQ_LST_MAINT_DT", SqlDbType.DateTime),
					new SqlParameter("@SCQ_LST_MAINT_BY", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_REMARK", SqlDbType.NVarChar),
					new SqlParameter("@SCQ_DEFAULT", SqlDbType.NVarChar)};
            // Index 0 is the key for the WHERE clause; indexes 14 and 15 carry the maintenance
            // date and user instead of the create fields used by Add.
            parameters[0].Value = model.ScqKey;
            parameters[1].Value = model.ScqCustKey;
            parameters[2].Value = model.ScqCcmKey;
            parameters[3].Value = model.ScqQuestTitle;
            parameters[4].Value = model.ScqQuestStatusCd;
            parameters[5].Value = model.ScqQuestDt;
            parameters[6].Value = model.ScqQuestContent;
            parameters[7].Value = model.ScqQuestLevelCd;
            parameters[8].Value = model.ScqLastDealDt;
            parameters[9].Value = model.ScqResultDt;
            parameters[10].Value = model.ScqResultContent;
            parameters[11].Value = model.ScqAttachedFileName;
            parameters[12].Value = model.ScqAttachedFileUrl;
            parameters[13].Value = model.ScqRemindFg;
            parameters[14].Value = model.ScqLstMaintDt;
            parameters[15].Value = model.ScqLstMaintBy;
            parameters[16].Value = model.ScqRemark;
            parameters[17].Value = model.ScqDefault;
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string SCQ_KEY)
        {
            // The question row and its attachment rows are deleted in one transaction. Any
            // exception rolls both back and is reported as false rather than thrown. Only database
            // rows are removed.
            System.Data.SqlClient.SqlConnection conn = database.Conn as System.Data.SqlClient.SqlConnection;
            conn.Open();
            System.Data.SqlClient.SqlTransaction tran = conn.BeginTransaction();
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("delete SALES_CUST_QUESTION ");
                strSql.Append(" where SCQ_KEY=@SCQ_KEY");
                SqlParameter[] parameters = {
					new SqlParameter("@SCQ_KEY", SqlDbType.VarChar)			};
                parameters[0].Value = SCQ_KEY;

                database.ExecuteNonqueryWithParam(CommandType.Text, strSql.ToString(), tran, parameters);


                // Attachments are found by the question key, since SCA_KEY stores SCQ_KEY.
                string sbDelete = "DELETE SALES_CUST_ATTACHED WHERE SCA_KEY = @SCA_KEY";
                SqlParameter[] parameters1 = {
				new SqlParameter("@SCA_KEY", SqlDbType.NVarChar)		};
                parameters1[0].Value = SCQ_KEY;
                database.ExecuteNonqueryWithParam(CommandType.Text, sbDelete, tran, parameters1);

                tran.Commit();
                return true;
            }
            catch
            {
                //回滚事务
                tran.Rollback();
                return false;
            }
            finally
            {
                conn.Close();
            }

        }


        /// <summary>
        /// 得到列表
        /// </summary>
        public SalesCustQuestionData GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from SALES_CUST_QUESTION ");
            // strWhere is pasted in as SQL text. A blank string returns every row, and null throws
            // at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by SCQ_KEY ");
            SalesCustQuestionData ds = new SalesCustQuestionData();
            database.LoadData(strSql.ToString(), ds, "SALES_CUST_QUESTION");
            return ds;
        }

        /// <summary>
        /// 按条件查询客户商务诉求信息
        /// </summary>
        /// <param name="showOrder">排序字段</param>
        /// <returns></returns>
        public DataTable GetListByCondition(string username, string userid, string custNo, string CreatorNo, string urgency, string questionTheme, string date1, string date2, string questionDescript, string showOrder)
        {
            // Each non-empty filter adds one AND clause, with single quotes in the value doubled.
            // An urgency of "-1" means no level filter.
            StringBuilder  myWhere = new StringBuilder ();
            myWhere.Append(" where 1=1 ");
            if (!string.IsNullOrEmpty(custNo))
                myWhere.AppendFormat(" and SCQ_CUST_KEY = '{0}' ", EscapeSql(custNo));
            if (!string.IsNullOrEmpty(CreatorNo))
                myWhere.AppendFormat(" and SCQ_CREATE_BY = '{0}' ", EscapeSql(CreatorNo));
            if (!string.IsNullOrEmpty(urgency) && urgency != "-1")
                myWhere.AppendFormat(" and SCQ_QUEST_LEVEL_CD = '{0}' ", EscapeSql(urgency));
            if (!string.IsNullOrEmpty(questionTheme))
                myWhere.AppendFormat(" and SCQ_QUEST_TITLE like '%{0}%'", EscapeSql(questionTheme));
            if (!string.IsNullOrEmpty(date1))
                myWhere.AppendFormat(" and convert(char(10),SCQ_QUEST_DT,21) > = convert(char(10),'{0}',21)", EscapeSql(date1));
            if (!string.IsNullOrEmpty(date2))
                myWhere.AppendFormat(" and convert(char(10),SCQ_QUEST_DT,21) < = convert(char(10),'{0}',21)", EscapeSql(date2));
            if (!string.IsNullOrEmpty(questionDescript))
                myWhere.AppendFormat(" and SCQ_QUEST_CONTENT like '%{0}%'", EscapeSql(questionDescript));

            // The left joins add the creator's name, the level and status text from code_descr,
            // and the customer name; questions without matches still appear.
            string strSelect = @"select s.*,emp_Name,cd.CDE_CODE_DESCR as LEVEL_NAME,cd2.CDE_CODE_DESCR as STATUS_VALUE,cust.CUS_NM_LINE as CUST_NAME 
                from SALES_CUST_QUESTION s left join EMPLOYEE Emp on Emp.EMP_EMP_NO = s.SCQ_CREATE_BY 
                left join code_descr cd on cd.cde_int_typ_cd='SCS_QUEST_LEVEL_CD' and s.SCQ_QUEST_LEVEL_CD=cd.cde_code
                left join code_descr cd2 on cd2.cde_int_typ_cd='SCS_QUEST_STATUS_CD' and s.SCQ_QUEST_STATUS_CD=cd2.cde_code
                left join cust on cust.CUST_KEY=s.SCQ_CUST_KEY";
            // Sales users see only questions whose customer has CUS_EMP_ID equal to userid. Cust
            // is joined a second time under alias c for that filter.
            if (Authorization.ValidateSales(username))
            {
                myWhere.AppendFormat(" and  c.CUS_EMP_ID = '{0}' ", EscapeSql(userid));
                strSelect += " left join Cust c on s.SCQ_CUST_KEY = c.CUST_KEY ";
            }
            // showOrder is used only when it matches OrderByPattern: comma-separated names of
            // letters, digits, underscores or dots, each optionally followed by asc or desc.
            // Anything else is dropped silently and the rows come back unsorted.
            if(!string.IsNullOrEmpty(showOrder) && OrderByPattern.IsMatch(showOrder))
                myWhere.AppendFormat(" order by {0}",showOrder);
            
            strSelect += myWhere.ToString();

            SalesCustQuestionData ds = new SalesCustQuestionData();
            // dt is the typed dataset's SALES_CUST_QUESTION table, which LoadData fills by ref.
            DataTable dt = ds.Tables["SALES_CUST_QUESTION"];
            database.LoadData(strSelect.ToString(), ref dt);

            // The same SQL text, including any ORDER BY, is passed to a Service for
            // Function.SalesCustQuestionResult as complex report SQL.
            Service service = new Service( "", Function.SalesCustQuestionResult);
            service.SetReportSQL(SQLType.Complex, strSelect, null);

            return dt;
        }

        /// <summary>
        /// 按条件查询客户商务诉求信息(根据权限)
        /// </summary>
        /// <param name="username"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public DataTable GetListByCondition(string username, string userid)
        {
            StringBuilder myWhere = new StringBuilder();
            myWhere.Append(" where 1=1 ");
            string strSelect = @"select s.*,emp_Name,cd.CDE_CODE_DESCR as LEVEL_NAME,cd2.CDE_CODE_DESCR as STATUS_VALUE,cust.CUS_NM_LINE as CUST_NAME 
                from SALES_CUST_QUESTION s left join EMPLOYEE Emp on Emp.EMP_EMP_NO = s.SCQ_CREATE_BY 
                left join code_descr cd on cd.cde_int_typ_cd='SCS_QUEST_LEVEL_CD' and s.SCQ_QUEST_LEVEL_CD=cd.cde_code
                left join code_descr cd2 on cd2.cde_int_typ_cd='SCS_QUEST_STATUS_CD' and s.SCQ_QUEST_STATUS_CD=cd2.cde_code
                left join cust on cust.CUST_KEY=s.SCQ_CUST_KEY";
            // Sales users and sales managers are limited by the customer's CUS_EMP_ID; everyone
            // else sees only the questions they created.
            if (Authorization.ValidateSales(username) || Authorization.VaildateSalesManager(username))
            {
                myWhere.AppendFormat(" and  c.CUS_EMP_ID = '{0}' ", EscapeSql(userid));
                strSelect += " left join Cust c on s.SCQ_CUST_KEY = c.CUST_KEY ";
            }
            else
            {
                myWhere.AppendFormat(" and s.SCQ_CREATE_BY = '{0}' ", EscapeSql(userid));
            }
            
            strSelect += myWhere.ToString();

            SalesCustQuestionData ds = new SalesCustQuestionData();
            DataTable dt = ds.Tables["SALES_CUST_QUESTION"];
            database.LoadData(strSelect.ToString(), ref dt);

            // This overload registers its SQL with the same report function, so whichever search
            // ran last sets it.
            Service service = new Service("", Function.SalesCustQuestionResult);
            service.SetReportSQL(SQLType.Complex, strSelect, null);

            return dt;
        }
        /// <summary>
        /// 是不是销售部门人员（是否有客户建立，客户战败权限）
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static bool ValidateVend(string userID)
        {
            //客户建立权限
            if (Authorization.Validate(userID, Function.SalesCustResult, Operate.Read) == true)
            {
                //客户战败权限
                if (Authorization.Validate(userID, Function.SalesCustDead, Operate.Read) == true)
                {
                    // Truth table: both permissions give false; customer-create read without
                    // customer-dead read gives true; no customer-create read gives false.
                    return false; //只有销售人员 
                }
                return true; //销售管理人员
            }
            return false; //一般人员
        }
        /// <summary>
        /// 判断是否可以进行编辑操作
        /// </summary>
        /// <param name="custQestKey"></param> 
        /// <returns></returns>
        public DataSet CanDelete(string where, string custQestKey)
        {
            // where is appended after the key clause as SQL text, so it must be empty or start
            // with " AND". A null or empty key returns null without querying.
            if (!string.IsNullOrEmpty(custQestKey))
            {
                DataSet ds = new DataSet();
                string sql = SEARCH_COMMON_SQL + " where SCQ_KEY= '" + EscapeSql(custQestKey) + "'" + where;
                database.LoadData(sql, ds, "SALES_CUST_QUESTION");
                return ds;
            }
            else
                return null;
        }

        public DataTable GetCustRelationInfor(string custKey)
        {
            // Only the customer's chief contacts that are not marked deleted are joined; several
            // chief contacts give several rows, and none gives an empty table.
            string sqlCust = "select A.CUS_NM_LINE,A.CUS_ADDR_LINE1,B.CCM_NAME,CCM_TEL from CUST A,cust_contactman B where A.CUST_KEY=B.CCM_CUST_KEY and B.CCM_CHIEFLY_FG=1 and B.CCM_DEL_FG<>1 and A.CUST_KEY = '{0}'";
            sqlCust = string.Format(sqlCust, EscapeSql(custKey));
            DataTable dt = new DataTable();
            database.LoadData(sqlCust, ref dt);
            return dt;
        }

        /// <summary>
        /// 转义 SQL 字符串常量中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote, so it's becomes it''s inside a quoted SQL literal; null
            // stays null and formats as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
