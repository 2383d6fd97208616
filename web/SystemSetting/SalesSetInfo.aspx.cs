/*
 * Shows the sales settings from SalesSetBL.GetList in a grid whose value column is a NumberBox.
 * The page switches between locked and editable modes. The DataTable is cached in
 * ViewState["SalesSetDT"] and rebound on every mode change. The isLocked field, set just before
 * each DataBind, tells gvSalesSet_RowDataBound whether to disable the boxes. Save copies the boxes
 * back into the cached table by row index, stamps the time and user, and writes the table through
 * ssbll.Update.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Data.SqlClient;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;

public partial class SystemSetting_SalesSetInfo : PageBase
{
    /// <summary>
    /// Not persisted, so it is false on every new request. Each handler sets it before binding;
    /// without that, the boxes would render enabled.
    /// </summary>
    private bool isLocked;
    private SalesSetBL ssbll = new SalesSetBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitMutilLanguage();
            AuthorizationReview(ConstantEnum.UserControl.SystemSetting);
            // Save and Update are shown only to users with Edit rights on SystemSetting; everyone
            // else gets a read-only grid.
            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SystemSetting, ConstantEnum.Operate.Edit);
            isLocked = true;
            GetSalesSetInfo();
        }
    }

    private void InitMutilLanguage()
    {
        gvSalesSet.Columns[0].HeaderText = GetMutillanguage("SystemSetting_ParameterDescription");
        gvSalesSet.Columns[1].HeaderText = GetMutillanguage("SystemSetting_Value");
    }

    private void GetSalesSetInfo()
    {
        DataTable dt = ssbll.GetList();
        // Cached so that the mode switches and Save can rebind and update without querying again.
        ViewState["SalesSetDT"] = dt;
        gvSalesSet.DataSource = dt;
        gvSalesSet.DataBind();
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        btnSave.Enabled = false;
        // Returns to locked mode: Save stays visible for editors but disabled, and Update
        // reappears.
        btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SystemSetting, ConstantEnum.Operate.Edit);
        btnCancel.Visible = false;
        lblMsg.Text = "";
        isLocked = true;
        // Rebinding from the cached table discards whatever was typed into the boxes.
        DataTable dt = ViewState["SalesSetDT"] as DataTable;
        gvSalesSet.DataSource = dt;
        gvSalesSet.DataBind();
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        isLocked = false;
        DataTable dt = ViewState["SalesSetDT"] as DataTable;
        gvSalesSet.DataSource = dt;
        gvSalesSet.DataBind();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (ViewState["SalesSetDT"] != null)
        {
            DataTable dt = ViewState["SalesSetDT"] as DataTable;
            // Grid rows are mapped onto table rows by index, so the counts must match. If they
            // differ or the table is empty, nothing is saved and no message is shown.
            if (dt.Rows.Count != 0 && dt.Rows.Count == gvSalesSet.Rows.Count)
            {
                // One timestamp is taken before the loop so every updated row gets the same
                // maintenance time.
                DateTime dtNow = DateTime.Now;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    GridViewRow gvr = gvSalesSet.Rows[i];
                    // The NumberBox Amount is converted with Method.FixToDec before being stored
                    // in the row.
                    dt.Rows[i]["SSET_TYPE_VALUE"] = Method.FixToDec((gvr.FindControl("txtTypeValue") as SandTrap.WebControls.NumberBox).Amount);
                    dt.Rows[i]["SSET_LST_MAINT_DT"] = dtNow;
                    dt.Rows[i]["SSET_LST_MAINT_BY"] = UserInfo.EMP_EMP_NO;
                }

                if (ssbll.Update(dt))
                {
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.ApplyConfig, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);

                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    btnUpdate.Visible = true;
                    btnCancel.Visible = false;
                    btnSave.Enabled = false;
                    isLocked = true;
                    // Rebinding with isLocked set to true disables the boxes again, showing the
                    // saved values read-only.
                    gvSalesSet.DataSource = dt;
                    gvSalesSet.DataBind();
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
        }
    }

    protected void gvSalesSet_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows hold the txtTypeValue box, so header and footer rows are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            SandTrap.WebControls.NumberBox txtTypeValue = e.Row.FindControl("txtTypeValue") as SandTrap.WebControls.NumberBox;
            if (isLocked)
            {
                txtTypeValue.Enabled = false;
            }
        }
    }
}
