using Lorrolio.CRMS.DAL.CustomSearch;

namespace Lorrolio.CRMS.BLL.CustomSearch
{
    /// <summary>
    /// 业务逻辑类 UserQueryBL (自定义查询)
    /// </summary>
    public class UserQueryBL
    {
        private readonly UserQueryDA dal = new UserQueryDA();

        /// <summary>
        /// 为新员工建立各模块的默认查询
        /// </summary>
        public void InsertDefaultQueryForNewEmployee(string empNo)
        {
            dal.InsertDefaultQueryForNewEmployee(empNo);
        }
    }
}
