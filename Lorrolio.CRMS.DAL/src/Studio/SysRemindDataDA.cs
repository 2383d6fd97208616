/*
 * Reads and writes rows of the SYS_REMIND table by building T-SQL text and passing it to the
 * shared SqlHelper held in a static field. Text values go through EscapeSql before they are
 * wrapped in quotes, dates are written as "yyyy-MM-dd HH:mm:ss" literals, and numeric fields are
 * written without quotes. Insert asks GetMaxId for the new RMD_NO before it builds its statement.
 * GetModel and GetList fill a new entity through LoadData under the table name SYS_REMIND.
 */
namespace Lorrolio.CRMS.DAL.Studio
{
    public class SysRemindDataDA
    {
        /// <summary>
        /// Static, so every instance of this class sends its queries through the single object
        /// returned by SqlHelper.GetInstance.
        /// </summary>
        public static Lorrolio.CRMS.Common.SqlHelper database = Lorrolio.CRMS.Common.SqlHelper.GetInstance();

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps a value inside its quoted literal, so it's becomes
            // it''s. Null passes through unchanged, and C# concatenation turns null into an empty
            // string, so a null field is written as '' rather than NULL.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取序列号
        /// </summary>
        public int GetMaxId()
        {
            // RMD_NO is cast to INT so that numbers compare as numbers; compared as text, "9"
            // would rank above "10".
            return database.GetMaxID(" CAST(RMD_NO AS INT) ", "SYS_REMIND");
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string rmdNO)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // RMD_NO is quoted as a string literal, so the id is escaped first; the helper turns
            // the count into the boolean result.
            strSql.Append("select count(1) from SYS_REMIND where RMD_NO='" + EscapeSql(rmdNO) + "'");
            return database.Exists(strSql.ToString());
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public string Insert(Lorrolio.CRMS.Entities.Studio.SysRemindData model)
        {
            // The key is assigned here, overwriting any RmdNo the caller set, and the same value
            // is returned so the caller learns the number the row was stored under.
            model.RmdNo = GetMaxId().ToString();
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("insert into SYS_REMIND(");
            strSql.Append("RMD_NO,RMD_TYPE,RMD_START_DT,RMD_TRUE_DT,RMD_EMP_ID,RMD_RECEIVED_FG,RMD_KEY,RMD_TEXT");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append("'" + EscapeSql(model.RmdNo) + "',");
            // RmdType goes in without quotes, so its text form must be a valid SQL number.
            strSql.Append("" + model.RmdType + ",");
            // HH is the 24-hour clock, so 2:05 PM is written as 14:05:00.
            strSql.Append("'" + model.RmdStartDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strSql.Append("'" + model.RmdTrueDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strSql.Append("'" + EscapeSql(model.RmdEmpId) + "',");
            // Convert.ToInt32 writes the flag as a number; for a boolean flag, true becomes 1 and
            // false becomes 0.
            strSql.Append("" + System.Convert.ToInt32(model.RmdReceivedFg) + ",");
            strSql.Append("'" + EscapeSql(model.RmdKey) + "',");
            strSql.Append("'" + EscapeSql(model.RmdText) + "'");
            strSql.Append(")");
            database.ExecuteNonquery(strSql.ToString());
            return model.RmdNo;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Lorrolio.CRMS.Entities.Studio.SysRemindData model)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("update SYS_REMIND set ");
            
            // Every column except RMD_NO is overwritten, so fields the caller left unset replace
            // the stored values.
            strSql.Append("RMD_TYPE=" + model.RmdType + ",");
            strSql.Append("RMD_START_DT='" + model.RmdStartDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strSql.Append("RMD_TRUE_DT='" + model.RmdTrueDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strSql.Append("RMD_EMP_ID='" + EscapeSql(model.RmdEmpId) + "',");
            strSql.Append("RMD_RECEIVED_FG=" + System.Convert.ToInt32(model.RmdReceivedFg) + ",");
            strSql.Append("RMD_KEY='" + EscapeSql(model.RmdKey) + "',");
            strSql.Append("RMD_TEXT='" + EscapeSql(model.RmdText) + "'");
            // The row is found by RMD_NO; if no row matches, nothing changes and the row count
            // from ExecuteNonquery is discarded.
            strSql.Append(" where RMD_NO='" + EscapeSql(model.RmdNo) + "'");
            database.ExecuteNonquery(strSql.ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(string rmdNO)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // T-SQL accepts DELETE without FROM, so this removes the row whose RMD_NO matches.
            strSql.Append("delete SYS_REMIND ");
            strSql.Append(" where RMD_NO='" + EscapeSql(rmdNO) + "'");
            database.ExecuteNonquery(strSql.ToString());
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Lorrolio.CRMS.Entities.Studio.SysRemindData GetModel(string rmdNO)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" [RMD_NO],[RMD_TYPE],[RMD_START_DT],[RMD_TRUE_DT],[RMD_EMP_ID],[RMD_RECEIVED_FG],[RMD_KEY],[RMD_TEXT] ");
            strSql.Append(" from SYS_REMIND ");
            strSql.Append(" where RMD_NO='" + EscapeSql(rmdNO) + "'");

            Lorrolio.CRMS.Entities.Studio.SysRemindData model = new Lorrolio.CRMS.Entities.Studio.SysRemindData();
            // The entity is returned with whatever LoadData put into it; nothing here checks that
            // a row was found.
            database.LoadData(strSql.ToString(), model,"SYS_REMIND");
            return model;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public Lorrolio.CRMS.Entities.Studio.SysRemindData GetList(string strWhere)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select [RMD_NO],[RMD_TYPE],[RMD_START_DT],[RMD_TRUE_DT],[RMD_EMP_ID],[RMD_RECEIVED_FG],[RMD_KEY],[RMD_TEXT] ");
            strSql.Append(" FROM SYS_REMIND ");
            // A null strWhere throws NullReferenceException at Trim. A blank or whitespace-only
            // strWhere adds no filter, so the whole table is loaded.
            if (strWhere.Trim() != "")
            {
                // The condition is appended verbatim. It must be a complete predicate without the
                // WHERE keyword, and any quotes in it must already be doubled.
                strSql.Append(" where " + strWhere);
            }
            Lorrolio.CRMS.Entities.Studio.SysRemindData model = new Lorrolio.CRMS.Entities.Studio.SysRemindData();
            database.LoadData(strSql.ToString(), model, "SYS_REMIND");
            return model;
        }

    }
}
