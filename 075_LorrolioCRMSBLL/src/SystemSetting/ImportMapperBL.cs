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

        /// <summary>
        /// 把导入日志写成 logPath 下的 mainId.txt
        /// </summary>
        public void writeLog(string mainId, string log, string logPath)
        {
            if (!System.IO.Directory.Exists(logPath))
            {
                System.IO.Directory.CreateDirectory(logPath);
            }
            System.IO.File.WriteAllText(System.IO.Path.Combine(logPath, mainId + ".txt"), log ?? string.Empty, System.Text.Encoding.UTF8);
        }
    }
}
