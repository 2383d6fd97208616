/*
 * Shows one sales cost read-only, chosen by the id in the query string: its number, date,
 * salesperson and total, plus a paged list of its items. On the first request it checks the Show
 * permission, binds the header fields and items and sets up the creator and editor info for the
 * SALES_COSTS row. Paging rebinds only the item grid.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using ValraLix;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities.SalesBehavior;
public partial class SalesBehavior_SalesCost_ShowSalesCost : PageBase
{
    #region Events

    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
            // A negative expiry asks the browser not to cache the page, so a reopened dialog shows
            // current data.
            Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            AuthJug();
            string strScKey = "";
            //绑定费用基本信息和费用明细

            if (Request.QueryString["id"] != null)
            {
                strScKey = Request.QueryString["id"].Trim();
                GetInforBySalesCostKey(strScKey);
                // GetInforBySalesCostKey already binds the items, so on first load the items are
                // queried twice.
                gvItemBind(strScKey);
                DataBindEdit();
            }
                   
        }
    }
    #endregion

    #region 公共控件
    /// <summary>
    ///绑定公共控件（创建者、编辑者）
    /// </summary>
    private void DataBindEdit()
    {
        EditInfo.CreateBy = "SCS_CREATE_BY";
        EditInfo.CreateDate = "SCS_CREATE_DT";
        EditInfo.EditBy = "SCS_LST_MAINT_BY";
        EditInfo.EditDate = "SCS_LST_MAINT_DT";
        EditInfo.TableName = "SALES_COSTS";
        EditInfo.NoField = "SCS_KEY";
        EditInfo.RowType = RowType.Detail;
        // Reads the id without a null check; it is only called after Page_Load has checked that id
        // exists.
        EditInfo.NoFieldValue = Request.QueryString["id"].ToString();
    }
    #endregion

    #endregion
    #region Function

    #region 权限控制
    /// <summary>
    /// 权限判断
    /// </summary>
    private void AuthJug()
    {
        AuthorizationReview(Function.SCS);
        //查看
        if (!Authorization.Validate(User_ID, Function.SCS, Operate.Show))
        {
            DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
            return;
        }
    }
    #endregion

     //绑定销售费用明细
    private void gvItemBind(string costId)
    {
        SalesCost cost = new SalesCost();
        // The parameter is overwritten with the query-string id, so the argument passed in is not
        // used.
        costId = Request.QueryString["id"].Trim();
        DataTable dt = cost.GetCostItem(costId);
        gvSalesItem.DataSource = dt;
        gvSalesItem.DataBind();
        // The pager takes the grid's page size, so its page count matches the grid's pages.
        AspNetPager1.PageSize = gvSalesItem.PageSize;
        AspNetPager1.RecordCount = dt.Rows.Count;
        AspNetPager1.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), dt.Rows.Count.ToString(), AspNetPager1.PageCount.ToString());
        AspNetPager1.DataBind();
    }

    /// <summary>
    ///绑定基本信息;
    /// </summary>
    /// <param name="scKey"></param>
    private void GetInforBySalesCostKey(string scKey)
    {
        if (!string.IsNullOrEmpty(scKey))
        {
            SalesCost cost = new SalesCost();
            //根据费用编号绑定基本信息
            SalesCostData costData = cost.GetModelByKey(scKey);
            if (costData != null)
            {
                tdCostNo.InnerHtml = costData.ScsKey;
                // The date is formatted to yyyy-MM-dd after a round trip through the current
                // culture's string form.
                tdDate.InnerHtml = DateTime.Parse(costData.ScsCostsDt.ToString()).ToString("yyyy-MM-dd");
                //员工姓名=员工编号扩展方法
                tdSalesManName.InnerHtml = cost.GetEmpNameByEmpNo(costData.ScsEmpNo);
                // Shown with thousands separators and two decimals, e.g. 12345.6 becomes
                // "12,345.60".
                tdTotalMoney.InnerHtml = (costData.ScsTotalAmt).ToString("#,##0.00");
            }
            gvItemBind(scKey);

        }
    }
    protected void AspNetPager1_PageChanged(object src, PageChangedEventArgs e)
    {
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        // Converts the 1-based pager page to the 0-based grid index before rebinding the items.
        gvSalesItem.PageIndex = e.NewPageIndex - 1;
        string strScKey = "";
        //绑定费用基本信息和费用明细

        if (Request.QueryString["id"] != null)
        {
            strScKey = Request.QueryString["id"].Trim();
            gvItemBind(strScKey);
        }
    }
    /// <summary>
    /// 客户编号带出客户姓名
    /// </summary>
    /// <param name="custKey"></param>
    /// <returns></returns>
    protected string GetCustNameByCustKey(object custKey)
    {
        // A null key shows the fixed text "未知" instead of calling the lookup.
        if (object.Equals(custKey, null))
        {
            return "未知";
        }
        else
        {
            SalesCost cost = new SalesCost();
            return cost.GetCustNameByCustKey(custKey.ToString());
        }
    }      
   
   
    protected string GetDictionaryNameByNo(object dictionaryNo, string dictScript)
    {   
        // Null returns an empty string; any other value is looked up by its string form with
        // dictScript.
        if (!object.Equals(dictionaryNo, null))
        {
            SalesCost cost = new SalesCost();
            return cost.GetDictionaryNameByNo(dictionaryNo.ToString(), dictScript);            
        }
        else
        {
            return "";
        }
    }
    #endregion
}
