/*
 * Maintains approval flows: FLOW rows, their ordered FLOW_PHASE rows, and each phase's auditors.
 * The auditors are stored in MULTI_SELECT under FLOWAUDIT, keyed by the phase key as text, and are
 * the same rows AuditDA reads to create pending approvals. Add and Update both end in AddPhases,
 * which writes phases and auditors from the entity's list. GetModel rebuilds the tree through
 * ToPhase. The rest lists flows and grants them to departments (FLOW_DEPT) and employees
 * (FLOW_USER).
 */
using System;
using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.Entities.SystemSetting;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAOFactory.FlowAudit
{
    /// <summary>
    /// 数据访问类 FLOW、FLOW_PHASE (审批流程及其节点；节点审批人在 MULTI_SELECT 'FLOWAUDIT')
    /// </summary>
    public class FlowDA
    {
        private const string AUDITOR_CLASS = "FLOWAUDIT";
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Returns the first cell of the first row. It is used only with COUNT and SCOPE_IDENTITY
        /// batches, which return one row; an empty result would throw on Rows[0].
        /// </summary>
        private static object Scalar(string sql, params object[] parameters)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, sql, out dt, parameters);
            return dt.Rows[0][0];
        }

        public bool Exists(string name, int type)
        {
            // Name and type together decide a duplicate, so the same name may exist under another
            // type.
            return Convert.ToInt32(Scalar("SELECT COUNT(1) FROM FLOW WHERE FLOW_NAME = @NAME AND FLOW_TYP_CD = @TYP",
                Param("@NAME", name), Param("@TYP", type))) > 0;
        }

        /// <summary>
        /// 流程是否已被审批单使用
        /// </summary>
        public bool IsInUse(int flowKey)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(1) FROM AUDIT WHERE AU_FLOW_KEY = @KEY", Param("@KEY", flowKey))) > 0;
        }

        public void Add(FLOW flow)
        {
            // SCOPE_IDENTITY in the same batch returns the key of this insert. FLOW_KEY must be
            // set before AddPhases, which writes it into every phase.
            flow.FLOW_KEY = Convert.ToInt32(Scalar(@"INSERT INTO FLOW (FLOW_NAME, FLOW_TYP_CD, FLOW_IS_VALID, FLOW_REMARK, FLOW_CREATE_BY, FLOW_CREATE_DT)
 VALUES (@NAME, @TYP, @VALID, @REMARK, @BY, GETDATE()); SELECT CAST(SCOPE_IDENTITY() AS int)",
                Param("@NAME", flow.FLOW_NAME), Param("@TYP", flow.FLOW_TYP_CD), Param("@VALID", flow.FLOW_IS_VALID),
                Param("@REMARK", flow.FLOW_REMARK), Param("@BY", flow.FLOW_CREATE_BY)));
            AddPhases(flow);
        }

        public void Update(FLOW flow)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE FLOW SET FLOW_NAME = @NAME, FLOW_TYP_CD = @TYP, FLOW_IS_VALID = @VALID,
 FLOW_REMARK = @REMARK, FLOW_UPDATE_BY = @BY, FLOW_UPDATE_DT = GETDATE() WHERE FLOW_KEY = @KEY",
                Param("@NAME", flow.FLOW_NAME), Param("@TYP", flow.FLOW_TYP_CD), Param("@VALID", flow.FLOW_IS_VALID),
                Param("@REMARK", flow.FLOW_REMARK), Param("@BY", flow.FLOW_UPDATE_BY), Param("@KEY", flow.FLOW_KEY));
            // Auditors are removed before the phases because they are found through FLOW_PHASE.
            // The phases are then deleted and inserted again, so each one gets a new FP_KEY.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"DELETE FROM MULTI_SELECT WHERE MS_RALATION_CLASS = @CLS
 AND MS_RALATION_KEY IN (SELECT CAST(FP_KEY AS nvarchar(50)) FROM FLOW_PHASE WHERE FP_FLOW_KEY = @KEY)",
                Param("@CLS", AUDITOR_CLASS), Param("@KEY", flow.FLOW_KEY));
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM FLOW_PHASE WHERE FP_FLOW_KEY = @KEY", Param("@KEY", flow.FLOW_KEY));
            AddPhases(flow);
        }

        private void AddPhases(FLOW flow)
        {
            // FP_SEQ is set to the list index, 0 to n - 1, overwriting any given value. The order
            // of FLOW_PHASES thus becomes the approval order that AuditDA follows by FP_SEQ.
            for (int i = 0; i < flow.FLOW_PHASES.Count; i++)
            {
                FLOW_PHASE phase = flow.FLOW_PHASES[i];
                phase.FP_FLOW_KEY = flow.FLOW_KEY;
                phase.FP_SEQ = i;
                // FP_KEY is held as text, the form in which the auditor rows store it in
                // MS_RALATION_KEY.
                phase.FP_KEY = Scalar(@"INSERT INTO FLOW_PHASE (FP_FLOW_KEY, FP_NM, FP_SEQ, FP_NEED_ALL_FG) VALUES (@FLOW, @NM, @SEQ, @ALL);
 SELECT CAST(SCOPE_IDENTITY() AS int)",
                    Param("@FLOW", flow.FLOW_KEY), Param("@NM", phase.FP_NM), Param("@SEQ", i), Param("@ALL", phase.FP_NEED_ALL_FG)).ToString();
                // A phase with a null auditor list is saved without auditors.
                if (phase.FLOW_AUDITOR == null) continue;
                foreach (MultiSelect auditor in phase.FLOW_AUDITOR)
                {
                    database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO MULTI_SELECT (MS_RALATION_CLASS, MS_RALATION_KEY, MS_SELECT_KEY, MS_SELECT_NM)
 VALUES (@CLS, @KEY, @SEL, @NM)", Param("@CLS", AUDITOR_CLASS), Param("@KEY", phase.FP_KEY), Param("@SEL", auditor.MS_SELECT_KEY), Param("@NM", auditor.MS_SELECT_NM));
                }
            }
        }

        public FLOW GetModel(int flowKey)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT * FROM FLOW WHERE FLOW_KEY = @KEY", out dt, Param("@KEY", flowKey));
            if (dt == null || dt.Rows.Count == 0) return null;
            DataRow dr = dt.Rows[0];
            FLOW flow = new FLOW();
            flow.FLOW_KEY = Convert.ToInt32(dr["FLOW_KEY"]);
            flow.FLOW_NAME = dr["FLOW_NAME"].ToString();
            flow.FLOW_TYP_CD = Convert.ToInt32(dr["FLOW_TYP_CD"]);
            flow.FLOW_IS_VALID = Convert.ToBoolean(dr["FLOW_IS_VALID"]);
            flow.FLOW_REMARK = dr["FLOW_REMARK"].ToString();
            flow.FLOW_CREATE_BY = dr["FLOW_CREATE_BY"].ToString();
            flow.FLOW_UPDATE_BY = dr["FLOW_UPDATE_BY"].ToString();
            // Phases come back in FP_SEQ order. ToPhase runs one more query per phase to load its
            // auditors.
            database.LoadData(CommandType.Text, "SELECT * FROM FLOW_PHASE WHERE FP_FLOW_KEY = @KEY ORDER BY FP_SEQ", out dt, Param("@KEY", flowKey));
            foreach (DataRow row in dt.Rows)
            {
                flow.FLOW_PHASES.Add(ToPhase(row));
            }
            return flow;
        }

        /// <summary>
        /// 流程的第一个节点 (FP_SEQ 最小)，没有节点时返回null
        /// </summary>
        public FLOW_PHASE GetFirstPhaseByFlowKey(int flowKey)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT TOP 1 * FROM FLOW_PHASE WHERE FP_FLOW_KEY = @KEY ORDER BY FP_SEQ", out dt, Param("@KEY", flowKey));
            return dt == null || dt.Rows.Count == 0 ? null : ToPhase(dt.Rows[0]);
        }

        public FLOW_PHASE GetPhaseModel(int phaseKey)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT * FROM FLOW_PHASE WHERE FP_KEY = @KEY", out dt, Param("@KEY", phaseKey));
            return dt == null || dt.Rows.Count == 0 ? null : ToPhase(dt.Rows[0]);
        }

        /// <summary>
        /// Builds a phase from its row and always gives it a non-null auditor list, which is empty
        /// when MULTI_SELECT has no rows for the phase key.
        /// </summary>
        private FLOW_PHASE ToPhase(DataRow dr)
        {
            FLOW_PHASE phase = new FLOW_PHASE();
            phase.FP_KEY = dr["FP_KEY"].ToString();
            phase.FP_FLOW_KEY = Convert.ToInt32(dr["FP_FLOW_KEY"]);
            phase.FP_NM = dr["FP_NM"].ToString();
            phase.FP_SEQ = Convert.ToInt32(dr["FP_SEQ"]);
            phase.FP_NEED_ALL_FG = Convert.ToBoolean(dr["FP_NEED_ALL_FG"]);
            phase.FLOW_AUDITOR = new List<MultiSelect>();
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT MS_SELECT_KEY, MS_SELECT_NM FROM MULTI_SELECT WHERE MS_RALATION_CLASS = @CLS AND MS_RALATION_KEY = @KEY",
                out dt, Param("@CLS", AUDITOR_CLASS), Param("@KEY", phase.FP_KEY));
            foreach (DataRow row in dt.Rows)
            {
                MultiSelect auditor = new MultiSelect();
                auditor.MS_SELECT_KEY = row["MS_SELECT_KEY"].ToString();
                auditor.MS_SELECT_NM = row["MS_SELECT_NM"].ToString();
                phase.FLOW_AUDITOR.Add(auditor);
            }
            return phase;
        }

        /// <summary>
        /// 一页流程 (pageIndex 从 1 起)；strWhere 以 " and ..." 接在条件后，rowsCount 为总数
        /// </summary>
        public DataTable GetList(int pageSize, int pageIndex, string strWhere, string field, string order, out int rowsCount)
        {
            DataTable dt;
            // strWhere goes after WHERE 1 = 1, and field and order go after ORDER BY as given. The
            // type name comes from CODE_DESCR FlowAudit_TYP_CD and the creator name from EMPLOYEE;
            // each is null when unmatched.
            database.LoadData(CommandType.Text, @"SELECT F.*, C.CDE_CODE_DESCR AS FLOW_TYP_NM, E.EMP_NAME AS FLOW_CREATOR_NM
 FROM FLOW F LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'FlowAudit_TYP_CD' AND C.CDE_CODE = CAST(F.FLOW_TYP_CD AS nvarchar(10))
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = F.FLOW_CREATE_BY WHERE 1 = 1 " + strWhere + " ORDER BY " + field + " " + order, out dt);
            // Same in-memory paging as AuditDA.Page: pageSize 20 and pageIndex 2 import rows 20 to
            // 39, while rowsCount keeps the full count.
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
        /// 某类别的有效流程 (FLOW_KEY, FLOW_NAME)，IS_USE 为该部门是否可用
        /// </summary>
        public DataTable GetFlowByType(int type, int deptId)
        {
            DataTable dt;
            // Every valid flow of the type is listed. IS_USE is 1 only when FLOW_DEPT grants the
            // flow to this department under the same type, so granted and ungranted flows come
            // back together.
            database.LoadData(CommandType.Text, @"SELECT F.FLOW_KEY, F.FLOW_NAME, CASE WHEN EXISTS (SELECT 1 FROM FLOW_DEPT D
 WHERE D.FD_DEPT_ID = @DEPT AND D.FD_FLOW_KEY = F.FLOW_KEY AND D.FD_TYP_CD = @TYP) THEN 1 ELSE 0 END AS IS_USE
 FROM FLOW F WHERE F.FLOW_TYP_CD = @TYP AND F.FLOW_IS_VALID = 1 ORDER BY F.FLOW_KEY", out dt, Param("@DEPT", deptId), Param("@TYP", type));
            return dt;
        }

        /// <summary>
        /// 某类别的有效流程 (FLOW_KEY, FLOW_NAME)，IS_USE 为该员工是否可用
        /// </summary>
        public DataTable GetFlowListByEmpAndType(int type, string empNo)
        {
            DataTable dt;
            // Same shape as GetFlowByType, with IS_USE taken from the employee's FLOW_USER rows.
            database.LoadData(CommandType.Text, @"SELECT F.FLOW_KEY, F.FLOW_NAME, CASE WHEN EXISTS (SELECT 1 FROM FLOW_USER U
 WHERE U.FU_EMP_NO = @EMP AND U.FU_FLOW_KEY = F.FLOW_KEY AND U.FU_TYP_CD = @TYP) THEN 1 ELSE 0 END AS IS_USE
 FROM FLOW F WHERE F.FLOW_TYP_CD = @TYP AND F.FLOW_IS_VALID = 1 ORDER BY F.FLOW_KEY", out dt, Param("@EMP", empNo), Param("@TYP", type));
            return dt;
        }

        /// <summary>
        /// 部门可用的流程 (各类别)，FU_EMP_NO 为给定的员工
        /// </summary>
        public List<FLOW_DEPT> GetFlowByDeptID(int deptId, string empNo)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT FD_DEPT_ID, FD_FLOW_KEY, FD_TYP_CD FROM FLOW_DEPT WHERE FD_DEPT_ID = @DEPT", out dt, Param("@DEPT", deptId));
            List<FLOW_DEPT> list = new List<FLOW_DEPT>();
            foreach (DataRow dr in dt.Rows)
            {
                // FU_EMP_NO is not read from the table; every item carries the empNo passed in.
                list.Add(new FLOW_DEPT { FD_DEPT_ID = deptId, FD_FLOW_KEY = Convert.ToInt32(dr["FD_FLOW_KEY"]), FD_TYP_CD = Convert.ToInt32(dr["FD_TYP_CD"]), FU_EMP_NO = empNo });
            }
            return list;
        }

        /// <summary>
        /// 逐个类别换掉部门的流程；UpdateSubDeptFg 时也换掉各下属部门的，UpdateUsersFg 时也换掉这些部门员工的
        /// </summary>
        public bool SetFlowsToDepartment(List<DeptFlowSetting> list)
        {
            foreach (DeptFlowSetting setting in list)
            {
                List<int> depts = new List<int>();
                depts.Add(setting.FD_DEPT_ID);
                if (setting.UpdateSubDeptFg)
                {
                    DataTable dt;
                    // Wrapping DEPT_PARENT_PATH in slashes and searching for /id/ matches whole
                    // path segments. Example: path 1/12/30 becomes /1/12/30/, which contains /12/,
                    // while ids 2 or 123 do not match.
                    database.LoadData(CommandType.Text, "SELECT DEPT_ID FROM DEPT WHERE N'/' + DEPT_PARENT_PATH + N'/' LIKE N'%/' + @DEPT + N'/%'",
                        out dt, Param("@DEPT", setting.FD_DEPT_ID.ToString()));
                    foreach (DataRow dr in dt.Rows)
                    {
                        depts.Add(Convert.ToInt32(dr["DEPT_ID"]));
                    }
                }
                foreach (int dept in depts)
                {
                    // The department's grants of this type are cleared before the new ones go in,
                    // so the list replaces them rather than adding to them. Other types are
                    // untouched.
                    database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM FLOW_DEPT WHERE FD_DEPT_ID = @DEPT AND FD_TYP_CD = @TYP",
                        Param("@DEPT", dept), Param("@TYP", setting.FD_TYP_CD));
                    if (setting.UpdateUsersFg)
                    {
                        // With UpdateUsersFg, the department's employees also lose their grants of
                        // this type. Below, they receive each department flow, so their own
                        // choices for this type are overwritten.
                        database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM FLOW_USER WHERE FU_TYP_CD = @TYP AND FU_EMP_NO IN (SELECT EMP_EMP_NO FROM EMPLOYEE WHERE EMP_DEPT_NO = @DEPT)",
                            Param("@DEPT", dept), Param("@TYP", setting.FD_TYP_CD));
                    }
                    // A null ListFlowDept leaves the department, and with UpdateUsersFg its
                    // employees, with no flow of this type.
                    if (setting.ListFlowDept == null) continue;
                    foreach (FLOW_DEPT fd in setting.ListFlowDept)
                    {
                        database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO FLOW_DEPT (FD_DEPT_ID, FD_FLOW_KEY, FD_TYP_CD) VALUES (@DEPT, @KEY, @TYP)",
                            Param("@DEPT", dept), Param("@KEY", fd.FD_FLOW_KEY), Param("@TYP", setting.FD_TYP_CD));
                        if (setting.UpdateUsersFg)
                        {
                            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO FLOW_USER (FU_EMP_NO, FU_FLOW_KEY, FU_TYP_CD)
 SELECT EMP_EMP_NO, @KEY, @TYP FROM EMPLOYEE WHERE EMP_DEPT_NO = @DEPT", Param("@DEPT", dept), Param("@KEY", fd.FD_FLOW_KEY), Param("@TYP", setting.FD_TYP_CD));
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 换掉员工的全部流程
        /// </summary>
        public bool SetFlowToUser(List<FLOW_DEPT> list, string empNo)
        {
            // All of the employee's grants, of every type, are deleted first, so an empty list
            // leaves none. The list's FD_DEPT_ID is not used.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM FLOW_USER WHERE FU_EMP_NO = @EMP", Param("@EMP", empNo));
            foreach (FLOW_DEPT fd in list)
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO FLOW_USER (FU_EMP_NO, FU_FLOW_KEY, FU_TYP_CD) VALUES (@EMP, @KEY, @TYP)",
                    Param("@EMP", empNo), Param("@KEY", fd.FD_FLOW_KEY), Param("@TYP", fd.FD_TYP_CD));
            }
            return true;
        }
    }
}
