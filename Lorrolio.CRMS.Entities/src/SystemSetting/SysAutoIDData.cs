/*
 * A DataSet subclass that holds a single SYS_AUTOID table with six typed columns and exposes the
 * row selected by Index through typed properties. Getters first check Index against the row count
 * and then pass the raw cell through ObjectToString, so a null cell becomes a default text value
 * before it is converted. Setters only check the length of string values. The setters write to
 * Rows[Index] with no range check, so rows must exist (through NewRow or by loading data) before
 * any property is set.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
	/// <summary>
	/// The Class named SYS_AUTOID is automatic serial number for generationSYS_AUTOID
	/// </summary>
	[System.SerializableAttribute()]
	public class SysAutoIDData : System.Data.DataSet
	{		
		/// <summary>
		/// The table name of SYS_AUTOID
		/// </summary>
		public const string SYS_AUTOID_TABLE = "SYS_AUTOID";
		/// <summary>
		/// SYS_AUTOID.SAI_CLASS
		/// fild type : char(1)
		/// </summary>
		public const string SAI_CLASS = "SAI_CLASS";
		/// <summary>
		/// SYS_AUTOID.SAI_PRE
		/// fild type : varchar(6)
		/// </summary>
		public const string SAI_PRE = "SAI_PRE";
		/// <summary>
		/// SYS_AUTOID.SAI_SINCE
		/// fild type : int
		/// </summary>
		public const string SAI_SINCE = "SAI_SINCE";
		/// <summary>
		/// SYS_AUTOID.SAI_LONG
		/// fild type : int(2,0)
		/// </summary>
		public const string SAI_LONG = "SAI_LONG";
		/// <summary>
		/// SYS_AUTOID.SAI_TYPE
		/// fild type : int(2,0)
		/// </summary>
		public const string SAI_TYPE = "SAI_TYPE";
		/// <summary>
		/// SYS_AUTOID.SAI_DEFAULT
		/// fild type : varchar(500)
		/// </summary>
		public const string SAI_DEFAULT = "SAI_DEFAULT";

		/// <summary>
		/// Row cursor shared by every column property; it starts at 0 and is not clamped when set.
		/// </summary>
		private int _index = 0;

		/// <summary>
		/// Default constructor
		/// </summary>
		public SysAutoIDData() 
		{
			// Creates the table and its columns so that a freshly constructed instance can be used
			// with NewRow and the properties straight away.
			BuildDataTables();
		}

		/// <summary>
		/// Does not call BuildDataTables; the base constructor restores the tables from the
		/// serialized data instead.
		/// </summary>
		public SysAutoIDData(SerializationInfo info, StreamingContext context) :	base(info, context){}

		#region Property Definition

		/// <summary>
		/// the table of SysAutoidTable
		/// </summary>
		public DataTable SysAutoidTable
		{
            get
            {
				if (Tables.Count > 0)
				{
				    return Tables[SYS_AUTOID_TABLE];
				}
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
            }
		}

		/// <summary>
		/// SYS_AUTOID.SaiClass
		/// fild type :char(1)
		/// </summary>
		public string SaiClass
		{
			get {
				// A DBNull cell is mapped by ObjectToString to "", so this getter returns an empty
				// string rather than null.
				if(_index < SysAutoidTable.Rows.Count && _index >= 0)
            		return Convert.ToString(ObjectToString(Tables[SYS_AUTOID_TABLE].Rows[Index][SAI_CLASS],typeof(string)));
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				// Null passes this check; a value such as "AB" (length 2) throws. An Index outside
				// the rows is not checked here and fails in the row lookup itself.
				if( value != null  && value.Length > 1)
					throw new ArgumentOutOfRangeException("Invalid value for SaiClass", value, value.ToString());
				Tables[SYS_AUTOID_TABLE].Rows[Index][SAI_CLASS] = value;
			}
		}

		/// <summary>
		/// SYS_AUTOID.SaiPre
		/// fild type :varchar(6)
		/// </summary>
		public string SaiPre
		{
			get {
				if(_index < SysAutoidTable.Rows.Count && _index >= 0)
            		return Convert.ToString(ObjectToString(Tables[SYS_AUTOID_TABLE].Rows[Index][SAI_PRE],typeof(string)));
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 6)
					throw new ArgumentOutOfRangeException("Invalid value for SaiPre", value, value.ToString());
				Tables[SYS_AUTOID_TABLE].Rows[Index][SAI_PRE] = value;
			}
		}

		/// <summary>
		/// SYS_AUTOID.SaiSince
		/// fild type :int
		/// </summary>
		public int SaiSince
		{
			get {
				// typeof(int).Name is "Int32", which ObjectToString lowercases to "int32"; a
				// DBNull cell therefore yields "0", and Convert.ToInt32 returns 0.
				if(_index < SysAutoidTable.Rows.Count && _index >= 0)
            		return Convert.ToInt32(ObjectToString(Tables[SYS_AUTOID_TABLE].Rows[Index][SAI_SINCE],typeof(int)));
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[SYS_AUTOID_TABLE].Rows[Index][SAI_SINCE] = value;
			}
		}

		/// <summary>
		/// SYS_AUTOID.SaiLong
		/// fild type :int(2,0)
		/// </summary>
		public short SaiLong
		{
			get {
				// Int16 lowercases to "int16", so a DBNull cell reads back as 0 here as well.
				if(_index < SysAutoidTable.Rows.Count && _index >= 0)
            		return Convert.ToInt16(ObjectToString(Tables[SYS_AUTOID_TABLE].Rows[Index][SAI_LONG],typeof(Int16)));
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[SYS_AUTOID_TABLE].Rows[Index][SAI_LONG] = value;
			}
		}

		/// <summary>
		/// SYS_AUTOID.SaiType
		/// fild type :int(2,0)
		/// </summary>
		public short SaiType
		{
			get {
				if(_index < SysAutoidTable.Rows.Count && _index >= 0)
            		return Convert.ToInt16(ObjectToString(Tables[SYS_AUTOID_TABLE].Rows[Index][SAI_TYPE],typeof(Int16)));
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[SYS_AUTOID_TABLE].Rows[Index][SAI_TYPE] = value;
			}
		}

		/// <summary>
		/// SYS_AUTOID.SaiDefault
		/// fild type :varchar(500)
		/// </summary>
		public string SaiDefault
		{
			get {
				if(_index < SysAutoidTable.Rows.Count && _index >= 0)
            		return Convert.ToString(ObjectToString(Tables[SYS_AUTOID_TABLE].Rows[Index][SAI_DEFAULT],typeof(string)));
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 500)
					throw new ArgumentOutOfRangeException("Invalid value for SaiDefault", value, value.ToString());
				Tables[SYS_AUTOID_TABLE].Rows[Index][SAI_DEFAULT] = value;
			}
		}

		/// <summary>
		/// if mutil row this.Index is row index
		/// </summary>
		public int Index{
			get{ 
				return _index;
			}
			set{
				_index = value;
			}
		}
		#endregion

		private void BuildDataTables()
		{
			var sysAutoidTable = new DataTable(SYS_AUTOID_TABLE);
			sysAutoidTable.Columns.Add(SAI_CLASS, typeof (string));
			sysAutoidTable.Columns.Add(SAI_PRE, typeof (string));
			sysAutoidTable.Columns.Add(SAI_SINCE, typeof (int));
			// The two short columns match the short properties SaiLong and SaiType, so their
			// setters store the value without any conversion.
			sysAutoidTable.Columns.Add(SAI_LONG, typeof (short));
			sysAutoidTable.Columns.Add(SAI_TYPE, typeof (short));
			sysAutoidTable.Columns.Add(SAI_DEFAULT, typeof (string));
			Tables.Add(sysAutoidTable);
		}

		/// <summary>
		/// Appends a row whose cells are all DBNull and leaves Index unchanged. To fill the new
		/// row, set Index to Rows.Count - 1 first.
		/// </summary>
		public void NewRow()
		{
			var newRow = Tables[SYS_AUTOID_TABLE].NewRow();
			Tables[SYS_AUTOID_TABLE].Rows.Add(newRow);
		}

		/// <summary>
		/// Chooses a substitute string for null or DBNull input by matching the lowercased Name of
		/// t; the getters here pass String, Int32 and Int16, which give "" or "0". Any other input
		/// is returned through o.ToString().
		/// </summary>
		private string ObjectToString(object o,Type t)
		{
			if( o is System.DBNull || o == null)
			{
				switch(t.Name.ToLower())
				{
					case "string":
						return "";
					case "int":
						return "0";
					case "int32":
						return "0";
					case "int16":
						return "0";
					case "byte[]":
						byte [] b = new byte[1];
						return b.ToString();
					case "decemal":
						return "0";
					case "folat":
						return "0";
					case "double":
						return "0";
					case "DateTime":
						return "1900-1-1";
					case "boolean":
						return true.ToString();
					case "short":
						return "0";
				}		
			}
			return o.ToString();
		}
	}
}
