/*
 * Shows sales orders in a paged, sortable grid and lets the user open, edit, search and delete
 * them. Page_Load rebuilds the saved-search table on every request, and on first load it sets
 * permissions and delete confirmations before calling InitGrid. InitGrid is the single refresh
 * path. It syncs audit statuses, then builds the WHERE clause or reuses the one cached in
 * ViewState["strWhere"]. It caches rights flags in ViewState, queries only when fromFg is set or
 * search details exist, and binds the grid and pager. Event handlers reset sort or cache keys and
 * call InitGrid; row binding reads the cached flags to enable each row's controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;



using System.Data.SqlClient;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SalesBehavior;
using System.Data;
using Lorrolio.CRMS.BLL.FlowAudit;
using SystemSetting = Lorrolio.CRMS.BLL.SystemSetting;
using CustomSearch = Lorrolio.CRMS.BLL.CustomSearch;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using LogClass = Lorrolio.CRMS.Entities.ConstantEnum.LogClass;
using LogEditType = Lorrolio.CRMS.Entities.ConstantEnum.LogEditType;

public partial class SalesBehavior_OrderList : PageBase
{
   
    /// <summary>
    /// Shared business object used by InitGrid, row binding and deletion; ASP.NET builds a new page
    /// instance, and so a new one of these, on every request.
    /// </summary>
    orderBL OBL = new orderBL();

    /// <summary>
    /// Query model for InitGrid: PageIndex and where go in, GetList fills it by ref, and the pager
    /// then reads its RecordCount.
    /// </summary>
    orderData model = new orderData();
    


    /// <summary>
    /// Kept in ViewState so it survives postbacks, and false while unset. InitGrid sets it on a
    /// first load that carries rmdType, and btSearch_Click clears it when no saved search is
    /// selected. InitGrid runs the query only when this flag is true or search details exist.
    /// </summary>
    public bool fromFg
    {
        get
        {
            if (ViewState["FromFg"] == null)
            {
                return false;
            }
            else
            {
                return Convert.ToBoolean(ViewState["FromFg"]);
            }
        }
        set { ViewState["FromFg"] = value;  }
    }
    public int ModuleID = (int)UserControl.new_orderlist;
  
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks too, so the generated search table is rebuilt before event handlers
        // read it.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();

        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            // When a saved search is preselected, any ListResult left in Session is dropped, so
            // InitGrid reads the search control's result instead.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                this.Session["ListResult"] = null;
            }
            SearchSelectedValue = null;
            AuthorizationReview(UserControl.new_orderlist);
            OBL.DelTempFile();
            // Returning the ShowConfirm result from onclick lets the user cancel the delete
            // postback.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvorder','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvorder','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            //新增
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.new_orderlist, Operate.add);
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.new_orderlist, Operate.delete);
            // The top and bottom button pairs always mirror each other's visibility.
            btnNewUp.Visible = btnNew.Visible;
            btnDeleteUp.Visible = btnDelete.Visible;

            InitLanguage();
            if (Request.QueryString.Count > 0)
            {
                hfLoad.Value = "1";
                 
            }
            else
            {
                DateTime firstdate = DateTimeEx.GetFirstofMonthDate(System.DateTime.Now);
            }
            //初次登陆Load产品列表时调用一次
            hfLoad.Value = "1";
            // On a plain first load with no rmdType and no search details, InitGrid binds an empty
            // table rather than running a query.
            InitGrid(1);

            
            // btSearch_Click can rebind both New buttons so they open a single found order in view
            // mode.
            ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=new", 860, 720);
            ShowModalDialog2(btnNewUp, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=new", 860, 720);



            
        }
        // Handlers attached in code are not kept between requests, so they are wired on every
        // request before postback events fire.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Visible = SystemSetting.RegisterClientBll.CheckProductVerFunction(UserControl.searchmanage_pro);

    }
    //语言包更新
    private void InitLanguage()
    {

        //合同编号
        gvorder.Columns[2].HeaderText = base.GetMutillanguage("SalesBehavior_lblorderno");
        //创建时间
        gvorder.Columns[3].HeaderText = base.GetMutillanguage("SalesBehavior_lblorderdate");
        //客户明称
        gvorder.Columns[4].HeaderText = base.GetMutillanguage("SalesBehavior_lblCustName");
        //订单状态
        gvorder.Columns[5].HeaderText = base.GetMutillanguage("SalesBehavior_OrderStatus");
        //业务员
        gvorder.Columns[6].HeaderText = base.GetMutillanguage("SalesBehavior_AccountSales");

    }

    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // Rebuilds the saved-search list and restores SearchSelectedValue. If that value is
        // missing, FindByValue gives null and IndexOf gives -1, which clears the selection.
        // btSearch_Click then sees this button as sender and keeps the Session ListResult.
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        BindSearchControl();
        btSearch_Click(sender, e);
    }

    private void BindDrpSearch()
    {
        CustomSearchManager.BindDrpSearch(UserInfo, ModuleID, SearchSelectedValue, drpAllSearch);
    }

    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The sender here is the dropdown, so btSearch_Click clears the Session ListResult before
        // searching.
        BindSearchControl();
        btSearch_Click(sender, e);
    }



    /// <summary>
    /// 绑定全文查询控件
    /// </summary>
    private void BindSearchControl()
    {
        int searchid = Method.FixToInt(drpAllSearch.SelectedValue);
        // A zero id leaves the current search table untouched.
        if (searchid.Equals(0))
        {
            return;
        }
        CustomSearch.UserQueryBL ubl = new CustomSearch.UserQueryBL();
        UserQuery custquery = ubl.GetUserQuery(searchid, ModuleID, false);
        if (custquery != null)
        {
            // The query is stamped with the current user's employee number before the table is
            // generated from it.
            custquery.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(custquery);
        }
    }


    private void InitGrid(int currentIndex)
    {
        //在每次初始化grid的将订单的审核状态与审核状态对应更新
        UpdateOrderStatus();
        //多功能查询
        int searchid = Method.FixToInt(drpAllSearch.SelectedValue);
        // The sync runs first so the grid reflects the current audit-flow status. A ListResult in
        // Session takes precedence over the search control's own result.
        UserQuery uq = new UserQuery();
        if (this.Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = this.Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;

        }

        // uq is passed by ref so GetCondition can fill it; Condition later appends its
        // UQ_WhereString.
        OBL.GetCondition(ref uq, ModuleID, true);
        model.PageIndex = currentIndex;



        // Rights are cached as "1"/"0" strings and computed only while ShowAll is absent, so
        // btSearch_Click removing these keys forces a recheck. ShowAll comes from the order query
        // right, not the list module. Row binding and Condition read these keys and rely on them
        // being set here first.
        if (ViewState["ShowAll"] == null)
        {
            ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, UserControl.new_orderlist, Operate.update) ? "1" : "0";
            ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, UserControl.new_orderlist, Operate.delete) ? "1" : "0";
            ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, UserControl.order, Operate.query) ? "1" : "0";
        }


        string strSort = "";

        // Holds the field plus " DESC " when descending, or empty after ResetSort.
        if (ViewState["sortStr"] != null)
        {
            strSort = ViewState["sortStr"].ToString();
        }
        string strWhere = "";

        // The cached clause is reused on paging, sorting and row clicks, so the filter stays fixed
        // until btSearch_Click removes it.
        if (ViewState["strWhere"] != null)
        {
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            // Only a first load carrying rmdType builds a reminder filter and sets fromFg. Every
            // other case takes the clause from Condition.
            if (Request.QueryString["rmdType"] != null && !IsPostBack)
            {
                this.fromFg = true;
                strWhere += " where 1=1 ";
                // Single quotes are doubled so the employee number stays inside the N'...'
                // literal.
                string empNo = (UserInfo.EMP_EMP_NO ?? "").Replace("'", "''");
                // Any other rmdType value leaves " where 1=1 " with no status restriction, plus the
                // employee relation restriction for users without the query-all right.
                if (Request["rmdType"].Trim() == "31")
                {
                    strWhere += " AND d.SRF_EMP_NO=N'" + empNo + "' and SO_ORDER_STATUS = 8 and (a.SO_AUDIT_STATUS=1 OR a.SO_AUDIT_STATUS=0) and d.SRF_STATUS =0 AND EXISTS(SELECT 1 FROM SETREMID WHERE SR_ID=25 AND SR_FG=1)  AND EXISTS(SELECT 1 FROM dbo.SYS_REMIND WHERE RMD_TYPE=827 AND RMD_CUST_KEY=a.SO_ORDER_NO) ";
                }
                else if (Request["rmdType"].Trim() == "27")
                {
                    strWhere += " AND d.SRF_EMP_NO=N'" + empNo + "' and SO_ORDER_STATUS = 8 AND SO_ORDER_NO IN (SELECT SOD_ORDER_NO FROM dbo.SALES_ORDER_DETAIL sod LEFT JOIN dbo.PRODUCT p ON p.PROD_PROD_NO =sod.SOD_PROD_NO WHERE p.PROD_TYP_CD=2 and sod.SOD_ORDER_NO=SO_ORDER_NO and  ISNULL(sod.SOD_PROD_ED,0)!=0  and exists(select 1 from SETREMID where SR_ID=21 and  SR_FG=1 AND sod.SOD_PROD_ED is not null AND dateadd(day,-SETREMID.SR_BEF_DAY,sod.SOD_PROD_ED)<=cast(convert(char(10),'" + System.DateTime.Now.ToShortDateString() + "',112) as DATETIME)  AND sod.SOD_PROD_ED>=cast(convert(char(10),'" + System.DateTime.Now.ToShortDateString() + "',112) as DATETIME))) ";
                }
                else if (ViewState["ShowAll"].ToString() != "1")
                {
                    strWhere += string.Format(@" and (dbo.GetSRFEmpRel(d.SRF_KEY,N'{0}')>0 ) ", empNo);
                }
            }
            else
            {
                strWhere = Condition(uq);
            }
            // The clause is cached even when only " where 1=1 " was built.
            ViewState["strWhere"] = strWhere;
        }
        model.where = strWhere;

        DataTable dt = new DataTable();
        bool hasQueryDetail = false;
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            hasQueryDetail = true;
        }
        else
        {
            // With no search details, the generated search controls are removed from the page.
            this.GeneralSearchControl1.Controls.Clear();
        }
        // Without fromFg or search details, dt stays an empty table and the grid shows no rows.
        if (fromFg || hasQueryDetail)
        {
            // If the length check fails, the method returns before binding, so the grid, pager and
            // delete buttons keep their previous state.
            if (!ConditionLengthIsValid(strWhere))
            {
                return;
            }
            dt = OBL.GetList(ref model, strSort, UserInfo.EMP_EMP_NO);
        }

        // Localizes the OrderStatus_lanKey column before the data reaches the grid.
        this.GetMutillanguageDataTable(dt, "OrderStatus_lanKey");
        gvorder.DataSource = dt;
        gvorder.DataBind();

        pageUser.CurrentPageIndex = currentIndex;
        pageUser.PageSize = DefaultPageSize;
        pageUser.RecordCount = model.RecordCount;
        // The localized paging text receives the record count and the page count, in that order.
        pageUser.CustomInfoText = string.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);
        // Depends on the rows just bound, so it must follow DataBind.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvorder, "ckbSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;
    }

    //跟据销售订单与审核流里对应的审核状态更新订单列表的审核状态
    private void UpdateOrderStatus()
    {
        // Walks every row GetOrders returns, on each grid refresh. A row is pushed to
        // SetOrderAuditStatus only when both its audit status and its flow AU_STAT_CD are
        // non-empty and the order is still approving. The flow code becomes the order's status.
        orderBL OL = new orderBL();
        AuditBLL aub = new AuditBLL();
        //获得所有的订单
        DataTable dt = OL.GetOrders();
        if (dt != null && dt.Rows.Count > 0)
        {
            string strOrderNo;
            string strAuditStatus;
            string strStatCD;

            foreach (DataRow dr in dt.Rows)
            {
                strOrderNo = dr["SO_ORDER_NO"].ToString();
                strAuditStatus = dr["SO_AUDIT_STATUS"].ToString();
                strStatCD = dr["AU_STAT_CD"].ToString();



                //如果sales_order的审核状态没有同审核流的便宜
                if (!string.IsNullOrEmpty(strAuditStatus) && !string.IsNullOrEmpty(strStatCD))
                {
                    int auditStatus = Method.FixToInt(strAuditStatus);
                    if (auditStatus == (int)OrderAlternativeAuditStatus.Aproving)
                    {
                        //调用审核方法
                        aub.SetOrderAuditStatus(strOrderNo, Method.FixToInt(strStatCD));
                    }
                    
                }
            }
        }
    }

    protected void gvorder_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // rmdcFg becomes "1" only for rmdType "4" or "20". It is passed to NewOrder in the
            // edit and view links.
            string rmdcFg = "0";
            if (Request["rmdType"] != null)
            {
                if (Request["rmdType"].Trim() == "4" || Request["rmdType"].Trim() == "20")
                {
                    rmdcFg = "1";
                }
            }


           

            KYImageButton edit = (KYImageButton)e.Row.FindControl("KYImageButton1");
           

            LinkButton Cust = (LinkButton)e.Row.FindControl("Cust");


            LinkButton LOrderNo = (LinkButton)e.Row.FindControl("LinkOrderNo");
            CheckBox ckbSelect = (CheckBox)e.Row.FindControl("ckbSelect");

            LinkButton historylink = (LinkButton)e.Row.FindControl("historylink");


            Label lblOrderStatus = ((Label)e.Row.FindControl("ORDERSTATUS"));

            Label lblSRStatus = ((Label)e.Row.FindControl("lblSRStatus"));

            string custid = ((Label)e.Row.FindControl("CustID")).Text.Trim();

            Label relation = e.Row.FindControl("lblRel") as Label;

            Label myLabel = e.Row.FindControl("lblAuditStatus") as Label;

            Image imgRmk = e.Row.FindControl("imgRmk") as Image;

            // These ViewState flags are set by InitGrid before DataBind, which this handler relies
            // on.
            bool UpdateAuth = this.ViewState["UpdateAuth"].ToString() == "1";
            bool DelAuth = this.ViewState["DelAuth"].ToString() == "1";
            bool ShowAll = this.ViewState["ShowAll"].ToString() == "1";


            string staid = lblOrderStatus.Text.Trim();


            string sysstaid = myLabel.Text.Trim();


            // The reminder icon shows only when both LessThanRemind and HasProduct hold for this
            // order.
            if (OBL.LessThanRemind() && OBL.HasProduct(LOrderNo.Text))
            {
                imgRmk.Visible = true;
            }
            
            //已完成的订单新建人也不能删除
            if (!DelAuth)
            {
                // An enum's GetHashCode returns its underlying value, so statuses are compared as
                // decimal text. With delete rights, the checkbox is still disabled for New or
                // Completed orders and for PaymentAudit approving.
                ckbSelect.Enabled = false;
            }
            else
            {
                if (staid == OrderStatus.New.GetHashCode().ToString() || staid == OrderStatus.Completed.GetHashCode().ToString())
                {
                    ckbSelect.Enabled = false;
                }
                else if (sysstaid == PaymentAudit.Aproving.GetHashCode().ToString())
                {
                    ckbSelect.Enabled = false;
                }
                else
                {
                    ckbSelect.Enabled = true;
                }
            }

            // Editing needs update rights and lblSRStatus "0". It is blocked for New, Completed or
            // ExportStopCompleted orders and while the audit is approving or approved. Otherwise
            // the edit button opens NewOrder in edit mode.
            if (!UpdateAuth || lblSRStatus.Text != "0")
            {
                edit.Enabled = false;
                edit.ImageUrl = "../images/disedit.png";

            }
            else
            {
                if (staid == OrderStatus.New.GetHashCode().ToString() || staid == OrderStatus.Completed.GetHashCode().ToString() || staid == OrderStatus.ExportStopCompleted.GetHashCode().ToString())
                {
                    edit.Enabled = false;
                    edit.ImageUrl = "../images/disedit.png";
                }
                else if (sysstaid == OrderAlternativeAuditStatus.Aproving.GetHashCode().ToString() || sysstaid == OrderAlternativeAuditStatus.Aproved.GetHashCode().ToString())
                {
                    edit.Enabled = false;
                    edit.ImageUrl = "../images/disedit.png";
                }
                else
                {
                    ShowModalDialog2(edit, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=edit&status=" + lblOrderStatus.Text.Trim() + "&key=" + LOrderNo.Text.ToString().Trim() + "&rmdType=" + rmdcFg, 860, 720);
                }
            }
             // Without show-all rights and with row relation "0", the customer name is shown as
             // decoded plain text with no link.
             if (!ShowAll && relation.Text.Trim() == "0")
            {
                Cust.Enabled = false;
                Cust.Text = HtmlEcodeToText(Cust.Text);
            }
            else
            {
                ShowModalDialog2(Cust, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + custid, 928, 712);
            }



            //点击审核历史，弹出审核历史页面
            ShowModalDialog2(historylink, "SalesBehavior_Audit_Aproved_History", "SalesBehavior/OrderAuditHistory.aspx?key=" + LOrderNo.Text.Trim(), 620, 402);


            // The order number always opens the order in view mode, whatever the rights.
            ShowModalDialog2(LOrderNo, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=view&status=" + lblOrderStatus.Text.Trim() + "&key=" + LOrderNo.Text.ToString().Trim() + "&rmdType=" + rmdcFg, 860, 695);

        }

    }
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // A value of "0" stays "0", and any other value becomes "1".
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }
        
        //采用度多功能查询控件
        bool resetSearchCondition = true;
        // Only a KYButton with ID btnAdvancedSearch keeps the Session ListResult. Every other
        // sender clears it.
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                resetSearchCondition = false;
            }
        }
        if (resetSearchCondition)
        {
            this.Session.Remove("ListResult");
        }
        // With no saved search selected, fromFg is cleared. InitGrid then binds rows only if the
        // search control still has details.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            this.fromFg = false;
        }
        hfLoad.Value = "1";
        ResetSort();
        // Removing the cached clause and rights makes InitGrid rebuild both, so the clause comes
        // from Condition because this is a postback.
        ViewState.Remove("strWhere");
        ViewState.Remove("UpdateAuth");
        ViewState.Remove("DelAuth");
        ViewState.Remove("ShowAll");
        hfIsSearch.Value = "1";
        InitGrid(1);
        // When exactly one order matches, both New buttons are rewired to open that order in view
        // mode.
        if (gvorder.Rows.Count == 1)
        {
            string LOrderNo = ((LinkButton)gvorder.Rows[0].FindControl("LinkOrderNo")).Text.Trim();
            Label lblOrderStatus = ((Label)gvorder.Rows[0].FindControl("ORDERSTATUS"));
            ShowModalDialog(btnNew, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=view&status=" + lblOrderStatus.Text.Trim() + "&key=" + LOrderNo, 860, 695, false);
            ShowModalDialog(btnNewUp, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=view&status=" + lblOrderStatus.Text.Trim() + "&key=" + LOrderNo, 860, 695, false);
        }

    }
    /// <summary>
    /// 条件拼接(查询条件)
    /// </summary>
    /// <returns></returns>
    private string Condition(UserQuery uq)
    {
       
        // Starting with " where 1=1 " lets every fragment begin with " and". For example, a
        // UQ_WhereString of " and X" gives " where 1=1  and X". ShowAll is read from the ViewState
        // flag that InitGrid sets before calling this.
        string sqlwhere = " where 1=1 ";

        if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
        {
            sqlwhere += uq.UQ_WhereString;
        }


        bool ShowAll = this.ViewState["ShowAll"].ToString() == "1";
        if (!ShowAll)
        {
            sqlwhere += string.Format(@" and (dbo.GetSRFEmpRel(d.SRF_KEY,N'{0}')>0 ) ", (UserInfo.EMP_EMP_NO ?? "").Replace("'", "''"));
        }
        return sqlwhere;
    }

    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The search table is rebuilt only when hfIsSearch is not "1". The cached clause and sort
        // are kept for the new page.
        if (!ValidateIsSearch())
        {
            this.BindSearchControl();
        }
        pageUser.CurrentPageIndex = e.NewPageIndex;
        InitGrid(e.NewPageIndex);
    }

    protected void KYImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        if (!ValidateIsSearch())
        {
            this.BindSearchControl();
        }
        // Clears the sort and reloads page 1 with the cached filter. linkaduting, linkapprove and
        // btnNew do the same.
        ResetSort();
        InitGrid(1);
    }
    protected void linkaduting_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            this.BindSearchControl();
        }
        ResetSort();
        InitGrid(1);
    }
    protected void linkapprove_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            this.BindSearchControl();
        }
        ResetSort();

        InitGrid(1);
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            this.BindSearchControl();
        }
        ResetSort();
        InitGrid(1);
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Rows are handled in grid order, and the first failed check stops the loop with break.
        // Earlier checked rows stay deleted and later ones are left alone. For each order, removal
        // runs through products, audit flow, attachments, the order itself and then the log entry.
        for (int i = 0; i < gvorder.Rows.Count; i++)
        {
            GridViewRow rowItem = gvorder.Rows[i];
            LinkButton LOrder = (LinkButton)rowItem.FindControl("LinkOrderNo");

            CheckBox ckbItem = ((CheckBox)rowItem.FindControl("ckbSelect"));
            ContractBL cbl = new ContractBL();

            if (ckbItem != null && ckbItem.Checked)
            {
                // CheckStatus returns false for a missing order without showing a message, and for
                // a completed order after showing one.
                if (!CheckStatus(LOrder.Text.Trim()))
                    break;
                if (CheckHasContract(LOrder.Text.Trim()))
                {
                    base.DisplayClientMessageByLanKey("SalesBehavior_OrderCannotBeDelete");
                    break;
                }
                this.OBL.DelOrderProduct(LOrder.Text.Trim());
                
                //删除订单的审核流信息
                new AuditFlowBLL().DeleteAudit(LOrder.Text.Trim(), (int)Lorrolio.CRMS.Entities.ConstantEnum.AuditRelateType.ORDER);
                DelAttachments(LOrder.Text.Trim());
                this.OBL.DelOrder(LOrder.Text.Trim());
                this.WriteBusinessLog(LogClass.OrderList, LOrder.Text.Trim(), LogEditType.Delete);
            }
        }
        if (!ValidateIsSearch())
        {
            this.BindSearchControl();
        }
        // Reloads page 1 with the cached clause, so deleted orders drop out of the grid.
        InitGrid(1);
    }


    /// <summary>
    /// 删除附件
    /// </summary>
    /// <param name="OrderNo"></param>
    private void DelAttachments(string OrderNo)
    {

        try
        {
            DataTable attachments;
            SystemSetting.AttachmentBl abl = new SystemSetting.AttachmentBl();
            // The attachment rows are read before DeleteRel so their file URLs are still
            // available. Files are looked up under UploadMapPath + "/" + AT_FILE_URL, and missing
            // files are skipped.
            attachments = abl.GetItems(OrderNo, (int)UserControl.new_orderlist);
            abl.DeleteRel(OrderNo, (int)UserControl.new_orderlist);
            string filePath = "";
            if (attachments.Rows.Count > 0)
            {
                for (int i = 0; i < attachments.Rows.Count; i++)
                {
                    filePath = UploadMapPath + "/" + attachments.Rows[i]["AT_FILE_URL"].ToString();
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so btnDelete_Click still deletes the order itself.
            this.WriteExceptionLog(ex);
        }
    }

    protected void gvorder_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Ignores any expression that does not belong to a grid column. Clicking the same column
        // flips hfSortDirection between "0" and "1", while a new column starts at "0". For field
        // F, the first click gives "F" and the second gives "F DESC ". The bold header follows the
        // current sort column.
        if (!IsGridSortExpression(e.SortExpression))
        {
            return;
        }
        foreach (DataControlField column in gvorder.Columns)
        {
            if (column.SortExpression == hfSortField.Value)
            {
                column.HeaderStyle.Font.Bold = false;
            }
            if (column.SortExpression == e.SortExpression)
            {
                column.HeaderStyle.Font.Bold = true;
            }
        }
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = (hfSortDirection.Value == "0" ? "1" : "0");
        }

        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }

        string sortDirectionStr = "";
        if (hfSortDirection.Value == "1")
        {
            sortDirectionStr = " DESC ";
        }

        string strSort = hfSortField.Value + sortDirectionStr;
        ViewState["sortStr"] = strSort;
        if (!ValidateIsSearch())
        {
            this.BindSearchControl();
        }
        InitGrid(1);
    }



    private bool IsGridSortExpression(string sortExpression)
    {
        if (string.IsNullOrEmpty(sortExpression))
        {
            return false;
        }
        // Accepts only a non-empty expression equal to some column's SortExpression.
        return gvorder.Columns.Cast<DataControlField>().Any(c => !string.IsNullOrEmpty(c.SortExpression) && c.SortExpression == sortExpression);
    }

    private void ResetSort()
    {
        // Unbolds the current sort column and empties sortStr, so InitGrid falls back to GetList's
        // default order.
        foreach (DataControlField column in gvorder.Columns)
        {
            if (column.SortExpression == hfSortField.Value)
            { column.HeaderStyle.Font.Bold = false; break; }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";

    }



    private bool CheckStatus(string orderNo)
    {
        // Returns false when no order is found or the order is completed, and true for any other
        // status.
        orderData model = new orderData();
        model = new orderBL().GetOrderModel(orderNo);
        if (model != null)
        {
            if (model.SO_ORDER_STATUS == OrderStatus.Completed.GetHashCode())
            {
                base.DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                return false;
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    private bool CheckHasContract(string orderNo)
    {
        orderBL bl = new orderBL();
        // A linked contract blocks deletion in btnDelete_Click.
        return bl.ExistContractWithOrderNo(orderNo);
    }

    protected void LinkOrderNo_Click(object sender, EventArgs e)
    {
        // LinkOrderNo and Cust clicks keep the current sort and reload page 1.
        if (!ValidateIsSearch())
        {
            this.BindSearchControl();
        }
        this.InitGrid(1);
    }
    protected void Cust_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            this.BindSearchControl();
        }
        this.InitGrid(1);
    }
    
    /// <summary>
    /// 判断是否是查询出来的记录
    /// </summary>
    /// <returns>false:单页刷新,true:查询</returns>
    private bool ValidateIsSearch()
    {
        // hfIsSearch is set to "1" only by btSearch_Click. Handlers rebuild the search table only
        // while it is not "1".
        if (hfIsSearch.Value == "1")
        {
            return true;
        }
        return false;
    }

}
