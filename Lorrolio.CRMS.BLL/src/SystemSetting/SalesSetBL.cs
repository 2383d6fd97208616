/*
 * Reads the sales parameter table and writes an edited table back as a whole, passing both calls
 * to SalesSetDA.
 */
using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SalesSetBL (销售参数 SALES_SET)
    /// </summary>
    public class SalesSetBL
    {
        private readonly SalesSetDA dal = new SalesSetDA();

        public DataTable GetList()
        {
            return dal.GetList();
        }

        public bool Update(DataTable dt)
        {
            return dal.Update(dt);
        }
    }
}
