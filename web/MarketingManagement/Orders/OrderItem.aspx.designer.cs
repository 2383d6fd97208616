using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class MarketingManagement_Orders_OrderItem
{
    protected TextBox txtProductNumber;
    protected TextBox txtProductName;
    protected ImageButton imgbtnSearchProduct;
    protected RequiredFieldValidator rfvProdName;
    protected TextBox txtProductPrice;
    protected TextBox txtProductSpec;
    protected TextBox txtProductUnit;
    protected TextBox txtProductUnitFlag;
    protected TextBox txtProductQTY;
    protected RequiredFieldValidator rfvQUIT_QTY;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected CompareValidator CompareValidator2;
    protected TextBox txtProductDIS;
    protected HiddenField hfDis;
    protected HtmlInputText txtProductFactPrice;
    protected RegularExpressionValidator RegularExpressionValidator2;
    protected CompareValidator CompareValidator1;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected HtmlInputText txtProductTotal;
    protected Button btnCreate;
    protected HtmlForm form1;
}
