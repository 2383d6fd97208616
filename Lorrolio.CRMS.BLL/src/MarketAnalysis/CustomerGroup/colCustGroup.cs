/*
 * Gives the customer-group collection type a public parameterless constructor in the business
 * layer.
 */
using Lorrolio.CRMS.DAL.MarketAnalysis.CustomerGroup;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup
{
	/// <summary>
	/// colCustGroup 的摘要描述。
	/// </summary>
	public class colCustGroup:colCustomerGroupData
	{
		public colCustGroup()
		{
		}

	}
}
