/*
 * Shows a customer's email addresses in a grid and lets the user pick one as the main address from
 * a dropdown. Add, view and edit open modal dialogs on CustEmailInfo.aspx. On the first request
 * the page checks rights and stores the customer key from the query string in ViewState. It then
 * fills the grid and dropdown through BindGridView. Every postback handler rebinds from that
 * ViewState key, so it must have been set on the first load. Row binding reads the New and Delete
 * button visibility to decide per-row edit and selection access.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities;

public partial class CustomerResource_CustEmailsList : PageBase
{
    protected KYGridView gvAddressList;
    protected KYlabel lblMainContact;
    protected DropDownList ddlEmails;
    protected KYButton btnConfirm;
    protected HtmlTableCell tdAction;
    protected Label lblMsg;
    protected KYButton btnNew;
    protected KYButton btnDelete;
    protected KYButton btnClose;
    protected HtmlForm form1;

    /// <summary>
    /// Shared by the handlers for listing, setting the main email and deleting.
    /// </summary>
    CustEmailsBLL ceBll = new CustEmailsBLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.CLIENT_CORRESPONDENCE_ADDRESS);
            InitMuti();
            if (null != Request["custkey"])
            {
                ViewState["custkey"] = Request["custkey"].ToString();

                //权限控制
                string gs = base.AuthorizationForCust();
                // Takes the second character of the permission string, so gs must be at least two
                // characters long. That character is combined with the customer-level check.
                Boolean IsEdit = CheckCustAuth(gs.Substring(1, 1), Authorization.ValidateCustEsc(ViewState["custkey"].ToString(), UserInfo.EMP_EMP_NO));
                // This visibility must be set before BindGridView, because
                // gvAddressList_RowDataBound reads it to enable row checkboxes and edit buttons.
                btnNew.Visible = btnDelete.Visible = IsEdit;

                // The New button passes op=1, while row links pass op=0 for the name link and op=2
                // for the edit button.
                string url = "CustomerResource/CustEmailInfo.aspx?op=" + 1 + "&custkey=" + Request["custkey"].ToString().Trim();
                PageBase.ShowModalDialog2(btnNew, "SystemSetting_Email", url, 485, 300, true);

                BindGridView(ViewState["custkey"].ToString());
                
            }
            // ShowConfirm gets the grid's client id and two localized messages; returning false
            // from onclick cancels the postback.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('" +
                ((GridView)gvAddressList).ClientID + "','" +
                this.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" +
                this.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        }
        // Wired on every request, postbacks included, because event hookups are not kept between
        // requests; without this the confirm click would not fire.
        btnConfirm.Click += new EventHandler(btnConfirm_Click);
    }

    void btnConfirm_Click(object sender, EventArgs e)
    {
        bool result = false;
        // Relies on the key saved in ViewState during the first load.
        string custkey = ViewState["custkey"].ToString();
        // Passes both the selected key and the address text shown in the dropdown.
        result = ceBll.SetMainEmail(custkey, ddlEmails.SelectedValue, ddlEmails.SelectedItem.Text, UserInfo.EMP_EMP_NO);
        if (result)
        {
            // Lets the window that opened this dialog read true as its return value.
            base.ExecuteClientFunction("window.returnValue = true;");
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CLIENT_INFO_EMIAL_MODULE, custkey, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.EDIT);
            BindGridView(custkey);
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
    }

    private void InitMuti()
    {
        ((GridView)gvAddressList).Columns[2].HeaderText = GetMutillanguage("SystemSetting_Email");
    }

    private void BindGridView(string custkey)
    {
        Cust c = new Cust();
        c = new CustBLL().SearchCustByKey(custkey);
        // If the customer can no longer be found, the window is closed and nothing is bound.
        if (c == null)
        {
            base.ExecuteClientFunction("CloseWindow2()");
            return;
        }
        List<CUST_Emails> list = ceBll.GetListArray(custkey);
        if (list != null)
        {
            ((GridView)gvAddressList).DataSource = list;
            ((GridView)gvAddressList).DataBind();
            // Delete is enabled according to the grid's chkSelect checkboxes after binding.
            btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable((GridView)gvAddressList, "chkSelect");
        }
        else
        {
            btnDelete.Enabled = false;
        }
        //绑定DropdownList
        BindDrpEmails(list);
    }

    private void BindDrpEmails(List<CUST_Emails> list)
    {
        // With no emails, confirm is disabled and the dropdown holds a single blank item with
        // width 100.
        if (list == null || list.Count <= 0)
        {
            btnConfirm.Enabled = false;
            ddlEmails.Items.Clear();
            ddlEmails.Items.Add(new ListItem("  "));
            ddlEmails.DataBind();
            ddlEmails.Style.Add("width", "100");
            return;
        }
        ddlEmails.DataSource = list;
        ddlEmails.DataTextField = "CE_EmailAddress";
        ddlEmails.DataValueField = "CE_Key";
        ddlEmails.DataBind();
        btnConfirm.Enabled = true;
    }

    protected void gvAddressList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chb = e.Row.FindControl("chkSelect") as CheckBox;
            Label lblCustCode = e.Row.FindControl("lblCustKey") as Label;
            LinkButton lbtnCustName = e.Row.FindControl("lbtnCustomerName") as LinkButton;
            Label lblKey = e.Row.FindControl("lblKey") as Label;
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;

            // The row's customer key comes from its own label, not from ViewState.
            string URL = "CustomerResource/CustEmailInfo.aspx?op=" + 0 + "&custkey=" + lblCustCode.Text.Trim() + "&CE_KEY=" + lblKey.Text.Trim();
            PageBase.ShowModalDialog2(lbtnCustName, "SystemSetting_Email", URL, 485, 300, true);

            bool IsEdit = btnNew.Visible;
            chb.Enabled = btnDelete.Visible;
            // Without edit rights the edit button gets a disabled image and no dialog.
            if (!IsEdit)
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = false;
            }
            else
            {
                URL = "CustomerResource/CustEmailInfo.aspx?op=" + 2 + "&custkey=" + lblCustCode.Text.Trim() + "&CE_KEY=" + lblKey.Text.Trim();
                PageBase.ShowModalDialog2(ibtnEdit, "SystemSetting_Email", URL, 485, 300, true);
            }
        }
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Rebinds and refreshes the parent window only when a customer key is known.
        if (ViewState["custkey"] != null)
        {
            BindGridView(ViewState["custkey"].ToString());
            //连锁UI更新
            RefreshParent();
        }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Deletes checked rows in grid order and stops at the first failure; rows already deleted
        // stay deleted, and each success is logged with its key.
        foreach (GridViewRow rowItem in ((GridView)gvAddressList).Rows)
        {
            CheckBox chkSelect = (CheckBox)rowItem.FindControl("chkSelect");
            if (chkSelect != null && chkSelect.Checked)
            {
                int key = Method.FixToInt(((Label)rowItem.FindControl("lblKey")).Text);
                bool result = ceBll.Delete(key);
                if (!result)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                    break;
                }
                else
                {
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CLIENT_INFO_EMIAL_MODULE, key.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.DELETE);
                }
            }
        }
        // Runs whether or not every delete succeeded, so the grid and dropdown match what remains.
        BindGridView(ViewState["custkey"].ToString());
        RefreshCustInfo2(ViewState["custkey"].ToString());
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        // No record is created here; this only reloads the list and refreshes customer info.
        BindGridView(ViewState["custkey"].ToString());
        RefreshCustInfo2(ViewState["custkey"].ToString());
    }

    protected void lbtnCustomerName_Click(object sender, EventArgs e)
    {
        BindGridView(ViewState["custkey"].ToString());
    }
}
