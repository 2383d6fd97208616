/*
 * Shows, creates or edits one record together with three child lists (contacts in gvLink, products
 * in gvProd and activities in gvPloy), choosing the mode from the "op" query value: "0" is
 * read-only, "1" is new and any other value loads an existing record by "key". The child lists are
 * held in Session under LinkList, ProdList and PloyList. Every Bind method reads Session first and
 * fills it from bl only when it is empty. Add and delete change only those session lists, using a
 * status field where 3 means deleted. Save copies the text boxes and session lists into the model,
 * calls bl.Add or bl.Update, and then clears the session lists.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CRMSetting;

public partial class MarketAnalysis_FellowTraderInfo : PageBase
{
    /// <summary>
    /// Business-layer object used for the record and all three child lists.
    /// </summary>
    FellowTraderBL bl = new FellowTraderBL();
    /// <summary>
    /// Filled by BindData on load and by BindModel on save; ASP.NET builds a new page instance for
    /// each request, so it starts empty on every postback.
    /// </summary>
    FellowTrader model = new FellowTrader();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Makes the response expire at once, so the browser requests the page again rather than
        // showing a cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            // Clears lists left by a record opened earlier in the same session; otherwise the Bind
            // methods would show that record's children, because they read Session before the
            // database.
            Session.Remove("LinkList");
            Session.Remove("ProdList");
            Session.Remove("PloyList");

            this.AuthorizationReview(ConstantEnum.UserControl.MARKET_RIVALINFO_VIEW);                       
            // A fresh load must allow saving again; btnSave_Click refuses to run once this flag is
            // "1".
            ViewState.Remove("hasSave"); 
            
            // With no query string the page stops after the permission check, with no labels, mode
            // setup or data.
            if (Request.QueryString.Count == 0)
            {
                return;
            }

            this.InitMutilLanguage();

            string OptType = Request.QueryString["op"];
            string key = "";
           
            InitControl(OptType);

            // Both view ("0") and edit modes load the stored record. The edit link reopens this
            // page with op=2 and the same key.
            if (OptType != "1")
            {
                key = Request.QueryString["key"];
                this.BindData(key);                
                this.btnEdit.NavigateUrl = "~/MarketAnalysis/FellowTraderInfo.aspx?op=2&key=" + key;
                
            }
            if (OptType == "0")
            {
                // In view mode the top edit area is shown only if the user passes the DELETE
                // operation check for this control.
                topEditDiv.Visible = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.MARKET_RIVALINFO_VIEW, ConstantEnum.Operate.DELETE);
            }

            // Client-side confirmation before each delete postback; the grid id tells ShowConfirm
            // which checkboxes to inspect.
            btnDelLink.Attributes.Add("onclick", "return ShowConfirm('gvLink','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')");
            btnDelProd.Attributes.Add("onclick", "return ShowConfirm('gvProd','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')");
            btnDelPloy.Attributes.Add("onclick", "return ShowConfirm('gvPloy','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')");
            // Add buttons open the child pages in modal dialogs with op=1; width and height are
            // given for each dialog.
            ShowModalDialog2(this.btnAddLink, "MarketAnalysis_Contact", "MarketAnalysis/FellowTraderLink.aspx?op=1", 330, 240, true);
            ShowModalDialog2(this.btnAddProd, "MarketAnalysis_ProductInfo", "MarketAnalysis/FellowTraderProd.aspx?op=1", 560, 435, true);
            ShowModalDialog2(this.btnAddPloy, "MarketAnalysis_PloyInfo", "MarketAnalysis/FellowTraderPloy.aspx?op=1", 560, 370, true);
        }
    }

    private void InitMutilLanguage()
    {
        // Columns are addressed by index, so these must match the column order in the markup.
        // Columns 0 and 1 of each grid are not relabelled here; InitControl hides them in view
        // mode.
        gvLink.Columns[2].HeaderText = GetMutillanguage("MarketAnalysis_ContactContent");
        gvLink.Columns[3].HeaderText = GetMutillanguage("MarketAnalysis_ContactMethod");

        gvProd.Columns[2].HeaderText = GetMutillanguage("MarketAnalysis_ProductName");
        gvProd.Columns[3].HeaderText = GetMutillanguage("MarketAnalysis_Class");
        gvProd.Columns[4].HeaderText = GetMutillanguage("MarketAnalysis_Model");
        gvProd.Columns[5].HeaderText = GetMutillanguage("SystemSetting_Pkg");
        gvProd.Columns[6].HeaderText = GetMutillanguage("MarketAnalysis_Price");
        gvProd.Columns[7].HeaderText = GetMutillanguage("MarketAnalysis_IsMainProd");
        // The price column also gets currency formatting, besides its header.
        FormatManager.SetBoundFieldDataFormatString_Currency(gvProd.Columns[6]);


        gvPloy.Columns[2].HeaderText = GetMutillanguage("MarketAnalysis_PloyTitle");
        gvPloy.Columns[3].HeaderText = GetMutillanguage("MarketAnalysis_HoldDate");
        gvPloy.Columns[4].HeaderText = GetMutillanguage("MarketAnalysis_HoldPlace");
        gvPloy.Columns[5].HeaderText = GetMutillanguage("MarketAnalysis_Principal");
        gvPloy.Columns[6].HeaderText = GetMutillanguage("MarketAnalysis_PloyType");
        gvPloy.Columns[7].HeaderText = GetMutillanguage("MarketAnalysis_PloyContent");
        gvPloy.Columns[8].HeaderText = GetMutillanguage("MarketAnalysis_PloyEffect");


    }

    /// <summary>
    /// 根据操作类型初始化相关控件
    /// </summary>
    /// <param name="op"></param>
    private void InitControl(string op)
    {
        // Kept in a hidden field because Page_Load reads "op" only on the first load;
        // btnSave_Click reads the mode from here on postback.
        hfOptype.Value = op;
        if (op == "0")//查看模式
        {
            // Read-only mode disables every control, hides the add/delete button cells and the
            // first two columns of each grid, hides Save, and enables Close again after the bulk
            // disable.
            UIHelper.ChangeControlsEnable(this, false);            
            this.tdBtnLink.Visible = false;
            this.gvLink.Columns[0].Visible = false;
            this.gvLink.Columns[1].Visible = false;
            
            this.tdBtnProd.Visible = false;
            this.gvProd.Columns[0].Visible = false;
            this.gvProd.Columns[1].Visible = false;

            this.tdBtnPloy.Visible = false;
            this.gvPloy.Columns[0].Visible = false;
            this.gvPloy.Columns[1].Visible = false;
            this.btnSave.Visible = false;
            this.btnClose.Enabled = true;
            CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
        }
        else
        {
            // Outside view mode, Close asks for cancel confirmation.
            CloseConfirm(this.btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            if (op == "1")
            {
                // Placeholder text only; the real number is assigned by IDGenerator when a new
                // record is saved.
                this.txtNo.Text = GetMutillanguage("COMMON_Message_AutoNumber");                
            }
        }
    }

    /// <summary>
    /// 根据key绑定数据
    /// </summary>
    /// <param name="key"></param>
    private void BindData(string key)
    {

        // A null result means the record no longer exists; the user is told and the window closes.
        model = bl.GetModel(key);
        if (model != null)
        {
            txtNo.Text = model.RIVA_NO;
            // hfKey must be set before the child lists are bound, because each Bind method uses
            // hfKey.Value to load from bl when Session is empty.
            this.hfKey.Value = model.RIVA_NO;
            txtName.Text = model.RIVA_NAME;
            txtArea.Text = model.RIVA_MARK_AREA;
            txtLeader.Text = model.RIVA_PRINCIPAL;
            txtOrientedTrade.Text = model.RIVA_INDUSTRY;
            this.txtIntro.Text = model.RIVA_INTRO;

            this.BindLink();
            this.BindProd();
            this.BindPloy();
            
        }
        else
        {
            this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            //窗口关闭
            this.ExecuteClientFunction("CloseWindow()");
        }
    }

    private void BindLink()
    {
        List<FellowTraderLink> list = new List<FellowTraderLink>();

        List<FellowTraderLink> listNew = new List<FellowTraderLink>();

        // Session takes precedence, so unsaved adds and deletes made during this edit survive each
        // rebind.
        if (Session["LinkList"] != null)
        {
            list = Session["LinkList"] as List<FellowTraderLink>;
        }
        else
        {
            list = bl.GetLinkList(hfKey.Value);
            // An empty result is not cached, so the next call queries bl again.
            if (list.Count > 0)
            {
                Session["LinkList"] = list;
            }
        }

        if (list.Count > 0)
        {
            foreach (FellowTraderLink model in list)
            {
                // Status 3 rows stay in the session list, so BindModel still sends them on save,
                // but they are hidden from the grid. For example, statuses [1, 3, 2] show two
                // rows.
                if (model.RIVL_STATUS != 3)
                {
                    listNew.Add(model);
                }

            }
        }

        this.gvLink.DataSource = listNew;
        this.gvLink.DataBind();

        // Delete button state comes from UIHelper, given this grid and the id of its row checkbox.
        this.btnDelLink.Enabled = UIHelper.CtrlDeleteBtnEnable(this.gvLink, "chkSelect");    
    }

    private void BindProd()
    {
        List<FellowTraderProd> list = new List<FellowTraderProd>();

        List<FellowTraderProd> listNew = new List<FellowTraderProd>();

        // Same Session-then-bl loading and caching rule as BindLink, for products.
        if (Session["ProdList"] != null)
        {
            list = Session["ProdList"] as List<FellowTraderProd>;
        }
        else
        {
            list = bl.GetProdList(hfKey.Value);
            if (list.Count > 0)
            {
                Session["ProdList"] = list;
            }
        }

        if (list.Count > 0)
        {
            foreach (FellowTraderProd model in list)
            {
                // Rows with status 3 are hidden but kept for the save.
                if (model.RIVP_STATUS != 3)
                {
                    listNew.Add(model);
                }

            }
        }

        this.gvProd.DataSource = listNew;
        this.gvProd.DataBind();

        this.btnDelProd.Enabled = UIHelper.CtrlDeleteBtnEnable(this.gvProd, "chkSelect");          
    }

    private void BindPloy()
    {
        List<FellowTraderPloy> list = new List<FellowTraderPloy>();

        List<FellowTraderPloy> listNew = new List<FellowTraderPloy>();

        // Same Session-then-bl loading and caching rule as BindLink, for activities.
        if (Session["PloyList"] != null)
        {
            list = Session["PloyList"] as List<FellowTraderPloy>;
        }
        else
        {
            list = bl.GetPloyList(hfKey.Value);
            if (list.Count > 0)
            {
                Session["PloyList"] = list;
            }
        }
        if (list.Count > 0)
        {
            foreach (FellowTraderPloy model in list)
            {
                // Rows with status 3 are hidden but kept for the save.
                if (model.RIVY_STATUS != 3)
                {
                    listNew.Add(model);
                }

            }
        }

        this.gvPloy.DataSource = listNew;
        this.gvPloy.DataBind();

        this.btnDelPloy.Enabled = UIHelper.CtrlDeleteBtnEnable(this.gvPloy, "chkSelect");          
    }


    //绑定实体类
    private void BindModel()
    {
     

        // hfKey holds the loaded number when editing, or the newly generated one when adding, so
        // btnSave_Click must set it before calling this method.
        model.RIVA_NO = hfKey.Value;
        model.RIVA_NAME = txtName.Text.Trim();
        model.RIVA_NO = hfKey.Value;
        model.RIVA_MARK_AREA = txtArea.Text.Trim();
        model.RIVA_PRINCIPAL = txtLeader.Text.Trim();
        model.RIVA_INDUSTRY = txtOrientedTrade.Text.Trim();
        model.RIVA_INTRO = txtIntro.Text.Trim();
        // Both the creator and the last maintainer are set to the current employee number, whether
        // adding or updating.
        model.RIVA_CREATE_BY = base.UserInfo.EMP_EMP_NO;
        model.RIVA_LST_MAINT_BY = base.UserInfo.EMP_EMP_NO;          


        // Child lists are taken only from Session. If Session holds nothing, or every item has
        // status 0, RIVA_LINK is not assigned at all. For example, statuses [0, 1, 3] give a list
        // of the items with 1 and 3.
        if (Session["LinkList"] != null)
        {
            List<FellowTraderLink> list = Session["LinkList"] as List<FellowTraderLink>;
            List<FellowTraderLink> listNew = new List<FellowTraderLink>();
            if (list.Count > 0)
            {
                foreach (FellowTraderLink fl in list)
                {
                    if (fl.RIVL_STATUS != 0)//状态为 新增 的不保存到实体中
                    {
                        listNew.Add(fl);
                    }

                }
            }

            if (listNew.Count > 0)
            {
                model.RIVA_LINK = listNew;
            }

        }

        // Same status-0 filter for products; RIVA_PROD is left unassigned when nothing remains.
        if (Session["ProdList"] != null)
        {
            List<FellowTraderProd> list = Session["ProdList"] as List<FellowTraderProd>;
            List<FellowTraderProd> listNew = new List<FellowTraderProd>();
            if (list.Count > 0)
            {
                foreach (FellowTraderProd fl in list)
                {
                    if (fl.RIVP_STATUS != 0)//状态为 新增 的不保存到实体中
                    {
                        listNew.Add(fl);
                    }

                }
            }

            if (listNew.Count > 0)
            {
                model.RIVA_PROD = listNew;
            }

        }

        // Same status-0 filter for activities; RIVA_PLOY is left unassigned when nothing remains.
        if (Session["PloyList"] != null)
        {
            List<FellowTraderPloy> list = Session["PloyList"] as List<FellowTraderPloy>;
            List<FellowTraderPloy> listNew = new List<FellowTraderPloy>();
            if (list.Count > 0)
            {
                foreach (FellowTraderPloy fl in list)
                {
                    if (fl.RIVY_STATUS != 0)//状态为 新增 的不保存到实体中
                    {
                        listNew.Add(fl);
                    }

                }
            }

            if (listNew.Count > 0)
            {
                model.RIVA_PLOY = listNew;
            }

        }
    }


    protected void btnSave_Click(object sender, EventArgs e)
    {
        // A blank name marks the Req2 validator invalid so its message shows, and nothing is
        // saved.
        if (string.IsNullOrEmpty(txtName.Text.Trim()))
        {
            Req2.IsValid = false;
            return;
        }

        // ViewState survives postbacks of this page, so after a successful add a second click
        // returns without inserting again.
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
        {
            return;
        }

        lblMsg.Text = "";

        string optype = hfOptype.Value;

        if (optype == "1")
        {
            // The new number must exist before BindModel copies hfKey.Value into RIVA_NO.
            hfKey.Value = IDGenerator.GetID(ConstantEnum.AutoIDType.RIVA);
        }
        BindModel();
        if (optype == "1")
        {
            if (bl.Add(model))
            {
                // Clearing the session lists after a successful save stops a later page load from
                // reusing them.
                Session.Remove("LinkList");
                Session.Remove("ProdList");
                Session.Remove("PloyList"); 
                
                ViewState["hasSave"] = "1";//添加成功，将状态保存到ViewState

                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.MARKET_RIVAL_INFO, model.RIVA_NO, base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.ADD);//日志

                this.ExecuteClientFunction("CloseWindow()");

            }
            else
            {
                this.lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                //添加失败，保存按扭可点击
                this.btnSave.Enabled = true;    
            }

        }
        else
        {

            // Fetches the record again to confirm it still exists before updating; if it is gone,
            // the user is told and the window closes.
            FellowTrader fellowTrader = bl.GetModel(hfKey.Value);
            if (fellowTrader != null)
            {
                if (bl.Update(model))
                {
                    // Session is cleared before BindData, so the child grids reload from bl and
                    // show the stored state, not the edited copies.
                    Session.Remove("LinkList");
                    Session.Remove("ProdList");
                    Session.Remove("PloyList");

                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.MARKET_RIVAL_INFO, model.RIVA_NO, base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.EDIT);//日志 

                    this.BindData(model.RIVA_NO);
                    this.lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    //编辑成功时，禁用保存按扭
                    this.btnSave.Enabled = false;
                    
                    // After a successful edit the page switches to the same read-only layout
                    // InitControl uses for view mode.
                    this.tdBtnLink.Visible = false;
                    this.gvLink.Columns[0].Visible = false;
                    this.gvLink.Columns[1].Visible = false;
                    this.tdBtnProd.Visible = false;
                    this.gvProd.Columns[0].Visible = false;
                    this.gvProd.Columns[1].Visible = false;
                    this.tdBtnPloy.Visible = false;
                    this.gvPloy.Columns[0].Visible = false;
                    this.gvPloy.Columns[1].Visible = false;

                    UIHelper.ChangeControlsEnable(this, false);

                    topEditDiv.Visible = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.MARKET_RIVALINFO_VIEW, ConstantEnum.Operate.DELETE);

                    // Sets the modal dialog's return value so the opener can tell that a save
                    // happened.
                    this.ExecuteClientFunction("window.returnValue = true;");
                    CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
                }
                else
                {
                    this.lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
            else
            {
                Session.Remove("LinkList");
                Session.Remove("ProdList");
                Session.Remove("PloyList");
                this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                //窗口关闭
                this.ExecuteClientFunction("CloseWindow()");
            }

        }
    }

    #region 编辑窗口关闭后，刷新相应表格绑定数据

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Posted back when a row's edit dialog closes; the grid is rebuilt from the session list.
        this.BindLink();
    }

    protected void ibtnEdit2_Click(object sender, ImageClickEventArgs e)
    {
        this.BindProd();
    }

    protected void ibtnEdit3_Click(object sender, ImageClickEventArgs e)
    {
        this.BindPloy();
    }

    #endregion

    #region 绑定 编辑/查看 窗口

    protected void gvLink_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header and footer rows have no edit controls, so only data rows are wired.
        if (e.Row.RowType == DataControlRowType.DataRow)
        { 
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            HiddenField hfKey = e.Row.FindControl("hfKey") as HiddenField;
            
            // Each row's hidden key goes into the dialog URL. Contacts get only an edit dialog
            // (op=2).
            ShowModalDialog2(ibtnEdit, "MarketAnalysis_Contact", "MarketAnalysis/FellowTraderLink.aspx?op=2" + "&key=" + hfKey.Value, 330, 240, true);//编辑
        }
    }

    protected void gvProd_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        { 
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit2") as ImageButton;
            LinkButton lbtnKey = e.Row.FindControl("lbtnKey") as LinkButton;
            HiddenField hfKey = e.Row.FindControl("hfKey") as HiddenField;

            ShowModalDialog2(ibtnEdit, "MarketAnalysis_ProductInfo", "MarketAnalysis/FellowTraderProd.aspx?op=2" + "&key=" + hfKey.Value, 560, 435, true);//编辑
            // Products also get a view dialog (op=0) on the row's key link.
            ShowModalDialog2(lbtnKey, "MarketAnalysis_ProductInfo", "MarketAnalysis/FellowTraderProd.aspx?op=0" + "&key=" + hfKey.Value, 560, 435, true);//查看
        }
    }

    protected void gvPloy_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit3") as ImageButton;
            LinkButton lbtnKey = e.Row.FindControl("lbtnKey") as LinkButton;
            HiddenField hfKey = e.Row.FindControl("hfKey") as HiddenField;

            ShowModalDialog2(ibtnEdit, "MarketAnalysis_PloyInfo", "MarketAnalysis/FellowTraderPloy.aspx?op=2" + "&key=" + hfKey.Value, 560, 370, true);//编辑
            // Activities get the same edit and view dialogs as products.
            ShowModalDialog2(lbtnKey, "MarketAnalysis_PloyInfo", "MarketAnalysis/FellowTraderPloy.aspx?op=0" + "&key=" + hfKey.Value, 560, 370, true);//查看
        }
    }

    #endregion

    #region Link

    protected void btnAddLink_Click(object sender, EventArgs e)
    {
        // Rebinds from Session after the add dialog returns.
        this.BindLink();
    }

    protected void btnDelLink_Click(object sender, EventArgs e)
    {
        List<FellowTraderLink> list = new List<FellowTraderLink>();

        // Deletes act only on the session list; nothing reaches the database until Save.
        list = Session["LinkList"] as List<FellowTraderLink>;

        foreach (GridViewRow dr in gvLink.Rows)
        {
            CheckBox cb = (CheckBox)dr.FindControl("chkSelect");
            if (cb.Checked)
            {
                HiddenField hf = dr.FindControl("hfKey") as HiddenField;
                // Matches the checked row to its session item by comparing the id with the hidden
                // key converted by Method.FixToInt.
                FellowTraderLink model = list.Find(delegate(FellowTraderLink ftl) { return ftl.RIVL_ID == Method.FixToInt(hf.Value); });
                
                // Status 1 items are dropped from the list entirely. Any other status becomes 3,
                // so the item is hidden but still sent on save. For example, checked rows with
                // statuses 1 and 2: the first is removed and the second is marked 3.
                if (model.RIVL_STATUS == 1)
                {
                    list.Remove(model);
                }
                else
                {
                    model.RIVL_STATUS = 3; //删除                       
                }
            }
        }

        // Rebinding hides the status 3 rows and updates the delete button state.
        this.BindLink();
    }

    #endregion

    #region Prod

    protected void btnAddProd_Click(object sender, EventArgs e)
    {

        this.BindProd();
    }

    protected void btnDelProd_Click(object sender, EventArgs e)
    {
        List<FellowTraderProd> list = new List<FellowTraderProd>();

        // Product deletes follow the same rule as contacts: status 1 items are removed, all others
        // are marked 3.
        list = Session["ProdList"] as List<FellowTraderProd>;

        foreach (GridViewRow dr in gvProd.Rows)
        {
            CheckBox cb = (CheckBox)dr.FindControl("chkSelect");
            if (cb.Checked)
            {
                HiddenField hf = dr.FindControl("hfKey") as HiddenField;
                FellowTraderProd model = list.Find(delegate(FellowTraderProd ftp) { return ftp.RIVP_ID == Method.FixToInt(hf.Value); });

                if (model.RIVP_STATUS == 1)
                {
                    list.Remove(model);
                }
                else
                {
                    model.RIVP_STATUS = 3; //删除
                }
            }
        }

        this.BindProd();
    }

    #endregion

    #region Ploy

    protected void btnAddPloy_Click(object sender, EventArgs e)
    {

        this.BindPloy();
    }

    protected void btnDelPloy_Click(object sender, EventArgs e)
    {
        List<FellowTraderPloy> list = new List<FellowTraderPloy>();

        // Activity deletes follow the same rule: status 1 items are removed, all others are marked
        // 3.
        list = Session["PloyList"] as List<FellowTraderPloy>;

        foreach (GridViewRow dr in gvPloy.Rows)
        {
            CheckBox cb = (CheckBox)dr.FindControl("chkSelect");
            if (cb.Checked)
            {
                HiddenField hf = dr.FindControl("hfKey") as HiddenField;
                FellowTraderPloy model = list.Find(delegate(FellowTraderPloy ftp) { return ftp.RIVY_ID == Method.FixToInt(hf.Value); });

                if (model.RIVY_STATUS == 1)
                {
                    list.Remove(model);
                }
                else
                {
                    model.RIVY_STATUS = 3; //删除                      
                }
            }
        }

        this.BindPloy();
    }

    #endregion        

    protected void lbl_Click(object sender, EventArgs e)
    {
        // Rebinds the product grid from Session.
        this.BindProd();
    }
    protected void lbtnKey_Click(object sender, EventArgs e)
    {
        // Rebinds the activity grid from Session.
        this.BindPloy();
    }

}
