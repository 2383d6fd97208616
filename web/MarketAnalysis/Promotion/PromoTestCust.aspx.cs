/*
 * Shows the customers of one promotion's test group in a paged grid, with links that open modal
 * views of each customer and its contact. Page_Load binds only on the first request.
 * gvCustListBind reads PromID and an optional TestCnt from the request, fetches rows through
 * Promotion.GetPromoTestCust, and feeds both the grid and the pager. Both paging events set a new
 * page index and then rebind, and RowDataBound wires the dialog links on each data row.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.MarketAnalysis.Promotion;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using ValraLix;

public partial class MarketAnalysis_Promotion_PromoTestCust : PageBase
{
    Promotion promBAL = new Promotion();

    /// <summary>
    /// Only gvCustListBind fills this field, and each request builds a new page instance, so on a
    /// postback it is null until that method runs.
    /// </summary>
    private DataTable dtCustData;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            gvCustListBind();
        }
    }

    //客户列表
    public void gvCustListBind()
    {
        try
        {
            // A missing PromID makes ToString throw, and a non-numeric TestCnt throws in Convert;
            // the catch below turns either into a client message.
            string PromID = Request["PromID"].ToString();
            int TestCnt = 0;
            if (Request["TestCnt"] != null)
            {
                TestCnt = Convert.ToInt32(Request["TestCnt"].ToString());
            }
            dtCustData = promBAL.GetPromoTestCust(PromID, TestCnt);
            gvCustList.DataSource = dtCustData;
            gvCustList.DataBind();
            ViewState["DataSource"] = dtCustData;

            pagerItem.PageSize = gvCustList.PageSize;
            // The pager gets the full row count and the grid's page size, so its page total
            // matches the grid's.
            pagerItem.RecordCount = dtCustData.Rows.Count;

        }
        catch (Exception err)
        {
            DisplayClientMessage(err.Message);
        }
    }

    //客户列表行绑定
    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //客户编号
            string strCustKey = ((System.Web.UI.WebControls.Label)e.Row.FindControl("lblCustKey")).Text;
            //客户类型
            System.Web.UI.WebControls.Label lblCusttype = (System.Web.UI.WebControls.Label)e.Row.FindControl("lblCustType");
            string strCustKeytype = string.Empty;
            // Turns the displayed type text back into a code for the browse URL: CUST_TYPE_PER
            // text gives "1", CUST_TYPE_NON text gives "2", and any other text leaves it empty.
            if (lblCusttype.Text == Resource.GetString("CUST_TYPE_PER"))
            {
                strCustKeytype = "1";
            }
            else if (lblCusttype.Text == Resource.GetString("CUST_TYPE_NON"))
            {
                strCustKeytype = "2";
            }


            ////////////---客户信息---查看链接--------//////////
            //客户名称
            LinkButton lbtnCustName = (LinkButton)e.Row.FindControl("lbtnCustomerName");

            ////////////---联系人信息---查看链接--------//////////
            //联系人ID
            string CManid = ((System.Web.UI.WebControls.Label)e.Row.FindControl("lblContactManKey")).Text;
            //联系人姓名
            LinkButton lbtnCManName = (LinkButton)e.Row.FindControl("lbtnContactManName");

            //修改操作
            System.Web.UI.Control edit = e.Row.FindControl("ibtnEdit");
            // A link is wired only when the row template contains it, and each link opens a
            // 900x650 modal dialog.
            if (lbtnCustName != null)
            {
                string strUrl = string.Format("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=browse",
                    strCustKey, strCustKeytype);

                ShowModalDialog(lbtnCustName, "CUST_BROWSE", strUrl, 900, 650, true);
            }
            if (lbtnCManName != null)
            {
                string surl = string.Format("CustomerResource/ContactManManage/AddCustomerContact.aspx?mode=show&Lid={0}",
                  CManid);
                ShowModalDialog(lbtnCManName, "联系人信息", surl, 900, 650, true);
            }
        }
    }

    protected void gvCustList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.gvCustList.PageIndex = e.NewPageIndex;
        if (dtCustData != null)
        {
            this.gvCustList.DataSource = this.dtCustData;
            this.gvCustList.DataBind();
        }
        else
        {
            gvCustListBind();
        }

    }

    protected void pagerItem_PageChanged(object src, PageChangedEventArgs e)
    {
        pagerItem.CurrentPageIndex = e.NewPageIndex;
        // The pager counts pages from one and the grid from zero, so pager page 3 shows grid page
        // 2.
        gvCustList.PageIndex = e.NewPageIndex - 1;
        gvCustListBind();
    }
}
