/*
 * Lists sales cost records filtered by salesperson, customer, cost type, amount range, end-date
 * range and write-off flag, in a paged grid with per-row edit and delete gating. On first load it
 * checks permissions, fills the cost-type list, binds the grid and wires the print dialog; every
 * request also wires the customer and salesperson lookup dialogs and the show-more script. gvBind
 * is the central path: it validates the amounts, reads the filter controls, queries SalesCost,
 * sets the pager counts and saves the grid header and filters for printing. Search, paging, add,
 * edit and delete all end in gvBind, so the grid always reflects the current filters.
 */
using System;
using System.Data;
using System.Web;
using Lorrolio.CRMS.Common;
using Resources = Lorrolio.CRMS.Common.Resources;
using ValraLix;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class SalesBehavior_SalesCost_SalesCostGeneral : PageBase
{
    #region Events

    #region 页面加载
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // AuthJug runs before gvBind, so for a non-manager the own employee number is already in
        // hidSaleManNo when the first query runs.
        if (!Page.IsPostBack)
        {
            
            AuthJug();
            ddlBind();
            gvBind();
            // Formatting Function.SCS with "D" passes its integer value as the reportID in the
            // print URL.
            ShowModalDialog2(btnPrint, "打印", "Print.aspx?reportID=" + ((int)Function.SCS).ToString("D"), 700, 500, true);
        }
        //回车查询
        form1.DefaultButton = btnSearch.ClientID;

        //弹出客户查询
        ShowModalDialog(imgCustSel, "CUST_SERCHE_CUST", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600, true);
        //弹出销售员查询
        ShowModalDialog(imgSaleManSel, "Employee_SERCHE_CUST", "SystemSetting/EmployeeSelect.aspx?SearchType=search&Sales=true", 800, 600, true);

        if (!Page.ClientScript.IsClientScriptBlockRegistered("showMore"))
        {
            // Re-applies the show/hide state held in hidValue on every request; the value is
            // escaped so it stays inside the JavaScript string literal.
            Page.ClientScript.RegisterStartupScript(typeof(string), "showMore",
                 "<script language='javascript' type='text/javascript'>showMoreCondition('" + HttpUtility.JavaScriptStringEncode(hidValue.Value) + "');count=1;</script>");
        }
        // The client handler gets hidValue's client id; gvBind treats the value "none" as hidden
        // extra conditions and ignores the write-off list.
        btnMore.Attributes["onclick"] = "onClick_show('" + hidValue.ClientID + "')";
        ShowModalDialog2(btnAdd, "新建销售费用", "SalesBehavior/SalesCost/AddSalesCost.aspx", 670, 500, true);
    }

    #endregion

    #region 查询按钮
    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        gvBind();
    }
    #endregion
    #endregion

    #region Function

    #region 权限控制
    /// <summary>
    /// 权限判断
    /// </summary>
    private void AuthJug()
    {
        AuthorizationReview(Function.SCS);
        //查看
        if (!Authorization.Validate(User_ID, Function.SCS, Operate.Show))
        {
            // Returning early leaves Add, Delete and the salesperson picker in their markup state.
            return;
        }
        //新建
        if (!Authorization.Validate(User_ID, Function.SCS, Operate.Add))
        {
            btnAdd.Enabled = false;
        }

        //删除
        if (!Authorization.Validate(User_ID, Function.SCS, Operate.Delete))
        {
            btnDel.Enabled = false;
        }

        // A non-manager gets the picker hidden and the salesperson filter fixed to their own name
        // and number, so every query passes their employee number.
        if (!Authorization.VaildateSalesManager(User_ID))
        {
            imgSaleManSel.Enabled = false;
            imgSaleManSel.Visible = false;
            iptSaleMan.Value = UserInfo.EmployeeName;
            hidSaleManNo.Text = UserInfo.EmployeeID;
        }
    }
    #endregion

    #region 查询
    /// <summary>
    /// 绑定查询结果
    /// </summary>
    private void gvBind()
    {
        div_Money.Visible = false;
        #region 数据合法性验证
        // Both amounts are parsed only to validate them and the results are discarded. An empty
        // box is skipped, so an open-ended range is allowed. Input such as "12a" throws, shows the
        // red message and returns before rebinding, so the grid keeps its previous rows.
        try
        {
            if (txtCostMoney1.Text.Trim() != string.Empty)
                Convert.ToDecimal(txtCostMoney1.Text);

            if (txtCostMoney2.Text.Trim() != string.Empty)
                Convert.ToDecimal(txtCostMoney2.Text);
        }
        catch
        {
            div_Money.Visible = true;
            div_Money.InnerHtml = "<font color='red'>费用金额输入不当</font>";
            return;
        }
        #endregion
        //【销售人员】
        string empNo = string.IsNullOrEmpty(hidSaleManNo.Text.Trim()) ? "" : hidSaleManNo.Text.Trim();
        //【关联客户】
        string custNo = string.IsNullOrEmpty(iptHidCustNo.Value.Trim()) ? "" : iptHidCustNo.Value.Trim();
        //【费用类型下拉】
        string selCost = ddlCostType.SelectedValue.Trim();
        //【最小费用金额】
        string txtCost1 = txtCostMoney1.Text.Trim();
        //【最大费用金额】
        string txtCost2 = txtCostMoney2.Text.Trim();
        //【终止开始时间】
        string date1 = iptDate1.Value.Trim();
        //【终止结束时间】
        string date2 = iptDate2.Value.Trim();
        //是否员工核销 
        string isEmpWriteOff = "-1";
        // "-1" goes to the query while the extra conditions are hidden; otherwise the selected
        // write-off value is sent.
        if (hidValue.Value != "none")
            isEmpWriteOff = rblCheck.SelectedValue.Trim();
        
        SalesCost cost = new SalesCost();
        // int.Parse needs every dropdown value to be an integer string; the blank item added by
        // ddlBind yields -1.
        DataSet dsCost = cost.GetListByCondition(empNo, custNo, int.Parse(selCost), txtCost1, txtCost2, date1, date2, isEmpWriteOff);
        gvSalesCost.DataSource = dsCost;
        gvSalesCost.DataBind();

        #region 分页总记录数
        // The total comes from all rows of the first table, not from the visible page.
        AspNetPager1.RecordCount = dsCost.Tables[0].Rows.Count;
        //分页cs
        AspNetPager1.CurrentPageIndex = gvSalesCost.PageIndex + 1;
        AspNetPager1.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), AspNetPager1.RecordCount.ToString(), AspNetPager1.PageCount.ToString());
        #endregion

        // Runs after each successful bind, so printing uses the header and filters of the latest
        // search.
        SaveReportInformation();
    }
    #endregion
    #region 添加销售人员,客户信息
    /// <summary>
    /// 销售人员查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgSaleManSel_Click(object sender, ImageClickEventArgs e)
    {
        // Copies the employee held in Session under "EmployeeExtend", then removes it so the same
        // selection is consumed only once.
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend emp = Session["EmployeeExtend"] as EmployeeExtend;
            iptSaleMan.Value = emp.Name;
            hidSaleManNo.Text = emp.EmployeeId;
            Session.Remove("EmployeeExtend");
        }
    }
    /// <summary>
    /// 客户查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgCustSel_Click(object sender, ImageClickEventArgs e)
    {
        CustomerDO custInfo = CustomerInfoByKey;
        // With no customer returned, the name and key fields keep their previous values.
        if (custInfo != null)
        {
            iptCustName.Value = custInfo.CustName.Trim();
            iptHidCustNo.Value = custInfo.Custkey.Trim();
        }

    }
    #endregion

    #region 清除查询条件
    /// <summary>
    /// 清除查询条件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Only managers get the salesperson cleared; a non-manager keeps the own name and number
        // set in AuthJug.
        if (Authorization.VaildateSalesManager(User_ID))
        {
            iptSaleMan.Value = "";
            hidSaleManNo.Text = "";
        }
        iptCustName.Value = "";
        iptHidCustNo.Value = "";

        // Selects the blank "-1" item that ddlBind appends, meaning no cost-type filter. Clearing
        // does not rebind the grid.
        for (int i = 0; i < ddlCostType.Items.Count; i++)
        {
            if (ddlCostType.Items[i].Value.Trim() == "-1")
            {
                ddlCostType.SelectedIndex = i;
                break;
            }
        }
        txtCostMoney1.Text = "";
        txtCostMoney2.Text = "";
        iptDate1.Value = "";
        iptDate2.Value = "";
        rblCheck.SelectedIndex = 0;
        div_Money.Visible = false;

    }
    #endregion
    #region 下拉
    /// <summary>
    /// 下拉绑定（费用类型）
    /// </summary>
    private void ddlBind()
    {
        CodeDescription codeDesc = new CodeDescription();
        ddlCostType.DataSource = codeDesc.GetCodeDescrByTypeID("SCS_COSTS_TYPE_CD", MutiLanguageHelper.GetCurrentLangID());
        ddlCostType.DataTextField = "CDE_CODE_DESCR";
        ddlCostType.DataValueField = "CDE_CODE";
        ddlCostType.DataBind();
        // The blank "-1" item is appended last and selected, so the first query runs without a
        // cost-type filter.
        ddlCostType.Items.Add(new ListItem("", "-1"));
        ddlCostType.Items[ddlCostType.Items.Count-1].Selected = true; 
    }
    #endregion
    #region gvSalesCost_RowDataBound

    /// <summary>
    /// gvSalesCost_RowDataBound
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvSalesCost_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Runs once per grid row during DataBind, so CanDelte is called once for every data row
        // shown.
        SalesCost cost = new SalesCost();
       
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox cb = (CheckBox)e.Row.FindControl("chkSelect");
            ImageButton ibtnCostEdit = (ImageButton)e.Row.FindControl("ibtnEdit");
            string scsKey = "";
            Label lblItemKey = (Label)e.Row.FindControl("ItemKey");
            scsKey = lblItemKey.Text.Trim();
            // A result of 0 keeps the row editable; any other value disables the row checkbox and
            // the edit button. 1 shows the "已核销" text and 2 the "非您所建" text in the edit button's
            // alternate text.
            int iCan = cost.CanDelte(scsKey,UserInfo.EmployeeID);
            if (iCan != 0)
            {
                //checkbox不可用
                if (cb != null)
                {
                    cb.Enabled = false;
                    cb.Checked = false;
                }
                //修改按钮不可用
                if (ibtnCostEdit != null)
                {
                    ibtnCostEdit.ImageUrl = "~/Images/disedit.png";
                    ibtnCostEdit.Enabled = false;
                    if (iCan == 1)
                    {
                        ibtnCostEdit.AlternateText = string.Format(Resources.ResourceManager.Resource.GetString("STUDIO_FORBIT_EDIT"),"已核销");
                    }
                    if (iCan == 2)
                    {
                        ibtnCostEdit.AlternateText = string.Format(Resources.ResourceManager.Resource.GetString("STUDIO_FORBIT_EDIT"), "非您所建");
                        return;
                    }
                }
            }
            else
            {
                //修改
                if (!Authorization.Validate(User_ID, Function.SCS, Operate.Edit))
                {
                    ibtnCostEdit.Enabled = false;
                    ibtnCostEdit.ImageUrl = "~/Images/disedit.png";
                    return;
                }
                // The dialog opens AddSalesCost with this row's key as id; ibtnEdit_Click then
                // rebinds the grid.
                ShowModalDialog2(ibtnCostEdit, "修改销售费用", "SalesBehavior/SalesCost/AddSalesCost.aspx?id=" + scsKey, 680, 550, true);
            }
        }
    }
    #endregion
    #region 修改gv
    /// <summary>
    /// 刷新gv(修改后刷新gv)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        gvBind();
    }
    #endregion
    #region 分页
    /// <summary>
    /// 分页Click
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object src, PageChangedEventArgs e)
    {
        // Converts the 1-based pager page to the 0-based grid index, e.g. NewPageIndex 3 gives
        // PageIndex 2, before re-querying with the current filters.
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        gvSalesCost.PageIndex = e.NewPageIndex - 1;
        gvBind();
    }
    #endregion

    #region btnAdd_Click
    protected void btnAdd_Click(object sender, EventArgs e)
    {        
        gvBind();
    }
    #endregion

    #region 删除
    /// <summary>
    /// 删除事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDel_Click(object sender, EventArgs e)
    {

        SalesCost cost = new SalesCost();

        // Checked rows are deleted one at a time with the current employee number. A failing row
        // shows the failure message, and ExceptionManager decides whether the exception is
        // rethrown.
        foreach (GridViewRow gvrDel in gvSalesCost.Rows)
        {
            CheckBox cb = (CheckBox)gvrDel.FindControl("chkSelect");
            if (cb.Checked)
            {
                try
                {
                       
                    Label lblScsKey = (Label)gvrDel.FindControl("ItemKey");
                    if (lblScsKey != null)
                    {
                        cost.DeleteCostAndItem(lblScsKey.Text.Trim(), UserInfo.EmployeeID);
                    }                        
                }
                catch (Exception ex)
                {
                    DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_FAILED");
                    if (ExceptionManager.HandleException(ex, "CRMS"))
                        throw;
                }
            }
        }
        DisplayClientMessageByKey("COMMON_MESSAGE_DELETE");

        // Rebinds so deleted rows disappear and the pager counts are recomputed.
        gvBind();
    }
    #endregion   

    #region 销售人员姓名
    /// <summary>
    /// 带出姓名
    /// </summary>
    /// <param name="empId"></param>
    /// <returns></returns>
    protected string GetEmpNameByEmpNo(object empId)
    {

        // A DBNull value is not equal to null here, so it reaches the lookup as an empty string.
        if (!object.Equals(empId, null))
        {         
            SalesCost cost = new SalesCost();
            return cost.GetEmpNameByEmpNo(empId.ToString());
        }
        else
        {
            return "";
        }
    }
    #endregion
    #region 查看关联代码 编码 描述

    protected string GetDictionaryNameByNo(object dictionaryNo, string dictScript)
    {
        if (!object.Equals(dictionaryNo, null))
        {
            SalesCost cost = new SalesCost();
            return cost.GetDictionaryNameByNo(dictionaryNo.ToString(), dictScript);
        }
        else
        {
            return "";
        }
    }
    #endregion   

    #region 信息保存报表打印
    /// <summary>
    /// 信息保存报表打印
    /// </summary>
    private void SaveReportInformation()
    {
        string strHead = "";
        Service print = new Service(User_ID, Function.SCS);
        // Builds the print header from the grid, then replaces the template columns at positions
        // 2, 5 and 6 with caption and field pairs.
        strHead = print.BuildGridviewHead(gvSalesCost, 2);
        strHead = print.SetGridviewTemplateField("费用编号,SCS_KEY", 2, strHead);
        strHead = print.SetGridviewTemplateField("费用状态,StatusValue", 5, strHead);
        strHead = print.SetGridviewTemplateField("消费员工,EMP_NAME", 6, strHead);
        print.SetGridviewHead(strHead);
        // Clears earlier filters so only the current filter captions and values are stored.
        print.ClearFilter();
        print.SetFilter("销售人员", iptSaleMan.Value);
        print.SetFilter("关联客户", iptCustName.Value);
        print.SetFilter("费用类型", ddlCostType.SelectedItem.Text);
        print.SetFilter("最小费用金额", txtCostMoney1.Text);
        print.SetFilter("最高费用金额", txtCostMoney2.Text);
        print.SetFilter("终止开始时间", iptDate1.Value);
        print.SetFilter("终止结束时间", iptDate2.Value);
        // The write-off filter is added only when a list item is selected.
        if (rblCheck.SelectedItem != null)
        {
            print.SetFilter("是否核销", rblCheck.SelectedItem.Text);
        }
    }
    #endregion
  
   
    #endregion
}
