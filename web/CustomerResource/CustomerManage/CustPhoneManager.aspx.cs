/*
 * Lists a customer's phone numbers in a paged grid and supports add, edit, view and delete. The
 * customer key is read once from the query string and then kept in ViewState. Each full rebind
 * loads the list through CustPhone and stores the DataSet in the application Cache under
 * "SearchResult_" plus the key; the pager handler reuses that entry while it exists. Add, edit and
 * view open AddCustPhone.aspx as modal dialogs. When a dialog returns, a button postback or the
 * hidden btnPostBask postback reloads the list, and the hidden postback keeps the page number held
 * in hidFieldPageIndex.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource;
using System.Text;
using Lorrolio.CRMS.Common.Resources;

public partial class CustomerResource_CustomerManage_CustPhoneManager :PageBase
{
    #region Life Cycle

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        // Requesting a postback reference for the hidden button makes the page render its postback
        // script, so client code can raise btnPostBask_Click.
        ClientScript.GetPostBackEventReference(btnPostBask, "");
       
        if (!IsPostBack)
        {
            // A missing or empty CustKey writes a message and ends the response, so nothing else
            // on the page renders.
            if (Request.QueryString["CustKey"] == null || string.IsNullOrEmpty(Request.QueryString["CustKey"].ToString()))
            {
                Response.Write("参数错误，请指定参数:Custkey!");
                Response.End(); return;
            }

            string custKey = Request.QueryString["CustKey"].ToString();
            BindCustomerPhones(custKey);
            ViewState["CustKey"] = custKey;
            // The New button opens the add dialog at 500 by 400 for this customer.
            PageBase.ShowModalDialog(this.btnNew, "新增客户电话",
               "CustomerResource/CustomerManage/AddCustPhone.aspx?Action=ADD&CustKey=" + custKey, 500, 400, true);
        }
    }

    #endregion

    #region Private

    /// <summary>
    /// Full rebind: resets the remembered page to 1, reloads, caches, and sets the record count
    /// before binding. The info text is then filled with the record count and the page count.
    /// </summary>
    protected void BindCustomerPhones(string custKey)
    {
        //设置页码
        hidFieldPageIndex.Value = "1";

        DataSet ds = GetDataSource(custKey);

        // The cache entry is application-wide, so every session viewing the same customer key
        // shares it, and each rebind overwrites it.
        Cache["SearchResult_" + custKey] = ds;
        grList.DataSource = ds;
        pagerItem.RecordCount = ds.Tables[0].Rows.Count;
        this.grList.DataBind();
        pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerItem.RecordCount, pagerItem.PageCount);
    }

    #region 获取数据源

    /// <summary> 
    /// 搜索获取数据集 
    /// </summary> 
    /// <returns>搜索结果集</returns> 
    protected DataSet GetDataSource(string custKey)
    {
        CustPhone custphone = new CustPhone();
        return custphone.GetListByCustKey(custKey);
    }

    #endregion

    #region 产生edit、detail的链接

    /// <summary> 
    /// 添加客户信息时序列中增加一个hyperlink控件 
    /// </summary> 
    /// <param name="sender"></param> 
    /// <param name="e"></param> 
    protected void grList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows carry a DataItem; header and footer rows are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = e.Row.DataItem as DataRowView;

            ImageButton IbtImage = e.Row.FindControl("imgEdit") as ImageButton;
            HyperLink hlImage = e.Row.FindControl("hlDetails") as HyperLink;
            if (IbtImage != null)
            {
                // The edit and view dialogs receive the row's customer key and phone key, and
                // Action selects the dialog's mode.
                PageBase.ShowModalDialog(IbtImage, "编辑客户电话",
                    "CustomerResource/CustomerManage/AddCustPhone.aspx?Action=EDIT&CustKey=" + Convert.ToString(drv["CPH_CUST_KEY"]) + "&PhoneKey=" + Convert.ToString(drv["CPH_KEY"]), 500, 400, true);
            }
            if (hlImage != null)
            {
                PageBase.ShowModalDialog(hlImage, "查看客户电话",
                    "CustomerResource/CustomerManage/AddCustPhone.aspx?Action=VIEW&CustKey=" + Convert.ToString(drv["CPH_CUST_KEY"]) + "&PhoneKey=" + Convert.ToString(drv["CPH_KEY"]), 500, 400, true);

                // A "#" target leaves the current page in place, so only the dialog opener acts on
                // click.
                hlImage.NavigateUrl = "#";
            }

            // Rows whose phone key is "0" cannot be checked for deletion.
            if (drv["CPH_KEY"].ToString() == "0")
            {
                CheckBox cbitem = e.Row.FindControl("cbItem") as CheckBox;
                if (cbitem != null)
                {
                    cbitem.Enabled = false;
                }
            }
        }
    }
    #endregion

    #region 分页控制

    /// <summary>
    ///分页事件的处理函数
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pagerItem_PageChanged(Object src, ValraLix.PageChangedEventArgs e)
    {
        // Uses the cached set while it exists and otherwise reloads without re-caching. The pager
        // counts from 1 while GridView.PageIndex counts from 0, so page 3 maps to index 2; the
        // hidden field remembers the page for btnPostBask_Click.
        DataSet dsTemp;
        if (Cache["SearchResult_" + ViewState["CustKey"].ToString()] != null)
        {
            dsTemp = Cache["SearchResult_" + ViewState["CustKey"].ToString()] as DataSet;
        }
        else
        {
            dsTemp = GetDataSource(ViewState["CustKey"].ToString());
        }
        //数据操作
        pagerItem.CurrentPageIndex = e.NewPageIndex;
        grList.PageIndex = e.NewPageIndex - 1;
        grList.DataSource = dsTemp.Tables[0].DefaultView;
        grList.DataBind();

        hidFieldPageIndex.Value = e.NewPageIndex.ToString();
    }
    #endregion

    #endregion

    #region 新增客户电话

    /// <summary>
    /// 新增事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        BindCustomerPhones(ViewState["CustKey"].ToString());
    }
    #endregion

    #region 删除

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        StringBuilder sb = new StringBuilder();
        string cbItemTemp = "cbItem";
        CheckBox cbTemp;
        Label lbltemp;

        // Collects the lblNO text of each checked row into a comma-separated list, with single
        // quotes replaced by spaces; checked rows 12 and 15 give "12,15" once the trailing comma
        // is removed.
        foreach (GridViewRow gvrTemp in grList.Rows)
        {
            cbTemp = gvrTemp.FindControl(cbItemTemp) as CheckBox;
            if (cbTemp.Checked)
            {

                lbltemp = gvrTemp.FindControl("lblNO") as Label;
                if (lbltemp != null)
                {
                    sb.AppendFormat("{0},", lbltemp.Text.Trim().Replace("'", " "));
                }
            }
        }
        // With nothing checked, a message is shown and no delete call is made.
        if (sb.Length > 0)
        {
            sb.Remove(sb.Length - 1, 1);
        }
        else
        {
            this.DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("INFOR_0014"));
            return;
        }

        CustPhone custphone = new CustPhone();
        // The delete is scoped to this customer's key; afterwards the list rebinds and returns to
        // page 1.
        custphone.Delete(sb, ViewState["CustKey"].ToString());
        this.DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_PHONE_DELETE"));
        BindCustomerPhones(ViewState["CustKey"].ToString());
    }

    #endregion

    #region 隐藏按钮相应的处理函数
    /// <summary>
    /// Reloads fresh data and refreshes the cache, but restores the page stored in
    /// hidFieldPageIndex instead of resetting it, so the user stays on the same page after a dialog
    /// edit.
    /// </summary>
    protected void btnPostBask_Click(object sender, EventArgs e)
    {
        DataSet dsTemp = GetDataSource(ViewState["CustKey"].ToString());

        Cache["SearchResult_" + ViewState["CustKey"].ToString()] = dsTemp;
        //数据操作
        pagerItem.CurrentPageIndex = Convert.ToInt32(hidFieldPageIndex.Value);
        grList.PageIndex = pagerItem.CurrentPageIndex - 1;
        grList.DataSource = dsTemp;
        pagerItem.RecordCount = dsTemp.Tables[0].Rows.Count;
        this.grList.DataBind();
        pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerItem.RecordCount, pagerItem.PageCount);
    }
    #endregion

    #region 子页面更新主页面
    /// <summary>
    /// 子页更新返回
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Rebinds the list after a child dialog returns, starting again from page 1.
        BindCustomerPhones(ViewState["CustKey"].ToString());
    }
    /// <summary>
    /// 子页更新返回
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgEdit_Click1(object sender, ImageClickEventArgs e)
    {
        // Same rebind as imgEdit_Click, for the other edit button event.
        BindCustomerPhones(ViewState["CustKey"].ToString());
    }
    #endregion
}
