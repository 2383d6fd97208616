/*
 * Runs complaint and enquiry analysis searches and shows the results in a paged grid, with a menu
 * that switches between three criteria views. On the first request, Page_Load checks
 * authorization, drops any cached result for the session, wires the product and employee picker
 * dialogs and runs an initial search. Search turns the selected menu item into arguments for
 * SetDataSource. SetDataSource queries CustComplaint or CustConsultation with the current criteria
 * and date range, binds the grid and caches the DataSet under the session ID plus "Search". Paging
 * rebinds from that cached DataSet instead of querying again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using ValraLix;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Entities.MarketAnalysis;

public class CustomerServiceCenter_CaseAnalyse_CaseAnalyseSearch : PageBase
{
    protected Menu menuType;
    protected TextBox txtProduct;
    protected HiddenField hfProductID;
    protected ImageButton imgSelectProduct;
    protected TextBox txtContent;
    protected View viewPro;
    protected TextBox txtEmpName;
    protected HiddenField hfempID;
    protected ImageButton imgSelectEmp;
    protected TextBox txtComContent;
    protected View viewEmp;
    protected DropDownList ddlType;
    protected TextBox txtConContext;
    protected View viewQue;
    protected MultiView mvType;
    protected TextBox txtBegDate;
    protected TextBox txtEndDate;
    protected CompareValidator valcDate;
    protected Button btnconSearch;
    protected Button btnconClear;
    protected GridView gvPro;
    protected AspNetPager pagerItem;
    protected HtmlForm Form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            base.AuthorizationReview(Function.CommentAndComplaintAnalyse);
            // Removing the cached result on first load keeps paging from showing rows left over
            // from an earlier visit in the same session.
            if (Cache[this.Session.SessionID + "Search"] != null)
            {
                Cache.Remove(this.Session.SessionID + "Search");
            }
            PageBase.ShowModalDialog(imgSelectProduct, "选择产品", "MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchSingle ", 800, 600, true);
            PageBase.ShowModalDialog(imgSelectEmp, "选择被投诉人", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600, true);
            UIHelper.BindCodesToDdl(ddlType, "CCN_CONS_TYPE_CD", true);
            txtBegDate.Attributes["onclick"] = "calendar()";
            txtEndDate.Attributes["onclick"] = "calendar()";
            // Item 0 is selected before Search runs, because Search reads menuType.SelectedItem;
            // view 0 is the product-complaint view that item 0 maps to.
            menuType.Items[0].Selected = true;
            mvType.ActiveViewIndex = 0;
            Search();
        }
    }
    protected void imgSelectProduct_Click(object sender, ImageClickEventArgs e)
    {
        // The product selection is read once and then removed from Session, so a later click with
        // no new selection clears both the text box and the hidden ID.
        if (this.Session["PRODUCT"] != null)
        {
            ProductSelect data = (ProductSelect)this.Session["PRODUCT"];
            txtProduct.Text = data.ProdShortDesc;
            hfProductID.Value = data.ProdProdCd;
            this.Session.Remove("PRODUCT");

        }
        else
        {
            txtProduct.Text = string.Empty;
            hfProductID.Value = string.Empty;
        }
    }

    protected void imgSelectEmp_Click(object sender, ImageClickEventArgs e)
    {
        if (this.Session["EmployeeExtend"] != null)
        {
            // As with products, the session value is consumed and removed; the hidden field keeps
            // the ID that the complaint search uses.
            EmployeeExtend data = this.Session["EmployeeExtend"] as EmployeeExtend;
            txtEmpName.Text = data.Name;
            hfempID.Value = data.EmployeeId;
            this.Session.Remove("EmployeeExtend");
        }
        else
        {
            txtEmpName.Text = string.Empty;
            hfempID.Value = string.Empty;
        }
    }

    /// <summary>
    /// 获取投诉所有数据
    /// </summary>
    private DataSet GetComplaint(string type, string id, string context)
    {
        CustComplaint bll = new CustComplaint();
        // The date boxes are passed as raw text, so after ClearData they arrive as empty strings.
        return (bll.SearchComAnalyse(type, id, context, txtBegDate.Text, txtEndDate.Text));
    }

    /// <summary>
    /// 获取咨询所有数据
    /// </summary>
    private DataSet GetConsulation()
    {
        CustConsultation bll = new CustConsultation();
        return bll.SearchAnalyse(ddlType.SelectedValue, txtConContext.Text, txtBegDate.Text, txtEndDate.Text);
    }

    /// <summary>
    /// 给页面数据源赋值
    /// </summary>
    private void SetDataSource(string type, string isCom)
    {
        //服务投诉
        if (isCom == "2")
        {
            // Type "1" searches by the product ID and its content box, type "2" by the employee ID
            // and its box; the type is also forwarded to SearchComAnalyse.
            if (type == "1")
            {
                ds = GetComplaint(type, hfProductID.Value, txtContent.Text);
            }
            if (type == "2")
            {
                ds = GetComplaint(type, hfempID.Value, txtComContent.Text);
            }
        }
        if (isCom == "1")
        {
            ds = GetConsulation();
        }
        // Each search replaces the session's cached DataSet, which pagerItem_PageChanged later
        // reads back.
        Cache[this.Session.SessionID + "Search"] = ds;
        gvPro.DataSource = ds;
        gvPro.DataBind();
        // The record count comes from the first table's rows, and the pager text is formatted with
        // that count and the resulting page count.
        pagerItem.RecordCount = ds.Tables[0].Rows.Count;
        pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
                                                         pagerItem.RecordCount, pagerItem.PageCount);
    }

    /// <summary>
    /// Switching tabs empties the grid, resets the pager to zero records and clears all criteria
    /// before the new view runs its own search.
    /// </summary>
    protected void Menu1_MenuItemClick(object sender, MenuEventArgs e)
    {
        ds = null;
        gvPro.DataSource = null;
        gvPro.DataBind();
        pagerItem.RecordCount = 0;
        pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
                                                         pagerItem.RecordCount, pagerItem.PageCount);
        pagerItem.CurrentPageIndex = 0;
        ClearData();
        // The menu item value is parsed as the view index, so the item values "0", "1" and "2"
        // must match the view order in mvType.
        mvType.ActiveViewIndex = int.Parse(e.Item.Value);
        Search();
    }

    #region 公用方法
    /// <summary>
    /// 绑定 查询
    /// </summary>
    DataSet ds;

    protected void pagerItem_PageChanged(object src, PageChangedEventArgs e)
    {
        DataSet dsPage = null;
        if (Cache[this.Session.SessionID + "Search"] != null)
        {
            dsPage = Cache[this.Session.SessionID + "Search"] as DataSet;
        }
        pagerItem.CurrentPageIndex = e.NewPageIndex;
        // The pager counts pages from 1 and the GridView from 0, so new page 3 becomes grid
        // PageIndex 2.
        gvPro.PageIndex = e.NewPageIndex - 1;
        // The cached table's DefaultView is rebound, so the grid's own paging picks the rows for
        // the page without another query.
        gvPro.DataSource = dsPage.Tables[0].DefaultView;
        gvPro.DataBind();
    }


    protected void btnClear_Click(object sender, EventArgs e)
    {
        ClearData();
    }

    /// <summary>
    /// 清空条件
    /// </summary>
    private void ClearData()
    {
        txtContent.Text = string.Empty;
        txtComContent.Text = string.Empty;
        txtEmpName.Text = string.Empty;
        txtProduct.Text = string.Empty;
        hfempID.Value = string.Empty;
        hfProductID.Value = string.Empty;
        txtConContext.Text = string.Empty;
        txtEndDate.Text = string.Empty;
        txtBegDate.Text = string.Empty;
        // Selecting the empty value depends on ddlType holding an item whose value is "".
        ddlType.SelectedValue = "";
    }
    #endregion

    protected void btnCancelEMp_Click(object sender, EventArgs e)
    {
        ClearData();
    }


    protected void btnconSearch_Click(object sender, EventArgs e)
    {
        Search();
    }


    private void Search()
    {
        // Menu values map to SetDataSource arguments: "0" is a complaint search by product
        // ("1","2"), "1" is a complaint search by employee ("2","2"), and "2" is an enquiry search
        // ("3","1"). Read through SelectedItem: under Mono, SelectedValue stays empty after a
        // postback until SelectedItem has been read.
        if (menuType.SelectedItem.Value == "0")
        {
            SetDataSource("1", "2");
        }
        if (menuType.SelectedItem.Value == "1")
        {
            SetDataSource("2", "2");
        }
        if (menuType.SelectedItem.Value == "2")
        {
            SetDataSource("3", "1");
        }
    }

    /// <summary>
    /// 清空
    /// </summary>
    protected void btnconClear_Click(object sender, EventArgs e)
    {
        ClearData();
    }
}
