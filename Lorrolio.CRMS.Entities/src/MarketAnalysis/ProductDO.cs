/*
 * Carries one product's code, name, unit and price as plain get-set properties with no checks, so
 * each field holds whatever was last assigned.
 */
namespace Lorrolio.CRMS.Entities.MarketAnalysis
{
	public class ProductDO
	{
		private string _prodCD;
		private string _prodName;
		private string _prodUM;
		private decimal _prodPrice;

		public string ProdCD
		{
			get{ return _prodCD;}
			set{ _prodCD = value;}
		}
		public string ProdName
		{
			get{ return _prodName;}
			set{ _prodName = value;}
		}
		public string ProdUM
		{
			get{ return _prodUM;}
			set{ _prodUM = value;}
		}
		public decimal ProdPrice
		{
			get{ return _prodPrice;}
			set{ _prodPrice = value;}
		}
	}
}
