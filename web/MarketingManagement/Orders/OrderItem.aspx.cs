/*
 * Adds or edits one order line in the DataTable kept in Session["OrderItemTable"], in a page that
 * runs as a dialog. On the first load, a Number in the query string selects an existing line, and
 * getOrderItem copies it into the form. Choosing a product through the search button copies the
 * product held in Session["PRODUCT"] into the form, unless a line with that product code already
 * exists. btnCreate_Click then appends a new row or overwrites the selected one, and closes the
 * window with a startup script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.MarketAnalysis;

public partial class MarketingManagement_Orders_OrderItem : PageBase
{
    /// <summary>
    /// Line number of the row being edited, taken from the query string on every request; it is
    /// null when the page adds a new line.
    /// </summary>
    private string NUMBER;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Makes the response expire at once, so a reopened dialog is fetched again rather than
        // shown from the browser cache.
        this.Page.Response.Expires = -1;
        // Page fields do not survive between requests, so this is set again on postbacks as well,
        // where btnCreate_Click needs it.
        NUMBER = Request["Number"] == null ? null : Request["Number"].ToString();
        if (!IsPostBack)
        {
            if (Request["Number"] != null)
            {
                NUMBER = Request["Number"].ToString();
                getOrderItem();
            }
            // Attached only on the first load, with the product search page and an 800 by 600 size
            // as arguments.
            PageBase.ShowModalDialog(this.imgbtnSearchProduct, "SEARCH_PRODUCT", " MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchSingle ", 800, 600, true);
        }
    }
    /// <summary>
    /// 获取订单明细
    /// </summary>
    protected void getOrderItem()
    {
        // Assumes the session table already exists; a missing entry makes the cast yield null and
        // this line throw.
        if (((DataTable)(Session["OrderItemTable"])).Rows.Count > 0)
        {
            // Doubling single quotes keeps a value such as a'b inside the filter literal, as
            // 'a''b'.
            string filter = "NUMBER='" + NUMBER.Replace("'", "''") + "'";
            DataRow[] row = ((DataTable)(Session["OrderItemTable"])).Select(filter);
            if (row.Length > 0)
            {
                this.txtProductNumber.Text = row[0]["PRODUCTNUMBER"].ToString();
                this.txtProductName.Text = row[0]["PRODUCTNAME"].ToString();
                this.txtProductPrice.Text = System.Convert.ToDecimal(row[0]["PRODUCTPRICE"]).ToString("0.00");
                this.txtProductFactPrice.Value = System.Convert.ToDecimal(row[0]["PRODUCTFACTPRICE"]).ToString("0.00");
                this.txtProductSpec.Text = row[0]["PRODUCTSPEC"].ToString();
                this.txtProductUnit.Text = row[0]["PRODUCTUNIT"].ToString();
                this.txtProductQTY.Text = row[0]["PRODUCTQTY"].ToString();
                // The discount is stored as a fraction and shown as a percentage: 0.85 becomes
                // "85.00". hfDis keeps the same percentage without formatting.
                this.txtProductDIS.Text = (System.Convert.ToDouble(row[0]["PRODUCTDIS"]) * 100).ToString("0.00");
                this.hfDis.Value = System.Convert.ToString(System.Convert.ToDouble(row[0]["PRODUCTDIS"]) * 100);
                this.txtProductTotal.Value = System.Convert.ToDecimal(row[0]["PRODUCTTOTAL"]).ToString("0.00");
                // With a zero price a discount means nothing, so the field is locked; otherwise a
                // lock left from an earlier request is removed.
                if (System.Convert.ToDouble(this.txtProductPrice.Text) == 0)
                {
                    this.txtProductDIS.Attributes.Add("readonly", "true");
                }
                else
                {
                    if (this.txtProductDIS.Attributes["readonly"] != null)
                    {
                        this.txtProductDIS.Attributes.Remove("readonly");
                    }
                }
            }
        }
    }
    /// <summary>
    /// 查看产品搜索
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgbtnSearchProduct_Click(object sender, ImageClickEventArgs e)
    {
        // Nothing happens when no product is held in the session.
        ProductSelect product = null;
        if (this.Session["PRODUCT"] != null)
        {
            product = (ProductSelect)this.Session["PRODUCT"];
        }
        if (product != null)
        {
            if (((DataTable)(Session["OrderItemTable"])).Rows.Count > 0)
            {
                // A null product code is matched as an empty string rather than throwing.
                string filter = "PRODUCTNUMBER='" + (product.ProdProdCd ?? "").Replace("'", "''") + "'";
                DataRow[] row = ((DataTable)(Session["OrderItemTable"])).Select(filter);
                // A product may appear on only one line; the form is filled only when no row has
                // this code yet.
                if (row.Length == 0)
                {
                    this.txtProductNumber.Text = product.ProdProdCd;
                    this.txtProductName.Text = product.ProdShortDesc;
                    this.txtProductPrice.Text = (product.ProdUnitPrice).ToString("0.00");
                    this.txtProductFactPrice.Value = (product.ProdUnitPrice).ToString("0.00");
                    this.txtProductSpec.Text = product.ProdSpec;
                    this.txtProductUnit.Text = product.ProdUnitMeasure;
                    if (System.Convert.ToDouble(this.txtProductPrice.Text) == 0)
                    {
                        this.txtProductDIS.Attributes.Add("readonly", "true");
                    }
                    else
                    {
                        if (this.txtProductDIS.Attributes["readonly"] != null)
                        {
                            this.txtProductDIS.Attributes.Remove("readonly");
                        }
                    }
                }
                else
                {
                    DisplayClientMessage("已经存在该产品！");
                }
            }
            else
            {
                // An empty table cannot hold a duplicate, so the product is copied directly.
                this.txtProductNumber.Text = product.ProdProdCd;
                this.txtProductName.Text = product.ProdShortDesc;
                this.txtProductPrice.Text = (product.ProdUnitPrice).ToString("0.00");
                this.txtProductFactPrice.Value = (product.ProdUnitPrice).ToString("0.00");
                this.txtProductSpec.Text = product.ProdSpec;
                this.txtProductUnit.Text = product.ProdUnitMeasure;
                if (System.Convert.ToDouble(this.txtProductPrice.Text) == 0)
                {
                    this.txtProductDIS.Attributes.Add("readonly", "true");
                }
                else
                {
                    if (this.txtProductDIS.Attributes["readonly"] != null)
                    {
                        this.txtProductDIS.Attributes.Remove("readonly");
                    }
                }
            }
            // Quantity, discount and total belong to the previously chosen product, so they are
            // cleared; this also runs after the duplicate message.
            this.txtProductQTY.Text = "";
            this.txtProductDIS.Text = "";
            this.hfDis.Value = "";
            this.txtProductTotal.Value = "";
        }
    }
    /// <summary>
    /// 订单明细
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        // An empty or zero quantity returns silently without closing the window; non-numeric text
        // makes the conversion throw.
        if (this.txtProductQTY.Text.Trim() == "" || System.Convert.ToDouble(this.txtProductQTY.Text.Trim()) == 0)
            return;
        // Totals above 9999999999999 are refused with a message and are not stored.
        if (System.Convert.ToDecimal(this.txtProductTotal.Value) > System.Convert.ToDecimal(9999999999999))
        {
            DisplayClientMessage("总计金额不能超过9999999999999!");
            return;
        }
        // No Number in the query string means a new line is appended; otherwise the selected line
        // is overwritten.
        if (Request["Number"] == null)
        {
            DataTable table = ((DataTable)(Session["OrderItemTable"]));
            DataRow productRow = table.NewRow();
            // Line numbers run 1 to n in table order: with 3 rows, the new one gets 4.
            productRow["NUMBER"] = table.Rows.Count + 1;
            productRow["PRODUCTQTY"] = System.Convert.ToDouble(this.txtProductQTY.Text.Trim() == "" ? "0" : this.txtProductQTY.Text.Trim());
            // The hidden percentage becomes a fraction, so 85 is stored as 0.85; an empty value
            // counts as 100, giving 1, which means no discount.
            productRow["PRODUCTDIS"] = (System.Convert.ToDouble(this.hfDis.Value.Trim() == "" ? "100" : this.hfDis.Value.Trim()) / 100);
            productRow["PRODUCTNAME"] = this.txtProductName.Text;
            productRow["PRODUCTNUMBER"] = this.txtProductNumber.Text;
            productRow["PRODUCTPRICE"] = System.Convert.ToDecimal(this.txtProductPrice.Text.Trim() == "" ? "0" : this.txtProductPrice.Text.Trim());
            productRow["PRODUCTSPEC"] = this.txtProductSpec.Text;
            productRow["PRODUCTFACTPRICE"] = System.Convert.ToDecimal(this.txtProductFactPrice.Value.Trim() == "" ? "0" : this.txtProductFactPrice.Value.Trim());
            productRow["PRODUCTTOTAL"] = System.Convert.ToDecimal(this.txtProductTotal.Value.Trim() == "" ? "0" : this.txtProductTotal.Value.Trim());
            productRow["PRODUCTUNIT"] = this.txtProductUnit.Text;
            productRow["PRODUCTUNITFLAG"] = true;
            ((DataTable)(Session["OrderItemTable"])).Rows.Add(productRow);
        }
        else
        {
            // Converting to an integer and back normalizes the text, so "03" is matched as '3';
            // non-numeric text throws.
            string filter = "NUMBER='" + System.Convert.ToString(System.Convert.ToInt32(NUMBER)) + "'";
            DataRow[] row = ((DataTable)(Session["OrderItemTable"])).Select(filter);
            if (row.Length > 0)
            {
                // The position is taken as the line number minus one, which holds only while rows
                // keep the 1 to n numbering that new rows are given.
                int rowIndex = System.Convert.ToInt32(NUMBER)-1;
                ((DataTable)(Session["OrderItemTable"])).Rows[rowIndex].BeginEdit();
                ((DataTable)(Session["OrderItemTable"])).Rows[rowIndex]["PRODUCTQTY"] = System.Convert.ToDouble(this.txtProductQTY.Text.Trim() == "" ? "0" : this.txtProductQTY.Text.Trim());
                ((DataTable)(Session["OrderItemTable"])).Rows[rowIndex]["PRODUCTDIS"] = (System.Convert.ToDouble(this.txtProductDIS.Text.Trim() == "" ? "100" : this.txtProductDIS.Text.Trim()) / 100);
                ((DataTable)(Session["OrderItemTable"])).Rows[rowIndex]["PRODUCTNAME"] = this.txtProductName.Text;
                ((DataTable)(Session["OrderItemTable"])).Rows[rowIndex]["PRODUCTNUMBER"] = this.txtProductNumber.Text;
                ((DataTable)(Session["OrderItemTable"])).Rows[rowIndex]["PRODUCTPRICE"] = System.Convert.ToDecimal(this.txtProductPrice.Text.Trim() == "" ? "0" : this.txtProductPrice.Text.Trim());
                ((DataTable)(Session["OrderItemTable"])).Rows[rowIndex]["PRODUCTSPEC"] = this.txtProductSpec.Text;
                ((DataTable)(Session["OrderItemTable"])).Rows[rowIndex]["PRODUCTFACTPRICE"] = System.Convert.ToDecimal(this.txtProductFactPrice.Value.Trim() == "" ? "0" : this.txtProductFactPrice.Value.Trim());
                ((DataTable)(Session["OrderItemTable"])).Rows[rowIndex]["PRODUCTTOTAL"] = System.Convert.ToDecimal(this.txtProductTotal.Value.Trim() == "" ? "0" : this.txtProductTotal.Value.Trim());
                ((DataTable)(Session["OrderItemTable"])).Rows[rowIndex]["PRODUCTUNIT"] = this.txtProductUnit.Text;
                ((DataTable)(Session["OrderItemTable"])).Rows[rowIndex]["PRODUCTUNITFLAG"] = true;
                ((DataTable)(Session["OrderItemTable"])).Rows[rowIndex].EndEdit();
            }
        }
        // Runs after both adding and editing: the script closes the dialog once the page reloads
        // in the browser.
        Page page = (Page)HttpContext.Current.Handler;
        page.ClientScript.RegisterStartupScript(page.GetType(), "click", "<script language='javascript'>window.close();</script>");
    }
}
