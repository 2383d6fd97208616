/*
 * Shows the reminder settings as a read-only data list and lets an authorised user switch it into
 * edit mode and save each row back. Page_Load binds the list from remindBL. ItemDataBound then
 * turns each row's stored flags, held in the labels lbsrfg and lbSRPERIODCALLY, into checkbox
 * states and hides fields by reminder type. btnUpdate_Click enables the rows and the Save button,
 * btnSave_Click reads each row's controls and writes them one row at a time through
 * UpdateByCondition, and btnCancel_Click reloads the page to leave edit mode. The checkbox handler
 * keeps the days box and the periodic checkbox enabled only while reminding is on.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;

public partial class SystemSetting_AwareSetting : PageBase
{
    /// <summary>
    /// Used only for the initial load in DlAwareSettingBind; saves use a new
    /// Lorrolio.CRMS.BLL.Studio.SetRemid created for each row.
    /// </summary>
    private SetRemid remindBL = new SetRemid();
    private SetRemidData remindReal = new SetRemidData();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding and permission checks run only on the first request; later postbacks keep the
        // control state from the previous response.
        if (!IsPostBack)
        {
            AuthorizationReview((int)Function.CRMS_SYSTEM_SET);

            DlAwareSettingBind();
            
            // Starts read-only: only plain Item rows stay enabled here, so AlternatingItem rows
            // start disabled; btnUpdate_Click later enables every row.
            foreach (DataListItem di in DlAwareSetting.Items)
            {
                if (di.ItemType == ListItemType.Item )
                    di.Enabled = true;
                else
                    di.Enabled = false;
            }
            
            // Edit is offered only if the user has update rights on system settings; Save stays
            // disabled and Cancel hidden until edit mode is entered.
            this.btnUpdate.Enabled = Authorization.Validate(User_ID, (int)Function.CRMS_SYSTEM_SET,(int)Operate.CRMS_UPDATE);

            this.btnSave.Enabled = false;
            this.btnCancel.Visible = false;
            
        }
      
    }

    ////要提醒项绑定
    private void DlAwareSettingBind()
    {
        DataTable dt = new DataTable();

        // Reads the SETREMID table; the loop below pairs list item i with table row i, because
        // each data row produces one list item in the same order.
        dt = remindBL.SelectAll().Tables["SETREMID"];
        this.DlAwareSetting.DataSource = dt;
        this.DlAwareSetting.DataBind();

        RadioButtonList rblIsAware = new RadioButtonList();
        RadioButtonList rblIsPeriod = new RadioButtonList();
        if (DlAwareSetting.Items.Count > 0)
        {
            for (int i = 0; i < DlAwareSetting.Items.Count; i++)
            {
                // Selects the radio item whose trimmed value equals the row's SR_FG text, e.g.
                // SR_FG 1 selects the item valued "1"; if no item matches, nothing is selected.
                rblIsAware = (RadioButtonList)DlAwareSetting.Items[i].FindControl("rblIsAware");
                for (int j = 0; j < rblIsAware.Items.Count; j++)
                {
                    if (rblIsAware.Items[j].Value.Trim() == dt.Rows[i]["SR_FG"].ToString())
                    {
                        rblIsAware.Items[j].Selected = true;
                        break;
                    }
                }

                // Same matching for the periodic choice against SR_PERIODCALLY.
                rblIsPeriod = (RadioButtonList)DlAwareSetting.Items[i].FindControl("rblIsPeriod");
                for (int j = 0; j < rblIsPeriod.Items.Count; j++)
                {
                    if (rblIsPeriod.Items[j].Value.Trim() == dt.Rows[i]["SR_PERIODCALLY"].ToString())
                    {
                        rblIsPeriod.Items[j].Selected = true;
                        break;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Returns the display name for a reminder type code by looking the code up under RMD_TYPE_CD
    /// and passing the result through GetMutillanguage; an empty code skips the lookup and passes
    /// an empty string on.
    /// </summary>
    public string GetAwareNameByTypeId(object awareTypeId)
    {
        string str_awarename = string.Empty;
        if (awareTypeId.ToString() != "")
        {
            CodeDescription cd = new CodeDescription();
            str_awarename = cd.GetCodeDescrName("RMD_TYPE_CD", awareTypeId.ToString());
        }

        return GetMutillanguage(str_awarename);
        
    }


    protected void btnSave_Click(object sender, EventArgs e)
    {

        SetRemidData remindReal = new SetRemidData();
        // A fresh SETREMID table is used only to build rows with the same column layout; the
        // database write is the UpdateByCondition call, not this table.
        DataTable dtt = remindReal.Tables["SETREMID"];
        CheckBox ckIsAware = new CheckBox();
        CheckBox ckIsPeriod = new CheckBox();
        for (int i = 0; i < DlAwareSetting.Items.Count; i++)
        {
            try
            {
                // Defaults used when a value is absent, e.g. a blank days box leaves srbefday at
                // 0.
                int srfg = 0;
                int srbefday = 0;
                int periodcally = 0;

                DataRow row = dtt.NewRow();
                ckIsAware = (CheckBox)DlAwareSetting.Items[i].FindControl("ckIsAware");

                if (ckIsAware.Checked)
                    row["SR_FG"] = "1";
                else
                    row["SR_FG"] = "0";

                // A blank days box leaves SR_BEF_DAY unset (DBNull), whose ToString is empty, so
                // the check below skips parsing and 0 is sent.
                if (((TextBox)DlAwareSetting.Items[i].FindControl("txtPreDay")).Text.ToString().Trim() != "")
                    row["SR_BEF_DAY"] = ((TextBox)DlAwareSetting.Items[i].FindControl("txtPreDay")).Text.ToString().Trim();

                ckIsPeriod = (CheckBox)DlAwareSetting.Items[i].FindControl("ckIsPeriod");

                if (ckIsPeriod.Checked)
                    row["SR_PERIODCALLY"] = "1";
                else
                    row["SR_PERIODCALLY"] = "0";


                // The awareTypeId label carries the row's SR_ID; int.Parse throws if it or the
                // days text is not a whole number, and the catch below then handles that row.
                row["SR_ID"] = ((System.Web.UI.WebControls.Label)DlAwareSetting.Items[i].FindControl("awareTypeId")).Text.ToString();

                srfg = int.Parse(row["SR_FG"].ToString());
                if (row["SR_BEF_DAY"].ToString().Trim() != "")
                    srbefday = int.Parse(row["SR_BEF_DAY"].ToString());
                periodcally = int.Parse(row["SR_PERIODCALLY"].ToString());

                int id = int.Parse(row["SR_ID"].ToString());

                Lorrolio.CRMS.BLL.Studio.SetRemid bll = new Lorrolio.CRMS.BLL.Studio.SetRemid();
                // Each row is written by its own call, so rows before a failing one stay saved.
                bll.UpdateByCondition(srfg, srbefday, periodcally, id);

                dtt.Rows.Add(row);

                // The success message is set inside the loop, once per row saved.
                DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_SUCCESS"), "系统提醒设置"));
            }
            catch (Exception ex)
            {
                // When HandleException returns true the error is rethrown with its stack trace;
                // otherwise this row is skipped and the loop goes on to the next one.
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw;
                }
                
            }
        }
    }

    /// <summary>
    /// Disables the days box and periodic list in the same row when the selected value is "0";
    /// choosing another value does not re-enable them here.
    /// </summary>
    protected void rblIsAware_SelectedIndexChanged(object sender, EventArgs e)
    {
        RadioButtonList rbl = (RadioButtonList)sender;
        if (rbl != null)
        {
            TextBox txtPreDay = (TextBox)rbl.Parent.FindControl("txtPreDay");
            RadioButtonList rblIsPeriod = (RadioButtonList)rbl.Parent.FindControl("rblIsPeriod");
            if (rbl.SelectedValue.Trim() == "0")
            {
                txtPreDay.Enabled = false;
                rblIsPeriod.Enabled = false;
            }
        }

    }

    /// <summary>
    /// The sibling controls are found through the checkbox's Parent and are enabled exactly when
    /// the box is checked, matching the locked state ItemDataBound gives unchecked rows.
    /// </summary>
    protected void ckIsAware_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox ckIsAware = sender as CheckBox;
        if (ckIsAware != null)
        {
            TextBox txtPreDay = (TextBox)ckIsAware.Parent.FindControl("txtPreDay");
            CheckBox ckIsPeriod = ckIsAware.Parent.FindControl("ckIsPeriod") as CheckBox;
            if (ckIsAware.Checked)
            {
                txtPreDay.Enabled = true;
                ckIsPeriod.Enabled = true;
            }
            else
            {
                txtPreDay.Enabled = false;
                ckIsPeriod.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Sets each row's days box and periodic list enabled unless its rblIsAware selection is "0";
    /// rows lacking rblIsAware or txtPreDay are left alone.
    /// </summary>
    private void dlstInit()
    {
        for (int i = 0; i < DlAwareSetting.Items.Count; i++)
        {
            RadioButtonList rbl = (RadioButtonList)DlAwareSetting.Items[i].FindControl("rblIsAware");
            TextBox txtPreDay = (TextBox)DlAwareSetting.Items[i].FindControl("txtPreDay");
            RadioButtonList rblIsPeriod = (RadioButtonList)DlAwareSetting.Items[i].FindControl("rblIsPeriod");
            if (rbl != null && txtPreDay != null)
            {
                if (rbl.SelectedValue.Trim() == "0")
                {
                    txtPreDay.Enabled = false;
                    rblIsPeriod.Enabled = false;
                }
                else
                {
                    txtPreDay.Enabled = true;
                    rblIsPeriod.Enabled = true;
                }
            }
        }
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        // Enters edit mode: every row, alternating ones included, is enabled, Update is hidden and
        // Cancel shown.
        this.btnSave.Enabled = true;
        foreach (DataListItem di in DlAwareSetting.Items)
        {
            di.Enabled = true;
        }

        this.btnUpdate.Visible = false;
        this.btnCancel.Visible = true;
    }

    protected void DlAwareSetting_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        // Header, footer and separator items carry none of these controls, so only Item and
        // AlternatingItem are processed.
        if (e.Item.ItemType == ListItemType.AlternatingItem ||
        e.Item.ItemType == ListItemType.Item)
        {
            Label lb = e.Item.FindControl("lbSRPERIODCALLY") as Label;
            Label lb1 = e.Item.FindControl("lbsrfg") as Label;
            Label awareTypeId = e.Item.FindControl("awareTypeId") as Label;
            TextBox txtPreDay = e.Item.FindControl("txtPreDay") as TextBox;
            CheckBox ckIsAware = e.Item.FindControl("ckIsAware") as CheckBox;
            CheckBox ckIsPeriod = e.Item.FindControl("ckIsPeriod") as CheckBox;
            if (lb1 != null)
            {
                // lbsrfg holds SR_FG as text; only "1" checks the remind box, and any other value
                // also disables the days box and periodic checkbox so they start locked.
                if (lb1.Text == "1")
                {
                    ckIsAware.Checked = true;
                }
                else
                {
                    ckIsAware.Checked = false;
                    txtPreDay.Enabled = false;
                    ckIsPeriod.Enabled = false;
                }
            }
            if (lb != null)
            {
                if (lb.Text == "1")
                {
                    ckIsPeriod.Checked = true;
                }
                else
                {
                    ckIsPeriod.Checked = false;
                }
            }
            //新登录且密码已重设、中到期天数隐藏
            if (awareTypeId.Text == "1" || awareTypeId.Text == "6")
            {
                txtPreDay.Visible = false;
            }
            //登录时是否提示下次是否还提示
            if (awareTypeId.Text == "0" || awareTypeId.Text == "5")
            {
                ckIsPeriod.Visible = true;
            }
            else
            {
                ckIsPeriod.Visible = false;
            }
        }

    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Redirecting makes a fresh non-postback request, so Page_Load rebinds from the database
        // and the page returns to read-only, dropping unsaved edits.
        Response.Redirect("AwareSetting.aspx?type=1");
    }
}
