/*
 * Stores and reads order check-flow rows, where each row asks one employee (CF_EMP_NO) to check
 * one order (CF_RLATION_KEY) that another employee submitted. Add creates a pending row.
 * ChangeFlowStatus or Update later records the outcome, the text and the check time. Both
 * GetCheckList overloads start from ListQuery, which adds the order, the creator and submitter
 * names and the REL flag. Each overload binds @EMP_NO once, and that single value serves both its
 * own filter and ListQuery's relation join. GetFlowModel maps one row back to the OrderCheckFlow
 * entity.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SalesBehavior;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 ORDER_CHECK_FLOW (订单的复核/审批流程)
    /// </summary>
    public class OrderCheckFlowDA
    {
        /// <summary>
        /// One SqlHelper from GetInstance, held in a static field and shared by every instance of
        /// this class.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        private const string ListQuery = @"SELECT CF.CF_KEY, CF.CF_CHECK_TYPE, CF.CF_RLATION_KEY, b.SO_ORDER_DT, b.SO_CUST_KEY, b.SO_CUST_NAME, b.SO_ORDER_STATUS,
 N'SalesBehavior_OrderStatus_' + CAST(b.SO_ORDER_STATUS AS nvarchar(10)) AS SO_ORDER_STATUS_lankey, CE.EMP_NAME AS CREATOR_NAME, SE.EMP_NAME AS SUBMIT_NAME,
 CASE WHEN cer.CER_EMP_NO IS NULL THEN 0 ELSE 1 END AS REL
 FROM ORDER_CHECK_FLOW CF INNER JOIN SALES_ORDER b ON b.SO_ORDER_NO = CF.CF_RLATION_KEY
 LEFT JOIN EMPLOYEE CE ON CE.EMP_EMP_NO = b.SO_CREATE_BY LEFT JOIN EMPLOYEE SE ON SE.EMP_EMP_NO = CF.CF_SUBMIT_EMP_NO
 LEFT JOIN CUST_EMP_REL cer ON cer.CER_CUST_KEY = b.SO_CUST_KEY AND cer.CER_EMP_NO = @EMP_NO ";

        public void Add(OrderCheckFlow model)
        {
            // CF_SUBMIT_DT comes from the database clock. CF_CHECK_DT is left unset until the flow
            // is checked. CF_REAUDIT_FG always starts at 0.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO ORDER_CHECK_FLOW (CF_CHECK_TYPE, CF_RLATION_KEY, CF_RLATION_TYPE, CF_EMP_NO,
 CF_SUBMIT_EMP_NO, CF_SUBMIT_DT, CF_CHECK_TEXT, CF_STATUS_CD, CF_REAUDIT_FG) VALUES (@CF_CHECK_TYPE, @CF_RLATION_KEY, @CF_RLATION_TYPE, @CF_EMP_NO,
 @CF_SUBMIT_EMP_NO, GETDATE(), @CF_CHECK_TEXT, @CF_STATUS_CD, 0)",
                Param("@CF_CHECK_TYPE", model.CF_CHECK_TYPE), Param("@CF_RLATION_KEY", model.CF_RLATION_KEY), Param("@CF_RLATION_TYPE", model.CF_RLATION_TYPE),
                Param("@CF_EMP_NO", model.CF_EMP_NO), Param("@CF_SUBMIT_EMP_NO", model.CF_SUBMIT_EMP_NO), Param("@CF_CHECK_TEXT", model.CF_CHECK_TEXT),
                Param("@CF_STATUS_CD", model.CF_STATUS_CD));
        }

        public void ChangeFlowStatus(string key, int status, string checkText)
        {
            // The string key goes through Method.FixToInt before binding. The check time is taken
            // from the database clock. The affected-row count is discarded, so an unknown key
            // updates nothing and gives no signal.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE ORDER_CHECK_FLOW SET CF_STATUS_CD = @STATUS, CF_CHECK_TEXT = @TEXT, CF_CHECK_DT = GETDATE()
 WHERE CF_KEY = @CF_KEY", Param("@STATUS", status), Param("@TEXT", checkText), Param("@CF_KEY", Method.FixToInt(key)));
        }

        /// <summary>
        /// 待 empNo 签核 (CF_STATUS_CD 0) 的该种类流程 (where 以 " and " 起首，订单别名 b)
        /// </summary>
        public DataTable GetCheckList(int checkType, string empNo, string where)
        {
            DataTable dt = null;
            // The where fragment comes after the fixed filters, so it must begin with " and " and
            // may use order columns through alias b. The newest flows come first (highest CF_KEY).
            database.LoadData(CommandType.Text, ListQuery + " WHERE CF.CF_STATUS_CD = 0 AND CF.CF_CHECK_TYPE = @TYPE AND CF.CF_EMP_NO = @EMP_NO " + where
                + " ORDER BY CF.CF_KEY DESC", ref dt, Param("@TYPE", checkType), Param("@EMP_NO", empNo));
            return dt;
        }

        /// <summary>
        /// empNo 已签核 (CF_STATUS_CD 1)、可再审核的流程
        /// </summary>
        public DataTable GetCheckList(string empNo)
        {
            DataTable dt = null;
            // Covers every check type, unlike the other overload, and allows no extra filter.
            database.LoadData(CommandType.Text, ListQuery + " WHERE CF.CF_STATUS_CD = 1 AND CF.CF_EMP_NO = @EMP_NO ORDER BY CF.CF_KEY DESC",
                ref dt, Param("@EMP_NO", empNo));
            return dt;
        }

        public OrderCheckFlow GetFlowModel(string key)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM ORDER_CHECK_FLOW WHERE CF_KEY = @CF_KEY", ref dt, Param("@CF_KEY", Method.FixToInt(key)));
            // Returns null when no row has that key.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            OrderCheckFlow model = new OrderCheckFlow();
            model.CF_KEY = Method.FixToInt(row["CF_KEY"]);
            model.CF_CHECK_TYPE = Method.FixToInt(row["CF_CHECK_TYPE"]);
            model.CF_RLATION_KEY = Method.FixToString(row["CF_RLATION_KEY"]);
            model.CF_RLATION_TYPE = Method.FixToString(row["CF_RLATION_TYPE"]);
            model.CF_EMP_NO = Method.FixToString(row["CF_EMP_NO"]);
            model.CF_SUBMIT_EMP_NO = Method.FixToString(row["CF_SUBMIT_EMP_NO"]);
            model.CF_CHECK_TEXT = Method.FixToString(row["CF_CHECK_TEXT"]);
            model.CF_CHECK_DT = Method.FixToDateTime(row["CF_CHECK_DT"]);
            model.CF_STATUS_CD = Method.FixToInt(row["CF_STATUS_CD"]);
            // A DBNull re-audit flag is read as false.
            model.CF_ReAuditFG = row["CF_REAUDIT_FG"] != DBNull.Value && Convert.ToBoolean(row["CF_REAUDIT_FG"]);
            return model;
        }

        public bool Update(OrderCheckFlow model)
        {
            // Unlike ChangeFlowStatus, the check time comes from the model rather than the
            // database clock. Returns true only when a row with CF_KEY was found.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE ORDER_CHECK_FLOW SET CF_CHECK_DT = @CF_CHECK_DT, CF_CHECK_TEXT = @CF_CHECK_TEXT,
 CF_STATUS_CD = @CF_STATUS_CD, CF_REAUDIT_FG = @CF_REAUDIT_FG WHERE CF_KEY = @CF_KEY",
                Param("@CF_CHECK_DT", model.CF_CHECK_DT), Param("@CF_CHECK_TEXT", model.CF_CHECK_TEXT), Param("@CF_STATUS_CD", model.CF_STATUS_CD),
                Param("@CF_REAUDIT_FG", model.CF_ReAuditFG), Param("@CF_KEY", model.CF_KEY)) > 0;
        }
    }
}
