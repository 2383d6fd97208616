/*
 * Edits one quotation line item in a pop-up window and writes it back into the item list that the
 * quotation page keeps in Session["quotList"]. On first load, Page_Load configures the pickers and
 * the quantity validator, and BindData chooses view, edit or add mode from the "op" query value.
 * In view and edit modes, initData finds the item whose QUIT_KEY matches "quitKey" and remembers
 * its list position in ViewState["idx"]. btnSave_Click then either overwrites the item at that
 * position or appends a new item with the next key. It stores the list back in the session and
 * closes the window, after which the parent page rebinds its grid from the same session list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;

/// <summary>
///商品添加页面
/// </summary>
public class SalesBehavior_QuotProduct : PageBase, System.Web.SessionState.IRequiresSessionState
{
    Lorrolio.CRMS.BLL.SalesBehavior.QuotationBL quotBl = new Lorrolio.CRMS.BLL.SalesBehavior.QuotationBL();
    #region 控件声明

    /// <summary>
    /// lblPartNumber 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblPartNumber;
    
    /// <summary>
    /// txtPartNumber 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtPartNumber;
    
    /// <summary>
    /// KYlabel1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel1;
    
    /// <summary>
    /// txtproductname 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtproductname;
    
    /// <summary>
    /// btnSearchProd 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnSearchProd;
    
    /// <summary>
    /// Required1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator Required1;
    
    /// <summary>
    /// KYlabel3 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel3;
    
    /// <summary>
    /// txtProductSpec 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtProductSpec;
    
    /// <summary>
    /// lblPrice 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblPrice;
    
    /// <summary>
    /// txtPrice 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::SandTrap.WebControls.NumberBox txtPrice;
    
    /// <summary>
    /// KYlabel2 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel2;
    
    /// <summary>
    /// txtunit 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtunit;
    
    /// <summary>
    /// lblQty 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblQty;
    
    /// <summary>
    /// txtQty 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtQty;
    
    /// <summary>
    /// vailqty 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYRegularExpressionValidator vailqty;
    
    /// <summary>
    /// lblInstruction 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblInstruction;
    
    /// <summary>
    /// txtInstruction 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtInstruction;
    
    /// <summary>
    /// lblMsg 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblMsg;
    
    /// <summary>
    /// hfChk 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField hfChk;
    
    /// <summary>
    /// hfNote 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField hfNote;
    
    /// <summary>
    /// btnSave 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnSave;
    
    /// <summary>
    /// btnClose 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnClose;
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    /// Profile 属性。
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance 属性。
    /// </summary>
    protected ASP.Global ApplicationInstance {
        get {
            return ((ASP.Global)(this.Context.ApplicationInstance));
        }
    }
    #endregion


    /// <summary>
    /// 页面初始化
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Makes the response expire at once, so each time the dialog opens it is fetched again
        // rather than taken from the browser cache.
        Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            // Puts localized text into a hidden field, where the page's client side can read it.
            this.hfNote.Value = GetMutillanguage("SystemSetting_ComparePrice");
            // BindData runs only on the first request; on postbacks the fields keep their posted
            // values and ViewState["idx"] survives.
            BindData(Request.QueryString["op"]);
            // The part number and spec are filled only by the product picker and the name
            // autocomplete below, so typing in them is blocked.
            this.txtPartNumber.Attributes["readOnly"] = "readOnly";
            this.txtProductSpec.Attributes["readOnly"] = "readOnly";
            // The pipe-separated list names the controls that the product-selection dialog fills;
            // txtProductSpec appears twice in it.
            ShowModalDialogClientReturn(btnSearchProd, "COMMON_LABEL_PROD_SELECT", "SystemSetting/SelectProduct_sub.aspx?SearchType=single", 863, 630, "txtPartNumber|txtproductname|txtPrice|txtunit|txtProductSpec|txtProductSpec", "Required1");
            // Typing in the product name looks products up asynchronously and fills the part
            // number and spec fields listed in the last argument.
            AutoCompleteAsyn.SetAttribute(txtproductname, this.txtPartNumber.ID, this.Required1.ID, "QuotProduct", "GetProductInfoByName", "CheckProductData", "'txtPartNumber','txtproductname','txtProductSpec'");

            // The allowed count of decimal places for quantities comes from system settings and
            // shapes the regular expression below.
            int digitNum = Lorrolio.CRMS.BLL.CRMSetting.FormatManager.GetSystemDigitNumForQty();
            string regexRule = "";
            if (digitNum > 0)
            {
                // For example, digitNum = 3 gives "1,3", so the fraction part must have one to
                // three digits.
                regexRule = "1," + digitNum;
            }
            regexRule = regexRule.TrimEnd(',');
            // The integer part is either a single 0 or up to nine digits without a leading zero.
            // With digitNum = 3, "12.5" and "0.125" pass, while "012" and "1.2345" fail.
            this.vailqty.ValidationExpression = @"^(([1-9]\d{0,8})|(0))(\.\d{" + regexRule + "})?$";
            // The error tip is the localized message with the system's quantity-format hint
            // inserted.
            this.vailqty.ErrTip = string.Format(GetMutillanguage("SalesBehavior_QtyDigitNumValidMsg"), Lorrolio.CRMS.BLL.CRMSetting.FormatManager.GetErrorMsgForInvalidQty());

        }
    }


    /// <summary>
    /// The handler first checks page validation. It normalizes price and quantity and caps the line
    /// amount, then updates or appends the item in the shared session list and closes the dialog.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!Page.IsValid) return;
        lblMsg.Text = "";
        // Convert.ToDecimal needs txtPrice to hold a number and throws on empty text. Converting
        // to decimal and back to a string normalizes the text before FixToDec parses it.
        string priceStr = Convert.ToDecimal(this.txtPrice.Text.Trim()).ToString();
        decimal price = Method.FixToDec(priceStr);

        // The quantity goes through FormatQty first, so it is rounded to the configured digits
        // before it is multiplied. An empty box passes an empty string to FixToDec.
        string qtyStr = string.IsNullOrEmpty(this.txtQty.Text.Trim()) ? "" : Lorrolio.CRMS.BLL.CRMSetting.FormatManager.FormatQty(Method.FixToDec(this.txtQty.Text.Trim()));
        decimal qty = Method.FixToDec(qtyStr);

        // For example, a price of 12.5 and a quantity of 3 give an amount of 37.5.
        decimal Amt = price * qty;
        // An amount above this limit stops the save with a message, and the session list is left
        // untouched.
        if (Amt > 922337203685477)
        {
            lblMsg.Text = GetMutillanguage("SalesBehavior_TotalAmountValid");
            return;
        }

        List<Lorrolio.CRMS.Entities.SalesBehavior.QUOT_ITEM> product_in_quot = new List<Lorrolio.CRMS.Entities.SalesBehavior.QUOT_ITEM>();
        // The list may not exist yet for a new quotation, in which case the empty list created
        // above is used.
        if (this.Session["quotList"] != null)
        {
            product_in_quot = this.Session["quotList"] as List<Lorrolio.CRMS.Entities.SalesBehavior.QUOT_ITEM>;
        }

        // ViewState["idx"] is set only when initData found the item, so its presence means edit
        // mode. It changes the item object already held in the session list.
        if (this.ViewState["idx"] != null)
        {
            // The index assumes the session list has not been reordered or shortened since
            // initData ran.
            int idx = Method.FixToInt(this.ViewState["idx"].ToString());
            product_in_quot[idx].QUIT_PROD_NO = txtPartNumber.Text.Trim();
            product_in_quot[idx].QUIT_PROD_NAME = this.txtproductname.Text.Trim();
            product_in_quot[idx].QUIT_PRICE = price;
            product_in_quot[idx].QUIT_UNIT = this.txtunit.Text.Trim();
            product_in_quot[idx].QUIT_QTY = qty;
            product_in_quot[idx].QUIT_AMT = Amt;
            product_in_quot[idx].QUIT_REMARK = this.txtInstruction.Text.Trim();
            // An item that was added but not yet saved keeps its "added" status, so it is still
            // inserted on save. Any other item becomes "modified".
            product_in_quot[idx].QUIT_STATUS = product_in_quot[idx].QUIT_STATUS == (int)Lorrolio.CRMS.Entities.ConstantEnum.RowAddEditOrg.行新增数据 ? (int)Lorrolio.CRMS.Entities.ConstantEnum.RowAddEditOrg.行新增数据 : (int)Lorrolio.CRMS.Entities.ConstantEnum.RowAddEditOrg.行修改数据;
        }
        else
        {
            Lorrolio.CRMS.Entities.SalesBehavior.QUOT_ITEM quotItem = new Lorrolio.CRMS.Entities.SalesBehavior.QUOT_ITEM();
            // New keys continue from the last item's key. Keys 1, 2 and 5 give 6, and an empty
            // list gives 1. This relies on the last element having the largest key.
            int maxQuitKey = 1;
            if (product_in_quot.Count > 0)
            {
                maxQuitKey = product_in_quot[product_in_quot.Count - 1].QUIT_KEY + 1;
            }
            quotItem.QUIT_KEY = maxQuitKey;
            // The sequence number is set to the same value as the key.
            quotItem.QUIT_SEQ = maxQuitKey;
            quotItem.QUIT_QUOT_NO = "";
            quotItem.QUIT_PROD_NO = txtPartNumber.Text.Trim();
            quotItem.QUIT_PROD_NAME = this.txtproductname.Text.Trim();
            quotItem.QUIT_PRICE = price;
            quotItem.QUIT_UNIT = this.txtunit.Text.Trim();
            quotItem.QUIT_QTY = qty;
            quotItem.QUIT_AMT = Amt;
            quotItem.QUIT_REMARK = this.txtInstruction.Text.Trim();
            quotItem.QUIT_STATUS = (int)Lorrolio.CRMS.Entities.ConstantEnum.RowAddEditOrg.行新增数据;
            quotItem.PROD_SPEC = this.txtProductSpec.Text.Trim();
            product_in_quot.Add(quotItem);
        }
        // The list is written back so that a newly created list is also visible to the parent
        // page.
        this.Session["quotList"] = product_in_quot;
        // Closing the window runs client script. The parent page picks up the change when its
        // btnNew_Click or ibtnEdit_Click postback rebinds the grid.
        ExecuteClientFunction("CloseWindow()");
    }

    private void BindData(string op)
    {
        // op "0" is view-only. It disables every control, hides Save, and the close button closes
        // without asking.
        if (op == "0")    // 查看
        {
            UIHelper.ChangeControlsEnable(this, false);
            btnSave.Visible = false;
            btnSearchProd.Enabled = false;
            CloseConfirm(btnClose,"COMMON_Button_Close","", false);
            initData();
        }
        else
        {
            // Any other op gets a cancel button that asks for confirmation. Only op "2" loads an
            // existing item, so op "1" starts with an empty form.
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            if (op == "2")     // 修改
            {
                initData();
            }
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void initData()
    {
        // The item is matched by comparing the key's string form with the "quitKey" query value.
        // If no item matches, or the session list is missing, the form stays empty and
        // ViewState["idx"] is not set, so saving appends a new item.
        string quitKey = Request.QueryString["quitKey"];
        if (this.Session["quotList"] != null)
        {
            List<Lorrolio.CRMS.Entities.SalesBehavior.QUOT_ITEM> lstQuotItem = this.Session["quotList"] as List<Lorrolio.CRMS.Entities.SalesBehavior.QUOT_ITEM>;
            foreach (Lorrolio.CRMS.Entities.SalesBehavior.QUOT_ITEM qi in lstQuotItem)
            {
                if (qi.QUIT_KEY.ToString() == quitKey)
                {
                    // The list position is kept in ViewState so that the save postback can update
                    // this exact item.
                    this.ViewState["idx"] = lstQuotItem.IndexOf(qi);
                    txtPartNumber.Text = qi.QUIT_PROD_NO;
                    this.txtproductname.Text = qi.QUIT_PROD_NAME;
                    // The price is given through the number box's Amount property rather than its
                    // text.
                    this.txtPrice.Amount = qi.QUIT_PRICE;
                    this.txtQty.Text = Lorrolio.CRMS.BLL.CRMSetting.FormatManager.FormatQty(qi.QUIT_QTY);
                    this.txtunit.Text = qi.QUIT_UNIT;
                    this.txtInstruction.Text = qi.QUIT_REMARK;
                    this.txtProductSpec.Text = qi.PROD_SPEC;
                    break;
                }
            }
        }
    }
}
