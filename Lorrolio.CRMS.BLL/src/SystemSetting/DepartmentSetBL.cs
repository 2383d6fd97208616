/*
 * Business layer for departments over DepartmentSetDAL. Each method passes its argument straight
 * to the matching data layer method and returns its result, with no checks of its own. Checking
 * and acting are separate calls: IsCanDeleted does not guard DeleteDepart, and CheckExists does
 * not guard AddDepartMentInfo or UpdateDepartMentInfo. A caller that wants those checks must make
 * them first.
 */
using System.Collections.Generic;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 DepartmentSetBL (部门)
    /// </summary>
    public class DepartmentSetBL
    {
        private readonly DepartmentSetDAL dal = new DepartmentSetDAL();

        public List<DepartmentSet> GetDeptStructInfo()
        {
            return dal.GetDeptStructInfo();
        }

        public DepartmentSet GetDeptBaseInfo(int deptId)
        {
            return dal.GetDeptBaseInfo(deptId);
        }

        /// <summary>
        /// 员工是否为部门负责人
        /// </summary>
        public bool IsPincipal(string empNo)
        {
            return dal.IsPincipal(empNo);
        }
            public List<EMPLOYEE> GetDeptPincipals(int deptId)
        {
            return dal.GetDeptPincipals(deptId);
        }

        public List<EMPLOYEE> GetUnderlingsByDept(int deptId)
        {
            return dal.GetUnderlingsByDept(deptId);
        }

        public bool IsCanDeleted(int deptId)
        {
            return dal.IsCanDeleted(deptId);
        }

        public bool DeleteDepart(int deptId)
        {
            return dal.DeleteDepart(deptId);
        }

        public bool CheckExists(DepartmentSet dept)
        {
            return dal.CheckExists(dept);
        }

        public int AddDepartMentInfo(DepartmentSet dept)
        {
            return dal.AddDepartMentInfo(dept);
        }

        public bool UpdateDepartMentInfo(DepartmentSet dept)
        {
            return dal.UpdateDepartMentInfo(dept);
        }
    }
}
