using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 ImportMapperBL (导入字段对应方案)
    /// </summary>
    public class ImportMapperBL
    {
        private readonly ImportMapperDAL dal = new ImportMapperDAL();

        /// <summary>
        /// 删除对应方案
        /// </summary>
        /// <param name="mapId">方案编号 IMR_MAP_ID</param>
        public bool Delete(string mapId)
        {
            int id;
            if (!int.TryParse(mapId, out id))
            {
                return false;
            }
            return dal.Delete(id);
        }
    }
}
