/*
 * Holds customer phone records in a DataSet with one CUST_PHONES table, and exposes the columns of
 * a single row through typed properties. The public constructor builds the table schema, and
 * NewRow appends empty rows. Index then picks the row that every property reads or writes, so
 * callers move Index before using the properties. Getters check Index against the row count, turn
 * the cell into text with ObjectToString and parse that text back into the property type, so empty
 * cells come back as fixed defaults rather than DBNull. String setters reject values longer than
 * the column's limit before writing.
 */
namespace Lorrolio.CRMS.Entities.CustomerData
{
	using System;
	using System.Data;

	[Serializable()]

	/// <summary>
	/// Strongly Typed DataSet for CUST_PHONES Table
	/// </summary>
	public class CustPhoneData : System.Data.DataSet
	{
		/// <summary>
		/// These are the table and column names. BuildDataTables, the getters and the setters all
		/// look cells up by these strings, so changing one changes the schema and every lookup
		/// together.
		/// </summary>
		public const string CUST_PHONES_TABLE		= "CUST_PHONES";
		public const string CPH_KEY		= "CPH_KEY";
		public const string CPH_CUST_KEY		= "CPH_CUST_KEY";
		public const string CPH_TYP_CD		= "CPH_TYP_CD";
		public const string CPH_PRI_IND		= "CPH_PRI_IND";
		public const string CPH_PHONE_CNTRY		= "CPH_PHONE_CNTRY";
		public const string CPH_PHONE_AREA_CD		= "CPH_PHONE_AREA_CD";
		public const string CPH_PHONE_NO		= "CPH_PHONE_NO";
		public const string CPH_PHONE_EXT		= "CPH_PHONE_EXT";
		public const string CPH_DAY_NIGHT_IND		= "CPH_DAY_NIGHT_IND";
		public const string CPH_PHONE_FROM_TM		= "CPH_PHONE_FROM_TM";
		public const string CPH_PHONE_TO_TM		= "CPH_PHONE_TO_TM";
		public const string CPH_LISTING_IND		= "CPH_LISTING_IND";
		public const string CPH_EFFECTIVE_DT		= "CPH_EFFECTIVE_DT";
		public const string CPH_LST_MAINT_DT		= "CPH_LST_MAINT_DT";
		public const string CPH_LST_MAINT_BY		= "CPH_LST_MAINT_BY";
		public const string CPH_CREATE_BY		= "CPH_CREATE_BY";
		public const string CPH_CREATE_DT		= "CPH_CREATE_DT";
		public const string CPH_PHONE_SMSSERVICE		= "CPH_PHONE_SMSSERVICE";
	
		/// <summary>
		/// Zero-based cursor into the table's rows, shared by every column property; nothing bounds
		/// it when it is set, so it can point past the last row.
		/// </summary>
		private int _index = 0;
	#region Constructors

		/// <summary> 
		///	Constructor
		/// </summary>
		public CustPhoneData():base()
		{
			// Only this constructor creates the table; without it Tables is empty and
			// CustPhoneTable throws.
			BuildDataTables();
		}
		/// <summary>
		/// Adds no table itself; the table and its rows come only from what the base DataSet
		/// constructor restores from the serialized data.
		/// </summary>
		public CustPhoneData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info,context)
		{
		}

	#endregion

	#region Properties

		public DataTable CustPhoneTable
		{
			get
			{
				// Checks only that some table exists; the lookup is by name, and a DataSet whose
				// tables include none named CUST_PHONES gets null back here.
				if(Tables.Count > 0)
				{
					return (Tables[CUST_PHONES_TABLE]);
				}
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
		}

		/// <summary> 
		/// CphKey property
		/// </summary>
		public int CphKey
		{
			get
			{
				// The row is checked against the row count first, then the cell goes through
				// ObjectToString and Convert.ToInt32, so a cell holding 42 yields "42" and then
				// 42, and a DBNull cell yields "0" and then 0.
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToInt32(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_KEY],typeof(int) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			// Setters skip the range check, so an Index past the last row makes the
			// DataRowCollection lookup throw IndexOutOfRangeException instead of
			// ArgumentOutOfRangeException.
			set{ Tables[CUST_PHONES_TABLE].Rows[Index][CPH_KEY] = value;}
		}		

		/// <summary> 
		/// CphCustKey property
		/// </summary>
		public string CphCustKey
		{
			get
			{
				// An unset string cell reads as an empty string, never as null.
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToString(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_CUST_KEY],typeof(string) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				// Null passes the length check; an 18-character key is stored and a 19-character
				// one throws, with the message text in the exception's parameter-name slot and the
				// rejected value as its actual value.
				if (value != null && value.Length > 18)
				throw (new ArgumentOutOfRangeException ("Invalid value for CphCustKey", value, value.ToString())); 
				Tables[CUST_PHONES_TABLE].Rows[Index][CPH_CUST_KEY] = value;
			}
		}		

		/// <summary> 
		/// CphTypCd property
		/// </summary>
		public short CphTypCd
		{
			get
			{
				// Type.Name for short is Int16, which matches the "int16" label in ObjectToString,
				// so an empty cell reads as 0.
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToInt16(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_TYP_CD],typeof(short) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set{ Tables[CUST_PHONES_TABLE].Rows[Index][CPH_TYP_CD] = value;}
		}		

		/// <summary> 
		/// CphPriInd property
		/// </summary>
		public string CphPriInd
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToString(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PRI_IND],typeof(string) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				// Limited to one character, so "Y" is stored and "YN" throws.
				if (value != null && value.Length > 1)
				throw (new ArgumentOutOfRangeException ("Invalid value for CphPriInd", value, value.ToString())); 
				Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PRI_IND] = value;
			}
		}		

