/*
 * Wraps a DataSet holding one CUST_CONTACTMAN table of customer contact records, and exposes each
 * column of one chosen row as a typed property. The default constructor builds the 32-column
 * schema. Callers add rows with NewRow, then point the shared Index cursor at a row before reading
 * or writing columns. Each getter checks that Index falls inside the table's rows. It then turns
 * the cell into a string through ObjectToString, which swaps DBNull for a type default, and parses
 * that string back into the property's type. String setters reject values longer than a fixed
 * maximum before storing them.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
namespace Lorrolio.CRMS.Entities.CustomerData
{
	#region Typed DataSet

	/// <summary>
	///Represents a strongly typed in-memory cache of data.
	///</summary>
	[Serializable()]
	public class CustContactmanData: DataSet
	{
    
		#region Constructor

		/// <summary>
		/// Default Constructor. 
		/// </summary>
		public CustContactmanData()
		{
			// Only this constructor creates the table. The serialization constructor below does
			// not call BuildDataTables, so there the table exists only if the base DataSet
			// restores one from the serialized data.
			BuildDataTables();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public CustContactmanData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		#endregion
		#region Public Properties:

		/// <summary>
		///Represents the strongly named DataTable class.
		///</summary>        
		public DataTable CustContactmanTable
		{
			// Every getter below reaches this property through its row-count check, so an instance
			// without tables fails here first, before any column is touched.
			get
			{
				// This only tests that some table exists, not that one is named
				// CUST_CONTACTMAN_TABLE.
				if (Tables.Count > 0)
				{
					// Looks the table up by name, so the name given in BuildDataTables and this
					// constant must match.
					return Tables[CUST_CONTACTMAN_TABLE]; 
				}
				else
				{
					// Raised when the DataSet holds no tables at all, for example after
					// deserializing data that had none.
					throw new System.ArgumentOutOfRangeException("Index");
				}					
			}
		}

		/// <summary>
		///Represents the DataColumn 'CCM_KEY' for the CustContactman table.
		///</summary>        
		public string  CcmKey
		{
			get
			{ 
				// Every getter repeats this bounds check against the live row count. With 3 rows,
				// Index 0 to 2 read rows one to three, and Index 3 or -1 throws
				// ArgumentOutOfRangeException.
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// The cell passes through ObjectToString first, so a DBNull or null cell comes
					// back as an empty string rather than failing.
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_KEY], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // A null value skips the length check. For CCM_KEY, an 18-character string is
			    // stored and a 19-character one throws, with the rejected value carried in the
			    // exception.
			    if (value != null && value.Length > 18)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmKey", value, value.ToString());

				// Setters make no bounds check of their own, so Index must already point at an
				// existing row, for example one added by NewRow. Otherwise the failure comes from
				// the row lookup, not from the getter's exception.
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_KEY] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_CUST_KEY' for the CustContactman table.
		///</summary>        
		public string  CcmCustKey
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CUST_KEY], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Same 18-character ceiling as CcmKey; null is let through unchecked.
			    if (value != null && value.Length > 18)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmCustKey", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CUST_KEY] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_NAME' for the CustContactman table.
		///</summary>        
		public string  CcmName
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_NAME], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Names may be up to 60 characters; a 61-character value throws before the row is
			    // touched.
			    if (value != null && value.Length > 60)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmName", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_NAME] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_NICKNAME' for the CustContactman table.
		///</summary>        
		public string  CcmNickname
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_NICKNAME], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    if (value != null && value.Length > 60)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmNickname", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_NICKNAME] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_LEVEL' for the CustContactman table.
		///</summary>        
		public short  CcmLevel
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// typeof(short).Name is "Int16", so ObjectToString matches its "int16" case. A
					// DBNull level becomes "0" and reads as 0, the same as a stored zero.
					return System.Convert.ToInt16(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_LEVEL], typeof(short))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// Non-string setters do no validation; the short is stored as-is in the Int16
				// column.
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_LEVEL] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_TEL' for the CustContactman table.
		///</summary>        
		public string  CcmTel
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_TEL], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Telephone text is capped at 20 characters.
			    if (value != null && value.Length > 20)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmTel", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_TEL] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_SMSSERVICE' for the CustContactman table.
		///</summary>        
		public byte  CcmSmsservice
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// typeof(byte) lowercases to "byte", so a DBNull cell reads as 0. Any stored
					// value from 0 to 255 round-trips through its decimal string.
					return System.Convert.ToByte(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_SMSSERVICE], typeof(byte))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_SMSSERVICE] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_EMAIL' for the CustContactman table.
		///</summary>        
		public string  CcmEmail
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_EMAIL], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // E-mail text is capped at 50 characters.
			    if (value != null && value.Length > 50)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmEmail", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_EMAIL] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_HOMEPAGE' for the CustContactman table.
		///</summary>        
		public string  CcmHomepage
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_HOMEPAGE], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Homepage text is capped at 200 characters.
			    if (value != null && value.Length > 200)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmHomepage", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_HOMEPAGE] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_QQ' for the CustContactman table.
		///</summary>        
		public string  CcmQq
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_QQ], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Capped at 20 characters.
			    if (value != null && value.Length > 20)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmQq", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_QQ] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_MSN' for the CustContactman table.
		///</summary>        
		public string  CcmMsn
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_MSN], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Capped at 50 characters.
			    if (value != null && value.Length > 50)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmMsn", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_MSN] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_MARIT_STAT_CD' for the CustContactman table.
		///</summary>        
		public int  CcmMaritStatCd
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// typeof(int).Name is "Int32", which hits the "int32" case. A DBNull code
					// therefore reads as 0, and callers cannot tell a missing code from a stored
					// code of 0.
					return System.Convert.ToInt32(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_MARIT_STAT_CD], typeof(int))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_MARIT_STAT_CD] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_STUDENT_CD' for the CustContactman table.
		///</summary>        
		public int  CcmStudentCd
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// Same Int32 path as CcmMaritStatCd; a DBNull cell reads as 0.
					return System.Convert.ToInt32(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_STUDENT_CD], typeof(int))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_STUDENT_CD] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_HEALTH_CD' for the CustContactman table.
		///</summary>        
		public int  CcmHealthCd
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// Same Int32 path; a DBNull cell reads as 0.
					return System.Convert.ToInt32(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_HEALTH_CD], typeof(int))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_HEALTH_CD] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_DEFORMITY' for the CustContactman table.
		///</summary>        
		public string  CcmDeformity
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DEFORMITY], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // The longest string limit in this class, 500 characters, shared only with
			    // CcmDefault.
			    if (value != null && value.Length > 500)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmDeformity", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DEFORMITY] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_INC' for the CustContactman table.
		///</summary>        
		public decimal  CcmInc
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// Decimals go out through ToString and back through Convert.ToDecimal, both
					// under the current culture, so the separator matches in both directions. A
					// DBNull cell reads as 0.
					return System.Convert.ToDecimal(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_INC], typeof(decimal))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_INC] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_HOUSE' for the CustContactman table.
		///</summary>        
		public decimal  CcmHouse
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// Same decimal path as CcmInc; a DBNull cell reads as 0.
					return System.Convert.ToDecimal(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_HOUSE], typeof(decimal))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_HOUSE] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_FAMILY' for the CustContactman table.
		///</summary>        
		public int  CcmFamily
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// Int32 path; a DBNull cell reads as 0.
					return System.Convert.ToInt32(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_FAMILY], typeof(int))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_FAMILY] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_CREATE_DT' for the CustContactman table.
		///</summary>        
		public DateTime  CcmCreateDt
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// A DBNull date becomes the string "1900-1-1", which parses to 1 January 1900.
					// A stored date is formatted with the default general pattern, which drops
					// fractional seconds, so a value written with milliseconds reads back without
					// them.
					return System.Convert.ToDateTime(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CREATE_DT], typeof(DateTime))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// The full DateTime is stored in the cell; only the getter's string round trip
				// loses sub-second precision.
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CREATE_DT] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_CREATE_BY' for the CustContactman table.
		///</summary>        
		public string  CcmCreateBy
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CREATE_BY], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Capped at 18 characters, like the key columns.
			    if (value != null && value.Length > 18)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmCreateBy", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CREATE_BY] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_LST_MAINT_DT' for the CustContactman table.
		///</summary>        
		public DateTime  CcmLstMaintDt
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// Same DateTime path as CcmCreateDt: a DBNull cell reads as 1 January 1900,
					// and stored values lose fractional seconds.
					return System.Convert.ToDateTime(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_LST_MAINT_DT], typeof(DateTime))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_LST_MAINT_DT] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_LST_MAINT_BY' for the CustContactman table.
		///</summary>        
		public string  CcmLstMaintBy
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_LST_MAINT_BY], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Capped at 18 characters.
			    if (value != null && value.Length > 18)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmLstMaintBy", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_LST_MAINT_BY] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_REMARK' for the CustContactman table.
		///</summary>        
		public string  CcmRemark
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_REMARK], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Remark text is capped at 100 characters.
			    if (value != null && value.Length > 100)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmRemark", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_REMARK] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_DEFAULT' for the CustContactman table.
		///</summary>        
		public string  CcmDefault
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DEFAULT], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Capped at 500 characters.
			    if (value != null && value.Length > 500)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmDefault", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DEFAULT] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_SEX_CD' for the CustContactman table.
		///</summary>        
		public short  CcmSexCd
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// Int16 path like CcmLevel; a DBNull cell reads as 0.
					return System.Convert.ToInt16(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_SEX_CD], typeof(short))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_SEX_CD] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_NATIVE_PLACE' for the CustContactman table.
		///</summary>        
		public string  CcmNativePlace
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_NATIVE_PLACE], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Capped at 200 characters.
			    if (value != null && value.Length > 200)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmNativePlace", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_NATIVE_PLACE] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_OCCUP' for the CustContactman table.
		///</summary>        
		public string  CcmOccup
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_OCCUP], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Capped at 20 characters.
			    if (value != null && value.Length > 20)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmOccup", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_OCCUP] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_CHIEFLY_FG' for the CustContactman table.
		///</summary>        
		public bool  CcmChieflyFg
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// typeof(bool).Name lowercases to "boolean", so a DBNull flag becomes "False"
					// and reads as false. A stored true becomes "True", which Convert.ToBoolean
					// parses back to true.
					return System.Convert.ToBoolean(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CHIEFLY_FG], typeof(bool))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CHIEFLY_FG] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_DOB' for the CustContactman table.
		///</summary>        
		public DateTime  CcmDob
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// Same DateTime path; an unset date of birth reads as 1 January 1900, not as a
					// missing value.
					return System.Convert.ToDateTime(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DOB], typeof(DateTime))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DOB] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_DEL_FG' for the CustContactman table.
		///</summary>        
		public bool  CcmDelFg
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					// Same Boolean path as CcmChieflyFg; a row whose flag was never set reads as
					// false.
					return System.Convert.ToBoolean(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DEL_FG], typeof(bool))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DEL_FG] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_PHONE_AREA' for the CustContactman table.
		///</summary>        
		public string  CcmPhoneArea
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_PHONE_AREA], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Area text is capped at 5 characters: "12345" is stored, while "123456" throws.
			    if (value != null && value.Length > 5)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmPhoneArea", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_PHONE_AREA] =  value ;
			}
		}
    
		/// <summary>
		///Represents the DataColumn 'CCM_PHONE_EXT' for the CustContactman table.
		///</summary>        
		public string  CcmPhoneExt
		{
			get
			{ 
				if (_index < CustContactmanTable.Rows.Count && _index >=0)
				{
					return System.Convert.ToString(ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_PHONE_EXT], typeof(string))); 
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
			    // Same 5-character cap as CcmPhoneArea.
			    if (value != null && value.Length > 5)
				    throw new System.ArgumentOutOfRangeException("Invalid value for CcmPhoneExt", value, value.ToString());

				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_PHONE_EXT] =  value ;
			}
		}

		/// <summary>
		/// This is the single row cursor shared by every column property. Changing it moves all
		/// reads and writes to another row, so callers must set it before accessing a row's
		/// columns.
		/// </summary>
		public int Index
		{
			get
			{
				return this._index;	
			}
			set
			{
				// Any int is accepted here, including negative values or ones past the last row.
				// Getters catch those on each read; setters do not.
				this._index=value;	
			}
		}
		#endregion

		#region Build DataTable
		/// <summary>
		/// Builds the data table (set its columns, constraints, and the like)
		/// </summary>
		private void BuildDataTables()
		{
			// CUST_CONTACTMAN
			DataTable tableCUST_CONTACTMAN = new DataTable(CUST_CONTACTMAN_TABLE);
			// Columns are added in this order with CLR types that match the Convert call in each
			// getter. No primary key or constraint is defined, so duplicate CCM_KEY values are
			// accepted, and cells default to DBNull until written.
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_KEY, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_CUST_KEY, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_NAME, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_NICKNAME, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_LEVEL, typeof(short)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_TEL, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_SMSSERVICE, typeof(byte)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_EMAIL, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_HOMEPAGE, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_QQ, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_MSN, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_MARIT_STAT_CD, typeof(int)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_STUDENT_CD, typeof(int)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_HEALTH_CD, typeof(int)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_DEFORMITY, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_INC, typeof(decimal)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_HOUSE, typeof(decimal)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_FAMILY, typeof(int)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_CREATE_DT, typeof(DateTime)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_CREATE_BY, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_LST_MAINT_DT, typeof(DateTime)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_LST_MAINT_BY, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_REMARK, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_DEFAULT, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_SEX_CD, typeof(short)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_NATIVE_PLACE, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_OCCUP, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_CHIEFLY_FG, typeof(bool)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_DOB, typeof(DateTime)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_DEL_FG, typeof(bool)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_PHONE_AREA, typeof(string)));
			tableCUST_CONTACTMAN.Columns.Add(new DataColumn(CCM_PHONE_EXT, typeof(string)));
			// Until this line runs, Tables.Count is 0 and CustContactmanTable throws.
			this.Tables.Add(tableCUST_CONTACTMAN);
		}

		/// <summary>
		/// Adds a new row of data to the table
		/// </summary>
		public void NewRow()
		{
			// The new row takes the table's schema, with every cell DBNull, so all its getters
			// return the type defaults from ObjectToString.
			DataRow row =  Tables[CUST_CONTACTMAN_TABLE].NewRow();

			// Adding a row does not move Index. On an empty table the default Index 0 lands on the
			// first new row. For a table that already has 2 rows, set Index to 2 to reach the
			// third row after this call.
			Tables[CUST_CONTACTMAN_TABLE].Rows.Add(row);
		}

		#endregion

    
		#region Private Methods

		/// <summary>
		/// Convert object to specified type.
		/// </summary>
		private string ObjectToString(object o, Type t)
		{
			// Only null and DBNull are replaced; the switch keys on the lowercased Type.Name. The
			// getters in this class pass names that lowercase to string, byte, int16, int32,
			// decimal, datetime and boolean.
			if (o is DBNull || o == null)
			{
				switch(t.Name.ToLower())
				{
					case "string":
						// An empty string lets Convert.ToString return "" instead of failing on
						// DBNull.
						return "";
					case "byte":
					case "int":
					case "int32":
					case "int16":
					case "short":
					case "folat":
					case "decimal":
					case "double":
						// "0" parses to zero under Convert.ToByte, ToInt16, ToInt32 and ToDecimal
						// alike, so one literal serves every numeric column.
						return "0";
					case "byte[]":
						byte[] b = new byte[1];
						// Object.ToString on an array yields its type name, "System.Byte[]", not
						// its contents.
						return b.ToString();
					case "datetime":
						return "1900-1-1";
					case "boolean":
						// Gives "False", which Convert.ToBoolean turns back into false.
						return false.ToString();
				}
			}
			// A non-null value is returned as its own ToString text, formatted under the current
			// culture, which the caller then parses back into its target type.
			return o.ToString();
		}

		#endregion

		#region Constants
    
		/// <summary>
		/// CUST_CONTACTMAN table and columns
		/// </summary>
		public const string CUST_CONTACTMAN_TABLE = "CUST_CONTACTMAN";
		/// <summary>
		/// These names are used both to create the columns in BuildDataTables and to index cells in
		/// every accessor. Changing one renames the DataColumn, and external code that looks
		/// columns up by their old names would no longer find them.
		/// </summary>
		public const string CCM_KEY = "CCM_KEY";
		public const string CCM_CUST_KEY = "CCM_CUST_KEY";
		public const string CCM_NAME = "CCM_NAME";
		public const string CCM_NICKNAME = "CCM_NICKNAME";
		public const string CCM_LEVEL = "CCM_LEVEL";
		public const string CCM_TEL = "CCM_TEL";
		public const string CCM_SMSSERVICE = "CCM_SMSSERVICE";
		public const string CCM_EMAIL = "CCM_EMAIL";
		public const string CCM_HOMEPAGE = "CCM_HOMEPAGE";
		public const string CCM_QQ = "CCM_QQ";
		public const string CCM_MSN = "CCM_MSN";
		public const string CCM_MARIT_STAT_CD = "CCM_MARIT_STAT_CD";
		public const string CCM_STUDENT_CD = "CCM_STUDENT_CD";
		public const string CCM_HEALTH_CD = "CCM_HEALTH_CD";
		public const string CCM_DEFORMITY = "CCM_DEFORMITY";
		public const string CCM_INC = "CCM_INC";
		public const string CCM_HOUSE = "CCM_HOUSE";
		public const string CCM_FAMILY = "CCM_FAMILY";
		public const string CCM_CREATE_DT = "CCM_CREATE_DT";
		public const string CCM_CREATE_BY = "CCM_CREATE_BY";
		public const string CCM_LST_MAINT_DT = "CCM_LST_MAINT_DT";
		public const string CCM_LST_MAINT_BY = "CCM_LST_MAINT_BY";
		public const string CCM_REMARK = "CCM_REMARK";
		public const string CCM_DEFAULT = "CCM_DEFAULT";
		public const string CCM_SEX_CD = "CCM_SEX_CD";
		public const string CCM_NATIVE_PLACE = "CCM_NATIVE_PLACE";
		public const string CCM_OCCUP = "CCM_OCCUP";
		public const string CCM_CHIEFLY_FG = "CCM_CHIEFLY_FG";
		public const string CCM_DOB = "CCM_DOB";
		public const string CCM_DEL_FG = "CCM_DEL_FG";
		public const string CCM_PHONE_AREA = "CCM_PHONE_AREA";
		public const string CCM_PHONE_EXT = "CCM_PHONE_EXT";
		#endregion

		#region Private variables

		//Help to hold the current index
		private	int		_index		=	0;

		#endregion
	}

	#endregion
}
