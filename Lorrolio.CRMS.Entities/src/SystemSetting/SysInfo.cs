/*
 * Holds one system parameter row as an id, a name and a value. The value is always text, so
 * readers convert it; CRMSettings, for example, describes row 28 as a comma-separated pair of
 * numbers.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 SYS_INFO (系统参数)
    /// </summary>
    [Serializable]
    public class SysInfo
    {
        public SysInfo()
        { }

        private int _sys_id;
        /// <summary>
        /// 编号
        /// </summary>
        public int Sys_ID
        {
            set { _sys_id = value; }
            get { return _sys_id; }
        }
        private string _sys_name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Sys_Name
        {
            set { _sys_name = value; }
            get { return _sys_name; }
        }
        private string _sys_value;
        /// <summary>
        /// 值
        /// </summary>
        public string Sys_Value
        {
            set { _sys_value = value; }
            get { return _sys_value; }
        }
    }
}
