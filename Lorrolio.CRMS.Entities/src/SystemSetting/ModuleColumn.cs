/*
 * Describes one module column that a user query may filter on: its id, its owning module, the
 * language key for its label, the kind of input control for the condition, and whether it is
 * shown. UserQuery keeps a list of these beside its condition details.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 MODULE_COLUMN (模块的可查询列)
    /// </summary>
    [Serializable]
    public class ModuleColumn
    {
        public ModuleColumn()
        { }

        private int _mc_columnid;
        /// <summary>
        /// 列编号
        /// </summary>
        public int MC_ColumnID
        {
            set { _mc_columnid = value; }
            get { return _mc_columnid; }
        }
        private int _mc_moduleid;
        /// <summary>
        /// 模块
        /// </summary>
        public int MC_ModuleID
        {
            set { _mc_moduleid = value; }
            get { return _mc_moduleid; }
        }
        private string _mc_columnname;
        /// <summary>
        /// 列名(多语言键)
        /// </summary>
        public string MC_ColumnName
        {
            set { _mc_columnname = value; }
            get { return _mc_columnname; }
        }
        private int _mc_controltype;
        /// <summary>
        /// 条件控件类型
        /// </summary>
        public int MC_ControlType
        {
            set { _mc_controltype = value; }
            get { return _mc_controltype; }
        }
        /// <summary>
        /// Defaults to false, so a new column stays hidden from the condition list until the flag
        /// is set.
        /// </summary>
        private bool _showfg;
        /// <summary>
        /// 是否可作为查询条件显示
        /// </summary>
        public bool ShowFG
        {
            set { _showfg = value; }
            get { return _showfg; }
        }
    }
}
