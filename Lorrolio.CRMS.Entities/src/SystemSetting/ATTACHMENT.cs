/*
 * Describes one attached file: its display name, stored location, the key of the record it belongs
 * to, type and status codes, and who uploaded it and when.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 ATTACHMENT (附件)
    /// </summary>
    [Serializable]
    public class ATTACHMENT
    {
        public int AT_ID { get; set; }
        public string AT_FILE_NAME { get; set; }
        public string AT_FILE_URL { get; set; }
        public string AT_RELATION_KEY { get; set; }
        public int AT_TYPE { get; set; }
        public int AT_STATUS { get; set; }
        public string AT_UPLOAD_BY { get; set; }
        public DateTime AT_UPLOAD_DT { get; set; }
    }
}
