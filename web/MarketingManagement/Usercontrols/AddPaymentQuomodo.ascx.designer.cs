public partial class MarketingManagement_Usercontrols_AddPaymentQuomodo
{
    protected System.Web.UI.WebControls.TextBox txt_SCP_PAY_PERC;
    protected System.Web.UI.WebControls.TextBox txt_SCP_PAY_AMT;
    protected System.Web.UI.WebControls.TextBox txt_SCP_PAY_DT;
    protected System.Web.UI.WebControls.Button btn_Save;
    protected System.Web.UI.WebControls.Button btn_Cancel;
}
