/*
 * Shows one stored email (subject, sender, CC and recipient addresses, owner, body and attachment
 * links) with a paged grid that relates each address to a customer and a contact. On the first
 * request the email key and source are taken from the query string and kept in view state by the
 * EmailKey and EmailFrom properties. BindEmailInfo then fills the form and loads page 1 of the
 * grid through BindRel. When "op" is not 0, rows can be edited: the search buttons open picker
 * dialogs whose choice comes back through the session keys SearchCust and SearchCCM. RowUpdating
 * saves the row and writes a business log.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;
using System.Collections.Generic;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common.Controls;

public partial class CustomerResource_EmailRecordInfo : PageBase
{
    private EmailBLL emailBLL = new EmailBLL();
    private EmailRelationBLL ERBLL = new EmailRelationBLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative Expires makes the response already expired, so the browser fetches the page
        // again rather than reusing a cached copy.
        Response.Expires = -1;

        if (!IsPostBack)
        {
            // These must be stored first, because AuthenticateUser builds the edit link from them
            // and BindEmailInfo loads the email by them.
            EmailKey = Method.QueryStringToInt("EmailKey");
            EmailFrom = Method.QueryStringToInt("EmailFrom");

            InitMultiLanguage();
            CloseConfirm(btnColse, "COMMON_Button_Close", "", false);
            InitializeControls();
            AuthenticateUser();
            BindEmailInfo();
        }
    }
    private void InitializeControls()
    {
        // An op of 0 is the read-only view, so grid columns 0 and 4 are hidden.
        if (Method.QueryStringToInt("op") == 0)
        {
            gvRel.Columns[0].Visible = false;
            gvRel.Columns[4].Visible = false;
        }
    }
    private void InitMultiLanguage()
    {
        gvRel.Columns[1].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvRel.Columns[2].HeaderText = GetMutillanguage("CustomerResource_ContactName");
        gvRel.Columns[3].HeaderText = GetMutillanguage("SystemSetting_Email");
        hfWarning.Value = GetMutillanguage("CustomerResource_UpdateWarning");
    }
    /// <summary>
    /// 验证权限
    /// </summary>
    private void AuthenticateUser()
    {
        UserControl userControl = UserControl.SEMA;
        AuthorizationReview(userControl);
        // The flag is the current user's right to the Export operation on SEMA. Without it, column
        // 0 is hidden in every mode.
        bool canAdd = Authorization.Validate(base.UserInfo.USER_ID, userControl, Operate.Export);
        if (!canAdd)
        {
            gvRel.Columns[0].Visible = false;
        }
        // Only in the read-only view, and only for users who hold the right, an edit link reopens
        // this page with the same key and source and op set to edit.
        if (Method.QueryStringToInt("op") == 0)
        {
            if (canAdd)
            {
                btnEdit.NavigateUrl = "~/CustomerResource/EmailRecordInfo.aspx?emailKey=" + EmailKey+ "&EmailFrom=" + EmailFrom + "&op=" + (int)Opration.edit;
                topEditDiv.Visible = true;
            }
        }
    }
    
    #region 生成信息

    #region 绑定邮件信息

    protected void BindEmailInfo()
    {
        Email email = emailBLL.GetModel(EmailKey, EmailFrom);
        // If no email matches the key and source, every field stays empty and the relation grid is
        // never bound.
        if (email == null)
        {
            return;
        }

        hfEmailFrom.Value = email.Email_From.ToString();
        txtSubject.Text = email.Email_Subject;
        txtSender.Text = emailBLL.GetEmailsByEmailType((int)EmailType.FROM, email.Email_Key, 0);
        txtCC.Text = emailBLL.GetEmailsByEmailType((int)EmailType.CC, email.Email_Key, 0);
        txtRecipient.Text = emailBLL.GetEmailsByEmailType((int)EmailType.TO, email.Email_Key, 20);

        txtOwner.Text = email.EmailEmpName;

        EmailBody = email.Email_Body;
        // The body is kept in view state through EmailBody and is also written to a hidden field
        // the client page can read.
        hfEmailBody.Value = EmailBody;
        // The format is written only when it is set; otherwise the hidden field keeps its markup
        // value.
        if (email.Email_BodyFormat != null)
        {
            hfEmailFormat.Value = email.Email_BodyFormat.ToString();
        }

        // BindRel reads the email key back from this hidden field, so it must be filled before
        // BindRel(1) runs.
        hfEmailKey.Value = email.Email_Key.ToString() ;
        BindRel(1);

        AttachmentBl attachmentBl = new AttachmentBl();
        //绑定附件
        DataTable dtAttachment = attachmentBl.GetItems(EmailKey.ToString(), 11);
        // The attachment area is filled only when at least one attachment row exists.
        if (dtAttachment != null && dtAttachment.Rows.Count > 0)
        {
            string innerHtml = "";
            string aTemplate = "<a href='EmailAttachmentDownload.aspx?atId=";
            string aTemplateEnd = "</a>&nbsp;&nbsp;&nbsp;";
            foreach (DataRow dr in dtAttachment.Rows)
            {
                // Each row becomes a link to EmailAttachmentDownload.aspx carrying AT_ID and the
                // file path under OutlookAttachments. The id and path are attribute-encoded and
                // the shown name is HTML-encoded. For example, AT_ID 5 with name a.pdf gives a
                // link reading a.pdf, followed by three non-breaking spaces that separate the
                // links.
                innerHtml = string.Concat(innerHtml, aTemplate,
                    HttpUtility.HtmlAttributeEncode(Convert.ToString(dr["AT_ID"])),
                    "&fileName=OutlookAttachments\\",
                    HttpUtility.HtmlAttributeEncode(Convert.ToString(dr["AT_FILE_URL"])),
                    "'>",
                    HttpUtility.HtmlEncode(Convert.ToString(dr["AT_FILE_NAME"])),
                    aTemplateEnd);
            }
            this.divAttachments.InnerHtml = innerHtml;
        }
    }

    #endregion

    #region 绑定收件方信息

    /// <summary>
    /// Loads one page of relations for the email. index is the page number, and the page itself
    /// starts at 1.
    /// </summary>
    private void BindRel(int index)
    {
        int recordCount = 0;
        int emailkey = 0;
        string custKey = "";
        string custName = "";

        // If the hidden key is empty, email key 0 is used.
        if (!String.IsNullOrEmpty(hfEmailKey.Value))
        {
            emailkey = int.Parse(hfEmailKey.Value);
        }
        // The customer name and key filters are passed as empty strings. The total record count
        // comes back through the out parameter for the pager.
        DataTable pdt = ERBLL.GetEmailRelationList(UIHelper.DefaultPageSize, index, custName, emailkey, custKey, out recordCount);
        
        //绑定table的记录list
        gvRel.DataSource = pdt;
        gvRel.DataBind();
        //每页记录数
        pageRel.PageSize = UIHelper.DefaultPageSize;
        gvRel.PageSize = pageRel.PageSize;
        pageRel.CurrentPageIndex = index;
        //取得记录数量
        pageRel.RecordCount = recordCount;
        // The paging text is a resource format filled with the record count and the pager's page
        // count.
        pageRel.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageRel.RecordCount, pageRel.PageCount);
    }
    protected void pageRel_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {

        // The new index is stored on the pager before rebinding, and BindRel sets it again.
        pageRel.CurrentPageIndex = e.NewPageIndex;
        BindRel(pageRel.CurrentPageIndex);
    }
    /// <summary>
    /// 客户、联系人查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvRel_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //编辑绑定按钮
            LinkButton ibtnEdit = e.Row.FindControl("ibtnEdit") as LinkButton;
            Button btnSearchCust = e.Row.FindControl("btnSearchCust") as Button;//查询客户
            Button btnSearchCCM = e.Row.FindControl("btnSearchCCM") as Button; //查询联系人

            Label lblCustName = e.Row.FindControl("lblCustName") as Label;
            HiddenField hfUpdataFg = e.Row.FindControl("hfUpdataFg") as HiddenField;

            LinkButton lnkUpdate = e.Row.FindControl("lnkUpdate") as LinkButton;

            LinkButton lnkDelete = e.Row.FindControl("lbtdelete") as LinkButton;
            if (lnkDelete != null)
            {
                // The confirmation text goes inside a JavaScript string, so it is fetched with the
                // script-safe resource lookup.
                lnkDelete.Attributes["onclick"] = "return window.confirm('" + GetMutillanguageForScript("Email_IsSureToClear") + "');";
                // A row with no customer name has nothing to clear. Its link shows plain text,
                // loses the confirmation and is disabled.
                if (lblCustName != null)
                    if (String.IsNullOrEmpty(lblCustName.Text.Trim()))
                    {
                        lnkDelete.Text = Method.HtmlEcodeToText(lnkDelete.Text);
                        lnkDelete.Attributes.Remove("onclick");
                        lnkDelete.Enabled = false;
                    }
            }
            if(btnSearchCust!=null)
            {
                // The two picker dialogs. What the user selects is read on postback by
                // btnSearchCust_Click and btnSearchCCM_Click from the session.
                ShowModalDialog2(btnSearchCust,
                   "COMMON_LABEL_CUST_SELECT","CustomerResource/SelectCustomer.aspx?SearchType=single&&isUpdate=y&fromEmail=1",863,660,true);
                 
           }
            if (btnSearchCCM != null)
            {
                ShowModalDialog2(btnSearchCCM,
                   "CustomerResource_SelectContact", "CustomerResource/SelectCCM.aspx", 863, 660, true);
            }
        }
    }
   
   
    /// <summary>
    /// 查询客户icon
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void btnSearchCust_Click(object sender, EventArgs e)
    {
        // The chosen customer is read from Session["SearchCust"]. The first row that has hfCustKey
        // takes it, and removing the key afterwards keeps later rows from taking it too.
        foreach (GridViewRow gw in gvRel.Rows)
        {
           TextBox  txtCustName=gw.FindControl("txtCustName") as TextBox;//客户名称
            HiddenField hfCustKey= gw.FindControl("hfCustKey") as HiddenField; //客户key



            TextBox txtCCMName = gw.FindControl("txtCCMName") as TextBox;//联系人名称
            HiddenField hfCCMKey = gw.FindControl("hfCCMKey") as HiddenField; //联系人key
            if (Session["SearchCust"] != null)
            {
                if (hfCustKey != null)
                {
                    Cust cust = (Cust)Session["SearchCust"];

                    hfCustKey.Value = cust.CUST_KEY;

                    txtCustName.Text = cust.CUS_NM_LINE;

                    // Choosing a customer clears the row's contact, so the row cannot keep a
                    // contact picked for a different customer.
                    txtCCMName.Text = "";
                    hfCCMKey.Value = "";
                    Session.Remove("SearchCust");

                } 
            }

        }

    }
    /// <summary>
    ///  查询联系人icon
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void btnSearchCCM_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gw in gvRel.Rows)
        {
            TextBox txtCustName = gw.FindControl("txtCustName") as TextBox;//客户名称

            HiddenField hfCustKey = gw.FindControl("hfCustKey") as HiddenField; //客户key



            TextBox txtCCMName = gw.FindControl("txtCCMName") as TextBox;//联系人名称
            HiddenField hfCCMKey = gw.FindControl("hfCCMKey") as HiddenField; //联系人key
            if (Session["SearchCCM"] != null)
            {
                if (hfCCMKey != null)
                {
                    // Choosing a contact also sets the row's customer key to that contact's
                    // customer. The customer name is looked up by that key and left unchanged if
                    // no customer is found.
                    CustContactMan cCM = (CustContactMan)Session["SearchCCM"];

                    hfCustKey.Value = cCM.CCM_CUST_KEY;
                    Cust cust =new CustBLL().SearchCustByKey(hfCustKey.Value );
                    if (cust != null)
                    {

                        txtCustName.Text = cust.CUS_NM_LINE;
                    }
                   
                    
                    txtCCMName.Text = cCM.CCM_NAME;
                    hfCCMKey.Value = cCM.CCM_KEY;
                    Session.Remove("SearchCCM");

                } 
            }

        }
    }
    #region gridview事件

    protected void gvRel_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // Editing a row only switches it to edit mode and rebinds the current page.
        gvRel.EditIndex = e.NewEditIndex;
        BindRel(pageRel.CurrentPageIndex);
    }
    protected void gvRel_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // The values are read from the edited row's hidden fields and text boxes. The relation key
        // and email type go through int.Parse, so an empty value throws and nothing is saved.
        GridViewRow row = gvRel.Rows[e.RowIndex];
        if (row != null)
        {
            HiddenField hfERKey = row.FindControl("hfERKey") as HiddenField;
            HiddenField hfCustKey = row.FindControl("hfCustKey") as HiddenField;
            TextBox txtCustName = row.FindControl("txtCustName") as TextBox;
            TextBox txtCCMName = row.FindControl("txtCCMName") as TextBox;
            HiddenField hfCCMKey = row.FindControl("hfCCMKey") as HiddenField;
            HiddenField hfEREmailAddress = row.FindControl("hfEREmailAddress") as HiddenField;
            HiddenField hfEREmailType = row.FindControl("hfEREmailType") as HiddenField;

            EmailRelation model = new EmailRelation();
            model.ER_Key = int.Parse(hfERKey.Value);
            model.ER_Email_Key = hfEmailKey.Value;
            model.ER_EmailAddress = hfEREmailAddress.Value;
            model.ER_EmailType = int.Parse(hfEREmailType.Value);
            if (hfCustKey != null) model.ER_Cust_Key = hfCustKey.Value;
            if (txtCustName != null) model.ER_Cust_Name = txtCustName.Text;
            if (hfCCMKey != null) model.ER_CustCCM_Key = (hfCCMKey.Value);
            if (txtCCMName != null) model.ER_CCM_Name = txtCCMName.Text;
            model.ER_Current_Update = true ;

            ERBLL.Update(model);
           // The log entry is recorded against the page's email key, not the relation key.
           LogHelper.WriteBusinessLog(LogClass.EmailRecord, EmailKey.ToString(), UserInfo.EMP_EMP_NO, LogEditType.edit);
        }
        // Leaving edit mode and rebinding the current page shows the saved values.
        gvRel.EditIndex = -1;
        BindRel(pageRel.CurrentPageIndex);
    }
    protected void gvRel_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        gvRel.EditIndex = -1;
        BindRel(pageRel.CurrentPageIndex);
    }
    /// <summary>
    /// 清空操作
    /// </summary>
    protected void lbtdelete_Click(object sender, EventArgs e)
    {

        LinkButton button = (LinkButton)sender;
        if (button != null)
        {
            // Only a link whose CommandName is "Delete" clears a relation. Its CommandArgument
            // holds the relation key.
            if (button.CommandName == "Delete")
            {
                int erKey = Method.FixToInt(button.CommandArgument);
                try
                {
                    ERBLL.ClearRel(erKey);
                    LogHelper.WriteBusinessLog(LogClass.EmailRecord, EmailKey.ToString(), UserInfo.EMP_EMP_NO, LogEditType.edit);
                }
                catch (Exception ex)
                {
                    // A failed clear is logged and not shown to the user. The grid is rebound
                    // either way.
                    LogHelper.WriteExceptionLog(ex);
                }
            }
        }
        BindRel(pageRel.CurrentPageIndex);

    }
    #endregion
    

    #endregion
    #endregion
    #region 页面属性

    /// <summary>
    /// 邮件key,如果是新增，则不传该参数
    /// </summary>
    private int EmailKey
    {
        get
        {
            // Returns 0 until a key has been stored.
            if (ViewState["EmailKey"] == null)
            {
                return 0;
            }
            else
            {
                return Method.FixToInt(ViewState["EmailKey"]);
            }

        }
        set { ViewState["EmailKey"] = value; }
    }

    /// <summary>
    /// 邮件来源
    /// </summary>
    private int EmailFrom
    {
        get
        {
            // Reading the source before it is stored throws NoNullAllowedException, so every use
            // depends on Page_Load having saved it on the first request.
            if (ViewState["EmailFrom"] == null)
            {
                throw new System.Data.NoNullAllowedException();
            }
            return Method.FixToInt(ViewState["EmailFrom"]);
        }
        set { ViewState["EmailFrom"] = value; }
    }

    /// <summary>
    /// 邮件内容
    /// </summary>
    private string EmailBody
    {
        get
        {
            // Returns an empty string until a body has been stored.
            if (ViewState["EmailBody"] == null)
            {
                return "";
            }
            else
            {
                return ViewState["EmailBody"].ToString();
            }
        }
        set { ViewState["EmailBody"] = value; }
    }
    #endregion
}
