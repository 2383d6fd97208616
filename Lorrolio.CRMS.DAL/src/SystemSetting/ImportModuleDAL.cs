/*
 * Looks up one import module by name in Import_Module and maps the first matching row to an
 * ImportModule, returning null when no row matches.
 */
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 Import_Module (可导入的模块)
    /// </summary>
    public class ImportModuleDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按模块名称取模块；没有时返回 null
        /// </summary>
        public ImportModule GetModelByModuleName(string moduleName)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT IM_MODULE_ID, IM_MODULE_NAME FROM Import_Module WHERE IM_MODULE_NAME = @IM_MODULE_NAME", ref dt,
                new SqlParameter("@IM_MODULE_NAME", moduleName));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // Only the first row is used if several modules share a name; Method.FixToInt and
            // Method.FixToString convert the two cells.
            return new ImportModule { IM_MODULE_ID = Method.FixToInt(dt.Rows[0]["IM_MODULE_ID"]), IM_MODULE_NAME = Method.FixToString(dt.Rows[0]["IM_MODULE_NAME"]) };
        }
    }
}
