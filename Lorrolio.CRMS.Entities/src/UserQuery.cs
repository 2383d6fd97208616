/*
 * Holds one saved custom query and the state needed to run it: the query id and module, its name
 * and the owner's employee number, SQL text for the where and join parts, extra filters such as
 * send object, owner, view range and allocation status, paging values, and two lists.
 * ListUserQueryDetail carries the condition rows, and ListModuleColumn carries the module columns
 * that conditions may use. Every property simply wraps a private field.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 USER_QUERY (自定义查询)
    /// </summary>
    [Serializable]
    public class UserQuery
    {
        public UserQuery()
        { }

        private int _uq_queryid;
        /// <summary>
        /// 查询编号
        /// </summary>
        public int UQ_QueryID
        {
            set { _uq_queryid = value; }
            get { return _uq_queryid; }
        }
        private int _uq_moduleid;
        /// <summary>
        /// 模块
        /// </summary>
        public int UQ_ModuleID
        {
            set { _uq_moduleid = value; }
            get { return _uq_moduleid; }
        }
        private string _uq_queryname;
        /// <summary>
        /// 查询名称
        /// </summary>
        public string UQ_QueryName
        {
            set { _uq_queryname = value; }
            get { return _uq_queryname; }
        }
        private string _emp_no;
        /// <summary>
        /// 员工编号
        /// </summary>
        public string EMP_NO
        {
            set { _emp_no = value; }
            get { return _emp_no; }
        }
        /// <summary>
        /// Kept as raw SQL fragment text, so any code that joins it into a statement depends on it
        /// being a valid fragment.
        /// </summary>
        private string _uq_wherestring;
        /// <summary>
        /// 查询条件(SQL)
        /// </summary>
        public string UQ_WhereString
        {
            set { _uq_wherestring = value; }
            get { return _uq_wherestring; }
        }
        private string _uq_joinstring;
        /// <summary>
        /// 关联(SQL)
        /// </summary>
        public string UQ_JoinString
        {
            set { _uq_joinstring = value; }
            get { return _uq_joinstring; }
        }
        /// <summary>
        /// The property is named where in lower case and is a separate string from UQ_WhereString.
        /// </summary>
        private string _where;
        /// <summary>
        /// 附加条件
        /// </summary>
        public string where
        {
            set { _where = value; }
            get { return _where; }
        }
        private string _sendobject;
        /// <summary>
        /// 发送对象
        /// </summary>
        public string SendObject
        {
            set { _sendobject = value; }
            get { return _sendobject; }
        }
        /// <summary>
        /// Owner, ViewRange, AllocateStatus and SendObject are all stored as strings, so the reader
        /// must parse any codes held in them.
        /// </summary>
        private string _owner;
        /// <summary>
        /// 负责人
        /// </summary>
        public string Owner
        {
            set { _owner = value; }
            get { return _owner; }
        }
        private string _viewrange;
        /// <summary>
        /// 查看范围
        /// </summary>
        public string ViewRange
        {
            set { _viewrange = value; }
            get { return _viewrange; }
        }
        private string _allocatestatus;
        /// <summary>
        /// 分配状态
        /// </summary>
        public string AllocateStatus
        {
            set { _allocatestatus = value; }
            get { return _allocatestatus; }
        }
        /// <summary>
        /// PageIndex, PageSize and RecordCount are plain ints that start at 0 and carry paging
        /// state alongside the query.
        /// </summary>
        private int _pageindex;
        /// <summary>
        /// 页号
        /// </summary>
        public int PageIndex
        {
            set { _pageindex = value; }
            get { return _pageindex; }
        }
        private int _pagesize;
        /// <summary>
        /// 每页行数
        /// </summary>
        public int PageSize
        {
            set { _pagesize = value; }
            get { return _pagesize; }
        }
        private int _recordcount;
        /// <summary>
        /// 记录数
        /// </summary>
        public int RecordCount
        {
            set { _recordcount = value; }
            get { return _recordcount; }
        }
        /// <summary>
        /// Null on a new instance, like ListModuleColumn, so code that reads either list must allow
        /// for null.
        /// </summary>
        private List<UserQueryDetail> _listuserquerydetail;
        /// <summary>
        /// 查询条件明细
        /// </summary>
        public List<UserQueryDetail> ListUserQueryDetail
        {
            set { _listuserquerydetail = value; }
            get { return _listuserquerydetail; }
        }
        private List<ModuleColumn> _listmodulecolumn;
        /// <summary>
        /// 模块的可查询列
        /// </summary>
        public List<ModuleColumn> ListModuleColumn
        {
            set { _listmodulecolumn = value; }
            get { return _listmodulecolumn; }
        }
    }
}
