/*
 * Serializable data holder for one condition of a user-defined query: the query and column it
 * belongs to, the condition value as text, a nullable display flag and an employee name. Each
 * property only reads and writes its own backing field, with no validation or conversion.
 */
using System;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 USER_QUERY_DETAIL (自定义查询条件)
    /// </summary>
    [Serializable]
    public class UserQueryDetail
    {
        public UserQueryDetail()
        { }

        private int _uqd_queryid;
        /// <summary>
        /// 查询编号
        /// </summary>
        public int UQD_QueryID
        {
            set { _uqd_queryid = value; }
            get { return _uqd_queryid; }
        }
        private int _uqd_columnid;
        /// <summary>
        /// 列编号
        /// </summary>
        public int UQD_ColumnID
        {
            set { _uqd_columnid = value; }
            get { return _uqd_columnid; }
        }
        private string _uqd_columnvalue;
        /// <summary>
        /// 条件值
        /// </summary>
        public string UQD_ColumnValue
        {
            set { _uqd_columnvalue = value; }
            get { return _uqd_columnvalue; }
        }
        /// <summary>
        /// Nullable, so a row with no flag stays null instead of reading as 0; compare it with
        /// care, since null equals neither 0 nor 1.
        /// </summary>
        private int? _uqd_columndisplayfg;
        /// <summary>
        /// 是否显示
        /// </summary>
        public int? UQD_ColumnDisplayFG
        {
            set { _uqd_columndisplayfg = value; }
            get { return _uqd_columndisplayfg; }
        }
        private string _empname;
        /// <summary>
        /// 员工姓名
        /// </summary>
        public string EMPName
        {
            set { _empname = value; }
            get { return _empname; }
        }
    }
}
