/*
 * Lists the customers of the promotion named by the PromotionID query value, passing a count that
 * is summed over the promotion's customer groups.
 */
using System;
using System.Data;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using Lorrolio.CRMS.BLL.MarketAnalysis.Promotion;
using Lorrolio.CRMS.Common;

/// <summary>
/// 推广的参与客户 (试做或执行推广时得到交叉销售提示的客户)，由推广画面的[查看相关客户]打开 (PromotionID)
/// </summary>
public partial class MarketAnalysis_ParticipateTestCustList : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            int promotionID = Method.FixToInt(Request["PromotionID"]);
            // 推广的客户都在其客户群中：客户群的客户数之和为列出的上限
            int count = 0;
            foreach (DataRow row in new PromotionBL().GetPromotionCustGroup(promotionID).Rows)
            {
                // Each row's CustGroup column holds a CustomerGroup whose CG_CUST_GRP_CNT is
                // added; for example, groups of 120 and 30 give 150.
                count += Method.FixToInt(((Lorrolio.CRMS.Entities.MarketAnalysis.CustomerGroup)row["CustGroup"]).CG_CUST_GRP_CNT);
            }
            gvCustList.DataSource = new Promotion().GetPromoTestCust(promotionID.ToString(), count);
            gvCustList.DataBind();
        }
    }
}
