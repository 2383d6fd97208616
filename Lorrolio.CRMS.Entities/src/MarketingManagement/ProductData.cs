/*
 * Wraps a DataSet with one PRODUCT table and exposes the row at a shared cursor, Index, as typed
 * properties. The default constructor builds the schema, NewRow appends empty rows, and callers
 * move Index before reading or writing. Each getter checks Index against ProductTable's row count,
 * reads the cell, and passes it through ObjectToString. ObjectToString turns DBNull into parseable
 * text such as "", "0" or "1900-1-1", and Convert.ToX then produces the typed result. Setters
 * write straight to the row, and most string setters first enforce a maximum length.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.MarketingManagement
{
	/// <summary>
	/// DataSet container for the PRODUCT table. Unlike the other classes, its getters bounds-check
	/// Index and map DBNull cells to type defaults through ObjectToString before converting.
	/// </summary>
	[Serializable]
	public class ProductData : DataSet
	{
		#region Table and Column Name Constants
		/// <summary>
		/// Every schema build and property lookup finds the table by this one name, so changing it
		/// changes both sides together.
		/// </summary>
		public const string PRODUCT_TABLE = "PRODUCT";
		public const string PROD_PROD_CD = "PROD_PROD_CD";
		public const string PROD_SHORT_DESC = "PROD_SHORT_DESC";
		public const string PROD_LONG_DESC = "PROD_LONG_DESC";
		public const string PROD_PICTURE = "PROD_PICTURE";
		public const string PROD_CLASS_ID = "PROD_CLASS_ID";
		public const string PROD_AUTOSIZE = "PROD_AUTOSIZE";
		public const string PROD_UNIT_PRICE = "PROD_UNIT_PRICE";
		public const string PROD_PROD_SERIAL = "PROD_PROD_SERIAL";
		public const string PROD_UNIT_MEASURE = "PROD_UNIT_MEASURE";
		public const string PROD_REMARK = "PROD_REMARK";
		public const string PROD_MAINT_DT = "PROD_MAINT_DT";
		public const string PROD_SUGGEST_PRICE = "PROD_SUGGEST_PRICE";
		public const string PROD_SPEC = "PROD_SPEC";
		/// <summary>
		/// This column name is used as it stands, PORD rather than PROD. Row lookups are by exact
		/// name, so data loaded under any other column name is not found by PordSalesStatus.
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
		#endregion

		#region Constructors
		/// <summary>
		/// Builds the PRODUCT table at construction, so NewRow and every property can find it by
		/// name on a new instance.
		/// </summary>
		public ProductData()
			: base()
		{
			this.BuildDataTables();
		}

		/// <summary>
		/// Deserialization constructor. Tables come from the serialized data, not from
		/// BuildDataTables.
		/// </summary>
		public ProductData(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Getters use this only for the row count in their bounds check and read cells through
		/// Tables[PRODUCT_TABLE] directly. An instance with no tables therefore fails here before
		/// any cell is touched.
		/// </summary>
		public DataTable ProductTable
		{
			get 
			{
				// A deserialized instance may arrive without tables. Note that this checks only
				// that some table exists, not that PRODUCT is present.
				if (Tables.Count > 0)
				{
					return this.Tables[PRODUCT_TABLE]; 
				}
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
		}

		public string ProdProdCd
		{
			get 
			{
				// Bounds check on the shared cursor. An empty table or a negative Index throws
				// ArgumentOutOfRangeException instead of an IndexOutOfRangeException from the row
				// collection.
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToString(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_PROD_CD], typeof(string))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			// Setters do not repeat the bounds check, so an invalid Index fails inside the row
			// collection instead.
			set { if (value != null && value.Length>18) throw new ArgumentOutOfRangeException("Invalid value for ProdProdCd", value, value.ToString()); else this.Tables[PRODUCT_TABLE].Rows[Index][PROD_PROD_CD] = value; }
		}

		/// <summary>
		/// The length check allows up to 50 characters, so a 50-character description is stored and
		/// a 51-character one throws. Null skips the check and is written through.
		/// </summary>
		public string ProdShortDesc
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToString(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_SHORT_DESC], typeof(string))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { if (value != null && value.Length>50) throw new ArgumentOutOfRangeException("Invalid value for ProdShortDesc", value, value.ToString()); else this.Tables[PRODUCT_TABLE].Rows[Index][PROD_SHORT_DESC] = value; }
		}

		/// <summary>
		/// The long description allows up to 500 characters, the same as ProdDefault.
		/// </summary>
		public string ProdLongDesc
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToString(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_LONG_DESC], typeof(string))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { if (value != null && value.Length>500) throw new ArgumentOutOfRangeException("Invalid value for ProdLongDesc", value, value.ToString()); else this.Tables[PRODUCT_TABLE].Rows[Index][PROD_LONG_DESC] = value; }
		}

		public byte[] ProdPicture
		{
			get 
			{
				// This getter skips ObjectToString, so a DBNull picture is returned as null.
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Tables[PRODUCT_TABLE].Rows[Index][PROD_PICTURE] as byte[]; 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			// Unlike the string setters, this one has no size check, so a picture of any length
			// reaches the cell.
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_PICTURE] = value; }
		}

		public Int16 ProdClassId
		{
			get 
			{
				// A null class id comes back from ObjectToString as "0" and converts to 0.
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToInt16(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_CLASS_ID], typeof(Int16))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_CLASS_ID] = value; }
		}

		public byte ProdAutosize
		{
			get 
			{
				// A null autosize comes back from ObjectToString as "0" and converts to 0.
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToByte(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_AUTOSIZE], typeof(byte))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_AUTOSIZE] = value; }
		}

		/// <summary>
		/// A DBNull price becomes "0" and then 0m, so a missing price and a real zero look the
		/// same. A stored 12.50m becomes "12.50" and converts back to 12.50m under the same
		/// culture.
		/// </summary>
		public decimal ProdUnitPrice
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToDecimal(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_UNIT_PRICE], typeof(decimal))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_UNIT_PRICE] = value; }
		}

		/// <summary>
		/// The serial allows up to 20 characters, two more than the code and audit-user fields.
		/// </summary>
		public string ProdProdSerial
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToString(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_PROD_SERIAL], typeof(string))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { if (value != null && value.Length>20) throw new ArgumentOutOfRangeException("Invalid value for ProdProdSerial", value, value.ToString()); else this.Tables[PRODUCT_TABLE].Rows[Index][PROD_PROD_SERIAL] = value; }
		}

		/// <summary>
		/// The unit of measure allows up to 8 characters, the same limit as ProdAuxUnit. A
		/// 9-character value throws.
		/// </summary>
		public string ProdUnitMeasure
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToString(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_UNIT_MEASURE], typeof(string))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { if (value != null && value.Length>8) throw new ArgumentOutOfRangeException("Invalid value for ProdUnitMeasure", value, value.ToString()); else this.Tables[PRODUCT_TABLE].Rows[Index][PROD_UNIT_MEASURE] = value; }
		}

		/// <summary>
		/// The remark allows up to 100 characters.
		/// </summary>
		public string ProdRemark
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToString(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_REMARK], typeof(string))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { if (value != null && value.Length>100) throw new ArgumentOutOfRangeException("Invalid value for ProdRemark", value, value.ToString()); else this.Tables[PRODUCT_TABLE].Rows[Index][PROD_REMARK] = value; }
		}

		public DateTime ProdMaintDt
		{
			get 
			{
				// A null date becomes "1900-1-1", so this returns 1 Jan 1900 instead of failing.
				// The string is parsed with the current culture.
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToDateTime(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_MAINT_DT], typeof(DateTime))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_MAINT_DT] = value; }
		}

		/// <summary>
		/// Like ProdUnitPrice, a DBNull suggested price reads as 0m.
		/// </summary>
		public decimal ProdSuggestPrice
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToDecimal(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_SUGGEST_PRICE], typeof(decimal))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_SUGGEST_PRICE] = value; }
		}

		/// <summary>
		/// The specification allows up to 250 characters.
		/// </summary>
		public string ProdSpec
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToString(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_SPEC], typeof(string))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { if (value != null && value.Length>250) throw new ArgumentOutOfRangeException("Invalid value for ProdSpec", value, value.ToString()); else this.Tables[PRODUCT_TABLE].Rows[Index][PROD_SPEC] = value; }
		}

		public int PordSalesStatus
		{
			get 
			{
				// The type name checked is "int32", so a null sales status reads as 0.
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToInt32(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PORD_SALES_STATUS], typeof(Int32))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PORD_SALES_STATUS] = value; }
		}

		/// <summary>
		/// Byte column read through the "byte" case, so DBNull reads as 0. Values outside 0 to 255
		/// cannot reach the cell, because the setter takes a byte.
		/// </summary>
		public byte ProdSpecialType
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToByte(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_SPECIAL_TYPE], typeof(byte))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_SPECIAL_TYPE] = value; }
		}

		/// <summary>
		/// A DBNull current cost reads as 0m, the same as ProdAvgCost and ProdNadirPrice below.
		/// </summary>
		public decimal ProdCurrCost
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToDecimal(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_CURR_COST], typeof(decimal))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_CURR_COST] = value; }
		}

		public decimal ProdAvgCost
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToDecimal(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_AVG_COST], typeof(decimal))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_AVG_COST] = value; }
		}

		public string ProdAuxUnit
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToString(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_AUX_UNIT], typeof(string))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { if (value != null && value.Length>8) throw new ArgumentOutOfRangeException("Invalid value for ProdAuxUnit", value, value.ToString()); else this.Tables[PRODUCT_TABLE].Rows[Index][PROD_AUX_UNIT] = value; }
		}

		public double ProdAuxQuty
		{
			get 
			{
				// A null quantity reads as 0.0 via the "double" case.
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToDouble(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_AUX_QUTY], typeof(double))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_AUX_QUTY] = value; }
		}

		public decimal ProdNadirPrice
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToDecimal(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_NADIR_PRICE], typeof(decimal))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_NADIR_PRICE] = value; }
		}

		/// <summary>
		/// Audit user fields allow up to 18 characters, the same limit as ProdProdCd and
		/// ProdLstMaintBy.
		/// </summary>
		public string ProdCreateBy
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToString(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_CREATE_BY], typeof(string))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { if (value != null && value.Length>18) throw new ArgumentOutOfRangeException("Invalid value for ProdCreateBy", value, value.ToString()); else this.Tables[PRODUCT_TABLE].Rows[Index][PROD_CREATE_BY] = value; }
		}

		/// <summary>
		/// Like ProdMaintDt, a DBNull creation date reads as 1 Jan 1900. A stored date goes through
		/// DateTime.ToString(), whose default format stops at seconds, so milliseconds are lost on
		/// the way back.
		/// </summary>
		public DateTime ProdCreateDt
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToDateTime(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_CREATE_DT], typeof(DateTime))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_CREATE_DT] = value; }
		}

		public string ProdLstMaintBy
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToString(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_LST_MAINT_BY], typeof(string))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { if (value != null && value.Length>18) throw new ArgumentOutOfRangeException("Invalid value for ProdLstMaintBy", value, value.ToString()); else this.Tables[PRODUCT_TABLE].Rows[Index][PROD_LST_MAINT_BY] = value; }
		}

		/// <summary>
		/// The same 1 Jan 1900 default and seconds-only precision apply to the last-maintenance
		/// date.
		/// </summary>
		public DateTime ProdLstMaintDt
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToDateTime(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_LST_MAINT_DT], typeof(DateTime))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { this.Tables[PRODUCT_TABLE].Rows[Index][PROD_LST_MAINT_DT] = value; }
		}

		public string ProdDefault
		{
			get 
			{
				if (this._index < this.ProductTable.Rows.Count && this._index >= 0)
				return Convert.ToString(this.ObjectToString(Tables[PRODUCT_TABLE].Rows[Index][PROD_DEFAULT], typeof(string))); 
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set { if (value != null && value.Length>500) throw new ArgumentOutOfRangeException("Invalid value for ProdDefault", value, value.ToString()); else this.Tables[PRODUCT_TABLE].Rows[Index][PROD_DEFAULT] = value; }
		}

		/// <summary>
		/// Row cursor shared by every property. It starts at 0, which passes the getters' bounds
		/// check only once at least one row exists.
		/// </summary>
		private int _index = 0;

		/// <summary>
		/// Setting Index does no range check. Getters reject an out-of-range value with
		/// ArgumentOutOfRangeException, while setters fail inside the row collection. For example,
		/// with 3 rows and Index 3, a getter throws ArgumentOutOfRangeException("Index").
		/// </summary>
		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// The column types here must stay in step with the property getters and setters. For
		/// example, changing PROD_CLASS_ID from Int16 would still convert through the "int16" case
		/// in ObjectToString, but the setter would then write a short into a column of another
		/// type.
		/// </summary>
		private void BuildDataTables()
        {
			// PRODUCT
	        DataTable myTable = new DataTable(PRODUCT_TABLE);
			myTable.Columns.Add(PROD_PROD_CD, typeof(System.String));
			myTable.Columns.Add(PROD_SHORT_DESC, typeof(System.String));
			myTable.Columns.Add(PROD_LONG_DESC, typeof(System.String));
			// Byte[] is the only column whose getter skips ObjectToString, so DBNull surfaces as
			// null rather than a default value.
			myTable.Columns.Add(PROD_PICTURE, typeof(System.Byte[]));
			myTable.Columns.Add(PROD_CLASS_ID, typeof(System.Int16));
			myTable.Columns.Add(PROD_AUTOSIZE, typeof(System.Byte));
			myTable.Columns.Add(PROD_UNIT_PRICE, typeof(System.Decimal));
			myTable.Columns.Add(PROD_PROD_SERIAL, typeof(System.String));
			myTable.Columns.Add(PROD_UNIT_MEASURE, typeof(System.String));
			myTable.Columns.Add(PROD_REMARK, typeof(System.String));
			myTable.Columns.Add(PROD_MAINT_DT, typeof(System.DateTime));
			myTable.Columns.Add(PROD_SUGGEST_PRICE, typeof(System.Decimal));
			myTable.Columns.Add(PROD_SPEC, typeof(System.String));
			// This is an Int32 column, read by PordSalesStatus through the "int32" case.
			myTable.Columns.Add(PORD_SALES_STATUS, typeof(System.Int32));
			myTable.Columns.Add(PROD_SPECIAL_TYPE, typeof(System.Byte));
			myTable.Columns.Add(PROD_CURR_COST, typeof(System.Decimal));
			myTable.Columns.Add(PROD_AVG_COST, typeof(System.Decimal));
			myTable.Columns.Add(PROD_AUX_UNIT, typeof(System.String));
			myTable.Columns.Add(PROD_AUX_QUTY, typeof(System.Double));
			myTable.Columns.Add(PROD_NADIR_PRICE, typeof(System.Decimal));
			myTable.Columns.Add(PROD_CREATE_BY, typeof(System.String));
			myTable.Columns.Add(PROD_CREATE_DT, typeof(System.DateTime));
			myTable.Columns.Add(PROD_LST_MAINT_BY, typeof(System.String));
			myTable.Columns.Add(PROD_LST_MAINT_DT, typeof(System.DateTime));
			myTable.Columns.Add(PROD_DEFAULT, typeof(System.String));
			// No primary key is set on the table, so duplicate PROD_PROD_CD values are accepted
			// and rows can only be reached by position through Index.
			this.Tables.Add(myTable);
		}
		#endregion

		#region Misc Functions
		/// <summary>
		/// Adds an empty row to the end of the table without returning it or moving Index. To fill
		/// the new row, set Index to ProductTable.Rows.Count - 1 first.
		/// </summary>
		public void NewRow()
        {
			DataRow newRow = this.Tables[PRODUCT_TABLE].NewRow();
			this.Tables[PRODUCT_TABLE].Rows.Add(newRow);
		}
        /// <summary>
        /// Converts a cell to text, mapping null or DBNull to a string that the caller's
        /// Convert.ToX can parse. Matching uses Type.Name lowercased, so only names such as
        /// "string", "int32", "int16", "decimal", "double", "datetime" and "boolean" ever match.
        /// "int", "short" and "byte[]" never equal a Type.Name.
        /// </summary>
        string ObjectToString(Object o, Type t)
        {
            // Null and DBNull share one path, so defaults apply whichever form the missing value
            // takes.
            if (o is System.DBNull || o == null)
            {
                // Unmatched type names leave the switch and reach o.ToString(). For DBNull this
                // returns "", while a null reference would throw NullReferenceException.
                switch(t.Name.ToLower()) 
                {
                    // DBNull string columns read as "", so string getters never return null. For
                    // example, an unset ProdRemark reads as an empty string.
                    case "string": return "";
                    
                    case "int":
                    case "int32":
                    case "int16":
                    case "short":
                    case "byte":
                    case "folat":
                    case "decimal":
                    case "double":
                        return "0";

                    case "byte[]":
                        Byte[] b = new byte[1];
                        return b.ToString();

                    case "datetime":
                        // Year-month-day text that the getters' Convert.ToDateTime turns into 1
                        // Jan 1900, midnight.
                        return "1900-1-1";

                    // No property in this class passes typeof(bool), so this case is not reached
                    // through the getters here. It returns "True", which Convert.ToBoolean would
                    // read as true.
                    case "boolean":
                        return true.ToString();

                }
            }
            // Non-null values are converted through their own ToString, so decimals and dates
            // round-trip through the current culture's formatting.
            return o.ToString();
        }

		#endregion
	}
}
