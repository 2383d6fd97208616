/*
 * Reads and writes knowledge-base documents in the DOC table through the shared SqlHelper. Every
 * list query returns only documents that are shared or that the asking employee created. Reads
 * return a DataTable or a Doc filled column by column. Add and Update bind the same parameter set
 * from Fields and differ only in which audit column the extra parameter fills. Delete removes the
 * document's knowledge-type attachment rows first and then the document row itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.KnowledgeWarehouse;

namespace Lorrolio.CRMS.DAL.KnowledgeWarehouse
{
    /// <summary>
    /// 数据访问类：知识库文档 (DOC, 类别 CODE_DESCR 'Knowledge_CD', 附件 ATTACHMENT)。
    /// 员工看得到共享的文档 (DOC_SHARE_FG = 1) 和自己建立的文档。
    /// </summary>
    public class DocDA
    {
        /// <summary>
        /// One helper instance, shared by every DocDA object and obtained once when the class is
        /// first used.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        private const string VISIBLE = " (D.DOC_SHARE_FG = 1 OR D.DOC_CREATE_BY = @EMP_NO) ";

        /// <summary>
        /// Builds a typed parameter. A null value is replaced by DBNull.Value, so the command sends
        /// SQL NULL rather than leaving the parameter without a value.
        /// </summary>
        private static SqlParameter Param(string name, SqlDbType type, object value)
        {
            SqlParameter p = new SqlParameter(name, type);
            p.Value = value ?? DBNull.Value;
            return p;
        }

        /// <summary>
        /// 某类别中员工看得到的文档 (DOC_KEY, DOC_TITLE)，按标题
        /// </summary>
        public DataTable GetDocListByType(int type, string empNo)
        {
            DataTable dt = null;
            // The type is bound as an int and the employee number feeds the visibility fragment.
            // Rows come back sorted by title.
            database.LoadData(CommandType.Text,
                "SELECT D.DOC_KEY, D.DOC_TITLE FROM DOC D WHERE D.DOC_TYPE = @DOC_TYPE AND" + VISIBLE + "ORDER BY D.DOC_TITLE",
                ref dt, Param("@DOC_TYPE", SqlDbType.Int, type), Param("@EMP_NO", SqlDbType.NVarChar, empNo));
            return dt;
        }

        /// <summary>
        /// 员工看得到的文档 (DOC_KEY, DOC_TITLE, DOC_CREATE_BY, DOC_CREATE_DT, EMP_NAME)：标题或关键字含 keyWords，
        /// type 非空时只取该类别；sort 为列表的排序 (空时新建的在前)
        /// </summary>
        public DataTable GetList(string keyWords, string type, string sort, string empNo)
        {
            // The LEFT JOIN keeps documents whose creator has no EMPLOYEE row; EMP_NAME is then
            // null.
            string sql = @"SELECT D.DOC_KEY, D.DOC_TITLE, D.DOC_CREATE_BY, D.DOC_CREATE_DT, E.EMP_NAME
 FROM DOC D LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = D.DOC_CREATE_BY
 WHERE" + VISIBLE + "AND (D.DOC_TITLE LIKE @KEY_WORDS OR D.DOC_KEYWORDS LIKE @KEY_WORDS)";
            if (!string.IsNullOrEmpty(type))
            {
                sql += " AND D.DOC_TYPE = @DOC_TYPE";
            }
            // sort is appended to ORDER BY as text, not bound, so it has to be a column expression
            // of this query. With no sort given, the newest documents come first.
            sql += " ORDER BY " + (string.IsNullOrEmpty(sort) ? "D.DOC_CREATE_DT DESC" : sort);
            DataTable dt = null;
            // keyWords is wrapped as %keyWords%, so "net" matches "Internet", and an empty or null
            // keyWords gives "%%", which matches every non-null title or keyword. @DOC_TYPE is
            // always supplied, as 0 when type is empty, though the SQL only uses it when the type
            // filter was appended. Convert.ToInt32 throws a FormatException for a non-numeric
            // type.
            database.LoadData(CommandType.Text, sql, ref dt,
                Param("@EMP_NO", SqlDbType.NVarChar, empNo), Param("@KEY_WORDS", SqlDbType.NVarChar, "%" + keyWords + "%"),
                Param("@DOC_TYPE", SqlDbType.Int, string.IsNullOrEmpty(type) ? 0 : Convert.ToInt32(type)));
            return dt;
        }

        /// <summary>
        /// 按编号取文档，没有时返回 null
        /// </summary>
        public Doc GetModel(string key)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT DOC_KEY, DOC_TITLE, DOC_DESCR, DOC_SOLUTION, DOC_ANALYSE, DOC_TYPE, DOC_KEYWORDS, DOC_SHARE_FG, DOC_CREATE_BY FROM DOC WHERE DOC_KEY = @DOC_KEY",
                ref dt, Param("@DOC_KEY", SqlDbType.NVarChar, key));
            // When no row matches, the result is null rather than an empty Doc.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            Doc doc = new Doc();
            doc.DOC_KEY = Method.FixToString(row["DOC_KEY"]);
            doc.DOC_TITLE = Method.FixToString(row["DOC_TITLE"]);
            doc.DOC_DESCR = Method.FixToString(row["DOC_DESCR"]);
            doc.DOC_SOLUTION = Method.FixToString(row["DOC_SOLUTION"]);
            doc.DOC_ANALYSE = Method.FixToString(row["DOC_ANALYSE"]);
            // A NULL DOC_TYPE stays null instead of becoming 0. Likewise, a NULL DOC_SHARE_FG on
            // the next lines reads as false.
            doc.DOC_TYPE = row["DOC_TYPE"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["DOC_TYPE"]);
            doc.DOC_KEYWORDS = Method.FixToString(row["DOC_KEYWORDS"]);
            doc.DOC_SHARE_FG = row["DOC_SHARE_FG"] != DBNull.Value && Convert.ToBoolean(row["DOC_SHARE_FG"]);
            doc.DOC_CREATE_BY = Method.FixToString(row["DOC_CREATE_BY"]);
            return doc;
        }

        /// <summary>
        /// 文档的关键字
        /// </summary>
        public string GetKeyWords(string key)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT DOC_KEYWORDS FROM DOC WHERE DOC_KEY = @DOC_KEY", ref dt, Param("@DOC_KEY", SqlDbType.NVarChar, key));
            // Returns an empty string when no document has this key.
            return dt == null || dt.Rows.Count == 0 ? "" : Method.FixToString(dt.Rows[0]["DOC_KEYWORDS"]);
        }

        /// <summary>
        /// 新增文档 (建立人、建立时间为 DOC_CREATE_BY 与当前时间)
        /// </summary>
        public bool Add(Doc doc)
        {
            // Both the creator and last-maintainer columns take DOC_CREATE_BY, and both dates take
            // the same @NOW from Fields, so a new row starts with equal create and maintain
            // stamps. Returns true when at least one row was inserted.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO DOC (DOC_KEY, DOC_TITLE, DOC_TYPE, DOC_KEYWORDS, DOC_DESCR, DOC_SOLUTION, DOC_ANALYSE, DOC_SHARE_FG, DOC_CREATE_BY, DOC_CREATE_DT, DOC_LST_MAINT_BY, DOC_LST_MAINT_DT)
 VALUES (@DOC_KEY, @DOC_TITLE, @DOC_TYPE, @DOC_KEYWORDS, @DOC_DESCR, @DOC_SOLUTION, @DOC_ANALYSE, @DOC_SHARE_FG, @DOC_CREATE_BY, @NOW, @DOC_CREATE_BY, @NOW)",
                Fields(doc, Param("@DOC_CREATE_BY", SqlDbType.NVarChar, doc.DOC_CREATE_BY))) > 0;
        }

        /// <summary>
        /// 修改文档 (修改人为 DOC_LST_MAINT_BY)
        /// </summary>
        public bool Update(Doc doc)
        {
            // DOC_KEY only selects the row, and the creator columns are left as they were. Returns
            // false when no row has this key.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"UPDATE DOC SET DOC_TITLE = @DOC_TITLE, DOC_TYPE = @DOC_TYPE, DOC_KEYWORDS = @DOC_KEYWORDS, DOC_DESCR = @DOC_DESCR, DOC_SOLUTION = @DOC_SOLUTION,
 DOC_ANALYSE = @DOC_ANALYSE, DOC_SHARE_FG = @DOC_SHARE_FG, DOC_LST_MAINT_BY = @DOC_LST_MAINT_BY, DOC_LST_MAINT_DT = @NOW WHERE DOC_KEY = @DOC_KEY",
                Fields(doc, Param("@DOC_LST_MAINT_BY", SqlDbType.NVarChar, doc.DOC_LST_MAINT_BY))) > 0;
        }

        private static SqlParameter[] Fields(Doc doc, SqlParameter by)
        {
            return new SqlParameter[] {
                Param("@DOC_KEY", SqlDbType.NVarChar, doc.DOC_KEY), Param("@DOC_TITLE", SqlDbType.NVarChar, doc.DOC_TITLE),
                Param("@DOC_TYPE", SqlDbType.Int, doc.DOC_TYPE), Param("@DOC_KEYWORDS", SqlDbType.NVarChar, doc.DOC_KEYWORDS),
                Param("@DOC_DESCR", SqlDbType.NVarChar, doc.DOC_DESCR), Param("@DOC_SOLUTION", SqlDbType.NVarChar, doc.DOC_SOLUTION),
                Param("@DOC_ANALYSE", SqlDbType.NVarChar, doc.DOC_ANALYSE), Param("@DOC_SHARE_FG", SqlDbType.Bit, doc.DOC_SHARE_FG),
                Param("@NOW", SqlDbType.DateTime, DateTime.Now), by };
        }

        /// <summary>
        /// 删除文档及其附件记录
        /// </summary>
        public void Delete(string key)
        {
            // Attachments are deleted before the document, and only those whose AT_TYPE is
            // KNOWLEDGE, so attachment rows of other types that share the same relation key are
            // kept.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM ATTACHMENT WHERE AT_RELATION_KEY = @DOC_KEY AND AT_TYPE = @AT_TYPE",
                Param("@DOC_KEY", SqlDbType.NVarChar, key), Param("@AT_TYPE", SqlDbType.Int, (int)ConstantEnum.AttachmentType.KNOWLEDGE));
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM DOC WHERE DOC_KEY = @DOC_KEY", Param("@DOC_KEY", SqlDbType.NVarChar, key));
        }
    }
}
