/*
 * Shows the auto-number configuration rows in a DataList that starts read-only, and saves them one
 * row at a time. On first load the page checks access, binds the list, disables every item and
 * Save, and enables Update only for users with update rights. Update unlocks the items and Save,
 * and Cancel reloads the page to go back to read-only. Save builds one SYS_AUTOID row per item and
 * passes it to autoIDBL.Update. Rows whose lbType is "1" get a disabled prefix box during binding
 * and save an empty prefix.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

public class SystemSetting_AutoIDSetting : PageBase
{
    protected DataList DLAutoIDSetting;
    protected Button btnUpdate;
    protected Button btnSave;
    protected Button btnCancel;
    protected Label lblMsg;

    SysAutoID autoIDBL = new SysAutoID();
    SysAutoIDData autoIDDAL = new SysAutoIDData();

    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already expired, so the browser fetches it again
        // instead of reusing a cached copy.
        Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            this.AuthorizationReview(Lorrolio.CRMS.Common.Function.SystemSetting自动编号配置);
            AutoIDSetting(); //初始化编号配置
            // This has to run after AutoIDSetting, because DataList.Items only holds items once
            // DataBind has run.
            HideButton();
            btnUpdate.Enabled = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Lorrolio.CRMS.Common.Function.SystemSetting自动编号配置, Lorrolio.CRMS.Common.Operate.CRMS_UPDATE);

        }
    }

    #region 自定义方法
    /// <summary>
    /// 设置按钮的可用性
    /// </summary>
    private void HideButton()
    {
        foreach (DataListItem item in DLAutoIDSetting.Items)
        {
            if (item.ItemType == ListItemType.Header)
            {
                item.Enabled = true;
            }
            else
            {
                // Disabling an item makes its text boxes read-only until btnUpdate_Click enables
                // them again.
                item.Enabled = false;
            }
        }
        btnSave.Enabled = false;
        btnCancel.Visible = false;
    }
    /// <summary>
    /// 获取自动编号配置列表
    /// </summary>
    private void AutoIDSetting()
    {
        DLAutoIDSetting.DataSource = autoIDBL.GetAllIDConfig();
        DLAutoIDSetting.DataBind();

    }

    #endregion

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // These placeholders are replaced by the boxes found in each item.
        TextBox txtPreFix = new TextBox();
        TextBox txtBegin = new TextBox();
        TextBox txtMaxLen = new TextBox();

        try
        {
            foreach (DataListItem item in DLAutoIDSetting.Items)
            {
                Label labelType = item.FindControl("lbType") as Label;
                Label lbClass = item.FindControl("lbClass") as Label;
                // Items without an lbType label are skipped and write nothing.
                if (labelType != null)
                {
                    txtPreFix = item.FindControl("txtPreFix") as TextBox;
                    txtBegin = item.FindControl("txtBegin") as TextBox;
                    txtMaxLen = item.FindControl("txtMaxLen") as TextBox;
                    //添加要保存的数据
                    autoIDDAL = new SysAutoIDData();
                    DataRow row = autoIDDAL.Tables["SYS_AUTOID"].NewRow();
                    // For type "1" the prefix box holds display text set in
                    // DLAutoIDSetting_ItemDataBound, so an empty prefix is stored instead.
                    if (labelType.Text == "1")
                    {
                        row["SAI_PRE"] = "";
                    }
                    else
                    {
                        row["SAI_PRE"] = txtPreFix.Text;
                    }
                    row["SAI_CLASS"] = lbClass.Text;
                    // Text that is not numeric, or a length above 32767, throws here. Items
                    // already passed to Update stay saved, and later items are not written.
                    row["SAI_SINCE"] = Convert.ToInt32(txtBegin.Text);
                    row["SAI_LONG"] = Convert.ToInt16(txtMaxLen.Text);
                    autoIDDAL.Tables["SYS_AUTOID"].Rows.Add(row);
                    autoIDBL.Update(autoIDDAL);
                }
            }
            this.DisplayClientMessage("自动编号配置更新成功！");
        }
        catch (Exception ex)
        {
            // HandleException decides whether the error is rethrown. If it is not, the user sees
            // neither the success message nor the error.
            if (Lorrolio.CRMS.Common.ExceptionManager.HandleException(ex, "CRMS")) throw;
        }

    }
    /// <summary>
    /// 为当前日期设置其下文本框为[不]可用
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DLAutoIDSetting_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        // Only data items carry the lbType and txtPreFix controls, so header and footer are
        // skipped.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.SelectedItem || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            Label label = e.Item.FindControl("lbType") as Label;
            TextBox txt = e.Item.FindControl("txtPreFix") as TextBox;
            if (label.Text == "1")
            {
                txt.Enabled = false;
                txt.Text = "当前日期";
            }
        }
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        btnCancel.Visible = true;
        foreach (DataListItem item in DLAutoIDSetting.Items)
        {
            item.Enabled = true;
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Redirecting starts a fresh GET, so Page_Load runs its first-load branch and resets the
        // read-only state.
        Response.Redirect("AutoIDSetting.aspx?type=2");
    }
}
