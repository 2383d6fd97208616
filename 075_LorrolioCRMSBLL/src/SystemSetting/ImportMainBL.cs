using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 ImportMainBL (客户导入批次)
    /// </summary>
    public class ImportMainBL
    {
        private readonly ImportMainDAL dal = new ImportMainDAL();

        /// <summary>
        /// 撤消一批导入的数据
        /// </summary>
        /// <param name="mainId">批次号 IMN_MAINID</param>
        public bool Undo(string mainId)
        {
            int id;
            if (!int.TryParse(mainId, out id))
            {
                return false;
            }
            return dal.Undo(id);
        }
    }
}
