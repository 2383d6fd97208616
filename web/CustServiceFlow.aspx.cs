/*
 * Builds the customer-service menu: on first load each link is disabled unless
 * Authorization.Validate grants the user the matching function and operation, and the new-customer
 * link is wired to open a modal dialog. Each click handler checks the same right again on the
 * server and, if it is granted, calls the client loadMainPage function with the target page. All
 * rights are looked up by User_ID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

/// <summary>
/// CustServiceFlow 客户服务部流程
/// </summary>
public partial class CustServiceFlow : PageBase
{
    /// <summary>
    /// Page_Load 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Rights are only checked on the first request; on postbacks the Enabled values come back
        // from view state, so a changed right shows only after a fresh load.
        if (!IsPostBack)
        {
            //新建客户
            if (Authorization.Validate(this.User_ID, Function.CustomerManage, Operate.Add))
            {
                //新建客户的功能
                PageBase.ShowModalDialog2(lbuNewCust, "新建客户", "CustomerResource/CustomerManage/CreateCustomer.aspx", 830, 500, true);
            }
            else
            {
                lbuNewCust.Enabled = false;
            }

            //查看客户
            if (!Authorization.Validate(this.User_ID, Function.CustomerManage, Operate.Search))
            {
                lbtnSee.Enabled = false;
            }

            //处理回访信息
            if (!Authorization.Validate(this.User_ID, Function.CustomServiceProcess, Operate.Search))
            {
                lbtnProcess.Enabled = false;
            }
            //客户咨询
            if (!Authorization.Validate(this.User_ID, Function.CustomerConsult, Operate.Search))
            {
                lbutConsultation.Enabled = false;
            }
            //投诉管理
            if (!Authorization.Validate(this.User_ID, Function.CustomerComplain, Operate.Search))
            {
                lbtnComplain.Enabled = false;
            }
            //浏览客户回访
            if (!Authorization.Validate(this.User_ID, Function.CustVisit, Operate.Search))
            {
                lbutreturn.Enabled = false;
            }
            //查看调查问卷
            if (!Authorization.Validate(this.User_ID, Function.ServiceDegree, Operate.Search))
            {
                lbutInquiry.Enabled = false;
            }
            //案件分析
            if (!Authorization.Validate(this.User_ID, Function.CaseAnalysis, Operate.Search))
            {
                lbutCaseAnalyse.Enabled = false;
            }

        }
    }
    /// <summary>
    /// 查看客户连接
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnSee_Click(object sender, EventArgs e)
    {
        // The right is checked again at click time, so a postback from this link opens the page
        // only while the Search right still holds; otherwise nothing is sent to the client.
        if (Authorization.Validate(this.User_ID, Function.CustomerManage, Operate.Search))
        {
            ExecuteClientFunction("loadMainPage('CustomerResource/CustomerManage/CustomerGeneral.aspx')");
        }
    }
    /// <summary>
    /// 浏览回访信息连接
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnProcess_Click(object sender, EventArgs e)
    {
        if (Authorization.Validate(this.User_ID, Function.CustomServiceProcess, Operate.Search))
        {
            ExecuteClientFunction("loadMainPage('CustomerServiceCenter/Process/WaitProcessList.aspx')");
        }
    }
    /// <summary>
    /// 客户咨询连接
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbutConsultation_Click(object sender, EventArgs e)
    {
        if (Authorization.Validate(this.User_ID, Function.CustomerConsult, Operate.Search))
        {
            ExecuteClientFunction("loadMainPage('CustomerServiceCenter/Consultation/Consulatin.aspx')");
        }
    }
    /// <summary>
    /// 客户投诉连接
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnComplain_Click(object sender, EventArgs e)
    {
        if (Authorization.Validate(this.User_ID, Function.CustomerComplain, Operate.Search))
        {
            ExecuteClientFunction("loadMainPage('CustomerServiceCenter/Complain/Complain.aspx')");
        }
    }


    /// <summary>
    /// Opens the customer visit list under the CustVisit Search right, the same right that decides
    /// whether lbutreturn is enabled on first load.
    /// </summary>
    protected void lbutreturn_Click(object sender, EventArgs e)
    {
        if (Authorization.Validate(this.User_ID, Function.CustVisit, Operate.Search))
        {
            ExecuteClientFunction("loadMainPage('CustomerServiceCenter/Process/UICustVisit.aspx')");
        }

    }

    /// <summary>
    /// 问卷调查
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbutInquiry_Click(object sender, EventArgs e)
    {
        if (Authorization.Validate(this.User_ID, Function.ServiceDegree, Operate.Search))
        {
            // Passes type=service to the questionnaire list; MarketFlow opens the same page
            // without a type value.
            ExecuteClientFunction("loadMainPage('CustomerServiceCenter/Questionnaire/QuestionnireList.aspx?type=service')");
        }
    }
    /// <summary>
    /// 案件分析
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbutCaseAnalyse_Click(object sender, EventArgs e)
    {
        if (Authorization.Validate(this.User_ID, Function.CaseAnalysis, Operate.Search))
        {
            ExecuteClientFunction("loadMainPage('CustomerServiceCenter/CaseAnalyse/CaseAnalyseSearch.aspx')");
        }
    }
}
