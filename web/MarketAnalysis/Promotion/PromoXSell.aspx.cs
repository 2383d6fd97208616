/*
 * Shows one customer, given by CustKey in the query string, with that customer's cross-sell
 * promotion offers, and records the outcome of each offer. Page_Load keeps CustKey in ViewState,
 * and RefreshGridView, InitCustInfo and btnSave_Click read it there. gvXSell_RowDataBound fills
 * each row's status and rejection-reason lists and stores the row index in the status list's
 * AccessKey, which ddlPromStatus_SelectedIndexChanged uses to find the matching reason list.
 * btnSave_Click saves each row through promo.UpdateXsellResult and then creates one communication
 * record that summarizes all the rows.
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
using Lorrolio.CRMS.BLL.MarketAnalysis.Promotion;
using Lorrolio.CRMS.BLL;
using ValraLix;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.BLL.CustomerResource.Customer;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;

public partial class MarketAnalysis_Promotion_PromoXSell : PageBase
{
    /// <summary>
    /// These business objects are created anew with each page instance, that is, once per request.
    /// </summary>
    Promotion promo = new Promotion();
    Customer custBll = new Customer();
    LinkMan lkmBll = new LinkMan();
    CustCommunication ccmmBLL = new CustCommunication();
    Sales sales = new Sales();

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (!IsPostBack)
        {
            // Without CustKey the page is left unbound, and every later handler expects
            // ViewState["CustKey"] to be present.
            if (Request["CustKey"] != null)
            {
                string custKey = Request["CustKey"].ToString();
                this.ViewState["CustKey"] = custKey;
                this.RefreshGridView(1);
                this.InitCustInfo();
                // Both dialogs pass the current customer's key so that the new sales chance or
                // track is tied to this customer.
                ShowModalDialog2(btnAddSalesChance,"SB_NEW_SALESCHANCE", "SalesBehavior/SalesChance/CreateNewSale.aspx?CustKey=" + custKey, 520, 530, true);
                ShowModalDialog2(btnCreateTrack,"SB_NEW_TRACK", "SalesBehavior/Track/TrackInfo.aspx?operate=Create&SaleCustNo=" + custKey, 700, 500, true);

                btnAddSalesChance.Enabled = Authorization.Validate(this.UserInfo.UserID, Function.Saleschance_Management, Operate.Add);
                btnCreateTrack.Enabled = Authorization.Validate(UserInfo.UserID, Function.Track_Management, Operate.Add);

                // This check runs after the permission check so that an unfinished sales chance
                // disables the button even for users who are allowed to add one.
                if (sales.ExistNotCompletedSaleChange(custKey))
                {
                    btnAddSalesChance.ToolTip = "客户还有未完成的销售机会";
                    btnAddSalesChance.Enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// 初始化客户信息
    /// </summary>
    private void InitCustInfo()
    {
        string custKey = this.ViewState["CustKey"].ToString();
        CustomerDO custInfo = custBll.GetCustomerInfoByCustKey(custKey);
        txtCustName.Text = custInfo.CustName;
        txtCustAddr.Text = custInfo.CustAddress;

        // After binding, the list selects its first contact, so that contact's phone is shown to
        // match it.
        DataTable dt = lkmBll.GetByCustKey(custKey).Tables[0];
        // The contact list is bound only when the customer has at least one contact; the
        // offer-method list is bound either way.
        if (dt.Rows.Count > 0)
        {
            ddlCustContactman.DataSource = dt;
            ddlCustContactman.DataTextField = "CCM_NAME";
            ddlCustContactman.DataValueField = "CCM_KEY";
            ddlCustContactman.DataBind();

            DataRow dr = dt.Rows[0];
            txtContactmanPhone.Text = dr["CCM_TEL"].ToString();
        }
        UIHelper.BindCodesToDdl(ddlOfferMeth, "AXS_OFFER_METHOD",false);//处理方式
    }

    /// <summary>
    /// 刷新datagrid
    /// </summary>
    private void RefreshGridView(int page)
    {
        // page is 1-based and PageIndex is 0-based. Every offer for the customer is fetched and
        // the GridView pages it in memory, so page 3 shows rows 21 to 30.
        string custKey = this.ViewState["CustKey"].ToString();
        DataTable dt = promo.GetAllXsellByCustKey(custKey);
        this.gvXSell.PageSize = 10;
        this.gvXSell.PageIndex = page - 1;
        this.gvXSell.DataSource = dt;
        this.gvXSell.DataBind();

        //处理分页
        int totalRecords = dt.Rows.Count;
        this.pagerXsell.RecordCount = totalRecords;
        this.pagerXsell.PageSize = this.gvXSell.PageSize;
        this.pagerXsell.CurrentPageIndex = this.gvXSell.PageIndex + 1;
        // The pager text is filled from a message template with the total row count and the page
        // count.
        this.pagerXsell.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
            dt.Rows.Count.ToString(), this.gvXSell.PageCount.ToString());
    }

    /// <summary>
    /// 翻页
    /// </summary>
    protected void pagerXsell_PageChanged(Object src, PageChangedEventArgs e)
    {
        // NewPageIndex is passed on as the 1-based page number.
        this.RefreshGridView(e.NewPageIndex);
    }

    /// <summary>
    /// 行数据绑定
    /// </summary>
    protected void gvXSell_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows carry controls to set up, so header and footer rows are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = e.Row.DataItem as DataRowView;

            //处理修改栏是否显示
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            string strUrl;
            // The edit dialog is attached only when the offer has an AXS_XSELL_ID; otherwise the
            // button opens nothing.
            if (!drv["AXS_XSELL_ID"].Equals(DBNull.Value))
            {
                strUrl = "MarketAnalysis/Promotion/PromoXsellDetail.aspx?XSellID={0}";
                strUrl = string.Format(strUrl, drv["AXS_XSELL_ID"].ToString());
                ShowModalDialog2(ibtnEdit, "交叉销售", strUrl, 600, 600, true);
            }

            string url = "MarketAnalysis/CreateOrEditPromotion.aspx?PromotionID={0}&OP={1}";
            Label lblPromID = e.Row.FindControl("lblPromID") as Label;
            LinkButton lbtnOpen = e.Row.FindControl("lbtnPromName") as LinkButton;
            if (!object.Equals(lblPromID, null))
            {
                url = string.Format(url, lblPromID.Text, "VIEW");
                ShowModalDialog2(lbtnOpen, "查看产品推广", url, 800, 600, true);
            }
            //绑定推广状态
            DropDownList ddlPromStatus = e.Row.FindControl("ddlPromStatus") as DropDownList;
            // The status list is rebound for every row. The row's index within the current page is
            // stored in AccessKey so that ddlPromStatus_SelectedIndexChanged can look up
            // gvXSell.Rows with it.
            UIHelper.BindCodesToDdl(ddlPromStatus, "AXS_STATUS_CD", false);
            ddlPromStatus.AccessKey = e.Row.RowIndex.ToString();
            //绑定拒绝原因
            DropDownList ddlRejectReason = e.Row.FindControl("ddlRejectReason") as DropDownList;
            UIHelper.BindCodesToDdl(ddlRejectReason, "AXS_REJ_REASON_CD", true);
            // The reason list stays disabled until status "1" is chosen.
            ddlRejectReason.Enabled = false;
        }
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Rebinds the current page after the edit dialog so that changes made there are shown.
        RefreshGridView(pagerXsell.CurrentPageIndex);
    }
    /// <summary>
    /// 保存交流记录
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string result = string.Empty;//结果
        // gvXSell.Rows holds only the current page, so only the offers shown are saved.
        for (int i = 0; i < gvXSell.Rows.Count; i++)
        {
            GridViewRow gvr = gvXSell.Rows[i];
            Label lblXSELLID = gvr.FindControl("lblXSELLID") as Label;
            DropDownList ddlPromStatus = gvr.FindControl("ddlPromStatus") as DropDownList;
            DropDownList ddlRejectReason = gvr.FindControl("ddlRejectReason") as DropDownList;
            LinkButton lbtnPromName = gvr.FindControl("lbtnPromName") as LinkButton;

            string PromID = lblXSELLID.Text;
            string status = ddlPromStatus.SelectedValue;
            string reason = ddlRejectReason.SelectedValue;
            string method = ddlOfferMeth.SelectedValue;
            string updateBy = "";
            // A row with status "0" is not updated but still appears in the summary. If an update
            // fails, the method stops with an error message: earlier rows stay updated and no
            // communication record is created.
            if (status != "0" && !promo.UpdateXsellResult(PromID, status, reason, method, updateBy, this.UserInfo.EmployeeID, DateTime.Now))//修改推广信息
            {
                DisplayClientMessage("保存出错！");
                return;
            }

            result = result + "产品推广:" + lbtnPromName.Text + ";推广状态:" + ddlPromStatus.SelectedItem.Text + ";";
            // A rejection reason is added only when the status is "1" and a reason other than "0"
            // is selected.
            if (status == "1" && reason != "0")
            {
                result = result + "拒绝原因:" + ddlRejectReason.SelectedItem.Text;
            }
            result += "\r\n";
        }
        //保存交流记录
        string ccm_key = Lorrolio.CRMS.BLL.SystemSetting.IDGenerator.GetID("I");
        string custKey = this.ViewState["CustKey"].ToString();
        string method0 = ddlOfferMeth.SelectedValue;
        string isFollow = "0";
        if (this.chkIsFollowup.Checked)
        {
            isFollow = "1";
        }
        string content = txtContent.Text;
        DateTime cdt = DateTime.Now;
        string cby = this.UserInfo.EmployeeID.ToString();
        DateTime lmt = DateTime.Now;
        string lby = this.UserInfo.EmployeeID.ToString();
        Hashtable ht = new Hashtable();

        // Both texts are cut to their first 400 characters, so a 450-character summary keeps only
        // characters 0 to 399.
        if (content.Length > 400)
        {
            content = content.Substring(0, 400);
        }

        if (result.Length > 400)
        {
            result = result.Substring(0, 400);
        }

        // Each key names a column of the new communication record, and the creation and
        // last-change fields get the same employee and nearly the same time.
        ht.Add("CCMM_KEY", ccm_key);                   //客户交流KEY
        ht.Add("CCMM_CUST_KEY", custKey);              //客户KEY
        ht.Add("CCMM_METHOD_CD", method0);             //交流方式
        ht.Add("CCMM_ISFOLLOWUP", isFollow);           //是否跟进
        ht.Add("CCMM_CONTENT", content);               //交流内容
        ht.Add("CCMM_RESULT", result);                 //交流结果
        ht.Add("CCMM_LST_MAINT_DT", lmt);              //最后修改日
        ht.Add("CCMM_LST_MAINT_BY", lby);              //修改人 
        ht.Add("CCMM_CREATE_DT", cdt);                 //创建日
        ht.Add("CCMM_CREATE_BY", cby);                 //创建人
        ccmmBLL.CreateCustCommunication(ht);
        DisplayClientMessage("保存成功！");
        // Disabling Save after success keeps another click from creating a second communication
        // record for the same page view.
        btnSave.Enabled = false;
    }
    protected void ddlPromStatus_SelectedIndexChanged(object sender, EventArgs e)
    {
        DropDownList ddlpromStatus = sender as DropDownList;
        // The row index comes back from the AccessKey set in gvXSell_RowDataBound.
        GridViewRow gvr = this.gvXSell.Rows[Convert.ToInt32(ddlpromStatus.AccessKey)];
        if (gvr == null) return;
        DropDownList ddlRejectReason = gvr.FindControl("ddlRejectReason") as DropDownList;
        ddlpromStatus.Enabled = true;
        // Status "1" enables the reason list. Any other status resets the list to its first item
        // and disables it, so no stale reason is saved.
        if (ddlpromStatus.SelectedValue == "1")
        {
            ddlRejectReason.Enabled = true;
            return;
        }
        else
        {
            ddlRejectReason.SelectedIndex = 0;
            ddlRejectReason.Enabled = false;
        }
    }
    protected void ddlCustContactman_SelectedIndexChanged(object sender, EventArgs e)
    {
        setLinkManPhone(ddlCustContactman.SelectedValue);
    }

    private void setLinkManPhone(string linkManKey)
    {
        // If the contact is not found, the phone box keeps its previous value.
        DataTable dt = lkmBll.GetLinkManByKey(linkManKey);
        if (dt.Rows.Count <= 0)
        {
            return;
        }
        DataRow dr = dt.Rows[0];
        txtContactmanPhone.Text = dr["CCM_TEL"].ToString();
    }
}
