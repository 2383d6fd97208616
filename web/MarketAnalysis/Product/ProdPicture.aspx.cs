/*
 * On first load, looks up the stored picture for the product code in the ProdCD request value and
 * writes its bytes to the response as a JPEG image.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.MarketAnalysis.Product;

public partial class MarketAnalysis_Product_ProdPicture : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first load sends the image; a postback writes nothing.
        if (!Page.IsPostBack)
        {
            string sProdCD = Request["ProdCD"].ToString();
            if (sProdCD != "")
            {
                ProductBL ProdBL = new ProductBL();
                byte[] Buffer = ProdBL.GetProdPicture(sProdCD);
                Response.ContentType = "image/jpeg";
                Response.AddHeader("X-Content-Type-Options", "nosniff");
                // A null or empty picture leaves the JPEG headers set but sends no body.
                if ((Buffer != null) && (Buffer.Length > 0)) Response.BinaryWrite(Buffer);
            }
        }
    }
}
