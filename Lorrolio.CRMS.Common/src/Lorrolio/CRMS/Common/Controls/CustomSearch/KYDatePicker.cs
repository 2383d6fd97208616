/*
 * Date condition with a MinDate box txtFrom and a MaxDate box txtTo, separated by a literal " - "
 * and rendered in that order.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls.CustomSearch
{
    /// <summary>
    /// 自定义查询条件：日期（起止日期）
    /// </summary>
    public class KYDatePicker : KYSearchCondition
    {
        protected override Control[] CreateInputs()
        {
            return new Control[] { new MinDate { ID = "txtFrom" }, new LiteralControl(" - "), new MaxDate { ID = "txtTo" } };
        }
    }
}
