/*
 * Page_Load sends first requests and postbacks to two handlers, and both are empty, so this
 * control runs no code of its own.
 */
using Lorrolio.CRMS.BLL.MarketingManagement;
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class MarketingManagement_Usercontrols_OrderSearche : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            OnInitialDisplay();
        }
        else
        {
            OnPostBack();
        }
    }

    /// <summary>
    /// 首次显示
    /// </summary>
    private void OnInitialDisplay()
    {

    }

    /// <summary>
    /// 回传处理
    /// </summary>
    private void OnPostBack()
    {
    }
}
