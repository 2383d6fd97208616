public partial class MarketingManagement_Usercontrols_AddQuotationPorducts
{
    protected System.Web.UI.WebControls.TextBox txt_QUIT_SKNO;
    protected System.Web.UI.WebControls.ImageButton ibtn_Searche;
    protected System.Web.UI.WebControls.TextBox txt_QUIT_SKNAME;
    protected System.Web.UI.WebControls.TextBox txt_QUIT_UNIT;
    protected System.Web.UI.WebControls.DropDownList ddl_QUIT_UNIT;
    protected System.Web.UI.WebControls.TextBox txt_QUIT_QTY;
    protected System.Web.UI.WebControls.TextBox txt_QUIT_PRICE;
    protected System.Web.UI.WebControls.DropDownList ddl_QUIT_PAYMODE;
    protected System.Web.UI.WebControls.DropDownList ddl_QUIT_PAYTERM;
    protected System.Web.UI.WebControls.Button btn_Save;
    protected System.Web.UI.WebControls.Button btn_Cancel;
}
