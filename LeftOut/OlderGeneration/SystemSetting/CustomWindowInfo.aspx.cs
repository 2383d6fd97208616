/*
 * Lets a user pick a program, then lists that program's window-definition entries split into a
 * shown grid (SW_SHOW_FG = 1) and a hidden grid (SW_SHOW_FG = 0), each with its own pager. Shown
 * entries can be moved up or down, edited inline for width and display name, or moved between the
 * two grids through their checkboxes. The current program ID is kept in ViewState["ProgID"]. Each
 * handler makes its change through a new SetWindow and then calls BindSetList with that ID, so
 * both grids and the arrow buttons are rebuilt from fresh data. The arrow buttons are disabled
 * without the C permission on CustomWindow, and otherwise are shown or hidden by the selected
 * row's position.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using ValraLix;
using Lorrolio.CRMS.Common;

public partial class SystemSetting_CustomWindowInfo : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            Initialize();
        }
    }

    protected void Initialize()
    {
        // Without permission C on CustomWindow, the reorder and show/hide buttons are disabled,
        // but the lists still load.
        base.AuthorizationReview(Function.CustomWindow);
        if (!Authorization.Validate(base.UserInfo.UserID, Function.CustomWindow, Operate.C))
        {
            this.btnDisplay.Enabled = false;
            this.btnVisible.Enabled = false; 
            this.ibtnUp.Enabled = false;
            this.ibtnDown.Enabled = false;
        }
        else
        {
            this.btnDisplay.Enabled = true;
            this.btnVisible.Enabled = true;
            this.ibtnUp.Enabled = true;
            this.ibtnDown.Enabled = true;
        }
        SetWindow sysBL = new SetWindow();
        // The first program is preselected and its windows are bound. Its ID is kept in ViewState
        // so later postbacks can rebind the same program. With no programs, nothing is selected
        // and ProgID is never set.
        DataSet ds = sysBL.GeSWProgList();
        this.gvTypeList.DataSource = ds.Tables[0].DefaultView;
        this.gvTypeList.DataBind();
        if (ds.Tables[0].Rows.Count > 0)
        {            
            this.gvTypeList.SelectedIndex = 0;
            this.BindSetList(Convert.ToString(ds.Tables[0].Rows[0]["SW_PROG"]));
            ViewState["ProgID"] = Convert.ToString(ds.Tables[0].Rows[0]["SW_PROG"]);
        }
        // BindSetList already ran ControlDirectionButton while gvCode had no selection, so the
        // arrows are worked out again once row 0 is selected.
        if (this.gvCode.Rows.Count > 0)
        {
            this.gvCode.SelectedIndex = 0;
            this.ControlDirectionButton();
        }
    }
    protected void BindSetList(string progID)
    {
        if (string.IsNullOrEmpty(progID)) return;
        SetWindow sysBL = new SetWindow();
        SetwindowData sysData = sysBL.GetWindowsDefineListByProgID(progID);        

        //显示的窗口
        sysData.Tables["SETWINDOW"].DefaultView.RowFilter = " SW_SHOW_FG = 1";
        // Both grids take the same DefaultView object, and each pager count is read right after
        // its filter is set. This count is the number of shown entries, and the one below is the
        // number of hidden entries.
        this.gvCode.DataSource = sysData.Tables["SETWINDOW"].DefaultView;
        this.gvCode.DataBind();
        this.pagerItem.PageSize = this.gvCode.PageSize;
        this.pagerItem.RecordCount = sysData.Tables["SETWINDOW"].DefaultView.Count; 
        this.pagerItem.CustomInfoText = string.Empty;
        
        //不显示的窗口
        sysData.Tables["SETWINDOW"].DefaultView.RowFilter = " SW_SHOW_FG = 0";
        this.gvDontShow.DataSource = sysData.Tables["SETWINDOW"].DefaultView;
        this.gvDontShow.DataBind(); 
        this.PageDontShow.PageSize = this.gvDontShow.PageSize;
        this.PageDontShow.RecordCount = sysData.Tables["SETWINDOW"].DefaultView.Count;
        this.PageDontShow.CustomInfoText = string.Empty;
        // gvCode's DataSource is the shared view, so it is filtered back to shown rows and its
        // count is the shown-row count.
        sysData.Tables["SETWINDOW"].DefaultView.RowFilter = " SW_SHOW_FG = 1";
        this.ControlDirectionButton();
    }

    /// <summary>
    /// 控制向上、向下按钮
    /// </summary>
    private void ControlDirectionButton()
    {
        // The absolute position assumes 10 rows per page and takes the total from the DataView
        // last bound to gvCode, so BindSetList must have set DataSource in this request. Example:
        // page 1, row 3 gives 13; with 14 shown entries that is the last one, so only Up is
        // visible. With a single entry both arrows are hidden.
        int index = this.gvCode.PageIndex * 10 + this.gvCode.SelectedIndex;
        int countIndex = ((DataView)this.gvCode.DataSource).Count;

        if (index == 0 && index == countIndex - 1)
        {
            ibtnUp.Visible = false;
            ibtnDown.Visible = false;
        }
        else if (index == 0 && index < countIndex - 1)
        {
            ibtnUp.Visible = false;
            ibtnDown.Visible = true;
        }
        else if (index > 0 && index < countIndex - 1)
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
    /// 程序清单点击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvTypeList_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The program key is stored in ViewState before binding so that reorder, edit and paging
        // postbacks rebind this program. gvCode's selection and page are reset first, so the new
        // program opens on its first page with nothing carried over.
        GridView gridView = (sender as GridView);
        string progID = Convert.ToString(gridView.DataKeys[this.gvTypeList.SelectedIndex].Value);
        this.ViewState["ProgID"] = progID;
        this.gvCode.SelectedIndex = -1;
        this.gvCode.PageIndex = 0;
        this.BindSetList(progID);
        // When the program has shown entries the first row is selected, and the arrows are then
        // recomputed for that selection.
        if (this.gvCode.Rows.Count > 0)
        {
            this.gvCode.SelectedIndex = 0;
            this.gvCode.PageIndex = 0;
        }
        else
        {
            this.gvCode.SelectedIndex = -1;
            this.gvCode.PageIndex = 0;
        }
        this.ControlDirectionButton();
    }

    /// <summary>
    /// 向下按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnDown_Click(object sender, ImageClickEventArgs e)
    {
        // Each row's DataKeys hold the program ID first and the window ID second, both taken from
        // the selected row on the current page.
        string progID = gvCode.DataKeys[gvCode.SelectedIndex].Values[0].ToString();
        string swID = gvCode.DataKeys[gvCode.SelectedIndex].Values[1].ToString();

        // The move is saved first, and then the selection follows the moved entry. It goes to the
        // next row on this page, or to the first row of the next page with the 1-based pager
        // advanced as well. On the last row of the last page neither branch runs and the selection
        // stays.
        this.AdjustSetSeq(progID, swID, OrderDirection.Down);
        if (this.gvCode.SelectedIndex < this.gvCode.Rows.Count - 1)
        {
            this.gvCode.SelectedIndex = this.gvCode.SelectedIndex + 1;
        }
        else if (this.gvCode.PageIndex + 1 < this.gvCode.PageCount)
        {
            this.gvCode.PageIndex += 1;
            this.gvCode.SelectedIndex = 0;
            this.pagerItem.CurrentPageIndex += 1;
        }
        // Rebinding shows the new order and sets the arrows for the new selection.
        this.BindSetList(this.ViewState["ProgID"].ToString());
        this.ControlDirectionButton();
    }

    /// <summary>
    /// 向上按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnUp_Click(object sender, ImageClickEventArgs e)
    {
        string progID = gvCode.DataKeys[gvCode.SelectedIndex].Values[0].ToString();
        string swID = gvCode.DataKeys[gvCode.SelectedIndex].Values[1].ToString();

        // Mirrors the Down handler: the selection goes to the previous row, or to the last row of
        // the previous page. On the very first entry it stays where it is.
        this.AdjustSetSeq(progID, swID, OrderDirection.UP);
        if (this.gvCode.SelectedIndex > 0)
        {
            this.gvCode.SelectedIndex = this.gvCode.SelectedIndex - 1;
        }
        else if (this.gvCode.PageIndex > 0)
        {
            this.gvCode.PageIndex -= 1;
            // The previous page is always full, so its last row is at PageSize - 1.
            this.gvCode.SelectedIndex = this.gvCode.PageSize - 1;
            this.pagerItem.CurrentPageIndex -= 1;
        }
        this.BindSetList(this.ViewState["ProgID"].ToString());
        this.ControlDirectionButton();
    }

    /// <summary>
    /// 调整序号
    /// </summary>
    /// <param name="progID">程序ID</param>
    /// <param name="swID">设置ID</param>
    /// <param name="direction">排序方向Up，Down</param>
    protected void AdjustSetSeq(string progID, string swID, OrderDirection direction)
    {
        // A new SetWindow is created on each call, and the sequence change itself happens in that
        // business object.
        SetWindow business = new SetWindow();
        business.AdjustSetSeq(progID, swID, direction);
    }

    protected void iibtnSave_Click(object sender, ImageClickEventArgs e)
    {
        // The button sits in a template inside the row, so its parent's NamingContainer is the
        // GridViewRow. The row's parent is the grid's child table, and that table's parent is the
        // GridView.
        ImageButton ibtnSave = (ImageButton)sender;
        GridViewRow row = (GridViewRow)ibtnSave.Parent.NamingContainer;
        string seq = ((Label)row.FindControl("lblSeq")).Text;
        // The show flag is fixed at true, so a saved entry is always stored as shown.
        Boolean isShow = true;
        string width = ((TextBox)row.FindControl("txtWidth")).Text.Trim();
        string showName = ((TextBox)row.FindControl("txtShowName")).Text;
        GridView gridView = row.Parent.Parent as GridView;
        // The window ID comes from the grid's selected row, which ibtnEdit_Click set to the edited
        // row. Both seq and swid must parse as Int16, or the update throws.
        string swid=Convert.ToString(gridView.DataKeys[gridView.SelectedIndex].Values[1]).Trim();
        try
        {
            SetWindow bl = new SetWindow();
            bl.Update(this.ViewState["ProgID"].ToString().Trim(),Convert.ToInt16(swid), Convert.ToInt16(seq), isShow, width, showName);
        }
        catch (Exception ex)
        {
            //一般是TEXT框中输入值不合法                               
            this.DisplayClientMessage(ex.Message.Replace('\'', ' '));
        }

        // Edit mode is left and the lists are rebound whether or not the update succeeded, so a
        // failed save discards the typed values.
        gridView.EditIndex = -1;
        this.BindSetList(this.ViewState["ProgID"].ToString());
    }

    protected void ibtnCancel_Click(object sender, ImageClickEventArgs e)
    {
        ImageButton ibtnCancel = (ImageButton)sender;        
        GridViewRow row = (GridViewRow)ibtnCancel.Parent.NamingContainer;
        GridView gridView = row.Parent.Parent as GridView;
        // Leaving edit mode and rebinding brings back the read-only row with its stored values.
        gridView.EditIndex = -1;
        this.BindSetList(this.ViewState["ProgID"].ToString());
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ImageButton ibtnEdit = (ImageButton)sender;
        GridViewRow row = (GridViewRow)ibtnEdit.Parent.NamingContainer;
        GridView gridView = row.Parent.Parent as GridView;
        // Both SelectedIndex and EditIndex point at the clicked row, and the save handler later
        // reads the window ID through SelectedIndex.
        gridView.SelectedIndex = row.RowIndex;
        gridView.EditIndex = row.RowIndex;
        this.BindSetList(this.ViewState["ProgID"].ToString());
    }

    protected void pagerItem_PageChanged(object src, PageChangedEventArgs e)
    {
        // The pager is 1-based and GridView.PageIndex is 0-based, so pager page 2 is index 1.
        // Selection and edit state are cleared so that no row index from the old page carries
        // over.
        this.pagerItem.CurrentPageIndex = e.NewPageIndex;
        this.gvCode.PageIndex = e.NewPageIndex - 1;
        this.gvCode.SelectedIndex = -1;
        this.gvCode.EditIndex = -1;
        this.BindSetList(this.ViewState["ProgID"].ToString());
    }

    protected void gvCode_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridView gridView = sender as GridView;
        // Selecting another row ends any edit in progress, and BindSetList then recomputes the
        // arrows for the new selection.
        gridView.EditIndex = -1;
        this.BindSetList(this.ViewState["ProgID"].ToString());
    }

    protected void gvCode_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Shared by both grids; only rows outside gvDontShow get a double-click handler.
        string cbItemID = "cbIsShow";
        string lblIsShowID = "lblIsShow";
        GridView gridView = sender as GridView;
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //OnDoubleClick
            if (gridView != gvDontShow)
            {
                // The script posts back the same Select$rowIndex argument that a GridView Select
                // command uses. Double-clicking a row therefore selects it and raises
                // gvCode_SelectedIndexChanged.
                e.Row.Attributes.Add("ondblclick",
                    string.Format("__doPostBack('{0}','Select${1}');", gridView.ID, e.Row.RowIndex));
            }

            DataRowView dr = e.Row.DataItem as DataRowView;
            TextBox tbxIsShow = e.Row.FindControl("txtIsShow") as TextBox;
            CheckBox cbIsShow = e.Row.FindControl(cbItemID) as CheckBox;
            Label lblIsShow = e.Row.FindControl(lblIsShowID) as Label;
            // A null flag leaves the checkbox and label as they were rendered. Otherwise "0" means
            // hidden, and any other value means shown.
            if (!Convert.IsDBNull(dr["SW_SHOW_FG"]))
            {
                string isShow = dr["SW_SHOW_FG"].ToString();
                if (cbIsShow != null)
                {
                    if (isShow == "0")
                    {
                        cbIsShow.Checked = false;
                    }
                    else
                    {
                        cbIsShow.Checked = true;
                    }
                }

                if (lblIsShow != null)
                {
                    if (isShow == "0")
                    {
                        lblIsShow.Text = "否";
                    }
                    else
                    {
                        lblIsShow.Text = "是";
                    }
                }
            }
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        StringBuilder sb = new StringBuilder();
        string cbItemID = "cbItem";
        SetWindow bl = new SetWindow();
        // Only rows on gvDontShow's current page are scanned. Each ticked row is made visible by
        // the program and window IDs in its labels, and rows missing either label are skipped.
        foreach (GridViewRow row in gvDontShow.Rows)
        {
            CheckBox cbItem = row.FindControl(cbItemID) as CheckBox;
            if (cbItem.Checked)
            {
                Label lblProg = row.FindControl("lblProg") as Label;
                Label lblID = row.FindControl("lblID") as Label;
                if (lblProg != null && lblID != null)
                {
                    bl.ChangeVisible(lblProg.Text, lblID.Text, true);
                }
            }
        }
        // A single rebind after all the changes moves the entries into the shown grid.
        this.BindSetList(this.ViewState["ProgID"].ToString());
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        StringBuilder sb = new StringBuilder();
        string cbItemID = "cbItemTwo";
        SetWindow bl = new SetWindow();
        // Mirror of Button1_Click: ticked rows on gvCode's current page are set to hidden.
        foreach (GridViewRow row in gvCode.Rows)
        {
            CheckBox cbItem = row.FindControl(cbItemID) as CheckBox;
            if (cbItem.Checked)
            {
                Label lblProg = row.FindControl("lblProg") as Label;
                Label lblID = row.FindControl("lblID") as Label;
                if (lblProg != null && lblID != null)
                {
                    bl.ChangeVisible(lblProg.Text, lblID.Text, false);
                }
            }
        }
        this.BindSetList(this.ViewState["ProgID"].ToString());
    }

    protected void pagerDontShowItem_PageChanged(object src, PageChangedEventArgs e)
    {
        // Same page conversion as pagerItem_PageChanged, applied to the hidden grid.
        this.PageDontShow.CurrentPageIndex = e.NewPageIndex;
        this.gvDontShow.PageIndex = e.NewPageIndex - 1;
        this.gvDontShow.SelectedIndex = -1;
        this.gvDontShow.EditIndex = -1;
        this.BindSetList(this.ViewState["ProgID"].ToString());
    }
}
