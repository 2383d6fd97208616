/*
 * Shows the logged-in employee's mail receivers in a paged grid and lets them be deleted either by
 * checked row or all at once. Every action ends in BindGridView: first load, page change, return
 * from the add dialog and both deletes. BindGridView fetches one page for the current employee,
 * rebinds the grid, refreshes the pager and enables the delete buttons only when the page has
 * rows.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class CustomerService_MailReceiverList : PageBase
{
    EmailBLL emailBL = new EmailBLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            initMutilLanguage();
            BindGridView(1);
            // The confirm handlers are attached only on the first load; when the script returns
            // false, the browser cancels the postback and the delete does not run.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvReceiverList.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteAll.Attributes["onclick"] = "return window.confirm('" + GetMutillanguageForScript("COMMON_Message_DeleteAll_Confirm") + "')";
        }
        // This runs on every request, postbacks included, so the add button stays wired to the
        // dialog.
        ShowModalDialog2(btnAdd, "CustomerService_Mail_Receiver", "CustomerService/MailReceiverAdd.aspx", 863, 660, true);
    }

    #region 多语言化
    private void initMutilLanguage()
    {
        // Indexes 1 to 3 must match the column order in the markup; if the columns are reordered,
        // the wrong headers are renamed.
        gvReceiverList.Columns[1].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvReceiverList.Columns[2].HeaderText = GetMutillanguage("CustomerResource_Contact");
        gvReceiverList.Columns[3].HeaderText = GetMutillanguage("CODE_DESCR_CC_METHOD_CD_4");
    }
    #endregion

    private void BindGridView(int pageIndex)
    {
        int totalCount = 0;
        int customerType = (int)UIHelper.CustomerType.CustType;

        // totalCount receives the record count across all pages, not just this page, and feeds the
        // pager.
        DataTable dt = emailBL.GetReceiverList(UIHelper.DefaultPageSize, pageIndex, UserInfo.EMP_EMP_NO, customerType, out  totalCount);
        gvReceiverList.DataSource = dt;
        gvReceiverList.DataBind();

        pageCustomer.PageSize = UIHelper.DefaultPageSize;
        pageCustomer.CurrentPageIndex = pageIndex;
        pageCustomer.RecordCount = totalCount;
        pageCustomer.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageCustomer.RecordCount, pageCustomer.PageCount);

        // A null or empty result disables both delete buttons, so they cannot be used with nothing
        // listed.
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

    protected void pageCustomer_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pageCustomer.CurrentPageIndex = e.NewPageIndex;
        BindGridView(pageCustomer.CurrentPageIndex);
        ExecuteClientFunction("keepingSelectOption('" + UIHelper.DefaultPageSize + "')");
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        BindGridView(1);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gvr in gvReceiverList.Rows)
        {
            CheckBox chkSelect = (CheckBox)gvr.FindControl("chkSelect");
            HiddenField hfd_CustKey = gvr.FindControl("hfd_CustKey") as HiddenField;
            HiddenField hfd_ContactKey = gvr.FindControl("hfd_ContactKey") as HiddenField;
            // Each checked row is deleted on its own, using the customer and contact keys held in
            // its hidden fields.
            if (chkSelect.Checked == true)
            {
                int updateBy = 1;
                emailBL.DeleteSingleReceiver(UserInfo.EMP_EMP_NO, hfd_CustKey.Value, hfd_ContactKey.Value, updateBy);
            }
        }
        // The grid returns to page 1 after deleting, whichever page was shown before.
        BindGridView(1);
    }

    protected void btnDeleteAll_Click(object sender, EventArgs e)
    {
        int updateBy = 1;
        // This deletes every receiver of the current employee, not just those on the page shown.
        emailBL.DeleteAllReceiver(UserInfo.EMP_EMP_NO,updateBy);
        BindGridView(1);
    }
}
