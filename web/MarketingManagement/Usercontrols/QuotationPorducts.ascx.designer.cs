public partial class MarketingManagement_Usercontrols_QuotationPorducts
{
    protected System.Web.UI.WebControls.Panel MastSheet;
    protected System.Web.UI.WebControls.Button btn_Add;
    protected System.Web.UI.WebControls.Button btn_Del;
    protected System.Web.UI.WebControls.GridView gv_Producets;
    protected ValraLix.AspNetPager pagerNav;
    protected System.Web.UI.WebControls.TextBox txt_Total;
    protected System.Web.UI.WebControls.Label lbl_Money;
    protected System.Web.UI.WebControls.Panel DetailEdit;
    protected MarketingManagement_Usercontrols_AddQuotationPorducts AddQuotationPorducts1;
}
