/*
 * Lists a few emails linked to one customer, named by the custkey query value, with a dialog for
 * the full list and one for each email. On first load it sets localized headers, keeps the key in
 * view state for postbacks, binds the grid and wires btnMoreRevalant to MoreCustEmailList.aspx.
 * Each bound row fills its recipient label from EmailBLL and links its subject to
 * EmailRecordInfo.aspx. The postback handlers rebind the grid, and one also sets returnValue on
 * the parent window.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.UI.WebControls;
using ASP;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using System.Data;

using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class CustomerResource_RelationCustEmail : PageBase
{
    #region 属性
    /// <summary>
    /// Passed as the last argument to GetEmailsByEmailType for every row's recipient text.
    /// </summary>
    private const int MaxNumber = 20;
    #endregion


    #region Profile
    /// <summary>
    /// 获取自上次升级以来的Profile
    /// </summary>
    protected new DefaultProfile Profile
    {
        get
        {
            // Casts the context profile to DefaultProfile; a profile of any other type makes the
            // cast throw.
            return ((DefaultProfile)(this.Context.Profile));
        }
    }
    #endregion
    #region 获取应用程序对象
    /// <summary>
    /// 获取应用程序对象
    /// </summary>
    protected new Global ApplicationInstance
    {
        get
        {
            // Casts the context's application object to Global, throwing if it is another type.
            return ((Global)(this.Context.ApplicationInstance));
        }
    }
    #endregion

    #region 属性
    /// <summary>
    /// 原始数据
    /// </summary>
    private string CustKey
    {
        get
        {
            // Empty string until Page_Load stores the key.
            if (this.ViewState["CustKey"] != null)
                return this.ViewState["CustKey"].ToString();
            else
                return string.Empty;
        }
        set
        {
            this.ViewState["CustKey"] = value;
        }
    }
    #endregion
    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            if (Request["custkey"] != null)
            {
                InitMutilLanguage();
                CustKey = Method.QueryString("custkey");
                BindGrid();
                // The dialog URL uses the stored key, encoded.
                ShowModalDialog2(btnMoreRevalant, "CustomerResource_RelateEmail", "CustomerResource/MoreCustEmailList.aspx?custkey=" + EncodeQueryValue(CustKey), 715, 530, true);
            }
        }
    }

    private static string EncodeQueryValue(string value)
    {
        // Any apostrophe left after UrlEncode becomes %27, so the URL text carries none.
        return HttpUtility.UrlEncode(value).Replace("'", "%27");
    }

     #endregion

    #region 初始化多国语言
    /// <summary>
    /// 初始化多国语言
    /// </summary>
    private void InitMutilLanguage()
    {
        gvRelation.Columns[0].HeaderText = GetMutillanguage("CustomerService_Subject");
        gvRelation.Columns[1].HeaderText = GetMutillanguage("CustomerResource_EmailSender");
        gvRelation.Columns[2].HeaderText = GetMutillanguage("CustomerResource_EmailTo");
        gvRelation.Columns[3].HeaderText = GetMutillanguage("CustomerResource_RelationMgr");
        gvRelation.Columns[4].HeaderText = GetMutillanguage("SystemSetting_SendDateTime");
    }
    #endregion
    #region BindGrid（显示）
    /// <summary>
    /// 显示
    /// </summary>
    /// <returns></returns>
    private void BindGrid()
    {
            EmailBLL bll = new EmailBLL();
            // Passes the text "TOP 3", the key and the signed-in employee number; the list is
            // bound as it comes back.
            List<Email> ints = bll.GetListByCustKey("TOP 3", CustKey, UserInfo.EMP_EMP_NO);
            gvRelation.DataSource = ints;
            gvRelation.DataBind();      
    }
    #endregion
    #region lbtnCustName_Click（编辑）
    /// <summary>
    /// （编辑）联系人
    /// </summary>
    protected void lbtnCustName_Click(object sender, EventArgs e)
    {
        BindGrid();
        // btnMoreRevalant becomes visible only when the rebound grid is empty; it is not hidden
        // here.
        if (this.gvRelation.Rows.Count == 0)
        {
            this.btnMoreRevalant.Visible = true;
        }
    }

    #endregion
    #region btnMoreRevalant_Click（获取返回值）
    /// <summary>
    /// 获取返回值
    /// </summary>
    protected void btnMoreRevalant_Click(object sender, EventArgs e)
    {
        BindGrid();
        // After the rebind, browser script sets the parent window's returnValue to true.
        ExecuteClientFunction("window.parent.returnValue = true;");
    }
    #endregion
    #region gvRelation_RowDataBound（绑定）
    /// <summary>
    /// 绑定
    /// </summary>
    protected void gvRelation_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lnkSubject = e.Row.FindControl("lnkSubject") as LinkButton;
            HiddenField hfEmailKey = e.Row.FindControl("hfEmailKey") as HiddenField;
            Label lblToEmails = e.Row.FindControl("lblToEmails") as Label;
            // One EmailBLL call per bound row, with type 1, the row's email key converted by
            // Method.FixToInt, and MaxNumber.
            lblToEmails.Text = new EmailBLL().GetEmailsByEmailType(1, Method.FixToInt(hfEmailKey.Value), MaxNumber);
            // The subject link opens EmailRecordInfo.aspx with op 0 and the row's email key.
            ShowModalDialog2(lnkSubject, "COMMON_LABLE_MAILRECORD", "CustomerResource/EmailRecordInfo.aspx?op=" + 0.ToString() + "&emailKey=" + hfEmailKey.Value, 880, 700, true);

        }
    }
    #endregion

}
