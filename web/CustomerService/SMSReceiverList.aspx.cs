/*
 * Shows the signed-in employee's SMS receivers in a paged grid and lets the user add receivers,
 * delete the selected ones or delete all of them. Page_Load sets the localized column headers,
 * binds page one and attaches the client-side confirm prompts only on the first request. Every
 * handler ends with BindGridView, which queries EmailBLL by employee number with the constant 2,
 * then updates the pager and the delete buttons. The delete handlers pass the same employee number
 * and constant to EmailBLL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using CRMSCommon=Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerResource;

public class CustomerService_SMSReceiverList : PageBase, System.Web.SessionState.IRequiresSessionState
{
    #region Controls
    protected KYGridView gvReceiverList;
    protected ValraLix.AspNetPager pageCustomer;
    protected KYButton btnAdd;
    protected KYButton btnDelete;
    protected KYButton btnDeleteAll;
    protected KYButton btnClose;
    protected HtmlForm form1;
    #endregion

    #region BLL
    EmailBLL emailBL = new EmailBLL();
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            initMutilLanguage();
            BindGridView(1);

            //add delete confirm info.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvReceiverList.ClientID + "','" +
                GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" +
                GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            //add deleteAll confirm info.
            btnDeleteAll.Attributes["onclick"] = "return window.confirm('" +
                GetMutillanguageForScript("COMMON_Message_DeleteAll_Confirm") + "')";
        }

        // This runs on every request, postbacks included, unlike the setup inside the IsPostBack
        // check.
        ShowModalDialog2(btnAdd, "CustomerService_SMS_Receiver", "CustomerService/SMSReceiverAdd.aspx", 863, 660, true);
    }

    #region ===私有方法===

    /// <summary>
    /// init MutilLanguage.
    /// </summary>
    private void initMutilLanguage()
    {
        //init gvReceiverList
        gvReceiverList.Columns[1].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvReceiverList.Columns[2].HeaderText = GetMutillanguage("CustomerResource_Contact");
        gvReceiverList.Columns[3].HeaderText = GetMutillanguage("SystemSetting_Mobile");
    }

    /// <summary>
    /// bind gridview.
    /// </summary>
    private void BindGridView(int pageIndex)
    {
        int totalCount = 0;
        int tel = 2;
        // totalCount comes back through out and is the full count for this user, not the row count
        // of this page.
        DataTable dt = emailBL.GetReceiverList(UIHelper.DefaultPageSize, pageIndex, this.UserInfo.EMP_EMP_NO, tel, out totalCount);
        gvReceiverList.DataSource = dt;
        gvReceiverList.DataBind();

        //paging
        pageCustomer.PageSize = UIHelper.DefaultPageSize;
        pageCustomer.CurrentPageIndex = pageIndex;
        pageCustomer.RecordCount = totalCount;
        // PageCount is read after PageSize and RecordCount are set, so the paging text reflects
        // the values assigned just above.
        pageCustomer.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageCustomer.RecordCount, pageCustomer.PageCount);

        // A null table or an empty page disables both delete buttons.
        if (dt != null && dt.Rows.Count > 0)
        {
            btnDelete.Enabled = true;
            btnDeleteAll.Enabled = true;
        }
        else
        {
            btnDelete.Enabled = false;
            btnDeleteAll.Enabled = false;
        }
    }

    #endregion

    #region 分页控件
    protected void pageCustomer_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pageCustomer.CurrentPageIndex = e.NewPageIndex;
        this.BindGridView(pageCustomer.CurrentPageIndex);

        //--Keep the Select Option in Page.
        this.ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')");
    }
    #endregion

    //refresh.
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // The grid is rebound from page one, so the user leaves whatever page they were on.
        this.BindGridView(1);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in gvReceiverList.Rows)
        {
            CheckBox chkSelect = (CheckBox)row.FindControl("chkSelect");
            HiddenField hfd_CustKey = row.FindControl("hfd_CustKey") as HiddenField;
            HiddenField hfd_ContactKey = row.FindControl("hfd_ContactKey") as HiddenField;

            // Only checked rows are deleted, one call per row, keyed by the customer and contact
            // keys held in that row's hidden fields.
            if (chkSelect.Checked)
            {
                int who = 2;
                emailBL.DeleteSingleReceiver(this.UserInfo.EMP_EMP_NO, hfd_CustKey.Value, hfd_ContactKey.Value, who);
            }
        }

        // The grid is rebound once, after all deletions, and the list returns to the first page.
        BindGridView(1);
    }

    /// <summary>
    /// 按钮事件：全部删除
    /// </summary>
    protected void btnDeleteAll_Click(object sender, EventArgs e)
    {
        int who = 2;
        // This removes every receiver for the employee, not only the rows on the current page.
        emailBL.DeleteAllReceiver(this.UserInfo.EMP_EMP_NO, who);
        BindGridView(1);
    }


}
