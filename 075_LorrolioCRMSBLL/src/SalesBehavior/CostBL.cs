using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities.SalesBehavior;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 CostBL (费用清单 SALES_COSTS)
    /// </summary>
    public class CostBL
    {
        private readonly SalesCostDA dal = new SalesCostDA();

        /// <summary>
        /// 按费用编号取费用单，没有时返回null
        /// </summary>
        public CostModel GetModel(string key)
        {
            SalesCostData data = dal.GetModelByKey(key);
            if (data.SalesCostTable.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = data.SalesCostTable.Rows[0];
            CostModel model = new CostModel();
            model.SCS_KEY = Method.FixToString(row[SalesCostData.SCS_KEY]);
            model.SCS_EMP_NO = Method.FixToString(row[SalesCostData.SCS_EMP_NO]);
            model.SCS_CREATE_DT = Method.FixToDateTime(row[SalesCostData.SCS_CREATE_DT]);
            model.SCS_STATUS = true.Equals(row[SalesCostData.SCS_STATUS]) ? 1 : 0;
            return model;
        }
    }
}