		/// <summary> 
		/// CphPhoneCntry property
		/// </summary>
		public string CphPhoneCntry
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToString(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_CNTRY],typeof(string) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				// Country code, area code and extension share a five-character limit: "12345" is
				// stored, while "123456" throws.
				if (value != null && value.Length > 5)
				throw (new ArgumentOutOfRangeException ("Invalid value for CphPhoneCntry", value, value.ToString())); 
				Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_CNTRY] = value;
			}
		}		

		/// <summary> 
		/// CphPhoneAreaCd property
		/// </summary>
		public string CphPhoneAreaCd
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToString(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_AREA_CD],typeof(string) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				if (value != null && value.Length > 5)
				throw (new ArgumentOutOfRangeException ("Invalid value for CphPhoneAreaCd", value, value.ToString())); 
				Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_AREA_CD] = value;
			}
		}		

		/// <summary> 
		/// CphPhoneNo property
		/// </summary>
		public string CphPhoneNo
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToString(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_NO],typeof(string) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				// The phone number itself allows up to 15 characters, a longer one throws before
				// the row is touched.
				if (value != null && value.Length > 15)
				throw (new ArgumentOutOfRangeException ("Invalid value for CphPhoneNo", value, value.ToString())); 
				Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_NO] = value;
			}
		}		

		/// <summary> 
		/// CphPhoneExt property
		/// </summary>
		public string CphPhoneExt
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToString(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_EXT],typeof(string) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				if (value != null && value.Length > 5)
				throw (new ArgumentOutOfRangeException ("Invalid value for CphPhoneExt", value, value.ToString())); 
				Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_EXT] = value;
			}
		}		

		/// <summary> 
		/// CphDayNightInd property
		/// </summary>
		public short CphDayNightInd
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToInt16(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_DAY_NIGHT_IND],typeof(short) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set{ Tables[CUST_PHONES_TABLE].Rows[Index][CPH_DAY_NIGHT_IND] = value;}
		}		

		/// <summary> 
		/// CphPhoneFromTm property
		/// </summary>
		public DateTime CphPhoneFromTm
		{
			get
			{
				// An empty time cell becomes the text "1900-1-1", which Convert.ToDateTime parses
				// as 1 January 1900 at midnight; any other value is formatted and parsed again
				// with the current culture.
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToDateTime(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_FROM_TM],typeof(DateTime) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set{ Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_FROM_TM] = value;}
		}		

		/// <summary> 
		/// CphPhoneToTm property
		/// </summary>
		public DateTime CphPhoneToTm
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToDateTime(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_TO_TM],typeof(DateTime) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set{ Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_TO_TM] = value;}
		}		

		/// <summary> 
		/// CphListingInd property
		/// </summary>
		public short CphListingInd
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToInt16(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_LISTING_IND],typeof(short) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set{ Tables[CUST_PHONES_TABLE].Rows[Index][CPH_LISTING_IND] = value;}
		}		

		/// <summary> 
		/// CphEffectiveDt property
		/// </summary>
		public DateTime CphEffectiveDt
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToDateTime(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_EFFECTIVE_DT],typeof(DateTime) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set{ Tables[CUST_PHONES_TABLE].Rows[Index][CPH_EFFECTIVE_DT] = value;}
		}		

		/// <summary> 
		/// CphLstMaintDt property
		/// </summary>
		public DateTime CphLstMaintDt
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToDateTime(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_LST_MAINT_DT],typeof(DateTime) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set{ Tables[CUST_PHONES_TABLE].Rows[Index][CPH_LST_MAINT_DT] = value;}
		}		

		/// <summary> 
		/// CphLstMaintBy property
		/// </summary>
		public string CphLstMaintBy
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToString(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_LST_MAINT_BY],typeof(string) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				// The maintained-by and created-by fields share the 18-character limit used for
				// CphCustKey.
				if (value != null && value.Length > 18)
				throw (new ArgumentOutOfRangeException ("Invalid value for CphLstMaintBy", value, value.ToString())); 
				Tables[CUST_PHONES_TABLE].Rows[Index][CPH_LST_MAINT_BY] = value;
			}
		}		

		/// <summary> 
		/// CphCreateBy property
		/// </summary>
		public string CphCreateBy
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToString(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_CREATE_BY],typeof(string) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				if (value != null && value.Length > 18)
				throw (new ArgumentOutOfRangeException ("Invalid value for CphCreateBy", value, value.ToString())); 
				Tables[CUST_PHONES_TABLE].Rows[Index][CPH_CREATE_BY] = value;
			}
		}		

		/// <summary> 
		/// CphCreateDt property
		/// </summary>
		public DateTime CphCreateDt
		{
			get
			{
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToDateTime(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_CREATE_DT],typeof(DateTime) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set{ Tables[CUST_PHONES_TABLE].Rows[Index][CPH_CREATE_DT] = value;}
		}		

		/// <summary> 
		/// CphPhoneSmsservice property
		/// </summary>
		public byte CphPhoneSmsservice
		{
			get
			{
				// A null byte column maps to "0" in ObjectToString, so an unset value reads as 0.
				if (_index < CustPhoneTable.Rows.Count && _index >= 0)
					return Convert.ToByte(ObjectToString(Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_SMSSERVICE],typeof(byte) ));
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set{ Tables[CUST_PHONES_TABLE].Rows[Index][CPH_PHONE_SMSSERVICE] = value;}
		}		
		/// <summary>
		/// Moving this cursor is how callers switch rows; NewRow does not move it, so after
		/// appending, set it to Rows.Count - 1 to fill the new row. For example, starting at 0, two
		/// NewRow calls still leave every setter writing row 0.
		/// </summary>
		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}
	#region Public methods

		#endregion

	#endregion

	#region Private methods

		/// <summary> 
		///	Builds the DataTable structure. 
		/// </summary>
		private void BuildDataTables() 
		{
			// Columns are added without defaults, so each new row starts with every cell DBNull;
			// the column types here must match the conversions the getters apply, such as short
			// for CPH_TYP_CD and Convert.ToInt16.
			DataTable MyDataTable;
			
			// ----- Create CustPhonesDataTable.
			MyDataTable = new DataTable(CUST_PHONES_TABLE);
			MyDataTable.Columns.Add(CPH_KEY, typeof(int));
			MyDataTable.Columns.Add(CPH_CUST_KEY, typeof(string));
			MyDataTable.Columns.Add(CPH_TYP_CD, typeof(short));
			MyDataTable.Columns.Add(CPH_PRI_IND, typeof(string));
			MyDataTable.Columns.Add(CPH_PHONE_CNTRY, typeof(string));
			MyDataTable.Columns.Add(CPH_PHONE_AREA_CD, typeof(string));
			MyDataTable.Columns.Add(CPH_PHONE_NO, typeof(string));
			MyDataTable.Columns.Add(CPH_PHONE_EXT, typeof(string));
			MyDataTable.Columns.Add(CPH_DAY_NIGHT_IND, typeof(short));
			MyDataTable.Columns.Add(CPH_PHONE_FROM_TM, typeof(DateTime));
			MyDataTable.Columns.Add(CPH_PHONE_TO_TM, typeof(DateTime));
			MyDataTable.Columns.Add(CPH_LISTING_IND, typeof(short));
			MyDataTable.Columns.Add(CPH_EFFECTIVE_DT, typeof(DateTime));
			MyDataTable.Columns.Add(CPH_LST_MAINT_DT, typeof(DateTime));
			MyDataTable.Columns.Add(CPH_LST_MAINT_BY, typeof(string));
			MyDataTable.Columns.Add(CPH_CREATE_BY, typeof(string));
			MyDataTable.Columns.Add(CPH_CREATE_DT, typeof(DateTime));
			MyDataTable.Columns.Add(CPH_PHONE_SMSSERVICE, typeof(byte));

			Tables.Add(MyDataTable);
		}
		
		/// <summary>
		/// Appends a row whose cells are all DBNull; it is added at once, so it counts toward
		/// Rows.Count and passes the getters' range check straight away.
		/// </summary>
		public void NewRow()
		{
			DataRow dr = Tables[CUST_PHONES_TABLE].NewRow();
			Tables[CUST_PHONES_TABLE].Rows.Add(dr);
		}
		/// <summary>
		/// Maps a cell to text for the getters: a non-null value uses its own ToString, while
		/// DBNull or null gets a fixed text chosen by the requested type, such as "" for String,
		/// "0" for Int32, Int16 and Byte, and "1900-1-1" for DateTime.
		/// </summary>
		private string ObjectToString(object o, Type t) 
		{
			if (o is System.DBNull || o == null) 
			{
				// Type.Name gives runtime names such as Int32, Int16 and DateTime, so after
				// lower-casing, the getters in this class hit the "string", "int32", "int16",
				// "byte" and "datetime" labels.
				switch (t.Name.ToLower()) 
				{
					case "string":
						return "";
					case "int":
					case "int32":
					case "int16":
					case "short":
					case "byte":
					case "folat":
					case "decemal":
					case "double":
						return "0";
					case "byte[]":
						// A one-element array's ToString returns the array's type name, not its
						// contents.
						byte[] bary = new byte[1];
						return bary.ToString();
					case "datetime":
						return "1900-1-1";
					case "boolean":
						return true.ToString();
												
				}
			}

			// Non-null values of any type end here as their ToString text, so a short 3 becomes
			// "3" before the getter parses it back.
			return o.ToString();
		}
	#endregion
	}
}
