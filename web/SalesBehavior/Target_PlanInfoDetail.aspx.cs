/*
 * Shows one sales target or plan record read-only. On first load it checks plan access, loads goal
 * types, and fetches the record by the "key" query value through TargetAndPlanBL. It then fills
 * the dates, employee, type and target, completed and uncompleted counts, and finally disables
 * every control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

public partial class SalesBehavior_Target_PlanInfoDetail :PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!IsPostBack)
        {
            //权限判断
            AuthorizationReview(ConstantEnum.UserControl.Plan);  
            //绑定任务类型
            UIHelper.BindCodesToDdl(drpTaskType, "SGO_GOAL_TYP_CD", true);
            TargetAndPlanData model = new TargetAndPlanData();
            TargetAndPlanBL bll = new TargetAndPlanBL();
            // The "key" query value is required, since Trim is called on it directly; it is
            // converted with Method.FixToInt.
            model.SGO_KEY = Method.FixToInt(Request.QueryString["key"].Trim());
            model = bll.GetModel(model.SGO_KEY);            
            txtstarttime.Text = model.SGO_START_DT.ToShortDateString();
            txtendtime.Text = model.SGO_END_DT.ToShortDateString();
            txtemployee.Text = model.EMP_NAME;
            // The goal type is selected only if a matching list item exists; otherwise the list
            // keeps its default selection.
            ListItem tm = (ListItem)drpTaskType.Items.FindByValue(model.SGO_GOAL_TYP_CD.ToString().Trim());
            if(tm!=null)
            {
                tm.Selected = true;
            }
            txttarget.Text = model.SGO_CALL_CNT.ToString();
            txtcompleted.Text = model.Complete.ToString();
            txtununcomplete.Text = model.UnComplete.ToString();
            // Runs after all values are filled, making the whole page read-only.
            UIHelper.ChangeControlsEnable(this.Page, false);
        }
    }
}
