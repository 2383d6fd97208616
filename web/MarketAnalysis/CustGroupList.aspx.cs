/*
 * Lists customer groups in a paged, sortable grid, with search filters, create, edit and view
 * dialogs, and bulk delete. Every refresh goes through BindgvCustGroupList, which combines the
 * filter from BuildWhere with the sort held in view state. BuildWhere caches its filter in view
 * state, so paging, sorting and rebinding after a dialog reuse the last searched filter until
 * btnSearch_Click clears it. Sorting events update the sort fields and rebind. ResetSort clears
 * them. Row binding applies edit and delete permissions and wires each row's dialogs.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Xml.Linq;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Lorrolio.CRMS.BLL.MarketAnalysis;

public partial class MarketAnalysis_CustGroupList : PageBase
{
    CustomerGroupBL customerGroupBL = new CustomerGroupBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // All setup runs only on the first request; on postbacks the controls and grid settings
        // come back from view state.
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.EC0030);
            // The top and bottom create and delete buttons are shown only when the user holds the
            // matching permission for this screen.
            btnCreate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EC0030, ConstantEnum.Operate.NEW);
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EC0030, ConstantEnum.Operate.DELETE);
            btnCreateUp.Visible = btnCreate.Visible;
            btnDeleteUp.Visible = btnDelete.Visible;

            // Because the handler returns the script's result, a false result cancels the delete
            // postback.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvCustGroupList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvCustGroupList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            InitMuti();

            // Default dates are filled only when the page is opened without a query string: from
            // the first day of the current month to today.
            if (Request.QueryString.Count == 0)
            {
                dpkFrom.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
                dpkTo.Text = DateTime.Now.ToShortDateString();
            }
            BindddlCustGroupProperty();

            BindgvCustGroupList(1);

            ShowModalDialogClientReturn(ibtnSearch, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "hdfCreateBy|txtCreateBy");


            ShowModalDialog2(btnCreate, "MarketAnalysis_CreateCustomerGroup", "MarketAnalysis/CreateCustGroup.aspx", 722, 655);
            ShowModalDialog2(btnCreateUp, "MarketAnalysis_CreateCustomerGroup", "MarketAnalysis/CreateCustGroup.aspx", 722, 655);
        }
    }


    // 初始化多語言
    private void InitMuti()
    {
        // The header indexes must match the column order in the markup; columns 0 and 1 keep their
        // markup headers.
        gvCustGroupList.Columns[2].HeaderText = GetMutillanguage("MarketAnalysis_CustomerGroupName");
        gvCustGroupList.Columns[3].HeaderText = GetMutillanguage("MarketAnalysis_CustomerCount");
        gvCustGroupList.Columns[4].HeaderText = GetMutillanguage("MarketAnalysis_CreateDate");
        gvCustGroupList.Columns[5].HeaderText = GetMutillanguage("MarketAnalysis_CreateUser");
        gvCustGroupList.Columns[6].HeaderText = GetMutillanguage("COMMON_EditInfo_EditDT");
        gvCustGroupList.Columns[7].HeaderText = GetMutillanguage("COMMON_EditInfo_EditBy");

    }

    protected void pageCustomerGroup_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager is set here and again inside BindgvCustGroupList, which also reuses the cached
        // filter and current sort.
        pageCustomerGroup.CurrentPageIndex = e.NewPageIndex;
        BindgvCustGroupList(e.NewPageIndex);
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Clearing the cached filter makes BuildWhere read the search boxes again; without this, a
        // changed search would still show the old results.
        ViewState.Remove("strWhere");
        ResetSort();
        BindgvCustGroupList(1);
        // Only the first page is inspected: exactly one row on it opens that group's profile
        // read-only (Enabled=false).
        DataTable dataSource = (DataTable)gvCustGroupList.DataSource;
        if (dataSource.Rows.Count == 1)
        {
            string ID = dataSource.Rows[0]["CG_CUST_GRP_KEY"].ToString();
            string path = "MarketAnalysis/CustomerGroup/CustomerGroupProfile.aspx?custgroupkey={0}&Enabled={1}";
            ShowModalDialog2(new Button(), "MarketAnalysis_ViewCustomerGroup", string.Format(path, ID, "false"), 750, 580, false);
        }
    }
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        // Rebinds page 1 with the unchanged cached filter and no sort, so a newly created group
        // can appear.
        ResetSort();
        BindgvCustGroupList(1);

    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in gvCustGroupList.Rows)
        {
            if (row.RowType == DataControlRowType.DataRow)
            {
                CheckBox cbox = (CheckBox)row.FindControl("chkSelect");
                if (cbox.Checked)
                {
                    ImageButton ibtnEdit = (ImageButton)row.FindControl("ibtnEdit");
                    // The edit button's CommandArgument carries the group key, which must parse as
                    // an int.
                    int ID = Convert.ToInt32(ibtnEdit.CommandArgument);

                    // The group is read again first; if it no longer exists, the row is skipped
                    // without a message.
                    CustomerGroup customerGroup = customerGroupBL.GetCustomerGroupByID(ID);
                    if (customerGroup != null)
                    {
                        bool result = customerGroupBL.Delete(ID);
                        if (result)
                        {
                            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.EC_0030, ibtnEdit.CommandArgument, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                        }
                        else
                        {
                            LinkButton lbtnCustomerGroupName = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                            string msg = GetMutillanguage("MarketAnalysis_Msg_20");
                            msg = string.Format(msg, lbtnCustomerGroupName.Text);
                            DisplayClientMessage(msg);
                            // After the first failed delete the loop stops: groups deleted earlier
                            // stay deleted, later selections are left alone, and the grid is still
                            // rebound.
                            break;
                        }
                    }

                }
            }
        }
        BindgvCustGroupList(1);
    }
    protected void ibtnEdit_Click(object sender, EventArgs e)
    {
        ResetSort();
        BindgvCustGroupList(1);
    }
    /// <summary>
    /// 排序事件
    /// </summary>
    protected void gvCustGroupList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // A sort expression that matches no grid column is ignored, and the current sort and page
        // stay as they are.
        bool isColumnSort = gvCustGroupList.Columns.Cast<DataControlField>()
            .Any(f => !string.IsNullOrEmpty(f.SortExpression) && f.SortExpression == e.SortExpression);
        if (!isColumnSort)
        {
            return;
        }

        // Unbolds the previously sorted header and bolds the newly chosen one.
        foreach (DataControlField field in gvCustGroupList.Columns)
        {
            if (field.SortExpression == SortExpression)
            {
                field.HeaderStyle.Font.Bold = false;
            }
            if (field.SortExpression == e.SortExpression)
            {
                field.HeaderStyle.Font.Bold = true;
            }
        }

        // Clicking the same column toggles the direction, and a new column starts ascending; for
        // example Name, Name, Name gives ASC, DESC, ASC.
        if (SortExpression == e.SortExpression)
        {
            SortDirection = SortDirection == "DESC" ? "ASC" : "DESC";
        }
        else
        {
            SortExpression = e.SortExpression;
            SortDirection = "ASC";
        }

        BindgvCustGroupList(1);
    }
    /// <summary>
    /// 行绑定事件
    /// </summary>
    protected void gvCustGroupList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkSelect = (CheckBox)e.Row.FindControl("chkSelect");

            ImageButton ibtnEdit = (ImageButton)e.Row.FindControl("ibtnEdit");

            LinkButton lbtnCustomerGroupName = (LinkButton)e.Row.FindControl("lbtnCustomerGroupName");

            HiddenField hdfCustGroupUsedCount = (HiddenField)e.Row.FindControl("hdfCustGroupUsedCount");

            // Permissions are checked once for each data row, and each row disables its own edit
            // button or checkbox.
            bool isEditOperation = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EC0030, ConstantEnum.Operate.EDIT);
            if (!isEditOperation)
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = false;
            }

            bool isDeleteOperation = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EC0030, ConstantEnum.Operate.DELETE);
            if (!isDeleteOperation)
            {
                chkSelect.Enabled = false;
            }
            int CG_CUST_GRP_USED_COUNT = Convert.ToInt32(hdfCustGroupUsedCount.Value);
            // A group with a used count above zero cannot be selected, so it can never reach the
            // delete loop.
            if (CG_CUST_GRP_USED_COUNT > 0)
            {
                chkSelect.Enabled = false;
            }

            string path = "MarketAnalysis/CustomerGroup/CustomerGroupProfile.aspx?custgroupkey={0}&Enabled={1}";
            // Both controls open the same profile page with the row key; edit passes Enabled=true
            // and the name link passes Enabled=false.
            ShowModalDialog2(ibtnEdit, "MarketAnalysis_EditCustomerGroup", string.Format(path, ibtnEdit.CommandArgument, "true"), 755, 580);
            ShowModalDialog2(lbtnCustomerGroupName, "MarketAnalysis_ViewCustomerGroup", string.Format(path, lbtnCustomerGroupName.CommandArgument, "false"), 755, 580);
        }
    }
    /// <summary>
    /// 组装Where条件
    /// </summary>
    private string BuildWhere()
    {
        StringBuilder strWhere = new StringBuilder();
        // Once built, the filter is reused from view state, so later edits to the search boxes
        // take effect only after btnSearch_Click clears it.
        if (ViewState["strWhere"] != null)
        {
            strWhere.Append(ViewState["strWhere"]);
        }
        else
        {
            // The constant true condition lets every filter start with "and".
            strWhere.Append(" Where 1 = 1 ");
            if (!string.IsNullOrEmpty(txtCustGroupName.Text.Trim()))
            {
                strWhere.Append(" and CG_GRP_DESC like N'%" + EscapeSqlLiteral(txtCustGroupName.Text.Trim()) + "%'");
            }

            if (dpkFrom.Text.Trim() != "")
            {
                DateTime from = Convert.ToDateTime(dpkFrom.Text.Trim());
                // Dates are written back in the current culture's short date format and sent as
                // text literals.
                strWhere.Append(" and CG_CREATE_DT >= N'" + from.ToShortDateString() + "' ");
            }

            if (dpkTo.Text.Trim() != "")
            {
                DateTime d = Convert.ToDateTime(dpkTo.Text.Trim());
                // The To date is moved one day forward and compared with strict less-than, so a To
                // of day D matches anything created before midnight starting day D+1, including
                // all of day D.
                d = d.AddDays(1);
                strWhere.Append(" and CG_CREATE_DT < N'" + d.ToShortDateString() + "' ");
            }

            if (!string.IsNullOrEmpty(txtCreateBy.Text.Trim()))
            {
                strWhere.Append(" and A.EMP_NAME LIKE N'%" + EscapeSqlLiteral(txtCreateBy.Text.Trim()) + "%'");
            }
            ViewState["strWhere"] = strWhere.ToString();
        }

        return strWhere.ToString();
    }

    private static string EscapeSqlLiteral(string value)
    {
        // Doubles each single quote so the text stays inside the N'...' literal; for example
        // O'Neil becomes O''Neil.
        return value.Replace("'", "''");
    }
    /// <summary>
    /// 綁定 客戶群
    /// </summary>
    private void BindgvCustGroupList(int pageIndex)
    {
        int total = 0;
        // With no sort set, both properties return empty strings, so SortStr is a single space.
        string SortStr = string.Format("{0} {1}", SortExpression, SortDirection);
        // Search fills total with the full match count for the pager, and the returned table holds
        // only the requested page.
        DataTable dtCustGroup = customerGroupBL.Search(pageIndex, BuildWhere(), SortStr, out total);

        gvCustGroupList.DataSource = dtCustGroup;
        gvCustGroupList.DataBind();

        // The delete buttons are re-evaluated after every bind, from the grid's chkSelect
        // checkboxes.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvCustGroupList, "chkSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;

        pageCustomerGroup.CurrentPageIndex = pageIndex;
        pageCustomerGroup.PageSize = DefaultPageSize;
        pageCustomerGroup.RecordCount = total;
        // Record and page counts are read back from the pager, so RecordCount and PageSize must be
        // set before this line.
        pageCustomerGroup.CustomInfoText =
            string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"),
            pageCustomerGroup.RecordCount,
            pageCustomerGroup.PageCount
            );
    }

    private void BindddlCustGroupProperty()
    {
    }

    #region [ 排序 ]
    /// <summary>
    /// 排序字段
    /// </summary>
    private string SortExpression
    {
        get
        {
            // A missing value reads as an empty string, so callers never see null even after
            // ResetSort stores null.
            string sortExpression = ViewState["__SortExpression"] as string;
            if (sortExpression == null)
            {
                sortExpression = "";
            }
            return sortExpression;
        }
        set
        {
            ViewState["__SortExpression"] = value;
        }
    }
    /// <summary>
    /// 排序方式
    /// </summary>
    private string SortDirection
    {
        get
        {
            string sortDirection = ViewState["__SortDirection"] as string;
            // A null or empty stored direction reads as an empty string, which the toggle then
            // treats as not DESC and turns into DESC.
            if (string.IsNullOrEmpty(sortDirection))
            {
                sortDirection = "";
            }
            return sortDirection;
        }
        set
        {
            ViewState["__SortDirection"] = value;
        }
    }

    /// <summary>
    /// 重置排序
    /// </summary>
    private void ResetSort()
    {
        // Only the first column whose sort expression matches the current sort is unbolded; the
        // loop stops there.
        foreach (DataControlField field in gvCustGroupList.Columns)
        {
            if (field.SortExpression == this.SortExpression)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }

        this.SortExpression = null;
        this.SortDirection = null;
    }
    #endregion

    protected void lbtnCustomerGroupName_Click(object sender, EventArgs e)
    {
        // Rebinds page 1 with the cached filter, keeping the current sort.
        BindgvCustGroupList(1);
    }
}
