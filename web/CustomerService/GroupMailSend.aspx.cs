/*
 * Lets a user pick customer contacts from a searchable, sortable, paged grid, attach files and
 * send them one group email. Page_Load checks the feature and the read permission, empties the
 * user's staging folder and binds the first page through BindGridView, which builds the shared
 * SelectCondition from saved search details, sort state kept in ViewState, and the filters from
 * BrindWhere. Chosen recipients travel in the hidden field txt_Keeping_email as records joined by
 * "{;$~", with fields inside a record joined by "{|$^". chkHeader_all_CheckedChanged fills that
 * field for every matching row. Uploaded files are staged in a folder per employee and tracked in
 * the DocItem table held in ViewState. btn_SendEmail_Click either stores a batch through sbl or
 * sends each mail directly, and then records the email through SaveEmails.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;
using System.Text;
using System.Collections.Generic;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerResource;
using System.Web.Profile;

public partial class CustomerService_GroupMailSend : global::PageBase
{
    /// <summary>
    /// Supplies the group mail search condition and the contact list queries that BindGridView and
    /// chkHeader_all_CheckedChanged both run.
    /// </summary>
    CustBLL custbll = new CustBLL();
    /// <summary>
    /// Each postback builds a fresh instance. BindGridView therefore refills its sort and join
    /// values from ViewState, and only when they are empty, so the values gvCustList_Sorting sets
    /// just before rebinding win.
    /// </summary>
    Lorrolio.CRMS.Entities.SystemSetting.SelectCondition condition = new Lorrolio.CRMS.Entities.SystemSetting.SelectCondition();
    SMSSettingBL sbl = new SMSSettingBL();
    SetRemidMsgBL mailBl = new SetRemidMsgBL();
    /// <summary>
    /// Replaced by GetMaill_Setting in btn_SendEmail_Click. SaveEmails reads REPLYADDRESS from it,
    /// so SaveEmails is only meaningful after that assignment.
    /// </summary>
    Lorrolio.CRMS.Entities.SystemSetting.MailSetting model = new Lorrolio.CRMS.Entities.SystemSetting.MailSetting();
    MailRecordBL mRecordBl = new MailRecordBL();
    /// <summary>
    /// Passed to every custom search and condition call, and written to hfModuleID for client
    /// script.
    /// </summary>
    public int ModuleID = 3;

    #region 属性
    /// <summary>
    /// Holds the list kind that GetGroupMailSendCondition returned at the last bind. "1" selects
    /// customer-based sort defaults and an owner filter on CUST_KEY; any other value uses
    /// contact-based ones on CCM_CUST_KEY. The value is "1" until the first bind stores one.
    /// </summary>
    public string SendObject
    {
        get
        {
            if (ViewState["SendObject"] != null)
            {
                return ViewState["SendObject"].ToString();
            }
            return "1";
        }
        set
        {
            ViewState["SendObject"] = value;
        }
    }
    #endregion

    #region 附件

    AttachmentBl attBll = new AttachmentBl();

    /// <summary>
    /// 上传路径
    /// </summary>
    private string upLoadPath
    {
        get
        {
            // The same staging folder that Page_Load empties and that FlasUpFile,
            // GetTotalAttachmentSize, GetAttachs and the send paths read.
            return this.UploadMapPath + "/SendGroupEmail/" + this.UserInfo.EMP_EMP_NO;
        }
    }

    #endregion

    #region 页面加载

    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already expired, so the browser asks the server
        // again instead of showing a cached copy.
        Response.Expires = -1;     
      
        // 动态初始化客户自定义FORM页面查询区域                       
       InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
       
        // Also runs before the postback check, so GeneralSearchControl1 has its generated table
        // before the search handlers read its ListResult.
        BindSearchControl();

        if (!IsPostBack)
        {
            // Only on first load: the product feature check comes first, then the user's read
            // right. Each failure throws with localized text, so nothing below runs.
            if (!Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.GROUP_EMAIL_PUSH))//集团邮件
            {
                Exception e1 = new Exception(GetMutillanguage("COMMON_NO_Function"));
                throw e1;
            }

            if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.GROUP_EMAIL_PUSH, ConstantEnum.Operate.Read))
            {
                Exception e1 = new Exception(GetMutillanguage("COMMON_Not_Right_Opertation"));
                throw e1;
            }

            hfModuleID.Value = ModuleID.ToString();           

            // A saved search that is already selected discards any cached ListResult, so the grid
            // uses that search's own details.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
                Session["ListResult"] = null;
                     
            SearchSelectedValue =null;

            // Each fresh visit empties the staging folder, so files left from an earlier visit are
            // neither counted against the size limit nor sent. Errors are swallowed so the page
            // still loads.
            try
            {
                string userPath=this.UploadMapPath + "/SendGroupEmail/" + this.UserInfo.EMP_EMP_NO;

                if (Directory.Exists(userPath))
                {
                    string[] files = Directory.GetFiles(userPath);
                    foreach (string file in files)
                        File.Delete(file);
                }
            }
            catch
            { }
            hfShow.Value = "1";
            // The click handler returns ShowInfo's result, so client script can cancel the upload
            // postback.
            btnUpload.Attributes["onclick"] = "return ShowInfo('" + GetMutillanguageForScript("SalesBehavior_FileUploading") + "');";
            //短息接收描述
            
            this.ViewState["alertType"] = sbl.GetAlertType_Email();
             hfd_tips.Value=GetMutillanguage("SystemSetting_RejectMsg");
             hfd_tips_total.Value = GetMutillanguage("SystemSetting_RejectMsgTotal"); 

             hfd_deleteTip.Value = GetMutillanguage("SystemSetting_RecipientDelete"); 
            //把tips的alt设为配置值  
             tips1.Alt = GetMutillanguage("COMMON_Validate_Message_9");
             tips2.Alt= GetMutillanguage("COMMON_Validate_Message_9");
             tips3.Alt = GetMutillanguage("COMMON_Validate_Message_9");
             hfFileExist.Value = GetMutillanguage("COMMON_FileSelected");
             hfDelete.Value = GetMutillanguage("SystemSetting_Delete");
             ltAttach.Text = GetMutillanguage("COMMON_AddAttachment");

             // Can disable uploading before the first bind when the capacity setting is zero.
             InitMuti();
             gvCustList.PageSize = UIHelper.DefaultPageSize;
             BindGridView(1);
             lbl_tips.Text = GetMutillanguage("COMMON_processing");
        }       

        // These handlers are attached in code, so they must be added on every request, before
        // postback events fire after Page_Load.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);

        this.drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);

        this.btnAdvancedSearch.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(Lorrolio.CRMS.Entities.ConstantEnum.UserControl.AdvancedSearch); 
    }
    #endregion

    #region MutiLanguage

    /// <summary>
    /// The column indexes must match the column order declared in the page markup; reordering
    /// columns there would put these headers on the wrong columns.
    /// </summary>
    private void InitMuti()
    {
        this.gvCustList.Columns[1].HeaderText = GetMutillanguage("CustomerResource_CustName");
        this.gvCustList.Columns[2].HeaderText = GetMutillanguage("CustomerResource_Contact");
        this.gvCustList.Columns[3].HeaderText = GetMutillanguage("CODE_DESCR_CC_METHOD_CD_4");
        this.gvCustList.Columns[4].HeaderText = GetMutillanguage("SystemSetting_SMSHandwrittenReceive");

        this.gvRequirementInfo.Columns[0].HeaderText = GetMutillanguage("COMMON_NO.");
        this.gvRequirementInfo.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_AttachmentName");
        // A capacity setting that converts to 0 turns off both the upload button and the file
        // input, and shows the free version tip instead of the 5 MB note.
        if (Method.FixToInt(sbl.GetSysConfigValue(ConstantEnum.SysConfig.Capacitylimit)) == 0)
        {
            btnUpload.Enabled = false;
            RelatedFile.Enabled = false;
            filelen.Text = GetMutillanguage("CustomerService_FreeVersionUploadFileTips");
        }
        else
        {
            filelen.Text = GetMutillanguage("COMMON_Filelen_5M");
        }
    }
    /// <summary>
    /// Rebinds the saved search list, reselects SearchSelectedValue if one is set, rebuilds the
    /// generated controls and runs the search. Because the sender is the advanced search button,
    /// btnSearch_Click keeps the Session ListResult.
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        BindDrpSearch();

        if (SearchSelectedValue != null)
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        else
            drpAllSearch.ClearSelection();

        BindSearchControl();

        btnSearch_Click(sender, e);

        // When no saved search ends up selected, the generated search controls are removed after
        // the rebind.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            GeneralSearchControl1.Controls.Clear();
    }

    #endregion

    #region Custom Search

    private void BindDrpSearch()
    {
        // 动态获取客户页面查询菜单 
        BindDrpSearch(ModuleID, drpAllSearch);
    }

    /// <summary>
    /// Returns without building anything when the selected value converts to 0. Otherwise it loads
    /// the saved query, stamps the current employee on it and lets GeneralSearchControl1 generate
    /// its table.
    /// </summary>
    private void BindSearchControl()
    {
        int queryKey = Method.FixToInt(drpAllSearch.SelectedValue);
        if (queryKey.Equals(0))
            return;

        UserQuery uq = new UserQueryBL().GetUserQuery(queryKey, ModuleID, false);

        if (uq != null)
        {
            uq.EMP_NO = UserInfo.EMP_EMP_NO;

            GeneralSearchControl1.GenerateTable(uq);
        }
    }
    #endregion

    #region GridView

    /// <summary>
    /// Picking another saved search rebuilds the generated controls first, then runs a full search
    /// that clears the cached ListResult.
    /// </summary>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();

        btnSearch_Click(sender, e);
    }

    /// <summary>
    /// Builds the query from the current search details, fills default sorting and join text, adds
    /// the where clause, loads one page of contacts, and updates the pager and the record count in
    /// ViewState.
    /// </summary>
    private void BindGridView(int pageIndex)
    {
        int uqKey = Method.FixToInt(drpAllSearch.SelectedValue);
        UserQuery uq = new UserQuery();
        // A ListResult cached in Session takes priority over the live control's result.
        // btnSearch_Click removes it on every search except the advanced one.
        if (Session["ListResult"] != null)
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        else
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;

        // Fills uq by reference, including SendObject, Owner, ViewRange and UQ_WhereString, which
        // the following steps read.
        custbll.GetGroupMailSendCondition(ref uq, ModuleID);

        SendObject = uq.SendObject;
        
        // The data authorization string is computed once and cached in ViewState. btnSearch_Click
        // removes it so each new search recomputes it.
        if (this.ViewState["CustAuth"] == null)
        {
            string strDataAuth = AuthorizationForCust();
            this.ViewState["CustAuth"] = strDataAuth;
        }

        // Default ordering applies only when no sort is saved. For SendObject "1" that gives
        // ShowOrderField CUS_LST_ACTIVITY_DT and FdOrder "CUS_LST_ACTIVITY_DT DESC,CUST_KEY DESC
        // ".
        if (string.IsNullOrEmpty(condition.ShowOrderField))
        {
            if (SendObject == "1")
            {
                if (this.ViewState["ShowOrderField"] != null && this.ViewState["ShowOrderField"].ToString().Length > 0)
                {
                    condition.ShowOrderField = this.ViewState["ShowOrderField"].ToString();
                }
                else
                {
                    condition.ShowOrderField = "CUS_LST_ACTIVITY_DT";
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
                    condition.ShowOrderField = "CCM_LST_MAINT_DT";
                }
                if(this.ViewState["FdOrder"] != null && this.ViewState["FdOrder"].ToString().Length > 0)
                {
                    condition.FdOrder = this.ViewState["FdOrder"].ToString();
                }
                else
                {
                    condition.FdOrder = "CCM_LST_MAINT_DT DESC,CCM_KEY DESC ";
                }
            }           
        }
        // Restores the join text that the last header sort needed, so a sort on a joined column
        // survives paging and postbacks.
        if (string.IsNullOrEmpty(condition.CurrentJoinStr))
        {
            if (this.ViewState["CurrentJoinStr"] != null && this.ViewState["CurrentJoinStr"].ToString().Length > 0)
            {
                condition.CurrentJoinStr = this.ViewState["CurrentJoinStr"].ToString();
            }
        }

        string escOwner = "";
        if (!string.IsNullOrEmpty(uq.Owner))
        {
            escOwner = uq.Owner;
        }

        condition.PageSize = UIHelper.DefaultPageSize;
        condition.PageCurrent = pageIndex;
        condition.Emp_No = this.UserInfo.EMP_EMP_NO;
        // BrindWhere is only called when the where text is empty. The " WHERE 1=1 " prefix lets
        // its fragments, which begin with AND, attach directly; for example owner "sales" becomes
        // " WHERE 1=1 <saved where> AND exists(... LIKE N'%sales%')".
        if (string.IsNullOrEmpty(condition.Where))
        {
            condition.Where = BrindWhere(escOwner, uq);
        }
        condition.Where = " WHERE 1=1 " + condition.Where;
        DataTable dt = new DataTable();
        // With no query details, no query runs: the grid binds an empty table and the generated
        // controls are cleared. When ConditionLengthIsValid rejects the where text, the method
        // returns before binding, so the grid and pager keep their previous state.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            if (!ConditionLengthIsValid(condition.Where)) return;
            dt = custbll.GetListSelect_ContactMan(condition, Convert.ToInt32(SendObject));
        }
        else
        {
            GeneralSearchControl1.Controls.Clear();
        }
        gvCustList.DataSource = dt;
        gvCustList.DataBind();
        // RecordsCount is filled in by the list query. It is also kept in ViewState for later
        // postbacks.
        ViewState["recordCount"] = condition.RecordsCount;
        pageCustomer.PageSize = UIHelper.DefaultPageSize;
        pageCustomer.CurrentPageIndex = pageIndex;
        pageCustomer.RecordCount = condition.RecordsCount;
        // The format receives the total record count first and the page count second.
        pageCustomer.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageCustomer.RecordCount, pageCustomer.PageCount);
    }

    /// <summary>
    /// Returns the saved where text plus an owner filter, and as a side effect sets RelDeptType and
    /// RelType on the shared condition. Single quotes in the owner are doubled before they go into
    /// the LIKE pattern, so "a'b" becomes "a''b".
    /// </summary>
    private string BrindWhere(string escOwner, UserQuery uq)
    {
        StringBuilder sb = new StringBuilder();
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
        {
            sb.Append(uq.UQ_WhereString);
        }
        if (SendObject == "1")
        {
            sb.Append(string.IsNullOrEmpty(uq.Owner) ? " " : " AND exists(SELECT 1 FROM CUST_EMP_REL LEFT JOIN EMPLOYEE E ON CER_EMP_NO = E.EMP_EMP_NO WHERE CER_CUST_KEY =CUST_KEY AND E.EMP_NAME LIKE N'%" + uq.Owner.Replace("'", "''") + "%')");
        }
        else
        {
            sb.Append(string.IsNullOrEmpty(uq.Owner) ? " " : " AND exists(SELECT 1 FROM CUST_EMP_REL LEFT JOIN EMPLOYEE E ON CER_EMP_NO = E.EMP_EMP_NO WHERE CER_CUST_KEY =CCM_CUST_KEY AND E.EMP_NAME LIKE N'%" + uq.Owner.Replace("'", "''") + "%')");
        }

        // ViewRange "1" maps to RelDeptType 1, "2" maps to 2, and anything else, including null,
        // maps to 0.
        if (uq.ViewRange == "1")//只看下属
            condition.RelDeptType = 1;
        else if (uq.ViewRange == "2")//看所属部门
            condition.RelDeptType = 2;
        else
            condition.RelDeptType = 0;

        // Users without the Add right on ViewCustomerFormBtn get RelType 3; all others get 0.
        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ViewCustomerFormBtn, ConstantEnum.Operate.Add))
        {
            condition.RelType = 3;
        }
        else
        {
            condition.RelType = 0;
        }

        // Trim removes the single space appended when no owner is given, so an empty filter
        // returns an empty string.
        return sb.ToString().Trim();
    }

    #region 分页

    /// <summary>
    /// Disables a row's checkbox when lblPhone is blank, or when the first field of the row's
    /// accept value is "0" and either alertType is RECEIVE or no alertType is stored.
    /// </summary>
    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            HtmlInputHidden hfd_CustKey = e.Row.FindControl("hfd_CustKey") as HtmlInputHidden;
            Label lblPhone = e.Row.FindControl("lblPhone") as Label;
            HtmlInputCheckBox cb = e.Row.FindControl("chkSelect") as HtmlInputCheckBox;
            HiddenField hfd_Accept_type = e.Row.FindControl("hfd_Accept_type") as HiddenField;
            if (lblPhone.Text.Trim().Length == 0)
            {
                cb.Disabled = true;
            }

            // Takes the first comma-separated field; an empty value yields "0", so such rows count
            // as declining. For example "0,1" yields "0".
            string val = getState(hfd_Accept_type.Value, 1);
            //是否可勾选
            if (this.ViewState["alertType"] != null)
            {
                if (val == "0" && Convert.ToInt32(this.ViewState["alertType"]) == (int)ConstantEnum.GROUP_EMAIL_RECEIVE_REMIND.RECEIVE)
                {
                    cb.Disabled = true;
                }
            }
            else
            {
                if (val == "0")
                {
                    cb.Disabled = true;
                }
            }
        }
    }
    /// <summary>
    /// Rebinds the new page, then calls keepingSelectOption on the client so ticks kept in the
    /// hidden field are applied again after the grid is rebuilt.
    /// </summary>
    protected void pageCustomer_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pageCustomer.CurrentPageIndex = e.NewPageIndex;
        BindGridView(pageCustomer.CurrentPageIndex);
        ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')");
    }

    /// <summary>
    /// Starts a new search from page one: it clears messages and sort state, drops the cached
    /// authorization, and except for the advanced search button also drops the Session ListResult.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        //增加高级搜索
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }
        bool clearlist = true;
        // The sender must be both a Button and a KYButton with the advanced search ID for the
        // cached ListResult to be kept.
        if (sender is Button)
        {
            KYButton b = sender as KYButton;
            if (b != null && b.ID == "btnAdvancedSearch")
                clearlist = false;
        }
        if (clearlist)
            Session.Remove("ListResult");

        this.lbl_msg.Text = "";

        this.ViewState["currentUser"] = "";
        // IsSearch is set only while BindGridView runs and is removed right after.
        this.ViewState["IsSearch"] = "1";
        ViewState.Remove("strWhere");

        ViewState.Remove("CustAuth");

        ResetSort();

        BindGridView(1);

        ViewState.Remove("IsSearch");

        // The result set has changed, so previously ticked recipients are discarded.
        txt_Keeping_email.Value = "";
       
    }
    /// <summary>
    /// Returns "1" only when the first field of val is "0" and the stored alertType is REMIND;
    /// otherwise it returns "0". chkHeader_all_CheckedChanged uses the result as the third field of
    /// each recipient record.
    /// </summary>
    public string AlertType(string val)
    {
        //发短信提醒
        string flag = "0";
        //客户是否允许发短信
        string state = getState(val, 1);
        //是否可勾选
        if (state == "0")
        {
            if (this.ViewState["alertType"] != null && Convert.ToInt32(this.ViewState["alertType"]) == (int)ConstantEnum.GROUP_EMAIL_RECEIVE_REMIND.REMIND)
            {
                flag = "1";
            }

        }
        return flag;

    }
    #endregion

    #region 排序

    /// <summary>
    /// Clicking the current sort column flips the direction; clicking a new one starts ascending
    /// ("0"). Only the active header is bold. The join text, display field and order go onto the
    /// condition for this bind and into ViewState for later ones, so a column clicked twice gives
    /// FdOrder equal to its sort expression + " DESC ".
    /// </summary>
    protected void gvCustList_Sorting(object sender, GridViewSortEventArgs e)
    {
        foreach (DataControlField dcf in gvCustList.Columns)
        {
            if (dcf.SortExpression == hfSortField.Value)
                dcf.HeaderStyle.Font.Bold = false;

            if (dcf.SortExpression == e.SortExpression)
                dcf.HeaderStyle.Font.Bold = true;
        }

        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }

        Lorrolio.CRMS.Entities.SystemSetting.SelectCondition sCondition = new Lorrolio.CRMS.Entities.SystemSetting.SelectCondition();
        // Returns a condition carrying the join and display field that the chosen sort expression
        // needs for the current SendObject.
        sCondition = CustBLL.SetSearchOrderField_Contact(e.SortExpression.ToString(), sCondition, SendObject);
        condition.CurrentJoinStr = sCondition.CurrentJoinStr;
        ViewState["CurrentJoinStr"] = sCondition.CurrentJoinStr;
        condition.ShowOrderField = sCondition.ShowOrderField;
        ViewState["ShowOrderField"] = sCondition.ShowOrderField;
        string direction = "";
        if (hfSortDirection.Value == "1")
        {
            direction = " DESC ";
        }
        string fod = hfSortField.Value + direction;
        condition.FdOrder = fod;
        ViewState["FdOrder"] = fod;
        BindGridView(1);
        ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')");
    }

    /// <summary>
    /// Unbolds the header of the current sort column and blanks every stored sort value, so the
    /// next BindGridView falls back to the default ordering.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField dcf in gvCustList.Columns)
        {
            if (dcf.SortExpression == hfSortField.Value)
            {
                dcf.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
        this.ViewState["ShowOrderField"] = "";
        this.ViewState["CurrentJoinStr"] = "";
        this.ViewState["FdOrder"] = "";
    }

    #endregion
    #endregion

    /// <summary>
    /// Turns the first comma-separated field into localized yes/no text: "1" gives the yes text,
    /// any other value the no text, and an empty input an empty string.
    /// </summary>
    public string getState(string val)
    {
        if (string.IsNullOrEmpty(val))
        {
            return "";
        }
        else
        {
            string[] val1 = val.Split(',');
            if (val1[0] == "1")
            {
                return GetMutillanguage("CODE_DESCR_YESORNO_1");
            }
            else
            {
                return GetMutillanguage("CODE_DESCR_YESORNO_0");
            }
        }
    }
    /// <summary>
    /// index is 1-based, so "0,1" with index 2 returns "1". An index beyond the field count throws
    /// IndexOutOfRangeException.
    /// </summary>
    public string getState(string val, int index)
    {
        if (string.IsNullOrEmpty(val))
        {
            return "0";
        }
        else
        {
            string[] val1 = val.Split(',');
            return val1[index - 1];
        }
    }
    #region 群发邮件

    /// <summary>
    /// Parses the kept selection into parallel ";"-joined key and address lists plus a name array
    /// indexed by record position, then takes either the stored batch path or the direct
    /// per-recipient send path.
    /// </summary>
    protected void btn_SendEmail_Click(object sender, EventArgs e)
    {
        // 所有附件列表字符串
        string attachsInfo = "";

        // Nothing is sent when no recipients are kept.
        if (txt_Keeping_email.Value.Length == 0)
            return;

        // Each record starts with the contact key and the address, for example
        // "12{|$^addrA{|$^0{|$^nameA{;$~13{|$^addrB{|$^1{|$^nameB", which yields keys "12;13" and
        // addresses "addrA;addrB".
        String[] reslut = txt_Keeping_email.Value.Split(new string[] { "{;$~" }, StringSplitOptions.None);
        StringBuilder recipient = new StringBuilder();
        StringBuilder phone = new StringBuilder();
        StringBuilder ccmkey = new StringBuilder();
        CustContactManBLL custContactManBll = new CustContactManBLL();
        CustContactMan contactMan;
        string [] CName = new string[reslut.Length];
        int j = 0;
        for (int i = 0; i < reslut.Length; i++)
        {
            string[] temp = reslut[i].ToString().Split(new string[] { "{|$^" }, StringSplitOptions.None);
            contactMan = custContactManBll.GetCustContactManByKey(temp[0].ToString());
            // j rises in step with i, so only the first record is appended without a leading ";".
            if (j == 0)
            {
                ccmkey.Append(temp[0].ToString());
                if (contactMan != null)
                {
                    recipient.Append(temp[1].ToString());
                    // CName keeps the position of the record, so the direct send path can pair
                    // rec[i] with CName[i].
                    CName [i]= contactMan.CCM_NAME;
                }
                else
                {
                    recipient.Append(temp[1].ToString());
                }
            }
            else
            {
                ccmkey.Append(";" + temp[0].ToString());
                if (contactMan != null)
                {
                    CName [i]= contactMan.CCM_NAME;
                    recipient.Append(";" + temp[1].ToString());
                }
                else
                {
                    recipient.Append(";" + temp[1].ToString());
                }
            }
            j++;
        }

        string[] rec = recipient.ToString().Split(';');
        string[] ccmk = ccmkey.ToString().Split(';');
        string content = txtSMSContent.Text.Trim();
        string title = txtTitle.Text.Trim();
        // The limit is only shown in the message for the free version.
        int groupSendLimit = Convert.ToInt32(sbl.GetMaximum(ConstantEnum.SysConfig.GroupSendEmailCount));
        // The setting is in megabytes and is converted to bytes below; 5 becomes 5 * 1024 * 1024 =
        // 5242880.
        int maxFileSize = Method.FixToInt(sbl.GetSysConfigValue(ConstantEnum.SysConfig.UploadFileSizeLimit));

        // 分组群发   或者   附件超过大小
        if (ccmk.Length > 0 || (maxFileSize * 1024 * 1024) < GetTotalAttachmentSize())
        {
            // 将附件从未发送的目录中，拷贝到发送时的目录中
            if (DocItem != null && DocItem.Rows.Count > 0)
            {
                for (int i = 0; i < DocItem.Rows.Count; i++)
                {
                    DataRow dr = DocItem.Rows[i];
                    string fileName = dr["AT_FILE_NAME"].ToString();
                    string attachRealPath = this.UploadMapPath + "\\SendGroupEmail\\" + this.UserInfo.EMP_EMP_NO + "\\" + fileName;
                    long currentTime = DateTime.Now.ToFileTime();
                    string createPath = this.UploadMapPath + "\\SendGroupEmail\\" + this.UserInfo.EMP_EMP_NO + "\\";
                    attachsInfo += (";" + fileName);
                    //1.创建特定文件名文件夹
                    try
                    {
                        if (!Directory.Exists(createPath + currentTime))
                        {
                            Directory.CreateDirectory(createPath + currentTime);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteExceptionLog(ex);
                        return;
                    }

                    //2.把附件拷到现在创建的目录中
                    if (File.Exists(attachRealPath))
                    {
                        File.Copy(attachRealPath, createPath + currentTime + "\\" + fileName, true);
                    }
                }
            }
            // Without mail settings or a host, the user is told the mail account is not set and
            // nothing is stored.
            model = mailBl.GetMaill_Setting();               
            if (model == null || model.HOST == "")
                {
                    // The second argument includes the current time, so it differs on every call.
                    ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')", "kyak47" + DateTime.Now.ToString());
                    this.lbl_msg.Text = GetMutillanguage("SystemSetting_MailAccountIsNotSet");
                    return;
                }
            // When IsServiceNormal is true, the mail is stored as a batch: StoreMail returns a
            // number, files are copied into a folder named after it, and one person row is stored
            // per contact key.
            if (sbl.IsServiceNormal())//收费版本
            {
                string Subject = title;
                string emlbody = content;
                        //保存群发邮件记录
                int consignmentNo = sbl.StoreMail(Subject, emlbody, attachsInfo, AccessFrom, this.UserInfo.EMP_EMP_NO, DateTime.MinValue);
                //把所有附件信息存入附件表
                for (int i = 0; i < DocItem.Rows.Count; i++)
                {
                    DataRow dr = DocItem.Rows[i];
                    string fileName = dr["AT_FILE_NAME"].ToString();
                    string createPath = this.UploadMapPath + "\\SendGroupEmail\\" + consignmentNo + "\\";
                    try
                    {
                        if (!Directory.Exists(createPath))
                        {
                            Directory.CreateDirectory(createPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteExceptionLog(ex);
                        return;
                    }
                    string attachRealPath = this.UploadMapPath + "\\SendGroupEmail\\" + this.UserInfo.EMP_EMP_NO + "\\" + fileName;
                    if (File.Exists(attachRealPath))
                    {
                        File.Copy(attachRealPath, createPath + fileName, true);
                    }
                }
                //保存群发邮件人员
                for (int i = 0; i < ccmk.Length; i++)
                {
                    sbl.StorMail_Person(consignmentNo.ToString(), ccmk[i].ToString());
                }
                // 保存自定义菜单
                SaveEmails(reslut,recipient.ToString());
                ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')", "ky111" + DateTime.Now.ToString());
                this.lbl_msg.Text = GetMutillanguage("COMMON_Email_Sendsuccess");
                return;
            }
            else//免费版本
            {
                ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')", "ky" + DateTime.Now.ToString());
                this.lbl_msg.Text = string.Format(GetMutillanguage("SystemSetting_EmailRecipientGroup"), groupSendLimit);
                return;

            }
        }

        // 不分组群发
        // 拼接附件列表
        try
        {
            // On this path attachsInfo holds full staged file paths, each with a leading ";".
            if (DocItem != null && DocItem.Rows.Count > 0)
            {
                for (int i = 0; i < DocItem.Rows.Count; i++)
                {
                    DataRow dr = DocItem.Rows[i];
                    string attachFileName = dr["AT_FILE_NAME"].ToString();
                    attachsInfo += (";" + this.UploadMapPath + "\\SendGroupEmail\\" + this.UserInfo.EMP_EMP_NO + "\\" + attachFileName);
                }
            }    
                model = mailBl.GetMaill_Setting();
                if (model == null || model.HOST == "")
                {
                    ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')", "kyak48" + DateTime.Now.ToString());
                    this.lbl_msg.Text = GetMutillanguage("SystemSetting_MailAccountIsNotSet");
                    return;
                }
                bool isSend = false;//调用发邮件方法

                int sendSuccess = 0;

                int sendFailed = 0;

                // Sends one mail per address, with or without attachments. Every attempt is logged
                // through MailOnRecord with status 1 for success or 0 for failure, and counted.
                for (int i = 0; i < rec.Length; i++)                
                {                                    

                    if (attachsInfo != "")
                        isSend = Lorrolio.CRMS.BLL.SystemSetting.SetRemidMsgBL.SendMail(rec[i].ToString(), title, content, attachsInfo);
                    else
                        isSend = Lorrolio.CRMS.BLL.SystemSetting.SetRemidMsgBL.SendMail(rec[i].ToString(), title, content);
                    
                    if (isSend)
                    {   
                        // 保存自定义菜单 存TB_MTN_CONTACT_RECORD
                        mRecordBl.MailOnRecord(CName [i].ToString()+" <"+rec[i].ToString()+">", title, content, attachsInfo, this.UserInfo.EMP_EMP_NO, 1);
                        sendSuccess++;
                    }
                    else
                    {
                        mRecordBl.MailOnRecord(CName [i].ToString()+ " <"+rec[i].ToString()+">", title, content, attachsInfo, this.UserInfo.EMP_EMP_NO, 0);
                        sendFailed++;
                    }
                }
                // 保存自定义菜单
                SaveEmails(reslut,recipient.ToString());
                ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')", "kky" + DateTime.Now.ToString());
                // Shows the numbers of successful and failed sends.
                this.lbl_msg.Text = string.Format(GetMutillanguage("COMMON_Email_SendStatusInfo"), sendSuccess, sendFailed);
        }        
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
            ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')", "kkky" + DateTime.Now.ToString());
            this.lbl_msg.Text = GetMutillanguage("COMMON_Email_SendFaild");
        }
        // Reached only after the direct path, because every branch of the batch path returns
        // earlier.
        this.btn_SendEmail_sub.Enabled = true;
        lbl_tips.Attributes["display"] = "none";
    }


    /// <summary>
    /// 保存邮件记录
    /// </summary>
    /// <param name="recipient"></param>
    /// <param name="toEmails"></param>
    private void SaveEmails(string[] recipient, string toEmails)
    {
        Email item = new Email();
        item.Email_Subject = txtTitle.Text.Trim();
        item.Email_Body = txtSMSContent.Text.Trim();
        item.Email_BodyFormat = (int)ConstantEnum.EmailBodyFormat.HTML;
        item.SendEmails = model.REPLYADDRESS;
        item.ToEmails = toEmails;
        item.Email_EmpNo = UserInfo.EMP_EMP_NO;
        item.Email_Create_By = UserInfo.EMP_EMP_NO;
        item.Email_Create_DT = DateTime.Now;
        // Copies the staged files into a new folder for this email and returns their entries.
        item.ListAttachmentsForOutlook = GetAttachs();

        #region 所有收件人关系
        // 保存CRM联系人相关的邮箱。
        Lorrolio.CRMS.Entities.CustomerResource.CustContactMan ccmModel = new Lorrolio.CRMS.Entities.CustomerResource.CustContactMan();
        Lorrolio.CRMS.BLL.CustomerResource.CustContactManBLL ccmBll = new Lorrolio.CRMS.BLL.CustomerResource.CustContactManBLL();
        List<EmailRelation> relations = new List<EmailRelation>();
        foreach (string re in recipient)
        {
            // Field 0 of each record is the contact key and field 1 the address; the contact
            // loaded by that key supplies the customer key and contact key for the relation.
            string[] dModel = re.Split(new string[] { "{|$^" }, StringSplitOptions.None);
            ccmModel = ccmBll.GetCustContactManByKey(dModel[0].ToString());
            EmailRelation relation = new EmailRelation();
            relation.ER_Cust_Key = ccmModel.CCM_CUST_KEY;
            relation.ER_CustCCM_Key = ccmModel.CCM_KEY;
            relation.ER_EmailAddress = dModel[1];
            relation.ER_EmailType = (int)(ConstantEnum.CustomerContactRelType.来往邮箱);
            relation.ER_Email_Key = item.Email_Key;
            relations.Add(relation);
        }

        // A sender relation is added only when the settings hold a reply address.
        if (!String.IsNullOrEmpty(item.SendEmails))
        {
            EmailRelation relation = new EmailRelation();
            relation.ER_EmailAddress = item.SendEmails;
            relation.ER_EmailType = (int)(ConstantEnum.CustomerContactRelType.发件人邮箱);
            relation.ER_Email_Key = item.Email_Key;
            relations.Add(relation);
        }
        item.ListEmailRelation = relations;
        #endregion

        // 保存邮件   
        string newKey = OutlookManager.AddEmailToCRM(item, (int)ConstantEnum.EmailType.群发);
        // GetAttachs returns null when it cannot create its folder, and then no attachment rows
        // are written.
        if (item.ListAttachmentsForOutlook != null)
        {
            foreach (AttachmentsForOutlook afo in item.ListAttachmentsForOutlook)
            {
                OutlookManager.AddEmailAttachment(new ATTACHMENT()
                {
                    AT_FILE_NAME = afo.AttachFileName,
                    AT_RELATION_KEY = newKey,
                    AT_FILE_URL = afo.PhysicalPath,
                    AT_TYPE = (int)ConstantEnum.AttachmentsType.群发邮件,
                    AT_UPLOAD_BY = item.Email_EmpNo,
                    AT_UPLOAD_DT = DateTime.Now
                });
            }
        }
    }

    /// <summary>
    /// 将刚上传的附件信息赋值给发件箱的附件信息结构
    /// </summary>
    /// <returns></returns>
    private List<AttachmentsForOutlook> GetAttachs()
    {
        // The folder name is the title plus "_" plus a new Guid, so every save gets its own
        // folder; an empty title gives "_<guid>".
        List<AttachmentsForOutlook> attachList = new List<AttachmentsForOutlook>();
        string parentDir = txtTitle.Text.Trim() + "_" + Guid.NewGuid();
        for (int i = 0; i < DocItem.Rows.Count; i++)
        {
            AttachmentsForOutlook afo = new AttachmentsForOutlook();
            DataRow dr = DocItem.Rows[i];
            afo.AttachFileName = dr["AT_FILE_NAME"].ToString();
            // Stored as a path relative to UploadMapPath; the file is copied to UploadMapPath
            // followed by this path.
            afo.PhysicalPath = @"\GroupSendEmailAttachs\" + parentDir + @"\" + afo.AttachFileName;
            string fileCustomPath = this.UploadMapPath + @"\GroupSendEmailAttachs\" + parentDir + @"\";

            try
            {
                if (!Directory.Exists(fileCustomPath))
                {
                    Directory.CreateDirectory(fileCustomPath);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog(ex);
                return null;
            }

            string attachRealPath = this.UploadMapPath + "\\SendGroupEmail\\" + this.UserInfo.EMP_EMP_NO + "\\" + afo.AttachFileName;
            // A staged file that no longer exists is not copied, but its entry is still returned.
            if (File.Exists(attachRealPath))
            {
                File.Copy(attachRealPath, fileCustomPath + afo.AttachFileName, true);
            }
            attachList.Add(afo);
        }
        return attachList;
    }

    // 计算出本次所有上传附件的文件总大小
    private long GetTotalAttachmentSize()
    {
        long totalSize = 0;

        if (DocItem != null && DocItem.Rows.Count > 0)
        {
            for (int i = 0; i < DocItem.Rows.Count; i++)
            {
                DataRow dr = DocItem.Rows[i];
                string fileName = dr["AT_FILE_NAME"].ToString();
                FileInfo fileInfo = new FileInfo(this.UploadMapPath + "\\SendGroupEmail\\" + this.UserInfo.EMP_EMP_NO + "\\" + fileName);
                totalSize += fileInfo.Length;
            }
        }
        return totalSize;
    }
    #endregion

    #region 附件
    /// <summary>
    /// 上传附件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // Does nothing when no file was chosen. The labels are cleared in either case.
        if (!string.IsNullOrEmpty(this.RelatedFile.PostedFile.FileName))
        {
            FlasUpFile();
        }
        lblFileUp.Text = "";
        this.lbl_msg.Text = "";
    }

    /// <summary>
    /// 文档条目
    /// </summary>
    private DataTable DocItem
    {
        get
        {
            if (ViewState["DocItem"] != null)
                return ViewState["DocItem"] as DataTable;
            else
                return attBll.GetDocItemDataTable();
        }
        set
        {
            ViewState["DocItem"] = value;
        }
    }

    /// <summary>
    /// 上传文件
    /// </summary>
    private void FlasUpFile()
    {
        try
        {
            long attachSize = 0;
            string uploadPath = this.UploadMapPath + "/SendGroupEmail/" + this.UserInfo.EMP_EMP_NO;
            if (Directory.Exists(uploadPath))
            {
                string[] files = Directory.GetFiles(uploadPath);
                foreach (string file in files)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    attachSize += fileInfo.Length;
                }

            }
            // This check covers only files already staged; the posted file's own size is checked
            // further down.
            if (attachSize > 5 * 1024 * 1024)
            {
                ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')", "keepselection");
                DisplayClientMessageByLanKey("COMMON_Filelen_5M");
                return;
            }

        }
        catch
        { }


        DataTable dt = DocItem;
        string strName = this.RelatedFile.PostedFile.FileName.ToString();
        string fname = this.RelatedFile.PostedFile.FileName.Trim();
        try
        {
            if (!Directory.Exists(this.UploadMapPath + "/SendGroupEmail/" + this.UserInfo.EMP_EMP_NO))
            {
                Directory.CreateDirectory(this.UploadMapPath + "/SendGroupEmail/" + this.UserInfo.EMP_EMP_NO);
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
            return;
        }


        string addPath = "";
        string fname1 = "";
        try
        {
            // The file must be strictly smaller than 5242880 bytes.
            if (this.RelatedFile.PostedFile.ContentLength < 1024 * 1024 * 5)//上传附件文件不能大于5M
            {
                if (fname != "")
                {
                    string[] serverExist = fname.Split('.');
                    fname1 = Path.GetFileName(fname);
                    // A name without a dot splits into one part and is rejected silently.
                    if (serverExist.Length == 1)
                    {
                        // 不支持文件夹类型上传
                        return;
                    }
                    else
                    {
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // Rows marked deleted (AT_STATUS 2) are ignored, so a removed name can
                            // be uploaded again. Quotes are doubled for the DataTable filter
                            // syntax.
                            DataRow[] rows = dt.Select("AT_FILE_NAME='" + fname1.Replace("'", "''") + "' AND AT_STATUS<>2");
                            if (rows.Length > 0)
                            {
                                ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "');" + "ShowMessage('" + GetMutillanguageForScript("SalesBehavior_FileExiste") + "')", "FileExist");
                                return;
                            }
                        }
                        string[] blockedExts = { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".asax", ".axd", ".config", ".cshtml", ".vbhtml", ".svc", ".rem", ".soap", ".cer", ".asa", ".cdx", ".shtml", ".shtm", ".stm", ".php", ".jsp" };
                        // The extension is trimmed and lower-cased before the lookup, so "X.ASPX"
                        // is rejected like "x.aspx", with no message.
                        if (Array.IndexOf(blockedExts, Path.GetExtension(fname1).Trim().ToLowerInvariant()) >= 0)
                        {
                            return;
                        }
                        fname = this.UserInfo.EMP_EMP_NO + "_" + Guid.NewGuid().ToString() + Path.GetExtension(fname);//renaming the filename
                        addPath = upLoadPath + "/" + fname1;
                        // Refuses to save unless the resolved target sits directly inside the
                        // staging folder.
                        if (!IsDirectChildOf(upLoadPath, addPath))
                        {
                            return;
                        }
                        this.RelatedFile.PostedFile.SaveAs(addPath);
                        int index = 1;
                        // A counter kept in ViewState numbers the rows: index 12 gives AT_ID
                        // "L0012".
                        if (this.ViewState["rowIndex"] != null && this.ViewState["rowIndex"].ToString() != "")
                            index = Method.FixToInt(this.ViewState["rowIndex"]) + 1;

                        this.ViewState["rowIndex"] = index;
                        DataRow addDr = dt.NewRow();
                        addDr["AT_FILE_NAME"] = fname1;
                        // The file name in the stored URL is URL-encoded.
                        addDr["AT_FILE_URL"] = "SendGroupEmail\\" + this.UserInfo.EMP_EMP_NO + "\\" + HttpUtility.UrlEncode(fname1);//显示的文件名亦应如此解码
                        addDr["AT_STATUS"] = 1;
                        addDr["AT_ID"] = "L" + index.ToString("0000");
                        dt.Rows.Add(addDr);
                        DocItem = dt;
                        //gridview绑定需要过滤(AT_STATUS<>2)
                        BindUpGvFiles();
                       
                    }
                    ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')", "keepselection");
                }
            }
            else
            {
                
                { ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')", "keepselection"); DisplayClientMessageByLanKey("COMMON_Filelen_5M"); return;}
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
            return;
        }
    }
    private static bool IsDirectChildOf(string folder, string filePath)
    {
        string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        string fullPath = Path.GetFullPath(filePath);
        string name = Path.GetFileName(fullPath);
        if (string.IsNullOrEmpty(name) || name == "." || name == "..")
            return false;
        return string.Equals(Path.GetDirectoryName(fullPath), baseDir, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 绑定上传附件列表
    /// AT_STATUS为1表示新增，2表示删除
    /// </summary>
    private void BindUpGvFiles()
    {
        // The grid gets a copy that excludes rows marked deleted (AT_STATUS 2); DocItem itself
        // keeps them.
        DataRow[] rows = DocItem.Select("AT_STATUS<>2");
        //创建克隆数据结构
        DataTable dtTemp = DocItem.Clone();
        //行拷贝
        foreach (DataRow dr in rows)
            dtTemp.Rows.Add(dr.ItemArray);
        gvRequirementInfo.DataSource = dtTemp;
        gvRequirementInfo.DataBind();
    }
    /// <summary>
    /// 删除文档事件，标记为删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param> 
    protected void lbtdelete_Click(object sender, EventArgs e)
    {
        LinkButton lbtdelete = (LinkButton)sender;
        if (lbtdelete != null && lbtdelete.CommandName == "Delete")
        {
            GridViewRow gridViewRow = (GridViewRow)lbtdelete.Parent.NamingContainer;
            Label lblKey = gridViewRow.FindControl("lblKey") as Label;
            if (lblKey != null && DocItem != null)
            {
                DataTable dt = DocItem;
                try
                {
                    DataRow dr = dt.Rows.Find(lblKey.Text);
                    string filename = dr["AT_FILE_NAME"].ToString();
                    if (dr["AT_STATUS"].ToString() == "1")
                        dt.Rows.Remove(dr);
                    else
                        dr["AT_STATUS"] = "2";
                    string addPath = this.UploadMapPath + "/SendGroupEmail/" + this.UserInfo.EMP_EMP_NO + "/" + filename;
                    if (File.Exists(addPath))
                    {
                        File.Delete(addPath);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteExceptionLog(ex);
                }

                DocItem = dt;
            }
        }
        BindUpGvFiles();
        ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')");
        this.lbl_msg.Text = "";
    }


    protected void gvRequirementInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtdelete = e.Row.FindControl("lbtdelete") as LinkButton;
            if (lbtdelete != null)
            {
                // The confirm result is returned, so choosing cancel stops the delete postback.
                lbtdelete.Attributes["onclick"] = "return window.confirm('" + GetMutillanguageForScript("COMMON_Message_IsSureToDelete") + "');";
            }


        }
    }
    #endregion
    /// <summary>
    /// Unticking clears the kept selection and unticks every row on the client. Ticking repeats
    /// BindGridView's condition building with one very large page and writes every eligible contact
    /// into txt_Keeping_email.
    /// </summary>
    protected void chkHeader_all_CheckedChanged(object sender, EventArgs e)
    {
        int queryKey = Method.FixToInt(drpAllSearch.SelectedValue);

        UserQuery uq = new UserQuery();
        if (Session["ListResult"] != null)
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        else
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        custbll.GetGroupMailSendCondition(ref uq, ModuleID);
        CheckBox cb = (CheckBox)sender;
        this.lbl_msg.Text = "";
        if (cb.Checked == false)
        {
            this.txt_Keeping_email.Value = "";
            ExecuteClientFunction("CheckAllNoWithcheckBoxName('gvCustList','chkSelect')");

            return;
        }

        //新增数据权旸
        if (this.ViewState["CustAuth"] == null)
        {
            string strDataAuth = AuthorizationForCust();
            this.ViewState["CustAuth"] = strDataAuth;
        }

        if (string.IsNullOrEmpty(condition.ShowOrderField))
        {
            if (SendObject == "1")
            {
                if (this.ViewState["ShowOrderField"] != null && this.ViewState["ShowOrderField"].ToString().Length > 0)
                {
                    condition.ShowOrderField = this.ViewState["ShowOrderField"].ToString();
                }
                else
                {
                    condition.ShowOrderField = "CUS_LST_ACTIVITY_DT";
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
                    condition.ShowOrderField = "CCM_LST_MAINT_DT";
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
        if (string.IsNullOrEmpty(condition.CurrentJoinStr))
        {
            if (this.ViewState["CurrentJoinStr"] != null && this.ViewState["CurrentJoinStr"].ToString().Length > 0)
            {
                condition.CurrentJoinStr = this.ViewState["CurrentJoinStr"].ToString();
            }
        }

        string escOwner = "";
        // The owner value comes from ViewState currentUser, which btnSearch_Click sets to an empty
        // string.
        if (this.ViewState["currentUser"] != null)
            escOwner = this.ViewState["currentUser"].ToString();
       
        // One page of this size with page 1 fetches every matching row up to that count in a
        // single query.
        condition.PageSize = 1000000;
        condition.PageCurrent = 1;
        condition.Emp_No = this.UserInfo.EMP_EMP_NO;
        if (string.IsNullOrEmpty(condition.Where))
        {
            condition.Where = BrindWhere(escOwner, uq);
        }
        condition.Where = " WHERE 1=1 " + condition.Where;
        // SendObject here is the value stored by the last grid bind.
        DataTable dt = custbll.GetListSelect_ContactMan(condition, Convert.ToInt32(SendObject));
        StringBuilder strbuilder = new StringBuilder();
        int i = 0;
        //初始化
        foreach (DataRow row in dt.Rows)
        {
            //Email
            if (row["CCM_EMAIL"].ToString().Length > 0)
            {
                string val = getState(row["CCM_ACCEPT_EMAIL"].ToString(), 1);
                //是否可勾选
                if (this.ViewState["alertType"] != null)
                {
                    if (val != "0" || Convert.ToInt32(this.ViewState["alertType"]) != (int)ConstantEnum.GROUP_EMAIL_RECEIVE_REMIND.RECEIVE)
                    {
                        if (i == 0)
                        {
                            // Each record carries the key, address, AlertType of the SMS accept
                            // value, and name, in the field order that btn_SendEmail_Click and
                            // SaveEmails read.
                            strbuilder.Append(row["CCM_KEY"].ToString() + "{|$^" + row["CCM_EMAIL"].ToString() + "{|$^" + AlertType(row["CCM_ACCEPT_SMS"].ToString()) + "{|$^" + row["CCM_NAME"].ToString());
                        }
                        else
                        {
                            strbuilder.Append("{;$~" + row["CCM_KEY"].ToString() + "{|$^" + row["CCM_EMAIL"].ToString() + "{|$^" + AlertType(row["CCM_ACCEPT_SMS"].ToString())  + "{|$^" + row["CCM_NAME"].ToString());
                        }
                        i++;
                    }
                }
                else
                {
                    if( val != "0")
                    {
                        if (i == 0)
                        {
                            strbuilder.Append(row["CCM_KEY"].ToString() + "{|$^" + row["CCM_EMAIL"].ToString() + "{|$^" + AlertType(row["CCM_ACCEPT_SMS"].ToString()) + "{|$^" + row["CCM_NAME"].ToString());
                        }
                        else
                        {
                            strbuilder.Append("{;$~" + row["CCM_KEY"].ToString() + "{|$^" + row["CCM_EMAIL"].ToString() + "{|$^" + AlertType(row["CCM_ACCEPT_SMS"].ToString())  + "{|$^" + row["CCM_NAME"].ToString());
                        }
                        i++;
                    }
                }
            }
        }
        txt_Keeping_email.Value = strbuilder.ToString();
      
    }
}
