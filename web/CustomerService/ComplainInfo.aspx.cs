/*
 * Runs the form for one customer complaint in three modes, taken from the "op" query value: new,
 * edit and view. On first load, Page_Load binds the code lists and dialog links. InitControl then
 * sets the controls for the mode, and InitData loads the stored complaint, which must run
 * afterwards so its status-based button settings win. The save, reopen and end-case handlers write
 * through ComplainBL, and except for the new-record save they first call CheckRecord, which
 * compares the stored status with the status kept in hfStatus. Attachments live in a ViewState
 * list whose rows carry a status (0 stored, 1 pending, 2 marked for deletion). Uploads are written
 * as per-user temp files, and SaveAttachmentsInfo turns them into stored rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerService;
using Lorrolio.CRMS.BLL.CustomerService;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// The methods called here without a qualifier and not declared in this class, such as
/// GetMutillanguage, ShowModalDialog2, CloseConfirm, UserInfo and UploadMapPath, are inherited from
/// PageBase or a class above it.
/// </summary>
public class CustomerService_ComplainInfo : PageBase
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::Lorrolio.CRMS.Common.Controls.KYHyperLink btnEdit;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl topEditDiv;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblDate;
    protected global::Lorrolio.CRMS.Common.Controls.DatePicker txtDate;
    protected global::Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator Req1;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblComplaintNo;
    protected global::System.Web.UI.WebControls.TextBox txtComplaintNo;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel8;
    protected global::System.Web.UI.WebControls.DropDownList ddlComplaintType;
    /// <summary>
    /// Holds the complaint key across postbacks. CheckRecord, BindAttachments and the dialog links
    /// read it. It is empty for a new record until the first save.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfKey;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfLoad;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfProdKey;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblCustInfo;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblCustName;
    protected global::System.Web.UI.WebControls.TextBox txtCustName;
    protected global::System.Web.UI.WebControls.Button btnSearchCust;
    protected global::Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator req4;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblContactTel;
    protected global::System.Web.UI.WebControls.TextBox txtContactTel;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblEmail;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::Lorrolio.CRMS.Common.Controls.KYRegularExpressionValidator revEmail1;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblCountry;
    protected global::System.Web.UI.WebControls.DropDownList ddlCountry;
    /// <summary>
    /// BindMode reads the country id from this field, not from ddlCountry, so the saved value is
    /// whatever was last written here. Page_Load, InitControl, InitData and btnSearchCust_Click set
    /// it on the server. The same holds for hdnProvince and hdnCity below.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnCountry;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblAuthLevel;
    protected global::System.Web.UI.WebControls.DropDownList ddlProvince;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnProvince;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblCity;
    protected global::System.Web.UI.WebControls.DropDownList ddlCity;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnCity;
    /// <summary>
    /// Customer key from the custkey query value or the customer picker. BindMode stores it as
    /// CLP_CUST_KEY, and it is passed to the customer name autocomplete as an extra parameter.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnCustKey;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblAddr;
    protected global::System.Web.UI.WebControls.TextBox txtAddr;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblBirthday;
    protected global::System.Web.UI.WebControls.TextBox txtConactMan;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel1;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel4;
    protected global::System.Web.UI.WebControls.TextBox txtSubject;
    protected global::Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator rfvSubject;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel2;
    protected global::System.Web.UI.WebControls.TextBox txtProdName;
    protected global::System.Web.UI.WebControls.Button btnSearchProd;
    protected global::Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator Req2;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel3;
    protected global::System.Web.UI.WebControls.DropDownList ddlProduct;
    /// <summary>
    /// Product key for type 0 complaints. BindMode stores it as CLP_TARGET, and the product replace
    /// dialog URL carries it as prokey.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnProdNo;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow InformPro;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel9;
    protected global::System.Web.UI.WebControls.DropDownList ddlObjectType;
    protected global::System.Web.UI.WebControls.TextBox txtObject;
    protected global::System.Web.UI.WebControls.Button btnSearchEmp;
    protected global::Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator Req3;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow InformOthers;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel18;
    protected global::System.Web.UI.WebControls.DropDownList ddlSource;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblProblemType;
    protected global::System.Web.UI.WebControls.DropDownList ddlProblemType;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel5;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblLimit500;
    protected global::System.Web.UI.WebControls.TextBox txtProblemDesc;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblRelatedFile;
    protected global::System.Web.UI.WebControls.FileUpload RelatedFile;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnUpload;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel filelen;
    protected global::Lorrolio.CRMS.Common.Controls.KYGridView gvAttachment;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblFileUp;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel7;
    protected global::System.Web.UI.WebControls.TextBox txtCreater;
    /// <summary>
    /// Employee number of the creator. The reopen and end-case handlers compare it with the current
    /// user to decide whether those buttons are offered.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnCreator;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel6;
    protected global::System.Web.UI.WebControls.TextBox txtCurrProcesser;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel12;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel10;
    protected global::Lorrolio.CRMS.Common.Controls.KYGridView gvFee;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnProcess;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnVisit;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnChangeProduct;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnSaveAttachment;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnSave;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnReopen;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnEndCase;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton lnkRelateActivity;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnClose;
    protected global::System.Web.UI.WebControls.HiddenField hfItemNo;
    protected global::System.Web.UI.WebControls.HiddenField hfMsg;
    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
    /// <summary>
    /// The op mode kept on the page, so that btnSave_Click and btnReopen_Click can branch on new,
    /// edit or view during a postback.
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField hfOptype;
    /// <summary>
    /// Status as last loaded or set by this page. CheckRecord compares it with the stored status to
    /// detect a change made elsewhere.
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField hfStatus;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// A new page object is built for each request, so this model is blank on every postback until
    /// BindMode, InitData or SetEditEnable fills it.
    /// </summary>
    private Complaint comp = new Complaint();
    private ComplainBL compBl = new ComplainBL();
    private AttachmentBl attBl = new AttachmentBl();
    /// <summary>
    /// Recomputed on each access. Pending temp files and stored attachment files share this one
    /// folder, and FlashUpFile creates it when it is missing.
    /// </summary>
    private string upLoadPath => this.UploadMapPath + "/CustomerComplaint";
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already expired, so the browser fetches the form
        // again instead of showing a cached copy.
        this.Response.Expires = -1;
        // All setup runs only on the first request. Postbacks depend on ViewState and the hidden
        // fields to carry the mode, key, status and attachment list.
        if (!IsPostBack)
        {
            try
            {
                // Deletes temp uploads this user left behind on earlier visits, so pending files
                // that were never saved do not pile up. This runs only on first load. Any IO error
                // is ignored so the page still opens.
                string temp = this.upLoadPath + "/";
                if (Directory.Exists(temp))
                {
                    // The pattern holds this user's employee number, so pending temp files that
                    // belong to other users are left alone.
                    string[] strtemp = Directory.GetFiles(temp, "temp_" + this.UserInfo.EMP_EMP_NO + "_*");
                    foreach (string si in strtemp)
                    {
                        File.Delete(si);
                    }
                }
            }
            catch
            {
            }

            // Puts the localized delete confirmation text into a hidden field so that it is
            // available on the client.
            hfMsg.Value = GetMutillanguage("COMMON_Message_IsSureToDelete");
            // Columns 0 and 1 get localized headers. Column 2 is switched on and off elsewhere
            // whenever attachment editing is allowed or locked.
            gvAttachment.Columns[0].HeaderText = GetMutillanguage("COMMON_NO.");
            gvAttachment.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_AttachmentName");
            AuthorizationReview(ConstantEnum.UserControl.CUSTOMERSERVICE_ComplaintInfo);
            ViewState.Remove("hasSave");
            // The chained assignment gives all five buttons the same add-rights result.
            // InitControl and InitData then narrow it by mode, status and creator.
            btnReopen.Visible = btnVisit.Visible
                              = btnProcess.Visible = btnChangeProduct.Visible
                              = btnEndCase.Visible = Authorization.Validate(this.UserInfo.USER_ID,
                                            ConstantEnum.UserControl.CUSTOMERSERVICE_ComplaintInfo,
                                            ConstantEnum.Operate.AddNewRecords);
            UIHelper.BindCodesToDdl(ddlComplaintType, "COMP_TYP_CD", false);

            // Starts with the product layout. InitData and ddlComplaintType_SelectedIndexChanged
            // switch the rows by complaint type.
            InformOthers.Visible = false;
            UIHelper.BindCodesToDdl(ddlStatus, "COMP_STATE_CD", false);
            UIHelper.BindCodesToDdl(ddlSource, "CustomerService_Source_CD", false);
            // ddlProblemType is the only list bound without the false argument. InitData selects
            // the value "" in it for a stored 0, so this list needs an item whose value is empty.
            UIHelper.BindCodesToDdl(ddlProblemType, "PROBLEM_TYP_CD");
            UIHelper.BindCodesToDdl(ddlObjectType, "COMP_OBJ_TYP_CD", false);
            UIHelper.BindCodesToDdl(ddlProduct, "PROD_TYP_CD", false);

            // Client handlers for the cascading location lists. The server rebuilds these lists
            // only in BindCountryProviceCity on first load.
            ddlCountry.Attributes["onChange"] = "changeCountry()";
            ddlProvince.Attributes["onChange"] = "changeProvince()";
            ddlCity.Attributes["onChange"] = "changeCity()";

            // After the picker dialog returns, btnSearchCust_Click reads the chosen customer from
            // Session["SearchCust"].
            ShowModalDialog2(btnSearchCust, "COMMON_LABEL_CUST_SELECT",
                "CustomerResource/SelectCustomer.aspx?SearchType=single&isUpdate=y", 863, 660, true);

            // The pipe-separated string lists control ids that are handed to the helper together
            // with the validator id of Req2. The employee search below does the same with Req3.
            ShowModalDialogClientReturn(btnSearchProd, "COMMON_LABEL_PROD_SELECT",
             "SystemSetting/SelectProduct_sub.aspx?SearchType=single", 863, 630, "hdnProdNo|txtProdName|ddlProduct|ddlProduct|ddlProduct", Req2.ID);
            ShowModalDialogClientReturn(btnSearchEmp, "COMMON_LABEL_EMP_SELECT",
            "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "txtObject|txtObject", Req3.ID);
            // On a new record the product key is still empty at this point. The URL is built again
            // once the record is saved or loaded.
            ShowModalDialog2(btnChangeProduct,
                "COMMON_LABLE_PRODUCT_REPLACE",
                "CustomerService/ProductReplace.aspx?&prokey=" + HttpUtility.UrlEncode(this.hdnProdNo.Value)
                + "&actionType=3&revType=2&relationKey=" + HttpUtility.UrlEncode(Request["compKey"]), 600, 400, true);
            // The script-escaped text is used because the message sits inside a single-quoted
            // JavaScript string literal.
            btnReopen.Attributes["onclick"] = "return reopenConfirm('" + GetMutillanguageForScript("CustomerService_SureToReopen") + "')";
            // Shows an uploading caption in lblFileUp on the client while the postback runs.
            // btnUpload_Click clears the label afterwards.
            btnUpload.Attributes["onclick"] = "return ShowInfo('" + lblFileUp.ClientID + "','" + GetMutillanguageForScript("SalesBehavior_FileUploading") + "');";

            // InitControl runs first because it disables every control for edit and view. InitData
            // then sets the status-dependent buttons on top of that.
            this.InitControl(Request.QueryString["op"]);
            if (Request.QueryString["op"] != "new")
            {
                // If the record is missing, the window is closed and the rest of the setup is
                // skipped.
                if (this.InitData(Request.QueryString["compKey"]) == false)
                    return;
                // The edit link opens this same page again in edit mode for the same key.
                // SetEditEnable controls whether the link's container is shown.
                this.btnEdit.NavigateUrl = "~/CustomerService/ComplainInfo.aspx?op=edit&compKey=" + Request.QueryString["compKey"];
            }
            if (Request.QueryString["op"] == "view")
            {

                // In view mode the edit link is shown only for an open record and a user with add
                // rights. SetEditEnable also reloads comp.
                SetEditEnable(this.Request["compKey"]);
            }
            // The hidden fields hold the saved ids. Binding happens after the data loads so each
            // list gets the right parent selection, and 0 selects the leading "none" item.
            BindCountryProviceCity(Method.FixToInt(hdnCountry.Value), Method.FixToInt(hdnProvince.Value), Method.FixToInt(hdnCity.Value));

            // The extra parameter is given as a quoted client id list in script form, which is why
            // the id is wrapped in single quotes.
            string strExtraParameterIDs1 = "'hdnCustKey'";
            AutoCompleteAsyn.SetAttribute(this.txtCustName, this.hdnCustKey.ID, this.req4.ID.ToString(), ConstantEnum.UserControl.CUSTOMERSERVICE_ComplaintInfo, "GetCustName", "CheckCustData", strExtraParameterIDs1);

            AutoCompleteAsyn.SetAttribute(this.txtProdName, this.hdnProdNo.ID, this.Req2.ID.ToString(), "ComplaintProdOther", "GetProductInfoByName", "CheckProductData", "'txtProdName','hdnProdNo'");

            // txtObject has no hidden key field, so for non-product complaints the typed text
            // itself is what BindMode stores as CLP_TARGET.
            AutoCompleteAsyn.SetAttribute(this.txtObject, "''", this.Req3.ClientID, "none", "GetComplaintObjInfo", "", "", "{type:\"ComplaintObj\",value:\"\"}");

            // Loads the stored attachments for hfKey into ViewState. For a new record the key is
            // empty, so the list starts with whatever is stored under an empty key.
            BindAttachments();
            // Built with the key as it is now. After a new record is saved, btnSave_Click builds
            // the link again with the new key.
            SetRelateActitiveClick(this.hfKey.Value);
        }
    }

    /// <summary>
    /// Sets the mode-dependent state: edit and view lock the form and offer only attachment saving,
    /// and new unlocks the pickers and prefills from the custkey query value.
    /// </summary>
    private void InitControl(string op)
    {
        this.hfOptype.Value = op;
        if (Request["compKey"] != null)
        {
            // Taken from the query before InitData confirms that the record exists. InitData
            // overwrites it with the stored key.
            this.hfKey.Value = Request["compKey"].ToString();
        }
        if (op == "view" || op == "edit")
        {
            // Every control on the page is disabled first, and the lines below enable or show only
            // the ones each mode needs, so this call must come first.
            UIHelper.ChangeControlsEnable(this.Page, false);

            btnSearchCust.Enabled = false;
            btnSearchProd.Enabled = false;
            btnSearchEmp.Enabled = false;

            txtDate.Enabled = false;
            // Save stays hidden in both edit and view, so btnSaveAttachment is the only save
            // action these modes offer.
            btnSave.Visible = false;

            btnSaveAttachment.Visible = true;
            btnClose.Enabled = true;
            if (op == "view")
            {
                // View mode also locks uploads, hides the delete column and hides the attachment
                // save button.
                this.btnUpload.Enabled = false;
                this.gvAttachment.Columns[2].Visible = false;
                btnSaveAttachment.Visible = false;
            }
            // Add rights only. InitData later refines this by status and by whether the current
            // user is the creator.
            btnEndCase.Visible = Authorization.Validate(this.UserInfo.USER_ID,
                    ConstantEnum.UserControl.CUSTOMERSERVICE_ComplaintInfo,
                    ConstantEnum.Operate.AddNewRecords);
            CloseConfirm(btnClose);

        }
        else if (op == "new")
        {
            lnkRelateActivity.Visible = false;
            // For a new record, closing asks the user to confirm the cancel. The edit and view
            // modes use the plain close confirmation.
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            btnSearchCust.Enabled = true;
            btnSearchProd.Enabled = true;
            btnSearchEmp.Enabled = true;
            btnReopen.Visible = false;
            btnEndCase.Visible = false;
            btnEndCase.Enabled = false;
            btnVisit.Enabled = false;
            btnChangeProduct.Enabled = false;
            btnSaveAttachment.Visible = false;
            // Prefills the customer fields when the page is opened from a customer with a
            // non-empty custkey value.
            if (Request["custkey"] != null && Request["custkey"].ToString() != "")
            {
                CustBLL custBLL = new CustBLL();
                Cust custs = custBLL.SearchCustByKey(Request["custkey"].ToString());
                if (custs != null)
                {
                    hdnCustKey.Value = custs.CUST_KEY;
                    txtCustName.Text = custs.CUS_NM_LINE;
                    txtContactTel.Text = custs.CUS_PHONE_NO;
                    txtConactMan.Text = custs.ContactMan.CCM_NAME;
                    txtEmail.Text = custs.CUS_EMAIL;
                    txtAddr.Text = custs.CUS_ADDR_LINE;
                    // An id of 0 is skipped, so the hidden field stays empty rather than holding
                    // 0.
                    if (custs.CUS_ADDR_COUNTRY_ID != 0)
                    {
                        // This selection does not last, because BindCountryProviceCity later
                        // rebinds ddlCountry and selects the value from hdnCountry.
                        ddlCountry.SelectedValue = custs.CUS_ADDR_COUNTRY_ID.ToString();
                        hdnCountry.Value = custs.CUS_ADDR_COUNTRY_ID.ToString();
                    }
                    if (custs.CUS_ADDR_STATE_ID != 0)
                    {
                        hdnProvince.Value = custs.CUS_ADDR_STATE_ID.ToString();
                    }
                    if (custs.CUS_ADDR_CITY_ID != 0)
                        hdnCity.Value = custs.CUS_ADDR_CITY_ID.ToString();
                }
            }
            // Short date in the current culture followed by 24-hour hours and minutes. BindMode
            // parses this text back, so the seconds are dropped.
            this.txtDate.Text = string.Format("{0:d} {0:HH:mm}", DateTime.Now);
            // A caption only. btnSave_Click replaces the key with an IDGenerator value on insert.
            txtComplaintNo.Text = GetMutillanguage("COMMON_Message_AutoNumber");
            // Display only. On insert btnSave_Click sets CLP_CREATE_BY, CLP_EMP_NO and
            // CLP_CURRENT_PROC_BY from the current user's employee number.
            txtCreater.Text = UserInfo.EMP_NAME;
            this.txtCurrProcesser.Text = UserInfo.EMP_NAME;
        }
    }

    /// <summary>
    /// Builds the three cascading lists in the same way: fetch, run the text column through
    /// GetMutillanguageDataTable, sort by name, bind, add a "none" item with value "0" at the top,
    /// then select the given id. Each id must be in its list; 0 always is. Assigning a
    /// SelectedValue that is missing from a populated list throws ArgumentOutOfRangeException.
    /// </summary>
    private void BindCountryProviceCity(int iCountryID, int iProvieceID, int iCityID)
    {
        DictCountryData allCountry = DictionaryHelper.GetAllCountry();
        // This runs before the view is sorted, so the sort uses the column values as
        // GetMutillanguageDataTable leaves them.
        GetMutillanguageDataTable(allCountry, new string[] { "COUNTRY" });
        ddlCountry.DataTextField = "COUNTRY";
        ddlCountry.DataValueField = "COUNTRY_ID";
        if (allCountry != null && allCountry.Tables.Count > 0)
        {
            DataView dv = allCountry.Tables[0].DefaultView;
            // Sorting the default view and calling ToTable gives a sorted copy, and the list is
            // bound to that copy.
            dv.Sort = "COUNTRY";
            ddlCountry.DataSource = dv.ToTable();
            ddlCountry.DataBind();
        }
        // Inserted after DataBind, because DataBind replaces the items and would drop an item
        // added before it.
        ddlCountry.Items.Insert(0, new ListItem(GetMutillanguage("DICT_COUNTRIES_NONE"), "0"));
        ddlCountry.SelectedValue = iCountryID.ToString();

        //Get the Provice List based on Current Country...
        DictProvinceData ProvinceDS = DictionaryHelper.GetProvinceListByCountryID(iCountryID.ToString());
        GetMutillanguageDataTable(ProvinceDS, new string[] { "PROVINCE" });
        ddlProvince.DataTextField = "PROVINCE";
        ddlProvince.DataValueField = "PROVINCE_ID";
        if (ProvinceDS != null && ProvinceDS.Tables.Count > 0)
        {
            DataView dv1 = ProvinceDS.Tables[0].DefaultView;
            dv1.Sort = "PROVINCE";
            ddlProvince.DataSource = dv1.ToTable();
            ddlProvince.DataBind();
        }
        ddlProvince.Items.Insert(0, new ListItem(GetMutillanguage("DICT_PROVINCES_NONE"), "0"));
        ddlProvince.SelectedValue = iProvieceID.ToString();

        //Get the City List based on Current Province...
        DictCityData CityDS = DictionaryHelper.GetCityListByProvinceID(iProvieceID);
        GetMutillanguageDataTable(CityDS, new string[] { "CITY" });
        ddlCity.DataTextField = "CITY";
        ddlCity.DataValueField = "CITY_ID";
        if (CityDS != null && CityDS.Tables.Count > 0)
        {
            DataView dv2 = CityDS.Tables[0].DefaultView;
            dv2.Sort = "CITY";
            ddlCity.DataSource = dv2.ToTable();
            ddlCity.DataBind();
        }
        ddlCity.Items.Insert(0, new ListItem(GetMutillanguage("DICT_CITIES_NONE"), "0"));
        ddlCity.SelectedValue = iCityID.ToString();
    }

    /// <summary>
    /// Loads the complaint and fills the form, the dialog links, the current processor, the buttons
    /// allowed by status and creator, and the follow-up grid. It returns false and closes the
    /// window when the record is gone. btnProcess_Click calls it again to refresh the page after
    /// its dialog.
    /// </summary>
    private bool InitData(string compKey)
    {
        // The loaded model replaces comp, so anything later in this request that reads comp sees
        // the stored record.
        comp = compBl.GetModel(compKey);
        if (comp != null)
        {
            this.hfKey.Value = comp.CLP_KEY;
            ddlComplaintType.SelectedValue = Method.FixToString(comp.CLP_TYPE);
            // Type 0 is a product complaint, where the target is a product key. Other types use a
            // free-text target with an object type, and object type 2 also gets employee search.
            if (comp.CLP_TYPE == 0)
            {
                InformPro.Visible = true;
                lblProblemType.Visible = true;
                ddlProblemType.Visible = true;
                InformOthers.Visible = false;
                // If the product is no longer found, the name and hdnProdNo stay unset, and a
                // later BindMode then reads an empty product key.
                ProductListE prod = new ProductListBL().GetModel(comp.CLP_TARGET);
                if (prod != null)
                {
                    this.txtProdName.Text = prod.PROD_NAME;
                    this.hdnProdNo.Value = comp.CLP_TARGET;
                }
                // A stored 0 maps to "", which selects the empty item in the problem type list.
                ddlProblemType.SelectedValue = comp.CLP_PROB_TYPE == 0 ? "" : comp.CLP_PROB_TYPE.ToString();
                ddlProduct.SelectedValue = Method.FixToString(comp.CLP_PROD_TYPE_CD);
            }
            else
            {
                InformPro.Visible = false;
                lblProblemType.Visible = false;
                ddlProblemType.Visible = false;
                InformOthers.Visible = true;
                ddlObjectType.SelectedValue = Method.FixToString(comp.CLP_TARGET_TYPE);
                txtObject.Text = comp.CLP_TARGET;
                // Employee search is offered only for object type 2.
                // ddlObjectType_SelectedIndexChanged applies the same rule when the user changes
                // the type.
                if (ddlObjectType.SelectedValue == "2")
                {
                    btnSearchEmp.Visible = true;

                }
            }

            txtDate.Text = string.Format("{0:d} {0:HH:mm}", comp.CLP_DATE);
            txtComplaintNo.Text = comp.CLP_KEY;
            this.txtCustName.Text = comp.CLP_CUST_NAME;
            this.txtContactTel.Text = comp.CLP_CUST_TEL;
            this.txtConactMan.Text = comp.CLP_CONTACTS;
            this.hdnCountry.Value = Method.FixToString(comp.CLP_CUST_COUNTRYID);
            this.hdnProvince.Value = Method.FixToString(comp.CLP_PROVINCE_CD);
            this.hdnCity.Value = Method.FixToString(comp.CLP_CITY_CD);
            this.txtEmail.Text = comp.CLP_CUST_EMAIL;
            this.txtAddr.Text = comp.CLP_CUST_DETAIL_ADDR;
            this.txtSubject.Text = comp.CLP_SUBJECT;
            txtProblemDesc.Text = comp.CLP_PROB_DESC;
            ddlStatus.SelectedValue = Method.FixToString(comp.CLP_STATUS);
            ddlSource.SelectedValue = Method.FixToString(comp.CLP_CMP_SOURCE);
            // Processing (actionType 1), return visit (2) and product replacement (3) all open
            // with revType 2. That matches the REV_TYPE=2 filter in GetReturnVisitInfo.
            ShowModalDialog2(this.btnProcess, "CODE_DESCR_COMP_PROCESS_TYPE_1",
                "CustomerService/RetureVisitInfo.aspx?relationKey=" + comp.CLP_KEY
                + "&actionType=1&revType=2", 530, 350, true);

            ShowModalDialog2(this.btnVisit, "CODE_DESCR_COMP_PROCESS_TYPE_2",
            "CustomerService/RetureVisitInfo.aspx?relationKey=" + comp.CLP_KEY
            + "&actionType=2&revType=2", 530, 350, true);

            ShowModalDialog2(this.btnChangeProduct,
                "COMMON_LABLE_PRODUCT_REPLACE",
                "CustomerService/ProductReplace.aspx?&prokey=" + HttpUtility.UrlEncode(this.hdnProdNo.Value)
                + "&actionType=3&revType=2&relationKey=" + HttpUtility.UrlEncode(comp.CLP_KEY), 600, 400, true);

            // The current processor is looked up by employee number. If no employee is found, the
            // box keeps its earlier text.
            EMPLOYEE staff = new EmployeeBL().GetModel(comp.CLP_CURRENT_PROC_BY);
            if (staff != null)
            {
                txtCurrProcesser.Text = staff.EMP_NAME;
            }

            // The creator's display name goes to the text box, while hdnCreator keeps the employee
            // number used for the creator checks.
            this.txtCreater.Text = comp.CLP_ESCOWNER_NAME;
            this.hdnCreator.Value = comp.CLP_EMP_NO;
            // Saved so that CheckRecord can later detect a status change made by someone else.
            hfStatus.Value = comp.CLP_STATUS.ToString();
            // Status 2 means closed: only the creator, with add rights, may reopen it, and
            // processing is disabled. Any other status lets the creator close the case.
            if (comp.CLP_STATUS == 2)
            {
                if (UserInfo.EMP_EMP_NO == comp.CLP_EMP_NO)
                {
                    btnReopen.Visible = Authorization.Validate(this.UserInfo.USER_ID,
                                    ConstantEnum.UserControl.CUSTOMERSERVICE_ComplaintInfo,
                                     ConstantEnum.Operate.AddNewRecords);
                }
                else
                {
                    btnReopen.Visible = false;
                }

                btnEndCase.Visible = false;
                btnProcess.Enabled = false;
            }
            else
            {
                btnReopen.Visible = false;
                btnProcess.Enabled = true;
                if (UserInfo.EMP_EMP_NO == comp.CLP_EMP_NO)
                {
                    btnEndCase.Visible = Authorization.Validate(this.UserInfo.USER_ID,
                                    ConstantEnum.UserControl.CUSTOMERSERVICE_ComplaintInfo,
                                     ConstantEnum.Operate.AddNewRecords);
                }
                else
                {
                    btnEndCase.Visible = false;
                }
            }
            // Refreshes the follow-up grid for this complaint.
            this.GetReturnVisitInfo(comp.CLP_KEY);

        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Fills gvFee with the completed follow-ups of type 2 for one complaint. The filter text
    /// starts with " AND", so it is appended to the conditions of ReturnVisitBL.GetList. A null key
    /// becomes "". If GetList returns null, the grid keeps its earlier binding.
    /// </summary>
    private void GetReturnVisitInfo(string clpKey)
    {
        // Single quotes are doubled because the key is put inside an N'...' SQL literal in the
        // filter text.
        string safeKey = (clpKey ?? "").Replace("'", "''");
        // Example: key AB'1 becomes AB''1 and gives the filter REV_ADV_CLP_KEY=N'AB''1'.
        DataTable dt = new ReturnVisitBL().GetList(" AND REV_COMPLETE_FG=1 AND REV_TYPE=2 AND REV_ADV_CLP_KEY=N'" + safeKey + "'");
        if (dt != null)
        {
            this.gvFee.DataSource = dt;
            this.gvFee.DataBind();
        }
    }

    /// <summary>
    /// Copies the form into comp. For non-product types, the product type and problem type are
    /// cleared to 0 so that no product data is kept.
    /// </summary>
    private void BindMode()
    {
        comp.CLP_TYPE = Method.FixToInt(this.ddlComplaintType.SelectedValue);
        // Parses the text written as date plus hours and minutes, as shown in InitControl and
        // InitData.
        comp.CLP_DATE = Method.FixToDateTime(txtDate.Text.Trim());
        // For a new record this is still the auto-number caption until btnSave_Click replaces it.
        // btnSaveAttachment_Click uses it as the key of the stored complaint.
        comp.CLP_KEY = txtComplaintNo.Text.Trim();
        comp.CLP_CUST_NAME = this.txtCustName.Text.Trim();
        comp.CLP_CUST_KEY = this.hdnCustKey.Value.Trim();
        comp.CLP_CUST_TEL = this.txtContactTel.Text.Trim();
        // The location ids come from the hidden fields and not from the drop-downs.
        comp.CLP_CUST_COUNTRYID = Method.FixToInt(this.hdnCountry.Value);
        comp.CLP_PROVINCE_CD = Method.FixToInt(this.hdnProvince.Value);
        comp.CLP_CITY_CD = Method.FixToInt(this.hdnCity.Value);
        comp.CLP_CUST_EMAIL = this.txtEmail.Text.Trim();
        comp.CLP_CUST_DETAIL_ADDR = this.txtAddr.Text.Trim();
        comp.CLP_SUBJECT = this.txtSubject.Text.Trim();
        comp.CLP_CONTACTS = this.txtConactMan.Text.Trim();
        if (comp.CLP_TYPE == 0)
        {
            comp.CLP_TARGET = this.hdnProdNo.Value;
            comp.CLP_PROD_TYPE_CD = Method.FixToInt(ddlProduct.SelectedValue);
            comp.CLP_PROB_TYPE = Method.FixToInt(ddlProblemType.SelectedValue);
            comp.CLP_TARGET_TYPE = 0;
        }
        else
        {
            comp.CLP_PROD_TYPE_CD = 0;
            comp.CLP_PROB_TYPE = 0;
            comp.CLP_SOLUTION = "";
            comp.CLP_TARGET = txtObject.Text.Trim();
            comp.CLP_TARGET_TYPE = Method.FixToInt(ddlObjectType.SelectedValue);
        }
        comp.CLP_PROB_DESC = txtProblemDesc.Text.Trim();
        comp.CLP_CMP_SOURCE = Method.FixToInt(ddlSource.SelectedValue);

        // Every save through this model sends empty values for CLP_SOLUTION and CLP_DESC, whatever
        // the type.
        comp.CLP_SOLUTION = "";
        comp.CLP_DESC = "";
        comp.CLP_STATUS = Method.FixToInt(ddlStatus.SelectedValue);
    }
    /// <summary>
    /// Inserts or updates the complaint depending on hfOptype, writes the pending attachment
    /// changes, and then locks the form. A successful save sets ViewState["hasSave"], so a later
    /// save request on the same page stops at the guard.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        this.lblMsg.Text = "";
        // When the check reports a missing required value, Page.Validate runs so the validators
        // show their messages, and nothing is saved.
        if (UIHelper.CheckIsNullOrEmpty(this.txtDate, this.txtCustName, this.txtSubject))
        {
            this.Page.Validate();
            return;
        }
        // Guards against a second save from a repeated postback once this page has already saved.
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
            return;
        string type = this.hfOptype.Value;

        // BindMode runs first so that comp holds the form values before the attachment list is
        // attached to it.
        BindMode();
        List<ATTACHMENT> tempattachments = new List<ATTACHMENT>();
        List<ATTACHMENT> needToSave = new List<ATTACHMENT>();
        // Only status 1 (new) and status 2 (to delete) rows go with the model. Status 0 rows are
        // already stored and need no action.
        if (ViewState["Attachments"] != null)
            tempattachments = ViewState["Attachments"] as List<ATTACHMENT>;
        if (tempattachments.Count > 0)
        {
            foreach (ATTACHMENT attach in tempattachments)
            {
                ATTACHMENT attch = attach;
                if (attch.AT_STATUS != (int)ConstantEnum.AttachmentStatus.NoChange)
                {
                    needToSave.Add(attch);
                }
            }
            if (needToSave.Count > 0)
            {
                // SO_ATTACHMENTS is set only when there are changes, and SaveAttachmentsInfo does
                // nothing when it is null.
                comp.SO_ATTACHMENTS = needToSave;
            }
        }
        string clientScript = "";
        if (type == "new")
        {
            // New keys come from IDGenerator. Any text in the number box, which shows the
            // auto-number caption, is overwritten here.
            comp.CLP_KEY = IDGenerator.GetID(ConstantEnum.AutoIDType.CustomerComplaint);
            comp.CLP_CREATE_BY = UserInfo.EMP_EMP_NO;
            comp.CLP_EMP_NO = UserInfo.EMP_EMP_NO;
            comp.CLP_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            comp.CLP_CURRENT_PROC_BY = UserInfo.EMP_EMP_NO;
             
            // Attachments are written only after the insert succeeds, because SaveAttachmentsInfo
            // stamps every row with the new CLP_KEY.
            if (compBl.Add(comp))
            {
                SaveAttachmentsInfo(comp);
                // The dialog links are rebuilt because the ones from Page_Load were built before
                // the record had a key.
                ShowModalDialog2(this.btnProcess, "CODE_DESCR_COMP_PROCESS_TYPE_1",
                 "CustomerService/RetureVisitInfo.aspx?relationKey=" + comp.CLP_KEY
                 + "&actionType=1&revType=2", 530, 350, true);

                ShowModalDialog2(this.btnVisit, "CODE_DESCR_COMP_PROCESS_TYPE_2",
                "CustomerService/RetureVisitInfo.aspx?relationKey=" + comp.CLP_KEY
                + "&actionType=2&revType=2", 530, 350, true);

                ShowModalDialog2(this.btnChangeProduct,
                "COMMON_LABLE_PRODUCT_REPLACE",
                "CustomerService/ProductReplace.aspx?&prokey=" + HttpUtility.UrlEncode(this.hdnProdNo.Value)
                + "&actionType=3&revType=2&relationKey=" + HttpUtility.UrlEncode(comp.CLP_KEY), 600, 400, true);

                this.hfKey.Value = comp.CLP_KEY;
                txtComplaintNo.Text = comp.CLP_KEY;
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerComplaint, comp.CLP_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Insert);
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                btnSave.Enabled = false;
                // Blocks a second insert from the same page. The guard near the top of this method
                // checks this flag.
                this.ViewState["hasSave"] = "1";
                ddlComplaintType.Enabled = false;
                UIHelper.ChangeControlsEnable(this.Page, false);
                txtDate.Enabled = false;
                btnSearchCust.Enabled = false;
                btnSearchProd.Enabled = false;
                btnSearchEmp.Enabled = false;
                // Once saved, end case follows add rights and becomes enabled, which matches an
                // open record created by this user.
                btnEndCase.Visible = Authorization.Validate(UserInfo.USER_ID,
                ConstantEnum.UserControl.CUSTOMERSERVICE_ComplaintInfo,
                ConstantEnum.Operate.AddNewRecords);
                btnEndCase.Enabled = true;
                btnProcess.Enabled = true;
                btnVisit.Enabled = true;
                btnChangeProduct.Enabled = true;
                // Sets window.returnValue, the value a modal dialog hands back to the window that
                // opened it.
                clientScript += "window.returnValue = true;";
                CloseConfirm(btnClose);
                // The list is cleared so that BindAttachments reloads it from the database under
                // the new key, and the saved files then show as stored rows.
                ViewState.Remove("Attachments");
                BindAttachments();
                this.lnkRelateActivity.Visible = true;
                SetRelateActitiveClick(this.hfKey.Value);
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
            // SetEditEnable reloads comp from the database by this key and decides whether the
            // edit link is shown.
            SetEditEnable(comp.CLP_KEY);
            this.btnEdit.NavigateUrl = "~/CustomerService/ComplainInfo.aspx?op=edit&compKey=" + comp.CLP_KEY;

        }
        else if (type == "edit")
        {
            // The stored status must still match hfStatus, or the window closes without updating.
            if (CheckRecord() == false)
                return;
            comp.CLP_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            // The returned model is discarded, so this call does not change comp.
            compBl.GetModel(comp.CLP_KEY);
            if (compBl.Update(comp))
            {
                this.hfKey.Value = comp.CLP_KEY;
                this.hfStatus.Value = comp.CLP_STATUS.ToString();
                SaveAttachmentsInfo(comp);
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerComplaint, comp.CLP_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                btnSave.Enabled = false;
                this.ViewState["hasSave"] = "1";
                // After an edit save, end case is shown only for type 0 complaints.
                if (comp.CLP_TYPE == 0)
                    btnEndCase.Visible = true;
                ddlComplaintType.Enabled = false;
                UIHelper.ChangeControlsEnable(this.Page, false);
                txtDate.Enabled = false;
                btnSearchCust.Enabled = false;
                btnSearchProd.Enabled = false;
                btnSearchEmp.Enabled = false;
                clientScript += "window.returnValue = true;";
                CloseConfirm(btnClose);
                ViewState.Remove("Attachments");
                BindAttachments();
                SetEditEnable(comp.CLP_KEY);
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
        }
        // After a successful save the page is read-only, so attachment editing is switched off to
        // match.
        if (btnSave.Enabled == false)
        {
            this.btnUpload.Enabled = false;
            this.gvAttachment.Columns[2].Visible = false;
            btnSaveAttachment.Visible = false;
        }
        // On failure clientScript is still empty, so no return value is set.
        ExecuteClientFunction(clientScript);
    }
    /// <summary>
    /// Fills the customer fields from the selection the customer picker dialog leaves in the
    /// session, then removes it so it is used only once.
    /// </summary>
    protected void btnSearchCust_Click(object sender, EventArgs e)
    {
        if (Session["SearchCust"] != null)
        {
            Cust cust = Session["SearchCust"] as Cust;
            hdnCustKey.Value = cust.CUST_KEY;
            txtContactTel.Text = cust.CUS_PHONE_NO.Trim();

            // Only the hidden ids change here. The location drop-downs are not rebound on this
            // postback, and ids of 0 are copied as they are.
            hdnCountry.Value = cust.CUS_ADDR_COUNTRY_ID.ToString();
            hdnProvince.Value = cust.CUS_ADDR_STATE_ID.ToString();
            hdnCity.Value = cust.CUS_ADDR_CITY_ID.ToString();
            txtCustName.Text = cust.CUS_NM_LINE;
            txtAddr.Text = cust.CUS_ADDR_LINE;
            txtEmail.Text = cust.CUS_EMAIL.Trim();
            txtConactMan.Text = cust.ContactMan.CCM_NAME;
            Session.Remove("SearchCust");
        }
    }

    /// <summary>
    /// Changing the object type clears the target text, because the same box holds a different kind
    /// of target for each type.
    /// </summary>
    protected void ddlObjectType_SelectedIndexChanged(object sender, EventArgs e)
    {
        txtObject.Text = "";
        if (ddlObjectType.SelectedValue == "2")
        {
            btnSearchEmp.Visible = true;
        }
        else
        {
            btnSearchEmp.Visible = false;
        }
    }

    /// <summary>
    /// Sets the status back to 1 (open) and logs a completed follow-up record of type 2 noting the
    /// reopen. Attachment controls are re-enabled before the check, so they stay enabled even if
    /// the check fails.
    /// </summary>
    protected void btnReopen_Click(object sender, EventArgs e)
    {
        // In view or new mode the attachment save button is shown as well as enabled. In edit mode
        // it is already visible and only needs enabling.
        if (this.hfOptype.Value == "view" || this.hfOptype.Value == "new")
        {
            this.btnSaveAttachment.Visible = true;
            this.btnSaveAttachment.Enabled = true;
        }
        if (this.hfOptype.Value == "edit")
        {
            this.btnSaveAttachment.Enabled = true;
        }
        btnUpload.Enabled = true;
        gvAttachment.Columns[2].Visible = true;
        // hfStatus should still hold 2 here. If the stored status differs, the window closes.
        if (CheckRecord() == false)
            return;
        Complaint model = new Complaint();
        model.CLP_KEY = txtComplaintNo.Text;
        model.CLP_STATUS = 1;
        // hfStatus is set to 1 before the update runs, so it reads 1 even when UpdateStatus fails.
        hfStatus.Value = "1";
        model.CLP_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
        model.CLP_LST_MAINT_DT = System.DateTime.Now;
        if (compBl.UpdateStatus(model))
        {
            ddlStatus.SelectedValue = "1";
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerComplaint, model.CLP_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
            ExecuteClientFunction("window.returnValue = true;");
            CloseConfirm(btnClose);
            btnSave.Enabled = false;
            btnReopen.Visible = false;
            // Add rights decide both processing and, for the creator only, end case.
            bool txUsed = Authorization.Validate(UserInfo.USER_ID,
                                    ConstantEnum.UserControl.CUSTOMERSERVICE_ComplaintInfo,
                                     ConstantEnum.Operate.AddNewRecords);
            btnProcess.Enabled = txUsed;
            if (UserInfo.EMP_EMP_NO == this.hdnCreator.Value)
            {
                btnEndCase.Visible = txUsed;
            }
            else
            {
                btnEndCase.Visible = false;
            }
            btnEndCase.Enabled = true;
            // REV_TYPE 2 and REV_COMPLETE_FG true make this record pass the GetReturnVisitInfo
            // filter, so the grid refresh below shows it.
            ReturnVisit visitModel = new ReturnVisit();
            ReturnVisitBL visitBl = new ReturnVisitBL();
            visitModel.REV_ADV_CLP_KEY = txtComplaintNo.Text.Trim();
            visitModel.REV_DEALWITH_DT = System.DateTime.Now;
            visitModel.REV_DEALWITH_BY = UserInfo.EMP_EMP_NO;
            visitModel.REV_TYPE = 2;
            visitModel.REV_RESULT = GetMutillanguage("CustomerService_Reopen");
            visitModel.REV_RESULT_TYPE = 1;
            visitModel.REV_CUST_SATIS = 0;
            visitModel.REV_NEXT_ACTION = 0;
            // The complaint key is used to look up an advisory. The waiting employee is set only
            // when one exists.
            Advisories adv = new AdvisoriesBL().GetModel(visitModel.REV_ADV_CLP_KEY);
            if (adv != null)
            {
                visitModel.REV_WAIT_EMP_NO = adv.ADV_CREATE_BY;
            }
            visitModel.REV_COMPLETE_FG = true;
            visitModel.REV_CREAT_DT = System.DateTime.Now;
            visitBl.Add(visitModel);
            // Rebinds gvFee so that the reopen entry appears.
            this.GetReturnVisitInfo(txtComplaintNo.Text.Trim());
            SetEditEnable(model.CLP_KEY);
            // This overrides SetEditEnable, which shows the link for status 1, so after a reopen
            // the edit link stays hidden on this page.
            topEditDiv.Visible = false;
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
    }

    /// <summary>
    /// Switches between the product rows (type 0) and the other-target rows. These are the same
    /// rows that InitData sets for a stored record.
    /// </summary>
    protected void ddlComplaintType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (this.ddlComplaintType.SelectedValue == "0")
        {
            InformPro.Visible = true;
            lblProblemType.Visible = true;
            ddlProblemType.Visible = true;
            InformOthers.Visible = false;
        }
        else
        {
            InformPro.Visible = false;
            lblProblemType.Visible = false;
            ddlProblemType.Visible = false;
            InformOthers.Visible = true;
        }

        // Tells the client script to rebind the lists after the visibility of the product and
        // other-target rows changes.
        ExecuteClientFunction("BindDDl()");
    }

    /// <summary>
    /// Runs after the processing dialog. It reloads the whole record so that status, processor,
    /// buttons and hfStatus reflect what the dialog changed.
    /// </summary>
    protected void btnProcess_Click(object sender, EventArgs e)
    {
        if (CheckRecord() == false)
            return;
        InitData(this.hfKey.Value);
        ExecuteClientFunction("window.returnValue = true;");
    }

    /// <summary>
    /// Runs after the return visit dialog. Only the follow-up grid is refreshed.
    /// </summary>
    protected void btnVisit_Click(object sender, EventArgs e)
    {
        if (CheckRecord() == false)
            return;
        this.GetReturnVisitInfo(this.hfKey.Value);
        ExecuteClientFunction("window.returnValue = true;");
    }
    /// <summary>
    /// Pending attachment changes are saved first, then the status is set to 2 (closed). Only the
    /// creator with add rights is offered reopen afterwards.
    /// </summary>
    protected void btnEndCase_Click(object sender, EventArgs e)
    {
        // Called with null arguments, which that handler does not use. It runs before CheckRecord,
        // so the attachment changes are written even if the check then stops the close.
        btnSaveAttachment_Click(null, null);

        if (CheckRecord() == false)
        {
            return;
        }
        Complaint model = new Complaint();
        // The key is read from txtComplaintNo, which InitData and btnSave_Click fill with CLP_KEY.
        model.CLP_KEY = txtComplaintNo.Text;
        model.CLP_STATUS = 2;
        hfStatus.Value = "2";
        model.CLP_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
        model.CLP_LST_MAINT_DT = System.DateTime.Now;
        if (compBl.UpdateStatus(model))
        {
            ddlStatus.SelectedValue = "2";
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerComplaint, model.CLP_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
            ExecuteClientFunction("window.returnValue = true;");
            CloseConfirm(btnClose);
            btnSave.Enabled = false;
            if (UserInfo.EMP_EMP_NO == this.hdnCreator.Value)
            {
                btnReopen.Visible = Authorization.Validate(UserInfo.USER_ID,
                   ConstantEnum.UserControl.CUSTOMERSERVICE_ComplaintInfo,
                   ConstantEnum.Operate.AddNewRecords);
            }
            else
            {
                btnReopen.Visible = false;
            }
            btnProcess.Enabled = false;
            btnEndCase.Visible = false;
            SetEditEnable(model.CLP_KEY);
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
    }

    /// <summary>
    /// Optimistic check before any state change. It compares the stored status with the status the
    /// page loaded, held in hfStatus. If another user changed the status, or deleted the record, it
    /// shows a message, closes the window and returns false.
    /// </summary>
    private bool CheckRecord()
    {
        Complaint modelCheck = new Complaint();
        modelCheck = compBl.GetModel(this.hfKey.Value);
        if (modelCheck != null)
        {
            // Compares the text of the stored int with the hidden value. For example, stored 2
            // against hfStatus "1" is a mismatch and ends the action.
            if (modelCheck.CLP_STATUS.ToString() != this.hfStatus.Value)
            {
                DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                ExecuteClientFunction("CloseWindow()");
                return false;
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

    /*upload files*/
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // An empty file name means no file was chosen, so nothing is uploaded and only the caption
        // is cleared.
        if (!string.IsNullOrEmpty(RelatedFile.PostedFile.FileName))
        {
            List<ATTACHMENT> attList = new List<ATTACHMENT>();
            // In view or edit mode, the stored attachments are loaded into ViewState first, so the
            // new upload is added to the full list.
            if (ViewState["Attachments"] == null)
            {
                //如果是view或者编辑状态下，先看原有的附件，并先保存在viewstate里
                attList = attBl.GetModelList(this.hfKey.Value, (int)ConstantEnum.AttachmentType.CustomerComplaint);
                if (attList != null)
                    ViewState["Attachments"] = attList;
            }
            FlashUpFile();
        }
        // Clears the uploading caption that the client onclick wrote.
        lblFileUp.Text = "";
    }
    /// <summary>
    /// Adds the posted file as a pending attachment. The file is saved under a "temp_&lt;employee
    /// no&gt;_&lt;guid&gt;.&lt;ext&gt;" name and listed in ViewState with status 1, so it stays
    /// temporary until SaveAttachmentsInfo renames it. The upload folder is created on demand. If
    /// that fails, the error is logged and the upload is dropped.
    /// </summary>
    private void FlashUpFile()
    {
        List<ATTACHMENT> att = ViewState["Attachments"] as List<ATTACHMENT>;
        string path = RelatedFile.PostedFile.FileName;
        path = RelatedFile.PostedFile.FileName.Trim();
        //check folder exist
        try
        {

            if (!Directory.Exists(this.upLoadPath))
                Directory.CreateDirectory(this.upLoadPath);
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
            return;
        }

        string newpath = "";
        string docName = "";
        // For example, C:\docs\report.pdf becomes report.pdf. A name with no backslash is kept
        // whole.
        docName = path.Substring(path.LastIndexOf("\\") + 1);
        // The name is cut after the last backslash because some browsers post the full client
        // path. Names longer than 60 characters are rejected.
        if (docName.Length > 60)
        {
            DisplayClientMessageByLanKey("COMMON_FileNamelen_60");
            return;
        }
        try
        {
            // The size limit is 5 MB (5 × 1024 × 1024 bytes). A file name with no dot is dropped
            // without a message.
            if (RelatedFile.PostedFile.ContentLength < 5242880)
            {
                if (path != "")
                {
                    // Splitting on '.' gives one part when the name has no dot, and such files are
                    // dropped.
                    string[] type = path.Split('.');
                    if (type.Length == 1)
                        return;
                    if (att != null && att.Count > 0)
                    {
                        // Exact, case-sensitive match on the display name.
                        ATTACHMENT attach = att.Find(attch => attch.AT_FILE_NAME == docName);
                        // The same name may be used again only if the earlier file is marked for
                        // deletion.
                        if (attach != null && attach.AT_STATUS != (int)ConstantEnum.AttachmentStatus.Del)
                        {
                            ExecuteClientFunction("ShowMessage('" + GetMutillanguageForScript("SalesBehavior_FileExiste") + "')");
                            return;
                        }
                    }
                    // A file with a blocked extension is dropped without a message.
                    if (IsServerScriptExtension(Path.GetExtension(path)))
                        return;
                    Guid guid = Guid.NewGuid();
                    // The stored name is a new GUID plus the original extension, so the user's
                    // file name never appears on disk. docName keeps it for display.
                    path = guid.ToString() + Path.GetExtension(path);
                    newpath = this.upLoadPath + @"/temp_" + UserInfo.EMP_EMP_NO + "_" + path;
                    RelatedFile.PostedFile.SaveAs(newpath);

                    ATTACHMENT attach1 = new ATTACHMENT();
                    // Pending rows get negative ids taken from the hfItemNo counter (0, -1, -2,
                    // ...), so the delete handler can find them in the list by id before they have
                    // a database id. The counter only goes up, which keeps these ids unique within
                    // the page.
                    attach1.AT_ID = -Method.FixToInt(this.hfItemNo.Value);
                    attach1.AT_FILE_NAME = docName;
                    attach1.AT_FILE_URL = "CustomerComplaint/" + @"temp_" + UserInfo.EMP_EMP_NO + "_" + path;
                    attach1.AT_TYPE = (int)ConstantEnum.AttachmentType.CustomerComplaint;
                    attach1.AT_UPLOAD_BY = UserInfo.EMP_EMP_NO;
                    attach1.AT_UPLOAD_DT = System.DateTime.Now;
                    attach1.AT_STATUS = (int)ConstantEnum.AttachmentStatus.New;
                    // Empty for a new record. SaveAttachmentsInfo overwrites it with the saved
                    // key.
                    attach1.AT_RELATION_KEY = this.hfKey.Value;
                    att.Add(attach1);
                    this.ViewState["Attachments"] = att;
                    // Example: with hfItemNo at 3 the new row gets AT_ID -3, and the counter
                    // becomes 4 for the next upload.
                    int itemNo = Method.FixToInt(this.hfItemNo.Value) + 1;
                    this.hfItemNo.Value = itemNo.ToString();
                    BindAttachments();
                }
            }
            else
            {
                DisplayClientMessageByLanKey("COMMON_Filelen_5M");
                return;
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
        }
    }

    /// <summary>
    /// Removes one attachment row. Rows already stored (status 0) are only marked 2, so they are
    /// hidden now and deleted on the next save. Pending rows (status 1) have their temp file
    /// deleted and leave the list at once.
    /// </summary>
    protected void lbtdelete_Click(object sender, EventArgs e)
    {
        List<ATTACHMENT> attList = new List<ATTACHMENT>();
        attList = ViewState["Attachments"] as List<ATTACHMENT>;
        LinkButton lb = (LinkButton)sender;
        if (lb != null)
        {
            // The link sits in a grid cell, and that cell's naming container is the row, which
            // holds the hidden key field.
            GridViewRow gvR = (GridViewRow)lb.Parent.NamingContainer;
            HiddenField hfID = gvR.Cells[1].FindControl("hfAttKey") as HiddenField;
            if (hfID != null)
            {
                // The id comes from the row's hidden field and matches AT_ID, negative for pending
                // uploads and positive for stored ones.
                ATTACHMENT attach = attList.Find(attch => attch.AT_ID == Method.FixToInt(hfID.Value));
                if (attach.AT_STATUS == (int)ConstantEnum.AttachmentStatus.NoChange)
                {
                    attach.AT_STATUS = (int)ConstantEnum.AttachmentStatus.Del;//标记删除，存数据库的时候再删除数据库记录，否则只是过程中删除
                }
                else
                {
                    // Pending rows point at their temp file, so removing the row also removes the
                    // file, and nothing remains to save for it.
                    string url = UploadMapPath + "/" + attach.AT_FILE_URL;
                    File.Delete(url);
                    attList.Remove(attach);
                }
                ViewState["Attachments"] = attList;
            }
            BindAttachments();
        }
    }

    /// <summary>
    /// Shows the attachment list. On first use it loads the stored rows into ViewState, which then
    /// holds all add and delete changes until a save clears it. Rows marked 2 are hidden but stay
    /// in the list so the save can delete them.
    /// </summary>
    private void BindAttachments()
    {
        string key = this.hfKey.Value;
        List<ATTACHMENT> attList = new List<ATTACHMENT>();
        List<ATTACHMENT> attNeedToBind = new List<ATTACHMENT>();
        // After a save clears ViewState, this branch loads the stored rows again, so renamed files
        // come back as status 0 rows.
        if (ViewState["Attachments"] == null)
        {
            attList = attBl.GetModelList(key, (int)ConstantEnum.AttachmentType.CustomerComplaint);
            ViewState["Attachments"] = attList;
        }
        else
            attList = ViewState["Attachments"] as List<ATTACHMENT>;
        if (attList.Count > 0)
        {
            foreach (ATTACHMENT attach in attList)
            {
                ATTACHMENT attch = attach;
                if (attch.AT_STATUS != (int)ConstantEnum.AttachmentStatus.Del)
                {
                    attNeedToBind.Add(attch);
                }
            }
        }
        // The grid shows every row except those marked for deletion.
        gvAttachment.DataSource = attNeedToBind;
        gvAttachment.DataBind();
    }
    /// <summary>
    /// Writes pending attachment changes for the given complaint. Status 1 rows are inserted and
    /// their temp file is renamed by dropping the "temp_&lt;employee no&gt;_" prefix, for example
    /// "CustomerComplaint/temp_E01_ab.pdf" becomes "CustomerComplaint/ab.pdf". Status 2 rows are
    /// deleted from the database and disk. A failure on one row is logged and the loop carries on
    /// with the next row.
    /// </summary>
    private void SaveAttachmentsInfo(Complaint model)
    {
        if (model.SO_ATTACHMENTS != null && model.SO_ATTACHMENTS.Count > 0)
        {
            foreach (ATTACHMENT attach in model.SO_ATTACHMENTS)
            {
                // Every row is stamped with the complaint key, which replaces the empty key that
                // pending rows got for a new record.
                attach.AT_RELATION_KEY = model.CLP_KEY;
                if (attach.AT_STATUS == (int)ConstantEnum.AttachmentStatus.New)
                {
                    // Physical paths, built by joining UploadMapPath with the relative
                    // AT_FILE_URL.
                    string oldFilename = UploadMapPath + "/" + attach.AT_FILE_URL;
                    // Only this user's prefix is removed. The temp file was named with the same
                    // employee number in FlashUpFile, so the current user must be the one who
                    // uploaded it.
                    string newFilename = oldFilename.Replace("temp_" + UserInfo.EMP_EMP_NO + "_", "");
                    attach.AT_FILE_URL = attach.AT_FILE_URL.Replace("temp_" + UserInfo.EMP_EMP_NO + "_", "");
                    try
                    {
                        // The record is inserted before the file is moved, and both use the
                        // stripped URL. If the move fails, the row stays pointing at a file name
                        // that is not yet on disk.
                        attBl.Add(attach);
                        File.Move(oldFilename, newFilename);
                    }
                    catch (Exception ex)
                    {
                        WriteExceptionLog(ex);
                    }
                }
                else if (attach.AT_STATUS == (int)ConstantEnum.AttachmentStatus.Del)//when delete the attachments
                {
                    string filepath = UploadMapPath + "/" + attach.AT_FILE_URL;
                    try
                    {
                        // Only rows marked 2 get here. They came from the database, so AT_ID holds
                        // their stored id.
                        attBl.Delete(attach.AT_ID);
                        File.Delete(filepath);
                    }
                    catch (Exception ex)
                    {
                        WriteExceptionLog(ex);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Saves only the attachment changes. BindMode runs only to fill comp, so that CLP_KEY comes
    /// from txtComplaintNo; the other complaint fields it copies are not written. Afterwards
    /// uploading and deleting are locked until the page is reset, for example by btnReopen_Click.
    /// </summary>
    protected void btnSaveAttachment_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        BindMode();
        List<ATTACHMENT> tempattachments = new List<ATTACHMENT>();
        List<ATTACHMENT> needToSave = new List<ATTACHMENT>();
        if (ViewState["Attachments"] != null)
            tempattachments = ViewState["Attachments"] as List<ATTACHMENT>;
        if (tempattachments.Count > 0)
        {
            foreach (ATTACHMENT attach in tempattachments)
            {
                ATTACHMENT attch = attach;
                if (attch.AT_STATUS != (int)ConstantEnum.AttachmentStatus.NoChange)
                {
                    needToSave.Add(attch);
                }
            }
            if (needToSave.Count > 0)
            {
                comp.SO_ATTACHMENTS = needToSave;
            }
        }
        try
        {
            // SaveAttachmentsInfo catches errors row by row, so this outer catch only sees
            // failures outside those blocks.
            SaveAttachmentsInfo(comp);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            ViewState.Remove("Attachments");
            // Keeps hfKey in line with the key the rows were saved under, so BindAttachments
            // reloads the same set.
            this.hfKey.Value = comp.CLP_KEY;
            BindAttachments();
            this.btnUpload.Enabled = false;
            this.gvAttachment.Columns[2].Visible = false;
            this.btnSaveAttachment.Enabled = false;
            // Also reloads comp and shows or hides the edit link.
            SetEditEnable(comp.CLP_KEY);
        }
        catch
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
    }
    /// <summary>
    /// Runs after the product replacement dialog and refreshes the follow-up grid.
    /// </summary>
    protected void btnChangeProduct_Click(object sender, EventArgs e)
    {
        this.GetReturnVisitInfo(this.hfKey.Value);
    }

    /// <summary>
    /// Takes the value from Path.GetExtension, which returns only the last extension: "a.aspx.txt"
    /// gives ".txt" and is not blocked. Null or empty input gives "" and returns false.
    /// </summary>
    private static bool IsServerScriptExtension(string ext)
    {
        string[] blocked = { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".asax", ".axd", ".cshtml", ".vbhtml",
                             ".config", ".cer", ".asa", ".cdx", ".svc", ".rem", ".soap", ".shtml", ".shtm", ".stm",
                             ".php", ".jsp", ".exe", ".dll", ".bat", ".cmd", ".ps1" };
        // Text from a colon onward is dropped, trailing dots and spaces are trimmed, and the
        // result is lower-cased. For example ".ASPX. " and ".aspx:x" both become ".aspx".
        string e = (ext ?? "").Split(':')[0].TrimEnd('.', ' ').ToLowerInvariant();
        return Array.IndexOf(blocked, e) >= 0;
    }
    

    /// <summary>
    /// The edit link is shown only to users with add rights while the record has status 1. This
    /// reloads comp from the database, so the record must exist.
    /// </summary>
    protected void SetEditEnable(string compKey)
    {
        bool b = Authorization.Validate(this.UserInfo.USER_ID,
                                            ConstantEnum.UserControl.CUSTOMERSERVICE_ComplaintInfo,
                                            ConstantEnum.Operate.AddNewRecords);
        // Replaces comp with the stored model, so later code in the same request sees the database
        // values and not the form values.
        comp = compBl.GetModel(compKey);
        // Status 1 is the open status set by btnReopen_Click. Closed records (2) never get the
        // edit link.
        if (b && comp.CLP_STATUS == 1)
        {
            topEditDiv.Visible = true;
        }
        else
        {
            topEditDiv.Visible = false;
        }
    }

    /// <summary>
    /// Builds the related activities dialog link for the complaint module and the URL-encoded key.
    /// For a new record the key is empty until the first save rebuilds the link.
    /// </summary>
    private void SetRelateActitiveClick(string key)
    {
        ShowModalDialog2(this.lnkRelateActivity, "SalesBehavior_RelateActivity",
                                     "SalesBehavior/RelateActivityList.aspx?RelateModuleID=" + (int)ConstantEnum.RelateModuleEnum.CustomerComplaint+"&RelateKey="+HttpUtility.UrlEncode(key), 870, 620, true);
    }
}
