/*
 * Customer-address condition made of a single text box, txtValue.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls.CustomSearch
{
    /// <summary>
    /// 自定义查询条件：客户地址（文本框）
    /// </summary>
    public class KYTextBoxForCust : KYSearchCondition
    {
        protected override Control[] CreateInputs()
        {
            return new Control[] { new TextBox { ID = "txtValue" } };
        }
    }
}
