/*
 * Lists and edits relationships between the customer named by custkey and other customers. On
 * first load the WRITE right on the relation control decides whether Confirm and Delete are shown.
 * A selection dialog fills a hidden key and a read-only name box, and the relation types come from
 * the RELATIONSHIP_CD code list. BindGridView caches the customer authorization string in view
 * state and derives an isDelete flag from it. That flag can hide Confirm, disables the search
 * button and locks row checkboxes. Confirm adds one relation and Delete removes checked ones, each
 * logging the change against both customers. A missing customer closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities;

public partial class CustomerResource_MoreCustRelList : PageBase
{
    private CustBLL bll = new CustBLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The name box is read-only on the client, so it is filled by the selection dialog;
            // Confirm uses hdnCustKey, not this text.
            txtCustName.Attributes["readOnly"] = "readOnly";
            AuthorizationReview(ConstantEnum.UserControl.CUST_REL);

            InitMuti();

            // Confirm and Delete start from the same WRITE check; BindGridView may later hide
            // Confirm.
            btnConfirm.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_REL, ConstantEnum.Operate.WRITE);
            btnDel.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_REL, ConstantEnum.Operate.WRITE);
            UIHelper.BindCodesToDdl(ddlRelationType, "RELATIONSHIP_CD", false);
            if (Request["custkey"] != null)
            {
                // The dialog returns two values, which are mapped in order into hdnCustKey and
                // txtCustName.
                ShowModalDialogClientReturn(btnSearchCust,
                    "COMMON_LABEL_CUST_SELECT",
                    "CustomerResource/SelectCustomer_sub.aspx?SearchType=SINGLE&isUpdate=Y&isLink=Y&custKey="
                    + HttpUtility.UrlEncode(Request["custkey"].ToString()), 863, 660, "hdnCustKey|txtCustName");
                ViewState["custkey"] = Request["custkey"].ToString();
                BindGridView(ViewState["custkey"].ToString());
            }

            // The confirmation uses the cancel-relation text rather than a generic delete prompt.
            btnDel.Attributes["onclick"] = "return ShowConfirm('" + gvMoreCustReleList.ClientID + "','" + GetMutillanguageForScript("CustomerResource_CancelRelation") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

        }
    }
    private void InitMuti()
    {
        gvMoreCustReleList.Columns[2].HeaderText = GetMutillanguage("CustomerResource_Relationship");
        gvMoreCustReleList.Columns[3].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvMoreCustReleList.Columns[4].HeaderText = GetMutillanguage("CustomerResource_Contact");
        gvMoreCustReleList.Columns[5].HeaderText = GetMutillanguage("CustomerResource_ContactTel");
        gvMoreCustReleList.Columns[6].HeaderText = GetMutillanguage("CustomerResource_Country");
        gvMoreCustReleList.Columns[7].HeaderText = GetMutillanguage("CustomerResource_Province");
        gvMoreCustReleList.Columns[8].HeaderText = GetMutillanguage("CustomerResource_City");
    }

    private void BindGridView(string custkey)
    {
        // The relation list is fetched for the current employee with two empty filter arguments,
        // before the customer's existence is checked.
        DataTable myTable = bll.GetRelationList(custkey, "", "", UserInfo.EMP_EMP_NO);
        Cust cust = new Cust();
        cust = (new CustBLL()).SearchCustByKey(custkey);

        // The authorization string is computed once and cached. DataBind below fires RowDataBound,
        // which reads it, so it must be set first.
        if (ViewState["CustAuth"] == null)
        {
            string custAuth = AuthorizationForCust();
            ViewState["CustAuth"] = custAuth;
        }

        // Defaults to true; it stays true when the customer is missing, which row binding then
        // uses.
        ViewState["isDelete"] = true;

        if (cust != null)
        {
            string flg = ViewState["CustAuth"].ToString().Substring(1, 1);
            bool isDelete = CheckCustAuth(flg, Authorization.ValidateCustEsc(cust.CUST_KEY, UserInfo.EMP_EMP_NO));
            ViewState["isDelete"] = isDelete;
            // This can only hide Confirm, never show it, so a button hidden by the WRITE check or
            // an earlier bind stays hidden.
            if (btnConfirm.Visible)
            {
                btnConfirm.Visible = isDelete;
            }
            // Customer search is usable only while Confirm is shown.
            btnSearchCust.Enabled = btnConfirm.Visible;
            if (myTable != null)
            {
                this.gvMoreCustReleList.DataSource = myTable;
                gvMoreCustReleList.DataBind();
                btnDel.Enabled = UIHelper.CtrlDeleteBtnEnable(gvMoreCustReleList, "chbSelect");
            }
            else
            {
                btnDel.Enabled = false;
            }
        }
        else
        {
            // A missing customer closes the window, and the grid is not rebound.
            ExecuteClientFunction("CloseWindow()");
        }
    }
    protected void gvMoreCustReleList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox rdBox = e.Row.FindControl("chbSelect") as CheckBox;
            Label lblcustKey = e.Row.FindControl("lblCustKey") as Label;
            LinkButton lbtnCustName = e.Row.FindControl("lbtnCustName") as LinkButton;
            Label lbllRel=e.Row.FindControl("lblRel") as Label;
            int reltype = Method.FixToInt(lbllRel.Text.Trim());

            // The link is disabled when the cached authorization string does not start with "3"
            // and the row's relation label is "0"; otherwise it opens the customer info dialog in
            // view mode.
            if (ViewState["CustAuth"].ToString().Substring(0, 1) != "3" && lbllRel.Text.Trim() == "0")
            {
                lbtnCustName.Enabled = false;
            }
            else
            {
                ShowModalDialog2(lbtnCustName, "CustomerResource_CustomerInfo"
                   , "CustomerResource/EditCustInfo.aspx?op=view&HasOpen=1&custkey="
                   + lblcustKey.Text.Trim(), 928, 712);
            }
            // This cast needs BindGridView to have stored a bool under isDelete.
            rdBox.Enabled = (bool)ViewState["isDelete"];

        }
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Setting window.returnValue tells the opener that something changed.
        ExecuteClientFunction("window.returnValue = true;");
        if (ViewState["custkey"] != null)
        {
            BindGridView(ViewState["custkey"].ToString());
            ExecuteClientFunction("window.returnValue = true;");
        }
    }

    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        if (ViewState["custkey"] != null)
        {
            // If the current customer has disappeared, the window closes before anything is added.
            if ((new CustBLL()).SearchCustByKey(ViewState["custkey"].ToString()) == null)
            {
                ExecuteClientFunction("CloseWindow()");
                return;
            }
            int keyOut = 0;
            // The selected customer must still exist. An empty hdnCustKey, when nothing was
            // chosen, goes through the same lookup.
            if ((new CustBLL()).SearchCustByKey(hdnCustKey.Value) != null)
            {
                if (bll.AddRelation(ViewState["custkey"].ToString(), hdnCustKey.Value, Method.FixToInt(ddlRelationType.SelectedValue), ref keyOut))
                {
                    // On success: refresh the customer info, log ADD for both customers, rebind,
                    // and clear the selection so the next Confirm needs a new choice. A failed add
                    // shows nothing.
                    RefreshCustInfo(ViewState["custkey"].ToString());
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.RELATION_EDIT, ViewState["custkey"].ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.ADD);
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.RELATION_EDIT, hdnCustKey.Value, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.ADD);
                    BindGridView(ViewState["custkey"].ToString());
                    txtCustName.Text = "";
                    hdnCustKey.Value = "";
                }
            }
            else
            {
                DisplayClientMessageByLanKey("COMMON_Message_CustHasDelete");
                ExecuteClientFunction("CloseWindow()");
            }
        }

    }

    protected void btnDel_Click(object sender, EventArgs e)
    {
        if (ViewState["custkey"] != null)
        {
            // The current key is captured once and used for rebinding and for the first log entry
            // of each deletion.
            string _case = ViewState["custkey"].ToString();
            foreach (GridViewRow gvr in gvMoreCustReleList.Rows)
            {
                CheckBox chkSel = (CheckBox)gvr.FindControl("chbSelect");
                // The other customer's key is read from the row so the deletion can also be logged
                // against that customer.
                Label lblOppKey_1 = gvr.FindControl("lblCustKey") as Label;
                if (chkSel != null && chkSel.Checked)
                {
                    int key = Method.FixToInt(((Label)gvr.FindControl("lblCcrKey")).Text);
                    // The relation key comes from lblCcrKey; relations that no longer exist are
                    // skipped silently.
                    if (bll.ExistsRel(key))
                    {
                        // Stops at the first failed delete; relations removed before it stay
                        // removed.
                        if (!bll.DeleteRelation(key))
                        {
                            DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                            break;
                        }
                        else
                        {
                            // The customer info is refreshed and two log entries are written for
                            // each relation deleted.
                            RefreshCustInfo(ViewState["custkey"].ToString());
                            WriteBusinessLog(ConstantEnum.LogClass.RELATION_EDIT, _case, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.DELETE);
                            WriteBusinessLog(ConstantEnum.LogClass.RELATION_EDIT, lblOppKey_1.Text, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.DELETE);
                        }
                    }
                }
            }
            // Rebinds after the loop, including after a break, so the grid matches the stored
            // state.
            BindGridView(_case);
        }
    }
    protected void lbtnCustName_Click(object sender, EventArgs e)
    {
        // Marks the opener as changed, then rebinds once the customer dialog closes.
        ExecuteClientFunction("window.returnValue = true;");
        if (ViewState["custkey"] != null)
        {
            BindGridView(ViewState["custkey"].ToString());
        }
    }
}
