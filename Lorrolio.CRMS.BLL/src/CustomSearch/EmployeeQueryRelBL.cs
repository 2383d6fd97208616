/*
 * Reports whether an employee already has a default custom query by forwarding to UserQueryDA. The
 * class keeps no state of its own.
 */
using Lorrolio.CRMS.DAL.CustomSearch;

namespace Lorrolio.CRMS.BLL.CustomSearch
{
    /// <summary>
    /// 业务逻辑类 EmployeeQueryRelBL (员工与自定义查询的关系)
    /// </summary>
    public class EmployeeQueryRelBL
    {
        private readonly UserQueryDA dal = new UserQueryDA();

        /// <summary>
        /// 员工是否已有默认查询
        /// </summary>
        public bool ExistDefaultQuery(string empNo)
        {
            return dal.ExistDefaultQuery(empNo);
        }
    }
}
