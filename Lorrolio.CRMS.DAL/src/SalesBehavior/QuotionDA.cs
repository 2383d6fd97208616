/*
 * Reads and writes quotations in SALES_QUOTATION and their product lines in QUOT_ITEM, using one
 * shared SqlHelper instance. Add and Update write the header row first, with parameters from
 * HeaderParams. Only when that statement reports an affected row do they hand the model to
 * SaveItems, which turns each line's QUIT_STATUS into an insert, update or delete. GetModel,
 * GetItems and GetItemTable read a quotation back with names joined from the customer, employee
 * and product tables, and GetList pages through the Pagination stored procedure. Delete removes
 * lines before the header; the remaining methods read or set status fields and compare line prices
 * with product minimums.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SalesBehavior;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 SALES_QUOTATION (报价单)
    /// </summary>
    public class QuotionDA
    {
        /// <summary>
        /// A single SqlHelper obtained once for the type and shared by every instance and call of
        /// this class.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按报价单号取报价单，客户名称取自 CUST，建立人姓名取自 EMPLOYEE，机会状态取自 SALES_REFERRL；没有时返回null
        /// </summary>
        public QUOTION GetModel(string quotNo)
        {
            // Left joins keep the quotation even when its customer, creator or opportunity row is
            // missing; the joined name and status columns then come back as DBNull.
            string sql = @"SELECT Q.*, C.CUS_NM_LINE AS QUOT_CUST_NAME, E.EMP_NAME AS QUOT_CREATE_BY_NM, SR.SRF_STATUS AS QUOT_REF_STATUS
 FROM SALES_QUOTATION Q LEFT JOIN CUST C ON C.CUST_KEY = Q.QUOT_CUST_KEY LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = Q.QUOT_CREATE_BY
 LEFT JOIN SALES_REFERRL SR ON SR.SRF_KEY = Q.QUOT_REF_KEY WHERE Q.QUOT_NO = @QUOT_NO";
            SqlParameter[] pms = { new SqlParameter("@QUOT_NO", SqlDbType.NVarChar, 50) };
            // A null quote number is sent as DBNull, so the WHERE compares against NULL, no row
            // matches and the method returns null below.
            pms[0].Value = (object)quotNo ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            // A null table and an empty table both mean no quotation. Only the first row is
            // mapped; any further rows with the same number are ignored.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            QUOTION model = new QUOTION();
            model.QUOT_NO = Method.FixToString(row["QUOT_NO"]);
            model.QUOT_DATE = Method.FixToDateTime(row["QUOT_DATE"]);
            model.QUOT_REF_KEY = Method.FixToString(row["QUOT_REF_KEY"]);
            model.QUOT_CUST_NAME = Method.FixToString(row["QUOT_CUST_NAME"]);
            model.QUOT_AUDIT_STATUS = Method.FixToInt(row["QUOT_AUDIT_STATUS"]);
            model.QUOT_CUST_KEY = Method.FixToString(row["QUOT_CUST_KEY"]);
            model.QUOT_SALES_NO = Method.FixToString(row["QUOT_SALES_NO"]);
            model.QUOT_CONTACT_MAN = Method.FixToString(row["QUOT_CONTACT_MAN"]);
            model.QUOT_ADDR = Method.FixToString(row["QUOT_ADDR"]);
            model.QUOT_CCM_EMAIL = Method.FixToString(row["QUOT_CCM_EMAIL"]);
            model.QUOT_TOTAL_AMT = Method.FixToDec(row["QUOT_TOTAL_AMT"]);
            // The invoice type keeps DBNull as a null int? instead of passing it through FixToInt,
            // and HeaderParams turns null back into DBNull when saving, so an unset type
            // round-trips as NULL.
            model.Quot_Invoice_Type = row["QUOT_INVOICE_TYPE"] == DBNull.Value ? (int?)null : Method.FixToInt(row["QUOT_INVOICE_TYPE"]);
            model.QUOT_STATUS = Method.FixToInt(row["QUOT_STATUS"]);
            model.QUOT_STATUS_CD = Method.FixToInt(row["QUOT_STATUS_CD"]);
            // A NULL import flag reads as false; any other stored value goes through
            // Convert.ToBoolean.
            model.QUOT_IMPORT_FG = row["QUOT_IMPORT_FG"] != DBNull.Value && Convert.ToBoolean(row["QUOT_IMPORT_FG"]);
            model.QUOT_REMARK = Method.FixToString(row["QUOT_REMARK"]);
            model.QUOT_CREATE_BY = Method.FixToString(row["QUOT_CREATE_BY"]);
            model.QUOT_CREATE_BY_NM = Method.FixToString(row["QUOT_CREATE_BY_NM"]);
            model.QUOT_CREATE_DT = Method.FixToDateTime(row["QUOT_CREATE_DT"]);
            model.QUOT_LST_MAINT_BY = Method.FixToString(row["QUOT_LST_MAINT_BY"]);
            model.QUOT_LST_MAINT_DT = Method.FixToDateTime(row["QUOT_LST_MAINT_DT"]);
            // QUOT_REF_STATUS comes from the SALES_REFERRL join, not from the quotation row, and
            // HeaderParams never writes it back.
            model.QUOT_REF_STATUS = Method.FixToInt(row["QUOT_REF_STATUS"]);
            return model;
        }

        /// <summary>
        /// 报价单的产品 (QUOT_ITEM)，带产品的规格、种类与服务期限
        /// </summary>
        public DataTable GetItemTable(string quotNo)
        {
            DataTable dt = null;
            // Unlike GetItems, this returns the raw table with spec, type code and expiry columns,
            // ordered by line sequence. A line whose product row is missing keeps its own name and
            // price, but its PRODUCT columns are DBNull.
            database.LoadData(CommandType.Text, @"SELECT QI.QUIT_PROD_NO, QI.QUIT_PROD_NAME, QI.QUIT_PRICE, QI.QUIT_QTY, QI.QUIT_UNIT, QI.QUIT_REMARK,
 P.PROD_SPEC, P.PROD_TYP_CD, P.PROD_EXPIRY, P.PROD_EXPIRY_UNIT FROM QUOT_ITEM QI LEFT JOIN PRODUCT P ON P.PROD_PROD_NO = QI.QUIT_PROD_NO
 WHERE QI.QUIT_QUOT_NO = @QUOT_NO ORDER BY QI.QUIT_SEQ", ref dt, new SqlParameter("@QUOT_NO", quotNo));
            return dt;
        }
        /// <summary>
        /// 新增报价单与其产品明细
        /// </summary>
        public bool Add(QUOTION model)
        {
            string sql = @"INSERT INTO SALES_QUOTATION (QUOT_NO, QUOT_DATE, QUOT_CUST_KEY, QUOT_SALES_NO, QUOT_REF_KEY, QUOT_CONTACT_MAN, QUOT_ADDR,
 QUOT_CCM_EMAIL, QUOT_TOTAL_AMT, QUOT_INVOICE_TYPE, QUOT_STATUS, QUOT_STATUS_CD, QUOT_AUDIT_STATUS, QUOT_IMPORT_FG, QUOT_REMARK,
 QUOT_CREATE_BY, QUOT_CREATE_DT, QUOT_LST_MAINT_BY, QUOT_LST_MAINT_DT)
 VALUES (@QUOT_NO, @QUOT_DATE, @QUOT_CUST_KEY, @QUOT_SALES_NO, @QUOT_REF_KEY, @QUOT_CONTACT_MAN, @QUOT_ADDR,
 @QUOT_CCM_EMAIL, @QUOT_TOTAL_AMT, @QUOT_INVOICE_TYPE, @QUOT_STATUS, @QUOT_STATUS_CD, @QUOT_AUDIT_STATUS, @QUOT_IMPORT_FG, @QUOT_REMARK,
 @QUOT_CREATE_BY, @QUOT_CREATE_DT, @QUOT_LST_MAINT_BY, @QUOT_LST_MAINT_DT)";
            // The header insert must affect a row before any lines are written; when it affects
            // none, SaveItems is not called and false is returned.
            if (database.ExecuteNonqueryWithParam(CommandType.Text, sql, HeaderParams(model, true)) <= 0)
            {
                return false;
            }
            // SaveItems returns nothing and its statement results are not checked, so true here
            // means only that the header row was inserted.
            SaveItems(model);
            return true;
        }

        /// <summary>
        /// 修改报价单 (建立人、建立日期不变) 与其产品明细的增、改、删
        /// </summary>
        public bool Update(QUOTION model)
        {
            // The SET list leaves out QUOT_CREATE_BY and QUOT_CREATE_DT, which is why HeaderParams
            // is called with withCreate false; the stored creation fields keep their values.
            string sql = @"UPDATE SALES_QUOTATION SET QUOT_DATE = @QUOT_DATE, QUOT_CUST_KEY = @QUOT_CUST_KEY, QUOT_SALES_NO = @QUOT_SALES_NO,
 QUOT_REF_KEY = @QUOT_REF_KEY, QUOT_CONTACT_MAN = @QUOT_CONTACT_MAN, QUOT_ADDR = @QUOT_ADDR, QUOT_CCM_EMAIL = @QUOT_CCM_EMAIL,
 QUOT_TOTAL_AMT = @QUOT_TOTAL_AMT, QUOT_INVOICE_TYPE = @QUOT_INVOICE_TYPE, QUOT_STATUS = @QUOT_STATUS, QUOT_STATUS_CD = @QUOT_STATUS_CD,
 QUOT_AUDIT_STATUS = @QUOT_AUDIT_STATUS, QUOT_IMPORT_FG = @QUOT_IMPORT_FG, QUOT_REMARK = @QUOT_REMARK,
 QUOT_LST_MAINT_BY = @QUOT_LST_MAINT_BY, QUOT_LST_MAINT_DT = @QUOT_LST_MAINT_DT WHERE QUOT_NO = @QUOT_NO";
            // Zero affected rows means no quotation has this QUOT_NO; the lines are then left
            // untouched and false is returned.
            if (database.ExecuteNonqueryWithParam(CommandType.Text, sql, HeaderParams(model, false)) <= 0)
            {
                return false;
            }
            SaveItems(model);
            return true;
        }

        /// <summary>
        /// Builds the parameter set shared by both header statements. withCreate adds the two
        /// creation parameters, which only the INSERT names; the UPDATE text has no placeholders
        /// for them.
        /// </summary>
        private static SqlParameter[] HeaderParams(QUOTION model, bool withCreate)
        {
            System.Collections.Generic.List<SqlParameter> pms = new System.Collections.Generic.List<SqlParameter>();
            pms.Add(SqlHelperExtensions.Param("@QUOT_NO", model.QUOT_NO));
            // An unset quotation date (DateTime.MinValue) is stored as NULL. The creation and
            // maintenance dates below get no such mapping and are passed as they are.
            pms.Add(SqlHelperExtensions.Param("@QUOT_DATE", model.QUOT_DATE == DateTime.MinValue ? (object)DBNull.Value : model.QUOT_DATE));
            pms.Add(SqlHelperExtensions.Param("@QUOT_CUST_KEY", model.QUOT_CUST_KEY));
            pms.Add(SqlHelperExtensions.Param("@QUOT_SALES_NO", model.QUOT_SALES_NO));
            pms.Add(SqlHelperExtensions.Param("@QUOT_REF_KEY", model.QUOT_REF_KEY));
            pms.Add(SqlHelperExtensions.Param("@QUOT_CONTACT_MAN", model.QUOT_CONTACT_MAN));
            pms.Add(SqlHelperExtensions.Param("@QUOT_ADDR", model.QUOT_ADDR));
            pms.Add(SqlHelperExtensions.Param("@QUOT_CCM_EMAIL", model.QUOT_CCM_EMAIL));
            pms.Add(SqlHelperExtensions.Param("@QUOT_TOTAL_AMT", model.QUOT_TOTAL_AMT));
            // A null invoice type becomes DBNull, matching how GetModel reads the column.
            pms.Add(SqlHelperExtensions.Param("@QUOT_INVOICE_TYPE", model.Quot_Invoice_Type.HasValue ? (object)model.Quot_Invoice_Type.Value : DBNull.Value));
            pms.Add(SqlHelperExtensions.Param("@QUOT_STATUS", model.QUOT_STATUS));
            pms.Add(SqlHelperExtensions.Param("@QUOT_STATUS_CD", model.QUOT_STATUS_CD));
            pms.Add(SqlHelperExtensions.Param("@QUOT_AUDIT_STATUS", model.QUOT_AUDIT_STATUS));
            pms.Add(SqlHelperExtensions.Param("@QUOT_IMPORT_FG", model.QUOT_IMPORT_FG));
            pms.Add(SqlHelperExtensions.Param("@QUOT_REMARK", model.QUOT_REMARK));
            pms.Add(SqlHelperExtensions.Param("@QUOT_LST_MAINT_BY", model.QUOT_LST_MAINT_BY));
            pms.Add(SqlHelperExtensions.Param("@QUOT_LST_MAINT_DT", model.QUOT_LST_MAINT_DT));
            if (withCreate)
            {
                pms.Add(SqlHelperExtensions.Param("@QUOT_CREATE_BY", model.QUOT_CREATE_BY));
                pms.Add(SqlHelperExtensions.Param("@QUOT_CREATE_DT", model.QUOT_CREATE_DT));
            }
            return pms.ToArray();
        }

        /// <summary>
        /// 保存明细：QUIT_STATUS 1 新增，2 修改，3 删除 (按 QUIT_KEY)
        /// </summary>
        private void SaveItems(QUOTION model)
        {
            // A null line list leaves the stored lines as they are.
            if (model.QUOT_LIST == null)
            {
                return;
            }
            foreach (QUOT_ITEM item in model.QUOT_LIST)
            {
                if (item.QUIT_STATUS == 3)
                {
                    database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM QUOT_ITEM WHERE QUIT_KEY = @QUIT_KEY AND QUIT_QUOT_NO = @QUOT_NO",
                        SqlHelperExtensions.Param("@QUIT_KEY", item.QUIT_KEY), SqlHelperExtensions.Param("@QUOT_NO", model.QUOT_NO));
                }
                else if (item.QUIT_STATUS == 2)
                {
                    database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE QUOT_ITEM SET QUIT_SEQ = @QUIT_SEQ, QUIT_PROD_NO = @QUIT_PROD_NO,
 QUIT_PROD_NAME = @QUIT_PROD_NAME, QUIT_PRICE = @QUIT_PRICE, QUIT_UNIT = @QUIT_UNIT, QUIT_QTY = @QUIT_QTY, QUIT_AMT = @QUIT_AMT,
 QUIT_REMARK = @QUIT_REMARK WHERE QUIT_KEY = @QUIT_KEY AND QUIT_QUOT_NO = @QUOT_NO", ItemParams(item, model.QUOT_NO));
                }
                else if (item.QUIT_STATUS == 1)
                {
                    // The insert column list has no QUIT_KEY, so the @QUIT_KEY value that
                    // ItemParams supplies is not used by this statement.
                    database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO QUOT_ITEM (QUIT_QUOT_NO, QUIT_SEQ, QUIT_PROD_NO, QUIT_PROD_NAME,
 QUIT_PRICE, QUIT_UNIT, QUIT_QTY, QUIT_AMT, QUIT_REMARK) VALUES (@QUOT_NO, @QUIT_SEQ, @QUIT_PROD_NO, @QUIT_PROD_NAME,
 @QUIT_PRICE, @QUIT_UNIT, @QUIT_QTY, @QUIT_AMT, @QUIT_REMARK)", ItemParams(item, model.QUOT_NO));
                }
            }
        }

        private static SqlParameter[] ItemParams(QUOT_ITEM item, string quotNo)
        {
            return new SqlParameter[] {
                SqlHelperExtensions.Param("@QUOT_NO", quotNo), SqlHelperExtensions.Param("@QUIT_KEY", item.QUIT_KEY),
                SqlHelperExtensions.Param("@QUIT_SEQ", item.QUIT_SEQ), SqlHelperExtensions.Param("@QUIT_PROD_NO", item.QUIT_PROD_NO),
                SqlHelperExtensions.Param("@QUIT_PROD_NAME", item.QUIT_PROD_NAME), SqlHelperExtensions.Param("@QUIT_PRICE", item.QUIT_PRICE),
                SqlHelperExtensions.Param("@QUIT_UNIT", item.QUIT_UNIT), SqlHelperExtensions.Param("@QUIT_QTY", item.QUIT_QTY),
                SqlHelperExtensions.Param("@QUIT_AMT", item.QUIT_AMT), SqlHelperExtensions.Param("@QUIT_REMARK", item.QUIT_REMARK) };
        }

        /// <summary>
        /// 报价单的产品明细 (按序号)，连同产品规格 PROD_SPEC
        /// </summary>
        public System.Collections.Generic.List<QUOT_ITEM> GetItems(string quotNo)
        {
            DataTable dt = null;
            // Ordering by QUIT_SEQ and then QUIT_KEY fixes the order when two lines share a
            // sequence number. A null quotNo is matched as an empty string instead of NULL.
            database.LoadData(CommandType.Text, @"SELECT I.*, P.PROD_SPEC FROM QUOT_ITEM I LEFT JOIN PRODUCT P ON P.PROD_PROD_NO = I.QUIT_PROD_NO
 WHERE I.QUIT_QUOT_NO = @QUOT_NO ORDER BY I.QUIT_SEQ, I.QUIT_KEY", ref dt, SqlHelperExtensions.Param("@QUOT_NO", quotNo ?? ""));
            System.Collections.Generic.List<QUOT_ITEM> list = new System.Collections.Generic.List<QUOT_ITEM>();
            // A null table gives an empty list, so this method never returns null.
            if (dt == null)
            {
                return list;
            }
            foreach (DataRow row in dt.Rows)
            {
                QUOT_ITEM item = new QUOT_ITEM();
                item.QUIT_KEY = Method.FixToInt(row["QUIT_KEY"]);
                item.QUIT_QUOT_NO = Method.FixToString(row["QUIT_QUOT_NO"]);
                item.QUIT_SEQ = Method.FixToInt(row["QUIT_SEQ"]);
                item.QUIT_PROD_NO = Method.FixToString(row["QUIT_PROD_NO"]);
                item.QUIT_PROD_NAME = Method.FixToString(row["QUIT_PROD_NAME"]);
                item.QUIT_PRICE = Method.FixToDec(row["QUIT_PRICE"]);
                item.QUIT_UNIT = Method.FixToString(row["QUIT_UNIT"]);
                item.QUIT_QTY = Method.FixToDec(row["QUIT_QTY"]);
                item.QUIT_AMT = Method.FixToDec(row["QUIT_AMT"]);
                item.QUIT_REMARK = Method.FixToString(row["QUIT_REMARK"]);
                item.PROD_SPEC = Method.FixToString(row["PROD_SPEC"]);
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 删除报价单与其产品明细
        /// </summary>
        public void Delete(string quotNo)
        {
            // Lines go first, then the header. The two statements run as separate commands, and
            // neither row count is checked.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM QUOT_ITEM WHERE QUIT_QUOT_NO = @QUOT_NO", SqlHelperExtensions.Param("@QUOT_NO", quotNo));
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_QUOTATION WHERE QUOT_NO = @QUOT_NO", SqlHelperExtensions.Param("@QUOT_NO", quotNo));
        }

        /// <summary>
        /// 报价单列表第 pageIndex 页：报价单 Q、客户 CU、机会 SR、业务员 E；strWhere 以 " AND ..." 接在条件后；
        /// STATUS_DESC、AUDIT_STATUS_DESC 为单据状态与审批状态的说明，REL 为 empNo 是否负责该客户 (1 是，0 否)
        /// </summary>
        public DataTable GetList(string strWhere, string strSort, string empNo, int pageIndex, int pageSize, out int recordCount)
        {
            // strWhere is appended after WHERE 1 = 1 as it is, so a filter has to begin with AND.
            // empNo has its single quotes doubled and is placed inline in the CUST_EMP_REL join;
            // REL is 1 when that join finds a row for the customer and empNo. Status codes are
            // cast to nvarchar to compare with CDE_CODE. The employee join here uses
            // QUOT_SALES_NO, so EMP_NAME is the salesperson, not the creator.
            string query = @"SELECT Q.QUOT_NO, Q.QUOT_DATE, Q.QUOT_CUST_KEY, CU.CUS_NM_LINE, Q.QUOT_SALES_NO, E.EMP_NAME, Q.QUOT_REF_KEY, SR.SRF_STATUS,
 Q.QUOT_STATUS, Q.QUOT_AUDIT_STATUS, Q.QUOT_TOTAL_AMT, ST.CDE_CODE_DESCR AS STATUS_DESC, AST.CDE_CODE_DESCR AS AUDIT_STATUS_DESC,
 CASE WHEN CER.CER_EMP_NO IS NULL THEN 0 ELSE 1 END AS REL
 FROM SALES_QUOTATION Q LEFT JOIN CUST CU ON CU.CUST_KEY = Q.QUOT_CUST_KEY LEFT JOIN SALES_REFERRL SR ON SR.SRF_KEY = Q.QUOT_REF_KEY
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = Q.QUOT_SALES_NO
 LEFT JOIN CUST_EMP_REL CER ON CER.CER_CUST_KEY = Q.QUOT_CUST_KEY AND CER.CER_EMP_NO = N'" + (empNo ?? "").Replace("'", "''") + @"'
 LEFT JOIN CODE_DESCR ST ON ST.CDE_INT_TYP_CD = N'QUOT_STATUS' AND ST.CDE_CODE = CAST(Q.QUOT_STATUS AS nvarchar(10))
 LEFT JOIN CODE_DESCR AST ON AST.CDE_INT_TYP_CD = N'Audit_SeriesAuditStatus_CD' AND AST.CDE_CODE = CAST(Q.QUOT_AUDIT_STATUS AS nvarchar(10))
 WHERE 1 = 1 " + strWhere;
            // Pagination receives the finished query text, the page size and the current page. It
            // returns the total row count and page count through the two output parameters, and
            // the query is bound as NVarChar(4000).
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
            // A null or blank sort falls back to newest date first, then quote number descending;
            // any other strSort is passed as given.
            param[5].Value = string.IsNullOrEmpty((strSort ?? "").Trim()) ? "QUOT_DATE DESC, QUOT_NO DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // The output value is read only after LoadData returns, because the procedure fills
            // @RecordsCount when it runs.
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 全部报价单的审批状态 QUOT_AUDIT_STATUS 与其最近的审批单 (审批对象 2 报价单) 的状态 AU_STAT_CD
        /// </summary>
        public DataTable GetQuotations()
        {
            DataTable dt = null;
            // For each quotation, the subquery takes the highest AU_KEY among AUDIT rows with
            // AU_REL_KEY equal to the quote number and AU_REL_TYP_CD 2, then joins that single
            // row. For example, audits 5 and 9 for one quotation give it the AU_STAT_CD of audit
            // 9; a quotation with no audit gets NULL.
            database.LoadData(CommandType.Text, @"SELECT Q.QUOT_NO, Q.QUOT_AUDIT_STATUS, AU.AU_STAT_CD FROM SALES_QUOTATION Q
 LEFT JOIN AUDIT AU ON AU.AU_KEY = (SELECT MAX(A.AU_KEY) FROM AUDIT A WHERE A.AU_REL_KEY = Q.QUOT_NO AND A.AU_REL_TYP_CD = 2)", ref dt);
            return dt;
        }

        /// <summary>
        /// 改报价单的审批状态
        /// </summary>
        public bool SetAuditStatus(string quotNo, int status)
        {
            // Returns true only when a row with this quote number was updated; an unknown number
            // gives false.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_QUOTATION SET QUOT_AUDIT_STATUS = @STATUS WHERE QUOT_NO = @QUOT_NO",
                SqlHelperExtensions.Param("@STATUS", status), SqlHelperExtensions.Param("@QUOT_NO", quotNo)) > 0;
        }

        /// <summary>
        /// 改报价单的单据状态 (0 未生效，1 生效)
        /// </summary>
        public bool SetStatus(string quotNo, int status)
        {
            // Like SetAuditStatus, the result is true only when a matching quotation row was
            // changed.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_QUOTATION SET QUOT_STATUS = @STATUS WHERE QUOT_NO = @QUOT_NO",
                SqlHelperExtensions.Param("@STATUS", status), SqlHelperExtensions.Param("@QUOT_NO", quotNo)) > 0;
        }

        /// <summary>
        /// 报价单是否有报价低于产品最低售价 (PROD_MINI_PRICE) 的产品
        /// </summary>
        public bool HasProductBelowMiniPrice(string quotNo)
        {
            DataTable dt = null;
            // Counts lines priced strictly below the product minimum; the inner join drops lines
            // whose product row is missing. For example, with a minimum of 100, a line at 90
            // counts and a line at 100 does not. A null number is matched as an empty string.
            database.LoadData(CommandType.Text, @"SELECT COUNT(1) FROM QUOT_ITEM I INNER JOIN PRODUCT P ON P.PROD_PROD_NO = I.QUIT_PROD_NO
 WHERE I.QUIT_QUOT_NO = @QUOT_NO AND P.PROD_MINI_PRICE > I.QUIT_PRICE", ref dt, SqlHelperExtensions.Param("@QUOT_NO", quotNo ?? ""));
            // True only when the count row came back and its value is above zero.
            return dt != null && dt.Rows.Count > 0 && Method.FixToInt(dt.Rows[0][0]) > 0;
        }
    }
}
