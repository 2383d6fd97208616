/*
 * Drives the approval workflow over two tables. AUDIT holds one approval per document, and
 * AUDIT_DETAIL holds one row per approver per phase, with AD_STAT_CD 0 for pending, 2 for passed
 * and 3 for rejected. SubmitFlowToAudit opens an approval at the flow's first phase and gives each
 * auditor of that phase, read from MULTI_SELECT under FLOWAUDIT, a pending row. Audit records one
 * decision, then rejects, holds, advances or finishes the approval; ReAudit and CancelAudit roll
 * pending rows back. The list queries are paged in memory by Page.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAOFactory.FlowAudit
{
    /// <summary>
    /// 数据访问类 AUDIT、AUDIT_DETAIL (审批单及各审批人的审批)
    /// </summary>
    public class AuditDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 待我审批的单据 (我在当前节点上尚未审批)；strWhere 以 " and ..." 用 T2 (审批单与审批)、T3 (提单人) 接在条件后
        /// </summary>
        public DataTable GetMyAudittingList(string strWhere, int pageSize, int pageIndex, string field, string order, out int rowsCount)
        {
            DataTable dt;
            // T2 holds one row per pending detail at the approval's current phase, because the
            // join needs D.AD_FP_KEY = A.AU_FP_KEY and AD_STAT_CD 0. Restricting the list to one
            // approver is therefore left to strWhere, for example on T2.AD_EMP_NO. field and order
            // are placed after ORDER BY as given, and the whole result is loaded before Page cuts
            // out one page.
            database.LoadData(CommandType.Text, @"SELECT T2.*, T3.EMP_NAME, S.CDE_CODE_DESCR AS AU_STAT_NM, TY.CDE_CODE_DESCR AS AU_REL_TYP_NM FROM
 (SELECT A.*, D.AD_KEY, D.AD_EMP_NO, D.AD_STAT_CD, F.FLOW_TYP_CD, P.FP_NM FROM AUDIT A
  INNER JOIN AUDIT_DETAIL D ON D.AD_AU_KEY = A.AU_KEY AND D.AD_FP_KEY = A.AU_FP_KEY AND D.AD_STAT_CD = 0
  INNER JOIN FLOW F ON F.FLOW_KEY = A.AU_FLOW_KEY INNER JOIN FLOW_PHASE P ON P.FP_KEY = A.AU_FP_KEY) T2
 LEFT JOIN EMPLOYEE T3 ON T3.EMP_EMP_NO = T2.AU_CREATE_BY
 LEFT JOIN CODE_DESCR S ON S.CDE_INT_TYP_CD = N'FlowAudit_Audit_CD' AND S.CDE_CODE = CAST(T2.AU_STAT_CD AS nvarchar(10))
 LEFT JOIN CODE_DESCR TY ON TY.CDE_INT_TYP_CD = N'FlowAudit_TYP_CD' AND TY.CDE_CODE = CAST(T2.AU_REL_TYP_CD AS nvarchar(10))
 WHERE 1 = 1 " + strWhere + " ORDER BY " + field + " " + order, out dt);
            return Page(dt, pageSize, pageIndex, out rowsCount);
        }

        /// <summary>
        /// 我审核过的单据 (我在其某节点上已审批)；strWhere 同 GetMyAudittingList
        /// </summary>
        public DataTable GetMyAuditedList(string strWhere, int pageSize, int pageIndex, string field, string order, out int rowsCount)
        {
            DataTable dt;
            // DISTINCT on (AD_AU_KEY, AD_EMP_NO) over decided details gives an approver one row
            // per approval, even after deciding at several phases. Unlike the pending list,
            // FLOW_PHASE is LEFT JOINed here, so an approval without a matching current phase
            // still appears, with a null FP_NM.
            database.LoadData(CommandType.Text, @"SELECT T2.*, T3.EMP_NAME, S.CDE_CODE_DESCR AS AU_STAT_NM, TY.CDE_CODE_DESCR AS AU_REL_TYP_NM FROM
 (SELECT A.*, D.AD_EMP_NO, F.FLOW_TYP_CD, P.FP_NM FROM AUDIT A
  INNER JOIN (SELECT DISTINCT AD_AU_KEY, AD_EMP_NO FROM AUDIT_DETAIL WHERE AD_STAT_CD <> 0) D ON D.AD_AU_KEY = A.AU_KEY
  INNER JOIN FLOW F ON F.FLOW_KEY = A.AU_FLOW_KEY LEFT JOIN FLOW_PHASE P ON P.FP_KEY = A.AU_FP_KEY) T2
 LEFT JOIN EMPLOYEE T3 ON T3.EMP_EMP_NO = T2.AU_CREATE_BY
 LEFT JOIN CODE_DESCR S ON S.CDE_INT_TYP_CD = N'FlowAudit_Audit_CD' AND S.CDE_CODE = CAST(T2.AU_STAT_CD AS nvarchar(10))
 LEFT JOIN CODE_DESCR TY ON TY.CDE_INT_TYP_CD = N'FlowAudit_TYP_CD' AND TY.CDE_CODE = CAST(T2.AU_REL_TYP_CD AS nvarchar(10))
 WHERE 1 = 1 " + strWhere + " ORDER BY " + field + " " + order, out dt);
            return Page(dt, pageSize, pageIndex, out rowsCount);
        }

        /// <summary>
        /// 按主键取审批单，没有时返回null
        /// </summary>
        public Lorrolio.CRMS.Entities.FlowAudit.AUDIT GetAuditByKey(int auKey)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT AU_REL_KEY, AU_REL_TYP_CD, AU_STAT_CD, AU_CREATE_BY, AU_FP_KEY FROM AUDIT WHERE AU_KEY = @AU", out dt, Param("@AU", auKey));
            if (dt == null || dt.Rows.Count == 0) return null;
            Lorrolio.CRMS.Entities.FlowAudit.AUDIT model = new Lorrolio.CRMS.Entities.FlowAudit.AUDIT();
            model.AU_KEY = auKey;
            // AU_FLOW_KEY and the dates are not selected, so those members are not filled here.
            model.AU_FP_KEY = Method.FixToInt(dt.Rows[0]["AU_FP_KEY"]);
            model.AU_REL_KEY = Method.FixToString(dt.Rows[0]["AU_REL_KEY"]);
            model.AU_REL_TYP_CD = Method.FixToInt(dt.Rows[0]["AU_REL_TYP_CD"]);
            model.AU_STAT_CD = Method.FixToInt(dt.Rows[0]["AU_STAT_CD"]);
            model.AU_CREATE_BY = Method.FixToString(dt.Rows[0]["AU_CREATE_BY"]);
            return model;
        }

        /// <summary>
        /// 单据最近的审批单 (relType 为审批对象类型)，没有时返回null
        /// </summary>
        public Lorrolio.CRMS.Entities.FlowAudit.AUDIT GetAuditByRelKey(string relKey, int relType)
        {
            DataTable dt;
            // When a document has several approvals, the highest AU_KEY is taken as the latest,
            // and the full entity is then read by that key.
            database.LoadData(CommandType.Text, "SELECT TOP 1 AU_KEY FROM AUDIT WHERE AU_REL_KEY = @NO AND AU_REL_TYP_CD = @TYP ORDER BY AU_KEY DESC",
                out dt, Param("@NO", relKey), Param("@TYP", relType));
            if (dt == null || dt.Rows.Count == 0) return null;
            Lorrolio.CRMS.Entities.FlowAudit.AUDIT model = GetAuditByKey(Convert.ToInt32(dt.Rows[0][0]));
            model.AU_KEY = Convert.ToInt32(dt.Rows[0][0]);
            return model;
        }

        /// <summary>
        /// 员工可用的某类型有效流程 (FLOW_KEY、FLOW_NAME)：设给他本人 (FLOW_USER) 或他的部门的 (FLOW_DEPT)
        /// </summary>
        public DataTable GetMyFlowOfInUserByType(string empNo, int flowType)
        {
            DataTable dt;
            // A flow qualifies when it is valid, of the given type, and granted either directly in
            // FLOW_USER or to the employee's department in FLOW_DEPT, with the grant row matching
            // the type. An employee with no EMPLOYEE row can only match through FLOW_USER.
            database.LoadData(CommandType.Text, @"SELECT F.FLOW_KEY, F.FLOW_NAME FROM FLOW F WHERE F.FLOW_IS_VALID = 1 AND F.FLOW_TYP_CD = @TYP
 AND (EXISTS (SELECT 1 FROM FLOW_USER U WHERE U.FU_FLOW_KEY = F.FLOW_KEY AND U.FU_TYP_CD = @TYP AND U.FU_EMP_NO = @EMP)
  OR EXISTS (SELECT 1 FROM FLOW_DEPT D WHERE D.FD_FLOW_KEY = F.FLOW_KEY AND D.FD_TYP_CD = @TYP
  AND D.FD_DEPT_ID = (SELECT EMP_DEPT_NO FROM EMPLOYEE WHERE EMP_EMP_NO = @EMP)))
 ORDER BY F.FLOW_KEY", out dt, Param("@TYP", flowType), Param("@EMP", empNo));
            return dt;
        }

        /// <summary>
        /// 把单据提交到流程：新审批单在流程的第一个节点、审核中 (AU_STAT_CD 1)，该节点的审批人各有一笔待审；流程没有节点时不提交，返回false
        /// </summary>
        public bool SubmitFlowToAudit(int flowKey, string empNo, int relType, string relKey)
        {
            DataTable dt;
            // The first phase is the one with the lowest FP_SEQ. A flow with no phases returns
            // false before anything is written.
            database.LoadData(CommandType.Text, "SELECT TOP 1 FP_KEY FROM FLOW_PHASE WHERE FP_FLOW_KEY = @FLOW ORDER BY FP_SEQ", out dt, Param("@FLOW", flowKey));
            if (dt == null || dt.Rows.Count == 0) return false;
            int phaseKey = Convert.ToInt32(dt.Rows[0][0]);
            // Both inserts run in one batch. The detail insert finds the new approval as the
            // highest AU_KEY for this document and type, then adds one pending row per auditor of
            // the phase. A phase with no auditors therefore leaves the approval with no pending
            // rows.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO AUDIT (AU_REL_KEY, AU_REL_TYP_CD, AU_FLOW_KEY, AU_FP_KEY, AU_STAT_CD, AU_CREATE_BY, AU_CREATE_DT)
 VALUES (@NO, @TYP, @FLOW, @FP, 1, @EMP, GETDATE());
 INSERT INTO AUDIT_DETAIL (AD_AU_KEY, AD_FP_KEY, AD_EMP_NO, AD_STAT_CD)
 SELECT (SELECT MAX(AU_KEY) FROM AUDIT WHERE AU_REL_KEY = @NO AND AU_REL_TYP_CD = @TYP), @FP, MS_SELECT_KEY, 0 FROM MULTI_SELECT
 WHERE MS_RALATION_CLASS = N'FLOWAUDIT' AND MS_RALATION_KEY = CAST(@FP AS nvarchar(50))",
                Param("@NO", relKey), Param("@TYP", relType), Param("@FLOW", flowKey), Param("@FP", phaseKey), Param("@EMP", empNo));
            return true;
        }

        /// <summary>
        /// 删除单据的审批单及其审批
        /// </summary>
        public void DeleteAudit(string relKey, int relType)
        {
            // Details are deleted first because they are located through the AUDIT rows. Deleting
            // AUDIT first would leave the subquery empty and the details in place.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"DELETE FROM AUDIT_DETAIL WHERE AD_AU_KEY IN (SELECT AU_KEY FROM AUDIT WHERE AU_REL_KEY = @NO AND AU_REL_TYP_CD = @TYP);
 DELETE FROM AUDIT WHERE AU_REL_KEY = @NO AND AU_REL_TYP_CD = @TYP", Param("@NO", relKey), Param("@TYP", relType));
        }

        /// <summary>
        /// 费用审核中 (SCS_AUDIT_STATUS 2) 时按其审批单的状态 (AU_STAT_CD：2 通过，3 未通过) 改其审批状态 (FlowStatus：1 通过，3 未通过)
        /// </summary>
        public void SetFeeAuditStatus(string costKey, int auditStatus)
        {
            // Maps the approval status to the fee status: 2 gives 1, 3 gives 3, and any other
            // value gives 2. The row is updated whatever its current SCS_AUDIT_STATUS.
            int status = auditStatus == 2 ? 1 : auditStatus == 3 ? 3 : 2;
            database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_COSTS SET SCS_AUDIT_STATUS = @STATUS WHERE SCS_KEY = @KEY",
                Param("@STATUS", status), Param("@KEY", costKey));
        }

        /// <summary>
        /// 撤销审批：审批单上尚待审核的审批撤去
        /// </summary>
        public void CancelAudit(int auKey)
        {
            // Only pending rows are removed; decided rows and AU_STAT_CD stay as they are.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM AUDIT_DETAIL WHERE AD_AU_KEY = @AU AND AD_STAT_CD = 0", Param("@AU", auKey));
        }

        /// <summary>
        /// 该员工在此审批单上是否有审核通过 (AD_STAT_CD 2) 的审批
        /// </summary>
        public bool GetEmpAuditStatusIsPass(int auKey, string empNo)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM AUDIT_DETAIL WHERE AD_AU_KEY = @AU AND AD_EMP_NO = @EMP AND AD_STAT_CD = 2",
                out dt, Param("@AU", auKey), Param("@EMP", empNo));
            // COUNT always returns exactly one row, so Rows[0] exists.
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 重提审核：审批单回到该员工最近通过的节点，其后节点的待审撤去，该员工在此节点的审批回到待审并记下备注
        /// </summary>
        public void ReAudit(int auKey, string empNo, string remark)
        {
            // The three statements must run in this order. First, AU_FP_KEY moves to the phase of
            // the employee's latest pass (latest AD_AUDIT_DT). Next, every pending row of the
            // approval is dropped. The last statement then reads the moved AU_FP_KEY, so only the
            // employee's row at that phase returns to 0. AU_STAT_CD is not touched.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE AUDIT SET AU_FP_KEY = (SELECT TOP 1 AD_FP_KEY FROM AUDIT_DETAIL WHERE AD_AU_KEY = @AU AND AD_EMP_NO = @EMP AND AD_STAT_CD = 2 ORDER BY AD_AUDIT_DT DESC) WHERE AU_KEY = @AU;
 DELETE FROM AUDIT_DETAIL WHERE AD_AU_KEY = @AU AND AD_STAT_CD = 0;
 UPDATE AUDIT_DETAIL SET AD_STAT_CD = 0, AD_REMARK = @REMARK, AD_AUDIT_DT = GETDATE() WHERE AD_AU_KEY = @AU AND AD_EMP_NO = @EMP AND AD_FP_KEY = (SELECT AU_FP_KEY FROM AUDIT WHERE AU_KEY = @AU)",
                Param("@AU", auKey), Param("@EMP", empNo), Param("@REMARK", remark));
        }

        /// <summary>
        /// 审批人审批其待审 (adKey)：记下结果 (auditStatus：2 通过，3 未通过) 与备注。未通过时审批单未通过 (AU_STAT_CD 3)，其余待审撤去；
        /// 通过时，节点须全部审批人通过而尚有待审的，审批单留在此节点；否则此节点其余待审撤去，审批单到下一节点 (其审批人各一笔待审)，
        /// 没有下一节点时审批通过 (AU_STAT_CD 2)。返回审批单；这笔待审不在审批单当前节点上时返回null
        /// </summary>
        public Lorrolio.CRMS.Entities.FlowAudit.AUDIT Audit(int adKey, int auditStatus, string remark)
        {
            DataTable dt;
            // The joins and AD_STAT_CD 0 keep only a pending row at the approval's current phase.
            // A decided row, or one left on another phase, returns null before any write.
            database.LoadData(CommandType.Text, @"SELECT D.AD_AU_KEY, D.AD_FP_KEY, P.FP_FLOW_KEY, P.FP_SEQ, P.FP_NEED_ALL_FG FROM AUDIT_DETAIL D
 INNER JOIN AUDIT A ON A.AU_KEY = D.AD_AU_KEY AND A.AU_FP_KEY = D.AD_FP_KEY INNER JOIN FLOW_PHASE P ON P.FP_KEY = D.AD_FP_KEY
 WHERE D.AD_KEY = @AD AND D.AD_STAT_CD = 0", out dt, Param("@AD", adKey));
            if (dt == null || dt.Rows.Count == 0) return null;
            int auKey = Convert.ToInt32(dt.Rows[0]["AD_AU_KEY"]);
            int phaseKey = Convert.ToInt32(dt.Rows[0]["AD_FP_KEY"]);
            // The decision is written before the pending count below, so this row is no longer
            // counted as pending.
            database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE AUDIT_DETAIL SET AD_STAT_CD = @STAT, AD_REMARK = @REMARK, AD_AUDIT_DT = GETDATE() WHERE AD_KEY = @AD",
                Param("@STAT", auditStatus), Param("@REMARK", remark), Param("@AD", adKey));
            // A rejection ends the approval at once (AU_STAT_CD 3) and clears every pending row on
            // any phase. Any auditStatus other than 3 takes the pass branch.
            if (auditStatus == 3)
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE AUDIT SET AU_STAT_CD = 3 WHERE AU_KEY = @AU; DELETE FROM AUDIT_DETAIL WHERE AD_AU_KEY = @AU AND AD_STAT_CD = 0",
                    Param("@AU", auKey));
            }
            else
            {
                DataTable pending;
                database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM AUDIT_DETAIL WHERE AD_AU_KEY = @AU AND AD_FP_KEY = @FP AND AD_STAT_CD = 0",
                    out pending, Param("@AU", auKey), Param("@FP", phaseKey));
                // The phase is done when it does not need all approvers, or when none are still
                // pending. Example: with FP_NEED_ALL_FG set and three approvers, the first pass
                // leaves a count of 2 and the approval stays; the third leaves 0 and it moves on.
                if (!Convert.ToBoolean(dt.Rows[0]["FP_NEED_ALL_FG"]) || Convert.ToInt32(pending.Rows[0][0]) == 0)
                {
                    // Dropping the remaining pending rows of this phase is what closes a phase
                    // where one pass suffices.
                    database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM AUDIT_DETAIL WHERE AD_AU_KEY = @AU AND AD_FP_KEY = @FP AND AD_STAT_CD = 0",
                        Param("@AU", auKey), Param("@FP", phaseKey));
                    DataTable next;
                    // The next phase is the lowest FP_SEQ above the current one in the same flow,
                    // so gaps in the sequence are skipped.
                    database.LoadData(CommandType.Text, "SELECT TOP 1 FP_KEY FROM FLOW_PHASE WHERE FP_FLOW_KEY = @FLOW AND FP_SEQ > @SEQ ORDER BY FP_SEQ",
                        out next, Param("@FLOW", Convert.ToInt32(dt.Rows[0]["FP_FLOW_KEY"])), Param("@SEQ", Convert.ToInt32(dt.Rows[0]["FP_SEQ"])));
                    if (next == null || next.Rows.Count == 0)
                    {
                        // With no later phase, the approval has passed (AU_STAT_CD 2).
                        database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE AUDIT SET AU_STAT_CD = 2 WHERE AU_KEY = @AU", Param("@AU", auKey));
                    }
                    else
                    {
                        // Moves the approval to the next phase and gives each of its auditors a
                        // pending row, as SubmitFlowToAudit does for the first phase.
                        database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE AUDIT SET AU_FP_KEY = @FP WHERE AU_KEY = @AU;
 INSERT INTO AUDIT_DETAIL (AD_AU_KEY, AD_FP_KEY, AD_EMP_NO, AD_STAT_CD)
 SELECT @AU, @FP, MS_SELECT_KEY, 0 FROM MULTI_SELECT WHERE MS_RALATION_CLASS = N'FLOWAUDIT' AND MS_RALATION_KEY = CAST(@FP AS nvarchar(50))",
                            Param("@AU", auKey), Param("@FP", Convert.ToInt32(next.Rows[0][0])));
                    }
                }
            }
            return GetAuditByKey(auKey);
        }

        /// <summary>
        /// 审批人的一笔审批 (AD_KEY)：AD_AU_KEY、AD_FP_KEY、AD_EMP_NO、AD_STAT_CD；没有时返回null
        /// </summary>
        public DataRow GetAuditDetail(int adKey)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT AD_AU_KEY, AD_FP_KEY, AD_EMP_NO, AD_STAT_CD FROM AUDIT_DETAIL WHERE AD_KEY = @AD", out dt, Param("@AD", adKey));
            return dt == null || dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        /// <summary>
        /// Cuts one page from a fully loaded table. rowsCount is the total, and Clone copies only
        /// the columns. Example: pageSize 10 and pageIndex 3 give start 20 and rows 20 to 29.
        /// pageIndex 0 and 1 both give the first page, and a start past the end gives an empty
        /// page.
        /// </summary>
        private static DataTable Page(DataTable dt, int pageSize, int pageIndex, out int rowsCount)
        {
            rowsCount = dt.Rows.Count;
            DataTable page = dt.Clone();
            int start = Math.Max(pageIndex - 1, 0) * pageSize;
            for (int i = start; i < dt.Rows.Count && i < start + pageSize; i++)
            {
                page.ImportRow(dt.Rows[i]);
            }
            return page;
        }

        /// <summary>
        /// 一张单据的审批记录 (auId 为 0 时取该单据最近的审批单)；单据没有审批单时为 null
        /// </summary>
        public DataTable GetAuditRecords(int auId, string relKey, int relType)
        {
            DataTable dt;
            // @AU = 0 turns the key test off, so the latest approval of the document is taken. A
            // non-zero auId must also belong to this document and type, or the method returns
            // null.
            database.LoadData(CommandType.Text, @"SELECT TOP 1 AU_KEY FROM AUDIT WHERE AU_REL_KEY = @NO AND AU_REL_TYP_CD = @TYP AND (@AU = 0 OR AU_KEY = @AU)
 ORDER BY AU_KEY DESC", out dt, Param("@NO", relKey), Param("@TYP", relType), Param("@AU", auId));
            if (dt == null || dt.Rows.Count == 0) return null;
            // Only decided rows are listed, ordered by AD_AUDIT_DT, so pending approvers do not
            // appear.
            database.LoadData(CommandType.Text, @"SELECT D.AD_KEY, P.FP_NM, E.EMP_NAME, S.CDE_CODE_DESCR AS AD_STAT_NM, D.AD_REMARK, D.AD_AUDIT_DT
 FROM AUDIT_DETAIL D INNER JOIN FLOW_PHASE P ON P.FP_KEY = D.AD_FP_KEY LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = D.AD_EMP_NO
 LEFT JOIN CODE_DESCR S ON S.CDE_INT_TYP_CD = N'FlowAudit_Audit_CD' AND S.CDE_CODE = CAST(D.AD_STAT_CD AS nvarchar(10))
 WHERE D.AD_AU_KEY = @AU AND D.AD_STAT_CD <> 0 ORDER BY D.AD_AUDIT_DT", out dt, Param("@AU", Convert.ToInt32(dt.Rows[0][0])));
            return dt;
        }

        /// <summary>
        /// 一次审批的附件 (ATTACHMENT，AT_TYPE 为 Other，AT_RELATION_KEY 为 AD_KEY)
        /// </summary>
        public DataTable GetAuditAttachment(int adKey)
        {
            DataTable dt;
            // AT_RELATION_KEY is matched against the detail key as text, under the Other
            // attachment type.
            database.LoadData(CommandType.Text, "SELECT AT_ID, AT_FILE_NAME, AT_FILE_URL FROM ATTACHMENT WHERE AT_TYPE = @TYPE AND AT_RELATION_KEY = @KEY",
                out dt, Param("@TYPE", (int)ConstantEnum.AttachMementType.Other), Param("@KEY", adKey.ToString()));
            return dt;
        }
}
}
