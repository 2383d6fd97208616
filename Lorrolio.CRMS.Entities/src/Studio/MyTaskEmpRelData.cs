/*
 * Holds task-to-employee links in a DataSet with one MY_TASK_EMP_REL table of two integer keys and
 * an employee number, read and written one row at a time through properties. The public
 * constructor builds the table, NewRow appends an empty row, and Index selects the row every
 * property uses. Getters check Index against the row count, while setters do not. Getters cast the
 * stored cell directly, so no defaults stand in for empty cells.
 */
namespace Lorrolio.CRMS.Entities.Studio
{
	using System;
	using System.Data;

	[Serializable()]

	/// <summary>
	/// Strongly Typed DataSet for MY_TASK_EMP_REL Table
	/// </summary>
	public class MyTaskEmpRelData : System.Data.DataSet
	{
		public const string MY_TASK_EMP_REL_TABLE		= "MY_TASK_EMP_REL";
		public const string MTER_KEY		= "MTER_KEY";
		public const string MTER_MT_KEY		= "MTER_MT_KEY";
		public const string MTER_EMP_NO		= "MTER_EMP_NO";
	
		private int _index = 0;
	#region Constructors

		/// <summary> 
		///	Constructor
		/// </summary>
		public MyTaskEmpRelData():base()
		{
			BuildDataTables();
		}
		public MyTaskEmpRelData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info,context)
		{
		}

	#endregion

	#region Properties

		public DataTable MyTaskEmpRelTable
		{
			get
			{
				if(Tables.Count > 0)
				{
					return (Tables[MY_TASK_EMP_REL_TABLE]);
				}
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
		}

		/// <summary> 
		/// MterKey property
		/// </summary>
		public int MterKey
		{
			get
			{
				// The direct cast needs an int in the cell; on a row from NewRow whose key was
				// never set, the cell is DBNull and the cast throws InvalidCastException.
				if (_index < MyTaskEmpRelTable.Rows.Count && _index >= 0)
					return (int) Tables[MY_TASK_EMP_REL_TABLE].Rows[Index][MTER_KEY];
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set{ Tables[MY_TASK_EMP_REL_TABLE].Rows[Index][MTER_KEY] = value;}
		}		

		/// <summary> 
		/// MterMtKey property
		/// </summary>
		public int MterMtKey
		{
			get
			{
				if (_index < MyTaskEmpRelTable.Rows.Count && _index >= 0)
					return (int) Tables[MY_TASK_EMP_REL_TABLE].Rows[Index][MTER_MT_KEY];
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set{ Tables[MY_TASK_EMP_REL_TABLE].Rows[Index][MTER_MT_KEY] = value;}
		}		

		/// <summary> 
		/// MterEmpNo property
		/// </summary>
		public string MterEmpNo
		{
			get
			{
				// The as cast turns a DBNull cell into null instead of throwing, so an unset
				// employee number reads as null.
				if (_index < MyTaskEmpRelTable.Rows.Count && _index >= 0)
					return Tables[MY_TASK_EMP_REL_TABLE].Rows[Index][MTER_EMP_NO] as string;
				else
				{
					throw (new ArgumentOutOfRangeException("Index"));
				}
			}
			set
			{
				// Null passes; up to 18 characters are stored, and a longer value throws before
				// the row is touched.
				if (value != null && value.Length > 18)
				throw (new ArgumentOutOfRangeException ("Invalid value for MterEmpNo", value, value.ToString())); 
				Tables[MY_TASK_EMP_REL_TABLE].Rows[Index][MTER_EMP_NO] = value;
			}
		}		
		/// <summary>
		/// Shared row cursor with no bounds check on set; NewRow leaves it where it was.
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
			DataTable MyDataTable;
			
			// ----- Create MyTaskEmpRelDataTable.
			MyDataTable = new DataTable(MY_TASK_EMP_REL_TABLE);
			MyDataTable.Columns.Add(MTER_KEY, typeof(int));
			MyDataTable.Columns.Add(MTER_MT_KEY, typeof(int));
			MyDataTable.Columns.Add(MTER_EMP_NO, typeof(string));

			Tables.Add(MyDataTable);
		}
		
		public void NewRow()
		{
			DataRow dr = Tables[MY_TASK_EMP_REL_TABLE].NewRow();
			Tables[MY_TASK_EMP_REL_TABLE].Rows.Add(dr);
		}
	#endregion
	}
}
