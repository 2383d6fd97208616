/*
 * Runs a web form for a customer consultation request: creating one, viewing or editing it, ending
 * and reopening it, and managing its file attachments. On first load the query-string value op
 * (new, view or edit) decides which controls show. InitData then fills the form from the stored
 * record, or the new-request branch fills in creator and customer defaults. Attachments are kept
 * as a list in ViewState between postbacks. Uploads are first written as per-user temp files, and
 * SaveAttachmentsInfo only commits them to the store and renames them when the request or its
 * attachments are saved. Status changes first call CheckRecord, which compares the stored status
 * with the hidden hfStatus copy, so a stale form is closed instead of overwriting newer data.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.Entities.CustomerService;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CRMSetting;
using System.Data;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.BLL.SalesBehavior;
using System.Collections.Generic;

/// <summary>
/// Implements IRequiresSessionState so that btnSearchCust_Click can read the chosen customer from
/// Session.
/// </summary>
public class CustomerService_RequestInfo : global::PageBase, System.Web.SessionState.IRequiresSessionState {
    
    #region Fields
    
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    
    protected Lorrolio.CRMS.Common.Controls.KYHyperLink btnEdit;
    
    protected System.Web.UI.HtmlControls.HtmlGenericControl topEditDiv;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel12;
    
    protected Lorrolio.CRMS.Common.Controls.DatePicker txtApplyDate;
    
    protected Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator rdvApplyDT;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblNo;
    
    protected System.Web.UI.WebControls.TextBox txtNo;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel10;
    
    protected System.Web.UI.WebControls.DropDownList ddlRequireType;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblBasicInfo;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblName;
    
    protected System.Web.UI.WebControls.TextBox txtCustName;
    
    protected System.Web.UI.WebControls.Button btnSearchCust;
    
    protected Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator rdvCustName;
    
    /// <summary>
    /// Key of the chosen customer. It is filled by the custkey prefill, by InitData or by
    /// btnSearchCust_Click, is wired to the customer autocomplete, and is saved as ADV_CUST_KEY.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnCustKey;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblNickName;
    
    protected System.Web.UI.WebControls.TextBox txtCustTel;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblNative;
    
    protected System.Web.UI.WebControls.TextBox txtCustEmail;
    
    protected Lorrolio.CRMS.Common.Controls.KYRegularExpressionValidator revEmail;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblPost;
    
    protected System.Web.UI.WebControls.DropDownList ddlCountry;
    
    /// <summary>
    /// The three hidden location fields, not the drop-downs, are what btnSave_Click saves and what
    /// BindCountryProviceCity uses to choose the selected items.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnCountry;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblAuthLevel;
    
    protected System.Web.UI.WebControls.DropDownList ddlProvince;
    
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnProvince;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblCity;
    
    protected System.Web.UI.WebControls.DropDownList ddlCity;
    
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnCity;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblDisability;
    
    protected System.Web.UI.WebControls.TextBox txtCustAddress;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblBirthday;
    
    protected System.Web.UI.WebControls.TextBox txtConactMan;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblContactInfo;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblAreaCode;
    
    protected System.Web.UI.WebControls.TextBox txtProductName;
    
    protected System.Web.UI.WebControls.Button btnSearchProduct;
    
    /// <summary>
    /// Passed as prokey to the product-replace dialog URL.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnProdNo;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblMSN;
    
    protected System.Web.UI.WebControls.TextBox txtQty;
    
    protected Lorrolio.CRMS.Common.Controls.KYRegularExpressionValidator vailqty;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel1;
    
    protected System.Web.UI.WebControls.DropDownList ddlProduct;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel5;
    
    /// <summary>
    /// Product code. It is made read-only on first load, is filled by the product search and
    /// autocomplete, and is saved as ADV_PROD_CD.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtPN;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblType;
    
    protected System.Web.UI.WebControls.DropDownList ddlProblemType;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblRemarksInfo;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel9;
    
    protected System.Web.UI.WebControls.DropDownList ddlSource;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblRelatedFile;
    
    protected System.Web.UI.WebControls.FileUpload RelatedFile;
    
    protected Lorrolio.CRMS.Common.Controls.KYButton btnUpload;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel2;
    
    protected System.Web.UI.WebControls.TextBox txtSummar;
    
    protected Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator rdvSummar;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel filelen;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblProblemDesc;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblLimitLenth;
    
    protected System.Web.UI.WebControls.TextBox txtDesc;
    
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvAttachment;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblFileUp;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel7;
    
    protected System.Web.UI.WebControls.TextBox txtcreator;
    
    /// <summary>
    /// Employee number of the request's creator. It is compared with the current user to decide
    /// whether the end-case and reopen buttons appear.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnCreator;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel3;
    
    protected System.Web.UI.WebControls.TextBox txtCurrProcesser;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel6;
    
    protected System.Web.UI.WebControls.DropDownList ddlStatus;
    
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel4;
    
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvdealwith;
    
    protected Lorrolio.CRMS.Common.Controls.KYButton btnProcess;
    
    protected Lorrolio.CRMS.Common.Controls.KYButton btnVisit;
    
    protected Lorrolio.CRMS.Common.Controls.KYButton btnChangeProduct;
    
    protected System.Web.UI.WebControls.Label lblMsg;
    
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSaveAttachment;
    
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSave;
    
    protected Lorrolio.CRMS.Common.Controls.KYButton btnReopen;
    
    protected Lorrolio.CRMS.Common.Controls.KYButton btnEndCase;
    
    protected Lorrolio.CRMS.Common.Controls.KYButton lnkRelateActivity;
    
    protected Lorrolio.CRMS.Common.Controls.KYButton btnClose;
    
    /// <summary>
    /// Status as last loaded or set by this page. CheckRecord compares it with the stored status to
    /// detect a change made elsewhere.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField hfStatus;
    
    /// <summary>
    /// Counter used to give newly uploaded attachments unique negative IDs until they are stored.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField hfItemNo;
    
    /// <summary>
    /// Holds the localized delete-confirmation text, set on first load.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField hfMsg;
    
    /// <summary>
    /// Key of the request whose attachments and related activities are shown. It stays empty for a
    /// new request until the first successful save.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField hfKey;
    
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Business object used to load, add, update and change the status of the request.
    /// </summary>
    private AdvisoriesBL bll = new AdvisoriesBL();

    /// <summary>
    /// Business object used to list, add and delete attachment rows.
    /// </summary>
    private AttachmentBl attBl = new AttachmentBl();
    #endregion

    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::ASP.Global ApplicationInstance {
        get {
            return ((global::ASP.Global)(this.Context.ApplicationInstance));
        }
    }
    /// <summary>
    /// Physical folder for this page's uploads. Stored AT_FILE_URL values begin with
    /// CustomerConsultation, so UploadMapPath + "/" + AT_FILE_URL points into this same folder.
    /// </summary>
    private string upLoadPath
    {
        get
        {
            return UploadMapPath + "/CustomerConsultation";
        }
    }
    
    #region Methods
    
    /// <summary>
    /// All setup runs only on the first request. Postbacks rely on ViewState and hidden fields for
    /// the state that this setup leaves behind.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {

            try
            {
                // Removes this user's leftover temp uploads, named temp_<employee no>_*, that were
                // never committed. Any error is swallowed so that cleanup cannot stop the page
                // from loading.
                string uploadPath = upLoadPath + "/";
                if (Directory.Exists(uploadPath) == true)
                {
                    string[] files = Directory.GetFiles(uploadPath, "temp_" + UserInfo.EMP_EMP_NO + "_*");
                    foreach (string filename in files)
                    {
                        File.Delete(filename);
                    }

                }


            }
            catch
            { }
            hfMsg.Value = GetMutillanguage("COMMON_Message_IsSureToDelete");
            gvAttachment.Columns[0].HeaderText = this.GetMutillanguage("COMMON_NO.");
            gvAttachment.Columns[1].HeaderText = this.GetMutillanguage("SalesBehavior_AttachmentName");
            AuthorizationReview(ConstantEnum.UserControl.CC_ADVISORS);
            SetDisplayFormat();
            // Clears the guard that stops btnSave_Click from saving twice within one page
            // lifetime.
            ViewState.Remove("hasSave");
            // A single edit-right check sets the visibility of five action buttons together. Later
            // branches may hide some of them again depending on the op value and the record
            // status.
            btnReopen.Visible = btnVisit.Visible = btnProcess.Visible = btnChangeProduct.Visible =btnEndCase.Visible= Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CC_ADVISORS, ConstantEnum.Operate.EDIT);
            UIHelper.BindCodesToDdl(ddlRequireType, "CCN_CONS_TYPE_CD", false);
            UIHelper.BindCodesToDdl(ddlSource, "CustomerService_Source_CD", false);
            UIHelper.BindCodesToDdl(ddlProduct, "PROD_TYP_CD", false);
            UIHelper.BindCodesToDdl(ddlStatus, "COMP_STATE_CD", false);
            UIHelper.BindCodesToDdl(ddlProblemType, "PROBLEM_TYP_CD", true);
            // Kept in ViewState because btnSave_Click reads it on postback to choose between
            // insert and update.
            ViewState["op"] = Request["op"];

            // For view and edit, btnEdit links to this page in edit mode and the main save button
            // is hidden. In view mode the upload control, the delete column (column 2) and the
            // attachment save button are turned off as well.
            if (Request["op"] == "view" || Request["op"] == "edit")
            {
                btnEdit.NavigateUrl = "~/CustomerService/RequestInfo.aspx?op=edit&reqKey=" + Request["reqKey"];
                btnSave.Visible = false;//How opration is not save,disable the save button(such as view and edit).
                btnSaveAttachment.Visible = true;

                if (Request["op"] == "view")
                {
                    SetEditEnable(Request["reqKey"]);
                    btnUpload.Enabled = false;
                    gvAttachment.Columns[2].Visible = false;
                    btnSaveAttachment.Visible = false;
                }
            }
            if (Request["op"] == "edit")
            {
                btnChangeProduct.Enabled = true;
            }
            // hfKey is set before BindAttachments and SetRelateActitiveClick run at the end of
            // this method, because both depend on it.
            if (Request["reqKey"] != null)
            {
                hfKey.Value = Request["reqKey"].ToString();
            }
            // The default apply time is now, shown as a culture short date followed by hours and
            // minutes. InitData overwrites it for an existing record.
            txtApplyDate.Text = string.Format("{0:d} {0:HH:mm}", System.DateTime.Now);
            ddlCountry.Attributes["onChange"] = "changeCountry()";
            ddlProvince.Attributes["onChange"] = "changeProvince()";
            ddlCity.Attributes["onChange"] = "changeCity()";
            // Customer selection dialog. The picked customer comes back through Session and is
            // applied in btnSearchCust_Click.
            ShowModalDialog2(btnSearchCust, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=single&isUpdate=y", 863, 660, true);
            ShowModalDialog2(btnChangeProduct, "COMMON_LABLE_PRODUCT_REPLACE", "CustomerService/ProductReplace.aspx?&prokey=" + hdnProdNo.Value + "&actionType=3&revType=1&relationKey=" + Request["reqKey"], 600, 400, true);
            // The product dialog returns its values on the client into the pipe-separated list of
            // control IDs.
            ShowModalDialogClientReturn(btnSearchProduct, "COMMON_LABEL_PROD_SELECT", "SystemSetting/SelectProduct_sub.aspx?SearchType=single", 863, 630, "txtPN|txtProductName|ddlProduct|ddlProduct|ddlProduct");
            // Reopening needs a client-side confirmation that uses the localized prompt text.
            btnReopen.Attributes["onclick"] = "return reopenConfirm('" + GetMutillanguageForScript("CustomerService_SureToReopen") + "')";
            // Shows an uploading message in lblFileUp while the file posts. btnUpload_Click clears
            // it afterwards.
            btnUpload.Attributes["onclick"] = "return ShowInfo('" + lblFileUp.ClientID + "','" + GetMutillanguageForScript("SalesBehavior_FileUploading") + "');";
            // For any op other than new the stored record is loaded. If InitData returns false the
            // record is gone and the page has already been told to close, so the remaining
            // bindings are skipped.
            if (ViewState["op"].ToString() != "new")
            {
                if (!InitData(Request["reqKey"].ToString()))
                {
                    return;
                }
            }
            else
            {
                lnkRelateActivity.Visible = false;
                btnChangeProduct.Enabled = false;
                // When the form is opened with a customer key, the customer's details are copied
                // in. Location IDs of zero are treated as not set and leave the hidden fields
                // untouched.
                if (Request["custkey"] != null && Request["custkey"].ToString() != "")    //from customer new
                {
                    CustBLL cListBLL = new CustBLL();
                    Cust model = cListBLL.SearchCustByKey(Request["custkey"].ToString());
                    if (model != null)
                    {
                        hdnCustKey.Value = model.CUST_KEY;
                        txtCustName.Text = model.CUS_NM_LINE;
                        txtCustTel.Text = model.CUS_PHONE_NO;
                        txtConactMan.Text = model.ContactMan.CCM_NAME;
                        txtCustEmail.Text = model.CUS_EMAIL;
                        txtCustAddress.Text = model.CUS_ADDR_LINE;
                        if (model.CUS_ADDR_COUNTRY_ID != 0)
                        {
                            ddlCountry.SelectedValue = model.CUS_ADDR_COUNTRY_ID.ToString();
                            hdnCountry.Value = model.CUS_ADDR_COUNTRY_ID.ToString();
                        }
                        if (model.CUS_ADDR_STATE_ID != 0)
                        {
                            hdnProvince.Value = model.CUS_ADDR_STATE_ID.ToString();
                        }
                        if (model.CUS_ADDR_CITY_ID != 0)
                        {
                            hdnCity.Value = model.CUS_ADDR_CITY_ID.ToString();
                        }
                    }

                }
                // txtNo shows a localized auto-number placeholder until the first save replaces it
                // with the generated key.
                txtNo.Text = this.GetMutillanguage("COMMON_Message_AutoNumber");
                btnReopen.Visible = false;
                btnEndCase.Visible = false;
                // A new request gets a cancel button with a confirmation, and its processing,
                // visit and product-replace actions stay disabled until it has been saved.
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
                txtcreator.Text = UserInfo.EMP_NAME;
                hdnCreator.Value = UserInfo.EMP_EMP_NO;
                txtCurrProcesser.Text = UserInfo.EMP_NAME;
                btnProcess.Enabled = false;
                btnVisit.Enabled = false;
                btnChangeProduct.Enabled = false;
            }
            // Runs after both branches because it reads the location IDs that InitData or the
            // customer prefill just put into the hidden fields.
            BindCountryProviceCity(Method.FixToInt(hdnCountry.Value), Method.FixToInt(hdnProvince.Value), Method.FixToInt(hdnCity.Value));

            txtPN.Attributes["readOnly"] = "readOnly";
            string hidValue = "'hdnCustKey'";
            // Wires customer-name autocomplete to fill hdnCustKey and to work with the name
            // validator.
            AutoCompleteAsyn.SetAttribute(this.txtCustName, hdnCustKey.ID, rdvCustName.ID.ToString(), ConstantEnum.UserControl.CC_ADVISORS, "GetCustName", "CheckCustData", hidValue);
            hidValue = "'txtProductName','txtPN'";
            // Wires product-name autocomplete to fill txtPN, with txtProductName and txtPN as the
            // fields it reports back into.
            AutoCompleteAsyn.SetAttribute(this.txtProductName, txtPN.ID, "''", "RequestProdOther", "GetProductInfoByName", "CheckProductData", hidValue);
            // With no cached list yet, this loads the stored attachments for hfKey and caches them
            // in ViewState.
            BindAttachments();
            SetRelateActitiveClick(hfKey.Value);
        }
    }
    
    #endregion

    /// <summary>
    /// Builds the three cascading lists. It loads all countries, then the provinces of iCountryID,
    /// then the cities of iProvieceID. Each list is sorted by its localized name and topped with a
    /// none item of value "0", so an ID of 0 selects that item. For example, country 5 with
    /// province 0 shows country 5 selected, its provinces with none selected, and the city list for
    /// province 0.
    /// </summary>
    private void BindCountryProviceCity(int iCountryID, int iProvieceID, int iCityID)
    {
        DictCountryData dataCountry = DictionaryHelper.GetAllCountry();
        // Names are localized before the sort so that the order follows the text the user sees.
        GetMutillanguageDataTable(dataCountry, new string[] { "COUNTRY" });
        ddlCountry.DataTextField = "COUNTRY";
        ddlCountry.DataValueField = "COUNTRY_ID";
        if (dataCountry != null && dataCountry.Tables.Count > 0)
        {
            // Sorting the DefaultView and then calling ToTable gives a sorted copy to bind.
            // Binding the table itself would ignore the view's sort.
            DataView defaultView = dataCountry.Tables[0].DefaultView;
            defaultView.Sort = "COUNTRY";
            ddlCountry.DataSource = defaultView.ToTable();
            ddlCountry.DataBind();
        }
        // Inserted after DataBind, because binding replaces the items and would drop an item added
        // earlier.
        ddlCountry.Items.Insert(0, new ListItem(GetMutillanguage("DICT_COUNTRIES_NONE"), "0"));
        ddlCountry.SelectedValue = iCountryID.ToString();

        DictProvinceData dataProvince;
        dataProvince = DictionaryHelper.GetProvinceListByCountryID(iCountryID.ToString());
        this.GetMutillanguageDataTable(dataProvince, "PROVINCE");
        ddlProvince.DataTextField = "PROVINCE";
        ddlProvince.DataValueField = "PROVINCE_ID";
        if (dataProvince != null && dataProvince.Tables.Count > 0)
        {
            DataView defaultView = dataProvince.Tables[0].DefaultView;
            defaultView.Sort = "PROVINCE";
            ddlProvince.DataSource = defaultView.ToTable();
            ddlProvince.DataBind();
        }
        ddlProvince.Items.Insert(0, new ListItem(GetMutillanguage("DICT_PROVINCES_NONE"), "0"));
        ddlProvince.SelectedValue = iProvieceID.ToString();

        DictCityData dataCity;
        dataCity = DictionaryHelper.GetCityListByProvinceID(iProvieceID);
        GetMutillanguageDataTable(dataCity, "CITY");
        ddlCity.DataTextField = "CITY";
        ddlCity.DataValueField = "CITY_ID";
        if (dataCity != null && dataCity.Tables.Count > 0)
        {
            DataView defaultView = dataCity.Tables[0].DefaultView;
            defaultView.Sort = "CITY";
            ddlCity.DataSource = defaultView.ToTable();
            ddlCity.DataBind();
        }
        ddlCity.Items.Insert(0, new ListItem(GetMutillanguage("DICT_CITIES_NONE"), "0"));
        ddlCity.SelectedValue = iCityID.ToString();
    }
    /// <summary>
    /// init the Request detail information
    /// </summary>
    /// <param name="reqKey"></param>
    private bool InitData(string reqKey)
    {
        //Advisories
        Advisories model = new Advisories();
        // A null model means the request no longer exists. This is handled in the else branch,
        // which returns false.
        model = bll.GetModel(reqKey);
        if (model != null)
        {
            // advKey is what CheckRecord and the process, visit and product-replace handlers use
            // to reload the record on postback.
            ViewState["advKey"] = reqKey;
            txtNo.Text = model.ADV_KEY;
            ddlRequireType.SelectedValue = model.ADV_TYPE.ToString();
            txtApplyDate.Text = string.Format("{0:d} {0:HH:mm}", model.ADV_DATE);
            txtCustName.Text = model.ADV_CUST_NAME;
            hdnCustKey.Value = model.ADV_CUST_KEY;
            txtCustTel.Text = model.ADV_CUST_TEL;
            txtCustEmail.Text = model.ADV_CUST_MAIL;
            hdnCountry.Value = model.ADV_CUST_COUNTRYID.ToString();
            hdnProvince.Value = model.ADV_CUST_PROVINCEID.ToString();
            hdnCity.Value = model.ADV_CUST_CITYID.ToString();
            txtCustAddress.Text = model.ADV_CUST_DETAILADDR;
            txtConactMan.Text = model.ADV_CONTACTS;
            if (!string.IsNullOrEmpty(model.ADV_PROD_CD))
            {
                // The product name is looked up from the stored code. If that product cannot be
                // found, both the name and the code boxes stay blank.
                ProductListE entity = new Lorrolio.CRMS.BLL.SystemSetting.ProductListBL().GetModel(model.ADV_PROD_CD);
                if (entity != null)
                {
                    txtProductName.Text = entity.PROD_NAME;
                    txtPN.Text = model.ADV_PROD_CD;
                }
            }
            // A stored problem type of 0 selects the empty value, and a quantity of 0 shows as a
            // blank box rather than "0".
            ddlProblemType.SelectedValue = model.ADV_PROD_PROBLEM_TYPE == 0 ? "" : model.ADV_PROD_PROBLEM_TYPE.ToString();
            txtQty.Text = model.ADV_PROD_QTY == 0 ? "" : model.ADV_PROD_QTY.ToString();
            ddlProduct.SelectedValue = model.ADV_PROD_CATEGORY.ToString();
            ddlSource.SelectedValue = model.ADV_SOURCE.ToString();
            txtSummar.Text = model.ADV_PRO_SUMMAR;
            txtDesc.Text = model.ADV_PRO_DESC;
            //----------advisories end-------------
            txtcreator.Text = model.ADV_ESCOWNER_NAME;
            hdnCreator.Value = model.ADV_CREATE_BY;
            // Processing (actionType 1) and return visit (actionType 2) open the same dialog for
            // this request. Both use revType 1, the type that GetReturnVisitInfo lists.
            ShowModalDialog2(btnProcess, "CODE_DESCR_COMP_PROCESS_TYPE_1", "CustomerService/RetureVisitInfo.aspx?relationKey=" + model.ADV_KEY + "&actionType=1&revType=1", 530, 350, true);
            ShowModalDialog2(btnVisit, "CODE_DESCR_COMP_PROCESS_TYPE_2", "CustomerService/RetureVisitInfo.aspx?relationKey=" + model.ADV_KEY + "&actionType=2&revType=1", 530, 350, true);
            ShowModalDialog2(btnChangeProduct, "COMMON_LABLE_PRODUCT_REPLACE", "CustomerService/ProductReplace.aspx?&prokey=" + hdnProdNo.Value + "&actionType=3&revType=1&relationKey=" + model.ADV_KEY, 600, 400, true);
            GetReturnVisitInfo(model.ADV_KEY);
            // Makes every control on the page read-only, so an existing request always opens
            // locked. The statements below adjust the few controls that need extra handling.
            UIHelper.ChangeControlsEnable(this.Page, false);
            txtApplyDate.Attributes["disabled"] = "disabled";
            btnSearchCust.Enabled = false;
            btnSearchProduct.Enabled = false;
            btnSave.Visible = false;
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            // Shows the name of the current processor when that employee exists, and otherwise
            // keeps whatever text was already there.
            EMPLOYEE procby = new EmployeeBL().GetModel(model.ADV_CURRENT_PROC_BY);
            if (procby != null)
            {
                txtCurrProcesser.Text = procby.EMP_NAME;
            }
            ddlStatus.SelectedValue = model.ADV_STATUS.ToString();
            // Records the loaded status so that CheckRecord can detect a change made by someone
            // else before the next status action.
            hfStatus.Value = model.ADV_STATUS.ToString();
            // Status 2 is the ended state that btnEndCase_Click sets. Only the creator who has
            // edit rights may reopen it, and processing is disabled. In any other status, only the
            // creator who has edit rights sees the end-case button.
            if (model.ADV_STATUS == 2)
            {
                if (UserInfo.EMP_EMP_NO == model.ADV_CREATE_BY)
                {
                    btnReopen.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CC_ADVISORS, ConstantEnum.Operate.EDIT);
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
                if (UserInfo.EMP_EMP_NO == model.ADV_CREATE_BY)
                {
                    btnEndCase.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CC_ADVISORS, ConstantEnum.Operate.EDIT);

                }
                else
                {
                    btnEndCase.Visible = false;
                }
            }
        }
        else
        {
            // Tells the user the record was deleted and closes the window through client script.
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds the quantity validator from the system's allowed number of decimal places. For
    /// example, with 2 the pattern becomes ^(([1-9]\d{0,8})|(0))(\.\d{1,2})?$. That accepts 0.25
    /// and 123.5 but rejects 012 and 1.234, and allows at most nine integer digits.
    /// </summary>
    private void SetDisplayFormat()
    {
        int num = FormatManager.GetSystemDigitNumForQty();
        string decimalerror = "";
        if (num > 0)
        {
            decimalerror = "1," + num;
        }
        decimalerror = decimalerror.TrimEnd(',');
        vailqty.ValidationExpression = @"^(([1-9]\d{0,8})|(0))(\.\d{" + decimalerror + "})?$";

        // The error tip is a localized template filled with the format manager's invalid-quantity
        // message.
        vailqty.ErrTip = string.Format(GetMutillanguage("SalesBehavior_QtyDigitNumValidMsg"), FormatManager.GetErrorMsgForInvalidQty());
    }

    /// <summary>
    /// get return visit info
    /// </summary>
    /// <param name="advKey"></param>
    private void GetReturnVisitInfo(string advKey)
    {
        // Lists only completed handling records (REV_COMPLETE_FG=1) of type 1 for this request.
        // Single quotes in the key are doubled so the key stays inside the N'...' literal; for
        // example, A'B becomes N'A''B'. A null result leaves the grid as it was.
        DataTable returnVisitdt = new ReturnVisitBL().GetList(" AND REV_COMPLETE_FG=1 AND REV_TYPE=1 " +
            " AND REV_ADV_CLP_KEY=N'" + (advKey ?? "").Replace("'", "''") + "'");
        if (returnVisitdt != null)
        {
            gvdealwith.DataSource = returnVisitdt;
            gvdealwith.DataBind();
        }
    }

    /// <summary>
    /// save
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        // If the apply date, customer name or summary is empty, the validators run to show their
        // messages and nothing is saved.
        if (UIHelper.CheckIsNullOrEmpty(txtApplyDate, txtCustName,txtSummar))
        {
            Page.Validate();
            return;
        }
        // Once a save has succeeded on this page, a repeated click does nothing, which prevents a
        // second insert of the same request.
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
        {
            return;
        }
        Advisories entity = new Advisories();
        entity.ADV_DATE = Method.FixToDateTime(txtApplyDate.Text);
        entity.ADV_TYPE = Method.FixToInt(ddlRequireType.SelectedValue);
        entity.ADV_CUST_KEY = hdnCustKey.Value;
        entity.ADV_CUST_NAME = txtCustName.Text.Trim();
        entity.ADV_CUST_TEL = txtCustTel.Text.Trim();
        entity.ADV_CUST_MAIL = txtCustEmail.Text.Trim();
        // The location comes from the hidden fields, so the client-side change handlers must keep
        // them in step with the drop-downs.
        entity.ADV_CUST_COUNTRYID = Method.FixToInt(hdnCountry.Value);
        entity.ADV_CUST_PROVINCEID = Method.FixToInt(hdnProvince.Value);
        entity.ADV_CUST_CITYID = Method.FixToInt(hdnCity.Value);
        entity.ADV_CUST_DETAILADDR = txtCustAddress.Text.Trim();
        entity.ADV_CONTACTS = txtConactMan.Text.Trim();
        entity.ADV_PROD_CD = txtPN.Text;
        entity.ADV_PROD_PROBLEM_TYPE = Method.FixToInt(ddlProblemType.SelectedValue);
        // Quantity is stored as a decimal. Its allowed decimal places are enforced only by the
        // validator set up in SetDisplayFormat.
        entity.ADV_PROD_QTY = Method.FixToDec(txtQty.Text);
        entity.ADV_PROD_CATEGORY = Method.FixToInt(ddlProduct.SelectedValue);
        entity.ADV_PRO_SUMMAR = txtSummar.Text.Trim();
        entity.ADV_PRO_DESC = txtDesc.Text.Trim();
        entity.ADV_STATUS = Method.FixToInt(ddlStatus.SelectedValue);
        entity.ADV_SOURCE = Method.FixToInt(ddlSource.SelectedValue);
        entity.ADV_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
        entity.ADV_LST_MAINT_DT = System.DateTime.Now;
        //---附件获取信息---Begin----------
        List<ATTACHMENT> attList = new List<ATTACHMENT>();
        List<ATTACHMENT> newattList = new List<ATTACHMENT>();

        // Only attachments that were added or marked for deletion in this session are sent to be
        // saved. SO_ATTACHMENTS stays unset when there are none.
        if (ViewState["Attachments"] != null)
        {
            attList = ViewState["Attachments"] as List<ATTACHMENT>;
        }

        if (attList.Count > 0)
        {
            foreach (ATTACHMENT attach in attList)
            {
                if (attach.AT_STATUS != (int)ConstantEnum.AttachmentStatus.NoChange)
                {
                    newattList.Add(attach);
                }
            }
            if (newattList.Count > 0)
            {
                entity.SO_ATTACHMENTS = newattList;
            }
        }
        //---------------End------------
        //save
        if (ViewState["op"] != null && ViewState["op"].ToString().Trim() == "new")
        {
            entity.ADV_CURRENT_PROC_BY = UserInfo.EMP_EMP_NO;
            // The new key comes from the ID generator's COMPLAINTS_ID sequence, and the creator
            // becomes the first current processor.
            entity.ADV_KEY = IDGenerator.GetID(ConstantEnum.AutoIDType.COMPLAINTS_ID);
            entity.ADV_CREATE_BY = UserInfo.EMP_EMP_NO;
            entity.ADV_CREATE_DT = System.DateTime.Now;

            // Attachments are committed only after the request row exists, because
            // SaveAttachmentsInfo stamps ADV_KEY on each one as its relation key.
            if (bll.Add(entity))
            {
                SaveAttachmentsInfo(entity);
                // From here on, advKey lets CheckRecord and the action handlers find the request
                // that was just created.
                ViewState["advKey"] = entity.ADV_KEY;
                btnProcess.Enabled = true;
                btnVisit.Enabled = true;
                btnChangeProduct.Enabled = true;
                // The action dialogs are rebuilt with the new key, since on first load they were
                // set up without a saved record.
                ShowModalDialog2(btnProcess, "CODE_DESCR_COMP_PROCESS_TYPE_1", "CustomerService/RetureVisitInfo.aspx?relationKey=" + entity.ADV_KEY + "&actionType=1&revType=1", 530, 350, true);
                ShowModalDialog2(btnVisit, "CODE_DESCR_COMP_PROCESS_TYPE_2", "CustomerService/RetureVisitInfo.aspx?relationKey=" + entity.ADV_KEY + "&actionType=2&revType=1", 530, 350, true);
                ShowModalDialog2(btnChangeProduct, "COMMON_LABLE_PRODUCT_REPLACE", "CustomerService/ProductReplace.aspx?&prokey=" + hdnProdNo.Value + "&actionType=3&revType=1&relationKey=" + entity.ADV_KEY, 600, 400, true);
                UIHelper.ChangeControlsEnable(this, false);
                // Locks the page and sets the double-save guard, so the request cannot be inserted
                // twice.
                ViewState["hasSave"] = "1";
             
                btnSearchCust.Enabled = false;
                txtApplyDate.Enabled = false;
                btnSearchProduct.Enabled = false;
                btnEndCase.Visible = true;
                txtNo.Text = entity.ADV_KEY;
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                // Sets window.returnValue on the client so the page that opened this window can
                // tell that data changed.
                ExecuteClientFunction("window.returnValue = true;");
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                btnSave.Enabled = false;

                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerService_RequestInfo, entity.ADV_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.INSERT);
                // Dropping the cached list makes BindAttachments reload the committed rows from
                // the store under the new key, with their real IDs.
                ViewState.Remove("Attachments");
                //refresh control
                hfKey.Value = entity.ADV_KEY;
                BindAttachments();
                SetEditEnable(entity.ADV_KEY);
                btnEdit.NavigateUrl = "~/CustomerService/RequestInfo.aspx?op=edit&reqKey=" + entity.ADV_KEY;
                lnkRelateActivity.Visible = true;
                SetRelateActitiveClick(hfKey.Value);
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
        }
        //update
        else
        {
            // An update uses the number shown in txtNo, which holds the stored key for an existing
            // request.
            entity.ADV_KEY = txtNo.Text.Trim();

            // An update is written only if the record still exists and its status has not changed
            // since this form loaded it.
            if (CheckRecord())
            {
                if (bll.Update(entity))
                {
                    SaveAttachmentsInfo(entity);
                    UIHelper.ChangeControlsEnable(this, false);
                    btnSearchCust.Enabled = false;
                    txtApplyDate.Enabled = false;
                    btnSearchProduct.Enabled = false;
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    ExecuteClientFunction("window.returnValue = true;");
                    CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    btnSave.Enabled = false;
                    ViewState["hasSave"] = "1";
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerService_RequestInfo, entity.ADV_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);

                    //refresh control
                    ViewState.Remove("Attachments");
                    hfKey.Value = entity.ADV_KEY;
                    BindAttachments();
                    SetEditEnable(entity.ADV_KEY);
                    SetRelateActitiveClick(hfKey.Value);

                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
            else
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
            }


        }
        // After a successful save btnSave is disabled, so attachment upload, delete and save are
        // switched off too. After a failed save btnSave is left as it was.
        if (btnSave.Enabled == false)
        {
            btnUpload.Enabled = false;
            gvAttachment.Columns[2].Visible = false;
            btnSaveAttachment.Enabled = false;

        }
    }
    /// <summary>
    /// go to select customer
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearchCust_Click(object sender, EventArgs e)
    {
        // Applies the customer object that was left in Session under SearchCust, then removes it
        // so a later postback cannot apply it again.
        if (Session["SearchCust"] != null)
        {
            Cust cust = Session["SearchCust"] as Cust;
            if (cust != null)
            {
                txtCustName.Text = cust.CUS_NM_LINE;
                txtCustTel.Text = cust.CUS_PHONE_NO;
                txtCustEmail.Text = cust.CUS_EMAIL;
                hdnCountry.Value = cust.CUS_ADDR_COUNTRY_ID.ToString();
                hdnProvince.Value = cust.CUS_ADDR_STATE_ID.ToString();
                hdnCity.Value = cust.CUS_ADDR_CITY_ID.ToString();
                txtCustAddress.Text = cust.CUS_ADDR_LINE;
                hdnCustKey.Value = cust.CUST_KEY;
                txtConactMan.Text = cust.ContactMan.CCM_NAME;
            }
            Session.Remove("SearchCust");
        }
    }

    /// <summary>
    /// communicate info
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvCommunicateInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // For each data row, attaches a communication-detail dialog to the row's title link, using
        // the key shown in that row's lblCCKey.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtnTitile = e.Row.FindControl("lbtnTitle") as LinkButton;
            Label lblCCKey = e.Row.FindControl("lblCCKey") as Label;
            PageBase.ShowModalDialog2(lbtnTitile, "CustomerResource_Communicate", "CustomerResource/CommunicationInfo.aspx?op=0&cckey=" + lblCCKey.Text, 720, 400, true);
        }
    }
    /// <summary>
    /// Process Event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnProcess_Click(object sender, EventArgs e)
    {
        // Runs after the processing dialog. The whole form is reloaded, because processing can
        // change the status, the current processor and the handling list.
        if (!CheckRecord())
        {
            return;
        }
        InitData(ViewState["advKey"].ToString());
        ExecuteClientFunction("window.returnValue = true;");
    }
    /// <summary>
    /// Visit Event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnVisit_Click(object sender, EventArgs e)
    {
        if (!CheckRecord())
        {
            return;
        }

        // After a return visit, only the handling grid needs refreshing.
        GetReturnVisitInfo(ViewState["advKey"].ToString());
        ExecuteClientFunction("window.returnValue = true;");
    }
    protected void btnEndCase_Click(object sender, EventArgs e)
    {
        // Pending attachment changes are committed first, under the key in txtNo, so they are not
        // lost once the request is locked.
        btnSaveAttachment_Click(null, null);
        if (!CheckRecord())
        {
            return;
        }
        Advisories entity = new Advisories();
        entity.ADV_KEY = txtNo.Text.Trim();
        // Status 2 marks the request as ended. Only the status and maintenance fields are sent,
        // through UpdateStatus.
        entity.ADV_STATUS = 2;
        hfStatus.Value = "2";
        entity.ADV_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
        entity.ADV_LST_MAINT_DT = System.DateTime.Now;
        if (bll.UpdateStatus(entity))
        {
            ddlStatus.SelectedValue = "2";
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerService_RequestInfo, entity.ADV_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);
            // Reloading through InitData locks the form and sets the buttons for the ended state.
            // The lines that follow then repeat and refine those settings.
            InitData(entity.ADV_KEY);
            ExecuteClientFunction("window.returnValue = true;");
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            //save button false
            btnSave.Enabled = false;
            //reopen button visible
            if (UserInfo.EMP_EMP_NO == hdnCreator.Value)
            {
                btnReopen.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CC_ADVISORS, ConstantEnum.Operate.EDIT);
            }
            else
            {
                btnReopen.Visible = false;
            }
            //disable process button
            btnProcess.Enabled = false;
            btnEndCase.Visible = false;
            // Since the status is no longer 1, this hides the edit link.
            SetEditEnable(entity.ADV_KEY);
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
    }
    protected void btnReopen_Click(object sender, EventArgs e)
    {
        // The attachment controls are re-enabled before CheckRecord runs, so they stay enabled
        // even when the check fails and the window is closed.
        if (Request["op"].ToString() == "view" || Request["op"].ToString() == "new")
        {
            btnSaveAttachment.Visible = true;
            btnSaveAttachment.Enabled = true;
        }
        if (Request["op"].ToString() == "edit")
        {
            btnSaveAttachment.Enabled = true;
        }
       
        btnUpload.Enabled = true;
        gvAttachment.Columns[2].Visible = true;
        if (!CheckRecord())
        {
            return;
        }
        Advisories entity = new Advisories();
        entity.ADV_KEY = txtNo.Text.Trim();
        // Status 1 reopens the request. In SetEditEnable, status 1 is the state that allows
        // editing.
        entity.ADV_STATUS = 1;
        hfStatus.Value = "1";
        entity.ADV_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
        entity.ADV_LST_MAINT_DT = System.DateTime.Now;
        if (bll.UpdateStatus(entity))
        {
            ddlStatus.SelectedValue = "1";
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerService_RequestInfo, entity.ADV_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);
            ExecuteClientFunction("window.returnValue = true;");
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            //save button false
            btnSave.Enabled = false;
            //reopen button hidden
            btnReopen.Visible = false;
            //enable process button
            bool canEdit = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CC_ADVISORS, ConstantEnum.Operate.EDIT);
            // Processing is allowed again for users with edit rights. The end-case button returns
            // only for the creator who has those rights.
            btnProcess.Enabled = canEdit;
            //User can not editing,Request creator can endCase
            if (UserInfo.EMP_EMP_NO == hdnCreator.Value)
            {
                btnEndCase.Visible = canEdit;
            }
            else
            {
                btnEndCase.Visible = false;
            }

            //reopen insert  wait process data
            ReturnVisit wait = new ReturnVisit();
            ReturnVisitBL bllwait = new ReturnVisitBL();
            wait.REV_ADV_CLP_KEY = txtNo.Text.Trim();
            wait.REV_DEALWITH_DT = System.DateTime.Now;
            wait.REV_DEALWITH_BY = UserInfo.EMP_EMP_NO;
            wait.REV_TYPE = 1;
            wait.REV_RESULT = GetMutillanguage("CustomerService_Reopen");
            wait.REV_RESULT_TYPE = 1;
            wait.REV_CUST_SATIS = 0;
            wait.REV_NEXT_ACTION = 0;

            // The waiting employee is the request's creator, read fresh from the store. If the
            // request cannot be found, it is left unset.
            Advisories waitmodel = new AdvisoriesBL().GetModel(wait.REV_ADV_CLP_KEY);
            if (waitmodel != null)
            {
                wait.REV_WAIT_EMP_NO = waitmodel.ADV_CREATE_BY;
            }
            
            wait.REV_COMPLETE_FG = true;
            wait.REV_CREAT_DT = System.DateTime.Now;
            bllwait.Add(wait);
            GetReturnVisitInfo(txtNo.Text.Trim());
            SetEditEnable(entity.ADV_KEY);
            // Hides the edit link even after SetEditEnable has just set it, so after a reopen the
            // user edits through a fresh load.
            topEditDiv.Visible = false;
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
    }
    /// <summary>
    /// check is has delete
    /// </summary>
    private bool CheckRecord()
    {
        // Reloads the request by the advKey that InitData or the first save stored in ViewState.
        Advisories entity = new Advisories();
        entity = bll.GetModel(ViewState["advKey"].ToString());
        if (entity != null)
        {
            // Statuses are compared as strings. For example, a stored 2 against an hfStatus of "1"
            // means another user ended the request, so the window is closed.
            if (entity.ADV_STATUS.ToString() != hfStatus.Value)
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
    /// <summary>
    /// Upload related files
    /// </summary>
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // When there is no cached list yet, the stored attachments are loaded first so that the
        // duplicate check and the grid include them.
        if (!string.IsNullOrEmpty(RelatedFile.PostedFile.FileName))
        {
            List<ATTACHMENT> attList = new List<ATTACHMENT>();
            if (ViewState["Attachments"] == null)
            {
                attList = attBl.GetModelList(hfKey.Value, (int)ConstantEnum.AttachmentTypeEnum.Request);
                if (attList != null)
                {
                    ViewState["Attachments"] = attList;
                }
            }
            FlashUpFile();
        }
        // Clears the uploading message that the button's client script displayed.
        lblFileUp.Text = "";
    }
    /// <summary>
    /// flash upload file
    /// </summary>
    private void FlashUpFile()
    {
        // Uses the cached list that btnUpload_Click or BindAttachments put in ViewState, and adds
        // the new entry to it.
        List<ATTACHMENT> attList = ViewState["Attachments"] as List<ATTACHMENT>;
        string path = RelatedFile.PostedFile.FileName.Trim();
        try
        {
            // Creates the upload folder when it is missing. If that fails the error is logged and
            // the upload is dropped without a message.
            if (Directory.Exists(upLoadPath) == false)
            {
                Directory.CreateDirectory(upLoadPath);
            }
        }
        catch (Exception exp)
        {
            LogHelper.WriteExceptionLog( exp);
            return;
        }

        string destFilePhysicalPath = "";
        string docName = "";
        // Keeps only the part after the last backslash. For example, C:\docs\report.pdf becomes
        // report.pdf.
        docName = path.Substring(path.LastIndexOf("\\") + 1);

        // The display name may be at most 60 characters. A longer name shows a localized message
        // and nothing is saved.
        if (docName.Length > 60)
        {
            DisplayClientMessageByLanKey("COMMON_FileNamelen_60"); //File Name Length must fewer than 60!
            return;
        }
        try
        {
            // The file must be strictly smaller than 5 MB, that is 5,242,880 bytes. A larger file
            // gets a localized size message.
            if (RelatedFile.PostedFile.ContentLength < 1024 * 1024 * 5)
            {
                if (path != "")
                {
                    string[] strs = path.Split('.');
                    // A name with no dot splits into a single part, and the file is ignored
                    // without a message.
                    if (strs.Length == 1)
                        return;
                    //test repeat
                    if (attList != null && attList.Count > 0)
                    {
                        // A name already in the list counts as a duplicate unless that entry is
                        // marked for deletion, so a deleted file can be uploaded again under the
                        // same name.
                        ATTACHMENT attch = attList.Find(item => item.AT_FILE_NAME == docName);
                        if (attch != null && attch.AT_STATUS != (int)ConstantEnum.AttachmentStatus.Del)
                        {
                            ExecuteClientFunction("ShowMessage('" + this.GetMutillanguageForScript("SalesBehavior_FileExiste") + "')");
                            return;
                        }
                    }

                    string fileExt = Path.GetExtension(path).Trim().ToLowerInvariant();
                    string[] blockedExts = new string[] { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".asax", ".axd", ".config", ".cshtml", ".vbhtml", ".svc", ".rem", ".soap", ".cer", ".shtml", ".stm", ".php", ".jsp", ".cgi", ".pl", ".exe", ".dll", ".com", ".bat", ".cmd", ".ps1", ".vbs", ".js" };
                    // Files whose extension contains a colon or appears in the list are ignored
                    // without a message.
                    if (fileExt.IndexOf(':') >= 0 || Array.IndexOf(blockedExts, fileExt) >= 0)
                        return;
                    // The file is stored under a new GUID plus its original extension, while the
                    // user's file name is kept in AT_FILE_NAME. This way, two uploads with the
                    // same name never collide on disk.
                    Guid fileId = System.Guid.NewGuid();
                    path = fileId.ToString() + Path.GetExtension(path);
                    // The temp_<employee no>_ prefix marks the file as uncommitted. Page_Load
                    // deletes such files, and SaveAttachmentsInfo strips the prefix when it
                    // commits one.
                    destFilePhysicalPath = upLoadPath + "/temp_" + UserInfo.EMP_EMP_NO + "_" + path;
                    RelatedFile.PostedFile.SaveAs(destFilePhysicalPath);

                    ATTACHMENT entity = new ATTACHMENT();
                    // New entries get negative IDs so they cannot clash with stored IDs. For
                    // example, with hfItemNo "3" the entry gets AT_ID -3 and hfItemNo becomes "4".
                    // lbtdelete_Click finds entries by this ID.
                    entity.AT_ID = -Method.FixToInt(hfItemNo.Value);
                    entity.AT_FILE_NAME = docName;
                    entity.AT_FILE_URL = "CustomerConsultation" + "/temp_" + UserInfo.EMP_EMP_NO + "_" + path;
                    entity.AT_TYPE = (int)ConstantEnum.AttachmentTypeEnum.Request;
                    entity.AT_UPLOAD_BY = UserInfo.EMP_EMP_NO;
                    entity.AT_UPLOAD_DT = System.DateTime.Now;
                    entity.AT_STATUS = (int)ConstantEnum.AttachmentStatus.New;
                    entity.AT_RELATION_KEY = hfKey.Value;
                    attList.Add(entity);
                    ViewState["Attachments"] = attList;
                    int currid = Method.FixToInt(hfItemNo.Value) + 1;
                    hfItemNo.Value = currid.ToString();
                    BindAttachments();


                }
            }
            else
            {
                DisplayClientMessageByLanKey("COMMON_Filelen_5M"); //File size must be under 5M!
                return;
            }
        }
        catch (Exception exp)
        {
            // Any failure while saving is logged and the upload is dropped without telling the
            // user.
            LogHelper.WriteExceptionLog( exp);
            return;
        }
    }
    /// <summary>
    /// delete attachment
    /// </summary>
    protected void lbtdelete_Click(object sender, EventArgs e)
    {
        List<ATTACHMENT> attlist = new List<ATTACHMENT>();
        attlist = ViewState["Attachments"] as List<ATTACHMENT>;
        LinkButton lbtndelete = (LinkButton)(sender);
        if (lbtndelete != null)
        {

            // The clicked link's row is found through its parent's naming container. That row's
            // hfAttKey holds the attachment's AT_ID.
            GridViewRow gvRow = (GridViewRow)(lbtndelete.Parent.NamingContainer);
            HiddenField hfID = gvRow.Cells[1].FindControl("hfAttKey") as HiddenField;
            if (hfID != null)
            {
                ATTACHMENT attch = attlist.Find(item => item.AT_ID == Method.FixToInt(hfID.Value));
                // An attachment that is already stored is only marked for deletion, and the
                // removal happens on save. A new, uncommitted one has its temp file deleted at
                // once and is removed from the list.
                if (attch.AT_STATUS == (int)ConstantEnum.AttachmentStatus.NoChange)
                {
                    attch.AT_STATUS = (int)ConstantEnum.AttachmentStatus.Del;

                }
                else
                {
                    string filePath = UploadMapPath + "/" + attch.AT_FILE_URL;
                    System.IO.File.Delete(filePath);
                    attlist.Remove(attch);
                }
                ViewState["Attachments"] = attlist;
            }


            BindAttachments();
        }
    }
    /// <summary>
    /// build att list
    /// </summary>
    private void BindAttachments()
    {
        string keys = hfKey.Value;
        List<ATTACHMENT> attlist = new List<ATTACHMENT>();
        List<ATTACHMENT> listattlist = new List<ATTACHMENT>();
        // The store is read only when nothing is cached. Otherwise the cached list, with its
        // pending additions and deletions, is what gets shown.
        if (ViewState["Attachments"] == null)
        {
            attlist = attBl.GetModelList(keys, (int)ConstantEnum.AttachmentTypeEnum.Request);
            ViewState["Attachments"] = attlist;
        }
        else
        {
            attlist = ViewState["Attachments"] as List<ATTACHMENT>;
        }
        if (attlist.Count > 0)
        {
            foreach (ATTACHMENT att in attlist)
            {
                // Entries marked for deletion are hidden from the grid but kept in the cache, so
                // SaveAttachmentsInfo can still delete them.
                if (att.AT_STATUS != (int)ConstantEnum.AttachmentStatus.Del)
                    listattlist.Add(att);
            }
        }
        gvAttachment.DataSource = listattlist;
        gvAttachment.DataBind();
    }
    /// <summary>
    /// save att info
    /// </summary>
    /// <param name="model"></param>
    private void SaveAttachmentsInfo(Advisories model)
    {
        // Does nothing when there are no pending changes. Each pending attachment is linked to the
        // request key before it is handled.
        if (model.SO_ATTACHMENTS != null && model.SO_ATTACHMENTS.Count > 0)
        {
            foreach (ATTACHMENT att in model.SO_ATTACHMENTS)
            {
                att.AT_RELATION_KEY = model.ADV_KEY;
                if (att.AT_STATUS == (int)ConstantEnum.AttachmentStatus.New)
                {
                    string tempfilePath = UploadMapPath + "/" + att.AT_FILE_URL;
                    // The committed name is the temp name with the user prefix removed. For
                    // example, CustomerConsultation/temp_E01_ab12.pdf becomes
                    // CustomerConsultation/ab12.pdf, and the stored URL is changed the same way.
                    string filePath = tempfilePath.Replace("temp_" + UserInfo.EMP_EMP_NO + "_", "");
                    att.AT_FILE_URL = att.AT_FILE_URL.Replace("temp_" + UserInfo.EMP_EMP_NO + "_", "");
                    try
                    {
                        // The row is inserted before the file is moved. If either step throws, the
                        // error is logged and the loop carries on with the next attachment.
                        attBl.Add(att);
                        System.IO.File.Move(tempfilePath, filePath);
                    }
                    catch (Exception exp)
                    {
                        WriteExceptionLog(exp);
                    }

                }
                else if (att.AT_STATUS == (int)ConstantEnum.AttachmentStatus.Del)
                {
                    string filePath = UploadMapPath + "/" + att.AT_FILE_URL;
                    try
                    {
                        // For a deleted attachment, the stored row is removed first and then the
                        // file. Failures are logged and do not stop the loop.
                        attBl.Delete(att.AT_ID);
                        System.IO.File.Delete(filePath);
                    }
                    catch (Exception exp)
                    {
                        WriteExceptionLog(exp);
                    }

                }
            }

        }
    }

    protected void btnSaveAttachment_Click(object sender, EventArgs e)
    {
        // Commits only attachment changes, for the key shown in txtNo, and leaves the request's
        // own fields untouched.
        lblMsg.Text = "";
        Advisories entity = new Advisories();
        entity.ADV_KEY = txtNo.Text.Trim();
        //---附件获取信息---Begin----------
        List<ATTACHMENT> attList = new List<ATTACHMENT>();
        List<ATTACHMENT> newattList = new List<ATTACHMENT>();

        if (ViewState["Attachments"] != null)
        {
            attList = ViewState["Attachments"] as List<ATTACHMENT>;
        }
        if (attList.Count > 0)
        {
            foreach (ATTACHMENT attach in attList)
            {
                if (attach.AT_STATUS != (int)ConstantEnum.AttachmentStatus.NoChange)
                {
                    newattList.Add(attach);
                }
            }
            if (newattList.Count > 0)
            {
                entity.SO_ATTACHMENTS = newattList;
            }
        }

        try
        {
            // After committing, the cache is dropped and the grid is reloaded from the store, and
            // uploading is locked until the form is reopened for editing.
            SaveAttachmentsInfo(entity);
            lblMsg.Text = this.GetMutillanguage("COMMON_Message_Save_OK");
            ViewState.Remove("Attachments");
            hfKey.Value = entity.ADV_KEY;
            BindAttachments();
            btnUpload.Enabled = false;
            gvAttachment.Columns[2].Visible = false;
            btnSaveAttachment.Enabled = false;
            SetEditEnable(entity.ADV_KEY);

        }
        catch
        {

            lblMsg.Text = this.GetMutillanguage("COMMON_Message_Save_Faild");


        }


    }
    protected void btnChangeProduct_Click(object sender, EventArgs e)
    {
        // Runs after the product-replace dialog and refreshes the handling grid.
        GetReturnVisitInfo(ViewState["advKey"].ToString());
    }

    /// <summary>
    /// Shows the top edit link only when the user has edit rights and the stored request exists
    /// with status 1. In every other case it is hidden.
    /// </summary>
    protected void SetEditEnable(string reqKey)
    {
        bool isCanEdit = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CC_ADVISORS, ConstantEnum.Operate.EDIT);
        Advisories model = bll.GetModel(reqKey);
        if (isCanEdit && model != null && model.ADV_STATUS == 1)
        {
            topEditDiv.Visible = true;
        }
        else
        {
            topEditDiv.Visible = false;
        }
    }

    private void SetRelateActitiveClick(string key)
    {
        // Opens the related-activity list for this request key. For a new request that has not
        // been saved, the key is empty.
        PageBase.ShowModalDialog2(lnkRelateActivity, "SalesBehavior_RelateActivity", "SalesBehavior/RelateActivityList.aspx?RelateModuleID=5&RelateKey=" + key, 870, 620, true);
    }
}
