/*
 * Shows one quotation read-only, identified by the No query-string value. Header fields come from
 * Quotation.GetQuotmastDataByQuotNo, and line items from Quotation.GetProductByID. The item
 * subtotals are summed into Total, which is shown as a formatted number and through
 * UIHelper.ConvertInt. Everything is bound on the first request, and pager changes reload from the
 * database. EdInfo is pointed at the QUOTMAST columns for the creator and the last editor.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Entities.MarketingManagement;



public partial class MarketingManagement_Usercontrols_ViewQuotation: UserControlBase
{
    protected Label lb_PurchaseRequisition;
    protected TextBox txt_QuotNo;
    protected TextBox txt_QuotCreateDt;
    protected TextBox txt_QuotCreateBy;
    protected TextBox txt_QuotCustKey;
    protected TextBox txt_QuotCustName;
    protected TextBox txt_QuotPhone;
    protected TextBox txt_QuotState;
    protected TextBox txt_QuotCity;
    protected TextBox txt_QuotZip;
    protected HtmlGenericControl divAddr;
    protected HtmlGenericControl divMemo;
    protected Label Label1;
    protected ImageButton ibtn_Add;
    protected ImageButton ibtn_Del;
    protected GridView gv_Producets;
    protected Label lbl_Money;
    protected TextBox txt_Total;
    protected ValraLix.AspNetPager pagerNav;
    protected Usercontrols_EditInfo EdInfo;
    protected Button btnPrint;
    protected Button ibtn_Close;
    protected ImageButton ibtn_Delete;
    protected ImageButton ibtn_Cancel;

#region 属性




    /// <summary>
    /// 总金额
    /// </summary>
    protected decimal Total
    {
        // Kept in ViewState so it survives postbacks; it reads 0.00 when never set.
        get
        {
            if (ViewState["Total"] == null)
            {
                return 0.00M;
            }
            else
            { return Convert.ToDecimal(ViewState["Total"]); }
        }
        set
        {
            ViewState["Total"] = value;
        }
    }
#endregion
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!this.IsPostBack)
        {
            this.GridViewDataBing();            
            // In the customer key box, Enter (keyCode 13) is replaced by Tab (keyCode 9) on
            // keydown, so Enter acts like Tab.
            txt_QuotCustKey.Attributes["onkeyDown"] = @"if(event.keyCode==13)event.keyCode=9;";
            txt_Total.Attributes.Add("style", "text-align:right");
            this.DataBindEdit();
        }
    }

    /// <summary>
    /// 绑定编辑信息
    /// </summary>
    private void DataBindEdit()
    {
        // Names the QUOTMAST columns for creator, creation date, last editor and edit date, and
        // selects the row through QUOT_NO and the No query value.
        EdInfo.CreateBy = "QUOT_CREATE_BY";
        EdInfo.CreateDate = "QUOT_CREATE_DT";
        EdInfo.EditBy = "QUOT_LST_MAINT_BY";
        EdInfo.EditDate = "QUOT_LST_MAINT_DT";
        EdInfo.TableName = "QUOTMAST";
        EdInfo.NoField = "QUOT_NO";
        EdInfo.RowType = RowType.编辑;
        EdInfo.NoFieldValue = Request.QueryString["No"].ToString();
        EdInfo.LabelStyle = "width:80px;text-align:left;";

    }

    protected string ConvertInt()
    {
        // A zero total yields an empty string, so lbl_Money stays blank; otherwise the total's
        // text is passed to UIHelper.ConvertInt.
        if (Total == 0.00M)
        {
            return string.Empty;
        }

        return UIHelper.ConvertInt(Total.ToString());
    }
    protected void pagerNav_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pagerNav.CurrentPageIndex = e.NewPageIndex;
        // The pager is one-based and the grid zero-based: page 2 sets PageIndex 1. The rebind
        // reloads both header and items.
        gv_Producets.PageIndex = e.NewPageIndex - 1;
        this.GridViewDataBing();
    }
    private void GridViewDataBing()
    {
        string quotNo = Request.QueryString["No"];
        
        // Without a quotation number nothing is loaded, and the print button gets no dialog.
        if (string.IsNullOrEmpty(quotNo))
        {
            return;
        }
        PageBase.ShowModalDialog2(btnPrint, "打印报价单", "MarketingManagement/Prints/PrintQuot.aspx?quotNo="+quotNo, 860, 700, true);
        //报价单头信息
        QuotmastData quotMast = Quotation.GetQuotmastDataByQuotNo(quotNo);
        txt_QuotNo.Text = quotNo;
        txt_QuotCreateDt.Text = quotMast.QuotCreateDt.ToShortDateString();
        txt_QuotCreateBy.Text = quotMast.QuotCreateBy;

        txt_QuotCustKey.Text = quotMast.QuotCustKey;
        txt_QuotCustName.Text = quotMast.QuotCustName;
        txt_QuotPhone.Text = quotMast.QuotPhone;
        txt_QuotState.Text = quotMast.QuotState;
        txt_QuotCity.Text = quotMast.QuotCity;
        txt_QuotZip.Text = quotMast.QuotZip;

        divAddr.InnerText = quotMast.QuotAddr;
        divMemo.InnerText = quotMast.QuotRemark;

        // The creator box first receives the stored ID; this line replaces it with the name from
        // Method.GetEmpNameByID.
        txt_QuotCreateBy.Text = Method.GetEmpNameByID(quotMast.QuotCreateBy);



        //商品信息查询
        QuotitemData quotItem = Quotation.GetProductByID(quotNo);
        // With no items, a blank row is added so the grid still renders one row; the total shows
        // 0.00, the money label is empty, and bind errors here are ignored.
        if (quotItem.QuotitemTable.Rows.Count <= 0)
        {
            DataRow dr = quotItem.QuotitemTable.NewRow();
            quotItem.QuotitemTable.Rows.Add(dr);
            try
            {
                this.txt_Total.Text = "0.00";
                this.lbl_Money.Text = "";
                this.gv_Producets.DataSource = quotItem.QuotitemTable;
                this.gv_Producets.DataBind();
            }
            catch
            {
                ;
            }
        }
        else
        {
            gv_Producets.DataSource = quotItem.QuotitemTable;
            gv_Producets.DataBind();
            // Reset before summing because Total persists in ViewState; without the reset, each
            // pager rebind would add to the old sum.
            Total = 0.00M;
            int i = 0;
            for (i = 0; i < quotItem.QuotitemTable.Rows.Count; i++)
            {
                // Setting Index selects the row whose QuitStot is read next; for example,
                // subtotals 1000 and 234.5 give a Total of 1234.5, shown as 1,234.50.
                quotItem.Index = i;
                Total += quotItem.QuitStot;
            }
            this.txt_Total.Text = Total.ToString("#,##0.00");
            this.lbl_Money.Text = ConvertInt();
        }
    }
    /// <summary>
    /// 在此事件中可以调试参数的信息
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // The close button closes the parent window on the client.
        ibtn_Close.Attributes.Add("onclick",  "window.parent.close();");
    }
}
