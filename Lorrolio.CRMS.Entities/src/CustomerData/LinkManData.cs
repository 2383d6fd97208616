/*
 * Wraps a DataSet holding one contact table and exposes each column as a typed property that reads
 * or writes the row selected by Index. Callers add rows with NewRow, point Index at the row they
 * want, then get or set fields. Index is shared by every property and is not moved by NewRow.
 * Getters check Index against the row count, then pass the cell through ObjectToString, which
 * swaps DBNull or null for a per-type fallback text before the getter converts it back to the
 * property type. String setters reject values longer than a fixed maximum before writing.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.CustomerData
{
	/// <summary>
	/// typed dataset for CUST_CONTACTMAN
	/// </summary>
	[Serializable]
	public class LinkManData : DataSet
	{
		#region member constants
		/// <summary>
		/// Table and column names used both to build the schema and to address cells in every
		/// property. A value changed here changes the schema and all lookups together, but any
		/// outside code matching the literal string would stop finding it.
		/// </summary>
		public const string CUST_CONTACTMAN_TABLE = "CUST_CONTACTMAN";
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
		#region changeable members
		/// <summary>
		/// Row cursor shared by every column property. It starts at 0, so on an empty table every
		/// getter throws until a row has been added.
		/// </summary>
		private int _index = 0;
		#endregion
		#region Public Methods
		/// <summary>
		/// Initializes a new instance of LinkManData
		/// </summary>
		public LinkManData()
		{
			// Creates the CUST_CONTACTMAN table so the properties have something to address. The
			// serialization constructor does not call this and relies on the base DataSet to
			// restore the table.
			BuildDataTables();
		}
		/// <summary>
		/// Initializes a new instance of LinkManData with specified serialized 
		/// schema and context
		/// </summary>
		public LinkManData(SerializationInfo info, StreamingContext context)
			:base(info, context)
		{	
		}
		#endregion
		#region get/set 
		/// <summary>
		/// Gets the CustContactmanTable
		/// </summary>
		public DataTable CustContactmanTable
		{
			get
			{
				// Throws when the DataSet holds no tables at all. Every getter's range check reads
				// Rows.Count through this property, so they all fail the same way in that state.
				if (Tables.Count > 0)
				{
					return Tables[CUST_CONTACTMAN_TABLE];
				}
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
		}

		/// <summary>
		/// Gets or sets the CcmKey at Row Index
		/// <para>MaxLength 18</para>
		/// </summary>
		public String CcmKey
		{
			get
			{
				// The range check runs only on reads. With 3 rows, Index 0 to 2 pass, while 3 or
				// -1 throw ArgumentOutOfRangeException. The cell is rendered to text by
				// ObjectToString, so a DBNull key reads as an empty string.
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_KEY],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// The limit matches the MaxLength in the summary: a 19-character key throws before
				// the row changes, while null skips the check and is written. The setter does no
				// Index range check, so a bad Index fails inside the row collection instead.
				if (value!=null && value.Length>18)
					throw new ArgumentOutOfRangeException("Invalid value for CcmKey",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_KEY]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmCustKey at Row Index
		/// <para>MaxLength 18</para>
		/// </summary>
		public String CcmCustKey
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CUST_KEY],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// Same 18-character limit as CcmKey. The value is stored as a string to match the
				// String column built for it.
				if (value!=null && value.Length>18)
					throw new ArgumentOutOfRangeException("Invalid value for CcmCustKey",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CUST_KEY]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmName at Row Index
		/// <para>MaxLength 60</para>
		/// </summary>
		public String CcmName
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_NAME],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// The name and nickname both cap at 60 characters. A 61-character value throws and
				// leaves the cell unchanged.
				if (value!=null && value.Length>60)
					throw new ArgumentOutOfRangeException("Invalid value for CcmName",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_NAME]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmNickname at Row Index
		/// <para>MaxLength 60</para>
		/// </summary>
		public String CcmNickname
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_NICKNAME],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value!=null && value.Length>60)
					throw new ArgumentOutOfRangeException("Invalid value for CcmNickname",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_NICKNAME]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmLevel at Row Index
		/// </summary>
		public Int16 CcmLevel
		{
			get
			{
				// Numeric reads go through text. A DBNull level becomes "0" and Convert.ToInt16
				// returns 0, so an unset cell and a stored 0 read the same.
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToInt16(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_LEVEL],typeof(Int16)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// Numeric setters have no bounds check. The Int16 value already matches the column
				// type and is stored directly.
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_LEVEL]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmTel at Row Index
		/// <para>MaxLength 20</para>
		/// </summary>
		public String CcmTel
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_TEL],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value!=null && value.Length>20)
					throw new ArgumentOutOfRangeException("Invalid value for CcmTel",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_TEL]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmSmsservice at Row Index
		/// </summary>
		public Byte CcmSmsservice
		{
			get
			{
				// A DBNull cell gives "0" and so byte 0. A stored byte such as 5 becomes "5" and
				// converts back to 5.
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToByte(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_SMSSERVICE],typeof(Byte)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_SMSSERVICE]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmEmail at Row Index
		/// <para>MaxLength 50</para>
		/// </summary>
		public String CcmEmail
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_EMAIL],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// The email and MSN fields cap at 50 characters, while the telephone and QQ fields
				// cap at 20.
				if (value!=null && value.Length>50)
					throw new ArgumentOutOfRangeException("Invalid value for CcmEmail",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_EMAIL]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmHomepage at Row Index
		/// <para>MaxLength 200</para>
		/// </summary>
		public String CcmHomepage
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_HOMEPAGE],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// A longer limit of 200 applies here and to CcmNativePlace.
				if (value!=null && value.Length>200)
					throw new ArgumentOutOfRangeException("Invalid value for CcmHomepage",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_HOMEPAGE]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmQq at Row Index
		/// <para>MaxLength 20</para>
		/// </summary>
		public String CcmQq
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_QQ],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value!=null && value.Length>20)
					throw new ArgumentOutOfRangeException("Invalid value for CcmQq",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_QQ]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmMsn at Row Index
		/// <para>MaxLength 50</para>
		/// </summary>
		public String CcmMsn
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_MSN],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value!=null && value.Length>50)
					throw new ArgumentOutOfRangeException("Invalid value for CcmMsn",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_MSN]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmMaritStatCd at Row Index
		/// </summary>
		public Int32 CcmMaritStatCd
		{
			get
			{
				// For each Int32 code column, the path is DBNull, then "0", then 0. A stored 3
				// becomes "3" and reads back as 3.
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToInt32(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_MARIT_STAT_CD],typeof(Int32)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_MARIT_STAT_CD]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmStudentCd at Row Index
		/// </summary>
		public Int32 CcmStudentCd
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToInt32(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_STUDENT_CD],typeof(Int32)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_STUDENT_CD]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmHealthCd at Row Index
		/// </summary>
		public Int32 CcmHealthCd
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToInt32(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_HEALTH_CD],typeof(Int32)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_HEALTH_CD]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmDeformity at Row Index
		/// <para>MaxLength 500</para>
		/// </summary>
		public String CcmDeformity
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DEFORMITY],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// CcmDeformity and CcmDefault share the largest limit of 500 characters.
				if (value!=null && value.Length>500)
					throw new ArgumentOutOfRangeException("Invalid value for CcmDeformity",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DEFORMITY]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmInc at Row Index
		/// </summary>
		public Decimal CcmInc
		{
			get
			{
				// A stored 12.50m becomes "12.50" through ToString and then goes back through
				// Convert.ToDecimal. Both steps use the current culture, so the value round-trips
				// while the culture stays the same. DBNull reads as 0.
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToDecimal(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_INC],typeof(Decimal)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_INC]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmHouse at Row Index
		/// </summary>
		public Decimal CcmHouse
		{
			get
			{
				// Same decimal path as CcmInc: an unset cell reads 0.
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToDecimal(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_HOUSE],typeof(Decimal)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_HOUSE]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmFamily at Row Index
		/// </summary>
		public Int32 CcmFamily
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToInt32(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_FAMILY],typeof(Int32)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_FAMILY]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmCreateDt at Row Index
		/// </summary>
		public DateTime CcmCreateDt
		{
			get
			{
				// An unset creation date reads as the fallback text "1900-1-1" parsed by
				// Convert.ToDateTime, giving 1 January 1900, so callers can recognize an unset
				// date by that value. A real stored date goes through its default ToString text,
				// which carries no fraction of a second, so milliseconds are lost on read.
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToDateTime(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CREATE_DT],typeof(DateTime)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CREATE_DT]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmCreateBy at Row Index
		/// <para>MaxLength 18</para>
		/// </summary>
		public String CcmCreateBy
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CREATE_BY],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// The creator and last-maintainer fields cap at 18 characters, the same as the key
				// columns.
				if (value!=null && value.Length>18)
					throw new ArgumentOutOfRangeException("Invalid value for CcmCreateBy",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CREATE_BY]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmLstMaintDt at Row Index
		/// </summary>
		public DateTime CcmLstMaintDt
		{
			get
			{
				// Uses the same text round trip as CcmCreateDt, including the 1900 fallback for an
				// unset cell.
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToDateTime(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_LST_MAINT_DT],typeof(DateTime)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_LST_MAINT_DT]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmLstMaintBy at Row Index
		/// <para>MaxLength 18</para>
		/// </summary>
		public String CcmLstMaintBy
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_LST_MAINT_BY],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value!=null && value.Length>18)
					throw new ArgumentOutOfRangeException("Invalid value for CcmLstMaintBy",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_LST_MAINT_BY]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmRemark at Row Index
		/// <para>MaxLength 100</para>
		/// </summary>
		public String CcmRemark
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_REMARK],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// Remarks cap at 100 characters.
				if (value!=null && value.Length>100)
					throw new ArgumentOutOfRangeException("Invalid value for CcmRemark",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_REMARK]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmDefault at Row Index
		/// <para>MaxLength 500</para>
		/// </summary>
		public String CcmDefault
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DEFAULT],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value!=null && value.Length>500)
					throw new ArgumentOutOfRangeException("Invalid value for CcmDefault",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DEFAULT]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmSexCd at Row Index
		/// </summary>
		public Int16 CcmSexCd
		{
			get
			{
				// Another Int16 column: an unset cell reads 0 through the "int16" fallback.
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToInt16(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_SEX_CD],typeof(Int16)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_SEX_CD]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmNativePlace at Row Index
		/// <para>MaxLength 200</para>
		/// </summary>
		public String CcmNativePlace
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_NATIVE_PLACE],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value!=null && value.Length>200)
					throw new ArgumentOutOfRangeException("Invalid value for CcmNativePlace",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_NATIVE_PLACE]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmOccup at Row Index
		/// <para>MaxLength 20</para>
		/// </summary>
		public String CcmOccup
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_OCCUP],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// Occupation caps at 20 characters.
				if (value!=null && value.Length>20)
					throw new ArgumentOutOfRangeException("Invalid value for CcmOccup",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_OCCUP]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmChieflyFg at Row Index
		/// </summary>
		public Boolean CcmChieflyFg
		{
			get
			{
				// A DBNull cell yields "False" from false.ToString(), which Convert.ToBoolean
				// parses back to false. A stored true becomes "True" and reads as true.
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToBoolean(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CHIEFLY_FG],typeof(Boolean)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_CHIEFLY_FG]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmDob at Row Index
		/// </summary>
		public DateTime CcmDob
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToDateTime(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DOB],typeof(DateTime)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DOB]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmDelFg at Row Index
		/// </summary>
		public Boolean CcmDelFg
		{
			get
			{
				// As with CcmChieflyFg, an unset flag reads as false, so it cannot be told apart
				// from an explicit false through this property.
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToBoolean(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DEL_FG],typeof(Boolean)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_DEL_FG]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmPhoneArea at Row Index
		/// <para>MaxLength 5</para>
		/// </summary>
		public String CcmPhoneArea
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_PHONE_AREA],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// Five characters at most: "02012" passes and "020123" throws.
				if (value!=null && value.Length>5)
					throw new ArgumentOutOfRangeException("Invalid value for CcmPhoneArea",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_PHONE_AREA]=value;
			}
		}

		/// <summary>
		/// Gets or sets the CcmPhoneExt at Row Index
		/// <para>MaxLength 5</para>
		/// </summary>
		public String CcmPhoneExt
		{
			get
			{
				if (_index<CustContactmanTable.Rows.Count
					&& _index>=0)
					return Convert.ToString(this.ObjectToString(Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_PHONE_EXT],typeof(String)));
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// Same five-character limit as CcmPhoneArea.
				if (value!=null && value.Length>5)
					throw new ArgumentOutOfRangeException("Invalid value for CcmPhoneExt",value,value.ToString());
				Tables[CUST_CONTACTMAN_TABLE].Rows[Index][CCM_PHONE_EXT]=value;
			}
		}

		/// <summary>
		/// Gets and sets the Index for this LinkManData
		/// </summary>
		public int Index
		{
			get
			{
				return _index;
			}
			set
			{
				// Any int is accepted, including negatives or values past the last row. The
				// getters catch those, but the setters index the row collection directly.
				_index=value;
			}
		}
		#endregion

		#region protected methods
		/// <summary>
		/// Build local DataTables 
		/// </summary>
		private void BuildDataTables()
		{
			//create table CUST_CONTACTMAN
			DataTable CustContactman = new DataTable(CUST_CONTACTMAN_TABLE);	
			// Column types here must match what the properties convert to; for example, CCM_LEVEL
			// is Int16, so the CcmLevel setter stores its value without conversion. No primary key
			// or MaxLength is set on the table, so the length limits exist only in the property
			// setters and direct row writes bypass them.
			CustContactman.Columns.Add(CCM_KEY,typeof(String));
			CustContactman.Columns.Add(CCM_CUST_KEY,typeof(String));
			CustContactman.Columns.Add(CCM_NAME,typeof(String));
			CustContactman.Columns.Add(CCM_NICKNAME,typeof(String));
			CustContactman.Columns.Add(CCM_LEVEL,typeof(Int16));
			CustContactman.Columns.Add(CCM_TEL,typeof(String));
			CustContactman.Columns.Add(CCM_SMSSERVICE,typeof(Byte));
			CustContactman.Columns.Add(CCM_EMAIL,typeof(String));
			CustContactman.Columns.Add(CCM_HOMEPAGE,typeof(String));
			CustContactman.Columns.Add(CCM_QQ,typeof(String));
			CustContactman.Columns.Add(CCM_MSN,typeof(String));
			CustContactman.Columns.Add(CCM_MARIT_STAT_CD,typeof(Int32));
			CustContactman.Columns.Add(CCM_STUDENT_CD,typeof(Int32));
			CustContactman.Columns.Add(CCM_HEALTH_CD,typeof(Int32));
			CustContactman.Columns.Add(CCM_DEFORMITY,typeof(String));
			CustContactman.Columns.Add(CCM_INC,typeof(Decimal));
			CustContactman.Columns.Add(CCM_HOUSE,typeof(Decimal));
			CustContactman.Columns.Add(CCM_FAMILY,typeof(Int32));
			CustContactman.Columns.Add(CCM_CREATE_DT,typeof(DateTime));
			CustContactman.Columns.Add(CCM_CREATE_BY,typeof(String));
			CustContactman.Columns.Add(CCM_LST_MAINT_DT,typeof(DateTime));
			CustContactman.Columns.Add(CCM_LST_MAINT_BY,typeof(String));
			CustContactman.Columns.Add(CCM_REMARK,typeof(String));
			CustContactman.Columns.Add(CCM_DEFAULT,typeof(String));
			CustContactman.Columns.Add(CCM_SEX_CD,typeof(Int16));
			CustContactman.Columns.Add(CCM_NATIVE_PLACE,typeof(String));
			CustContactman.Columns.Add(CCM_OCCUP,typeof(String));
			CustContactman.Columns.Add(CCM_CHIEFLY_FG,typeof(Boolean));
			CustContactman.Columns.Add(CCM_DOB,typeof(DateTime));
			CustContactman.Columns.Add(CCM_DEL_FG,typeof(Boolean));
			CustContactman.Columns.Add(CCM_PHONE_AREA,typeof(String));
			CustContactman.Columns.Add(CCM_PHONE_EXT,typeof(String));
			//add Table			
			Tables.Add(CustContactman);
		}

		/// <summary>
		/// Add a new DataRow to this DataSet
		/// </summary>
		public void NewRow()
		{
			// The new row has every cell DBNull because no column defaults are defined, so the
			// properties read fallbacks until the cells are set.
			DataRow row = Tables[CUST_CONTACTMAN_TABLE].NewRow();
			// Index is not changed. After NewRow on a table with 2 rows, the caller sets Index to
			// 2 to reach the new row.
			Tables[CUST_CONTACTMAN_TABLE].Rows.Add(row);
		}
		private string ObjectToString(object o,Type t)
		{			
			// DBNull and null both take the fallback path. Any other object is returned as its
			// ToString text.
			if (o is System.DBNull || o==null)
			{
				// Matches on the lower-cased CLR type name. For example, typeof(Int16).Name gives
				// "Int16", then "int16", then "0"; Decimal gives "0", DateTime gives "1900-1-1",
				// and Boolean gives "False". A type with no case falls through to the final
				// return.
				switch(t.Name.ToLower())
				{
					case "string":
						return "";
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
						byte [] b=new byte[1];
						return b.ToString();
					case "datetime":
						return "1900-1-1";
					case "boolean":
						return false.ToString();
				}
			}			
			// For a real value this returns its default ToString text, which the numeric, date and
			// boolean getters parse back into the property type.
			return o.ToString();
		}
		#endregion
	}
}
