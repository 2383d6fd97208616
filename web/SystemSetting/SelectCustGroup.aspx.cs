/*
 * Provides a pop-up picker for customer groups, in single-pick or multi-pick mode chosen by the
 * SearchType query string. Picked groups go back through Session: "SearchCustGroup" holds one
 * group and "SearchCustGroupList" holds a list. Page_Load clears both first, and the window closes
 * with returnValue set to true. BuildWhere builds the search filter once and caches it in
 * ViewState["strWhere"]. The sort column and direction persist in ViewState through SortExpression
 * and SortDirection, and BindgvCustGroupList passes them to CustomerGroupBL.Search as the order-by
 * text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using ValraLix;
using System.Data.SqlClient;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemSetting_SelectCustGroup : PageBase
{
    Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroupBL customerGroupBL = new Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroupBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            // Clearing both keys keeps a selection from an earlier use of the dialog from being
            // read if this one closes without a choice.
            this.Session["SearchCustGroup"] = null;
            this.Session["SearchCustGroupList"] = null;
            InitMuti();
            //初始化界面模式
            InitGridView();
            BindddlCustGroupProperty();
            BindgvCustGroupList(1); 
            // Binds ibtnSearch to the single-select employee dialog; its returned values target
            // hdfCreateBy and txtCreateBy.
            PageBase.ShowModalDialogClientReturn(ibtnSearch, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "hdfCreateBy|txtCreateBy");
            //检查列表项我否选择
            btnOK.Attributes["onclick"] = "return CheckSelected('" + gvCustGroupList.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
        }
    }

    private void InitMuti()
    {
        // Columns 1 and 2 share a header because InitGridView shows only one of them per mode.
        gvCustGroupList.Columns[1].HeaderText = GetMutillanguage("MarketAnalysis_CustomerGroupName");//客户群名称        
        gvCustGroupList.Columns[2].HeaderText = GetMutillanguage("MarketAnalysis_CustomerGroupName");//客户群名称
        gvCustGroupList.Columns[3].HeaderText = GetMutillanguage("MarketAnalysis_CustomerCount");//客户数量
        gvCustGroupList.Columns[4].HeaderText = GetMutillanguage("MarketAnalysis_CreateDate");//创建日期
        gvCustGroupList.Columns[5].HeaderText = GetMutillanguage("MarketAnalysis_CreateUser");//创建人
        gvCustGroupList.Columns[6].HeaderText = GetMutillanguage("COMMON_EditInfo_EditDT");//修改日期
        gvCustGroupList.Columns[7].HeaderText = GetMutillanguage("COMMON_EditInfo_EditBy");//修改人
    }

    private void InitGridView()
    {
        // SearchType is required; without it ToUpper throws a NullReferenceException, and values
        // other than SINGLE or MULTI leave the markup defaults.
        string searchType = Request.QueryString["SearchType"].ToUpper();

        if (searchType == "SINGLE")
        {
            // Single mode hides the checkbox column and column 1 and picks through column 2's
            // link, so no OK button is needed.
            this.gvCustGroupList.Columns[0].Visible = false;
            this.gvCustGroupList.Columns[1].Visible = false;
            this.gvCustGroupList.Columns[2].Visible = true;
            this.btnOK.Visible = false;
            this.btnClose.Visible = true;
        }

        if (searchType == "MULTI")
        {
            this.gvCustGroupList.Columns[0].Visible = true;
            this.gvCustGroupList.Columns[1].Visible = true;
            this.gvCustGroupList.Columns[2].Visible = false;
            this.btnOK.Visible = true;
            this.btnClose.Visible = true;
        }
    }

    protected void pageCustomerGroup_PageChanged(object src, PageChangedEventArgs e)
    {
        pageCustomerGroup.CurrentPageIndex = e.NewPageIndex;
        this.BindgvCustGroupList(e.NewPageIndex);
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Removing the cached filter makes BuildWhere read the current inputs again.
        this.ViewState.Remove("strWhere");
        this.ResetSort();
        this.BindgvCustGroupList(1); 
    }

    protected void ibtnEdit_Click(object sender, EventArgs e)
    {
        this.ResetSort();
        this.BindgvCustGroupList(1);
    }

    protected void lbtnCustomerGroupName_Click(object sender, EventArgs e)
    {
        LinkButton lbtn = (LinkButton)sender;
        // The group ID comes from CommandArgument and is reloaded, so a group deleted since the
        // list was shown returns null.
        int custGroupID = Convert.ToInt32(lbtn.CommandArgument);
        CustomerGroup custGroup = this.customerGroupBL.GetCustomerGroupByID(custGroupID);
        if(custGroup!=null)
        {
            this.Session["SearchCustGroup"] = custGroup;
            // A true returnValue tells the opener that the selection is waiting in Session.
            ExecuteClientFunction("window.returnValue = true;window.close();");
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            this.BindgvCustGroupList(1);//更新
        }
    }

    protected void btnOK_Click(object sender, EventArgs e)
    {
        List<CustomerGroup> custGroupList = new List<CustomerGroup>();

        // Only rows on the current page are examined; checked groups that no longer exist are
        // skipped.
        foreach (GridViewRow row in gvCustGroupList.Rows)
        {
            CheckBox chkSelect = (CheckBox)row.FindControl("chkSelect");
            if (chkSelect.Checked)
            {
                LinkButton lbtn = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                int custGroupID = Convert.ToInt32(lbtn.CommandArgument);
                CustomerGroup custGroup = this.customerGroupBL.GetCustomerGroupByID(custGroupID);
                if (custGroup != null)
                {
                    custGroupList.Add(custGroup);
                }
            } 
        }

        // The list is empty when none of the checked groups still exists, and then the deleted
        // message is shown and the grid is refreshed.
        if (custGroupList.Count > 0)
        {            //向父级页面传值
            this.Session["SearchCustGroupList"] = custGroupList; 
            ExecuteClientFunction("window.returnValue = true;window.close();");
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            this.BindgvCustGroupList(1);//更新
        }
    }

    /// <summary>
    /// Clicking the same column toggles between ASC and DESC, while a new column starts at ASC. For
    /// example, clicking CG_GRP_DESC twice yields "CG_GRP_DESC DESC". The list always returns to
    /// page 1.
    /// </summary>
    protected void gvCustGroupList_Sorting(object sender, GridViewSortEventArgs e)
    {
        foreach (DataControlField field in gvCustGroupList.Columns)
        {
            if (field.SortExpression == this.SortExpression)
            {
                field.HeaderStyle.Font.Bold = false;
            }
            if (field.SortExpression == e.SortExpression)
            {
                field.HeaderStyle.Font.Bold = true;
            }
        }

        if (this.SortExpression == e.SortExpression)
        {
            this.SortDirection = this.SortDirection == "DESC" ? "ASC" : "DESC";
        }
        else
        {
            this.SortExpression = e.SortExpression;
            this.SortDirection = "ASC";
        }
        this.BindgvCustGroupList(1); 
    }

    protected void gvCustGroupList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }

    /// <summary>
    /// Unlike a bare fragment, the result starts with " Where 1 = 1 ", so every later clause can
    /// begin with "and". The cached value wins until the search button removes it.
    /// </summary>
    private string BuildWhere()
    {
        StringBuilder strWhere = new StringBuilder();

        if (this.ViewState["strWhere"] != null)
        {
            strWhere.Append(this.ViewState["strWhere"]);
        }
        else
        {
            strWhere.Append(" Where 1 = 1 ");
            if (!string.IsNullOrEmpty(this.txtCustGroupName.Text.Trim()))
            {
                strWhere.Append(" and CG_GRP_DESC like N'%" + this.FilterSql(this.txtCustGroupName.Text.Trim()) + "%'");
            }
            if (this.dpkFrom.Text.Trim() != "")
            {
                strWhere.Append(" and CG_CREATE_DT >='" + this.FilterSql(this.dpkFrom.Text.Trim()) + "'");
            }
            if (this.dpkTo.Text.Trim() != "")
            {
                // The end date is moved forward one day so groups created during the chosen day
                // still match; Convert.ToDateTime and ToShortDateString both use the current
                // culture.
                DateTime endTime = Convert.ToDateTime(this.dpkTo.Text.Trim());
                endTime = endTime.AddDays(1);
                strWhere.Append(" and CG_CREATE_DT <='" + endTime.ToShortDateString() + "'");
            }
            if (!string.IsNullOrEmpty(this.txtCreateBy.Text.Trim()))
            {
                strWhere.Append(" and A.EMP_NAME LIKE N'%" + this.FilterSql(this.txtCreateBy.Text.Trim()) + "%'");
            }

            //将这个查询条件暂时保存起来
            this.ViewState["strWhere"] = strWhere.ToString();
        }       
        return strWhere.ToString();
    }

    private void BindgvCustGroupList(int pageIndex)
    {
        int totalCount = 0;
        // With no sort chosen both parts are empty, so the order-by text is a single space.
        string strOrderBy = string.Format("{0} {1}", this.SortExpression, this.SortDirection );

        // totalCount receives the number of matches across all pages, which the pager uses.
        DataTable dtCustGroupList = this.customerGroupBL.Search(pageIndex, this.BuildWhere(), strOrderBy, out totalCount);

        this.gvCustGroupList.DataSource = dtCustGroupList;
        this.gvCustGroupList.DataBind();

        this.pageCustomerGroup.CurrentPageIndex = pageIndex;
        this.pageCustomerGroup.PageSize = DefaultPageSize;
        this.pageCustomerGroup.RecordCount = totalCount;
        this.pageCustomerGroup.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageCustomerGroup.RecordCount, pageCustomerGroup.PageCount);
    }

    private void BindddlCustGroupProperty()
    {
    }

    /// <summary>
    /// Returns an empty string when nothing is stored, so callers never see null.
    /// </summary>
    private string SortExpression
    {
        get
        {
            string strSortExpression = this.ViewState["__SortExpression"] as string;
            if (strSortExpression == null)
            {
                strSortExpression = "";
            }
            return strSortExpression;
        }
        set
        {
            this.ViewState["__SortExpression"] = value;
        }
    }

    /// <summary>
    /// Likewise returns an empty string when the stored direction is null or empty.
    /// </summary>
    private string SortDirection
    {
        get
        {
            string strSortDirection = this.ViewState["__SortDirection"] as string;
            if (string.IsNullOrEmpty(strSortDirection))
            {
                strSortDirection = "";
            }
            return strSortDirection;
        }
        set
        {
            ViewState["__SortDirection"] = value;
        }
    }

    private void ResetSort()
    {
        foreach (DataControlField field in gvCustGroupList.Columns)
        {
            if (field.SortExpression == this.SortExpression)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        // Setting null stores null in ViewState, and both getters then report an empty string.
        this.SortExpression = null;
        this.SortDirection = null;
    }
}
