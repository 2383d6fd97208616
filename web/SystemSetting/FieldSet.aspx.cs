/*
 * Lets a user choose which fields the customer list displays by moving them between two grids:
 * gvDontShow holds the hidden fields and gvShow the shown ones, both loaded from FieldSetBL for
 * the same fixed ProgID. BindSetList fills both grids and is called again after every change so
 * that the grids and the move buttons match the stored state. Each row-bound handler decides
 * whether a field's caption is an editable link or plain text. The two move buttons walk the
 * ticked rows of their source grid, call bl.Set with the new visibility, and write one business
 * log entry only when at least one call succeeds.
 */
using System;
using System.Data;
using System.Web;

using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Web.UI.WebControls;

public partial class SystemSetting_FieldSet : PageBase
{
    private FieldSetBL bl = new FieldSetBL();
    /// <summary>
    /// Every read and write on this page uses the customer list setting, whatever the user opens.
    /// </summary>
    private int ProgID = (int)ConstantEnum.UserControl.CustomerList;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            base.AuthorizationReview(ConstantEnum.UserControl.SETTING_FIELDSET);

            bool edit = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.SETTING_FIELDSET, ConstantEnum.Operate.Modify);
            // Without modify rights, both move buttons and the checkbox column (column 0 of each
            // grid) are hidden, so the page becomes read-only.
            if (!edit)
            {
                btnLeft.Visible = false;
                btnRight.Visible = false;
                gvDontShow.Columns[0].Visible = false;
                gvShow.Columns[0].Visible = false;
            }

            InitMutilLanguage();

            BindSetList();

            // Each button checks its own source grid on the client: btnLeft moves rows out of
            // gvShow and btnRight moves rows out of gvDontShow, so each CheckSelected call names
            // the grid the rows leave.
            btnLeft.Attributes["onclick"] = "return CheckSelected('" + gvShow.ClientID + "','" + base.GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
            btnRight.Attributes["onclick"] = "return CheckSelected('" + gvDontShow.ClientID + "','" + base.GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
        }
    }

    private void InitMutilLanguage()
    {
        gvDontShow.Columns[1].HeaderText = base.GetMutillanguage("FieldSet_FieldCaption");
        gvShow.Columns[1].HeaderText = base.GetMutillanguage("FieldSet_FieldCaption");
    }

    private void BindSetList()
    {
        DataTable dtDontShow = bl.GetUnShownList(ProgID);
        gvDontShow.DataSource = dtDontShow;
        gvDontShow.DataBind();
        // The enabled state of each move button comes from UIHelper.CtrlDeleteBtnEnable applied to
        // the chkSelect boxes of its source grid.
        btnRight.Enabled = UIHelper.CtrlDeleteBtnEnable(this.gvDontShow, "chkSelect");

        DataTable dtShow = bl.GetShownList(ProgID);
        gvShow.DataSource = dtShow;
        gvShow.DataBind();
        btnLeft.Enabled = UIHelper.CtrlDeleteBtnEnable(this.gvShow, "chkSelect");
    }

    protected void gvDontShow_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtnName = e.Row.FindControl("lbtnName") as LinkButton;
            Label lblName = e.Row.FindControl("lblName") as Label;
            Label lblID = e.Row.FindControl("lblID") as Label;
            Label lblRes = e.Row.FindControl("lblRes") as Label;
            // A caption is editable only when lblRes reads "1" or, ignoring case, "true"; any
            // other text, or a missing label, shows the plain name.
            if (lblRes != null && (lblRes.Text.Trim() == "1" || lblRes.Text.Trim().ToLower() == "true"))
            {
                lbtnName.Visible = true;
                lblName.Visible = false;

                PageBase.ShowModalDialog2(lbtnName, "FieldSet_SetCaption", string.Format("SystemSetting/SetFieldCaption.aspx?key={0}", lblID.Text.Trim()), 330, 280, true);
            }
            else
            {
                lbtnName.Visible = false;
                lblName.Visible = true;
            }
        }
    }

    protected void gvShow_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            LinkButton lbtnName = e.Row.FindControl("lbtnName") as LinkButton;
            Label lblName = e.Row.FindControl("lblName") as Label;
            Label lblID = e.Row.FindControl("lblID") as Label;
            Label lblRes = e.Row.FindControl("lblRes") as Label;
            Label lblShown = e.Row.FindControl("lblShown") as Label;
            if (lblRes != null && lblID != null && (lblRes.Text.Trim() == "1" || lblRes.Text.Trim().ToLower() == "true"))
            {
                lbtnName.Visible = true;
                lblName.Visible = false;

                PageBase.ShowModalDialog2(lbtnName, "FieldSet_SetCaption", string.Format("SystemSetting/SetFieldCaption.aspx?key={0}", lblID.Text.Trim()), 330, 280, true);
            }
            else
            {
                lbtnName.Visible = false;
                lblName.Visible = true;
            }

            // A shown field whose lblShown reads "2" keeps its checkbox disabled, so it cannot be
            // moved to the hidden list.
            if (lblShown != null && lblShown.Text.Trim() == "2")
            {
                chkSelect.Enabled = false;
            }
        }
    }

    protected void lbtnName_Click(object sender, EventArgs e)
    {
        // Rebinding after the caption dialog makes an edited caption appear in both grids.
        BindSetList();
    }

    protected void btnRight_Click(object sender, EventArgs e)
    {
        bool haveAction = false;

        foreach (GridViewRow gr in gvDontShow.Rows)
        {
            CheckBox chk = gr.FindControl("chkSelect") as CheckBox;
            if (chk.Checked)
            {
                Label lblCtrlID = gr.FindControl("lblID") as Label;
                if (lblCtrlID != null)
                {
                    Int32 id = Method.FixToInt(lblCtrlID.Text.Trim());
                    // Passing true marks the field as shown; only calls that return true count as
                    // a change.
                    if (bl.Set(ProgID, id, true))
                    {
                        haveAction = true;
                    }
                }
            }
        }

        // If nothing was ticked or every Set call failed, no log is written and the grids are not
        // rebound.
        if (haveAction)
        {
            this.WriteBusinessLog(ConstantEnum.LogClass.SYSTEMSETTING_FIELDSET, "", ConstantEnum.LogEditType.Modify);
            BindSetList();
        }
    }

    protected void btnLeft_Click(object sender, EventArgs e)
    {
        bool haveAction = false;
        foreach (GridViewRow gr in gvShow.Rows)
        {
            CheckBox chk = gr.FindControl("chkSelect") as CheckBox;
            if (chk.Checked)
            {
                Label lblCtrlID = gr.FindControl("lblID") as Label;
                if (lblCtrlID != null)
                {
                    Int32 id = Method.FixToInt(lblCtrlID.Text.Trim());
                    // Passing false marks the field as hidden, which moves it from gvShow to
                    // gvDontShow on the next bind.
                    if (bl.Set(ProgID, id, false))
                    {
                        haveAction = true;
                    }
                }
            }
        }

        if (haveAction)
        {
            this.WriteBusinessLog(ConstantEnum.LogClass.SYSTEMSETTING_FIELDSET, "", ConstantEnum.LogEditType.Modify);
            BindSetList();
        }
    }
}
