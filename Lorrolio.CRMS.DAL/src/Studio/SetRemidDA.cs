/*
 * Reads and writes reminder settings in the SETREMID table through the shared SqlHelper. Reads
 * either fill a SetRemidData data set under the table name "SETREMID" or return a plain DataTable
 * that adds a type name looked up from CODE_DESCR. Writes locate rows in two ways: Update and
 * UpdateRemid match on SR_ID, while UpdateByCondition and UpdateBatch match on SR_TYPE. Callers
 * must therefore pass whichever key the chosen method uses.
 */
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;

namespace Lorrolio.CRMS.DAL.Studio
{
    /// <summary>
    /// 数据提醒设置
    /// </summary>
    public class SetRemidDA
    {
        #region 数据访问
        /// <summary>
        /// One static helper is shared by every instance and method of this class.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();
        #endregion

        #region SQL语句
        /// <summary>
        /// The trailing space keeps the text separated when GetRecordById appends its where clause.
        /// </summary>
        public static readonly string SELECT_ALL_SQL = "SELECT * FROM SETREMID ";
        /// <summary>
        /// Placeholders in order are {0} SR_FG, {1} SR_BEF_DAY, {2} SR_PERIODCALLY and {3} SR_TYPE,
        /// filled by string.Format.
        /// </summary>
        public static readonly string UPDATE_SQL = "UPDATE SETREMID SET SR_FG = {0},SR_BEF_DAY = {1},SR_PERIODCALLY = {2} WHERE SR_TYPE = {3} ";
        #endregion

        #region 获得查询主记录的key
        /// <summary>
        /// 获得查询主记录的key
        /// </summary>
        public int GetMaxId()
        {
            // The maximum is taken over SR_TYPE, not SR_ID.
            return database.GetMaxID("SR_TYPE", "SETREMID");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int srType)
        {
            StringBuilder strSql = new StringBuilder();
            // count(1) yields a single number of matching rows, which database.Exists turns into
            // the result.
            strSql.Append("select count(1) from SETREMID");
            strSql.Append(" where SR_TYPE=" + srType + "");
            return database.Exists(strSql.ToString());
        }
        #endregion

