/*
 * Shows products in a paged grid where the user can search, add, edit, view, delete or pick them.
 * A "SearchType" query value puts the page into picker mode and is kept upper-cased in ViewState
 * "OpreateType". In picker mode the maintenance buttons are hidden, searches also filter on sales
 * status 0, and chosen products go into Session "PRODUCT" before the window closes. ViewState
 * "optType" records whether the grid holds the full list ("ALL") or the last search ("Search").
 * ResetGridView reads it, so paging and refreshes after a dialog rebuild the same kind of list.
 * SaveReportInformation passes the grid headers and current filters to the print service.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Lorrolio.CRMS.BLL.MarketAnalysis.Product;

public partial class MarketAnalysis_Product_ProductSearch : PageBase
{
    #region "属性成员"
    /// <summary>
    /// The business object is created with each page instance, so every request gets a new one that
    /// all handlers below share.
    /// </summary>
    private Lorrolio.CRMS.BLL.MarketAnalysis.Product.ProductBL prodBL = new Lorrolio.CRMS.BLL.MarketAnalysis.Product.ProductBL();
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        //页面过期
        Response.Expires = -1;

        // This check is outside the IsPostBack block, so it runs on every request, postbacks
        // included.
        AuthorizationReview(Function.SalesProdSearch);
        if (!Page.IsPostBack)
        {
            #region "字段初始化"
            // Without SearchType, OpreateType stays "", and every later check reads that as
            // maintenance mode. Any value switches to picker mode, for example "searchsingle"
            // becomes "SEARCHSINGLE".
            if (Request.QueryString["SearchType"] == null)
            {
                ViewState["OpreateType"] = "";
            }
            else
            {
                ViewState["OpreateType"] = (Request.QueryString["SearchType"].ToString()).ToUpper();
            }
            // "ALL" makes ResetGridView reload the whole list until btnSearch_Click changes this
            // to "Search".
            ViewState["optType"] = "ALL";
            DataTable DT = new DataTable();
            if (this.ViewState["OpreateType"].ToString() != "")
            {
                DT = prodBL.GetAllProd(false); 
            }
            else
            {
                DT = prodBL.GetAllProd(true);
            }
            gvProduct.DataSource = DT;
            gvProduct.DataBind();
            // The grid is zero-based and the pager is one-based, so grid index 0 is shown as pager
            // page 1.
            gvProduct.PageIndex = 0;
            pagerProduct.RecordCount = DT.Rows.Count;
            pagerProduct.CurrentPageIndex = gvProduct.PageIndex + 1;
            // The message text gets the total row count and the grid's page count. For example, 25
            // rows at 10 per page gives "25" and "3".
            pagerProduct.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), DT.Rows.Count.ToString(), gvProduct.PageCount.ToString());
            this.pagerProduct.DataBind();
            DT = prodBL.GetAllProdClassName();
            GetMutillanguageDataTable(DT, "CDE_CODE_DESCR");
            ddlProdClass.DataSource = DT;
            ddlProdClass.DataTextField = "CDE_CODE_DESCR";
            ddlProdClass.DataValueField = "CDE_CODE";
            ddlProdClass.DataBind();
            // The blank item is inserted after DataBind so that it stays at the top. Its value
            // "-1" is what SearchProd treats as no class filter.
            ddlProdClass.Items.Insert(0, new ListItem("", "-1"));            
            #endregion

            #region "Javascript Onclick"
            // The create dialog is attached on the client side. btnAdd_Click itself only rebinds
            // the grid.
            PageBase.ShowModalDialog(this.btnAdd, "新建产品信息", "MarketAnalysis/Product/ProductCreate.aspx", 760, 560, true);
            // The placeholders are swapped: argument {1} (the confirm text) goes first to
            // ShowConform, and {0} (the warning) goes second.
            string sConfirm = "return ShowConform('{1}','{0}')";
            sConfirm = string.Format(sConfirm, GetMessageByKey("COMMON_MESSAGE_DELETE_WARN"), GetMessageByKey("COMMON_MESSAGE_DELETE_CONFIRM"));
            this.btnDel.Attributes.Add("onclick", sConfirm);
            string sSelect = "return checkSelected('{0}')";
            sSelect = string.Format(sSelect, "未选择任何产品！");
            this.btnSelect.Attributes.Add("onclick", sSelect);
            #endregion

            #region "页面类型：查询或者维护"
            // Picker mode hides the create, delete and print buttons and grid column 1.
            // "SEARCHSINGLE" also hides the checkbox column and btnSelect, so a product is picked
            // through its code link in lbtnProdCD_Command. Other picker values keep the checkboxes
            // for btnSelect.
            if (this.ViewState["OpreateType"].ToString() != "")
            {
                if (this.ViewState["OpreateType"].ToString() != "SEARCHSINGLE")
                {
                    btnSelect.Visible = true;
                }
                else
                {
                    btnSelect.Visible = false;
                    this.gvProduct.Columns[0].Visible = false;
                }
                // This clears any product left from an earlier pick, so the opener cannot read a
                // stale selection.
                this.Session["PRODUCT"] = null;
                this.Title = "查找产品";
                btnAdd.Visible = false;
                btnDel.Visible = false;
                btnPrint.Visible = false;
                gvProduct.Columns[1].Visible = false;
            }
            else
            {
                btnSelect.Visible = false;
                this.Title = "产品管理";
            }
            #endregion

            // The report id is the numeric Function value formatted with "D", so the print page
            // and SaveReportInformation refer to the same function.
            ShowModalDialog2(btnPrint, "产品管理", "Print.aspx?reportID=" + ((int)Function.SalesProdSearch).ToString("D"), 700, 500, true);
            SaveReportInformation();
            // Enabled is set only on first load. WebControl keeps Enabled in view state, so the
            // permission result holds across postbacks.
            btnAdd.Enabled = Authorization.Validate(UserInfo.UserID, Function.SalesProdSearch, Operate.Create);
            btnDel.Enabled = Authorization.Validate(UserInfo.UserID, Function.SalesProdSearch, Operate.Delete);
        }
    }

    /// <summary>
    /// 重新绑定页面控件内容
    /// </summary>
    protected void ResetGridView()
    {
        int recordCount=0;
        DataTable dt = new DataTable();
        // In "Search" mode, SearchProd runs again with the current textbox values, not saved
        // copies. Filters typed since the last search therefore take effect on the next page
        // change.
        if (this.ViewState["optType"].ToString() == "Search")
        {
            dt = SearchProd();
        }
        else
        {
            if (this.ViewState["OpreateType"].ToString() != "")
            {
                dt = prodBL.GetAllProd(false);
            }
            else
            {
                dt = prodBL.GetAllProd(true);
            }
        }
        gvProduct.DataSource = dt;
        gvProduct.DataBind();
        recordCount= dt.Rows.Count;
        pagerProduct.RecordCount = recordCount;
        // The pager's page size is copied from the grid so that the pager's page count matches the
        // grid's.
        pagerProduct.PageSize = this.gvProduct.PageSize;
        pagerProduct.CurrentPageIndex = gvProduct.PageIndex + 1;
        pagerProduct.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), dt.Rows.Count.ToString(), gvProduct.PageCount.ToString());
    }

    /// <summary>
    /// 页面分页
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pagerProduct_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager index is one-based and the grid index zero-based: NewPageIndex 3 becomes
        // PageIndex 2. The index must be set before ResetGridView binds.
        pagerProduct.CurrentPageIndex = e.NewPageIndex;
        gvProduct.PageIndex = e.NewPageIndex - 1;
        ResetGridView();
    }

    //根据填写的查询条件，查询信息
    private DataTable SearchProd()
    {
        // "1=1" lets each filter append " AND ..." without checking whether it is the first one.
        // With no filters filled in, every row matches. Filter values are passed as SqlParameters,
        // not as SQL text.
        string sSearch = " Where 1=1";
        ArrayList parameterList = new ArrayList();
        if (this.ViewState["OpreateType"].ToString() != "")
        {
            // In picker mode, only rows with PORD_SALES_STATUS 0 are returned.
            sSearch += " And PORD_SALES_STATUS=0 ";
        }
        if (!string.IsNullOrEmpty(txtProdCD.Text.Trim()))
        {
            sSearch += " AND PROD_PROD_CD like @PROD_PROD_CD";
            SqlParameter parameter = new SqlParameter("@PROD_PROD_CD", SqlDbType.NVarChar, 18);
            // The code filter is a prefix match ("A1" becomes "A1%"). The name filter below
            // matches anywhere in the text ("%pen%").
            parameter.Value = txtProdCD.Text.Trim() + "%";
            parameterList.Add(parameter);
        }

        if (!string.IsNullOrEmpty(txtProdName.Text.Trim()))
        {
            sSearch += " AND PROD_SHORT_DESC LIKE @PROD_NAME";
            SqlParameter parameter = new SqlParameter("@PROD_NAME", SqlDbType.NVarChar, 50);
            parameter.Value = "%" + txtProdName.Text.Trim() + "%";
            parameterList.Add(parameter);
        }

        if (ddlProdClass.SelectedValue.ToString() != "-1")
        {
            sSearch += " AND PROD_CLASS_ID=@PROD_CLASS_ID";
            SqlParameter parameter = new SqlParameter("@PROD_CLASS_ID", SqlDbType.Int);
            // The selected value is a string placed into an Int parameter, so it is converted when
            // the command runs.
            parameter.Value = ddlProdClass.SelectedValue;
            parameterList.Add(parameter);
        }

        if (!string.IsNullOrEmpty(txtProdPrice1.Text.Trim()))
        {
            sSearch += " AND PROD_UNIT_PRICE >= @PROD_UNIT_PRICE1";
            SqlParameter parameter = new SqlParameter("@PROD_UNIT_PRICE1", SqlDbType.Decimal);
            // Blank fields are skipped by the check above. Text that is not a number makes
            // Convert.ToDecimal throw a FormatException, and it is parsed with the current
            // culture.
            parameter.Value = Convert.ToDecimal(txtProdPrice1.Text);
            parameterList.Add(parameter);
        }

        if (!string.IsNullOrEmpty(txtProdPrice2.Text.Trim()))
        {
            sSearch += " AND PROD_UNIT_PRICE <= @PROD_UNIT_PRICE2";
            SqlParameter parameter = new SqlParameter("@PROD_UNIT_PRICE2", SqlDbType.Decimal);
            parameter.Value = Convert.ToDecimal(txtProdPrice2.Text);
            parameterList.Add(parameter);
        }
        // Report filters are saved here so that printing reflects the search just run.
        SaveReportInformation();

        return prodBL.SearchProduct(sSearch, parameterList);
    }


    protected void btnDel_Click(object sender, EventArgs e)
    {
        // Only rows on the current grid page are checked, so a selection on other pages is not
        // included.
        ArrayList ProdList = new ArrayList();
        foreach (GridViewRow dtRow in this.gvProduct.Rows)
        {
            CheckBox chkSI = ((CheckBox)dtRow.Cells[0].FindControl("chkSingleSelect"));
            if (chkSI.Checked)
            {
                Label lbProdCD = ((Label)dtRow.Cells[0].FindControl("ProdCD"));
                ProdList.Add(lbProdCD.Text.ToString());
            }
        }
        if (ProdList.Count > 0)
        {
            // Each entry returned by DeleteProduct is listed as a product code in the PROD_DEL_ERR
            // message. An empty list shows the general delete-success message.
            ArrayList arrRetMsg = prodBL.DeleteProduct(ProdList);
            string errMsg = "";
            if (arrRetMsg.Count > 0)
            {
                for (int iIndex = 0; iIndex <= arrRetMsg.Count - 1; iIndex++)
                {
                    // The "\\n" adds a backslash followed by the letter n to the text, not a
                    // newline character.
                    errMsg += "产品编号[" + arrRetMsg[iIndex].ToString() + "]\\n";
                }
                errMsg = string.Format(GetMessageByKey("PROD_DEL_ERR"), errMsg);
                DisplayClientMessage(errMsg);
            }
            else
            {
                DisplayClientMessageByKey("COMMON_MESSAGE_DELETE");
            }
            // The grid is rebound after both success and failure, so deleted rows disappear and
            // the pager counts are refreshed.
            ResetGridView();
        }
        else
        {
            DisplayClientMessageByKey("PROD_SELECT_ERROR");
        }
    }

    /// <summary>
    /// This uses the same checked-row scan as btnDel_Click. The selected codes become one
    /// ProductSelect in Session "PRODUCT", and a startup script closes the dialog window.
    /// </summary>
    protected void btnSelect_Click(object sender, EventArgs e)
    {
        ArrayList ProdList = new ArrayList();
        foreach (GridViewRow dtRow in this.gvProduct.Rows)
        {
            CheckBox chkSI = ((CheckBox)dtRow.Cells[0].FindControl("chkSingleSelect"));
            if (chkSI.Checked)
            {
                Label lbProdCD = ((Label)dtRow.Cells[0].FindControl("ProdCD"));
                ProdList.Add(lbProdCD.Text.ToString());
            }
        }
        if (ProdList.Count == 0)
        {
            DisplayClientMessageByKey("PROD_SELECT_ERROR");
        }
        else 
        {
            ProductSelect prod = prodBL.GetSelectProduct(ProdList);
            this.Session["PRODUCT"] = prod;

            // In a normal page request the current handler is this page, so pge and this refer to
            // the same object.
            Page pge = (Page)HttpContext.Current.Handler;
            pge.ClientScript.RegisterStartupScript(pge.GetType(), "click", "<script language='javascript'>window.close();</script>");
        }
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        ResetGridView();
    }

    /// <summary>
    /// For each data row, the edit icon opens the UPDATE dialog when the user has Edit permission
    /// and is greyed out otherwise. Cell 7 is shown with two decimals: "12.5" becomes "12.50", and
    /// an empty cell or "&amp;nbsp;" becomes "0.00".
    /// </summary>
    protected void gvProduct_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            DataRowView drView = e.Row.DataItem as DataRowView;
            string sURL = "MarketAnalysis/Product/productcreate.aspx?Type=UPDATE&ProdCD=" + drView["PROD_PROD_CD"].ToString();
            if (Authorization.Validate(this.User_ID, Function.SalesProdSearch, Operate.Edit))
            {
                PageBase.ShowModalDialog(ibtnEdit, "编缉产品[" + drView["PROD_SHORT_DESC"].ToString() + "]", sURL, 760, 530, true);
            }
            else
            {
                ibtnEdit.ImageUrl = "~/Images/disedit.png";
                ibtnEdit.Enabled = false;
            }

            if (e.Row.Cells[7].Text.Trim() == "" || Object.Equals(e.Row.Cells[7].Text, null) || e.Row.Cells[7].Text.Trim() == "&nbsp;")
            {
                e.Row.Cells[7].Text = "0.00";
            }
            else 
            {
                e.Row.Cells[7].Text = Convert.ToDecimal(e.Row.Cells[7].Text).ToString("0.00"); 
            }
            // In single-pick mode, each row checkbox calls CheckSingle on click, and the header
            // select-all box is disabled below.
            if (this.ViewState["OpreateType"].ToString() == "SEARCHSINGLE")
            {
                CheckBox chkbox = e.Row.FindControl("chkSingleSelect") as CheckBox;
                chkbox.Attributes.Add("onclick", "CheckSingle(this)");
            }
        }
        else
        {
            // Header, footer and pager rows reach this branch. Only the header has chkSelectAll,
            // so FindControl can return null, which is why the null check is there.
            CheckBox chkbox = e.Row.FindControl("chkSelectAll") as CheckBox;
            if (this.ViewState["OpreateType"].ToString() == "SEARCHSINGLE" && !Object.Equals(chkbox, null))
            {
                chkbox.Enabled = false;
            }
        }
    }

    /// <summary>
    /// PageIndex is reset to 0 before DataBind so that a new result starts on page 1. optType then
    /// switches to "Search" so that later paging runs the search again.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        DataTable dt = SearchProd();
        gvProduct.DataSource = dt;
        gvProduct.PageIndex = 0;
        gvProduct.DataBind();
        pagerProduct.RecordCount = dt.Rows.Count;
        pagerProduct.PageSize = gvProduct.PageSize;
        pagerProduct.CurrentPageIndex = gvProduct.PageIndex + 1;
        pagerProduct.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), dt.Rows.Count.ToString(), gvProduct.PageCount.ToString());
        this.ViewState["optType"] = "Search";
    }
    /// <summary>
    /// This runs after the edit dialog and reloads the grid in its current mode.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ResetGridView();
    }

    /// <summary>
    /// 查看详细数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnProdCD_Command(object sender, CommandEventArgs e)
    {
        // The LinkButton's parent is the cell, and the cell's naming container is the GridViewRow
        // that holds the ProdCD label.
        GridViewRow dtRowView = (GridViewRow)((LinkButton)sender).Parent.NamingContainer;
        string prodCD = ((Label)dtRowView.FindControl("ProdCD")).Text;
        // In picker mode, clicking a code selects that single product and closes the window. In
        // maintenance mode, it opens the VIEW form through the client-side ShowProd function.
        if (this.ViewState["OpreateType"].ToString() != "")
        {
            ArrayList ProdList = new ArrayList();
            ProdList.Add(prodCD);
            ProductSelect prod = prodBL.GetSelectProduct(ProdList);
            this.Session["PRODUCT"] = prod;

            Page pge = (Page)HttpContext.Current.Handler;
            pge.ClientScript.RegisterStartupScript(pge.GetType(), "click", "<script language='javascript'>window.close();</script>");
        }
        else
        {
            string sURL = "ShowProd('productcreate.aspx?Type=VIEW&ProdCD={0}')";
            sURL = string.Format(sURL, prodCD);
            ExecuteClientFunction(sURL);
        }
    }

    /// <summary>
    /// The print header is built from the grid and the product-code template column is mapped to
    /// PROD_PROD_CD. ClearFilter runs before the new filters are added so that filters from an
    /// earlier save are not kept. The class filter uses the visible dropdown text, not its code.
    /// </summary>
    private void SaveReportInformation()
    {
        string sHead = "";
        Lorrolio.CRMS.Common.Service service = new Lorrolio.CRMS.Common.Service(this.User_ID, Function.SalesProdSearch);
        sHead = service.BuildGridviewHead(gvProduct, 2);
        sHead = service.SetGridviewTemplateField("产品编号,PROD_PROD_CD", 2, sHead);
        service.SetGridviewHead(sHead);
        service.ClearFilter();

        //增加页面查询条件信息
        service.SetFilter("产品编号", txtProdCD.Text);
        service.SetFilter("产品名称", txtProdName.Text);
        service.SetFilter("产品类别", ddlProdClass.SelectedItem.Text);
        service.SetFilter("单价>=", txtProdPrice1.Text);
        service.SetFilter("单价<=", txtProdPrice2.Text);
    }
}
