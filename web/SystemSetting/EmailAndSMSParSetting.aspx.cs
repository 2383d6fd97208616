/*
 * Shows the SMS and email parameter settings read through SMSSettingBL and lets an authorised user
 * switch the controls into edit mode. InitData uses only the first row of the settings reader,
 * filling text boxes by column position and ticking check boxes from a comma-separated flag string
 * through SetMsgType. GetMsgType builds that same string format back from the check boxes.
 * Page_Load also sets the localized list labels and takes the range-validator limits from
 * application settings.
 */
using System;
using System.Configuration;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Data.SqlClient;

public partial class SystemSetting_EmailAndSMSParSetting : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
       
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.EmailAndSMSParSetting);
            btnSave.Visible=btnUpdate.Visible= Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EmailAndSMSParSetting,ConstantEnum.Operate.Update);
            InitData();

            rblAlert_sms.Items[0].Text = GetMutillanguage("SystemSetting_RecipientRejectMessage0");
            rblAlert_sms.Items[1].Text = GetMutillanguage("SystemSetting_RecipientRejectMessage1");
            rblAlert_email.Items[0].Text = GetMutillanguage("SystemSetting_RecipientRejectMessage0");
            rblAlert_email.Items[1].Text = GetMutillanguage("SystemSetting_RecipientRejectMessage1");
            cbl_sms.Items[0].Text = GetMutillanguage("SystemSetting_ReceiveType1");
            cbl_sms.Items[1].Text = GetMutillanguage("SystemSetting_ReceiveType2");
            cbl_email.Items[0].Text = GetMutillanguage("SystemSetting_ReceiveType1");
            cbl_email.Items[1].Text = GetMutillanguage("SystemSetting_ReceiveType2");
            // The maximum comes from the SMSMaxSize application setting, which must be present,
            // and the same number is formatted into the error tip.
            KYRange_sms.MaximumValue = ConfigurationManager.AppSettings["SMSMaxSize"].ToString();
            KYRange_sms.ErrTip = string.Format(GetMutillanguage("Common_IntegerValid"), KYRange_sms.MaximumValue);
            KYRange_email.MaximumValue = ConfigurationManager.AppSettings["EmailMaxSize"].ToString();
            KYRange_email.ErrTip = string.Format(GetMutillanguage("Common_IntegerValid"), KYRange_email.MaximumValue);
            CV_SMSGroup.ErrorMessage = "<img id=\"CV_SMSGroup_errTips\" src=\"" + Lorrolio.CRMS.Common.Method.GetHttpHostPath("~/images/Warn.gif") + "\"/>";
            hfd_temp.Value = GetMutillanguage("Common_IntegerValid");
        }
    }

    private void InitData()
    {
        // The controls start disabled, and btnUpdate_Click is the only place that enables them.
        changeState(false);
        SMSSettingBL bll = new SMSSettingBL();
        // The fields are filled only when the existence check returns 1, and otherwise the
        // controls keep their markup defaults.
        if (bll.IsExistsSetting() == 1)
        {
            SqlDataReader reader = bll.GetSetting();
            while (reader.Read())
            {
                txtSMSAcount.Text = reader[2].ToString();
                txtEmailAcount.Text = reader[3].ToString();
                txtSMSGroupAcount.Text = reader[4].ToString();
                SetMsgType(cbl_sms, reader[5].ToString());
                SetMsgType(cbl_email, reader[6].ToString());
                // The stored value must match one of the list item values, because FindByValue
                // returns null when nothing matches.
                rblAlert_sms.Items.FindByValue(reader[7].ToString()).Selected = true;
                rblAlert_email.Items.FindByValue(reader[8].ToString()).Selected = true;
                break;
            }
            reader.Close();
            reader.Dispose();
        }
    }

    private void SetMsgType(CheckBoxList cbl, string val)
    {
        // The i-th flag ticks the i-th item, so the string needs at least as many entries as the
        // list has items, and extra entries are ignored; for example, "1,0,9,9,9,9,9" on two items
        // ticks only the first.
        string[] flags =val.Split(',');
        for (int i = 0; i < cbl.Items.Count; i++)
        {
            cbl.Items[i].Selected = (flags[i].ToString()=="1" ? true : false);
        }
    }

    private string GetMsgType(CheckBoxList cbl)
    {
        string flags = string.Empty;
        for (int i = 0; i < cbl.Items.Count; i++)
        {
            if (cbl.Items[i].Selected)
            {
                flags += "1,";
            }
            else
            {
                flags += "0,";
            }
        }
        // With the first of two items ticked, the loop gives "1,0," and the result is
        // "1,0,9,9,9,9,9", which SetMsgType reads back to the same ticks.
        return flags + "9,9,9,9,9";
    }


    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled=true;
        btnUpdate.Visible = false;
        changeState(true);
    }


    protected void btnSave_Click(object sender, EventArgs e)
    {
       
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        changeState(false);
        InitData();
        btnSave.Enabled = false;
        // Cancel reloads the stored values, dropping any edits, and restores button visibility
        // with the same rights check as Page_Load.
        btnSave.Visible = btnUpdate.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EmailAndSMSParSetting, ConstantEnum.Operate.Update); ;
        btnCancel.Visible = false;
        lblMsg.Text = "";
    }

    private void changeState(bool state)
    {
        txtSMSAcount.Enabled = state;
        txtSMSGroupAcount.Enabled = state;
        txtEmailAcount.Enabled = state;
        rblAlert_sms.Enabled = state;
        rblAlert_email.Enabled = state;
        cbl_sms.Enabled = state;
        cbl_email.Enabled = state;
       
    }
    
}
