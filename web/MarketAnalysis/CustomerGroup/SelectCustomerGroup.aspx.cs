/*
 * Shows a searchable, sortable, paged grid of customer groups whose type column is '0' and hands
 * the checked rows back through the session. On first load the page reads SelectMode from the
 * query string into ViewState, binds the condition drop-down and the grid, and wires the creator
 * picker dialog. Search, sort and paging all rebuild the grid through gvCustGroupListBind, which
 * queries with the filter from BuildWhere. The OK and Selected buttons turn each checked row into
 * a CustomerGroupData, store the collection under SelectedCustGroups and call the client
 * CloseWindow function. Single mode swaps the select-all script for one that keeps only one box
 * checked.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.Entities.CustomerGroupData;
using ValraLix;
using Lorrolio.CRMS.Common;
using System.Text;
using System.Web.SessionState;
public partial class SelectCustomerGroup : PageBase,IRequiresSessionState
{
    /// <summary>
    /// Each request gets a new page instance, so these fields start fresh every time and hold
    /// nothing between postbacks.
    /// </summary>
    CustomerGroupBA bal = new CustomerGroupBA();
    colCustGroup curCustGroups = new colCustGroup();
    /// <summary>
    /// Stays null until gvCustGroupListBind queries. Other handlers in the same request can then
    /// rebind without querying again.
    /// </summary>
    DataTable dataSource;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // Clears any earlier selection so a stale collection is not read if the user closes
            // without confirming.
            Session["SelectedCustGroups"] = null;
            if (Request.QueryString["SelectMode"] != null)
            {
                // Lower-cased so that "Single" or "SINGLE" also matches the "single" checks below.
                ViewState["SelectMode"] = Request.QueryString["SelectMode"].ToLower();
            }
            else
            {
                ViewState["SelectMode"] = string.Empty;
            }

            // The creator box can only be filled by ibtnSearch_Click, which also sets the hidden
            // employee id that BuildWhere filters on.
            this.txtCreateBy.Attributes["readonly"] = "readonly";
            ShowModalDialog(this.ibtnSearch, "选择创建人", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600, true);
            ddlCondsBind();
            gvCustGroupListBind();
        }
        // Script blocks are not kept across postbacks, so the matching checkbox script is
        // registered again on every request.
        if (ViewState["SelectMode"].ToString() =="single")
        {
            if (!Page.ClientScript.IsClientScriptBlockRegistered("selectSingle"))
            {
                RegisterSelectSingleCheckBox();
            }
        }
        else
        {
            if (!Page.ClientScript.IsClientScriptBlockRegistered("selectAll"))
            {
                RegisterSelectAllCheckBox();
            }
        }
    }

    private void ddlCondsBind()
    {
        // Both text and value are the business column name. The value keeps the raw name for
        // BuildWhere, and only the text is translated.
        ddlConds.DataSource = bal.GetAllCondColumName();
        ddlConds.DataTextField = "COL_BUS_NM";
        ddlConds.DataValueField = "COL_BUS_NM";
        ddlConds.DataBind();
        foreach (ListItem item in ddlConds.Items) item.Text = GetMutillanguage(item.Value);
    }

    /// <summary>
    /// Each filter is added only when its input is filled in or valid, so empty boxes leave the
    /// query unfiltered. Single quotes are doubled inside the literals. For example, the name Bob's
    /// gives " and CG_GRP_DESC like '%Bob''s%'".
    /// </summary>
    private string BuildWhere()
    {
        StringBuilder strWhere = new StringBuilder();
        if (!string.IsNullOrEmpty(txtCustGroupName.Text))
        {
            strWhere.Append(" and CG_GRP_DESC like '%" + txtCustGroupName.Text.Replace("'", "''").ToString() + "%'");
        }
        // Index 0 counts as "no condition". ListControl.Text returns the selected value, which is
        // the untranslated column name, so the filter matches it as a substring of the group
        // expression.
        if (ddlConds.SelectedIndex != 0)
        {
            strWhere.Append(" and CG_EXPRESSION like '%" + ddlConds.Text.Replace("'", "''") + "%'");
        }
        // Bad or empty dates are skipped rather than added as text. Begin and end are both
        // inclusive.
        if (IsDate(txtBeginTime.Text))
        {
            strWhere.Append(" and CG_CREATE_DT >='" + txtBeginTime.Text.Replace("'", "''") + "'");
        }
        if (IsDate(txtEndTime.Text))
        {
            strWhere.Append(" and CG_CREATE_DT <='" + txtEndTime.Text.Replace("'", "''") + "'");
        }
        // Checks the visible name but filters on the hidden employee id set in ibtnSearch_Click.
        if (!string.IsNullOrEmpty(txtCreateBy.Text))
        {
            strWhere.Append(" and CG_CREATE_BY ='" + (hfCreateBy.Value ?? string.Empty).Replace("'", "''") + "'");
        }

        // Always limits rows to group type '0' and sorts newest first. A sort stored in ViewState
        // is applied later on the DataView.
        string sql = "Where CG_GRP_TYP='0'"
                   + strWhere.ToString()
                   + " Order by CG_CREATE_DT Desc";

        return sql;
    }

    public void gvCustGroupListBind()
    {
        // dataSource is empty on every new request, so each search, sort or page change runs a
        // fresh query with the current filters.
        if (dataSource == null)
        {
            dataSource = bal.SearchCustomerGroup(BuildWhere());
        }

        DataView dataView = dataSource.DefaultView;
        if ((ViewState["SortExpression"] != null) && (ViewState["SortDirection"] != null))
        {
            // Sorting is done in memory on the DataView. SortExpression must be a column name of
            // the returned table.
            dataView.Sort = string.Format("{0} {1}", ViewState["SortExpression"].ToString(), ViewState["SortDirection"].ToString());
        }

        gvCustGroupList.DataSource = dataView;
        gvCustGroupList.DataBind();

        ViewState["DataSource"] = dataSource;
        // The external pager only gets the total row count and page size. The grid does the real
        // paging through its PageIndex.
        pagerCustGroup.PageSize = gvCustGroupList.PageSize;
        pagerCustGroup.RecordCount = dataSource.Rows.Count;
    }
    protected void gvCustGroupList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvCustGroupList.PageIndex = e.NewPageIndex;
        // Rebinds without any stored sort when data is already loaded this request. Otherwise it
        // falls back to the full bind, which runs the query and applies the sort.
        if (dataSource != null)
        {
            gvCustGroupList.DataSource = dataSource;
            gvCustGroupList.DataBind();
        }
        else
        {
            gvCustGroupListBind();
        }
    }
    protected void btnOk_Click(object sender, EventArgs e)
    {
        if (curCustGroups == null)
        {
            curCustGroups = new colCustGroup();
        }

        foreach (GridViewRow row in gvCustGroupList.Rows)
        {
            CheckBox cbo = (CheckBox)row.FindControl("chkSelect");
            // If a row lacks the checkbox, the handler returns before anything is stored, so the
            // session keeps the null set on first load.
            if (cbo == null)
            {
                return;
            }
            if (cbo.Checked)
            {
                CustomerGroupData tempGroup = new CustomerGroupData();
                Label lblKey = row.FindControl("lblKey") as Label;
                tempGroup.CgCustGrpKey = Convert.ToInt32(lblKey.Text);
                tempGroup.CgGrpTyp = 0;
                // Cells 2 to 7 are read by position, so they must match the grid's column order.
                // Cell text is HTML-encoded output, so an empty cell may not be an empty string.
                tempGroup.CgGrpDesc = row.Cells[2].Text;

                // A count that is not a number becomes 0. Dates that fail IsDate keep the
                // property's default value.
                if (IsNumeric(row.Cells[3].Text))
                {
                    tempGroup.CgCustGrpCnt = Convert.ToInt32(row.Cells[3].Text);
                }
                else
                {
                    tempGroup.CgCustGrpCnt = 0;
                }

                if (IsDate(row.Cells[4].Text))
                {
                    tempGroup.CgCreateDt = Convert.ToDateTime(row.Cells[4].Text);
                }
                tempGroup.CgCreateBy = row.Cells[5].Text;

                if (IsDate(row.Cells[6].Text))
                {
                    tempGroup.CgLastMaintDt = Convert.ToDateTime(row.Cells[6].Text);
                }
                tempGroup.CgLastMainBy = row.Cells[7].Text;

                curCustGroups.Add(tempGroup);
            }
        }
        // The collection holds only the rows checked on the current grid page. Checks on other
        // pages are not kept.
        Session["SelectedCustGroups"] = curCustGroups;
        ClientScript.RegisterStartupScript(typeof(string), "close", "<script>CloseWindow();</script>");

    }

    private void RegisterSelectAllCheckBox()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script Language='javascript'> ");
        sb.Append("function showChecked(obj){");
        // Copies the header box's state to every enabled checkbox in form1, including the header
        // itself.
        sb.Append("for(var i=0;i<document.form1.elements.length;i++){");
        sb.Append("if (document.form1.elements[i].type==\"checkbox\"){");
        sb.Append("if (!document.form1.elements[i].disabled){");
        sb.Append("document.form1.elements[i].checked=obj.checked;}}}}");
        sb.Append("</script>");

        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "selectAll", sb.ToString());
    }

    private void RegisterSelectSingleCheckBox()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script Language='javascript'> ");
        sb.Append("function CheckedSingle(obj){");
        sb.Append("for(var i=0;i<document.form1.elements.length;i++){");
        sb.Append("if (document.form1.elements[i].type==\"checkbox\"){");
        sb.Append("if (!document.form1.elements[i].disabled){");
        // Unchecks every other enabled checkbox in form1, so at most one row stays checked. It
        // tells boxes apart by the id attribute set in RowDataBound.
        sb.Append("if (document.form1.elements[i].id!=obj.id){");
        sb.Append("document.form1.elements[i].checked=false;}}}}}");
        sb.Append("</script>");

        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "selectSingle", sb.ToString());
    }
    protected void gvCustGroupList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            CheckBox chkHeader = e.Row.FindControl("chkHeader") as CheckBox;
            // In single mode the header box is hidden, because selecting all would break the
            // one-row rule.
            if (ViewState["SelectMode"].ToString() == "single")
            {
                chkHeader.Visible = false;
            }
            else if (chkHeader != null)
            {
                chkHeader.Attributes["onClick"] = "showChecked(this)";
            }
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox cbo = e.Row.FindControl("chkSelect") as CheckBox;
            Label lblKey = e.Row.FindControl("lblKey") as Label;

            if (ViewState["SelectMode"].ToString() == "single")
            {
                // Uses the group key as the client id so CheckedSingle can tell the clicked box
                // from the rest.
                cbo.Attributes["id"] = lblKey.Text;
                cbo.Attributes["onClick"] = "CheckedSingle(this)";
            }
        }
    }
    protected void gvCustGroupList_Sorting(object sender, GridViewSortEventArgs e)
    {
        ViewState["SortExpression"] = e.SortExpression;
        // The direction flips on every click whatever the column. The first sort is ASC, the next
        // DESC, then ASC again, so a new column may start DESC.
        ViewState["SortDirection"] = ViewState["SortDirection"] == null ? "ASC" :
                                     ViewState["SortDirection"].ToString() == "ASC" ? "DESC" :
                                     "ASC";
        gvCustGroupListBind();
    }
    protected void pagerCustGroup_PageChanged(object src, PageChangedEventArgs e)
    {
        pagerCustGroup.CurrentPageIndex = e.NewPageIndex;
        // The pager counts pages from 1 and the grid from 0, so pager page 3 shows grid page index
        // 2.
        gvCustGroupList.PageIndex = e.NewPageIndex - 1;
        gvCustGroupListBind();
    }
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        gvCustGroupListBind();
    }
    protected void btnSelected_Click(object sender, EventArgs e)
    {
        // Does the same as btnOk_Click: collects checked rows from the current page, stores them
        // under SelectedCustGroups and closes the window on the client.
        if (curCustGroups == null)
        {
            curCustGroups = new colCustGroup();
        }

        foreach (GridViewRow row in gvCustGroupList.Rows)
        {
            CheckBox cbo = (CheckBox)row.FindControl("chkSelect");
            if (cbo == null)
            {
                return;
            }
            if (cbo.Checked)
            {
                CustomerGroupData tempGroup = new CustomerGroupData();
                Label lblKey = row.FindControl("lblKey") as Label;
                tempGroup.CgCustGrpKey = Convert.ToInt32(lblKey.Text);
                tempGroup.CgGrpTyp = 0;
                tempGroup.CgGrpDesc = row.Cells[2].Text;
                
                if (IsNumeric(row.Cells[3].Text))
                {
                    tempGroup.CgCustGrpCnt = Convert.ToInt32(row.Cells[3].Text);
                }
                else
                {
                    tempGroup.CgCustGrpCnt = 0;
                }
                
                if (IsDate(row.Cells[4].Text))
                {
                    tempGroup.CgCreateDt = Convert.ToDateTime(row.Cells[4].Text);
                }
                tempGroup.CgCreateBy = row.Cells[5].Text; 
                
                if (IsDate(row.Cells[6].Text))
                {
                    tempGroup.CgLastMaintDt = Convert.ToDateTime(row.Cells[6].Text);
                }
                tempGroup.CgLastMainBy =row.Cells[7].Text;

                curCustGroups.Add(tempGroup);
            }
        }
        Session["SelectedCustGroups"] = curCustGroups;
        ClientScript.RegisterStartupScript(typeof(string), "close", "<script>CloseWindow();</script>");
    }
    protected void ibtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // The employee picker opened in Page_Load leaves its choice in the session. The entry is
        // removed once read, so an old choice is not applied on a later click.
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend employee = Session["EmployeeExtend"] as EmployeeExtend;
            this.txtCreateBy.Text = employee.Name;
            hfCreateBy.Value = employee.EmployeeId;
            Session.Remove("EmployeeExtend");
        }
    }
}
