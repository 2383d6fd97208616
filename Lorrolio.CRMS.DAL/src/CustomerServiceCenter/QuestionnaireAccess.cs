/*
 * Reads and writes survey data in SQL Server: questionnaires (INVESTIGATION), their questions and
 * answer options, customer answers, and the links between customer groups and questionnaires.
 * Every method builds its SQL here and runs it through the SqlHelper held in the database field.
 * Writes mostly bind SqlParameters, while lookups splice values into the text after EscapeSql,
 * ToNumberList or ToTextList has normalized them. The two filter methods turn a Hashtable of
 * "operator,column" keys into where conditions through ReplaceOutsideLiterals, then page the
 * result with the Pagination stored procedure. Answers are saved in two steps: SaveQuestonValueID
 * writes one header row per customer and questionnaire, and SaveQuestionValue must come after it,
 * since it looks that row up before attaching item values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using System.Text;

using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerServiceCenter
{
    /// <summary>
    /// 问卷管理数据库操作
    /// </summary>
    public class QuestionnaireAccess
    {
        /// <summary>
        /// Every statement in this class goes through this one helper object, obtained when the
        /// access object is built; SaveMultiOrSingleQuestion also borrows its Conn to run a
        /// transaction.
        /// </summary>
        private SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 创建问卷信息
        /// </summary>
        /// <param name="ques">问卷信息</param>
        /// <returns>true、false</returns>
        public bool CreateQuestionnaire(Questionnaire ques)
        {
            // The column list, the @ names and the parms indexes below line up one to one, so
            // adding a column means changing all three in the same order.
            string sql = "insert into INVESTIGATION (INV_ID,INV_NAME,INV_STATE_CD,INV_TYPE_CD,INV_START_DT,INV_END_DT,INV_CREATE_DT,INV_CREATE_BY)"
                       + "values (@INV_ID,@INV_NAME,@INV_STATE_CD,@INV_TYPE_CD,@INV_START_DT,@INV_END_DT,@INV_CREATE_DT,@INV_CREATE_BY)";

            // The start, end and create dates are bound here as NVarChar(20) text, not as DateTime
            // as in UpdateQuestionnaire, so the Questionnaire values are sent as strings of at
            // most 20 characters.
            SqlParameter[] parms = new SqlParameter[]
                    {
						new SqlParameter("@INV_ID", SqlDbType.NVarChar,20),
						new SqlParameter("@INV_NAME", SqlDbType.NVarChar,20),
                        new SqlParameter("@INV_STATE_CD", SqlDbType.SmallInt),
                        new SqlParameter("@INV_TYPE_CD", SqlDbType.SmallInt),
						new SqlParameter("@INV_START_DT", SqlDbType.NVarChar,20),
						new SqlParameter("@INV_END_DT", SqlDbType.NVarChar,20),
						new SqlParameter("@INV_CREATE_DT", SqlDbType.NVarChar,20),
						new SqlParameter("@INV_CREATE_BY", SqlDbType.NVarChar,20)
	};

            // The values are set by array position, so index 0 must stay @INV_ID, index 1
            // @INV_NAME and so on; reordering the array without reordering these lines would put
            // values into the wrong columns.
            parms[0].Value = ques.InvId;
            parms[1].Value = ques.InvName;
            parms[2].Value = ques.InvStateCd;
            parms[3].Value = ques.InvTypeCd;
            parms[4].Value = ques.IvnStartDt;
            parms[5].Value = ques.InvEndDt;
            parms[6].Value = ques.InvCreateDt;
            parms[7].Value = ques.InvCreateBy;

            //执行
            database.ExecuteNonqueryWithParam(sql, parms);
            // No catch surrounds the call, so whatever the helper throws reaches the caller; when
            // the call returns, the result is always true.
            return true;
        }

        /// <summary>
        /// 修改问卷信息
        /// </summary>
        /// <param name="inv">问卷信息</param>
        /// <returns>true、false</returns>
        public bool UpdateQuestionnaire(Questionnaire inv)
        {
            // Only the name, type, dates and last-maintenance fields change; INV_STATE_CD and the
            // create columns are left as they are, and the row is found by INV_ID alone.
            string sql = "update INVESTIGATION set INV_NAME = @INV_NAME,INV_TYPE_CD = @INV_TYPE_CD "
                            + ",INV_START_DT = @INV_START_DT,INV_END_DT = @INV_END_DT,INV_LST_MAINT_DT = @INV_LST_MAINT_DT "
                            + ",INV_LST_MAINT_BY = @INV_LST_MAINT_BY "
                            + "where INV_ID=@INV_ID ";
            // The dates here are typed DateTime, so inv.IvnStartDt, InvEndDt and InvLstMaintDt
            // must hold values that ADO.NET can convert to a date.
            SqlParameter[] parms ={
                    new SqlParameter("@INV_NAME",SqlDbType.NVarChar,20),
                    new SqlParameter("@INV_TYPE_CD",SqlDbType.SmallInt),
                    new SqlParameter("@INV_START_DT",SqlDbType.DateTime),
                    new SqlParameter("@INV_END_DT", SqlDbType.DateTime),
                    new SqlParameter("@INV_LST_MAINT_DT", SqlDbType.DateTime),
                    new SqlParameter("@INV_LST_MAINT_BY", SqlDbType.NVarChar,20),
                    new SqlParameter("@INV_ID", SqlDbType.NVarChar,20)
	};

            parms[0].Value = inv.InvName;
            parms[1].Value = inv.InvTypeCd;
            parms[2].Value = inv.IvnStartDt;
            parms[3].Value = inv.InvEndDt;
            parms[4].Value = inv.InvLstMaintDt;
            parms[5].Value = inv.InvLstMaintBy;
            parms[6].Value = inv.InvId;

            //执行
            database.ExecuteNonqueryWithParam(sql, parms);
            // The result is true even when no row has the given INV_ID, because the affected-row
            // count is not checked.
            return true;
        }

        /// <summary>
        /// 获取问题列表
        /// </summary>
        /// <param name="invNo">问卷编号</param>
        /// <returns>问题 DataTable</returns>
        public DataTable GetQuestionsOfInvNo(string invNo)
        {
            // The inner join with code_descr supplies INV_QUST_TYPE_DESCR, so a question whose
            // type code has no row of type INV_QUST_TYPE_CD in code_descr is left out of the
            // result; rows come back in INV_QUST_SEQ order.
            string sql = "select INV_QUST_ID,INV_QUST_TEXT,INV_QUST_TYPE_CD,c.CDE_CODE_DESCR INV_QUST_TYPE_DESCR,INV_QUST_MUST,INV_QUST_SEQ "
                + "from INV_QUSTION q ,code_descr c where q.INV_QUST_TYPE_CD = c.CDE_CODE "
                + "and c.CDE_INT_TYP_CD = 'INV_QUST_TYPE_CD' "
                + "and q.INV_ID = '{0}' and COMPANY_NO = '0000' order by INV_QUST_SEQ ";
            // EscapeSql doubles single quotes so the number stays inside the quoted literal; for
            // example ab'c becomes ab''c, and a null invNo formats as an empty string, giving
            // INV_ID = ''.
            sql = string.Format(sql, EscapeSql(invNo));
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 获取问卷信息
        /// </summary>
        /// <param name="invNo">问卷编号</param>
        /// <returns>问卷信息 DataTable</returns>
        public DataTable GetInvestigateByInvNo(string invNo)
        {
            // Two derived tables from code_descr, one per code type, supply the state and type
            // descriptions; convert(nvarchar(10), ..., 121) keeps only the year-month-day part of
            // the dates.
            string sql = "select INV_ID,INV_NAME,INV_STATE_CD,a.CDE_CODE_DESCR INV_STATE_DESCR,INV_TYPE_CD,b.CDE_CODE_DESCR INV_TYPE_DESCR,"
                + "convert(nvarchar(10), INV_START_DT,121) INV_START_DT,convert(nvarchar(10), INV_END_DT,121) INV_END_DT "
                + "from INVESTIGATION inv, "
                + "(select CDE_CODE,CDE_CODE_DESCR from code_descr where CDE_INT_TYP_CD = 'INV_STATE_CD') a, "
                + "(select CDE_CODE,CDE_CODE_DESCR from code_descr where CDE_INT_TYP_CD = 'INV_TYPE_CD') b "
                + "where inv.INV_STATE_CD = a.CDE_CODE and inv.INV_TYPE_CD = b.CDE_CODE "
                + "and INV_ID = '{0}' and COMPANY_NO = '0000' ";
            sql = string.Format(sql, EscapeSql(invNo));
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 获取问题对答案
        /// </summary>
        public DataTable GetQuestionItemByQuesID(short quesID)
        {
            // quesID is a short, so it is formatted into the text as a plain number without
            // quotes; options come back in INV_QUST_ITEM_SEQ order.
            string sql = "select * from INV_QUSTION_ITEM where company_no = '0000' and inv_qust_id = {0} order by INV_QUST_ITEM_SEQ ";
            sql = string.Format(sql, quesID);
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 获取问题列表
        /// </summary>
        /// <returns>问题 DataTable</returns>
        public DataTable GetQuesName()
        {
            // Despite the summary, this returns questionnaire rows from INVESTIGATION whose state
            // code is 1, the value UpdateInvState writes.
            string sql = " select * from  INVESTIGATION where INV_STATE_CD = 1";
            DataTable table = new DataTable();
            database.LoadData(sql, ref table);
            return table;

        }

        /// <summary>
        /// 过滤出参与该调查的客户
        /// </summary>
        /// <param name="currentPage">当前页码数</param>
        /// <param name="recordsCount">返回记录数</param>
        /// <param name="pageCount">总页码数</param>
        /// <returns>客户信息</returns>
        public DataTable FiterJoinCust(Hashtable parms, int currentPage, out int recordsCount, out int pageCount)
        {
            // The two placeholders @inv_id and @cus_nm_line are not SQL parameters: the loop below
            // rewrites them as text before the query is passed to Pagination, so each needs a
            // matching Hashtable key for its text to be replaced.
            string sql = "select distinct cus_nm_line,cus_addr_line1,cus_email,cus_phone_no,cust_key from INV_VALUE_ITEM item "
                         + ",INV_QUSTION_VALUE  val ,cust c where c.cust_key = val.inv_cust_key and item.inv_value_id = val.inv_value_id and @inv_id and @cus_nm_line ";

            //替换where条件中的查询参数
            int i = 0;
            string keyName;
            string[] words;
            foreach (DictionaryEntry parm in parms)
            {
                // Each key has the form "operator,column", so words[0] is the operator and
                // words[1] the column; a key without a comma makes words[1] throw
                // IndexOutOfRangeException.
                keyName = parm.Key as string;
                words = keyName.Split(',');
                // Only string values are compared with the skip markers "", "-1", "%" and "%%";
                // such a value turns the placeholder into 1 = 1. For example, the key
                // "like,cus_nm_line" with the value "%" produces cus_nm_line 1 = 1 replaced by 1 =
                // 1, which means no filter.
                if (parm.Value as string != "" && parm.Value as string != "-1" && parm.Value as string != "%" && parm.Value as string != "%%")
                {
                    // Replacing the token with nothing and comparing the result to the original
                    // text tells whether the placeholder appears outside a quoted literal.
                    if (ReplaceOutsideLiterals(sql, "@" + words[1], "") == sql)
                    {
                        // When the column has no placeholder, the condition is appended at the
                        // end; for example the key "=,inv_id" with the value "Q1" appends and
                        // inv_id = 'Q1'.
                        sql = sql + " and " + words[1] + " " + words[0] + " '" + EscapeSql(Convert.ToString(parm.Value)) + "'";
                    }
                    else
                    {
                        // When the placeholder exists it is swapped in place; for example
                        // @cus_nm_line with the key "like,cus_nm_line" and the value "%Li%"
                        // becomes cus_nm_line like '%Li%'.
                        sql = ReplaceOutsideLiterals(sql, "@" + words[1], words[1] + " " + words[0] + " '" + EscapeSql(Convert.ToString(parm.Value)) + "'");
                    }
                }
                else { sql = ReplaceOutsideLiterals(sql, "@" + words[1], "1 = 1"); }
                i++;
            }

            //分页参数
            SqlParameter[] sqlParms ={
                    new SqlParameter("@QueryStr", SqlDbType.VarChar, 4000),
					new SqlParameter("@PageSize", SqlDbType.Int),
                    new SqlParameter("@PageCurrent", SqlDbType.Int),
					new SqlParameter("@RecordsCount", SqlDbType.Int),
					new SqlParameter("@PageCount", SqlDbType.Int),
                    new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
	};

            sqlParms[0].Value = sql;
            // The page size comes from Method.GetDefaultPageSize, so every caller gets the same
            // number of rows per page.
            sqlParms[1].Value = Method.GetDefaultPageSize();
            sqlParms[2].Value = currentPage;
            // Pagination fills @RecordsCount and @PageCount, which is why they are marked Output
            // and are read only after LoadData returns.
            sqlParms[3].Direction = ParameterDirection.Output;
            sqlParms[4].Direction = ParameterDirection.Output;
            // @FdOrder carries the column the procedure orders by; here it is cus_nm_line.
            sqlParms[5].Value = "cus_nm_line";

            DataTable table = null;

            database.LoadData(CommandType.StoredProcedure, "Pagination", ref table, sqlParms);

            // The (int) casts require the procedure to have set both outputs; a DBNull there would
            // make the cast throw.
            recordsCount = (int)sqlParms[3].Value;
            pageCount = (int)sqlParms[4].Value;
            return table;
        }

        /// <summary>
        /// 过滤问卷
        /// </summary>
        /// <param name="currentPage">当前页码数</param>
        /// <param name="recordsCount">返回记录数</param>
        /// <param name="pageCount">总页码数</param>
        /// <returns>问卷信息</returns>
        public DataTable FilterQues(Hashtable parms, string custKey, string custAnswerStatus, string userID, int currentPage, out int recordsCount, out int pageCount)
        {
            #region 过滤多插入问题
            // The base text ends with "and " so that the optional customer condition and then the
            // three placeholders can follow it directly.
            string sql = "select INV_ID,INV_NAME,INV_STATE_CD,a.CDE_CODE_DESCR INV_STATE_DESCR,INV_TYPE_CD,b.CDE_CODE_DESCR INV_TYPE_DESCR,"
                + "convert(nvarchar(10), INV_START_DT,121) INV_START_DT,convert(nvarchar(10), INV_END_DT,121) INV_END_DT,INV_CREATE_BY "
                + "from INVESTIGATION inv, "
                + "(select CDE_CODE,CDE_CODE_DESCR from code_descr where CDE_INT_TYP_CD = 'INV_STATE_CD') a, "
                + "(select CDE_CODE,CDE_CODE_DESCR from code_descr where CDE_INT_TYP_CD = 'INV_TYPE_CD') b "
                + "where inv.INV_STATE_CD = a.CDE_CODE and inv.INV_TYPE_CD = b.CDE_CODE and COMPANY_NO = '0000' and ";
            // When a customer key is given, status "1" keeps only questionnaires that customer has
            // answer rows for in inv_qustion_value, "2" keeps only those without any, and any
            // other status adds no condition.
            if (custKey != "")
            {
                switch (custAnswerStatus)
                {
                    case "1":
                        sql = sql + "inv_id in (select DISTINCT inv_id from inv_qustion_value where inv_cust_key ='" + EscapeSql(custKey) + "') and ";
                        break;
                    case "2":
                        sql = sql + "inv_id not in (select DISTINCT inv_id from inv_qustion_value where inv_cust_key ='" + EscapeSql(custKey) + "') and ";
                        break;
                }
            }

            // The three placeholders are rewritten by the loop below exactly as in FiterJoinCust:
            // a real value becomes column operator 'value', and a skip marker becomes 1 = 1.
            sql = sql + "@INV_NAME and @INV_STATE_CD and @INV_TYPE_CD ";

            //替换where条件中的查询参数
            int i = 0;
            string keyName;
            string[] words;
            foreach (DictionaryEntry parm in parms)
            {
                keyName = parm.Key as string;
                words = keyName.Split(',');
                if (parm.Value as string != "" && parm.Value as string != "-1" && parm.Value as string != "%" && parm.Value as string != "%%")
                {
                    // ReplaceOutsideLiterals ignores text inside quotes, so a value already
                    // spliced in that happens to contain, say, @INV_TYPE_CD is not rewritten by a
                    // later iteration, and the escaped customer key in the subquery is never
                    // touched either.
                    if (ReplaceOutsideLiterals(sql, "@" + words[1], "") == sql)
                    {
                        sql = sql + " and " + words[1] + " " + words[0] + " '" + EscapeSql(Convert.ToString(parm.Value)) + "'";
                    }
                    else
                    {
                        sql = ReplaceOutsideLiterals(sql, "@" + words[1], words[1] + " " + words[0] + " '" + EscapeSql(Convert.ToString(parm.Value)) + "'");
                    }
                }
                else { sql = ReplaceOutsideLiterals(sql, "@" + words[1], "1 = 1"); }
                i++;
            }
            //分页参数
            SqlParameter[] sqlParms ={
                    new SqlParameter("@QueryStr", SqlDbType.VarChar, 4000),
					new SqlParameter("@PageSize", SqlDbType.Int),
                    new SqlParameter("@PageCurrent", SqlDbType.Int),
					new SqlParameter("@RecordsCount", SqlDbType.Int),
					new SqlParameter("@PageCount", SqlDbType.Int),
                    new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
	};

            sqlParms[0].Value = sql;
            sqlParms[1].Value = Method.GetDefaultPageSize();
            sqlParms[2].Value = currentPage;
            sqlParms[3].Direction = ParameterDirection.Output;
            sqlParms[4].Direction = ParameterDirection.Output;
            // Pages are ordered by INV_ID, the same column used in the ordered query handed to the
            // report service below.
            sqlParms[5].Value = "INV_ID";

            DataTable table = null;

            database.LoadData(CommandType.StoredProcedure, "Pagination", ref table, sqlParms);

            recordsCount = (int)sqlParms[3].Value;
            pageCount = (int)sqlParms[4].Value;
            #endregion

            #region 添加多插入记录
            // The Service object is built for the given user and the Function value 调查名单查询; it
            // receives the final filter text rather than the paged table.
            Service _service = new Service(userID, Function.调查名单查询);

            // The same where text that was paged is passed on, with order by INV_ID added, as the
            // QueryList report SQL.
            _service.SetReportSQL(SQLType.QueryList, sql + " order by INV_ID ", null);
            #endregion
            return table;
        }

        /// <summary>
        /// 保存多选择和单选择问题
        /// </summary>
        /// <param name="question">多选题</param>
        /// <returns>true、false</returns>
        public bool SaveMultiOrSingleQuestion(Question question)
        {
            //输入问题的类型
            short type = question.InvQustTypeCd;
            //定义sql连接对象
            SqlConnection conn = database.Conn as SqlConnection;
            // The connection is opened here and closed in the finally block; the transaction below
            // depends on it staying open for every statement.
            conn.Open();

            //sql语句--新增和更新
            string sql = null;
            // sql2 is the option insert, reused for every option; @INV_QUST_ID is filled with the
            // question id decided in the branch below.
            string sql2 = @" insert into INV_QUSTION_ITEM (COMPANY_NO,INV_ID,INV_QUST_ID,INV_QUST_ITEM_TEXT,INV_QUST_ITEM_SEQ) values
                                   ( @COMPANY_NO,@INV_ID,@INV_QUST_ID,@INV_QUST_ITEM_TEXT,@INV_QUST_ITEM_SEQ
                                                ) ";

            //进行SqlTransaction事务
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                //新增或更新问题内容
                object objID = null;
                // An InvQustId of 0 marks a new question, so a row is inserted; any other value
                // updates the existing row that has that id and INV_ID.
                if (question.InvQustId == 0)
                {

                    // The trailing select @@identity returns the identity value made by the
                    // insert, and ExecuteScalar brings it back as objID for the option rows.
                    sql = "insert into INV_QUSTION (COMPANY_NO,INV_ID,INV_QUST_TEXT,INV_QUST_TYPE_CD,INV_QUST_MUST,INV_QUST_SEQ) "
                            + "values (@COMPANY_NO,@INV_ID,@INV_QUST_TEXT,@INV_QUST_TYPE_CD,@INV_QUST_MUST,@INV_QUST_SEQ) ;select @@identity";

                    SqlParameter[] parms2 = new SqlParameter[]
                            {
                                new SqlParameter("@COMPANY_NO", SqlDbType.NVarChar,20),
                                new SqlParameter("@INV_ID", SqlDbType.NVarChar,20),
                                new SqlParameter("@INV_QUST_TEXT", SqlDbType.NVarChar,500),
                                new SqlParameter("@INV_QUST_TYPE_CD", SqlDbType.SmallInt),
                                new SqlParameter("@INV_QUST_MUST", SqlDbType.Bit),
                                new SqlParameter("@INV_QUST_SEQ", SqlDbType.SmallInt)
	                        };

                    parms2[0].Value = question.CompanyNo;
                    parms2[1].Value = question.InvId;
                    parms2[2].Value = question.InvQustText;
                    parms2[3].Value = question.InvQustTypeCd;
                    parms2[4].Value = question.InvQustMust;
                    parms2[5].Value = question.InvQuesSeq;

                    //执行sql语句,返回主建值
                    objID = database.ExecuteScalar(CommandType.Text, sql.ToString(), tran, parms2);
                }
                else
                {
                    // The update matches on both INV_ID and INV_QUST_ID and runs inside the same
                    // transaction as the option changes.
                    string sql4 = " update INV_QUSTION set INV_QUST_TEXT=@INV_QUST_TEXT,INV_QUST_TYPE_CD=@INV_QUST_TYPE_CD,INV_QUST_MUST=@INV_QUST_MUST,INV_QUST_SEQ=@INV_QUST_SEQ "
                           + " where INV_ID=@INV_ID and INV_QUST_ID = @INV_QUST_ID ";
                    SqlParameter[] parms4 ={
	                                        new SqlParameter("@INV_QUST_TEXT", SqlDbType.NVarChar,500),
	                                        new SqlParameter("@INV_QUST_TYPE_CD", SqlDbType.SmallInt),
	                                        new SqlParameter("@INV_QUST_MUST", SqlDbType.Bit),
	                                        new SqlParameter("@INV_QUST_SEQ", SqlDbType.SmallInt),
                                            new SqlParameter("@INV_ID", SqlDbType.NVarChar,20),
	                                        new SqlParameter("@INV_QUST_ID", SqlDbType.SmallInt)
                                        };
                    parms4[0].Value = question.InvQustText;
                    parms4[1].Value = question.InvQustTypeCd;
                    parms4[2].Value = question.InvQustMust;
                    parms4[3].Value = question.InvQuesSeq;
                    parms4[4].Value = question.InvId;
                    parms4[5].Value = question.InvQustId;

                    //执行sql
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql4.ToString(), tran, parms4);
                    // For an existing question the id is already known, so objID simply takes it
                    // for the option inserts.
                    objID = question.InvQustId;
                }

                //删除问题原有的选项
                StringBuilder delSql = new StringBuilder();
                // All existing options of the question are deleted before the current ones are
                // inserted, so saving replaces the option set instead of merging it; this uses
                // question.InvQustId as passed in.
                delSql.AppendFormat(" delete from dbo.INV_QUSTION_ITEM where inv_id = '{0}' and Inv_qust_id = {1} ", EscapeSql(question.InvId), question.InvQustId);
                database.ExecuteNonquery(CommandType.Text, delSql.ToString(), tran);

                // Only a MultiQuestion carries Options; for any other Question subtype the old
                // options are deleted and none are inserted.
                MultiQuestion multiQues = question as MultiQuestion;

                #region
                StringBuilder saveSql = new StringBuilder();
                saveSql.Append(sql2);
                // A null Options list counts like an empty one, and null entries inside it are
                // skipped below.
                if (multiQues != null && multiQues.Options != null)
                {
                    //执行sql
                    foreach (QuestionOption option in multiQues.Options)
                    {
                        // Each option supplies its own CompanyNo and InvId; only the question id
                        // comes from objID.
                        if (option != null)
                        {

                            SqlParameter[] parms2 ={
                                    new SqlParameter("@COMPANY_NO",SqlDbType.NVarChar,20),
                                    new SqlParameter("@INV_ID",SqlDbType.NVarChar,20),
                                    new SqlParameter("@INV_QUST_ID",SqlDbType.SmallInt),
                                    new SqlParameter("@INV_QUST_ITEM_TEXT", SqlDbType.NVarChar,500),
                                    new SqlParameter("@INV_QUST_ITEM_SEQ", SqlDbType.SmallInt)
                                  };
                            parms2[0].Value = option.CompanyNo;
                            parms2[1].Value = option.InvId;
                            // @@identity comes back as a decimal, so it is converted to short for
                            // the SmallInt column; an id above 32767 would throw
                            // OverflowException, which the catch turns into a rollback and a false
                            // result.
                            parms2[2].Value = Convert.ToInt16(objID);
                            parms2[3].Value = option.InvQustItemText;
                            parms2[4].Value = option.InvQustItemSeq;

                            database.ExecuteNonqueryWithParam(CommandType.Text, saveSql.ToString(), tran, parms2);
                        }

                    }
                }

                #endregion

                //提交
                tran.Commit();
                // Commit happens only after the question row, the delete and every option insert
                // have succeeded, so the question and its options change together.
                return true;
            }
            catch
            {
                //回滚
                tran.Rollback();
                // Any exception in the try rolls back all statements of this save and is reported
                // only as false; the connection is still closed in finally.
                return false;
            }
            finally
            {
                //关闭连接
                conn.Close();
            }


        }

        /// <summary>
        /// 保存文本问题设置
        /// </summary>
        /// <param name="textQues">文本问题</param>
        /// <returns>true、false</returns>
        public bool SaveTextQuestion(TextQuestion textQues)
        {
            //新增或更新问题内容
            string sql = null;
            // Like the choice questions, an InvQustId of 0 means insert and anything else means
            // update, but these statements run without a transaction and touch no options.
            if (textQues.InvQustId == 0)
            {
                // COMPANY_NO is not in this column list, unlike the insert in
                // SaveMultiOrSingleQuestion.
                sql = "insert into INV_QUSTION (INV_ID,INV_QUST_TEXT,INV_QUST_TYPE_CD,INV_QUST_MUST,INV_QUST_SEQ) "
                        + "values (@INV_ID,@INV_QUST_TEXT,@INV_QUST_TYPE_CD,@INV_QUST_MUST,@INV_QUST_SEQ)";
                SqlParameter[] parms2 ={
                                        new SqlParameter("@INV_ID",SqlDbType.NVarChar,20),
		                                new SqlParameter("@INV_QUST_TEXT", SqlDbType.NVarChar,500),
		                                new SqlParameter("@INV_QUST_TYPE_CD", SqlDbType.SmallInt),
		                                new SqlParameter("@INV_QUST_MUST", SqlDbType.Bit),
                                        new SqlParameter("@INV_QUST_SEQ",SqlDbType.SmallInt)
	                                  };
                parms2[0].Value = textQues.InvId;
                parms2[1].Value = textQues.InvQustText;
                parms2[2].Value = textQues.InvQustTypeCd;
                parms2[3].Value = textQues.InvQustMust;
                parms2[4].Value = textQues.InvQuesSeq;

                database.ExecuteNonqueryWithParam(sql, parms2);
            }
            else
            {
                // The update finds the row by INV_QUST_ID alone and leaves INV_QUST_TYPE_CD
                // unchanged.
                sql = "update INV_QUSTION set INV_QUST_TEXT = @INV_QUST_TEXT,INV_QUST_MUST =@INV_QUST_MUST,INV_QUST_SEQ =@INV_QUST_SEQ "
                    + "where INV_QUST_ID = @INV_QUST_ID";

                SqlParameter[] parms4 ={
	                                    new SqlParameter("@INV_QUST_TEXT", SqlDbType.NVarChar,500),
	                                    new SqlParameter("@INV_QUST_MUST", SqlDbType.Bit),
                                        new SqlParameter("@INV_QUST_SEQ", SqlDbType.SmallInt),
                                        new SqlParameter("@INV_QUST_ID", SqlDbType.SmallInt)
                                       };
                parms4[0].Value = textQues.InvQustText;
                parms4[1].Value = textQues.InvQustMust;
                parms4[2].Value = textQues.InvQuesSeq;
                parms4[3].Value = textQues.InvQustId;

                database.ExecuteNonqueryWithParam(sql, parms4);
            }
            // The result is true whenever no exception is thrown; the number of affected rows is
            // not checked.
            return true;
        }

        /// <summary>
        /// 保存问题问题value
        /// </summary>
        /// <param name="value">问题value实体</param>
        /// <returns>true、false</returns>
        public bool SaveQuestonValueID(QuestionValue value)
        {
            // This writes the header row that SaveQuestionValue later finds by company,
            // questionnaire and customer, so it has to run first for each customer and
            // questionnaire.
            string sql = "insert into INV_QUSTION_VALUE (COMPANY_NO,INV_ID,INV_CUST_KEY,INV_EMP_ID,INV_DATE)"
            + "values(@COMPANY_NO,@INV_ID,@INV_CUST_KEY,@INV_EMP_ID,@INV_DATE)";

            SqlParameter[] parms3 = new SqlParameter[]
                    {
						new SqlParameter("@COMPANY_NO", SqlDbType.NVarChar,20),
						new SqlParameter("@INV_ID", SqlDbType.NVarChar,20),
                        new SqlParameter("@INV_CUST_KEY", SqlDbType.NVarChar,20),
                        new SqlParameter("@INV_EMP_ID", SqlDbType.NVarChar,20),
						new SqlParameter("@INV_DATE", SqlDbType.NVarChar,20)
	};

            parms3[0].Value = value.CompanyNo;
            parms3[1].Value = value.InvId;
            parms3[2].Value = value.InvCustKey;
            parms3[3].Value = value.InvEmpId;
            // The date is today's date formatted as a short date string in the current culture,
            // bound as text of at most 20 characters, and not the date held in value.
            parms3[4].Value = DateTime.Today.ToShortDateString();

            //执行
            database.ExecuteNonqueryWithParam(sql, parms3);
            return true;

        }

        /// <summary>
        /// 保存问题value
        /// </summary>
        /// <param name="value">问题value实体</param>
        /// <returns>true、false</returns>
        public bool SaveQuestionValue(QuestionValue value)
        {
            // This finds the header row written by SaveQuestonValueID; the company is fixed to
            // '0000' here, so the header must have been written with that CompanyNo to be found.
            string sql = "select inv_value_id from INV_QUSTION_VALUE where COMPANY_NO='0000' and INV_ID='{0}' and INV_CUST_KEY = '{1}'";
            sql = string.Format(sql, EscapeSql(value.InvId), EscapeSql(value.InvCustKey));
            // When no header row matches, ExecuteScalar gives nothing and the (int) cast throws,
            // so every answer for this customer fails until the header exists.
            int id = (int)database.ExecuteScalar(sql);

            //判断是否插入数组选项
            string[] strs = value.InvQustValue.Split(',');
            // Every comma splits the answer, so a multiple-choice value "1,3" yields two
            // INV_VALUE_ITEM rows with the values "1" and "3", both under the same question id.
            foreach (string str in strs)
            {
                sql = "insert into INV_VALUE_ITEM (INV_VALUE_ID,INV_QUST_ID,INV_QUST_VALUE)"
            + "values({0},@INV_QUST_ID,@INV_QUST_VALUE)";
                // id is an int read from the database, so it is formatted into the text directly,
                // while the question id and the value are bound as parameters.
                sql = string.Format(sql, id);

                SqlParameter[] parms3 ={
                                    new SqlParameter("@INV_QUST_ID", SqlDbType.SmallInt),
		                            new SqlParameter("@INV_QUST_VALUE",SqlDbType.NVarChar,500)
	                            };
                parms3[0].Value = value.InvQustId;
                parms3[1].Value = str;

                //执行
                database.ExecuteNonqueryWithParam(sql, parms3);
            }
            return true;
        }

        /// <summary>
        /// 获取问题信息
        /// </summary>
        public DataSet GetQuestionInfo(short quesNo)
        {
            // quesNo is a short, so it is formatted as a plain number; the question row goes into
            // the table "Question" of the returned DataSet.
            string sql = "select * from INV_QUSTION where INV_QUST_ID = {0}";
            sql = string.Format(sql, quesNo);
            DataSet set = new DataSet();
            database.LoadData(sql, set, "Question");
            sql = "select * from INV_QUSTION_ITEM where INV_QUST_ID = {0}";
            sql = string.Format(sql, quesNo);

            // The options of the same question are loaded into a second table, "Option", of the
            // same DataSet, so callers read both tables by those names.
            database.LoadData(sql, set, "Option");
            return set;
        }

        /// <summary>
        /// 删除问题
        /// </summary>
        public bool DeleteQuestion(string ID)
        {
            // ID may be a comma list such as "3,7", which ToNumberList normalizes for the in
            // clause; only INV_QUSTION rows are deleted by this statement.
            string sql = "delete from INV_QUSTION where INV_QUST_ID in (" + ToNumberList(ID) + ")";
            database.ExecuteNonquery(sql);
            return true;
        }

        /// <summary>
        /// 开启问卷
        /// </summary>
        public bool UpdateInvState(string invNo)
        {
            // This sets the state code to 1, the value GetQuesName selects on, for the one
            // questionnaire given.
            string sql = "update INVESTIGATION set INV_STATE_CD = 1 where INV_ID = '" + EscapeSql(invNo) + "'";
            database.ExecuteNonquery(sql);
            return true;
        }

        /// <summary>
        /// 删除问卷
        /// </summary>
        /// <param name="invNo"></param>
        /// <returns></returns>
        public bool DeleteInv(string invNo)
        {
            // invNo may be a comma list of numbers, quoted or not, which ToTextList turns into a
            // list of quoted SQL literals for the in clause.
            string sql = "delete from INVESTIGATION where INV_ID in (" + ToTextList(invNo) + ")";
            database.ExecuteNonquery(sql);
            return true;
        }

        /// <summary>
        /// 获取最大顺序号
        /// </summary>
        /// <param name="invNo"></param>
        /// <returns></returns>
        public short GetMaxSeq(string invNo)
        {
            // isnull(...,0) + 1 gives the next free sequence number: 1 for a questionnaire with no
            // questions, 5 when the highest INV_QUST_SEQ is 4; the result must fit in a short.
            string sql = "select isnull(max(INV_QUST_SEQ),0) + 1 from INV_QUSTION where INV_ID = '" + EscapeSql(invNo) + "'";
            return short.Parse(database.ExecuteScalar(sql).ToString());
        }

        //检查客户是否回答过问卷问题
        public int CheckQuestionOfCust(string invNo, string custKey, string companyNo)
        {
            // The count of answer header rows for this customer, questionnaire and company is
            // returned as is; a value above 0 means answers exist.
            string sql = "select count(*) from INV_QUSTION_VALUE where INV_ID='{0}' and INV_CUST_KEY = '{1}' and COMPANY_NO = '{2}'";
            sql = string.Format(sql, EscapeSql(invNo), EscapeSql(custKey), EscapeSql(companyNo));
            return (int)database.ExecuteScalar(sql);
        }

        /// <summary>
        /// 通过客户群组获得客户查询问卷ID
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public DataTable GetQuesnaireByGroupID(int groupID)
        {
            StringBuilder _strSql = new StringBuilder();

            // groupID is an int, so it is formatted without quotes; the inner join returns only
            // links whose questionnaire still exists in INVESTIGATION.
            _strSql.AppendFormat(@"select grp.*,inv.inv_id, inv_name from INV_CUST_GRP_REL grp inner join
                             INVESTIGATION inv on grp.INV_ID = inv.INV_ID
                              where CG_CUST_GRP_KEY = {0} ", groupID);

            DataTable table = new DataTable();

            database.LoadData(_strSql.ToString(), ref table);
            return table;


        }

        /// <summary>
        /// 创建客户查询ID与问卷查询ID的关联关系
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="invID"></param>
        /// <returns></returns>
        public bool CreateGroupQuesRef(string groupID, string invID)
        {


            StringBuilder _strSql = new StringBuilder();
            try
            {
                // groupID goes through ToNumberList, so non-numeric text throws FormatException
                // here, and the catch below turns that into false, like any error from the insert.
                _strSql.AppendFormat(@"insert into INV_CUST_GRP_REL (CG_CUST_GRP_KEY,INV_ID)
                                    values ({0},'{1}')", ToNumberList(groupID), EscapeSql(invID));
                database.ExecuteNonquery(_strSql.ToString());
                return true;
            }
            catch
            {
                // Every failure, whether in building the text or in the insert, is reported only
                // as false.
                return false;
            }
        }

        /// <summary>
        /// 删除客户查询ID与问卷查询ID的关联关系
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="invID"></param>
        /// <returns></returns>
        public bool DeleteGroupQuesRef(string groupID, string invID)
        {
            StringBuilder _strSql = new StringBuilder();
            try
            {
                // The link is removed only when both the questionnaire id and the group key match.
                _strSql.AppendFormat(@" delete from INV_CUST_GRP_REL where 
                                    INV_ID = '{0}' and CG_CUST_GRP_KEY = {1}", EscapeSql(invID), ToNumberList(groupID));
                database.ExecuteNonquery(_strSql.ToString());
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// 问卷调查分析
        /// </summary>
        /// <param name="custGroup"></param>
        /// <param name="custType"></param>
        /// <param name="QuesID"></param>
        /// <param name="beginDate"></param>
        /// <param name="endData"></param>
        /// <returns></returns>
        public DataTable GetReSearchAnalyse(string custGroup, string custType, string QuesID, string beginDate, string endData)
        {
            StringBuilder _strSql = new StringBuilder();
            // The first part counts, under the same filters, all answer rows of the question; this
            // total is repeated on every output row, so each item's seqcount can be divided by it.
            _strSql.AppendFormat(@" select inv_qust_item_seq as seq,INV_QUST_ITEM_TEXT, isnull(tb1.valueCount,0) as seqcount,
                                    (
                                    select count(*) valueCount from inv_value_item a 
                                    inner join inv_qustion_value b on a.inv_value_id=b.inv_value_id 

                                    where a.inv_qust_id= {0}  ", ToNumberList(QuesID));

            // Each filter is optional and is written twice, once for the total and once for the
            // per-item counts, so both numbers cover the same customers and dates.
            if (!string.IsNullOrEmpty(custGroup))
            {
                _strSql.AppendFormat(@" and b.INV_CUST_KEY in (select CUST_KEY from cust cut left join CUST_CUST_GRP_REL cutrel on cut.CUST_KEY =cutrel.CGR_CUST_KEY 
                                 where CGR_GRP_KEY in ({0})) ", ToNumberList(custGroup));
            }

            if (!string.IsNullOrEmpty(custType))
            {
                _strSql.AppendFormat(@"  and b.INV_CUST_KEY in (select CUST_KEY from cust cut where cut.CUS_STAT_CD= {0} ) ", ToNumberList(custType));
            }

            if (!string.IsNullOrEmpty(beginDate))
            {
                _strSql.AppendFormat(@" and INV_DATE >= '{0}'", EscapeSql(beginDate));
            }
            if (!string.IsNullOrEmpty(endData))
            {
                // Adding 23:59:59 to the end date makes the whole final day count, so answers
                // dated later that day are still included.
                _strSql.AppendFormat(@" and INV_DATE <= '{0}' ", EscapeSql(endData) + " 23:59:59");
            }


            // The second part groups answer values by inv_qust_value; the left join on item
            // sequence keeps every option, and isnull(...,0) gives 0 to options nobody chose. For
            // example, options 1 and 2 with answers 1, 1 and 2 give seqcount 2 and 1, each with a
            // total of 3.
            _strSql.AppendFormat(@" ) as total from INV_QUSTION_ITEM c
                                left join
                                (
                                select a.inv_qust_value,count(*) valueCount from inv_value_item a 
                                inner join inv_qustion_value b on a.inv_value_id=b.inv_value_id 
                                where a.inv_qust_id={0} 
                                 ", ToNumberList(QuesID));

            if (!string.IsNullOrEmpty(custGroup))
            {
                _strSql.AppendFormat(@" and b.INV_CUST_KEY in (select CUST_KEY from cust cut left join CUST_CUST_GRP_REL cutrel on cut.CUST_KEY =cutrel.CGR_CUST_KEY 
                                 where 1=1  and  CGR_GRP_KEY in ({0})) ", ToNumberList(custGroup));
            }

            if (!string.IsNullOrEmpty(custType))
            {
                _strSql.AppendFormat(@"  and b.INV_CUST_KEY in (select CUST_KEY from cust cut where cut.CUS_STAT_CD= {0} )", ToNumberList(custType));
            }

            if (!string.IsNullOrEmpty(beginDate))
            {
                _strSql.AppendFormat(@" and INV_DATE >= '{0}'", EscapeSql(beginDate));
            }
            if (!string.IsNullOrEmpty(endData))
            {
                _strSql.AppendFormat(@" and INV_DATE <= '{0}' ", EscapeSql(endData) + " 23:59:59");
            }


            // Answers are matched to options by comparing the stored value with INV_QUST_ITEM_SEQ,
            // and the final where limits the rows to the options of this one question.
            _strSql.AppendFormat(@" group by a.inv_qust_value  ) tb1
                        on c.inv_qust_item_seq=tb1.inv_qust_value   where c.inv_qust_id= {0}", ToNumberList(QuesID));

            DataTable table = new DataTable();

            database.LoadData(_strSql.ToString(), ref table);
            return table;
        }

        /// <summary>
        /// 问卷调查分析根据问卷ID查找问题ID
        /// </summary>
        /// <returns></returns>
        public DataTable GetQuesbyQuesAireID(string aireID)
        {
            StringBuilder _strSql = new StringBuilder();
            // This returns every question of the questionnaire whose type code is not 2.
            _strSql.AppendFormat(@" select * from INV_QUSTION where inv_ID = '{0}' and INV_QUST_TYPE_CD <> 2", EscapeSql(aireID));

            DataTable table = new DataTable();

            database.LoadData(_strSql.ToString(), ref table);
            return table;

        }



        /// <summary>
        /// 问卷调查分析获取参加查询的客户数
        /// </summary>
        /// <param name="invID"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public int GetJoinResearch(string invID, string beginDate, string endDate)
        {
            StringBuilder _strSql = new StringBuilder();
            // distinct counts each customer once however many answer headers they have within the
            // date range.
            _strSql.AppendFormat(@" select count(distinct inv_cust_key ) from INV_QUSTION_VALUE where INV_ID = '{0}'  ", EscapeSql(invID));

            if (!string.IsNullOrEmpty(beginDate))
            {
                _strSql.AppendFormat(@" and INV_DATE >= '{0}'", EscapeSql(beginDate));
            }
            if (!string.IsNullOrEmpty(endDate))
            {


                _strSql.AppendFormat(@" and INV_DATE <= '{0}' ", EscapeSql(endDate) + " 23:59:59");
            }
            // A null result from the helper maps to 0; any other result is converted to int.
            object obj = database.ExecuteScalar(_strSql.ToString());
            if (obj != null)
                return Convert.ToInt32(obj);
            else
                return 0;


        }

        /// <summary>
        /// 问卷调查分析获取关联调查客户数
        /// </summary>
        /// <param name="custGroup"></param>
        /// <param name="custType"></param>
        /// <returns></returns>
        public int GetRelateResearch(string custGroup, string custType)
        {
            StringBuilder _strSql = new StringBuilder();
            // where 1=1 lets each optional filter below start with and, whether or not an earlier
            // one was added.
            _strSql.AppendFormat(@"select count(cust_key) from cust where 1=1 ");
            if (!string.IsNullOrEmpty(custGroup))
            {
                // custGroup may be a comma list of group keys, normalized by ToNumberList for the
                // in clause.
                _strSql.AppendFormat(@" and cust_key in (select cgr_cust_key from cust_cust_grp_rel where CGR_GRP_KEY in ({0}))", ToNumberList(custGroup));
            }

            if (!string.IsNullOrEmpty(custType))
            {
                _strSql.AppendFormat(@" and cus_stat_cd= {0} ", ToNumberList(custType));
            }
            object obj = database.ExecuteScalar(_strSql.ToString());
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }

        /// <summary>
        ///  检查问卷是否有人已回答
        /// </summary>
        /// <param name="invID"></param>
        /// <returns></returns>
        public int CheckIsAnswerForInv(string invID)
        {

            // Any count above 0 means at least one customer has an answer header for the
            // questionnaire.
            string sql = "select count(*) from INV_QUSTION_VALUE where INV_ID = '{0}'";
            sql = string.Format(sql, EscapeSql(invID));
            return (int)database.ExecuteScalar(sql);
        }

        /// <summary>
        /// 通过问卷的内部编号和客户编号获取问题和问题所对应的答案
        /// </summary>
        /// <param name="invNo"></param>
        /// <param name="custKey"></param>
        /// <returns></returns>
        public DataTable GetAnswerForInv(string invNo, string custKey)
        {
            // The type column comes from the length of the stored value: a one-character value
            // such as "3" is labeled Qchoise, and anything longer is labeled Qtext.
            string sql = "select i.inv_qust_id,i.inv_qust_value,case when len(inv_qust_value)  > 1 then 'Qtext' else 'Qchoise' end type from INV_QUSTION_VALUE v, INV_VALUE_ITEM i "
            + "where v.inv_value_id = i.inv_value_id and v.inv_cust_key ='{0}' and v.inv_id = '{1}' ";
            sql = string.Format(sql, EscapeSql(custKey), EscapeSql(invNo));
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps a value inside its quoted literal, so O'Neil
            // becomes O''Neil; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 仅替换SQL字符串常量之外的占位符
        /// </summary>
        internal static string ReplaceOutsideLiterals(string sql, string token, string replacement)
        {
            // The scan copies sql character by character and tracks whether it is inside a quoted
            // literal, so placeholders that appear inside values already spliced in are left
            // alone.
            StringBuilder result = new StringBuilder();
            bool inLiteral = false;
            int i = 0;
            while (i < sql.Length)
            {
                // A match is tested before the quote toggle and only outside literals; token must
                // be non-empty, since a zero-length token matches at every position and i would
                // never advance.
                if (!inLiteral && string.CompareOrdinal(sql, i, token, 0, token.Length) == 0)
                {
                    result.Append(replacement);
                    i += token.Length;
                }
                else
                {
                    // A doubled quote toggles twice and so stays inside the literal; for example,
                    // in a='@x' and @x with @x replaced by 1 = 1, the result is a='@x' and 1 = 1.
                    if (sql[i] == '\'') inLiteral = !inLiteral;
                    result.Append(sql[i]);
                    i++;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// 将逗号分隔的数字列表规范化为SQL数字列表
        /// </summary>
        private static string ToNumberList(string value)
        {
            // Each comma-separated item becomes a plain decimal number; a null value throws before
            // any split.
            string[] items = value.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                // QuestionList gives its ids quoted and ends the list with '' (as SQL Server turns '' into 0).
                string item = items[i].Trim().Trim('\'');
                // Parsing through long with the invariant culture makes the result digits only;
                // for example " '12', 7 ,''" becomes 12,7,0, and a non-numeric item throws
                // FormatException.
                items[i] = item.Length == 0 ? "0" : long.Parse(item, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return string.Join(",", items);
        }

        /// <summary>
        /// 将逗号分隔的编号列表转换为带引号的SQL字符串列表
        /// </summary>
        private static string ToTextList(string value)
        {
            // Each item ends up as one quoted SQL literal, whether it came in quoted or bare.
            string[] items = value.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                string item = items[i].Trim();
                // An item already wrapped in quotes is unwrapped and its doubled quotes undone, so
                // that EscapeSql below does not escape it twice; for example 'B''2' becomes B'2
                // and then 'B''2' again.
                if (item.Length >= 2 && item[0] == '\'' && item[item.Length - 1] == '\'')
                {
                    item = item.Substring(1, item.Length - 2).Replace("''", "'");
                }
                // Every item, even an empty one, is quoted, so an empty input gives the single
                // literal ''.
                items[i] = "'" + EscapeSql(item) + "'";
            }
            return string.Join(",", items);
        }

    }
}
