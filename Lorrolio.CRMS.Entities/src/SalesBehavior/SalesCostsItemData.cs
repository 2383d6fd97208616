/*
 * Holds sales cost item rows in a single-table DataSet and exposes the row selected by Index
 * through typed properties. NewRow appends a blank row, Index is pointed at it, and setters fill
 * its columns. Getters range-check Index and unbox the stored value, while string setters reject
 * values longer than each column's limit before writing.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
	/// <summary>
	/// Represents a strong DataSet.
	/// </summary>
	[Serializable]
	public class SalesCostsItemData : DataSet
	{
		/// <summary>
		/// Represents the strong named DataTable class.
		/// </summary>
		public const string SALES_COSTS_ITEM_TABLE = "SALES_COSTS_ITEM";
		public const string SCI_KEY = "SCI_KEY";
		public const string SCI_ID = "SCI_ID";
		public const string SCI_COSTS_CONTENT = "SCI_COSTS_CONTENT";
		public const string SCI_COSTS_TYPE_CD = "SCI_COSTS_TYPE_CD";
		public const string SCI_COSTS_AMT = "SCI_COSTS_AMT";
		public const string SCI_REMARK = "SCI_REMARK";
		public const string SCI_DEFAULT = "SCI_DEFAULT";
		public const string SCS_CUST_KEY = "SCS_CUST_KEY";
		public const string SCS_REFF_KEY = "SCS_REFF_KEY";
		/// <summary>
		/// Row cursor shared by every property; it starts at 0 and stays put when rows are added.
		/// </summary>
		private int _index=0;
		public SalesCostsItemData()
		{
            BuildDataTables();
		}

		// Serialization Constructor
		public SalesCostsItemData(SerializationInfo info, StreamingContext context) : base(info, context)
		{}
		/// <summary>
		/// Only an empty Tables collection triggers the exception; otherwise the table is fetched
		/// by name.
		/// </summary>
		public DataTable SalesCostsItemTable { get { 
														if (Tables.Count>0) 
															{return Tables[SALES_COSTS_ITEM_TABLE];} 	
														else 
															{throw new ArgumentOutOfRangeException("Index");}
													 }
		 }
		public string SciKey
		{
			get
			{ 
				// An Index of -1 or of Rows.Count fails here with ArgumentOutOfRangeException; a
				// DBNull cell passes the check and then fails at the string cast.
				if (_index < SalesCostsItemTable.Rows.Count && _index >= 0) 
					return (string) Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_KEY]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				// Key strings are capped at 18 characters; null skips the check.
				if(value!=null && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for SciKey", value, value.ToString());
				Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_KEY] = value;
			}
		}
		public int SciId
		{
			get
			{ 
				if (_index < SalesCostsItemTable.Rows.Count && _index >= 0) 
					return (int) Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_ID]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			// None of the setters checks Index; an out-of-range row position surfaces from the row
			// collection indexer.
			set{Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_ID] = value;}
		}
		public string SciCostsContent
		{
			get
			{ 
				if (_index < SalesCostsItemTable.Rows.Count && _index >= 0) 
					return (string) Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_COSTS_CONTENT]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set{
					// Content, remark and default text each allow up to 500 characters; a
					// 501-character value throws before the row is touched.
					if(value!=null && value.Length > 500)
						throw new ArgumentOutOfRangeException("Invalid value for SciCostsContent", value, value.ToString());
					Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_COSTS_CONTENT] = value;
				}
		}
		public short SciCostsTypeCd
		{
			get
			{ 
				// The cast to short requires the column type declared in BuildDataTables, because
				// the type code is stored as a short, not an int.
				if (_index < SalesCostsItemTable.Rows.Count && _index >= 0) 
					return (short) Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_COSTS_TYPE_CD]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set{Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_COSTS_TYPE_CD] = value;}
		}
		public decimal SciCostsAmt
		{
			get
			{ 
				// Amounts are decimal, so the stored value must be a boxed decimal for this
				// unboxing to succeed.
				if (_index < SalesCostsItemTable.Rows.Count && _index >= 0) 
					return (decimal) Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_COSTS_AMT]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set{Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_COSTS_AMT] = value;}
		}
		public string SciRemark
		{
			get
			{ 
				if (_index < SalesCostsItemTable.Rows.Count && _index >= 0) 
					return (string) Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_REMARK]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set{
					if(value!=null && value.Length > 500)
						throw new ArgumentOutOfRangeException("Invalid value for SciRemark", value, value.ToString());
					Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_REMARK] = value;
				}
		}
		public string SciDefault
		{
			get
			{ 
				if (_index < SalesCostsItemTable.Rows.Count && _index >= 0) 
					return (string) Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_DEFAULT]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set{
					if(value!=null && value.Length > 500)
						throw new ArgumentOutOfRangeException("Invalid value for SciDefault", value, value.ToString());
					Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCI_DEFAULT] = value;
				}
		}
		public string ScsCustKey
		{
			get
			{ 
				if (_index < SalesCostsItemTable.Rows.Count && _index >= 0) 
					return (string) Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCS_CUST_KEY]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set{
					// Customer and reference keys share the 18-character cap used for SciKey.
					if(value!=null && value.Length > 18)
						throw new ArgumentOutOfRangeException("Invalid value for ScsCustKey", value, value.ToString());
					Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCS_CUST_KEY] = value;
				}
		}
		public string ScsReffKey
		{
			get
			{ 
				if (_index < SalesCostsItemTable.Rows.Count && _index >= 0) 
					return (string) Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCS_REFF_KEY]; 
				else
					{throw new ArgumentOutOfRangeException("Index");}
			}
			set{
					if(value!=null && value.Length > 18)
						throw new ArgumentOutOfRangeException("Invalid value for ScsReffKey", value, value.ToString());
					Tables[SALES_COSTS_ITEM_TABLE].Rows[Index][SCS_REFF_KEY] = value;
				}
		}
		/// <summary>
		/// Plain field access; validation is left to the getters.
		/// </summary>
		public int Index {get { return _index;}set{_index = value;}}
		/// <summary>
		/// Declares nine columns and no primary key, so the table accepts duplicate SciKey values.
		/// </summary>
		private void BuildDataTables()
		{
			// SALES_COSTS_ITEM
			DataTable tableSALES_COSTS_ITEM = new DataTable(SALES_COSTS_ITEM_TABLE);
			tableSALES_COSTS_ITEM.Columns.Add(SCI_KEY, typeof(string));
			tableSALES_COSTS_ITEM.Columns.Add(SCI_ID, typeof(int));
			tableSALES_COSTS_ITEM.Columns.Add(SCI_COSTS_CONTENT, typeof(string));
			tableSALES_COSTS_ITEM.Columns.Add(SCI_COSTS_TYPE_CD, typeof(short));
			tableSALES_COSTS_ITEM.Columns.Add(SCI_COSTS_AMT, typeof(decimal));
			tableSALES_COSTS_ITEM.Columns.Add(SCI_REMARK, typeof(string));
			tableSALES_COSTS_ITEM.Columns.Add(SCI_DEFAULT, typeof(string));
			tableSALES_COSTS_ITEM.Columns.Add(SCS_CUST_KEY, typeof(string));
			tableSALES_COSTS_ITEM.Columns.Add(SCS_REFF_KEY, typeof(string));
			Tables.Add(tableSALES_COSTS_ITEM);
		}
		/// <summary>
		/// Adds a blank row at the end without moving Index. With rows 0 and 1 already present, the
		/// new row is at 2, and Index must be set to 2 to edit it.
		/// </summary>
		public void NewRow(){
			DataRow newRow = Tables[SALES_COSTS_ITEM_TABLE].NewRow();
			Tables[SALES_COSTS_ITEM_TABLE].Rows.Add(newRow);
		}
	}
}
