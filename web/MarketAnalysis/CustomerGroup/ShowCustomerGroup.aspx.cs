/*
 * Lists the customer groups whose CG_GRP_TYP is '0' and lets the user filter, sort, page, create,
 * edit and delete them. Page_Load checks permissions and keeps the modify right in ViewState.
 * gvCustGroupListBind runs a query built by BuildWhere from the filter fields and applies any sort
 * saved in ViewState. Create and edit open modal pages; when they return, the handlers reload the
 * grid only if Session["IsModify"] is not empty. Groups used in a promotion cannot be selected for
 * deletion, and their profile page opens with its editing actions turned off.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.Common;
using ValraLix;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using System.Text;

public partial class ShowCustomerGroup : PageBase
{
    CustomerGroupBA bal = new CustomerGroupBA();
 
    /// <summary>
    /// Null at the start of every request, so the first bind in a request queries the database and
    /// later binds in that request reuse the table.
    /// </summary>
    DataTable dataSource;
    protected string strCustGroupType;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            AuthorizationReview(Function.CUSTOMER_GROUP_SEARCH);
            if (!Lorrolio.CRMS.Common.Authorization.Validate(User_ID, Function.CUSTOMER_GROUP_SEARCH, Operate.Create))
                btnCreateCustGroup.Enabled = false;
            if (!Lorrolio.CRMS.Common.Authorization.Validate(User_ID, Function.CUSTOMER_GROUP_SEARCH, Operate.Delete))
                btnDeleteCustGroup.Enabled = false;
            // Saved for RowDataBound, which runs on later postbacks when the permission is not
            // checked again.
            ViewState["Edit"] = Authorization.Validate(User_ID, Function.CUSTOMER_GROUP_SEARCH,Operate.Modify);
            Session["globalConds"] = null;
            ShowModalDialog(btnCreateCustGroup, "新建客户群", "MarketAnalysis/CustomerGroup/CreateCustomerGroup.aspx", 530, 500, true);
            btnDeleteCustGroup.Attributes.Add("onclick", "return ShowConfirm('" + gvCustGroupList.ClientID + "')");
            ddlCondsBind();
            gvCustGroupListBind();
            ShowModalDialog(ibtnSearch, "查找员工", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600, true);
        }
        if (!this.Page.ClientScript.IsClientScriptBlockRegistered("selectAll"))
        {
            RegisterSelectAllCheckBox();
        }
    }
    private void ddlCondsBind() {
        ddlConds.DataSource=bal.GetAllCondColumName();
        ddlConds.DataTextField="COL_BUS_NM";
        ddlConds.DataValueField="COL_BUS_NM";
        ddlConds.DataBind();
        // Only the shown text is translated; the value keeps the raw column name, which BuildWhere
        // uses through ddlConds.Text.
        foreach (ListItem item in ddlConds.Items) item.Text = GetMutillanguage(item.Value);
    }
    
    private string BuildWhere()
    {
      StringBuilder sb=new StringBuilder();
      if (!string.IsNullOrEmpty(txtCustGroupName.Text))
      {
          // Single quotes are doubled, so a name of A'B becomes like '%A''B%'.
          sb.Append(" and CG_GRP_DESC like '%" + txtCustGroupName.Text.Replace("'", "''").ToString() + "%'");
      }
      // Index 0 means no condition filter; any other choice matches groups whose expression
      // contains that column name.
      if (ddlConds.SelectedIndex != 0)
      {
          sb.Append(" and CG_EXPRESSION like '%" + ddlConds.Text.Replace("'", "''") + "%'");
      }
      if (this.IsDate(txtBeginTime.Text))
      {
          sb.Append(" and CG_CREATE_DT >='" + txtBeginTime.Text + "'");
      }
      if (this.IsDate(txtEndTime.Text))
      {
          // The time of day is added so the end date covers that whole day and not only its
          // midnight.
          sb.Append(" and CG_CREATE_DT <='" + txtEndTime.Text + " 23:59:59'");
      }
      // The filter is turned on by the shown name, but the value matched is the employee id kept
      // in hfCreateBy.
      if (!string.IsNullOrEmpty(txtCreateBy.Text))
      {
          sb.Append(" and CG_CREATE_BY ='" + hfCreateBy.Value.Replace("'", "''") + "'");
      }
      // The group type filter and the newest-first order are always there; with no filter set the
      // clause is just the type test and the order.
      return "Where CG_GRP_TYP='0'" + sb.ToString() + " Order by CG_CREATE_DT Desc";
    }
    public void gvCustGroupListBind()
    {
        if(dataSource==null)
        dataSource = bal.SearchCustomerGroup(BuildWhere());
        DataView dvPrint = dataSource.DefaultView;
        if (this.ViewState["SortExpression"] != null && this.ViewState["SortDirection"] != null)
        {
            // Sorting the DataView changes only what is shown, not the row order of the stored
            // table.
            dvPrint.Sort = string.Format("{0} {1}", this.ViewState["SortExpression"].ToString(), this.ViewState["SortDirection"].ToString());
        }
        gvCustGroupList.DataSource = dvPrint;
        gvCustGroupList.DataBind();
        this.ViewState["DataSource"] = dataSource;
        pagerCustGroup.PageSize = gvCustGroupList.PageSize;
        pagerCustGroup.RecordCount = dataSource.Rows.Count;
        // The resource format gets the record count as {0} and the page count as {1}.
        pagerCustGroup.CustomInfoText = string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("COMMON_PAGE_CUSTOMER_TEXT"), pagerCustGroup.RecordCount, pagerCustGroup.PageCount);
    }
    protected void gvCustGroupList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvCustGroupList.PageIndex = e.NewPageIndex;
        if (dataSource != null)
        {
            gvCustGroupList.DataSource = dataSource;
            gvCustGroupList.DataBind();
            return;
        }
        gvCustGroupListBind();
    }
    protected void btnDeleteCustGroup_Click(object sender, EventArgs e)
    {
        ArrayList lista = new ArrayList();
        int count = 0;
        string deletedGroups = "";
        foreach (GridViewRow row in gvCustGroupList.Rows)
        {
            CheckBox ch = (CheckBox)row.FindControl("chkSelect");
            if (ch == null) return;
            if (ch.Checked)
            {
                Label key = row.FindControl("lblKey") as Label;
                Label groupName = row.FindControl("lblGrpDesc") as Label;
                lista.Add(key.Text);
                // Builds a comma list of the checked names, so groups A and B give "A,B".
                deletedGroups += string.Equals(deletedGroups, string.Empty) ? groupName.Text : ("," + groupName.Text);
                count++;
            }
        }
        {
            string[] keys = (string[])lista.ToArray(typeof(System.String));
            try
            {
                bal.DeleteCustGroupbyKey(keys);
                // The message appears only when some group was checked; the delete call is made
                // even with an empty key list.
                if (!string.Equals(deletedGroups, string.Empty)) {
                    DisplayClientMessage(string.Format("客户群({0})删除成功!", deletedGroups));
                }
            }
            catch (Exception ex)
            {
                DisplayClientMessage(ex.Message);
            }
            finally
            {
                gvCustGroupListBind();
            }
        }
    }

    protected void btnCreateCustGroup_Click(object sender, EventArgs e)
    {
        // The profile and create pages set this to "1" after a change, so an empty value means
        // there is nothing to reload.
        if (!string.IsNullOrEmpty(this.Session["IsModify"].ToString()))
        {
            gvCustGroupListBind();
        }
    }
    
    private void RegisterSelectAllCheckBox()
    {
        StringBuilder jsScript = new StringBuilder();
        
        jsScript.Append("<script Language='javascript'> ");
        jsScript.Append(
        "function showChecked(obj){" +
        "for(var i=0;i<document.form1.elements.length;i++){" +
        "if (document.form1.elements[i].type==\"checkbox\"){" +
        "if (!document.form1.elements[i].disabled){" +
        "document.form1.elements[i].checked=obj.checked;}}}}");
        jsScript.Append("</script>");
        this.Page.ClientScript.RegisterClientScriptBlock(typeof(System.String), "selectAll", jsScript.ToString());
    }
    protected void gvCustGroupList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            CheckBox chkAll = e.Row.FindControl("chkHeader") as CheckBox;
            if (chkAll != null)
            {
                chkAll.Attributes["onClick"] = "showChecked(this)";
            }
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox ch = e.Row.FindControl("chkSelect") as CheckBox;
            Label key = e.Row.FindControl("lblKey") as Label;
            // A group used in a promotion cannot be checked, so it cannot be deleted and its
            // profile opens read-only.
            if (bal.ExistsInPromotion(key.Text)) {
                ch.Enabled = false;
                ch.ToolTip = "该客户群已应用在推广方案中!";
            }
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            if ((bool) this.ViewState["Edit"])
            {
                if (ibtnEdit != null)
                {
                    // ch.Enabled turns into "True" or "False" in the URL, which the profile page
                    // reads as its Enabled value.
                    string url = "MarketAnalysis/CustomerGroup/CustomerGroupProfile.aspx?custgroupkey=" + key.Text + "&Enabled=" + ch.Enabled;
                    ShowModalDialog(ibtnEdit, "客户群信息", url, 680, 500, true);
                }
            }
            else
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = false;
            }
        }
    }
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        if (!string.IsNullOrEmpty(this.Session["IsModify"].ToString()))
        {
            gvCustGroupListBind();
        }
    }
    protected void gvCustGroupList_Sorting(object sender, GridViewSortEventArgs e)
    {
        this.ViewState["SortExpression"] = e.SortExpression;
        // The direction flips on every sort click, even when the column changes: the first click
        // gives ASC, the next DESC, then ASC again.
        this.ViewState["SortDirection"] = this.ViewState["SortDirection"] == null ? "ASC" : (this.ViewState["SortDirection"].ToString() == "ASC" ? "DESC" : "ASC");
        gvCustGroupListBind();
    }

    protected void pagerCustGroup_PageChanged(object src, PageChangedEventArgs e)
    {
        pagerCustGroup.CurrentPageIndex = e.NewPageIndex;
        gvCustGroupList.PageIndex = e.NewPageIndex - 1;
        gvCustGroupListBind();
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        gvCustGroupListBind();
    }
    protected void ibtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        if (this.Session["EmployeeExtend"] != null)
        {
            // The employee picker dialog leaves its choice in Session; the name fills the text box
            // and the id goes to hfCreateBy for BuildWhere.
            EmployeeExtend creator = Session["EmployeeExtend"] as EmployeeExtend;
            txtCreateBy.Text = creator.Name;
            hfCreateBy.Value = creator.EmployeeId;
            // Removed so the same choice is not used again on a later postback.
            Session.Remove("EmployeeExtend");
        }
    }
}
