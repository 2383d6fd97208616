/*
 * Shows the users currently logged in, with paging, column sorting and a select-all checkbox, and
 * forces the checked users out. gvLoginedUserListBind loads the list through the shared
 * OnlineManagerBA at most once per request, applies the sort kept in ViewState and refreshes the
 * pager. The signed-in user's own row cannot be checked, either directly or through select-all.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common.Resources;
using ValraLix;

public partial class SystemSetting_LoginedUsers : PageBase
{
    OnlineManagerBA om = new OnlineManagerBA();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            this.gvLoginedUserListBind();            
            base.DisplayClientConfirm("真的要进行该操作吗?该操作将强制退出已经登录的客户端!", this.btnForceExit);
        }
        //因为Checkbox控件产生的复选框无法使用普通下OUTPUT方式产生的javascript复选框的全选功能K
        //所以只有在此重新写javascript的全选功能,运行在客户端上完成GridView上的全选功能
        if (!Page.ClientScript.IsClientScriptBlockRegistered("selectAll"))
        {
            OnlineManagerBASelectAllCheckBox();
        }
    }

    /// <summary>
    /// 强制退出
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnForceExit_Click(object sender, EventArgs e)
    {
        ArrayList altRegions = new ArrayList();
        int count = 0;
        // Only rows on the current page are scanned, and a row without the checkbox ends the
        // handler before anyone is forced out. Each checked row contributes the text of its lblKey
        // label.
        foreach (GridViewRow row in this.gvLoginedUserList.Rows)
        {
            CheckBox cbx = (CheckBox)row.FindControl("chkSelect");
            if (cbx == null)
            {
                return;
            }
            if (cbx.Checked == true)
            {
                Label lblId = row.FindControl("lblKey") as Label;
                altRegions.Add(lblId.Text);
                count = count + 1;
            }
        }
        string[] keys = (string[])altRegions.ToArray(typeof(string));

        try
        {
            // Keys are forced out one at a time in order. An exception stops the remaining ones
            // and shows its message, and the list is reloaded in every case.
            for (int j = 0; j < count; j++)
            {                
                om.ForceExitLoginedUser(keys[j]);
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
        finally
        {
            this.gvLoginedUserListBind();
        }
    }    

    /// <summary>
    /// Holds the table for the current request only, since a new page object is built for each
    /// request. A null value triggers a fresh load.
    /// </summary>
    DataTable dataSource = null;
    //查询数据
    public void gvLoginedUserListBind()
    {        
        if (this.dataSource == null)
        {
            this.dataSource = om.GetLoginedUsers();
        }
        DataView view = this.dataSource.DefaultView;
        //添加设置GridView控件数据排序
        if (this.ViewState["SortExpression"] != null && this.ViewState["SortDirection"] != null)
        {
            // The sort is set on the table's DefaultView as the column name followed by ASC or
            // DESC. If either ViewState value is missing, no sort is set here.
            view.Sort = string.Format("{0} {1}", this.ViewState["SortExpression"].ToString(),
                     this.ViewState["SortDirection"].ToString());
        }
        this.gvLoginedUserList.DataSource = view;
        this.gvLoginedUserList.DataBind();
        this.ViewState["DataSource"] = this.dataSource;
        this.pagerLoginedUser.PageSize = this.gvLoginedUserList.PageSize;
        this.pagerLoginedUser.RecordCount = this.dataSource.Rows.Count;
        this.pagerLoginedUser.CustomInfoText = string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("COMMON_PAGE_CUSTOMER_TEXT")
        , this.pagerLoginedUser.RecordCount, this.pagerLoginedUser.PageCount);
    }

    protected void pagerLoginedUser_PageChanged(object src, PageChangedEventArgs e)
    {
        this.pagerLoginedUser.CurrentPageIndex = e.NewPageIndex;
        // The pager is 1-based and the grid is 0-based.
        this.gvLoginedUserList.PageIndex = e.NewPageIndex - 1;
        this.gvLoginedUserListBind();
    }
    protected void gvLoginedUserList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The GridView's own pager already gives a 0-based index. If the table was loaded earlier
        // in this request it is rebound directly; otherwise the full bind loads it.
        gvLoginedUserList.PageIndex = e.NewPageIndex;
        if (this.dataSource != null)
        {
            gvLoginedUserList.DataSource = this.dataSource;
            gvLoginedUserList.DataBind();
        }
        else
        {
            gvLoginedUserListBind();
        }
    }

    protected void gvLoginedUserList_Sorting(object sender, GridViewSortEventArgs e)
    {
        this.ViewState["SortExpression"] = e.SortExpression;
        // Each click flips the direction whatever the column: first click ASC, second DESC, third
        // ASC. Switching to another column continues from the last direction.
        this.ViewState["SortDirection"] = this.ViewState["SortDirection"] == null
            ? "ASC"
            : this.ViewState["SortDirection"].ToString() == "ASC" ? "DESC" : "ASC";
        this.gvLoginedUserListBind();
    }

    protected void gvLoginedUserList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            CheckBox chk_All = e.Row.FindControl("chkHeader") as CheckBox;
            if (chk_All != null)
            {
                //设置Header的转向javascript下的全选功能
                chk_All.Attributes["onClick"] = "showChecked(this)";
            }
        }
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // lblKey holds the value compared with base.User_ID, the same value btnForceExit_Click
            // passes to ForceExitLoginedUser.
            CheckBox cb = e.Row.FindControl("chkSelect") as CheckBox;
            Label lblGUID = e.Row.FindControl("lblKey") as Label;
            //当前登录的用户自己不能被强制退出
            if (lblGUID.Text.Trim() == base.User_ID)
            {
                cb.Enabled = false;
            }
        }
    }

    //创建javascript全选功能
    private void OnlineManagerBASelectAllCheckBox()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("<script Language='javascript'> ");
        sb.Append("function showChecked(obj){");
        sb.Append("for(var i=0;i<document.form1.elements.length;i++){");
        sb.Append("if (document.form1.elements[i].type==\"checkbox\"){");
        // The script sets every enabled checkbox in form1 to match the header checkbox, so
        // disabled boxes such as the user's own row are left unchanged.
        sb.Append("if (!document.form1.elements[i].disabled){");
        sb.Append("document.form1.elements[i].checked=obj.checked;}}}}");
        sb.Append("</script>");
        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "selectAll", sb.ToString());
    }

    protected void btnRefrech_Click(object sender, EventArgs e)
    {
        // Redirecting issues a fresh GET, so the page loads as a first request. Sort, paging and
        // selections are dropped and the list is reloaded.
        Response.Redirect("LoginedUsers.aspx");
    }
}
