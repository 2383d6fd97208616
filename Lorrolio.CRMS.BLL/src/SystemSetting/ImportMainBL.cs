/*
 * Handles customer import batches: undoing a batch by its number, paging the batch list, and
 * reading or adding one batch. Every call is delegated to ImportMainDAL.
 */
using System.Data;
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
            // The batch number arrives as text. Anything that is not a whole int, such as "" or
            // "12a", returns false without reaching the data layer.
            if (!int.TryParse(mainId, out id))
            {
                return false;
            }
            return dal.Undo(id);
        }

        /// <summary>
        /// 导入批次列表 (分页)
        /// </summary>
        public DataTable GetImportMailList(int pageSize, int pageIndex, string order, string where, out int total)
        {
            // Paging, sort and filter text pass through unchanged, and total comes back from the
            // data layer as an out value.
            return dal.GetImportMainList(pageSize, pageIndex, order, where, out total);
        }

        /// <summary>
        /// 取导入批次
        /// </summary>
        public Lorrolio.CRMS.Entities.SystemSetting.ImportMain GetModel(int mainId)
        {
            return dal.GetModel(mainId);
        }
    

        /// <summary>
        /// 新增导入批次，返回影响的笔数
        /// </summary>
        public int Add(Lorrolio.CRMS.Entities.SystemSetting.ImportMain model)
        {
            return dal.Add(model);
        }
    }
}
