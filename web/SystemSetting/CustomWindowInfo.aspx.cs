/*
 * Lets the user maintain a per-user list of window entries for one program at a time, split
 * between gvDontShow and gvCode. The id of the program picked in gvTypeList is kept in
 * ViewState["ProgID"], and every add, remove or reorder action rebinds both grids from it through
 * BindSetList. The up and down buttons move one checked gvCode entry with SortCode and keep its
 * row index in ViewState["curIndex"], so JudgeUpDown can check the same entry again after
 * rebinding.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using System.Data.SqlClient;

public partial class SystemSetting_CustomWindowInfo : PageBase
{
    private SetWindowBL swBL = new SetWindowBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.CustomWindowInfo);
            // Both move buttons appear only with the Update right; without it the lists can still
            // be viewed.
            btnLeft.Visible = btnRight.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomWindowInfo, ConstantEnum.Operate.Update);
            InitMutilLanguage();
            Initialize();
            // CheckSelected runs in the browser with the localized warning before posting back; a
            // false return cancels the click.
            btnLeft.Attributes["onclick"] = "return CheckSelected('" + gvCode.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
            btnRight.Attributes["onclick"] = "return CheckSelected('" + gvDontShow.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
        }
    }

    private void InitMutilLanguage()
    {
        gvDontShow.Columns[1].HeaderText = GetMutillanguage("SystemSetting_HeaderText_Name");
        gvCode.Columns[1].HeaderText =GetMutillanguage("SystemSetting_HeaderText_RuningNumbers");
        gvCode.Columns[2].HeaderText = GetMutillanguage("SystemSetting_HeaderText_OldName");
    }

    protected void Initialize()
    {
        DataSet dsTypeList = swBL.GetSWProgList();
        gvTypeList.DataSource = dsTypeList;
        gvTypeList.DataBind();
        // With no programs nothing is selected or bound and ProgID is not stored.
        if (dsTypeList.Tables[0].Rows.Count > 0)
        {
            gvTypeList.SelectedIndex = 0;
            BindSetList(Convert.ToString(dsTypeList.Tables[0].Rows[0]["SW_PROG"]));
            // Stored for postbacks, since the move and reorder handlers rebind from this id rather
            // than from the grid selection.
            this.ViewState["ProgID"] = Convert.ToString(dsTypeList.Tables[0].Rows[0]["SW_PROG"]);
        }
        if (gvCode.Rows.Count > 0)
        {
            gvCode.SelectedIndex = 0;
        }
    }

    protected void BindSetList(string progID)
    {
        // An empty id leaves both grids and the button states as they were.
        if (string.IsNullOrEmpty(progID))
        {
            return;
        }
        DataTable setList = swBL.GetSetWindowList(progID, base.UserInfo.USER_ID);
        gvDontShow.DataSource = setList;
        gvDontShow.DataBind();
        // A move button is disabled when its source grid is empty, so it cannot post back with
        // nothing to move.
        if (gvDontShow.Rows.Count == 0)
        {
            btnRight.Enabled = false;
        }
        else
        {
            btnRight.Enabled = true;
        }

        DataTable userSetList = swBL.GetUserSetWindowList(progID, UserInfo.USER_ID);
        gvCode.DataSource = userSetList;
        gvCode.DataBind();
        if (gvCode.Rows.Count == 0)
        {
            btnLeft.Enabled = false;
        }
        else
        {
            btnLeft.Enabled = true;
        }
    }

    protected void btnRight_Click(object sender, EventArgs e)
    {
        string chbId = "chbItem";
        // Every checked row is added, one call per row; unchecked rows are skipped.
        foreach (GridViewRow gvr in gvDontShow.Rows)
        {
            CheckBox chb = gvr.FindControl(chbId) as CheckBox;
            if (chb.Checked)
            {
                Label lblProg = gvr.FindControl("lblProg") as Label;
                Label lblID = gvr.FindControl("lblID") as Label;
                if (lblProg != null && lblID != null)
                {
                   
                    swBL.AddUserSet(base.UserInfo.USER_ID, lblProg.Text, lblID.Text);
                }
            }
        }
        // Both grids are rebound once after all adds, so an added entry leaves gvDontShow and
        // appears in gvCode.
        BindSetList(this.ViewState["ProgID"].ToString());
    }

    protected void btnLeft_Click(object sender, EventArgs e)
    {

        string chbId = "chbItem";
        foreach (GridViewRow gvr in gvCode.Rows)
        {
            CheckBox chb = gvr.FindControl(chbId) as CheckBox;
            Label lblDef = gvr.FindControl("lblDef") as Label;
            Label lblName = gvr.FindControl("lblName") as Label;
            if (chb.Checked)
            {
                Label lblProg = gvr.FindControl("lblProg") as Label;
                Label lblID = gvr.FindControl("lblID") as Label;

                // Entries whose lblDef is "2" are never removed and are the ones shown bold in
                // gvCode_RowDataBound; otherwise a message naming the entry is shown, once for
                // each such checked row.
                if (lblProg != null && lblID != null && lblDef!=null && lblDef.Text !="2")
                {
                    swBL.DeleteUserSet(base.UserInfo.USER_ID, lblProg.Text, lblID.Text);
                }
                else
                {
                    DisplayClientMessage(string.Format(GetMutillanguageForScript("SystemSetting_RemorveFieldMsg"), lblName.Text));
                }
            }

        }
         BindSetList(this.ViewState["ProgID"].ToString());

    }



    protected void gvTypeList_SelectedIndexChanged(object sender, EventArgs e)
    {
         GridView gv = sender as GridView;
         // The DataKeys value of the selected row holds the program id.
         string progID = Convert.ToString(gv.DataKeys[gvTypeList.SelectedIndex].Value);
         this.ViewState["ProgID"] = progID;
         // Selection and paging are reset before rebinding so a position from the previous program
         // is not kept.
         gvCode.SelectedIndex = -1;
         gvCode.PageIndex = 0;
         BindSetList(progID);
         if (gv.Rows.Count > 0)
         {
             gvCode.SelectedIndex = 0;
             gvCode.PageIndex = 0;
         }
         else
         {
             gvCode.SelectedIndex = -1;
             gvCode.PageIndex = 0;
         }
    }

    private void JudgeUpDown()
    {
        // curIndex is written by SortCode and adjusted by the click handlers before this runs.
        int currentIndex = Convert.ToInt32(this.ViewState["curIndex"].ToString());
        int rowsCount = gvCode.Rows.Count;
        // Guards against an index past the last row after rebinding.
        if (currentIndex <= rowsCount - 1)
        {
            CheckBox chb = (CheckBox)gvCode.Rows[currentIndex].FindControl("chbItem");
            if (chb != null)
            {
                chb.Checked = true;
            }

        }
    }

    protected void ibtnUp_Click(object sender, ImageClickEventArgs e)
    {
        string progID = this.ViewState["ProgID"].ToString();
        try
        {

            // SortCode must run first because it stores the row index read next.
            if (this.SortCode(OrderDirection.UP))
            {
                int currentIndex = Convert.ToInt32(this.ViewState["curIndex"].ToString());
                // The first row stays at index 0 instead of going negative.
                if (currentIndex > 0)
                {

                    this.ViewState["curIndex"] = currentIndex - 1;
                }
                BindSetList(progID);
                JudgeUpDown();
            }
            else
            {
                DisplayClientMessageByLanKey("SystemSetting_UpErr");
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }

    }

    /// <summary>
    /// Only the first checked row is moved, even if several are checked. With none checked it
    /// returns false, which makes the callers show their error message.
    /// </summary>
    private bool SortCode(OrderDirection direction)
    {

        string chbId = "chbItem";
        string progID = this.ViewState["ProgID"].ToString();
        foreach (GridViewRow gvr in gvCode.Rows)
        {
            CheckBox chb = gvr.FindControl(chbId) as CheckBox;
            if (chb.Checked)
            {
                Label lblProg = gvr.FindControl("lblProg") as Label;
                Label lblID = gvr.FindControl("lblID") as Label;
                this.ViewState["curIndex"] = gvr.RowIndex;
                return swBL.AdjustUserSetSeq(base.UserInfo.USER_ID, lblProg.Text, lblID.Text, direction);
            }
        }

        return false;
    }


    protected void ibtnDown_Click(object sender, ImageClickEventArgs e)
    {
        string progID = this.ViewState["ProgID"].ToString();
        try
        {
            if (this.SortCode(OrderDirection.DOWN))
            {
                int currentIndex = Convert.ToInt32(this.ViewState["curIndex"].ToString());
                // For example, with 5 rows moving row 2 down stores 3 and JudgeUpDown checks row
                // 3; moving row 4 keeps 4.
                if (currentIndex < gvCode.Rows.Count - 1)
                {
                    this.ViewState["curIndex"] = currentIndex + 1;

                }
                BindSetList(progID);
                JudgeUpDown();
            }
            else
            {
                DisplayClientMessageByLanKey("SystemSetting_DownErr");
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }

    }

    protected void gvCode_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            Label lblName = e.Row.FindControl("lblName") as Label;
            Label lblDef = e.Row.FindControl("lblDef") as Label;
            // Rows with lblDef "2" are shown bold; btnLeft_Click refuses to remove these.
            if (lblDef != null && lblDef.Text.Trim() == "2")
            {
                lblName.Font.Bold = true;
            }
            else
            {
                lblName.Font.Bold = false;
            }
        }
    }
}
