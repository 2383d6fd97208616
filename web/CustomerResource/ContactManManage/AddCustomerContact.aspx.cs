/*
 * Code-behind for a page that creates, edits or shows one customer contact, together with its
 * hobbies. On first load it reads mode, customer key and contact id from the query string into
 * view state. It binds the code lists and hobby lists, then either fills the form from the stored
 * record or generates a new contact key. ChangePageSatatus runs on every request and sets which
 * controls are usable from ActionMode and the user's change right. Saving copies the form into a
 * fresh CUST_CONTACTMAN row, gathers ticked hobbies, adds or updates the contact and then touches
 * the customer's active date.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Common;

public partial class CustomerRelation_AddCustomerContact : PageBase
{
    /// <summary>
    /// Customer key kept in view state so it survives postbacks; an absent entry reads as an empty
    /// string, never null.
    /// </summary>
    public string CustId
    {
        get
        {
            return ViewState["CustId"] != null ? ViewState["CustId"].ToString() : String.Empty;
        }
        set
        {
            ViewState["CustId"] = value;
        }
    }
    /// <summary>
    /// Page mode ("New", "Edit" or "Show" once Page_Load has normalised it), kept in view state so
    /// ChangePageSatatus and btnSave_Click see the same mode on later postbacks.
    /// </summary>
    public string ActionMode
    {
        get
        {
            return ViewState["ActionMode"] != null ? ViewState["ActionMode"].ToString() : String.Empty;
        }
        set
        {
            ViewState["ActionMode"] = value;
        }
    }
    /// <summary>
    /// Contact id, stored under the view-state key "LinkMan"; empty in new mode, which is what
    /// Page_Load tests to choose between showing an existing record and creating one.
    /// </summary>
    public string LinkManId
    {
        get
        {
            return ViewState["LinkMan"] != null ? ViewState["LinkMan"].ToString() : String.Empty;
        }
        set
        {
            ViewState["LinkMan"] = value;
        }
    }
    
    #region 事件过程

    protected void Page_Load(object sender, EventArgs e)
    {
        // Makes the response expire at once, so the browser fetches a fresh copy instead of
        // reusing a cached form.
        Response.Expires = -1;
        this.form1.Focus();   //光标自动定位
        if (!IsPostBack)
        {
            AuthorizationReview(Lorrolio.CRMS.Common.Function.ContactManMaintain);

            // Without the change right the save button is disabled here, and ChangePageSatatus
            // below keeps it disabled in new and edit mode.
            if (!Authorization.Validate(User_ID, Function.ContactManMaintain, Operate.Change))
            {
                this.btnSave.Enabled = false;
            }
            // Lists are bound before ShowOriginalInfo runs, because that method selects items by
            // value and needs the items to exist.
            Initialize();
            InitializeProperty();
            // Show and edit both need a non-empty Lid; any other mode, or a missing Lid, falls
            // through to new mode, e.g. mode=edit with no Lid creates a new contact.
            if (!(String.IsNullOrEmpty(this.LinkManId)) && ActionMode.Equals("show", StringComparison.CurrentCultureIgnoreCase))
            {
                ShowOriginalInfo(this.LinkManId);
                this.Title = "浏览联系人信息";
                this.ActionMode = "Show";
            }
            else if (!(String.IsNullOrEmpty(this.LinkManId)) && ActionMode.Equals("edit", StringComparison.CurrentCultureIgnoreCase))
            {
                ShowOriginalInfo(this.LinkManId);
                this.Title = "编辑联系人";
                this.ActionMode = "Edit";
            }
            else
            {
                this.ActionMode = "New";
                // New mode gets a generated contact key up front; the customer box shows the line
                // name for the CustKey from the query string.
                this.txtContactKey.Text = IDGenerator.GetID(Lorrolio.CRMS.Entities.ConstantEnum.AutoIDType.CustContactMan);
                this.txtCustId.Text = getCustLine(CustId);
            }
            // On a first request view state is empty, so the count starts at 1 and the return
            // button steps back one history entry.
            if (ViewState["PostCount"] == null)
            {
                ViewState["PostCount"] = 1;
            }
            else
            {
                ViewState["PostCount"] = Convert.ToInt32(ViewState["PostCount"]) + 1;
            }
            // Replaces the confirm handler that Initialize attached to btnReturn earlier in this
            // same load.
            btnReturn.Attributes["onclick"] = string.Format("javascript:history.go(-{0})", Convert.ToInt32(ViewState["PostCount"]));
            btnReturn.Style["cursor"] = "hand";

            // The comments control is given the contact id, which is empty in new mode.
            this.ContactManComments1.LinkManId = this.LinkManId;
            //eiInfo
            eiInfo.CreateBy = "CCM_CREATE_BY";
            eiInfo.CreateDate = "CCM_CREATE_DT";
            eiInfo.EditBy = "CCM_LST_MAINT_BY";
            eiInfo.EditDate = "CCM_LST_MAINT_DT";
            eiInfo.NoField = "CCM_KEY";
            eiInfo.NoFieldValue = this.LinkManId;
            eiInfo.TableName = "CUST_CONTACTMAN";
            eiInfo.RowType = RowType.Variable;
            eiInfo.LabelStyle = "width:80px;text-align: left;";
        }

        // Runs on postbacks too, so control states are reapplied from the stored ActionMode after
        // every click.
        ChangePageSatatus(this.ActionMode);
    }
    /// <summary>
    /// 根据界面状态控制CONTROL
    /// </summary>
    /// <param name="status"></param>
    private void ChangePageSatatus(string status)
    {
        // Switches on the ActionMode property rather than the parameter; lower-casing and trimming
        // let "Edit" or " new" match, and an unknown mode matches no case and leaves every control
        // as it is.
        switch (ActionMode.ToLower().Trim())
        {
            case "new":
            case "edit":
                // 保存按扭与返回按扭可用，保存后成为可用
                btnSave.Visible = true;
                btnReturn.Visible = true;
                SetControlsEnable(true);
                // In new or edit mode, saving still depends on the change right checked earlier in
                // Page_Load.
                this.btnSave.Enabled = Authorization.Validate(User_ID, Function.ContactManMaintain, Operate.Change);
                this.btnReturn.Enabled = true;
                // The customer box stays disabled in every mode, because the customer is fixed by
                // CustId rather than typed in.
                txtCustId.Enabled = false;
                this.ContactManComments1.Enabled = true;
                this.cbxSMSService.Enabled = true;
                this.txtBirthday.Enabled = true;
                break;
            case "show":
                // 保存按扭不可用，保存后成为可用
                btnSave.Visible = false;
                btnReturn.Visible = true;
                SetControlsEnable(false);
                this.btnReturn.Enabled = true;
                txtCustId.Enabled = false;
                this.ContactManComments1.Enabled = false;
                this.cbxSMSService.Enabled = false;
                this.txtBirthday.Enabled = false;
                break;
        }
    }

    protected void InitializeProperty()
    {
        this.ActionMode = Request.QueryString["mode"];
        this.CustId = Request.QueryString["CustKey"];
        this.LinkManId = Request.QueryString["Lid"];
    }

    /// <summary>
    /// Disable control
    /// </summary>
    /// <param name="isEnalbe"></param>
    protected void SetControlsEnable(bool isEnalbe)
    {
        // Only direct children of pnlControls are visited, so controls nested inside other
        // containers keep their state.
        foreach (Control c in this.pnlControls.Controls)
        {
            if (c is TextBox)
            { (c as TextBox).Enabled = isEnalbe; }
            else if (c is DropDownList)
            { (c as DropDownList).Enabled = isEnalbe; }
            else if (c is RadioButton)
            { (c as RadioButton).Enabled = isEnalbe; }
            else if (c is Button)
            { (c as Button).Enabled = isEnalbe; }
            else if (c is CheckBox)
            { (c as CheckBox).Enabled = isEnalbe; }
            else if (c is CheckBoxList)
            { (c as CheckBoxList).Enabled = isEnalbe; }
            else if (c is RadioButtonList)
            { (c as RadioButtonList).Enabled = isEnalbe; }
            else if (c is HtmlButton)
            {(c as HtmlButton).Disabled= !isEnalbe; }
        }
    }
    /// <summary>
    /// 编辑联系人时将联系人原始信息填写到窗口
    /// </summary>
    /// <param name="contactKey"></param>
    protected void ShowOriginalInfo(string contactKey)
    {
        LinkMan lmBLL = new LinkMan();
        // Expects the returned data to hold a CUST_CONTACTMAN table with at least one row, since
        // Rows[0] is read without a check.
        LinkManData ds = lmBLL.GetModel(contactKey);
        this.txtContactKey.ReadOnly = true;
        DataRow dr = ds.Tables["CUST_CONTACTMAN"].Rows[0];
        this.txtContactKey.Text = Convert.ToString(dr["CCM_KEY"]);
        this.txtName.Text = Convert.ToString(dr["CCM_NAME"]);
        // An empty nickname shows a placeholder text only when browsing, where nothing is saved.
        this.txtNickName.Text = (Convert.ToString(dr["CCM_NICKNAME"]) == "" && ActionMode.Equals("show", StringComparison.CurrentCultureIgnoreCase)) ? "暂无昵称" : Convert.ToString(dr["CCM_NICKNAME"]);

        // Clearing the selection first keeps only one item selected; a DropDownList with several
        // selected items fails when it renders.
        this.drpDecisionLevel.SelectedIndex = -1;
        ListItem li = drpDecisionLevel.Items.FindByValue(Convert.ToString(dr["CCM_LEVEL"]));
        if (li != null)
        {
            li.Selected = true;
        }
        this.txtCompanyPhone.Text = Convert.ToString(dr["CCM_TEL"]);
        this.txtPhoneAreaId.Text = dr["CCM_PHONE_AREA"].ToString();
        this.txtPhoneExt.Text = dr["CCM_PHONE_EXT"].ToString();
        // A database null turns into an empty string through ToString, so a null SMS flag leaves
        // the box unchecked; otherwise only a stored 1 checks it.
        if (dr["CCM_SMSSERVICE"].ToString() != "")
        {
            this.cbxSMSService.Checked = (Convert.ToByte(dr["CCM_SMSSERVICE"]) == 1) ? true : false;
        }
        else
        {
            this.cbxSMSService.Checked = false;
        }
        // A null or non-date birthday makes the conversion throw; the error is swallowed and the
        // box keeps its previous text.
        try
        {
            txtBirthday.Text = Convert.ToDateTime(dr["CCM_DOB"]).ToShortDateString();
        }
        catch { }
        this.txtEmail.Text = Convert.ToString(dr["CCM_EMAIL"]);
        this.txtHomepage.Text = Convert.ToString(dr["CCM_HOMEPAGE"]);
        this.txtQQ.Text = Convert.ToString(dr["CCM_QQ"]);
        this.txtMSN.Text = Convert.ToString(dr["CCM_MSN"]);
        this.drpDegree.SelectedValue = Convert.ToString(dr["CCM_STUDENT_CD"]);
        this.drpMarried.SelectedIndex = -1;
        li = drpMarried.Items.FindByValue(Convert.ToString(dr["CCM_MARIT_STAT_CD"]));
        if (li != null)
        {
            li.Selected = true;
        }
        this.drpHealthState.SelectedIndex = -1;
        li = drpHealthState.Items.FindByValue(Convert.ToString(dr["CCM_HEALTH_CD"]));
        if (li != null)
        {
            li.Selected = true;
        }
        this.txtHealthDesc.Text = Convert.ToString(dr["CCM_DEFORMITY"]);
        this.txtRemark.Text = Convert.ToString(dr["CCM_REMARK"]);
        this.txtOccup.Text = Convert.ToString(dr["CCM_OCCUP"]);
        this.txtAddr.Text = Convert.ToString(dr["CCM_NATIVE_PLACE"]);

        this.chkMasterLink.Checked = (Convert.ToInt32(dr["CCM_CHIEFLY_FG"]) == 1) ? true : false;
        // The label reads "主联系人" only when the chief flag is 1, matching the checkbox above.
        this.labMainLinkMan.Text = (Convert.ToInt32(dr["CCM_CHIEFLY_FG"]) == 1) ? "主联系人" : "";
        this.rblSex.SelectedIndex = -1;
        li = this.rblSex.Items.FindByValue(Convert.ToString(dr["CCM_SEX_CD"]));
        if (li != null)
        {
            li.Selected = true;
        }
        this.txtCustId.Text = getCustLine(dr["CCM_CUST_KEY"].ToString());

        // Stored hobby numbers (CCM_HBY_BO) are matched against the HBY_NO values bound into the
        // five hobby lists.
        DataTable dt = lmBLL.GetLinkManHobbyByKey(this.txtContactKey.Text);

        // Each hobby row is tested against all five lists, because a row does not say which
        // category it belongs to.
        foreach (DataRow tmpRow in dt.Rows)
        {
            SelectValueToChkLst(clstLife, tmpRow["CCM_HBY_BO"].ToString());
            SelectValueToChkLst(clstCulture, tmpRow["CCM_HBY_BO"].ToString());
            SelectValueToChkLst(clstRelax, tmpRow["CCM_HBY_BO"].ToString());
            SelectValueToChkLst(clstSport, tmpRow["CCM_HBY_BO"].ToString());
            SelectValueToChkLst(clstLoveOther, tmpRow["CCM_HBY_BO"].ToString());
        }
        // CustId is reset from the record, so a later save and the active-date update use the
        // contact's own customer rather than the query string.
        this.CustId = Convert.ToString(dr["CCM_CUST_KEY"]);
        // The creation date is kept in this label so GetUserInput can write it back unchanged when
        // saving an edit.
        labCreateDate.Text = Convert.ToString(dr["CCM_CREATE_DT"]);
    }

    private void SelectValueToChkLst(CheckBoxList chkLst,string value)
    {
        // Every item with a matching value is selected; items that do not match are left as they
        // are, so earlier selections remain.
        foreach (ListItem item in chkLst.Items)
        {
            if (item.Value == value)
            {
                item.Selected = true;
            }
        }
    }

    /// <summary>
    /// 初始化控件
    /// </summary>
    protected void Initialize()
    {
        // Each dropdown takes its text and value from code descriptions filtered by a code type
        // and the current language.
        Lorrolio.CRMS.BLL.SystemSetting.CodeDescription cdBLL = new CodeDescription();
        this.drpDecisionLevel.DataTextField = "CDE_CODE_DESCR";
        this.drpDecisionLevel.DataValueField = "CDE_CODE";
        this.drpDecisionLevel.DataSource = cdBLL.GetCodeDescrByTypeID("CCM_LEVEL", MutiLanguageHelper.GetCurrentLangID());
        this.drpDecisionLevel.DataBind();

        this.drpMarried.DataTextField = "CDE_CODE_DESCR";
        this.drpMarried.DataValueField = "CDE_CODE";
        this.drpMarried.DataSource = cdBLL.GetCodeDescrByTypeID("PER_MARIT_STAT_CD", MutiLanguageHelper.GetCurrentLangID());
        this.drpMarried.DataBind();

        this.drpHealthState.DataTextField = "CDE_CODE_DESCR";
        this.drpHealthState.DataValueField = "CDE_CODE";
        this.drpHealthState.DataSource = cdBLL.GetCodeDescrByTypeID("CCM_HEALTH_CD", MutiLanguageHelper.GetCurrentLangID());
        this.drpHealthState.DataBind();

        this.drpDegree.DataTextField = "CDE_CODE_DESCR";
        this.drpDegree.DataValueField = "CDE_CODE";
        this.drpDegree.DataSource = cdBLL.GetCodeDescrByTypeID("PER_EDUC_LEVEL_CD", MutiLanguageHelper.GetCurrentLangID());
        this.drpDegree.DataBind();

        // 绑定兴趣列表
        BindInterest(clstLife, 1);
        BindInterest(clstCulture, 2);
        BindInterest(clstRelax, 3);
        BindInterest(clstSport, 4);
        BindInterest(clstLoveOther, 5);

        btnReturn.Attributes["onclick"] = string.Format("javascript:return(confirm('这将清除您输入的数据，是否确定？'))");
        // When the health state changes, the browser calls SetHealthDescrState with the client ids
        // of the dropdown and of the description box.
        drpHealthState.Attributes["onchange"] = string.Format("SetHealthDescrState('{0}','{1}')", drpHealthState.ClientID, txtHealthDesc.ClientID);
    }
    /// <summary>
    /// 恢复界面为无数据时状态
    /// </summary>
    protected void RestoreGuiData()
    {
        txtContactKey.Text = string.Empty;
        txtName.Text = string.Empty;
        txtNickName.Text = string.Empty;
        // Setting index 0 requires each list to have at least one item. Phone area, extension,
        // birthday, remark, occupation, address, sex, chief flag and hobby lists are not reset
        // here.
        drpDecisionLevel.SelectedIndex = 0;
        txtCompanyPhone.Text = string.Empty;
        txtEmail.Text = string.Empty;
        txtHomepage.Text = string.Empty;
        txtQQ.Text = string.Empty;
        txtMSN.Text = string.Empty;
        drpMarried.SelectedIndex = 0;
        drpDegree.SelectedIndex = 0;
        drpHealthState.SelectedIndex = 0;
        txtHealthDesc.Text = string.Empty;
        this.cbxSMSService.Checked = false;
    }
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        LinkMan lmBLL = new LinkMan();
        LinkManData ds = new LinkManData();
        // NewRow gives a row with the table's schema; GetUserInput fills it from the form.
        DataRow row = ds.Tables["CUST_CONTACTMAN"].NewRow();
        GetUserInput(row);
        // Keys are the ticked hobby numbers and each value is the contact key; a Hashtable rejects
        // a key that is added twice.
        Hashtable htHobbys = new Hashtable();
        int count = 0;
        foreach (ListItem item in clstLife.Items)
        {
            if (item.Selected)
            {
                htHobbys.Add(item.Value, txtContactKey.Text);
            }
        }
        foreach (ListItem item in clstCulture.Items)
        {
            if (item.Selected)
            {
                htHobbys.Add(item.Value, txtContactKey.Text);
            }
        }
        foreach (ListItem item in clstRelax.Items)
        {
            if (item.Selected)
            {
                htHobbys.Add(item.Value, txtContactKey.Text);
            }
        }
        foreach (ListItem item in clstSport.Items)
        {
            if (item.Selected)
            {
                htHobbys.Add(item.Value, txtContactKey.Text);
            }
        }
        foreach (ListItem item in clstLoveOther.Items)
        {
            if (item.Selected)
            {
                htHobbys.Add(item.Value, txtContactKey.Text);
            }
        }
        // Clearing first makes the table hold exactly the one row built from the form.
        ds.Tables["CUST_CONTACTMAN"].Rows.Clear();
        ds.Tables["CUST_CONTACTMAN"].Rows.Add(row);
        {
            Lorrolio.CRMS.BLL.Customer cust = new Lorrolio.CRMS.BLL.Customer();
            if (ActionMode.Equals("New", StringComparison.CurrentCultureIgnoreCase))
            {
                // The duplicate message appears only when the key already exists and the stored
                // mode text is exactly "Add" (a case-sensitive test), separate from the
                // case-insensitive "New" test above.
                if (lmBLL.Exists(this.txtContactKey.Text.Trim()) && Convert.ToString(ViewState["ActionMode"]) == "Add")
                {
                    DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("INFOR_0005"));
                    return;  //if is new linkman,then check identical value
                }
                if (lmBLL.AddLinkMan(ds, htHobbys, out count))
                {
                    // Only after a successful add is the customer's active date set to now.
                    cust.UpdateCustActiveDate(CustId, DateTime.Now);
                    // Sets window.returnValue to 1 for the window that opened this page, then runs
                    // ConfirmMessage once the page loads.
                    Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script language=\"javascript\" type=\"text/javascript\">window.returnValue = 1;</script>");
                    Page.ClientScript.RegisterStartupScript(typeof(string), "confirm", "<script language=\"javascript\" type=\"text/javascript\">ConfirmMessage()</script>");

                    RestoreGuiData();

                }
                else
                    DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("ERROR_0003"));
                // A fresh key is generated whether the add succeeded or failed, so the next save
                // in this form uses a new key.
                txtContactKey.Text = IDGenerator.GetID(Lorrolio.CRMS.Entities.ConstantEnum.AutoIDType.CustContactMan);
            }
            else
            {
                
                // Edit mode replaces the contact row and its hobby set with what is on the form
                // now.
                if (lmBLL.Update(ds, htHobbys))
                {
                    cust.UpdateCustActiveDate(CustId, DateTime.Now);
                    DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("MODIFY_CONTACT_SUCCESS"));
                    // After a successful update the window closes.
                    Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script language=\"javascript\" type=\"text/javascript\">window.close();</script>");
                }
                else
                    DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("MODIFY_CONTACT_FAILURE"));
            }
        }
    }

    //get control TEXTBOX to datatable row
    private void GetUserInput(DataRow row)
    {
        // The key comes from the text box, which is the generated key in new mode and the stored
        // key in edit mode.
        row["CCM_KEY"] = txtContactKey.Text;
        row["CCM_CUST_KEY"] = CustId;
        row["CCM_NAME"] = txtName.Text;
        row["CCM_NICKNAME"] = txtNickName.Text;
        // An empty selection is stored as a single space rather than an empty string; the marital
        // and health codes follow the same rule.
        row["CCM_LEVEL"] = string.IsNullOrEmpty(drpDecisionLevel.SelectedValue) ? " " : drpDecisionLevel.SelectedValue;
        row["CCM_TEL"] = txtCompanyPhone.Text;
        row["CCM_PHONE_AREA"] = txtPhoneAreaId.Text;
        row["CCM_PHONE_EXT"] = txtPhoneExt.Text;
        row["CCM_EMAIL"] = txtEmail.Text;
        row["CCM_HOMEPAGE"] = txtHomepage.Text;
        row["CCM_QQ"] = txtQQ.Text;
        row["CCM_MSN"] = txtMSN.Text;
        row["CCM_MARIT_STAT_CD"] = string.IsNullOrEmpty(drpMarried.SelectedValue) ? " " : drpMarried.SelectedValue;
        row["CCM_STUDENT_CD"] = drpDegree.SelectedValue;
        row["CCM_HEALTH_CD"] = string.IsNullOrEmpty(drpHealthState.SelectedValue) ? " " : drpHealthState.SelectedValue;
        row["CCM_DEFORMITY"] = this.txtHealthDesc.Text;
        row["CCM_LST_MAINT_DT"] = DateTime.Now;
        row["CCM_LST_MAINT_BY"] = this.UserInfo.EmployeeID;
        // Sex is converted to a short, so a selection with a numeric value is required; an empty
        // value makes the conversion throw.
        row["CCM_SEX_CD"] = Convert.ToInt16(rblSex.SelectedValue);

        row["CCM_REMARK"] = this.txtRemark.Text;
        row["CCM_CHIEFLY_FG"] = chkMasterLink.Checked ? 1 : 0;
        row["CCM_OCCUP"] = this.txtOccup.Text;
        row["CCM_NATIVE_PLACE"] = this.txtAddr.Text;
        row["CCM_SMSSERVICE"] = (cbxSMSService.Checked) ? 1 : 0;
        // If the column rejects the birthday text, for example empty or not a date, the error is
        // swallowed and the column keeps the value NewRow gave it.
        try
        {
            row["CCM_DOB"] = this.txtBirthday.Text;
        }
        catch { }

        // A new contact records who created it and when, and its maintenance columns are cleared;
        // this overrides the maintenance values set above.
        if (ActionMode.ToLower() == "new")
        {
            row["CCM_CREATE_DT"] = DateTime.Now;
            row["CCM_CREATE_BY"] = this.UserInfo.EmployeeID;
            row["CCM_LST_MAINT_DT"] = DBNull.Value;
            row["CCM_LST_MAINT_BY"] = DBNull.Value;
        }
        else
        {
            // Edits write back the creation date that ShowOriginalInfo put in the label.
            row["CCM_CREATE_DT"] = this.labCreateDate.Text;
        }

    }
    /// <summary>
    /// 取消
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // The contact key is saved before RestoreGuiData clears it and put back afterwards, so
        // cancelling keeps the same key.
        string contactKey = txtContactKey.Text;
        RestoreGuiData();
        txtContactKey.Text = contactKey;
    }


    /// <summary>
    /// 绑定兴趣列表
    /// </summary>
    /// <param name="chbLst"></param>
    /// <param name="parentID"></param>
    private void BindInterest(CheckBoxList chbLst, int parentID)
    {
        Lorrolio.CRMS.BLL.Customer custBLL = new Lorrolio.CRMS.BLL.Customer();
        HobbyDefData dtInterest = custBLL.GetInterestByParentID(parentID);
        // The HBY_TEXT column is passed to GetMutillanguageDataTable before binding, and HBY_NO
        // becomes each item's value.
        GetMutillanguageDataTable(dtInterest, "HBY_TEXT");
        chbLst.DataSource = dtInterest;
        chbLst.DataTextField = "HBY_TEXT";
        chbLst.DataValueField = "HBY_NO";
        chbLst.DataBind();
    }

    /// <summary>
    /// 修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        // The mode is stored in view state, so later postbacks keep the page in edit mode.
        this.ActionMode = "Edit";
        ChangePageSatatus(this.ActionMode);
    }



    #endregion

    /// <summary>
    /// 获得客户排他线子客户名
    /// </summary>
    /// <param name="CustKey"></param>
    /// <returns></returns>
    private string getCustLine(string CustKey)
    {
        // Returns the CusNmLine of the customer found by key; it fills the read-only customer box
        // in new and edit mode.
        Lorrolio.CRMS.BLL.Customer customerBLL = new Lorrolio.CRMS.BLL.Customer();
        Lorrolio.CRMS.Entities.CustomerData.CustData custData = new Lorrolio.CRMS.Entities.CustomerData.CustData();
        custData = customerBLL.SearchCustomerByKey(CustKey);
        return custData.CusNmLine;
    }
}
