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
        private static SqlHelper database = SqlHelper.GetInstance();

        private const string VISIBLE = " (D.DOC_SHARE_FG = 1 OR D.DOC_CREATE_BY = @EMP_NO) ";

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
            string sql = @"SELECT D.DOC_KEY, D.DOC_TITLE, D.DOC_CREATE_BY, D.DOC_CREATE_DT, E.EMP_NAME
 FROM DOC D LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = D.DOC_CREATE_BY
 WHERE" + VISIBLE + "AND (D.DOC_TITLE LIKE @KEY_WORDS OR D.DOC_KEYWORDS LIKE @KEY_WORDS)";
            if (!string.IsNullOrEmpty(type))
            {
                sql += " AND D.DOC_TYPE = @DOC_TYPE";
            }
            sql += " ORDER BY " + (string.IsNullOrEmpty(sort) ? "D.DOC_CREATE_DT DESC" : sort);
            DataTable dt = null;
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
            database.LoadData(CommandType.Text, "SELECT DOC_KEY, DOC_TITLE, DOC_DESCR, DOC_SOLUTION, DOC_ANALYSE FROM DOC WHERE DOC_KEY = @DOC_KEY",
                ref dt, Param("@DOC_KEY", SqlDbType.NVarChar, key));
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
            return doc;
        }

        /// <summary>
        /// 文档的关键字
        /// </summary>
        public string GetKeyWords(string key)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT DOC_KEYWORDS FROM DOC WHERE DOC_KEY = @DOC_KEY", ref dt, Param("@DOC_KEY", SqlDbType.NVarChar, key));
            return dt == null || dt.Rows.Count == 0 ? "" : Method.FixToString(dt.Rows[0]["DOC_KEYWORDS"]);
        }

        /// <summary>
        /// 删除文档及其附件记录
        /// </summary>
        public void Delete(string key)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM ATTACHMENT WHERE AT_RELATION_KEY = @DOC_KEY AND AT_TYPE = @AT_TYPE",
                Param("@DOC_KEY", SqlDbType.NVarChar, key), Param("@AT_TYPE", SqlDbType.Int, (int)ConstantEnum.AttachmentType.KNOWLEDGE));
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM DOC WHERE DOC_KEY = @DOC_KEY", Param("@DOC_KEY", SqlDbType.NVarChar, key));
        }
    }
}
