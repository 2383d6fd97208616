namespace Lorrolio.CRMS.Entities.MarketingManagement
{
	/// <summary>
	/// Plain holder for one quotation line. It has no validation, and unset numbers stay 0 and
	/// strings stay null.
	/// </summary>
	public class Quotitem
	{
		#region private variable

		/// <summary>
		/// 報價單號(輸入)
		/// </summary>
		private string _QuitNo;
		/// <summary>
		/// 報價項次(輸入)
		/// </summary>
		private int _QuitSeq;
		/// <summary>
		/// 商品代號-料號規格(輸入)
		/// </summary>
		private string _QuitSkno;
		/// <summary>
		/// 商品全名(輸入)
		/// </summary>
		private string _QuitSkname;
		/// <summary>
		/// 料號規格描述(輸入)
		/// </summary>
		private string _QuitSpec;
		/// <summary>
		/// 單價(輸入)
		/// </summary>
		private decimal _QuitPrice;
		/// <summary>
		/// 售價單位(輸入)
		/// </summary>
		private string _QuitUnit;
		/// <summary>
		/// 銷售數量(輸入)
		/// </summary>
		private int _QuitQty;
		/// <summary>
		/// 售價單位轉換百分比是否為0(輸入)
		/// </summary>
		private bool _QuitUnitFg;
		/// <summary>
		/// 折扣(輸入)
		/// </summary>
		private int _QuitDis;
		/// <summary>
		/// 小計額(輸入)
		/// </summary>
		private decimal _QuitStot;
		/// <summary>
		/// 備註欄(輸入)
		/// </summary>
		private string _QuitRemark;
		/// <summary>
		/// 付款方式(輸入)
		/// </summary>
		private int _QuitPayMode;
		/// <summary>
		/// 期數(輸入)
		/// </summary>
		private int _QuitPayTerm;
		/// <summary>
		/// 配送客戶(輸入)
		/// </summary>
		private string _QuitWhse;
		/// <summary>
		/// 激活欄位
		/// </summary>
		private string _QuitDefault;

		#endregion

		#region property set & readonly

		/// <summary>
		/// 報價單號(輸入)
		/// </summary>
		[System.ComponentModel.DataObjectFieldAttribute(true, false)]
		public string QuitNo
		{
			// DataObjectFieldAttribute(true, false) marks QuitNo as the key and not an identity
			// column for data-bound controls.
			get { return _QuitNo; }
			set { _QuitNo=value; }
		}
		/// <summary>
		/// 報價項次(輸入)
		/// </summary>
		public int QuitSeq
		{
			get { return _QuitSeq; }
			set { _QuitSeq=value; }
		}
		/// <summary>
		/// 商品代號-料號規格(輸入)
		/// </summary>
		public string QuitSkno
		{
			get { return _QuitSkno; }
			set { _QuitSkno=value; }
		}
		/// <summary>
		/// 商品全名(輸入)
		/// </summary>
		public string QuitSkname
		{
			get { return _QuitSkname; }
			set { _QuitSkname=value; }
		}
		/// <summary>
		/// 料號規格描述(輸入)
		/// </summary>
		public string QuitSpec
		{
			get { return _QuitSpec; }
			set { _QuitSpec=value; }
		}
		/// <summary>
		/// 單價(輸入)
		/// </summary>
		public decimal QuitPrice
		{
			get { return _QuitPrice; }
			set { _QuitPrice=value; }
		}
		/// <summary>
		/// 售價單位(輸入)
		/// </summary>
		public string QuitUnit
		{
			get { return _QuitUnit; }
			set { _QuitUnit=value; }
		}
		/// <summary>
		/// 銷售數量(輸入)
		/// </summary>
		public int QuitQty
		{
			get { return _QuitQty; }
			set { _QuitQty=value; }
		}
		/// <summary>
		/// 售價單位轉換百分比是否為0(輸入)
		/// </summary>
		public bool QuitUnitFg
		{
			// Only stores the flag. Nothing in this class reads it or derives QuitStot from price,
			// quantity or discount.
			get { return _QuitUnitFg; }
			set { _QuitUnitFg=value; }
		}
		/// <summary>
		/// 折扣(輸入)
		/// </summary>
		public int QuitDis
		{
			get { return _QuitDis; }
			set { _QuitDis=value; }
		}
		/// <summary>
		/// 小計額(輸入)
		/// </summary>
		public decimal QuitStot
		{
			// Stored as given. It is not recomputed when QuitPrice, QuitQty or QuitDis change.
			get { return _QuitStot; }
			set { _QuitStot=value; }
		}
		/// <summary>
		/// 備註欄(輸入)
		/// </summary>
		public string QuitRemark
		{
			get { return _QuitRemark; }
			set { _QuitRemark=value; }
		}
		/// <summary>
		/// 付款方式(輸入)
		/// </summary>
		public int QuitPayMode
		{
			get { return _QuitPayMode; }
			set { _QuitPayMode=value; }
		}
		/// <summary>
		/// 期數(輸入)
		/// </summary>
		public int QuitPayTerm
		{
			get { return _QuitPayTerm; }
			set { _QuitPayTerm=value; }
		}
		/// <summary>
		/// 配送客戶(輸入)
		/// </summary>
		public string QuitWhse
		{
			get { return _QuitWhse; }
			set { _QuitWhse=value; }
		}
		/// <summary>
		/// 激活欄位
		/// </summary>
		public string QuitDefault
		{
			get { return _QuitDefault; }
			set { _QuitDefault=value; }
		}

		#endregion

		#region constructor
		/// <summary>
		/// Leaves every field at its language default: null, 0 or false.
		/// </summary>
		public Quotitem(){}

		#endregion
	}

}
