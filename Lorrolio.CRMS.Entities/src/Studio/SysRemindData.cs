/*
 * Stores reminder rows in a single-table DataSet and exposes the row chosen by Index through typed
 * properties. Each getter first passes the cell through ObjectToString, which turns DBNull or null
 * into default text, and then converts that text with Convert. As a result, empty cells read as an
 * empty string, 0, 1900-01-01 or false instead of throwing. Setters write straight into the row,
 * checking string lengths first.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.Studio
{
	/// <summary>
	/// Represents a strong DataSet.
	/// </summary>
	[Serializable]
	public class SysRemindData : DataSet
	{
		/// <summary>
		/// Represents the strong named DataTable class.
		/// </summary>
		public const string SYS_REMIND_TABLE = "SYS_REMIND";
		public const string RMD_NO = "RMD_NO";
		public const string RMD_TYPE = "RMD_TYPE";
		public const string RMD_START_DT = "RMD_START_DT";
		public const string RMD_TRUE_DT = "RMD_TRUE_DT";
		public const string RMD_EMP_ID = "RMD_EMP_ID";
		public const string RMD_RECEIVED_FG = "RMD_RECEIVED_FG";
		public const string RMD_KEY = "RMD_KEY";
		public const string RMD_TEXT = "RMD_TEXT";
		public const string RMD_CUSK_KEY = "RMD_CUSK_KEY";
		/// <summary>
		/// Row cursor read by every property; NewRow does not change it.
		/// </summary>
		private int _index=0;
		public SysRemindData()
		{
			BuildDataTables();
		}

		// Serialization Constructor
		public SysRemindData(SerializationInfo info, StreamingContext context) : base(info, context)
		{}
		/// <summary>
		/// Throws only when the DataSet holds no tables.
		/// </summary>
		public DataTable SysRemindTable { get { 
												if (Tables.Count>0) 
												{return Tables[SYS_REMIND_TABLE];} 	
												     else {throw new ArgumentOutOfRangeException("Index");}
											}
		 }
		public string RmdNo
		{
			get
			{ 
				// For a string column the round trip returns the stored text, or an empty string
				// when the cell is DBNull.
				if (_index<SysRemindTable.Rows.Count && _index >= 0)
				return Convert.ToString(ObjectToString(Tables[SYS_REMIND_TABLE].Rows[Index][RMD_NO],typeof(string)));
				else
				{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				// Null passes the check; a 19-character number is rejected.
				if(value!=null && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for RmdNo", value, value.ToString());
				Tables[SYS_REMIND_TABLE].Rows[Index][RMD_NO] = value;
			}
		}
		public int RmdType
		{
			get
			{
				
				// typeof(int) has the type name Int32, which matches the "int32" case, so an empty
				// cell reads as 0.
				if (_index<SysRemindTable.Rows.Count && _index >= 0)
				return Convert.ToInt32(ObjectToString(Tables[SYS_REMIND_TABLE].Rows[Index][RMD_TYPE],typeof(int)));
				else
				{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				Tables[SYS_REMIND_TABLE].Rows[Index][RMD_TYPE] = value;
			}
		}
		public DateTime RmdStartDt
		{
			get
			{
				
				
				// An empty cell becomes the text 1900-1-1, which Convert.ToDateTime parses to
				// January 1, 1900; a stored date is formatted as text and parsed back.
				if (_index<SysRemindTable.Rows.Count && _index >= 0)
				return Convert.ToDateTime(ObjectToString(Tables[SYS_REMIND_TABLE].Rows[Index][RMD_START_DT],typeof(DateTime)));
				else
				{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				// Setters store the raw value and the default substitution happens only on
				// reading, so the cell itself stays DBNull until assigned.
				Tables[SYS_REMIND_TABLE].Rows[Index][RMD_START_DT] = value;
			}
		}
		public DateTime RmdTrueDt
		{
			get
			{
				
				
				if (_index<SysRemindTable.Rows.Count && _index >= 0)
				return Convert.ToDateTime(ObjectToString(Tables[SYS_REMIND_TABLE].Rows[Index][RMD_TRUE_DT],typeof(DateTime)));
				else
				{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				Tables[SYS_REMIND_TABLE].Rows[Index][RMD_TRUE_DT] = value;
			}
		}
		public string RmdEmpId
		{
			get
			{ 
				if (_index<SysRemindTable.Rows.Count && _index >= 0)
				return Convert.ToString(ObjectToString(Tables[SYS_REMIND_TABLE].Rows[Index][RMD_EMP_ID],typeof(string)));
				else
				{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				if(value!=null && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for RmdEmpId", value, value.ToString());
				Tables[SYS_REMIND_TABLE].Rows[Index][RMD_EMP_ID] = value;
			}
		}
		public bool RmdReceivedFg
		{
			get
			{
				
				
				
				// A DBNull value yields "False", so a missing flag reads as false.
				if (_index<SysRemindTable.Rows.Count && _index >= 0)
				return Convert.ToBoolean(ObjectToString(Tables[SYS_REMIND_TABLE].Rows[Index][RMD_RECEIVED_FG],typeof(bool)));
				else
				{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				Tables[SYS_REMIND_TABLE].Rows[Index][RMD_RECEIVED_FG] = value;
			}
		}
		public string RmdKey
		{
			get
			{ 
				if (_index<SysRemindTable.Rows.Count && _index >= 0)
				return Convert.ToString(ObjectToString(Tables[SYS_REMIND_TABLE].Rows[Index][RMD_KEY],typeof(string)));
				else
				{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				if(value!=null && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for RmdKey", value, value.ToString());
				Tables[SYS_REMIND_TABLE].Rows[Index][RMD_KEY] = value;
			}
		}
		public string RmdText
		{
			get
			{ 
				if (_index<SysRemindTable.Rows.Count && _index >= 0)
				return Convert.ToString(ObjectToString(Tables[SYS_REMIND_TABLE].Rows[Index][RMD_TEXT],typeof(string)));
				else
				{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				// Reminder text allows up to 100 characters, while keys and ids are capped at 18.
				if(value!=null && value.Length > 100)
					throw new ArgumentOutOfRangeException("Invalid value for RmdText", value, value.ToString());
				Tables[SYS_REMIND_TABLE].Rows[Index][RMD_TEXT] = value;
			}
		}
		public string RmdCuskKey
		{
			get
			{ 
				if (_index<SysRemindTable.Rows.Count && _index >= 0)
				return Convert.ToString(ObjectToString(Tables[SYS_REMIND_TABLE].Rows[Index][RMD_CUSK_KEY],typeof(string)));
				else
				{throw new ArgumentOutOfRangeException("Index");}
			}
			set
			{
				if(value!=null && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for RmdCuskKey", value, value.ToString());
				Tables[SYS_REMIND_TABLE].Rows[Index][RMD_CUSK_KEY] = value;
			}
		}
		/// <summary>
		/// No range check on assignment; the getters report an invalid Index.
		/// </summary>
		public int Index {get { return _index;}set{_index = value;}}
		private void BuildDataTables()
		{
			// SYS_REMIND
			DataTable tableSYS_REMIND = new DataTable(SYS_REMIND_TABLE);
			tableSYS_REMIND.Columns.Add(RMD_NO, typeof(string));
			tableSYS_REMIND.Columns.Add(RMD_TYPE, typeof(int));
			tableSYS_REMIND.Columns.Add(RMD_START_DT, typeof(DateTime));
			tableSYS_REMIND.Columns.Add(RMD_TRUE_DT, typeof(DateTime));
			tableSYS_REMIND.Columns.Add(RMD_EMP_ID, typeof(string));
			tableSYS_REMIND.Columns.Add(RMD_RECEIVED_FG, typeof(bool));
			tableSYS_REMIND.Columns.Add(RMD_KEY, typeof(string));
			tableSYS_REMIND.Columns.Add(RMD_TEXT, typeof(string));
			tableSYS_REMIND.Columns.Add(RMD_CUSK_KEY, typeof(string));
			Tables.Add(tableSYS_REMIND);
		}
		/// <summary>
		/// Appends a row whose cells are all DBNull, which every getter here reads as a default
		/// value rather than failing.
		/// </summary>
		public void NewRow(){
			DataRow newRow = Tables[SYS_REMIND_TABLE].NewRow();
			Tables[SYS_REMIND_TABLE].Rows.Add(newRow);
		}
		//数据库中取出的DBNull转换为String，以免造成异常。对一些简单的类型，值都设为默认值
		private string ObjectToString(object o ,Type t )
		{
			// Non-null values fall through to o.ToString(); missing values take a default chosen
			// by the lower-cased Type.Name of t.
			if(o  is System.DBNull || o==null)
			{
				// Type names come from Type.Name, so typeof(string) gives "string", typeof(int)
				// "int32", typeof(DateTime) "datetime" and typeof(bool) "boolean"; these are the
				// cases the getters in this class reach.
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
						byte[] a=new byte[1];
						return a.ToString();
					case "datetime":
						return "1900-1-1";
					case "boolean":
						return false.ToString(); 
							
				}
			}
			return o.ToString();
		}
	}
}
