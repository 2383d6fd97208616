/*
 * Lets an authorised user turn SMS reminders on or off per class in a data list. Page_Load binds
 * the list from NoteSet.GetAllNote and locks it, btnUpdate_Click unlocks it through HiddeControl,
 * and btnSave_Click writes each row's checkbox back with UpdateNote. Cancel reloads the page to
 * discard edits.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemSetting_NoteSetting : PageBase
{
    private NoteSet notes = new NoteSet();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview((int)Function.CRMS_SYSTEM_SET);
            btnUpdate.Enabled = Authorization.Validate(User_ID, (int)Function.CRMS_SYSTEM_SET, (int)Operate.CRMS_UPDATE);
            //数据绑定
            DataBinds();

            //隐藏按钮
            HiddeControl(false);

            //加载数据
            notes.GetClassFg(2);
        }
    }

    /// <summary>
    /// 隐藏按钮
    /// </summary>
    /// <param name="display"></param>
    private void HiddeControl(bool display)
    {
        // display true means edit mode: Update hidden, Cancel shown, Save and all rows enabled;
        // false is the read-only state set on first load.
        btnUpdate.Visible = !display;
        btnCancel.Visible = display;
        btnSave.Enabled = display;

        foreach (DataListItem item in dlstNote.Items)
        {
            item.Enabled = display;
        }
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void DataBinds()
    {
        dlstNote.DataSource = notes.GetAllNote();
        dlstNote.DataBind();
    }


    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        HiddeControl(true);
    }

    protected void dlstNote_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item ||
            e.Item.ItemType == ListItemType.AlternatingItem)
        {
            //获取项
            DataRowView rowv = e.Item.DataItem as DataRowView;

            CheckBox chkIsAware = e.Item.FindControl("chkIsAware") as CheckBox;
            object isChecked = rowv["sms_fg"];
            if (isChecked != null)
            {
                // sms_fg is matched case-insensitively against "True", so a boolean true column
                // checks the box; false, or a DBNull value whose text is empty, leaves it
                // unchecked.
                if (string.Equals(isChecked.ToString(), "True", StringComparison.CurrentCultureIgnoreCase))
                {
                    chkIsAware.Checked = true;
                }
                else
                {
                    chkIsAware.Checked = false;
                }
            }
        }
    }
    /// <summary>
    /// 保存按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        Label lblClassId;
        CheckBox chkIsAware;        
        //遍历每一项
        foreach (DataListItem item in dlstNote.Items)
        {
            //转化为控件
            lblClassId = item.FindControl("lblClassId") as Label;
            chkIsAware = item.FindControl("chkIsAware") as CheckBox;
            
            // Rows without the class-id label are skipped; Convert.ToInt32 throws on label text
            // that is not a number, which stops the loop with earlier rows already updated.
            if (lblClassId != null)
            {
                //更新
                notes.UpdateNote(Convert.ToInt32(lblClassId.Text), chkIsAware.Checked);
            }

        }

        // Shown once after every row has been written.
        DisplayClientMessage("短信提醒配置更新成功！");
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // A fresh request rebinds from the database in read-only mode, dropping unsaved edits.
        Response.Redirect("NoteSetting.aspx?type=3");
    }
}
