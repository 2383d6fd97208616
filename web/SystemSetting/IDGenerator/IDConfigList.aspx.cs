/*
 * Lists the system ID configurations in a grid with a separate pager, and lets one row be edited
 * in place. BindView loads all configurations through the business layer, caches the result under
 * SearchResult, binds the grid and sets the pager totals. The paging handler reuses that cached
 * result, or queries again if it is gone. The edit, cancel and update handlers set the grid's edit
 * index and then call BindView, so the grid shows the new mode and the saved values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SystemSetting_IDGenerator_IDConfigList : PageBase
{
    #region 事件响应
    /// <summary>
    /// 加载时，需要先绑定数据到grList中
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding happens only on the first request; on postbacks the event handlers rebind as
        // needed.
        if (!IsPostBack)
        {
            BindView();
        }
    }

    #endregion

    #region 方法

    /// <summary>
    /// 得到数据表
    /// </summary>
    protected SysAutoIDData GetConfigList()
    {
        Lorrolio.CRMS.BLL.SystemSetting.SysAutoID data = new Lorrolio.CRMS.BLL.SystemSetting.SysAutoID();
        return data.GetAllIDConfig();
    }

    /// <summary>
    /// 保存到缓存
    /// </summary>
    protected void BindView()
    {
        //检索所有系统id配置数据
        SysAutoIDData queryResult = GetConfigList();
        // The cached result lets page changes rebind the grid without querying again.
        Cache["SearchResult"] = queryResult;

        grList.DataSource = queryResult;
        grList.DataBind();

        pagerItem.PageSize = grList.PageSize;
        pagerItem.RecordCount = queryResult.Tables[0].Rows.Count;
        pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerItem.RecordCount, pagerItem.PageCount);
    }

    /// <summary>
    /// 分页切换
    /// </summary>
    protected void pagerItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        SysAutoIDData qr;
        if (Cache["SearchResult"] != null)
        {
            qr = Cache["SearchResult"] as SysAutoIDData;
        }
        else
        {
            qr = GetConfigList();
        }
        pagerItem.CurrentPageIndex = e.NewPageIndex;
        // The pager counts pages from 1 and the grid from 0, so pager page 3 shows grid page index
        // 2.
        grList.PageIndex = e.NewPageIndex - 1;
        grList.DataSource = qr.Tables[0].DefaultView;
        grList.DataBind();
    }

    /// <summary>
    /// 编辑事件
    /// </summary>
    protected void grList_RowEditing(object sender, GridViewEditEventArgs e)
    {
        GridView grid = sender as GridView;
        grid.EditIndex = e.NewEditIndex;
        BindView();
    }

    /// <summary>
    /// 取消编辑事件
    /// </summary>
    protected void grList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        GridView grid = sender as GridView;
        grid.EditIndex = -1;
        BindView();
    }

    protected string GetIDType(object oValue)
    {
        int idType = Convert.ToInt32(oValue);
        // Zero gives the first label; any other value gives the second.
        return idType == 0 ? "常规编号" : "日期加流水号";
    }

    /// <summary>
    /// 数据更新
    /// </summary>
    protected void grList_RowUpdating1(object sender, GridViewUpdateEventArgs e)
    {
        GridView grid = sender as GridView;
        // The controls are read from the row whose index RowEditing stored in EditIndex.
        Label lbClass = grList.Rows[grid.EditIndex].FindControl("lblClass") as Label;
        TextBox txPre = grid.Rows[grid.EditIndex].FindControl("txtPre") as TextBox;
        TextBox txStart = grid.Rows[grid.EditIndex].FindControl("txtStart") as TextBox;
        TextBox txLong = grid.Rows[grid.EditIndex].FindControl("txtLong") as TextBox;

        Lorrolio.CRMS.BLL.SystemSetting.SysAutoID data = new Lorrolio.CRMS.BLL.SystemSetting.SysAutoID();
        SysAutoIDData saidata = new SysAutoIDData();
        saidata.NewRow();

        saidata.SaiClass = lbClass.Text;
        saidata.SaiPre = txPre.Text;
        // A non-numeric entry makes Convert throw a FormatException, and ToInt16 throws an
        // OverflowException above 32767.
        saidata.SaiSince = Convert.ToInt32(txStart.Text);
        saidata.SaiLong = Convert.ToInt16(txLong.Text);

        data.Update(saidata);

        // Resetting EditIndex to -1 leaves edit mode, and BindView queries again so the grid shows
        // the saved values.
        grid.EditIndex = -1;
        BindView();
    }

    #endregion
}
