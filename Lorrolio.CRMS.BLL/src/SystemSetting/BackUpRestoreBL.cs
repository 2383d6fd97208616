using System.Web;
using System.Xml;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 BackUpRestoreBL (数据库备份的清单 App_Data/DataBaseBackupList.xml)
    /// </summary>
    public class BackUpRestoreBL
    {
        /// <summary>
        /// 最近一次备份的目录 (清单中最前的 BackupID 的 FilePath)，没有时为空串
        /// </summary>
        public string GetFileLastPath()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(HttpContext.Current.Server.MapPath("~/App_Data/DataBaseBackupList.xml"));
            XmlNode node = xmlDoc.SelectSingleNode("DataBaseBackup/BackupID/FilePath");
            return node == null ? string.Empty : node.InnerText;
        }
    }
}
