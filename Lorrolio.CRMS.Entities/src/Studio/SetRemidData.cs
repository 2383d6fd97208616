/*
 * Typed DataSet for one reminder settings table, reached through a row cursor set by Index. Unlike
 * the sibling entities, its getters tolerate empty fields. Each getter passes the raw value and
 * the target type through ObjectToString, then parses the result with Convert. A DBNull numeric
 * field therefore reads as 0 and a DBNull URL as an empty string. Setters write directly to the
 * row at Index, and only the URL setter checks its value.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
namespace Lorrolio.CRMS.Entities.Studio
{
	[Serializable]
	public class SetRemidData : DataSet
	{
		#region Constructors

		public SetRemidData() 
		{
			BuildDataTables();
		}

		public SetRemidData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Finds the table by name. The count check only covers a DataSet holding no tables.
		/// </summary>
		public DataTable SetremidTable
		{
			get
			{
				if(Tables.Count > 0) 
				{
					return Tables[SETREMID_TABLE];
				} 
				else 
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
		}
		public int SrId
		{
			get 
			{
				// Trace for a DBNull SR_ID: ObjectToString sees type name int32 and returns "0",
				// and Convert.ToInt32 then gives 0. A stored 42 goes through "42" and comes back
				// as 42.
				if(_index < this.SetremidTable.Rows.Count && _index >= 0)
					return Convert.ToInt32(this.ObjectToString(Tables[SETREMID_TABLE].Rows[Index][SR_ID], typeof(Int32)));
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[SETREMID_TABLE].Rows[Index][SR_ID] = value;
			}
		}

		public short SrType
		{
			get 
			{
				// An Int16 column with a null value maps to "0" and then to the short 0. A stored
				// value is round-tripped through its string form.
				if(_index < this.SetremidTable.Rows.Count && _index >= 0)
					return Convert.ToInt16(this.ObjectToString(Tables[SETREMID_TABLE].Rows[Index][SR_TYPE], typeof(Int16)));
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[SETREMID_TABLE].Rows[Index][SR_TYPE] = value;
			}
		}

		public short SrFg
		{
			get 
			{
				if(_index < this.SetremidTable.Rows.Count && _index >= 0)
					return Convert.ToInt16(this.ObjectToString(Tables[SETREMID_TABLE].Rows[Index][SR_FG], typeof(Int16)));
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[SETREMID_TABLE].Rows[Index][SR_FG] = value;
			}
		}

		public short SrBefDay
		{
			get 
			{
				// This getter follows the same route as the other Int16 fields, so a missing value
				// reads as 0.
				if(_index < this.SetremidTable.Rows.Count && _index >= 0)
					return Convert.ToInt16(this.ObjectToString(Tables[SETREMID_TABLE].Rows[Index][SR_BEF_DAY], typeof(Int16)));
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[SETREMID_TABLE].Rows[Index][SR_BEF_DAY] = value;
			}
		}

		public string SrUrl
		{
			get 
			{
				// For a DBNull URL the type name is string, so the getter returns "" rather than
				// null.
				if(_index < this.SetremidTable.Rows.Count && _index >= 0)
					return Convert.ToString(this.ObjectToString(Tables[SETREMID_TABLE].Rows[Index][SR_URL], typeof(String)));
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				// URLs over 100 characters throw before the row is touched, and null skips the
				// check.
				if ( value != null && value.Length > 100)
					throw new ArgumentOutOfRangeException("Invalid value for SrUrl",value, value.ToString());

				Tables[SETREMID_TABLE].Rows[Index][SR_URL] = value;
			}
		}

		public short SrPeriodcally
		{
			get 
			{
				// This Int16 field also goes through the string route, so a missing value reads as
				// 0.
				if(_index < this.SetremidTable.Rows.Count && _index >= 0)
					return Convert.ToInt16(this.ObjectToString(Tables[SETREMID_TABLE].Rows[Index][SR_PERIODCALLY], typeof(Int16)));
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[SETREMID_TABLE].Rows[Index][SR_PERIODCALLY] = value;
			}
		}

		public int Index
		{
			get
			{
				return _index;
			}
			set
			{
				_index = value;
			}
		}

		#endregion


		#region Methods

		private void BuildDataTables()
		{
			DataTable dtTable = new DataTable(SETREMID_TABLE);
			dtTable.Columns.Add(SR_ID, typeof(Int32));
			dtTable.Columns.Add(SR_TYPE, typeof(Int16));
			dtTable.Columns.Add(SR_FG, typeof(Int16));
			dtTable.Columns.Add(SR_BEF_DAY, typeof(Int16));
			dtTable.Columns.Add(SR_URL, typeof(String));
			dtTable.Columns.Add(SR_PERIODCALLY, typeof(Int16));
			
			Tables.Add(dtTable);
		}

		/// <summary>
		/// Adds a row of DBNull fields without moving Index. Getters on that row return 0 or ""
		/// until values are set.
		/// </summary>
		public void NewRow()
		{
			DataRow row = this.Tables[SETREMID_TABLE].NewRow();
			this.Tables[SETREMID_TABLE].Rows.Add(row);
		}

		/// <summary>
		/// Maps an empty field to a default string chosen by the lowercased type name, then lets
		/// the caller parse it. A non-empty value is returned as its ToString form. Only the int32,
		/// int16 and string cases are reached by this class's getters.
		/// </summary>
		private string ObjectToString(object o,System.Type t)
		{
			if (o is System.DBNull || o == null)
			{
				switch(t.Name.ToLower())
				{
					case "string":
						return "";
					case "int":
					case "int32":
					case "int16":
					case "short":
					case "folat":
					case "decemal":
					case "double":
						return "0";
					case "byte[]":
						byte[] bits = new byte[1];
						return bits.ToString();
					case "DateTime":
						return "1900-1-1";
					case "boolean":
						return true.ToString();
					default:
						break;
				}
			}
			return o.ToString();
		}
		#endregion

		#region Constants

		public const string SETREMID_TABLE = "SETREMID";

		public const string SR_ID = "SR_ID";

		public const string SR_TYPE = "SR_TYPE";

		public const string SR_FG = "SR_FG";

		public const string SR_BEF_DAY = "SR_BEF_DAY";

		public const string SR_URL = "SR_URL";

		public const string SR_PERIODCALLY = "SR_PERIODCALLY";

		#endregion

		/// <summary>
		/// The cursor is shared by all six column properties and starts at row 0.
		/// </summary>
		private int _index =0;

	}
}
