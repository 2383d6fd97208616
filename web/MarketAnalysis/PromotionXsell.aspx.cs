/*
 * Lets a user review the cross-sell promotions for one customer, set each promotion's status and
 * rejection reason, and record the exchange as a communication activity. The customer comes from
 * the CustKey query value and is cached in ViewState through Cust. Page_Load checks update
 * permission, fills the customer and contact fields, localises the grid headers and binds the
 * grid. gvXsell_RowDataBound fills each row's dropdowns from code tables and restores their saved
 * values, and ddlPromStatus_SelectedIndexChanged enables the reject-reason list only for status 1.
 * btnSave_Click updates each promotion with a non-zero status after a state check, then adds one
 * activity that summarises every row.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL;

public partial class MarketAnalysis_PromotionXsell : PageBase
{
    private CustBLL custBL = new CustBLL();
    private CustContactManBLL contactBL = new CustContactManBLL();
    PromotionBL promotionBL = new PromotionBL();
    private CustCommunicationBL ccBl = new CustCommunicationBL();

    #region 属性

    /// <summary>
    /// The customer is loaded on first access from CustKey and stored in ViewState, so later reads
    /// in the same request and on postbacks skip the lookup.
    /// </summary>
    private Cust Cust
    {
        get
        {
            //缓存'访问过的'对象
            Cust cust = this.ViewState["CurrentCust"] as Cust;

            if (cust == null)
            {
                string custKey = Request.QueryString["CustKey"];
                cust = custBL.SearchCustByKey(custKey);
                this.ViewState["CurrentCust"] = cust;
            }

            return cust;
        }
    }

    /// <summary>
    /// This is set to true only when the user lacks update permission. gvXsell_RowDataBound reads
    /// it to lock each row's status list, and the value persists across postbacks, where the grid
    /// is bound again.
    /// </summary>
    bool ReadOnly
    {
        get
        {
            object obj = ViewState["__ReadOnly"];

            if (obj == null)
            {
                // An absent value is stored as false first, so the cast below never meets null.
                ViewState["__ReadOnly"] = false;
            }

            return (bool)ViewState["__ReadOnly"];
        }
        set
        {
            ViewState["__ReadOnly"] = value;
        }
    } 

    #endregion

    #region 自定义方法

    /// <summary>
    /// 加载数据
    /// </summary>
    private void InitializeData()
    {
        txtCustName.Text = Cust.CUS_NM_LINE;
        txtAddress.Text = Cust.CUS_ADDRESS_DETAILS;

        //默认显示的联系人和电话
        DataTable dt = contactBL.GetList(Cust.CUST_KEY);
        ddlContact.DataTextField = "CCM_NAME";
        ddlContact.DataValueField = "CCM_KEY";
        ddlContact.DataSource = dt;
        ddlContact.DataBind();
        SetContactTelephone(ddlContact.SelectedValue);

        UIHelper.ChangeControlsEnable(txtCustName, false);
        UIHelper.ChangeControlsEnable(txtAddress, false);
        UIHelper.ChangeControlsEnable(txtTelephone, false);
    }

    /// <summary>
    /// 绑定交叉销售信息
    /// </summary>
    private void BindgvXsell()
    {
        DataTable promotions = promotionBL.GetXsellByCustKey(Cust.CUST_KEY);
        gvXsell.DataSource = promotions;
        gvXsell.DataBind();
    }

    /// <summary>
    /// 联系人修改时修改电话
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlContact_SelectedIndexChanged(object sender, EventArgs e)
    {
        SetContactTelephone(ddlContact.SelectedValue);
    }

    /// <summary>
    /// 根据选中联系人修改联系电话
    /// </summary>
    /// <param name="CCM_KEY"></param>
    private void SetContactTelephone(string CCM_KEY)
    {
        // A key with no matching contact leaves the previous telephone text in place.
        CustContactMan contact = contactBL.GetCustContactManByKey(CCM_KEY);
        if (contact != null)
        {
            txtTelephone.Text = contact.CCM_TEL;
        }
    }
    #endregion 自定义方法

    /// <summary>
    /// 绑定表头的多语言
    /// </summary>
    private void InitMulti()
    {
        // Column 0 keeps its header from the markup, and columns 1 to 6 take localised text, so
        // reordering grid columns means changing these indexes.
        gvXsell.Columns[1].HeaderText = GetMutillanguage("MarketAnalysis_PromotionName");
        gvXsell.Columns[2].HeaderText = GetMutillanguage("MarketAnalysis_ProductNo");
        gvXsell.Columns[3].HeaderText = GetMutillanguage("MarketAnalysis_ProductName");
        gvXsell.Columns[4].HeaderText = GetMutillanguage("MarketAnalysis_Description");
        gvXsell.Columns[5].HeaderText = GetMutillanguage("MarketAnalysis_MarketStatus");
        gvXsell.Columns[6].HeaderText = GetMutillanguage("CODE_DESCR_AXS_REJ_REASON_CD_CAPTION");
    }

    #region 页面事件
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Without Update rights the page is view-only: the contact and content inputs are
            // disabled, Save is hidden and Close asks for no confirmation.
            bool haxAuth = Authorization.Validate(UserInfo.USER_ID
                    , ConstantEnum.UserControl.MarketAnalysis_PromotionXsell
                    , ConstantEnum.Operate.Update);
            if (!haxAuth)
            {
                ReadOnly = true;
                UIHelper.ChangeControlsEnable(ddlContact, false);
                UIHelper.ChangeControlsEnable(txtCommunicateContent, false);
                btnSave.Visible = false;
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            }
            else
            {
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }

            // These run after ReadOnly is settled, because the row binding inside BindgvXsell
            // reads it.
            InitializeData();
            InitMulti();
            BindgvXsell();
        }
    }

    /// <summary>
    /// 保存操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Text = "";
        string remarks = "";
        bool updateFailed = false;
        // Each data row is visited in grid order, and the promotion ID comes from the
        // CommandArgument of the row's ibtnEdit button.
        foreach (GridViewRow gvr in gvXsell.Rows)
        {
            if (gvr.RowType == DataControlRowType.DataRow)
            {
                ImageButton lbtnPromotionName = (ImageButton)gvr.FindControl("ibtnEdit");
                HiddenField hdfPromotionName = (HiddenField)gvr.FindControl("hdfPromotionName");
                DropDownList ddlPromStatus = (DropDownList)gvr.FindControl("ddlPromStatus");
                DropDownList ddlRejectReason = (DropDownList)gvr.FindControl("ddlRejectReason");
                int promotionID = Convert.ToInt32(lbtnPromotionName.CommandArgument);
                int promStatus = Convert.ToInt32(ddlPromStatus.SelectedValue);
                int? rejectReason;
                // An empty reject selection is stored as null instead of being parsed.
                if (ddlRejectReason.SelectedValue == "")
                {
                    rejectReason = null;
                }
                else
                {
                    rejectReason = Convert.ToInt32(ddlRejectReason.SelectedValue);
                }

                int Promversion = 0;
                string Promremarks = "";

                // Rows with status 0 are not written to storage, but they still add a line to the
                // activity remarks.
                if (promStatus != 0)
                {
                    // StatusChanged is checked before each update. A result of 1 lets the update
                    // go ahead; 0 shows the deleted message and closes the window; any other value
                    // shows the state-changed warning and closes. Both early returns skip the
                    // activity, but updates already made to earlier rows remain.
                    int i = promotionBL.StatusChanged(promotionID);
                    if (i == 1)
                    {
                        bool b = promotionBL.UpdateXsell(promotionID, promStatus, rejectReason, Promversion, Promremarks, UserInfo.EMP_EMP_NO);
                        // A failed update stops the loop and rebinds the grid. The activity is
                        // still added below with the remarks gathered so far, but the success
                        // message is withheld.
                        if (!b)
                        {
                            updateFailed = true;
                            lblMessage.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                            BindgvXsell();
                            break;
                        }
                    }
                    else if (i == 0)
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                        ExecuteClientFunction("CloseWindow()");
                        return;
                    }
                    else
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                        ExecuteClientFunction("CloseWindow()");
                        return;
                    }
                }

                // Each row adds a localised promotion label with its name and a status label with
                // the chosen status text, each followed by ';'. It adds the reject reason only
                // when the status is 1 and a reason was chosen, and then ends the line with CRLF,
                // so two rows give two lines.
                remarks += GetMutillanguageWithColon("MarketAnalysis_Promotion");
                remarks += hdfPromotionName.Value;
                remarks += ";";
                remarks += GetMutillanguageWithColon("CODE_DESCR_PRO_STAT_CD_CAPTION");
                remarks += ddlPromStatus.SelectedItem.Text;
                remarks += ";";

                if (promStatus == 1)
                {
                    if (ddlRejectReason.SelectedValue != "")
                    {
                        remarks += GetMutillanguageWithColon("CODE_DESCR_AXS_REJ_REASON_CD_CAPTION");
                        remarks += ddlRejectReason.SelectedItem.Text;
                    }
                }

                remarks += "\r\n";
            }
        }

        Activity activity = new Activity();
        // The subject is 'Auto:' followed by the current time in yyyyMMddHHmmssfff form.
        activity.ActKey = IDGenerator.GetID(ConstantEnum.AutoIDType.ACT_KEY);
        activity.ActType = 2;
        activity.ActSubject = "Auto:" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
        // The activity is tied to the customer and the currently selected contact, with the
        // free-text content as remarks and the per-row summary as the description.
        activity.ActCusKey = Cust.CUST_KEY;
        activity.ActCcmKey = ddlContact.SelectedValue;
        activity.ActRelateKey = string.Empty;
        activity.ActContactDesc = string.Empty;
        activity.ActStatus = 1;
        activity.ActRemarks = txtCommunicateContent.Text;
        activity.ActCreateBy = UserInfo.EMP_EMP_NO;
        activity.ActCreateDt = DateTime.Now;
        activity.ActUpdateBy = UserInfo.EMP_EMP_NO;
        activity.ActUpdateDt = DateTime.Now;
        activity.ActAssignTo = UserInfo.EMP_EMP_NO;
        activity.ActDescription = remarks;

        ActivityBL activityBL = new ActivityBL();
        // On success the opener receives returnValue true even if a promotion update failed. Only
        // a save with no failed update disables Save and lets Close skip the confirmation.
        if (activityBL.Add(activity))
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.MarketAnalysis_PromotionXsell, activity.ActKey, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.ADD);
            ExecuteClientFunction("window.returnValue = true;");
            if (!updateFailed)
            {
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                btnSave.Enabled = false;
                lblMessage.Text = GetMutillanguage("COMMON_Message_Save_OK");
            }
        }
        else
        {
            lblMessage.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
        // The grid is rebound in every outcome that reaches this point, so the rows show the
        // stored statuses rather than the submitted dropdown values.
        BindgvXsell();
    }

    /// <summary>
    /// 发送状态改变时拒绝原因跟随改变
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlPromStatus_SelectedIndexChanged(object sender, EventArgs e)
    {
        DropDownList ddl = (DropDownList)sender;

        // The dropdown's parent is its cell and the cell's parent is the row, which is where the
        // matching reject list is looked up; if it is not found, nothing changes.
        DropDownList ddlReject = ddl.Parent.Parent.FindControl("ddlRejectReason") as DropDownList;
        if (ddlReject == null)
            return;

        if (ddl.SelectedValue == "1")
        {
            ddlReject.Enabled = true;
        }
        else
        {
            // Any status other than 1 resets the reject list to its first item and disables it, so
            // a previously chosen reason is not kept.
            ddlReject.SelectedIndex = 0;
            ddlReject.Enabled = false;
        }
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
    } 

    #endregion 页面事件

    protected void gvXsell_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The column 4 text is passed through Method.SubString with 30 before display.
            e.Row.Cells[4].Text = Method.SubString(e.Row.Cells[4].Text, 30);

            DropDownList ddlPromStatus = (DropDownList)e.Row.FindControl("ddlPromStatus");
            // Both lists are rebuilt from the AXS_STATUS_CD and AXS_REJ_REASON_CD code tables on
            // every bind, and then set from the row's hidden fields.
            UIHelper.BindCodesToDdl(ddlPromStatus, "AXS_STATUS_CD", false);

            DropDownList ddlRejectReason = (DropDownList)e.Row.FindControl("ddlRejectReason");
            UIHelper.BindCodesToDdl(ddlRejectReason, "AXS_REJ_REASON_CD", true);

            HiddenField hdfPromStatus = (HiddenField)e.Row.FindControl("hdfPromStatusCD");
            HiddenField hdfRejectReason = (HiddenField)e.Row.FindControl("hdfRejectReasonCD");
            // A stored status selects its item and enables the reject list only when it is 1. Rows
            // with no stored status keep the default selection, with the reject list disabled.
            if (!string.IsNullOrEmpty(hdfPromStatus.Value))
            {
                ddlPromStatus.SelectedValue = hdfPromStatus.Value;
                if (hdfPromStatus.Value == "1")
                {
                    ddlRejectReason.Enabled = true;
                }
                else
                {
                    ddlRejectReason.Enabled = false;
                }
            }
            else
            {
                ddlRejectReason.Enabled = false;
            }

            // A stored reason is selected even when the list is disabled, so it is still shown.
            if (!string.IsNullOrEmpty(hdfRejectReason.Value))
            {
                ddlRejectReason.SelectedValue = hdfRejectReason.Value;
            }
            LinkButton lbtnPromotionName = (LinkButton)e.Row.FindControl("lbtnPromotionName");
            // The promotion link opens CreateOrEditPromotion in VIEW mode in an 800 by 580 dialog,
            // using the link's CommandArgument as the PromotionID.
            string url = "MarketAnalysis/CreateOrEditPromotion.aspx?OP={0}&PromotionID={1}";
            ShowModalDialog2(lbtnPromotionName, "MarketAnalysis_ViewPromotion", string.Format(url, "VIEW"
                , lbtnPromotionName.CommandArgument), 800, 580, true);

            // In read-only mode only the status list is locked here.
            if (ReadOnly)
            {
                UIHelper.ChangeControlsEnable(ddlPromStatus, false);
            }
        }
    }

}
