/*
 * Passes a raw filter for the detail rows of a mapping scheme to the data layer and returns its
 * DataSet, with no checks of its own.
 */
using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 ImportMapperDetailBL (对应方案的明细)
    /// </summary>
    public class ImportMapperDetailBL
    {
        private readonly ImportMapperDetailDAL dal = new ImportMapperDetailDAL();

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
    }
}
