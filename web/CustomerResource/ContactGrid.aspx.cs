/*
 * Shows up to three contacts of the customer named by the "custkey" query string, and wires client
 * dialogs for adding a contact, viewing one and listing all of them. The grid headers, the grid
 * and the dialogs are set up once, on the first request. Each dialog's postback handler rebinds
 * the grid and then refreshes the parent window through RefreshParent. Every method reads
 * Request["custkey"] directly, so postbacks also expect that parameter in the URL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities;

public partial class CustomerResource_ContactGrid : PageBase
{
    #region 页面事件
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a custkey nothing is set up, so the grid stays unbound and the buttons get no
        // dialogs.
        if (!IsPostBack && Request["custkey"] != null)
        {
            // Header texts are looked up from language resources by key. Column 0 keeps its markup
            // text, and these indexes must match the column order in the grid markup.
            gvContactList.Columns[1].HeaderText = base.GetMutillanguage("CustomerResource_ContactName");
            gvContactList.Columns[2].HeaderText = base.GetMutillanguage("SETWINDOW_SW_NAME_10020_14");
            gvContactList.Columns[3].HeaderText = base.GetMutillanguage("SETWINDOW_SW_NAME_10020_2");
            gvContactList.Columns[4].HeaderText = base.GetMutillanguage("CustomerResource_Post");
            gvContactList.Columns[5].HeaderText = base.GetMutillanguage("SETWINDOW_SW_NAME_10020_4");
            gvContactList.Columns[6].HeaderText = base.GetMutillanguage("SETWINDOW_SW_NAME_10020_7");

            BindGrid();

            // The key is URL-encoded so that characters such as & or spaces cannot break the
            // dialog's query string. Only this URL also trims the key.
            PageBase.ShowModalDialog2(btnNew, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=new&custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
            PageBase.ShowModalDialog2(btnContact, "CustomerResource_Contact", "CustomerResource/MoreContactsList.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString()), 715, 530, true);
        }
    }
    #endregion

    #region 创建联系人
    /// <summary>
    /// 绑定DataGrid
    /// </summary>
    private void BindGrid()
    {
        // Passing "TOP 3" limits the grid to three contacts; the complete list is reached through
        // the more-contacts dialog.
        DataTable dt = new CustContactManBLL().GetList(Request["custkey"].ToString(), "TOP 3");
        gvContactList.DataSource = dt;
        gvContactList.DataBind();
    }

    /// <summary>
    /// 查看更多联系人
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnContact_Click(object sender, EventArgs e)
    {
        //在子窗口查看多联系人，可能会对联系人进行删除操作，所以在这里刷新页面。
        BindGrid();
        RefreshParent();
    }

    /// <summary>
    /// 新建联系人
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        //新建联系人后，列表也需要刷新，将新建的联系人显示出来。
        BindGrid();
        RefreshParent();

    }

    /// <summary>
    /// DataGrid 的ItemDataBound
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvContactList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Only data rows carry these controls, so header and footer rows are skipped. Each
            // name link opens the contact in view mode, keyed by the text of the row's lblKey
            // label.
            LinkButton lbtnName = e.Row.FindControl("lbtnName") as LinkButton;
            Label lblKey = e.Row.FindControl("lblKey") as Label;

            ShowModalDialog2(lbtnName, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString()) + "&key=" +
                 HttpUtility.UrlEncode(lblKey.Text.Trim()),
                PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
        }
    }

    /// <summary>
    /// 从子窗口返回刷新DataGrid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnName_Click(object sender, EventArgs e)
    {
        BindGrid();
        RefreshParent();
    }

    private void RefreshParent()
    {
        // Sets returnValue on the parent window to true. If the parent page has an
        // 'ifrContactAvatar' iframe, reassigning its src to itself reloads it.
        base.ExecuteClientFunction("window.parent.returnValue = true; var iframe=window.parent.document.getElementById('ifrContactAvatar');if(iframe!=null){iframe.src = iframe.src;} ");
    }
    #endregion
}
