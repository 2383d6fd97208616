/*
 * Lists customers that have no owner relation row and a null or zero status, filtered by a saved
 * custom query, and lets a user with the SHOW right claim the checked rows for themselves.
 * Page_Load rebuilds the custom search controls on every request, and on first load it checks
 * rights and binds page 1. The search, sort, paging, claim, delete and query-change handlers all
 * end in BindGridView. BindGridView builds the filter from query details held in session or taken
 * from the search control, and it caches the where clause, sort string and show-all flag in
 * ViewState. gvCustList_Init rebuilds the grid columns from the user's per-module screen settings
 * before any data is bound.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;
using ValraLix;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomSearch;
using System.Data;
using Lorrolio.CRMS.Common.Controls;

public partial class CustomerResource_CustPublicList : PageBase, System.Web.SessionState.IRequiresSessionState
{
    private CustBLL custbll = new CustBLL();
    private SelectCondition condition = new SelectCondition();
    private SetWindowBL swbl = new SetWindowBL();
    /// <summary>
    /// Module number passed to the custom-search helpers and the user-query lookup, and written to
    /// hfModuleID on first load.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.CUSTPUBLIC;

    /// <summary>
    /// 设置是否从WF过来，如果是，那么显示内容不分页
    /// </summary>
    protected bool fromFg
    {
        get
        {
            if (ViewState["FromFg"] == null)
            {
                return false;
            }
            return Convert.ToBoolean(ViewState["FromFg"]);
        }
        set { ViewState["FromFg"] = value; }
    }

    /// <summary>
    /// 分配按纽可见属性
    /// </summary>
    public bool ExecuteAuth
    {
        get 
        {
            // Reads false until Page_Load stores the SHOW check on first load. ViewState carries
            // the value across postbacks, so RowDataBound can disable checkboxes without checking
            // rights again.
            return ViewState["ExecuteAuth"] != null && (bool)ViewState["ExecuteAuth"];
        }
        set { ViewState["ExecuteAuth"] = value; }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so the generated search fields exist
        // again before posted values and events are handled.
        base.InitializePageRelatedCustomSearch(this.ModuleID, drpAllSearch);
        this.BindSearchControl();

        if (!this.IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            
            // If a saved query is already selected on first load, query details left in session
            // from an earlier visit are dropped, so BindGridView reads from the search control
            // instead.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                Session["ListResult"] = null;
            }
            this.SearchSelectedValue = null;

            hfload.Value = "1";

            base.AuthorizationReview(ConstantEnum.UserControl.CUSTPUBLIC);
            ExecuteAuth = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.CUSTPUBLIC, ConstantEnum.Operate.SHOW);
            btnAllocToYourself.Visible = btnAllocToYourselfUp.Visible = ExecuteAuth;

            // A type parameter in the query string forces newest-first ordering by creation date.
            // It also drops any cached where clause so BindGridView rebuilds it.
            if (Request.QueryString.Count > 0)
            {
                if (Request["type"] != null)
                {
                    ViewState["sortStr"] = " CUS_CREATE_DT DESC ";
                    ViewState.Remove("strWhere");
                }
            }

            //绑定展示表格
            this.gvCustList.PageSize = UIHelper.DefaultPageSize;

            this.BindGridView(1);

            #region 分配
            // Both claim buttons call the client-side ShowConfirm on gvCustList with a warning
            // text and a must-select-one text. A false return cancels the postback.
            btnAllocToYourself.Attributes["onclick"] = btnAllocToYourselfUp.Attributes["onclick"] =
                "return ShowConfirm('gvCustList','" + base.GetMutillanguageForScript("SalesBehavior_CustPublicWarnMsg") + "','" + base.GetMutillanguageForScript("SalesBehavior_CustPublic_MustSelectOne") + "')";
            #endregion
            
        }
        // Handlers are attached on every request because event wiring is not kept between
        // postbacks.
        this.btnAdvancedSearch.Click += new EventHandler(this.btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged +=new EventHandler(drpAllSearch_SelectedIndexChanged);
        this.btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.CUSADSEARCH);
    }

    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // Repopulates the saved-query list, restores the remembered choice, rebuilds its fields
        // and then searches. Because the sender here is the button with ID btnAdvancedSearch,
        // btnSearch_Click keeps Session["ListResult"].
        BindDrpSearch();

        if (base.SearchSelectedValue != null)
        {
            // If the remembered value is no longer in the list, FindByValue gives null, IndexOf
            // gives -1, and the selection ends up cleared.
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(base.SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }

        this.BindSearchControl();
        this.btnSearch_Click(sender,e);
        
        // With no saved query selected, the generated search fields are removed after the search.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            GeneralSearchControl1.Controls.Clear();
        }
    }

    private void BindDrpSearch()
    {
        base.BindDrpSearch(ModuleID, drpAllSearch);
    }

    private void BindSearchControl()
    {
        int uqid = Method.FixToInt(drpAllSearch.SelectedValue);
        // A zero id means no saved query is chosen, so the existing search area is left as it is.
        if(uqid.Equals(0))
            return;

        Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL uqBl = new UserQueryBL();
        Lorrolio.CRMS.Entities.UserQuery uq = uqBl.GetUserQuery(uqid, this.ModuleID, false);
        if (uq != null)
        {
            // The query is stamped with the current employee number before its fields are
            // generated.
            uq.EMP_NO = base.UserInfo.EMP_EMP_NO;
            this.GeneralSearchControl1.GenerateTable(uq);
        }
    }

    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the saved query rebuilds its fields and searches at once. The sender is the
        // dropdown, so btnSearch_Click drops the session query details.
        BindSearchControl();
        btnSearch_Click(sender, e);
    }

    #region 分配
    /// <summary>
    /// 分配至个人
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void btnAllocToYourself_Click(object sender, EventArgs e)
    {
        //客户操作类
        CustOwnerBL COBL = new CustOwnerBL();

        // Collects the keys of checked rows. Rows missing either control are skipped.
        List<string> keys = new List<string>();
        foreach (GridViewRow item in gvCustList.Rows)
        {
            Label key = item.FindControl("lblCustKEy") as Label;
            CheckBox cb = item.FindControl("ChkSelect") as CheckBox;
            if (cb != null && cb.Checked && key != null)
            {
                keys.Add(key.Text);
            }
        }

        // One CustOwner object is reused for every key; only CER_CUST_KEY changes per pass. The
        // relation code and maintainer stay the same for all of them.
        CustOwner CO = new CustOwner();
        CO.CER_EMP_NO = base.UserInfo.EMP_EMP_NO;
        CO.CER_REL_CD = GetRelation();
        CO.CER_LST_MAINT_BY = base.UserInfo.EMP_EMP_NO;

        bool hasSave = false;
        bool saved;
        // Processing stops at the first failed check or failed save, and keys saved before that
        // point stay saved. For example, with keys A, B and C, where B is no longer public, A is
        // kept, B shows a message, and C is never tried.
        foreach (string item in keys)
        {
            CO.CER_CUST_KEY = item;
            //进行保存客户验证
            if (!DoubleCheckCust(CO))
            {
                break;
            }

            //添加至客户关系表
            saved = COBL.AddCustOwner(CO);
            if (!saved)
            {
                base.DisplayClientMessageByLanKey("COMMON_Message_Save_Faild");
                break;
            }

            // Each successful save is logged and the customer's modify date is stamped with the
            // current employee.
            base.WriteBusinessLog(ConstantEnum.LogClass.CUSTOWNER, item, ConstantEnum.LogEditType.ADD);//加日志
            custbll.UpdateModifyDT(item, base.UserInfo.EMP_EMP_NO);
            hasSave = true;
        }
        
        // Outside search mode the saved-query fields are rebuilt before rebinding.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }

        // The grid is rebound only if at least one relation was added.
        if (hasSave)
        {
            //绑定表格
            this.BindGridView(1);
        }
    }

    /// <summary>
    /// 读取参数关系--跟进人与客户关系
    /// </summary>
    /// <returns></returns>
    private int GetRelation()
    {
        // Takes the first code row for CER_REL_CD. Without a result, or with no tables, the
        // relation code stays 0.
        Lorrolio.CRMS.Entities.SystemSetting.CodeDescrData cdd = new CodeDescription().GetTopFirstInfo("CER_REL_CD");
        int relCode = 0;
        if (cdd != null && cdd.Tables.Count > 0)
        {
            relCode = Method.FixToInt(cdd.CdeCode);
        }

        return relCode;
    }

    /// <summary>
    /// 检验客户是否可以保存
    /// </summary>
    /// <param name="CO"></param>
    /// <returns></returns>
    private bool DoubleCheckCust(CustOwner CO)
    {
        CustOwnerBL COBL = new CustOwnerBL();
        Cust cust = new Cust();
        string custKey = CO.CER_CUST_KEY;
        cust = (new CustBLL()).SearchCustByKey(custKey);

        // The per-sales customer limit is checked first, so it is reported even for a key that no
        // longer exists.
        if (COBL.SalesCustCountExceedingMaximum(UserInfo.EMP_EMP_NO))
        {
            DisplayClientMessageByLanKey("SystemSetting_CustCountPerSalesTooMuch");
            return false;
        }

        if (cust == null)
        {
            string msg = string.Format(MutiLanguageHelper.GetMutillanguage("SalesBehavior_CustNotExist"), custKey);
            DisplayClientMessage(msg);
            return false;
        }

        //检查是否为公共客户
        if (!COBL.CheckCustisPublic(custKey))
        {
            DisplayClientMessageByLanKey("SalesBehavior_CustIsNotPublic");
            // A customer that is no longer public is still shown, so the grid is rebound to drop
            // it before the message.
            BindGridView(1);//重新绑定表格
            return false;
        }

        // Rejects a relation that already exists for this employee and customer.
        bool exists = COBL.CheckExists(CO);
        if (exists)
        {
            DisplayClientMessageByLanKey("SalesBehavior_CustOwner_exist");
            return false;
        }

        return true;
    }
    #endregion


    private void BindGridView(int pageIndex)
    {
        int cusCount = 0;
        UserQuery uq = new UserQuery();
        // Query details saved in session take priority over the values currently in the search
        // control.
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = this.GeneralSearchControl1.ListResult;
        }
        // After this call the code reads UQ_WhereString and UQ_JoinString from uq.
        custbll.GetCondition(uq,this.ModuleID);

        string CustAuth;

        if (ViewState["CustAuth"] == null)
        {
            CustAuth = base.AuthorizationForCust();
            ViewState["CustAuth"] = CustAuth;
        }

        bool ShowAll = false;

        // ShowAll comes from the flag btnSearch_Click stores. Without that flag, the MORE right on
        // customer info is checked on each bind.
        if (ViewState["ShowAll"] != null)
        {
            ShowAll = ViewState["ShowAll"].ToString() == "1";
        }
        else
        {
            ShowAll = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.CUSTINFO, ConstantEnum.Operate.MORE);
        }
        string strJoin = "";
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_JoinString))
        {
            strJoin = uq.UQ_JoinString;//可能为空
        }

        string sortStr = "";

        if (ViewState["sortStr"] != null)
        {
            sortStr = this.ViewState["sortStr"].ToString();
        }

        // The current sort is copied to a hidden field for client-side use.
        hfFdOrder.Value = sortStr;

        string strWhere = string.Empty;

        hfViewType.Value = "0";//未知
       
        // The cached clause is reused by paging, sorting and claiming. Searching, or a type
        // parameter on first load, removes it so it is rebuilt here.
        if (this.ViewState["strWhere"] != null)
        {
            strWhere = this.ViewState["strWhere"].ToString();
        }
        else
        {
            strWhere = BindWhere(uq);
            // These two clauses keep only customers with no row in CUST_EMP_REL and a null or zero
            // status.
            strWhere += " and Cust_key not in (select cer_cust_key from [CUST_EMP_REL] where cer_cust_key =cust_key ) ";
            strWhere += " and isnull(CUS_STAT_CD,0)=0 ";
            this.ViewState["strWhere"] = strWhere;
        }

        hfWhere.Value = strWhere;

        DataTable custList = new DataTable();

        bool hasQueryDetail = false;

        // Without query details the grid binds to an empty table and cusCount stays 0, so the
        // pager shows no records.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            hasQueryDetail = true;
        }
        else
        {
            GeneralSearchControl1.Controls.Clear();
        }

        if (hasQueryDetail)
        {
            // A condition that is too long returns before binding, leaving the grid and pager as
            // they were.
            if (!base.ConditionLengthIsValid(strWhere))
            {
                return;
            }

            //撈出行數
            custList = custbll.GetPublicList(pageIndex, sortStr, Method.FixToInt(hfViewType.Value), base.UserInfo.EMP_EMP_NO, strWhere, ShowAll, ref cusCount,strJoin);
        }
        this.gvCustList.DataSource = custList;
        this.gvCustList.DataBind();
        //控制按鈕enable
        btnAllocToYourself.Enabled = btnAllocToYourselfUp.Enabled  = UIHelper.CtrlDeleteBtnEnable(gvCustList, "chkSelect");

        pageCustomer.PageSize = UIHelper.DefaultPageSize;
        pageCustomer.CurrentPageIndex = pageIndex;
        pageCustomer.RecordCount = cusCount;
        // The paging text is filled with the record count and page count taken from the pager
        // after the count is set.
        this.pageCustomer.CustomInfoText = string.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"), pageCustomer.RecordCount, pageCustomer.PageCount);
    }


    private string BindWhere(UserQuery uq)
    {
        StringBuilder sbWhere = new StringBuilder();
        // Yields the query's where string, or an empty string when uq is null or has none.
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
        {
            sbWhere.Append(uq.UQ_WhereString);
        }

        return sbWhere.ToString();
    }

    #region 窗体显示
    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string rmdType = "";

            //客户链接--显示主页
            LinkButton linkCustomer = e.Row.FindControl("lbtnCustomerName") as LinkButton;
            //客户key
            Label lblCustKey = e.Row.FindControl("lblCustKey") as Label;

            CheckBox cb = e.Row.FindControl("chkSelect") as CheckBox;
            // Without the SHOW right, row checkboxes are disabled so nothing can be selected for
            // claiming.
            if (!ExecuteAuth && cb != null)
            {
                cb.Enabled = false;
            } 
          
            // The name link opens the customer in view mode by key. rmdType is always empty here.
            PageBase.ShowModalDialog2(linkCustomer, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?rmdType=" + rmdType + "&op=view&custkey=" + lblCustKey.Text, 928, 712, true);
        }
    }
    #endregion

    /// <summary>
    /// 页码改变执行
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pageCustomer_PageChanged(object src, PageChangedEventArgs e)
    {
        // Paging reuses the cached where clause and sort string.
        pageCustomer.CurrentPageIndex = e.NewPageIndex;
        this.BindGridView(pageCustomer.CurrentPageIndex);

    }

    protected void btnNewCust_Click(object sender, EventArgs e)
    {
        // Clears the sort and rebinds page 1 before any pending customer dialog is opened.
        ResetSort();

        BindGridView(1);

        // If a customer key was left in session, an edit dialog opens for it; IE7 gets a smaller
        // dialog size. The page reloads when the dialog returns a truthy value.
        if (Session["ShowMore_CustKey"] != null && !string.IsNullOrEmpty(Session["ShowMore_CustKey"].ToString()))
        {
            //生成js代码来打开链接
            if (System.Web.HttpContext.Current.Request.Browser.Type.ToUpper() == "IE7")
                base.ExecuteClientFunction("var returnFlg = showModalDialog('../ModalDialogFrame.aspx?title=CustomerResource_CustomerInfo&linkPath=CustomerResource/EditCustInfo.aspx&op=edit&custkey=" + Session["ShowMore_CustKey"].ToString() + "','window','dialogWidth:922px;dialogHeight:666px');" + "if(returnFlg)window.location.href=window.location.href;");
            else
                base.ExecuteClientFunction("var returnFlg = showModalDialog('../ModalDialogFrame.aspx?title=CustomerResource_CustomerInfo&linkPath=CustomerResource/EditCustInfo.aspx&op=edit&custkey=" + Session["ShowMore_CustKey"].ToString() + "','window','dialogWidth:928px;dialogHeight:712px');" + "if(returnFlg)window.location.href=window.location.href;");

            // The key is removed so the dialog opens only once.
            Session.Remove("ShowMore_CustKey");
            
        }

    }

    protected void btnSearch_Click(object sender, System.EventArgs e)
    {
        // Normalizes the flag: "0" stays "0" and any other value, empty included, becomes "1".
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }

        bool isAdvancedSearch = true;

        // Session query details are kept only when the sender is the KYButton with ID
        // btnAdvancedSearch. Every other sender clears them.
        if (sender is Button)
        {
            KYButton btnSend = sender as KYButton;
            if (btnSend != null && btnSend.ID == "btnAdvancedSearch")
            {
                isAdvancedSearch = false;
            }
        }

        //根据查询类别判断是否为进入查询页面
        //不是进入查询页面的查询按钮条件皆为点击后的查询
        if (isAdvancedSearch)
            Session.Remove("ListResult");

        // hfIsSearch set to "1" puts the page in search mode for ValidateIsSearch. As a posted
        // field, it keeps that value on later postbacks.
        hfIsSearch.Value = "1";
        hfload.Value = "1";
        ViewState["IsSearch"] = "1";
        // Dropping the cached clause and rights string forces BindGridView to rebuild them for the
        // new search.
        ViewState.Remove("strWhere");
        ViewState.Remove("CustAuth");
        ResetSort();

        // ShowAll is recomputed here and cached for the binds that follow.
        ViewState["ShowAll"] = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.CUSTINFO, ConstantEnum.Operate.MORE) ? "1" : "0";
        BindGridView(1);
        ViewState.Remove("IsSearch");

        // When exactly one customer matches, its name link gets a dialog for the customer in view
        // mode, with rmdType taken from the query string.
        if (gvCustList.Rows.Count == 1)
        {
            string rmdType = "";

            if (Request["rmdType"] != null)
            {
                rmdType = Request.QueryString["rmdType"].ToString();
            }
            Label lblCustKey = gvCustList.Rows[0].FindControl("lblCustKey") as Label;
            LinkButton lbtnCustomerName = gvCustList.Rows[0].FindControl("lbtnCustomerName") as LinkButton;
            PageBase.ShowModalDialog(lbtnCustomerName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?rmdType=" + rmdType + "&op=view&custkey=" + lblCustKey.Text, 928, 712, false);
        }
    }

    protected void ibtnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Outside search mode the saved-query fields are rebuilt before the sort is reset and page
        // 1 is rebound.
        if (!ValidateIsSearch())//不是查询
        {
            BindSearchControl();
        }

        ResetSort();
        this.BindGridView(1);
    }


    protected void gvCustList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Unbolds the previously sorted header and bolds the newly clicked one.
        foreach (DataControlField item in gvCustList.Columns)
        {
            if (item.SortExpression == this.hfSortField.Value)
            {
                item.HeaderStyle.Font.Bold = false;//取消上次加粗
            }
            //排序加粗
            if (item.SortExpression == e.SortExpression)
            {
                item.HeaderStyle.Font.Bold = true;
            }
        }

        // Clicking the same field toggles the direction between "0" (ascending) and "1"
        // (descending); a new field starts ascending. For example, clicking CUS_NM three times
        // gives "CUS_NM", then "CUS_NM DESC ", then "CUS_NM" again.
        if (this.hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            this.hfSortField.Value = e.SortExpression;
            this.hfSortDirection.Value = "0";
        }


        string sortD = "";
        if (hfSortDirection.Value == "1")
        {
            sortD = " DESC ";
        }

        // The cached where clause is kept, so sorting reorders the same filtered set starting from
        // page 1.
        this.ViewState["sortStr"] = hfSortField.Value + sortD;

        if (!ValidateIsSearch())//不是查询
        {
            BindSearchControl();
        }
        BindGridView(1);

    }

    private void ResetSort()
    {
        //取消上次加粗
        foreach (DataControlField item in gvCustList.Columns)
        {
            // Only the first matching header is unbolded, since one field is sorted at a time.
            if (item.SortExpression == this.hfSortField.Value)
            {
                item.HeaderStyle.Font.Bold = false;
                break;
            }
        }

        //重设排序信息
        hfSortField.Value = "";
        // An empty sort string in ViewState makes BindGridView pass no ordering.
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
    }


    protected void btnDelete_Click(object sender, EventArgs e)
    {
        bool anyDeleted = false;
        foreach (GridViewRow gvr in gvCustList.Rows)
        {
            CheckBox chkSelect = (CheckBox)gvr.FindControl("chkSelect");
            // The loop stops at the first row that has no chkSelect.
            if (chkSelect == null)
                break;
            if (chkSelect.Checked)
            {
                Label lblCustKey = gvr.FindControl("lblCustKey") as Label;

                LinkButton lbtn = gvr.FindControl("lbtnCustomerName") as LinkButton;

                // A return of 1 counts as deleted and is logged. A return of 2 shows the delete
                // message with the row's CommandArgument and stops the loop.
                if (custbll.Delete(lblCustKey.Text) == 1)
                {
                    anyDeleted = true;
                    base.WriteBusinessLog(ConstantEnum.LogClass.CUSTOMER, lblCustKey.Text, ConstantEnum.LogEditType.DATA);//加日志
                }
                else if (custbll.Delete(lblCustKey.Text) == 2)
                {
                    string strMsg = String.Format(GetMutillanguageForScript("CustomerResource_DeleteMsg"), lbtn.CommandArgument);
                    base.DisplayClientMessage(strMsg);
                    break;
                }
            }
        }

        if (!ValidateIsSearch())//不是查询
        {
            BindSearchControl();
        }

        // The grid is rebound only if something was deleted.
        if (anyDeleted)
        {
            this.BindGridView(1);
        }
    }
    /// <summary>
    /// 点击客户名称额外执行操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnCustomerName_Click(object sender, EventArgs e)
    {
        // Outside search mode the saved-query fields are rebuilt, then page 1 is rebound with the
        // cached filter.
        if (!ValidateIsSearch())//不是查询
        {
            BindSearchControl();
        }

        BindGridView(1);
    }

    #region 页面设置信息
    /// <summary>
    /// 获取网站的url地址，在没有http://时自动填充
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public string GetUrl(Object obj)
    {
        if (obj != null)
        {
            string url = obj.ToString();
            if (url.ToLower().IndexOf("http://") < 0 && url.ToLower().IndexOf("https://") < 0)
            {
                url = "http://" + url;
            }

            return url;
        }
        // A null value gives an empty string.
        return "";
    }

    protected void gvCustList_Init(object sender, EventArgs e)
    {
        base.OnInit(e);

        gvCustList.AutoGenerateColumns = false;
        // Fetches this user's column settings for the public-customer module; each row supplies a
        // header, field, format, alignment and sort.
        DataTable dtScreenSetting = swbl.GetUserSetWindowList(((int)Lorrolio.CRMS.Entities.ConstantEnum.Module.CustPublic).ToString(), base.UserInfo.USER_ID);

        //清空默认添加的字段
        DataControlField newDataHome = gvCustList.Columns[3];
        // Column 3 is removed before column 2 so that index 2 still points at the intended
        // template column. The two removed columns are kept for reuse when settings name them.
        gvCustList.Columns.Remove(newDataHome);

        DataControlField newDataType = gvCustList.Columns[2];
        gvCustList.Columns.Remove(newDataType);

        int i = 0;

        // i is incremented before each insert, so settings land at indices 2, 3, 4 and so on,
        // after the two leading columns that remain. For example, three settings go to indices 2,
        // 3 and 4.
        foreach (DataRow item in dtScreenSetting.Rows)
        {
            i++;
            if (item["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CUS_NM_LINE")
            {
                newDataType.HeaderText = item["SW_NAME"].ToString();
                gvCustList.Columns.Insert(i + 1, newDataType);
            }
            else if (item["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CUS_HOME_URL")
            {
                newDataHome.HeaderText = item["SW_NAME"].ToString();
                gvCustList.Columns.Insert(i + 1, newDataHome);
            }
            else
            {
                BoundField newData = new BoundField();
                newData.HeaderText = item["SW_NAME"].ToString();
                newData.DataField = item["SW_FIELD_SHOW"].ToString();

                // HtmlEncode is turned off when a format is set, because a BoundField with
                // HtmlEncode on does not apply DataFormatString.
                if (!string.IsNullOrEmpty(item["SW_FIELD_FORMAT"].ToString().Trim()))
                {
                    newData.DataFormatString = item["SW_FIELD_FORMAT"].ToString();
                    newData.HtmlEncode = false;
                    
                }
                if (item["SW_FIELD_HALIGN"].ToString().Trim().ToUpper() == "RIGHT")
                {
                    newData.ItemStyle.HorizontalAlign = HorizontalAlign.Right;//对齐
                }
                // A column is sortable only when its setting supplies a sort expression.
                if (!string.IsNullOrEmpty(item["SW_FIELD_SORT"].ToString().Trim()))
                {
                    newData.SortExpression = item["SW_FIELD_SORT"].ToString().Trim();
                }
                newData.HeaderStyle.Wrap = false;
                newData.ItemStyle.Wrap = false;
                newData.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
                newData.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
                newData.ItemStyle.VerticalAlign = VerticalAlign.Middle;

                gvCustList.Columns.Insert(i + 1, newData);
            }

        }


        // Only the last column's header gets the light border color.
        gvCustList.Columns[gvCustList.Columns.Count - 1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
    }
    #endregion

    /// <summary>
    /// 验证是否为查询（查询默认跳转到第一页etc）
    /// </summary>
    /// <returns></returns>
    private bool ValidateIsSearch()
    {
        // True only after btnSearch_Click has set hfIsSearch to "1". Callers use false to mean the
        // saved-query fields must be rebuilt.
        if (hfIsSearch.Value == "1")
        {
            return true;
        }
        return false;
    }
}
