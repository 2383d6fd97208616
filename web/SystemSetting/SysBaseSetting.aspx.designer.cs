public partial class SystemSetting_SysBaseSetting
{
    protected System.Web.UI.WebControls.TextBox txtMoney;
    protected System.Web.UI.WebControls.CheckBox ckOrderCheck;
    protected System.Web.UI.WebControls.CheckBox ckOrderAgree;
    protected System.Web.UI.WebControls.CheckBox ckPriceCheck;
    protected System.Web.UI.WebControls.CheckBox ckPriceAgree;
    protected System.Web.UI.WebControls.CheckBox ckCheck;
    protected System.Web.UI.WebControls.CheckBox ckAudi;
    protected System.Web.UI.WebControls.RadioButtonList rblOrderCheck;
    protected System.Web.UI.WebControls.RadioButtonList rblOrderAgree;
    protected System.Web.UI.WebControls.RadioButtonList rblPriceCheck;
    protected System.Web.UI.WebControls.RadioButtonList rblPriceAgree;
    protected System.Web.UI.WebControls.DropDownList ddlOrderFinishFlag;
    protected System.Web.UI.WebControls.DropDownList ddlOrderEffFlag;
    protected System.Web.UI.WebControls.Button btnUpate;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
}
