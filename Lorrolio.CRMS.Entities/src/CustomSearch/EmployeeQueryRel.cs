/*
 * Links an employee to a saved custom query within one module, with EQR_DefaultFg flagging the
 * default; it is a plain serializable record with no behaviour.
 */
using System;

namespace Lorrolio.CRMS.Entities.CustomSearch
{
    /// <summary>
    /// 实体类 EMPLOYEE_QUERY_REL (员工的自定义查询，EQR_DefaultFg = 1 为该模块的默认查询)
    /// </summary>
    [Serializable]
    public class EmployeeQueryRel
    {
        public string EQR_EmpNo { get; set; }
        public int EQR_ModuleID { get; set; }
        public int EQR_QueryID { get; set; }
        public int EQR_DefaultFg { get; set; }
    }
}