        #region 根据ID获得一条数据
        /// <summary>
        /// 根据ID获得一条数据
        /// </summary>
        public SetRemidData GetModel(int SR_TYPE)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" [SR_ID],[SR_TYPE],[SR_FG],[SR_BEF_DAY],[SR_URL],[SR_PERIODCALLY] ");
            strSql.Append(" from SETREMID ");
            strSql.Append(" where SR_TYPE=" + SR_TYPE + "");
            SetRemidData ds = new SetRemidData();
            // The next line reads Tables[0] directly, so it relies on LoadData adding the
            // "SETREMID" table even when no row comes back.
            database.LoadData(strSql.ToString(), ds, "SETREMID");
            // Returns null when nothing matches, whereas SelectAll and GetRecordById return an
            // empty data set instead.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds;
            }
            else
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// 查询所有记录
        /// </summary>
        public SetRemidData SelectAll()
        {
            SetRemidData setRemidData = new SetRemidData();
            database.LoadData(SELECT_ALL_SQL, setRemidData, "SETREMID");
            return setRemidData;
        }

        /// <summary>
        /// 通过Id查询
        /// </summary>
        /// <param name="awareId">Id</param>
        public SetRemidData GetRecordById(int awareId)
        {
            SetRemidData setRemidData = new SetRemidData();
            // Filters on SR_ID, while GetModel filters on SR_TYPE.
            string sql = SELECT_ALL_SQL + " where SR_ID = {0} ";
            // awareId is an int, so {0} becomes plain digits.
            database.LoadData(string.Format(sql, awareId), setRemidData, "SETREMID");
            return setRemidData;
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        public void Update(SetRemidData remindReal)
        {
            // The row is located by SR_ID, and SR_TYPE is overwritten along with the other fields.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update SETREMID set ");
            strSql.Append("SR_TYPE=" + remindReal.SrType + ",");
            strSql.Append("SR_FG=" + remindReal.SrFg + ",");
            strSql.Append("SR_BEF_DAY=" + remindReal.SrBefDay + ",");
            strSql.Append("SR_URL=@SR_URL,");
            strSql.Append("SR_PERIODCALLY=" + remindReal.SrPeriodcally + "");
            strSql.Append(" where SR_ID=" + remindReal.SrId + "");
            // SR_URL is the only value sent as a parameter, and the numeric fields are written
            // into the command text.
            SqlParameter[] prams = {
                    new SqlParameter("@SR_URL", SqlDbType.NVarChar)
                                    };
            // A null URL is written as an empty string.
            prams[0].Value = remindReal.SrUrl ?? string.Empty;
            database.ExecuteNonqueryWithParam(strSql.ToString(), prams);
        }

        /// <summary>
        /// 通过条件修改
        /// </summary>
        public void UpdateByCondition(int isAware, int preDay, int isPeriod, int typeId)
        {
            string sql = string.Empty;
            // All arguments are ints, so they format as plain numbers.
            sql = string.Format(UPDATE_SQL, isAware, preDay, isPeriod, typeId);
            // No row count is returned, so an SR_TYPE that matches no row passes silently.
            database.ExecuteNonquery(sql);
        }

        /// <summary>
        /// 批量修改
        /// </summary>
        public void UpdateBatch(DataTable dt)
        {
            // An empty table does nothing.
            if (dt.Rows.Count > 0)
            {
                // Each @ name is bound to the DataTable column of the same name through
                // SourceColumn, so dt must hold all four columns.
                string updateSql = "UPDATE SETREMID SET SR_FG = @SR_FG,SR_BEF_DAY = @SR_BEF_DAY,SR_PERIODCALLY = @SR_PERIODCALLY WHERE SR_TYPE = @SR_TYPE ";
                SqlDataAdapter adapter = new SqlDataAdapter();
                SqlCommandBuilder cmdBuilder = new SqlCommandBuilder();
                cmdBuilder.DataAdapter = adapter;
                adapter.UpdateCommand = new SqlCommand();
                adapter.UpdateCommand.CommandText = updateSql;
                foreach (string column in new[] { "SR_FG", "SR_BEF_DAY", "SR_PERIODCALLY", "SR_TYPE" })
                {
                    adapter.UpdateCommand.Parameters.Add(new SqlParameter { ParameterName = "@" + column, SourceColumn = column });
                }
                // The helper's shared connection is reused, and the cast requires it to be a
                // SqlConnection.
                adapter.UpdateCommand.Connection = (SqlConnection)database.Conn;
                // Update runs UpdateCommand once for each row whose RowState is Modified, and
                // unchanged rows are not written.
                adapter.Update(dt);
            }
        }
            /// <summary>
        /// 全部提醒设置，SR_TYPE_NAME 为提醒类型 (RMD_TYPE_CD) 的名称
        /// </summary>
        public DataTable GetAllRemid()
        {
            // dt starts as null and is filled through the ref argument.
            DataTable dt = null;
            // The LEFT JOIN keeps settings that have no code description, leaving SR_TYPE_NAME
            // null for them. SR_TYPE is cast to text to match CDE_CODE.
            database.LoadData(@"SELECT S.SR_ID, S.SR_TYPE, C.CDE_CODE_DESCR AS SR_TYPE_NAME, S.SR_FG, S.SR_BEF_DAY_FG, S.SR_BEF_DAY, S.SR_PERIODCALLY
 FROM SETREMID S LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'RMD_TYPE_CD' AND C.CDE_CODE = CAST(S.SR_TYPE AS nvarchar(10)) ORDER BY S.SR_TYPE", ref dt);
            return dt;
        }

        /// <summary>
        /// 逐行保存提醒开关、提前天数和是否周期提醒
        /// </summary>
        public bool UpdateRemid(DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                // Each row runs as its own statement keyed by SR_ID, with cell values passed as
                // they are, DBNull included. If the helper throws, the loop stops, and rows
                // already sent stay written.
                database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SETREMID SET SR_FG = @SR_FG, SR_BEF_DAY = @SR_BEF_DAY, SR_PERIODCALLY = @SR_PERIODCALLY WHERE SR_ID = @SR_ID",
                    new SqlParameter("@SR_FG", dr["SR_FG"]), new SqlParameter("@SR_BEF_DAY", dr["SR_BEF_DAY"]),
                    new SqlParameter("@SR_PERIODCALLY", dr["SR_PERIODCALLY"]), new SqlParameter("@SR_ID", dr["SR_ID"]));
            }
            // True is returned whenever the loop finishes, so a failure reaches the caller as an
            // exception rather than as false.
            return true;
        }
    }
}
