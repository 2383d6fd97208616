/*
 * Two KYNumberBox inputs, txtFrom and txtTo, with " - " between them. Being text boxes, they
 * become read-only rather than disabled.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls.CustomSearch
{
    /// <summary>
    /// 自定义查询条件：金额（起止数字）
    /// </summary>
    public class KYNumRange : KYSearchCondition
    {
        protected override Control[] CreateInputs()
        {
            return new Control[] { new KYNumberBox { ID = "txtFrom" }, new LiteralControl(" - "), new KYNumberBox { ID = "txtTo" } };
        }
    }
}
