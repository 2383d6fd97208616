/*
 * Holds rows of the SYSSLB table in a DataSet, each with two one-character codes, a short number,
 * a value of up to 255 characters and a memo of up to 500, accessed one row at a time through
 * typed properties. The public constructor builds the table, and NewRow appends an empty row.
 * Index picks the row all properties use; getters verify it against the row count while setters do
 * not. Getters cast cells directly, and string setters check length before writing.
 */
namespace Lorrolio.CRMS.Entities.SystemSetting
{
	using System;
	using System.Data;

	[Serializable()]

	/// <summary>
	/// Strongly Typed DataSet for SYSSLB Table
	/// </summary>
	public class SysslbData : System.Data.DataSet
	{
		public const string SYSSLB_TABLE		= "SYSSLB";
		public const string SY_KING		= "SY_KING";
		public const string SY_NO		= "SY_NO";
		public const string SY_TYPE		= "SY_TYPE";
		public const string SY_VALUE		= "SY_VALUE";
		public const string SY_MEMO		= "SY_MEMO";
	
		/// <summary>
		/// Row cursor shared by all column properties; NewRow leaves it unchanged and nothing
		/// checks it when it is set.
		/// </summary>
		private int _index = 0;
	#region Constructors

		/// <summary> 
		///	Constructor
		/// </summary>
		public SysslbData():base()
		{
			BuildDataTables();
		}
		public SysslbData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info,context)
		{
		}

	#endregion

	#region Properties

		public DataTable SysslbTable
		{
			get
			{
				if(Tables.Count > 0)
				{
					return (Tables[SYSSLB_TABLE]);
				}
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
		}

		/// <summary> 
		/// SyKing property
		/// </summary>
		public string SyKing
		{
			get
			{
				// The string cast throws InvalidCastException when the cell is DBNull, so a string
				// column must be given a string before it is read.
				if (_index < SysslbTable.Rows.Count && _index >= 0)
					return (string) Tables[SYSSLB_TABLE].Rows[Index][SY_KING];
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				// One character at most: "A" is stored, "AB" throws, and null skips the check.
				if (value != null && value.Length > 1)
				throw (new ArgumentOutOfRangeException ("Invalid value for SyKing", value, value.ToString())); 
				Tables[SYSSLB_TABLE].Rows[Index][SY_KING] = value;
			}
		}		

		/// <summary> 
		/// SyNo property
		/// </summary>
		public short SyNo
		{
			get
			{
				// The same holds for short: an unset cell throws here rather than reading as 0.
				if (_index < SysslbTable.Rows.Count && _index >= 0)
					return (short) Tables[SYSSLB_TABLE].Rows[Index][SY_NO];
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set{ Tables[SYSSLB_TABLE].Rows[Index][SY_NO] = value;}
		}		

		/// <summary> 
		/// SyType property
		/// </summary>
		public string SyType
		{
			get
			{
				if (_index < SysslbTable.Rows.Count && _index >= 0)
					return (string) Tables[SYSSLB_TABLE].Rows[Index][SY_TYPE];
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				if (value != null && value.Length > 1)
				throw (new ArgumentOutOfRangeException ("Invalid value for SyType", value, value.ToString())); 
				Tables[SYSSLB_TABLE].Rows[Index][SY_TYPE] = value;
			}
		}		

		/// <summary> 
		/// SyValue property
		/// </summary>
		public string SyValue
		{
			get
			{
				if (_index < SysslbTable.Rows.Count && _index >= 0)
					return (string) Tables[SYSSLB_TABLE].Rows[Index][SY_VALUE];
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				// 255 is the limit here, so a 256-character value throws with the rejected text as
				// the exception's actual value.
				if (value != null && value.Length > 255)
				throw (new ArgumentOutOfRangeException ("Invalid value for SyValue", value, value.ToString())); 
				Tables[SYSSLB_TABLE].Rows[Index][SY_VALUE] = value;
			}
		}		

		/// <summary> 
		/// SyMemo property
		/// </summary>
		public string SyMemo
		{
			get
			{
				if (_index < SysslbTable.Rows.Count && _index >= 0)
					return (string) Tables[SYSSLB_TABLE].Rows[Index][SY_MEMO];
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				// The memo allows up to 500 characters under the same rule.
				if (value != null && value.Length > 500)
				throw (new ArgumentOutOfRangeException ("Invalid value for SyMemo", value, value.ToString())); 
				Tables[SYSSLB_TABLE].Rows[Index][SY_MEMO] = value;
			}
		}		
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
			// Columns get no defaults, so a row from NewRow has DBNull in every cell until each
			// setter is called.
			DataTable MyDataTable;
			
			// ----- Create SysslbDataTable.
			MyDataTable = new DataTable(SYSSLB_TABLE);
			MyDataTable.Columns.Add(SY_KING, typeof(string));
			MyDataTable.Columns.Add(SY_NO, typeof(short));
			MyDataTable.Columns.Add(SY_TYPE, typeof(string));
			MyDataTable.Columns.Add(SY_VALUE, typeof(string));
			MyDataTable.Columns.Add(SY_MEMO, typeof(string));

			Tables.Add(MyDataTable);
		}
		
		public void NewRow()
		{
			DataRow dr = Tables[SYSSLB_TABLE].NewRow();
			Tables[SYSSLB_TABLE].Rows.Add(dr);
		}
	#endregion
	}
}
