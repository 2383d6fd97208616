/*
 * Lists users with search filters, paging and deletion, and opens modal dialogs to create or edit
 * a user and to set a user's permissions. A search stores its four filter values in ViewState
 * under "Condition". GridViewDataBind reruns that same query after paging, creating or deleting,
 * and before any search it lists everyone. The pager counts pages from 1 while the GridView counts
 * from 0, so each bind converts between them.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using ValraLix;

public partial class SystemSetting_UserManage_Users :PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
        // Dropdowns and dialog hooks are set up only on the first request; view state keeps them
        // afterwards.
        if (!Page.IsPostBack)
        {
            UserLogic user = UserLogic.GetInstance();
            DataSet dsInitData = user.GetInitData();
            drpRole.DataTextField = "ur_desc";
            drpRole.DataValueField = "ur_id";
            drpRole.DataSource = dsInitData.Tables["role"];
            drpRole.DataBind();
            // The blank item with value "-1" means "no filter", matching the "-1" defaults
            // GridViewDataBind uses before any search.
            drpRole.Items.Insert(0, new ListItem("", "-1"));

            // Applied to the state table before binding so the dropdown shows the processed
            // descriptions.
            GetMutillanguageDataTable(dsInitData.Tables["state"], "cde_code_descr");
            drpActive.DataTextField = "cde_code_descr";
            drpActive.DataValueField = "cde_code";
            drpActive.DataSource = dsInitData.Tables["state"];
            drpActive.DataBind();
            drpActive.Items.Insert(0, new ListItem("", "-1"));

            ShowModalDialog(btnCreate, "", "SystemSetting/UserManage/UserInfo.aspx", 400, 400, true);
            GridViewDataBind();
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Filter order is user ID, employee name, role, state: the same order as the four
        // arguments of the unfiltered query.
        ArrayList alCondition = new ArrayList();
        alCondition.Add(txtUserID.Text.Trim());
        alCondition.Add(txtEmployeeName.Text.Trim());
        alCondition.Add(drpRole.SelectedValue);
        alCondition.Add(drpActive.SelectedValue);
        this.ViewState["Condition"] = alCondition;
        UserLogic user = UserLogic.GetInstance();
        DataTable dtResultSource = user.GetUsersList(alCondition);
        // A new search resets to the first page; GridView page 0 shows as pager page 1.
        gvResult.PageIndex = 0;
        gvResult.DataSource = dtResultSource;
        gvResult.DataBind();
        pagerNav.RecordCount = dtResultSource.Rows.Count;
        pagerNav.PageSize = gvResult.PageSize;
        pagerNav.CurrentPageIndex = gvResult.PageIndex + 1;
        pagerNav.CustomInfoText = string.Format("共 {0} 项数据", dtResultSource.Rows.Count);
        

    }
    protected void gvResult_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ifbtnEdit = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
            // Cell 2 holds the user ID text, which is appended directly to both dialog URLs.
            string userToEditPage = "SystemSetting/UserManage/UserInfo.aspx?UserID=" + e.Row.Cells[2].Text;
            string userPrivePage = "SystemSetting/UserManage/UserPermission.aspx?UserID=" + e.Row.Cells[2].Text;
            ShowModalDialog(ifbtnEdit, "", userToEditPage, 400, 400, true);
            
            // The last cell opens the permission page in a wider 600x400 dialog.
            ShowModalDialog(e.Row.Cells[e.Row.Cells.Count-1], "", userPrivePage, 600, 400, true);
        }
    }
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        // Reruns the saved query so a user added in the create dialog appears in the list.
        GridViewDataBind();
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Set only when at least one row is ticked, so the rebind and the message are skipped when
        // nothing was selected.
        bool blnDelete = false;
        UserLogic user = UserLogic.GetInstance();
        foreach (GridViewRow row in this.gvResult.Rows)
        {
            CheckBox cbx = (CheckBox)row.Cells[0].FindControl("chkSingleSelect");
            if (cbx.Checked)
            {
                blnDelete = true;
                // Deletes one user per ticked row, using the ID in cell 2; only rows on the
                // current page are checked.
                user.DeleteUser(row.Cells[2].Text);
            }
        }
        if (blnDelete == true)
        {
            GridViewDataBind();
            DisplayClientMessage("成功删除记录!");
        }
    }
    protected void pagerNav_PageChanged(object src, PageChangedEventArgs e)
    {
        pagerNav.CurrentPageIndex = e.NewPageIndex;
        // The pager index is 1-based; for example, pager page 3 becomes GridView PageIndex 2.
        gvResult.PageIndex = e.NewPageIndex - 1;
        GridViewDataBind();
    }

    private void GridViewDataBind()
    {
        DataTable dtResultList;
        UserLogic user = UserLogic.GetInstance();
        // No search has run yet, so every filter is empty or "-1".
        if (this.ViewState["Condition"] == null)
        {
            dtResultList = user.GetUsersList("", "", "-1", "-1");
        }
        else
        {
            ArrayList alCondition = (ArrayList)this.ViewState["Condition"];
            dtResultList = user.GetUsersList(alCondition);
        }
        gvResult.DataSource = dtResultList;
        gvResult.DataBind();
        pagerNav.RecordCount = dtResultList.Rows.Count;
        pagerNav.PageSize = gvResult.PageSize;
        pagerNav.CurrentPageIndex = gvResult.PageIndex + 1;
        pagerNav.CustomInfoText = string.Format("共 {0} 项数据", dtResultList.Rows.Count);
    }
}
