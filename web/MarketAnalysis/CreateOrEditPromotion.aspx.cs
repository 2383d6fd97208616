/*
 * Drives a page that creates, edits or views a promotion: its name, date range, description, test
 * flag, product list and customer-group list. The two lists live in Session between postbacks,
 * while the loaded promotion, the page mode and a saved flag live in ViewState. Dialog pages
 * return their selections through Session keys, and the add handlers merge them into the lists.
 * Each action handler first checks with CheckRecoed that the stored status has not moved. It saves
 * through SavePromotion if not yet saved, calls PromotionBL, reloads the promotion and group
 * table, and calls SetButtonVisible to reshape the controls for the new status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class MarketAnalysis_CreateOrEditPromotion : PageBase
{
    /// <summary>
    /// Used only to look up the status description that new customer-group rows show, for status
    /// code "0" of the "PCGR_STATUS_FLG" set.
    /// </summary>
    private CodeDescription codeDescr = new CodeDescription();
    /// <summary>
    /// Every read and write of promotions, their groups, products, test runs, execution and reports
    /// goes through this one instance.
    /// </summary>
    private PromotionBL promotionBL = new PromotionBL();
    private CustomerGroupBL customerGroupBL = new CustomerGroupBL();

    #region 页面事件

    /// <summary>
    /// 页面初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

        // Only the first request sets up mode, data and dialog wiring; postbacks depend on the
        // ViewState and Session values stored here. The block after this branch runs on every
        // request.
        if (!IsPostBack)
        {

            lbl_tips.Text = GetMutillanguage("COMMON_processing");

            // The permission check runs before any promotion data is read or shown.
            AuthorizationReview(ConstantEnum.UserControl.MarketAnalysis_OperationPromotion);
            // Headers are set by column index, so they must run against the same column order the
            // markup defines.
            InitMulti();//初始化列表标签或下拉框

            // The test row follows the radio list's current value, which on a first request is
            // whatever the markup preselects.
            this.trIsTest.Visible = this.IsExcuteTest;

            // Operation comes from the "OP" query value unless ViewState overrides it, and is
            // upper-cased, so "new" and "NEW" behave the same.
            if (this.Operation == "NEW")
            {
                // Passing -1 selects the new-promotion layout in SetButtonVisible: editable lists,
                // save and close, and no execute, analysis or mail buttons.
                this.SetButtonVisible(-1);
                // Clearing the Session lists drops rows left over from an earlier use of this page
                // in the same session. The getters rebuild empty containers on their next read.
                this.GvCustGroupListDataSource = null;
                this.GvProductListDataSource = null;
                this.CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }
            else
            {
                // A missing or empty PromotionID converts to 0, and the lookup below then decides
                // whether such a record exists.
                int PromotionID = Convert.ToInt32(Request.QueryString["PromotionID"]);
                // Stored as a string here; IsEnableEdit reads it back with ToString, so it also
                // works after SavePromotion stores an int.
                this.ViewState["PromotionID"] = PromotionID.ToString();
                // The edit link reopens this same page in EDIT mode for the same promotion.
                this.btnEdit.NavigateUrl = @"~/MarketAnalysis/CreateOrEditPromotion.aspx?OP=EDIT&PromotionID=" + PromotionID;
                this.CurrentPromotion = this.promotionBL.GetPromotionByID(PromotionID);
                // A null result means the record is gone. The user is told, the window closes, and
                // the rest of the setup, including dialog wiring and binding, is skipped.
                if (this.CurrentPromotion == null)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    ExecuteClientFunction("CloseWindow()");
                    return;
                }                

                if (this.Operation == "EDIT")
                {
                    // Reloads the promotion and replaces both Session lists with the stored
                    // products and groups, so the page starts from the database copy.
                    this.LoadHistoryData();
                    // The stored status code picks the layout: 0, 1 and 2 have their own cases,
                    // and any other code falls to the read-only default.
                    this.SetButtonVisible(this.CurrentPromotion.PRO_STAT_CD.Value);

                    string url1 = "MarketAnalysis/ParticipateTestCustList.aspx?PromotionID={0}";
                    url1 = string.Format(url1, this.CurrentPromotion.PRO_PROM_ID);
                    // Wires the button to open the dialog that lists the customers taking part in
                    // this promotion's test.
                    ShowModalDialog2(this.btnViewRelateCust, "MarketAnalysis_ViewRelateCust", url1, 450, 500, true);
                    CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);

                    // Once a promotion is executing its start date is locked, but the end date
                    // stays editable. SavePromotion then pushes a new end date to the coupon
                    // expiry.
                    if (this.CurrentPromotion.PRO_STAT_CD.Value == (int)ConstantEnum.PromStat.executing)
                    {
                        this.txtStartDate.Enabled = false;
                    }
                }
               
                if (this.Operation == "VIEW")
                {
                    // The edit area shows only when IsEnableEdit finds both the modify permission
                    // and a status other than finished.
                    topEditDiv.Visible = IsEnableEdit();
                    this.LoadHistoryData();
                    UIHelper.ChangeControlsEnable(this.txtPromotionName, false);
                    UIHelper.ChangeControlsEnable(this.txtStartDate, false);
                    UIHelper.ChangeControlsEnable(this.txtEndDate, false);
                    UIHelper.ChangeControlsEnable(this.txtDescription, false);
                    this.txtStartDate.Enabled = false;
                    this.txtEndDate.Enabled = false;                                     
                    // 5 matches no case, so the read-only default layout applies; it shows
                    // analysis unless the stored status is 0.
                    this.SetButtonVisible(5);

                    string url1 = "MarketAnalysis/ParticipateTestCustList.aspx?PromotionID={0}";
                    url1 = string.Format(url1, this.CurrentPromotion.PRO_PROM_ID);
                    ShowModalDialog2(this.btnViewRelateCust, "MarketAnalysis_ViewRelateCust", url1, 450, 500, true);

                    // In view mode the close button gets no cancel confirmation, since nothing can
                    // be left unsaved.
                    CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                }
            }

            // 删除需要确认
            this.btnRemoveProduct.Attributes["onclick"] = "return ShowConfirm('gvProductList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            // The client confirm is given each grid's id, and the text strings are escaped for
            // script by GetMutillanguageForScript.
            this.btnRemoveCustGroup.Attributes["onclick"] = "return ShowConfirm('gvCustGroupList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            string url2 = "SystemSetting/SelectProduct.aspx?SearchType=multi";
            // The product picker hands its choice back through Session "SearchProdList", which
            // btnAddProduct_Click merges when the dialog returns.
            ShowModalDialog2(this.btnAddProduct, "COMMON_LABEL_PROD_SELECT", url2, 863, 640, true); // 导向产品选取机能

            // Chooses which dialog the add-group button opens from the current test flag.
            this.BindbtnAddCustGroup();

            // Binding comes after the data sources were set or cleared above, so the grids show
            // the loaded or emptied lists.
            this.BindgvProductList();
            this.BindgvCustGroupList();

            // These hidden fields carry localized texts for client script. The second and third
            // are the same "none selected" and "more than one selected" messages that
            // btnExcute_Click shows on the server.
            hdfMessage1.Value = GetMutillanguage("MarketAnalysis_Msg_4");
            hdfMessage2.Value = GetMutillanguage("MarketAnalysis_Msg_11");
            hdfMessage3.Value = GetMutillanguage("MarketAnalysis_Msg_12");
            hdfMessage4.Value = GetMutillanguage("CUSTRES_Common_logout");
        }

        // The execution dates are display-only on every request, not just the first.
        UIHelper.ChangeControlsEnable(this.txtExecStartDate, false);
        UIHelper.ChangeControlsEnable(this.txtExecEndDate, false);

        // On a postback Page_Load runs before the click handler, so this block reflects the
        // promotion as stored at the end of the previous request. Handlers that change the status
        // show their new layout through SetButtonVisible.
        if (this.CurrentPromotion != null)
        {
            // 已执行
            if ((ConstantEnum.PromStat)this.CurrentPromotion.PRO_STAT_CD == ConstantEnum.PromStat.executing)
            {
                this.trExecDate.Visible = true;
                this.lblExecEndDate.Visible = false;
                this.txtExecEndDate.Visible = false;

                if (this.CurrentPromotion.PRO_EXEC_DT != null)
                {
                    // Shows the later of the execution date and the planned start. For example,
                    // executed on day 3 with a planned start on day 10, the box shows day 10.
                    this.txtExecStartDate.Text = (this.CurrentPromotion.PRO_EXEC_DT < this.CurrentPromotion.PRO_START_DT) ? this.CurrentPromotion.PRO_START_DT.Value.ToShortDateString() : this.CurrentPromotion.PRO_EXEC_DT.Value.ToShortDateString();
                }
            }

            // 已终止
            if ((ConstantEnum.PromStat)this.CurrentPromotion.PRO_STAT_CD == ConstantEnum.PromStat.finished)
            {
                this.trExecDate.Visible = true;
                this.lblExecEndDate.Visible = true;
                this.txtExecEndDate.Visible = true;

                if (this.CurrentPromotion.PRO_EXEC_DT != null)
                {
                    this.txtExecStartDate.Text = (this.CurrentPromotion.PRO_EXEC_DT < this.CurrentPromotion.PRO_START_DT) ? this.CurrentPromotion.PRO_START_DT.Value.ToShortDateString() : this.CurrentPromotion.PRO_EXEC_DT.Value.ToShortDateString();
                }
                else
                {
                    // A finished promotion that was never executed has no execution date, so the
                    // box is emptied rather than left with an old value.
                    this.txtExecStartDate.Text = "";
                }

                if (this.CurrentPromotion.PRO_EXEC_END_DT != null)
                {
                    this.txtExecEndDate.Text = this.CurrentPromotion.PRO_EXEC_END_DT.Value.ToShortDateString();
                }
                else
                {
                    this.txtExecEndDate.Text = "";
                }
            }
        }
    }

    #region "private function"

    /// <summary>
    /// Sets every button and grid column for a status code: -1 new, 0 not executed, 1 testing, 2
    /// executed, anything else read-only. The saved flag then overrides the editable parts, and
    /// last the analysis button gets or loses its client-side selection check.
    /// </summary>
    private void SetButtonVisible(int PRO_STAT_CD)
    {
        switch (PRO_STAT_CD)
        {
            case -1:
                {
                    this.trIsTest.Visible = true;
                    this.btnAddProduct.Visible = true;
                    this.btnRemoveProduct.Visible = true;
                    this.btnAddCustGroup.Visible = true;
                    this.btnRemoveCustGroup.Visible = true;
                    this.btnExcuteTest.Visible = false;
                    this.btnEndTest.Visible = false;
                    this.btnExcute_sub.Visible = false;
                    this.btnEndExcute.Visible = false;
                    this.btnAnalysis.Visible = false;
                    this.btnViewRelateCust.Visible = false;
                    this.btnSendEmail_sub.Visible = false;
                    this.btnSave.Visible = true;
                    this.btnClose.Visible = true;
                    this.gvProductList.Columns[0].Visible = true;
                    this.gvCustGroupList.Columns[0].Visible = true;
                    // Column 1 of the group grid is shown only when the test option is chosen.
                    this.gvCustGroupList.Columns[1].Visible = this.IsExcuteTest;
                    break;
                }
            case 0: // 未执行
                {
                    this.trIsTest.Visible = true;
                    this.btnAddProduct.Visible = true;
                    this.btnRemoveProduct.Visible = true;
                    this.btnAddCustGroup.Visible = true;
                    this.btnRemoveCustGroup.Visible = true;
                    // Both test buttons follow the radio choice, so a promotion without a test
                    // shows only the execute button.
                    this.btnExcuteTest.Visible = this.IsExcuteTest;
                    this.btnEndTest.Visible = this.IsExcuteTest;
                    this.btnExcute_sub.Visible = true;
                    this.btnEndExcute.Visible = false;
                    this.btnAnalysis.Visible = false;
                    this.btnViewRelateCust.Visible = false;
                    this.btnSendEmail_sub.Visible = false;

                    this.btnSave.Visible = true;
                    this.btnClose.Visible = true;
                    this.gvProductList.Columns[0].Visible = true;
                    this.gvCustGroupList.Columns[0].Visible = true;
                    this.gvCustGroupList.Columns[1].Visible = this.IsExcuteTest;
                    break;
                }
            case 1: // 试做中
                {
                    // While a test runs the product list is fixed, but groups can still be added,
                    // removed and executed.
                    this.trIsTest.Visible = false;
                    this.btnAddProduct.Visible = false;
                    this.btnRemoveProduct.Visible = false;
                    this.btnAddCustGroup.Visible = true;
                    this.btnRemoveCustGroup.Visible = true;
                    this.btnExcuteTest.Visible = this.IsExcuteTest;
                    this.btnEndTest.Visible = this.IsExcuteTest;
                    this.btnExcute_sub.Visible = true;
                    this.btnEndExcute.Visible = true;
                    this.btnAnalysis.Visible = true;
                    this.btnViewRelateCust.Visible = true;
                    this.btnSendEmail_sub.Visible = false;
                    this.btnSave.Visible = true;
                    this.btnClose.Visible = true;
                    this.gvProductList.Columns[0].Visible = false;
                    this.gvCustGroupList.Columns[0].Visible = true;
                    this.gvCustGroupList.Columns[1].Visible = this.IsExcuteTest;
                    break;
                }
            case 2: // 已执行
                {
                    // After execution the lists are frozen; only finishing, analysis, the customer
                    // list and mail remain.
                    this.trIsTest.Visible = false;
                    this.btnAddProduct.Visible = false;
                    this.btnRemoveProduct.Visible = false;
                    this.btnAddCustGroup.Visible = false;
                    this.btnRemoveCustGroup.Visible = false;
                    this.btnExcuteTest.Visible = false;
                    this.btnEndTest.Visible = false;
                    this.btnExcute_sub.Visible = false;
                    this.btnEndExcute.Visible = true;
                    this.btnAnalysis.Visible = true;
                    this.btnViewRelateCust.Visible = true;
                    this.btnSendEmail_sub.Visible = true;
                    this.btnSave.Visible = true;
                    this.btnClose.Visible = true;
                    this.gvProductList.Columns[0].Visible = false;
                    this.gvCustGroupList.Columns[0].Visible = false;
                    this.gvCustGroupList.Columns[1].Visible = this.IsExcuteTest;
                    break;
                }
            default:
                {
                    this.trIsTest.Visible = false;
                    this.btnAddProduct.Visible = false;
                    this.btnRemoveProduct.Visible = false;
                    this.btnAddCustGroup.Visible = false;
                    this.btnRemoveCustGroup.Visible = false;
                    this.btnExcuteTest.Visible = false;
                    this.btnEndTest.Visible = false;
                    this.btnExcute_sub.Visible = false;
                    this.btnEndExcute.Visible = false;
                    // Analysis is hidden only when the promotion's stored status is 0. The default
                    // case reads CurrentPromotion, so it expects a promotion to be loaded.
                    this.btnAnalysis.Visible = this.CurrentPromotion.PRO_STAT_CD.Value != 0;
                    this.btnViewRelateCust.Visible = false;
                    this.btnSendEmail_sub.Visible = false;
                    this.btnSave.Visible = false;
                    this.btnClose.Visible = true;
                    this.gvProductList.Columns[0].Visible = false;
                    // Column 0 of the group grid stays visible only while the promotion has no
                    // execution date.
                    this.gvCustGroupList.Columns[0].Visible = this.CurrentPromotion.PRO_EXEC_DT != null ? false : true;//已执行状态不能作删除操作
                    this.gvCustGroupList.Columns[1].Visible = false;
                    break;
                }
        }
        // After a save in this page instance, saving is disabled and btnSave_Click also returns at
        // once. The inputs and list editing are locked whatever the status case set above.
        this.btnSave.Enabled = !this.IsSaved;
        if (IsSaved)
        {
            UIHelper.ChangeControlsEnable(this.txtPromotionName, false);
            UIHelper.ChangeControlsEnable(this.txtStartDate, false);
            UIHelper.ChangeControlsEnable(this.txtEndDate, false);
            UIHelper.ChangeControlsEnable(this.txtDescription, false);
            UIHelper.ChangeControlsEnable(this.rblIsTest, false);
            this.btnAddProduct.Visible = false;
            this.btnRemoveProduct.Visible = false;
            this.btnAddCustGroup.Visible = false;
            this.btnRemoveCustGroup.Visible = false;
            this.gvProductList.Columns[0].Visible = false;
            // Only group column 1 is hidden here; column 0 keeps the visibility the status case
            // gave it.
            this.gvCustGroupList.Columns[1].Visible = false;
        }

        // 为下面的处理决定初期条件
        // 试做中时执行“分析促销效果”时做一个绑定处理（功能确认させな选中顧客群）
        if (this.CurrentPromotion != null)
        {
            // While testing, analysis needs the client check that a row is selected. The early
            // return keeps that handler from being cleared below.
            if ((ConstantEnum.PromStat)this.CurrentPromotion.PRO_STAT_CD == ConstantEnum.PromStat.TestExecuting)
            {               
                this.btnAnalysis.Attributes["onclick"] = "javascript:return checkSelect();";
                return;
            }
        }

        // 已终止且未执行时要确认是否选中顧客群
        if (this.CurrentPromotion != null)
        {
            // A finished promotion without an execution date only ever ran tests, so analysis
            // again needs a selected group.
            if ((ConstantEnum.PromStat)this.CurrentPromotion.PRO_STAT_CD == ConstantEnum.PromStat.finished)
            {
                if (!this.CurrentPromotion.PRO_EXEC_DT.HasValue)
                {
                    this.btnAnalysis.Attributes["onclick"] = "javascript:return checkSelect();";
                    return;
                }
            }
        }

        // In every other state the analysis button posts back directly, without the client check.
        this.btnAnalysis.Attributes["onclick"] = null;
    }

    /// <summary>
    /// 页面操作
    /// NEW:新建
    /// EDIT:修改
    /// VIEW:查看
    /// </summary>
    private string Operation
    {
        // A ViewState value takes precedence over the query string, so the mode survives postbacks
        // once stored.
        get
        {
            object op = this.ViewState["__Operation"];
            return op == null ? Request.QueryString["OP"].ToUpper() : op.ToString().ToUpper();
        }
        set
        {
            this.ViewState["__Operation"] = value;
        }
    }

    /// <summary>
    /// 多语言初始化
    /// </summary>
    private void InitMulti()
    {
        // Product grid columns 1 to 5 get localized headers; the indexes must match the column
        // order in the markup.
        this.gvProductList.Columns[1].HeaderText = this.GetMutillanguage("MarketAnalysis_ProductNo");
        this.gvProductList.Columns[2].HeaderText = this.GetMutillanguage("MarketAnalysis_ProductName");
        this.gvProductList.Columns[3].HeaderText = this.GetMutillanguage("MarketAnalysis_Specification");
        this.gvProductList.Columns[4].HeaderText = this.GetMutillanguage("MarketAnalysis_Pkg");
        this.gvProductList.Columns[5].HeaderText = this.GetMutillanguage("MarketAnalysis_UnitPrice");

        // Group grid headers start at column 2; columns 0 and 1 get no header text here.
        this.gvCustGroupList.Columns[2].HeaderText = this.GetMutillanguage("MarketAnalysis_CustomerGroupName");
        this.gvCustGroupList.Columns[3].HeaderText = this.GetMutillanguage("MarketAnalysis_CustomerCount");
        this.gvCustGroupList.Columns[4].HeaderText = this.GetMutillanguage("MarketAnalysis_TestPercent");
        this.gvCustGroupList.Columns[5].HeaderText = this.GetMutillanguage("MarketAnalysis_TestQty");
        this.gvCustGroupList.Columns[6].HeaderText = this.GetMutillanguage("MarketAnalysis_StartDate");
        this.gvCustGroupList.Columns[7].HeaderText = this.GetMutillanguage("MarketAnalysis_EndDate");
        this.gvCustGroupList.Columns[8].HeaderText = this.GetMutillanguage("MarketAnalysis_TestStatus");
        // The first radio item is labelled yes and the second no, matching IsExcuteTest, which
        // treats value "1" as yes.
        rblIsTest.Items[0].Text = this.GetMutillanguage("CODE_DESCR_YESORNO_1");
        rblIsTest.Items[1].Text = this.GetMutillanguage("CODE_DESCR_YESORNO_0");
    }

    /// <summary>
    /// 返回当前是否需要试做
    /// </summary>
    private bool IsExcuteTest
    {
        get
        {
            // Any value other than "1", including no selection, counts as no test.
            return this.rblIsTest.SelectedValue == "1";
        }
    }

    #endregion


    /// <summary>
    /// 是否需要试做
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rblIsTest_SelectedIndexChanged(object sender, EventArgs e)
    {
        // In edit mode the test buttons follow the new choice at once; in new mode they stay
        // hidden as the -1 layout set them.
        if (this.Operation == "EDIT")
        {
            this.btnExcuteTest.Visible = this.IsExcuteTest;
            this.btnEndTest.Visible = this.IsExcuteTest;
        }
        this.gvCustGroupList.Columns[1].Visible = this.IsExcuteTest;

        // Rebinding makes the add dialog switch picker and the per-row test labels appear or
        // disappear for the new choice.
        this.BindbtnAddCustGroup();
        this.BindgvCustGroupList();

        // After the rebind column 1 is set hidden whatever the new choice, so the grid renders
        // without it on this response.
        this.gvCustGroupList.Columns[1].Visible = false;
    }

    /// <summary>
    /// 绑定顾客群加入页面
    /// </summary>
    private void BindbtnAddCustGroup()
    {
        // In test mode the add button opens the test-group page in NEW mode; otherwise it opens
        // the multi-select group picker. That picker returns through Session
        // "SearchCustGroupList".
        if (this.IsExcuteTest)
        {
            string url3 = "MarketAnalysis/AddTestCustGroup.aspx?OP={0}";
            url3 = string.Format(url3, "NEW");
            ShowModalDialog2(this.btnAddCustGroup, "MarketAnalysis_AddCustGroup", url3, 380, 420, true);
        }
        else
        {
            string url3 = "SystemSetting/SelectCustGroup.aspx?SearchType=multi";
            ShowModalDialog2(this.btnAddCustGroup, "MarketAnalysis_SelectCustGroup", url3, 800, 600, true);
        }
    }

    /// <summary>
    /// 绑定列表顾客群List
    /// </summary>
    private void BindgvCustGroupList()
    {
        // Rebinding reads the Session table each time, so changes made by dialog pages to that
        // table show up on the next bind.
        this.gvCustGroupList.DataSource = this.GvCustGroupListDataSource;
        this.gvCustGroupList.DataBind();

        foreach (GridViewRow row in this.gvCustGroupList.Rows)
        {
            if (row.RowType == DataControlRowType.DataRow)
            {
                Label lblTestPercent = row.FindControl("lblTestPercent") as Label;
                Label lblTestQty = row.FindControl("lblTestQty") as Label;
                Label lblStartDate = row.FindControl("lblStartDate") as Label;
                Label lblEndDate = row.FindControl("lblEndDate") as Label;
                // Without a test the four test-detail labels are hidden in every row, though the
                // table still holds their columns.
                lblTestPercent.Visible = this.IsExcuteTest;
                lblTestQty.Visible = this.IsExcuteTest;
                lblStartDate.Visible = this.IsExcuteTest;
                lblEndDate.Visible = this.IsExcuteTest;
            }
        }

        // The remove button's enabled state is set by UIHelper from the grid and its "chkSelect"
        // checkboxes after each bind.
        this.btnRemoveCustGroup.Enabled = UIHelper.CtrlDeleteBtnEnable(this.gvCustGroupList, "chkSelect");
    }

    /// <summary>
    /// 绑定列表商品List
    /// </summary>
    private void BindgvProductList()
    {
        this.gvProductList.DataSource = this.GvProductListDataSource;
        this.gvProductList.DataBind();

        this.btnRemoveProduct.Enabled = UIHelper.CtrlDeleteBtnEnable(this.gvProductList, "chkSelect");
    }

    #region 商品事件

    /// <summary>
    /// 增加商品
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAddProduct_Click(object sender, EventArgs e)
    {
        // The picker leaves its selection in Session. A null value means the dialog was closed
        // without choosing, and the list is just rebound.
        List<ProductListE> lst = this.Session["SearchProdList"] as List<ProductListE>;
        if (lst != null)
        {
            // Products are matched by PROD_PROD_NO. Each accepted product joins the list at once,
            // so a number repeated inside the selection is also added only once.
            foreach (ProductListE prod in lst)
            {
                bool hasExisted = false;
                foreach (ProductListE item in this.GvProductListDataSource)
                {
                    if (item.PROD_PROD_NO == prod.PROD_PROD_NO)
                    {
                        hasExisted = true;
                        break;
                    }
                }
                if (!hasExisted)
                {
                    this.GvProductListDataSource.Add(prod);
                }
            }
            // Clearing the key keeps a later click from adding the same selection again.
            this.Session["SearchProdList"] = null;
        }
        this.BindgvProductList();
    }

    /// <summary>
    /// 删除商品
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRemoveProduct_Click(object sender, EventArgs e)
    {
        // Matches are gathered first and removed afterwards, because removing from a List while a
        // foreach walks it throws InvalidOperationException.
        List<ProductListE> lstRemove = new List<ProductListE>();
        foreach (GridViewRow row in this.gvProductList.Rows)
        {
            if (row.RowType == DataControlRowType.DataRow)
            {
                CheckBox cb = (CheckBox)row.FindControl("chkSelect");
                if (cb.Checked)
                {
                    LinkButton lbtn = (LinkButton)row.FindControl("lbtnProductNo");
                    foreach (ProductListE item in this.GvProductListDataSource)
                    {
                        // The product number held in the row's link CommandArgument identifies the
                        // item, and only its first match is taken.
                        if (item.PROD_PROD_NO == lbtn.CommandArgument)
                        {
                            lstRemove.Add(item);
                            break;
                        }
                    }
                }
            }
        }

        foreach (ProductListE item in lstRemove)
        {
            this.GvProductListDataSource.Remove(item);
        }

        this.BindgvProductList();
    }
    #endregion

    #region 客群事件

    /// <summary>
    /// 选择顾客群
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAddCustGroup_Click(object sender, EventArgs e)
    {
        // Only the non-test path merges a picker selection. In test mode the handler only rebinds,
        // showing whatever the Session table holds when the dialog closes.
        DataTable dt = this.GvCustGroupListDataSource;
        if (!this.IsExcuteTest)
        {
            List<CustomerGroup> lst = this.Session["SearchCustGroupList"] as List<CustomerGroup>;
            if (lst != null)
            {
                foreach (CustomerGroup cg in lst)
                {
                    bool hasExisted = false;
                    // Groups are matched by CG_CUST_GRP_KEY against the CustomerGroup object
                    // stored in column 0 of each row.
                    foreach (DataRow item in dt.Rows)
                    {
                        CustomerGroup itemCustGroup = (CustomerGroup)item[0];
                        if (itemCustGroup.CG_CUST_GRP_KEY == cg.CG_CUST_GRP_KEY)
                        {
                            hasExisted = true;
                            break;
                        }
                    }
                    if (!hasExisted)
                    {
                        // New rows follow the table's column order: the group object, four empty
                        // test fields, status "0", its localized text, and a fresh Guid. Removal
                        // and the edit dialog use that Guid to find the row.
                        System.Data.DataRow dr = dt.NewRow();
                        dr[0] = cg;
                        dr[1] = System.DBNull.Value;
                        dr[2] = System.DBNull.Value;
                        dr[3] = System.DBNull.Value;
                        dr[4] = System.DBNull.Value;
                        dr[5] = "0";
                        dr[6] = this.GetMutillanguage(this.codeDescr.GetCodeDescrName("PCGR_STATUS_FLG", "0"));
                        dr[7] = System.Guid.NewGuid();
                        dt.Rows.Add(dr);
                    }
                }
                this.Session["SearchCustGroupList"] = null;
            }
        }
        this.BindgvCustGroupList();
    }

    /// <summary>
    /// 删除选择的顾客群
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRemoveCustGroup_Click(object sender, EventArgs e)
    {
        // The message is cleared first, so only a problem found in this click is shown.
        this.lblMessage.Text = "";

        DataTable dt = this.GvCustGroupListDataSource;
        List<string> lstRemove = new List<string>();
        foreach (GridViewRow row in this.gvCustGroupList.Rows)
        {
            if (row.RowType == DataControlRowType.DataRow)
            {
                CheckBox cb = (CheckBox)row.FindControl("chkSelect");
                if (cb.Checked)
                {
                    HiddenField hdfStatus = (HiddenField)row.FindControl("hdfTestStatusCD");
                    // Only rows with status "0" can be removed. The first checked row with any
                    // other status stops the scan with a message, but rows gathered before it are
                    // still removed.
                    if (hdfStatus.Value == "0")
                    {
                        ImageButton ibtnEdit = (ImageButton)row.FindControl("ibtnEdit");
                        string guid = ibtnEdit.CommandArgument;
                        LinkButton lbtnCustGrpName = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                        int cust_grp_key = Convert.ToInt32(lbtnCustGrpName.CommandArgument);

                        // In edit mode the stored test status must still be 0 or absent. Otherwise
                        // CheckTestStatus closes the window and nothing is removed.
                        if (this.Operation == "EDIT")
                        {
                            if (!this.CheckTestStatus(cust_grp_key, 0)) { return; }
                        }

                        lstRemove.Add(guid);
                    }
                    else
                    {
                        LinkButton lbtnCustGrpName = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                        string message1 = this.GetMutillanguage("MarketAnalysis_Msg_2");
                        message1 = string.Format(message1, lbtnCustGrpName.Text);
                        this.lblMessage.Text = message1;
                        break;
                    }
                }
            }
        }

        // Removal is done after the grid scan and matched on the Guid in column 7, so it does not
        // depend on row positions in the grid.
        foreach (string guid in lstRemove)
        {
            DataRow dr = null;
            foreach (DataRow item in dt.Rows)
            {
                if (item[7].ToString() == guid)
                {
                    dr = item;
                    break;
                }
            }
            if (dr != null)
            {
                dt.Rows.Remove(dr);
            }
        }

        this.BindgvCustGroupList();
    }

    /// <summary>
    /// 执行试做
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnExcuteTest_Click(object sender, EventArgs e)
    {
        // CheckRecoed stops the action when the promotion's stored status no longer matches this
        // page's copy.
        if (this.CheckRecoed())
        {
            this.lblMessage.Text = "";

            List<int> custGrpKeyList = new List<int>();
            int promID = this.CurrentPromotion.PRO_PROM_ID;

            foreach (GridViewRow row in this.gvCustGroupList.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    CheckBox cb = (CheckBox)row.FindControl("chkSelect");
                    if (cb.Checked)
                    {
                        HiddenField hfdTestStatusCD = (HiddenField)row.FindControl("hdfTestStatusCD");
                        // Every checked row must still be untested. One checked row with any other
                        // status cancels the whole request, including rows already accepted.
                        if (hfdTestStatusCD.Value == "0")
                        {
                            LinkButton lbtnCustomerGroupName = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                            int cust_grp_key = Convert.ToInt32(lbtnCustomerGroupName.CommandArgument);
                            if (this.CheckTestStatus(cust_grp_key, 0))
                            {
                                custGrpKeyList.Add(cust_grp_key);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            LinkButton lbtnCustomerGroupName = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                            string message1 = this.GetMutillanguage("MarketAnalysis_Msg_1");
                            message1 = string.Format(message1, lbtnCustomerGroupName.Text);
                            this.lblMessage.Text = message1;
                            return;
                        }
                    }
                }
            }

            // 如果没有保存过，先保存
            if (!this.IsSaved)
            {
                string message = this.SavePromotion();
                if (message == string.Empty)
                {
                    this.IsSaved = true;
                }
                else
                {
                    this.lblMessage.Text = message;
                    return;
                }
            }

            DataTable dtCustGroup = this.GvCustGroupListDataSource;
            foreach (int key in custGrpKeyList)
            {
                foreach (DataRow dr in dtCustGroup.Rows)
                {
                    CustomerGroup cg = (CustomerGroup)dr[0];
                    if (cg.CG_CUST_GRP_KEY == key)
                    {
                        // These columns were added without a type and hold strings, so they are
                        // converted here; an empty value makes the conversion throw.
                        DateTime startDate = Convert.ToDateTime(dr["StartDate"]);
                        DateTime endDate = Convert.ToDateTime(dr["EndDate"]);
                        int TestQty = Convert.ToInt32(dr["TestQty"]);

                        // A start date already past is moved to today. For example, start day 1
                        // and today day 5 give a test start of day 5, while the end date stays as
                        // entered.
                        if (DateTime.Now.Date > startDate)
                        {
                            startDate = DateTime.Now.Date;
                        }

                        // Each accepted group is tested separately with its own dates and quantity
                        // and the full product list.
                        this.promotionBL.TestPromotion(promID, key, startDate, endDate, TestQty, this.GvProductListDataSource);                        
                    }
                }
            }

            // The promotion and group table are reloaded so status codes and buttons reflect what
            // the tests changed.
            this.CurrentPromotion = this.promotionBL.GetPromotionByID(promID);
            this.GvCustGroupListDataSource = this.promotionBL.GetPromotionCustGroup(promID);
            this.BindgvCustGroupList();
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.GP_MarketAnalysis_OperationPromotion, this.CurrentPromotion.PRO_PROM_ID.ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Modify);
            this.SetButtonVisible(this.CurrentPromotion.PRO_STAT_CD.Value);
            string url1 = "MarketAnalysis/ParticipateTestCustList.aspx?PromotionID={0}";
            url1 = string.Format(url1, this.CurrentPromotion.PRO_PROM_ID);
            ShowModalDialog2(this.btnViewRelateCust, "MarketAnalysis_ViewRelateCust", url1, 450, 500, true);
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            // Setting window.returnValue tells the dialog's opener that data changed.
            this.ExecuteClientFunction("window.returnValue = true;");
        }
    }

    /// <summary>
    /// 终止试做
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnEndTest_Click(object sender, EventArgs e)
    {
        if (this.CheckRecoed())
        {
            this.lblMessage.Text = "";

            List<int> custGrpKeyList = new List<int>();

            foreach (GridViewRow row in this.gvCustGroupList.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    CheckBox cb = (CheckBox)row.FindControl("chkSelect");
                    if (cb.Checked)
                    {
                        HiddenField hfdTestStatusCD = (HiddenField)row.FindControl("hdfTestStatusCD");
                        // Only groups whose test is running, status "1", can be stopped; any other
                        // checked row cancels the request with a message.
                        if (hfdTestStatusCD.Value == "1")
                        {
                            LinkButton lbtnCustomerGroupName = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                            int cust_grp_key = Convert.ToInt32(lbtnCustomerGroupName.CommandArgument);

                            if (this.CheckTestStatus(cust_grp_key, 1))
                            {
                                custGrpKeyList.Add(cust_grp_key);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            LinkButton lbtnCustomerGroupName = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                            string message1 = this.GetMutillanguage("MarketAnalysis_Msg_5");
                            message1 = string.Format(message1, lbtnCustomerGroupName.Text);
                            this.lblMessage.Text = message1;
                            return;
                        }
                    }
                }
            }

            // 如果没有保存过，先保存
            if (!this.IsSaved)
            {
                string message = this.SavePromotion();
                if (message == string.Empty)
                {
                    this.IsSaved = true;
                }
                else
                {
                    this.lblMessage.Text = message;
                    return;
                }
            }

            // The id is read after the save step above, since that step can replace
            // CurrentPromotion.
            int promID = this.CurrentPromotion.PRO_PROM_ID;
            foreach (int key in custGrpKeyList)
            {
                // Each accepted group's test is stopped separately.
                this.promotionBL.StopTestPromotion(promID, key);
            }
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.GP_MarketAnalysis_OperationPromotion, this.CurrentPromotion.PRO_PROM_ID.ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Modify);
            this.GvCustGroupListDataSource = this.promotionBL.GetPromotionCustGroup(promID);
            this.BindgvCustGroupList();
            // CurrentPromotion is not reloaded here, so the layout uses the status held before the
            // tests were stopped.
            this.SetButtonVisible(this.CurrentPromotion.PRO_STAT_CD.Value);
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            this.ExecuteClientFunction("window.returnValue = true;");
        }
    }

    /// <summary>
    /// 获取顾客群List
    /// </summary>
    private DataTable GvCustGroupListDataSource
    {
        // Created lazily on first read and stored back, so every caller edits the same Session
        // table. The code reads column 0 as a CustomerGroup and columns 5 and 7 by position, so
        // the column order must stay as defined here.
        get
        {
            DataTable data = this.Session["gvCustGroupListDataSource"] as DataTable;
            if (data == null)
            {
                data = new DataTable();
                data.Columns.Add(new DataColumn("CustGroup", typeof(CustomerGroup)));
                // Columns added by name only are string columns, which is why readers convert the
                // dates and quantity.
                data.Columns.Add("TestPercent");
                data.Columns.Add("TestQty");
                data.Columns.Add("StartDate");
                data.Columns.Add("EndDate");
                data.Columns.Add("TestStatusCD");
                data.Columns.Add("TestStatus");
                data.Columns.Add("RowGuid");
                this.Session["gvCustGroupListDataSource"] = data;
            }
            return data;
        }
        set
        {
            // Assigning null lets the getter build a fresh empty table on the next read.
            this.Session["gvCustGroupListDataSource"] = value;
        }
    }

    /// <summary>
    /// 获取商品List
    /// </summary>
    private List<ProductListE> GvProductListDataSource
    {
        get
        {
            // The same lazy pattern: a missing list is created empty and stored, so callers can
            // add to it directly.
            List<ProductListE> data = this.Session["GvProductListDataSource"] as List<ProductListE>;
            if (data == null)
            {
                data = new List<ProductListE>();
                this.Session["GvProductListDataSource"] = data;
            }
            return data;
        }
        set
        {
            this.Session["GvProductListDataSource"] = value;
        }
    }

    #endregion

    #region Grid事件
    /// <summary>
    /// 绑定顾客群List
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvCustGroupList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Each data row links its group name to the read-only profile dialog. Its edit and
        // checkbox state are then set from the row's status and the page mode.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox cb = (CheckBox)e.Row.FindControl("chkSelect");
            HiddenField hdfStatus = (HiddenField)e.Row.FindControl("hdfTestStatusCD");
            ImageButton ibtnEdit = (ImageButton)e.Row.FindControl("ibtnEdit");
            LinkButton lbtnCustGrpName = (LinkButton)e.Row.FindControl("lbtnCustomerGroupName");

            string url = string.Format("MarketAnalysis/CustomerGroup/CustomerGroupProfile.aspx?custgroupkey={0}&Enabled={1}", lbtnCustGrpName.CommandArgument, "false");
            ShowModalDialog2(lbtnCustGrpName, "MarketAnalysis_ViewCustomerGroup", url, 750, 580, true);

            // Only untested rows can edit their test settings. The edit page is handed the row's
            // Guid so it can find that row in the shared table.
            if (hdfStatus.Value == "0")
            {
                string url2 = "MarketAnalysis/AddTestCustGroup.aspx?OP={0}&RowGuid={1}";
                url2 = string.Format(url2, "EDIT", ibtnEdit.CommandArgument);
                ShowModalDialog2(ibtnEdit, "MarketAnalysis_EditCustomerGroup", url2, 380, 420, true);
            }
            else
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = false;
            }

            // In view mode the edit image is always the disabled one, and the button is enabled
            // only when the layout shows the save button.
            if (this.Operation == "VIEW")
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = this.btnSave.Visible;
            }

            if (this.CurrentPromotion != null)
            {
                // While the promotion is testing, every row's checkbox is enabled so groups can be
                // picked for analysis or execution.
                if (this.CurrentPromotion.PRO_STAT_CD.Value == 1)
                {
                    cb.Enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// 顾客群编辑成功后回调
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, EventArgs e)
    {
        // Called when the edit dialog returns; rebinding shows the changes the dialog made to the
        // Session table.
        this.BindgvCustGroupList();
    }

    /// <summary>
    /// 绑定商品list
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvProductList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox cb = (CheckBox)e.Row.FindControl("chkSelect");
            // In view mode the product checkboxes follow the save button's visibility, so
            // read-only layouts cannot select products.
            if (this.Operation == "VIEW")
            {
                cb.Enabled = this.btnSave.Visible;
            }
            LinkButton lbtnProductNo = (LinkButton)e.Row.FindControl("lbtnProductNo");
            // The product number link opens the product detail dialog in view mode.
            ShowModalDialog2(lbtnProductNo, "SystemSetting_lblProductInfo", "SystemSetting/ProductInfo.aspx?op=view&productNo=" + lbtnProductNo.CommandArgument, 801, 490, true);
        }

    }
    #endregion

    #region 保存相关

    /// <summary>
    /// 当前促销
    /// </summary>
    private Promotion CurrentPromotion
    {
        // Held in ViewState, so the Promotion object is serialized into the page between
        // postbacks; null means nothing has been loaded or saved yet.
        get
        {
            return this.ViewState["__CurrentPromotion"] as Promotion;
        }
        set
        {
            this.ViewState["__CurrentPromotion"] = value;
        }
    }

    /// <summary>
    /// 保存操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // A page instance saves once; after that it only changes through the execute, test and
        // finish actions.
        if (this.IsSaved)
        {
            return;
        }

        if (this.CheckRecoed())
        {
            this.lblMessage.Text = "";

            // SavePromotion returns an empty string on success and a localized error text
            // otherwise.
            string message = this.SavePromotion();
            if (message == string.Empty)
            {
                this.IsSaved = true;
                // The promotion is reloaded inside SavePromotion, so the layout uses the status
                // just stored.
                this.SetButtonVisible(this.CurrentPromotion.PRO_STAT_CD.Value);
                this.lblMessage.Text = this.GetMutillanguage("COMMON_Message_Save_OK");
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                this.ExecuteClientFunction("window.returnValue = true;");
            }
            else
            {
                this.lblMessage.Text = message;
            }
        }
    }

    /// <summary>
    /// Needs CurrentPromotion set already, for its id. The promotion is then re-read, so fields and
    /// lists come from the database rather than the ViewState copy.
    /// </summary>
    private void LoadHistoryData()
    {
        int promotionID = this.CurrentPromotion.PRO_PROM_ID;
        Promotion newPromotion = this.promotionBL.GetPromotionByID(promotionID);
        DataTable dtCustGroup = this.promotionBL.GetPromotionCustGroup(promotionID);
        List<ProductListE> lstProduct = this.promotionBL.GetPromotionProduct(promotionID);

        this.txtPromotionName.Text = newPromotion.PRO_PROM_NM;
        this.txtStartDate.Text = newPromotion.PRO_START_DT.Value.ToShortDateString();
        this.txtEndDate.Text = newPromotion.PRO_END_DT.Value.ToShortDateString();
        this.txtDescription.Text = newPromotion.PRO_PROMOTION_DESC;
        // The stored test flag drives the radio list, so IsExcuteTest and the layouts follow the
        // saved choice.
        this.rblIsTest.SelectedValue = newPromotion.PRO_TEST_FG ? "1" : "0";
        this.CurrentPromotion = newPromotion;
        this.GvProductListDataSource = lstProduct;
        this.GvCustGroupListDataSource = dtCustGroup;
    }

    /// <summary>
    /// 验证数据库记录是否有过变更（状态变更）
    /// </summary>
    /// <returns></returns>
    private bool CheckRecoed()
    {
        // Without a stored record there is nothing to compare. After an insert the page keeps
        // OP=NEW unless the Operation setter is used, so later actions on that page skip this
        // comparison too.
        if (this.Operation == "NEW")
        {
            return true;
        }

        Promotion promotion = this.promotionBL.GetPromotionByID(this.CurrentPromotion.PRO_PROM_ID);
        if (promotion != null)
        {
            // A status that differs from the copy held in ViewState means the promotion changed
            // elsewhere since the page loaded; the user is told and the window closes.
            if (promotion.PRO_STAT_CD != this.CurrentPromotion.PRO_STAT_CD)
            {
                DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                ExecuteClientFunction("CloseWindow()");
                return false;
            }
            return true;
        }
        else
        {
            // A missing record is handled the same way, with the deleted message instead.
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
    }

    /// <summary>
    /// 验证顾客群状态是否有过变更
    /// </summary>
    /// <param name="cust_grp_key"></param>
    /// <returns></returns>
    private bool CheckTestStatus(int cust_grp_key, int status)
    {
        // Passes when the stored test status equals the expected one, or is -1, which the code
        // accepts as well. For example, expecting 0 while the database says 1 fails, shows the
        // changed-state message and closes the window.
        if (this.promotionBL.GetTestStatus(this.CurrentPromotion.PRO_PROM_ID, cust_grp_key) != status && this.promotionBL.GetTestStatus(this.CurrentPromotion.PRO_PROM_ID, cust_grp_key) != -1)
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

    private string SavePromotion()
    {
        #region 检查

        // The page dates are parsed before any check, so text that is not a date throws
        // FormatException instead of returning a message.
        DateTime startDate = Convert.ToDateTime(this.txtStartDate.Text.Trim());
        DateTime endDate = Convert.ToDateTime(this.txtEndDate.Text.Trim());
        // Checks run in a fixed order: products present, groups present, and for a test promotion
        // each group's dates present and inside the promotion range. The first failure's message
        // is returned.
        if (this.GvProductListDataSource.Count == 0)
        {
            return this.GetMutillanguage("MarketAnalysis_Msg_7");
        }
        if (this.GvCustGroupListDataSource.Rows.Count == 0)
        {
            return this.GetMutillanguage("MarketAnalysis_Msg_8");
        }

        if (this.IsExcuteTest)
        {
            foreach (DataRow row in this.GvCustGroupListDataSource.Rows)
            {
                CustomerGroup cg = (CustomerGroup)row[0];
                DateTime cg_startDate = Method.FixToDateTime(row["StartDate"]);
                DateTime cg_endDate = Method.FixToDateTime(row["EndDate"]);
                // Method.FixToDateTime gives DateTime.MinValue for a missing date, which here
                // means the group's test dates were never filled in.
                if (cg_startDate == DateTime.MinValue || cg_endDate == DateTime.MinValue)
                {
                    string message1 = this.GetMutillanguage("MarketAnalysis_Msg_9");
                    message1 = string.Format(message1, cg.CG_GRP_DESC);
                    return message1;
                }

                // Each group's test window must sit inside the promotion's. For example, a
                // promotion from day 1 to day 30 rejects a group running day 5 to day 31.
                if (cg_startDate.Date < startDate || cg_endDate.Date > endDate)
                {
                    string message1 = this.GetMutillanguage("MarketAnalysis_Msg_10");
                    message1 = string.Format(message1, cg.CG_GRP_DESC);
                    return message1;
                }
            }
        }
        #endregion

        if (this.Operation == "NEW")
        {
            // Insert returns the new id, and anything not above 0 is treated as a failed save.
            int newPromotionID = this.promotionBL.Insert(txtPromotionName.Text.Trim(), startDate,
                endDate, txtDescription.Text.Trim(), this.GvProductListDataSource, this.GvCustGroupListDataSource, base.UserInfo.EMP_EMP_NO, this.IsExcuteTest);
            if (newPromotionID > 0)
            {
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.GP_MarketAnalysis_OperationPromotion, newPromotionID.ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Insert);
                // Storing the id lets IsEnableEdit and the edit link work for the promotion just
                // created.
                this.ViewState["PromotionID"] = newPromotionID;
                this.btnEdit.NavigateUrl = @"~/MarketAnalysis/CreateOrEditPromotion.aspx?OP=EDIT&PromotionID=" + newPromotionID;
                this.txtStartDate.Enabled = false;
                this.txtEndDate.Enabled = false;
                topEditDiv.Visible = IsEnableEdit();
            }
            else
            {
                return this.GetMutillanguage("COMMON_Message_Save_Faild");
            }
            // Reloading gives later handlers a CurrentPromotion with its id and stored status.
            this.CurrentPromotion = this.promotionBL.GetPromotionByID(newPromotionID);
        }
        else if (this.Operation == "EDIT" || this.Operation == "VIEW")
        {
            // EDIT and VIEW both save as an update of the existing record, with the same lists and
            // test flag.
            int promotionID = this.CurrentPromotion.PRO_PROM_ID;
            bool isUpdateSuccess = this.promotionBL.Update(promotionID, this.txtPromotionName.Text.Trim(), startDate,
                endDate, this.txtDescription.Text.Trim(), this.GvProductListDataSource, this.GvCustGroupListDataSource, base.UserInfo.EMP_EMP_NO, this.IsExcuteTest);
            if (isUpdateSuccess)
            {
                topEditDiv.Visible = IsEnableEdit();
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.GP_MarketAnalysis_OperationPromotion, promotionID.ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Modify);
            }
            else
            {
                return this.GetMutillanguage("COMMON_Message_Save_Faild");
            }
            this.CurrentPromotion = this.promotionBL.GetPromotionByID(promotionID);
        }

        // The comparison runs against the copy just reloaded, so it fails only if the status
        // changed between that read and this one.
        if (this.CheckRecoed())
        {
            // 执行中则促销有效期将被顾客优待劵有效期取代
            if ((ConstantEnum.PromStat)this.CurrentPromotion.PRO_STAT_CD == ConstantEnum.PromStat.executing)
            {
                // The end date entered on the page is passed along, so editing an executing
                // promotion's end date also moves that expiry.
                this.promotionBL.UpdateXsellExpirationDate(this.CurrentPromotion.PRO_PROM_ID, endDate);
            }
        }      

        // The empty string is the success signal; callers compare against string.Empty.
        return string.Empty;
    }
    #endregion

    /// <summary>
    /// 执行促销
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnExcute_Click(object sender, EventArgs e)
    {
        // Exactly one checked group may be executed. None gives one message and more than one
        // another, and both paths jump to End.
        this.lblMessage.Text = "";
        List<int> custGrpKeyList = new List<int>();
        if (this.CheckRecoed())
        {
            foreach (GridViewRow row in this.gvCustGroupList.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    CheckBox cb = (CheckBox)row.FindControl("chkSelect");
                    if (cb.Checked)
                    {
                        LinkButton lbtnCustomerGroupName = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                        int cust_grp_key = Convert.ToInt32(lbtnCustomerGroupName.CommandArgument);
                        HiddenField hdfStatus = (HiddenField)row.FindControl("hdfTestStatusCD");
                        // The expected status is the row's own code as bound, so this detects only
                        // changes since the grid was filled; Method.FixToInt converts the hidden
                        // value.
                        if (CheckTestStatus(cust_grp_key, Method.FixToInt(hdfStatus.Value)))
                        {
                            custGrpKeyList.Add(cust_grp_key);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }

            if (custGrpKeyList.Count == 0)
            {
                this.lblMessage.Text = this.GetMutillanguage("MarketAnalysis_Msg_11");
                goto End;
            }
            if (custGrpKeyList.Count > 1)
            {
                this.lblMessage.Text = this.GetMutillanguage("MarketAnalysis_Msg_12");
                goto End;
            }

            // 如果没有保存过，先保存
            if (!this.IsSaved)
            {
                string message = this.SavePromotion();
                if (message == string.Empty)
                {
                    this.IsSaved = true;
                }
                else
                {
                    this.lblMessage.Text = message;
                    return;
                }
            }

            int promID = this.CurrentPromotion.PRO_PROM_ID;
            int tempTestCustGrpKey = custGrpKeyList[0];
            // Execution uses the promotion's page dates, not the group's test dates, with a past
            // start moved to today as in the test handler.
            DateTime startDate = Convert.ToDateTime(this.txtStartDate.Text.Trim());
            DateTime endDate = Convert.ToDateTime(this.txtEndDate.Text.Trim());

            if (DateTime.Now.Date > startDate)
            {
                startDate = DateTime.Now.Date;
            }

            // A false result leaves status and lists as they were and only shows the failure
            // message.
            bool bl = this.promotionBL.ExecutePromotion(promID, tempTestCustGrpKey, startDate, endDate, this.GvProductListDataSource);
            if (bl)
            {
                this.CurrentPromotion = this.promotionBL.GetPromotionByID(promID);
                this.GvCustGroupListDataSource = this.promotionBL.GetPromotionCustGroup(promID);
                this.BindgvCustGroupList();
                this.SetButtonVisible(this.CurrentPromotion.PRO_STAT_CD.Value);
                // Runs after the group table is reloaded, so the mail pass finds the rows whose
                // status the execution changed.
                this.SendEmailAuto();
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.GP_MarketAnalysis_OperationPromotion, this.CurrentPromotion.PRO_PROM_ID.ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Modify);
                string url1 = "MarketAnalysis/ParticipateTestCustList.aspx?PromotionID={0}";
                url1 = string.Format(url1, this.CurrentPromotion.PRO_PROM_ID);
                ShowModalDialog2(this.btnViewRelateCust, "MarketAnalysis_ViewRelateCust", url1, 450, 500, true);
                this.lblMessage.Text = this.GetMutillanguage("MarketAnalysis_Msg_13");
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                this.ExecuteClientFunction("window.returnValue = true;");

            }
            else
            {
                this.lblMessage.Text = this.GetMutillanguage("MarketAnalysis_Msg_14");
            }
        }

    // Reached by falling through or through the goto jumps; the early returns above skip it.
    End:
        this.btnExcute_sub.Enabled = true;
        lbl_tips.Attributes["display"] = "none";
    }

    /// <summary>
    /// 终止促销
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnEndExcute_Click(object sender, EventArgs e)
    {
        this.lblMessage.Text = "";
        // The id is read before CheckRecoed, so CurrentPromotion must already be loaded.
        int promID = this.CurrentPromotion.PRO_PROM_ID;
        if (this.CheckRecoed())
        {
            // On success the promotion is reloaded and the edit area hidden, matching
            // IsEnableEdit, which refuses finished promotions.
            bool bl = this.promotionBL.FinishPromotion(promID);
            if (bl)
            {
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.GP_MarketAnalysis_OperationPromotion, this.CurrentPromotion.PRO_PROM_ID.ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Modify);
                this.lblMessage.Text = this.GetMutillanguage("MarketAnalysis_Msg_15");
                this.CurrentPromotion = this.promotionBL.GetPromotionByID(promID);
                this.GvCustGroupListDataSource = this.promotionBL.GetPromotionCustGroup(promID);
                this.BindgvCustGroupList();
                this.topEditDiv.Visible = false;
                this.SetButtonVisible(this.CurrentPromotion.PRO_STAT_CD.Value);
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                this.ExecuteClientFunction("window.returnValue = true;");
            }
            else
            {
                this.lblMessage.Text = this.GetMutillanguage("MarketAnalysis_Msg_16");
            }
        }
    }

    protected void btnViewRelateCust_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 分析促销效果
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAnalysis_Click(object sender, EventArgs e)
    {
        // Builds a comma-separated list of "key;start$end" entries for the report. For example,
        // groups 12 and 15 give "12;S1$E1,15;S2$E2" after the trailing comma is trimmed. Names of
        // checked groups that were never tested are collected separately.
        this.lblMessage.Text = "";
        string unselectedCust = "";
        string selectedCust = "";
        if (this.CheckRecoed())
        {
            // 已终止且未执行
            if (this.CurrentPromotion.PRO_STAT_CD.Value == (int)ConstantEnum.PromStat.finished && this.CurrentPromotion.PRO_EXEC_DT == null)
            {
                // For a finished promotion that never executed, each checked group is used with
                // the dates from its own labels; checked untested rows go to the unselected list.
                foreach (GridViewRow row in this.gvCustGroupList.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        CheckBox cb = (CheckBox)row.FindControl("chkSelect");
                        if (cb.Checked)
                        {
                            HiddenField hfdStatus = (HiddenField)row.FindControl("hdfTestStatusCD");
                            LinkButton lbtnCustomerGroupName = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                            Label lblStartDate = (Label)row.FindControl("lblStartDate");
                            Label lblEndDate = (Label)row.FindControl("lblEndDate");
                            if (hfdStatus.Value != "0")
                            {
                                selectedCust += lbtnCustomerGroupName.CommandArgument;
                                selectedCust += ";";
                                selectedCust += lblStartDate.Text;
                                selectedCust += "$";
                                selectedCust += lblEndDate.Text;
                                selectedCust += ",";
                            }
                            else
                            {
                                unselectedCust += lbtnCustomerGroupName.Text;
                                unselectedCust += ",";
                            }
                        }
                    }
                }
            }
            else // 状态为试做中、已执行和已终止
            {
                foreach (GridViewRow row in this.gvCustGroupList.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        CheckBox cb;
                        // While testing, only checked rows count, with the same split as the
                        // finished-without-execution path.
                        if (this.CurrentPromotion.PRO_STAT_CD.Value == (int)ConstantEnum.PromStat.TestExecuting)
                        {
                            cb = (CheckBox)row.FindControl("chkSelect");
                            if (!cb.Checked)
                            {
                                continue;
                            }
                            HiddenField hfdStatus = (HiddenField)row.FindControl("hdfTestStatusCD");
                            LinkButton lbtnCustomerGroupName = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                            Label lblStartDate = (Label)row.FindControl("lblStartDate");
                            Label lblEndDate = (Label)row.FindControl("lblEndDate");
                            if (hfdStatus.Value != "0")
                            {
                                selectedCust += lbtnCustomerGroupName.CommandArgument;
                                selectedCust += ";";
                                selectedCust += lblStartDate.Text;
                                selectedCust += "$";
                                selectedCust += lblEndDate.Text;
                                selectedCust += ",";
                            }
                            else
                            {
                                unselectedCust += lbtnCustomerGroupName.Text;
                                unselectedCust += ",";
                            }
                        }
                        else if (this.CurrentPromotion.PRO_STAT_CD.Value == (int)ConstantEnum.PromStat.executing)
                        {
                            HiddenField hfdStatus = (HiddenField)row.FindControl("hdfTestStatusCD");
                            // While executing, only the first row with status "2" is used. It runs
                            // from the later of the execution and start dates to the planned end,
                            // then the loop stops.
                            if (hfdStatus.Value != "2")
                            {
                                continue; 
                            }
                            LinkButton lbtnCustomerGroupName = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                            selectedCust += lbtnCustomerGroupName.CommandArgument;
                            selectedCust += ";";
                            if (this.CurrentPromotion.PRO_EXEC_DT.Value < this.CurrentPromotion.PRO_START_DT.Value)
                            {
                                selectedCust += this.CurrentPromotion.PRO_START_DT.Value.ToShortDateString();
                            }
                            else
                            {
                                selectedCust += this.CurrentPromotion.PRO_EXEC_DT.Value.ToShortDateString();
                            }
                            selectedCust += "$";
                            selectedCust += this.CurrentPromotion.PRO_END_DT.Value.ToShortDateString();
                            break;
                        }

                        else if (this.CurrentPromotion.PRO_STAT_CD.Value == (int)ConstantEnum.PromStat.finished)
                        {
                            HiddenField hfdStatus = (HiddenField)row.FindControl("hdfTestStatusCD");
                            // For an executed promotion that has finished, the first row with
                            // status "4" is used, ending at the execution end date instead of the
                            // planned one.
                            if (hfdStatus.Value != "4")
                            {
                                continue;
                            }
                            LinkButton lbtnCustomerGroupName = (LinkButton)row.FindControl("lbtnCustomerGroupName");
                            selectedCust += lbtnCustomerGroupName.CommandArgument;
                            selectedCust += ";";
                            if (this.CurrentPromotion.PRO_EXEC_DT.Value < this.CurrentPromotion.PRO_START_DT.Value)
                            {
                                selectedCust += this.CurrentPromotion.PRO_START_DT.Value.ToShortDateString();
                            }
                            else
                            {
                                selectedCust += this.CurrentPromotion.PRO_EXEC_DT.Value.ToShortDateString();
                            }
                            selectedCust += "$";
                            selectedCust += this.CurrentPromotion.PRO_EXEC_END_DT.Value.ToShortDateString();
                            break;
                        }
                    }
                }
            }

            // For any other status nothing is appended, so both strings stay empty and the report
            // is asked for with an empty selection.
            selectedCust = selectedCust.Trim(',');
            unselectedCust = unselectedCust.Trim(',');

            // A checked group that was never tested blocks the report and shows a message instead.
            if (unselectedCust == "")
            {

                string promotionID = this.CurrentPromotion.PRO_PROM_ID.ToString();

                // The report table gets localized captions. Data is copied by position from the
                // report result: columns 1 and 2, 5 and 6 as short dates, then 7 and 8, and rows
                // are numbered from 1.
                DataTable dt = new DataTable();
                dt.Columns.Add("No").Caption = base.GetMutillanguage("COMMON_NO.");
                dt.Columns.Add("CustGroupName").Caption = base.GetMutillanguage("MarketAnalysis_CustomerGroupName");
                dt.Columns.Add("CustXsellCount", typeof(System.Int32)).Caption = base.GetMutillanguage("MarketAnalysis_CustomerCount");
                dt.Columns.Add("StartDate").Caption = base.GetMutillanguage("MarketAnalysis_StartDate");
                dt.Columns.Add("EndDate").Caption = base.GetMutillanguage("MarketAnalysis_EndDate");
                dt.Columns.Add("JCL", typeof(System.Double)).Caption = base.GetMutillanguage("MarketAnalysis_AnalysisPromotion_TatchPercent");
                dt.Columns.Add("CJL", typeof(System.Double)).Caption = base.GetMutillanguage("MarketAnalysis_AnalysisPromotion_HandPercent");
                DataTable data = this.promotionBL.GetPromotionReport(promotionID, selectedCust);

                for (int index = 0; index < data.Rows.Count; index++)
                {
                    System.Data.DataRow row = data.Rows[index];
                    System.Data.DataRow dr = dt.NewRow();
                    dr[0] = index + 1;
                    dr[1] = row[1];
                    dr[2] = row[2];
                    dr[3] = Convert.ToDateTime(row[5]).ToShortDateString();
                    dr[4] = Convert.ToDateTime(row[6]).ToShortDateString();
                    dr[5] = row[7];
                    dr[6] = row[8];
                    dt.Rows.Add(dr);
                }

                // The report is rendered to HTML first, then a startup script opens Print.aspx in
                // a modal dialog to show it.
                ReportPrint report = new ReportPrint();
                report.Title = this.GetMutillanguage("MarketAnalysis_AnalysisPromotion");
                report.SrcDataTable = dt;
                report.PrintToHtml();
                this.ClientScript.RegisterStartupScript(this.GetType(), "s", "<script>window.showModalDialog('../Print.aspx?Title=MarketAnalysis_AnalysisPromotion',window,'dialogWidth:600px;dialogHeight:500px;');</script>");
            }
            else
            {
                this.lblMessage.Text = this.GetMutillanguage("MarketAnalysis_Msg_19");
            }
        }
    }

    /// <summary>
    /// 发送Email
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSendEmail_Click(object sender, EventArgs e)
    {
        // The send button is re-enabled and the tips label hidden whether or not the send ran or
        // worked.
        if (this.CheckRecoed())
        {
            if (SendEmail())
            {
                this.lblMessage.Text = this.GetMutillanguage("MarketAnalysis_Msg_17");
            }
            else
            {
                this.lblMessage.Text = this.GetMutillanguage("MarketAnalysis_Msg_18");
            }
        }
        this.btnSendEmail_sub.Enabled = true;
        lbl_tips.Attributes["display"] = "none";
    }

    /// <summary>
    /// 发送Email
    /// </summary>
    /// <returns></returns>
    private bool SendEmail()
    {
        // Mails go only to customers of the first group row with status "2"; the loop stops after
        // that row. Any exception is logged and turns the result into false, though mails sent
        // before it stay sent.
        DataTable dt = this.GvCustGroupListDataSource;
        try
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["TestStatusCD"].ToString() == "2")
                {
                    CustomerGroup cg = (CustomerGroup)dr[0];

                    DataTable custDt = this.promotionBL.GetCustInProcess(this.CurrentPromotion.PRO_PROM_ID, cg.CG_CUST_GRP_KEY);
                    string productName = "";
                    // All product names are joined with "/", and the trailing one is trimmed, to
                    // fill the product placeholder.
                    foreach (ProductListE item in this.GvProductListDataSource)
                    {
                        productName += item.PROD_NAME;
                        productName += "/";
                    }
                    productName = productName.Trim('/');

                    SetRemidMsgBL setRemidMsgBL = new SetRemidMsgBL();
                    SetRemidMsg setRemidMsg = setRemidMsgBL.GetMsgModel(ConstantEnum.MailTemplateLanguage.Marketing);

                    RegisterClientBll registerClientBll = new RegisterClientBll();
                    COMPANY_INFO companyInfo = registerClientBll.GetCompanyInfoModel();

                    // Without a marketing template nothing is sent, but the method still returns
                    // true.
                    if (setRemidMsg != null)
                    {
                        foreach (DataRow custDr in custDt.Rows)
                        {
                            if (custDr["CCM_EMAIL"] != null && custDr["CCM_EMAIL"].ToString().Trim() != "")
                            {
                                // Customers with no address, or whose second comma-separated value
                                // in CCM_ACCEPT_EMAIL is "0", are skipped.
                                if (custDr["CCM_ACCEPT_EMAIL"].ToString().Split(',')[1] != "0")
                                {
                                    string subject = setRemidMsg.SS_Mail_SubjectTemplet.Replace("[Company Name]", companyInfo.CP_NAME);
                                    string body = setRemidMsg.SS_Mail_BodyTemplet;
                                    body = body.Replace("[Main contact name]", custDr["CCM_NAME"].ToString());
                                    body = body.Replace("[Start Date]", this.txtStartDate.Text.Trim());
                                    body = body.Replace("[End Date]", this.txtEndDate.Text.Trim());
                                    body = body.Replace("[product information]", productName);
                                    // The owner name and phone fall back to the signed-in user
                                    // when the customer's record has them blank.
                                    body = body.Replace("[Esc. Owner]", custDr["EMP_NAME"].ToString().Trim().Length == 0 ? base.UserInfo.EMP_NAME : custDr["EMP_NAME"].ToString());
                                    body = body.Replace("[Telephone]", custDr["EMP_PHONE_NO"].ToString().Trim().Length == 0 ? base.UserInfo.EMP_PHONE_NO : custDr["EMP_PHONE_NO"].ToString());
                                    body = body.Replace("[Company Name]", companyInfo.CP_NAME);
                                    body = body.Replace("[Send Date]", DateTime.Now.ToShortDateString());

                                    // The company name is passed as the sender and also fills the
                                    // subject and body placeholders.
                                    string sender = companyInfo.CP_NAME;
                                    string recipient = custDr["CCM_EMAIL"].ToString().Trim();
                                    
                                    SendMailFunctionBL.SendMail2(recipient, subject, body, sender);
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 发送Mail Auto(Log取得用)
    /// </summary>
    /// <returns></returns>
    private bool SendEmailAuto()
    {
        // Follows SendEmail step for step, but each customer also needs the marketing reminder
        // setting from GetRemindMail to be on. Execution calls it without a button click.
        DataTable dt = this.GvCustGroupListDataSource;
        try
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["TestStatusCD"].ToString() == "2")
                {
                    CustomerGroup cg = (CustomerGroup)dr[0];

                    DataTable custDt = this.promotionBL.GetCustInProcess(this.CurrentPromotion.PRO_PROM_ID, cg.CG_CUST_GRP_KEY);
                    string productName = "";
                    foreach (ProductListE item in this.GvProductListDataSource)
                    {
                        productName += item.PROD_NAME;
                        productName += "/";
                    }
                    productName = productName.Trim('/');

                    SetRemidMsgBL setRemidMsgBL = new SetRemidMsgBL();
                    SetRemidMsg setRemidMsg = setRemidMsgBL.GetMsgModel(ConstantEnum.MailTemplateLanguage.Marketing);
                    SetRemidBL setRemidBL = new SetRemidBL();

                    RegisterClientBll registerClientBll = new RegisterClientBll();
                    COMPANY_INFO companyInfo = registerClientBll.GetCompanyInfoModel();

                    if (setRemidMsg != null)
                    {
                        foreach (DataRow custDr in custDt.Rows)
                        {
                            // The reminder setting is read again for every customer, inside the
                            // same loop as the address check.
                            if (setRemidBL.GetRemindMail(ConstantEnum.MailRemind.RemindMarketing) && custDr["CCM_EMAIL"] != null
                                && custDr["CCM_EMAIL"].ToString().Trim() != "")
                            {
                                if (custDr["CCM_ACCEPT_EMAIL"].ToString().Split(',')[1] != "0")
                                {
                                    string subject = setRemidMsg.SS_Mail_SubjectTemplet.Replace("[Company Name]", companyInfo.CP_NAME);
                                    string body = setRemidMsg.SS_Mail_BodyTemplet;
                                    body = body.Replace("[Main contact name]", custDr["CCM_NAME"].ToString());
                                    body = body.Replace("[Start Date]", this.txtStartDate.Text.Trim());
                                    body = body.Replace("[End Date]", this.txtEndDate.Text.Trim());
                                    body = body.Replace("[product information]", productName);
                                    body = body.Replace("[Esc. Owner]", custDr["EMP_NAME"].ToString().Trim().Length == 0 ? base.UserInfo.EMP_NAME : custDr["EMP_NAME"].ToString());
                                    body = body.Replace("[Telephone]", custDr["EMP_PHONE_NO"].ToString().Trim().Length == 0 ? base.UserInfo.EMP_PHONE_NO : custDr["EMP_PHONE_NO"].ToString());
                                    body = body.Replace("[Company Name]", companyInfo.CP_NAME);
                                    body = body.Replace("[Send Date]", DateTime.Now.ToShortDateString());

                                    string sender = companyInfo.CP_NAME;
                                    string recipient = custDr["CCM_EMAIL"].ToString().Trim();

                                    SendMailFunctionBL.SendMail2(recipient, subject, body, sender);
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 格式化时间
    /// </summary>
    /// <param name="o"></param>
    /// <returns></returns>
    public string FormatDate(object o)
    {
        // Values that Method.FixToDateTime cannot turn into a date come back as DateTime.MinValue
        // and are shown as null. Other values use the current culture's short date pattern,
        // "{0:d}".
        DateTime date = Method.FixToDateTime(o);
        if (date == DateTime.MinValue)
        {
            return null;
        }
        else
        {
            return string.Format("{0:d}", date);
        }
    }

    /// <summary>
    /// 保存
    /// </summary>
    private bool IsSaved
    {
        get
        {
            // A missing flag is stored as false on first read, so the cast below always finds a
            // bool.
            object o = this.ViewState["__IsSaved"];
            if (o == null)
            {
                this.ViewState["__IsSaved"] = false;
            }
            return (bool)this.ViewState["__IsSaved"];
        }
        set
        {
            this.ViewState["__IsSaved"] = value;
        }
    }

    #region 权限

    /// <summary>
    /// 是否可修改
    /// </summary>
    /// <returns></returns>
    protected bool IsEnableEdit()
    {
        // Needs PromotionID in ViewState; it is set when an existing promotion is opened or a new
        // one is inserted.
        string promoId = this.ViewState["PromotionID"].ToString();

        bool retFlg = false;
        bool bEdit = false;

        // Editing needs both the modify permission for this screen and a promotion that exists and
        // is not finished.
        bool bAuth = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.MarketAnalysis_OperationPromotion, ConstantEnum.Operate.Modify);

        Promotion p = promotionBL.GetPromotionByID(Method.FixToInt(promoId));
        if (p != null)
        {
            if (p.PRO_STAT_CD != (int)ConstantEnum.PromStat.finished || p.PRO_STAT_CD == null)
            {
                bEdit = true;
            }
        }

        if (bEdit)
        {
            if (bAuth)
            {
                retFlg = true;
            }
        }

        return retFlg;
    }

    #endregion
    #endregion

    protected void lbtnProductNo_Click(object sender, EventArgs e)
    {
        // Rebinds after the product dialog returns so the grid and its remove button are
        // refreshed.
        this.BindgvProductList();
    }

    protected void lbtnCustomerGroupName_Click(object sender, EventArgs e)
    {
        // Rebinds after the group profile dialog returns, reading the Session table again.
        this.BindgvCustGroupList();
    }
}
