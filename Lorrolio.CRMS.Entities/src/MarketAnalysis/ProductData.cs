/*
 * Holds product records in a DataSet with a single PRODUCT table of 24 typed columns, which the
 * parameterless constructor creates. Callers append blank rows with NewRow, move the shared Index
 * cursor to a row, and then read or write that row's fields through the typed properties. Each
 * getter checks Index against the current row count before it reads. Setters write straight to the
 * row, and the string setters first reject values longer than the column's limit. The
 * serialization constructor leaves table creation to the DataSet base, so the table comes from the
 * serialized data instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Lorrolio.CRMS.Entities.MarketAnalysis	
{
	/// <summary>
	/// ProductData.
	/// </summary>
	[Serializable()]
	public class ProductData : System.Data.DataSet
	{
		/// <summary>
		/// This name is used when the table is created and again in every lookup by name, so the
		/// two must stay equal. Data serialized under another table name would not be found by the
		/// properties.
		/// </summary>
		public const string PRODUCT_TABLE = "PRODUCT" ;
		/// <summary>
		/// Each column constant is used twice: as the DataColumn name in BuildDataTables and as the
		/// key in the matching property. Changing a value renames the column and moves every access
		/// along with it.
		/// </summary>
		public const string PROD_PROD_CD = "PROD_PROD_CD";
		public const string PROD_SHORT_DESC = "PROD_SHORT_DESC";
		public const string PROD_LONG_DESC = "PROD_LONG_DESC";
		public const string PROD_PICTURE = "PROD_PICTURE";
		public const string PROD_CLASS_ID = "PROD_CLASS_ID";
		public const string PROD_AUTOSIZE = "PROD_AUTOSIZE";
		public const string PROD_UNIT_PRICE = "PROD_UNIT_PRICE";
		public const string PROD_UNIT_MEASURE = "PROD_UNIT_MEASURE";
		public const string PROD_REMARK = "PROD_REMARK";
		public const string PROD_MAINT_DT = "PROD_MAINT_DT";
		public const string PROD_SUGGEST_PRICE = "PROD_SUGGEST_PRICE";
		public const string PROD_SPEC = "PROD_SPEC";
		/// <summary>
		/// The value is spelled PORD, so the table column is named PORD_SALES_STATUS. The property
		/// PordSalesStatus uses the same spelling.
		/// </summary>
		public const string PORD_SALES_STATUS = "PORD_SALES_STATUS";
		public const string PROD_SPECIAL_TYPE = "PROD_SPECIAL_TYPE";
		public const string PROD_CURR_COST = "PROD_CURR_COST";
		public const string PROD_AVG_COST = "PROD_AVG_COST";
		public const string PROD_AUX_UNIT = "PROD_AUX_UNIT";
		public const string PROD_AUX_QUTY = "PROD_AUX_QUTY";
		public const string PROD_NADIR_PRICE = "PROD_NADIR_PRICE";
		public const string PROD_CREATE_BY = "PROD_CREATE_BY";
		public const string PROD_CREATE_DT = "PROD_CREATE_DT";
		public const string PROD_LST_MAINT_BY = "PROD_LST_MAINT_BY";
		public const string PROD_LST_MAINT_DT = "PROD_LST_MAINT_DT";
		public const string PROD_DEFAULT = "PROD_DEFAULT";

		/// <summary>
		/// Row cursor shared by every field property, starting at the first row. All getters and
		/// setters act on the row at this position.
		/// </summary>
		private int _index = 0 ;

		/// <summary>
		/// Constructor
		/// </summary>
		public ProductData()
		{
			// Creates the empty PRODUCT table, so a new object has the table but no rows. Any
			// field property fails until NewRow has added a row.
			BuildDataTables() ;
		}
		/// <summary>
		/// Used by binary deserialization. It does not call BuildDataTables, because the DataSet
		/// base restores the tables and rows from the serialized data.
		/// </summary>
		public ProductData(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) 
			: base(info, context)  
		{
		}

		/// <summary>
		/// Return ProductTable of ProductData
		/// </summary>
		public DataTable ProductTable
		{
			get	
			{
				// With no tables at all this throws ArgumentOutOfRangeException. With tables
				// present it returns whatever the lookup by PRODUCT_TABLE yields.
				if(Tables.Count > 0)
					return Tables[PRODUCT_TABLE];
				else		
					throw new ArgumentOutOfRangeException("Index") ;
			}
		}

		public string ProdProdCd		
		{
			get	
			{
				// Checks the cursor against the live row count: with 3 rows, Index 0 to 2 pass,
				// while 3 or -1 throw ArgumentOutOfRangeException. The cast that follows throws
				// InvalidCastException if the cell still holds DBNull, which every column of a row
				// added by NewRow does until it is assigned.
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((string)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_PROD_CD]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				// Null skips the length check. A non-null code of 19 characters throws before the
				// row is touched, so 18 is the longest accepted. The exception gets this text as
				// its first argument and the value both as actual value and as message.
				if(( value != null ) && (value.Length > 18 ))
					throw new ArgumentOutOfRangeException(
						"Invalid value for ProdProdCd", value, value.ToString() ) ;
				// Setters do not check Index. An index outside the rows fails inside the row
				// collection, not with the getters' ArgumentOutOfRangeException, and the same
				// holds for every setter below.
				Tables[PRODUCT_TABLE].Rows [Index][PROD_PROD_CD] = value ;
			}
		}

		public string ProdShortDesc		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((string)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_SHORT_DESC]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				if(( value != null ) && (value.Length > 50 ))
					throw new ArgumentOutOfRangeException(
						"Invalid value for ProdShortDesc", value, value.ToString() ) ;
				Tables[PRODUCT_TABLE].Rows [Index][PROD_SHORT_DESC] = value ;
			}
		}

		public string ProdLongDesc		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((string)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_LONG_DESC]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				if(( value != null ) && (value.Length > 500 ))
					throw new ArgumentOutOfRangeException(
						"Invalid value for ProdLongDesc", value, value.ToString() ) ;
				Tables[PRODUCT_TABLE].Rows [Index][PROD_LONG_DESC] = value ;
			}
		}

		public byte[] ProdPicture		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((byte[])Tables[PRODUCT_TABLE].Rows[ Index ][PROD_PICTURE]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				// The picture is stored as given, with no size check. Its getter's cast to byte[]
				// fails on DBNull like the other getters.
				Tables[PRODUCT_TABLE].Rows [Index][PROD_PICTURE] = value ;
			}
		}

		public short ProdClassId		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((short)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_CLASS_ID]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PROD_CLASS_ID] = value ;
			}
		}

		public byte ProdAutosize		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((byte)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_AUTOSIZE]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PROD_AUTOSIZE] = value ;
			}
		}

		public decimal ProdUnitPrice		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((decimal)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_UNIT_PRICE]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PROD_UNIT_PRICE] = value ;
			}
		}

		public string ProdUnitMeasure		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((string)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_UNIT_MEASURE]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				// The unit measure and the auxiliary unit share the 8-character limit; a
				// 9-character value throws.
				if(( value != null ) && (value.Length > 8 ))
					throw new ArgumentOutOfRangeException(
						"Invalid value for ProdUnitMeasure", value, value.ToString() ) ;
				Tables[PRODUCT_TABLE].Rows [Index][PROD_UNIT_MEASURE] = value ;
			}
		}

		public string ProdRemark		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((string)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_REMARK]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				if(( value != null ) && (value.Length > 100 ))
					throw new ArgumentOutOfRangeException(
						"Invalid value for ProdRemark", value, value.ToString() ) ;
				Tables[PRODUCT_TABLE].Rows [Index][PROD_REMARK] = value ;
			}
		}

		public DateTime ProdMaintDt		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((DateTime)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_MAINT_DT]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PROD_MAINT_DT] = value ;
			}
		}

		public decimal ProdSuggestPrice		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((decimal)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_SUGGEST_PRICE]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PROD_SUGGEST_PRICE] = value ;
			}
		}

		public string ProdSpec		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((string)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_SPEC]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				if(( value != null ) && (value.Length > 250 ))
					throw new ArgumentOutOfRangeException(
						"Invalid value for ProdSpec", value, value.ToString() ) ;
				Tables[PRODUCT_TABLE].Rows [Index][PROD_SPEC] = value ;
			}
		}

		public int PordSalesStatus		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((int)Tables[PRODUCT_TABLE].Rows[ Index ][PORD_SALES_STATUS]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PORD_SALES_STATUS] = value ;
			}
		}

		public byte ProdSpecialType		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((byte)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_SPECIAL_TYPE]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PROD_SPECIAL_TYPE] = value ;
			}
		}

		public decimal ProdCurrCost		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((decimal)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_CURR_COST]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PROD_CURR_COST] = value ;
			}
		}

		public decimal ProdAvgCost		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((decimal)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_AVG_COST]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PROD_AVG_COST] = value ;
			}
		}

		public string ProdAuxUnit		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((string)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_AUX_UNIT]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				if(( value != null ) && (value.Length > 8 ))
					throw new ArgumentOutOfRangeException(
						"Invalid value for ProdAuxUnit", value, value.ToString() ) ;
				Tables[PRODUCT_TABLE].Rows [Index][PROD_AUX_UNIT] = value ;
			}
		}

		public double ProdAuxQuty		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((double)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_AUX_QUTY]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PROD_AUX_QUTY] = value ;
			}
		}

		public decimal ProdNadirPrice		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((decimal)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_NADIR_PRICE]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PROD_NADIR_PRICE] = value ;
			}
		}

		public string ProdCreateBy		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((string)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_CREATE_BY]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				if(( value != null ) && (value.Length > 18 ))
					throw new ArgumentOutOfRangeException(
						"Invalid value for ProdCreateBy", value, value.ToString() ) ;
				Tables[PRODUCT_TABLE].Rows [Index][PROD_CREATE_BY] = value ;
			}
		}

		public DateTime ProdCreateDt		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((DateTime)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_CREATE_DT]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PROD_CREATE_DT] = value ;
			}
		}

		public string ProdLstMaintBy		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((string)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_LST_MAINT_BY]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				if(( value != null ) && (value.Length > 18 ))
					throw new ArgumentOutOfRangeException(
						"Invalid value for ProdLstMaintBy", value, value.ToString() ) ;
				Tables[PRODUCT_TABLE].Rows [Index][PROD_LST_MAINT_BY] = value ;
			}
		}

		public DateTime ProdLstMaintDt		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((DateTime)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_LST_MAINT_DT]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				Tables[PRODUCT_TABLE].Rows [Index][PROD_LST_MAINT_DT] = value ;
			}
		}

		public string ProdDefault		
		{
			get	
			{
				if ( _index < ProductTable.Rows.Count && _index >= 0 )
					return((string)Tables[PRODUCT_TABLE].Rows[ Index ][PROD_DEFAULT]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set
			{
				if(( value != null ) && (value.Length > 500 ))
					throw new ArgumentOutOfRangeException(
						"Invalid value for ProdDefault", value, value.ToString() ) ;
				Tables[PRODUCT_TABLE].Rows [Index][PROD_DEFAULT] = value ;
			}
		}

		/// <summary>
		/// The setter accepts any int, negative or past the last row. The error shows up only when
		/// a field property is used, not when the cursor moves.
		/// </summary>
		public int Index
		{
			get	
			{	
				return(_index);
			}
			set	
			{	
				_index = value;
			}
		}

		/// <summary>
		/// Builds the single table with one column per constant. The type given to each column
		/// decides what the matching getter can unbox, so a change of column type has to be matched
		/// in that property's cast.
		/// </summary>
		private void BuildDataTables() 
		{
			// Create Product datatable
			DataTable tableProduct = new DataTable(PRODUCT_TABLE) ;
			tableProduct.Columns.Add(PROD_PROD_CD, typeof(string));
			tableProduct.Columns.Add(PROD_SHORT_DESC, typeof(string));
			tableProduct.Columns.Add(PROD_LONG_DESC, typeof(string));
			tableProduct.Columns.Add(PROD_PICTURE, typeof(byte[]));
			tableProduct.Columns.Add(PROD_CLASS_ID, typeof(short));
			tableProduct.Columns.Add(PROD_AUTOSIZE, typeof(byte));
			tableProduct.Columns.Add(PROD_UNIT_PRICE, typeof(decimal));
			tableProduct.Columns.Add(PROD_UNIT_MEASURE, typeof(string));
			tableProduct.Columns.Add(PROD_REMARK, typeof(string));
			tableProduct.Columns.Add(PROD_MAINT_DT, typeof(DateTime));
			tableProduct.Columns.Add(PROD_SUGGEST_PRICE, typeof(decimal));
			tableProduct.Columns.Add(PROD_SPEC, typeof(string));
			tableProduct.Columns.Add(PORD_SALES_STATUS, typeof(int));
			tableProduct.Columns.Add(PROD_SPECIAL_TYPE, typeof(byte));
			tableProduct.Columns.Add(PROD_CURR_COST, typeof(decimal));
			tableProduct.Columns.Add(PROD_AVG_COST, typeof(decimal));
			tableProduct.Columns.Add(PROD_AUX_UNIT, typeof(string));
			tableProduct.Columns.Add(PROD_AUX_QUTY, typeof(double));
			tableProduct.Columns.Add(PROD_NADIR_PRICE, typeof(decimal));
			tableProduct.Columns.Add(PROD_CREATE_BY, typeof(string));
			tableProduct.Columns.Add(PROD_CREATE_DT, typeof(DateTime));
			tableProduct.Columns.Add(PROD_LST_MAINT_BY, typeof(string));
			tableProduct.Columns.Add(PROD_LST_MAINT_DT, typeof(DateTime));
			tableProduct.Columns.Add(PROD_DEFAULT, typeof(string));
			// Only once the table is added to Tables can the lookups by PRODUCT_TABLE in every
			// property find it.
			Tables.Add(tableProduct);
		
		}

		public void NewRow()
		{
			// The new row takes the table's columns, all holding DBNull because no default values
			// are set.
			DataRow row = Tables[PRODUCT_TABLE].NewRow();
			// Appends the row but leaves Index where it was. To fill the new row, set Index to
			// ProductTable.Rows.Count - 1 first. For example, after two NewRow calls on an empty
			// table, Rows.Count is 2 but Index is still 0, so writes land on the first row.
			Tables[PRODUCT_TABLE].Rows.Add(row);
		}
	}//End Class
}//End namespace
