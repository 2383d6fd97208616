/*
 * Shows and edits one order-effective flag setting, the Sysslb record keyed by
 * ConstantEnum.CheckContrl.HasOrder, through a drop-down bound to the CDE_ORDER_EFF_FLAG code
 * list. The first load checks the page's access right, shows Save and Update only to users with
 * update permission, then binds the list and selects the stored value. Update unlocks the
 * drop-down and shows Cancel. Save writes the chosen value through sysBL and locks the page again.
 * Cancel rebinds and reselects the stored value, discarding the edit.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common.Controls;
using System.Collections;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Entities = Lorrolio.CRMS.Entities;


public partial class SystemSetting_AuditProcessInfo :PageBase, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Used by both the load path (GetListById) and the save path (UpdateBatch), so reads and
    /// writes go to the same setting records.
    /// </summary>
    private SysslbBL sysBL = new SysslbBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs once only; on postbacks the drop-down keeps its selection in ViewState, which is
        // how the user's choice reaches btnSave_Click.
        if (!IsPostBack)
        {
            AuthorizationReview(Entities.ConstantEnum.UserControl.SysAuditProcessInfo);
             btnSave.Visible=btnUpate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SysAuditProcessInfo, Entities.ConstantEnum.Operate.Update);
            GetInitData();
        }
    }


    private void GetInitData()
    {
        // May return null when no record exists, and then the drop-down keeps its first bound
        // item.
        Sysslb HaveOrder = sysBL.GetListById(ConstantEnum.CheckContrl.HasOrder);

        // Binding has to come before SelectedValue is set, because that value must already exist
        // among the list items.
        CheckChange();
        if (HaveOrder != null)
        {
            ddlOrderEffFlag.SelectedValue = HaveOrder.SY_VALUE.ToString();
        }
    }


    

    /// <summary>
    /// 綁定訂單生效標誌下拉選單
    /// </summary>
    private void CheckChange()
    {
        UIHelper.BindCodesToDdl(ddlOrderEffFlag, "CDE_ORDER_EFF_FLAG", false);
    }
    #region 按鈕


    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Rebinding drops the unsaved choice, and GetInitData then selects the stored value again.
        UIHelper.BindCodesToDdl(ddlOrderEffFlag, "CDE_ORDER_EFF_FLAG", false);
        GetInitData();
        this.btnSave.Enabled = false;
        btnSave.Visible = btnUpate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SysAuditProcessInfo, Entities.ConstantEnum.Operate.Update);
        btnCancel.Visible = false;
        this.lblMsg.Text = "";
        ddlOrderEffFlag.Enabled = false;
    }


    protected void btnUpate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        

        ddlOrderEffFlag.Enabled = true;
        btnCancel.Visible = true;
        this.btnSave.Enabled = true;
        this.btnUpate.Visible = false;
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        {

            try
            {
                // ParaValue and ParaProp are parallel lists: entry 0 of ParaValue is the new value
                // for the setting whose id is entry 0 of ParaProp.
                ArrayList ParaValue = new ArrayList();
                ArrayList ParaProp = new ArrayList();
                orderBL order = new orderBL();
                DataTable dt = order.GetNoCompleteOrder();
                ParaValue.Add(ddlOrderEffFlag.SelectedValue.ToString());
                ParaProp.Add((int)ConstantEnum.CheckContrl.HasOrder);
                // The page returns to read-only only on success; on false the drop-down stays
                // enabled so the user can retry.
                if (sysBL.UpdateBatch(ParaValue, ParaProp))
                {
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SysAuditProcessInfo, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
                    {
                        lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                        btnUpate.Visible = true;
                        btnCancel.Visible = false;
                        btnSave.Enabled = false;
                        ddlOrderEffFlag.Enabled = false;
                    }
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
            catch (Exception ex)
            {
                // The exception is logged only, and no message is set for the user.
                LogHelper.WriteExceptionLog(ex);
            }
        }


    }


    #endregion


}
