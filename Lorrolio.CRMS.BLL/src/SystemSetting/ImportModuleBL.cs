using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 ImportModuleBL (可导入的模块)
    /// </summary>
    public class ImportModuleBL
    {
        private readonly ImportModuleDAL dal = new ImportModuleDAL();

        /// <summary>
        /// 按模块名称 (如 CUST) 取模块
        /// </summary>
        public ImportModule GetModelByModuleName(string moduleName)
        {
            return dal.GetModelByModuleName(moduleName);
        }
    }
}
