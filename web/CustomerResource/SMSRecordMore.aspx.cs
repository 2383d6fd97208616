/*
 * Lists, one page at a time, the SMS records of the customer named by the custkey query parameter,
 * with view, edit and delete actions. Edit and delete rights are read once on first load and kept
 * in ViewState through UpdateAuth and DeleteAuth, which decide per row whether edit and select
 * controls work. Every request first collects the checked keys into DeleteList and then rebinds
 * page 1, so btnDelete_Click acts on the keys read before that rebind. After every bind,
 * BindRecipition adds contact links and phone labels to each row.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;
using System.Collections.Generic;
using Entities = Lorrolio.CRMS.Entities;

public partial class CustomerResource_SMSRecordMore : PageBase
{
    /// <summary>
    /// 修改权限
    /// </summary>
    public bool UpdateAuth
    {
        // An unset ViewState entry reads as false, so the right counts as missing until
        // AuthenticateUser stores it.
        get
        {
            if (ViewState["UpdateAuth"] == null)
            {
                return false;
            }
            else
            {
                return (bool)ViewState["UpdateAuth"];
            }
        }
        set
        {
            ViewState["UpdateAuth"] = value;
        }
    }
    /// <summary>
    /// 删除权限
    /// </summary>
    public bool DeleteAuth
    {
        // Same pattern as UpdateAuth: false until AuthenticateUser stores the delete right.
        get
        {
            if (ViewState["DeleteAuth"] == null)
            {
                return false;
            }
            else
            {
                return (bool)ViewState["DeleteAuth"];
            }
        }
        set
        {
            ViewState["DeleteAuth"] = value;
        }
    }

    private SMSRecordBL smsBl = new SMSRecordBL();
    private CustContactManBLL ccmBLL = new CustContactManBLL();
    /// <summary>
    /// Rebuilt on every request from the checked rows as posted back; btnDelete_Click deletes
    /// exactly these keys.
    /// </summary>
    private List<int> DeleteList;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthenticateUser();
            InitMutilLanguage();
        }

        // The checkboxes must be read before BindGV rebinds the grid, because the rebind replaces
        // the rows and their checked state. Handlers then rebind again with their own page.
        GetDeleteList();
        BindGV(1);
    }

    /// <summary>
    /// 名称：btSearch_Click
    /// 功能：搜索按钮单击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        BindGV(1);
    }
    /// <summary>
    /// Rebinds page 1; the edit dialog itself is wired to this button in gvSMSList_RowDataBound.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        BindGV(1);
    }
    protected void lbtnSMSContent_Click(object sender, EventArgs e)
    {
        BindGV(1);
    }
    protected void btnViewContact_Click(object sender, EventArgs e)
    {
        BindGV(1);
    }
    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Stores the new index on the pager, then binds that page.
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGV(pager.CurrentPageIndex);
    }

    /// <summary>
    /// 删除
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Each key is deleted and logged one at a time. An empty list deletes nothing but still
        // rebinds and sets the return value.
        foreach (int key in DeleteList)
        {
            smsBl.Delete(key);
            LogHelper.WriteBusinessLog(Entities.ConstantEnum.LogClass.SMSRecord, key.ToString(), UserInfo.EMP_EMP_NO, Entities.ConstantEnum.LogEditType.Delete);
        }
        BindGV(1);
        // Passes true as the dialog result to the window that opened this page.
        ExecuteClientFunction("window.returnValue = true;");

    }

    protected void gvSMSList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox cb = (CheckBox)e.Row.FindControl("chkSelect");
            ImageButton ibtnEdit = (ImageButton)e.Row.FindControl("ibtnEdit");
            //查看短信详情
            LinkButton lbtnSMSContent = e.Row.FindControl("lbtnSMSContent") as LinkButton;
            HiddenField hfSMSKey = e.Row.FindControl("hfSMSKey") as HiddenField;
            HiddenField hfCCMKey = e.Row.FindControl("hfCcmKey") as HiddenField;
            HiddenField hfCustKey = e.Row.FindControl("hfCustKey") as HiddenField;

            
            // The tooltip carries the same text as the link.
            lbtnSMSContent.ToolTip = lbtnSMSContent.Text;

            // The view dialog is open to every row; the edit dialog only to users with edit
            // rights, and others see a disabled grey icon.
            ShowModalDialog2(lbtnSMSContent, "COMMON_LABLE_SMSRECORD", "CustomerResource/SMSRecordInfo.aspx?op=" + ((int)Entities.ConstantEnum.DataConnectionAction.View).ToString() + "&smsKey=" + hfSMSKey.Value, 494, 354, true);
            if (UpdateAuth)
            {
                ShowModalDialog2(ibtnEdit, "COMMON_LABLE_SMSRECORD", "CustomerResource/SMSRecordInfo.aspx?op=" + ((int)Entities.ConstantEnum.DataConnectionAction.Edit).ToString() + "&smsKey=" + hfSMSKey.Value, 494, 354, true);
            }
            else
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = false;
            }
            if (cb != null)
            {
                // Rows can be selected only with delete rights; AuthenticateUser also hides
                // btnDelete for users without them.
                cb.Enabled = DeleteAuth;

            }

        }
    }
    /// <summary>
    /// 名称：InitMutilLanguage
    /// 功能：初始化语言
    /// </summary>
    private void InitMutilLanguage()
    {
        // These column indexes must match the column order in the grid markup.
        gvSMSList.Columns[2].HeaderText = GetMutillanguage("SystemSetting_SMSContent");
        gvSMSList.Columns[3].HeaderText = GetMutillanguage("SystemSetting_SMSRecipient");
        gvSMSList.Columns[4].HeaderText = GetMutillanguage("SystemSetting_Sender");
        gvSMSList.Columns[5].HeaderText = GetMutillanguage("SystemSetting_SendDateTime");
        gvSMSList.Columns[6].HeaderText = GetMutillanguage("SMS_SendStatus");
    }

    private void AuthenticateUser()
    {
        Entities.ConstantEnum.UserControl uc = Entities.ConstantEnum.UserControl.SMSRecord;

        AuthorizationReview(uc);
        UpdateAuth = Authorization.Validate(UserInfo.USER_ID, uc,
            Entities.ConstantEnum.Operate.Edit);
        DeleteAuth = Authorization.Validate(UserInfo.USER_ID, uc,
            Entities.ConstantEnum.Operate.Delete);
        // Confirm texts are escaped for script because they are placed inside quoted JavaScript
        // arguments.
        btnDelete.Attributes["onclick"] = "return ShowConfirm('gvSMSList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

        btnDelete.Visible = DeleteAuth;
    }

    /// <summary>
    /// 取得要删除的行
    /// </summary>
    private void GetDeleteList()
    {
        // A new list each request, so keys checked on an earlier postback are never carried over.
        DeleteList = new List<int>();
        foreach (GridViewRow row in gvSMSList.Rows)
        {
            HiddenField hfKey = row.FindControl("hfSMSKey") as HiddenField;
            CheckBox cb = (CheckBox)row.FindControl("chkSelect");
            if (hfKey != null && cb != null && cb.Checked)
            {
                DeleteList.Add(Method.FixToInt(hfKey.Value));
            }
        }
    }

    /// <summary>
    /// 名称：BindGV
    /// 功能：GridView数据绑定
    /// </summary>
    /// <param name="index">页码</param>
    private void BindGV(int index)
    {
        int count = 0;
        string strif = GetConditions();

        // Returns one page of rows for the given page size and index, and sets count to the total
        // number of matching rows, which feeds the pager.
        DataTable dt = smsBl.GetSMSTable(UIHelper.DefaultPageSize, index, "", strif, out count);
        gvSMSList.DataSource = dt;
        gvSMSList.DataBind();
        // Must follow DataBind, since it adds controls to the rows just created.
        BindRecipition();
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvSMSList, "chkSelect");

        this.pager.PageSize = UIHelper.DefaultPageSize;
        this.gvSMSList.PageSize = this.pager.PageSize;
        this.pager.CurrentPageIndex = index;
        this.pager.RecordCount = count;
        // The paging text gets the total record count and the page count the pager derives from
        // it.
        this.pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), this.pager.RecordCount, this.pager.PageCount);

    }

    /// <summary>
    /// 获取查询条件
    /// </summary>
    private string GetConditions()
    {
        StringBuilder sbIf = new StringBuilder();
        // The only filter is the customer key. A missing parameter becomes an empty key, and
        // single quotes are doubled so the value stays inside the N'...' literal; for example,
        // O'Neil becomes O''Neil.
        sbIf.AppendFormat("AND sr.SMS_CUST_KEY = N'{0}' ", (Request["custkey"] ?? string.Empty).Replace("'", "''"));

        return sbIf.ToString();
    }

    /// <summary>
    /// 绑定收件人信息
    /// </summary>
    private void BindRecipition()
    {
        // These controls are not kept across postbacks, so they are rebuilt after every bind.
        foreach (GridViewRow row in gvSMSList.Rows)
        {
            HiddenField hfCcmKey = row.FindControl("hfCcmKey") as HiddenField;
            HiddenField hfPhone = row.FindControl("hfPhone") as HiddenField;

            // When no contact is found, the cell gets only the phone label.
            CustContactMan ccm = ccmBLL.GetCustContactManByKey(hfCcmKey.Value);
            if (ccm != null)
            {
                LinkButton lb = new LinkButton();
                // The row index keeps the control IDs unique within the grid.
                lb.ID = "lbtnCCMName_" + row.RowIndex.ToString();
                lb.Text = HttpUtility.HtmlEncode(ccm.CCM_NAME);
                // Clicking rebinds page 1 through btnViewContact_Click; a contact without a
                // customer key has its link hidden below.
                lb.Click += new EventHandler(btnViewContact_Click);
                row.Cells[3].Controls.Add(lb);
                if (!string.IsNullOrEmpty(ccm.CCM_CUST_KEY))
                    ShowModalDialog2(lb, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + ccm.CCM_CUST_KEY + "&key=" + ccm.CCM_KEY, PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
                else
                    lb.Visible = false;
            }

            Label lbl = new Label();
            lbl.ID = "lblCCMName_" + row.RowIndex.ToString();
            // The phone value is HTML-encoded and wrapped in encoded angle brackets, so 555 shows
            // as <555>.
            lbl.Text = "&lt;" + HttpUtility.HtmlEncode(hfPhone.Value) + "&gt;";
            row.Cells[3].Controls.Add(lbl);
        }
    }
}
