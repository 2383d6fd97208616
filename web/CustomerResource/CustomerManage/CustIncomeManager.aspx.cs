/*
 * Lists a customer's income records in a paged grid and totals them. The first request checks
 * CustKey, binds through BindCustomerIncome and wires btnNew to the add dialog. The DataSet is
 * cached under "SearchResult" plus CustKey so that paging can reuse it. Count is a running sum in
 * view state: Page_Load zeroes it, grList_RowDataBound adds each bound row's income, and the
 * binding code writes the sum to txtCount. btnPostBask_Click reloads the data, refreshes the cache
 * and rebinds at the page saved in hidFieldPageIndex.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerResource;
public partial class CustomerResource_CustomerManage_CustIncomeManager : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        // Requesting a postback reference for btnPostBask makes the page render its postback
        // script, so client code can post back as that button.
        this.ClientScript.GetPostBackEventReference(btnPostBask, "");
        if (!IsPostBack)
        {
            // An empty CustKey is rejected the same way as a missing one, before anything is
            // bound.
            if (Request.QueryString["CustKey"] == null || string.IsNullOrEmpty(Request.QueryString["CustKey"].ToString()))
            {
                Response.Write("参数错误，请指定参数:Custkey!");
                Response.End();
                return;
            }
            string custkey = Request.QueryString["CustKey"].ToString();
            this.BindCustomerIncome(custkey);
            // The postback handlers all read CustKey from view state.
            ViewState["CustKey"] = custkey;
            //弹出新建客户收入窗体
            ShowModalDialog(btnNew, "新建客户收入", "CustomerResource/CustomerManage/AddCustIncome.aspx?Action=ADD&CustKey=" + HttpUtility.UrlEncode(custkey), 500, 300, true);

        }
        // On the first request this runs after binding, once txtCount is already written; on
        // postbacks it runs before the event handler, so each rebind totals from zero.
        Count = 0.00M;
    }

    /// <summary>
    /// 客户收入
    /// </summary>
    /// <param name="custKey"></param>
    protected void BindCustomerIncome(string custKey)
    {
        // Binding from scratch always returns to page 1.
        hidFieldPageIndex.Value = "1";
        //获取数据
        DataSet ds = this.GetDataSource(custKey);

        //数据缓存
        Cache["SearchResult" + custKey] = ds;
        // The cache entry keyed by CustKey lets pagerItem_PageChanged change pages without
        // querying again.
        grList.DataSource = ds;

        //设置AspNetPager
        this.pagerItem.RecordCount = ds.Tables[0].Rows.Count;

        // DataBind raises grList_RowDataBound for each row, which adds to Count, so txtCount is
        // written only after it.
        grList.DataBind();
        // The resource text takes the record count as {0} and the page count as {1}.
        pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), this.pagerItem.RecordCount, this.pagerItem.PageCount);
        this.txtCount.Text = Count.ToString("0.00");
        this.ExecuteClientFunction("changeValue()");
    }

    protected DataSet GetDataSource(string custKey)
    {
        CustIncome custIncome = new CustIncome();
        return custIncome.GetCustIncomeList(custKey);
    }

    /// <summary>
    /// 统计所有总数
    /// </summary>
    public decimal Count
    {
        // Reads 0 until a value is set; view state keeps the sum between requests.
        get
        {
            if (ViewState["Count"] != null)
            {
                return Convert.ToDecimal(ViewState["Count"]);
            }
            return 0.00M;
        }

        set
        {
            ViewState["Count"] = value;
        }
    }


    protected void grList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = e.Row.DataItem as DataRowView;
            ImageButton imgbtnEdit = e.Row.FindControl("imgEdit") as ImageButton;
            HyperLink hlDetails = (e.Row.FindControl("hlDetails") as HyperLink);
            Label lbIncome = e.Row.FindControl("lbIncome") as Label;
            #region 点击修改图片 弹出编辑窗口
            if (imgbtnEdit != null)
            {
                // Each row's edit and view dialogs carry that row's CI_CUST_KEY and CI_KEY,
                // URL-encoded for the query string.
                ShowModalDialog(imgbtnEdit, "编辑客户收入", "CustomerResource/CustomerManage/AddCustIncome.aspx?Action=EDIT&CustKey=" + HttpUtility.UrlEncode(Convert.ToString(drv["CI_CUST_KEY"])) + "&IncomeKey=" + HttpUtility.UrlEncode(Convert.ToString(drv["CI_KEY"])), 500, 300, true);
            }
            #endregion
            #region 跳转到客户收入详细信息页面
            if (hlDetails != null)
            {
                ShowModalDialog2(hlDetails, "查看客户收入", "CustomerResource/CustomerManage/AddCustIncome.aspx?Action=VIEW&CustKey=" + HttpUtility.UrlEncode(Convert.ToString(drv["CI_CUST_KEY"])) + "&IncomeKey=" + HttpUtility.UrlEncode(Convert.ToString(drv["CI_KEY"])), 500, 300, true);
            }
            #endregion
            #region 统计所有总数
            if (lbIncome != null)
            {
                // The raw label text is added before it is reformatted; for example, 12.5 adds
                // 12.5 and then displays as 12.50 followed by the unit suffix.
                Count += Convert.ToDecimal(lbIncome.Text);
                lbIncome.Text = Convert.ToDecimal(lbIncome.Text).ToString("0.00") + "万元";
            }
            #endregion
            // The sixth cell must hold a parseable date, or Convert.ToDateTime throws; a date
            // equal to the fixed one parsed here is shown blank.
            if (DateTime.Equals(Convert.ToDateTime(e.Row.Cells[5].Text),Convert.ToDateTime("1900-1-1")))
            {
                e.Row.Cells[5].Text = "";
            }

        }
    }

    protected void pagerItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        DataSet ds;
        // The cached DataSet is used when present; if it is gone, the data is queried again but
        // not cached here.
        if (Cache["SearchResult" + ViewState["CustKey"].ToString()] != null)
        {
            ds = Cache["SearchResult" + ViewState["CustKey"].ToString()] as DataSet;
        }
        else
        {
            ds = this.GetDataSource(ViewState["CustKey"].ToString());
        }

        pagerItem.CurrentPageIndex = e.NewPageIndex;
        // The pager counts from 1 and GridView.PageIndex counts from 0, so pager page 3 is grid
        // index 2.
        grList.PageIndex = e.NewPageIndex - 1;
        grList.DataSource = ds.Tables[0].DefaultView;
        grList.DataBind();
        // The page number is saved so btnPostBask_Click can rebind at the same page.
        hidFieldPageIndex.Value = e.NewPageIndex.ToString();
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        //刷新grid
        this.BindCustomerIncome(ViewState["CustKey"].ToString());
    }

    /// <summary>
    /// Joins the lblNO text of every checked row into a comma list, passes it with CustKey to
    /// CustIncome.Delete, then rebinds from page 1.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        string name = "cbItem";
        foreach (GridViewRow gr in grList.Rows)
        {
            // Each row is expected to contain cbItem, because Checked is read without a null
            // check.
            CheckBox cbCheckd = gr.FindControl(name) as CheckBox;
            if (cbCheckd.Checked)
            {
                Label lblNO = gr.FindControl("lblNO") as Label;
                if (lblNO != null)
                {
                    // Single quotes become spaces and each id gets a trailing comma; for example,
                    // checked rows 5 and 9 give "5,9,".
                    sb.AppendFormat("{0},", lblNO.Text.Trim().Replace("'", " "));
                }
            }
        }
        if (sb.Length > 0)
        {
            // The last comma is dropped, so "5,9," becomes "5,9".
            sb.Remove(sb.Length - 1, 1);
        }
        else
        {
            // With nothing checked, a message is shown and Delete is never called.
            this.DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("INFOR_0014"));
            return;
        }
        CustIncome custIncome = new CustIncome();
        custIncome.Delete(sb, ViewState["CustKey"].ToString());
        //刷新grid
        this.BindCustomerIncome(ViewState["CustKey"].ToString());
    }

    /// <summary>
    /// Unlike btnNew_Click, this reloads and re-caches the data and keeps the page from
    /// hidFieldPageIndex instead of returning to page 1.
    /// </summary>
    protected void btnPostBask_Click(object sender, EventArgs e)
    {
        DataSet ds = this.GetDataSource(ViewState["CustKey"].ToString());
        Cache["SearchResult" + ViewState["CustKey"].ToString()] = ds;

        pagerItem.CurrentPageIndex = Convert.ToInt32(hidFieldPageIndex.Value);
        grList.PageIndex = pagerItem.CurrentPageIndex - 1;


        grList.DataSource = ds;
        this.pagerItem.RecordCount = ds.Tables[0].Rows.Count;

        grList.DataBind();
        pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), this.pagerItem.RecordCount, this.pagerItem.PageCount);
        this.txtCount.Text = Count.ToString("0.00");
        this.ExecuteClientFunction("changeValue()");

    }

    /// <summary>
    /// Rebinds the grid from page 1 for the stored CustKey.
    /// </summary>
    protected void imgEdit_Click(object sender, ImageClickEventArgs e)
    {

        //刷新grid
        this.BindCustomerIncome(ViewState["CustKey"].ToString());
    }



}
