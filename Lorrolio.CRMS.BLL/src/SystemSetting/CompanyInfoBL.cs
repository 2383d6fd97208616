/*
 * Reads the company information record through RegisterClientDA. GetModel takes no key and returns
 * whatever GetCompanyInfoModel yields.
 */
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 CompanyInfoBL (公司资料)
    /// </summary>
    public class CompanyInfoBL
    {
        private readonly RegisterClientDA dal = new RegisterClientDA();

        public COMPANY_INFO GetModel()
        {
            return dal.GetCompanyInfoModel();
        }
    }
}
