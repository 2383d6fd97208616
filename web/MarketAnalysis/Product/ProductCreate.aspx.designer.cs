public partial class MarketAnalysis_Product_ProductCreate
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtProdCD;
    protected System.Web.UI.WebControls.TextBox txtProdName;
    protected System.Web.UI.WebControls.DropDownList ddlProdClass;
    protected System.Web.UI.WebControls.TextBox txtProdPrice;
    protected System.Web.UI.WebControls.TextBox txtMinPrice;
    protected System.Web.UI.WebControls.DropDownList ddlProdUM;
    protected System.Web.UI.WebControls.TextBox txtProdSpec;
    protected System.Web.UI.WebControls.DropDownList ddlProdAuxUM;
    protected System.Web.UI.WebControls.TextBox txtAuxQty;
    protected System.Web.UI.WebControls.RegularExpressionValidator revProdAuxQty;
    protected System.Web.UI.WebControls.CheckBox chkSaleStatus;
    protected System.Web.UI.WebControls.TextBox txtProdLongDesc;
    protected System.Web.UI.WebControls.Label lblProdLongDesc;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdDefault;
    protected System.Web.UI.WebControls.TextBox txtProdDefault;
    protected System.Web.UI.HtmlControls.HtmlImage imgProd;
    protected System.Web.UI.HtmlControls.HtmlInputFile flUpload;
    protected System.Web.UI.WebControls.RegularExpressionValidator revProdPictureFile;
    protected Usercontrols_EditInfo EdInfo;
    protected System.Web.UI.WebControls.Button btnAdd;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnCancel;
}
