/*
 * Builds an ASP.NET page for creating, editing or viewing one contact appointment that ties a
 * customer, a contact person, a salesperson and an opportunity together. Page_Load branches on the
 * "op" query value: "view" and "edit" load the stored record through initCommonControl, and any
 * other value prepares a blank form that RefKey (an opportunity) or custKey (a customer) can
 * prefill. Picking a customer or salesperson rebinds the opportunity list through ChangeSales and
 * ddlOpporBind. btnSave_Click checks the input, creates an opportunity when none is chosen, adds
 * or updates the appointment, locks the form and calls ChangeStatus on the opportunity. The Model
 * field is shared state: initCommonControl and btnSave_Click fill it, and ddlOpporBind and
 * SetEditEnable read it, so those two depend on it being set earlier in the same request.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Collections.Generic;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

public partial class SalesBehavior_AppointmentInfo : PageBase
{
    AppointmentBL AppointBL = new AppointmentBL();
    /// <summary>
    /// A fresh instance is created for every request. It holds loaded data only after
    /// initCommonControl or btnSave_Click has run in that request.
    /// </summary>
    AppointmentData Model = new AppointmentData();
    OpportunityBL OBL = new OpportunityBL();

    /// <summary>
    /// Filters the table in place, then binds it. Rows with SRF_STATUS 0 are kept. A row with any
    /// other status is kept only when its key equals Model.SA_SRF_KEY, so a loaded appointment
    /// still shows its own opportunity. Example: rows A(0), B(2), C(1) with Model.SA_SRF_KEY "C"
    /// leave A and C.
    /// </summary>
    private void ddlOpporBind(DataTable dataSource, String value)
    {
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            Int32 count = dataSource.Rows.Count;
            // The index advances only when a row is kept. Remove shifts the later rows down one
            // place, so the next row now sits at the same index, and count is lowered to match.
            for (int i = 0; i < count; )
            {
                String key = dataSource.Rows[i]["SRF_KEY"].ToString();
                // A status value that is not an integer string, such as an empty cell, makes
                // int.Parse throw here.
                Int32 status = int.Parse(dataSource.Rows[i]["SRF_STATUS"].ToString());
                if (status != 0)
                {
                    if (Model == null || String.IsNullOrEmpty(Model.SA_SRF_KEY))
                    {
                        dataSource.Rows.Remove(dataSource.Rows[i]);
                        count--;
                        continue;
                    }
                    else if (key != Model.SA_SRF_KEY)
                    {
                        dataSource.Rows.Remove(dataSource.Rows[i]);
                        count--;
                        continue;
                    }
                }
                i++;
            }
        }
        // When no rows are left, the free-text box replaces the dropdown. btnSave_Click then reads
        // the empty selection as a request to create a new opportunity from txtOppor.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            ddlOppor.DataSource = dataSource;
            ddlOppor.DataTextField = "SRF_SUBJECT";
            ddlOppor.DataValueField = "SRF_KEY";
            ddlOppor.DataBind();
            ddlOpporValue(value);
            ddlOppor.Visible = true;
            txtOppor.Visible = false;

        }
        else
        {
            ddlOppor.Items.Clear();
            ddlOppor.Visible = false;
            txtOppor.Visible = true;
        }
    }
    /// <summary>
    /// Marks every item whose value equals the given key. An empty key selects nothing, so the list
    /// keeps its default first item.
    /// </summary>
    private void ddlOpporValue(String value)
    {

        foreach (ListItem item in ddlOppor.Items)
        {
            if (item.Value == value)
            {
                item.Selected = true;
            }
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request. Postbacks rely on view state and the click
        // handlers below.
        if (!this.IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.AppointmentInfo);
            // Clears the flag that btnSave_Click checks before doing anything.
            this.ViewState.Remove("hasSave");
            if (Request["op"] == "new")
            {
                // The save button follows the user's permission for the requested operation, new
                // or edit.
                btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.AppointmentInfo, ConstantEnum.Operate.New);
            }
            if (Request["op"] == "edit")
            {
                btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.AppointmentInfo, ConstantEnum.Operate.Edit);
            }
            // Opens the customer picker. btnSearchCust_Click later reads the Cust it leaves in
            // Session["SearchCust"].
            ShowModalDialog2(btnSearchCust, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=single&&isUpdate=y", 863, 660, true);
            UIHelper.BindCodesToDdl(ddlTatchType, "SL_LEAD_TYPE_CD", false);
            if (Request["op"] == "view")
            {
                // initCommonControl fills Model and the controls. When it returns false, it has
                // already shown a message and closed the window. A missing "key" parameter makes
                // Trim throw.
                if (!initCommonControl(Request["key"].Trim()))
                {
                    return;
                }
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                // Disables every control and then re-enables only close, so the view mode is
                // read-only.
                UIHelper.ChangeControlsEnable(this, false);
                btnClose.Enabled = true;
                txtPlanTime.Enabled = false;
                btnSave.Visible = false;
                btnSearchCust.Attributes.Clear();
                btnSearchCust.Enabled = false;
                ibtnOpporNew.Enabled = false;
                // Runs after initCommonControl because SetEditEnable reads Model.SA_SRF_KEY.
                SetEditEnable(Request["key"]);
                btnEdit.NavigateUrl = "~/SalesBehavior/AppointmentInfo.aspx?op=edit&key=" + Request["key"];
            }
            else if (Request["op"] == "edit")
            {
                if (!initCommonControl(Request["key"].Trim()))
                {
                    return;
                }
                btnEdit.NavigateUrl = "~/SalesBehavior/AppointmentInfo.aspx?op=edit&key=" + Request["key"];
                btnNewVisit.Visible = false;
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);

            }
            else
            {
                // Default dialog URL for a new opportunity with no customer or salesperson. The
                // RefKey or custKey branches below replace it once a customer is known.
                ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=&saleskey=", 630, 390, true);
                btnNewVisit.Visible = false;
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
                if (Request["RefKey"] != null)
                {
                    string key = Request["RefKey"].Trim();
                    OpportunityData opportunity = OBL.GetModel(key);
                    // An opportunity prefills the form only while its status is 0.
                    if (opportunity != null && opportunity.SRF_STATUS == 0)
                    {
                        Lorrolio.CRMS.Entities.CustomerResource.Cust c = new Lorrolio.CRMS.Entities.CustomerResource.Cust();
                        Lorrolio.CRMS.BLL.CustomerResource.CustBLL custBll = new Lorrolio.CRMS.BLL.CustomerResource.CustBLL();
                        c = custBll.SearchCustByKey(opportunity.SRF_CUST_KEY);
                        CID.Value = opportunity.SRF_CUST_KEY;
                        txtCustName.Text = c.CUS_NM_LINE;
                        txtAddress.Text = c.CUS_ADDRESS_DETAILS;
                        DllContact(CID.Value.Trim());
                        // Overwrites the phone number that DllContact picked with the customer's
                        // own contact phone.
                        txtTel.Text = c.ContactMan.CCM_TEL;
                        UIHelper.BindSalesToDdl(ddlSales, c.CUST_KEY);
                        String emp_no = opportunity.SRF_EMP_NO;
                        DataTable opportunities = OBL.GetOpperBySales(opportunity.SRF_CUST_KEY, opportunity.SRF_EMP_NO);
                        // The RefKey opportunity has status 0, so it survives the filter and
                        // ddlOpporValue selects it.
                        ddlOpporBind(opportunities, key);
                        ListItem salesItem = ddlSales.Items.FindByValue(emp_no);
                        if (salesItem != null)
                        {
                            salesItem.Selected = true;
                        }
                        ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + opportunity.SRF_CUST_KEY + "&saleskey=" + opportunity.SRF_EMP_NO, 630, 390, true);
                    }
                }
                // Can run after the RefKey branch and overwrite its values. Here the salesperson
                // defaults to the logged-in employee, and ChangeSales loads that employee's
                // opportunities for the customer.
                if (Request["custKey"] != null)
                {
                    Lorrolio.CRMS.Entities.CustomerResource.Cust c = new Lorrolio.CRMS.Entities.CustomerResource.Cust();
                    Lorrolio.CRMS.BLL.CustomerResource.CustBLL bl = new Lorrolio.CRMS.BLL.CustomerResource.CustBLL();
                    c = bl.SearchCustByKey(Request["custKey"]);
                    CID.Value = Request["custKey"];
                    txtCustName.Text = c.CUS_NM_LINE;
                    txtAddress.Text = c.CUS_ADDRESS_DETAILS;
                    DllContact(CID.Value.Trim());
                    txtTel.Text = c.ContactMan.CCM_TEL;
                    UIHelper.BindSalesToDdl(ddlSales, c.CUST_KEY);
                    ListItem salesItem = ddlSales.Items.FindByValue(UserInfo.EMP_EMP_NO);
                    if (salesItem != null)
                    {
                        salesItem.Selected = true;
                    }
                    ChangeSales();
                    ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + CID.Value + "&saleskey=" + UserInfo.EMP_EMP_NO, 630, 390, true);
                }
            }
            ddlContact.Attributes.Add("onchange", "ddlContactChange(this)");
            // Lists the control IDs that the autocomplete on txtCustName fills once a customer is
            // chosen on the client.
            String fillParentControls = "'txtCustName','ddlContact','CID','ddlSales','chanceid','ddlOppor','txtTel','contactkey','txtAddress'";
            AutoCompleteAsyn.SetAttribute(txtCustName, CID.ID.ToString(), rvfCustName.ID.ToString(), ConstantEnum.UserControl.AppointmentInfo, "GetCustName", "CheckCustData", fillParentControls);
            // Phone and address come from the chosen contact and customer, so the browser shows
            // them read-only.
            txtTel.Attributes["readOnly"] = "readOnly";
            txtAddress.Attributes["readOnly"] = "readOnly";
        }
    }
    /// <summary>
    /// Loads the appointment by key and copies it into the controls. Returns false after showing
    /// the deleted message and closing the window when no record exists.
    /// </summary>
    private Boolean initCommonControl(String SA_key)
    {
        Model = new AppointmentData();
        Model = AppointBL.GetModel(SA_key);
        if (Model != null)
        {
            Lorrolio.CRMS.Entities.CustomerResource.Cust c = new Lorrolio.CRMS.Entities.CustomerResource.Cust();
            Lorrolio.CRMS.BLL.CustomerResource.CustBLL bl = new Lorrolio.CRMS.BLL.CustomerResource.CustBLL();
            OpportunityBL opportunityBll = new OpportunityBL();
            c = bl.SearchCustByKey(Model.SA_CUST_KEY);
            OpportunityData srf = new OpportunityData();
            srf = opportunityBll.GetModel(Model.SA_SRF_KEY);
            // New visits can be started from an appointment only while its opportunity has status
            // 0, and only for users with the new right on visit plans.
            if (srf.SRF_STATUS == 0)
            {
                btnNewVisit.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TrackContactPlanInfo, ConstantEnum.Operate.New);
                ShowModalDialog2(btnNewVisit, "SMENUFUNC_MENUTEXT_10003_4", "SalesBehavior/Track_ContactInfo.aspx?op=new&RefKey=" + Model.SA_SRF_KEY, 620, 410, true);
            }
            else
            {
                btnNewVisit.Visible = false;
            }

            CustContactManBLL ccm_bl = new CustContactManBLL();
            CustContactMan ccm_model = new CustContactMan();
            ccm_model = ccm_bl.GetCustContactManByKey(Model.SA_CCM_KEY);

            // Binds the contacts before ddlContact.SelectedValue is set, because binding replaces
            // the items. The phone that DllContact sets is then overwritten from the stored
            // contact.
            DllContact(Model.SA_CUST_KEY);
            txtCustName.Text = Model.CUS_NM_LINE == null ? "" : Model.CUS_NM_LINE;
            // The opportunity list is limited to the customer and the salesperson who owns the
            // linked opportunity. ddlOpporBind keeps the linked one even if its status is no
            // longer 0.
            DataTable dsOppor = opportunityBll.GetOpperBySales(c.CUST_KEY, srf.SRF_EMP_NO);
            ddlOpporBind(dsOppor, Model.SA_SRF_KEY);
            ddlContact.SelectedValue = Model.SA_CCM_KEY == null ? "" : Model.SA_CCM_KEY;
            txtTel.Text = ccm_model == null ? "" : ccm_model.CCM_TEL;
            txtAddress.Text = c == null ? "" : c.CUS_ADDRESS_DETAILS;
            // A contact type of 0 maps to the empty dropdown entry.
            ddlTatchType.SelectedValue = Method.FixToInt(Model.SA_CONTACT_TYPE) == 0 ? "" : Model.SA_CONTACT_TYPE.ToString();
            txtSubject.Text = Model.SA_CONTACT_TITLE == null ? "" : Model.SA_CONTACT_TITLE;
            txtContent.Text = Model.SA_CONTACT_CONTENT == null ? "" : Model.SA_CONTACT_CONTENT;
            cbAddTits.Checked = Model.SA_REMIND_FG == false ? false : Model.SA_REMIND_FG;
            chstatus.Checked = Model.SA_STATUS;
            CID.Value = Model.SA_CUST_KEY == null ? "" : Model.SA_CUST_KEY;

            // Formats the date as the current culture's short date, followed by 24-hour hours and
            // minutes, in one text box.
            string datestr = "{0:d} {0:HH:mm}";
            txtPlanTime.Text = string.Format(datestr, Model.SA_CONTACT_DT);
            

            UIHelper.BindSalesToDdl(ddlSales, Model.SA_CUST_KEY);
            // Edit mode shows the salesperson dropdown preset to the opportunity's owner when that
            // owner is in the list. View mode shows the owner's name as text.
            if (Request["op"] != "view")
            {
                if (ddlSales.Items.FindByValue(srf.SRF_EMP_NO) != null)
                {
                    ddlSales.SelectedValue = srf.SRF_EMP_NO;
                }

                ddlSales.Visible = true;
            }
            else
            {
                ddlSales.Visible = false;
                txtsale.Visible = true;
                txtsale.Text = srf.EMP_NAME;
            }
            if (Request["op"] == "edit")
            {
                // Only edit mode sets the new-opportunity dialog with this customer and
                // salesperson. View mode leaves the button disabled.
                ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + Model.SA_CUST_KEY + "&saleskey=" + srf.SRF_EMP_NO, 630, 390, true);
            }
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
        return true;
    }

    protected void btnSave_Click(Object sender, EventArgs e)
    {
        try
        {
            // Stops repeated saves once the page state carries hasSave as "1".
            if (this.ViewState["hasSave"]!=null && this.ViewState["hasSave"].ToString() == "1")
            {
                return;
            }
            // Any empty required field stops the save, and Validate lets the page's validators
            // show their messages.
            if (CID.Value.Trim() == "" || String.IsNullOrEmpty(txtCustName.Text.Trim()) || String.IsNullOrEmpty(ddlSales.SelectedValue) || String.IsNullOrEmpty(txtPlanTime.Text.Trim()) || String.IsNullOrEmpty(txtSubject.Text.Trim()))
            {
                this.Page.Validate();
                return;
            }
            // The customer may have been deleted since the form loaded, so its key is checked
            // again before anything is written.
            if (new CustBLL().SearchCustByKey(CID.Value.Trim()) == null)
            {
                DisplayClientMessageByLanKey("COMMON_Message_CustHasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }
            OpportunityBL bl = new OpportunityBL();
            Model = new AppointmentData();
            string subject = "";
            // No opportunity is selected, so one is created from the typed subject with a new key.
            // The subject is passed by ref, so the text shown below is whatever AutoCreateREFERRL
            // leaves in it.
            if (String.IsNullOrEmpty(ddlOppor.SelectedValue))
            {
                string opperKey = IDGenerator.GetID(ConstantEnum.AutoIDType.Referrals);
                subject = txtOppor.Text.Trim();
                bl.AutoCreateREFERRL(CID.Value, opperKey, subject, 1, ref subject, UserInfo.EMP_EMP_NO, ddlSales.SelectedValue);
                WriteBusinessLog(ConstantEnum.LogClass.MTBL_SL_REFERRALS_USE_INTO, opperKey, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.insert);
                // Replaces the list with the new opportunity alone, so ddlOppor.SelectedValue
                // later yields the new key.
                ddlOppor.Items.Clear();
                ListItem item = new ListItem();
                item.Value = opperKey;
                item.Text = subject;
                ddlOppor.Items.Add(item);
                ddlOppor.Visible = true;
                txtOppor.Visible = false;
            }
            else
            {
                OpportunityData Opdata = bl.GetModel(ddlOppor.SelectedValue);
                // An opportunity that was deleted or moved away from status 0 since loading
                // cancels the save and closes the window.
                if (Opdata == null || Opdata.SRF_STATUS != 0)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                    ExecuteClientFunction("CloseWindow()");
                    return;
                }
            }
            Model = new AppointmentData();
            Model.SA_EMP_NO = ddlSales.SelectedValue;
            Model.SA_CUST_KEY = CID.Value.Trim();
            // The contact key comes from the hidden field that DllContact or the client-side
            // ddlContactChange script fills.
            Model.SA_CCM_KEY = contactkey.Value.Trim();
            Model.SA_SRF_KEY = ddlOppor.SelectedValue;
            Model.SA_CONTACT_DT = Method.FixToDateTime(txtPlanTime.Text);
            Model.SA_CONTACT_TYPE = Method.FixToInt(ddlTatchType.SelectedValue);
            Model.SA_CONTACT_TITLE = txtSubject.Text.Trim();
            Model.SA_CONTACT_CONTENT = txtContent.Text.Trim();
            Model.SA_REMIND_FG = cbAddTits.Checked;
            Model.SA_CREATE_BY = UserInfo.EMP_EMP_NO;
            // The creation fields are set in both modes. Whether Update stores them is up to
            // AppointBL.
            Model.SA_CREATE_DT = DateTime.Now;
            Model.SA_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            Model.SA_LST_MAINT_DT = DateTime.Now;
            Model.SA_STATUS = chstatus.Checked;
            // A missing "op" parameter makes ToLower throw. The catch below only logs it.
            if (Request.QueryString["op"].ToLower() == "new")
            {
                // A new appointment gets a generated key. The form is then locked, and the edit
                // link points to that key.
                Model.SA_KEY = IDGenerator.GetID(ConstantEnum.AutoIDType.OpporContactPlan);
                AppointBL.Add(Model);
                MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");
                WriteBusinessLog(ConstantEnum.LogClass.MTBL_SL_APPOINTMENT_INFO, Model.SA_KEY, ConstantEnum.LogEditType.insert);
                btnNewVisit.Visible = true;
                btnSave.Enabled = false;
                SetEditEnable(Model.SA_KEY);
                btnEdit.NavigateUrl = "~/SalesBehavior/AppointmentInfo.aspx?op=edit&key=" + Model.SA_KEY;
                UIHelper.ChangeControlsEnable(this, false);

            }
            else
            {
                // Rechecks the stored appointment before updating it. The save stops if the
                // appointment is gone or its opportunity has left status 0.
                if (!CheckRecord())
                {
                    return;
                }
                Model.SA_KEY = Request.QueryString["key"].Trim();
                AppointBL.Update(Model);
                MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");
                btnSave.Enabled = false;
                WriteBusinessLog(ConstantEnum.LogClass.MTBL_SL_APPOINTMENT_INFO, Model.SA_KEY, ConstantEnum.LogEditType.update);
                SetEditEnable(Model.SA_KEY);
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                btnClose.Visible = true;
                UIHelper.ChangeControlsEnable(this, false);
            }
            // Runs in both modes, on the opportunity that is selected after the steps above.
            bl.ChangeStatus(ddlOppor.SelectedValue);
            ShowModalDialog2(btnNewVisit, "SMENUFUNC_MENUTEXT_10003_4", "SalesBehavior/Track_ContactInfo.aspx?op=new&RefKey=" + Model.SA_SRF_KEY, 650, 410, true);
            btnNewVisit.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TrackContactPlanInfo, ConstantEnum.Operate.New);
            btnSearchCust.Enabled = false;
            txtPlanTime.Enabled = false;
            CloseConfirm(btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message", false);
            // Sets the dialog's return value so the opening window can tell that a save happened.
            ExecuteClientFunction("window.returnValue=true");
            CustBLL cbl = new CustBLL();
            // Saving an appointment counts as activity on the customer, so its active date is set
            // to now.
            cbl.UpdateActiveDT(DateTime.Now, Model.SA_CUST_KEY);
            btnNewVisit.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TrackContactPlanInfo, ConstantEnum.Operate.New);
       

        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
        }
    }
    /// <summary>
    /// Returns the raw contact table for a customer, the same data that DllContact binds.
    /// </summary>
    public DataTable DllCon(string CCM_CUST_KEY)
    {
        return AppointBL.ContactList(CCM_CUST_KEY);
    }
    /// <summary>
    /// Binds the customer's contacts and resets the phone and the hidden contact key. The key
    /// defaults to the first row. The phone comes from the only row, or else from the first row
    /// whose CCM_CHIEFLY_FG is true, and that row is also selected.
    /// </summary>
    private void DllContact(string CCM_CUST_KEY)
    {
        try
        {
            DataTable dt = AppointBL.ContactList(CCM_CUST_KEY);
            ddlContact.DataSource = dt;
            ddlContact.DataTextField = "CCM_NAME";
            ddlContact.DataValueField = "CCM_KEY";
            ddlContact.DataBind();
            txtTel.Text = "";
            contactkey.Value = "";
            if (dt.Rows.Count > 0)
            {
                contactkey.Value = dt.Rows[0]["CCM_KEY"].ToString().Trim();
                if (dt.Rows.Count == 1)
                {
                    txtTel.Text = dt.Rows[0]["CCM_TEL"].ToString().Trim();
                }
                else
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The flag is compared as lowercased text, so a boolean cell that prints
                        // as "True" matches.
                        if (dt.Rows[i]["CCM_CHIEFLY_FG"].ToString().Trim().ToLower() == "true")
                        {
                            ddlContact.SelectedValue = dt.Rows[i]["CCM_KEY"].ToString().Trim();
                            txtTel.Text = dt.Rows[i]["CCM_TEL"].ToString().Trim();
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
        }
    }


    /// <summary>
    /// Runs after the new-opportunity dialog, which is expected to leave the new key in
    /// Session["TempChanceKey"]. The key is selected only when it appears among the current
    /// customer's and salesperson's opportunities.
    /// </summary>
    protected void ibtnOpporNew_Click(object sender, ImageClickEventArgs e)
    {

        if (this.Session["TempChanceKey"] != null)
        {
            string chanceKey = this.Session["TempChanceKey"].ToString();
            OpportunityBL bl = new OpportunityBL();
            DataTable dt = bl.GetOpperBySales(CID.Value, ddlSales.SelectedValue);
            // The session key is placed directly into the DataTable filter expression.
            if (dt != null && dt.Rows.Count > 0 && dt.Select("SRF_KEY='" + chanceKey + "'").Length > 0)
            {
                ddlOpporBind(dt, "");
                ListItem item = ddlOppor.Items.FindByValue(chanceKey);
                if (item != null)
                {
                    item.Selected = true;
                }
            }
            // The session key is removed whether or not it matched, so a later click cannot reuse
            // it.
            this.Session.Remove("TempChanceKey");
        }
    }


    /// <summary>
    /// Handles two ways of choosing a customer: the picker dialog leaving a Cust in
    /// Session["SearchCust"], or CID already being filled on the client, as the autocomplete does.
    /// </summary>
    protected void btnSearchCust_Click(object sender, ImageClickEventArgs e)
    {
        if (this.Session["SearchCust"] != null)
        {
            OpportunityBL bl = new OpportunityBL();
            OpportunityData srfData = new OpportunityData();
            Cust cust = (Cust)this.Session["SearchCust"];
            txtCustName.Text = cust.CUS_NM_LINE;
            CID.Value = cust.CUST_KEY;
            UIHelper.BindSalesToDdl(ddlSales, cust.CUST_KEY);
            ListItem salesItem = ddlSales.Items.FindByValue(UserInfo.EMP_EMP_NO);
            if (salesItem != null)
            {
                salesItem.Selected = true;
            }
            // Opportunities load for the logged-in employee, whether or not that employee is among
            // the customer's salespeople.
            DataTable dt = bl.GetOpperBySales(cust.CUST_KEY, UserInfo.EMP_EMP_NO);
            ddlOpporBind(dt, "");
            txtAddress.Text = cust.CUS_ADDRESS_DETAILS;
            DllContact(cust.CUST_KEY);
            ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + cust.CUST_KEY + "&saleskey=" + UserInfo.EMP_EMP_NO, 630, 390, true);
            this.Session.Remove("SearchCust");
        }
        else if (CID.Value != "")
        {
            DllContact(CID.Value);
            UIHelper.BindSalesToDdl(ddlSales, CID.Value);
            if (ddlSales.Items.Count == 0)
            {
                // A customer with no salespeople fails the salesperson validator, so the form
                // cannot be submitted as is.
                reqsales.IsValid = false;
            }
            else
            {
                ListItem salesItem = ddlSales.Items.FindByValue(UserInfo.EMP_EMP_NO);
                if (salesItem != null)
                {
                    ddlSales.SelectedValue = UserInfo.EMP_EMP_NO;
                }
            }
            ChangeSales();
        }
    }
    /// <summary>
    /// Returns true only when the appointment in the query string still exists and its opportunity
    /// still has status 0. Otherwise it shows a message and closes the window.
    /// </summary>
    private Boolean CheckRecord()
    {
        AppointmentData ap_date = new AppointmentData();
        ap_date = AppointBL.GetModel(Request.QueryString["key"].Trim());
        if (ap_date != null)
        {
            OpportunityBL bl = new OpportunityBL();
            OpportunityData Opdata = bl.GetModel(ap_date.SA_SRF_KEY);
            if (Opdata.SRF_STATUS != 0)
            {
                DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                ExecuteClientFunction("CloseWindow()");
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
    }
    protected void ddlSales_onchange(object sender, EventArgs e)
    {
        ChangeSales();
    }

    /// <summary>
    /// Rebinds the opportunities only when both a customer and a salesperson are set. The dialog
    /// URL is refreshed in every case, even with empty keys.
    /// </summary>
    private void ChangeSales()
    {
        String cust_key = CID.Value;
        String emp_no = ddlSales.SelectedValue;
        if (!String.IsNullOrEmpty(cust_key) && !String.IsNullOrEmpty(emp_no))
        {
            OpportunityBL bl = new OpportunityBL();
            DataTable dt = bl.GetOpperBySales(cust_key, emp_no);
            ddlOpporBind(dt, "");
        }
        ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + cust_key + "&saleskey=" + emp_no, 630, 390, true);
    }
    /// <summary>
    /// Shows the edit area only when the user has the edit right and Model's opportunity still has
    /// status 0. It never hides the area, and it needs Model to be filled first.
    /// </summary>
    protected void SetEditEnable(String key)
    {
        Boolean hasEdit = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.AppointmentInfo, ConstantEnum.Operate.Edit);
        OpportunityData opData = OBL.GetModel(Model.SA_SRF_KEY);
        if (hasEdit && opData.SRF_STATUS == 0)
        {
            topEditDiv.Visible = true;
        }
    }
}
