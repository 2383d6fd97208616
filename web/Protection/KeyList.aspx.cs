/*
 * Code-behind for a page that lists lock records in a paged grid and lets users with edit rights
 * enable or disable the selected ones. Every request checks authorization, registers the localized
 * confirm messages and localizes the grid texts. The first load also sets the buttons' enabled
 * state, binds page 1 and attaches the key-detail dialog to the edit button. The enable and
 * disable handlers scan the rows shown now, load each checked lock by its split key and save it
 * only when its IsActive value has to change, then rebind to page 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.Protection;
using System.Text;
using Lorrolio.CRMS.Common.Controls;

public partial class Protection_KeyList : PageBase
{
    /// <summary>
    /// 页面初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already expired, so the browser fetches the list
        // again instead of showing a cached copy.
        Response.Expires = -1;
        // Runs before anything else on every request, postbacks included.
        this.AuthorizationReview(ConstantEnum.UserControl.ProtectionDetailControl);

        registerScriptToClient();
        // Columns[2] and Columns[3] are positions in the grid markup, so reordering columns there
        // changes which headers get these texts.
        InitMutilLanguage();

        if (!IsPostBack)
        {
            // One Edit permission controls all three action buttons, and it is set only on the
            // first load.
            this.btnEditKey.Enabled = btnDisable.Enabled = btnEnable.Enabled = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.ProtectionDetailControl, ConstantEnum.Operate.Edit);
            gvKeyListBind(1);
            // The dialog page gets from=KeyList in its query string, and the button's own click
            // handler just rebinds page 1.
            ShowModalDialog2(this.btnEditKey, "SystemSetting_lblKeyDetails", "Protection/EditedKeyScan.aspx?from=KeyList", 500, 200, true);
        }
    }

    /// <summary>
    /// 语言包
    /// </summary>
    private void InitMutilLanguage()
    {
        this.gvKeyList.EmptyDataText = this.GetMutillanguage("COMMON_GridView_EmptyDataText");
        this.gvKeyList.Columns[2].HeaderText = this.GetMutillanguage("SystemSetting_EmpName");
        this.gvKeyList.Columns[3].HeaderText = this.GetMutillanguage("COMMON_Button_Key_Enable");
    }

    #region Method
    /// <summary>
    /// 使用JS注册JS
    /// </summary>
    private void registerScriptToClient()
    {
        StringBuilder script = new StringBuilder();
        script.Append("<script>");
        // These become global script variables, and the fixed key "ConfirmMessage" with the page
        // type keeps the block from being registered twice.
        script.Append("    var EnableConfrimMessage='" + this.GetMutillanguage("Protection_Enable_ConfirmMessage") + "';");
        script.Append("    var DisableConfrimMessage='" + this.GetMutillanguage("Protection_Disable_ConfirmMessage") + "';");
        script.Append("</script>");
        Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "ConfirmMessage", script.ToString());
    }


    /// <summary>
    /// 加锁列表数据绑定。
    /// </summary>
    private void gvKeyListBind(int currentPage)
    {
        int count = 0;
        Lorrolio.CRMS.BLL.Protection.LockBA lockBA = new Lorrolio.CRMS.BLL.Protection.LockBA();

        // count returns the total number of records across all pages, not just this page, and the
        // pager uses it for its record and page counts.
        IList<Lock> lockList = lockBA.GetLocks(DefaultPageSize, currentPage,out count);

        this.gvKeyList.DataSource = lockList;
        this.gvKeyList.DataBind();

        pageUser.PageSize = DefaultPageSize;
        pageUser.CurrentPageIndex = currentPage;
        pageUser.RecordCount = count;
        // The localized format text receives the record count as {0} and the page count as {1}.
        pageUser.CustomInfoText = string.Format(this.GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);
    }
    #endregion

    #region Event
    /// <summary>
    /// 禁用锁。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDisable_Click(object sender, EventArgs e)
    {
        // Only rows on the current grid page are scanned, so checked boxes on other pages are not
        // seen.
        foreach (GridViewRow dr in this.gvKeyList.Rows)
        {
            Lock locked = null;
            Lorrolio.CRMS.BLL.Protection.LockBA lockBA = new Lorrolio.CRMS.BLL.Protection.LockBA();
            CheckBox cb = (CheckBox)dr.Cells[0].FindControl("cbKeySelected");

            if (cb.Checked)
            {
                // The two data key values are joined and then split again at position 8, for
                // example "ABCDEFGH" and "12" give "ABCDEFGH12" and then GetLock("ABCDEFGH",
                // "12"). This only works when the first key has exactly 8 characters, and a joined
                // string shorter than 8 makes Substring throw.
                string keyStr = string.Format("{0}{1}", this.gvKeyList.DataKeys[dr.RowIndex][0].ToString(), this.gvKeyList.DataKeys[dr.RowIndex][1].ToString());

                locked = lockBA.GetLock(keyStr.Substring(0, 8), keyStr.Substring(8));
                // Missing locks and locks that are already inactive are skipped, so no needless
                // update is written.
                if (locked != null && locked.IsActive == true)
                {
                    locked.IsActive = false;
                    lockBA.UpdateLock(locked);
                }
            }
        }
        //日志
        LogHelper.WriteBusinessLog(ConstantEnum.LogClass.ClickBroken, this.UserInfo.EMP_EMP_NO, this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Reset);
        //重新绑定
        gvKeyListBind(1);
    }

    /// <summary>
    /// 启用所中加密狗
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnEnable_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow dr in this.gvKeyList.Rows)
        {
            Lock locked = null;
            Lorrolio.CRMS.BLL.Protection.LockBA lockBA = new Lorrolio.CRMS.BLL.Protection.LockBA();
            CheckBox cb = (CheckBox)dr.Cells[0].FindControl("cbKeySelected");
            if (cb.Checked)
            {
                string keyStr = string.Format("{0}{1}", this.gvKeyList.DataKeys[dr.RowIndex][0].ToString(), this.gvKeyList.DataKeys[dr.RowIndex][1].ToString());
                locked = lockBA.GetLock(keyStr.Substring(0, 8), keyStr.Substring(8));
                // This mirrors the disable handler, and only inactive locks are switched on and
                // saved.
                if (locked != null && locked.IsActive == false)
                {
                    locked.IsActive = true;
                    lockBA.UpdateLock(locked);
                }
            }
        }
        //日志
        LogHelper.WriteBusinessLog(ConstantEnum.LogClass.ClickBroken, this.UserInfo.EMP_EMP_NO, this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Reset);
        //重新绑定

        gvKeyListBind(1);
    }

    protected void btnEditKey_Click(object sender, EventArgs e)
    {
        gvKeyListBind(1);
    }

    /// <summary>
    /// 页码改变时，按新页码重新绑定列表
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The new index is stored on the pager first, and the binding then reads it back and sets
        // it again.
        this.pageUser.CurrentPageIndex = e.NewPageIndex;
        gvKeyListBind(pageUser.CurrentPageIndex);
    }
    #endregion
}
