/*
 * Market-segment data type that inherits the customer-group data class without adding members.
 */
using Lorrolio.CRMS.DAL.MarketAnalysis.CustomerGroup;
namespace Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup
{
   public class colMarketSegment:colCustomerGroupData
    {
       public colMarketSegment()
        {
           
        }
      
    }
}
