/*
 * Shows and edits one customer's personal profile inside an ASP.NET user control. The customer is
 * picked by CustKey, and Status switches the control between EDIT and BROWSE; both are kept in
 * ViewState across postbacks. On every request Page_Load emits the country, province and city
 * arrays, a script that chains the three dropdowns, and a startup script that reselects the stored
 * names. On the first load it also checks rights, sets the mode through JudgeSatatus, and fills
 * the lists and fields through InitData and BindControl. Address parts travel between server and
 * browser as display names in hidden fields, and saving gathers every control through
 * LodaDataFromControl before refreshing the birthday and contact-cycle reminders.
 */
using System;
using System.Collections;
using System.Data;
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
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL.Studio;
using System.Text;

public partial class CustInfoCustPersonalInfo : UserControlBase
{
    /// <summary>
    /// Business object used by every load, save and dialog refresh in this control; it is created
    /// fresh with each request.
    /// </summary>
    Lorrolio.CRMS.BLL.Customer custBll = new Customer();
    /// <summary>
    /// Backing fields for CustKey and Status hold a value only in the request where the setter ran,
    /// so later postbacks read the ViewState copy instead.
    /// </summary>
    private string custKey = string.Empty;
    private string status = string.Empty;

    /// <summary>
    /// Runs on every request, but only the block under !IsPostBack loads data. On postbacks the
    /// fields keep their posted and view-state values while scripts and dialog links are rebuilt.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The arrays are registered before the linkage script that reads them. Both run on every
        // request, so the dropdowns are rebuilt in the browser after postbacks too.
        CreateJavascriptAray();
        CreateJavascript();
        //客户地址
        ddlCountry.Attributes["onChange"] = "ChangeDropDown('country')";
        ddlProvince.Attributes["onChange"] = "ChangeDropDown('province')";
        // Only a city change sets cityStatus to 1 before cascading, which lets the CITY branch
        // copy the chosen city into hdnCity; once set, the flag stays 1 for the life of the page.
        ddlCity.Attributes["onChange"] = "cityStatus = 1; ChangeDropDown('city');";
        if (!Page.IsPostBack)
        {
            //显示开始时间
            txtNow.Text = DateTime.Now.ToString("yyyy-MM-dd");

            // Without the VISIT right the response is ended here, so nothing below runs.
            if (!Authorization.Validate(User_ID, Function.CUSTOMER_EDIT, Operate.VISIT))
            {
                this.Response.End();
            }
            // Without the EDIT right, save and edit are disabled. JudgeSatatus runs next and sets
            // Enabled on these buttons again, so the order of these calls decides their final
            // state.
            if (!Authorization.Validate(User_ID, Function.CUSTOMER_EDIT, Operate.EDIT))
            {
                btnSave.Enabled = false;
                btnEdit.Enabled = false;
            }
            // Mode is applied before data is bound; an empty or unknown Status leaves the controls
            // as the markup declares them.
            JudgeSatatus(Status);
            InitData();

            //客户改动日志记录
            eiCust.CreateBy = "CUS_CREATE_BY";
            // These settings name the audit columns of the CUST table and tie the log to the row
            // whose CUST_KEY equals CustKey; they are set only on the first load.
            eiCust.CreateDate = "CUS_CREATE_DT";
            eiCust.EditBy = "CUS_LST_MAINT_BY";
            eiCust.EditDate = "CUS_LST_MAINT_DT";
            eiCust.NoField = "CUST_KEY";
            eiCust.NoFieldValue = CustKey;
            eiCust.TableName = "CUST";
            eiCust.RowType = RowType.NORMAL;
        }
        // Reattached on every request, so the birthday box opens the client calendar on focus
        // after postbacks as well.
        txtBirthDay.Attributes["onfocus"] = "calendar()";
        // Each dialog button opens a page with the current CustKey in its query string; the
        // matching server click handlers below reload the edited data afterwards.
        PageBase.ShowModalDialog(btnAddress, "编辑客户地址", "CustomerResource/CustomerManage/AddressInfo.aspx?CustId=" + CustKey, 600, 500, true);
        PageBase.ShowModalDialog(btnName, "编辑客户姓名", "CustomerResource/CustomerManage/CustOtherNameList.aspx?CustKey=" + CustKey, 600, 500, true);
        PageBase.ShowModalDialog(btnPhone, "编辑客户电话", "CustomerResource/CustomerManage/CustPhoneManager.aspx?CustKey=" + CustKey, 600, 500, true);
        PageBase.ShowModalDialog(btnEarn, "编辑客户收入", "CustomerResource/CustomerManage/CustIncomeManager.aspx?CustKey=" + CustKey, 600, 500, true);
        // Edit is done in the browser by navigating to the customer page with Status=EDIT, so no
        // server work is needed for it.
        btnEdit.OnClientClick = "window.document.location.href ='../CustomerManage/CustomerInfoNew.aspx?CustKey=" + CustKey + "&CustType=1&Status=EDIT'";

        // Builds a startup script that puts the browser dropdowns back on the stored country,
        // province and city after the linkage script has rebuilt them. SelectOption matches on
        // option text because the hidden fields carry names, not IDs.
        StringBuilder script = new StringBuilder();
        script.Append("<script language='javascript' type='text/javascript'>");
        script.Append("SelectOption(selectCountry,'" + HttpUtility.JavaScriptStringEncode(hdnCountry.Value) + "');");
        // For any stored country other than 中国, the province list is rebuilt for that country
        // first; for 中国, the province list already in the dropdown is used as is.
        if (hdnCountry.Value != "中国")
        {
            script.Append("ChangeDropDown('country');");
        }
        
        // Selecting the province and then cascading fills the city list, so the city can only be
        // selected after this call.
        script.Append("SelectOption(selectProvince,'" + HttpUtility.JavaScriptStringEncode(hdnProvince.Value) + "');");
        script.Append("ChangeDropDown('province');");
        script.Append("SelectOption(selectCity,'" + HttpUtility.JavaScriptStringEncode(hdnCity.Value) + "');");
        // The cascade's GetAreaAndZipByID overwrites the postal code and area code from the city
        // table, so the server values are written back last.
        string hiddenArea = "document.all('{0}').value = '{1}';";
        hiddenArea = string.Format(hiddenArea, txtPostId.ClientID, HttpUtility.JavaScriptStringEncode(txtPostId.Text));
        script.Append(hiddenArea);
        script.AppendFormat("document.all('{0}').value = '{1}';", txtPhoneAreaId.ClientID, HttpUtility.JavaScriptStringEncode(txtPhoneAreaId.Text));
        script.Append("</" + "script>");

