/*
 * Reads and writes competitor records spread over four tables that share one number: a single
 * RIVALIFO row plus numbered child rows in RIVALLINK, RIVALPROD and RIVALPLOY. String keys are
 * spliced into SQL text through EscapeSql, and ID lists through ToIdList. Inserts bind typed
 * SqlParameter values. The getRIVAL...DataTable queries return their columns in the exact order
 * that UpdateAll reads by index, so tables loaded by them can be edited and handed back. UpdateAll
 * then deletes everything under the number and reinserts it in one transaction. The max*_ID and
 * IsExists* methods support per-competitor numbering and duplicate-name checks, and every call
 * goes through the one static SqlHelper.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using System.Data.Common;
namespace Lorrolio.CRMS.DAL.CustomerRival
{
    public class CustomerRivalDA
    {
        /// <summary>
        /// Single helper shared by every method and every instance through the static field; all
        /// queries, scalar reads and the Conn connection used for the transactional methods come
        /// from it.
        /// </summary>
        static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside the surrounding '...' literal,
            // e.g. O'Neil becomes O''Neil. A null stays null, and C# concatenation turns null into
            // nothing, so a null key ends up querying for ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 将逗号分隔的ID转换为整数列表
        /// </summary>
        private static string ToIdList(string ids)
        {
            // Re-emits each comma-separated entry as a parsed int, e.g. " 3, 5" becomes "3,5". Any
            // entry that is not an integer, including the empty one in "3,", throws
            // FormatException, and a null ids throws NullReferenceException; the callers' catch
            // blocks turn either into their fallback result.
            return string.Join(",", ids.Split(',').Select(s => int.Parse(s.Trim()).ToString()).ToArray());
        }

        #region 查询

        /// <summary>
        /// Returns the RIVALIFO row with its four audit columns; the eleven columns come in the
        /// order UpdateAll reads from rivalInfo by index, and an unknown number gives zero rows.
        /// </summary>
        public DataTable getRIVALIFODataTable(string id)
        {
            string strsql = "select Riva_no,Riva_name,Riva_principal,Riva_mark_area,Riva_industry,Riva_intro,Riva_default,RIVA_CREATE_DT,RIVA_CREATE_BY,RIVA_LST_MAINT_DT,RIVA_LST_MAINT_BY from RIVALIFO where RIVA_NO = '" + EscapeSql(id) + "'";
            DataTable dt = new DataTable();
            database.LoadData(strsql, ref dt);
            return dt;
        }
        /// <summary>
        /// Nineteen columns in the order UpdateAll reads from rivalProds. RIVP_MAIN is turned into
        /// text: 1 becomes 是 and 0 becomes 否, and because the CASE has no ELSE a NULL stays NULL.
        /// UpdateAll and AddRIVALPROD turn 是 back into 1 and any other text into 0.
        /// </summary>
        public DataTable getRIVALPRODDataTable(string id)
        {
            string strsql = "select RIVP_NO,RIVP_ID,RIVP_NAME ,RIVP_CLASS ,RIVP_SPEC ,RIVP_TYPE ,RIVP_PRICE ,RIVP_UNIT ,RIVP_INTRO ,RIVP_COME_DT ,RIVP_CUR_INTRO ,RIVP_MERIT,RIVP_FLAW,RIVP_DEFAULT,'RIVP_MAIN' = case RIVP_MAIN WHEN 1 THEN '是' WHEN 0 THEN '否' END,RIVP_CREATE_DT,RIVP_CREATE_BY,RIVP_LST_MAINT_DT,RIVP_LST_MAINT_BY from RIVALPROD where RIVP_NO = '" + EscapeSql(id) + "'";
            DataTable dt = new DataTable();
            database.LoadData(strsql, ref dt);
            return dt;
        }
        /// <summary>
        /// Nine columns in the order UpdateAll reads from rivalLinks, audit columns included.
        /// </summary>
        public DataTable getRIVALLINKDataTable(string id)
        {
            string strsql = "select RIVL_NO,RIVL_ID,RIVL_TYPE_CD,RIVL_VALUE,RIVL_DEFAULT,RIVL_CREATE_DT,RIVL_CREATE_BY, RIVL_LST_MAINT_DT,RIVL_LST_MAINT_BY from RIVALLINK  where RIVL_NO = '" + EscapeSql(id) + "'";
            DataTable dt = new DataTable();
            database.LoadData(strsql, ref dt);
            return dt;
        }
        /// <summary>
        /// Fourteen columns in the order UpdateAll reads from rivalPloys, audit columns included.
        /// </summary>
        public DataTable getRIVALPLOYDataTable(string id)
        {
            string strsql = "select RIVY_NO,RIVY_ID,RIVY_TITLE,RIVY_DT,RIVY_PLACE,RIVY_PRINCIPAL,RIVY_CLASS,RIVY_TEXT,RIVY_RESULT,RIVY_DEFAULT,RIVY_CREATE_DT,RIVY_CREATE_BY,RIVY_LST_MAINT_DT,RIVY_LST_MAINT_BY  from RIVALPLOY  where RIVY_NO = '" + EscapeSql(id) + "'";
            DataTable dt = new DataTable();
            database.LoadData(strsql, ref dt);
            return dt;
        }
        /// <summary>
        /// Values holds the seven RIVALIFO fields by position, from Riva_no to Riva_default. Fewer
        /// than seven entries throws IndexOutOfRangeException, and a null entry throws on ToString,
        /// both before anything is sent. The audit columns are not in the column list.
        /// </summary>
        public void AddRivalInfo(string[] Values)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("insert into RIVALIFO (Riva_no,Riva_name,Riva_principal,Riva_mark_area,Riva_industry,Riva_intro,Riva_default) values(@Riva_no,");
            sb.Append("@Riva_name,@Riva_principal,@Riva_mark_area,@Riva_industry,@Riva_intro,@Riva_default)");

            SqlParameter[] parameter =
            {
                new SqlParameter("@Riva_no",SqlDbType.NVarChar),
                new SqlParameter("@Riva_name",SqlDbType.NVarChar),
                new SqlParameter("@Riva_principal",SqlDbType.NVarChar),
                new SqlParameter("@Riva_mark_area",SqlDbType.NVarChar),
                new SqlParameter("@Riva_industry",SqlDbType.NVarChar),
                new SqlParameter("@Riva_intro",SqlDbType.NVarChar),
                new SqlParameter("@Riva_default",SqlDbType.NVarChar)};

            parameter[0].Value = Values[0].ToString();
            parameter[1].Value = Values[1].ToString();
            parameter[2].Value = Values[2].ToString();
            parameter[3].Value = Values[3].ToString();
            parameter[4].Value = Values[4].ToString();
            parameter[5].Value = Values[5].ToString();
            parameter[6].Value = Values[6].ToString();

            database.ExecuteNonqueryWithParam(sb.ToString(), parameter);
        }
        /// <summary>
        /// Values by position: number, ID, type code, value, default. The ID is parsed with
        /// Convert.ToInt32 and the type code with Convert.ToInt16, so text that is not a whole
        /// number throws FormatException, and a type code outside -32768..32767 throws
        /// OverflowException, before the insert runs.
        /// </summary>
        public void AddRIVALLINK(string[] Values)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("insert into RIVALLINK (RIVL_NO,RIVL_ID,RIVL_TYPE_CD,RIVL_VALUE,RIVL_DEFAULT) values(@RIVL_NO,@RIVL_ID,");
            sb.Append("@RIVL_TYPE_CD,@RIVL_VALUE,@RIVL_DEFAULT)");

            SqlParameter[] parameter =
            {
                new SqlParameter("@RIVL_NO",SqlDbType.NVarChar),
                new SqlParameter("@RIVL_ID",SqlDbType.Int),
                new SqlParameter("@RIVL_TYPE_CD",SqlDbType.SmallInt),
                new SqlParameter("@RIVL_VALUE",SqlDbType.NVarChar),
                new SqlParameter("@RIVL_DEFAULT",SqlDbType.NVarChar)};

            parameter[0].Value = Values[0].ToString();
            parameter[1].Value = Convert.ToInt32(Values[1].ToString());
            parameter[2].Value = Convert.ToInt16(Values[2].ToString());
            parameter[3].Value = Values[3].ToString();
            parameter[4].Value = Values[4].ToString();

            database.ExecuteNonqueryWithParam(sb.ToString(), parameter);
        }
        /// <summary>
        /// Values holds the fifteen RIVALPROD fields in the order of the insert's column list, from
        /// RIVP_NO to RIVP_MAIN.
        /// </summary>
        public void AddRIVALPROD(string[] Values)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("insert into RIVALPROD (RIVP_NO,RIVP_ID,RIVP_NAME,RIVP_CLASS,RIVP_SPEC,RIVP_TYPE,RIVP_PRICE,RIVP_UNIT,RIVP_INTRO,RIVP_COME_DT,RIVP_CUR_INTRO,RIVP_MERIT,RIVP_FLAW,RIVP_DEFAULT,RIVP_MAIN) values(@RIVP_NO,@RIVP_ID,");
            sb.Append("@RIVP_NAME ,@RIVP_CLASS ,@RIVP_SPEC ,@RIVP_TYPE ,@RIVP_PRICE ,@RIVP_UNIT ,@RIVP_INTRO ,@RIVP_COME_DT ,@RIVP_CUR_INTRO ,@RIVP_MERIT,@RIVP_FLAW,@RIVP_DEFAULT,@RIVP_MAIN )");

            SqlParameter[] parameter =
            {
                new SqlParameter("@RIVP_NO",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_ID",SqlDbType.Int),
                new SqlParameter("@RIVP_NAME",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_CLASS",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_SPEC",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_TYPE",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_PRICE",SqlDbType.Money),
                new SqlParameter("@RIVP_UNIT",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_INTRO",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_COME_DT",SqlDbType.DateTime),
                new SqlParameter("@RIVP_CUR_INTRO",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_MERIT",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_FLAW",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_DEFAULT",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_MAIN",SqlDbType.Bit)};


            parameter[0].Value = Values[0].ToString();
            // Parsed with Convert.ToInt16, so an ID above 32767 throws OverflowException before
            // the insert.
            parameter[1].Value = Convert.ToInt16(Values[1].ToString());
            parameter[2].Value = (Values[2].ToString());
            parameter[3].Value = (Values[3].ToString());
            parameter[4].Value = (Values[4].ToString());
            parameter[5].Value = (Values[5].ToString());
            // Parsed as decimal in the current culture and reformatted to two places, e.g. "12.5"
            // becomes "12.50" and "3.456" rounds to "3.46". Non-numeric text throws
            // FormatException here; the Money parameter converts the resulting string when the
            // command runs.
            parameter[6].Value = Convert.ToDecimal((Values[6].ToString())).ToString("0.00");
            parameter[7].Value = (Values[7].ToString());
            parameter[8].Value = (Values[8].ToString());
            // RIVP_COME_DT goes over as a string, and the DateTime parameter converts it at
            // execution, so an unparseable date fails when the command runs rather than here.
            parameter[9].Value = (Values[9].ToString());
            parameter[10].Value = (Values[10].ToString());
            parameter[11].Value = (Values[11].ToString());
            parameter[12].Value = (Values[12].ToString());
            parameter[13].Value = (Values[13].ToString());
            // Only the exact text 是 gives 1; 否, blank or any other text gives 0, matching the CASE
            // in the read queries.
            parameter[14].Value = Values[14].ToString() == "是" ? 1 : 0;

            database.ExecuteNonqueryWithParam(sb.ToString(), parameter);
        }
        /// <summary>
        /// Values holds the ten RIVALPLOY fields in insert-column order. The ID must parse as
        /// Int32, and RIVY_DT goes over as a string for the DateTime parameter to convert at
        /// execution.
        /// </summary>
        public void AddRIVALPLOY(string[] Values)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("insert into RIVALPLOY (RIVY_NO,RIVY_ID,RIVY_TITLE,RIVY_DT,RIVY_PLACE,RIVY_PRINCIPAL,RIVY_CLASS,RIVY_TEXT,RIVY_RESULT,RIVY_DEFAULT) values( @RIVY_NO,@RIVY_ID,");
            sb.Append("@RIVY_TITLE,@RIVY_DT,@RIVY_PLACE,@RIVY_PRINCIPAL,@RIVY_CLASS,@RIVY_TEXT,@RIVY_RESULT,@RIVY_DEFAULT)");

            SqlParameter[] parameter =
            {
                new SqlParameter("@RIVY_NO",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_ID",SqlDbType.Int),
                new SqlParameter("@RIVY_TITLE",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_DT",SqlDbType.DateTime),
                new SqlParameter("@RIVY_PLACE",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_PRINCIPAL",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_CLASS",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_TEXT",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_RESULT",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_DEFAULT",SqlDbType.NVarChar)};

            parameter[0].Value = Values[0].ToString();
            parameter[1].Value = Convert.ToInt32(Values[1].ToString());
            parameter[2].Value = Values[2].ToString();
            parameter[3].Value = Values[3].ToString();
            parameter[4].Value = Values[4].ToString();
            parameter[5].Value = Values[5].ToString();
            parameter[6].Value = Values[6].ToString();
            parameter[7].Value = Values[7].ToString();
            parameter[8].Value = Values[8].ToString();
            parameter[9].Value = Values[9].ToString();

            database.ExecuteNonqueryWithParam(sb.ToString(), parameter);
        }


        /// <summary>
        /// 增加表数据
        /// </summary>
        /// <returns></returns>
        public DataTable AddTableData(DataTable dt, string tableName)
        {
            // Writes the rows the caller added or changed in dt to the named table through a
            // command builder, returning dt on success and null on any exception. The four known
            // tables get a fixed column list. Any other name selects only the top row of that
            // table, which is enough for the adapter to learn the columns.
            SqlConnection conn = database.Conn as SqlConnection;
            SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            string cmdtextStr = "";
            // The column list chosen here decides both which columns Fill brings into dt and which
            // columns the generated INSERT and UPDATE statements write.
            switch (tableName)
            {
                case "RIVALIFO":
                    cmdtextStr = "select Riva_no,Riva_name,Riva_principal,Riva_mark_area,Riva_industry,Riva_intro from RIVALIFO ";
                    break;
                case "RIVALLINK":
                    cmdtextStr = "select RIVL_NO,RIVL_ID,RIVL_TYPE_CD,RIVL_VALUE from RIVALLINK";
                    break;
                case "RIVALPROD":
                    cmdtextStr = "select RIVP_NO,RIVP_ID,RIVP_NAME ,RIVP_CLASS ,RIVP_SPEC ,RIVP_TYPE ,RIVP_UNIT ,RIVP_PRICE ,RIVP_INTRO ,RIVP_COME_DT ,RIVP_CUR_INTRO ,RIVP_MERIT,RIVP_FLAW,RIVP_MAIN  from RIVALPROD";
                    break;
                case "RIVALPLOY":
                    cmdtextStr = "select RIVY_NO,RIVY_ID,RIVY_TITLE,RIVY_DT,RIVY_PLACE,RIVY_PRINCIPAL,RIVY_CLASS,RIVY_TEXT,RIVY_RESULT  from RIVALPLOY";
                    break;
                default:
                    cmdtextStr = "select top 1 * from " + tableName;
                    break;
            }

            cmd.CommandText = cmdtextStr;
            try
            {

                SqlDataAdapter sqlda = new SqlDataAdapter(cmd);
                // Fill appends the table's current rows, marked Unchanged, next to the caller's
                // rows, so the Update below sends only rows whose state the caller changed; with
                // the default query only one existing row is appended.
                sqlda.Fill(dt);

                // FillSchema adds key and constraint information to dt, which SqlCommandBuilder
                // needs to build UPDATE and DELETE commands. If rows already in dt break the new
                // constraints, it throws and the method returns null.
                sqlda.FillSchema(dt, SchemaType.Mapped);

                // Attaching the builder makes the adapter derive its insert, update and delete
                // commands from the select text when Update runs.
                SqlCommandBuilder sqlcmb = new SqlCommandBuilder(sqlda);

                // Fill managed the connection on its own; Update runs with the connection held
                // open across all changed rows.
                conn.Open();

                sqlda.Update(dt);

                conn.Close();

                // Marks every row Unchanged after the write, so passing the same table in again
                // does not resend these rows.
                dt.AcceptChanges();
                return dt;
            }
            catch
            {
                // Any failure, including an unknown table name or a constraint error, is swallowed
                // and reported only as null.
                return null;
            }
        }
        public DataTable ua()
        {
            return null;
        }
        public DataTable getinfo(string id)
        {
            // Joins the main row to its links, its ploys and only its main products (RIVP_MAIN =
            // 1). The three LEFT JOINs are independent, so their rows multiply: 2 links, 3 ploys
            // and 1 main product give 2 x 3 x 1 = 6 rows. A competitor with none of them still
            // gives one row, with NULLs in the joined columns.
            StringBuilder sb = new StringBuilder();
            sb.Append("select Riva_name,riva_principal,rl.rivl_value,RIVY_TITLE,RIVP_NAME from RIVALIFO rf ");
            sb.Append("LEFT JOIN  RIVALLINK rl ON rl.RIVL_NO = rf.RIVA_NO ");
            sb.Append("LEFT JOIN RIVALPLOY rp ON rp.RIVY_NO = rf.RIVA_NO ");
            sb.Append("LEFT JOIN RIVALPROD rd ON rd.RIVP_NO = rf.RIVA_NO and rd.RIVP_MAIN = 1 ");
            sb.Append("where rf.Riva_no = '" + EscapeSql(id) + "'");

            DataTable dt = new DataTable();
            database.LoadData(sb.ToString(), ref dt);
            return dt;
        }


        /// <summary>
        /// 根据id。查询RIVALIFO
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable getRIVALIFO(string id)
        {
            StringBuilder sb = new StringBuilder();
            // Selects every column in table order, so the layout follows the table rather than a
            // fixed list.
            sb.Append("select * from RIVALIFO where Riva_no = '" + EscapeSql(id) + "'");

            DataTable dt = new DataTable();
            database.LoadData(sb.ToString(), ref dt);
            return dt;
        }


        /// <summary>
        /// 根据id。查询RIVALLINK
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable getRIVALLINK(string id)
        {
            StringBuilder sb = new StringBuilder();
            // Every RIVALLINK row under the number, all columns in table order.
            sb.Append("select * from RIVALLINK where RIVL_NO = '" + EscapeSql(id) + "'");

            DataTable dt = new DataTable();
            database.LoadData(sb.ToString(), ref dt);
            return dt;
        }


        /// <summary>
        /// 根据id，查询RIVALPROD
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable getRIVALPROD(string id)
        {
            StringBuilder sb = new StringBuilder();
            // Same as getRIVALPRODDataTable, including the 是/否 text for RIVP_MAIN, but without the
            // four audit columns. The result has fifteen columns, not the nineteen that UpdateAll
            // reads from rivalProds.
            sb.Append("select RIVP_NO,RIVP_ID,RIVP_NAME ,RIVP_CLASS ,RIVP_SPEC ,RIVP_TYPE ,RIVP_PRICE,RIVP_UNIT ,RIVP_INTRO ,RIVP_COME_DT ,RIVP_CUR_INTRO ,RIVP_MERIT,RIVP_FLAW,RIVP_DEFAULT,'RIVP_MAIN' = case RIVP_MAIN WHEN 1 THEN '是' WHEN 0 THEN '否' END  from RIVALPROD where RIVP_NO = '" + EscapeSql(id) + "'");

            DataTable dt = new DataTable();
            database.LoadData(sb.ToString(), ref dt);
            return dt;
        }


        /// <summary>
        /// 根据id，查询RIVALPLOY
        /// </summary>
        public DataTable getRIVALPLOY(string id)
        {
            StringBuilder sb = new StringBuilder();
            // Every RIVALPLOY row under the number, all columns in table order.
            sb.Append("select * from RIVALPLOY where RIVY_NO = '" + EscapeSql(id) + "'");

            DataTable dt = new DataTable();
            database.LoadData(sb.ToString(), ref dt);
            return dt;
        }

        /// <summary>
        /// 根据传入的sql语句，查询所有信息     Rival
        /// </summary>
        public DataSet GetRival(string cmdText)
        {
            // Runs cmdText exactly as given and loads the result into a new DataSet, passing Rival
            // as the table name to LoadData.
            DataSet ds = new DataSet();
            database.LoadData(cmdText, ds, "Rival");
            return ds;
        }

        /// <summary>
        /// 根据传入的sql语句，增加所有竞争对手信息
        /// </summary>
        public bool insertAllRival(string sqlText, SqlParameter[] sqlpara)
        {
            // Runs one caller-built statement with its parameters inside a transaction. It returns
            // true after commit and false after rollback on any exception, and the connection is
            // closed on either path.
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, sqlText, tran, sqlpara);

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
        /// 清空此ID的所有竞争对手信息
        /// </summary>
        /// <param name="rial_no"></param>
        /// <returns></returns>
        public bool clearAllRival(string rial_no)
        {
            // The four deletes share the escaped number and run in one transaction. Either every
            // table loses its rows for that number, or on any exception none do and false is
            // returned. A number with no rows still commits and returns true.
            string sql1 = "delete RIVALIFO where RIVA_NO = '" + EscapeSql(rial_no) + "'";
            string sql2 = "delete RIVALLINK where RIVL_NO = '" + EscapeSql(rial_no) + "'";
            string sql3 = "delete RIVALPROD where RIVP_NO = '" + EscapeSql(rial_no) + "'";
            string sql4 = "delete RIVALPLOY where RIVY_NO = '" + EscapeSql(rial_no) + "'";

            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();

            try
            {
                database.ExecuteNonquery(CommandType.Text, sql1, tran);
                database.ExecuteNonquery(CommandType.Text, sql2, tran);
                database.ExecuteNonquery(CommandType.Text, sql3, tran);
                database.ExecuteNonquery(CommandType.Text, sql4, tran);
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
        /// 获取联系方式地方的DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable getLinkType()
        {
            // Code rows whose CDE_INT_TYP_CD is Rivl_type_cd, giving the code and description
            // pairs used as RIVL_TYPE_CD values.
            string strsql = "select CDE_CODE, CDE_CODE_DESCR from dbo.CODE_DESCR where CDE_INT_TYP_CD = 'Rivl_type_cd' ";
            DataTable dt = new DataTable();
            database.LoadData(strsql, ref dt);
            return dt;
        }


        /// <summary>
        /// 检查是否已经有 竞争对手的名字
        /// </summary>
        public bool IsExistsRivalinfo(string name, string id)
        {
            // Counts rows with the same name under any other number, so the record identified by
            // id is not counted against itself. The true or false outcome is whatever
            // database.Exists reports for this count query.
            string sqlText = "select count(RIVA_NAME) from dbo.RIVALIFO where RIVA_NAME = '" + EscapeSql(name) + "' and Riva_no not in ('" + EscapeSql(id) + "')";

            bool result = database.Exists(sqlText);

            if (result)
            {
                return true;
            }
            return false;

        }


        /// <summary>
        /// 检查 RIVALPROD 这个竞争对手里是否已经有这个产品了
        /// </summary>
        /// <param name="Rival"> 竞争对手No</param>
        /// <param name="Id">产品ID 可以为""</param>
        /// <param name="Prod">产品名字</param>
        /// <returns></returns>
        public bool IsExistsRivalprod(string Rival, string Id, string Prod)
        {
            // Looks for a product of the same name under the given competitor, leaving out the
            // product IDs listed in Id (comma-separated, e.g. "2,7"). The subquery only yields the
            // number when a RIVALIFO row exists for it, so products under a number with no main
            // row are never found. Any exception returns true, which reads as a duplicate.
            try
            {
                string sqlText = "";
                // A null Id also takes this branch; ToIdList then throws, and the method returns
                // true.
                if (Id != "")
                {
                    sqlText = "select count(rivp_name) from RIVALPROD where Rivp_no in (select riva_no from RIVALIFO where riva_no = '"
                                        + EscapeSql(Rival) + "') and rivp_name = '" + EscapeSql(Prod) + "' and Rivp_ID not in(" + ToIdList(Id) + ")";
                }
                else
                {
                    sqlText = "select count(rivp_name) from RIVALPROD where Rivp_no in (select riva_no from RIVALIFO where riva_no = '"
                                         + EscapeSql(Rival) + "') and rivp_name = '" + EscapeSql(Prod) + "' and Rivp_ID not in('')";
                }

                bool result = database.Exists(sqlText);

                if (result)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// 检查竞争对手的每种产品活动者 RIVALPLOY 是否已经存在这个产品活动
        /// </summary>
        /// <param name="Rival">竞争对手ID</param>
        /// <param name="Id">产品Id 可以为""</param>
        /// <param name="Ploy">产品活动 Title</param>
        public bool IsExistsRivalploy(string Rival, string Id, string Ploy)
        {
            // Same shape as IsExistsRivalprod, applied to RIVALPLOY titles. IDs in Id are
            // excluded, a number without a RIVALIFO row never matches, and any exception, such as
            // a non-integer or null Id, yields true.
            try
            {
                string sqlText = "";
                if (Id != "")
                {
                    sqlText = "select count(Rivy_title) from RIVALPLOY where Rivy_no in (select riva_no from RIVALIFO where riva_no = '" + EscapeSql(Rival) + "') and rivy_title = '"
                                           + EscapeSql(Ploy) + "' and RIVY_ID not in(" + ToIdList(Id) + ")";
                }
                else
                {
                    sqlText = "select count(Rivy_title) from RIVALPLOY where Rivy_no in (select riva_no from RIVALIFO where riva_no = '" + EscapeSql(Rival) + "') and rivy_title = '"
                                                   + EscapeSql(Ploy) + "' and RIVY_ID not in('')";
                }

                bool result = database.Exists(sqlText);

                if (result)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// 返回此 竞争对手的 每种联系方式  最大顺序号
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int maxRIVL_ID(string id)
        {
            // Returns the highest RIVL_ID under the number, e.g. IDs 1, 2 and 5 give 5. With no
            // rows MAX yields NULL; when that arrives as DBNull its text is empty and the method
            // returns 0.
            int num = 0;
            string sqlText = "select max(RIVL_ID) from RIVALLINK where RIVL_NO = '" + EscapeSql(id) + "'";
            object obj = database.ExecuteScalar(sqlText);
            if (obj.ToString() != "")
            {
                num = Convert.ToInt32(obj);
            }
            return num;
        }

        /// <summary>
        /// 返回此 竞争对手的 每种产品  最大顺序号
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int maxRIVP_ID(string id)
        {

            // Same rule as maxRIVL_ID, applied to RIVALPROD: the highest RIVP_ID for the number,
            // or 0 when MAX comes back as DBNull.
            int num = 0;
            string sqlText = "select max(RIVP_ID) from RIVALPROD where RIVP_NO = '" + EscapeSql(id) + "'";
            object obj = database.ExecuteScalar(sqlText);
            if (obj.ToString() != "")
            {
                num = Convert.ToInt32(obj);
            }
            return num;
        }

        /// <summary>
        ///  返回此 竞争对手的 每种产品活动信息  最大顺序号
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int maxRIVY_ID(string id)
        {
            // Same rule as maxRIVL_ID, applied to RIVALPLOY: the highest RIVY_ID for the number,
            // or 0 when MAX comes back as DBNull.
            int num = 0;
            string sqlText =" select max(RIVY_ID) from RIVALPLOY where RIVY_NO ='" + EscapeSql(id) + "'";
            object obj = database.ExecuteScalar(sqlText);
            if (obj.ToString() != "")
            {
                num = Convert.ToInt32(obj);
            }
            return num;
        }

       
        /// <summary>
        /// Replaces everything stored under rial_no with the contents of the four tables in one
        /// transaction: the deletes run first, then one insert per row. Cells are read by index in
        /// the order the getRIVAL...DataTable queries return them. The inserts list no columns, so
        /// the values must also follow each table's own column order. Any exception rolls every
        /// step back and is rethrown, and the connection is closed either way.
        /// </summary>
        public void UpdateAll(string rial_no, DataTable rivalInfo, DataTable rivalLinks, DataTable rivalProds, DataTable rivalPloys)
        {
          
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            string sql1 = "delete RIVALIFO where RIVA_NO = '" + EscapeSql(rial_no) + "'";
            string sql2 = "delete RIVALLINK where RIVL_NO = '" + EscapeSql(rial_no) + "'";
            string sql3 = "delete RIVALPROD where RIVP_NO = '" + EscapeSql(rial_no) + "'";
            string sql4 = "delete RIVALPLOY where RIVY_NO = '" + EscapeSql(rial_no) + "'";
            string sql5 = "insert into RIVALIFO values(@Riva_no,@Riva_name,@Riva_principal,@Riva_mark_area,@Riva_industry,@Riva_intro,@Riva_default,@RIVA_CREATE_DT,@RIVA_CREATE_BY,@RIVA_LST_MAINT_DT,@RIVA_LST_MAINT_BY)";
            SqlParameter[] parameter5 =
            {
                new SqlParameter("@Riva_no",SqlDbType.NVarChar),
                new SqlParameter("@Riva_name",SqlDbType.NVarChar),
                new SqlParameter("@Riva_principal",SqlDbType.NVarChar),
                new SqlParameter("@Riva_mark_area",SqlDbType.NVarChar),
                new SqlParameter("@Riva_industry",SqlDbType.NVarChar),
                new SqlParameter("@Riva_intro",SqlDbType.NVarChar),
                new SqlParameter("@Riva_default",SqlDbType.NVarChar),
            new SqlParameter("@RIVA_CREATE_DT",SqlDbType.DateTime),
                new SqlParameter("@RIVA_CREATE_BY",SqlDbType.NVarChar),
                new SqlParameter("@RIVA_LST_MAINT_DT",SqlDbType.DateTime),
                new SqlParameter("@RIVA_LST_MAINT_BY",SqlDbType.NVarChar)};

            string sql6 = "insert into RIVALLINK values(@RIVL_NO,@RIVL_ID,@RIVL_TYPE_CD,@RIVL_VALUE,@RIVL_DEFAULT,@RIVL_CREATE_DT,@RIVL_CREATE_BY,@RIVL_LST_MAINT_DT,@RIVL_LST_MAINT_BY)";

      
            string sql7 = "insert into RIVALPROD values(@RIVP_NO,@RIVP_ID,@RIVP_NAME ,@RIVP_CLASS ,@RIVP_SPEC ,@RIVP_TYPE ,@RIVP_PRICE ,@RIVP_UNIT ,@RIVP_INTRO ,@RIVP_COME_DT ,@RIVP_CUR_INTRO ,@RIVP_MERIT,@RIVP_FLAW,@RIVP_DEFAULT,@RIVP_MAIN, @RIVP_CREATE_DT,@RIVP_CREATE_BY,@RIVP_LST_MAINT_DT,@RIVP_LST_MAINT_BY )";
        
            string sql8 = "insert into RIVALPLOY values( @RIVY_NO,@RIVY_ID,@RIVY_TITLE,@RIVY_DT,@RIVY_PLACE,@RIVY_PRINCIPAL,@RIVY_CLASS,@RIVY_TEXT,@RIVY_RESULT,@RIVY_DEFAULT,@RIVY_CREATE_DT,@RIVY_CREATE_BY,@RIVY_LST_MAINT_DT,@RIVY_LST_MAINT_BY)";
            try
            {
                // With an empty rial_no the deletes are skipped and the rows are only inserted. A
                // null rial_no throws here, inside the try, so the transaction is rolled back.
                if (!rial_no.Equals(""))
                {
                    database.ExecuteNonquery(CommandType.Text, sql1, tran);
                    database.ExecuteNonquery(CommandType.Text, sql2, tran);
                    database.ExecuteNonquery(CommandType.Text, sql3, tran);
                    database.ExecuteNonquery(CommandType.Text, sql4, tran);
                }
                //竞争对手基本信息
                parameter5[0].Value = rivalInfo.Rows[0][0].ToString();
                // rivalInfo must hold at least one row, and only the first is used. An empty table
                // throws IndexOutOfRangeException, which rolls back any deletes already run.
                parameter5[1].Value = rivalInfo.Rows[0][1].ToString();
                parameter5[2].Value = rivalInfo.Rows[0][2].ToString();
                parameter5[3].Value = rivalInfo.Rows[0][3].ToString();
                parameter5[4].Value = rivalInfo.Rows[0][4].ToString();
                parameter5[5].Value = rivalInfo.Rows[0][5].ToString();
                parameter5[6].Value = rivalInfo.Rows[0][6].ToString();
                // Date columns pass as raw cell objects, so a DBNull cell stores NULL, while text
                // columns go through ToString, where DBNull becomes an empty string.
                parameter5[7].Value = rivalInfo.Rows[0][7];
                parameter5[8].Value = rivalInfo.Rows[0][8].ToString();
                parameter5[9].Value = rivalInfo.Rows[0][9];
                parameter5[10].Value = rivalInfo.Rows[0][10].ToString();
                database.ExecuteNonqueryWithParam(CommandType.Text, sql5, tran, parameter5);

                //竞争对手联系信息
                for (int i = 0; i < rivalLinks.Rows.Count; i++)
                {
                    // A new parameter array is built for every row, so each insert gets its own
                    // SqlParameter objects rather than those of the previous row.
                    SqlParameter[] parameter6 =
                    {
                new SqlParameter("@RIVL_NO",SqlDbType.NVarChar),
                new SqlParameter("@RIVL_ID",SqlDbType.Int),
                new SqlParameter("@RIVL_TYPE_CD",SqlDbType.SmallInt),
                new SqlParameter("@RIVL_VALUE",SqlDbType.NVarChar),
                new SqlParameter("@RIVL_DEFAULT",SqlDbType.NVarChar),
                new SqlParameter("@RIVL_CREATE_DT",SqlDbType.DateTime),
                new SqlParameter("@RIVL_CREATE_BY",SqlDbType.NVarChar),
                new SqlParameter("@RIVL_LST_MAINT_DT",SqlDbType.DateTime),
                new SqlParameter("@RIVL_LST_MAINT_BY",SqlDbType.NVarChar)};

                    parameter6[0].Value = rivalLinks.Rows[i][0].ToString();
                    // ID and type code are parsed from the cell text; a DBNull or empty cell gives
                    // empty text, Convert throws FormatException, and the whole update rolls back.
                    parameter6[1].Value = Convert.ToInt32(rivalLinks.Rows[i][1].ToString());
                    parameter6[2].Value = Convert.ToInt16(rivalLinks.Rows[i][2].ToString());
                    parameter6[3].Value = rivalLinks.Rows[i][3].ToString();
                    parameter6[4].Value = rivalLinks.Rows[i][4].ToString();
                    parameter6[5].Value = rivalLinks.Rows[i][5];
                    parameter6[6].Value = rivalLinks.Rows[i][6].ToString();
                    parameter6[7].Value = rivalLinks.Rows[i][7];
                    parameter6[8].Value = rivalLinks.Rows[i][8].ToString();

                    database.ExecuteNonqueryWithParam(CommandType.Text, sql6, tran, parameter6);
                }

                //竞争对手产品信息
                for (int i = 0; i < rivalProds.Rows.Count; i++)
                {
                    SqlParameter[] parameter7 =
                    {
                new SqlParameter("@RIVP_NO",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_ID",SqlDbType.Int),
                new SqlParameter("@RIVP_NAME",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_CLASS",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_SPEC",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_TYPE",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_PRICE",SqlDbType.Money),
                new SqlParameter("@RIVP_UNIT",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_INTRO",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_COME_DT",SqlDbType.DateTime),
                new SqlParameter("@RIVP_CUR_INTRO",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_MERIT",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_FLAW",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_DEFAULT",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_MAIN",SqlDbType.Bit),
                new SqlParameter("@RIVP_CREATE_DT",SqlDbType.DateTime),
                new SqlParameter("@RIVP_CREATE_BY",SqlDbType.NVarChar),
                new SqlParameter("@RIVP_LST_MAINT_DT",SqlDbType.DateTime),
                new SqlParameter("@RIVP_LST_MAINT_BY",SqlDbType.NVarChar)};


                    parameter7[0].Value = rivalProds.Rows[i][0].ToString();
                    // Parsed with Convert.ToInt16, so an ID above 32767 throws OverflowException
                    // and rolls back the whole update.
                    parameter7[1].Value = Convert.ToInt16(rivalProds.Rows[i][1].ToString());
                    parameter7[2].Value = (rivalProds.Rows[i][2].ToString());
                    parameter7[3].Value = (rivalProds.Rows[i][3].ToString());
                    parameter7[4].Value = (rivalProds.Rows[i][4].ToString());
                    parameter7[5].Value = (rivalProds.Rows[i][5].ToString());
                    // Price is reformatted to two decimals as in AddRIVALPROD; a DBNull price
                    // gives empty text and throws FormatException.
                    parameter7[6].Value = Convert.ToDecimal((rivalProds.Rows[i][6].ToString())).ToString("0.00");
                    parameter7[7].Value = (rivalProds.Rows[i][7].ToString());
                    parameter7[8].Value = (rivalProds.Rows[i][8].ToString());
                    parameter7[9].Value = rivalProds.Rows[i][9];
                    parameter7[10].Value = (rivalProds.Rows[i][10].ToString());
                    parameter7[11].Value = (rivalProds.Rows[i][11].ToString());
                    parameter7[12].Value = (rivalProds.Rows[i][12].ToString());
                    parameter7[13].Value = (rivalProds.Rows[i][13].ToString());
                    // Expects the text form produced by the read query: 是 becomes 1, and anything
                    // else, DBNull included, becomes 0.
                    parameter7[14].Value = rivalProds.Rows[i][14].ToString() == "是" ? 1 : 0;
                    parameter7[15].Value = (rivalProds.Rows[i][15]);
                    parameter7[16].Value = (rivalProds.Rows[i][16].ToString());
                    parameter7[17].Value = (rivalProds.Rows[i][17]);
                    parameter7[18].Value = (rivalProds.Rows[i][18].ToString());
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql7, tran, parameter7);
                }

                //竞争对手产品活动信息
                for (int i = 0; i < rivalPloys.Rows.Count; i++)
                {
                    SqlParameter[] parameter8 =
                    {
                new SqlParameter("@RIVY_NO",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_ID",SqlDbType.Int),
                new SqlParameter("@RIVY_TITLE",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_DT",SqlDbType.DateTime),
                new SqlParameter("@RIVY_PLACE",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_PRINCIPAL",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_CLASS",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_TEXT",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_RESULT",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_DEFAULT",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_CREATE_DT",SqlDbType.DateTime),
                new SqlParameter("@RIVY_CREATE_BY",SqlDbType.NVarChar),
                new SqlParameter("@RIVY_LST_MAINT_DT",SqlDbType.DateTime),
                new SqlParameter("@RIVY_LST_MAINT_BY",SqlDbType.NVarChar)};


                    parameter8[0].Value = rivalPloys.Rows[i][0].ToString();
                    // Only the ID is parsed; RIVY_DT and the two audit dates go in as raw cell
                    // values.
                    parameter8[1].Value = Convert.ToInt32(rivalPloys.Rows[i][1].ToString());
                    parameter8[2].Value = rivalPloys.Rows[i][2].ToString();
                    parameter8[3].Value = rivalPloys.Rows[i][3];
                    parameter8[4].Value = rivalPloys.Rows[i][4].ToString();
                    parameter8[5].Value = rivalPloys.Rows[i][5].ToString();
                    parameter8[6].Value = rivalPloys.Rows[i][6].ToString();
                    parameter8[7].Value = rivalPloys.Rows[i][7].ToString();
                    parameter8[8].Value = rivalPloys.Rows[i][8].ToString();
                    parameter8[9].Value = rivalPloys.Rows[i][9].ToString();
                    parameter8[10].Value = rivalPloys.Rows[i][10];
                    parameter8[11].Value = rivalPloys.Rows[i][11].ToString();
                    parameter8[12].Value = rivalPloys.Rows[i][12];
                    parameter8[13].Value = rivalPloys.Rows[i][13].ToString();
                    
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql8, tran, parameter8);
                }

                // Reached only after every delete and insert has succeeded, so the commit covers
                // all of them together.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 根据出厂ID来查找其对应的名字
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable SelectMainProduName(string id)
        {
            // Names of the products flagged RIVP_MAIN = 1 under the number. The table reference
            // starts as null, and the method returns whatever LoadData leaves in it.
            string strsql = "select RIVP_NAME  from RIVALPROD where rivp_no='" + EscapeSql(id) + "' and RIVP_MAIN = 1 ";
            DataTable _datatable = null;
            database.LoadData(strsql, ref _datatable);
            return _datatable;
        }
        #endregion

        /// <summary>
        /// 取创建人，创建时间，修改人，修改时间
        /// </summary>
        /// <param name="createBy">创建者ID</param>
        /// <param name="createDT"></param>
        /// <param name="editBy"></param>
        /// <param name="editDT"></param>
        /// <param name="tableName">表名</param>
        /// <param name="combinationA">条件1</param>
        /// <param name="combinationB">条件2</param>
        /// <param name="combinationAValue">条件1的值</param>
        /// <param name="combinationBValue">条件2的值</param>
        public DataTable GetEditInfo(string createBy, string createDT, string editBy, string editDT, string tableName, string combinationA, string combinationB, string combinationAValue, string combinationBValue)
        {

            // createBy, createDT, editBy, editDT, tableName, combinationA and combinationB are
            // spliced in as SQL text (column names or expressions), and only the two comparison
            // values are bound. For example, createBy RIVA_CREATE_BY, createDT RIVA_CREATE_DT,
            // tableName RIVALIFO, combinationA Riva_no and an empty combinationB give: Select
            // 'CREATEBY' = (SELECT EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO = RIVA_CREATE_BY
            // ),'CREATEDT' = RIVA_CREATE_DT,'EDITBY' = ... FROM RIVALIFO WHERE Riva_no =
            // @combinationAValue.
            StringBuilder strCmd = new StringBuilder();
            strCmd.Append(" Select 'CREATEBY' = (SELECT EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO = " + createBy + " ),'CREATEDT' = " + createDT);
            strCmd.Append("," + "'EDITBY' = (SELECT EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO = " + editBy + " ),'EDIRDT' = " + editDT);
            strCmd.Append(" FROM " + tableName + " WHERE " + combinationA + " = @combinationAValue");
            // An empty combinationB adds no second condition, and its parameter is then not added
            // either.
            if (combinationB != "")
            {
                strCmd.Append(" AND  " + combinationB + " = @combinationBValue");
            }
            DataTable dt = new DataTable();
            try
            {
                SqlCommand cmd = new SqlCommand(strCmd.ToString(), database.Conn as SqlConnection);
                // A null first value is bound as an empty string, so it matches rows where the
                // column is '' rather than NULL.
                cmd.Parameters.AddWithValue("@combinationAValue", combinationAValue ?? "");
                if (combinationB != "")
                {
                    // A null second value is bound as DBNull; under SQL Server's default
                    // ANSI_NULLS setting a comparison with NULL is never true, so no rows come
                    // back.
                    cmd.Parameters.AddWithValue("@combinationBValue", (object)combinationBValue ?? DBNull.Value);
                }
                SqlDataAdapter sqlda = new SqlDataAdapter(cmd);
                // Fill opens the connection itself if it is closed and closes it again afterwards.
                // Any exception while building or filling is reported as null.
                sqlda.Fill(dt);
                return dt;
            }
            catch
            {
                return null;
            }




        }



        /// <summary>
        ///  执行多条SQL语句，实现数据库事务。
        /// </summary>
        /// <param name="sqls">多条SQL语句</param>
        /// <param name="pas">每条SQL语句的参数</param>
        public void ExecuteNonQueryByTransaction(string[] sqls, SqlParameter[][] pas)
        {
            // sqls and pas are parallel arrays: pas[i] holds the parameters of sqls[i] and must be
            // an array, empty for a statement without parameters. The statements run in order on
            // one command within one transaction, so a failure in any of them rolls back all the
            // earlier ones.
            SqlConnection conn = database.Conn as SqlConnection;

            conn.Open();
            SqlCommand cmd = conn.CreateCommand();
            // 启动一个本地事务
            SqlTransaction tran = conn.BeginTransaction();
            // 为命令指定局部事物
            cmd.Transaction = tran;

            try
            {

                for (int i = 0; i < sqls.Length; i++)
                {
                    cmd.CommandText = sqls[i];
                    // Clearing first keeps the previous statement's parameters from being sent
                    // with this one.
                    cmd.Parameters.Clear();
                    for (int j = 0; j < pas[i].Length; j++)
                    {
                        cmd.Parameters.Add(pas[i][j]);
                    }
                    cmd.ExecuteNonQuery();
                }
                tran.Commit();
            }
            catch
            {
                // Any exception, including a pas shorter than sqls or a null pas[i], rolls back
                // and is replaced by a new Exception with the message 执行失败. The original exception
                // is not attached as its inner exception.
                tran.Rollback();
                throw new Exception("执行失败");

            }
            finally
            {
                conn.Close();
            }

        }
    }
}
