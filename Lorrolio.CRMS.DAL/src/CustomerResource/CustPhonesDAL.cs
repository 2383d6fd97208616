/*
 * Reads and writes CUST_PHONES, the extra phone numbers kept for a customer, through one shared
 * SqlHelper. GetModel and Add move single rows to and from CustPhones objects. GetList returns a
 * customer's phones with their type name looked up in CODE_DESCR. CheckPhoneExists tests a
 * caller's duplicate condition while skipping the row being edited. Add writes the new identity
 * back into the object it was given, so the caller can then Update or Delete that object by
 * CPH_KEY.
 */
using System;
using Lorrolio.CRMS.Entities.CustomerResource;
using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_PHONES (客户其他电话)
    /// </summary>
    public class CustPhonesDAL
    {
        /// <summary>
        /// One SqlHelper is shared by every instance of this class, and all queries below go
        /// through it.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 除编号为 key 的记录外，是否有符合条件的记录；strWhere 为调用方拼好的条件 (如 " AND ...")
        /// </summary>
        public bool CheckPhoneExists(int key, string strWhere)
        {
            // CPH_KEY <> @CPH_KEY leaves the record itself out of the count, so an edited phone
            // never matches its own row. strWhere is appended after this condition, so it must be
            // empty or start with AND.
            string sql = "SELECT COUNT(1) FROM CUST_PHONES WHERE CPH_KEY <> @CPH_KEY " + strWhere;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CPH_KEY", key));
            // COUNT(1) always yields one row, so the result is true only when at least one other
            // row meets the condition.
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    
        /// <summary>
        /// 按编号取一条电话，没有时返回null
        /// </summary>
        public CustPhones GetModel(int key)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM CUST_PHONES WHERE CPH_KEY = @KEY", ref dt, SqlHelperExtensions.Param("@KEY", key));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            CustPhones m = new CustPhones();
            m.CPH_KEY = Convert.ToInt32(dr["CPH_KEY"]);
            m.CPH_CUST_KEY = dr["CPH_CUST_KEY"].ToString();
            // The type is read from column CPH_TYP_CD through Method.FixToInt, while the key above
            // uses Convert.ToInt32.
            m.CPH_PHONE_TYP_CD = Method.FixToInt(dr["CPH_TYP_CD"]);
            m.CPH_PHONE_CNTRY = dr["CPH_PHONE_CNTRY"].ToString();
            m.CPH_PHONE_AREA_CD = dr["CPH_PHONE_AREA_CD"].ToString();
            m.CPH_PHONE_NO = dr["CPH_PHONE_NO"].ToString();
            m.CPH_PHONE_EXT = dr["CPH_PHONE_EXT"].ToString();
            m.CPH_CREATE_BY = dr["CPH_CREATE_BY"].ToString();
            m.CPH_LST_MAINT_BY = dr["CPH_LST_MAINT_BY"].ToString();
            return m;
        }

        /// <summary>
        /// 增加一条电话，成功后 CPH_KEY 为新编号
        /// </summary>
        public bool Add(CustPhones m)
        {
            DataTable dt = null;
            // The INSERT and SELECT SCOPE_IDENTITY() run as one batch, so the value returned is
            // the identity this insert created. @DT is bound once, from CPH_LST_MAINT_DT, and
            // fills both the create date and the last-maintained date.
            database.LoadData(CommandType.Text,
                "INSERT INTO CUST_PHONES (CPH_CUST_KEY, CPH_TYP_CD, CPH_PHONE_CNTRY, CPH_PHONE_AREA_CD, CPH_PHONE_NO, CPH_PHONE_EXT, CPH_CREATE_BY, CPH_CREATE_DT, CPH_LST_MAINT_BY, CPH_LST_MAINT_DT)"
                + " VALUES (@CUST_KEY, @TYP, @CNTRY, @AREA, @NO, @EXT, @CREATE_BY, @DT, @MAINT_BY, @DT); SELECT SCOPE_IDENTITY()", ref dt,
                SqlHelperExtensions.Param("@CUST_KEY", m.CPH_CUST_KEY), SqlHelperExtensions.Param("@TYP", m.CPH_PHONE_TYP_CD),
                SqlHelperExtensions.Param("@CNTRY", m.CPH_PHONE_CNTRY), SqlHelperExtensions.Param("@AREA", m.CPH_PHONE_AREA_CD),
                SqlHelperExtensions.Param("@NO", m.CPH_PHONE_NO), SqlHelperExtensions.Param("@EXT", m.CPH_PHONE_EXT),
                SqlHelperExtensions.Param("@CREATE_BY", m.CPH_CREATE_BY), SqlHelperExtensions.Param("@MAINT_BY", m.CPH_LST_MAINT_BY),
                SqlHelperExtensions.Param("@DT", m.CPH_LST_MAINT_DT));
            // A missing row or a NULL identity means no key was produced, so the call reports
            // failure and leaves CPH_KEY unchanged.
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] == DBNull.Value)
            {
                return false;
            }
            m.CPH_KEY = Convert.ToInt32(dt.Rows[0][0]);
            return true;
        }

        /// <summary>
        /// 更新一条电话
        /// </summary>
        public bool Update(CustPhones m)
        {
            // Only the type, the number parts and the maintainer fields change; the customer and
            // creation fields stay as stored. Returns false when no row has m.CPH_KEY.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE CUST_PHONES SET CPH_TYP_CD = @TYP, CPH_PHONE_CNTRY = @CNTRY, CPH_PHONE_AREA_CD = @AREA, CPH_PHONE_NO = @NO, CPH_PHONE_EXT = @EXT, CPH_LST_MAINT_BY = @MAINT_BY, CPH_LST_MAINT_DT = @DT WHERE CPH_KEY = @KEY",
                SqlHelperExtensions.Param("@TYP", m.CPH_PHONE_TYP_CD), SqlHelperExtensions.Param("@CNTRY", m.CPH_PHONE_CNTRY),
                SqlHelperExtensions.Param("@AREA", m.CPH_PHONE_AREA_CD), SqlHelperExtensions.Param("@NO", m.CPH_PHONE_NO),
                SqlHelperExtensions.Param("@EXT", m.CPH_PHONE_EXT), SqlHelperExtensions.Param("@MAINT_BY", m.CPH_LST_MAINT_BY),
                SqlHelperExtensions.Param("@DT", m.CPH_LST_MAINT_DT), SqlHelperExtensions.Param("@KEY", m.CPH_KEY)) > 0;
        }

        /// <summary>
        /// 客户 的电话，带电话类型名称 (TEL_TYPE_NAME，字典 CUS_PHONE_TYP_CD)
        /// </summary>
        public DataTable GetList(string key)
        {
            DataTable dt = null;
            // The LEFT JOIN keeps phones whose type has no dictionary entry, with TEL_TYPE_NAME
            // null. The int type is cast to text to compare with CDE_CODE, so type 2 matches code
            // '2'. Rows come in ascending key order.
            database.LoadData(CommandType.Text,
                "SELECT p.*, d.CDE_CODE_DESCR AS TEL_TYPE_NAME FROM CUST_PHONES p LEFT JOIN CODE_DESCR d ON d.CDE_INT_TYP_CD = N'CUS_PHONE_TYP_CD' AND d.CDE_CODE = CAST(p.CPH_TYP_CD AS nvarchar(10))"
                + " WHERE p.CPH_CUST_KEY = @CUST_KEY ORDER BY p.CPH_KEY", ref dt, SqlHelperExtensions.Param("@CUST_KEY", key));
            return dt;
        }

        /// <summary>
        /// 删除一条电话
        /// </summary>
        public bool Delete(int key)
        {
            // True only when a row with that key existed and was removed.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CUST_PHONES WHERE CPH_KEY = @KEY", SqlHelperExtensions.Param("@KEY", key)) > 0;
        }
}
}
