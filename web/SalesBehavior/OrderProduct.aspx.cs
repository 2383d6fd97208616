/*
 * Edits one product line of an order inside a dialog, working on a DataTable that the opener keeps
 * in Session["OrderProduct"]. The query value op picks the mode: "new" adds a row, while "edit"
 * and "view" load an existing row through initControl, and view also disables everything. Product
 * details come from a selection dialog and an autocomplete that fill read-only boxes and hidden
 * fields. On save, btnSave_Click checks size limits, required fields and serial uniqueness, then
 * SaveProductInfo derives the discount rate and writes the row back to the session table. Rows
 * whose LOAD_STATUS is "2" are skipped when the rowindex query value is turned into a table row.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CRMSetting;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

public partial class SalesBehavior_OrderProduct : PageBase
{
    DiscountBL disbl = new DiscountBL();
    ProductListBL proBL = new ProductListBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            base.CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);

            // The discount type decides what the discount box means: for type "1" it starts at 100
            // and is later loaded from SOD_SALEOFF; for any other type it starts at 0 and is
            // loaded from SOD_SALEOFF2.
            hfDisType.Value = disbl.GetDiscountType().ToString();

            EmailTipImg.Alt = GetWarnTip();

            if (hfDisType.Value == "1")
            {
                txtdiscount.Text = "100";
            }
            else
            {
                txtdiscount.Text = "0";
            }
            R_SealOff.Value = "100";
            // These boxes are filled only by the product selection dialog or the autocomplete, so
            // they are made read-only in the browser.
            txtProductSpec.Attributes["readOnly"] = "readOnly";
            txtUnit.Attributes["readOnly"] = "readOnly";
            txtPrice.Attributes["readOnly"] = "readOnly";
            txtTotal.Attributes["readOnly"] = "readOnly";
            txtPartNumber.Attributes["readOnly"] = "readOnly";
            // The browser checks the serial when it changes; btnSave_Click repeats the check on
            // the server.
            txtSerial.Attributes["onChange"] = "CheckSerialUnique();";
            // The pipe-separated list names the controls and hidden fields tied to the
            // single-product selection dialog.
            PageBase.ShowModalDialogClientReturnForOrderProduct(btnSearchProd, "COMMON_LABEL_PROD_SELECT", "SystemSetting/SelectProduct_sub.aspx?SearchType=single", 863, 630, "txtPartNumber|txtproduct|txtPrice|txtUnit|txtProductSpec|txtProductSpec|hdProductType|hdExpiry|hdExpiryUnit");

            AutoCompleteAsyn.SetAttribute(txtproduct, txtPartNumber.ID, Required1.ID, "OrderProduct", "GetProductInfoByName", "CheckProductData", "'txtproduct','txtPartNumber','txtProductSpec'");

            SetDisplayFormat();

            BindDDL();
            if (Request["op"].Trim() == "new")
            {
                // A new line starts on today's date and ends on the next day.
                StartDate.Text = System.DateTime.Now.ToShortDateString();
                EndDate.Text = System.DateTime.Now.AddDays(1).ToShortDateString();
            }
            else if (Request["op"].Trim() == "edit")
            {
                initControl();
            }
            else if (Request["op"].Trim() == "view")
            {
                this.initControl();
                UIHelper.ChangeControlsEnable(this, false);
                txtSerial.Attributes["readOnly"] = "readOnly";
                btnSearchProd.Enabled = false;
                if (ddlProType.SelectedValue == "2")
                {
                    StartDate.Visible = true;
                    EndDate.Visible = true;
                    ExecuteClientFunction("jQuery(\"#serial1\").show();jQuery(\"#serial2\").show();");

                }
                StartDate.Enabled = false;
                EndDate.Enabled = false;
                btnSave.Visible = false;
                base.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            }
        }
    }
 
    private void SetDisplayFormat()
    {
        // Builds the decimal-places part of the validation patterns from the system quantity
        // precision. For example, a precision of 2 gives "1,2", so a fraction needs one or two
        // digits: feerange then accepts 0 to 99 such as "12.5", and 100 only as "100" or "100.00",
        // rejecting "100.01".
        int qtylen = FormatManager.GetSystemDigitNumForQty();
        string regexRule = "";
        if (qtylen > 0)
        {
            regexRule = "1," + qtylen;
        }
        regexRule = regexRule.TrimEnd(',');

        feerange.ValidationExpression = @"^(((([1-9][0-9]?)|(0))(\.\d{" + regexRule + @"})?)|((100)(\.(0){" + regexRule + @"})?))$";
        // A quantity is 0 or has up to nine whole digits with no leading zero, plus an optional
        // fraction limited by the same precision rule.
        vailqty.ValidationExpression = @"^(([1-9]\d{0,8})|(0))(\.\d{" + regexRule + @"})?$";
        vailqty.ErrTip = string.Format(GetMutillanguage("SalesBehavior_QtyDigitNumValidMsg"), FormatManager.GetErrorMsgForInvalidQty());
        hfCurrencyPrecision.Value = FormatManager.GetSystemDigitNumForCurrency().ToString();
    }

    private void initControl()
    {

        DataTable dt = (DataTable)Session["OrderProduct"];
        // The rowindex from the query counts only rows whose LOAD_STATUS is not "2". The loop
        // moves the index past each such row before it. For example, with statuses [1, 2, 1] and
        // rowindex 1: at i=0 nothing changes; at i=1 the index becomes 2; at i=2 the test 2 <= 2
        // stops the loop, so table row 2 is edited.
        int rowIndex = int.Parse(Request["rowindex"]);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            if (dt.Rows[i]["LOAD_STATUS"].ToString() == "2")
            {
                rowIndex += 1;
                continue;
            }
            if (rowIndex <= i)
            {
                break;
            }
        }
        // The resolved table index is stored so that the serial uniqueness check at save time
        // knows which row is being edited.
        hfRowID.Value = rowIndex.ToString();
        txtproduct.Text = dt.Rows[rowIndex]["SOD_PROD_NAME"].ToString().Trim();
        txtUnit.Text = dt.Rows[rowIndex]["SOD_PROD_UNIT"].ToString().Trim();
        txtPartNumber.Text = dt.Rows[rowIndex]["SOD_PROD_NO"].ToString().Trim();

        txtPrice.Amount = Convert.ToDecimal(FormatManager.FormatCurrency(Convert.ToDecimal(Method.FixToDouble(dt.Rows[rowIndex]["PROD_UNIT_PRICE"].ToString().Trim()))));
        txtQty.Text = FormatManager.FormatQty(Method.FixToDec(dt.Rows[rowIndex]["SOD_ORDER_QTY"].ToString().Trim()));
        if (hfDisType.Value == "1")
        {
            txtdiscount.Text = FormatManager.FormatQty(Method.FixToDec(dt.Rows[rowIndex]["SOD_SALEOFF"].ToString().Trim()));
        }
        else
        {
            txtdiscount.Text = FormatManager.FormatQty(Method.FixToDec(dt.Rows[rowIndex]["SOD_SALEOFF2"].ToString().Trim()));
        }
        // R_SealOff always takes SOD_SALEOFF, formatted to two decimals, whatever the discount
        // type shown in the box.
        R_SealOff.Value = Method.FixToDouble(dt.Rows[rowIndex]["SOD_SALEOFF"].ToString().Trim()).ToString("f2");
        txtRealPrice.Amount = Convert.ToDecimal(FormatManager.FormatCurrency(Convert.ToDecimal(dt.Rows[rowIndex]["RealPrice"].ToString().Trim())));
        txtTotal.Text = FormatManager.FormatCurrency(Method.FixToDec(dt.Rows[rowIndex]["Total"].ToString().Trim()));

        txtProductSpec.Text = dt.Rows[rowIndex]["PROD_SPEC"].ToString().Trim();
        txtNote.Text = dt.Rows[rowIndex]["QUIT_REMARK"].ToString().Trim();
        txtSerial.Text = dt.Rows[rowIndex]["SOD_PROD_SERIAL"].ToString().Trim();
        // A stored date that converts to DateTime.MinValue is treated as having no date, so the
        // box is left empty.
        if (Method.FixToDateTime(dt.Rows[rowIndex]["SOD_PROD_SD"].ToString().Trim()) == DateTime.MinValue)
        {
            StartDate.Text = "";
        }
        else
        {
            StartDate.Text = Method.FixToDateTime(dt.Rows[rowIndex]["SOD_PROD_SD"].ToString().Trim()).ToShortDateString();
        }
        if (Method.FixToDateTime(dt.Rows[rowIndex]["SOD_PROD_ED"].ToString().Trim()) == DateTime.MinValue)
        {
            EndDate.Text = "";
        }
        else
        {
            EndDate.Text = Method.FixToDateTime(dt.Rows[rowIndex]["SOD_PROD_ED"].ToString().Trim()).ToShortDateString();
        }

        ProductListE productInfo = proBL.GetModel(Method.FixToString(txtPartNumber.Text.Trim()));
        // When the product number no longer matches a product, the type stays "1", the type list
        // keeps its default, and the serial rows are hidden.
        string proType = "1";
        if (productInfo != null)
        {
            proType = productInfo.PROD_TYP_CD.ToString();
            ddlProType.SelectedValue = proType;
            hdProductType.Value = proType;
            hdExpiry.Value = productInfo.PROD_EXPIRY.ToString();
            hdExpiryUnit.Value = productInfo.PROD_EXPIRY_UNIT.ToString();
        }
        if (proType == "2")
        {
            // Type "2" products show the serial rows. Both branches attach GetProductExpiry(0) to
            // changes of the start date.
            this.ExecuteClientFunction("jQuery(\"#serial1\").show();jQuery(\"#serial2\").show();jQuery(\"#StartDate\").bind(\"propertychange\",function(){GetProductExpiry(0);});");
        }
        else
        {
            this.ExecuteClientFunction("jQuery(\"#serial1\").hide();jQuery(\"#serial2\").hide();jQuery(\"#StartDate\").bind(\"propertychange\",function(){GetProductExpiry(0);});");
        }

    }

    protected void BindDDL()
    {
        UIHelper.BindCodesToDdl(ddlProType, "PROD_CATEGORY_CD", false);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The product type chosen in the browser lives only in hdProductType, so it is copied back
        // into the list when the list has that value.
        if (ddlProType.Items.FindByValue(hdProductType.Value) != null)
        {
            ddlProType.SelectedValue = hdProductType.Value;
        }
        // A line total (net price × quantity) above the fixed limit is refused before anything
        // else is checked.
        if (Method.FixToDec(txtRealPrice.Text.Trim()) * Method.FixToDec(txtQty.Text.Trim()) > 922337203685476m)
        {
            if (hdProductType.Value == "2")
            {
                // Every early return shows the serial rows again for type "2" products, so they
                // stay visible after the postback.
                this.ExecuteClientFunction("jQuery(\"#serial1\").show();jQuery(\"#serial2\").show();");
            }
            DisplayClientMessage(GetMutillanguageForScript("COMMON_TooBigForLable"));
            return;
        }

        if (string.IsNullOrEmpty(txtPartNumber.Text.Trim())
            || string.IsNullOrEmpty(txtproduct.Text.Trim())
            || string.IsNullOrEmpty(txtRealPrice.Text.Trim()))
        {
            if (hdProductType.Value == "2")
            {
                this.ExecuteClientFunction("jQuery(\"#serial1\").show();jQuery(\"#serial2\").show();");
            }
            return;
        }


        if (!string.IsNullOrEmpty(txtSerial.Text.Trim()))
        {

            AutoCompleteAsyn com = new AutoCompleteAsyn();
            bool isOrderNormel = false;
            com.Condition = hfRowID.Value;
            // The check gets the edited row's index as its Condition. Saving continues only when
            // the result contains "NO"; any other result shows the warning image, whose alt text
            // is the "serial exists" message.
            string checkResult = com.CheckSerialUnique(txtSerial.Text.Trim());
            if (checkResult.Contains("NO"))
            {
                isOrderNormel = true;
            }

            if (!isOrderNormel)
            {
                if (hdProductType.Value == "2")
                {
                    this.ExecuteClientFunction("jQuery(\"#serial1\").show();jQuery(\"#serial2\").show();");
                }
                EmailTipImg.Style[HtmlTextWriterStyle.Display] = "block";
                return;
            }
        }
        if (SaveProductInfo())
        {

            // A return value of 1 tells the opener that the session table changed.
            ExecuteClientFunction("returnValue=1;window.close();");
        }
    }

    private bool SaveProductInfo()
    {
        DataTable dt = (DataTable)Session["OrderProduct"];
        try
        {
            // Convert.ToDecimal throws on text that is empty, not numeric, or too large for
            // decimal; every such case is reported with the same "too big" message as a value over
            // the limit.
            if (Convert.ToDecimal(txtQty.Text.Trim()) > 922337203685476m)
            {
                DisplayClientMessage(GetMutillanguageForScript("SalesBehavior_Qty") + " " + GetMutillanguageForScript("COMMON_TooBig"));
                return false;
            }
        }
        catch
        {
            DisplayClientMessage(GetMutillanguageForScript("SalesBehavior_Qty") + " " + GetMutillanguageForScript("COMMON_TooBig"));
            return false;
        }
        try
        {
            if (Convert.ToDecimal(txtRealPrice.Text.Trim()) > 922337203685476m)
            {
                DisplayClientMessage(GetMutillanguageForScript("SalesBehavior_NetPrice") + " " + GetMutillanguageForScript("COMMON_TooBig"));
                return false;
            }
        }
        catch
        {
            DisplayClientMessage(GetMutillanguageForScript("SalesBehavior_NetPrice") + " " + GetMutillanguageForScript("COMMON_TooBig"));
            return false;
        }
        // The rate is net price as a percentage of list price, capped at 100, and 100 when the
        // list price is not above zero. For example, net 80 with list 100 gives 80, so R_SealOff
        // is "80.00" and disRate2 is "20.00".
        decimal disRate = 100;
        if (Method.FixToDec(txtPrice.Text.Trim()) > 0)
        {
            disRate = Method.FixToDec(txtRealPrice.Text.Trim()) / Method.FixToDec(txtPrice.Text.Trim()) * 100;
        }
        if (disRate > 100)
        {
            R_SealOff.Value = "100.00";
        }
        else
        {
            R_SealOff.Value = disRate.ToString("f2");
        }
        decimal disRate2 = 100 - Method.FixToDec(R_SealOff.Value);
        if (Request["op"].Trim() == "new")
        {
            // Columns are filled by position, so the order of the assignments must match the
            // column order of the session table. Column 6 is net price × quantity, for example 80
            // × 3 = 240.
            DataRow drNew = dt.NewRow();

            drNew[0] = txtPartNumber.Text.Trim();
            drNew[1] = txtPrice.Text.Trim();
            drNew[2] = txtQty.Text.Trim();
            drNew[3] = R_SealOff.Value;
            drNew[4] = disRate2.ToString("f2");
            drNew[5] = txtRealPrice.Text.Trim();
            drNew[6] = Method.FixToDec(txtRealPrice.Text.Trim()) * Method.FixToDec(txtQty.Text.Trim());
            drNew[7] = txtUnit.Text.Trim();
            drNew[8] = txtproduct.Text.Trim();
            drNew[9] = txtProductSpec.Text.Trim();
            drNew[10] = txtNote.Text.Trim();
            drNew[11] = txtSerial.Text.Trim();
            drNew[12] = Method.FixToDateTime(StartDate.Text.Trim());
            drNew[13] = Method.FixToDateTime(EndDate.Text.Trim());
            // New rows are marked with LOAD_STATUS 1; edited rows keep their existing status.
            drNew["LOAD_STATUS"] = 1;

            dt.Rows.Add(drNew);
            Session["OrderProduct"] = dt;
            return true;
        }
        else
        {
            // Uses the same skip over LOAD_STATUS "2" rows as initControl, so both methods reach
            // the same table row.
            int rowIndex = int.Parse(Request["rowindex"]);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["LOAD_STATUS"].ToString() == "2")
                {
                    rowIndex += 1;
                    continue;
                }
                if (rowIndex <= i)
                {
                    break;
                }
            }
            DataRow dr = dt.Rows[rowIndex];
            dr[0] = txtPartNumber.Text.Trim();
            dr[1] = txtPrice.Text.Trim();
            dr[2] = txtQty.Text.Trim();
            dr[3] = R_SealOff.Value;
            dr[4] = disRate2.ToString("f2");
            dr[5] = txtRealPrice.Text.Trim();
            dr[6] = Method.FixToDec(txtRealPrice.Text.Trim()) * Method.FixToDec(txtQty.Text.Trim());
            dr[7] = txtUnit.Text.Trim();
            dr[8] = txtproduct.Text.Trim();
            dr[9] = txtProductSpec.Text.Trim();
            dr[10] = txtNote.Text.Trim();
            dr[11] = txtSerial.Text.Trim();
            dr[12] = Method.FixToDateTime(StartDate.Text.Trim());
            dr[13] = Method.FixToDateTime(EndDate.Text.Trim());

            Session["OrderProduct"] = dt;
            return true;
        }

    }


    
    public string GetWarnTip()
    {
        return GetMutillanguage("SalesBehavior_SrialNumber_IsExist");
    }
}
