/*
 * Lets the user search and page through customer contacts in a grid and pick receivers, saving
 * either the checked rows or every row that matches the current search. Page_Load recreates the
 * saved-search controls on every request and binds the first page on the first load. The search,
 * dropdown, paging and sorting handlers all end in BindGridView. BindGridView builds the shared
 * SelectCondition from the query details, from sort state kept in ViewState and from the filter
 * text made by BrindWhere. Sorting writes the order fields into ViewState so later binds reuse
 * them, and ResetSort clears them. btnAll_Click rebuilds the same condition with page size 0 and
 * passes it to SaveAllReceiver.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities;
using ValraLix;
using System.Text;
using System.Data.OleDb;

public partial class CustomerService_SMSReceiverAdd : PageBase
{
    CustBLL custbll = new CustBLL();
    /// <summary>
    /// A new page instance is built for each request, so this condition starts empty on every
    /// postback. Its order and join fields stay empty unless gvCustList_Sorting fills them earlier
    /// in the same request. Otherwise the ViewState copies fill them.
    /// </summary>
    SelectCondition condition = new SelectCondition();
    SMSSettingBL sbl = new SMSSettingBL();
    SetRemidMsgBL mailBl = new SetRemidMsgBL();
    MailSetting model = new MailSetting();
    MailRecordBL mRecordBl = new MailRecordBL();
    AttachmentBl attBll = new AttachmentBl();
    EmailBLL emailBL = new EmailBLL();
    /// <summary>
    /// This module id is passed to the custom-search setup, the saved-query lookup and
    /// GetGroupMailSendCondition, so all three read the same module's query settings.
    /// </summary>
    int ModuleID = 3;
    /// <summary>
    /// Holds the send object kind that BindGridView last received, falling back to "1" when nothing
    /// is stored yet. "1" selects the CUS_ order columns and the CUST_KEY owner join. Any other
    /// value selects the CCM_ columns and CCM_CUST_KEY.
    /// </summary>
    private string SendObject
    {
        get
        {
            if (this.ViewState["SendObject"] != null)
            {
                return this.ViewState["SendObject"].ToString();
            }
            else
            {
                return "1";
            }
            
        }
        set
        {
            this.ViewState["SendObject"] = value;
        }
    }
    /// <summary>
    /// Each employee gets a separate SendGroupEmail subfolder under the upload path, named by the
    /// employee number.
    /// </summary>
    private string upLoadPath
    {
        get
        {
            return base.UploadMapPath + "/SendGroupEmail/" + base.UserInfo.EMP_EMP_NO;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry makes the response already expired, so the browser reloads the
        // receiver list instead of showing a cached copy.
        Response.Expires = -1;
        // These run on every request, postbacks included, so the dynamically generated search
        // controls exist again before their posted values and events are processed.
        InitializePageRelatedCustomSearch(ModuleID, this.drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            // On the first load the page throws if the product version lacks this function or the
            // user has no VIEW right. Both messages are localised.
            if (!Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.EM_CustomerMail_SMSReceiverAdd))
            {
                Exception ex = new Exception(GetMutillanguage("COMMON_NO_Function"));
                throw ex;
            }
            if (!Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.EM_CustomerMail_SMSReceiverAdd, ConstantEnum.Operate.VIEW))
            {
                Exception ex = new Exception(GetMutillanguage("COMMON_Not_Right_Opertation"));
                throw ex;
            }
            hfModuleID.Value = ModuleID.ToString();
            // When a saved search is already selected, the stale session result is dropped so
            // BindGridView reads the search control's own result.
            if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
            {
                Session["ListResult"] = null;
            }
            SearchSelectedValue = null;
            hfShow.Value = "1";
            // alertType is stored once here and read by gvCustList_RowDataBound to decide whether
            // non-receiving contacts can still be checked.
            this.ViewState["alertType"] = this.sbl.GetAlertType_Email();
            hfd_tips.Value = base.GetMutillanguage("SystemSetting_RejectMsg");
            hfd_tips_total.Value = base.GetMutillanguage("SystemSetting_RejectMsgTotal");
            hfd_deleteTip.Value = base.GetMutillanguage("SystemSetting_RecipientDelete");
            hfFileExist.Value = GetMutillanguage("COMMON_FileSelected");
            hfDelete.Value = GetMutillanguage("SystemSetting_Delete");
            InitMuti();
            this.gvCustList.PageSize = UIHelper.DefaultPageSize;
            BindGridView(1);
        }
        // The handlers are attached in code, so they must be attached on every request. Attaching
        // them in Load is early enough because postback events are raised after Load.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.CustSearchOnShowEx);
        
    }
    private void InitMuti()
    {
        // The column indexes follow the grid markup order. Reordering the columns means updating
        // these indexes.
        this.gvCustList.Columns[1].HeaderText = base.GetMutillanguage("CustomerResource_CustName");
        this.gvCustList.Columns[2].HeaderText = base.GetMutillanguage("CustomerResource_Contact");
        this.gvCustList.Columns[3].HeaderText = base.GetMutillanguage("SystemSetting_Mobile");
        this.gvCustList.Columns[4].HeaderText = base.GetMutillanguage("SystemSetting_SMSHandwrittenReceive");
    }
    /// <summary>
    /// Rebinds the saved-search list, then restores the previous selection if one is stored, or
    /// clears it otherwise.
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
            drpAllSearch.ClearSelection();
        // The controls are regenerated for the new selection before searching. Passing this sender
        // lets btnSearch_Click recognise the advanced button and keep Session["ListResult"].
        BindSearchControl();　
        btnSearch_Click(sender, e);
        // With no saved search chosen, the generated controls are removed so no stale filter
        // inputs remain.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            GeneralSearchControl1.Controls.Clear();
        }
    }
    private void BindDrpSearch()
    {
        BindDrpSearch(ModuleID, drpAllSearch);
    }
    private void BindSearchControl()
    {
        // A value that converts to 0 means no saved search is chosen, so no controls are
        // generated.
        int drpId = Method.FixToInt(this.drpAllSearch.SelectedValue);
        if (drpId.Equals(0))
            return;
        UserQuery uq = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().GetUserQuery(drpId, ModuleID, false);
        if (uq != null)
        {
            // The current employee number is set on the query before the table is generated.
            uq.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(uq);
        }
    }
    /// <summary>
    /// 信封页下拉框选中改变事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btnSearch_Click(sender, e);
    }
    /// <summary>
    /// 绑定gridview
    /// </summary>
    /// <param name="pageIndex"></param>
    private void BindGridView(int pageIndex)
    {

        int customSearch = Method.FixToInt(drpAllSearch.SelectedValue);
        UserQuery uq = new UserQuery();
        // Session["ListResult"] takes precedence over the search control's result, so a result
        // saved by the advanced search survives paging and sorting.
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail =Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        { uq.ListUserQueryDetail = GeneralSearchControl1.ListResult; }

        // GetGroupMailSendCondition fills uq by reference, including SendObject, Owner, ViewRange
        // and UQ_WhereString. These are read below and in BrindWhere.
        custbll.GetGroupMailSendCondition(ref uq, ModuleID);
        this.SendObject = uq.SendObject;
        // The customer authorisation string is computed once and cached until btnSearch_Click
        // removes it.
        if (this.ViewState["CustAuth"] == null)
        {
            string custAuth = AuthorizationForCust();
            this.ViewState["CustAuth"] = custAuth;
        }
         // Order fields come from the sort state kept in ViewState, or else from defaults for the
         // send object kind. For example, with SendObject "1" and no sorting, FdOrder becomes
         // "CUS_LST_ACTIVITY_DT DESC,CUST_KEY DESC ". After sorting column X twice it is "X DESC
         // ". ResetSort stores "" rather than removing the entries, which is why each check tests
         // the length as well as null.
         if (string.IsNullOrEmpty(condition.ShowOrderField))
         {
             if (this.SendObject == "1")
             {
                 if (this.ViewState["ShowOrderField"] != null && this.ViewState["ShowOrderField"].ToString().Length > 0)
                 {
                     condition.ShowOrderField = this.ViewState["ShowOrderField"].ToString();
                 }
                 else
                 {
                     condition.ShowOrderField = " CUS_LST_ACTIVITY_DT";
                 }
                 if (this.ViewState["FdOrder"] != null && this.ViewState["FdOrder"].ToString().Length > 0)
                 {
                     condition.FdOrder = this.ViewState["FdOrder"].ToString();
                 }
                 else
                 {
                     condition.FdOrder = "CUS_LST_ACTIVITY_DT DESC,CUST_KEY DESC ";
                 }
             }
             else
             {
                 if (this.ViewState["ShowOrderField"] != null && this.ViewState["ShowOrderField"].ToString().Length > 0)
                 {
                     condition.ShowOrderField = this.ViewState["ShowOrderField"].ToString();
                 }
                 else
                 {
                     condition.ShowOrderField = " CCM_LST_MAINT_DT";
                 }
                 if (this.ViewState["FdOrder"] != null && this.ViewState["FdOrder"].ToString().Length > 0)
                 {
                     condition.FdOrder = this.ViewState["FdOrder"].ToString();
                 }
                 else
                 {
                     condition.FdOrder = "CCM_LST_MAINT_DT DESC,CCM_KEY DESC ";
                 } 
             }
         }
         if (string.IsNullOrEmpty(condition.CurrentJoinStr) && this.ViewState["CurrentJoinStr"] != null && this.ViewState["CurrentJoinStr"].ToString().Length > 0)
         {
             condition.CurrentJoinStr = this.ViewState["CurrentJoinStr"].ToString();
         }

        string escOwner = "";
        if (!string.IsNullOrEmpty(uq.Owner))
        {
            escOwner = uq.Owner;
        }
        condition.PageSize = UIHelper.DefaultPageSize;
        condition.PageCurrent = pageIndex;
        condition.Emp_No = base.UserInfo.EMP_EMP_NO;
        // The filter text is built only when empty, and BrindWhere also sets RelDeptType and
        // RelType on the same condition instance. " WHERE 1=1 " lets every appended clause start
        // with AND.
        if (string.IsNullOrEmpty(condition.Where))
        {
            condition.Where = BrindWhere(escOwner, uq);
        }
           condition.Where = " WHERE 1=1 " + condition.Where;
        DataTable dt = new DataTable();
        // The query runs only when there are query details. Otherwise an empty table is bound,
        // which shows no rows and a record count from the unqueried condition.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count>0)
        {
            // If the filter text fails the length check, the method returns before binding, so the
            // grid and pager keep their previous content.
            if (!ConditionLengthIsValid(condition.Where)) { return; }
            dt = custbll.GetListSelect_ContactMan(condition, Convert.ToInt32(SendObject));
        }
        else
        {
            GeneralSearchControl1.Controls.Clear();
        }

        this.gvCustList.DataSource = dt;
        this.gvCustList.DataBind();
        this.ViewState["recordCount"] = condition.RecordsCount;

        //分页
        this.pageCustomer.PageSize = UIHelper.DefaultPageSize;
        this.pageCustomer.CurrentPageIndex = pageIndex;
        this.pageCustomer.RecordCount = condition.RecordsCount;
        // The localised paging text is filled with the record count and the page count that the
        // pager derives from it.
        this.pageCustomer.CustomInfoText = string.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"), pageCustomer.RecordCount, pageCustomer.PageCount);
    }
    /// <summary>
    /// 构造查询条件
    /// </summary>
    /// <param name="escOwner"></param>
    /// <param name="uq"></param>
    /// <returns></returns>
    private string BrindWhere(string escOwner, UserQuery uq)
    {
        StringBuilder sb = new StringBuilder();
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
        {
            // The saved query's own filter comes first, and the owner clause is appended after it.
            sb.Append(uq.UQ_WhereString);
        }
        if (this.SendObject == "1")//SMS
        {
            // The owner filter matches employees whose name contains uq.Owner, with single quotes
            // doubled. For example, an owner of O'Neil becomes LIKE N'%O''Neil%'. The escOwner
            // parameter is not read here.
            sb.Append(string.IsNullOrEmpty(uq.Owner) ? " " : " AND exists(SELECT 1 FROM CUST_EMP_REL INNER JOIN EMPLOYEE E ON CER_EMP_NO = E.EMP_EMP_NO WHERE CER_CUST_KEY =CUST_KEY AND E.EMP_NAME LIKE N'%" + uq.Owner.Replace("'", "''") + "%')");
        }
        else//Mail|Letter"
        {
            sb.Append(string.IsNullOrEmpty(uq.Owner) ? " " : " AND exists(SELECT 1 FROM CUST_EMP_REL INNER JOIN EMPLOYEE E ON CER_EMP_NO = E.EMP_EMP_NO WHERE CER_CUST_KEY =CCM_CUST_KEY AND E.EMP_NAME LIKE N'%" + uq.Owner.Replace("'", "''") + "%')");
        }
       
        // ViewRange "1" maps to 1 and "2" maps to 2, while any other value, including null, maps
        // to 0.
        if (uq.ViewRange == "1")
        {
            condition.RelDeptType = 1;
        }
        else if (uq.ViewRange == "2")
        {
            condition.RelDeptType = 2;
        }
        else
        {
            condition.RelDeptType = 0;
        }
        // Users without MODIFY rights on CustSetPoolRule get RelType 3, and all others get 0.
        if (!Lorrolio.CRMS.Common.Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.CustSetPoolRule, ConstantEnum.Operate.MODIFY))
        {
            condition.RelType = 3;
        }
        else
        {
            condition.RelType = 0;
        }
        return sb.ToString().Trim();
    }
    /// <summary>
    /// 绑定联系人，打开联系人详细页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtnContactName = e.Row.FindControl("lbtnContactName") as LinkButton;
            HiddenField hfCustKey = e.Row.FindControl("hfd_CustKey") as HiddenField;
            HiddenField hfContactKey = e.Row.FindControl("hfd_ContactKey") as HiddenField;
            Label lblPhory = e.Row.FindControl("lblPhone") as Label;

            HtmlInputCheckBox ChkSelect = (HtmlInputCheckBox)e.Row.FindControl("chkSelect");
            // A row with no phone text cannot be selected.
            if (lblPhory.Text.Trim().Length == 0)
            {
                ChkSelect.Disabled = true;
            }
            HiddenField hfAccept = (HiddenField)e.Row.FindControl("hfd_Accept_type");

            // The first comma-separated item of the accept type is used. For example, "0,1" gives
            // "0", and an empty value also gives "0".
            string isHandwrittenReceive = getState(hfAccept.Value, 1);
            // When alertType is stored, a non-receiving contact is disabled only if alertType is
            // 0. Without a stored alertType, every non-receiving contact is disabled.
            if (this.ViewState["alertType"] != null)
            {
                if (isHandwrittenReceive == "0" && Convert.ToInt32(this.ViewState["alertType"]) == 0)
                {
                    ChkSelect.Disabled = true;
                }
            }
            else
            {
                if (isHandwrittenReceive == "0")
                {
                    ChkSelect.Disabled = true;
                }
            }
            // The contact name opens the contact detail dialog in view mode, keyed by the row's
            // customer key and contact key.
            ShowModalDialog2(lbtnContactName, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + hfCustKey.Value + "&key=" + hfContactKey.Value, PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
        }
    }
    protected void pageCustomer_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        this.pageCustomer.CurrentPageIndex = e.NewPageIndex;
        this.BindGridView(pageCustomer.CurrentPageIndex);
        // After rebinding, the client script keepingSelectOption is called with the page size.
        ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')");

    }

    /// <summary>
    /// 点击查询按钮
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Any value other than "0" is normalised to "1".
        if (this.hiddisplay.Value == "0")
        {
            this.hiddisplay.Value = "0";
        }
        else
        {
            this.hiddisplay.Value = "1";
        }
        bool isClear = true;
        // Only the advanced search button keeps Session["ListResult"]. The search button and the
        // dropdown change remove it, so the search control's current result is used.
        if (sender is System.Web.UI.WebControls.Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                isClear = false;
            }
        }
        if (isClear)
        {
            Session.Remove("ListResult");
        }
        // Search state and sorting are reset before binding page 1. IsSearch is set only for the
        // duration of that bind.
        this.ViewState["currentUser"] = "";
        this.ViewState["IsSearch"] = "1";
        this.ViewState.Remove("strWhere");
        this.ViewState.Remove("CustAuth");
        this.ResetSort();
        this.BindGridView(1);
        this.ViewState.Remove("IsSearch");
        this.txt_Keeping_email.Value = "";
    }
    protected void lbtnContactName_Click(object sender, EventArgs e)
    {
        BindGridView(1);
    }
    protected void gvCustList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Sort expressions that match no column's SortExpression are ignored, so only defined
        // column expressions reach FdOrder.
        if (!gvCustList.Columns.Cast<DataControlField>().Any(c => !string.IsNullOrEmpty(c.SortExpression) && c.SortExpression == e.SortExpression))
        {
            return;
        }
        foreach (DataControlField gvr in gvCustList.Columns)
        {
            if (gvr.SortExpression == hfSortField.Value)
            {
                gvr.HeaderStyle.Font.Bold = false;
            }
            if (gvr.SortExpression == e.SortExpression)
            {
                gvr.HeaderStyle.Font.Bold = true;
            }
        }
        // Clicking the same column again flips between "0" (ascending) and "1" (descending). A new
        // column always starts ascending.
        if (hfSortField.Value == e.SortExpression)
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        // This local condition shadows the field. It only receives the join and display field for
        // the clicked column, which are then copied to the field and to ViewState for later
        // requests.
        SelectCondition condition = new SelectCondition();
        UserQuery uq = new UserQuery();

        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        { uq.ListUserQueryDetail = GeneralSearchControl1.ListResult; }
        // uq.SendObject is fetched here because SetSearchOrderField_Contact chooses its order
        // fields by the send object kind.
        custbll.GetGroupMailSendCondition(ref uq, ModuleID);

        condition = CustBLL.SetSearchOrderField_Contact(e.SortExpression.ToString(), condition, uq.SendObject);
            
            this.condition.CurrentJoinStr = condition.CurrentJoinStr;
            this.ViewState["CurrentJoinStr"] = condition.CurrentJoinStr;
            this.condition.ShowOrderField = condition.ShowOrderField;
            this.ViewState["ShowOrderField"] = condition.ShowOrderField;
        string strSort;
        if (this.hfSortDirection.Value == "1")
        {
            strSort = " DESC ";
        }
        else
        {
            strSort = "";
        }
        // For example, sorting column X with direction "1" gives "X DESC ", and with direction "0"
        // it gives "X".
        string strSortExp = e.SortExpression + strSort;
        this.condition.FdOrder = strSortExp;
        this.ViewState["FdOrder"] = strSortExp;
        // BindGridView sees ShowOrderField already set on the field, so it skips the ViewState
        // defaults and uses this sort.
        this.BindGridView(1);
        ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')");
    }
    /// <summary>
    /// Un-bolds the previously sorted header and stores empty strings. BindGridView treats these as
    /// no sort and falls back to its default order.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField gvr in gvCustList.Columns)
        {
            if (gvr.SortExpression == hfSortField.Value)
            {
                gvr.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        this.hfSortField.Value = "";
        this.hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
        this.ViewState["ShowOrderField"] = "";
        this.ViewState["CurrentJoinStr"] = "";
        this.ViewState["FdOrder"] = "";
    }
    /// <summary>
    /// Returns the localised yes text when the first comma-separated item is "1", the no text for
    /// any other item, and "" for an empty value.
    /// </summary>
    public string getState(string val)
    {
        if (string.IsNullOrEmpty(val))
        {
            return "";
        }
        string[] arr = val.Split(',');
        if (arr[0] == "1")
        {
            return GetMutillanguage("CODE_DESCR_YESORNO_1");
        }
        else
        {
            return GetMutillanguage("CODE_DESCR_YESORNO_0");
        }
    }
    /// <summary>
    /// 得到接收操作类型
    /// </summary>
    /// <param name="val">:字符串</param>
    /// <param name="index">:索引</param>
    /// <returns></returns>
    public string getState(string val, int index)
    {
        if (string.IsNullOrEmpty(val))
        {
            return "0";
        }
        string[] arr = val.Split(',');
        return arr[index - 1];
    }
    /// <summary>
    /// Reads the table from ViewState, or returns a new one from AttachmentBl when none is stored.
    /// The getter does not store that new table.
    /// </summary>
    private DataTable DocItem
    {
        get
        {
            if (this.ViewState["DocItem"] != null)
                return this.ViewState["DocItem"] as DataTable;
            else
                return attBll.GetDocItemDataTable();
        }
        set
        {
            this.ViewState["DocItem"] = value;
        }
    }
    protected void btnOK_Click(object sender, EventArgs e)
    {
        //遍历接收的EMAIL
        foreach (GridViewRow dr in gvCustList.Rows)
        {
            HtmlInputCheckBox chkSelect = (HtmlInputCheckBox)dr.FindControl("chkSelect");
            Label lblEmail = (Label)dr.FindControl("Label2");
            Label lblPhone = (Label)dr.FindControl("lblPhone");
            LinkButton lbtnContactName = (LinkButton)dr.FindControl("lbtnContactName");
            HiddenField hfCustKey = dr.FindControl("hfd_CustKey") as HiddenField;
            HiddenField hfContactKey = dr.FindControl("hfd_ContactKey") as HiddenField;
            HiddenField hfHandle = dr.FindControl("hfd_Accept_type") as HiddenField;
            if (chkSelect.Checked)
            {
                int objectType = 2;
                // Each checked row is passed to InsertReceiver with object type 2, the email from
                // Label2, the phone and the raw accept type value.
                emailBL.InsertReceiver(base.UserInfo.EMP_EMP_NO, hfCustKey.Value, lblEmail.Text, hfContactKey.Value, lbtnContactName.Text, objectType, lblPhone.Text, hfHandle.Value,"");
            }
        }
        ExecuteClientFunction("CloseWindow()");
    }
    /// <summary>
    /// Builds the same condition as BindGridView for the whole search instead of one page, then
    /// hands it to SaveAllReceiver.
    /// </summary>
    protected void btnAll_Click(object sender, EventArgs e)
    {
        int type = 2;
        int customSearch = Method.FixToInt(drpAllSearch.SelectedValue);
        UserQuery uq = new UserQuery();

        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        { uq.ListUserQueryDetail = GeneralSearchControl1.ListResult; }

        custbll.GetGroupMailSendCondition(ref uq, ModuleID);
        if (this.ViewState["CustAuth"] == null)
        {
            string custAuth = AuthorizationForCust();
            this.ViewState["CustAuth"] = custAuth;
        }
       if (string.IsNullOrEmpty(condition.ShowOrderField))
        {
            if (this.SendObject == "1")
            {
                if (this.ViewState["ShowOrderField"] != null && this.ViewState["ShowOrderField"].ToString().Length > 0)
                {
                    condition.ShowOrderField = this.ViewState["ShowOrderField"].ToString();
                }
                else
                {
                    condition.ShowOrderField = " CUS_LST_ACTIVITY_DT";
                }
                if (this.ViewState["FdOrder"] != null && this.ViewState["FdOrder"].ToString().Length > 0)
                {
                    condition.FdOrder = this.ViewState["FdOrder"].ToString();
                }
                else
                {
                    condition.FdOrder = "CUS_LST_ACTIVITY_DT DESC,CUST_KEY DESC ";
                }
            }
            else
            {
                if (this.ViewState["ShowOrderField"] != null && this.ViewState["ShowOrderField"].ToString().Length > 0)
                {
                    condition.ShowOrderField = this.ViewState["ShowOrderField"].ToString();
                }
                else
                {
                    condition.ShowOrderField = " CCM_LST_MAINT_DT";
                }
                if (this.ViewState["FdOrder"] != null && this.ViewState["FdOrder"].ToString().Length > 0)
                {
                    condition.FdOrder = this.ViewState["FdOrder"].ToString();
                }
                else
                {
                    condition.FdOrder = "CCM_LST_MAINT_DT DESC,CCM_KEY DESC ";
                }
            }
        }
         if (string.IsNullOrEmpty(condition.CurrentJoinStr) && this.ViewState["CurrentJoinStr"] != null && this.ViewState["CurrentJoinStr"].ToString().Length > 0)
        {
            condition.CurrentJoinStr = this.ViewState["CurrentJoinStr"].ToString();
        }

        string escOwner = "";
        // The owner text here comes from ViewState["currentUser"], which btnSearch_Click sets to
        // "". BrindWhere reads the owner from uq instead.
        if (this.ViewState["currentUser"] != null)
        {
            escOwner = this.ViewState["currentUser"].ToString();
        }
        // Page size 0 and page 1 are passed to the save call instead of the grid's page size.
        condition.PageSize = 0;
        condition.PageCurrent = 1;
        condition.Emp_No = base.UserInfo.EMP_EMP_NO;
        if (string.IsNullOrEmpty(condition.Where))
        {
            condition.Where = BrindWhere(escOwner, uq);
        }
        condition.Where = " WHERE 1=1 " + condition.Where;
        // SendObject here is the value stored by the last BindGridView, not the uq.SendObject just
        // fetched.
        emailBL.SaveAllReceiver(condition, type, Convert.ToInt32(SendObject));
        ExecuteClientFunction("CloseWindow()");
    }
}
