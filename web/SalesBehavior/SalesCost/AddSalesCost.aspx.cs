/*
 * Creates or edits one sales cost record, made of a header and its list of cost items. On first
 * load it checks permissions, fills the customer and cost-type lists, and reads the "id" query
 * value: with an id it loads that record, without one it makes a new cost number. The items live
 * in a DataTable kept in ViewState under "costItemDT" between postbacks. Adding, editing and
 * deleting items change only that table, the grid and the shown total. Save then builds a
 * SALES_COSTS header row and hands it, with the item table, to the business layer to add or
 * update.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Resources = Lorrolio.CRMS.Common.Resources;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.BLL.SalesBehavior;

public partial class SalesBehavior_SalesCost_AddSalesCost : PageBase
{
    /// <summary>
    /// Set only in btnCostItemSave_Click as the grid source; as a plain field it does not survive a
    /// postback, so every other method reads the table from ViewState instead.
    /// </summary>
    private DataTable dataSource;
    /// <summary>
    /// Used only on first load, to fetch the customers offered in ddlCustomer.
    /// </summary>
    Sales sales = new Sales();

    /// <summary>
    /// Running sum of item amounts, kept in ViewState under "totalMoney"; it reads as zero until an
    /// item save sets it.
    /// </summary>
    protected decimal Total
    {
        get
        {
            if (ViewState["totalMoney"] == null)
            {
                return 00.00M;
            }

            return Convert.ToDecimal(ViewState["totalMoney"]);
        }

        set
        {
            ViewState["totalMoney"] = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 makes the response stale at once, so the browser fetches the page again
        // rather than showing a cached copy.
        Response.Expires = -1;
        if (!this.Page.IsPostBack)
        {

            ddlCustomer.DataTextField = "CUS_NM_LINE";
            ddlCustomer.DataValueField = "cust_key";
            this.ddlCustomer.DataSource = sales.GetCustDataForDDL(UserInfo.EmployeeID, User_ID);
            ddlCustomer.DataBind();
            // The blank item with value "-1" sits at index 0; customers picked through the search
            // dialog are inserted at index 1, just below it.
            this.ddlCustomer.Items.Insert(0, new ListItem("", "-1"));
            AuthJug();
            ddlBind();
            InitPage();

        }
        // This runs on every request, including postbacks, not only on the first load.
        PageBase.ShowModalDialog(this.ibtnCustSel, "CUST_SERCHE_CUST", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600, true);
    }

    /// <summary>
    /// 判断权限
    /// </summary>
    private void AuthJug()
    {
        // Creating (no id) needs the NEW right and editing (id present) needs the EDIT right;
        // without it, client script closes the window.
        this.AuthorizationReview(Function.MONEYCOST_ADDORDER);
        if (!Authorization.Validate(this.User_ID, Function.MONEYCOST_ADDORDER, Operate.NEW) && Request.QueryString["id"] == null)
        {
            this.ExecuteClientFunction("window.close()");
            return;
        }
        if (!Authorization.Validate(this.User_ID, Function.MONEYCOST_ADDORDER, Operate.EDIT) && Request.QueryString["id"] != null)
        {
            this.ExecuteClientFunction("window.close()");
        }
    }

    protected void ibtnSaleManSel_Click(object sender, ImageClickEventArgs e)
    {
        // The employee picker leaves its choice in Session under "EmployeeExtend"; it is removed
        // after being read so a later click cannot reuse an old choice.
        if (this.Session["EmployeeExtend"] != null)
        {
            EmployeeExtend employeeExtend = this.Session["EmployeeExtend"] as EmployeeExtend;

            iptSalesManName.Value = employeeExtend.Name;
            iptHidSalesManNo.Value = employeeExtend.EmployeeId;
            Session.Remove("EmployeeExtend");
        }
    }


    protected void ibtnCustSel_Click(object sender, ImageClickEventArgs e)
    {

        // The chance list is cleared first, so if no customer comes back it stays empty and item
        // save refuses to add an item.
        this.ddlSalewChance.Items.Clear();

        Lorrolio.CRMS.Entities.CustomerData.CustomerDO cust = this.CustomerInfoByKey;
        if (cust != null)
        {
            // A customer not yet in the list is inserted at index 1 and selected; otherwise the
            // selection is cleared before the match is marked, because a DropDownList with two
            // selected items throws on render.
            if (ddlCustomer.Items.FindByValue(cust.Custkey) == null)
            {
                ddlCustomer.Items.Insert(1, new ListItem(cust.CustName, cust.Custkey));
                ddlCustomer.SelectedIndex = 1;

            }
            else
            {
                ddlCustomer.SelectedIndex = -1;
                ddlCustomer.Items.FindByValue(cust.Custkey).Selected = true;
            }
            this.txtCustName.Value = cust.CustName.Trim();
            this.iptCustNo.Value = cust.Custkey.Trim();
            this.DataBindDDl(cust.Custkey.Trim());



        }
    }
    /// <summary>
    /// 绑定机会下拉框
    /// </summary>
    /// <param name="custKey"></param>
    public void DataBindDDl(string custKey)
    {
        // Text and value are both SRF_NO, so the selected value is the chance number written to
        // each item's SCS_REFF_KEY.
        this.ddlSalewChance.Items.Clear();
        this.ddlSalewChance.DataSource = GelSalesChangeListByCustNo(custKey);
        this.ddlSalewChance.DataTextField = "SRF_NO";
        this.ddlSalewChance.DataValueField = "SRF_NO";
        this.ddlSalewChance.DataBind();
        if (ddlSalewChance.Items.Count > 0)
        {
            // This field gets the number of chances found, not a chance number: three chances give
            // "3", none give an empty string.
            this.iptSalesChance.Value = ddlSalewChance.Items.Count.ToString();

        }
        else
        {
            this.iptSalesChance.Value = "";
        }
    }
    /// <summary>
    /// 根据客户关键字得到机会列表
    /// </summary>
    /// <param name="custNo"></param>
    /// <returns></returns>
    public DataTable GelSalesChangeListByCustNo(string custNo)
    {
        // Thin wrapper; each call makes a new SalesCost business object and returns its chance
        // table for the customer key.
        SalesCost salesCost = new SalesCost();
        return salesCost.GetSalesChanceListByCustNo(custNo);
    }
    /// <summary>
    /// 通过询问客户得到一个机会
    /// </summary>
    /// <param name="custNo"></param>
    /// <returns></returns>
    public string GetSalesChanceByCustNo(string custNo)
    {
        // Thin wrapper returning a single chance string for the customer key from the business
        // layer.
        SalesCost salesCost = new SalesCost();
        return salesCost.GetSalesChanceByCustNo(custNo);
    }

    #region//添加费用item
    /// <summary>
    /// 添加费用item
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCostItemSave_Click(object sender, EventArgs e)
    {
        // Stops when any validator on the page has failed.
        if (!Page.IsValid) return;
        try
        {
            //如果没有关联销售机会
            if (this.ddlSalewChance.Items.Count <= 0)
            {
                this.DisplayClientMessage("没有关联销售机会！");
                return;
            }
            // The table may start with a blank placeholder row whose first column is DBNull; it is
            // removed before a real item goes in.
            DataTable dtCostItem = (DataTable)ViewState["costItemDT"];
            //排除item未null
            if (dtCostItem.Rows[0][0].Equals(System.DBNull.Value))
            {
                dtCostItem.Rows.Remove(dtCostItem.Rows[0]);
            }

            DataRow newRow;
            // Edit mode is told apart from add mode only by the button caption that ibtnEdit_Click
            // sets; the row to change is the table index that method stored in
            // ViewState["itemKey"].
            if (btnCostItemSave.Text == " 修 改 ")
            {
                newRow = dtCostItem.Rows[int.Parse(ViewState["itemKey"].ToString())];

            }
            else
            {
                newRow = dtCostItem.NewRow();
            }

            // Each item carries the header's cost number, which btnSave_Click also writes to
            // SCS_KEY, linking items to their header.
            newRow["SCI_KEY"] = txtCostNo.Value.Trim();
            if (btnCostItemSave.Text != " 修 改 ")
            {
                // New items get the next ID: itemId starts at 0 for a new record, so the first
                // item gets SCI_ID 1 and the second gets 2.
                newRow["SCI_ID"] = int.Parse(ViewState["itemId"].ToString()) + 1;
            }

            newRow["SCS_CUST_KEY"] = this.iptCustNo.Value.Trim();
            newRow["SCS_REFF_KEY"] = this.ddlSalewChance.SelectedValue.Trim();
            newRow["SCI_COSTS_CONTENT"] = this.txtCostContent.Text.Trim();
            newRow["SCI_COSTS_TYPE_CD"] = this.ddlCostType.SelectedValue.Trim();
            // A non-numeric amount throws here and goes to the catch below, before any new row is
            // added.
            newRow["SCI_COSTS_AMT"] = Convert.ToDecimal(this.txtCostDetail.Text.Trim());
            newRow["SCI_REMARK"] = "";
            newRow["SCI_DEFAULT"] = "";
            // An edited row is already in the table, so only the caption is reset; a new row must
            // be added.
            if (btnCostItemSave.Text == " 修 改 ")
            {
                this.btnCostItemSave.Text = " 保 存 ";
            }
            else
            {
                dtCostItem.Rows.Add(newRow);
            }

            ViewState["costItemDT"] = dtCostItem;
            // The counter also rises in edit mode, so IDs can skip (after two adds and one edit
            // the next add gets 4), but each new ID is still higher than any earlier one.
            ViewState["itemId"] = int.Parse(ViewState["itemId"].ToString()) + 1;
            dataSource = dtCostItem;
            this.gvSalesItem.DataSource = dataSource;
            this.gvSalesItem.DataBind();

            //刷新分页控件
            AspNetPager1.PageSize = gvSalesItem.PageSize;
            // The pager is reset from the full table row count, and its info text is formatted
            // with the row count and page count.
            AspNetPager1.RecordCount = dataSource.Rows.Count;
            AspNetPager1.CustomInfoText = string.Format(base.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), dataSource.Rows.Count.ToString(), this.AspNetPager1.PageCount.ToString());
            this.AspNetPager1.DataBind();


            //将合计填加,抽象成对加法器的抽象
            this.Total = 00.00M;
            foreach (DataRow dataRow in dtCostItem.Rows)
            {
                Total = Total + (dataRow["SCI_COSTS_AMT"] is DBNull ? 00.00M : Convert.ToDecimal(dataRow["SCI_COSTS_AMT"]));
            }
            this.iptTotalMoney.Value = this.Total.ToString("#,##0.00");
            // Clears the item inputs and returns the item button to add mode.
            RestItemForm();
        }
        catch (Exception ex)
        {
            // HandleException returns true when the exception must be rethrown.
            if (ExceptionManager.HandleException(ex, "CRMS"))
                throw;
        }

    }
    #endregion

    #region//保存
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        DataTable dt = ViewState["costItemDT"] as DataTable;
        // At least one real item is required; a placeholder row's DBNull converts to an empty
        // string, so a table holding only a placeholder fails this check.
        if (dt.Rows.Count < 1 || dt.Rows[0][0] == null || dt.Rows[0][0].ToString() == "")
        {
            this.DisplayClientMessage("必须有一条费用详细信息,保存失败!");
            return;
        }
        SalesCostData cost = new SalesCostData();

        // The header goes into the SALES_COSTS table of a SalesCostData set; its SCS_KEY equals
        // the SCI_KEY already written to every item.
        DataRow costRow = cost.Tables["SALES_COSTS"].NewRow();
        costRow["SCS_KEY"] = this.txtCostNo.Value.Trim();
        costRow["SCS_EMP_NO"] = this.iptHidSalesManNo.Value.Trim();
        costRow["SCS_DEFAULT"] = "";
        costRow["SCS_CREATE_DT"] = DateTime.Now;
        costRow["SCS_CREATE_BY"] = UserInfo.EmployeeID;
        costRow["SCS_COSTS_DT"] = DateTime.Parse(iptDate.Value.Trim());
        costRow["SCS_LST_MAINT_BY"] = UserInfo.EmployeeID;
        costRow["SCS_LST_MAINT_DT"] = DateTime.Now;
        costRow["SCS_REMARK"] = "";
        // Convert.ToBoolean(0) is false, so the header is always saved with a false status; the
        // check button is the separate step that acts on a saved record.
        costRow["SCS_STATUS"] = Convert.ToBoolean(0);
        // The total comes from the shown text, which has group separators ("1,234.50"); parsing it
        // depends on the current culture's number format.
        costRow["SCS_TOTAL_AMT"] = Convert.ToDecimal(this.iptTotalMoney.Value.Trim());
        cost.Tables["SALES_COSTS"].Rows.Add(costRow);
        SalesCost costBll = new SalesCost();
        DataTable dtCostItem = ViewState["costItemDT"] as DataTable;
        try
        {
            //保存
            if (Request.QueryString["id"] == null)
            {
                costBll.AddCostAndItem(cost, dtCostItem);
                // The window's returnValue tells the page that opened this dialog whether anything
                // was saved; the catch block sets it to false.
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = true;</script>");
                this.ExecuteClientFunction("AddContinueConfirm('销售费用')");
                RestForm();
                this.txtCostNo.Value = GetCostSN();
                this.iptSalesManName.Value = UserInfo.EmployeeName;
                this.iptHidSalesManNo.Value = UserInfo.EmployeeID;
                this.iptDate.Value = UIHelper.ConverDate(DateTime.Now);
            }
            //修改
            else
            {
                // Edit mode updates the record, reports success and closes the window.
                costBll.UpdateCostAndItem(cost, dtCostItem);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = true;</script>");
                this.DisplayClientMessage(string.Format(Resources.ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS"), "销售费用"));
                this.Page.RegisterStartupScript("close", "<script language=javascript>window.close();</script>");
            }
        }
        catch (Exception ex)
        {
            //不添加继续添加提示
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = false;</script>");
            if (ExceptionManager.HandleException(ex, "CRMS"))
                throw;
        }

    }
    #endregion

    #region 核销
    protected void btnCheck_Click(object sender, EventArgs e)
    {
        // Checking only works on a saved record, so it needs an id.
        if (Request.QueryString["id"] != null)
        {
            // The shown total is tested first, then the stored record is read again; a record
            // whose saved total is zero or less is refused even when the screen shows unsaved
            // items with a non-zero sum.
            if (this.iptTotalMoney.Value.Trim() == "0.00")
            {
                this.DisplayClientMessage("金额为零，不能核销。");
                return;
            }
            try
            {
                string scsKey = Request.QueryString["id"].ToString();
                SalesCost costBll = new SalesCost();
                var cost = costBll.GetModelByKey(scsKey);
                //核销时,判断金额是否为0
                if (cost.ScsTotalAmt <= 0)
                {
                    this.Page.RegisterStartupScript("close", "<script language=javascript>alert('金额为零,不能核销.');</script>");
                    return;
                }

                    // Marks the stored record as checked under the current employee's ID.
                    costBll.CheckCostForm(scsKey, UserInfo.EmployeeID);
                    this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = true;</script>");
                    this.DisplayClientMessage("核销成功。");
                    this.Page.RegisterStartupScript("close", "<script language=javascript>window.close();</script>");


            }
            catch (Exception ex)
            {
                this.DisplayClientMessage("核销失败。");
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = false;</script>");
                if (ExceptionManager.HandleException(ex, "CRMS"))
                    throw;

            }
        }
    }
    #endregion 

    /// <summary>
    /// 计算金额中文
    /// </summary>
    /// <returns></returns>
    protected string ConvertInt()
    {
        // Gives an empty string for a zero total; otherwise the total text goes to
        // UIHelper.ConvertInt. Total is rebuilt only when an item is saved, so after a delete it
        // keeps the older sum until the next item save.
        if (this.Total == 00.00M)
        {
            return string.Empty;
        }

        return UIHelper.ConvertInt(this.Total.ToString());
    }

    #region//栏位datarowbound
    /// <summary>
    /// 栏位datarowbound
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvSalesItem_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView dataRow = e.Row.DataItem as DataRowView;
            // Placeholder rows have a null SCI_ID; hiding their checkbox and edit button means
            // they can never be picked for delete or edit.
            if (dataRow["SCI_ID"].Equals(DBNull.Value))
            {
                CheckBox checkBok = e.Row.FindControl("chkSelect") as CheckBox;
                if (!object.Equals(checkBok, null))
                {
                    checkBok.Visible = false;
                }
                ImageButton imgBut = e.Row.FindControl("ibtnEdit") as ImageButton;
                if (!object.Equals(imgBut, null))
                {
                    imgBut.Visible = false;
                }
            }
        }
    }
    #endregion

    #region//分页改变
    /// <summary>
    /// 分页改变
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager is 1-based and the GridView 0-based, so pager page 2 becomes PageIndex 1
        // before the grid is rebound from ViewState.
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        gvSalesItem.PageIndex = e.NewPageIndex - 1;
        gvBind();
    }
    #endregion

    #region//编辑
    /// <summary>
    /// 编辑
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {


        // The grid row is found from the clicked button's naming container.
        GridViewRow row = (((ImageButton)sender).Parent.NamingContainer) as GridViewRow;
        if (!row.Cells[0].Equals(null))
        {
            // The item's customer key comes from a hidden text box in the row; the chance list is
            // rebound for that customer before the row's chance is selected in it.
            iptCustNo.Value = (row.FindControl("gvtxtCustNo") as TextBox).Text.Trim();
            Label labSale = row.FindControl("lbSaleChance") as Label;

            //初始化销售机会的下拉框
            this.DataBindDDl(this.iptCustNo.Value);
            if (this.ddlSalewChance.Items.FindByValue(labSale.Text) != null)
            {
                this.ddlSalewChance.Items.FindByValue(labSale.Text).Selected = true;
            }
            //初始化客户
            string custname = GetCustNameByCustKey(this.iptCustNo.Value);
            this.txtCustName.Value = custname;

            // Same insert-or-select handling of the customer list as in ibtnCustSel_Click.
            if (ddlCustomer.Items.FindByValue(iptCustNo.Value) == null)
            {
                ddlCustomer.Items.Insert(1, new ListItem(custname, this.iptCustNo.Value));
                ddlCustomer.SelectedIndex = 1;
            }
            else
            {
                ddlCustomer.SelectedIndex = -1;
                ddlCustomer.Items.FindByValue(iptCustNo.Value).Selected = true;
            }

            txtCustName.Value = custname;

            //初始化机会
            this.iptSalesChance.Value = row.Cells[3].Text.Trim() == "&nbsp;" ? string.Empty : row.Cells[3].Text.Trim();
            // The amount is shown with two decimals: "12.5" becomes "12.50"; a non-numeric value
            // throws here.
            this.txtCostDetail.Text = decimal.Parse(((TextBox)row.FindControl("gvtxtCostMoney")).Text).ToString("F2");
            this.txtCostContent.Text = ((TextBox)row.FindControl("gvtxtCostContent")).Text.Trim();
            // The old selection is cleared, then the first cost type whose code matches the row's
            // code is selected.
            this.ddlCostType.SelectedIndex = -1;
            for (int i = 0; i < this.ddlCostType.Items.Count; i++)
            {
                if (this.ddlCostType.Items[i].Value == (row.FindControl("gvtxtCostType") as TextBox).Text.Trim())
                {
                    this.ddlCostType.Items[i].Selected = true;
                    break;
                }
            }

            DataTable dt = ViewState["costItemDT"] as DataTable;
            // Because the grid is paged, a row's place in the grid can differ from its place in
            // the table, so the table index is found by matching SCI_ID to the row's ItemKey
            // label. With no match, itemKey keeps its previous value.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["SCI_ID"].ToString() == (row.FindControl("ItemKey") as Label).Text.Trim())
                {
                    ViewState["itemKey"] = i;
                    break;
                }
            }

            // This caption puts btnCostItemSave_Click into edit mode for the row at
            // ViewState["itemKey"].
            btnCostItemSave.Text = " 修 改 ";
            ViewState["action"] = "edit";
        }
    }
    #endregion


    private void ddlBind()
    {
        CodeDescription codeDescr = new CodeDescription();
        // Cost types are code descriptions of type SCS_COSTS_TYPE_CD in the current language; the
        // CDE_CODE value is what items store in SCI_COSTS_TYPE_CD.
        this.ddlCostType.DataSource = codeDescr.GetCodeDescrByTypeID("SCS_COSTS_TYPE_CD", MutiLanguageHelper.GetCurrentLangID());
        this.ddlCostType.DataTextField = "CDE_CODE_DESCR";
        this.ddlCostType.DataValueField = "CDE_CODE";
        this.ddlCostType.DataBind();
    }

    private void gvBind()
    {
        // Rebinds from the ViewState table and sets the pager's 1-based page index from the grid's
        // 0-based one.
        DataTable dt = ViewState["costItemDT"] as DataTable;
        this.gvSalesItem.DataSource = dt;
        this.gvSalesItem.DataBind();
        AspNetPager1.RecordCount = dt.Rows.Count;
        AspNetPager1.CurrentPageIndex = this.gvSalesItem.PageIndex + 1;
        AspNetPager1.CustomInfoText = string.Format(base.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), this.AspNetPager1.RecordCount.ToString(), this.AspNetPager1.PageCount.ToString());
    }

    /// <summary>
    /// 重置模块
    /// </summary>
    private void RestForm()
    {
        // Called after a successful add; the empty-key item query gives a fresh working table,
        // which replaces the one in ViewState.
        txtCostNo.Value = GetCostSN();
        this.iptDate.Value = "";
        this.iptSalesChance.Value = "";
        iptSalesManName.Value = "";
        iptHidSalesManNo.Value = "";
        iptTotalMoney.Value = "0.00";
        SalesCost sales = new SalesCost();
        DataTable costItemDT = sales.GetCostItem(""); ;
        this.gvSalesItem.DataSource = costItemDT;
        this.gvSalesItem.DataBind();
        ViewState["costItemDT"] = costItemDT;
    }

    private void RestItemForm()
    {
        // Setting ddlCostType to index 0 selects the first cost type. Clearing the chance list
        // means a customer must be chosen again before the next item can be saved.
        ddlCustomer.SelectedIndex = -1;
        this.txtCostContent.Text = "";
        ddlCostType.SelectedIndex = 0;
        this.txtCostDetail.Text = "";
        this.txtCustName.Value = "";
        this.iptCustNo.Value = "";
        this.iptSalesChance.Value = "";
        this.txtCostDetail.Text = "";
        this.ddlSalewChance.Items.Clear();
        btnCostItemSave.Text = " 保 存 ";
        ViewState["action"] = "save";
    }


    /// <summary>
    /// Fills the header fields of an existing record, showing the date as yyyy-MM-dd and the total
    /// with group separators, then binds the grid from its item list.
    /// </summary>
    private void GetInforBySalesCostKey(string scKey)
    {
        if (!string.IsNullOrEmpty(scKey))
        {
            SalesCost salesCostBll = new SalesCost();
            SalesCostData salesCostMode = salesCostBll.GetModelByKey(scKey);
            if (salesCostMode != null)
            {
                txtCostNo.Value = salesCostMode.ScsKey;
                iptDate.Value = DateTime.Parse(salesCostMode.ScsCostsDt.ToString()).ToString("yyyy-MM-dd");
                iptHidSalesManNo.Value = salesCostMode.ScsEmpNo;
                iptSalesManName.Value = salesCostBll.GetEmpNameByEmpNo(salesCostMode.ScsEmpNo);
                iptTotalMoney.Value = salesCostMode.ScsTotalAmt.ToString("#,##0.00");

            }
            initGvItemBind(scKey);
        }
    }

    /// <summary>
    /// Binds the grid straight from the item DataSet and sizes the pager from the row count of its
    /// first table.
    /// </summary>
    private void initGvItemBind(string scKey)
    {
        SalesCost salesCostBll = new SalesCost();
        DataSet ds = salesCostBll.GetItemListByCostKey(scKey);

        if (ds != null)
        {
            gvSalesItem.DataSource = ds;
            gvSalesItem.DataBind();
            AspNetPager1.RecordCount = ds.Tables[0].Rows.Count;
            AspNetPager1.CurrentPageIndex = this.gvSalesItem.PageIndex + 1;
            AspNetPager1.CustomInfoText = string.Format(base.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), this.AspNetPager1.RecordCount.ToString(), this.AspNetPager1.PageCount.ToString());
        }

    }

    private string GetCostSN()
    {
        // Makes a new cost number, used as the header's SCS_KEY and each item's SCI_KEY.
        return IDGenerator.GetID("D");
    }

    private void InitPage()
    {
        SalesCost costBll = new SalesCost();
        string scsKey = "";
        // Edit mode: the item counter starts from GetMaxId1 so new items continue after the stored
        // ones, and the check button is enabled only here.
        if (Request.QueryString["id"] != null)
        {
            scsKey = Request.QueryString["id"].Trim();
            GetInforBySalesCostKey(scsKey);
            //获取自增加项目的ID
            ViewState["itemId"] = costBll.GetMaxId1(scsKey); ;
            this.btnCheck.Enabled = true;
            DataBindEdit();
        }
        else
        {
            // New mode: a fresh number, the current user as salesman, a zero total, an item
            // counter of 0, and today's date.
            txtCostNo.Value = GetCostSN();
            iptSalesManName.Value = UserInfo.EmployeeName;
            iptHidSalesManNo.Value = UserInfo.EmployeeID;

            iptTotalMoney.Value = "0.00";
            ViewState["itemId"] = 0;
            this.btnCheck.Enabled = false;


            iptDate.Value = UIHelper.ConverDate(DateTime.Now); ;
        }
        //因为第一次在viewstate中不能取到值，所以这里加一判断，如果是编辑模式，则用SCILKEY去查询数据
        DataTable dt = costBll.GetCostItem(scsKey);
        // With an empty key in new mode, this table becomes the working set for all later item
        // work and replaces the grid source bound by GetInforBySalesCostKey.
        gvSalesItem.DataSource = dt;
        gvSalesItem.DataBind();
        ViewState["costItemDT"] = dt;
    }

    private void DataBindEdit()
    {
        // EditInfo is given the creator and maintainer column names of the SALES_COSTS row whose
        // SCS_KEY equals the id, so it can show who created and last changed the record. This is
        // only called in edit mode, so the id is present.
        this.EditInfo.CreateBy = "SCS_CREATE_BY";
        this.EditInfo.CreateDate = "SCS_CREATE_DT";
        this.EditInfo.EditBy = "SCS_LST_MAINT_BY";
        this.EditInfo.EditDate = "SCS_LST_MAINT_DT";



        EditInfo.TableName = "SALES_COSTS";
        EditInfo.NoField = "SCS_KEY";
        EditInfo.RowType = RowType.Notes;
        EditInfo.NoFieldValue = Request.QueryString["id"].ToString();
        EditInfo.LabelStyle = "width:75px;text-align:right;";
    }

    /// <summary>
    /// 处理null值
    /// </summary>
    /// <param name="dictionaryNo"></param>
    /// <param name="dictScript"></param>
    /// <returns></returns>
    protected string GetDictionaryNameByNo(object dictionaryNo, string dictScript)
    {
        // Null gives an empty string; any other value is passed on as a string together with
        // dictScript.
        if (!object.Equals(dictionaryNo, null))
        {
            SalesCost salesCost = new SalesCost();
            return salesCost.GetDictionaryNameByNo(dictionaryNo.ToString(), dictScript);
        }
        else
        {
            return "";
        }
    }
    #region//删除费用
    /// <summary>
    /// 删除费用
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCostItemDelete_Click(object sender, EventArgs e)
    {
        // Deletion works only on the ViewState table, and only on checked rows of the grid page
        // shown; each one is matched to a table row by SCI_ID.
        DataTable dt = ViewState["costItemDT"] as DataTable;

        SalesCost costBll = new SalesCost();
        foreach (GridViewRow gvRow in this.gvSalesItem.Rows)
        {
            CheckBox chkSelect = (CheckBox)gvRow.FindControl("chkSelect");

            if (chkSelect.Checked == true)
            {

                try
                {
                    Label lbItemKey = (Label)(gvRow.FindControl("ItemKey"));
                    if (!object.Equals(dt, null) && !object.Equals(lbItemKey, null))
                    {

                        foreach (DataRow itemRow in dt.Rows)
                        {
                            if (itemRow["SCI_ID"].ToString() == lbItemKey.Text)
                            {
                                // The row's amount is taken off the shown total: "125.50" less
                                // 25.50 gives "100.00"; decimal.Parse accepts the group
                                // separators.
                                decimal totalMon = decimal.Parse(iptTotalMoney.Value) - decimal.Parse(itemRow["SCI_COSTS_AMT"].ToString());

                                iptTotalMoney.Value = totalMon.ToString("#,##0.00");
                                //新删除功能,不删数据库,只删datatable
                                dt.Rows.Remove(itemRow);
                                // The break must come right after Remove, because going on with a
                                // foreach over a collection that has changed throws
                                // InvalidOperationException.
                                break;
                            }
                        }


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
        // When every item is gone, a blank placeholder row is added; it hides its controls when
        // bound, is dropped by the next item save and is refused by btnSave_Click.
        if (dt.Rows.Count == 0)
        {
            DataRow newRow = dt.NewRow();
            dt.Rows.Add(newRow);
        }
        ViewState["costItemDT"] = dt;
        gvBind();
        // Leaves edit mode, since the row being edited may just have been deleted.
        this.RestItemForm();

    }
    #endregion

    #region//根据客户查询名称
    /// <summary>
    /// 根据客户查询名称
    /// </summary>
    /// <param name="custKey"></param>
    /// <returns></returns>
    protected string GetCustNameByCustKey(object custKey)
    {
        // Null gives the fixed "未知" text; otherwise the name is looked up by key.
        if (object.Equals(custKey, null))
        {
            return "未知";
        }

        SalesCost costBLL = new SalesCost();
        return costBLL.GetCustNameByCustKey(custKey.ToString());
    }
    #endregion

    protected void ddlCustomer_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Selecting a customer sets the hidden customer key and reloads the chances; choosing the
        // blank item binds chances for the key "-1".
        iptCustNo.Value = ddlCustomer.SelectedValue;
        DataBindDDl(ddlCustomer.SelectedValue);

    }
}
