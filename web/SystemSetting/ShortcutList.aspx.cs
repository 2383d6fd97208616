/*
 * Lets the current user choose which menu entries appear as shortcuts, using two grids: gvShow
 * lists the current shortcuts and gvNotShow the other menus. On first load the page checks access,
 * shows the move buttons only to users with the Edit right, and fills both grids through
 * InitBindGridView. Each button collects the checked menu IDs from its grid and hands them to
 * ShortCutMenuBL to add or remove. It then rebinds both grids and runs refreshLeft() on the
 * client.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;

public partial class SystemSetting_ShortcutList : PageBase
{
    /// <summary>
    /// Page load and both click handlers read and write the user's shortcuts through this one
    /// object.
    /// </summary>
    private ShortCutMenuBL bll = new ShortCutMenuBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            AuthorizationReview(UserControl.User_Manager_ShortCut);
            // Both move buttons share one visibility, which is true only when the user holds the
            // Edit right on the shortcut control.
            btnRight.Visible = btnLeft.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.User_Manager_ShortCut, Operate.Edit);

            InitMutilLanguage();
            InitBindGridView();
            // Each button checks the grid it moves rows out of: btnLeft checks gvShow and btnRight
            // checks gvNotShow. The postback goes on only if CheckSelected returns true.
            btnLeft.Attributes["onclick"] = "return CheckSelected('" + gvShow.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
            btnRight.Attributes["onclick"] = "return CheckSelected('" + gvNotShow.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
        }
    }

    #region 私有方法

    /// <summary>
    /// 加載文字
    /// </summary>
    private void InitMutilLanguage()
    {
        // Column 1 of each grid is the menu text column, and both grids get the same header.
        gvNotShow.Columns[1].HeaderText = GetMutillanguage("SystemSetting_ShortCut");
        gvShow.Columns[1].HeaderText = GetMutillanguage("SystemSetting_ShortCut");
    }

    /// <summary>
    /// 初始化列表
    /// </summary>
    private void InitBindGridView()
    {
        
        // GetMutillanguageDataTable is given the table before the null check below.
        DataTable showTable = bll.GetUserShortCutMenu(UserInfo.USER_ID);
        //多語
        GetMutillanguageDataTable(showTable, "MENU_TEXT");
        int count = 0;
        if (showTable != null)
        {
            count = showTable.Rows.Count;
            // Drops each menu that fails the product version check. RemoveAt shifts later rows
            // down, so i steps back to recheck the same index. With rows A, B and C where A fails,
            // A is removed at i = 0, i becomes -1 and then 0, and B is checked next.
            for (int i = 0; i < showTable.Rows.Count; i++)
            {
                bool hasRight = RegisterClientBll.CheckProductVerMenu(showTable.Rows[i]["MENU_ID"].ToString());
                if (!hasRight)
                {
                    showTable.Rows.RemoveAt(i);
                    i--;
                    count--;
                }
            }
        }
        gvShow.DataSource = showTable;
        gvShow.DataBind();
        // btnLeft only moves rows out of gvShow, so it is disabled when no shortcut rows remain
        // after filtering.
        if (showTable != null && showTable.Rows.Count > 0)
            btnLeft.Enabled = true;
        else
            btnLeft.Enabled = false;
        DataTable notShowTable = bll.GetUserUnShowMenu(UserInfo.USER_ID);
        //多語
        GetMutillanguageDataTable(notShowTable, "MENU_TEXT");
        if (notShowTable != null)
        {
            count = notShowTable.Rows.Count;
            for (int i = 0; i < notShowTable.Rows.Count; i++)
            {
                bool hasRight = RegisterClientBll.CheckProductVerMenu(notShowTable.Rows[i]["MENU_ID"].ToString());
                if (!hasRight)
                {
                    notShowTable.Rows.RemoveAt(i);
                    i--;
                    count--;
                }
            }
        }
        gvNotShow.DataSource = notShowTable;
        gvNotShow.DataBind();
        if (notShowTable.Rows.Count > 0)
            btnRight.Enabled = true;
        else
            btnRight.Enabled = false;
    }

    #endregion

    protected void btnRight_Click(object sender, EventArgs e)
    {
        // The keys are menu IDs, and Hashtable.Add throws on a duplicate key, so each checked row
        // must carry a distinct ID.
        Hashtable list = new Hashtable();
        foreach (GridViewRow row in gvNotShow.Rows)
        {
            CheckBox chkSelect = row.FindControl("chkSelect") as CheckBox;
            if (chkSelect != null && chkSelect.Checked)
            {
                Label lbl = row.FindControl("lblMenuID") as Label;
                if (lbl != null)
                {
                    //當前ID
                    int id = Method.FixToInt(lbl.Text);
                    //保存
                    list.Add(id, id);
                }
            }
        }
        bll.AddToShortCut(list, UserInfo.USER_ID);
        // Reloads both grids from the business layer, so the moved rows change sides and both
        // button states are recomputed.
        InitBindGridView();
        ExecuteClientFunction("refreshLeft()");
    }

    /// <summary>
    /// Mirror of btnRight_Click: it reads the checks in gvShow and removes those IDs from the
    /// user's shortcuts.
    /// </summary>
    protected void btnLeft_Click(object sender, EventArgs e)
    {
        Hashtable list = new Hashtable();
        foreach (GridViewRow row in gvShow.Rows)
        {
            CheckBox chkSelect = row.FindControl("chkSelect") as CheckBox;
            if (chkSelect != null && chkSelect.Checked)
            {
                Label lbl = row.FindControl("lblMenuID") as Label;
                if (lbl != null)
                {
                    //當前ID
                    int id = Method.FixToInt(lbl.Text);
                    //保存
                    list.Add(id, id);
                }
            }
        }
        bll.RemoveShortCut(list, UserInfo.USER_ID);
        InitBindGridView();
        ExecuteClientFunction("refreshLeft()");
    }
}
