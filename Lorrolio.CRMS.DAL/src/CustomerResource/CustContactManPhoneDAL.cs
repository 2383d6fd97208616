/*
 * Reads and writes rows of CUST_CONTACTMAN_PHONE through the one shared SqlHelper. GetModel maps a
 * single row onto a CustContactManPhone, and GetList returns a contact's phones as a DataTable
 * with the type name joined in. Add, Update and Delete report success as a bool, taken from the
 * returned identity or from the affected-row count. CheckContactManPhoneExists lets a caller test
 * for a duplicate before saving. No state is held apart from the static helper, so the methods can
 * be called in any order.
 */
using System;
using Lorrolio.CRMS.Entities.CustomerResource;
using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_CONTACTMAN_PHONE (联系人其他电话)
    /// </summary>
    public class CustContactManPhoneDAL
    {
        /// <summary>
        /// Static, so every instance uses the helper obtained once when the type is first used.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 除编号为 key 的记录外，是否有符合条件的记录；strWhere 为调用方拼好的条件 (如 " AND ...")
        /// </summary>
        public bool CheckContactManPhoneExists(int key, string strWhere)
        {
            // Excluding the given key lets an edit look for duplicates without matching the row
            // being edited. For a new row, pass a key that no row has. strWhere is appended
            // verbatim, so it must be empty or start with " AND".
            string sql = "SELECT COUNT(1) FROM CUST_CONTACTMAN_PHONE WHERE CMPH_KEY <> @CMPH_KEY " + strWhere;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CMPH_KEY", key));
            // COUNT without GROUP BY always yields one row, so the null and row checks only matter
            // when the load itself produced no table; in that case the method reports false.
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    
        /// <summary>
        /// 按编号取一条电话，没有时返回null
        /// </summary>
        public CustContactManPhone GetModel(int key)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM CUST_CONTACTMAN_PHONE WHERE CMPH_KEY = @KEY", ref dt, SqlHelperExtensions.Param("@KEY", key));
            // No matching key gives null, so callers must check before reading the model.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            CustContactManPhone m = new CustContactManPhone();
            // Only the key is converted strictly. The text columns go through ToString, so a NULL
            // column becomes an empty string rather than null.
            m.CMPH_KEY = Convert.ToInt32(dr["CMPH_KEY"]);
            m.CMPH_CUST_KEY = dr["CMPH_CUST_KEY"].ToString();
            m.CMPH_PHONE_TYP_CD = Method.FixToInt(dr["CMPH_PHONE_TYP_CD"]);
            m.CMPH_PHONE_CNTRY = dr["CMPH_PHONE_CNTRY"].ToString();
            m.CMPH_PHONE_AREA_CD = dr["CMPH_PHONE_AREA_CD"].ToString();
            m.CMPH_PHONE_NO = dr["CMPH_PHONE_NO"].ToString();
            m.CMPH_PHONE_EXT = dr["CMPH_PHONE_EXT"].ToString();
            m.CMPH_CREATE_BY = dr["CMPH_CREATE_BY"].ToString();
            m.CMPH_LST_MAINT_BY = dr["CMPH_LST_MAINT_BY"].ToString();
            return m;
        }

        /// <summary>
        /// 增加一条电话，成功后 CMPH_KEY 为新编号
        /// </summary>
        public bool Add(CustContactManPhone m)
        {
            DataTable dt = null;
            // The INSERT and SELECT SCOPE_IDENTITY() run as one batch, so the new key comes back
            // in the same result table. @DT fills both the create and the maintenance date, and
            // both take CMPH_LST_MAINT_DT, so the caller must set that property before calling
            // Add.
            database.LoadData(CommandType.Text,
                "INSERT INTO CUST_CONTACTMAN_PHONE (CMPH_CUST_KEY, CMPH_PHONE_TYP_CD, CMPH_PHONE_CNTRY, CMPH_PHONE_AREA_CD, CMPH_PHONE_NO, CMPH_PHONE_EXT, CMPH_CREATE_BY, CMPH_CREATE_DT, CMPH_LST_MAINT_BY, CMPH_LST_MAINT_DT)"
                + " VALUES (@CUST_KEY, @TYP, @CNTRY, @AREA, @NO, @EXT, @CREATE_BY, @DT, @MAINT_BY, @DT); SELECT SCOPE_IDENTITY()", ref dt,
                SqlHelperExtensions.Param("@CUST_KEY", m.CMPH_CUST_KEY), SqlHelperExtensions.Param("@TYP", m.CMPH_PHONE_TYP_CD),
                SqlHelperExtensions.Param("@CNTRY", m.CMPH_PHONE_CNTRY), SqlHelperExtensions.Param("@AREA", m.CMPH_PHONE_AREA_CD),
                SqlHelperExtensions.Param("@NO", m.CMPH_PHONE_NO), SqlHelperExtensions.Param("@EXT", m.CMPH_PHONE_EXT),
                SqlHelperExtensions.Param("@CREATE_BY", m.CMPH_CREATE_BY), SqlHelperExtensions.Param("@MAINT_BY", m.CMPH_LST_MAINT_BY),
                SqlHelperExtensions.Param("@DT", m.CMPH_LST_MAINT_DT));
            // A DBNull identity means no row was inserted in this scope. The method returns false
            // and leaves CMPH_KEY unchanged.
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] == DBNull.Value)
            {
                return false;
            }
            // SCOPE_IDENTITY returns a decimal, which is why Convert.ToInt32 is used here and not
            // a cast.
            m.CMPH_KEY = Convert.ToInt32(dt.Rows[0][0]);
            return true;
        }

        /// <summary>
        /// 更新一条电话
        /// </summary>
        public bool Update(CustContactManPhone m)
        {
            // The customer key and the creator columns are not in the SET list, so an update can
            // never move a phone to another contact or rewrite who created it. The result is true
            // when at least one row changed.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE CUST_CONTACTMAN_PHONE SET CMPH_PHONE_TYP_CD = @TYP, CMPH_PHONE_CNTRY = @CNTRY, CMPH_PHONE_AREA_CD = @AREA, CMPH_PHONE_NO = @NO, CMPH_PHONE_EXT = @EXT, CMPH_LST_MAINT_BY = @MAINT_BY, CMPH_LST_MAINT_DT = @DT WHERE CMPH_KEY = @KEY",
                SqlHelperExtensions.Param("@TYP", m.CMPH_PHONE_TYP_CD), SqlHelperExtensions.Param("@CNTRY", m.CMPH_PHONE_CNTRY),
                SqlHelperExtensions.Param("@AREA", m.CMPH_PHONE_AREA_CD), SqlHelperExtensions.Param("@NO", m.CMPH_PHONE_NO),
                SqlHelperExtensions.Param("@EXT", m.CMPH_PHONE_EXT), SqlHelperExtensions.Param("@MAINT_BY", m.CMPH_LST_MAINT_BY),
                SqlHelperExtensions.Param("@DT", m.CMPH_LST_MAINT_DT), SqlHelperExtensions.Param("@KEY", m.CMPH_KEY)) > 0;
        }

        /// <summary>
        /// 联系人 的电话，带电话类型名称 (TEL_TYPE_NAME，字典 CUS_PHONE_TYP_CD)
        /// </summary>
        public DataTable GetList(string key)
        {
            DataTable dt = null;
            // The LEFT JOIN keeps phones whose type has no dictionary entry, and TEL_TYPE_NAME is
            // then NULL. The integer type is cast to text so it can be compared with CDE_CODE; for
            // example, 2 becomes '2'.
            database.LoadData(CommandType.Text,
                "SELECT p.*, d.CDE_CODE_DESCR AS TEL_TYPE_NAME FROM CUST_CONTACTMAN_PHONE p LEFT JOIN CODE_DESCR d ON d.CDE_INT_TYP_CD = N'CUS_PHONE_TYP_CD' AND d.CDE_CODE = CAST(p.CMPH_PHONE_TYP_CD AS nvarchar(10))"
                + " WHERE p.CMPH_CUST_KEY = @CUST_KEY ORDER BY p.CMPH_KEY", ref dt, SqlHelperExtensions.Param("@CUST_KEY", key));
            return dt;
        }

        /// <summary>
        /// 删除一条电话
        /// </summary>
        public bool Delete(int key)
        {
            // Returns false when no row has this key.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CUST_CONTACTMAN_PHONE WHERE CMPH_KEY = @KEY", SqlHelperExtensions.Param("@KEY", key)) > 0;
        }
}
}