        if (!Page.ClientScript.IsClientScriptBlockRegistered("selectDDL"))
        {
            Page.ClientScript.RegisterStartupScript(typeof(string), "selectDDL", script.ToString());
        }

        // Passes the key to the embedded comments control on every request.
        this.CustomerComments1.CustomerId = this.CustKey;
    }

    /// <summary>
    /// Returns the field if it was set in this request, else the ViewState copy, else an empty
    /// string; the setter writes both. Example: after CustKey is set to "C1" on the first load, a
    /// later postback has an empty field and returns "C1" from ViewState.
    /// </summary>
    public string CustKey
    {
        get
        {
            if (!string.IsNullOrEmpty(custKey))
            {
                return custKey;
            }
            if (ViewState["CUSTKEY"] != null)
            {
                return ViewState["CUSTKEY"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            custKey = value;
            ViewState["CUSTKEY"] = custKey;
        }
    }

    /// <summary>
    /// Same two-level lookup as CustKey, under the ViewState key SATUS. It never returns null, so
    /// callers may call ToUpper on the result directly.
    /// </summary>
    public string Status
    {
        get
        {
            if (!string.IsNullOrEmpty(status))
            {
                return status;
            }
            if (ViewState["SATUS"] != null)
            {
                return ViewState["SATUS"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            status = value;
            ViewState["SATUS"] = status;
        }
    }

    /// <summary>
    /// Reads false when the ViewState entry is absent; otherwise it converts the stored value to
    /// bool.
    /// </summary>
    public bool VisibleInit
    {
        get
        {
            return ViewState["visibleInit"] != null && Convert.ToBoolean(ViewState["visibleInit"]);
        }
        set
        {
            ViewState["visibleInit"] = value;
        }
    }

    /// <summary>
    /// The match ignores case. EDIT shows save and return, hides the browse-only address row and
    /// enables inputs. BROWSE hides save, shows that row and disables inputs. Any other value
    /// returns without touching any control.
    /// </summary>
    private void JudgeSatatus(string status)
    {
        switch (status.ToUpper())
        {
            case "EDIT":
                trAddressBrowse.Visible = false;
                btnSave.Visible = true;
                btnReturn.Visible = true;
                ChangeControlsEnable(true);
                CustomerComments1.Enabled = true;
                this.cbxSmsService.Enabled = true;
                break;
            case "BROWSE":
                trAddressBrowse.Visible = true;
                btnSave.Visible = false;
                btnReturn.Visible = true;
                ChangeControlsEnable(false);
                CustomerComments1.Enabled = false;
                this.cbxSmsService.Enabled = false;
                break;
            default:
                return;
        }
    }
    /// <summary>
    /// 设定是否可以被编辑
    /// </summary>
    /// <param name="enable">状态</param>
    private void ChangeControlsEnable(bool enable)
    {
        // Only direct children of pnlPersonal are visited, so inputs nested inside other
        // containers keep their state. RadioButton is tested before CheckBox, which it derives
        // from, though both branches set Enabled the same way.
        foreach (Control control in pnlPersonal.Controls)
        {
            if (control is TextBox)
            {
                (control as TextBox).Enabled = enable;
            }
            else if (control is DropDownList)
            {
                (control as DropDownList).Enabled = enable;
            }
            else if (control is RadioButton)
            {
                (control as RadioButton).Enabled = enable;
            }
            else if (control is Button)
            {
                (control as Button).Enabled = enable;
            }
            else if (control is CheckBox)
            {
                (control as CheckBox).Enabled = enable;
            }
            else if (control is CheckBoxList)
            {
                (control as CheckBoxList).Enabled = enable;
            }
            else if (control is RadioButtonList)
            {
                (control as RadioButtonList).Enabled = enable;
            }

        }
        // After the loop, the buttons are set explicitly: return is enabled in both modes, save in
        // edit and edit in browse.
        if (enable)
        {
            btnSave.Enabled = true;
            btnReturn.Enabled = true;
        }
        else
        {
            btnReturn.Enabled = true;
            btnEdit.Enabled = true;
        }
        // Customer ID and income stay read-only in both modes; income is recomputed by
        // GetCustTotalIncome rather than typed.
        txtCustID.Enabled = false;
        txtEarn.Enabled = false;
    }

    /// <summary>
    /// Lists must be bound before BindControl runs, because BindControl selects values by matching
    /// existing items and does nothing when an item is missing.
    /// </summary>
    private void InitData()
    {
        UIHelper.BindCodesToDdl(ddlEduLevel, "PER_EDUC_LEVEL_CD", true);
        UIHelper.BindCodesToDdl(ddlNation, "PER_ETHNIC_IND_CD", true);
        UIHelper.BindCodesToDdl(ddlLanguage, "PER_LANGPRF_SRC_CD", true);
        UIHelper.BindCodesToDdl(ddlRelLevel, "CUS_RELATION_CD", true);
        UIHelper.BindCodesToDdl(ddlImport, "CUS_IMPORTANCE_CD", true);
        UIHelper.BindCodesToDdl(ddlCustValue, "CUS_VALUE_CD", true);
        UIHelper.BindCodesToDdl(ddlLnkTerm, "CUS_CON_CYC_CD", true);
        UIHelper.BindCodesToDdl(ddlMark, "PER_MARIT_STAT_CD", true);
        UIHelper.BindCodesToDdl(ddlNo, "CCM_HEALTH_CD", true);
        UIHelper.BindCodesToDdl(ddlTypeInd, "CUS_TYP_IND", false);
        // Parent numbers 1 to 5 must match the cases in BindControl that tick saved interests back
        // into these same lists.
        BindInterest(clstLife, 1);
        BindInterest(clstCulture, 2);
        BindInterest(clstRelax, 3);
        BindInterest(clstSport, 4);
        BindInterest(clstLoveOther, 5);
        BindControl();
    }

    /// <summary>
    /// Loads the interest items under one parent number and runs the HBY_TEXT column through
    /// GetMutillanguageDataTable before binding. It shows HBY_TEXT and keeps HBY_NO as the item
    /// value, which saving later uses as a Hashtable key.
    /// </summary>
    private void BindInterest(CheckBoxList chbLst, int parentID)
    {
        HobbyDefData dt = custBll.GetInterestByParentID(parentID);
        GetMutillanguageDataTable(dt, "HBY_TEXT");
        chbLst.DataSource = dt;
        chbLst.DataTextField = "HBY_TEXT";
        chbLst.DataValueField = "HBY_NO";
        chbLst.DataBind();
    }

    /// <summary>
    /// Loads the base customer row, the personal row and the saved interests for CustKey and copies
    /// them into the controls; it is called only on the first load, through InitData.
    /// </summary>
    private void BindControl()
    {
        CustData cust = new CustData();
        CustPerData custPer = new CustPerData();
        DataTable dtInterest = new DataTable();

        cust = custBll.SearchCustomerByKey(CustKey);
        custPer = custBll.GetCustomerPersonalProperty(CustKey);
        dtInterest = custBll.GetGustInterest(CustKey);

        txtCustID.Text = CustKey;
        txtName.Text = cust.CusNmLine;
        // FillCustName replaces the name just taken from CusNmLine with the one from GetCustName
        // and also sets the name-type label.
        FillCustName();
        txtPhone.Text = cust.CusPhoneNo;
        txtPhoneAreaId.Text = cust.CusPhoneAreaCd;
        txtEmail.Text = cust.CusEmail;
        txtAddress.Text = cust.CusAddrLine1;
        txtPostId.Text = cust.CusAddrZipCd;
        // The stored SMS flag counts as on only when it converts to 1; any other number leaves the
        // box unchecked.
        if (Convert.ToInt16(cust.CusPhoneSmsservice) == 1)
        {
            cbxSmsService.Checked = true;
        }
        else
        {
            cbxSmsService.Checked = false;
        }
        txt_ext.Text = cust.CusPhoneExt;


        // Only EDIT and BROWSE copy the address into the hidden fields and labels and register the
        // select script; other Status values leave them empty.
        switch (Status.ToUpper())
        {
            case "EDIT":
            case "BROWSE":
                hdnCountry.Value = cust.CusAddrCountry;
                hdnProvince.Value = cust.CusAddrState;
                hdnCity.Value = cust.CusAddrCity;
                lblPoseCode.Text = cust.CusAddrZipCd;
                lblAddress.Text = cust.CusAddrLine1;
                // This script is registered earlier in the same request than Page_Load's selectDDL
                // script, which repeats the selection and then restores the postal and area codes.
                StringBuilder script = new StringBuilder();
                script.Append("<script language='javascript' type='text/javascript'>");
                script.Append("SelectOption(selectCountry,'" + HttpUtility.JavaScriptStringEncode(hdnCountry.Value) + "');");
                script.Append("SelectOption(selectProvince,'" + HttpUtility.JavaScriptStringEncode(hdnProvince.Value) + "');");
                script.Append("ChangeDropDown('PROVINCE');");
                script.Append("SelectOption(selectCity,'" + HttpUtility.JavaScriptStringEncode(hdnCity.Value) + "');");
                script.Append("</" + "script>");

                if (!Page.ClientScript.IsClientScriptBlockRegistered("select"))
                {
                    Page.ClientScript.RegisterStartupScript(typeof(string), "select", script.ToString());
                }
                break;
        }


        // Codes are matched as strings against list item values; a code with no matching item
        // leaves the list's current selection.
        SelectValueToDDL(ddlRelLevel, cust.CusRelationCd.ToString());
        SelectValueToDDL(ddlImport, cust.CusImportanceCd.ToString());
        SelectValueToDDL(ddlCustValue, cust.CusValueCd.ToString());
        SelectValueToDDL(ddlLnkTerm, cust.CusConCycCd.ToString());
        // Source is shown as text only, looked up by its code in the CUS_ORIGIN_CD code set.
        lblSource.Text = UIHelper.GetCodeDescrByID("CUS_ORIGIN_CD", cust.CusOriginCd.ToString());
        SelectValueToDDL(ddlTypeInd, cust.CusTypInd.ToString());
        lblMainArea.Text = custBll.GetCustomerDivision(cust.CusMktSegCd.ToString());
        lblSubArea.Text = custBll.GetCustomerDivision(cust.CusMktSubSegCd.ToString());
        // A status code of 0 shows the potential-customer label; every other value shows the
        // current-customer label.
        labCustState.Text = cust.CusStatCd == 0 ? "潜在客户" : "现行客户";
        // The personal section is filled only when a CUST_PERS row exists; otherwise those
        // controls keep their blank defaults.
        if (custPer.Tables["CUST_PERS"].Rows.Count > 0)
        {
            // Sex code 0 ticks the first radio button and 1 the second; any other value ticks
            // neither.
            if (custPer.PerSexCd == 0)
            {
                rdbMan.Checked = true;
            }
            else if (custPer.PerSexCd == 1)
            {
                rbdWoman.Checked = true;
            }
            // The placeholder date that saving stores for an empty birthday is shown as blank. The
            // check compares ToShortDateString output, so it depends on the current culture's
            // short date format.
            txtBirthDay.Text = custPer.PerCustDob.ToShortDateString() == "1900-1-1" ? "" : custPer.PerCustDob.ToShortDateString();
            SelectValueToDDL(ddlLanguage, custPer.PerLangprfSrcCd.ToString());
            SelectValueToDDL(ddlNation, custPer.PerEthnicIndCd.ToString());
            txtCompany.Text = custPer.PerEmpNm;
            SelectValueToDDL(ddlEduLevel, custPer.PerEducLevelCd.ToString());
            SelectValueToDDL(ddlMark, custPer.PerMaritStatCd.ToString());
            // -1 marks "no value" for family count, impairment and income; such values are shown
            // as blank or skipped.
            txtChildren.Text = custPer.PerFamilyQty.ToString() == "-1" ? "" : custPer.PerFamilyQty.ToString();
            if (!custPer.PerSghtImprInd.ToString().Equals("-1"))
            {
                SelectValueToDDL(ddlNo, custPer.PerSghtImprInd.ToString());
            }
            if (!custPer.PerHearImprInd.ToString().Equals("-1"))
            {
                SelectValueToDDL(ddlNo, custPer.PerSghtImprInd.ToString());
            }
            txtOther.Text = custPer.PerOthHdcapDesc;
            txtEarn.Text = custPer.PerIncTot.ToString() == "-1" ? "" : custPer.PerIncTot.ToString("0.00");
            // Rent/own code 0 selects the first item, and any other value selects the second.
            rlstHouse.SelectedIndex = custPer.PerRentOwnInd == 0 ? 0 : 1;
            txtDepartment.Text = custPer.PerDeparment;
            txtOccup.Text = custPer.PerEmpOccup;

            // Each saved interest is ticked in the list for its parent number, and rows with a
            // parent outside 1 to 5 are ignored. The cast requires HBY_PARENT_NO to hold an int.
            foreach (DataRow row in dtInterest.Rows)
            {
                switch ((int)row["HBY_PARENT_NO"])
                {
                    case 1:
                        SelectValueToChkLst(clstLife, row["HBY_NO"].ToString());
                        break;
                    case 2:
                        SelectValueToChkLst(clstCulture, row["HBY_NO"].ToString());
                        break;
                    case 3:
                        SelectValueToChkLst(clstRelax, row["HBY_NO"].ToString());
                        break;
                    case 4:
                        SelectValueToChkLst(clstSport, row["HBY_NO"].ToString());
                        break;
                    case 5:
                        SelectValueToChkLst(clstLoveOther, row["HBY_NO"].ToString());
                        break;
                }

            }

        }
        // Income is always replaced by the recomputed total, even when there is no personal row,
        // so the value read above never remains.
        txtEarn.Text = custBll.GetCustTotalIncome(CustKey).ToString("0.00");
    }

    /// <summary>
    /// Selects the first item whose value equals key and stops. With no match nothing changes, and
    /// earlier selections are not cleared.
    /// </summary>
    private void SelectValueToDDL(DropDownList ddl, string key)
    {
        foreach (ListItem item in ddl.Items)
        {
            if (item.Value == key)
            {
                item.Selected = true;
                break;
            }
        }
    }

    /// <summary>
    /// Unlike the dropdown version, it keeps scanning and ticks every item with that value, since
    /// several boxes may be checked.
    /// </summary>
    private void SelectValueToChkLst(CheckBoxList chkLst, string value)
    {
        foreach (ListItem item in chkLst.Items)
        {
            if (item.Value == value)
            {
                item.Selected = true;
            }
        }
    }

    protected void btnEdit_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Saves the control's data; on success it refreshes the reminders owned by the customer's
    /// creating employee and closes the window, and on failure it only shows a message.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        CustData basecust = new CustData();
        CustPerData percust = new CustPerData();
        Hashtable dtLike = new Hashtable();
        // Fills fresh entity objects from the controls; the Hashtable ends up keyed by hobby
        // number, with the customer ID as each value.
        LodaDataFromControl(basecust, percust, dtLike);
        if (custBll.UpdatePerCustomerAllPropety(basecust, percust, dtLike, txtCustID.Text))
        {
            //修改相关日程安排
            Customer custLevel = new Customer();
            // Reloads the saved customer to read CusEmpId, which becomes the owner of both
            // reminders through ViewState.
            CustData drCust = custLevel.SearchCustomerByKey(txtCustID.Text);
            if (drCust != null)
            {

                string strTelLastContact = Convert.ToString(drCust.CusEmpId);//取该客户创建人
                ViewState["EmpID"] = strTelLastContact;
            }

            //提醒
            SysRemind notice = new SysRemind();
            StringBuilder remindDt = new StringBuilder();

            // In edit mode, an emptied birthday or contact cycle deletes its reminder. The key
            // here comes from the query string, not from the CustKey property.
            if (Request["Status"] != null && Request["Status"].ToString().ToLower().Equals("edit"))
            {
                string CustKey = Request.QueryString["CustKey"].ToString();
                if (txtBirthDay.Text == string.Empty)
                   notice.Delete(RemindMessageType.CUSTOMER_BIRTH, CustKey);
                if (ddlLnkTerm.SelectedValue.Equals(string.Empty))
                    notice.Delete(RemindMessageType.CUST_CYCLE, CustKey);
            }
            //改变客户生日提醒
            if (txtBirthDay.Text != string.Empty)
            {
                // The reminder date is this year's month and day of birth, with the day capped at
                // the month's length. For example, a birthday on 29 February gives 28 February in
                // a year whose February has 28 days. The text is built as year-month-day and
                // parsed back with Convert.ToDateTime.
                DateTime dtBirthday = Convert.ToDateTime(remindDt.Append(DateTime.Now.Year).Append("-")
                    .Append(percust.PerCustDob.Month).Append("-").Append(Math.Min(percust.PerCustDob.Day, DateTime.DaysInMonth(DateTime.Now.Year, percust.PerCustDob.Month))).ToString());

                string remindCaption = percust.PerCustDob.Month + "月" + percust.PerCustDob.Day + "日是客户"
                    + txtName.Text + "的生日．";
                // The same customer ID fills both customer arguments of GenerateRemindMessage.
                notice.GenerateRemindMessage(RemindMessageType.CUSTOMER_BIRTH, dtBirthday, ViewState["EmpID"].ToString(), txtCustID.Text, remindCaption, txtCustID.Text);
            }
            //改变客户周期联系提醒
            if (!ddlLnkTerm.SelectedValue.Equals(string.Empty))
            {
                // The selected cycle code is turned into a date by DateTimeEx.getDays, and only
                // its date part is passed on.
                DateTime dtLnkTerm = DateTimeEx.getDays(Convert.ToInt32(ddlLnkTerm.SelectedValue));
                string remindCaption = " 客户" + txtName.Text + " 的周期提醒．";
                notice.GenerateRemindMessage(RemindMessageType.CUST_CYCLE, dtLnkTerm.Date, ViewState["EmpID"].ToString(), txtCustID.Text, remindCaption, txtCustID.Text);
            }

            // Shows the success message, then registers a startup script under an empty key that
            // closes the browser window.
            DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_SUCCESS"), "客户信息"));
            StringBuilder script = new StringBuilder();
            script.Append("<script language='javascript' type='text/javascript'>");
            script.Append("window.close();</script>");
            Page.ClientScript.RegisterStartupScript(typeof(string), "", script.ToString());
        }
        else
        {
            DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_FAIL"), "客户信息"));
        }
    }
    /// <summary>
    /// 将数据从控件中加载
    /// </summary>
    /// <param name="baseCust"></param>
    /// <param name="perCust"></param>
    /// <param name="dtLike"></param>
    private void LodaDataFromControl(CustData baseCust, CustPerData perCust, Hashtable dtLike)
    {
        // The typed property setters are used only after each entity has a row, so an empty table
        // gets one first.
        if (baseCust.Tables[0].Rows.Count == 0)
        {
            baseCust.NewRow();
        }
        if (perCust.Tables[0].Rows.Count == 0)
        {
            perCust.NewRow();
        }

        // Address parts are the display names held in the hidden fields, so the customer record
        // stores names rather than dictionary IDs.
        baseCust.CustKey = txtCustID.Text;
        baseCust.CusNmLine = txtName.Text;
        baseCust.CusEmail = txtEmail.Text;
        baseCust.CusPhoneNo = txtPhone.Text;
        baseCust.CusAddrCountry = hdnCountry.Value;
        baseCust.CusAddrCity = hdnCity.Value;
        baseCust.CusAddrState = hdnProvince.Value;
        baseCust.CusAddrLine1 = txtAddress.Text;
        baseCust.CusAddrZipCd = txtPostId.Text;
        // Convert.ToByte turns the checkbox into 1 or 0, matching the test for 1 used when
        // loading.
        baseCust.CusPhoneSmsservice = Convert.ToByte(cbxSmsService.Checked);
        baseCust.CusPhoneAreaCd = txtPhoneAreaId.Text;
        baseCust.CusPhoneExt = txt_ext.Text;
        baseCust.CusLstMaintBy = UserInfo.EmployeeID;
        baseCust.CusLstMaintDt = System.DateTime.Now;
        baseCust.CusLstActivityDt = System.DateTime.Now;
        // An empty selection saves 0 for these four codes; marital status and impairment below
        // default to -1 instead.
        baseCust.CusRelationCd = Convert.ToInt16(string.IsNullOrEmpty(ddlRelLevel.SelectedValue) ? "0" : ddlRelLevel.SelectedValue);
        baseCust.CusImportanceCd = Convert.ToInt16(string.IsNullOrEmpty(ddlImport.SelectedValue) ? "0" : ddlImport.SelectedValue);
        baseCust.CusValueCd = Convert.ToInt16(string.IsNullOrEmpty(ddlCustValue.SelectedValue) ? "0" : ddlCustValue.SelectedValue);
        baseCust.CusConCycCd = Convert.ToInt16(string.IsNullOrEmpty(ddlLnkTerm.SelectedValue) ? "0" : ddlLnkTerm.SelectedValue);
        baseCust.CusTypInd = ddlTypeInd.SelectedValue;
        perCust.PerCustKey = txtCustID.Text;
        // With neither radio button checked, PerSexCd is not assigned and keeps whatever the new
        // entity holds.
        if (rdbMan.Checked)
        {
            perCust.PerSexCd = 0;
        }
        else if (rbdWoman.Checked)
        {
            perCust.PerSexCd = 1;
        }
        // An empty birthday is stored as the fixed placeholder date that BindControl shows as
        // blank. Other text is parsed by Convert.ToDateTime under the current culture and throws
        // if it is not a date.
        perCust.PerCustDob = string.IsNullOrEmpty(txtBirthDay.Text) ? Convert.ToDateTime("1900-1-1") : Convert.ToDateTime(txtBirthDay.Text);
        perCust.PerLangprfSrcCd = Convert.ToInt16(string.IsNullOrEmpty(ddlLanguage.SelectedValue) ? "0" : ddlLanguage.SelectedValue);
        perCust.PerEthnicIndCd = Convert.ToInt16(string.IsNullOrEmpty(ddlNation.SelectedValue) ? "0" : ddlNation.SelectedValue);
        perCust.PerEducLevelCd = Convert.ToInt16(string.IsNullOrEmpty(ddlEduLevel.SelectedValue) ? "0" : ddlEduLevel.SelectedValue);
        perCust.PerEmpNm = txtCompany.Text;
        perCust.PerEmpOccup = txtOccup.Text;
        perCust.PerMaritStatCd = Convert.ToInt16(string.IsNullOrEmpty(ddlMark.SelectedValue) ? "-1" : ddlMark.SelectedValue);
        // An empty child count saves 0. Text that is not a whole number within the Int16 range
        // makes Convert.ToInt16 throw.
        perCust.PerFamilyQty = Convert.ToInt16(string.IsNullOrEmpty(txtChildren.Text) ? "0" : txtChildren.Text);
        // Hearing and sight impairment both take the single ddlNo value.
        perCust.PerHearImprInd = Convert.ToInt16(string.IsNullOrEmpty(ddlNo.SelectedValue) ? "-1" : ddlNo.SelectedValue);
        perCust.PerSghtImprInd = Convert.ToInt16(string.IsNullOrEmpty(ddlNo.SelectedValue) ? "-1" : ddlNo.SelectedValue);
        perCust.PerOthHdcapDesc = txtOther.Text;
        perCust.PerIncTot = Convert.ToDecimal(string.IsNullOrEmpty(txtEarn.Text) ? "0" : txtEarn.Text);
        // The selected index is stored directly: 0 or 1, or -1 when nothing is selected.
        perCust.PerRentOwnInd = (short)rlstHouse.SelectedIndex;
        perCust.PerDeparment = txtDepartment.Text;
        perCust.PerEmpDt = System.DateTime.Now;
        perCust.PerEmpNmMdt = System.DateTime.Now;
        // Selected interests from all five lists go into one Hashtable, and Hashtable.Add throws
        // ArgumentException if the same hobby number is selected in two lists.
        foreach (ListItem item in clstLife.Items)
        {
            if (item.Selected)
            {
                dtLike.Add(item.Value, txtCustID.Text);
            }
        }
        foreach (ListItem item in clstCulture.Items)
        {
            if (item.Selected)
            {
                dtLike.Add(item.Value, txtCustID.Text);
            }
        }
        foreach (ListItem item in clstRelax.Items)
        {
            if (item.Selected)
            {
                dtLike.Add(item.Value, txtCustID.Text);
            }
        }
        foreach (ListItem item in clstSport.Items)
        {
            if (item.Selected)
            {
                dtLike.Add(item.Value, txtCustID.Text);
            }
        }
        foreach (ListItem item in clstLoveOther.Items)
        {
            if (item.Selected)
            {
                dtLike.Add(item.Value, txtCustID.Text);
            }
        }
    }

    /// <summary>
    /// 创建国家、省份、城市联动的js脚本
    /// </summary>
    private void CreateJavascript()
    {
        // Builds the browser-side linkage between the country, province and city dropdowns.
        // Function declarations in one script block are hoisted, so the calls at the top can use
        // ClearDropDown and ChangeDropDown defined below them.
        StringBuilder script = new StringBuilder();
        script.Append("<" + @"script language='javascript' type='text/javascript'> " + "\n");
        // Stays 0 until the user changes the city dropdown; the CITY branch reads it.
        script.Append("var cityStatus = 0; " + "\n");
        // Client IDs are resolved on the server, so the script finds the controls whatever
        // naming-container prefix they receive.
        script.AppendFormat("  var selectCountry= document.getElementById('{0}');\n", ddlCountry.ClientID);
        script.AppendFormat("  var selectProvince=document.getElementById('{0}');\n", ddlProvince.ClientID);
        script.AppendFormat("  var selectCity=document.getElementById('{0}');\n", ddlCity.ClientID);
        script.AppendFormat("  var txtZip=document.getElementById('{0}');\n", txtPostId.ClientID);
        script.AppendFormat("  var hdnCountry=document.getElementById('{0}');\n", hdnCountry.ClientID);
        script.AppendFormat("  var hdnProvince=document.getElementById('{0}');\n", hdnProvince.ClientID);
        script.AppendFormat("  var hdnCity=document.getElementById('{0}');\n", hdnCity.ClientID);
        script.AppendFormat("  var txtArea=document.getElementById('{0}');\n", txtPhoneAreaId.ClientID);

        script.Append("ClearDropDown(selectCountry);");
        script.Append("ClearDropDown(selectProvince);");
        script.Append("ClearDropDown(selectCity);");
        // Fills the country list from aryCountry, using element 1 as the text and element 0 as the
        // value, then cascades once to fill provinces and cities.
        script.Append("  for(i = 0; i < aryCountry.length; i++) " + "\n");
        script.Append("  { " + "\n");
        script.Append("     var arr = new Array(); " + "\n");
        script.Append("     arr = aryCountry[i];" + "\n");
        script.Append("     var newOpt = new Option(arr[1], arr[0]);" + "\n");
        script.Append("     var selLength = selectCountry.length;" + "\n");
        script.Append("     selectCountry.options[selLength]  = newOpt; " + "\n");
        script.Append("  } " + "\n");
        script.Append("  ChangeDropDown('country');" + "\n");
        //向select中添加OPTION。
        script.Append("  function AddSelectOption(objectToFill, optionText, optionValue)" + "\n");
        script.Append("  { " + "\n");
        script.Append("     var selLength = objectToFill.length;" + "\n");
        script.Append("     var newOpt = new Option(optionText , optionValue );" + "\n");
        script.Append("     objectToFill.options[selLength]  = newOpt;" + "\n");
        script.Append("  } " + "\n");
        //清空某个select中的各项
        script.Append("  function ClearDropDown(objSelect)" + "\n");
        script.Append("  { " + "\n");
        script.Append("     for(var j = (objSelect.options.length - 1); j >= 0; j--)" + "\n");
        script.Append("       { " + "\n");
        script.Append("          objSelect.options[j] = null;" + "\n");
        script.Append("       } " + "\n");
        script.Append("  } " + "\n");
        //GetCountryCodeByID
        script.Append("  function GetCountryCodeByID(countryID) " + "\n");
        script.Append("  { " + "\n");
        script.Append("     txtCountry.value = '';" + "\n");
        script.Append("     for(var i= 0; i < aryCountry.length; i++)" + "\n");
        script.Append("     { " + "\n");
        script.Append("       if(aryCountry[i][0] == countryID)" + "\n");
        script.Append("       { " + "\n");
        script.Append("         txtCountry.value = aryCountry[i][3];" + "\n");
        script.Append("         break;" + "\n");
        script.Append("       } " + "\n");
        script.Append("     } " + "\n");
        script.Append("  } " + "\n");
        //GetAreaAndZipByID
        script.Append("  function GetAreaAndZipByID(countryID, provinceID, cityID) " + "\n");
        script.Append("  { " + "\n");
        script.Append("     txtArea.value = '';" + "\n");
        script.Append("     txtZip.value = '';" + "\n");
        script.Append("     for(var i= 0; i < aryCity.length; i++)" + "\n");
        script.Append("     { " + "\n");
        script.Append("       if(aryCity[i][0] == cityID && aryCity[i][3] == countryID && aryCity[i][4] == provinceID)" + "\n");
        script.Append("       { " + "\n");
        script.Append("         txtArea.value = aryCity[i][5];" + "\n");
        script.Append("         txtZip.value = aryCity[i][6];" + "\n");
        script.Append("         break;" + "\n");
        script.Append("       } " + "\n");
        script.Append("     } " + "\n");
        script.Append("  } " + "\n");
        // Matches on option text, because the hidden fields and stored address hold names. The
        // first equal option is selected, and a name not in the list leaves the selection alone.
        script.Append("  function SelectOption( ddl , text) " + "\n");
        script.Append("  {"+"\n ");
        script.Append("      for(var i = 0 ; i < ddl.length; i++)"+"\n");
        script.Append("      {"+"\n");
        script.Append("         if(ddl.options[i].text ==text){ ddl.options[i].selected = true;break;}}}");
        //ChangeDropDown
        script.Append("  function ChangeDropDown(typeID)" + "\n");
        script.Append("  { " + "\n");
        // Errors anywhere in the cascade are caught and dropped, so a dropdown with no selection
        // simply stops the chain.
        script.Append("     try { " + "\n");
        script.Append("     switch (typeID.toUpperCase())" + "\n");
        script.Append("     { " + "\n");
        // On a country change, it rebuilds the provinces whose element 2 equals the country ID and
        // records the country name. It also clears hdnProvince, clears hdnCity unless the country
        // is 中国, and then cascades to the province step.
        script.Append("       case 'COUNTRY':" + "\n");
        script.Append("         ClearDropDown(selectProvince);" + "\n");
        script.Append("         hdnProvince.value ='';" + "\n");
        script.Append("         for(i = 0; i < aryProvince.length; i++)" + "\n");
        script.Append("         { " + "\n");
        script.Append("           if(aryProvince[i][2] == selectCountry.options[selectCountry.selectedIndex].value)" + "\n");
        script.Append("                AddSelectOption(selectProvince, aryProvince[i][1], aryProvince[i][0]);" + "\n");
        script.Append("         } " + "\n");
        script.Append("         hdnCountry.value = selectCountry.options[selectCountry.selectedIndex].text;" + "\n");
        script.Append("         if (hdnCountry.value!='中国') hdnCity.value = '';");
        script.Append("         ChangeDropDown('province');" + "\n");
        script.Append("         break;" + "\n");
        // On a province change, it rebuilds the cities whose country and province IDs (elements 3
        // and 4) match. It copies the selected names, or empty strings, into hdnProvince and
        // hdnCity, then cascades to the city step.
        script.Append("       case 'PROVINCE':" + "\n");
        script.Append("         ClearDropDown(selectCity);" + "\n");
        script.Append("         for(i = 0; i < aryCity.length; i++)" + "\n");
        script.Append("         { " + "\n");
        script.Append("           if(aryCity[i][3] == selectCountry.options[selectCountry.selectedIndex].value && aryCity[i][4] == selectProvince.options[selectProvince.selectedIndex].value)" + "\n");
        script.Append("             AddSelectOption(selectCity, aryCity[i][1], aryCity[i][0]);" + "\n");
        script.Append("         } " + "\n");
        script.Append("         hdnProvince.value = selectProvince.selectedIndex < 0  ? '' : selectProvince.options[selectProvince.selectedIndex].text ;" + "\n");
        script.Append("         hdnCity.value = selectCity.selectedIndex < 0  ? '' : selectCity.options[selectCity.selectedIndex].text ;" + "\n");
        script.Append("         ChangeDropDown('city');" + "\n");
        script.Append("         break;" + "\n");
        // City step: the IDs fall back to 0 when nothing is selected. hdnCity is copied only after
        // a user city change, and then the area and postal code are refilled.
        script.Append("       case 'CITY':" + "\n");
        script.Append("         var countryID =selectCountry.options[selectCountry.selectedIndex].value; " + "\n");
        script.Append("         var provinceID = selectProvince.selectedIndex < 0 ? 0 : selectProvince.options[selectProvince.selectedIndex].value; " + "\n");
        script.Append("         var cityID = selectCity.selectedIndex < 0 ? 0 : selectCity.options[selectCity.selectedIndex].value; " + "\n");
        script.Append("          ");
        script.Append("         if (cityStatus == 1 ) {    ");
        script.Append("         hdnCity.value = selectCity.selectedIndex < 0  ? '' : selectCity.options[selectCity.selectedIndex].text ; }" + "\n");
        script.Append("         GetAreaAndZipByID(countryID, provinceID, cityID);" + "\n");
        script.Append("         break;" + "\n");
        script.Append("     } " + "\n");
        script.Append("     } " + "\n");
        script.Append("     catch (exception) {" + "\n");
        script.Append("         var iii = 0; " + "\n");
        script.Append("     } " + "\n");
        script.Append("  } " + "\n");
        script.Append("</script> " + "\n");
        if (!Page.ClientScript.IsClientScriptBlockRegistered("CountryAndProvinceAndCity"))
        {
            Page.ClientScript.RegisterStartupScript(typeof(string), "CountryAndProvinceAndCity", script.ToString());
        }
    }
    /// <summary>
    /// Turns the country, province and city dictionary tables into three client arrays, one
    /// bracketed literal per row. IDs are written unquoted and text is JavaScriptStringEncode'd
    /// inside single quotes. The layouts are: country [id, name, PY_CODE, COUNTRY_CODE], province
    /// [id, name, country id, PY_CODE] and city [id, name, PY_CODE, country id, province id,
    /// AREA_Code, ZIP].
    /// </summary>
    private void CreateJavascriptAray()
    {
        DataSet dsCountry = DictionaryHelper.GetAllCountry();
        DataSet dsProvince = DictionaryHelper.GetAllProvinder();
        DataSet dsCity = DictionaryHelper.GetAllCity();
        // Name columns pass through GetMutillanguageDataTable before being written, so the arrays
        // carry whatever text that step leaves.
        GetMutillanguageDataTable(dsCountry, new string[] { "COUNTRY" });
        GetMutillanguageDataTable(dsProvince, "PROVINCE");
        GetMutillanguageDataTable(dsCity, "CITY");

        StringBuilder aryCountry = new StringBuilder();
        StringBuilder aryProvince = new StringBuilder();
        StringBuilder aryCity = new StringBuilder();

        int i = 0;
        string strCountry;
        foreach (DataRow country in dsCountry.Tables["DICT_COUNTRIES"].Rows)
        {
            strCountry = string.Format("[{0}, '{1}', '{2}', '{3}']", country["COUNTRY_ID"].ToString(), HttpUtility.JavaScriptStringEncode(country["COUNTRY"].ToString()), HttpUtility.JavaScriptStringEncode(country["PY_CODE"].ToString()), HttpUtility.JavaScriptStringEncode(country["COUNTRY_CODE"].ToString()));
            aryCountry.Append(strCountry);
            i++;
            // A comma follows every row but the last. With three rows, i reaches 1 and then 2,
            // both below the count, so commas are added; at 3 it equals the count and nothing is
            // added, giving [..],[..],[..].
            if (i < dsCountry.Tables["DICT_COUNTRIES"].Rows.Count)
            {
                aryCountry.Append(",");
            }
            else
            {
                aryCountry.Append("");
            }
        }

        i = 0;
        string strProvince;
        foreach (DataRow province in dsProvince.Tables["DICT_PROVINCES"].Rows)
        {
            strProvince = string.Format("[{0}, '{1}', {2}, '{3}']", province["PROVINCE_ID"].ToString(), HttpUtility.JavaScriptStringEncode(province["PROVINCE"].ToString()), province["COUNTRY_ID"].ToString(), HttpUtility.JavaScriptStringEncode(province["PY_CODE"].ToString()));
            aryProvince.Append(strProvince);
            i++;
            if (i < dsProvince.Tables["DICT_PROVINCES"].Rows.Count)
            {
                aryProvince.Append(",");
            }
            else
            {
                aryProvince.Append("");
            }
        }

        i = 0;
        string strCity;
        foreach (DataRow province in dsCity.Tables["DICT_CITIES"].Rows)
        {
            strCity = string.Format("[{0}, '{1}', '{2}', {3}, {4}, '{5}', '{6}']", province["CITY_ID"].ToString(), HttpUtility.JavaScriptStringEncode(province["CITY"].ToString()), HttpUtility.JavaScriptStringEncode(province["PY_CODE"].ToString()), province["COUNTRY_ID"].ToString(), province["PROVINCE_ID"].ToString(), HttpUtility.JavaScriptStringEncode(province["AREA_Code"].ToString()), HttpUtility.JavaScriptStringEncode(province["ZIP"].ToString()));
            aryCity.Append(strCity);
            i++;
            if (i < dsCity.Tables["DICT_CITIES"].Rows.Count)
            {
                aryCity.Append(",");
            }
            else
            {
                aryCity.Append("");
            }
        }

        // RegisterArrayDeclaration emits each array as a var holding new Array(...) with these
        // literals as its elements; the element positions above are what the linkage script
        // indexes.
        Page.ClientScript.RegisterArrayDeclaration("aryCountry", aryCountry.ToString());
        Page.ClientScript.RegisterArrayDeclaration("aryProvince", aryProvince.ToString());
        Page.ClientScript.RegisterArrayDeclaration("aryCity", aryCity.ToString());
    }



    /// <summary>
    /// 获得客户来源
    /// </summary>
    /// <param name="originId"></param>
    /// <returns></returns>
    private string GetCustomerOrigin(int originId)
    {
        // Maps origin codes 0 to 3 to fixed labels, and any other code to an empty string.
        // BindControl shows the origin through UIHelper.GetCodeDescrByID instead.
        switch (originId)
        {
            case 0:
                return "业务推广";
            case 1:
                return "推广活动";
            case 2:
                return "客户推荐";
            case 3:
                return "用户自定义的部分";
            default:
                return "";
        }


    }

    /// <summary>
    /// 重新计算年收入
    /// </summary>
    protected void btnEarn_Click(object sender, EventArgs e)
    {
        // Recomputes the total income after the income dialog has changed it.
        txtEarn.Text = custBll.GetCustTotalIncome(CustKey).ToString("0.00");
    }

    /// <summary>
    /// 重设客户姓名
    /// </summary>
    protected void btnName_Click(object sender, EventArgs e)
    {
        FillCustName();
    }
    /// <summary>
    /// Reads the name through GetCustName with the fixed argument "1", which also returns a
    /// name-type code. That code is passed to GetMutillanguage to set the label text.
    /// </summary>
    protected void FillCustName()
    {
        string sNmCd = default(string);
        txtName.Text = custBll.GetCustName(custKey, out sNmCd, "1");
        lbName.Text = GetMutillanguage(sNmCd);
    }

    /// <summary>
    /// Reloads the address after the address dialog and puts its parts into the hidden fields and
    /// labels. It then registers a script that reselects the names, rebuilds the city list, and
    /// restores the postal code, area code and the client copies of the hidden fields.
    /// </summary>
    protected void btnAddress_Click(object sender, EventArgs e)
    {
        string country = "";
        string city = "";
        string zip = "";
        string state = "";
        string phoneAreaId = "";
        string address = custBll.GetCustAddr(custKey, out country, out city, out zip, out state, out phoneAreaId);
        txtAddress.Text = address;
        hdnCountry.Value = country;
        hdnProvince.Value = state;
        hdnCity.Value = city;
        lblPoseCode.Text = zip;
        lblAddress.Text = address;
        StringBuilder script = new StringBuilder();
        script.Append("<" + @"script language='javascript' type='text/javascript'>");
        script.Append("SelectOption(selectCountry,'" + HttpUtility.JavaScriptStringEncode(country) + "');");
        script.Append("SelectOption(selectProvince,'" + HttpUtility.JavaScriptStringEncode(state) + "');");
        // Cascading from the province rebuilds the cities and overwrites the postal and area
        // codes, so those are set again after it.
        script.Append("ChangeDropDown('PROVINCE');");
        script.Append("SelectOption(selectCity,'" + HttpUtility.JavaScriptStringEncode(city) + "');");
        string hiddenArea = "document.all('{0}').value = '{1}';";
        hiddenArea = string.Format(hiddenArea, txtPostId.ClientID, HttpUtility.JavaScriptStringEncode(zip));
        script.Append(hiddenArea);
        script.AppendFormat("document.all('{0}').value = '{1}';", txtPhoneAreaId.ClientID, HttpUtility.JavaScriptStringEncode(phoneAreaId));
        script.Append("hdnCountry.value='" + HttpUtility.JavaScriptStringEncode(country) + "';");
        script.Append("hdnProvince.value='" + HttpUtility.JavaScriptStringEncode(state) + "';");
        script.Append("hdnCity.value='" + HttpUtility.JavaScriptStringEncode(city) + "';");
        script.Append("</" + "script>");
        if (!Page.ClientScript.IsClientScriptBlockRegistered("refselect"))
        {
            Page.ClientScript.RegisterStartupScript(typeof(string), "refselect", script.ToString());
        }
    }
    /// <summary>
    /// Reloads the phone fields after the phone dialog. The area code is also written on the
    /// client, because the dropdown cascade run on each load refills that box from the city table.
    /// </summary>
    protected void btnPhone_Click(object sender, EventArgs e)
    {
        string areaId = "";
        string ext = "";
        bool isSmsService = false;
        string tel = custBll.GetCustPhone(custKey, out areaId, out ext, out isSmsService);
        txtPhone.Text = tel;
        txtPhoneAreaId.Text = areaId;
        txt_ext.Text = ext;
        cbxSmsService.Checked = isSmsService;
        StringBuilder script = new StringBuilder();
        script.Append("<" + @"script>");
        script.AppendFormat("document.all('{0}').value = '{1}';", txtPhoneAreaId.ClientID, HttpUtility.JavaScriptStringEncode(txtPhoneAreaId.Text));
        script.Append("</" + "script>");
        if (!Page.ClientScript.IsClientScriptBlockRegistered("changAreaCd"))
        {
            Page.ClientScript.RegisterStartupScript(typeof(string), "changAreaCd", script.ToString());
        }
    }
}
