/*
 * Lists the customers or contacts that match a saved custom search and adds the chosen ones as
 * mail recipients for the current employee. Page_Load checks the product feature and view
 * permission, and binds the first page only on the first request. BindGridView and btnAll_Click
 * build the same SelectCondition from three inputs: the search details (from Session or the search
 * control), the sort state kept in ViewState, and the WHERE text from BrindWhere. The sort and
 * search handlers store or clear that sort state before they rebind. SendObject is refreshed on
 * each bind and picks customer or contact sort defaults.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using System.Text;


public partial class CustomerService_MailReceiverAdd : PageBase
{
    private CustBLL custbll = new CustBLL();
    /// <summary>
    /// Each request gets a new page instance, so this condition starts empty. The sort handler
    /// fills its order and join fields before BindGridView runs, and BindGridView fills only what
    /// is still empty.
    /// </summary>
    private SelectCondition condition = new SelectCondition();

    SMSSettingBL sbl = new SMSSettingBL();

    SetRemidMsgBL mailBl = new SetRemidMsgBL();
    MailSetting model = new MailSetting();
    MailRecordBL mRecordBl = new MailRecordBL();
    AttachmentBl attBll = new AttachmentBl();
    EmailBLL emailBL = new EmailBLL();
    //父页面ModuleID
    int ModuleID = 3;

    /// <summary>
    /// 发送对象,1为客户,2为联系人
    /// </summary>
    private string SendObject
    {
        // Returns "1" until a bind has stored the send object that GetGroupMailSendCondition
        // produced.
        get
        {
            if (this.ViewState["SendObject"] != null)
            {
                return this.ViewState["SendObject"].ToString();
            }
            return "1";
        }
        set
        {
            this.ViewState["SendObject"] = value;
        }
    }

    private string upLoadPath
    {
        get
        {
            // Gives a folder for each employee, made from the upload root, "/SendGroupEmail/" and
            // the employee number.
            return base.UploadMapPath + "/SendGroupEmail/" + base.UserInfo.EMP_EMP_NO;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // A value of -1 marks the response as already expired, so the browser fetches the list
        // again instead of reusing a cached copy.
        Response.Expires = -1;
        // These two calls run on every request, postbacks included, so the search control is
        // rebuilt before the handlers read GeneralSearchControl1.ListResult.
        InitializePageRelatedCustomSearch(ModuleID,drpAllSearch);
        BindSearchControl();

        if (!IsPostBack)
        {

            //产品级别判断模块
            if (!RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.ContactMan))
            {
                // Both checks throw instead of redirecting, so a missing feature or right ends the
                // request with a localized exception message.
                Exception exp = new Exception(GetMutillanguage("COMMON_NO_Function"));
                throw exp;
            }

            if (!Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.ContactMan, ConstantEnum.Operate.View))
            {
                Exception exp = new Exception(GetMutillanguage("COMMON_Not_Right_Opertation"));
                throw exp;
            }

            hfModuleID.Value = ModuleID.ToString();

            // When a saved query is already selected, the stored session details are dropped so
            // the first bind uses the search control's own details.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                Session["ListResult"] = null;
            }

            SearchSelectedValue = null;

            hfShow.Value = "1";
            // The email alert type is cached here. gvCustList_RowDataBound and AlertType read it
            // to decide how rows whose receive flag is "0" are shown.
            this.ViewState["alertType"] = sbl.GetAlertType_Email();
            // These hidden fields carry localized texts for the page's client script.
            hfd_tips.Value = GetMutillanguage("SystemSetting_RejectMsg");
            hfd_tips_total.Value = GetMutillanguage("SystemSetting_RejectMsgTotal");
            hfd_deleteTip.Value = GetMutillanguage("SystemSetting_RecipientDelete");
            hfFileExist.Value = GetMutillanguage("COMMON_FileSelected");
            hfDelete.Value = GetMutillanguage("SystemSetting_Delete");

            InitMuti();


            gvCustList.PageSize = UIHelper.DefaultPageSize;
            BindGridView(1);
        }

        // The handlers are attached in code on every request so that postbacks from these controls
        // reach them.
        this.btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);

        this.btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.SearchAdvance);
    }


    private void InitMuti()
    {
        // The column indexes are positional. Reordering the grid's columns in markup would put
        // these headers on the wrong columns.
        gvCustList.Columns[1].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvCustList.Columns[2].HeaderText = GetMutillanguage("CustomerResource_Contact");
        gvCustList.Columns[3].HeaderText = GetMutillanguage("CODE_DESCR_CC_METHOD_CD_4");
        gvCustList.Columns[4].HeaderText = GetMutillanguage("SystemSetting_SMSHandwrittenReceive");//笔迹接收
    }

    void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // The dropdown is rebound first, and then the previous choice is restored. If the stored
        // value is no longer listed, FindByValue returns null, IndexOf gives -1, and the selection
        // is cleared.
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
        // This button is passed as sender, so btnSearch_Click keeps Session["ListResult"] instead
        // of removing it.
        btnSearch_Click(sender, e);
        // With no saved query selected after the search, the generated search inputs are removed.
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
        // A key of 0 means no saved query is chosen, so no search inputs are generated.
        int QU_KEY = Method.FixToInt(drpAllSearch.SelectedValue);
        if (QU_KEY.Equals(0))
        {
            return;
        }

        UserQuery uq = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().GetUserQuery(QU_KEY, ModuleID, false);
        if (uq != null)
        {
            // The query is stamped with the current employee before its input table is generated.
            uq.EMP_NO = base.UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(uq);
        }
    }

    void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btnSearch_Click(sender, e);
    }

    /// <summary>
    /// The grid shows the page given by pageIndex (1-based) of the current search. It returns early
    /// without rebinding when the WHERE text fails the length check.
    /// </summary>
    private void BindGridView(int pageIndex)
    {
        int QU_KEY = Method.FixToInt(drpAllSearch.SelectedValue);
        UserQuery uq = new UserQuery();
        // Search details stored in Session take priority over those posted through the search
        // control.
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }
        // Fills uq by reference with the send object, owner, view range and stored WHERE string
        // that the steps below use.
        custbll.GetGroupMailSendCondition(ref uq, ModuleID);
        SendObject = uq.SendObject;
        // The customer authorization string is computed once and cached. btnSearch_Click removes
        // it so the next search computes it again.
        if (ViewState["CustAuth"] == null)
        {
            string CustAuth = base.AuthorizationForCust();
            ViewState["CustAuth"] = CustAuth;
        }
        // The defaults apply only when no sort was set earlier in this request. ViewState values
        // count only when they are non-empty, so the "" stored by ResetSort falls through to the
        // defaults. Customers then sort by last activity date, newest first with key as tiebreak;
        // contacts sort by last maintenance date in the same way.
        if (string.IsNullOrEmpty(condition.ShowOrderField))
        {
            if (SendObject == "1")
            {
                //客户最后活动时间
                if (ViewState["ShowOrderField"] != null && ViewState["ShowOrderField"].ToString().Length > 0)
                {
                    condition.ShowOrderField = ViewState["ShowOrderField"].ToString();
                }
                else
                {
                    condition.ShowOrderField = "CUS_LST_ACTIVITY_DT";
                }
                if (ViewState["FdOrder"] != null && ViewState["FdOrder"].ToString().Length > 0)
                {
                    condition.FdOrder = ViewState["FdOrder"].ToString();
                }
                else
                {
                    condition.FdOrder = "CUS_LST_ACTIVITY_DT DESC,CUST_KEY DESC ";
                }
            }
            else
            {
                //联系人最后跟进时间
                if (ViewState["ShowOrderField"] != null && ViewState["ShowOrderField"].ToString().Length > 0)
                {
                    condition.ShowOrderField = ViewState["ShowOrderField"].ToString();
                }
                else
                {
                    condition.ShowOrderField = "CCM_LST_MAINT_DT";
                }
                if (ViewState["FdOrder"] != null && ViewState["FdOrder"].ToString().Length > 0)
                {
                    condition.FdOrder = ViewState["FdOrder"].ToString();
                }
                else
                {
                    condition.FdOrder = "CCM_LST_MAINT_DT DESC,CCM_KEY DESC ";
                }
            }
        }
        // Reuses the join text saved by the last column sort, unless this request already set one.
        if (string.IsNullOrEmpty(condition.CurrentJoinStr) && ViewState["CurrentJoinStr"] != null && ViewState["CurrentJoinStr"].ToString().Length > 0)
        { 
            condition.CurrentJoinStr=ViewState["CurrentJoinStr"].ToString();
        }
        string escOwner = "";
        if (!string.IsNullOrEmpty(uq.Owner))
        {
            escOwner = uq.Owner;
        }
        condition.PageSize = UIHelper.DefaultPageSize;
        condition.PageCurrent = pageIndex;
        condition.Emp_No = base.UserInfo.EMP_EMP_NO;
        // The WHERE text is built only if still empty. It is then prefixed with " WHERE 1=1 ", so
        // an empty fragment yields just that prefix and the owner clause, which starts with AND,
        // stays valid.
        if (string.IsNullOrEmpty(condition.Where))
            condition.Where = BrindWhere(escOwner,uq);
        condition.Where = " WHERE 1=1 " + condition.Where;
        DataTable dtUser = new DataTable();
        // With no search details nothing is queried: an empty table is bound and the search inputs
        // are cleared. The pager then shows whatever count the condition already holds.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            if (!base.ConditionLengthIsValid(condition.Where))
            {
                return;
            }
            dtUser = custbll.GetListSelect_ContactMan(condition, Convert.ToInt32(SendObject));
        }
        else
        {
            GeneralSearchControl1.Controls.Clear();
        }
        gvCustList.DataSource = dtUser;
        gvCustList.DataBind();
        // The record count saved by the query call also drives the pager text, formatted with the
        // record count and page count.
        this.ViewState["recordCount"] = condition.RecordsCount;

        pageCustomer.PageSize = UIHelper.DefaultPageSize;
        pageCustomer.CurrentPageIndex = pageIndex;
        pageCustomer.RecordCount = condition.RecordsCount;
        pageCustomer.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageCustomer.RecordCount, pageCustomer.PageCount);
    }


    /// <summary>
    /// The stored query's WHERE string is joined with an owner filter that matches employee names
    /// by LIKE, with single quotes doubled, so ab'c becomes N'%ab''c%'. Customers are linked
    /// through CUST_KEY and contacts through CCM_CUST_KEY. As side effects, the method sets the
    /// department scope and relation type on the shared condition.
    /// </summary>
    private string BrindWhere(string escOwner, UserQuery uq)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
        {
            sb.Append(uq.UQ_WhereString);
        }

        string safeOwner = string.IsNullOrEmpty(uq.Owner) ? uq.Owner : uq.Owner.Replace("'", "''");

        if (SendObject == "1")
        {
            sb.Append((string.IsNullOrEmpty(uq.Owner) ? " " : " AND exists(SELECT 1 FROM CUST_EMP_REL INNER JOIN EMPLOYEE E ON CER_EMP_NO = E.EMP_EMP_NO WHERE CER_CUST_KEY =CUST_KEY AND E.EMP_NAME LIKE N'%" + safeOwner + "%')"));
        }
        else
        {
            sb.Append((string.IsNullOrEmpty(uq.Owner) ? " " : " AND exists(SELECT 1 FROM CUST_EMP_REL INNER JOIN EMPLOYEE E ON CER_EMP_NO = E.EMP_EMP_NO WHERE CER_CUST_KEY =CCM_CUST_KEY AND E.EMP_NAME LIKE N'%" + safeOwner + "%')"));
        }

        // The view range maps "1" to 1 and "2" to 2; any other value, null included, maps to 0.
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

        #region 角色判断
        // Users without edit rights on other employees' customers get relation type 3; all others
        // get 0.
        if (!Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.ViewNotMyCustHaveMaintRight, ConstantEnum.Operate.Edit))
        {
            condition.RelType = 3;
        }
        else
        {
            condition.RelType = 0;
        }

        #endregion
        // Trimming removes the lone space appended when there is no owner.
        return sb.ToString().Trim();
    }

    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            LinkButton lbtnContactName = e.Row.FindControl("lbtnContactName") as LinkButton;

            HiddenField hfd_CustKey = e.Row.FindControl("hfd_CustKey") as HiddenField;
            HiddenField hfd_ContactKey = e.Row.FindControl("hfd_ContactKey") as HiddenField;

            Label lblEMail = e.Row.FindControl("lblEMail") as Label;

            HtmlInputCheckBox chkSelect = e.Row.FindControl("chkSelect") as HtmlInputCheckBox;

            HiddenField hfd_Accept_type = e.Row.FindControl("hfd_Accept_type") as HiddenField;

            // Rows with a blank email cannot be ticked.
            if (lblEMail.Text.Trim().Length == 0)
            {
                chkSelect.Disabled = true;
            }


            // The first comma-separated item of the accept-type value is the email receive flag.
            // An empty value counts as "0".
            string emailReceiveNoteMsg = getState(hfd_Accept_type.Value, 1);
            if (this.ViewState["alertType"] != null)
            {

                // A "0" flag disables the row when the cached alert type is 0 or absent. For
                // example, "0,1" with alert type 1 stays enabled.
                if (emailReceiveNoteMsg == "0" && Convert.ToInt32(this.ViewState["alertType"]) == 0)
                {

                    chkSelect.Disabled = true;
                }
            }
            else
            {
                if (emailReceiveNoteMsg == "0")
                {
                    chkSelect.Disabled = true;
                }
            }


            // The contact name opens a modal contact view, addressed by the row's customer key and
            // contact key.
            PageBase.ShowModalDialog2(lbtnContactName, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + hfd_CustKey.Value + "&key=" + hfd_ContactKey.Value, PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
        }
    }



    protected void pageCustomer_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager's new index is rebound, and the page size is then passed to the client
        // function keepingSelectOption.
        pageCustomer.CurrentPageIndex = e.NewPageIndex;
        BindGridView(pageCustomer.CurrentPageIndex);
        this.ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')");


    }
    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Any value other than "0" is normalized to "1".
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }
        bool isSaveConditon = true;
        // A KYButton sender is checked by ID. Only the advanced search button keeps the session
        // details; every other caller discards them, so the bind reads the search control.
        if (sender is Button)
        {
            Lorrolio.CRMS.Common.Controls.KYButton a_sender = sender as Lorrolio.CRMS.Common.Controls.KYButton;
            if (a_sender != null && a_sender.ID == "btnAdvancedSearch")
            {
                isSaveConditon = false;     //点了高级搜索按钮，高级搜索条件不保存
            }
        }
        if (isSaveConditon)
        {
            Session.Remove("ListResult");
        }

        // IsSearch is set only for the duration of the bind. The cached authorization and the sort
        // state are cleared, so the search starts on page 1 in default order.
        this.ViewState["currentUser"] = "";
        this.ViewState["IsSearch"] = "1";
        this.ViewState.Remove("strWhere");
        this.ViewState.Remove("CustAuth");
        ResetSort();
        BindGridView(1);
        this.ViewState.Remove("IsSearch");
        txt_Keeping_email.Value = "";//清空记牵的邮箱

    }

    protected void lbtnContactName_Click(object sender, EventArgs e)
    {
        BindGridView(1);
    }

    /// <summary>
    /// Returns "1" only when the first flag item is "0" and the cached alert type is 1. For
    /// example, "0,1" gives "1" with alert type 1 and "0" with alert type 0.
    /// </summary>
    public string AlertType(string val)
    {
        string st = "0";
        string K = getState(val, 1);
        if (K == "0" && this.ViewState["alertType"] != null)
        {
            if (Convert.ToInt32(this.ViewState["alertType"]) == 1)
                st = "1";
        }
        return st;
    }

    protected void gvCustList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Sort expressions that match no declared column are ignored, so only column-defined text
        // reaches the ORDER BY.
        if (!IsColumnSortExpression(e.SortExpression))
        {
            return;
        }

        foreach (DataControlField dc in gvCustList.Columns)
        {
            if (dc.SortExpression == hfSortField.Value)
            {
                dc.HeaderStyle.Font.Bold = false;
            }
            if (dc.SortExpression == e.SortExpression)
            {
                dc.HeaderStyle.Font.Bold = true;
            }
        }

        // Clicking the same column twice toggles the direction; a new column starts ascending. For
        // example, two clicks on a field F give "F" and then "F DESC".
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        SelectCondition sortCondition = new SelectCondition();
        UserQuery uq = new UserQuery();
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }
        custbll.GetGroupMailSendCondition(ref uq, ModuleID);
        // The display field and join text come from CustBLL for the current send object. They go
        // into this request's condition and into ViewState, so later page changes keep the same
        // order.
        sortCondition = CustBLL.SetSearchOrderField_Contact(e.SortExpression.ToString(), sortCondition, uq.SendObject);
        condition.CurrentJoinStr = sortCondition.CurrentJoinStr;
        this.ViewState["CurrentJoinStr"] = sortCondition.CurrentJoinStr;
        condition.ShowOrderField = sortCondition.ShowOrderField;
        this.ViewState["ShowOrderField"] = sortCondition.ShowOrderField;
        string sr = "";
        if (hfSortDirection.Value == "1")
        {
            sr = " DESC ";
        }
        string sortStr = hfSortField.Value + sr;
        condition.FdOrder = sortStr;
        this.ViewState["FdOrder"] = sortStr;
        BindGridView(1);
        this.ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')");

    }

    /// <summary>
    /// Matching is exact and case-sensitive.
    /// </summary>
    private bool IsColumnSortExpression(string sortExpression)
    {
        if (string.IsNullOrEmpty(sortExpression))
        {
            return false;
        }
        foreach (DataControlField dc in gvCustList.Columns)
        {
            if (string.Equals(dc.SortExpression, sortExpression, StringComparison.Ordinal))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only the first column matching the old sort field is unbolded. The ViewState entries are set
    /// to "" rather than removed; the length checks in BindGridView and btnAll_Click treat that as
    /// unset.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField dc in this.gvCustList.Columns)
        {
            if (dc.SortExpression == this.hfSortField.Value)
            {
                dc.HeaderStyle.Font.Bold = false;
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
    /// For an empty value this returns "". Otherwise it returns the localized yes when the first
    /// comma-separated item is "1", and the localized no for anything else.
    /// </summary>
    public string getState(string val)
    {
        if (string.IsNullOrEmpty(val))
        {
            return "";
        }
        string str = val.Split(',')[0];
        if (str == "1")
        {
            return GetMutillanguage("CODE_DESCR_YESORNO_1");
        }
        return GetMutillanguage("CODE_DESCR_YESORNO_0");
    }

    /// <summary>
    /// The index is 1-based and an empty value gives "0". An index past the item count throws
    /// IndexOutOfRangeException.
    /// </summary>
    public string getState(string val, int index)
    {
        if (string.IsNullOrEmpty(val))
        {
            return "0";
        }
        return val.Split(',')[index - 1];
    }

    private DataTable DocItem
    {
        get
        {
            if (this.ViewState["DocItem"] != null)
            {
                return this.ViewState["DocItem"] as DataTable;
            }
            // When nothing is stored, a new table is returned without being saved, so changes to
            // it are lost unless it is assigned back.
            return attBll.GetDocItemDataTable();
        }
        set
        {
            this.ViewState["DocItem"] = value;
        }
    }

    protected void btnOK_Click(object sender, EventArgs e)
    {

        // Only the rows of the page currently shown are visited. A disabled checkbox is not posted
        // by the browser, so it reads as unchecked here.
        foreach (GridViewRow row in gvCustList.Rows)
        {
            HtmlInputCheckBox chkSelect = (HtmlInputCheckBox)row.FindControl("chkSelect");
            Label Label2 = (Label)row.FindControl("Label2");
            Label lblLine1 = (Label)row.FindControl("lblEMail");
            LinkButton lbtnContactName = (LinkButton)row.FindControl("lbtnContactName");
            HiddenField hfd_CustKey = row.FindControl("hfd_CustKey") as HiddenField;
            HiddenField hfd_ContactKey = row.FindControl("hfd_ContactKey") as HiddenField;
            HiddenField hfd_Accept_type = row.FindControl("hfd_Accept_type") as HiddenField;
            if (chkSelect.Checked == true)
            {
                int status = 1;
                // Each ticked row inserts a recipient for the current employee. The values are its
                // customer key, the Label2 text, contact key, contact name, status 1, email and
                // accept type, followed by an empty final argument.
                emailBL.InsertReceiver(base.UserInfo.EMP_EMP_NO, hfd_CustKey.Value, Label2.Text, hfd_ContactKey.Value, lbtnContactName.Text, status, lblLine1.Text, hfd_Accept_type.Value, "");
            }
        }
        ExecuteClientFunction("CloseWindow()");
    }
    /// <summary>
    /// Repeats BindGridView's condition building but hands every match to SaveAllReceiver instead
    /// of one page. It uses the SendObject stored in ViewState by the last bind rather than
    /// assigning it from uq.
    /// </summary>
    protected void btnAll_Click(object sender, EventArgs e)
    {
        int status = 1;//值是为了插入数据库的值的状态值
        int QU_KEY = Method.FixToInt(drpAllSearch.SelectedValue);

        UserQuery uq = new UserQuery();
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }
        custbll.GetGroupMailSendCondition(ref uq, ModuleID);
        if (ViewState["CustAuth"] == null)
        {
            string CustAuth = base.AuthorizationForCust();
            ViewState["CustAuth"] = CustAuth;
        }
        if (string.IsNullOrEmpty(condition.ShowOrderField))
        {
            if (SendObject == "1")
            {
                //客户最后活动时间
                if (ViewState["ShowOrderField"] != null && ViewState["ShowOrderField"].ToString().Length > 0)
                {
                    condition.ShowOrderField = ViewState["ShowOrderField"].ToString();
                }
                else
                {
                    condition.ShowOrderField = "CUS_LST_ACTIVITY_DT";
                }
                if (ViewState["FdOrder"] != null && ViewState["FdOrder"].ToString().Length > 0)
                {
                    condition.FdOrder = ViewState["FdOrder"].ToString();
                }
                else
                {
                    condition.FdOrder = "CUS_LST_ACTIVITY_DT DESC,CUST_KEY DESC ";
                }
            }
            else
            {
                //联系人最后跟进时间
                if (ViewState["ShowOrderField"] != null && ViewState["ShowOrderField"].ToString().Length > 0)
                {
                    condition.ShowOrderField = ViewState["ShowOrderField"].ToString();
                }
                else
                {
                    condition.ShowOrderField = "CCM_LST_MAINT_DT";
                }
                if (ViewState["FdOrder"] != null && ViewState["FdOrder"].ToString().Length > 0)
                {
                    condition.FdOrder = ViewState["FdOrder"].ToString();
                }
                else
                {
                    condition.FdOrder = "CCM_LST_MAINT_DT DESC,CCM_KEY DESC ";
                }
            }
        }
        if (string.IsNullOrEmpty(condition.CurrentJoinStr) && ViewState["CurrentJoinStr"] != null && ViewState["CurrentJoinStr"].ToString().Length > 0)
        {
            condition.CurrentJoinStr = ViewState["CurrentJoinStr"].ToString();
        }
        string escOwner = "";

        // The value is "" after any search, because btnSearch_Click stores an empty string there.
        if (ViewState["currentUser"] != null)
        {
            escOwner = ViewState["currentUser"].ToString();
        }

        // A page size of 0 replaces the grid's page size, and the page is fixed at 1, so the save
        // is not limited to the visible page.
        condition.PageSize = 0;

        condition.PageCurrent = 1;
        condition.Emp_No = base.UserInfo.EMP_EMP_NO;
        if (string.IsNullOrEmpty(condition.Where))
            condition.Where = BrindWhere(escOwner, uq);
        condition.Where = " WHERE 1=1 " + condition.Where;
        // Recipients are saved only when search details exist. The window closes in either case.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            emailBL.SaveAllReceiver(condition, status, Convert.ToInt32(SendObject));
        }

        this.ExecuteClientFunction("CloseWindow()");

    }
}
