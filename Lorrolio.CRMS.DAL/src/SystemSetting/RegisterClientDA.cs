/*
 * Reads and writes COMPANY_INFO, which holds the company's contact details alongside its
 * registration data (service number, machine code, registration code), and lists the version
 * limits in PRODUCT_VER_LIMIT. Contact details and registration data are saved by separate
 * methods, and the registration columns are written only by UpdateRegisterInfo. Neither update has
 * a WHERE clause, so each rewrites every row. Neither inserts anything, so both return false on an
 * empty table. String values go through the private Param helper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类：公司资料与注册信息 (COMPANY_INFO)、产品版本功能限制 (PRODUCT_VER_LIMIT)
    /// </summary>
    public class RegisterClientDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 取公司资料，没有时返回null
        /// </summary>
        public COMPANY_INFO GetCompanyInfoModel()
        {
            DataTable dt = null;
            // TOP 1 with no ORDER BY: only the first row returned is mapped, so the table is
            // treated as holding one company.
            database.LoadData(CommandType.Text, "SELECT TOP 1 * FROM COMPANY_INFO", ref dt);
            // Null covers both a table that was not loaded and an empty COMPANY_INFO.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            COMPANY_INFO model = new COMPANY_INFO();
            model.CP_NAME = Method.FixToString(row["CP_NAME"]);
            model.CP_SERVICE_NO = Method.FixToString(row["CP_SERVICE_NO"]);
            model.CP_LOGO_URL = Method.FixToString(row["CP_LOGO_URL"]);
            model.CP_TEL = Method.FixToString(row["CP_TEL"]);
            model.CP_FAX = Method.FixToString(row["CP_FAX"]);
            model.CP_ZIP = Method.FixToString(row["CP_ZIP"]);
            model.CP_EMAIL = Method.FixToString(row["CP_EMAIL"]);
            model.CP_HOMEPAGE = Method.FixToString(row["CP_HOMEPAGE"]);
            model.CP_ADDR = Method.FixToString(row["CP_ADDR"]);
            model.CP_BANK_NAME = Method.FixToString(row["CP_BANK_NAME"]);
            model.CP_PAYMENT_ACCOUNT = Method.FixToString(row["CP_PAYMENT_ACCOUNT"]);
            model.CP_MACHINE_CODE = Method.FixToString(row["CP_MACHINE_CODE"]);
            model.CP_REG_CODE = Method.FixToString(row["CP_REG_CODE"]);
            return model;
        }

        /// <summary>
        /// 修改公司资料(不含注册信息)
        /// </summary>
        public bool UpdateCompanyInfo(COMPANY_INFO model)
        {
            // CP_SERVICE_NO, CP_MACHINE_CODE and CP_REG_CODE are left out, so editing company
            // details never touches registration data.
            string sql = @"UPDATE COMPANY_INFO SET CP_NAME=@CP_NAME, CP_TEL=@CP_TEL, CP_FAX=@CP_FAX, CP_ZIP=@CP_ZIP, CP_EMAIL=@CP_EMAIL,
 CP_HOMEPAGE=@CP_HOMEPAGE, CP_ADDR=@CP_ADDR, CP_BANK_NAME=@CP_BANK_NAME, CP_PAYMENT_ACCOUNT=@CP_PAYMENT_ACCOUNT, CP_LOGO_URL=@CP_LOGO_URL";
            SqlParameter[] pms = {
                Param("@CP_NAME", model.CP_NAME), Param("@CP_TEL", model.CP_TEL), Param("@CP_FAX", model.CP_FAX),
                Param("@CP_ZIP", model.CP_ZIP), Param("@CP_EMAIL", model.CP_EMAIL), Param("@CP_HOMEPAGE", model.CP_HOMEPAGE),
                Param("@CP_ADDR", model.CP_ADDR), Param("@CP_BANK_NAME", model.CP_BANK_NAME),
                Param("@CP_PAYMENT_ACCOUNT", model.CP_PAYMENT_ACCOUNT), Param("@CP_LOGO_URL", model.CP_LOGO_URL) };
            // True when at least one row changed; an empty table gives false because no row is
            // inserted.
            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, pms) > 0;
        }

        /// <summary>
        /// 保存注册信息(序列号、公司名称、机器码、注册码)
        /// </summary>
        public bool UpdateRegisterInfo(string serialNo, string companyName, string machineCode, string regCode)
        {
            // CP_NAME is written here as well as in UpdateCompanyInfo, so whichever of the two
            // runs last sets the company name.
            string sql = "UPDATE COMPANY_INFO SET CP_SERVICE_NO=@CP_SERVICE_NO, CP_NAME=@CP_NAME, CP_MACHINE_CODE=@CP_MACHINE_CODE, CP_REG_CODE=@CP_REG_CODE";
            SqlParameter[] pms = {
                Param("@CP_SERVICE_NO", serialNo), Param("@CP_NAME", companyName),
                Param("@CP_MACHINE_CODE", machineCode), Param("@CP_REG_CODE", regCode) };
            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, pms) > 0;
        }

        /// <summary>
        /// 取产品版本的功能限制：类型、键、需要的最低版本
        /// </summary>
        public DataTable GetProductVerLimits()
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT PVL_TYPE, PVL_KEY, PVL_MIN_VER FROM PRODUCT_VER_LIMIT", ref dt);
            // Returned exactly as LoadData left it; this method does not check for null or empty.
            return dt;
        }

        /// <summary>
        /// Every value is typed NVarChar with no size set. A null string becomes DBNull, so the
        /// column is set to NULL; a parameter whose Value is a C# null would instead be reported by
        /// SQL Server as not supplied.
        /// </summary>
        private static SqlParameter Param(string name, string value)
        {
            SqlParameter p = new SqlParameter(name, SqlDbType.NVarChar);
            p.Value = (object)value ?? DBNull.Value;
            return p;
        }
    }
}
