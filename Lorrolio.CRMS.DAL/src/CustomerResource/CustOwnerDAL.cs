/*
 * Manages which employees are responsible for a customer through CUST_EMP_REL and keeps
 * CUST.CUS_EMP_ID, the customer's single main owner, in step with it. AddCustOwner fills
 * CUS_EMP_ID only when it is empty, and DeleteCustOwner hands it to the lowest remaining employee
 * number or to NULL. Both send one batch. The list and count queries read the same relation,
 * joined to EMPLOYEE for names and to CODE_DESCR for relation labels. Delete removes a relation
 * without touching CUST, and ExistsOpenOpportunity reads SALES_REFERRL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_EMP_REL (客户与负责员工)
    /// </summary>
    public class CustOwnerDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 客户的负责员工 (CER_EMP_NO, CER_EMP_NAME)
        /// </summary>
        public DataTable GetCustOwnerEmpInfoList(string custKey)
        {
            // The INNER JOIN leaves out relations whose employee has no EMPLOYEE row.
            string sql = @"SELECT R.CER_EMP_NO, E.EMP_NAME AS CER_EMP_NAME FROM CUST_EMP_REL R
 INNER JOIN EMPLOYEE E ON E.EMP_EMP_NO = R.CER_EMP_NO WHERE R.CER_CUST_KEY = @CER_CUST_KEY ORDER BY R.CER_EMP_NO";
            SqlParameter[] pms = { new SqlParameter("@CER_CUST_KEY", SqlDbType.NVarChar, 20) };
            // A null custKey is sent as DBNull, which equals nothing under SQL null rules, so the
            // table comes back with no rows.
            pms[0].Value = (object)custKey ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }

        /// <summary>
        /// 客户与员工的负责关系；没有时返回null
        /// </summary>
        public DataTable GetCustOwner(string custKey, string empNo)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, @"SELECT R.*, E.EMP_NAME AS CER_EMP_NAME FROM CUST_EMP_REL R LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = R.CER_EMP_NO
 WHERE R.CER_CUST_KEY = @CER_CUST_KEY AND R.CER_EMP_NO = @CER_EMP_NO", out dt,
                SqlHelperExtensions.Param("@CER_CUST_KEY", custKey), SqlHelperExtensions.Param("@CER_EMP_NO", empNo));
            return dt;
        }

        /// <summary>
        /// 加一位负责人；客户还没有负责人 (CUS_EMP_ID) 时，他成为负责人
        /// </summary>
        public int AddCustOwner(string custKey, string empNo, int relCd, string maintBy)
        {
            // Both statements share @NOW, so the relation and the assignment carry the same time.
            // The UPDATE only touches a customer whose CUS_EMP_ID is null or blank, so an existing
            // main owner is never replaced. Example: for a customer with no owner both statements
            // change a row; otherwise only the INSERT does.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO CUST_EMP_REL (CER_CUST_KEY, CER_EMP_NO, CER_REL_CD, CER_LST_MAINT_BY, CER_LST_MAINT_DT)
 VALUES (@CER_CUST_KEY, @CER_EMP_NO, @CER_REL_CD, @CER_LST_MAINT_BY, @NOW);
 UPDATE CUST SET CUS_EMP_ID = @CER_EMP_NO, CUS_ASSIGN_DT = @NOW WHERE CUST_KEY = @CER_CUST_KEY AND (CUS_EMP_ID IS NULL OR CUS_EMP_ID = '')",
                SqlHelperExtensions.Param("@CER_CUST_KEY", custKey), SqlHelperExtensions.Param("@CER_EMP_NO", empNo), SqlHelperExtensions.Param("@CER_REL_CD", relCd),
                SqlHelperExtensions.Param("@CER_LST_MAINT_BY", maintBy), SqlHelperExtensions.Param("@NOW", DateTime.Now));
        }

        /// <summary>
        /// 员工负责的客户数
        /// </summary>
        public int GetCustCountOfEmp(string empNo)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT COUNT(*) FROM CUST_EMP_REL WHERE CER_EMP_NO = @CER_EMP_NO", out dt, SqlHelperExtensions.Param("@CER_EMP_NO", empNo));
            // COUNT(*) always yields exactly one row, so Rows[0] exists; 0 means the employee is
            // related to no customers.
            return Method.FixToInt(dt.Rows[0][0]);
        }

        /// <summary>
        /// 客户的负责人数 (没有负责人的客户是公共客户)
        /// </summary>
        public int GetOwnerCount(string custKey)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT COUNT(*) FROM CUST_EMP_REL WHERE CER_CUST_KEY = @CER_CUST_KEY", out dt, SqlHelperExtensions.Param("@CER_CUST_KEY", custKey));
            // 0 means no relation rows, which makes it a public customer.
            return Method.FixToInt(dt.Rows[0][0]);
        }

        /// <summary>
        /// 员工不再负责客户；他是客户的负责人 (CUS_EMP_ID) 时，由其余负责人中的一位接替，没有时清空
        /// </summary>
        public int DeleteCustOwner(string custKey, string empNo)
        {
            // The DELETE runs first, so the subquery sees only the remaining owners. Example: with
            // owners E02, E05 and E09 and CUS_EMP_ID E05, removing E05 sets it to E02. Removing
            // the last owner makes MIN return NULL. When the removed employee is not the main
            // owner, CUST is left unchanged.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"DELETE FROM CUST_EMP_REL WHERE CER_CUST_KEY = @CER_CUST_KEY AND CER_EMP_NO = @CER_EMP_NO;
 UPDATE CUST SET CUS_EMP_ID = (SELECT MIN(CER_EMP_NO) FROM CUST_EMP_REL WHERE CER_CUST_KEY = @CER_CUST_KEY) WHERE CUST_KEY = @CER_CUST_KEY AND CUS_EMP_ID = @CER_EMP_NO",
                SqlHelperExtensions.Param("@CER_CUST_KEY", custKey), SqlHelperExtensions.Param("@CER_EMP_NO", empNo));
        }

        /// <summary>
        /// 客户的负责员工与关系类型 (CER_CUST_KEY, CER_EMP_NO, CER_EMP_NAME, CER_REL_CD, CER_REL_NAME)
        /// </summary>
        public DataTable GetCustOwnerList(string custKey)
        {
            // CER_REL_CD is cast to text to match CDE_CODE under type CER_REL_CD. The LEFT JOIN
            // keeps rows that have no label, with CER_REL_NAME null. Rows are sorted by relation
            // code, then by employee number.
            string sql = @"SELECT R.CER_CUST_KEY, R.CER_EMP_NO, E.EMP_NAME AS CER_EMP_NAME, R.CER_REL_CD, C.CDE_CODE_DESCR AS CER_REL_NAME FROM CUST_EMP_REL R
 INNER JOIN EMPLOYEE E ON E.EMP_EMP_NO = R.CER_EMP_NO
 LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'CER_REL_CD' AND C.CDE_CODE = CAST(R.CER_REL_CD AS nvarchar(10))
 WHERE R.CER_CUST_KEY = @CER_CUST_KEY ORDER BY R.CER_REL_CD, R.CER_EMP_NO";
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CER_CUST_KEY", custKey));
            return dt;
        }
        /// <summary>
        /// 删除客户负责人
        /// </summary>
        public int Delete(string custKey, string empNo)
        {
            // Only the relation row is removed; unlike DeleteCustOwner, this leaves
            // CUST.CUS_EMP_ID as it is.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CUST_EMP_REL WHERE CER_CUST_KEY = @CUST AND CER_EMP_NO = @EMP",
                SqlHelperExtensions.Param("@CUST", custKey), SqlHelperExtensions.Param("@EMP", empNo));
        }
        /// <summary>
        /// 员工在该客户上是否有进行中的销售机会 (SALES_REFERRL，SRF_STATUS 0)
        /// </summary>
        public bool ExistsOpenOpportunity(string custKey, string empNo)
        {
            DataTable dt = null;
            // The employee matches when named in either SRF_EMP_NO or SRF_EMP_ID, and only rows
            // with SRF_STATUS 0 are counted.
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM SALES_REFERRL WHERE SRF_CUST_KEY = @CUST AND (SRF_EMP_NO = @EMP OR SRF_EMP_ID = @EMP) AND SRF_STATUS = 0", ref dt,
                SqlHelperExtensions.Param("@CUST", custKey), SqlHelperExtensions.Param("@EMP", empNo));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    }
}
