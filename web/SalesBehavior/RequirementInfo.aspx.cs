/*
 * Creates, shows, edits and reopens a customer requirement record tied to a customer, a contact, a
 * salesperson, a sales opportunity and file attachments. Page_Load reads the op query value (view,
 * edit or new) to set control states, and when scqKey is given, BingData fills the form from the
 * stored record. Attachments are tracked in a DataTable kept in ViewState (DocItem). Uploads are
 * saved to disk under an employee-number prefix, and only the save handlers write attachment rows
 * and rename or delete files. Customer, salesperson and opportunity choices cascade through
 * SearchBtn_Click, ChangeSales and ddlOpporBind, and the two save handlers validate before
 * updating the record, its attachments and the opportunity.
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
using System.Xml.Linq;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SalesBehavior;
using SalesCustQuestion = Lorrolio.CRMS.Entities.SalesCustQuestion;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.BLL;

public partial class SalesBehavior_RequirementInfo : PageBase
{
    /// <summary>
    /// Holds only SCQ_SRF_KEY, set by BingData during the same request. It is not kept in
    /// ViewState, so on every later postback it is null and ddlOpporBind keeps only rows with
    /// SRF_STATUS zero.
    /// </summary>
    private SalesCustQuestion Model;
    /// <summary>
    /// Each business object is created along with the page instance, so every request, postbacks
    /// included, uses new ones.
    /// </summary>
    SalesCustQuestionBL scqbl = new SalesCustQuestionBL();
    AttachmentBl attBll = new AttachmentBl();
    AppointmentBL AppointBL = new AppointmentBL();
    /// <summary>
    /// 休眠状态
    /// </summary>
    protected bool ReopenFG
    {
        // Stored in ViewState so the flag survives postbacks; btnReopen_Click sets it to true and
        // Page_Load resets it to false on the first request.
        set { this.ViewState["ReopenFG"] = value; }
        // An entry that was never set reads as false.
        get { if (this.ViewState["ReopenFG"] == null) { return false; } return (bool)this.ViewState["ReopenFG"]; }
    }
    /// <summary>
    /// 商机绑定
    /// </summary>
    private void ddlOpporBind(DataTable dataSource, string value)
    {
        // Filters the table in place before binding. Rows whose SRF_STATUS is zero always stay,
        // and a row with any other status stays only when its SRF_KEY equals Model.SCQ_SRF_KEY.
        // For example, with rows (A,0), (B,2), (C,1) and Model.SCQ_SRF_KEY = C, the loop keeps A,
        // removes B and keeps C; with Model null it keeps only A.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            // index tracks the shrinking row count, and i advances only when a row is kept.
            // Removing row i shifts the next row into position i, so advancing after a removal
            // would skip that row.
            int index = dataSource.Rows.Count;
            for (int i = 0; i < index; )
            {
                string srfkey = dataSource.Rows[i]["SRF_KEY"].ToString();
                // int.Parse throws on an empty or non-numeric SRF_STATUS, and this method does not
                // catch it.
                int status = int.Parse(dataSource.Rows[i]["SRF_STATUS"].ToString());
                if (status != 0)//没有关闭
                {
                    if (Model == null || string.IsNullOrEmpty(Model.SCQ_SRF_KEY))//当不下拉菜单里新增时，数据源无变化
                    {
                        dataSource.Rows.Remove(dataSource.Rows[i]);
                        index--;
                    }
                    else if (srfkey != Model.SCQ_SRF_KEY)
                    {
                        dataSource.Rows.Remove(dataSource.Rows[i]);
                        index--;
                    }
                    else
                        i++;
                }
                else
                    i++;
            }
        }
        // This check sees the table after filtering, so a table whose rows were all removed falls
        // to the else branch and the free-text txtOppor is shown instead.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            this.ddlOppor.DataSource = dataSource;
            this.ddlOppor.DataTextField = "SRF_SUBJECT";
            this.ddlOppor.DataValueField = "SRF_KEY";
            this.ddlOppor.DataBind();

            // Selection is applied after DataBind because binding rebuilds the item list.
            ddlOpporValue(value);
            this.ddlOppor.Visible = true;
            this.txtOppor.Visible = false;
        }
        else
        {
            // Clearing the items makes ddlOppor.SelectedValue empty, which btnSave_Click reads as
            // the signal to create a new opportunity from the txtOppor text.
            this.ddlOppor.Items.Clear();
            this.ddlOppor.Visible = false;
            this.txtOppor.Visible = true;
        }
    }
    /// <summary>
    /// 设置选中
    /// </summary>
    /// <param name="value"></param>
    private void ddlOpporValue(string value)
    {
        // Marks every item whose value matches; an empty or unknown value changes nothing.
        foreach (ListItem item in this.ddlOppor.Items)
        {
            if (item.Value == value)
                item.Selected = true;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
         // The HTML readOnly attribute is used instead of the TextBox ReadOnly property. The
         // browser therefore blocks typing, while the server still accepts values that client
         // script writes into these boxes.
         this.txtTel.Attributes["readOnly"]="readOnly";
         this.txtAddress.Attributes["readOnly"] = "readOnly"; 
        if (!IsPostBack)
        {
            ReopenFG = false;
            //清空残留文件
            try
            {
                // Deletes files in the upload folder whose names start with the current employee
                // number and an underscore. FlaseUpFile gives pending uploads that prefix and the
                // save handlers strip it, so only uploads that were never saved are removed. Any
                // I/O error is swallowed, so a cleanup failure does not stop the page from
                // loading.
                string FilePath = this.UploadMapPath + "/CustReqirment/";//客户需求文件路径
                if (System.IO.Directory.Exists(FilePath))//文件夹存在
                {
                    foreach (string oldfilePath in System.IO.Directory.GetFiles(FilePath, UserInfo.EMP_EMP_NO + "_*"))
                    {
                        System.IO.File.Delete(oldfilePath);
                    }
                }
            }
            catch { }
            // Must run before BingData, which sets drpUrgencyLevel.SelectedValue to the stored
            // code and so needs the code list already bound.
            InitMutilLanguage();
            //当否传入操作类型
            this.ViewState["op"] = Request["op"];
          

             // Gives the compare validator today's date, in the server's short date format, as its
             // reference value.
             cpvCurrentDT.ValueToCompare = DateTime.Now.ToShortDateString();

            // View mode disables every control, then re-enables only the close button. It hides
            // save, upload and the delete column, and shows the edit link area only when
            // IsEnableEidt allows editing of this record.
            if (Request["op"] != null && Request["op"].ToString().Trim() == "view")//浏览
            {
                this.CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
                UIHelper.ChangeControlsEnable(this, false);
                this.txtResultDT.BackColor = System.Drawing.Color.FromName("#e5e5e5");
                this.txtResultDT.Enabled = false;
                txtQuestionTime.Enabled = false;
                txtFinalSolutionTime.Enabled = false;
                txtResult.CssClass = "disablestatus";
                txtResult.ReadOnly = true;
                this.btnClose.Enabled = true;
                this.btnSave.Visible = false;
                this.btnUpload.Enabled = false;
                this.RelatedFile.Enabled = false;
                ddlSales.Visible = false;
                this.txtSale.Visible = true;
                this.gvRequirementInfo.Columns[2].Visible = false; //删除列隐藏
                this.gvRequirementInfo.Columns[1].HeaderStyle.BorderColor=System.Drawing.Color.FromName("#EAEAEA");
                this.ibtnOpporNew.Enabled = false; 
                this.topEditDiv.Visible = IsEnableEidt(Request["scqKey"]);
            }
            else
            {
                // Edit and new modes show the sales dropdown. The save button is shown only when
                // the user holds the Update right (edit) or the Create right (new) for this page's
                // control.
                ddlSales.Visible = true;
                this.txtSale.Visible = false;

                if (Request["op"] != null && Request["op"].ToString().Trim() == "edit")//修改
                {
                    this.btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.SalesCustQuestionInfo, Operate.Update);
                }
                else//新增
                {
                    this.txtrecordor.Text = UserInfo.EMP_NAME;//录入人
                    this.btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.SalesCustQuestionInfo, Operate.Create);
                }
                // Cancel asks for confirmation before closing, unlike the plain close used in view
                // mode.
                this.CloseConfirm(this.btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }
            // Every mode except new gets an edit link pointing back to this page with op=edit and
            // the same scqKey.
            if (Request["op"] != null && Request.QueryString["op"].ToString() != "new")
            {
                this.btnEdit.NavigateUrl = "~/SalesBehavior/RequirementInfo.aspx?op=edit&scqKey=" + Request["scqKey"];
            }
            // In new mode with a custkey query value, the customer, its contacts and its
            // salespeople are preloaded. The first contact's phone is shown and the contact table
            // is cached in ViewState under ContactMan.
            if (Request["op"] != null && Request.QueryString["op"].ToString() == "new")
            {
                //当存在客户查询参数时 加载客户信息
                if (Request.QueryString["custkey"] != null)
                {
                    string custkey = Request.QueryString["custkey"].ToString();
                    Cust cust = new CustBLL().SearchCustByKey(custkey);
                    this.txtCustomer.Text = cust.CUS_NM_LINE;
                    this.txtAddress.Text = cust.CUS_ADDRESS_DETAILS;
                    hdnCustKey.Value = cust.CUST_KEY;

                    CustContactManBLL bll = new CustContactManBLL();
                    DataTable contactTable = bll.GetList(cust.CUST_KEY);
                    if (contactTable != null)
                    {
                        ddlContacts.DataTextField = "CCM_NAME";
                        ddlContacts.DataValueField = "CCM_KEY";
                        ddlContacts.DataSource = contactTable;
                        ddlContacts.DataBind();

                        txtTel.Text = "";
                        if (contactTable.Rows.Count > 0)
                        {
                            txtTel.Text = contactTable.Rows[0]["CCM_TEL"].ToString();
                        }
                        ViewState["ContactMan"] = contactTable;
                    }
                    //客户销售
                    UIHelper.BindSalesToDdl(ddlSales, hdnCustKey.Value);
                    // An empty salesperson list marks the reqsales validator invalid. Otherwise
                    // the current user is preselected, but only when present in the list.
                    if (ddlSales.Items.Count == 0)//该客户无销售负责人
                    {
                        reqsales.IsValid = false;
                    }
                    else
                    {
                        ListItem item = ddlSales.Items.FindByValue(base.UserInfo.EMP_EMP_NO);
                        if (item != null)
                        {
                            ddlSales.SelectedValue = base.UserInfo.EMP_EMP_NO;//当前登录人
                        }
                    }
                    // Runs after the salesperson is chosen because it loads opportunities for the
                    // selected customer and salesperson pair.
                    ChangeSales();//加载商机
                }
                else//新增时候
                {
                    // Without a customer, the new-opportunity dialog is wired with empty customer
                    // and salesperson keys; ChangeSales rewires it once a customer is picked.
                    PageBase.ShowModalDialog2(this.ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=&saleskey=", 630, 390, true);
                }
            }
            ddlContacts.Attributes.Add("onchange", "ddlContactChange(this)");
            // The question date defaults to today; BingData overwrites it when the stored record
            // has a date.
            this.txtQuestionTime.Text = DateTime.Now.ToShortDateString();
            ddlContacts.Attributes.Add("onchange", "ddlContactChange(this)");
            //上传文件客户端样式
            this.btnUpload.Attributes["onclick"] = "return ShowInfo('" + this.lblFileUp.ClientID + "','" + base.GetMutillanguageForScript("SalesBehavior_FileUploading") + "');";
            //重开提示
            this.btnReopen.Attributes["onclick"] = "return reopenConfirm('" + base.GetMutillanguageForScript("CustomerService_SureToReopen") + "')";
            // Opens SelectCustomer in single-select mode. The postback from SearchBtn is handled
            // in SearchBtn_Click, which reads Session SearchCust.
            PageBase.ShowModalDialog2(this.SearchBtn, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=SINGLE&isUpdate=Y", 863, 660, true);
            // Builds a comma-separated list of single-quoted control IDs. This list is passed,
            // with the GetCustName and CheckCustData names, to AutoCompleteAsyn.SetAttribute for
            // the customer box.
            string attr = "'" + this.txtCustomer.ID.ToString() + "','" + this.ddlContacts.ID.ToString() + "','" + this.hdnCustKey.ID.ToString() + "','" + this.ddlSales.ID.ToString() + "','" + this.hdnSrfKey.ID.ToString() + "','" + this.ddlOppor.ID.ToString() + "','" + this.txtAddress.ID.ToString() + "','" + this.txtTel.ID.ToString() + "','" + this.txtAddress.ID.ToString() + "'";
        AutoCompleteAsyn.SetAttribute(this.txtCustomer, this.hdnCustKey.ID.ToString(), this.rdfCustName.ID.ToString(), UserControl.SalesCustQuestionInfo, "GetCustName", "CheckCustData", attr);
        // Record binding runs last, after the mode setup, so values and visibility chosen by
        // BingData (such as the sales box in view mode) override the defaults set above.
        if (Request["scqKey"] != null && Request["scqKey"].ToString() != "")
             {
                 this.ViewState["scqKey"] = Request["scqKey"];
                 BingData(Request["scqKey"]);
             }
        }
    }
    private void InitMutilLanguage()
    {
        // Binds the SCS_QUEST_LEVEL_CD codes and sets the grid's number and file-name headers from
        // the language resources.
        UIHelper.BindCodesToDdl(drpUrgencyLevel, "SCS_QUEST_LEVEL_CD", false);//绑定问题紧急状态
        gvRequirementInfo.Columns[0].HeaderText = base.GetMutillanguage("COMMON_NO.");
        gvRequirementInfo.Columns[1].HeaderText = base.GetMutillanguage("SalesBehavior_AttachmentName");
    }
    /// <summary>
    /// 绑定
    /// </summary>
    private void BingData(string key)
    {
        // The local Model shadows the field. The local holds the full stored record, while the
        // field gets a new object carrying only SCQ_SRF_KEY, so ddlOpporBind keeps the record's
        // linked opportunity even when its status is not zero.
        SalesCustQuestion Model = scqbl.GetModel(key);
        this.Model = new SalesCustQuestion();
        if (Model != null)
        {
            Cust modCust = new CustBLL().SearchCustByKey(Model.SCQ_CUST_KEY);
            if (modCust != null)
            {
                // Any cached contact table is dropped before the contacts are rebuilt through
                // DllContact, which reads them from AppointBL.
                if (this.ViewState["ContactMan"] != null)
                {
                    this.ViewState.Remove("ContactMan");
                }
                ddlContacts.Items.Clear();
                this.txtCustomer.Text = modCust.CUS_NM_LINE;
                this.txtAddress.Text = modCust.CUS_ADDRESS_DETAILS;
                hdnCustKey.Value = modCust.CUST_KEY;
                DllContact(hdnCustKey.Value);
                // The stored contact is selected only if it is still listed; otherwise
                // DllContact's choice stays. The phone is then read from whichever contact ends up
                // selected.
                ListItem item = this.ddlContacts.Items.FindByValue(Model.SCQ_CCM_KEY);
                if (item != null)
                {
                    this.ddlContacts.SelectedValue = Model.SCQ_CCM_KEY;
                }
                if (ddlContacts.Items.Count > 0)
                {
                    CustContactManBLL bll = new CustContactManBLL();
                    CustContactMan modContact = bll.GetCustContactManByKey(ddlContacts.SelectedValue);
                    if (modContact != null)
                        txtTel.Text = modContact.CCM_TEL;
                }
            }
            this.Model.SCQ_SRF_KEY = Model.SCQ_SRF_KEY;
            UIHelper.BindSalesToDdl(ddlSales, Model.SCQ_CUST_KEY);
            OpportunityBL opBll = new OpportunityBL();
            // The linked opportunity drives the opportunity list (all opportunities of its
            // customer and salesperson) and the salesperson shown. When it is not found, the
            // opportunity list is left unbound.
            OpportunityData modOpp = opBll.GetModel(Model.SCQ_SRF_KEY);
            if (modOpp != null)
            {
                DataTable dt = opBll.GetOpperBySales(modOpp.SRF_CUST_KEY, modOpp.SRF_EMP_NO);
                ddlOpporBind(dt, Model.SCQ_SRF_KEY);
                // Edit mode selects the opportunity's salesperson when present in the list, while
                // view mode shows that salesperson's name as plain text.
                if (Request["op"] != "view")
                {
                    if (ddlSales.Items.FindByValue(modOpp.SRF_EMP_NO) != null)
                    {
                        ddlSales.SelectedValue = modOpp.SRF_EMP_NO;
                    }
                    ddlSales.Visible = true;
                }
                else
                {
                    ddlSales.Visible = false;
                    this.txtSale.Visible = true;
                    txtSale.Text = modOpp.EMP_NAME;
                }
            }
            txtSubject.Text = Model.SCQ_QUEST_TITLE;
            // DateTime.MinValue is treated as no date, so those boxes stay blank, or keep today's
            // default for the question date.
            if (Model.SCQ_QUEST_DT != DateTime.MinValue)
                txtQuestionTime.Text = Model.SCQ_QUEST_DT.ToShortDateString();
            if (Model.SCQ_LAST_DEAL_DT != DateTime.MinValue)
                txtFinalSolutionTime.Text = Model.SCQ_LAST_DEAL_DT.ToShortDateString();
            if (Model.SCQ_RESULT_DT != DateTime.MinValue)
                txtResultDT.Text = Model.SCQ_RESULT_DT.ToShortDateString();
            txtResult.Text = Model.SCQ_RESULT_CONTENT;
            drpUrgencyLevel.SelectedValue = Model.SCQ_QUEST_LEVEL_CD.ToString();
            txtQuestionDescription.Text = Model.SCQ_QUEST_CONTENT;
            // Type 1 attachments of this record become the DocItem table, so later uploads and
            // deletions are tracked alongside the stored rows.
            DataTable dtFiles = attBll.GetItems(Model.SCQ_KEY, 1);
            if (dtFiles != null)
            {
                this.DocItem = dtFiles;
                BindUpGvFiles();
            }
            // The recorder box shows the record's creator, not the current user.
            txtrecordor.Text = new EmployeeBL().GetModel(Model.SCQ_CREATE_BY).EMP_NAME;
            // In edit mode the new-opportunity dialog is prefilled with the customer and the
            // linked opportunity's salesperson. It falls back to the selected salesperson when no
            // opportunity was found.
            if (Request["op"].ToString() == "edit")
            {
                PageBase.ShowModalDialog2(this.ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + Model.SCQ_CUST_KEY + "&saleskey=" + (modOpp != null ? modOpp.SRF_EMP_NO : ddlSales.SelectedValue), 630, 390, true);
            } 
            ReopenButtonIsVisible(Model.SCQ_QUEST_STATUS_CD,modOpp);
        }
        else
        {
            // A missing record shows the deleted message and closes the window.
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
        }
    }
    /// <summary>
    /// 重启可用
    /// </summary>
    /// <param name="scqStatus"></param>
    /// <param name="oppModel"></param>
    private void ReopenButtonIsVisible(int scqStatus, OpportunityData oppModel)
    {
        // The reopen button appears only in view mode for a record with status code 1. Even then,
        // it appears only when the linked opportunity has SRF_STATUS zero or no linked opportunity
        // is found. In every other case its visibility is left unchanged.
        if (Request["op"] != null && Request["op"].ToString().Trim() == "view" && scqStatus.Equals(1))
        {
            if (oppModel != null)
            {
                if (oppModel.SRF_STATUS.Equals(0))//休眠 
                {
                    this.btnReopen.Visible = true;
                }
            }
            else
            {
                this.btnReopen.Visible = true;
            }
        }      
    }
    /// <summary>
    /// 商机重新加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnOpporNew_Click(object sender, ImageClickEventArgs e)
    {
        // Session TempChanceKey is consumed once. When the key is among the opportunities of the
        // current customer and salesperson, the list is rebound and that opportunity is selected.
        // The entry is removed in every case, so a stale key cannot reselect later.
        if (this.Session["TempChanceKey"] != null)
        {
            string TempChanceKey = this.Session["TempChanceKey"].ToString();
            OpportunityBL bA = new OpportunityBL();
            DataTable dtOpps = bA.GetOpperBySales(hdnCustKey.Value, ddlSales.SelectedValue);
            if (dtOpps != null)
            {
                if (dtOpps.Rows.Count > 0)
                {
                    if (dtOpps.Select("SRF_KEY='" + TempChanceKey + "'").Length > 0)
                    {
                        // An empty value is passed so ddlOpporBind selects nothing; the new key is
                        // selected right after.
                        ddlOpporBind(dtOpps, "");
                        ListItem item = ddlOppor.Items.FindByValue(TempChanceKey);
                        if (item != null)
                            item.Selected = true;
                    }
                }

            }
            this.Session.Remove("TempChanceKey");
        }
    }
    /// <summary>
    /// 客户重载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void SearchBtn_Click(object sender, ImageClickEventArgs e)
    {
        // There are two paths. A Cust object in Session under SearchCust replaces the customer
        // fields and is then removed. Otherwise, a non-empty hdnCustKey reloads contacts and
        // salespeople. Both paths end in ChangeSales, so the opportunity list matches the
        // customer.
        if (this.Session["SearchCust"] != null)
        {
            Cust cust = this.Session["SearchCust"] as Cust;
            if (cust != null)
            {
                // The cached contact table and old contact items are cleared first, so a previous
                // customer's contacts cannot remain.
                if (this.ViewState["ContactMan"] != null)
                {
                    this.ViewState.Remove("ContactMan");
                }
                ddlContacts.Items.Clear();
                this.txtCustomer.Text = cust.CUS_NM_LINE;
                this.txtAddress.Text = cust.CUS_ADDRESS_DETAILS;
                hdnCustKey.Value = cust.CUST_KEY;


                CustContactManBLL bll = new CustContactManBLL();
                DataTable contactTable = bll.GetList(cust.CUST_KEY);
                if (contactTable != null)
                {
                    ddlContacts.DataTextField = "CCM_NAME";
                    ddlContacts.DataValueField = "CCM_KEY";
                    ddlContacts.DataSource = contactTable;
                    ddlContacts.DataBind();
                    txtTel.Text = "";
                    // Shows the first contact's phone, matching the first item the dropdown
                    // selects by default.
                    if (contactTable.Rows.Count > 0)
                    {
                        txtTel.Text = contactTable.Rows[0]["CCM_TEL"].ToString();
                    }
                    ViewState["ContactMan"] = contactTable;
                }
                //客户销售
                UIHelper.BindSalesToDdl(ddlSales, hdnCustKey.Value);
                if (ddlSales.Items.Count == 0)//该客户无销售负责人
                {
                    reqsales.IsValid = false;
                }
                else
                {
                    ListItem item = ddlSales.Items.FindByValue(base.UserInfo.EMP_EMP_NO);
                    if (item != null)
                        ddlSales.SelectedValue = base.UserInfo.EMP_EMP_NO;//当前登录人
                }
                ChangeSales();//加载商机
            }
            this.Session.Remove("SearchCust");
        }
        else if (hdnCustKey.Value != "")
        {
            // This path uses DllContact, which prefers the flagged main contact, whereas the
            // Session path above always shows the first contact's phone.
            DllContact(hdnCustKey.Value);

            //客户销售
            UIHelper.BindSalesToDdl(ddlSales, hdnCustKey.Value);
            if (ddlSales.Items.Count == 0)//该客户无销售负责人
            {
                reqsales.IsValid = false;
            }
            else
            {
                ListItem item = ddlSales.Items.FindByValue(base.UserInfo.EMP_EMP_NO);
                if (item != null)
                    ddlSales.SelectedValue = base.UserInfo.EMP_EMP_NO;//当前登录人
            }
            ChangeSales();//加载商机
        }
    }
    /// <summary>
    /// 改变客户
    /// </summary>
    private void ChangeSales()
    {
        // Opportunities are rebound only when both a customer and a salesperson are set; otherwise
        // the opportunity list keeps its previous items.
        string custKey = this.hdnCustKey.Value;
        string saleskey = this.ddlSales.SelectedValue;
        if (!string.IsNullOrEmpty(custKey) && !string.IsNullOrEmpty(saleskey))
        {
            OpportunityBL opp = new OpportunityBL();
            DataTable dt = opp.GetOpperBySales(custKey, saleskey);
            ddlOpporBind(dt, "");
        }
            // The new-opportunity dialog URL is refreshed on every call, with empty keys when
            // either value is missing.
            PageBase.ShowModalDialog2(this.ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + custKey + "&saleskey=" + saleskey, 630, 390, true);
        
    }
    /// <summary>
    /// 检查记录
    /// </summary>
    /// <returns></returns>
    private bool CheckRecord()
    {

        // Reads scqKey from the query string, not ViewState, and reloads the record, so a change
        // made since the page opened is caught.
        SalesCustQuestion modSales = new SalesCustQuestion();
        modSales = scqbl.GetModel(Request.QueryString["scqKey"].Trim());
        if (modSales != null)
        {
            //如果该客户的商机不是进行中的，或需求已关闭，则不能保存
            OpportunityBL opp=new OpportunityBL();
            OpportunityData oppModel=opp.GetModel(modSales.SCQ_SRF_KEY);
            // Saving is refused when the linked opportunity's SRF_STATUS is not zero or the
            // requirement already has status code 1. The user then sees a state-changed message
            // and the window closes.
            if (oppModel.SRF_STATUS!=0||modSales.SCQ_QUEST_STATUS_CD==1)
            {
                DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                ExecuteClientFunction("CloseWindow()");
                return false;
            }
            return true;
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }

    }
    /// <summary>
    /// 上传文件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // Only a file input holding a file name triggers the upload; the status label is cleared
        // either way.
        if (!string.IsNullOrEmpty(this.RelatedFile.PostedFile.FileName))
        {
            FlaseUpFile();
        }
        this.lblFileUp.Text = "";
    }
    /// <summary>
    /// 文件属性
    /// </summary>
    private DataTable DocItem
    {
        set { this.ViewState["DocItem"] = value; }
        get
        {
            // When nothing is stored yet, the getter returns a new table from GetDocItemDataTable
            // without storing it. Callers that change the returned table must therefore assign it
            // back through the setter, as FlaseUpFile and lbtdelete_Click do.
            if (this.ViewState["DocItem"] != null)
            {
                return this.ViewState["DocItem"] as DataTable;
            }
            else
            {
                return attBll.GetDocItemDataTable();
            }
        }
    }

    //临时上传文件
    private void FlaseUpFile()
    {
        // Ensures the upload folder exists, then rejects names over 60 characters, files of 5 MB
        // or more, names without a dot and names already listed. An accepted file is saved under a
        // new name and added as a pending row.
        DataTable dtFiles = this.DocItem;
        string filePath = this.RelatedFile.PostedFile.FileName;
        string srcFilePath = this.RelatedFile.PostedFile.FileName.Trim();
        try
        {
            //文件目录是否存在 不存在则创建
            if (!System.IO.Directory.Exists(this.UploadMapPath + "/CustReqirment/"))
            {
                System.IO.Directory.CreateDirectory(this.UploadMapPath + "/CustReqirment/");
            }
        }
        catch (Exception ex)
        { LogHelper.WriteExceptionLog(ex); return; }
        string fileUrl = "";
        string fileName = "";
        // Only the part after the last backslash is kept, so a full client path such as
        // C:\docs\plan.docx yields plan.docx.
        fileName = srcFilePath.Substring(srcFilePath.LastIndexOf("\\") + 1);
        //文件名称不能超过60
        if (fileName.Length > 60)
        {
            DisplayClientMessageByLanKey("COMMON_FileNamelen_60");
            return;
        }
        try
        {
            // The limit is strict: a file of exactly 5 × 1024 × 1024 = 5242880 bytes is rejected.
            if (this.RelatedFile.PostedFile.ContentLength < 5242880)
            {
                if (srcFilePath != "")
                {
                    // Splitting the whole path on dots gives a single part only when no dot
                    // appears anywhere, as in README. Such files return without any message.
                    string[] nameParts = srcFilePath.Split('.');
                    fileName = srcFilePath.Substring(srcFilePath.LastIndexOf("\\") + 1);

                    //判断是否没有扩展名   比如： README
                    if (nameParts.Length == 1)
                    {
                        //没有扩展名则不上传
                        return;
                    }
                    //判断是否存在同名文件
                    if (dtFiles != null && dtFiles.Rows.Count > 0)
                    {
                        // Rows with AT_STATUS 2 (marked for deletion) are ignored, so a removed
                        // name can be reused. Single quotes are doubled, so O'Neil.txt stays a
                        // valid filter literal.
                        DataRow[] drExist = dtFiles.Select("AT_FILE_NAME='" + fileName.Replace("'", "''") + "' AND AT_STATUS<>2");
                        if (drExist.Length > 0)
                        {
                            //文件名已存在，请重新命名
                            this.ExecuteClientFunction("ShowMessage('" + GetMutillanguageForScript("SalesBehavior_FileExiste") + "')");
                            return;
                        }
                    }
                    // The stored name is the employee number, an underscore, a new GUID and the
                    // original extension, for example 1001_<guid>.docx for plan.docx. The prefix
                    // makes the Page_Load cleanup match the file, and the save handlers strip it
                    // when renaming.
                    srcFilePath = UserInfo.EMP_EMP_NO + "_" + Guid.NewGuid().ToString() + System.IO.Path.GetExtension(srcFilePath);
                    fileUrl = this.UploadMapPath + "/CustReqirment/" + srcFilePath;
                    this.RelatedFile.PostedFile.SaveAs(fileUrl);
                    //获取文件行索引
                    int rowIndex = 1;
                    // rowIndex in ViewState counts uploads across postbacks and gives pending rows
                    // local IDs: the first upload gets L0001, the twelfth L0012.
                    if (this.ViewState["rowIndex"] != null && this.ViewState["rowIndex"].ToString() != "")
                    {
                        rowIndex = Method.FixToInt(this.ViewState["rowIndex"]) + 1;
                    }
                    this.ViewState["rowIndex"] = rowIndex;
                    DataRow dr = dtFiles.NewRow();
                    dr["AT_FILE_NAME"] = fileName;
                    dr["AT_FILE_URL"] = srcFilePath;
                    // AT_STATUS 1 marks a row uploaded but not yet saved. lbtdelete_Click drops
                    // such rows outright, and the save handlers turn them into attachment records.
                    dr["AT_STATUS"] = 1;
                    dr["AT_ID"] = "L" + rowIndex.ToString("0000");
                    dtFiles.Rows.Add(dr);
                    this.DocItem = dtFiles;
                    BindUpGvFiles();
                }
            }
            else
            {
                this.DisplayClientMessageByLanKey("COMMON_Filelen_5M");
                return;
            }
        }
        catch (Exception ex)
        { LogHelper.WriteExceptionLog(ex); return; }
    }
    /// <summary>
    /// 绑定GridView
    /// </summary>
    private void BindUpGvFiles()
    {
        // The grid shows a copy of DocItem without rows marked 2. Rows waiting for deletion vanish
        // from view but stay in the table until a save deletes them.
        DataRow[] dr = DocItem.Select("AT_STATUS<>2");
        DataTable dtfile = DocItem.Clone();
        foreach (DataRow dataRow in dr)
        {
            dtfile.Rows.Add(dataRow.ItemArray);
        }
        this.gvRequirementInfo.DataSource = dtfile;
        this.gvRequirementInfo.DataBind();
    }
    /// <summary>
    /// 删除临时文件表中的附件内容
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtdelete_Click(object sender, EventArgs e)
    {
        // The sender's grid row supplies the key label, whose text is looked up with Rows.Find.
        // That lookup needs a primary key on DocItem, and a missing key or row ends in the catch,
        // where the error is only logged.
        LinkButton btn = (LinkButton)sender;
        if (btn != null && btn.CommandName == "Delete")
        {
            GridViewRow gr = (GridViewRow)btn.Parent.NamingContainer;
            Label lbl_key = gr.FindControl("lblKey") as Label;
            if (lbl_key != null && DocItem != null)
            {
                DataTable dtfile = this.DocItem;
                try
                {
                    DataRow drFile = dtfile.Rows.Find(lbl_key.Text);
                    // A status 1 row never reached the database, so it is dropped, and its
                    // prefixed file stays on disk until Page_Load's cleanup. Any other row is
                    // marked 2, leaving its database record and file to the save handlers.
                    if (drFile["AT_STATUS"].ToString() == "1")
                    {
                        dtfile.Rows.Remove(drFile);
                    }
                    else
                    {
                        drFile["AT_STATUS"] = "2";
                    }
                }
                catch (Exception er)
                {
                    LogHelper.WriteExceptionLog(er);
                }
                // Writing back is needed when the getter returned a new table instead of the
                // stored one.
                this.DocItem = dtfile;
            }
        }
        // The grid is rebound in every case, even when nothing was removed.
        BindUpGvFiles();
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        SalesCustQuestion modSales = new SalesCustQuestion();
        // A ViewState hasSave value of 1 makes the handler return at once, before any check.
        if (this.ViewState["hasSave"] != null && this.ViewState["hasSave"].ToString() == "1")
        {
            return;
        }
        // When a required value is missing, Page.Validate runs the validators so their messages
        // show, and nothing is saved.
        if (hdnCustKey.Value.Trim() == "" || string.IsNullOrEmpty(this.txtCustomer.Text.Trim()) || 
            string.IsNullOrEmpty(ddlSales.SelectedValue) || string.IsNullOrEmpty(txtQuestionTime.Text.Trim()) || string.IsNullOrEmpty(txtSubject.Text.Trim()) )
        {
            this.Page.Validate();
            return;
        }
        // A result date without result text is rejected through the cvResult validator.
        if (!string.IsNullOrEmpty(this.txtResultDT.Text.Trim()) && string.IsNullOrEmpty(this.txtResult.Text.Trim()))
        {
            cvResult.IsValid = false;
            return;
        }
        CustBLL custbll = new CustBLL();
        // The customer is re-read, so a customer deleted since the page was loaded stops the save
        // and closes the window.
        if (custbll.SearchCustByKey(hdnCustKey.Value.Trim()) == null)
        {
            DisplayClientMessageByLanKey("COMMON_Message_CustHasDelete");
            ExecuteClientFunction("CloseWindow()");
            return;
        }
        try
        {
            OpportunityBL Opp = new OpportunityBL();
            // An empty SelectedValue means the opportunity list is hidden or empty, so a new
            // opportunity is created with the txtOppor text. AutoCreateREFERRL may change the
            // subject through its ref argument. The list is then reduced to that one item, so
            // SelectedValue returns the new key below.
            if (string.IsNullOrEmpty(ddlOppor.SelectedValue))//新建商机
            {
                string newSrfKey = IDGenerator.GetID(AutoIDType.OpportunityInfo);
                string newSrfSubject = this.txtOppor.Text.Trim();
                Opp.AutoCreateREFERRL(hdnCustKey.Value, newSrfKey, newSrfSubject, 1, ref newSrfSubject, UserInfo.EMP_EMP_NO,ddlSales.SelectedValue);
                
                WriteBusinessLog(LogClass.Opportunity,newSrfKey,UserInfo.EMP_EMP_NO, LogEditType.Create);//日志

                ddlOppor.Items.Clear();
                ListItem lisNew = new ListItem();
                lisNew.Value = newSrfKey;
                lisNew.Text = newSrfSubject;

                ddlOppor.Items.Add(lisNew);
                this.ddlOppor.Visible = true;
                this.txtOppor.Visible = false;
            }
            else
            {
                OpportunityData oppModel = Opp.GetModel(ddlOppor.SelectedValue);
                // An existing opportunity must still be found with SRF_STATUS zero; otherwise the
                // user sees a state-changed message and the window closes.
                if (oppModel == null || oppModel.SRF_STATUS != 0)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                    ExecuteClientFunction("CloseWindow()");
                    return;
                }
            }
            // A key in ViewState means an existing record, which CheckRecord re-validates against
            // the database; without one, a new CustomerRequirement ID is generated.
            if (this.ViewState["scqKey"] != null && this.ViewState["scqKey"].ToString().Trim() != "")
            {
                modSales.SCQ_KEY = this.ViewState["scqKey"].ToString();
                if (!CheckRecord())
                    return;
            }
            else
                modSales.SCQ_KEY =  IDGenerator.GetID(AutoIDType.CustomerRequirement);

            modSales.SCQ_CUST_KEY = hdnCustKey.Value;
            modSales.SCQ_CCM_KEY = ddlContacts.SelectedValue;
            modSales.SCQ_SRF_KEY = ddlOppor.SelectedValue;
            modSales.SCQ_QUEST_TITLE = txtSubject.Text.Trim();
            modSales.SCQ_QUEST_DT = Method.FixToDateTime(txtQuestionTime.Text);
            modSales.SCQ_LAST_DEAL_DT = Method.FixToDateTime(txtFinalSolutionTime.Text);
            modSales.SCQ_QUEST_LEVEL_CD = Method.FixToInt(drpUrgencyLevel.SelectedValue);
            modSales.SCQ_QUEST_CONTENT = txtQuestionDescription.Text.Trim();
            // SCQ_CREATE_BY is set to the current user on every save, edits included.
            modSales.SCQ_CREATE_BY = UserInfo.EMP_EMP_NO;
            modSales.SCQ_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            modSales.SCQ_LST_MAINT_DT = DateTime.Now;
            modSales.SCQ_REMARK = "";
            modSales.SCQ_DEFAULT = "";
            modSales.SCQ_RESULT_DT = Method.FixToDateTime(txtResultDT.Text);
            // Status code 1 is set only when both the result text and the result date are filled;
            // otherwise the property keeps the value a new SalesCustQuestion starts with.
            if (!string.IsNullOrEmpty(this.txtResult.Text) && !string.IsNullOrEmpty(this.txtResultDT.Text))
                modSales.SCQ_QUEST_STATUS_CD = 1;//关闭
            modSales.SCQ_RESULT_CONTENT = this.txtResult.Text.Trim();
            DateTime now = DateTime.Now;

            DataTable dt = this.DocItem;
            // The op value saved on first load picks the branch: new inserts, edit or view
            // updates, and any other value, or none, saves nothing.
            if (this.ViewState["op"] != null && this.ViewState["op"].ToString() == "new")
            {
                if (scqbl.Add(modSales))//新增客户需求到数据库
                {
                    //判断文件没有错误后 重新建立文件路径
                    foreach (DataRow dr in dt.Rows)
                    {
                        ATTACHMENT attModel = new ATTACHMENT();
                        attModel.AT_RELATION_KEY = modSales.SCQ_KEY;
                        attModel.AT_FILE_NAME = dr["AT_FILE_NAME"].ToString();
                        // Substring skips the employee number and its underscore, so
                        // 1001_<guid>.docx becomes <guid>.docx, the same name the file is renamed
                        // to below.
                        attModel.AT_FILE_URL = "CustReqirment/" + dr["AT_FILE_URL"].ToString().Substring(UserInfo.EMP_EMP_NO.Length + 1);
                        attModel.AT_TYPE = 1;//文本类型
                        attModel.AT_UPLOAD_BY = UserInfo.EMP_EMP_NO;
                        attModel.AT_UPLOAD_DT = now;
                        if (attBll.Add(attModel))
                        {
                            try
                            {
                                string oldFilePath = dr["AT_FILE_URL"].ToString();
                                string newFilePath = dr["AT_FILE_URL"].ToString().Substring(UserInfo.EMP_EMP_NO.Length + 1);
                                oldFilePath = this.UploadMapPath + "/CustReqirment/" + oldFilePath;
                                newFilePath = this.UploadMapPath + "/CustReqirment/" + newFilePath;
                                // The file is renamed only after its attachment record was added;
                                // a failed move is logged and the record stays.
                                System.IO.File.Move(oldFilePath, newFilePath);
                            }
                            catch (Exception ER)
                            {
                                LogHelper.WriteExceptionLog(ER);
                            }
                        }
                    }
                    // Runs after the record and its attachments are saved, for the opportunity the
                    // record now points to.
                    Opp.ChangeStatus(ddlOppor.SelectedValue);//联带改变商机状态
                    LogHelper.WriteBusinessLog(LogClass.SalesCustQuestion, modSales.SCQ_KEY, UserInfo.EMP_EMP_NO, LogEditType.Create);//日志记录

                    this.ExecuteClientFunction("CloseWindow()");
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
            else if (this.ViewState["op"] != null)
            {
                if (this.ViewState["op"].ToString() == "edit" || this.ViewState["op"].ToString() == "view")
                {
                    if (scqbl.Update(modSales))//修改客户需求到数据库
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Status 1 rows are added and renamed as in new mode. Status 2 rows
                            // are stored attachments marked for removal: the record is deleted by
                            // its numeric AT_ID, then the file. Rows with any other status are
                            // left alone.
                            if (dr["AT_STATUS"].ToString() == "1")
                            {
                                ATTACHMENT attModel = new ATTACHMENT();
                                attModel.AT_RELATION_KEY = modSales.SCQ_KEY;
                                attModel.AT_FILE_NAME = dr["AT_FILE_NAME"].ToString();
                                attModel.AT_FILE_URL =  "CustReqirment/" +dr["AT_FILE_URL"].ToString().Substring(UserInfo.EMP_EMP_NO.Length + 1);
                                attModel.AT_TYPE = 1;//文本类型
                                attModel.AT_UPLOAD_BY = UserInfo.EMP_EMP_NO;
                                attModel.AT_UPLOAD_DT = now;
                                if (attBll.Add(attModel))
                                {
                                    try
                                    {
                                        string oldFilePath = dr["AT_FILE_URL"].ToString();
                                        string newFilePath = dr["AT_FILE_URL"].ToString().Substring(UserInfo.EMP_EMP_NO.Length + 1);
                                        oldFilePath = this.UploadMapPath + "/CustReqirment/" + oldFilePath;
                                        newFilePath = this.UploadMapPath + "/CustReqirment/" + newFilePath;
                                        System.IO.File.Move(oldFilePath, newFilePath);
                                    }
                                    catch (Exception ER)
                                    {
                                        LogHelper.WriteExceptionLog(ER);
                                    }
                                }
                            }
                            else if (dr["AT_STATUS"].ToString() == "2")
                            {
                                // Pending IDs such as L0001 never reach status 2, because
                                // lbtdelete_Click drops those rows, so only database IDs are
                                // converted here.
                                if (attBll.Delete(Method.FixToInt(dr["AT_ID"])))
                                {
                                    try
                                    {
                                        // Stored URLs already begin with CustReqirment/, so only a
                                        // slash joins them to UploadMapPath.
                                        if (System.IO.File.Exists(this.UploadMapPath  + "/" + dr["AT_FILE_URL"].ToString()))
                                        {
                                            System.IO.File.Delete(this.UploadMapPath + "/" + dr["AT_FILE_URL"].ToString());
                                        }
                                    }
                                    catch (Exception ER)
                                    {
                                        LogHelper.WriteExceptionLog(ER);
                                    }
                                }
                            }
                        }
                        Opp.ChangeStatus(ddlOppor.SelectedValue);//联带改变商机状态
                        // DocItem is reloaded from the database, so pending and deleted rows give
                        // way to the saved state before the grid is rebound.
                        this.DocItem = attBll.GetItems(modSales.SCQ_KEY, 1);
                        BindUpGvFiles();
                        lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                        // Sets window.returnValue to true for the opener, then locks the page into
                        // a read-only state like view mode.
                        ExecuteClientFunction("window.returnValue = true;");
                        this.CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
                        this.SearchBtn.Enabled = false;
                        this.btnUpload.Enabled = false;
                        this.txtQuestionTime.Enabled = false;
                        this.txtFinalSolutionTime.Enabled = false;
                        this.txtResultDT.Enabled = false;

                        this.gvRequirementInfo.Columns[2].Visible = false;
                        this.gvRequirementInfo.Columns[1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
                        this.btnSave.Enabled = false;
                        this.btnClose.Visible = true;
                        UIHelper.ChangeControlsEnable(this, false);
                        RelatedFile.Enabled = false;//文件上传
                        // The edit link area shows again only if IsEnableEidt still allows editing
                        // under the new statuses.
                        this.topEditDiv.Visible = this.IsEnableEidt(Request["scqkey"]);
                        LogHelper.WriteBusinessLog(LogClass.SalesCustQuestion, modSales.SCQ_KEY, UserInfo.EMP_EMP_NO, LogEditType.Modify); //日志记录
                    }
                    else
                    {
                        lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                    }
                }
            }
        }
        catch (Exception er)
        {
            LogHelper.WriteExceptionLog(er);
        }
    }


    /// <summary>
    /// Returns the contact list for a customer key from AppointBL, the same source DllContact
    /// binds.
    /// </summary>
    public DataTable DllCon(string CCM_CUST_KEY)
    {
        return AppointBL.ContactList(CCM_CUST_KEY);
    }

    /// <summary>
    /// Binds the customer's contacts and chooses the phone. With one contact, its phone is shown.
    /// With several, the first row whose CCM_CHIEFLY_FG reads true (any case) is selected and its
    /// phone shown; if none is flagged, selection and phone stay unchanged. Errors are logged only.
    /// </summary>
    private void DllContact(string CCM_CUST_KEY)
    {
        try
        {
            DataTable DtContact = AppointBL.ContactList(CCM_CUST_KEY);
            ddlContacts.DataSource = DtContact;
            ddlContacts.DataTextField = "CCM_NAME";
            ddlContacts.DataValueField = "CCM_KEY";
            ddlContacts.DataBind();
            if (DtContact.Rows.Count > 0)
            {
                if (DtContact.Rows.Count == 1)
                {

                    txtTel.Text = DtContact.Rows[0]["CCM_TEL"].ToString().Trim();
                }
                else
                {
                    for (int i = 0; i < DtContact.Rows.Count; i++)
                    {
                        if (DtContact.Rows[i]["CCM_CHIEFLY_FG"].ToString().Trim().ToLower() == "true")
                        {
                            ddlContacts.SelectedValue = DtContact.Rows[i]["CCM_KEY"].ToString().Trim();
                            txtTel.Text = DtContact.Rows[i]["CCM_TEL"].ToString().Trim();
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
    /// Each data row's delete link asks for confirmation in the browser before posting back.
    /// </summary>
    protected void gvRequirementInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtdelete = e.Row.FindControl("lbtdelete") as LinkButton;
            if (lbtdelete != null)
            {
                lbtdelete.Attributes["onclick"] = "return window.confirm('" + GetMutillanguageForScript("COMMON_Message_IsSureToDelete") + "');";
            }
        }
    }
    /// <summary>
    /// Reloads the opportunities for the newly chosen salesperson and the current customer.
    /// </summary>
    protected void ddlSales_SelectedIndexChanged(object sender, EventArgs e)
    {
        ChangeSales();
    }
    /// <summary>
    /// Turns a closed record back into an editable form. All controls in form1 are enabled, the
    /// phone, address and recorder boxes stay read-only in the browser, and btnSaveAfterOpen
    /// replaces btnSave. Nothing is written to the database here.
    /// </summary>
    protected void btnReopen_Click(object sender, EventArgs e)
    {
        //休眠状态
        ReopenFG = true;

        //修改为可编辑
        UIHelper.ChangeControlsEnable(this.form1, true);
        this.txtTel.Attributes["readOnly"] = "readOnly";
        this.txtAddress.Attributes["readOnly"] = "readOnly";
        //销售人员
        ddlSales.Visible = true;
        txtSale.Visible = false;
        btnReopen.Visible = false;        
        this.txtFinalSolutionTime.Enabled = true;
        this.txtQuestionTime.Enabled = true;
        this.txtResultDT.Enabled = true;
        this.txtrecordor.Attributes["readonly"] = "readonly";
        this.btnSaveAfterOpen.Visible = true;
        this.btnSave.Visible = false;
        btnUpload.Enabled = true;
        RelatedFile.Enabled = true;
        SearchBtn.Enabled = true;
        PageBase.ShowModalDialog2(this.SearchBtn, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=SINGLE&isUpdate=Y", 863, 660, true);
        // Overrides the earlier true assignment, so the save-after-reopen button ends up visible
        // only for users with the Update right.
        btnSaveAfterOpen.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.SalesCustQuestionInfo, Operate.Update);
        this.CloseConfirm(this.btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
    }
    /// <summary>
    /// Performs the same checks and update as the edit branch of btnSave_Click, with four
    /// differences. A stored scqKey is required, no opportunity is created or checked, CheckRecord
    /// is not called and ChangeStatus is not run.
    /// </summary>
    protected void btnSaveAfterReopen_Click(object sender, EventArgs e)
    {
        SalesCustQuestion modSales = new SalesCustQuestion();
        if (hdnCustKey.Value.Trim() == "" || string.IsNullOrEmpty(this.txtCustomer.Text.Trim()) ||
            string.IsNullOrEmpty(ddlSales.SelectedValue) || string.IsNullOrEmpty(txtQuestionTime.Text.Trim()) || string.IsNullOrEmpty(txtSubject.Text.Trim()))
        {
            this.Page.Validate();
            return;
        }
        if (!string.IsNullOrEmpty(this.txtResultDT.Text.Trim()) && string.IsNullOrEmpty(this.txtResult.Text.Trim()))
        {
            cvResult.IsValid = false;
            return;
        }
        CustBLL custbll = new CustBLL();
        if (custbll.SearchCustByKey(hdnCustKey.Value.Trim()) == null)
        {
            DisplayClientMessageByLanKey("COMMON_Message_CustHasDelete");
            ExecuteClientFunction("CloseWindow()");
            return;
        }
        try
        {
            // Without a stored key there is no record to update, so the handler returns without a
            // message.
            if (this.ViewState["scqKey"] != null && this.ViewState["scqKey"].ToString().Trim() != "")
            {
                modSales.SCQ_KEY = this.ViewState["scqKey"].ToString();
            }
            else
            {
                return;
            }

            modSales.SCQ_CUST_KEY = hdnCustKey.Value;
            modSales.SCQ_CCM_KEY = ddlContacts.SelectedValue;
            modSales.SCQ_SRF_KEY = ddlOppor.SelectedValue;
            modSales.SCQ_QUEST_TITLE = txtSubject.Text.Trim();
            modSales.SCQ_QUEST_DT = Method.FixToDateTime(txtQuestionTime.Text);
            modSales.SCQ_LAST_DEAL_DT = Method.FixToDateTime(txtFinalSolutionTime.Text);
            modSales.SCQ_QUEST_LEVEL_CD = Method.FixToInt(drpUrgencyLevel.SelectedValue);
            modSales.SCQ_QUEST_CONTENT = txtQuestionDescription.Text.Trim();
            modSales.SCQ_CREATE_BY = UserInfo.EMP_EMP_NO;
            modSales.SCQ_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            modSales.SCQ_LST_MAINT_DT = DateTime.Now;
            modSales.SCQ_REMARK = "";
            modSales.SCQ_DEFAULT = "";
            modSales.SCQ_RESULT_DT = Method.FixToDateTime(txtResultDT.Text);
            if (!string.IsNullOrEmpty(this.txtResult.Text) && !string.IsNullOrEmpty(this.txtResultDT.Text))
                modSales.SCQ_QUEST_STATUS_CD = 1;//关闭
            modSales.SCQ_RESULT_CONTENT = this.txtResult.Text.Trim();
            DateTime now = DateTime.Now;

            DataTable dt = this.DocItem;
            // Only edit or view op values reach the update; any other value saves nothing.
            if (this.ViewState["op"] != null)
            {
                if (this.ViewState["op"].ToString() == "edit" || this.ViewState["op"].ToString() == "view")
                {
                    if (scqbl.Update(modSales))//修改客户需求到数据库
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr["AT_STATUS"].ToString() == "1")
                            {
                                ATTACHMENT attModel = new ATTACHMENT();
                                attModel.AT_RELATION_KEY = modSales.SCQ_KEY;
                                attModel.AT_FILE_NAME = dr["AT_FILE_NAME"].ToString();
                                attModel.AT_FILE_URL = "CustReqirment/" + dr["AT_FILE_URL"].ToString().Substring(UserInfo.EMP_EMP_NO.Length + 1);
                                attModel.AT_TYPE = 1;//文本类型
                                attModel.AT_UPLOAD_BY = UserInfo.EMP_EMP_NO;
                                attModel.AT_UPLOAD_DT = now;
                                if (attBll.Add(attModel))
                                {
                                    try
                                    {
                                        string oldFilePath = dr["AT_FILE_URL"].ToString();
                                        string newFilePath = dr["AT_FILE_URL"].ToString().Substring(UserInfo.EMP_EMP_NO.Length + 1);
                                        oldFilePath = this.UploadMapPath + "/CustReqirment/" + oldFilePath;
                                        newFilePath = this.UploadMapPath + "/CustReqirment/" + newFilePath;
                                        System.IO.File.Move(oldFilePath, newFilePath);
                                    }
                                    catch (Exception ER)
                                    {
                                        LogHelper.WriteExceptionLog(ER);
                                    }
                                }
                            }
                            else if (dr["AT_STATUS"].ToString() == "2")
                            {
                                if (attBll.Delete(Method.FixToInt(dr["AT_ID"])))
                                {
                                    try
                                    {
                                        if (System.IO.File.Exists(this.UploadMapPath + "/" + dr["AT_FILE_URL"].ToString()))
                                        {
                                            System.IO.File.Delete(this.UploadMapPath + "/" + dr["AT_FILE_URL"].ToString());
                                        }
                                    }
                                    catch (Exception ER)
                                    {
                                        LogHelper.WriteExceptionLog(ER);
                                    }
                                }
                            }
                        }
                        this.DocItem = attBll.GetItems(modSales.SCQ_KEY, 1);
                        BindUpGvFiles();
                        lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                        ExecuteClientFunction("window.returnValue = true;");
                        this.CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
                        this.SearchBtn.Enabled = false;
                        this.btnUpload.Enabled = false;
                        this.txtQuestionTime.Enabled = false;
                        this.txtFinalSolutionTime.Enabled = false;
                        this.txtResultDT.Enabled = false;

                        this.gvRequirementInfo.Columns[2].Visible = false;
                        this.gvRequirementInfo.Columns[1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
                        this.btnSave.Enabled = false;
                        // Both save buttons are disabled along with the rest of the form after a
                        // successful update.
                        this.btnSaveAfterOpen.Enabled = false;
                        this.btnClose.Visible = true;
                        UIHelper.ChangeControlsEnable(this, false);
                        RelatedFile.Enabled = false;//文件上传
                        this.topEditDiv.Visible = this.IsEnableEidt(Request["scqkey"]);
                        LogHelper.WriteBusinessLog(LogClass.SalesCustQuestion, modSales.SCQ_KEY, UserInfo.EMP_EMP_NO, LogEditType.Modify); //日志记录
                    }
                    else
                    {
                        lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                    }
                }
            }
        }
        catch (Exception er)
        {
            LogHelper.WriteExceptionLog(er);
        }
    }
    /// <summary>
    /// Editing is allowed only when the user holds the Update right, the record's
    /// SCQ_QUEST_STATUS_CD is 0 and its opportunity's SRF_STATUS is 0. A missing record gives
    /// false.
    /// </summary>
    protected bool IsEnableEidt(string key)
    {
        int totalRecord = 0;
        bool enableFG = false;
        bool statusFG = false;
        bool scqStatus = false;
        bool csbFG = Authorization.Validate(UserInfo.USER_ID, UserControl.SalesCustQuestionInfo, Operate.Update);
        // The key goes into an N'' literal with single quotes doubled, so A'B becomes N'A''B', and
        // a null key becomes an empty string. Only the first returned row is read.
        DataTable DT = scqbl.GetList(1, " and q.SCQ_KEY=N'" + (key ?? "").Replace("'", "''") + "'", "", out totalRecord,UserInfo.EMP_EMP_NO);
        if (DT != null && DT.Rows.Count > 0)
        {
            scqStatus = Method.FixToInt(DT.Rows[0]["SCQ_QUEST_STATUS_CD"]) == 0;//未关闭
            statusFG = Method.FixToInt(DT.Rows[0]["SRF_STATUS"])==0;//商机未关闭
        }

        if (csbFG && scqStatus && statusFG)
        {
            enableFG = true;
        }
        return enableFG;
    }

}
