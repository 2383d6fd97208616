/*
 * Shows product registration details and offers register, re-register, unregister and apply
 * actions. InitPage sets panel, label and button visibility: for the Server product type it reads
 * RegisterClientBll.ConfigInfo for edition and user count, otherwise it reads the online
 * registration record for AccessFrom. The register and apply buttons are bound to modal dialog
 * pages on the first request, and their click handlers only rerun InitPage to show whatever the
 * dialog changed. Unregistering goes through regBll.UnRegister and reports the outcome in lblMsg.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;


public partial class About : PageBase
{
    private RegisterClientBll regBll = new RegisterClientBll();

    /// <summary>
    /// Fixed at Server; it picks which branch of InitPage builds the page.
    /// </summary>
    private ConstantEnum.ProdType ProdTyp = ConstantEnum.ProdType.Server;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitPage();
            // Binds each button to a modal dialog page with a title resource key, width and
            // height; this is done only on the first request, not on postbacks.
            ShowModalDialog2(this.btnRegister, "Header_Label_ProductRegister", "SystemSetting/Register.aspx", 420, 250, true); //"注册"
            ShowModalDialog2(this.btnReRegister, "Header_Label_ProductRegister", "SystemSetting/Register.aspx", 420, 250, true); //"注册"
            ShowModalDialog2(this.btnApply, "About_Button_ApplyReg", "SystemSetting/ApplyRegister.aspx", 430, 400, true); //"申请产品注册"
            
        }

        // Page_Load runs before click handlers, so a message set by btnUnRegister_Click still
        // shows for that request and is cleared on the next postback.
        lblMsg.Text = "";
    }
    private void InitPage()
    {
        if (ProdTyp == ConstantEnum.ProdType.Server)
        {
            pOnlineVer.Visible = false;
            pFree.Visible = false;
            btnApply.Visible = false;
            lblExpiry.Visible = false;
            lblExpiryTo.Visible = false;
            //授权的版本、授权的用户等
            if (RegisterClientBll.ConfigInfo.IsRegister)
            {
                pServerVer.Visible = true;
                pRegistered.Visible = true;
                pUnregister.Visible = false;
                btnRegister.Visible = false;

                lblCompanyName.Text = regBll.GetCompanyInfoModel().CP_NAME;

                //产品属性
                switch (RegisterClientBll.ConfigInfo.ProductVer)
                {
                    case ProductRegister.ProductType.CRMPub:
                        lblProdName.Lankey = "CFS_CRM_EDITION_PUB";
                        break;
                    case ProductRegister.ProductType.CRMStandard:
                        lblProdName.Lankey = "CFS_CRM_EDITION_STD";//标准版
                        break;
                    case ProductRegister.ProductType.CRMProfession:
                        lblProdName.Lankey = "CFS_CRM_EDITION_PRO";//专业版
                        break;
                    default:
                        break;
                }

                //用户数
                int curNum = RegisterClientBll.ConfigInfo.UserCount;
                // A count of -1 is shown as the localized no-limit text instead of a number.
                if (curNum != -1)
                {
                    lblUserCount.Text = curNum.ToString();
                }
                else
                {
                    lblUserCount.Text = GetMutillanguage("Register_NoLimit");
                }

                btnReRegister.Visible = true;
                btnUnRegister.Visible = true;
            }
            else
            {
                pUnregister.Visible = true;
                pRegistered.Visible = false;
                btnRegister.Visible = true;

                btnReRegister.Visible = false;
                btnUnRegister.Visible = false;
            }
            // Runs after the registered/unregistered choice and overrides it: only the account
            // EMP000000 keeps any register or unregister button.
            if (UserInfo.EMP_EMP_NO != "EMP000000")
            {
                btnRegister.Visible = false;
                btnReRegister.Visible = false;
                btnUnRegister.Visible = false;
            }
        }
        else
        {
            pServerVer.Visible = false;
            pUnregister.Visible = false;
            btnRegister.Visible = false;
            btnUnRegister.Visible = false;
            btnReRegister.Visible = false;

            lblLimitUser.Visible = false;
            lblUserCount.Visible = false;

            lblExpiry.Visible = false;
            lblExpiryTo.Visible = false;

            pOnlineVer.Visible = true;
            OnlineReg reg = OnlineInfo.GetOnlineRegInfo(AccessFrom);
            // The registered panel appears only for a record with OR_VER_CD 2 and OR_STATUS_CD
            // other than 1; a null record falls through to the free panel.
            if (reg != null && reg.OR_VER_CD == 2 && reg.OR_STATUS_CD != 1)
            {
                pRegistered.Visible = true;
                pFree.Visible = false;
                btnApply.Visible = false;

                lblCompanyName.Text = reg.OR_COMPANY_NM;
                // User count and expiry labels stay hidden unless the record carries a positive
                // count or a non-null expiry.
                if (reg.OR_USER_COUNT != null && reg.OR_USER_COUNT > 0)
                {
                    lblLimitUser.Visible = true;
                    lblUserCount.Visible = true;
                    lblUserCount.Text = reg.OR_USER_COUNT.ToString();
                }
                if (reg.OR_EXPIRY != null)
                {
                    lblExpiry.Visible = true;
                    lblExpiryTo.Visible = true;
                    lblExpiryTo.Text = string.Format("{0:d}", reg.OR_EXPIRY);
                }
            }
            else
            {
                pFree.Visible = true;
                pRegistered.Visible = false;
                // The apply button stays visible only for the accounts EMP000001 and EMP000000.
                if (UserInfo.EMP_EMP_NO != "EMP000001" && UserInfo.EMP_EMP_NO != "EMP000000")
                {
                    btnApply.Visible = false;
                }
            }
        }

        //产品版本号
        lblVer.Text = System.Configuration.ConfigurationManager.AppSettings["AppVersion"].ToString();
    }
    #region 产品申请
    protected void btnApply_Click(object sender, EventArgs e)
    {
        //点击产品申请后刷新页面 更新lable状态
        InitPage();
    }
    protected void btnRegister_Click(object sender, EventArgs e)
    {
        //点击产品申请后刷新页面 更新lable状态
        InitPage();
    }
    protected void btnUnRegister_Click(object sender, EventArgs e)
    {
        // On success the page is rebuilt so it shows the unregistered state; on failure the
        // visibility is left as it was.
        if (regBll.UnRegister())
        {
            lblMsg.Text = GetMutillanguage("Register_Msg_Unregister_Sucess");
            InitPage();
        }
        else
        {
            lblMsg.Text = GetMutillanguage("Register_Msg_Unregister_Fail");
        }
    }
    #endregion
}
