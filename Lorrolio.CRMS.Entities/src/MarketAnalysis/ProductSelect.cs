/*
 * Wraps a single product table in a DataSet and exposes one row at a time through typed
 * properties: Index picks the row, each property reads or writes that row's column, and NewRow
 * appends blank rows. Getters check Index against the row count and cast the stored value, while
 * string setters enforce maximum lengths before writing. Callers add a row with NewRow, point
 * Index at it, then assign properties.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.MarketAnalysis
{
	/// <summary>
	/// Represents a strong DataSet.
	/// </summary>
	[Serializable]
	public class ProductSelect : DataSet
	{
		/// <summary>
		/// Represents the strong named DataTable class.
		/// </summary>
		public const string PRODUCT_TABLE = "PRODUCT";
		public const string PROD_PROD_CD = "PROD_PROD_CD";
		public const string PROD_SHORT_DESC = "PROD_SHORT_DESC";
		public const string PROD_CLASS_ID = "PROD_CLASS_ID";
		public const string PROD_UNIT_PRICE = "PROD_UNIT_PRICE";
		public const string PROD_UNIT_MEASURE = "PROD_UNIT_MEASURE";
		public const string PROD_SPEC = "PROD_SPEC";
		public const string PORD_SALES_STATUS = "PORD_SALES_STATUS";
		public const string PROD_SPECIAL_TYPE = "PROD_SPECIAL_TYPE";
		public const string PROD_AUX_UNIT = "PROD_AUX_UNIT";
		public const string PROD_AUX_QUTY = "PROD_AUX_QUTY";
		public const string PROD_NADIR_PRICE = "PROD_NADIR_PRICE";
		/// <summary>
		/// Shared cursor for every column property; it starts at 0 and NewRow never moves it.
		/// </summary>
		private int _index=0;
		public ProductSelect()
		{
            BuildDataTables();
		}

		// Serialization Constructor
		public ProductSelect(SerializationInfo info, StreamingContext context) : base(info, context)
		{}
		/// <summary>
		/// Throws when the DataSet has no tables at all; otherwise it looks the table up by its
		/// name.
		/// </summary>
		public DataTable ProductTable { get { 
												if (Tables.Count > 0) 
												{return Tables[PRODUCT_TABLE];} 			
													else 
												{throw new ArgumentOutOfRangeException("Index");}
											}
		}

		/// <summary>
		/// 产品代码，最长18个字符
		/// </summary>
		public string ProdProdCd
		{
			get
			{ 
				// The range check runs before the cast; a value still at DBNull, as in a row fresh
				// from NewRow, makes the cast throw InvalidCastException.
				if (_index < ProductTable.Rows.Count && _index >= 0) 
					return (string) Tables[PRODUCT_TABLE].Rows[Index][PROD_PROD_CD]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				// Null passes the length check. A 19-character code is rejected, with the value
				// placed in both the actual-value and message slots of the exception.
				if(value!=null && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for ProdProdCd", value, value.ToString());
				// Setters do not check Index themselves; an out-of-range Index fails in the row
				// collection's indexer instead.
				Tables[PRODUCT_TABLE].Rows[Index][PROD_PROD_CD] = value;
			}
		}
		/// <summary>
		/// 产品简称，最长50个字符
		/// </summary>
		public string ProdShortDesc
		{
			get
			{ 
				if (_index < ProductTable.Rows.Count && _index >= 0) 
					return (string) Tables[PRODUCT_TABLE].Rows[Index][PROD_SHORT_DESC]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				if(value!=null && value.Length > 50)
					throw new ArgumentOutOfRangeException("Invalid value for ProdShortDesc", value, value.ToString());
				Tables[PRODUCT_TABLE].Rows[Index][PROD_SHORT_DESC] = value;
			}
		}
		/// <summary>
		/// 产品类别
		/// </summary>
		public short ProdClassId
		{
			get
			{ 
				if (_index < ProductTable.Rows.Count && _index >= 0) 
					return (short) Tables[PRODUCT_TABLE].Rows[Index][PROD_CLASS_ID]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			// The getter's cast to short only succeeds when the column holds a short, as
			// BuildDataTables declares; a table filled with other column types would fail the
			// unboxing.
			set{Tables[PRODUCT_TABLE].Rows[Index][PROD_CLASS_ID] = value;}
		}
		/// <summary>
		/// 产品单价
		/// </summary>
		public decimal ProdUnitPrice
		{
			get
			{ 
				if (_index < ProductTable.Rows.Count && _index >= 0) 
					return (decimal) Tables[PRODUCT_TABLE].Rows[Index][PROD_UNIT_PRICE]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set{Tables[PRODUCT_TABLE].Rows[Index][PROD_UNIT_PRICE] = value;}
		}
		/// <summary>
		/// 基本计量单位，如：台、个、张
		/// </summary>
		public string ProdUnitMeasure
		{
			get
			{ 
				if (_index < ProductTable.Rows.Count && _index >= 0) 
					return (string) Tables[PRODUCT_TABLE].Rows[Index][PROD_UNIT_MEASURE]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				// Unit-measure and aux-unit strings share an 8-character limit.
				if(value!=null && value.Length > 8)
					throw new ArgumentOutOfRangeException("Invalid value for ProdUnitMeasure", value, value.ToString());
				Tables[PRODUCT_TABLE].Rows[Index][PROD_UNIT_MEASURE] = value;
			}
		}
		/// <summary>
		/// 产品规格和型号
		/// </summary>
		public string ProdSpec
		{
			get
			{ 
				if (_index < ProductTable.Rows.Count && _index >= 0) 
					return (string) Tables[PRODUCT_TABLE].Rows[Index][PROD_SPEC]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				// Specification text allows up to 250 characters, the longest limit in this class.
				if(value!=null && value.Length > 250)
					throw new ArgumentOutOfRangeException("Invalid value for ProdSpec", value, value.ToString());
				Tables[PRODUCT_TABLE].Rows[Index][PROD_SPEC] = value;
			}
		}
		/// <summary>
		/// 产品销售状态
		/// </summary>
		public int PordSalesStatus
		{
			get
			{ 
				if (_index < ProductTable.Rows.Count && _index >= 0) 
					return (int) Tables[PRODUCT_TABLE].Rows[Index][PORD_SALES_STATUS]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set{Tables[PRODUCT_TABLE].Rows[Index][PORD_SALES_STATUS] = value;}
		}
		/// <summary>
		/// 产品特殊类型
		/// </summary>
		public byte ProdSpecialType
		{
			get
			{ 
				if (_index < ProductTable.Rows.Count && _index >= 0) 
					return (byte) Tables[PRODUCT_TABLE].Rows[Index][PROD_SPECIAL_TYPE]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set{Tables[PRODUCT_TABLE].Rows[Index][PROD_SPECIAL_TYPE] = value;}
		}
		/// <summary>
		/// 产品计量单位换算
		/// </summary>
		public string ProdAuxUnit
		{
			get
			{ 
				if (_index < ProductTable.Rows.Count && _index >= 0) 
					return (string) Tables[PRODUCT_TABLE].Rows[Index][PROD_AUX_UNIT]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				if(value!=null && value.Length > 8)
					throw new ArgumentOutOfRangeException("Invalid value for ProdAuxUnit", value, value.ToString());
				Tables[PRODUCT_TABLE].Rows[Index][PROD_AUX_UNIT] = value;
			}
		}
		/// <summary>
		/// 换算系数
		/// </summary>
		public double ProdAuxQuty
		{
			get
			{ 
				if (_index < ProductTable.Rows.Count && _index >= 0) 
					return (double) Tables[PRODUCT_TABLE].Rows[Index][PROD_AUX_QUTY]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			// A row added by NewRow holds DBNull here, so assign a factor before reading
			// ProdAuxQuty.
			set{Tables[PRODUCT_TABLE].Rows[Index][PROD_AUX_QUTY] = value;}
		}
		/// <summary>
		/// 产品保底价格
		/// </summary>
		public decimal ProdNadirPrice
		{
			get
			{ 
				if (_index < ProductTable.Rows.Count && _index >= 0) 
					return (decimal) Tables[PRODUCT_TABLE].Rows[Index][PROD_NADIR_PRICE]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set{Tables[PRODUCT_TABLE].Rows[Index][PROD_NADIR_PRICE] = value;}
		}
		/// <summary>
		/// Setting Index does no validation; the next getter reports a bad value as
		/// ArgumentOutOfRangeException.
		/// </summary>
		public int Index {get { return _index;}set{_index = value;}}
		/// <summary>
		/// The column order and types here define the schema that every typed property casts
		/// against.
		/// </summary>
		private void BuildDataTables()
		{
			// PRODUCT
			DataTable tablePRODUCT = new DataTable(PRODUCT_TABLE);
			tablePRODUCT.Columns.Add(PROD_PROD_CD, typeof(string));
			tablePRODUCT.Columns.Add(PROD_SHORT_DESC, typeof(string));
			tablePRODUCT.Columns.Add(PROD_CLASS_ID, typeof(short));
			tablePRODUCT.Columns.Add(PROD_UNIT_PRICE, typeof(decimal));
			tablePRODUCT.Columns.Add(PROD_UNIT_MEASURE, typeof(string));
			tablePRODUCT.Columns.Add(PROD_SPEC, typeof(string));
			tablePRODUCT.Columns.Add(PORD_SALES_STATUS, typeof(int));
			tablePRODUCT.Columns.Add(PROD_SPECIAL_TYPE, typeof(byte));
			tablePRODUCT.Columns.Add(PROD_AUX_UNIT, typeof(string));
			tablePRODUCT.Columns.Add(PROD_AUX_QUTY, typeof(double));
			tablePRODUCT.Columns.Add(PROD_NADIR_PRICE, typeof(decimal));
			Tables.Add(tablePRODUCT);
		}
		/// <summary>
		/// Appends a row with every column DBNull and leaves Index unchanged. Example: with one row
		/// and Index 0, a call makes Count 2, so Index must be set to 1 before assigning the new
		/// row's fields.
		/// </summary>
		public void NewRow()
		{
			DataRow newRow = Tables[PRODUCT_TABLE].NewRow();
			Tables[PRODUCT_TABLE].Rows.Add(newRow);
		}
	}
}
