/*
 * Carries one database backup file's id, path, name, creator, time and remark; unlike the entities
 * beside it, it is not marked Serializable.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 数据库备份文件 (App_Data/DataBaseBackupList.xml 的一个 BackupID)
    /// </summary>
    public class BackUpRestore
    {
        public string FileID { get; set; }
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string CreateBy { get; set; }
        public DateTime FileDate { get; set; }
        public string Remark { get; set; }
    }
}
