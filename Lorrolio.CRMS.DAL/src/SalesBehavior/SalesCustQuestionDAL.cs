/*
 * Reads and writes customer requirement records in SALES_CUST_QUESTION, using one shared SqlHelper
 * instance. The paged list wraps a filtered, joined query and hands it to the Pagination stored
 * procedure, while the single-record read maps one row by SCQ_KEY without joined names. Inserts
 * and updates bind the same parameter array, in which unset dates become NULL. A delete clears the
 * record's type-1 ATTACHMENT rows before the record itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;
using SalesCustQuestion = Lorrolio.CRMS.Entities.SalesCustQuestion;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 SALES_CUST_QUESTION (客户需求，新版；旧版为 SalesCustQuestionDA)
    /// </summary>
    public class SalesCustQuestionDAL
    {
        /// <summary>
        /// A single SqlHelper shared by every instance and call of this class.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 需求列表第 pageIndex 页：需求 q 连同客户名称 (c.CUS_NM_LINE)、所属商机的状态 (SR.SRF_STATUS)、记录人姓名 (e.EMP_NAME)、
        /// 紧急程度与状态的说明 (LEVEL_DESC、STATUS_DESC，字典 SCS_QUEST_LEVEL_CD、SCS_QUEST_STATUS_CD)、客户与 empNo 的关系 REL (1 有，0 无)
        /// </summary>
        public DataTable GetList(int pageIndex, int pageSize, string strWhere, string strSort, out int recordCount, string empNo)
        {
            // The filtered select is wrapped in an outer SELECT x.*, so Pagination sees one
            // derived table, and strWhere, appended after WHERE 1 = 1, must use the inner aliases.
            // A missing opportunity gives SRF_STATUS 0, and a NULL status code is looked up as 0.
            // REL passes the customer key and empNo, with single quotes doubled, to
            // dbo.GetCustEmpRel; any result above zero becomes 1.
            string query = @"SELECT x.* FROM (SELECT q.*, c.CUS_NM_LINE, ISNULL(SR.SRF_STATUS, 0) AS SRF_STATUS, e.EMP_NAME,
 LV.CDE_CODE_DESCR AS LEVEL_DESC, ST.CDE_CODE_DESCR AS STATUS_DESC,
 CASE WHEN dbo.GetCustEmpRel(q.SCQ_CUST_KEY, N'" + (empNo ?? "").Replace("'", "''") + @"') > 0 THEN 1 ELSE 0 END AS REL
 FROM SALES_CUST_QUESTION q LEFT JOIN CUST c ON c.CUST_KEY = q.SCQ_CUST_KEY LEFT JOIN SALES_REFERRL SR ON SR.SRF_KEY = q.SCQ_SRF_KEY
 LEFT JOIN EMPLOYEE e ON e.EMP_EMP_NO = q.SCQ_CREATE_BY
 LEFT JOIN CODE_DESCR LV ON LV.CDE_INT_TYP_CD = N'SCS_QUEST_LEVEL_CD' AND LV.CDE_CODE = CAST(q.SCQ_QUEST_LEVEL_CD AS nvarchar(10))
 LEFT JOIN CODE_DESCR ST ON ST.CDE_INT_TYP_CD = N'SCS_QUEST_STATUS_CD' AND ST.CDE_CODE = CAST(ISNULL(q.SCQ_QUEST_STATUS_CD, 0) AS nvarchar(10))
 WHERE 1 = 1 " + strWhere + ") x";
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
            // A null or blank sort orders by newest creation time first.
            param[5].Value = string.IsNullOrEmpty((strSort ?? "").Trim()) ? "SCQ_CREATE_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // The total count is read from the output parameter only after the procedure has run.
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// Returns null when no row has this key; otherwise maps the first row. Unlike GetList, no
        /// customer, employee or code descriptions are loaded.
        /// </summary>
        public SalesCustQuestion GetModel(string key)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT * FROM SALES_CUST_QUESTION WHERE SCQ_KEY = @KEY", out dt, Param("@KEY", key));
            if (dt == null || dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            SalesCustQuestion m = new SalesCustQuestion();
            m.SCQ_KEY = Method.FixToString(r["SCQ_KEY"]);
            m.SCQ_CUST_KEY = Method.FixToString(r["SCQ_CUST_KEY"]);
            m.SCQ_CCM_KEY = Method.FixToString(r["SCQ_CCM_KEY"]);
            m.SCQ_SRF_KEY = Method.FixToString(r["SCQ_SRF_KEY"]);
            m.SCQ_QUEST_TITLE = Method.FixToString(r["SCQ_QUEST_TITLE"]);
            m.SCQ_QUEST_STATUS_CD = Method.FixToInt(r["SCQ_QUEST_STATUS_CD"]);
            m.SCQ_QUEST_DT = Method.FixToDateTime(r["SCQ_QUEST_DT"]);
            m.SCQ_QUEST_CONTENT = Method.FixToString(r["SCQ_QUEST_CONTENT"]);
            m.SCQ_QUEST_LEVEL_CD = Method.FixToInt(r["SCQ_QUEST_LEVEL_CD"]);
            m.SCQ_LAST_DEAL_DT = Method.FixToDateTime(r["SCQ_LAST_DEAL_DT"]);
            m.SCQ_RESULT_DT = Method.FixToDateTime(r["SCQ_RESULT_DT"]);
            m.SCQ_RESULT_CONTENT = Method.FixToString(r["SCQ_RESULT_CONTENT"]);
            m.SCQ_CREATE_BY = Method.FixToString(r["SCQ_CREATE_BY"]);
            m.SCQ_CREATE_DT = Method.FixToDateTime(r["SCQ_CREATE_DT"]);
            m.SCQ_LST_MAINT_BY = Method.FixToString(r["SCQ_LST_MAINT_BY"]);
            m.SCQ_LST_MAINT_DT = Method.FixToDateTime(r["SCQ_LST_MAINT_DT"]);
            m.SCQ_REMARK = Method.FixToString(r["SCQ_REMARK"]);
            m.SCQ_DEFAULT = Method.FixToString(r["SCQ_DEFAULT"]);
            return m;
        }

        /// <summary>
        /// 删除需求与其附件记录 (ATTACHMENT，AT_TYPE 1)
        /// </summary>
        public bool Delete(string key)
        {
            // Attachment rows of type 1 for this key are deleted first. Only the requirement
            // delete decides the result, so false means no requirement had this key, even if
            // attachments were removed.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM ATTACHMENT WHERE AT_RELATION_KEY = @KEY AND AT_TYPE = 1", Param("@KEY", key));
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_CUST_QUESTION WHERE SCQ_KEY = @KEY", Param("@KEY", key)) > 0;
        }

        /// <summary>
        /// 新增需求 (建立时间为现在)；未填的日期存为空
        /// </summary>
        public bool Add(SalesCustQuestion m)
        {
            // SCQ_CREATE_DT is set by GETDATE() on the server, so the model's creation date is not
            // used. Params still supplies every placeholder, and @CBY is used here but not by
            // Update.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO SALES_CUST_QUESTION (SCQ_KEY, SCQ_CUST_KEY, SCQ_CCM_KEY, SCQ_SRF_KEY,
 SCQ_QUEST_TITLE, SCQ_QUEST_STATUS_CD, SCQ_QUEST_DT, SCQ_QUEST_CONTENT, SCQ_QUEST_LEVEL_CD, SCQ_LAST_DEAL_DT, SCQ_RESULT_DT, SCQ_RESULT_CONTENT,
 SCQ_CREATE_BY, SCQ_CREATE_DT, SCQ_LST_MAINT_BY, SCQ_LST_MAINT_DT, SCQ_REMARK, SCQ_DEFAULT)
 VALUES (@KEY, @CUST, @CCM, @SRF, @TITLE, @STATUS, @QDT, @CONTENT, @LEVEL, @LDT, @RDT, @RESULT, @CBY, GETDATE(), @UBY, @UDT, @REMARK, @DEFAULT)", Params(m)) > 0;
        }

        /// <summary>
        /// 更新需求 (建立人、建立时间不变)
        /// </summary>
        public bool Update(SalesCustQuestion m)
        {
            // There is no SET for creator or creation time, so the @CBY value in the shared array
            // goes unused. Returns true only when a row with this SCQ_KEY was updated.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE SALES_CUST_QUESTION SET SCQ_CUST_KEY = @CUST, SCQ_CCM_KEY = @CCM, SCQ_SRF_KEY = @SRF,
 SCQ_QUEST_TITLE = @TITLE, SCQ_QUEST_STATUS_CD = @STATUS, SCQ_QUEST_DT = @QDT, SCQ_QUEST_CONTENT = @CONTENT, SCQ_QUEST_LEVEL_CD = @LEVEL,
 SCQ_LAST_DEAL_DT = @LDT, SCQ_RESULT_DT = @RDT, SCQ_RESULT_CONTENT = @RESULT, SCQ_LST_MAINT_BY = @UBY, SCQ_LST_MAINT_DT = @UDT,
 SCQ_REMARK = @REMARK, SCQ_DEFAULT = @DEFAULT WHERE SCQ_KEY = @KEY", Params(m)) > 0;
        }

        /// <summary>
        /// Maps DateTime.MinValue, the default of an unset DateTime, to DBNull so that the column
        /// stores NULL; for example, an unset SCQ_RESULT_DT saves as NULL, while a real date passes
        /// through.
        /// </summary>
        private static object Date(DateTime value)
        {
            return value == DateTime.MinValue ? (object)DBNull.Value : value;
        }

        /// <summary>
        /// One array serves both Add and Update. The question, last-deal and result dates go
        /// through Date, but SCQ_LST_MAINT_DT is passed directly, so an unset value there is sent
        /// as DateTime.MinValue.
        /// </summary>
        private static SqlParameter[] Params(SalesCustQuestion m)
        {
            return new SqlParameter[] {
                Param("@KEY", m.SCQ_KEY), Param("@CUST", m.SCQ_CUST_KEY), Param("@CCM", m.SCQ_CCM_KEY), Param("@SRF", m.SCQ_SRF_KEY),
                Param("@TITLE", m.SCQ_QUEST_TITLE), Param("@STATUS", m.SCQ_QUEST_STATUS_CD), Param("@QDT", Date(m.SCQ_QUEST_DT)),
                Param("@CONTENT", m.SCQ_QUEST_CONTENT), Param("@LEVEL", m.SCQ_QUEST_LEVEL_CD), Param("@LDT", Date(m.SCQ_LAST_DEAL_DT)),
                Param("@RDT", Date(m.SCQ_RESULT_DT)), Param("@RESULT", m.SCQ_RESULT_CONTENT), Param("@CBY", m.SCQ_CREATE_BY),
                Param("@UBY", m.SCQ_LST_MAINT_BY), Param("@UDT", m.SCQ_LST_MAINT_DT), Param("@REMARK", m.SCQ_REMARK), Param("@DEFAULT", m.SCQ_DEFAULT)
            };
        }
    }
}
