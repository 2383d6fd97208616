/*
 * Creates a new customer complaint or edits a saved one. On the first request, Page_Load reads the
 * mode from the query string into ViewState["Action"]. It then either clears the form, optionally
 * preloading a customer, or fills it through LoadSavedComplain. Picker dialogs pass their choice
 * back through Session entries, which the image click handlers read and remove. ProcessContacts
 * builds a JavaScript contact map and keeps it in ViewState, and OnPreRender emits it on every
 * render so the contact dropdown can fill the phone and address boxes in the browser. Both buttons
 * go through SaveNewComplation, which writes the complaint, the object complained about and a
 * deal-service row, then registers a confirm or alert script.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Entities.CustomerServiceCenter;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.MarketAnalysis.Product;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Lorrolio.CRMS.BLL.Studio;


public partial class CustomerServiceCenter_Complain_NewComplain : PageBase
{
    #region 页面
    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already expired, so the browser fetches the form
        // again instead of showing a cached copy.
        Response.Expires = -1;

        // This block runs only on the first request. Later postbacks carry the mode forward
        // through the ViewState keys set here.
        if (!IsPostBack)
        {



            EditInfo1.Visible = false;
            this.txtServiceNo.Enabled = false;
            // A fresh service number is generated even in EDIT mode. LoadSavedComplain then
            // overwrites it with the stored number.
            this.txtServiceNo.Text = IDGenerator.GetID(Lorrolio.CRMS.Entities.ConstantEnum.AutoIDType.CustomerComplaint);//自动生成服务编号

            Initialize();

            // On a first GET this is always null, so the query-string action is copied in. All
            // later code reads only the ViewState copy.
            if (this.ViewState["Action"] == null)
            {
                this.ViewState["Action"] = Request.QueryString["Action"];
            }

            // Any value other than exactly "EDIT" or "ADD" falls back to ADD, and the comparison
            // is case-sensitive. For example, ?Action=edit or ?Action=VIEW both open a blank new
            // complaint.
            if ((Convert.ToString(this.ViewState["Action"]) == null) || (!Convert.ToString(this.ViewState["Action"]).Equals("EDIT") && !Convert.ToString(this.ViewState["Action"]).Equals("ADD")))
            {
                this.ViewState["Action"] = "ADD";
            }

            if (Convert.ToString(this.ViewState["Action"]).Equals("ADD"))
            {



                // ADD mode starts from an empty form. It then seeds the customer only when a
                // CustKey is supplied.
                Clear();

                imgSelectCust.Visible = true;

                // When the lookup returns no rows, the customer fields stay empty, but the service
                // number is still made editable below.
                if (Request.QueryString["CustKey"] != null)
                {
                    //加载客户信息
                    Customer customer = new Customer();

                    CustData data = customer.SearchCustomerByKey(Request.QueryString["CustKey"].ToString());

                    if (data != null && data.Tables[0].Rows.Count > 0)
                    {
                        hfCustKey.Value = data.CustKey;
                        txtCustName.Text = data.CusNmLine;
                        ProcessContacts(Request.QueryString["CustKey"].ToString(), data.CusAddrLine1);

                    }
                    // The service number becomes editable only when a customer key was passed.
                    // Otherwise it stays disabled as set above.
                    this.txtServiceNo.Enabled = true;
                }




            }

            //修改投诉
            else
            {
                // EDIT mode hides the customer picker, so the saved complaint's customer cannot be
                // changed from this page.
                txtServiceNo.Enabled = false;
                //投诉客户
                imgSelectCust.Visible = false;

                // Without CMPNO there is no record to edit, so the request ends with a plain error
                // text and no form.
                if (!string.IsNullOrEmpty(Request.QueryString["CMPNO"]))
                {
                    // CMPNO is kept in ViewState because SaveNewComplation reads it on a later
                    // postback to choose which record to update.
                    this.ViewState["CMPNO"] = Request.QueryString["CMPNO"].ToString();
                    LoadSavedComplain(Request.QueryString["CMPNO"].ToString());
                    this.ViewState["Action"] = "EDIT";
                    this.ViewState["CMPNO"] = Request.QueryString["CMPNO"].ToString();
                    this.EditInfo1.Visible = true;
                    // DataBindEdit reads CMPNO from the query string again. It is safe only
                    // because the check above ensured the value is non-empty.
                    DataBindEdit();
                }
                else
                {
                    Response.Write("参数指定有误!");
                    Response.End();
                }
            }

        }

        // This runs on every request, including postbacks, so the changeOptions script and the
        // dropdown's onchange attribute are always present.
        RegisterSelectChangeEvent();
        // Page_Load runs before postback click handlers, so clearing here removes the previous
        // message while still letting handlers set a new one.
        this.lblMsg.Text = string.Empty;
    }
    #endregion
    #region 绑定客户服务中心编辑控件

    /// <summary>
    /// Gives EditInfo1 the audit column names, the table name, the key column and the key value.
    /// With these it can show who created and last maintained the complaint identified by CMPNO.
    /// </summary>
    private void DataBindEdit()
    {

        EditInfo1.CreateBy = "CCMP_CREATE_BY";
        EditInfo1.CreateDate = "CCMP_CREATE_DT";
        EditInfo1.EditBy = "CCMP_LST_MAINT_BY";
        EditInfo1.EditDate = "CCMP_LST_MAINT_DT";
        EditInfo1.TableName = "CUST_COMPLAINTS";
        EditInfo1.NoField = "CCMP_CCMP_NO";
        EditInfo1.RowType = RowType.Edit;
        EditInfo1.NoFieldValue = Request.QueryString["CMPNO"].ToString();

    }

    #endregion
    #region 页面初始化
    //页面初始化方法
    protected void Initialize()
    {
        // Without write permission on the service-center function, all four action buttons are
        // disabled and a permission message is shown. Both branches set Enabled explicitly.
        if (!Authorization.Validate(UserInfo.UserID, Function.Custom_ServiceCenter, Operate.Write))
        {
            DisplayClientMessage("SYSTEM_PERMISSION_HAVENOT");
            btnSave.Enabled = false;
            btnProcess.Enabled = false;

            btnAnswer.Enabled = false;
            btnVisit.Enabled = false;
        }

        else
        {
            btnSave.Enabled = true;
            btnProcess.Enabled = true;

            btnAnswer.Enabled = true;
            btnVisit.Enabled = true;
        }

        //设置只读

        txtContactAddress.Attributes["readonly"] = "readonly;";
        // The readonly attribute blocks typing but still lets the browser post the value. This
        // matters because these boxes are filled by picker callbacks and the changeOptions script,
        // and a disabled input would not be submitted.
        txtContactTel.Attributes["readonly"] = "readonly;";
        txtCustName.Attributes["readonly"] = "readonly";
        txtProduct.Attributes["readonly"] = "readonly";
        txtCompEmployee.Attributes["readonly"] = "readonly";

        //注册客户选择事件
        ShowModalDialog(imgSelectCust, "CUST_SERCHE_CUST", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600, true);
        // Each picker image opens a modal page. The selection comes back through a Session entry,
        // which the matching _Click handler below reads and removes.
        ShowModalDialog(imgSelectProduct, "选择产品", "MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchSingle", 800, 600, true);
        // Both employee pickers return their choice in the same Session key, "EmployeeExtend".
        // Whichever click handler runs next decides whether it becomes the target of a handed-on
        // complaint or the person complained about.
        ShowModalDialog(imgSelectEmployee, "选择职工", "SystemSetting/EmployeeSelect.aspx?Sales=Service", 800, 600, true);

        ShowModalDialog(imgCompPerson, "选择投诉人", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600, true);

        //初始化

        this.radlPerson.Checked = true;
        // Defaults are a complaint about a service person (type 2) and "not handed on", meaning a
        // processing result is expected rather than a target employee.
        this.radlProcessNo.Checked = true;

        // txtTo is disabled, so its text comes only from imgSelectEmployee_Click, which also sets
        // hfToEmployee to the employee id.
        this.txtTo.Enabled = false;
        txtTo.Text = string.Empty;
        this.hfToEmployee.Value = string.Empty;

        //绑定代码表

        UIHelper.BindCodesToDdl(ddlUrgencyLevel, "CCN_EMER_CD", false);


    }

    //注册下拉列表项变更事件脚本
    private void RegisterSelectChangeEvent()
    {
        // Builds changeOptions, which runs when the contact dropdown changes. It looks up the
        // selected value in contactInfo and copies entry [0] to the phone box and entry [1] to the
        // address box. The contactInfo object itself is emitted from ProcessContacts' output by
        // OnPreRender.
        StringBuilder sbAppendChange = new StringBuilder();
        sbAppendChange.Append("<script language='JavaScript'> function changeOptions(ctl){if(ctl.selectedIndex < 0)  return false; var theValue = ctl.options[ctl.selectedIndex].value;");
        sbAppendChange.AppendFormat("document.getElementById('{0}').value = ", this.txtContactTel.ClientID);
        // Index 0 is the phone and index 1 is the address, matching the pair order ProcessContacts
        // writes for each contact.
        sbAppendChange.Append("contactInfo[theValue][0]; ");
        sbAppendChange.AppendFormat("document.getElementById('{0}').value = ", this.txtContactAddress.ClientID);
        sbAppendChange.Append("contactInfo[theValue][1]; } </script>");
        ddlContact.Attributes["onchange"] = "changeOptions(this)";

        // The fixed key guarantees the script is emitted at most once per request.
        if (!ClientScript.IsStartupScriptRegistered("ChangeOptions"))
        {
            ClientScript.RegisterStartupScript(typeof(string), "ChangeOptions", sbAppendChange.ToString());
        }
    }

    //清除控件信息
    protected void Clear()
    {
        // Resets every input for a new complaint. It also drops ViewState["ContactInfoArray"], so
        // OnPreRender stops emitting the previous customer's contact map.
        hfCustKey.Value = string.Empty;
        txtCustName.Text = string.Empty;
        //联系人
        //自动填写

        ddlContact.Items.Clear();
        ddlContact.Items.Insert(0, string.Empty);
        txtContactTel.Text = string.Empty;
        txtContactAddress.Text = string.Empty;

        radlPerson.Checked = true;
        radlProduct.Checked = false;
        txtProduct.Text = string.Empty;
        hfProductID.Value = string.Empty;

        txtContent.Text = string.Empty;
        txtComment.Text = string.Empty;

        ddlUrgencyLevel.SelectedIndex = 0;

        ddlUrgencyLevel.SelectedIndex = 0;

        radlProcessYes.Checked = false;
        radlProcessNo.Checked = true;
        txtProcessResult.Text = string.Empty;


        //清除联系信息
        this.ViewState.Remove("ContactInfoArray");
        this.ddlContact.Items.Clear();
        // After clearing, the list holds one blank item with value "-1" and no real contacts.
        this.ddlContact.Items.Insert(0, new ListItem(string.Empty, "-1"));


        hfToEmployee.Value = string.Empty;
        txtTo.Text = string.Empty;
        hfCompEmployee.Value = string.Empty;
        txtCompEmployee.Text = string.Empty;
    }
    #endregion

    #region 联系人下拉框动态绑定脚本

    //处理联系人项
    protected override void OnPreRender(EventArgs e)
    {
        // OnPreRender runs after click handlers, so a map built by ProcessContacts during this
        // request is the one registered. Because the map lives in ViewState, later postbacks
        // re-emit it without querying contacts again.
        base.OnPreRender(e);
        if (this.ViewState["ContactInfoArray"] != null)
        {
            RegisterContactInfoArray(this.ViewState["ContactInfoArray"].ToString());
        }
    }
    #endregion
    #region 数据绑定

    //针对需要处理投诉时加载信息
    protected void LoadSavedComplain(string cmpNO)
    {
        // An empty number leaves nothing to load, so the form is just cleared.
        if (string.IsNullOrEmpty(cmpNO))
        {
            this.Clear();
            return;
        }

        CustComplaint cmp = new CustComplaint();
        CustComplaintData compData = new CustComplaintData();
        // Everything below runs only when the CUST_COMPLAINTS table has a row. With no match, the
        // form keeps the values Initialize set.
        compData = cmp.GetModel(cmpNO);
        if (compData.Tables["CUST_COMPLAINTS"].Rows.Count > 0)
        {
            this.txtServiceNo.Text = compData.CcmpCcmpNo;
            this.hfCustKey.Value = compData.CcmpCustKey.ToString();
            ddlContact.Items.Clear();

            //根据客户号获取客户信息
            CustData custData = new Customer().SearchCustomerByKey(compData.CcmpCustKey);
            // ProcessContacts rebinds the dropdown to this customer's contacts before the saved
            // contact is selected further down.
            if (custData.Tables["CUST"].Rows.Count > 0)
            {
                // Setting Index to 0 points the typed accessors at the first row before they are
                // read.
                custData.Index = 0;
                ProcessContacts(compData.CcmpCustKey, custData.CusAddrLine1);
                txtCustName.Text = custData.CusNmLine;
                txtContactAddress.Text = custData.CusAddrLine1;
            }

            // The saved contact key is matched against the rebuilt dropdown values. With no match,
            // nothing is selected here and the phone keeps the first contact's number that
            // ProcessContacts set.
            ListItem li = ddlContact.Items.FindByValue(compData.CcmpCcmKey);
            CustContactmanData contactmanData;
            if (li != null)
            {
                // The current selection is cleared first because a DropDownList refuses to render
                // with more than one item marked Selected.
                if (ddlContact.SelectedItem != null)
                {
                    ddlContact.SelectedItem.Selected = false;
                }
                li.Selected = true;
                //加载此联系人信息
                contactmanData = new CustContactman().GetModel(compData.CcmpCcmKey);
                if (contactmanData.Tables[0].Rows.Count > 0)
                {
                    this.txtContactTel.Text = contactmanData.CcmTel;
                }
            }

            Employee emp = new Employee();
            string userId, pwd;
            EmployeeData empData = new EmployeeData();
            CustComplaintsObjectData complaintsObjectData = new CustComplaintsObject().GetByCmpNo(compData.CcmpCcmpNo);


            EmployeeData compEmpData;
            //投诉对象类型, 2：服务人员，1：产品
            string productCD;

            // Code 2 means a service person, so the object row holds an employee id that is
            // resolved to a number and a name. Every other code takes the product branch and is
            // resolved by product code.
            if (compData.CcmpTypeCd.ToString().Equals("2"))
            {
                radlPerson.Checked = true;
                radlProduct.Checked = false;
                if (complaintsObjectData.Tables[0].Rows.Count > 0)
                {


                    compEmpData = emp.GetEmployeeById(complaintsObjectData.CmoObjectId, out userId, out pwd);
                    this.hfCompEmployee.Value = compEmpData.EmpEmpNo;
                    this.txtCompEmployee.Text = compEmpData.EmpName;


                }

            }
            else
            {
                this.radlProduct.Checked = true;
                this.radlPerson.Checked = false;
                if (complaintsObjectData.Tables[0].Rows.Count > 0)
                {
                    productCD = complaintsObjectData.CmoObjectId;
                    ProductBL productBL = new ProductBL();
                    ProductDO prod = productBL.GetProdFromProdCD(productCD);

                    txtProduct.Text = prod.ProdName;
                    hfProductID.Value = prod.ProdCD;
                }
            }
            // Urgency is matched by value. SelectedIndex = -1 clears the default selection first,
            // for the same single-selection reason as above. An unknown code keeps the default.
            ListItem selectLi = ddlUrgencyLevel.Items.FindByValue(compData.CcmpEmerCd.ToString());
            if (selectLi != null)
            {
                this.ddlUrgencyLevel.SelectedIndex = -1;
                selectLi.Selected = true;
            }

            // SaveNewComplation stores these texts HTML-encoded, so they are decoded for display.
            // For example, "&lt;b&gt;" shows as "<b>".
            this.txtContent.Text = Server.HtmlDecode(compData.CcmpContent);
            this.txtComment.Text = Server.HtmlDecode(compData.CcmpCustComments);

            // A true execute flag means the complaint was handed to another employee. The two
            // radio buttons mirror the flag.
            this.radlProcessNo.Checked = !compData.CcmpExecuteFg;
            this.radlProcessYes.Checked = compData.CcmpExecuteFg;

            //如果未完成则显示转给谁
            if (compData.CcmpExecuteFg)
            {
                // For a handed-on complaint, the target's name is shown and its id is kept in
                // hfToEmployee, so saving again without changes keeps the same target.
                this.txtProcessResult.Text = string.Empty;

                empData = emp.GetEmployeeById(compData.CcmpDealEmpNo, out userId, out pwd);
                this.txtTo.Text = empData.EmpName;
                this.hfToEmployee.Value = compData.CcmpDealEmpNo;
            }
            else
            {
                //如果是已经处理，显示处理过程
                CustDealService serive = new CustDealService();
                // Otherwise the handling text comes from the deal-service row keyed by object type
                // "2" and the complaint number. This is the same pair that SaveNewComplation and
                // SaveServiceRequest write.
                CustDealServiceData serviceData = serive.GetModel("2", compData.CcmpCcmpNo);
                if (serviceData.Tables[0].Rows.Count > 0)
                {
                    this.txtProcessResult.Text = Server.HtmlDecode(serviceData.CdsDealContent);
                }
            }

        }

    }
    #endregion

    /// <summary>
    /// 客户选择返回处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgSelect_Click(object sender, ImageClickEventArgs e)
    {
        // The customer picker leaves a CustomerDO in Session["CUSTOMER"]. It is read once and then
        // nulled, so a later click without a new selection changes nothing.
        CustomerDO customer = null;
        if (this.Session["CUSTOMER"] != null)
        {
            customer = ((CustomerDO)(this.Session["CUSTOMER"]));
        }

        if (customer != null)
        {
            hfCustKey.Value = customer.Custkey;
            txtCustName.Text = customer.CustName.Equals(string.Empty) ? "" : customer.CustName;
            txtContactAddress.Text = customer.CustAddress.Equals(string.Empty) ? "" : customer.CustAddress;

            //处理联系人下拉框项
            ProcessContacts(customer.Custkey, customer.CustAddress);
        }

        //清除Session
        Session["CUSTOMER"] = null;
    }

    /// <summary>
    /// Binds the customer's contacts, showing CCM_NAME and using CCM_KEY as the value. It then
    /// builds a JavaScript object that maps each key to [phone, address], with every contact
    /// getting the same customer address. The script is stored in ViewState and registered by
    /// OnPreRender.
    /// </summary>
    protected void ProcessContacts(string custKey, string address)
    {
        CustContactman bll = new CustContactman();
        DataSet dsContacts = bll.GetTranslateListByCustKey(custKey);
        #region 绑定联系人下拉框
        ddlContact.DataTextField = "CCM_NAME";
        ddlContact.DataValueField = "CCM_KEY";
        ddlContact.DataSource = dsContacts.Tables[0].DefaultView;
        ddlContact.DataBind();
        #endregion
        //生成js



        #region 处理联系地址生成js到前台
        StringBuilder sbAppendContact = new StringBuilder();
        // Example: contacts K1 (tel 123) and K2 (tel 456) with address "A St" produce var
        // contactInfo ={ 'K1':['123','A St'],'K2':['456','A St']};
        sbAppendContact.Append("<script language='JavaScript'> var contactInfo ={ ");

        foreach (DataRow dr in dsContacts.Tables[0].Rows)
        {
            sbAppendContact.AppendFormat("'{0}':['{1}','{2}'],", EncodeJsString(dr["CCM_KEY"].ToString()), EncodeJsString(dr["CCM_TEL"].ToString()), EncodeJsString(address));
        }

        if (dsContacts.Tables[0].Rows.Count > 0)
        {
            // This drops the comma after the last entry. With no contacts the step is skipped and
            // the output is "var contactInfo ={ };". With contacts, the phone box starts with the
            // first contact's number, matching the item DataBind selects by default.
            sbAppendContact.Remove(sbAppendContact.Length - 1, 1);
            //并初始化Tel
            txtContactTel.Text = dsContacts.Tables[0].Rows[0]["CCM_TEL"].ToString();
        }
        sbAppendContact.Append("};</script>");

        //保存脚本json在viewstate,以便回现
        this.ViewState["ContactInfoArray"] = sbAppendContact.ToString();
        #endregion
    }

    private static string EncodeJsString(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder(value.Length);
        foreach (char c in value)
        {
            if (char.IsLetterOrDigit(c) || c == ' ')
            {
                sb.Append(c);
            }
            else
            {
                // Characters outside the Basic Multilingual Plane arrive as two surrogate chars.
                // Each is escaped separately, and JavaScript reads the two escapes back as the
                // same pair.
                sb.AppendFormat("\\u{0:x4}", (int)c);
            }
        }
        return sb.ToString();
    }

    protected void RegisterContactInfoArray(string strArray)
    {
        // The fixed key means only the first registration per request is emitted.
        if (!ClientScript.IsStartupScriptRegistered("ContactInfoArray"))
        {
            ClientScript.RegisterStartupScript(typeof(string), "ContactInfoArray", strArray);
        }
    }



    /// <summary>
    /// 保存页面新的投诉对象信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// 
    #region 保存投诉记录
    protected void btnSave_Click(object sender, EventArgs e)
    {

        //客户端有校验,怕被无形操作,后台再次校验
        if (!ValidateContent())
        {
            return;
        }


        SaveNewComplation(false);
    }
    protected string GetCurrentAgent()
    {
        // Supplies the audit user for creator and maintainer fields. It falls back to the literal
        // "Admin" when there is no user or employee id.
        if (UserInfo == null || string.IsNullOrEmpty(UserInfo.EmployeeID))
        {
            return "Admin";
        }
        else//这里用绝对ID，
        {
            return UserInfo.EmployeeID;
        }
    }
    //保存投诉信息

    protected void SaveNewComplation(bool isProcess)
    {
        // The mode is captured on entry because the EDIT branch rewrites ViewState["Action"]. The
        // confirmation script uses this captured value, while the final Clear check uses the
        // rewritten one. For example, processing an edit keeps action as "EDIT" (alert and close)
        // but switches ViewState to "ADD", so the form is cleared.
        string action = this.ViewState["Action"].ToString();
        //投诉事项

        if (this.radlProcessNo.Checked)
        {
            // When the complaint is not handed on, only processing requires a result text. When it
            // is handed on, a target employee is always required.
            if (isProcess && string.IsNullOrEmpty(txtProcessResult.Text.Trim()))
            {
                DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_SR_INPUT_RESULT"));
                return;
            }

        }
        else
        {
            if (this.hfToEmployee.Value.Equals(string.Empty))
            {
                DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_SR_INPUT_EMPLOYEE")); //"请选择转交的职工."
                return;
            }


        }
        // SelectedIndex is below zero only when the dropdown has no items at all.
        if (ddlContact.SelectedIndex < 0)
        {
            this.DisplayClientMessage("请选择联系人!");
            return;
        }
        // The duplicate-number check below applies only in ADD mode, because the number box can be
        // edited when a CustKey was passed.
        CustComplaintData cmpData = new CustComplaintData();
        CustComplaint cmpBLL = new CustComplaint();
        //判断投诉号是否存在
        if (cmpBLL.Exists(txtServiceNo.Text) && ViewState["Action"].Equals("ADD"))
        {
            DisplayClientMessage("该投诉编号已经存在，请重新输入!");
            return;
        }

        // NewRow followed by Index = 0 creates one row and points the typed setters at it.
        cmpData.NewRow();
        cmpData.Index = 0;
        cmpData.CcmpCcmpNo = txtServiceNo.Text;
        cmpData.CcmpCustKey = hfCustKey.Value;
        cmpData.CcmpCcmKey = ddlContact.SelectedIndex >= 0 ? ddlContact.SelectedValue : "";
        // 2 means service person and 1 means product. The same code is copied to the object row
        // below.
        cmpData.CcmpTypeCd = Convert.ToInt16(radlPerson.Checked ? 2 : 1);

        cmpData.CcmpEmerCd = Convert.ToInt16(ddlUrgencyLevel.SelectedValue);
        // Texts are stored HTML-encoded, and LoadSavedComplain decodes them for display.
        cmpData.CcmpContent = Server.HtmlEncode(txtContent.Text);
        cmpData.CcmpCustComments = Server.HtmlEncode(txtComment.Text);
        cmpData.CcmpExecuteFg = radlProcessYes.Checked;
        if (isProcess)
        {
            if (cmpData.CcmpExecuteFg)
            {
                cmpData.CcmpStatusCd = Convert.ToInt16(ServiceState.NoDeal);
                if (hfToEmployee.Value.Equals(string.Empty))
                {
                    DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_CONSU_SERVERICE_USER"));
                    return;
                }
                else
                {
                    cmpData.CcmpDealEmpNo = hfToEmployee.Value;
                    cmpData.CcmpDealDt = Convert.ToDateTime("1900-01-01");
                }

            }
            else
            {
                cmpData.CcmpStatusCd = Convert.ToInt16(ServiceState.Processed);
                cmpData.CcmpDealEmpNo = UserInfo.EmployeeID;
                cmpData.CcmpDealDt = System.DateTime.Now;
                // A new number is written to the box here, but cmpData already holds the old
                // number, so the record is saved under the number read earlier.
                txtServiceNo.Text = IDGenerator.GetID(Lorrolio.CRMS.Entities.ConstantEnum.AutoIDType.CustomerComplaint);
            }


        }
        else
        {


            cmpData.CcmpStatusCd = Convert.ToInt16(ServiceState.Todo);
            //如果紧急   在计划的时候员工选择和保存的时候emp的key不一样导致投诉失败问题，
            if (cmpData.CcmpExecuteFg)
            {
                if (hfToEmployee.Value.Equals(string.Empty))
                {
                    DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_CONSU_SERVERICE_USER")); //"请选择转交的职工."
                    return;
                }
                cmpData.CcmpDealEmpNo = hfToEmployee.Value;
                cmpData.CcmpDealDt = Convert.ToDateTime("1900-01-01");

            }
            else
            {
                cmpData.CcmpDealEmpNo = UserInfo.EmployeeID;
                cmpData.CcmpDealDt = System.DateTime.Now;
            }
        }


        // ADD fills the creator fields and EDIT fills the last-maintainer fields. The other pair
        // stays unset on cmpData.
        if (ViewState["Action"].Equals("ADD"))
        {
            cmpData.CcmpCreateBy = GetCurrentAgent();
            cmpData.CcmpCreateDt = System.DateTime.Now;
        }
        else
        {
            cmpData.CcmpLstMaintBy = GetCurrentAgent();
            cmpData.CcmpLstMaintDt = System.DateTime.Now;
        }
        // The visited flag is written as false on both add and update.
        cmpData.CcmpVisitedFg = false;
        CustComplaintsObjectData objData = new CustComplaintsObjectData();
        objData.NewRow();
        objData.Index = 0;
        // The object row's id is an employee number for type 2 and a product code otherwise. Both
        // come from hidden fields filled by the pickers.
        objData.CmoObjectType = cmpData.CcmpTypeCd;
        if (cmpData.CcmpTypeCd == 2)
        {
            objData.CmoObjectId = hfCompEmployee.Value;
        }
        else
        {
            objData.CmoObjectId = hfProductID.Value;
        }

        try
        {
            // In ADD mode, the required-object checks run before anything is written. The order is
            // the complaint row, then the object row keyed by the same number, then the
            // deal-service row through SaveServiceRequest.
            if (ViewState["Action"].Equals("ADD"))
            {
                //投诉编号
                if (hfCompEmployee.Value.Equals(string.Empty) && cmpData.CcmpTypeCd == 2)
                {
                    DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_CMP_PERSON"));
                    return;
                }
                if (hfProductID.Value.Trim().Equals(string.Empty) && cmpData.CcmpTypeCd == 1)
                {
                    DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_CMP_PRODUCT"));
                    return;
                }
                cmpBLL.Add(cmpData, UserInfo.EmployeeID);

                CustComplaintsObject objBLL = new CustComplaintsObject();

                objData.CmoCmpNo = cmpData.CcmpCcmpNo;

                objBLL.Add(objData);

                SaveServiceRequest(cmpData.CcmpCcmpNo, isProcess);
                this.lblMsg.ForeColor = System.Drawing.Color.Blue;
            }
            else
            {
                // Edits always target the number stored at page load, not whatever is in the
                // number box.
                cmpData.CcmpCcmpNo = this.ViewState["CMPNO"].ToString();
                objData.CmoCmpNo = this.ViewState["CMPNO"].ToString();

                cmpBLL.Update(cmpData, objData);


                //将客户投诉选定为待处理的客户(或处理完成)并保存服务过程
                CustDealService service = new CustDealService();

                // The Exists result chooses between Update and Add, so editing a complaint that
                // has no deal-service row yet creates one.
                bool recordExists = service.Exists("2", cmpData.CcmpCcmpNo);
                CustDealServiceData data = new CustDealServiceData();
                data.NewRow();
                data.Index = 0;
                data.CdsCustKey = hfCustKey.Value;
                data.CdsObjectTypeCd = Convert.ToInt16(2);
                data.CdsObjectNo = cmpData.CcmpCcmpNo;
                data.CdsTitle = "投诉编号" + cmpData.CcmpCcmpNo;
                //处理过程
                data.CdsDealContent = radlProcessYes.Checked ? "" : Server.HtmlEncode(txtProcessResult.Text);
                data.CdsDealDt = DateTime.Now;
                // Handing on records the target employee with done set to false and empty content.
                // Otherwise the current user is recorded with done set to true. A plain save then
                // forces done back to false.
                if (radlProcessYes.Checked)
                {
                    data.CdsDealEmpNo = hfToEmployee.Value;
                    data.CdsDealFg = false;
                }
                else
                {
                    data.CdsDealEmpNo = UserInfo.EmployeeID;
                    data.CdsDealFg = true;
                }
                if (!isProcess)
                {
                    data.CdsDealFg = false;
                }

                data.CdsExecuteFg = false;
                if (ViewState["Action"].Equals("ADD"))
                {
                    data.CdsCreateBy = GetCurrentAgent();
                    data.CdsCreateDt = System.DateTime.Now;
                }
                else
                {
                    data.CdsLstMaintBy = GetCurrentAgent();
                    data.CdsLstMaintDt = System.DateTime.Now;
                }
                data.CdsRemark = "";
                data.CdsDefault = "";
                if (recordExists)
                {
                    //如果有修改操作
                    service.Update(data);
                }
                else
                {
                    //增加新的处理服务
                    service.Add(data);
                }




                // After processing, the page switches to ADD, so the final Clear empties the form
                // and the next save creates a new complaint. A plain save stays in EDIT.
                if (isProcess)
                {
                    this.ViewState["Action"] = "ADD";

                }
                else
                {
                    this.ViewState["Action"] = "EDIT";
                }




            }
            //确认是否继续
            StringBuilder sbContinue;

            //发送短信s
            string sms = "";
            // Cancelling the confirm closes the window. For processing, any SMS result text is
            // appended to the question.
            if (isProcess)
            {
                string result = "处理客户投诉成功," ;

                if (cmpData.CcmpExecuteFg)
                {


                    //添加系统提示信息
                    SysRemind remind = new SysRemind();
                    string remindMessage = "服务编号为:" + this.txtServiceNo.Text + " 投诉需要你去处理";

                    // The reminder goes to the target employee, with "&Type=2" appended to the
                    // service number. On this path the box still holds the saved number, because
                    // only the non-handed-on branch regenerated it earlier. A new number is
                    // generated right after.
                    remind.GenerateRemindMessage(RemindMessageType.CustomerService, System.DateTime.Now.Date, hfToEmployee.Value, this.txtServiceNo.Text + "&Type=2", remindMessage, hfCustKey.Value);

                    //generate serviceNO
                    this.txtServiceNo.Text = IDGenerator.GetID(Lorrolio.CRMS.Entities.ConstantEnum.AutoIDType.CustomerComplaint);

                    Lorrolio.CRMS.BLL.SMSService.SMSServiceBLL smsBll = new Lorrolio.CRMS.BLL.SMSService.SMSServiceBLL();

                    // Whatever text ComplainSend returns becomes part of the confirm message.
                    sms = smsBll.ComplainSend(cmpData, UserInfo.EmployeeID);
                }
              sbContinue = new StringBuilder("<script> if(!confirm('"  + result + "是否继续?" + sms + "')) window.close();</script>");
            }
            else
            {
                this.txtServiceNo.Text = IDGenerator.GetID(Lorrolio.CRMS.Entities.ConstantEnum.AutoIDType.CustomerComplaint);
                string result = "保存客户投诉成功,";
                sbContinue = new StringBuilder("<script> if(!confirm('" + result + "是否继续?" + "')) window.close();</script>");
            }

            Customer bll = new Customer();
            // The customer's activity date is updated after every save that reaches this point.
            bll.UpdateCustActiveDate(cmpData.CcmpCustKey, DateTime.Now);

            // New complaints get the continue-or-close confirm. Edits get an alert, set
            // window.returnValue to 1 for the opener, and close.
            if (action.Equals("ADD"))
            {
                if (!ClientScript.IsStartupScriptRegistered("ConfirmContinueKey"))
                {
                    ClientScript.RegisterStartupScript(typeof(string), "ConfirmContinueKey", sbContinue.ToString());
                }
            }
            else
            {
                if (!ClientScript.IsStartupScriptRegistered("ConfirmContinueKey"))
                {
                    ClientScript.RegisterStartupScript(typeof(string), "ConfirmContinueKey", "<script>alert('" + GetMessageByKey("COMMON_MESSAGE_UPDATE") + "," + sms + "');window.returnValue=1;window.close();</script>");
                }
            }

        }
        catch
        {
            // Any exception from the writes, reminder, SMS or script building lands here. The user
            // sees a generic failure alert chosen by the mode on entry, and the method returns
            // before Clear and before IsChangedAnything is set.
            string result = string.Empty;

            if (action.Equals("ADD"))
            {
                result = this.GetMessageByKey("COMMON_MESSAGE_NEW_FAILED");
            }
            else
            {
                result = this.GetMessageByKey("COMMON_MESSAGE_UPDATE_FAILED");
            }

            if (!ClientScript.IsStartupScriptRegistered("ErrorMsgKey"))
            {
                ClientScript.RegisterStartupScript(typeof(string), "ErrorMsgKey", "<script>alert('" + result + "');</script>");
            }
            return;

        }

        // This check reads the current ViewState mode, which the EDIT branch may have switched to
        // ADD.
        if (ViewState["Action"].Equals("ADD"))
        {
            this.Clear();
        }

        // Marks that data changed. The flag persists in ViewState across postbacks.
        IsChangedAnything = true;

    }

    /// <summary>
    /// Reads false until set. It shares the "HasChanged" key that btnProcess_Click also writes
    /// directly.
    /// </summary>
    public bool IsChangedAnything
    {
        get { return this.ViewState["HasChanged"] != null && Convert.ToBoolean(this.ViewState["HasChanged"]); }
        set { this.ViewState["HasChanged"] = value; }
    }

    //保存客户投诉服务信息
    protected void SaveServiceRequest(string compNO, bool isProcess)
    {
        // Called only from the ADD path. It always adds a new deal-service row keyed by object
        // type 2 and the complaint number, using the same done-flag rules as the EDIT branch.
        CustDealServiceData serviceData = new CustDealServiceData();
        serviceData.NewRow();
        serviceData.Index = 0;
        serviceData.CdsCustKey = hfCustKey.Value;
        serviceData.CdsTitle = "投诉编号:" + compNO;
        serviceData.CdsObjectTypeCd = Convert.ToInt16(2);
        serviceData.CdsObjectNo = compNO;
        serviceData.CdsDealContent = radlProcessYes.Checked ? "" : Server.HtmlEncode(txtProcessResult.Text);
        serviceData.CdsDealDt = DateTime.Now;
        if (radlProcessYes.Checked)
        {
            serviceData.CdsDealEmpNo = hfToEmployee.Value;
            serviceData.CdsDealFg = false;
        }
        else
        {
            serviceData.CdsDealEmpNo = UserInfo.EmployeeID;
            serviceData.CdsDealFg = true;
        }

        if (!isProcess)
        {
            serviceData.CdsDealFg = false;
        }

        serviceData.CdsExecuteFg = false;
        if (ViewState["Action"].Equals("ADD"))
        {
            serviceData.CdsCreateBy = GetCurrentAgent();
            serviceData.CdsCreateDt = System.DateTime.Now;
        }
        else
        {
            serviceData.CdsLstMaintBy = GetCurrentAgent();
            serviceData.CdsLstMaintDt = System.DateTime.Now;
        }
        serviceData.CdsRemark = "";
        serviceData.CdsDefault = "";

        CustDealService bll = new CustDealService();
        bll.Add(serviceData);
    }

  
    #endregion
    #region 检查验证输入
    //验证输入
    private bool ValidateContent()
    {
        // The label turns red before the checks so any rejection shows in red; a successful save
        // sets it to blue. Limits count .NET chars, so 501 Chinese characters are rejected just
        // like 501 Latin ones.
        this.lblMsg.ForeColor = System.Drawing.Color.Red;
        if (this.txtContent.Text.Length > 500)
        {
            DisplayClientMessage("投诉描述内容过长");
            return false;
        }
        if (this.txtComment.Text.Length > 500)
        {
            DisplayClientMessage("客户意见内容过长");
            return false;
        }
        if (this.txtProcessResult.Text.Length > 500)
        {
            DisplayClientMessage("处理结果内容过长");
            return false;
        }
        return true;
    }
    #endregion

    #region 处理投诉记录方法 投诉已经被处理
    //修改投诉记录（投诉已经被处理）
    protected void btnProcess_Click(object sender, EventArgs e)
    {
        //客户端有校验,怕被无形操作,后台再次校验
        if (!ValidateContent())
        {
            return;
        }
        SaveNewComplation(true);
        base.ViewState["HasChanged"] = true;
    }
    #endregion

    #region 投诉产品选择
    //投诉产品选择
    protected void imgSelectProduct_Click(object sender, ImageClickEventArgs e)
    {

        // The product picker leaves a ProductSelect in Session["PRODUCT"]. The short description
        // is shown, and the product code is kept for CmoObjectId. The entry is removed so it is
        // used only once.
        if (Session["PRODUCT"] != null)
        {
            ProductSelect product = (ProductSelect)this.Session["PRODUCT"];

            this.txtProduct.Text = product.ProdShortDesc;
            this.hfProductID.Value = product.ProdProdCd;
            Session.Remove("PRODUCT");
        }
    }
    #endregion

    #region 投诉人
    //投诉人
    protected void imgCompEmployee_Click(object sender, ImageClickEventArgs e)
    {

        // Uses the shared "EmployeeExtend" entry as the person complained about, then removes it
        // so the other employee handler cannot pick it up as well.
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend empData = Session["EmployeeExtend"] as EmployeeExtend;

            hfCompEmployee.Value = empData.EmployeeId;
            txtCompEmployee.Text = empData.Name;
            Session.Remove("EmployeeExtend");
        }
    }
    #endregion
    #region 选择所属员工
    protected void imgSelectEmployee_Click(object sender, ImageClickEventArgs e)
    {
        // Uses the same shared entry as the handing-on target, filling both the disabled txtTo and
        // hfToEmployee, then removes it.
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend empData = Session["EmployeeExtend"] as EmployeeExtend;

            hfToEmployee.Value = empData.EmployeeId;
            txtTo.Text = empData.Name;

            Session.Remove("EmployeeExtend");
        }
    }
    #endregion
}
