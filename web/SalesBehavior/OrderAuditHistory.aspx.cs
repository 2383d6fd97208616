/*
 * Shows the audit history of one order in a read-only grid, picked by the "key" query value. On
 * first load Page_Load localizes the grid headers, then initGrid checks that the order still
 * exists, fetches its audit rows through orderBL, passes them through the multilingual step and
 * binds them. If the order is gone, the page shows a message and asks the client to close the
 * window. Postbacks do nothing here.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities.SalesBehavior;

public partial class SalesBehavior_OrderAuditHistory : PageBase
{


    protected void Page_Load(object sender, EventArgs e)
    {
        // All setup runs once, because the grid and the close button keep their state across
        // postbacks.
        if (!IsPostBack)
        {
            MuilLanguage();
            initGrid();
           
            CloseConfirm(btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message", false);//cloase
        }
    }
    /// <summary>
    /// 多语言
    /// </summary>
    private void MuilLanguage()
    {
        // The indexes follow the column order of gvOrderhistoryList, so adding or moving a column
        // means changing these indexes too.
        gvOrderhistoryList.Columns[0].HeaderText = GetMutillanguage("SalesBehavior_Item");
        gvOrderhistoryList.Columns[1].HeaderText = GetMutillanguage("SystemSetting_OperEmp");
        gvOrderhistoryList.Columns[2].HeaderText = GetMutillanguage("SystemSetting_OperType");
        gvOrderhistoryList.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_operate_result");
        gvOrderhistoryList.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_OrderAudit_DT");
        gvOrderhistoryList.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_Remark");
    }
    /// <summary>
    /// 加载历史
    /// </summary>
    private void initGrid()
    {
        #region 局部变量

        if (Request["key"] == null)
        {
            // With no key, the grid is never bound, so the page shows an empty grid and no
            // message.
            return;
        }
        string skyte_key = Request["key"].Trim();
        orderBL BLL = new orderBL();

        //单据在查看和删除之间被删除时不能查看明细
        if (BLL.GetOrderModel(skyte_key) == null)
        {
            // Checking first keeps an order that was deleted after the list was opened from
            // showing an empty history, and the return stops the grid from being bound.
            this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            this.ExecuteClientFunction("CloseWindow()");
            return;
        }


        #endregion
        #region 多语言datatable
        DataTable dt = new DataTable();
        dt = BLL.AuditHistory(skyte_key);
        // The TYPE and STATUS columns are handed to the multilingual helper before binding, so the
        // grid shows them as that step leaves them.
        GetMutillanguageDataTable(dt,"TYPE","STATUS");
        #endregion
        gvOrderhistoryList.DataSource = dt;
        gvOrderhistoryList.DataBind();
    }
}
