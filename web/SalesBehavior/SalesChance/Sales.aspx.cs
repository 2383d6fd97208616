/*
 * Lists sales chances in a paged grid and lets permitted users search, create, view, edit, delete
 * and print them. Page_Load binds the default set from sales.GetDefaultData and sets
 * ViewState["lastOperate"] to "Default". The search button changes it to "Search", so every later
 * refresh in ResetGridView (after paging, create, edit commands or delete) reruns FilterData
 * instead of the default query. gvResult_RowDataBound locks individual rows by status and role.
 * SaveReportInformation stores the grid header and current filter values for the print dialog.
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
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

public partial class SalesBehavior_SalesChance_Sales : PageBase
{
    /// <summary>
    /// A single business-layer instance per request, shared by every handler on the page.
    /// </summary>
    Lorrolio.CRMS.BLL.SalesBehavior.Sales sales = new Lorrolio.CRMS.BLL.SalesBehavior.Sales();
    #region Page_Load()
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            AuthorizationReview(Function.SB_SALESCHANCE);
            // Kept in ViewState because gvResult_RowDataBound unboxes it as bool on every binding,
            // including postbacks; without this assignment that cast would fail.
            ViewState["AllowUpdate"] = Authorization.Validate(User_ID, Function.SB_SALESCHANCE, Operate.修改);
            DataTable dt = sales.GetDefaultData(this.UserInfo.EmployeeID, this.UserInfo.UserID);
            
                // Binding happens before the pager is set up because gvResult.PageCount is only
                // meaningful after DataBind.
                gvResult.DataSource = dt;
                gvResult.DataBind();
                gvResult.PageIndex = 0;

                UIHelper.BindCodesToDdl(this.drpPhase, "SRF_PHASE", true);
                this.pagerNav.RecordCount = dt.Rows.Count;
                this.pagerNav.PageSize = gvResult.PageSize;
                // The pager counts pages from 1 and the GridView from 0, so grid page 0 is shown
                // as pager page 1.
                this.pagerNav.CurrentPageIndex = gvResult.PageIndex + 1;
                // Shows the total row count and page count; for example, 45 rows with a PageSize
                // of 20 give 3 pages.
                this.pagerNav.CustomInfoText = String.Format("共 {0} 项数据/共 {1} 页", dt.Rows.Count, gvResult.PageCount);

                PageBase.ShowModalDialog2(this.btnCreate, "SB_NEW_SALESCHANCE", String.Format("SalesBehavior/SalesChance/CreateNewSale.aspx"), 580, 530, true);
                // "Default" makes ResetGridView reload GetDefaultData rather than rerun the search
                // form.
                this.ViewState["lastOperate"] = "Default";

                this.btnCreate.Enabled = Authorization.Validate(this.User_ID, Function.SB_SALESCHANCE, Operate.新增);
                this.btnDelete.Enabled = Authorization.Validate(this.User_ID, Function.SB_SALESCHANCE, Operate.删除);

                // The report ID is the numeric value of Function.SB_SALESCHANCE formatted as a
                // decimal string.
                PageBase.ShowModalDialog2(this.btnPrint, "Sales", "Print.aspx?reportID=" + ((int)Function.SB_SALESCHANCE).ToString("D"), 700, 500); 

            // Saved on first load so the print dialog already has a grid header and empty filters
            // before any search.
            SaveReportInformation();
        }
    }
    #endregion
    #region 查询事件
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // FilterData binds the grid itself and returns the row count.
        int count = FilterData();
        gvResult.PageIndex = 0;
        this.pagerNav.RecordCount = count;
        this.pagerNav.PageSize = gvResult.PageSize;
        this.pagerNav.CurrentPageIndex = gvResult.PageIndex;
        this.pagerNav.CustomInfoText = String.Format("共 {0} 项数据/共 {1} 页", count, gvResult.PageCount);
        // This must be set before ResetGridView so the refresh reruns FilterData. That second pass
        // binds from page 0 and overwrites the pager values set above, including the 1-based page
        // index.
        this.ViewState["lastOperate"] = "Search";
        ResetGridView();
        //保存报表时需要的查询过滤条件
        this.SaveReportInformation();
    }
    #endregion
    #region 为grid绑定数据
    protected void gvResult_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView rowInfo = e.Row.DataItem as DataRowView;
            // The code depends on fixed column positions: 0 checkbox, 1 edit button, 2 sales
            // number, 3 subject, 5 owning employee, 6 intent, 9 status. Reordering the grid's
            // columns breaks every index here and in the delete handler.
            e.Row.Cells[3].Text = Method.SubString(rowInfo["SRF_SUBJECT"].ToString(), 10);
            e.Row.Cells[6].Text = Method.SubString(rowInfo["CUST_INTENT"].ToString(), 10);

            ImageButton ibtnEdit = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
            string updateScriptKey = "SB_UPDATE_SALESCHANCE"; ;
            // The sales number is read from cell 2 and identifies the record for both the edit
            // dialog and the view dialog.
            string updateScriptPath = "SalesBehavior/SalesChance/CreateNewSale.aspx?operate=Edit&salesNum=" + e.Row.Cells[2].Text;
            string viewScriptPath = "SalesBehavior/SalesChance/ViewSales.aspx?salesNum=" + e.Row.Cells[2].Text;
            PageBase.ShowModalDialog2(ibtnEdit, updateScriptKey, updateScriptPath, 520, 530);
            PageBase.ShowModalDialog(e.Row.Cells[2], "SB_REVIEW_SALESCHANCE", viewScriptPath, 520, 450);
            // Without update permission, every row's edit button is disabled and shows the greyed
            // image. The row checkbox stays usable.
            if (!(bool)ViewState["AllowUpdate"])
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            //判断已完成的销售机会
            if (e.Row.Cells[9].Text == "完成")
            {
                // A completed row (status cell 9 equals the completed text) loses both its
                // checkbox and its edit button, so it cannot be deleted or edited whatever the
                // user's role.
                CheckBox chk = e.Row.Cells[0].FindControl("chkSingleSelect") as CheckBox;
                chk.Enabled = false;
                ImageButton ibtn = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
                ibtn.Enabled = false;
                ibtn.ImageUrl = "~/images/disedit.png";
            }
            else
            {
                //判断销售管理
                if (Authorization.VaildateSalesManager(User_ID))
                {
                    // For sales managers, a row owned by another employee is locked. "&nbsp;" is
                    // what an empty bound cell renders, so rows with no owner stay editable.
                    if (e.Row.Cells[5].Text != "&nbsp;" && e.Row.Cells[5].Text != this.UserInfo.EmployeeName)
                    {
                        CheckBox chk = e.Row.Cells[0].FindControl("chkSingleSelect") as CheckBox;
                        chk.Enabled = false;
                        ImageButton ibtn = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
                        ibtn.Enabled = false;
                        ibtn.ImageUrl = "~/images/disedit.png";
                    }
                }
                //判断市场专员
                if (Authorization.VaildateMarketing(User_ID))
                {
                    // For marketing users, any row that already has an owner is locked. Both ""
                    // and "&nbsp;" count as no owner. A user with both roles gets both checks.
                    if (e.Row.Cells[5].Text != "" && e.Row.Cells[5].Text != "&nbsp;")
                    {
                        CheckBox chk = e.Row.Cells[0].FindControl("chkSingleSelect") as CheckBox;
                        chk.Enabled = false;
                        ImageButton ibtn = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
                        ibtn.Enabled = false;
                        ibtn.ImageUrl = "~/images/disedit.png";
                    }
                }
            }
        }
    }
    #endregion
    #region 修改刷新
    /// <summary>
    /// Rebinds the grid with the last query so the list shows the current data.
    /// </summary>
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        ResetGridView();
    }
    #endregion

    #region 删除事件
    /// <summary>
    /// Walks the checked rows. A row whose owner cell is empty goes through DeleteSales, any other
    /// row through DeleteSalesBySP. Any return value other than "0" is collected and later reported
    /// as a record that is in use and could not be deleted.
    /// </summary>
    protected void btnDelete_Click1(object sender, EventArgs e)
    {
        bool ifCheck = false;
        string delChance = "";
        foreach (GridViewRow gr in gvResult.Rows)
        {
            CheckBox chkSelect = (CheckBox)gr.Cells[0].FindControl("chkSingleSelect");
            if (chkSelect.Checked)
            {
                ifCheck = true;
                if (gr.Cells[5].Text == "")
                {
                    string delNum = sales.DeleteSales(gr.Cells[2].Text);
                    if (delNum != "0")
                        delChance = delChance + delNum + ",";

                }
                else
                {
                    string delNum = sales.DeleteSalesBySP(gr.Cells[2].Text);
                    if (delNum != "0")
                        delChance = delChance + delNum + ",";

                }
            }
        }

        if (delChance != "")
        {
            // Drops the trailing comma, for example "S1,S2," becomes "S1,S2".
            delChance = delChance.Remove(delChance.Length - 1);
        }
        // When no row is checked, nothing happens: no refresh and no message.
        if (ifCheck)
        {
            ResetGridView();

            if (delChance == "")
            {
                DisplayClientMessageByKey("COMMON_MESSAGE_DELETE");
            }
            else
            {
                DisplayClientMessage("下列销售机会正在被使用不能删除:" + delChance);
            }
        }
    }
    #endregion
    #region 刷新GridView
    /// <summary>
    /// Reruns whichever query was used last and keeps the grid's current page, showing it 1-based
    /// in the pager.
    /// </summary>
    protected void ResetGridView()
    {
        int count = 0;
        // ViewState["lastOperate"] is always set in Page_Load, so it is never null here on a
        // postback.
        if (this.ViewState["lastOperate"].ToString() == "Search")
        {
            count = FilterData();
        }
        else
        {
            DataTable dt = sales.GetDefaultData(this.UserInfo.EmployeeID, this.UserInfo.UserID);
                gvResult.DataSource = dt;
                gvResult.DataBind();
                count = dt.Rows.Count;
           
        }
        this.pagerNav.RecordCount = count;
        this.pagerNav.PageSize = gvResult.PageSize;
        this.pagerNav.CurrentPageIndex = gvResult.PageIndex + 1;
        this.pagerNav.CustomInfoText = String.Format("共 {0} 项数据/共 {1} 页", count, gvResult.PageCount);
    }
    #endregion
    #region 分页事件
    /// <summary>
    /// Converts the pager's 1-based page to the grid's 0-based index before rebinding; for example,
    /// pager page 3 becomes PageIndex 2.
    /// </summary>
    protected void pagerNav_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        this.pagerNav.CurrentPageIndex = e.NewPageIndex;
        gvResult.PageIndex = e.NewPageIndex - 1;
        ResetGridView();
    }
    #endregion
    #region 根据查询条件检索销售
    /// <summary>
    /// Builds a condition string from fragments that each start with " and " and use the aliases c
    /// and s. Each fragment comes with a matching SqlParameter added to al, and the parameter name
    /// must equal the placeholder in its fragment. An empty field adds neither. The result is
    /// passed to sales.SearchResult and bound to the grid, and the row count is returned.
    /// </summary>
    protected int FilterData()
    {
        ArrayList al = new ArrayList();
        string condition = "";
        if (this.txtCustomerNumber.Text.Trim 
            () != "")
        {
            condition = condition + " and c.CUST_KEY like @CUST_KEY" ;
            SqlParameter param = new SqlParameter("@CUST_KEY", SqlDbType.NVarChar, 20);
            // Customer number is a prefix match, for example "C01" becomes "C01%".
            param.Value = this.txtCustomerNumber.Text.Trim() + "%";
            al.Add(param);
        }
        if (this.txtCustomer.Text.Trim() != "")
        {
            condition = condition + " and c.CUS_NM_LINE like @CUS_NM_LINE";
            SqlParameter param = new SqlParameter("@CUS_NM_LINE", SqlDbType.NVarChar, 20);
            // Customer name is a contains match, so "abc" becomes "%abc%". Contact, subject,
            // address and description below work the same way.
            param.Value = "%" + this.txtCustomer.Text.Trim() + "%";
            al.Add(param);
        }
        if (this.txtLinkman.Text.Trim() != "")
        {
            // A contact name matches through a subquery over the customer and contact tables,
            // keeping chances whose customer has a matching contact.
            condition = condition + " and s.srf_cust_key in (select c.cust_key from cust c, CUST_CONTACTMAN cm where c.cust_key = cm.ccm_cust_key and cm.ccm_name like @ccm_name) ";
            SqlParameter param = new SqlParameter("@ccm_name", SqlDbType.NVarChar, 20);
            param.Value = "%" + this.txtLinkman.Text.Trim() + "%";
            al.Add(param);
        }
        if (this.txtPhone.Text.Trim() != "")
        {
            // The phone number must match the contact's phone exactly; no wildcards are added.
            condition = condition + " and s.srf_cust_key in (select c.cust_key from cust c, CUST_CONTACTMAN cm where c.cust_key = cm.ccm_cust_key and cm.ccm_tel = @ccm_tel) ";
            SqlParameter param = new SqlParameter("@ccm_tel", SqlDbType.NVarChar, 20);
            param.Value = this.txtPhone.Text.Trim();
            al.Add(param);
        }
        
        if (this.txtTheme.Text.Trim() != "")
        {
            condition = condition + " and s.SRF_SUBJECT like @SRF_SUBJECT";
            SqlParameter param = new SqlParameter("@SRF_SUBJECT", SqlDbType.NVarChar, 20);
            param.Value = "%" + this.txtTheme.Text.Trim() + "%";
            al.Add(param);
        }
        if (this.txtAddress.Text.Trim() != "")
        {
            condition = condition + " and c.CUS_ADDR_LINE1 like @CUS_ADDR_LINE1";
            SqlParameter param = new SqlParameter("@CUS_ADDR_LINE1", SqlDbType.NVarChar, 20);
            param.Value = "%" + this.txtAddress.Text.Trim() + "%";
            al.Add(param);
        }
        // An empty selected value skips the phase filter; any other value is sent as an Int
        // parameter.
        if (this.drpPhase.SelectedValue != "")
        {
            condition = condition + " and s.srf_phase = @srf_phase";
            SqlParameter param = new SqlParameter("@srf_phase", SqlDbType.Int);
            param.Value = this.drpPhase.SelectedValue;
            al.Add(param);
        }
        if (this.txtDescript.Text.Trim() != "")
        {
            condition = condition + " and s.SRF_CONTENT like @SRF_CONTENT";
            SqlParameter param = new SqlParameter("@SRF_CONTENT", SqlDbType.NVarChar, 1000);
            param.Value = "%" + this.txtDescript.Text.Trim() + "%";
            al.Add(param);
        }
        // With both dates given, the end bound gets " 23:59:59" appended so records created during
        // the whole end day are included. Both bounds are sent as NVarChar strings.
        if (this.txtBeginDate.Value.Trim() != "" && this.txtEndDate.Value.Trim() != "")
        {
            condition = condition + " and s.SRF_CREATE_DT >= @SRF_CREATE_BEGIN and s.SRF_CREATE_DT <= @SRF_CREATE_END";

            SqlParameter param = new SqlParameter("@SRF_CREATE_BEGIN", SqlDbType.NVarChar, 20);
            param.Value = this.txtBeginDate.Value.Trim();
            al.Add(param);

            param = new SqlParameter("@SRF_CREATE_END", SqlDbType.NVarChar, 20);
            param.Value = this.txtEndDate.Value.Trim() + " 23:59:59";
            al.Add(param);
        }
        else
        {
            // With only a start date, the end bound is the end of today, formatted with the
            // current culture's short date.
            if (this.txtBeginDate.Value.Trim() != "" && this.txtEndDate.Value.Trim() == "")
            {
                condition = condition + " and s.SRF_CREATE_DT >= @SRF_CREATE_BEGIN and s.SRF_CREATE_DT <= @SRF_CREATE_END";

                SqlParameter param = new SqlParameter("@SRF_CREATE_BEGIN", SqlDbType.NVarChar, 20);
                param.Value = this.txtBeginDate.Value.Trim();
                al.Add(param);

                param = new SqlParameter("@SRF_CREATE_END", SqlDbType.NVarChar, 20);
                param.Value = DateTime.Today.ToShortDateString() + " 23:59:59";
                al.Add(param);
            }
            // With only an end date, the start bound is fixed at "1900-01-01".
            if(this.txtBeginDate.Value.Trim() == "" && this.txtEndDate.Value.Trim() != "")
            {
                condition = condition + " and s.SRF_CREATE_DT >= @SRF_CREATE_BEGIN and s.SRF_CREATE_DT <= @SRF_CREATE_END";

                SqlParameter param = new SqlParameter("@SRF_CREATE_BEGIN", SqlDbType.NVarChar, 20);
                param.Value = "1900-01-01";
                al.Add(param);

                param = new SqlParameter("@SRF_CREATE_END", SqlDbType.NVarChar, 20);
                param.Value = this.txtEndDate.Value.Trim()  +" 23:59:59" ;
                al.Add(param);
            }
        }
        // Scopes results by role. A user with the general-manager view sees everything. Otherwise,
        // a sales-manager view limits results to customers assigned to the user's employee ID, and
        // anyone else sees only chances they created. The unbraced else belongs to the inner if.
        if (!Authorization.Validate(User_ID, Function.总经理视图,Operate.显示))
            if (Authorization.Validate(User_ID, Function.销售经理视图, Operate.显示))
            {
                if (this.UserInfo != null)
                {
                    condition = condition + " and c.cus_emp_id = @employeeNum ";
                    SqlParameter param = new SqlParameter("@employeeNum", SqlDbType.NVarChar, 20);
                    param.Value = this.UserInfo.EmployeeID  ;
                    al.Add(param);
                }
            }
            else
            {
                condition = condition + " and s.SRF_CREATE_BY = @userName";
                SqlParameter param = new SqlParameter("@userName", SqlDbType.NVarChar, 20);
                param.Value = UserInfo.UserID;
                al.Add(param);
            }
        DataTable dt = sales.SearchResult(condition, al);
        gvResult.DataSource = dt;
        gvResult.DataBind();
        return dt.Rows.Count;
    }
    #endregion
    #region 行命令刷新
    /// <summary>
    /// An "EditBind" row command only rebinds the grid with the last query.
    /// </summary>
    protected void gvResult_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "EditBind")
        {
            ResetGridView();
        }
    }
    #endregion
    private void SaveReportInformation()
    {
        string gridView = "";
        // The Service is keyed by user and function, so the saved header and filters belong to
        // this user's sales-chance report.
        Service service = new Service(User_ID, Function.SB_SALESCHANCE);
        gridView = service.BuildGridviewHead(this.gvResult, 2);
        service.SetGridviewHead(gridView);

        // Cleared first so filters from an earlier search are not kept alongside the new ones.
        service.ClearFilter();
        service.SetFilter("客户编号", this.txtCustomerNumber.Text);
        service.SetFilter("客户名称", this.txtCustomer.Text);
        service.SetFilter("联系人",this.txtLinkman.Text);
        service.SetFilter("联系电话",this.txtPhone.Text);
        service.SetFilter("地址",this.txtAddress.Text);
        service.SetFilter("机会主题",this.txtTheme.Text);
        // Stores the phase dropdown's display text rather than its code value.
        service.SetFilter("销售阶段",this.drpPhase.SelectedItem.Text);
        service.SetFilter("机会描述",this.txtDescript.Text);
        service.SetFilter("创建时间", this.txtBeginDate.Value);
        service.SetFilter("结束时间", this.txtEndDate.Value); 

    } 

}
