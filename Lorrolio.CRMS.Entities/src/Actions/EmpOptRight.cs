using System;

namespace Lorrolio.CRMS.Entities.Actions
{
    /// <summary>
    /// 选择员工 (Session["SearchEmp"]) 所带回的员工
    /// </summary>
    [Serializable]
    public class EmpOptRight
    {
    }
}
