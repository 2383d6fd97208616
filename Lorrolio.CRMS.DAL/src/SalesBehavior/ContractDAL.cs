/*
 * Reads and writes sales contracts in SALES_CONTRACT together with their payment items
 * (SALES_CONT_PAY) and remittance records (SALES_CONT_REMIT), all through one shared SqlHelper.
 * Single-row reads map a DataRow into a Contract, the list read hands a composed query to the
 * Pagination stored procedure, and writes are single parameterized statements. Paid and unpaid
 * sums are never stored; every read that shows them recomputes them from SALES_CONT_REMIT. Status
 * changes go through SetStatus, SetAuditStatus and Effect, because Update leaves SC_STATUS
 * untouched.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SalesBehavior;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 SALES_CONTRACT (销售合同)
    /// </summary>
    public class ContractDAL
    {
        /// <summary>
        /// Static and shared by every instance; each method issues its own command through it, and
        /// the class keeps no other state.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 订单是否已有合同；condition 为调用方另加的条件 (以 " and " 起首，如排除合同本身)
        /// </summary>
        public bool HasContract(string orderNo, string condition)
        {
            DataTable dt = null;
            // condition is appended verbatim after the parameterized filter, so it must start with
            // " and " or be empty. COUNT(1) always yields exactly one row, which is why Rows[0] is
            // read without a check.
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM SALES_CONTRACT WHERE SC_ORDER_NO = @SC_ORDER_NO " + condition, ref dt, Param("@SC_ORDER_NO", orderNo));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 按合同号取合同，没有时返回null
        /// </summary>
        public Contract GetModel(string contractNo)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM SALES_CONTRACT WHERE SC_NO = @SC_NO", ref dt, Param("@SC_NO", contractNo));
            // An unknown contract number gives an empty table, and the method returns null instead
            // of a half-filled model.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            Contract model = new Contract();
            model.SC_NO = Method.FixToString(row["SC_NO"]);
            model.SC_ORDER_NO = Method.FixToString(row["SC_ORDER_NO"]);
            model.SC_CREATE_DT = Method.FixToDateTime(row["SC_CREATE_DT"]);
            model.SC_CREATE_BY = Method.FixToString(row["SC_CREATE_BY"]);
            model.SC_LST_MAINT_DT = Method.FixToDateTime(row["SC_LST_MAINT_DT"]);
            model.SC_LST_MAINT_BY = Method.FixToString(row["SC_LST_MAINT_BY"]);
            model.SC_STATUS = Method.FixToInt(row["SC_STATUS"]);
            model.SC_AUDIT_STATUS = Method.FixToInt(row["SC_AUDIT_STATUS"]);
            model.SC_CUST_KEY = Method.FixToString(row["SC_CUST_KEY"]);
            // The property SC_SUBJECT is filled from the column SC_CONT_NAME; the names differ
            // here and in Add, Update and GetList.
            model.SC_SUBJECT = Method.FixToString(row["SC_CONT_NAME"]);
            model.SC_SIGNED_DT = Method.FixToDateTime(row["SC_SIGNED_DT"]);
            model.SC_SIGNED_EMP_NAME = Method.FixToString(row["SC_SIGNED_EMP_NAME"]);
            model.SC_SIGNED_EMP_NO = Method.FixToString(row["SC_SIGNED_EMP_NO"]);
            model.SC_SIGNED_ADDR = Method.FixToString(row["SC_SIGNED_ADDR"]);
            model.SC_CONTACT = Method.FixToString(row["SC_CONTACT"]);
            model.SC_REF_NO = Method.FixToString(row["SC_REF_NO"]);
            model.SC_TOTAL_AMT = Method.FixToDec(row["SC_TOTAL_AMT"]);
            model.SC_REMARK = Method.FixToString(row["SC_REMARK"]);
            // SC_INVOICE_TYPE is the one field mapped as nullable: a database NULL stays null
            // instead of becoming a number.
            model.SC_Invoice_Type = row["SC_INVOICE_TYPE"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["SC_INVOICE_TYPE"]);
            model.SC_EFFE_DT = Method.FixToDateTime(row["SC_EFFE_DT"]);
            return model;
        }

        /// <summary>
        /// 合同列表第 pageIndex 页：合同 a、客户 cst、签约人 c、订单 o、商机 d、状态字典 e；strWhere 以 " and " 起首；
        /// PAID_AMT 已收款、UNPAID_AMT 未收款，REL 为 empNo 与客户的关系 (dbo.GetCustEmpRel)
        /// </summary>
        public DataTable GetList(int pageIndex, int pageSize, string strWhere, string strSort, string empNo, out int recordCount)
        {
            // PAID_AMT sums every remittance of the contract and UNPAID_AMT subtracts it from
            // SC_TOTAL_AMT, with ISNULL counting a missing total or no remittances as 0; a total
            // of 10000 with remittances 3000 and 2000 gives PAID_AMT 5000 and UNPAID_AMT 5000. The
            // statement travels as text to the procedure, which cannot see this method's
            // parameters, so empNo is written into an N'' literal with single quotes doubled (a'b
            // becomes a''b) and null treated as empty.
            string query = @"SELECT a.SC_NO, a.SC_CONT_NAME AS SC_SUBJECT, a.SC_CUST_KEY, cst.CUS_NM_LINE, a.SC_SIGNED_DT, a.SC_EFFE_DT, c.EMP_NAME,
 a.SC_ORDER_NO, d.SRF_KEY, d.SRF_SUBJECT, d.SRF_STATUS, a.SC_STATUS, e.CDE_CODE_DESCR, a.SC_AUDIT_STATUS, a.SC_TOTAL_AMT,
 ISNULL((SELECT SUM(r.SCR_REMIT_AMT) FROM SALES_CONT_REMIT r WHERE r.SCR_SC_NO = a.SC_NO), 0) AS PAID_AMT,
 ISNULL(a.SC_TOTAL_AMT, 0) - ISNULL((SELECT SUM(r.SCR_REMIT_AMT) FROM SALES_CONT_REMIT r WHERE r.SCR_SC_NO = a.SC_NO), 0) AS UNPAID_AMT,
 dbo.GetCustEmpRel(a.SC_CUST_KEY, N'" + (empNo ?? "").Replace("'", "''") + @"') AS REL
 FROM SALES_CONTRACT a LEFT JOIN CUST cst ON cst.CUST_KEY = a.SC_CUST_KEY LEFT JOIN EMPLOYEE c ON c.EMP_EMP_NO = a.SC_SIGNED_EMP_NO
 LEFT JOIN SALES_ORDER o ON o.SO_ORDER_NO = a.SC_ORDER_NO LEFT JOIN SALES_REFERRL d ON d.SRF_KEY = o.SO_REF_NO
 LEFT JOIN CODE_DESCR e ON e.CDE_INT_TYP_CD = N'ContractStatus_CD' AND e.CDE_CODE_NUM = a.SC_STATUS WHERE 1 = 1 " + strWhere;
            // Parameter names, types and sizes must match what the Pagination procedure declares;
            // the whole composed query, strWhere included, has to fit the 4000 characters of
            // @QueryStr.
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
            // A null, empty or blank sort falls back to newest signing date first, with SC_NO
            // breaking ties so rows keep one order across pages; a caller's sort must use names
            // from the select list, such as the alias SC_SUBJECT.
            param[5].Value = string.IsNullOrEmpty((strSort ?? "").Trim()) ? "SC_SIGNED_DT DESC, SC_NO DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // @RecordsCount is read only after the procedure has run; the unboxing cast requires
            // it to come back as an int.
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 合同所属订单的商机编号
        /// </summary>
        public string GetSrfKeyByContractNo(string contractNo)
        {
            DataTable dt = null;
            // The inner join means a contract whose order number matches no SALES_ORDER row yields
            // no row, and the method then returns an empty string.
            database.LoadData(CommandType.Text, @"SELECT o.SO_REF_NO FROM SALES_CONTRACT a INNER JOIN SALES_ORDER o ON o.SO_ORDER_NO = a.SC_ORDER_NO
 WHERE a.SC_NO = @SC_NO", ref dt, Param("@SC_NO", contractNo));
            return dt.Rows.Count == 0 ? string.Empty : Method.FixToString(dt.Rows[0][0]);
        }

        public void Add(Contract m)
        {
            // SC_STATUS, SC_AUDIT_STATUS and SC_EFFE_DT are written from the model as given; this
            // is the only statement that writes the creation fields.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO SALES_CONTRACT (SC_NO, SC_CONT_NAME, SC_SIGNED_DT, SC_SIGNED_EMP_NAME,
 SC_SIGNED_EMP_NO, SC_CUST_KEY, SC_SIGNED_ADDR, SC_CONTACT, SC_REF_NO, SC_ORDER_NO, SC_TOTAL_AMT, SC_REMARK, SC_INVOICE_TYPE, SC_EFFE_DT,
 SC_STATUS, SC_AUDIT_STATUS, SC_CREATE_DT, SC_CREATE_BY, SC_LST_MAINT_DT, SC_LST_MAINT_BY)
 VALUES (@SC_NO, @SUBJECT, @SIGNED_DT, @SIGNED_NAME, @SIGNED_NO, @CUST, @ADDR, @CONTACT, @REF, @ORDER, @TOTAL, @REMARK, @INVOICE, @EFFE_DT,
 @STATUS, @AUDIT, @CREATE_DT, @CREATE_BY, @MAINT_DT, @MAINT_BY)",
                Param("@SC_NO", m.SC_NO), Param("@SUBJECT", m.SC_SUBJECT), Param("@SIGNED_DT", m.SC_SIGNED_DT), Param("@SIGNED_NAME", m.SC_SIGNED_EMP_NAME),
                Param("@SIGNED_NO", m.SC_SIGNED_EMP_NO), Param("@CUST", m.SC_CUST_KEY), Param("@ADDR", m.SC_SIGNED_ADDR), Param("@CONTACT", m.SC_CONTACT),
                Param("@REF", m.SC_REF_NO), Param("@ORDER", m.SC_ORDER_NO), Param("@TOTAL", m.SC_TOTAL_AMT), Param("@REMARK", m.SC_REMARK),
                Param("@INVOICE", m.SC_Invoice_Type), Param("@EFFE_DT", m.SC_EFFE_DT), Param("@STATUS", m.SC_STATUS), Param("@AUDIT", m.SC_AUDIT_STATUS),
                Param("@CREATE_DT", m.SC_CREATE_DT), Param("@CREATE_BY", m.SC_CREATE_BY), Param("@MAINT_DT", m.SC_LST_MAINT_DT), Param("@MAINT_BY", m.SC_LST_MAINT_BY));
        }

        /// <summary>
        /// 修改合同 (创建人、创建时间与状态不变)
        /// </summary>
        public void Update(Contract m)
        {
            // SC_STATUS, SC_AUDIT_STATUS and SC_EFFE_DT are also left out, so only SetStatus,
            // SetAuditStatus and Effect change them; an unknown SC_NO updates nothing.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE SALES_CONTRACT SET SC_CONT_NAME = @SUBJECT, SC_SIGNED_DT = @SIGNED_DT,
 SC_SIGNED_EMP_NAME = @SIGNED_NAME, SC_SIGNED_EMP_NO = @SIGNED_NO, SC_CUST_KEY = @CUST, SC_SIGNED_ADDR = @ADDR, SC_CONTACT = @CONTACT,
 SC_REF_NO = @REF, SC_ORDER_NO = @ORDER, SC_TOTAL_AMT = @TOTAL, SC_REMARK = @REMARK, SC_INVOICE_TYPE = @INVOICE, SC_LST_MAINT_DT = @MAINT_DT,
 SC_LST_MAINT_BY = @MAINT_BY WHERE SC_NO = @SC_NO",
                Param("@SC_NO", m.SC_NO), Param("@SUBJECT", m.SC_SUBJECT), Param("@SIGNED_DT", m.SC_SIGNED_DT), Param("@SIGNED_NAME", m.SC_SIGNED_EMP_NAME),
                Param("@SIGNED_NO", m.SC_SIGNED_EMP_NO), Param("@CUST", m.SC_CUST_KEY), Param("@ADDR", m.SC_SIGNED_ADDR), Param("@CONTACT", m.SC_CONTACT),
                Param("@REF", m.SC_REF_NO), Param("@ORDER", m.SC_ORDER_NO), Param("@TOTAL", m.SC_TOTAL_AMT), Param("@REMARK", m.SC_REMARK),
                Param("@INVOICE", m.SC_Invoice_Type), Param("@MAINT_DT", m.SC_LST_MAINT_DT), Param("@MAINT_BY", m.SC_LST_MAINT_BY));
        }

        /// <summary>
        /// 删除合同连同其付款条项与回款记录
        /// </summary>
        public void Delete(string contractNo)
        {
            // Remittances go first, then payment items, then the contract, so no remittance or
            // payment row is left pointing at a removed contract; the three statements go as one
            // batch sharing @SC_NO.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"DELETE FROM SALES_CONT_REMIT WHERE SCR_SC_NO = @SC_NO;
 DELETE FROM SALES_CONT_PAY WHERE SCP_SC_NO = @SC_NO; DELETE FROM SALES_CONTRACT WHERE SC_NO = @SC_NO", Param("@SC_NO", contractNo));
        }

        /// <summary>
        /// 合同的付款条项：SCP_PAY_PERC、SCP_PAY_AMT、SCP_PAY_DT (画面按此顺序写新行)、SCP_KEY、SCP_SC_NO、LOAD_STATUS (0 已保存)、
        /// HAS_PAY_AMT 已回款、SCP_END_FG 已付清
        /// </summary>
        public DataTable GetPayItems(string contractNo)
        {
            DataTable dt = null;
            // LOAD_STATUS is a constant 0 on every row read here, marking it as already saved.
            // HAS_PAY_AMT is summed per item through SCR_SCP_KEY, a NULL SCP_END_FG reads as 0,
            // and rows come in SCP_KEY order.
            database.LoadData(CommandType.Text, @"SELECT p.SCP_PAY_PERC, p.SCP_PAY_AMT, p.SCP_PAY_DT, p.SCP_KEY, p.SCP_SC_NO, 0 AS LOAD_STATUS,
 ISNULL((SELECT SUM(r.SCR_REMIT_AMT) FROM SALES_CONT_REMIT r WHERE r.SCR_SCP_KEY = p.SCP_KEY), 0) AS HAS_PAY_AMT, ISNULL(p.SCP_END_FG, 0) AS SCP_END_FG
 FROM SALES_CONT_PAY p WHERE p.SCP_SC_NO = @SC_NO ORDER BY p.SCP_KEY", ref dt, Param("@SC_NO", contractNo));
            return dt;
        }

        public void AddPayItem(string contractNo, ContractPayItems item)
        {
            // SCP_KEY is not in the column list and is left to the database; the caller supplies
            // SCP_SEQ.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO SALES_CONT_PAY (SCP_SC_NO, SCP_SEQ, SCP_PAY_PERC, SCP_PAY_AMT, SCP_PAY_DT)
 VALUES (@SC_NO, @SEQ, @PERC, @AMT, @DT)", Param("@SC_NO", contractNo), Param("@SEQ", item.SCP_SEQ), Param("@PERC", item.SCP_PAY_PERC),
                Param("@AMT", item.SCP_PAY_AMT), Param("@DT", item.SCP_PAY_DT));
        }

        public void UpdatePayItem(ContractPayItems item)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_CONT_PAY SET SCP_PAY_PERC = @PERC, SCP_PAY_AMT = @AMT, SCP_PAY_DT = @DT WHERE SCP_KEY = @KEY",
                Param("@KEY", item.SCP_KEY), Param("@PERC", item.SCP_PAY_PERC), Param("@AMT", item.SCP_PAY_AMT), Param("@DT", item.SCP_PAY_DT));
        }

        public void DeletePayItem(int scpKey)
        {
            // Only the payment item row is removed; remittances that reference this SCP_KEY stay,
            // and HasRemit tells whether any exist.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_CONT_PAY WHERE SCP_KEY = @KEY", Param("@KEY", scpKey));
        }

        /// <summary>
        /// 付款条项尚未回款的金额 (条项金额减去其回款)
        /// </summary>
        public decimal PayItemLeft(int scpKey)
        {
            DataTable dt = null;
            // For an item amount of 3000 with remittances of 1000 and 500 the result is 1500; a
            // NULL amount counts as 0, and the result goes negative if remittances exceed the
            // amount.
            database.LoadData(CommandType.Text, @"SELECT ISNULL(p.SCP_PAY_AMT, 0) - ISNULL((SELECT SUM(r.SCR_REMIT_AMT) FROM SALES_CONT_REMIT r
 WHERE r.SCR_SCP_KEY = p.SCP_KEY), 0) FROM SALES_CONT_PAY p WHERE p.SCP_KEY = @KEY", ref dt, Param("@KEY", scpKey));
            // An unknown key returns 0, the same value as a fully paid item.
            return dt.Rows.Count == 0 ? 0 : Method.FixToDec(dt.Rows[0][0]);
        }

        /// <summary>
        /// 付款条项是否已有回款记录
        /// </summary>
        public bool HasRemit(int scpKey)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM SALES_CONT_REMIT WHERE SCR_SCP_KEY = @KEY", ref dt, Param("@KEY", scpKey));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 全部合同的审批状态与其最近的审批单 (审批对象 3 合同) 的状态 AU_STAT_CD
        /// </summary>
        public DataTable GetContracts()
        {
            DataTable dt = null;
            // The latest audit is the one with the highest AU_KEY for the contract; a contract
            // never submitted for audit still appears, with AU_STAT_CD NULL.
            database.LoadData(CommandType.Text, @"SELECT a.SC_NO, a.SC_AUDIT_STATUS, AU.AU_STAT_CD FROM SALES_CONTRACT a
 LEFT JOIN AUDIT AU ON AU.AU_KEY = (SELECT MAX(x.AU_KEY) FROM AUDIT x WHERE x.AU_REL_KEY = a.SC_NO AND x.AU_REL_TYP_CD = 3)", ref dt);
            return dt;
        }

        public int SetStatus(string contractNo, int status)
        {
            // Only SC_STATUS changes; the caller receives the result of ExecuteNonqueryWithParam
            // for this one UPDATE.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_CONTRACT SET SC_STATUS = @STATUS WHERE SC_NO = @SC_NO",
                Param("@STATUS", status), Param("@SC_NO", contractNo));
        }

        public int SetAuditStatus(string contractNo, int auditStatus)
        {
            // Kept apart from SC_STATUS; GetContracts reports this value next to the state of the
            // latest audit record.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_CONTRACT SET SC_AUDIT_STATUS = @STATUS WHERE SC_NO = @SC_NO",
                Param("@STATUS", auditStatus), Param("@SC_NO", contractNo));
        }

        /// <summary>
        /// 合同生效 (赢单)：状态 2，生效日期为今天
        /// </summary>
        public void Effect(string contractNo)
        {
            // DateTime.Now is the application server's local time, time of day included, not a
            // bare date.
            database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_CONTRACT SET SC_STATUS = 2, SC_EFFE_DT = @DT WHERE SC_NO = @SC_NO",
                Param("@DT", DateTime.Now), Param("@SC_NO", contractNo));
        }
    }
}
