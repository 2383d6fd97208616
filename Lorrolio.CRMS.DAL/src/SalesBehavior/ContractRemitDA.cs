/*
 * Stores contract remittances in SALES_CONT_REMIT and, on each add or update, may also write the
 * paid-off flag of the payment item the remittance belongs to. Add and Update first write the
 * remittance row and then call SetEndFlag, which touches SALES_CONT_PAY only when the model
 * carries a flag.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SalesBehavior;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 SALES_CONT_REMIT (合同回款记录)；付清标记记在所对的付款条项 (SALES_CONT_PAY.SCP_END_FG)
    /// </summary>
    public class ContractRemitDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 回款记录连同付款方式 (PAY_METHOD_DESCR) 与登记人姓名 (EMP_NAME)；strWhere 以 " AND " 起首
        /// </summary>
        public DataTable GetList(string strWhere)
        {
            DataTable dt = null;
            // strWhere is spliced between WHERE 1 = 1 and ORDER BY, so it must begin with " AND "
            // and may use the aliases r, m and e; rows come out by remit date, then key.
            database.LoadData(CommandType.Text, @"SELECT r.SCR_KEY, r.SCR_SC_NO, r.SCR_SCP_KEY, r.SCR_REMIT_DT, r.SCR_REMIT_AMT, r.SCR_PAY_METHOD,
 m.CDE_CODE_DESCR AS PAY_METHOD_DESCR, r.SCR_REMARK, r.SCR_CREATE_BY, e.EMP_NAME
 FROM SALES_CONT_REMIT r LEFT JOIN CODE_DESCR m ON m.CDE_INT_TYP_CD = N'PayMethod_CD' AND m.CDE_CODE_NUM = r.SCR_PAY_METHOD
 LEFT JOIN EMPLOYEE e ON e.EMP_EMP_NO = r.SCR_CREATE_BY WHERE 1 = 1 " + strWhere + " ORDER BY r.SCR_REMIT_DT, r.SCR_KEY", ref dt);
            return dt;
        }

        public ContractRemit GetModel(int key)
        {
            DataTable dt = null;
            // SCP_END_FG comes from the joined payment item, so it is null when that item is
            // missing or its flag is NULL. Several properties come from differently named columns:
            // SCP_KEY from SCR_SCP_KEY, SCP_PAY_METHOD from SCR_PAY_METHOD and SCR_EMP_NO from
            // SCR_CREATE_BY.
            database.LoadData(CommandType.Text, @"SELECT r.*, e.EMP_NAME, p.SCP_END_FG FROM SALES_CONT_REMIT r
 LEFT JOIN EMPLOYEE e ON e.EMP_EMP_NO = r.SCR_CREATE_BY LEFT JOIN SALES_CONT_PAY p ON p.SCP_KEY = r.SCR_SCP_KEY WHERE r.SCR_KEY = @KEY",
                ref dt, Param("@KEY", key));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow r = dt.Rows[0];
            ContractRemit m = new ContractRemit();
            m.SCR_KEY = Method.FixToInt(r["SCR_KEY"]);
            m.SCR_SC_NO = Method.FixToString(r["SCR_SC_NO"]);
            m.SCP_KEY = Method.FixToInt(r["SCR_SCP_KEY"]);
            m.SCR_SEQ = Method.FixToInt(r["SCR_SEQ"]);
            m.SCR_REMIT_DT = Method.FixToDateTime(r["SCR_REMIT_DT"]);
            m.SCR_REMIT_AMT = Method.FixToDec(r["SCR_REMIT_AMT"]);
            m.SCP_PAY_METHOD = Method.FixToInt(r["SCR_PAY_METHOD"]);
            m.SCR_REMARK = Method.FixToString(r["SCR_REMARK"]);
            m.SCP_End_Fg = r["SCP_END_FG"] == DBNull.Value ? (int?)null : Convert.ToInt32(r["SCP_END_FG"]);
            m.SCR_EMP_NO = Method.FixToString(r["SCR_CREATE_BY"]);
            m.SCR_EMP_NAME = Method.FixToString(r["EMP_NAME"]);
            return m;
        }

        /// <summary>
        /// 新增回款记录并记下付款条项的付清标记；返回写入的笔数
        /// </summary>
        public int Add(ContractRemit m)
        {
            // SCR_KEY is left to the database and SCR_CREATE_DT is set to the server's current
            // time; the returned count covers this insert only, not the flag update that follows.
            int n = database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO SALES_CONT_REMIT (SCR_SC_NO, SCR_SCP_KEY, SCR_SEQ, SCR_REMIT_DT,
 SCR_REMIT_AMT, SCR_PAY_METHOD, SCR_REMARK, SCR_CREATE_BY, SCR_CREATE_DT) VALUES (@SC_NO, @SCP, @SEQ, @DT, @AMT, @METHOD, @REMARK, @BY, @NOW)",
                Param("@SC_NO", m.SCR_SC_NO), Param("@SCP", m.SCP_KEY), Param("@SEQ", m.SCR_SEQ), Param("@DT", m.SCR_REMIT_DT),
                Param("@AMT", m.SCR_REMIT_AMT), Param("@METHOD", m.SCP_PAY_METHOD), Param("@REMARK", m.SCR_REMARK), Param("@BY", m.SCR_EMP_NO),
                Param("@NOW", DateTime.Now));
            SetEndFlag(m);
            return n;
        }

        public int Update(ContractRemit m)
        {
            // Contract number, payment item and sequence stay as inserted, while SCR_CREATE_BY is
            // overwritten with the model's SCR_EMP_NO.
            int n = database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE SALES_CONT_REMIT SET SCR_REMIT_DT = @DT, SCR_REMIT_AMT = @AMT,
 SCR_PAY_METHOD = @METHOD, SCR_REMARK = @REMARK, SCR_CREATE_BY = @BY WHERE SCR_KEY = @KEY",
                Param("@KEY", m.SCR_KEY), Param("@DT", m.SCR_REMIT_DT), Param("@AMT", m.SCR_REMIT_AMT), Param("@METHOD", m.SCP_PAY_METHOD),
                Param("@REMARK", m.SCR_REMARK), Param("@BY", m.SCR_EMP_NO));
            SetEndFlag(m);
            return n;
        }

        private void SetEndFlag(ContractRemit m)
        {
            // A null flag leaves the item's SCP_END_FG as it is; this update is a separate
            // statement, so the remittance is already saved if it fails.
            if (m.SCP_End_Fg != null)
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_CONT_PAY SET SCP_END_FG = @FG WHERE SCP_KEY = @SCP",
                    Param("@FG", m.SCP_End_Fg.Value), Param("@SCP", m.SCP_KEY));
            }
        }

        public int Delete(int key)
        {
            // The payment item's SCP_END_FG is not reset here.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_CONT_REMIT WHERE SCR_KEY = @KEY", Param("@KEY", key));
        }
    }
}
