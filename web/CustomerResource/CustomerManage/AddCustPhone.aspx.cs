/*
 * Serves a pop-up form that adds, edits or displays one phone number of a customer, chosen by the
 * CustKey, Action and PhoneKey query values. On the first request Page_Load fills the drop-downs
 * through Initialize and stores CustKey, Action and PhoneKey in view state. For any action but ADD
 * it loads the stored record through LoadPhoneInfo, and ViewPhoneInfo then swaps the inputs for
 * read-only labels. btnSave_Click builds a CustPhoneData row from the inputs, inserts or updates
 * it according to the saved Action, updates the customer's active date and registers a script that
 * prompts or closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class CustomerResource_CustomerManage_AddCustPhone : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {

        // An expiry of -1 marks the response as already stale, so the browser fetches the form
        // again each time instead of reusing a cached copy.
        this.Response.Expires = -1;

        if (!IsPostBack)
        {
            // Binding runs first because LoadPhoneInfo selects drop-down items, and those items
            // must already be bound.
            Initialize();

            // Without CustKey nothing below can work, since LoadPhoneInfo and the save both read
            // it from view state.
            if (Request.QueryString["CustKey"] == null)
            {
                Response.Write("未提供客户编号参数");
                Response.End();
                return;
            }


            Customer customer = new Customer();
            int custType = customer.GetCustType(Request.QueryString["CustKey"].ToString());
            if (custType == 2)//当客户类型为个人的时候，将分机号一项隐藏掉
            {
                trExt.Visible = false;
            }
             // CustKey is kept in view state because the save postback reads it from there, not
             // from the query string.
             ViewState["CustKey"] = Request.QueryString["CustKey"];
             // Any Action other than exactly ADD or EDIT, a missing one included, falls to
             // read-only VIEW; the match is case-sensitive, so "add" opens VIEW.
             if (Request.QueryString["Action"] != null && Request.QueryString["Action"].ToString().Equals("ADD"))
             {
                 ViewState["Action"] = "ADD";
             }
             else if (Request.QueryString["Action"] != null && Request.QueryString["Action"].ToString().Equals("EDIT"))
             {
                 ViewState["Action"] = "EDIT";
                 ViewState["PhoneKey"] = Request.QueryString["PhoneKey"];
                 // Convert.ToInt32 turns a missing PhoneKey into 0, so 0 is passed on as the key.
                 LoadPhoneInfo(Convert.ToInt32(Request.QueryString["PhoneKey"]));
             }
             else
             {
                 ViewState["Action"] = "VIEW";
                 ViewPhoneInfo(Convert.ToInt32(Request.QueryString["PhoneKey"]));
             }
            // eiPhone receives the audit column names, the key column and the table name; an ADD
            // request has no PhoneKey, so its key value is an empty string.
            eiPhone.CreateBy = "CPH_CREATE_BY";
            eiPhone.CreateDate = "CPH_CREATE_DT";
            eiPhone.EditBy = "CPH_LST_MAINT_BY";
            eiPhone.EditDate = "CPH_LST_MAINT_DT";
            eiPhone.NoField = "CPH_KEY";
            eiPhone.NoFieldValue = Request.QueryString["PhoneKey"] == null ? "" : Request.QueryString["PhoneKey"].ToString();
            eiPhone.TableName = "CUST_PHONES";
            eiPhone.RowType = RowType.EditRow;
            eiPhone.LabelStyle = "width:70px;text-align: left;";
        }
        else
        {
            // On postback the code box is resynced from the selected country, so the saved country
            // and the shown code agree.
            txtCountryCode.Text = ddlCountry.SelectedValue;
        }
        // The message runs before any click handler, so an error set by btnSave_Click shows only
        // on the postback that produced it.
        lblMsg.Text = string.Empty;
    }

    /// <summary>
    /// Loads the record into the inputs first, then copies their values into labels and hides the
    /// inputs; if no row is found, the labels show the defaults left by Initialize.
    /// </summary>
    protected void ViewPhoneInfo(int phoneKey)
    {
        LoadPhoneInfo(phoneKey);
        ddlPhoneType.Visible = false;
        lblType.Text = ddlPhoneType.SelectedItem.Text;

        txtCountryCode.Visible = false;
        ddlCountry.Visible = false;
        // The label joins the item's text with its value in brackets; for example, text X with
        // value 44 gives "X(44)".
        lblCountry.Text = ddlCountry.SelectedItem.Text + "(" + ddlCountry.SelectedValue + ")";

        txtArea.Visible = false;
        lblAreaCode.Text = txtArea.Text;

        txtTelphon.Visible = false;
        lblTelephone.Text = txtTelphon.Text;

        txtPhoneExt.Visible = false;
        lblTelephoneExt.Text = txtPhoneExt.Text;

        cbAddPublic.Visible = false;

        if (cbAddPublic.Checked)
        {
            lblAddToPublic.Text = "列入公用电话簿";
        }
        else
        {
            lblAddToPublic.Text = "不列入公用电话簿";
        }

        // With btnSave hidden, VIEW mode has no way to post a save.
        btnSave.Visible = false;

        if (chbSMSService.Checked)
        {
            lblSmsService.Text = "启用短信功能";
        }
        else
        {
            lblSmsService.Text = "不启用短信功能";
        }
        chbSMSService.Visible = false;

        
    }

    /// <summary>
    /// Looks up the row by phoneKey and by the CustKey in view state, so Page_Load must store
    /// CustKey first; when no row comes back, nothing changes.
    /// </summary>
    protected void LoadPhoneInfo(int phoneKey)
    {

        CustPhone custPhone = new CustPhone();

        CustPhoneData custPhoneData = custPhone.GetModel(phoneKey, ViewState["CustKey"].ToString());

        if (custPhoneData != null && custPhoneData.Tables[0].Rows.Count > 0)
        {
            // A DropDownList allows only one selected item, so the old selection is cleared before
            // the match is marked.
            ddlPhoneType.SelectedIndex = -1;
            ListItem li = ddlPhoneType.Items.FindByValue(custPhoneData.CphTypCd.ToString());
            if (li != null)
            {
                li.Selected = true;
            }

            ddlCountry.SelectedIndex = -1;

            // If the stored country is not among the bound items, nothing is selected and
            // txtCountryCode keeps the code set by Initialize.
            li = ddlCountry.Items.FindByValue(custPhoneData.CphPhoneCntry);
            if (li != null)
            {
                li.Selected = true;
                txtCountryCode.Text = li.Value;
            }


            txtArea.Text = custPhoneData.CphPhoneAreaCd;
            txtTelphon.Text = custPhoneData.CphPhoneNo;
            txtPhoneExt.Text = custPhoneData.CphPhoneExt;
            // Only a stored 1 checks the box; any other value leaves it unchecked.
            cbAddPublic.Checked = custPhoneData.CphListingInd == 1 ? true : false;
            chbSMSService.Checked = custPhoneData.CphPhoneSmsservice == 1 ? true : false;
        }
    }

    /// <summary>
    /// bind data source to control
    /// </summary>
    protected void Initialize()
    {
        UIHelper.BindCodesToDdl(ddlPhoneType, "CUS_PHONE_TYP_CD", false);
        ddlPhoneType.SelectedIndex = 0;

        ddlCountry.DataTextField = "COUNTRY";
        ddlCountry.DataValueField = "COUNTRY_CODE";

        ddlCountry.DataSource = DictionaryHelper.GetCountryList();
        // The same DataSet is handed to GetMutillanguageDataTable before DataBind, so any change
        // it makes to the COUNTRY column is what the list shows.
        GetMutillanguageDataTable((System.Data.DataSet)ddlCountry.DataSource, "COUNTRY");
        ddlCountry.DataBind();
        ddlCountry.SelectedIndex = 0;
        txtCountryCode.Text = ddlCountry.SelectedValue;

        // Blocking keypresses stops typing in the code box, and the onchange script copies the
        // selected country into it on the client; ClientID is used because rendered ids differ
        // from server ids.
        this.txtCountryCode.Attributes["onkeypress"] = "return false;";
        this.ddlCountry.Attributes["onchange"] = string.Format("SetTelCountryValue('{0}','{1}')", ddlCountry.ClientID, this.txtCountryCode.ClientID);
    }

    protected void txtContactTel_TextChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Builds a fresh row from the form and chooses insert or update from the Action kept in view
    /// state; any exception inside the try is shown in lblMsg rather than leaving the page.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        CustPhoneData custPhoneData = new CustPhoneData();
        custPhoneData.NewRow();
        custPhoneData.CphCustKey = ViewState["CustKey"].ToString();
        // This conversion runs before the try block, so an exception here is not caught below.
        custPhoneData.CphTypCd = Convert.ToInt16(ddlPhoneType.SelectedValue);
        // Fields with no input on the form get fixed values: primary flag "0", day/night 0, and
        // the current time for the from/to times and the effective date.
        custPhoneData.CphPriInd = "0";
        custPhoneData.CphPhoneCntry = ddlCountry.SelectedValue;
        custPhoneData.CphPhoneAreaCd = txtArea.Text.Trim();
        custPhoneData.CphPhoneNo = txtTelphon.Text.Trim();
        custPhoneData.CphPhoneExt = txtPhoneExt.Text.Trim() ;
        custPhoneData.CphDayNightInd = 0;
        custPhoneData.CphPhoneFromTm = DateTime.Now;
        custPhoneData.CphPhoneToTm = DateTime.Now;
        custPhoneData.CphListingInd = cbAddPublic.Checked ? (short)1 : (short)0;
        custPhoneData.CphEffectiveDt = DateTime.Now;
        custPhoneData.CphLstMaintDt = DateTime.Now;
        custPhoneData.CphLstMaintBy = GetCurrentAgent();
        // Convert.ToByte on the checkbox stores 1 when it is checked and 0 when it is not, the
        // same values LoadPhoneInfo reads back.
        custPhoneData.CphPhoneSmsservice = Convert.ToByte(this.chbSMSService.Checked);
        
        CustPhone cp = new CustPhone();
        Customer customer = new Customer();
        try
        {
            if (ViewState["Action"].ToString().Equals("ADD"))
            {
                // Creator fields are filled only on the insert path.
                custPhoneData.CphCreateBy = GetCurrentAgent();
                custPhoneData.CphCreateDt = DateTime.Now;
                cp.Add(custPhoneData);
                // The active date changes only after Add returns; if Add throws, the catch shows
                // the message and this line is skipped.
                customer.UpdateCustActiveDate(ViewState["CustKey"].ToString(), DateTime.Now);

                // After an add the user is asked whether to continue: declining closes the window,
                // and accepting keeps it open with the form emptied by Clear.
                System.Text.StringBuilder sb = new System.Text.StringBuilder("<script> if(!confirm('新增客户联系电话成功,是否继续?')) window.close();</script>");
                // The key check keeps the same startup script from being registered twice in one
                // request.
                if (!this.ClientScript.IsStartupScriptRegistered("ConfirmContinueKey"))
                {
                    this.ClientScript.RegisterStartupScript(typeof(string), ("ConfirmContinueKey"), sb.ToString());
                }
                Clear();
            }
            else if (ViewState["Action"].ToString().Equals("EDIT"))
            {
                // The update targets the PhoneKey stored on the first request, not a value from
                // the form.
                custPhoneData.CphKey = Convert.ToInt32(ViewState["PhoneKey"]);
                cp.Update(custPhoneData);
                customer.UpdateCustActiveDate(ViewState["CustKey"].ToString(), DateTime.Now);

                // After an edit the script shows an alert and closes the window.
                System.Text.StringBuilder sb = new System.Text.StringBuilder("<script> alert('修改客户联系电话成功'); window.close();</script>");
                if (!this.ClientScript.IsStartupScriptRegistered("ConfirmContinueKey"))
                {
                    this.ClientScript.RegisterStartupScript(typeof(string), ("ConfirmContinueKey"), sb.ToString());
                }
            }
        }
        catch (Exception ex)
        {
            // Errors show as red text until the next request, when Page_Load clears lblMsg.
            lblMsg.Text = ex.Message;
            lblMsg.ForeColor = System.Drawing.Color.Red;
        }
    }

    /// <summary>
    /// Resets the inputs to their state after Initialize so another phone can be entered after an
    /// add, and resyncs the code box from the first country.
    /// </summary>
    protected void Clear()
    {
        ddlPhoneType.SelectedIndex = 0;
        ddlCountry.SelectedIndex = 0;
        txtCountryCode.Text = ddlCountry.SelectedValue;
        txtArea.Text = string.Empty;
        txtTelphon.Text = string.Empty;
        txtPhoneExt.Text = string.Empty;
        cbAddPublic.Checked = false;
    }

    protected string GetCurrentAgent()
    {
        // Falls back to "Admin" when there is no user info or its EmployeeID is null or empty.
        return base.UserInfo == null || string.IsNullOrEmpty(base.UserInfo.EmployeeID) ? "Admin" : base.UserInfo.EmployeeID;
    }

}
