/*
 * Drives one page that creates, edits or shows a single sales contact record for a customer, a
 * salesman and an opportunity. The query-string value "op" picks the mode. On the first request,
 * Page_Load calls status, which calls InitValue for an existing record, and both feed opportunity
 * rows through ddlOpporBind. btnSave_Click builds a TrackContactData from the controls. If no
 * opportunity is chosen it first creates one, and after saving it may add an appointment, change
 * the opportunity's status and touch the customer's activity time. The handlers share the op and
 * Model fields, ViewState "hasSave", hfFlag and the session keys that the dialogs leave behind.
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
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class SalesBehavior_Track_ContactInfo : PageBase
{
    /// <summary>
    /// Read again from the query string on every request in Page_Load, so status, InitValue and
    /// btnSave_Click all see the same mode.
    /// </summary>
    private string op = "";
    TrackContact TrackContact = new TrackContact();
    /// <summary>
    /// Assigned only in InitValue, which runs only on the first request. On postbacks (ChangeSales,
    /// ibtnOpporNew_Click) a new page instance holds null here, so ddlOpporBind then keeps only
    /// rows whose status is 0.
    /// </summary>
    private TrackContactData Model;

    /// <summary>
    /// ddlOppor的内容赋值
    /// </summary>
    /// <param name="dataSource">待赋值的对象</param>
    private void ddlOpporBind(DataTable dataSource,string value)
    {
        // Removes from the table every opportunity whose SRF_STATUS is not 0, except the one whose
        // SRF_KEY equals Model.SL_REF_KEY, so a record's own linked opportunity stays selectable
        // after it has moved on. SRF_STATUS must parse as an int or int.Parse throws.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            string srfKey = "";
            int itemcount = dataSource.Rows.Count;
            int status = 0;
            // i advances only when a row is kept, because removing a row shifts the next one into
            // index i. Example: with rows A(0), B(2), C(0) and Model null, A is kept at i=0, B is
            // removed at i=1 and itemcount becomes 2, C is now at i=1 and is kept, and the loop
            // stops at i=2.
            for (int i = 0; i < itemcount; )
            {
                srfKey = dataSource.Rows[i]["SRF_KEY"].ToString();
                status = int.Parse(dataSource.Rows[i]["SRF_STATUS"].ToString());
                if (status != 0)
                {
                    if (Model == null || string.IsNullOrEmpty(Model.SL_REF_KEY))
                    {
                        dataSource.Rows.Remove(dataSource.Rows[i]);
                        itemcount--;
                    }
                    else
                    {
                        if (srfKey != Model.SL_REF_KEY)
                        {
                            dataSource.Rows.Remove(dataSource.Rows[i]);
                            itemcount--;
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
                else
                {
                    i++;
                }
            }
        }

        // When no rows survive the filter, the drop-down is emptied and hidden and txtOppor is
        // shown instead. btnSave_Click then treats the empty selection as a request to create a
        // new opportunity named by txtOppor.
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
    /// ddlOppor的当前列选中
    /// </summary>
    /// <param name="value">选中的值</param>
    private void ddlOpporValue(string value)
    {
        // Marks every item whose value equals the argument. An empty or unmatched value leaves the
        // list's default selection in place.
        foreach (ListItem item in ddlOppor.Items)
        {
            if (item.Value == value)
            {
                item.Selected = true;
            }
        }
    }
    /// <summary>
    /// Page Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry makes the response already expired, so the browser fetches the page
        // again instead of reusing a cached copy.
        Response.Expires = -1;
        op = Request.QueryString["op"].ToString();
        if (!Page.IsPostBack)
        {
            // Clearing "hasSave" on first load lets a freshly opened page save once. btnSave_Click
            // sets it after a successful add.
            this.AuthorizationReview(ConstantEnum.UserControl.TrackContactInfo);
            this.ViewState.Remove("hasSave");
            if (Request["op"] == "new")
            {
                this.btnSave.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TrackContactInfo, ConstantEnum.Operate.CreateNew);
            }
            if (Request["op"] == "edit")
            {
                this.btnSave.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TrackContactInfo, ConstantEnum.Operate.Update);
                btnEdit.NavigateUrl = "~/SalesBehavior/Track_ContactInfo.aspx?op=edit&key=" + Request["key"];
            }
            //编辑时增加对编辑权限的控制
            if (Request["op"] == "view")
            {
                // In view mode the edit strip is shown only when the user holds Update permission
                // and IsEnableEdit reports that the linked opportunity's status is still 0.
                bool bolPermit = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TrackContactInfo, ConstantEnum.Operate.Update);
                bool bolEdit = IsEnableEdit(Request["key"]);
                if(bolPermit)
                {
                    if (bolEdit)
                    {
                        topEditDiv.Visible = true;
                    }
                }

                btnEdit.NavigateUrl = "~/SalesBehavior/Track_ContactInfo.aspx?op=edit&key=" + Request["key"];
            }
            // Both code lists must be bound before status(), because InitValue selects items in
            // drpContactMethod and drpNextAction by value, and FindByValue returns null on an
            // empty list.
            UIHelper.BindCodesToDdl(drpContactMethod, "SL_LEAD_TYPE_CD", false);
            UIHelper.BindCodesToDdl(drpNextAction, "SL_NEXT_ACT_TYP", false);
            status();
            initcontrols();
            this.btnSave.Attributes.Add("onclick", "checkdatestr()");

            // The quoted control ids are passed to AutoCompleteAsyn together with txtCustName, CID
            // and Req2, along with the server method names "GetCustName" and "CheckCustData".
            string actionScript = "'txtOppor','ddlOppor','txtCustName','CID','ddlSales','chanceID','txtVisitor'";
            AutoCompleteAsyn.SetAttribute(this.txtCustName, this.CID.ID.ToString(), this.Req2.ID.ToString(), ConstantEnum.UserControl.TrackContactInfo, "GetCustName", "CheckCustData", actionScript);
        }
    }
    /// <summary>
    /// 显示界面
    /// </summary>
    private void status()
    {
        // In new mode hfFlag is set to "1", so the save step may create an appointment whenever a
        // next-action date is entered. Visit date and salesman default to today and to the current
        // user.
        if (op == "new")
        {
            ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=&saleskey=", 630, 390, true);

            hfFlag.Value = "1";
            txtVisitDate.Text = DateTime.Now.ToShortDateString();
            txtSalesman.Text = this.UserInfo.EMP_NAME;
            CloseConfirm(btnClose, GetMutillanguage("COMMON_Cancel_Message"), GetMutillanguage("COMMON_Button_Cancel"));
            btnnewprice.Visible = false;
            //拜访  
            if (Request["custkey"] != null)
            {
                // A "custkey" parameter preloads that customer and its contact. Among the
                // customer's salesmen it prefers the current user, and ChangeSales then loads that
                // salesman's opportunities.
                string custKey = Request["custkey"].ToString();
                Cust cust = new CustBLL().SearchCustByKey(custKey);
                if (cust != null)
                {
                    txtCustName.Text = cust.CUS_NM_LINE;
                    CID.Value = cust.CUST_KEY;
                    txtVisitor.Text = cust.ContactMan.CCM_NAME;
                    UIHelper.BindSalesToDdl(ddlSales, custKey);
                    ListItem currItem = ddlSales.Items.FindByValue(UserInfo.EMP_EMP_NO);
                    if (currItem != null)
                    {
                        currItem.Selected = true;
                    }
                    ChangeSales();
                }
            }
            // A "RefKey" parameter preloads from an opportunity only when that opportunity's
            // SRF_STATUS is 0. Its customer and salesman fill the form, and its own key is
            // selected in ddlOppor.
            if (Request["RefKey"] != null)
            {
                OpportunityBL bl = new OpportunityBL();
                OpportunityData data = bl.GetModel(Request["RefKey"]);
                if (data != null && data.SRF_STATUS == 0)
                {
                    Cust cust = new Cust();
                    CustBLL custBll = new CustBLL();
                    cust = custBll.SearchCustByKey(data.SRF_CUST_KEY);
                    CID.Value = data.SRF_CUST_KEY;
                    txtCustName.Text = cust.CUS_NM_LINE;
                    txtVisitor.Text = cust.ContactMan.CCM_NAME;

                    UIHelper.BindSalesToDdl(ddlSales, cust.CUST_KEY);
                    string empNO = data.SRF_EMP_NO;

                    // Opportunities are listed per customer and per salesman (SRF_EMP_NO). Model
                    // is null here, so only status-0 rows survive ddlOpporBind.
                    DataTable dt = bl.GetOpperBySales(data.SRF_CUST_KEY, data.SRF_EMP_NO);
                    ddlOpporBind(dt, data.SRF_KEY);
                    ListItem currItem = ddlSales.Items.FindByValue(empNO);
                    if (currItem != null)
                    {
                        currItem.Selected = true;
                    }
                    
                }
            }
            // Called again after any preloading, so the final setup of ibtnOpporNew carries the
            // CID.Value that was just set.
            ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + CID.Value + "&saleskey=" + ddlOppor.SelectedValue, 630, 390, true);
        }

        // Edit mode loads the record by the "key" query value. The close button is relabelled and
        // asks for confirmation before discarding.
        if (op == "edit")
        {
            btnClose.Text = GetMutillanguage("CODE_DESCR_CALL_REASON_CD_4");
            CloseConfirm(btnClose, GetMutillanguage("COMMON_Cancel_Message"), GetMutillanguage("COMMON_Button_Cancel"));
            string trackContactKey = Request.QueryString["key"].Trim();
            InitValue(trackContactKey);
            btnnewprice.Visible = false;
        }

        if (op == "view")
        {
            // View mode first disables every control on the page, then re-enables only btnnewprice
            // and btnClose. Quotation creation is visible only with CreateNew permission on
            // QuotationToPriceHistory.
            UIHelper.ChangeControlsEnable(this.Page, false);
            btnSave.Visible = false;

            btnnewprice.Enabled = true;
            btnnewprice.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.QuotationToPriceHistory, ConstantEnum.Operate.CreateNew);
            btnClose.Enabled = true;
            this.txtActionDate.Enabled = false;
            this.txtVisitDate.Enabled = false;
            string trackContactKey = Request.QueryString["key"].Trim();
            InitValue(trackContactKey);
            CloseConfirm(btnClose, "COMMON_Button_Close", "COMMON_Message_Close", false);
            ddlSales.Visible = false;
            txtSalesman.Visible = true;

        }

    }


    /// <summary>
    /// 根据接触记录编号生产界面
    /// </summary>
    /// <param name="SL_KEY">接触记录编号</param>
    private void InitValue(string SL_KEY)
    {
        DataTable dt = new DataTable();
        // Model is created here and its SL_REF_KEY set further down, before ddlOpporBind runs, so
        // the record's linked opportunity is never filtered out of the list.
        Model = new TrackContactData();
        // DtInitValue fills dt through the ref argument. An empty result means the record no
        // longer exists, which the else branch reports before closing the window.
        TrackContact.DtInitValue(SL_KEY, ref dt);
        if (dt.Rows.Count > 0)
        {
            CID.Value = dt.Rows[0]["SL_CUST_KEY"].ToString().Trim();
            txtVisitDate.Text = Method.FixToDateTime(dt.Rows[0]["SL_LEAD_DT"]).ToShortDateString();
            txtCustName.Text = dt.Rows[0]["CUS_NM_LINE"].ToString().Trim();
            txtVisitor.Text = dt.Rows[0]["SL_VISIT_PERSON"].ToString().Trim();
            txtSalesman.Text = dt.Rows[0]["EMP_NAME"].ToString().Trim();
            // The salesman list is bound for the loaded customer before SRF_EMP_NO is selected,
            // because FindByValue searches the items currently bound.
            UIHelper.BindSalesToDdl(ddlSales, CID.Value);
            ListItem curItem = ddlSales.Items.FindByValue(dt.Rows[0]["SRF_EMP_NO"].ToString().Trim());
            if (curItem != null)
            {
                curItem.Selected = true;
            }

            Model.SL_REF_KEY = dt.Rows[0]["SL_REF_KEY"].ToString();
            OpportunityBL OpprBll = new OpportunityBL();
            // The opportunity list is scoped by the record's customer and SRF_EMP_NO. Example: a
            // linked opportunity with status 1 survives, because its key matches Model.SL_REF_KEY,
            // while other non-zero rows are dropped.
            DataTable dtOppor = OpprBll.GetOpperBySales(dt.Rows[0]["SL_CUST_KEY"].ToString(),dt.Rows[0]["SRF_EMP_NO"].ToString());
            ddlOpporBind(dtOppor, dt.Rows[0]["SL_REF_KEY"].ToString());
            txtVisitSubject.Text = dt.Rows[0]["SL_LEAD_TITLE"].ToString().Trim();
            // Renders the culture's short date followed by a 24-hour time, such as the short date
            // then "14:05". A next-action date equal to DateTime.MinValue is shown as empty, which
            // mirrors how btnSave_Click stores a blank date.
            string dateFormat = "{0:d} {0:HH:mm}";
            txtActionDate.Text = Method.FixToDateTime(dt.Rows[0]["SL_NEXT_ACT_DT"]) != DateTime.MinValue ? string.Format(dateFormat, Method.FixToDateTime(dt.Rows[0]["SL_NEXT_ACT_DT"])) : "";
            ListItem item = drpContactMethod.Items.FindByValue(dt.Rows[0]["SL_LEAD_TYPE_CD"].ToString().Trim());
            if (item != null)
            {
                item.Selected = true;
            }
            item = drpNextAction.Items.FindByValue(dt.Rows[0]["SL_NEXT_ACT_TYP"].ToString().Trim());
            if (item != null)
            {
                item.Selected = true;
            }

            TxtVisitContent.Text = dt.Rows[0]["SL_LEAD_CONTENT"].ToString().Trim();
            CustRequirement.Text = dt.Rows[0]["SL_CUST_REQ"].ToString().Trim();
            // hfFlag becomes "1" only when the record had no next-action date. Saving therefore
            // creates an appointment the first time a date is added, not every time an existing
            // date is edited.
            if (txtActionDate.Text.Trim() == "")
            {
                hfFlag.Value = "1";
            }

            // The quotation button is hidden once the selected opportunity's status is no longer
            // 0.
            OpportunityData msg = new OpportunityBL().GetModel(ddlOppor.SelectedValue);
            if (msg.SRF_STATUS != 0)
            {
                btnnewprice.Visible = false;
            }

            // Only view mode sets up btnnewprice here, with the selected opportunity's key passed
            // as RefKey.
            if (op == "view")
            {
                ShowModalDialog2(btnnewprice, "SalesBehavior_Quotation", "SalesBehavior/QuotationInfo.aspx?op=1&RefKey=" + ddlOppor.SelectedValue, 875, 620, true);
 
            }

            ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + CID.Value + "&saleskey="+ddlOppor.SelectedValue, 630, 390, true);
        }
        else
        {
            this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
        }
    }
    /// <summary>
    /// 初始化客户选择控件
    /// </summary>
    private void initcontrols()
    {
        ShowModalDialog2(btnCustomerSelect, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=single&isUpdate=y", 835, 660, true);
    }
    /// <summary>
    /// 保存接触记录的信息，若商机为新建的商机，则自动创建销售接触记录，并转至销售阶段
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Once a new record has been added, "hasSave" makes further clicks return at once, so a
        // repeated click cannot insert a second record.
        if (this.ViewState["hasSave"] != null && this.ViewState["hasSave"].ToString() == "1")
        {
            return;
        }
        try
        {
            // Nothing is saved without a customer key, and no message is shown in that case.
            if (CID.Value.Trim() == "")
            {
                return;
            }
            CustBLL CustBll = new CustBLL();
            // The customer may have been deleted since the form loaded. In that case the user is
            // told and the window closes.
            if (CustBll.SearchCustByKey(CID.Value.Trim()) == null)
            {
                this.DisplayClientMessageByLanKey("COMMON_Message_CustHasDelete");
                this.ExecuteClientFunction("CloseWindow()");
                return;
            }

            TrackContactData model = new TrackContactData();
            OpportunityBL TrackContactBLL = new OpportunityBL();
            string strReferlCode = "";

            // With no opportunity selected, a new one is created under a fresh Opportunity id and
            // named from txtOppor. strReferlCode goes in by value and is also passed by ref, so
            // AutoCreateREFERRL can replace the name.
            if (string.IsNullOrEmpty(ddlOppor.SelectedValue))
            {
                string ckey = Lorrolio.CRMS.BLL.SystemSetting.IDGenerator.GetID(ConstantEnum.AutoIDType.Opportunity);
                strReferlCode = txtOppor.Text.Trim();
                //自动创建建议单
                TrackContactBLL.AutoCreateREFERRL(CID.Value, ckey, strReferlCode, 1, ref strReferlCode,
                    UserInfo.EMP_EMP_NO, ddlSales.SelectedValue);
                //新增建议单转至商机阶段业务日志
                this.WriteBusinessLog(ConstantEnum.LogClass.AutoCreateReferrl, ckey, UserInfo.EMP_EMP_NO,
                    ConstantEnum.LogEditType.Add);

                // The drop-down is reduced to the new opportunity alone, so ddlOppor.SelectedValue
                // yields its key for SL_REF_KEY below and for ChangeStatus after the save.
                ddlOppor.Items.Clear();
                ListItem newItem = new ListItem();
                newItem.Value = ckey;
                newItem.Text = strReferlCode;
                ddlOppor.Items.Add(newItem);
                ddlOppor.Visible = true;
                txtOppor.Visible = false;
            }
            else
            {
                // An existing opportunity must still exist with SRF_STATUS 0. Otherwise another
                // user has moved it on, and the save is abandoned with a state-changed message.
                OpportunityData msg = TrackContactBLL.GetModel(ddlOppor.SelectedValue);
                if (msg == null || msg.SRF_STATUS != 0)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                    ExecuteClientFunction("CloseWindow()");
                    return;
                }
            }
            // A fresh TrackContact id is drawn even in edit mode. The else branch below overwrites
            // it with the "key" query value.
            model.SL_KEY = Lorrolio.CRMS.BLL.SystemSetting.IDGenerator.GetID(Lorrolio.CRMS.Entities.ConstantEnum.AutoIDType.TrackContact);
            model.SL_EMP_NAME = txtSalesman.Text.Trim();
            model.SL_REF_KEY = ddlOppor.SelectedValue;
            model.SL_VISIT_PERSON = (txtVisitor.Text.ToString().Trim());
            model.SL_LEAD_TYPE_CD = Method.FixToInt(drpContactMethod.SelectedValue.ToString().Trim());
            model.SL_CUST_KEY = (CID.Value.ToString().Trim());
            model.SL_LEAD_DT = Method.FixToDateTime(txtVisitDate.Text.ToString().Trim());
            model.SL_NEXT_ACT_TYP = Method.FixToInt(drpNextAction.SelectedValue.ToString().Trim());
            // A blank next-action date is stored as DateTime.MinValue, which InitValue turns back
            // into an empty box.
            model.SL_NEXT_ACT_DT = txtActionDate.Text.Trim() == ""
                ? DateTime.MinValue
                : Method.FixToDateTime(txtActionDate.Text.ToString().Trim());
            model.SL_LEAD_CONTENT = (TxtVisitContent.Text.ToString().Trim());
            model.SL_CUST_REQ = (CustRequirement.Text.ToString().Trim());
            model.SL_LEAD_TITLE = (txtVisitSubject.Text.ToString().Trim());
            model.SL_REMARK = "";
            model.SL_DEFAULT = "";
            model.SL_CCM_KEY = "";
            model.SL_CREATE_DT = DateTime.Now;
            model.SL_CREATE_BY = UserInfo.EMP_EMP_NO;
            model.SL_LST_MAINT_DT = DateTime.Now;
            model.SL_LST_MAINT_BY = UserInfo.EMP_EMP_NO;

            // After a successful add, the page locks its controls, marks the dialog's return value
            // true and points btnEdit at the new key. Only this branch sets "hasSave", so edits
            // can be saved again after btnEdit_Click.
            if (op == "new")
            {
                try
                {
                    TrackContact.Add(model);
                    this.WriteBusinessLog(ConstantEnum.LogClass.TrackContactInfo, model.SL_KEY, UserInfo.EMP_EMP_NO,
                        ConstantEnum.LogEditType.Add);
                    btnSave.Enabled = false;
                    this.ViewState["hasSave"] = "1";
                    MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    UIHelper.ChangeControlsEnable(this, false);
                    this.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    this.ExecuteClientFunction("window.returnValue=true");
                    btnEdit.NavigateUrl = "~/SalesBehavior/Track_ContactInfo.aspx?op=edit&key=" + model.SL_KEY;
                    topEditDiv.Visible = true;
                    
                    
                }
                catch (Exception ex)
                {
                    Lorrolio.CRMS.Common.LogHelper.WriteExceptionLog(ex);
                    MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                    return;
                }
            }
            else
            {
                model.SL_KEY = Request.QueryString["key"].Trim();
                // An edit of a record deleted by someone else is refused before Update runs.
                if (!TrackContact.Exists(model.SL_KEY))
                {
                    this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    this.ExecuteClientFunction("CloseWindow()");
                    return;
                }
                int rowsAffected;

                try
                {
                    TrackContact.Update(model, out rowsAffected);
                    MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    btnSave.Enabled = false;
                    UIHelper.ChangeControlsEnable(this, false);
                    this.btnClose.Visible = true;
                    CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    btnnewprice.Enabled = true;
                    // After an update, the edit strip reappears only while IsEnableEdit still
                    // allows it for this key.
                    topEditDiv.Visible = IsEnableEdit(Request["key"]);

                    this.ExecuteClientFunction("window.returnValue=true");
                    this.WriteBusinessLog(ConstantEnum.LogClass.TrackContactInfo, model.SL_KEY, UserInfo.EMP_EMP_NO,
                        ConstantEnum.LogEditType.Modify);

                }
                catch (Exception ex)
                {
                    Lorrolio.CRMS.Common.LogHelper.WriteExceptionLog(ex);
                    MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                    return;
                }
            }
            // From here on the save has succeeded. btnnewprice is set up with the saved
            // SL_REF_KEY, and the customer and date inputs stay locked.
            btnnewprice.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.QuotationToPriceHistory, ConstantEnum.Operate.CreateNew);
            ShowModalDialog2(btnnewprice, "SalesBehavior_Quotation", "SalesBehavior/QuotationInfo.aspx?op=1&RefKey=" + model.SL_REF_KEY, 875, 620, true);
            btnCustomerSelect.Enabled = false;
            this.txtActionDate.Enabled = false;
            this.txtVisitDate.Enabled = false;
            
            // An appointment is added only when hfFlag is "1" and a next-action date was given. It
            // is dated at SL_NEXT_ACT_DT and addressed to the customer's contact person.
            if (hfFlag.Value == "1" && txtActionDate.Text.Trim() != "")
            {
                //创建商机时创建下次预约操作
                AppointmentData adata = new AppointmentData();
                
                CustBLL custBll = new CustBLL();
                Cust cust = custBll.SearchCustByKey(model.SL_CUST_KEY);

                adata.SA_EMP_NO = UserInfo.EMP_EMP_NO;
                adata.SA_CUST_KEY = model.SL_CUST_KEY;
                adata.SA_CCM_KEY = cust.ContactMan.CCM_KEY;
                adata.SA_SRF_KEY = model.SL_REF_KEY;
                adata.SA_CONTACT_DT = model.SL_NEXT_ACT_DT;
                adata.SA_CONTACT_TYPE = 0;
                // The title is "Auto:" followed by a 17-digit local timestamp running from year to
                // milliseconds. It is unreasoned by the record itself and serves only to make each
                // automatic appointment distinct.
                adata.SA_CONTACT_TITLE = "Auto:" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                adata.SA_CONTACT_CONTENT = "";
                adata.SA_REMIND_FG = true;
                adata.SA_STATUS = false;
                adata.SA_CREATE_BY = UserInfo.EMP_EMP_NO;
                adata.SA_CREATE_DT = System.DateTime.Now;
                adata.SA_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
                adata.SA_LST_MAINT_DT = System.DateTime.Now;
                adata.SA_KEY = Lorrolio.CRMS.BLL.SystemSetting.IDGenerator.GetID(Lorrolio.CRMS.Entities.ConstantEnum.AutoIDType.Appointment);
                AppointmentBL AppointmentBLL = new AppointmentBL();
                AppointmentBLL.Add(adata);
                this.WriteBusinessLog(ConstantEnum.LogClass.CreateCall, adata.SA_KEY, ConstantEnum.LogEditType.Add);

            }
            //更改建议单状态
            TrackContactBLL.ChangeStatus(ddlOppor.SelectedValue);
            //更改客户最后活动时间
            CustBLL custBLL = new CustBLL();
            // Runs after ChangeStatus, just above, has been called on the selected opportunity's
            // key, and stamps the customer's last activity time with the current time.
            custBLL.UpdateActiveDT(System.DateTime.Now,model.SL_CUST_KEY);
            //锁定不创建客户
            btnCustomerSelect.Enabled = false;
            txtCustName.ReadOnly = true;
        }
        catch (Exception Er)
        {
            // Any failure outside the inner add and update blocks is logged, and the message label
            // is hidden instead of showing a result.
            this.WriteExceptionLog(Er);
            MessageInfo.Visible = false;
        }
    }
    /// <summary>
    /// Session建议single依然的值切换并赋值
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    protected void ibtnOpporNew_Click(object sender, ImageClickEventArgs e)
    {
        // The opportunity dialog leaves the new key in Session "TempChanceKey". The list is
        // rebound only if that key appears among the current customer's and salesman's
        // opportunities.
        if (Session["TempChanceKey"] != null)
        {
            string chanceNewKey = Session["TempChanceKey"].ToString();
            OpportunityBL TrackContactBLL = new OpportunityBL();
            DataTable dtOppor = TrackContactBLL.GetOpperBySales(CID.Value, ddlSales.SelectedValue);
            if (dtOppor != null && dtOppor.Rows.Count > 0)
            {
                // Because Model is null on postback, the new opportunity must have status 0 to
                // survive ddlOpporBind and be selected here.
                if (dtOppor.Select("SRF_KEY='" + chanceNewKey + "'").Length > 0)
                {
                    ddlOpporBind(dtOppor, "");
                    ListItem item = ddlOppor.Items.FindByValue(chanceNewKey);
                    if (item != null)
                    {
                        item.Selected = true;
                    }
                }
            }
            // The session key is removed whether or not it matched, so each dialog result is used
            // at most once.
            Session.Remove("TempChanceKey");
        }
    }
    /// <summary>
    /// 客户改变时其余种公共内容的赋值
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    protected void btnCustomerSelect_Click(object sender, ImageClickEventArgs e)
    {
        // The customer dialog leaves a Cust object in Session "SearchCust". It is copied into the
        // form and then removed so a later click cannot reuse it.
        if (Session["SearchCust"] != null)
        {
            Cust cust = (Cust)Session["SearchCust"];
            txtCustName.Text = cust.CUS_NM_LINE;
            CID.Value = cust.CUST_KEY;
            Session.Remove("SearchCust");
            //放入责任AE和可以联络人
            UIHelper.BindSalesToDdl(ddlSales, CID.Value);
            ListItem currItem = ddlSales.Items.FindByValue(UserInfo.EMP_EMP_NO);
            if(currItem!=null)
            {
                currItem.Selected = true;
            }
            ChangeSales();
            string strccmname = "";
            // getrelation fills strccmname through ref. The visitor box is overwritten only when a
            // contact name came back.
            TrackContact.getrelation(CID.Value.Trim(), ref strccmname);
            if (strccmname != "")
            {
                this.txtVisitor.Text = strccmname;
            }
        }
        else
        {
            // With no dialog result, the salesman and opportunity lists are still rebuilt for
            // whatever key CID already holds.
            if (CID.Value != "")
            {
                UIHelper.BindSalesToDdl(ddlSales, CID.Value);
                ListItem currItem = ddlSales.Items.FindByValue(UserInfo.EMP_EMP_NO);
                if (currItem != null)
                {
                    currItem.Selected = true;
                }
                ChangeSales();
            }
            
        }
    }
    /// <summary>
    /// Reloads ddlOppor for the current customer and salesman only when both keys are non-empty.
    /// Otherwise the list is left as it was.
    /// </summary>
    private void ChangeSales() {
        string custKey = CID.Value;
        string salesKey = ddlSales.SelectedValue;
        if (!string.IsNullOrEmpty(custKey) && !string.IsNullOrEmpty(salesKey))
        {
            OpportunityBL opprBll = new OpportunityBL();
            DataTable dt = opprBll.GetOpperBySales(custKey, salesKey);
            ddlOpporBind(dt, "");
        }
        ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + CID.Value + "&saleskey=" + ddlOppor.SelectedValue, 630, 390, true);
    }
    /// <summary>
    /// 根据当前销售改变其携带的建议单信息
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    protected void ddlSales_SelectedIndexChanged(object sender, EventArgs e)
    {
        ChangeSales();
    }
    /// <summary>
    /// 新增编辑按钮的实现
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        // Re-enables the form for editing but then disables txtOppor and ddlOppor, so the linked
        // opportunity cannot be changed in edit mode. The customer picker is re-armed through
        // initcontrols.
        UIHelper.ChangeControlsEnable(this, true);
        btnCustomerSelect.Enabled = true;
        initcontrols();
        btnSave.Visible = true;
        btnSave.Enabled = true;
        btnnewprice.Enabled = false;
        btnnewprice.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.QuotationToPriceHistory, ConstantEnum.Operate.CreateNew);
        btnClose.Visible = true;
        CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        this.txtActionDate.Enabled = true;
        this.txtVisitDate.Enabled = true;
        // btnnewprice may stay visible but is disabled until the edit is saved.
        txtOppor.Enabled = false;
        ddlOppor.Enabled = false;
        ddlSales.Visible = true;
        txtSalesman.Visible = false;
        topEditDiv.Visible = false;
        MessageInfo.Text = "";
    }
    /// <summary>
    /// 判断记录是否是可编辑的
    /// </summary>
    /// <param name="key">记录编号</param>
    /// <returns>返回是否可编辑(可编辑为true,不可编辑为false)</returns>
    protected bool IsEnableEdit(string key)
    {
        bool isenable = false;
        // EditEnableTrackContact is queried with the record key and the current employee. A null
        // table yields false. Otherwise the record is editable only when the first row's
        // SRF_STATUS is "0".
        DataTable dt = TrackContact.EditEnableTrackContact(key, this.UserInfo.EMP_EMP_NO);
        if (dt != null)
        {
            //目前仅判断状态是否非新建
            isenable = dt.Rows[0]["SRF_STATUS"].ToString() == "0";
        }
        return isenable;
    }
}
