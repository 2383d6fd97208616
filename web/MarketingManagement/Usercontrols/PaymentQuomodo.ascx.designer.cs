public partial class MarketingManagement_Usercontrols_PaymentQuomodo
{
    protected System.Web.UI.WebControls.Panel MastSheet;
    protected System.Web.UI.WebControls.Button btnAdd;
    protected System.Web.UI.WebControls.Button btnDelete;
    protected System.Web.UI.WebControls.GridView gv_Payment;
    protected System.Web.UI.WebControls.Panel DetailEdit;
    protected MarketingManagement_Usercontrols_AddPaymentQuomodo AddPaymentQuomodo1;
}
