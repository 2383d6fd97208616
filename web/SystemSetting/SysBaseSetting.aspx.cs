/*
 * Edits the system parameters kept in SYSSLB: the money value, the order and price check/agree
 * flags, and the order effective and finish flags. Page_Load loads each value by its Sysslb code
 * in GetInitData and locks the controls. btnUpdate_Click unlocks them, and btnSave_Click gathers
 * values and codes into two parallel lists for sysBL.UpdateBatch. Both handlers ask
 * OrderBLL.GetNoCompleteOrder(1): when it returns false, the order-flow controls stay locked and
 * only the money value is saved. CheckChange rebuilds the effective-flag choices whenever the
 * check or audit boxes change.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.BLL.MarketingManagement;

public partial class SystemSetting_SysBaseSetting : PageBase
{
    /// <summary>
    /// Shared by all reads and the batch save; each read goes through GetListById with a Sysslb
    /// code.
    /// </summary>
    private Sysslb sysBL = new Sysslb();
    private SysslbData sysReal = new SysslbData();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //检查权限
            AuthorizationReview((int)Function.CRMS_SYSTEM_SET);

            // Values are loaded before the controls are locked, and the Update button is then
            // enabled only for users with update rights on system settings.
            GetInitData();
            DisPlayControl(false);
            //设置权限
          this. btnUpate.Enabled = Authorization.Validate(this.User_ID , (int)Function.CRMS_SYSTEM_SET , (int)Operate.CRMS_UPDATE);           
        }
       
    }

    /// <summary>
    /// 设置控件是否可操作
    /// </summary>
    /// <param name="IsDis"></param>
    private void DisPlayControl(bool IsDis)
    {

        // Toggles edit mode for every input plus Save and Cancel; the Update button itself is
        // hidden separately in btnUpdate_Click.
        ckPriceAgree.Enabled = IsDis;
        ckOrderAgree.Enabled = IsDis ;
        ckOrderCheck.Enabled  = IsDis;
        ckPriceCheck.Enabled = IsDis;
        ddlOrderEffFlag.Enabled = IsDis;
        ddlOrderFinishFlag.Enabled = IsDis;
        btnSave.Enabled = IsDis;
        txtMoney.Enabled = IsDis;
        btnCancel.Visible =IsDis;
        ckAudi.Enabled = IsDis;
        ckCheck.Enabled = IsDis;
    }

     protected void btnCancel_Click(object sender, EventArgs e)
    {
         Response.Redirect("SysBaseSetting.aspx?type=0");
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // array holds the values and arrayStatusCd the matching Sysslb codes; both are
            // appended together, so index i of one belongs to index i of the other, e.g. index 0
            // pairs the money text with MONEY_NO.
            ArrayList array = new ArrayList();
            ArrayList arrayStatusCd = new ArrayList();
            array.Add(txtMoney.Text.ToString());
            arrayStatusCd.Add(Sysslb.MONEY_NO);
            OrderBLL orderBll = new OrderBLL();
            // When this returns false only the money pair is added, so the flags keep their stored
            // values and the message below says the order flow cannot change.
            bool IsNoComplete = orderBll.GetNoCompleteOrder(1);
            if (IsNoComplete)
            {
                // The ORDER_CHECK and ORDER_AGREE codes take their values from ckCheck and ckAudi;
                // checkboxes are stored as "Y" or "N".
                array.Add(ckCheck.Checked ? "Y" : "N");
                arrayStatusCd.Add(Sysslb.ORDER_CHECK);

                array.Add(ckAudi.Checked ? "Y" : "N");
                arrayStatusCd.Add(Sysslb.ORDER_AGREE);

                array.Add(ckPriceCheck.Checked ? "Y" : "N");
                arrayStatusCd.Add(Sysslb.PRICE_CHECK);
                array.Add(ckPriceAgree.Checked ? "Y" : "N");
                arrayStatusCd.Add(Sysslb.PRICE_AGREE);
                array.Add(ddlOrderFinishFlag.SelectedValue.ToString());
                arrayStatusCd.Add(Sysslb.ORDER_FINISH_FLAG);
                array.Add(ddlOrderEffFlag.SelectedValue.ToString());
                arrayStatusCd.Add(Sysslb.ORDER_EFF_FLAG);
            }
            // The boolean result of UpdateBatch picks between the success and failure messages.
            if (sysBL.UpdateBatch(array, arrayStatusCd))
            {
                if (!IsNoComplete)
                    DisplayClientMessage("订单流程不能改变,详情请看注意：");
                else
                    DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_SUCCESS"), "系统参数设置"));

                
            }
            else
            {
                DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_FAIL"), "系统参数设置"));
            }
        }
        catch (Exception ex)
        {
            
            // When HandleException returns true the exception is rethrown; otherwise it is
            // absorbed and no message is shown.
            if (ExceptionManager.HandleException(ex, "CRMS"))
            {
                throw ex;
            }
            
        }
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        DisPlayControl(true);
        OrderBLL orderBll = new OrderBLL();
        bool IsNoComplete = orderBll.GetNoCompleteOrder(1);
        // Uses the same check as the save: on false the order-flow controls stay locked while
        // money and the price checks become editable.
        if (!IsNoComplete)
        {
            ddlOrderEffFlag.Enabled = false;
            ddlOrderFinishFlag.Enabled = false;
            ckAudi.Enabled = false;
            ckCheck.Enabled = false;
        }
        this.btnUpate.Visible = false;
    }

    private void GetInitData()
    {
        DataTable dtSysParam = new DataTable();

         // Every read takes Rows[0] of the SYSSLB table, so each code needs at least one row or an
         // IndexOutOfRangeException is thrown.
         this.txtMoney.Text = sysBL.GetListById(Sysslb.MONEY_NO).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString();
        // Selects the radio item whose value equals the stored SY_VALUE; GetListById is called
        // again on each pass of the loop.
        for (int i = 0; i < rblOrderCheck.Items.Count; i++)
        {
            if (rblOrderCheck.Items[i].Value.ToString() == sysBL.GetListById(Sysslb.ORDER_CHECK).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString())
            {
                rblOrderCheck.Items[i].Selected = true;
                break;
            }

        }
        for (int i = 0; i < rblOrderAgree.Items.Count; i++)
        {
            if (rblOrderAgree.Items[i].Value.ToString() == sysBL.GetListById(Sysslb.ORDER_AGREE).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString())
            {
                rblOrderAgree.Items[i].Selected = true;
                break;
            }
        }
        for (int i = 0; i < rblPriceCheck.Items.Count; i++)
        {
            if (rblPriceCheck.Items[i].Value.ToString() == sysBL.GetListById(Sysslb.PRICE_CHECK).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString())
            {
                rblPriceCheck.Items[i].Selected = true;
                break;
            }
        }
        for (int i = 0; i < rblPriceAgree.Items.Count; i++)
        {
            if (rblPriceAgree.Items[i].Value.ToString() == sysBL.GetListById(Sysslb.PRICE_AGREE).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString())
            {
                rblPriceAgree.Items[i].Selected = true;
                break;
            }
        }

        for (int i = 0; i < ddlOrderFinishFlag.Items.Count; i++)
        {
            if (ddlOrderFinishFlag.Items[i].Value.ToString() == sysBL.GetListById(Sysslb.ORDER_FINISH_FLAG).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString())
            {
                ddlOrderFinishFlag.Items[i].Selected = true;
                break;
            }
        }


        for (int i = 0; i < ddlOrderEffFlag.Items.Count; i++)
        {
            if (ddlOrderEffFlag.Items[i].Value.ToString() == sysBL.GetListById(Sysslb.ORDER_EFF_FLAG).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString())
            {
                ddlOrderEffFlag.Items[i].Selected = true;
                break;
            }
        }

        this.txtMoney.Text = sysBL.GetListById(Sysslb.MONEY_NO).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString();
        string strOrderCheck = sysBL.GetListById(Sysslb.ORDER_CHECK).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString();

        // Only an exact "Y" checks these boxes; anything else, including "y", leaves them
        // unchecked.
        ckOrderCheck.Checked = strOrderCheck=="Y"?true:false ;
        string strOrderAgree = sysBL.GetListById(Sysslb.ORDER_AGREE).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString();
        ckOrderAgree.Checked = strOrderAgree == "Y" ? true : false;
        string strPriceCheck = sysBL.GetListById(Sysslb.PRICE_CHECK).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString();
        ckPriceCheck.Checked = strPriceCheck == "Y" ? true : false;
        string strPriceAgree = sysBL.GetListById(Sysslb.PRICE_AGREE).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString();
        ckPriceAgree.Checked = strPriceAgree == "Y" ? true : false;

        // These two flags are upper-cased first, so "y" also counts as checked.
        this.ckCheck.Checked = sysBL.GetCheckFlag().ToString().ToUpper().Equals("Y") ? true : false;
        this.ckAudi.Checked = sysBL.GetAudiFlag().ToString().ToUpper().Equals("Y") ? true : false;
        // CheckChange clears and refills the effective-flag list from the two boxes just set, so
        // the stored effective flag is applied to the new items afterwards.
        CheckChange();
        this.ddlOrderEffFlag.SelectedValue = Convert.ToString(sysBL.GetInureFlag());
        for (int i = 0; i < ddlOrderFinishFlag.Items.Count; i++)
        {
            if (ddlOrderFinishFlag.Items[i].Value.ToString() == sysBL.GetListById(Sysslb.ORDER_FINISH_FLAG).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString())
            {
                ddlOrderFinishFlag.Items[i].Selected = true;
                break;
            }
        }

        for (int i = 0; i < ddlOrderEffFlag.Items.Count; i++)
        {
            if (ddlOrderEffFlag.Items[i].Value.ToString() == sysBL.GetListById(Sysslb.ORDER_EFF_FLAG).Tables["SYSSLB"].Rows[0]["SY_VALUE"].ToString())
            {
                ddlOrderEffFlag.Items[i].Selected = true;
                break;
            }
        }
    }
    protected void ckCheck_CheckedChanged(object sender, EventArgs e)
    {
        CheckChange();
    }
   
    protected void ckAudi_CheckedChanged(object sender, EventArgs e)
    {
        CheckChange();

    }
    /// <summary>
    /// Rebuilds the effective-flag choices from ckCheck and ckAudi, e.g. ckCheck alone gives values
    /// 1 and 3, ckAudi with or without ckCheck gives 2 and 3, and neither gives only 3, so 3 is
    /// always offered. Any earlier selection goes with the cleared items, so callers reapply it
    /// when needed.
    /// </summary>
    private void CheckChange()
    {
        this.ddlOrderEffFlag.Items.Clear();

        if (this.ckCheck.Checked)
        {
            if (this.ckAudi.Checked)//同时选中情况
            {
                this.ddlOrderEffFlag.Items.Add(new ListItem("审批", "2"));
                this.ddlOrderEffFlag.Items.Add(new ListItem("合同生效", "3"));
            }
            else
            {
                this.ddlOrderEffFlag.Items.Add(new ListItem("审核", "1"));
                this.ddlOrderEffFlag.Items.Add(new ListItem("合同生效", "3"));
            }
        }
        else
        {
            if (this.ckAudi.Checked)
            {
                this.ddlOrderEffFlag.Items.Add(new ListItem("审批", "2"));
                this.ddlOrderEffFlag.Items.Add(new ListItem("合同生效", "3"));
            }
            else
            {
                this.ddlOrderEffFlag.Items.Add(new ListItem("合同生效", "3"));
            }
        }
    }   
}
