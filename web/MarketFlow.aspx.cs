/*
 * Builds the marketing menu: on first load each creation link is wired to a modal dialog when the
 * user holds the Add right for its function and is disabled otherwise, and each browsing link is
 * disabled without its Search or Modify right. Click handlers recheck the right and call the
 * client loadMainPage function with a target page. Rights are looked up by UserInfo.UserID in some
 * checks and by User_ID in others.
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
/// MarketFlow 市场部流程
/// </summary>
public partial class MarketFlow : PageBase
{
    /// <summary>
    /// Page_Load 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
       
        // Checks run only on the first request; on postbacks the enabled state comes back from
        // view state.
        if (!IsPostBack)
        {

            //新建市场推广
            if (Authorization.Validate(this.UserInfo.UserID, Function.NewMarketingPlan, Operate.Add))
            {
                // MarketingInfo.aspx opens with op=1 in a 660 by 600 dialog; the same
                // NewMarketingPlan function also gates browsing (Search) and modifying (Modify)
                // below.
                PageBase.ShowModalDialog2(lbtnNewMarketGeneralize, "新建市场推广", "MarketAnalysis/MarketingInfo.aspx?op=1", 660, 600, true);
            }
            else
            {
                lbtnNewMarketGeneralize.Enabled = false;
            }

            //新建客户信息
            if (Authorization.Validate(this.User_ID, Function.NewCustinfo, Operate.Add))
            {
                // The new customer information dialog uses the rival info page with type=2, sized
                // 550 by 600.
                PageBase.ShowModalDialog2(lbtnNewCustInfo, "新建客户信息", "CustomerRival/AddRivalinfo.aspx?type=2", 550, 600, true);
            }
            else
            {
                lbtnNewCustInfo.Enabled = false;
            }

            //新建客户群
            if (Authorization.Validate(this.User_ID, Function.NewCustomergroup, Operate.Add))
            {
                PageBase.ShowModalDialog2(lbtnNewCustGroup, "新建客户群", "MarketAnalysis/CustomerGroup/CreateCustomerGroup.aspx", 530, 500, true);
            }
            else
            {
                lbtnNewCustGroup.Enabled = false;
            }

            //新建推广方案
            if (Authorization.Validate(this.UserInfo.UserID, Function.NewPromotion, Operate.Add))
            {

                // Passes OP=NEW to CreateOrEditPromotion in an 800 by 600 dialog.
                PageBase.ShowModalDialog2(lbtnNewCase, "新建推广方案", "MarketAnalysis/CreateOrEditPromotion.aspx?OP=NEW", 800, 600, true);

            }
            else
            {
                lbtnNewCase.Enabled = false;
            }

            //新建产品信息
            if (Authorization.Validate(this.UserInfo.UserID, Function.NewProductInfo, Operate.Add))
            {
                PageBase.ShowModalDialog2(lbtnNewProductinfo, "新建产品信息", "MarketAnalysis/Product/ProductCreate.aspx", 760, 560, true);
            }
            else
            {
                lbtnNewProductinfo.Enabled = false;
            }

            //新建调查问卷
            if (Authorization.Validate(this.User_ID, Function.ServiceQuestionnaire, Operate.Add))
            {
                // Creating a questionnaire needs the Add right on ServiceQuestionnaire; viewing
                // its results below needs Search on the same function.
                PageBase.ShowModalDialog2(lbtnCreateQuestionnaire, "新建调查问卷", "CustomerServiceCenter/Questionnaire/Investigate.aspx", 600, 400, true);
            }
            else
            {
                lbtnCreateQuestionnaire.Enabled = false;
            }

            //浏览推广方案
            if (!Authorization.Validate(this.User_ID, Function.NewMarketingPlan, Operate.Search))
            {
                lbtnApprovePloy.Enabled = false;
            }

            //修改市场推广信息
            if (!Authorization.Validate(this.User_ID, Function.NewMarketingPlan, Operate.Modify))
            {
                lbtnUpGeneralizeInfo.Enabled = false;
            }

            //产品分析
            if (!Authorization.Validate(this.User_ID, Function.ProductAnalysis, Operate.Search))
            {
                lbtnProductAnalyse.Enabled = false;
            }

            //客户带来销售收入总额统计表
            if (!Authorization.Validate(this.User_ID, Function.CustomerSalesAmountRank, Operate.Search))
            {
                lbtnCustAnalyse.Enabled = false;
            }

            //查看问卷分析结果
            if (!Authorization.Validate(this.User_ID, Function.ServiceQuestionnaire, Operate.Search))
            {
                lbtnSeeInquiryContent.Enabled = false;
            }
        }
    }
    //浏览推广方案
    protected void lbtnApprovePloy_Click(object sender, EventArgs e)
    {
        // Rechecked at click time, so this link opens the search page only while the Search right
        // still holds.
        if (Authorization.Validate(this.User_ID, Function.NewMarketingPlan, Operate.Search))
        {
            ExecuteClientFunction("loadMainPage('MarketAnalysis/Marketing/SearchMarketing.aspx')");
        }
    }
    //修改市场推广信息
    protected void lbtnUpGeneralizeInfo_Click(object sender, EventArgs e)
    {

        // Opens the same SearchMarketing page as lbtnApprovePloy but requires the Modify right
        // instead of Search.
        if (Authorization.Validate(this.User_ID, Function.NewMarketingPlan, Operate.Modify))
        {
            ExecuteClientFunction("loadMainPage('MarketAnalysis/Marketing/SearchMarketing.aspx')");
          
        }
    }
    //产品分析
    protected void lbtnProductAnalyse_Click(object sender, EventArgs e)
    {
        if (Authorization.Validate(this.User_ID, Function.ProductAnalysis, Operate.Search))
        {
            ExecuteClientFunction("loadMainPage('MarketAnalysis/Reports/ProductAnalysis.aspx')");
        }
    }

    protected void lbtnCustAnalyse_Click(object sender, EventArgs e)
    {
        // Customer analysis is gated by CustomerSalesAmountRank Search, the same right checked for
        // this link on first load.
        if (Authorization.Validate(this.User_ID, Function.CustomerSalesAmountRank, Operate.Search))
        {
            ExecuteClientFunction("loadMainPage('MarketAnalysis/Reports/CustomerAnalysis.aspx')");
        }
    }
    //查看调问卷分析结果
    protected void lbtnSeeInquiryContent_Click(object sender, EventArgs e)
    {
        // Opens the questionnaire list with no type value; whether the link can be clicked depends
        // on the ServiceQuestionnaire Search check made on first load.
        ExecuteClientFunction("loadMainPage('CustomerServiceCenter/Questionnaire/QuestionnireList.aspx')");
    }
}
