using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_CONTACTMAN_PHONE (联系人其他电话)
    /// </summary>
    public class CustContactManPhoneDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 除编号为 key 的记录外，是否有符合条件的记录；strWhere 为调用方拼好的条件 (如 " AND ...")
        /// </summary>
        public bool CheckContactManPhoneExists(int key, string strWhere)
        {
            string sql = "SELECT COUNT(1) FROM CUST_CONTACTMAN_PHONE WHERE CMPH_KEY <> @CMPH_KEY " + strWhere;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CMPH_KEY", key));
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    

        /// <summary>
        /// 新增一个联系人电话
        /// </summary>
        public int Add(CustContactManPhone model)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO CUST_CONTACTMAN_PHONE (CMPH_CUST_KEY, CMPH_PHONE_TYP_CD, CMPH_PHONE_CNTRY, CMPH_PHONE_AREA_CD, CMPH_PHONE_NO, CMPH_PHONE_EXT,
 CMPH_CREATE_BY, CMPH_CREATE_DT, CMPH_LST_MAINT_BY, CMPH_LST_MAINT_DT)
 VALUES (@CUST_KEY, @TYP, @CNTRY, @AREA, @NO, @EXT, @CREATE_BY, @CREATE_DT, @MAINT_BY, @MAINT_DT)",
                SqlHelperExtensions.Param("@CUST_KEY", model.CMPH_CUST_KEY), SqlHelperExtensions.Param("@TYP", model.CMPH_PHONE_TYP_CD),
                SqlHelperExtensions.Param("@CNTRY", model.CMPH_PHONE_CNTRY), SqlHelperExtensions.Param("@AREA", model.CMPH_PHONE_AREA_CD),
                SqlHelperExtensions.Param("@NO", model.CMPH_PHONE_NO), SqlHelperExtensions.Param("@EXT", model.CMPH_PHONE_EXT),
                SqlHelperExtensions.Param("@CREATE_BY", model.CMPH_CREATE_BY), SqlHelperExtensions.Param("@CREATE_DT", model.CMPH_CREATE_DT),
                SqlHelperExtensions.Param("@MAINT_BY", model.CMPH_LST_MAINT_BY), SqlHelperExtensions.Param("@MAINT_DT", model.CMPH_LST_MAINT_DT));
        }
    }
}
