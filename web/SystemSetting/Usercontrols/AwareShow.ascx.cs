/*
 * Shows the current employee's reminder counts for today in a grid and sets a session flag that
 * controls the reminder panel. On each load, dlsBind binds the grid only when the user holds the
 * VIEW right. It then sets SessionState["PanelNo"] to 2 when rows came back and clears it
 * otherwise. While rows bind, the header and every row whose count cell reads "0" are hidden.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Common;

public partial class SystemSetting_Usercontrols_AwareShow : UserControlBase
{
    #region Event
    /// <summary>
    /// 页面绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        dlsBind();
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void dlsBind()
    {
        SysRemind remind = new SysRemind();
        DataSet ds = new DataSet();

        //取得权限加载信息
        if (Authorization.Validate(User_ID, Function.YC_DEMO_020, Operate.VIEW))
        {            
            // Converting the short date string back to a DateTime drops the time of day, so the
            // query gets today at midnight.
            ds = remind.GetEmployeeMsgStatistic(UserInfo.EmployeeID, Convert.ToDateTime(System.DateTime.Now.ToShortDateString()));
            gvAwareShow.DataSource = ds;
            gvAwareShow.DataBind();
        }

        #region 判定是否显示提醒事件
        //当提醒统计列表数量大于0的话，显示提醒面板
        if (ds != null && ds.Tables.Count >0 && ds.Tables[0].Rows.Count > 0)
        {
            //studio首页提醒面板显示控制
            SessionState["PanelNo"] = 2;
        }
        else
        {
            //studio首页提醒面板显示控制
            SessionState["PanelNo"] = null;
        }
        #endregion

    }
        
    #endregion

    protected void gvAwareShow_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //将表头隐藏
        if (e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Visible = false;
        }

        //如果统计数量为0则不显示
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Column 2 holds the count, and its rendered text is compared as a string, so only an
            // exact "0" hides the row.
            if (e.Row.Cells[2].Text == "0")
            {
                e.Row.Visible = false;
            }
        }
    }

    /// <summary>
    /// 显示提醒统计的数量
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    protected string ShowAwareNum(object num)
    {
        //当num等于空的时候，直接返回“”
        if (object.Equals(num, null))
        {
            return "";
        }

        return num.ToString() + "条";
    }
}
