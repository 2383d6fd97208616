/*
 * Serves one page for creating, editing or viewing a single product record. On first load it
 * checks view and add rights and fills the class and unit dropdowns. It then either proposes a
 * fresh product code (NEW mode) or loads an existing product named by the ProdCD query value,
 * choosing UPDATE or read-only VIEW mode. The mode is kept in ViewState["optType"] so that
 * btnAdd_Click, on postback, can check input against it, build a column-keyed Hashtable and call
 * CreateNewProduct or UpdateProduct. After a create, ClearValue resets the form with a newly
 * generated code so another product can be entered.
 */
using System;
using System.Data;
using System.Web;
using System.Collections;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.MarketAnalysis.Product;
using Lorrolio.CRMS.BLL.SystemSetting;

 public partial class MarketAnalysis_Product_ProductCreate : PageBase
{
    /// <summary>
    /// Business-layer object shared by every handler on the page; it supplies the lookup lists,
    /// loads a product, checks whether a code exists and performs the save.
    /// </summary>
    private Lorrolio.CRMS.BLL.MarketAnalysis.Product.ProductBL prod = new Lorrolio.CRMS.BLL.MarketAnalysis.Product.ProductBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already expired, so the browser fetches the form
        // again instead of reusing a cached copy.
        Response.Expires = -1;
        AuthorizationReview(Function.ProductInfo);
        // Setup runs only on the first request; on postbacks the dropdown contents, the mode and
        // the field values come back from view state.
        if ((!Page.IsPostBack))
        {
            // Without view rights, a message is shown and a startup script closes the window;
            // returning here leaves the dropdowns unfilled.
            if (!Authorization.Validate(UserInfo.UserID, Function.ProductInfo, Operate.View))
            {
                DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
                var page = (System.Web.UI.Page) HttpContext.Current.Handler;
                page.ClientScript.RegisterStartupScript(page.GetType(), "click", "<script language='javascript'>window.close();</script>");
                return;
            }
            // Missing add rights blocks the page only when the request is for a new product (Type
            // missing or "NEW", compared case-insensitively), so a user who can view but not add
            // may still open an existing product.
            if (!Authorization.Validate(UserInfo.UserID, Function.ProductInfo, Operate.Add))
            {
                if ((object.Equals(Request["Type"], null) || Request["Type"].ToString().ToUpper() == "NEW"))
                {
                    DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
                    var page = (System.Web.UI.Page) HttpContext.Current.Handler;
                    page.ClientScript.RegisterStartupScript(page.GetType(), "click", "<script language='javascript'>window.close();</script>");
                    btnAdd.Visible = false;
                    return;
                }
            }
            // The class dropdown uses the code as its value and a description translated through
            // GetMutillanguageDataTable as its text.
            ddlProdClass.DataTextField = "CDE_CODE_DESCR";
            ddlProdClass.DataValueField = "CDE_CODE";
            DataTable dtClass = prod.GetAllProdClassName();
            GetMutillanguageDataTable(dtClass, "CDE_CODE_DESCR");
            ddlProdClass.DataSource = dtClass;
            ddlProdClass.DataBind();
            // Both unit dropdowns use the description as value as well as text. The text is then
            // replaced item by item with its translation, while the value keeps the untranslated
            // description that gets stored.
            ddlProdAuxUM.DataTextField = "CDE_CODE_DESCR";
            ddlProdAuxUM.DataValueField = "CDE_CODE_DESCR";
            ddlProdAuxUM.DataSource = prod.GetAllProdUM();
            ddlProdAuxUM.DataBind();
            foreach (System.Web.UI.WebControls.ListItem item in ddlProdAuxUM.Items) item.Text = GetMutillanguage(item.Value);
            ddlProdUM.DataTextField = "CDE_CODE_DESCR";
            ddlProdUM.DataValueField = "CDE_CODE_DESCR";
            ddlProdUM.DataSource = prod.GetAllProdUM();
            ddlProdUM.DataBind();
            foreach (System.Web.UI.WebControls.ListItem item in ddlProdUM.Items) item.Text = GetMutillanguage(item.Value);
            btnCancel.Attributes.Add("onclick", "Close();");
            // The client handler sizes the picture to fit 308 by 315 once it has loaded.
            imgProd.Attributes.Add("onload", ("javascript:DrawImage(this," + Convert.ToString(308) + "," + Convert.ToString(315) + ");"));
            // Choosing a file shows it in the preview image by copying the file input's value into
            // the image src.
            flUpload.Attributes.Add("onchange", ("document.getElementById('" + imgProd.ClientID + "').src=document.getElementById('" + flUpload.ClientID + "').value"));
            // A missing or "NEW" Type means create. Any other Type requires ProdCD and goes to
            // initProdData, which picks UPDATE or VIEW.
            if (object.Equals(Request["Type"], null) || Request["Type"].ToString().ToUpper() == "NEW")
            {
                ViewState["optType"] = "NEW";
                // The argument "2" is passed to IDGenerator as it stands.
                this.txtProdCD.Text = IDGenerator.GetID("2");
            }
            else
            {
                // Without ProdCD there is nothing to load, so the save button is hidden and an
                // error is shown on the client.
                if (Request["ProdCD"] == null)
                {
                    btnAdd.Visible = false;
                    string message = GetMessageByKey("PROD_CD_NULL");
                    string jscript = "ShowErr('" + message + "')";
                    ExecuteClientFunction(jscript);
                    return;
                }
                string ProductCD = Request["ProdCD"].ToString();
              initProdData(ProductCD);
            }
        }
    }

    /// <summary>
    /// Fills the form from the first row returned for prodCD. It then chooses UPDATE only when Type
    /// is exactly "UPDATE" (case-sensitive here, unlike the NEW check) and the user has edit
    /// rights; otherwise it locks the form into VIEW. The code box is disabled in both modes, so
    /// the key cannot change on save. When no row is found, the save button is hidden and an error
    /// is shown. This must run after the dropdowns are bound, because it sets SelectedValue on
    /// them.
    /// </summary>
    private void initProdData(string prodCD)
    {
        this.txtProdCD.Enabled = false;
        DataTable dtProductInfo = new DataTable();
        dtProductInfo = prod.GetProductInfoFromProdCD(prodCD);
        if (dtProductInfo.Rows.Count > 0)
        {
            this.txtProdCD.Text = dtProductInfo.Rows[0]["PROD_PROD_CD"].ToString();
            this.txtProdName.Text = dtProductInfo.Rows[0]["PROD_SHORT_DESC"].ToString();
            this.ddlProdClass.SelectedValue = dtProductInfo.Rows[0]["PROD_CLASS_ID"].ToString();
            // A null or DBNull price shows "0"; other values are formatted with two decimals, so
            // 12.5 becomes "12.50".
            if (((object.Equals(dtProductInfo.Rows[0]["PROD_UNIT_PRICE"], null)) || (object.Equals(dtProductInfo.Rows[0]["PROD_UNIT_PRICE"], System.DBNull.Value))))
            {
                this.txtProdPrice.Text = "0";
            }
            else
            {
                this.txtProdPrice.Text = Convert.ToDouble(dtProductInfo.Rows[0]["PROD_UNIT_PRICE"]).ToString("0.00");
            }
            if (((object.Equals(dtProductInfo.Rows[0]["PROD_NADIR_PRICE"], null)) || (object.Equals(dtProductInfo.Rows[0]["PROD_NADIR_PRICE"], System.DBNull.Value))))
            {
                this.txtMinPrice.Text = "0";
            }
            else
            {
                this.txtMinPrice.Text = Convert.ToDouble(dtProductInfo.Rows[0]["PROD_NADIR_PRICE"]).ToString("0.00");
            }
            this.ddlProdUM.SelectedValue = dtProductInfo.Rows[0]["PROD_UNIT_MEASURE"].ToString();
            this.txtProdSpec.Text = dtProductInfo.Rows[0]["PROD_SPEC"].ToString();
            this.txtProdLongDesc.Text = dtProductInfo.Rows[0]["PROD_LONG_DESC"].ToString();
            this.ddlProdAuxUM.SelectedValue = dtProductInfo.Rows[0]["PROD_AUX_UNIT"].ToString();
            // The auxiliary quantity uses "#.##", so 2.5 shows as "2.5", and a stored 0 shows as
            // an empty box, the same as a null.
            if (((object.Equals(dtProductInfo.Rows[0]["PROD_AUX_QUTY"], null)) || (object.Equals(dtProductInfo.Rows[0]["PROD_AUX_QUTY"], System.DBNull.Value))))
            {
                this.txtAuxQty.Text = "";
            }
            else
            {
                this.txtAuxQty.Text = Convert.ToDouble(dtProductInfo.Rows[0]["PROD_AUX_QUTY"]).ToString("#.##");
            }
            // Only the string "0" leaves sale status unchecked; any other value, including an
            // empty one, checks it.
            if (dtProductInfo.Rows[0]["PORD_SALES_STATUS"].ToString() == "0")
            {
                chkSaleStatus.Checked = false;
            }
            else
            {
                chkSaleStatus.Checked = true;
            }
            // The picture is fetched from a separate page keyed by the product code rather than
            // embedded in this response.
            imgProd.Src = ("~/MarketAnalysis/Product/ProdPicture.aspx?ProdCD=" + prodCD);
            imgProd.Alt = this.txtProdName.Text.ToString();
            this.txtProdDefault.Text = dtProductInfo.Rows[0]["PROD_DEFAULT"].ToString();
            if (Request["Type"].ToString() == "UPDATE" && Authorization.Validate(UserInfo.UserID, Function.ProductInfo, Operate.Edit))
            {
                ViewState["optType"] = "UPDATE";
            }
            else
            {
                // In VIEW mode inputs are disabled and the upload and save controls are hidden.
                // The long description and default text move into a label and a table cell so they
                // display as plain text.
                ViewState["optType"] = "VIEW";
                this.txtAuxQty.Enabled = false;
                this.ddlProdAuxUM.Enabled = false;
                this.txtProdName.Enabled = false;
                this.txtProdPrice.Enabled = false;
                this.txtMinPrice.Enabled = false;
                this.txtProdSpec.Enabled = false;
                this.ddlProdUM.Enabled = false;
                this.ddlProdClass.Enabled = false;
                this.flUpload.Visible = false;
                this.btnAdd.Visible = false;
                chkSaleStatus.Enabled = false;
                this.Title = "查看产品";
                txtProdDefault.Visible = false;
                txtProdLongDesc.Visible = false;
                lblProdLongDesc.Text = txtProdLongDesc.Text;
                lblProdLongDesc.Visible = true;
                tdDefault.InnerText = txtProdDefault.Text;
                tdDefault.NoWrap = false;
            }
            // EdInfo is pointed at the PRODUCT row's creator and last-editor columns and shown
            // read-only.
            EdInfo.TableName = "PRODUCT";
            EdInfo.NoField = "PROD_PROD_CD";
            EdInfo.NoFieldValue = prodCD;
            EdInfo.CreateBy = "PROD_CREATE_BY";
            EdInfo.CreateDate = "PROD_CREATE_DT";
            EdInfo.EditBy = "PROD_LST_MAINT_BY";
            EdInfo.EditDate = "PROD_LST_MAINT_DT";
            EdInfo.RowType = RowType.ReadOnly;
            EdInfo.LabelStyle = "";
        }
        else
        {
            btnAdd.Visible = false;
            ExecuteClientFunction("ShowErr('未找到指定的产品！')");
        }
    }
    /// <summary>
    /// Checks run in order: code and name must be present, then the code's existence must match the
    /// mode (absent for NEW, present for UPDATE), then the units. Any failure shows a keyed message
    /// and returns before anything is saved.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        if ((this.txtProdCD.Text.Trim() == ""))
        {
            DisplayClientMessageByKey("PROD_CD_NULL");
            return;
        }
        if ((this.txtProdName.Text.Trim() == ""))
        {
            DisplayClientMessageByKey("PROD_NAME_NULL");
            return;
        }
        // In VIEW mode neither existence branch returns; the save button is hidden in that mode.
        if (prod.ExistsProduct(this.txtProdCD.Text.Trim()))
        {

            if (this.ViewState["optType"].ToString() == "NEW")
            {
                DisplayClientMessageByKey("PROD_CD_EXIST");
                return;
            }
        }
        else
        {
            if ((this.ViewState["optType"].ToString() == "UPDATE"))
            {
                DisplayClientMessageByKey("PROD_NOT_EXIST");
                return;
            }
        }
        // Identical primary and auxiliary units are refused only when a non-zero auxiliary
        // quantity is given. For example, equal units with a quantity of "0" or an empty box pass.
        if (((ddlProdAuxUM.SelectedValue == ddlProdUM.SelectedValue) && !string.IsNullOrEmpty(txtAuxQty.Text) && Convert.ToSingle(txtAuxQty.Text) != 0))
        {
            DisplayClientMessageByKey("PROD_UM_SAME_AUX_UM");
            return;
        }

          // Values are passed on as trimmed strings; price, minimum price and quantity are not
          // converted here.
          string strProdCD = this.txtProdCD.Text.Trim();
        string strProdShortDesc = this.txtProdName.Text.Trim();
        string strProdLongDesc=null;
        string strProdClassID = this.ddlProdClass.SelectedValue;
        string strProdUnitMeasure = this.ddlProdUM.SelectedValue;
        string strProdUnitPrice = this.txtProdPrice.Text.Trim();
        string strProdSpec = this.txtProdSpec.Text.Trim();
        string strProdRemark = "";
        string strProdMaintDT = "";
        string strSaleStauts = "0";
        string strSpecialType = "0";
        string strProdAuxUM = this.ddlProdAuxUM.SelectedValue;
        string strProdUnitQty = this.txtAuxQty.Text.Trim();
        string strMinPrice = this.txtMinPrice.Text.Trim();
        string strProdCreateBy = "";
        string strProdCreateDT = DateTime.Now.ToString();
        string strProdLstMaintBy = "";
        string strProdLstMaintDT = DateTime.Now.ToString();
        string ProdDefault = this.txtProdDefault.Text.Trim();

        strProdMaintDT = DateTime.Now.ToString();
        // The picture bytes are read on update as well as on create; the result is null when no
        // file was posted.
        byte[] ProdPicture = UploadFile();
        strProdCreateBy = UserInfo.EmployeeID;
        strProdLstMaintBy = UserInfo.EmployeeID;
        // The long description and default text are cut to their first 500 characters. ProdDefault
        // is reassigned here from the untrimmed text, so the trimmed value taken above is not the
        // one that gets saved.
        if ((this.txtProdLongDesc.Text.Length > 500))
        {
            strProdLongDesc = this.txtProdLongDesc.Text.Substring(0, 500);
        }
        else
        {
            strProdLongDesc = this.txtProdLongDesc.Text;
        }
        if ((this.txtProdDefault.Text.Length > 500))
        {
            ProdDefault = this.txtProdDefault.Text.Substring(0, 500);
        }
        else
        {
            ProdDefault = this.txtProdDefault.Text.ToString();
        }
        if (chkSaleStatus.Checked)
        {
            strSaleStauts = "1";
        }
        else
        {
            strSaleStauts = "0";
        }
        // Keys are the column names, with PORD_SALES_STATUS spelled as in the code that reads the
        // row.
        Hashtable ht = new Hashtable();
        ht.Add("PROD_PROD_CD", strProdCD);
        ht.Add("PROD_SHORT_DESC", strProdShortDesc);
        ht.Add("PROD_LONG_DESC", strProdLongDesc);
        ht.Add("PROD_CLASS_ID", strProdClassID);
        ht.Add("PROD_UNIT_MEASURE", strProdUnitMeasure);
        ht.Add("PROD_UNIT_PRICE", strProdUnitPrice);
        ht.Add("PROD_SPEC", strProdSpec);
        ht.Add("PROD_REMARK", strProdRemark);
        ht.Add("PORD_SALES_STATUS", strSaleStauts);
        ht.Add("PROD_SPECIAL_TYPE", strSpecialType);
        ht.Add("PROD_AUX_UNIT", strProdAuxUM);
        ht.Add("PROD_AUX_QUTY", strProdUnitQty);
        ht.Add("PROD_NADIR_PRICE", strMinPrice);
        // Creator name and creation date are added only for a new product; on update the table
        // carries no creator keys.
        if ((this.ViewState["optType"].ToString() == "UPDATE"))
        {
            ht.Add("PROD_MAINT_DT", strProdMaintDT);
        }
        else
        {
            ht.Add("PROD_MAINT_DT", strProdMaintDT);
            ht.Add("PROD_CREATE_BY", strProdCreateBy);
            ht.Add("PROD_CREATE_DT", strProdCreateDT);
        }
        ht.Add("PROD_LST_MAINT_BY", strProdLstMaintBy);
        ht.Add("PROD_LST_MAINT_DT", strProdLstMaintDT);
        ht.Add("PROD_PICTURE", ProdPicture);
        ht.Add("PROD_DEFAULT", ProdDefault);
        revProdAuxQty.Enabled = false;
        revProdPictureFile.Enabled = false;
        string clientMessage = null;
        // After a create the form is cleared with a new code while the mode stays NEW, so the next
        // click creates another product.
        if (this.ViewState["optType"].ToString() == "NEW")
        {
            prod.CreateNewProduct(ht);
            ClearValue();
            clientMessage = "ShowConform('{0}')";
            clientMessage = string.Format(clientMessage, GetMessageByKey("COMMON_MESSAGE_NEW"));
            ExecuteClientFunction(clientMessage);
        }
        else
        {
            prod.UpdateProduct(ht);
            clientMessage = "ShowSaveOk('{0}')";
            clientMessage = string.Format(clientMessage, GetMessageByKey("COMMON_MESSAGE_UPDATE"));
            ExecuteClientFunction(clientMessage);
        }
    }
    /// <summary>
    /// Resets the inputs for the next entry. Both unit dropdowns go back to their first item, while
    /// the class dropdown keeps its current selection.
    /// </summary>
    private void ClearValue()
    {
        txtProdCD.Text = IDGenerator.GetID("2");
        txtAuxQty.Text = "";
        ddlProdUM.SelectedIndex = 0;
        chkSaleStatus.Checked = false;
        txtProdLongDesc.Text = "";
        txtProdName.Text = "";
        txtProdPrice.Text = "";
        txtProdSpec.Text = "";
        txtProdDefault.Text = "";
        ddlProdAuxUM.SelectedIndex = 0;
        txtMinPrice.Text = "";
    }
    /// <summary>
    /// Returns the posted file's bytes, or null when the content length is 0, as happens when no
    /// file was chosen. The buffer is sized from ContentLength and filled from the input stream, so
    /// a 2048-byte file gives a 2048-byte array.
    /// </summary>
    private byte[] UploadFile()
    {
        string Name = flUpload.PostedFile.FileName.ToString();
        int Length = flUpload.PostedFile.ContentLength;
        byte[] buffer = new byte[Length];
        if ((Length <= 0))
        {
            return null;
        }
        else
        {
            flUpload.PostedFile.InputStream.Read(buffer, 0, Length);
            return buffer;
        }
    }
}
