using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.CustomerData 
{	
	/// <summary>
	/// The Class named HOBBY_DEF hobby defination table
	/// </summary>
	[System.SerializableAttribute()]
	public class HobbyDefData : System.Data.DataSet
	{		
		/// <summary>
		/// The table name of HOBBY_DEF
		/// </summary>
		public const string HOBBY_DEF_TABLE = "HOBBY_DEF";
		/// <summary>
		/// HOBBY_DEF.HBY_NO Hobby key
		/// fild type : int(4,0)
		/// </summary>
		public const string HBY_NO = "HBY_NO";
		/// <summary>
		/// HOBBY_DEF.HBY_PARENT_NO parent key
		/// fild type : int(4,0)
		/// </summary>
		public const string HBY_PARENT_NO = "HBY_PARENT_NO";
		/// <summary>
		/// HOBBY_DEF.HBY_TEXT hobby description
		/// fild type : varchar(50)
		/// </summary>
		public const string HBY_TEXT = "HBY_TEXT";
		/// <summary>
		/// HOBBY_DEF.HBY_FIX_FG Is system fix data
		/// fild type : bit(1,0)
		/// </summary>
		public const string HBY_FIX_FG = "HBY_FIX_FG";

		/// <summary>
		/// Row position shared by all field properties; it is not range-checked when set.
		/// </summary>
		private int _index = 0;

		/// <summary>
		/// Default constructor
		/// </summary>
		public HobbyDefData() 
		{
			BuildDataTables();
		}

        /// <summary>
        /// Deserialization constructor: tables come from the stream, not from BuildDataTables.
        /// </summary>
        public HobbyDefData(SerializationInfo info, StreamingContext context): base(info, context){}

		#region Property Definition

		/// <summary>
		/// the table of HobbyDefTable
		/// </summary>
		public DataTable HobbyDefTable
		{
            get
            {
				if (Tables.Count > 0)
				{
				    return Tables[HOBBY_DEF_TABLE];
				}
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
            }
		}

		/// <summary>
		/// HOBBY_DEF.HbyNo
		/// fild type :int(4,0)
		/// </summary>
		public int HbyNo
		{
			get {
				if(_index < HobbyDefTable.Rows.Count && _index >= 0)
            		return Convert.ToInt32(ObjectToString(Tables[HOBBY_DEF_TABLE].Rows[Index][HBY_NO],typeof(int)));
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[HOBBY_DEF_TABLE].Rows[Index][HBY_NO] = value;
			}
		}

		/// <summary>
		/// HOBBY_DEF.HbyParentNo
		/// fild type :int(4,0)
		/// </summary>
		public int HbyParentNo
		{
			get {
				if(_index < HobbyDefTable.Rows.Count && _index >= 0)
            		return Convert.ToInt32(ObjectToString(Tables[HOBBY_DEF_TABLE].Rows[Index][HBY_PARENT_NO],typeof(int)));
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[HOBBY_DEF_TABLE].Rows[Index][HBY_PARENT_NO] = value;
			}
		}

		/// <summary>
		/// HOBBY_DEF.HbyText
		/// fild type :varchar(50)
		/// </summary>
		public string HbyText
		{
			get {
				if(_index < HobbyDefTable.Rows.Count && _index >= 0)
            		return Convert.ToString(ObjectToString(Tables[HOBBY_DEF_TABLE].Rows[Index][HBY_TEXT],typeof(string)));
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 50)
					throw new ArgumentOutOfRangeException("Invalid value for HbyText", value, value.ToString());
				Tables[HOBBY_DEF_TABLE].Rows[Index][HBY_TEXT] = value;
			}
		}

		/// <summary>
		/// HOBBY_DEF.HbyFixFg
		/// fild type :bit(1,0)
		/// </summary>
		public bool HbyFixFg
		{
			get {
				if(_index < HobbyDefTable.Rows.Count && _index >= 0)
            		return Convert.ToBoolean(ObjectToString(Tables[HOBBY_DEF_TABLE].Rows[Index][HBY_FIX_FG],typeof(bool)));
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[HOBBY_DEF_TABLE].Rows[Index][HBY_FIX_FG] = value;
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

		/// <summary>
		/// Column types here must match the conversions in the getters.
		/// </summary>
		private void BuildDataTables()
		{
			var hobbyDefTable = new DataTable(HOBBY_DEF_TABLE);
			hobbyDefTable.Columns.Add(HBY_NO, typeof (int));
			hobbyDefTable.Columns.Add(HBY_PARENT_NO, typeof (int));
			hobbyDefTable.Columns.Add(HBY_TEXT, typeof (string));
			hobbyDefTable.Columns.Add(HBY_FIX_FG, typeof (bool));
			Tables.Add(hobbyDefTable);
		}

		/// <summary>
		/// Appends an empty row without moving Index.
		/// </summary>
		public void NewRow()
		{
			var newRow = Tables[HOBBY_DEF_TABLE].NewRow();
			Tables[HOBBY_DEF_TABLE].Rows.Add(newRow);
		}

		private string ObjectToString(object o, Type t)
		{
			// Null and DBNull cells become a text default picked by the lowercased Type.Name;
			// numeric types use "-99999" so an unset number cannot be mistaken for 0.
			if( o is System.DBNull || o == null)
			{
				// Type.Name gives "Int32", "String" or "Boolean", which lower to the int32, string
				// and boolean cases.
				switch(t.Name.ToLower())
				{
					case "string":
						return "";
					case "int":
						return "-99999";
					case "int32":
						return "-99999";
					case "int16":
						return "-99999";
					case "byte[]":
						byte [] b = new byte[1];
						return b.ToString();
					case "decemal":
						return "-99999";
					case "folat":
						return "-99999";
					case "double":
						return "-99999";
					case "DateTime":
						return "1900-1-1";
					case "boolean":
						return true.ToString();
					case "short":
						return "-99999";
				}		
			}
			// Non-null values are passed as text; for example true becomes "True", which
			// Convert.ToBoolean reads back as true.
			return o.ToString();
		}
	}
}
