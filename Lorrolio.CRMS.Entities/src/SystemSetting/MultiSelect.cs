/*
 * Stores one chosen person or object for a record that allows several selections: the chosen key
 * and name, the class and key of the owning record, and its type, email, department and state.
 * Scheme and TrackContactOut carry lists of these.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 MULTI_SELECT (多选的人员/对象)
    /// </summary>
    [Serializable]
    public class MultiSelect
    {
        public MultiSelect()
        { }

        private string _ms_select_key;
        /// <summary>
        /// 选中对象的主键 (员工编号……)
        /// </summary>
        public string MS_SELECT_KEY
        {
            set { _ms_select_key = value; }
            get { return _ms_select_key; }
        }

        private string _ms_select_nm;
        /// <summary>
        /// 选中对象的名称
        /// </summary>
        public string MS_SELECT_NM
        {
            set { _ms_select_nm = value; }
            get { return _ms_select_nm; }
        }

        /// <summary>
        /// 关联的记录类别 (MARKETING、Activity……)
        /// </summary>
        public string MS_RALATION_CLASS { get; set; }

        /// <summary>
        /// 关联的记录主键
        /// </summary>
        public string MS_RALATION_KEY { get; set; }

        /// <summary>
        /// 选中的类别
        /// </summary>
        public int MS_SELECT_TYPE { get; set; }

        public string MS_SELECT_EMAIL { get; set; }

        public string MS_SELECT_DEPT { get; set; }

        public int MS_SELECT_STATE { get; set; }
    }
}
