using Lorrolio.CRMS.DAL.CustomerResource;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 AttachmentBl (附件)
    /// </summary>
    public class AttachmentBl
    {
        private readonly OutlookDA dal = new OutlookDA();

        /// <summary>
        /// 已上传附件的保存文件名 (分块上传时续写同一文件)
        /// </summary>
        public string GetExistFileName(string relationKey, int type, string fileName, string accessFrom)
        {
            return dal.GetExistFileName(relationKey, type, fileName);
        }

        /// <summary>
        /// 关联记录的附件
        /// </summary>
        public System.Data.DataTable GetItems(string relationKey, int type)
        {
            return dal.GetItems(relationKey, type);
        }

        /// <summary>
        /// 附件列表的空表
        /// </summary>
        public System.Data.DataTable GetDocItemDataTable()
        {
            return dal.GetDocItemDataTable();
        }
            /// <summary>
        /// 按 AT_ID 取一个附件，没有时返回null
        /// </summary>
        public Lorrolio.CRMS.Entities.SystemSetting.ATTACHMENT GetModel(int atId)
        {
            return dal.GetAttachment(atId);
        }
    }
}
