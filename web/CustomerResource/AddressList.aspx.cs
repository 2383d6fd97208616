/*
 * Shows one customer's addresses in a grid, with the customer taken from the custkey query value
 * and kept in view state. On first load it checks page authorization, sets localized column
 * headers and works out one permission flag. That flag shows or hides both the New and Delete
 * buttons. It then binds the grid, and row binding reads those button states to wire each row to
 * the address dialog in view or edit mode. Every postback handler rebinds from the view-state key.
 * Delete and New also refresh the customer info.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;

public partial class CustomerResource_AddressList : PageBase
{
    /// <summary>
    /// Shared by grid binding and row deletion, so both use the same data source.
    /// </summary>
    CustAddrBLL custAddrbll = new CustAddrBLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request; postbacks depend on the view state and control
        // state saved here.
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.CUST_REL);

            InitMuti();
            if (Request["custkey"] != null)
            {
                // The key is kept in view state so postback handlers can rebind without reading
                // the query string again.
                ViewState["custkey"] = Request["custkey"].ToString();
                string custAuth = AuthorizationForCust();
                // Combines the second character of the customer authorization string with the
                // per-customer check for the current employee. The result drives both buttons, and
                // row binding later reads the buttons' visibility instead of recomputing it.
                bool flg = CheckCustAuth(custAuth.Substring(1, 1), Authorization.ValidateCustEsc(ViewState["custkey"].ToString(), UserInfo.EMP_EMP_NO));
                btnNew.Visible = btnDelete.Visible = flg;
                // The New dialog gets the trimmed, URL-encoded customer key.
                ShowModalDialog2(btnNew, "CustomerResource_AddressInfo",
                         "CustomerResource/AddressInfo.aspx?op=new&custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 485, 300);
                // Binding must come after the button visibility is set, because RowDataBound reads
                // btnNew.Visible and btnDelete.Visible.
                BindGridView(ViewState["custkey"].ToString());
            }
            // The delete confirmation script is attached even when no custkey was supplied.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvAddressList.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        }
    }

    private void InitMuti()
    {
        // Column positions are fixed by the page markup; columns 0 and 1 keep their markup
        // headers.
        gvAddressList.Columns[2].HeaderText = GetMutillanguage("CustomerResource_AddressType");
        gvAddressList.Columns[3].HeaderText = GetMutillanguage("CustomerResource_Address");
        gvAddressList.Columns[4].HeaderText = GetMutillanguage("CustomerResource_ZipCode");
    }

    private void BindGridView(string custkey)
    {
        Cust cust = new Cust();
        cust = (new CustBLL()).SearchCustByKey(custkey);
        // If the customer no longer exists, the dialog window is closed on the client and the grid
        // is not rebound.
        if (cust == null)
        {
            ExecuteClientFunction("CloseWindow2()");
            return;
        }
        DataTable myTable = custAddrbll.GetList(custkey);
        if (myTable != null)
        {
            this.gvAddressList.DataSource = myTable;
            gvAddressList.DataBind();
            // Whether Delete is enabled is decided from the bound rows' chkSelect checkboxes.
            btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvAddressList, "chkSelect");
        }
        else
        {
            // With no table, the grid keeps its earlier binding and Delete is disabled.
            btnDelete.Enabled = false;
        }


    }

    protected void gvAddressList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkSel = e.Row.FindControl("chkSelect") as CheckBox;
            Label lblcustKey = e.Row.FindControl("lblCustKey") as Label;
            LinkButton lbtnCustomerName = e.Row.FindControl("lbtnCustomerName") as LinkButton;
            Label lbllKey = e.Row.FindControl("lblKey") as Label;
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            ShowModalDialog2(lbtnCustomerName, "CustomerResource_AddressInfo",
                "CustomerResource/AddressInfo.aspx?op=view&custkey=" + lblcustKey.Text.Trim() + "&key=" + lbllKey.Text.Trim(),
                485, 300);
            // isView is true when New is visible, i.e. when the permission flag from first load
            // was true; when false, the edit icon is greyed out and disabled.
            bool isView = btnNew.Visible;
            // Row checkboxes are usable only when the Delete button is shown.
            chkSel.Enabled = btnDelete.Visible;
            if (!isView)
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = false;
            }else
                ShowModalDialog2(ibtnEdit, "CustomerResource_AddressInfo",
                    "CustomerResource/AddressInfo.aspx?op=edit&custkey=" + lblcustKey.Text.Trim() + "&key=" + lbllKey.Text.Trim(),
                    485, 300);
        }
    }

    /// <summary>
    /// Rebinds after the edit dialog and refreshes the parent window so it shows the changed data.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        if (ViewState["custkey"] != null)
        {
            BindGridView(ViewState["custkey"].ToString());
            RefreshParent();
        }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Deletes checked rows in grid order. Rows whose address no longer exists are skipped
        // without a message. The loop stops at the first failed delete, and rows deleted before it
        // stay deleted.
        foreach (GridViewRow gvr in gvAddressList.Rows)
        {
            CheckBox chkSel = (CheckBox)gvr.FindControl("chkSelect");
            if (chkSel != null && chkSel.Checked)
            {
                int key = Method.FixToInt(((Label)gvr.FindControl("lblKey")).Text);
                if (custAddrbll.SearchCustAddrByKey(key) != null)
                {
                    if (!custAddrbll.Delete(key))
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                        break;
                    }
                    else
                    {
                        // Each successful delete is logged under the address key, not the customer
                        // key.
                        LogHelper.WriteBusinessLog(ConstantEnum.LogClass.ADDRESS_EDIT, key.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.DELETE);
                    }
                }
            }
        }
        // Rebinding happens even after a failure, so the grid shows what was actually removed.
        BindGridView(ViewState["custkey"].ToString());
        RefreshCustInfo2(ViewState["custkey"].ToString());
    }

    /// <summary>
    /// Runs after the New dialog closes, so the grid and customer info pick up the added address.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        BindGridView(ViewState["custkey"].ToString());
        RefreshCustInfo2(ViewState["custkey"].ToString());
    }

    protected void lbtnCustomerName_Click(object sender, EventArgs e)
    {
        BindGridView(ViewState["custkey"].ToString());
    }
}
