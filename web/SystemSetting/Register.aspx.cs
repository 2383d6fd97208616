/*
 * Shows whether the product is registered, along with the machine code, serial number, company
 * name and user count. The user can register, re-register or unregister through the shared
 * registerClientBll field. Registration first goes through RegisterProduct; result code 9 reveals
 * the registration code row, and the next click checks the typed code locally with
 * LocalCheckRegCode. After a success, InitData runs again so the panels and user count follow the
 * new state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
public partial class SystemSetting_Register : PageBase
{
    /// <summary>
    /// Shared by all handlers within a request; InitData creates its own separate instance to read
    /// the company info.
    /// </summary>
    RegisterClientBll registerClientBll = new RegisterClientBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //初始化界面
            InitData();
        }
        // Page_Load runs before click handlers, so the message is cleared on every request and
        // only text set by this request's handler is shown.
        lblMsg.Text = "";
       
    }
    #region 初始化、赋值方法
    private void InitData()
    {
        // The registered state shows ReRegister and btnReReg and hides btnCreateRegNo; the
        // unregistered branch leaves btnCreateRegNo's visibility as it was.
        if (RegisterClientBll.ConfigInfo.IsRegister == false)
        {
            this.NotReg.Visible = true;
            this.ReRegister.Visible = false;
            this.btnReReg.Visible =  false ;
        }
        else
        {
            this.ReRegister.Visible = true;
            this.NotReg.Visible = false;
            this.btnCreateRegNo.Visible = false;
            this.btnReReg.Visible =  true ;
        }
        this.lblMachineNo.Text = RegisterClientBll.ConfigInfo.MachineCode;
        #region 注册信息
        RegisterClientBll registerClientBll = new RegisterClientBll();
        COMPANY_INFO model = registerClientBll.GetCompanyInfoModel();
        if (model !=null)
        {
            this.txtSerialNum.Text = model.CP_SERVICE_NO;
            this.txtCompanyName.Text = model.CP_NAME;
        }
        // The user count is shown only once registered: -1 shows the localized no-limit text,
        // while 25 is shown as "25".
        if (RegisterClientBll.ConfigInfo.IsRegister == true)
        {
            int uc = RegisterClientBll.ConfigInfo.UserCount;
            if (uc == -1)
                this.lblUserCount.Text = GetMutillanguage("Register_NoLimit");
            else
                this.lblUserCount.Text = uc.ToString();
        }
            
        #endregion
    }
    #endregion
    #region 创建注册码
    protected void btnCreateRegNo_Click(object sender, EventArgs e)
    {
        if (!this.Page.IsValid) return;
        // This script runs at the end whether the attempt succeeded or not, but the early returns
        // for an empty code or for flag 1 or 2 skip it.
        string script = "window.returnValue=true;";
        if (this.trRegCode.Visible == true)
        {
            //根据注册码来注册此机器
            if(string.IsNullOrEmpty(this.txtRegCode.Text))
            {
                lblMsg.Text = GetMutillanguage("Register_Msg_RegCodeCantNull");
                return ;
            }
            int flag = registerClientBll.LocalCheckRegCode(this.txtSerialNum.Text, this.txtCompanyName.Text, lblMachineNo.Text, this.txtRegCode.Text);
            // Flag 1 means a wrong code and flag 2 a failed save, and both return before the
            // switch. Flag 0 refreshes the view and reports success, and any other flag leaves the
            // message empty.
            if (flag == 1)
            {
                this.lblMsg.Text = GetMutillanguage("Register_Msg_RegCodeError");
                return;
            }
            if (flag == 2)
            {
                lblMsg.Text = GetMutillanguage("Register_Msg_SaveRegisterInfoError");
                return;
            }
            switch (flag)
            {
                case 0:
                    InitData();
                    this.lblMsg.Text = GetMutillanguage("Register_Msg_RegisterSuccessAndRelogin");
                    break;
                case 1:
                    this.lblMsg.Text = GetMutillanguage("Register_Msg_RegCodeError");
                    break;
                case 2:
                    this.lblMsg.Text = GetMutillanguage("Register_Msg_SaveRegisterInfoError");
                    break;
            }
        }
        else
        {
            int intRegisterResult;
            if (registerClientBll.RegisterProduct(this.txtSerialNum.Text, this.txtCompanyName.Text, lblMachineNo.Text, out intRegisterResult))
            {
                InitData();
                this.lblMsg.Text = GetMutillanguage("Register_Msg_RegisterSuccessAndRelogin");
                  
            }
            else
            {
                // Each listed result code maps to a localized message; an unlisted code leaves the
                // message empty.
                switch (intRegisterResult)
                {
                    case 1:
                        this.lblMsg.Text = GetMutillanguage("Register_Msg_SNError");
                        break;
                    case 2:
                        this.lblMsg.Text = GetMutillanguage("Register_Msg_CompanyNameError");
                        break;
                    case 3:
                        this.lblMsg.Text = GetMutillanguage("Register_Msg_RegisterServerErr");
                        break;
                    case 4:
                        this.lblMsg.Text = GetMutillanguage("Register_Msg_MachineCodeError");
                        break;
                    // Code 9 reveals the registration code row, so the next click takes the
                    // local-check branch.
                    case 9:
                        this.trRegCode.Visible = true;
                        this.lblMsg.Text = GetMutillanguage("Register_Msg_ConnRegServerError");
                        break;
                    case 10:
                        this.lblMsg.Text = GetMutillanguage("Register_Msg_SaveRegisterInfoError");
                        break;
                }
            }
        }

        ExecuteClientFunction(script);
    }
    #endregion
    
    #region 重新注册
    /// <summary>
    /// Follows the same flow as btnCreateRegNo_Click, but without the page validation or the
    /// empty-code check. Code 4 also runs the returnValue script inside the switch, so the script
    /// runs twice on that path.
    /// </summary>
    protected void btnReReg_Click(object sender, EventArgs e)
    {
        string serialNum = this.txtSerialNum.Text;
        string companyName = this.txtCompanyName.Text;
        string machineCode = this.lblMachineNo.Text;
        string regNo=this.txtRegCode.Text;
        string script = "window.returnValue=true;";
        if (this.trRegCode.Visible == true)
        {
            //根据注册码来注册此机器
            int flag = registerClientBll.LocalCheckRegCode(serialNum, companyName, machineCode, regNo);
            if (flag == 1)
            {
                lblMsg.Text = GetMutillanguage("Register_Msg_RegCodeError");
                return;
            }
            else if (flag == 2)
            {
                lblMsg.Text = GetMutillanguage("Register_Msg_SaveRegisterInfoError");
                return;

            }
            else if (flag == 0)
            {
                InitData();
                this.lblMsg.Text = GetMutillanguage("Register_Msg_RegisterSuccessAndRelogin");
            }
        }
        else
        {
            int intRegisterResult;
            if (!registerClientBll.RegisterProduct(serialNum, companyName, machineCode, out intRegisterResult))
            {
                switch (intRegisterResult)
                {
                    case 1:
                        lblMsg.Text = GetMutillanguage("Register_Msg_SNError");
                        break;
                    case 2:
                        lblMsg.Text = GetMutillanguage("Register_Msg_CompanyNameError");
                        break;
                    case 3:
                        lblMsg.Text = GetMutillanguage("Register_Msg_RegisterServerErr");
                        break;
                    case 4:
                        lblMsg.Text = GetMutillanguage("Register_Msg_MachineCodeError");
                        this.ExecuteClientFunction(script);
                        break;
                    case 9:
                        lblMsg.Text = GetMutillanguage("Register_Msg_ConnRegServerError");
                        this.trRegCode.Visible = true;
                        break;
                    case 10:
                        lblMsg.Text = GetMutillanguage("Register_Msg_SaveRegisterInfoError");
                        break;
                }
            }
            else
            {
                InitData();
                this.lblMsg.Text = GetMutillanguage("Register_Msg_RegisterSuccessAndRelogin");
                
            }
        }

        ExecuteClientFunction(script);
    }

    
    #endregion
    protected void btnUnRegister_Click(object sender, EventArgs e)
    {
        // A successful unregister reruns InitData so the panels follow the updated registration
        // state; on failure only the message changes.
        if (registerClientBll.UnRegister())
        {
            lblMsg.Text = GetMutillanguage("Register_Msg_Unregister_Sucess");
            InitData();
        }
        else
        {
            lblMsg.Text = GetMutillanguage("Register_Msg_Unregister_Fail");
        }

        
    }
}
