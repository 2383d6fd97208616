/*
 * Shows and saves the text of one opinion attached to an activity. On the first request the query
 * string values op, ACT_KEY and AO_KEY go into ViewState-backed properties, so they survive
 * postbacks. The page then sets up the close button, loads any existing opinion and fills the text
 * box. The save handler builds a fresh entity from those properties and the text box. It adds the
 * opinion unless op is 2, in which case it updates it.
 */
using System;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common.Controls;

public partial class SalesBehavior_ActivityOpinion : PageBase
{
    ActivityOpinionsBL aoBll = new ActivityOpinionsBL();
    /// <summary>
    /// Kept in ViewState and read as 0 when it was never set; it decides both the close-button
    /// wording and whether saving adds or updates.
    /// </summary>
    public int OperateIndex
    {
        get
        {
            if (ViewState["OperateIndex"] != null)
            {
                return (int)ViewState["OperateIndex"];
            }
            else
            {
                return 0;
            }
        }
        set
        {
            ViewState["OperateIndex"] = value;
        }
    }


    public bool IsEdit
    {
        get
        {
            // Only 2 selects the update path; any other value, including a missing op, makes
            // btnSave_Click add a new record.
            return OperateIndex == 2;
        }
    }
    public string ACT_KEY
    {
        get
        {
            if (ViewState["ACT_KEY"] != null)
            {
                return ViewState["ACT_KEY"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            ViewState["ACT_KEY"] = value;
        }
    }
    /// <summary>
    /// Read back through Method.FixToInt and 0 when absent; it is copied into AoKey on every save.
    /// </summary>
    public int AO_KEY
    {
        get
        {
            if (ViewState["AO_KEY"] != null)
            {
                return Method.FixToInt(ViewState["AO_KEY"]);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            ViewState["AO_KEY"] = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The query string is read only on the first request; later postbacks rely on the
            // values kept in ViewState.
            OperateIndex = Method.QueryStringToInt("op");
            ACT_KEY = Method.QueryString("ACT_KEY");
            AO_KEY = Method.QueryStringToInt("AO_KEY");
            InitMultiLanguage();
            AuthenticateUser();
            InitializeControl();
            BindData();
            SetButtonClick();
        }
        // Handlers wired in code are not kept between requests, so this stays outside the
        // IsPostBack check to let the save postback reach btnSave_Click.
        btnSave.Click += new EventHandler(btnSave_Click);
    }
    private void InitMultiLanguage()
    {

    }

    private void AuthenticateUser()
    {

    }

    /// <summary>
    /// 初始化应用控件
    /// </summary>
    private void InitializeControl()
    {
        //控制窗口按钮文言。
        if (OperateIndex == 0)
            CloseConfirm(btnClose, "COMMON_Button_Close", string.Empty, false);
        else
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
    }
    /// <summary>
    /// 绑定数据
    /// </summary>
    private void BindData()
    {
        // When a stored opinion with content is found, its activity key replaces the query string
        // value, so a save stays tied to that opinion's own activity.
        ActivityOpinions aoInfo = aoBll.GetModel(AO_KEY);
        if (aoInfo != null && !string.IsNullOrEmpty(aoInfo.AoContent))
        {
            txtContent.Text = aoInfo.AoContent;
            ACT_KEY = aoInfo.AoActKey;
        }
    }
    private void SetButtonClick()
    {
    }

    /// <summary>
    /// 返回信息
    /// </summary>
    private void btnSave_Click(object sender, EventArgs e)
    {
        // The creator and last-updater fields are both set to the current employee and time on
        // every save, whether it adds or updates.
        ActivityOpinions aoInfo = new ActivityOpinions();
        aoInfo.AoKey = this.AO_KEY;
        aoInfo.AoContent = txtContent.Text.Trim();
        aoInfo.AoActKey = ACT_KEY;
        aoInfo.AoCreateBy = UserInfo.EMP_EMP_NO;
        aoInfo.AoCreateDt = System.DateTime.Now;
        aoInfo.AoLstUpdateBy = UserInfo.EMP_EMP_NO;
        aoInfo.AoLstUpdateDt = System.DateTime.Now;
        if (!IsEdit)
        {
            // A successful add closes the window through client script; a failure keeps it open
            // and shows the localized error text.
            if (aoBll.Add(aoInfo))
            {
                WriteBusinessLog(ConstantEnum.LogClass.Activity_Opinions, ACT_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);
                ExecuteClientFunction("CloseWindow()");
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
        }
        else
        {
            // A successful update keeps the window open: it sets window.returnValue to true, turns
            // the close button into a plain Close without a prompt, and disables Save against a
            // second submit.
            if (aoBll.Update(aoInfo))
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                ExecuteClientFunction("window.returnValue = true;");
                CloseConfirm(btnClose, "COMMON_Button_Close", string.Empty, false);
                btnSave.Enabled = false;
                WriteBusinessLog(ConstantEnum.LogClass.Activity_Opinions, ACT_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
        }
    }
}
