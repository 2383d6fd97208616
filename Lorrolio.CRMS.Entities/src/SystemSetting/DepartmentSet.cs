/*
 * Describes one department: its id and name, the parent id and path, its level, a description, the
 * leader list, and who created and last changed it.
 */
using System;
using System.Collections.Generic;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 DEPT (部门)；DEPT_PARENT_PATH 为上级部门在结构树中的值路径 ("0" 为公司，"0/1" …)
    /// </summary>
    [Serializable]
    public class DepartmentSet
    {
        public int DEPT_ID { get; set; }
        public string DEPT_NAME { get; set; }
        public int DEPT_PARENT { get; set; }
        public string DEPT_PARENT_PATH { get; set; }
        public int DEPT_LEVEL { get; set; }
        public string DEPT_DESC { get; set; }
        /// <summary>部门负责人</summary>
        public List<EMPLOYEE> DEPT_LEADERS { get; set; }
        public string DEPT_CREATE_BY { get; set; }
        public string DEPT_LST_MAINT_BY { get; set; }
    }
}
