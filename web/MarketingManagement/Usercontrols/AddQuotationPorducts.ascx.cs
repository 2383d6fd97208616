/*
 * Edits one quotation line item, either by adding a new item in a dialog or by changing an
 * existing row of a quotation item table. Edit mode starts when SetValue copies a row named by
 * Session["QuotitemTable"] and Session["RowIndex"] into the inputs and keeps both in ViewState.
 * Save and cancel test those two ViewState entries to choose their path. Product fields come from
 * the search dialog through Session["PRODUCT"], or from an Ajax lookup when the product number
 * loses focus. Saving validates first, then either writes back and raises RefreashList and
 * SetControlVisible for the host, or stores a new table in Session["Quotitem"] and closes the
 * parent window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Common.Ajax;
using System.Data.SqlClient;



public partial class MarketingManagement_Usercontrols_AddQuotationPorducts : UserControlBase
{

    #region 事件 定义

    public delegate void RefreashListHandler();

    /// <summary>
    /// Raised after an edited row has been written back to Session["QuotitemTable"], so the host
    /// can rebind its list from there.
    /// </summary>
    public event RefreashListHandler RefreashList;

    public delegate void SetControlVisibleHandler(bool visible);

    /// <summary>
    /// Raised with false when validation fails or when the search button is used in edit mode, and
    /// with true after an edit is saved or cancelled.
    /// </summary>
    public event SetControlVisibleHandler SetControlVisible;

    #endregion


    #region 页面属性设置

    /// <summary>
    /// Write-only switch that lets the host lock or unlock the product number box.
    /// </summary>
    public Boolean txt_QUIT_SKNO_Control_Enabled
    {
        set
        {
            this.txt_QUIT_SKNO.Enabled = value;
        }
    }

    #endregion

    #region 页面加载

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            OnInitialDisplay();
        }
        else
        {
            OnPostBack();
        }

        // Registration runs on first load and on every postback, so the client-side GetProductData
        // proxy is registered on each load.
        AjaxManager.Register(this, "MarketingManagement_AddQuotationPorducts");
    }
    #endregion

    #region 初始化绑定

    private void OnInitialDisplay()
    {
        // The lists are bound only on first load, and postbacks rely on view state to keep their
        // items, which SetValue and btn_Save_Click read.
        UIHelper.BindCodesToDdl(this.ddl_QUIT_PAYTERM, "PAYTERM", false);
        UIHelper.BindCodesToDdl(this.ddl_QUIT_PAYMODE, "PAYMODE", false);
        UIHelper.BindCodesToDdl(this.ddl_QUIT_UNIT, "MEASURE", true);
    }

    #endregion

    #region 回传页面处理

    private void OnPostBack()
    {
    }
    #endregion

    /// <summary>
    /// 设置值
    /// </summary>
    public void SetValue()
    {
        DataTable dt = Session["QuotitemTable"] as DataTable;
        // The index is a position in the table, not a key; for example, RowIndex 2 loads the third
        // row.
        int indexRow = (int)Session["RowIndex"];

        if (dt == null)
        {
            return;
        }

        this.txt_QUIT_SKNO.Text = dt.Rows[indexRow]["QUIT_SKNO"].ToString();
        this.txt_QUIT_SKNAME.Text = dt.Rows[indexRow]["QUIT_SKNAME"].ToString();
        txt_QUIT_UNIT.Text = dt.Rows[indexRow]["QUIT_UNIT"].ToString();
        txt_QUIT_QTY.Text = dt.Rows[indexRow]["QUIT_QTY"].ToString();
        // The price is routed through decimal so it always shows two decimals; for example, 12.5
        // becomes "12.50".
        string price = decimal.Parse(dt.Rows[indexRow]["QUIT_PRICE"].ToString()).ToString("0.00");
        txt_QUIT_PRICE.Text = price;
        // FindByValue returns null when the stored code is not in the list, and IndexOf then gives
        // -1, which clears the selection instead of throwing.
        ListItem item = ddl_QUIT_PAYTERM.Items.FindByValue(dt.Rows[indexRow]["QUIT_PAYTERM"].ToString());
        ddl_QUIT_PAYTERM.SelectedIndex = ddl_QUIT_PAYTERM.Items.IndexOf(item);
        ListItem items = ddl_QUIT_PAYMODE.Items.FindByValue(dt.Rows[indexRow]["QUIT_PAYMODE"].ToString());
        ddl_QUIT_PAYMODE.SelectedIndex = ddl_QUIT_PAYMODE.Items.IndexOf(items);

        // Keeping the table and index in ViewState is what puts btn_Save_Click and
        // btn_Cancel_Click into edit mode on later postbacks.
        ViewState["QuotitemTable"] = dt;
        ViewState["RowIndex"] = Session["RowIndex"];

    }

    #region 验证在产品表中是否存在和输入的值是否合法
    /// <summary>
    /// The checks run in order and stop at the first failure with a client message; the parse
    /// checks come before the total check so the Convert.ToDecimal calls there receive parseable
    /// text.
    /// </summary>
    private bool Validate()
    {
        // The product is looked up with both the entered number and the entered name, and no
        // matching rows means it is rejected.
        DataTable dt = Quotation.GetProductByIDFromProductTable(this.txt_QUIT_SKNO.Text, this.txt_QUIT_SKNAME.Text);
        if (dt.Rows.Count == 0)
        {
            DisplayClientMessage("产品:[" + JsStringEncode(this.txt_QUIT_SKNO.Text) + "]" + JsStringEncode(this.txt_QUIT_SKNAME.Text) + " 不存在.");
            return false;
        }
        if (this.txt_QUIT_UNIT.Text == "")
        {
            DisplayClientMessage("请选择产品单位.");
            return false;
        }
        try
        {
            double.Parse(this.txt_QUIT_QTY.Text);
        }
        catch
        {
            this.DisplayClientMessage("输入产品数量错误.");
            return false;
        }
        try
        {
            decimal.Parse(this.txt_QUIT_PRICE.Text);
        }
        catch
        {
            this.DisplayClientMessage("输入产品价格错误.");
            return false;
        }

        if (String.IsNullOrEmpty(ddl_QUIT_PAYMODE.SelectedValue))
        {
            this.DisplayClientMessage("请选择付款方式.");
            return false;
        }
        if (String.IsNullOrEmpty(ddl_QUIT_PAYTERM.SelectedValue))
        {
            this.DisplayClientMessage("请选择付款条件");
            return false;
        }

        // For example, quantity 3 and price 2.50 give 7.50, far under the limit; the limit caps
        // the line total later stored in QUIT_STOT.
        if ((Convert.ToDecimal(txt_QUIT_QTY.Text) * Convert.ToDecimal(txt_QUIT_PRICE.Text)) > Convert.ToDecimal(9999999999999))
        {
            this.DisplayClientMessage("合计金额不能超过9999999999999!");
            return false;
        }
        return true;
    }
    #endregion

    protected void ibtn_Searche_Click(object sender, ImageClickEventArgs e)
    {
        // In edit mode the host is notified with false, the same as after a failed save.
        if (ViewState["RowIndex"] != null && ViewState["QuotitemTable"] != null)
        {
            if (this.SetControlVisible != null)
            {
                this.SetControlVisible(false);
            }
        }
        if (Session["PRODUCT"] != null)
        {
            Lorrolio.CRMS.Entities.MarketAnalysis.ProductSelect pro=(Lorrolio.CRMS.Entities.MarketAnalysis.ProductSelect)Session["PRODUCT"];
            txt_QUIT_SKNO.Text = pro.ProdProdCd;
            txt_QUIT_SKNAME.Text = pro.ProdShortDesc;
            txt_QUIT_UNIT.Text = pro.ProdUnitMeasure;
            decimal dat=new decimal();
            dat=pro.ProdUnitPrice;
            txt_QUIT_PRICE.Text = dat.ToString("0.00");
            // Clearing the session entry stops a later postback from applying the same selection
            // again.
            Session["PRODUCT"] = null;
        }

    }

    #region 注册客户端脚本
    /// <summary>
    /// Builds the client script that fills name, price and unit from the product number on blur;
    /// placeholders are swapped with StringBuilder.Replace because the script's own braces would
    /// break string.Format.
    /// </summary>
    private void Register_GetProductData_JavaScript()
    {
        StringBuilder jscript = new StringBuilder(
@"<SCRIPT language='JavaScript'>
                            var txt_QUIT_SKNO=$('{0}')
                            var txt_QUIT_SKNAME=$('{1}');
                            var txt_QUIT_PRICE=$('{2}');
                            var txt_QUIT_UNIT=$('{3}');

                            txt_QUIT_SKNAME.readOnly=true;
                            txt_QUIT_UNIT.readOnly=true;


		                    function GetProductData(){
                                if (txt_QUIT_SKNO.value=='') return;
			                    var str = MarketingManagement_AddQuotationPorducts.GetProductData(null,txt_QUIT_SKNO.value,null).value;
                                try{
                                    var aCustInfoArray=eval(str);

                                    txt_QUIT_SKNO.value=aCustInfoArray[0];
                                    txt_QUIT_SKNAME.value=aCustInfoArray[1];
                                    txt_QUIT_PRICE.value=aCustInfoArray[2];
                                    txt_QUIT_UNIT.value=aCustInfoArray[3];
                                }
                                catch(e){
                                    alert('编号['+txt_QUIT_SKNO.value+']的产品不存在.');
                                    txt_QUIT_SKNO.value='';
                                    txt_QUIT_SKNAME.value='';
                                    txt_QUIT_PRICE.value='';
                                    txt_QUIT_UNIT.value='';
                                }
		                    }
                        </SCRIPT>");

        jscript.Replace("{0}", this.txt_QUIT_SKNO.ClientID);
        jscript.Replace("{1}", this.txt_QUIT_SKNAME.ClientID);
        jscript.Replace("{2}", this.txt_QUIT_PRICE.ClientID);
        jscript.Replace("{3}", this.txt_QUIT_UNIT.ClientID);

        string scriptName = "{A95FBA24-CF49-431d-9055-1C8196005850}";
        // Registration is keyed by name, so repeated PreRender calls add the script only once per
        // page.
        if (!this.Page.ClientScript.IsStartupScriptRegistered(scriptName))
        {
            this.Page.ClientScript.RegisterStartupScript(typeof(string), scriptName, jscript.ToString());
        }

        this.txt_QUIT_SKNO.Attributes.Add("onblur", "GetProductData();");


    }
    #endregion

    #region  生成client end script
    /// <summary>
    /// Returns a JavaScript array literal that the client script passes to eval, such as new
    /// Array('P01','Bolt','2.50','PCS');. Anything other than exactly one match returns an empty
    /// string, eval of that yields undefined, indexing it throws, and the client catch shows the
    /// not-found alert and clears the fields.
    /// </summary>
    [AjaxMethodAttribute(IncludeControlValuesWithCallBack = false)]
    public string GetProductData(string productNo)
    {

        DataTable product = Quotation.GetProductByIDFromProductTable(productNo.Trim());
        if (product.Rows.Count == 1)
        {
            DataRow row = product.Rows[0];
            return "new Array('"
                + JsStringEncode(row["PROD_PROD_CD"].ToString()) + "','"
                + JsStringEncode(row["PROD_SHORT_DESC"].ToString()) + "','"
                + Convert.ToDecimal(row["PROD_UNIT_PRICE"]).ToString("0.00") + "','"
                + JsStringEncode(row["PROD_UNIT_MEASURE"].ToString())
                + "');";
        }
        else
        {
            return string.Empty;
        }

    }

    private static string JsStringEncode(string value)
    {
        if (value == null)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder(value.Length);
        foreach (char c in value)
        {
            switch (c)
            {
                case '\\': sb.Append("\\\\"); break;
                case '\'': sb.Append("\\'"); break;
                case '"': sb.Append("\\\""); break;
                case '\r': sb.Append("\\r"); break;
                case '\n': sb.Append("\\n"); break;
                case '<': sb.Append("\\u003c"); break;
                case '>': sb.Append("\\u003e"); break;
                case '\u2028': sb.Append("\\u2028"); break;
                case '\u2029': sb.Append("\\u2029"); break;
                default: sb.Append(c); break;
            }
        }
        return sb.ToString();
    }
    #endregion

    /// <summary>
    /// Runs on each request, so the lookup script and the search button's dialog binding are set up
    /// again after every postback; the dialog opens at 810 by 550.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        Register_GetProductData_JavaScript();
        string url = PageBase.GetHttpHostPath("/MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchSingle");
        PageBase.ShowModalDialog(this.ibtn_Searche, "查找产品", url, 810, 550, true);
    }

    #region 保存按钮CLICK事件
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        DataTable dt = null;
        if (!Validate())
        {
            if (this.SetControlVisible != null)
            {
                this.SetControlVisible(false);
            }
            return;
        }

        // Both ViewState entries being set means edit mode, which writes into the row that
        // SetValue loaded; otherwise a new item is built below.
        if (ViewState["RowIndex"] != null && ViewState["QuotitemTable"] != null)
        {
            int index;
            dt = ViewState["QuotitemTable"] as DataTable;
            index = (int)ViewState["RowIndex"];
            DataRow row = dt.Rows[index];


            row["QUIT_SKNO"] = this.txt_QUIT_SKNO.Text;
            row["QUIT_SKNAME"] = this.txt_QUIT_SKNAME.Text;
            row["QUIT_PRICE"] = Convert.ToDecimal(this.txt_QUIT_PRICE.Text);
            row["QUIT_UNIT"] = this.txt_QUIT_UNIT.Text;
            row["QUIT_PAYMODE"] = Convert.ToInt16(ddl_QUIT_PAYMODE.SelectedValue);
            row["QUIT_PAYTERM"] = Convert.ToInt16(ddl_QUIT_PAYTERM.SelectedValue);
            row["QUIT_QTY"] = Convert.ToDouble(this.txt_QUIT_QTY.Text);
            // The line total is price times quantity; for example, 2.50 * 3 = 7.50.
            row["QUIT_STOT"] = Convert.ToDecimal(this.txt_QUIT_PRICE.Text) * Convert.ToDecimal(this.txt_QUIT_QTY.Text);
            //执行保存时,将对应的代码值转换成对应的文字型式
            row["付款方式"] = ddl_QUIT_PAYMODE.SelectedItem.Text;
            row["付款条件"] = ddl_QUIT_PAYTERM.SelectedItem.Text;

            // Clearing ViewState returns the control to add mode for its next use.
            this.Parent.Visible = false;
            ViewState["RowIndex"] = null;
            ViewState["QuotitemTable"] = null;

            // The updated table goes into Session before RefreashList fires, so the host can
            // rebind from it.
            Session["QuotitemTable"] = dt;

            if (this.RefreashList != null)
            {
                this.RefreashList();
            }
            if (this.SetControlVisible != null)
            {
                this.SetControlVisible(true);
            }
            return;
        }
        // Add mode takes the first row of the table returned by the business layer and fills it
        // in.
        dt = Quotation.GetQuotitemDataTable(true);

        DataRow newRow = dt.Rows[0];

        newRow["QUIT_SKNO"] = this.txt_QUIT_SKNO.Text;
        newRow["QUIT_SKNAME"] = this.txt_QUIT_SKNAME.Text;
        newRow["QUIT_PRICE"] = Convert.ToDecimal(this.txt_QUIT_PRICE.Text);
        newRow["QUIT_UNIT"] = this.txt_QUIT_UNIT.Text;
        newRow["QUIT_PAYMODE"] = Convert.ToInt16(ddl_QUIT_PAYMODE.SelectedValue);
        newRow["QUIT_PAYTERM"] = Convert.ToInt16(ddl_QUIT_PAYTERM.SelectedValue);
        newRow["QUIT_QTY"] = Convert.ToDouble(this.txt_QUIT_QTY.Text);
        newRow["QUIT_STOT"] = Convert.ToDecimal(this.txt_QUIT_PRICE.Text) * Convert.ToDecimal(this.txt_QUIT_QTY.Text);
        //执行保存时,将对应的代码值转换成对应的文字型式
        newRow["付款方式"] = ddl_QUIT_PAYMODE.SelectedItem.Text;
        newRow["付款条件"] = ddl_QUIT_PAYTERM.SelectedItem.Text;


        // The new item goes to Session["Quotitem"], not Session["QuotitemTable"], and the dialog
        // window is closed instead of raising events.
        Session["Quotitem"] = dt;

        string script = "<script>\r\n";
        script += "window.parent.close()\r\n";
        script += "</script>\r\n";


        if (!this.Page.ClientScript.IsClientScriptBlockRegistered("clientVendorPartScript"))
        {
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "clientVendorPartScript", script);
        }

    }
    #endregion 保存按钮CLICK事件

    #region 取消按钮CLICK事件
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {

        // Edit mode only hides the panel, clears ViewState and notifies the host; add mode closes
        // the dialog window without saving anything.
        if (ViewState["RowIndex"] != null && ViewState["QuotitemTable"] != null)
        {
            this.Parent.Visible = false;
            ViewState["RowIndex"] = null;
            ViewState["QuotitemTable"] = null;
            if (this.SetControlVisible != null)
            {
                this.SetControlVisible(true);
            }
            return;
        }

        string script = "<script>\r\n";
        script += "window.parent.close()\r\n";
        script += "</script>\r\n";


        if (!this.Page.ClientScript.IsClientScriptBlockRegistered("clientVendorPartScript"))
        {
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "clientVendorPartScript", script);
        }

    }
    #endregion 取消按钮CLICK事件
}
