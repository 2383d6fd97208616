/*
 * City condition made of one drop-down, drpValue, which the base class adds and disables when
 * read-only.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls.CustomSearch
{
    /// <summary>
    /// 自定义查询条件：市（下拉框）
    /// </summary>
    public class KYCity : KYSearchCondition
    {
        protected override Control[] CreateInputs()
        {
            return new Control[] { new DropDownList { ID = "drpValue" } };
        }
    }
}
