/*
 * Shows the product change history of one order line in a grid, read from
 * orderBL.GetChangeProductList with the OrderNo and ProdKey request values. On the first load the
 * column headers are translated; if either value is missing, the page stops before binding the
 * grid and before setting up the close button.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Profile;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;

public partial class SalesBehavior_ShowChangeProduct : PageBase
{
    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitMuti();
            if (Request["OrderNo"] == null || Request["ProdKey"] == null)
                return;
            BindGridView();
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
        }
    }
    #endregion

    #region 多语言初始化
    private void InitMuti()
    {
        // Headers are set by fixed column index, so moving a column in the markup means changing
        // these indexes.
        gvShowChangeProduct.Columns[2].HeaderText = GetMutillanguage("COMMON_LABLE_PRODUCT_OSERIAL");
        gvShowChangeProduct.Columns[3].HeaderText = GetMutillanguage("COMMON_LABLE_PRODUCT_NSERIAL");
        gvShowChangeProduct.Columns[4].HeaderText = GetMutillanguage("CustomerService_dealWith");
        gvShowChangeProduct.Columns[5].HeaderText = GetMutillanguage("CustomerService_ProcessTime");
    }
    #endregion

    #region 绑定GridView
    /// 绑定GridView
    private void BindGridView()
    {
        DataTable dt = new DataTable();
        orderBL BLL = new orderBL();
        // ProdKey is converted with FixToInt before the lookup.
        dt = BLL.GetChangeProductList(Request["OrderNo"].ToString(), Method.FixToInt(Request["ProdKey"].ToString()));
        this.gvShowChangeProduct.DataSource = dt;
        this.gvShowChangeProduct.DataBind();
    }
    #endregion


}
