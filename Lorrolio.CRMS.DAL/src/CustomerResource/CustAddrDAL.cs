/*
 * Reads and writes CUST_ADDR, a customer's extra addresses, through one shared SqlHelper, always
 * passing values as parameters. GetModel maps one row into a CustAddr. Add inserts a row and
 * writes the new identity back into the model. Update rewrites the editable columns, GetList
 * returns one customer's addresses with the type description joined in, and Delete removes a row.
 * Update and Delete need the CA_KEY that Add or GetModel supplied.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_ADDR (客户其他地址)
    /// </summary>
    public class CustAddrDAL
    {
        /// <summary>
        /// Static, so every CustAddrDAL instance sends its statements through the same SqlHelper,
        /// obtained once.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按编号取一条地址，没有时返回null
        /// </summary>
        public CustAddr GetModel(int key)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM CUST_ADDR WHERE CA_KEY = @CA_KEY", ref dt, SqlHelperExtensions.Param("@CA_KEY", key));
            // A null table and an empty one both mean no row has this CA_KEY, so callers must
            // check for null.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            CustAddr model = new CustAddr();
            // CA_KEY is converted with no DBNull check because it is the key that matched. Text
            // columns holding DBNull become empty strings through DBNull.ToString.
            model.CA_KEY = Convert.ToInt32(dr["CA_KEY"]);
            model.CA_CUST_KEY = dr["CA_CUST_KEY"].ToString();
            model.CA_ADDR_TYP = Method.FixToInt(dr["CA_ADDR_TYP"]);
            model.CA_ADDR_COUNTRY_ID = Method.FixToInt(dr["CA_ADDR_COUNTRY_ID"]);
            model.CA_ADDR_STATE_ID = Method.FixToInt(dr["CA_ADDR_STATE_ID"]);
            model.CA_ADDR_CITY_ID = Method.FixToInt(dr["CA_ADDR_CITY_ID"]);
            model.CA_ADDR_ZIP_CD = dr["CA_ADDR_ZIP_CD"].ToString();
            model.CA_ADDR_LINE = dr["CA_ADDR_LINE"].ToString();
            model.CA_CREATE_BY = dr["CA_CREATE_BY"].ToString();
            model.CA_LST_MAINT_BY = dr["CA_LST_MAINT_BY"].ToString();
            return model;
        }

        /// <summary>
        /// 增加一条地址，成功后 model.CA_KEY 为新编号
        /// </summary>
        public bool Add(CustAddr model)
        {
            DataTable dt = null;
            // The batch inserts and then selects SCOPE_IDENTITY(), so dt gets one row holding the
            // identity made by this insert. CA_CREATE_DT and CA_LST_MAINT_DT both take
            // @CA_LST_MAINT_DT, so a new row starts with equal create and maintain times.
            database.LoadData(CommandType.Text,
                "INSERT INTO CUST_ADDR (CA_CUST_KEY, CA_ADDR_TYP, CA_ADDR_COUNTRY_ID, CA_ADDR_STATE_ID, CA_ADDR_CITY_ID, CA_ADDR_ZIP_CD, CA_ADDR_LINE, CA_CREATE_BY, CA_CREATE_DT, CA_LST_MAINT_BY, CA_LST_MAINT_DT)"
                + " VALUES (@CA_CUST_KEY, @CA_ADDR_TYP, @CA_ADDR_COUNTRY_ID, @CA_ADDR_STATE_ID, @CA_ADDR_CITY_ID, @CA_ADDR_ZIP_CD, @CA_ADDR_LINE, @CA_CREATE_BY, @CA_LST_MAINT_DT, @CA_LST_MAINT_BY, @CA_LST_MAINT_DT); SELECT SCOPE_IDENTITY()",
                ref dt,
                SqlHelperExtensions.Param("@CA_CUST_KEY", model.CA_CUST_KEY),
                SqlHelperExtensions.Param("@CA_ADDR_TYP", model.CA_ADDR_TYP),
                SqlHelperExtensions.Param("@CA_ADDR_COUNTRY_ID", model.CA_ADDR_COUNTRY_ID),
                SqlHelperExtensions.Param("@CA_ADDR_STATE_ID", model.CA_ADDR_STATE_ID),
                SqlHelperExtensions.Param("@CA_ADDR_CITY_ID", model.CA_ADDR_CITY_ID),
                SqlHelperExtensions.Param("@CA_ADDR_ZIP_CD", model.CA_ADDR_ZIP_CD),
                SqlHelperExtensions.Param("@CA_ADDR_LINE", model.CA_ADDR_LINE),
                SqlHelperExtensions.Param("@CA_CREATE_BY", model.CA_CREATE_BY),
                SqlHelperExtensions.Param("@CA_LST_MAINT_BY", model.CA_LST_MAINT_BY),
                SqlHelperExtensions.Param("@CA_LST_MAINT_DT", model.CA_LST_MAINT_DT));
            // SCOPE_IDENTITY() gives NULL when the insert produced no identity, so a DBNull first
            // cell counts as failure and model.CA_KEY is left as it was.
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] == DBNull.Value)
            {
                return false;
            }
            // SCOPE_IDENTITY() comes back as a decimal; Convert.ToInt32 turns, say, 1052 into the
            // int 1052, so the caller's model now names the new row.
            model.CA_KEY = Convert.ToInt32(dt.Rows[0][0]);
            return true;
        }

        /// <summary>
        /// 更新一条地址
        /// </summary>
        public bool Update(CustAddr model)
        {
            // CA_CUST_KEY and the create columns are not in the SET list, so they keep their
            // values. Returns false when no row has model.CA_KEY.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE CUST_ADDR SET CA_ADDR_TYP = @CA_ADDR_TYP, CA_ADDR_COUNTRY_ID = @CA_ADDR_COUNTRY_ID, CA_ADDR_STATE_ID = @CA_ADDR_STATE_ID, CA_ADDR_CITY_ID = @CA_ADDR_CITY_ID,"
                + " CA_ADDR_ZIP_CD = @CA_ADDR_ZIP_CD, CA_ADDR_LINE = @CA_ADDR_LINE, CA_LST_MAINT_BY = @CA_LST_MAINT_BY, CA_LST_MAINT_DT = @CA_LST_MAINT_DT WHERE CA_KEY = @CA_KEY",
                SqlHelperExtensions.Param("@CA_ADDR_TYP", model.CA_ADDR_TYP),
                SqlHelperExtensions.Param("@CA_ADDR_COUNTRY_ID", model.CA_ADDR_COUNTRY_ID),
                SqlHelperExtensions.Param("@CA_ADDR_STATE_ID", model.CA_ADDR_STATE_ID),
                SqlHelperExtensions.Param("@CA_ADDR_CITY_ID", model.CA_ADDR_CITY_ID),
                SqlHelperExtensions.Param("@CA_ADDR_ZIP_CD", model.CA_ADDR_ZIP_CD),
                SqlHelperExtensions.Param("@CA_ADDR_LINE", model.CA_ADDR_LINE),
                SqlHelperExtensions.Param("@CA_LST_MAINT_BY", model.CA_LST_MAINT_BY),
                SqlHelperExtensions.Param("@CA_LST_MAINT_DT", model.CA_LST_MAINT_DT),
                SqlHelperExtensions.Param("@CA_KEY", model.CA_KEY)) > 0;
        }

        /// <summary>
        /// 客户的地址，带地址类型名称 (CA_ADDR_TYP_NAME)
        /// </summary>
        public DataTable GetList(string custKey)
        {
            DataTable dt = null;
            // CDE_CODE is compared as text, so type 2 is cast and matches the CUS_ADDR_TYP_CD
            // entry with code '2'. The LEFT JOIN keeps addresses that have no description, and
            // their CA_ADDR_TYP_NAME is NULL.
            database.LoadData(CommandType.Text,
                "SELECT a.*, d.CDE_CODE_DESCR AS CA_ADDR_TYP_NAME FROM CUST_ADDR a LEFT JOIN CODE_DESCR d ON d.CDE_INT_TYP_CD = N'CUS_ADDR_TYP_CD' AND d.CDE_CODE = CAST(a.CA_ADDR_TYP AS nvarchar(10))"
                + " WHERE a.CA_CUST_KEY = @CA_CUST_KEY ORDER BY a.CA_KEY",
                ref dt, SqlHelperExtensions.Param("@CA_CUST_KEY", custKey));
            return dt;
        }

        /// <summary>
        /// 删除一条地址
        /// </summary>
        public bool Delete(int key)
        {
            // This is a physical delete. It returns true only when a row with this key existed.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CUST_ADDR WHERE CA_KEY = @CA_KEY",
                SqlHelperExtensions.Param("@CA_KEY", key)) > 0;
        }
    }
}
