using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerService;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.CustomerService
{
    /// <summary>
    /// 数据访问类 ADVISORIES (客户咨询)
    /// </summary>
    public class AdvisoriesDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按编号取咨询，没有时返回null
        /// </summary>
        public Advisories GetModel(string advKey)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT ADV_KEY, ADV_CREATE_BY FROM ADVISORIES WHERE ADV_KEY = @ADV_KEY", out dt, Param("@ADV_KEY", advKey));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            Advisories model = new Advisories();
            model.ADV_KEY = dt.Rows[0]["ADV_KEY"].ToString();
            model.ADV_CREATE_BY = dt.Rows[0]["ADV_CREATE_BY"].ToString();
            return model;
        }
    }
}
