/*
 * Account condition made of a drop-down, drpValue, followed by a text box, txtValue.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls.CustomSearch
{
    /// <summary>
    /// 自定义查询条件：账号（下拉框和文本框）
    /// </summary>
    public class KYTextBoxSearchWithDrp : KYSearchCondition
    {
        protected override Control[] CreateInputs()
        {
            return new Control[] { new DropDownList { ID = "drpValue" }, new TextBox { ID = "txtValue" } };
        }
    }
}
