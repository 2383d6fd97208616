namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 列表的查询条件
    /// </summary>
    public class SelectCondition
    {
        /// <summary>每页行数，0 为不分页 (全部)</summary>
        public int PageSize { get; set; }
        /// <summary>第几页</summary>
        public int PageCurrent { get; set; }
        /// <summary>当前员工</summary>
        public string Emp_No { get; set; }
        /// <summary>以 " WHERE " 起首的条件</summary>
        public string Where { get; set; }
        /// <summary>排序列</summary>
        public string ShowOrderField { get; set; }
        /// <summary>ORDER BY 的内容</summary>
        public string FdOrder { get; set; }
        /// <summary>排序所需的连接</summary>
        public string CurrentJoinStr { get; set; }
        /// <summary>部门范围：0 不限，1 下属 (本部门其他员工) 负责，2 本部门负责</summary>
        public int RelDeptType { get; set; }
        /// <summary>3 只列本人负责的客户，0 不限</summary>
        public int RelType { get; set; }
        /// <summary>查询所得的总行数</summary>
        public int RecordsCount { get; set; }
    }
}
