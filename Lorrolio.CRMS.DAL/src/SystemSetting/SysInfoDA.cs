/*
 * Reads and writes single SYS_INFO parameters by SYS_ID. Select maps one row into a SysInfo, with
 * the value kept as a string, or returns null. Update replaces only SYS_VALUE and returns the
 * number of rows it changed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 SYS_INFO (系统参数)
    /// </summary>
    public class SysInfoDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Returns null when no row has sysId; otherwise the value is returned as text for the
        /// caller to convert.
        /// </summary>
        public SysInfo Select(int sysId)
        {
            SqlParameter[] pms = { new SqlParameter("@SYS_ID", SqlDbType.Int) };
            pms[0].Value = sysId;
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT SYS_ID, SYS_NAME, SYS_VALUE FROM SYS_INFO WHERE SYS_ID = @SYS_ID", ref dt, pms);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            SysInfo model = new SysInfo();
            model.Sys_ID = Method.FixToInt(dt.Rows[0]["SYS_ID"]);
            model.Sys_Name = Method.FixToString(dt.Rows[0]["SYS_NAME"]);
            model.Sys_Value = Method.FixToString(dt.Rows[0]["SYS_VALUE"]);
            return model;
        }

        /// <summary>
        /// Returns 0 when no row has sysId, because nothing is inserted. The value is sent as
        /// NVarChar(4000), with null stored as NULL.
        /// </summary>
        public int Update(int sysId, string value)
        {
            SqlParameter[] pms = { new SqlParameter("@SYS_ID", SqlDbType.Int), new SqlParameter("@SYS_VALUE", SqlDbType.NVarChar, 4000) };
            pms[0].Value = sysId;
            pms[1].Value = (object)value ?? DBNull.Value;
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SYS_INFO SET SYS_VALUE = @SYS_VALUE WHERE SYS_ID = @SYS_ID", pms);
        }
    }
}
