/*
 * Manages the current user's shortcut menu with two grids: menus not yet chosen (gvUnsettingMenu)
 * and the user's shortcuts in order (gvShutCutMenu). Checked rows are added with the sequence
 * GetMaxSqe returns, or deleted by code, platform code and sequence. The up and down image buttons
 * move the selected shortcut through AdjustSetSeq, move the grid selection with it (crossing pages
 * when needed), and rebind. Each change ends with InitPage or a rebind plus
 * ControlDirectionButton, and calls RefreshLeftWind(1) on the client.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using ValraLix;

public partial class SystemSetting_SetCommonFunc : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            InitPage();
            ControlDirectionButton();
        }
    }
    /// <summary>
    /// 初始化页面
    /// </summary>
    private void InitPage()
    {
        gvUnsetShutCutBind();
        gvShortCutMenuBind();

        //如果有快捷菜单.那么让上下调整键可以操作.单击第一行.并且判断上下调整键的隐藏
        if (gvShutCutMenu.Rows.Count > 0)
        {
            // Row 0 is selected so the up and down buttons have a target; the last
            // ControlDirectionButton call decides which of them stays visible.
            gvShutCutMenu.SelectedIndex = 0;
            ControlDirectionButton();
            ibtnDown.Visible = true;
            ibtnUp.Visible = true;
            ControlDirectionButton();
        }
        else
        {
            ibtnDown.Visible = false;
            ibtnUp.Visible = false;
        }
    }
    /// <summary>
    /// 绑定未设置的菜单序列
    /// </summary>
    private void gvUnsetShutCutBind()
    {
        Lorrolio.CRMS.BLL.SystemSetting.ShutCustMenu BLLShutCustMenu = new ShutCustMenu();
        DataTable dt = BLLShutCustMenu.GetUnsettingMenuFunc(User_ID);

        gvUnsettingMenu.DataSource = dt;
        gvUnsettingMenu.DataBind();

        // The pager shares the grid's page size, and RecordCount is the full table row count,
        // because the grid pages the whole table itself.
        anpUnsetShortCutMenu.PageSize = gvUnsettingMenu.PageSize;
        anpUnsetShortCutMenu.RecordCount = dt.Rows.Count;
        anpUnsetShortCutMenu.CustomInfoText = string.Format(
            GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
            dt.Rows.Count.ToString(),
            anpUnsetShortCutMenu.PageCount.ToString());
        anpUnsetShortCutMenu.DataBind();
    }
    /// <summary>
    /// 绑定已经设置的菜单序列
    /// </summary>
    private void gvShortCutMenuBind()
    {
        Lorrolio.CRMS.BLL.SystemSetting.ShutCustMenu BLLShutCustMenu = new ShutCustMenu();
        DataTable dt = BLLShutCustMenu.GetShortCutMenuByUserId(User_ID);

        gvShutCutMenu.DataSource = dt;
        gvShutCutMenu.DataBind();

        anpShorCutMenu.PageSize = gvShutCutMenu.PageSize;
        anpShorCutMenu.RecordCount = dt.Rows.Count;
        anpShorCutMenu.CustomInfoText = string.Format(
            GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
            dt.Rows.Count.ToString(),
            anpShorCutMenu.PageCount.ToString());
        anpShorCutMenu.DataBind();

        // Button visibility depends on anpShorCutMenu.RecordCount, so it is recalculated only
        // after the pager is updated.
        ControlDirectionButton();
    }
    /// <summary>
    /// 单击设置菜单按钮
    /// </summary>
    protected void btnSetShutCutMenu_Click(object sender, EventArgs e)
    {
        Lorrolio.CRMS.BLL.SystemSetting.ShutCustMenu BLLshurtCustMenu = new ShutCustMenu();
        Lorrolio.CRMS.Entities.SystemSetting.ShortCutMenuData ShutCutMenuData = new ShortCutMenuData();

        string cbItemID = "cbItem";

        string lblMenuCode = string.Empty;

        foreach (GridViewRow gridViewRow in gvUnsettingMenu.Rows)
        {
            CheckBox cbItem = gridViewRow.FindControl(cbItemID) as CheckBox;
            if (cbItem.Checked)
            {
                lblMenuCode = ((Label)gridViewRow.FindControl("lblMenuCode")).Text.Trim();
                // lblPtCode must hold an integer, or int.Parse throws. Rows with an empty menu
                // code or a negative platform code are skipped.
                int curPtCode = int.Parse(((Label)gridViewRow.FindControl("lblPtCode")).Text.Trim());
                if (!string.IsNullOrEmpty(lblMenuCode) && curPtCode >= 0)
                {
                    ShutCutMenuData.MenuCode = lblMenuCode;
                    // The sequence is read again for each added row, after the previous row has
                    // been inserted.
                    ShutCutMenuData.MenuSqe = BLLshurtCustMenu.GetMaxSqe(User_ID);
                    ShutCutMenuData.PtCode = curPtCode;
                    ShutCutMenuData.UserId = User_ID;
                    ShutCutMenuData.MDefault = "";
                    BLLshurtCustMenu.AddShortCutMenu(ShutCutMenuData);
                }
            }
        }
        // Both grids are rebound, and the selection returns to the first shortcut.
        InitPage();
        ExecuteClientFunction("RefreshLeftWind(1)");
    }
    /// <summary>
    /// 单击取消菜单按钮
    /// </summary>
    protected void btnUnsetShutCutMenu_Click(object sender, EventArgs e)
    {
        Lorrolio.CRMS.BLL.SystemSetting.ShutCustMenu BLLshurtCustMenu = new ShutCustMenu();
        Lorrolio.CRMS.Entities.SystemSetting.ShortCutMenuData ShutCutMenuData = new ShortCutMenuData();

        string cbItemID = "cbItemTwo";

        string curMenuCode = string.Empty;
        int curPtCode = 0;
        int curSqe = 0;
        int delCount = 0;

        foreach (GridViewRow gridViewRow in gvShutCutMenu.Rows)
        {
            CheckBox cbItem = gridViewRow.FindControl(cbItemID) as CheckBox;
            if (cbItem.Checked)
            {
                curMenuCode = ((Label)gridViewRow.FindControl("lblMenuCode")).Text.Trim();
                curPtCode = int.Parse(((Label)gridViewRow.FindControl("lblPtCode")).Text.Trim());
                // Each delete earlier in this loop lowers the sequence used for later rows by one.
                // For example, with rows of sequence 3 and 5 checked, the first delete uses 3 and
                // the second uses 5 - 1 = 4.
                curSqe = int.Parse((gridViewRow.FindControl("lblmenuSqe") as Label).Text.Trim()) - delCount;
                if (!string.IsNullOrEmpty(curMenuCode) && curPtCode >= 0)
                {
                    ShutCutMenuData.MenuCode = curMenuCode;
                    ShutCutMenuData.MenuSqe = BLLshurtCustMenu.GetMaxSqe(User_ID);
                    ShutCutMenuData.PtCode = curPtCode;
                    ShutCutMenuData.UserId = User_ID;
                    ShutCutMenuData.MDefault = string.Empty;
                    BLLshurtCustMenu.DeleteShortCutMenuSqe(curMenuCode, curPtCode, curSqe, User_ID);
                    delCount++;
                }
            }
        }
        InitPage();
        ExecuteClientFunction("RefreshLeftWind(1)");
    }
    /// <summary>
    /// 单击上移按钮
    /// </summary>
    protected void ibtnUp_Click(object sender, ImageClickEventArgs e)
    {
        if (gvShutCutMenu.Rows.Count <= 0)
        {
            return;
        }
        // Data keys 0 and 1 are the menu code and the platform code of the selected row;
        // moveDirect 0 moves it up and 1 moves it down.
        string menuCode = gvShutCutMenu.DataKeys[gvShutCutMenu.SelectedIndex].Values[0].ToString();
        string ptCode = gvShutCutMenu.DataKeys[gvShutCutMenu.SelectedIndex].Values[1].ToString();

        AdjustSetSeq(menuCode, ptCode, 0, User_ID);

        //处理菜单顺序，上移或者移到上一页并置上一页的最后一项为选中状态
        if (gvShutCutMenu.SelectedIndex > 0)
        {
            gvShutCutMenu.SelectedIndex -= 1;
        }
        else
        {
            // At the top row of a page, the selection moves to the last row of the previous page,
            // and the pager index is lowered with it. On the first page it stays put.
            if (gvShutCutMenu.PageIndex > 0)
            {
                gvShutCutMenu.PageIndex -= 1;
                gvShutCutMenu.SelectedIndex = gvShutCutMenu.PageSize - 1;

                anpShorCutMenu.CurrentPageIndex -= 1;
            }
        }

        //重新绑定和控制按钮
        gvShortCutMenuBind();
        ControlDirectionButton();
        ExecuteClientFunction("RefreshLeftWind(1)");
    }
    /// <summary>
    /// 单击下移按钮
    /// </summary>
    protected void ibtnDown_Click(object sender, ImageClickEventArgs e)
    {
        string menuCode = gvShutCutMenu.DataKeys[gvShutCutMenu.SelectedIndex].Values[0].ToString();
        string ptCode = gvShutCutMenu.DataKeys[gvShutCutMenu.SelectedIndex].Values[1].ToString();

        AdjustSetSeq(menuCode, ptCode, 1, User_ID);

        //处理菜单顺序，下移或者移到下一页并置下一页的第一项为选中状态
        if (gvShutCutMenu.SelectedIndex < gvShutCutMenu.Rows.Count - 1)
        {
            gvShutCutMenu.SelectedIndex += 1;
        }
        else
        {
            // At the last row of a page, the selection moves to the first row of the next page if
            // one exists. PageIndex is 0-based, so with 3 pages, index 1 can move on but index 2
            // cannot.
            if (gvShutCutMenu.PageIndex + 1 < gvShutCutMenu.PageCount)
            {
                gvShutCutMenu.PageIndex += 1;
                gvShutCutMenu.SelectedIndex = 0;

                anpShorCutMenu.CurrentPageIndex += 1;
            }
        }

        //重新绑定和控制按钮
        gvShortCutMenuBind();
        ControlDirectionButton();
        ExecuteClientFunction("RefreshLeftWind(1)");
    }
    /// <summary>
    /// 控制上下移动按钮
    /// </summary>
    private void ControlDirectionButton()
    {
        // Absolute position uses 10 rows per page. For example, page index 1 and row 3 give 13;
        // with 14 records that is the last one, so only Up is shown. With a single record, 0
        // equals 0 and both buttons are hidden.
        int SelectedIndexTemp = gvShutCutMenu.PageIndex * 10 + gvShutCutMenu.SelectedIndex;
        int rowsCount = anpShorCutMenu.RecordCount;

        if (SelectedIndexTemp == 0 && SelectedIndexTemp == rowsCount - 1)
        {
            ibtnUp.Visible = false;
            ibtnDown.Visible = false;
        }
        else if (SelectedIndexTemp == 0 && SelectedIndexTemp < rowsCount - 1)
        {
            ibtnUp.Visible = false;
            ibtnDown.Visible = true;
        }
        else if (SelectedIndexTemp > 0 && SelectedIndexTemp < rowsCount - 1)
        {
            ibtnUp.Visible = true;
            ibtnDown.Visible = true;
        }
        else
        {
            ibtnUp.Visible = true;
            ibtnDown.Visible = false;
        }
    }
    /// <summary>
    /// 调整菜单顺序
    /// </summary>
    /// <param name="menuCode">菜单代码</param>
    /// <param name="ptCode">菜单所属平台代码</param>
    /// <param name="moveDirect">移动方向</param>
    /// <param name="userAuthorId">权限库ID号</param>
    private void AdjustSetSeq(string menuCode, string ptCode, int moveDirect, string userAuthorId)
    {
        Lorrolio.CRMS.BLL.SystemSetting.ShutCustMenu BLLshurtCustMenu = new ShutCustMenu();
        BLLshurtCustMenu.AdjustSetSeq(menuCode, ptCode, userAuthorId, moveDirect);
    }
    protected void anpUnsetShortCutMenu_PageChanged(object src, PageChangedEventArgs e)
    {
        anpUnsetShortCutMenu.CurrentPageIndex = e.NewPageIndex;
        // AspNetPager counts pages from 1 and GridView from 0, so pager page 3 becomes grid index
        // 2. The selection is cleared here, while the shortcut grid's pager below selects the
        // first row instead.
        gvUnsettingMenu.PageIndex = e.NewPageIndex - 1;
        gvUnsettingMenu.SelectedIndex = -1;
        gvUnsettingMenu.EditIndex = -1;
        gvUnsetShutCutBind();
    }

    protected void anpShorCutMenu_PageChanged(object src, PageChangedEventArgs e)
    {
        anpShorCutMenu.CurrentPageIndex = e.NewPageIndex;
        gvShutCutMenu.PageIndex = e.NewPageIndex - 1;
        gvShutCutMenu.SelectedIndex = 0;
        gvShutCutMenu.EditIndex = -1;
        gvShortCutMenuBind();
    }
    protected void gvShutCutMenu_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        GridView gv = sender as GridView;
        if (e.Row.RowType == DataControlRowType.DataRow && gv != gvUnsettingMenu)
        {
            // Double-clicking a shortcut row posts back Select$n to the grid, which selects row n
            // and raises gvShutCutMenu_SelectedIndexChanged. Replacing "_" with "$" turns the
            // ClientID into the form of the grid's postback name. Rows of gvUnsettingMenu get no
            // double-click.
            e.Row.Attributes.Add("ondblclick",
                string.Format("__doPostBack('{0}','Select${1}');",
                 gv.ClientID.Replace("_", "$"), e.Row.RowIndex));
        }
    }
    protected void gvShutCutMenu_SelectedIndexChanged(object sender, EventArgs e)
    {
        ControlDirectionButton();
    }
}
