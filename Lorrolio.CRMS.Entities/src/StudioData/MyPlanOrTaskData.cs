/*
 * Holds plan or task rows in a single-table DataSet whose columns use mixed-case names, exposing
 * the row at Index through typed properties. Getters cast the cell directly, with no range check
 * or DBNull handling. String setters enforce length limits before writing, and NewRow appends
 * blank rows without moving Index.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.StudioData
{
	/// <summary>
	/// Represents a strong DataSet.
	/// </summary>
	[Serializable]
	public class MyPlanOrTaskData : DataSet
	{
		/// <summary>
		/// Represents the strong named DataTable class.
		/// </summary>
		public const string MYPLANORTASK_TABLE = "MyPlanOrTask";
		public const string PLAN_ID = "Plan_ID";
		public const string PLAN_BEGINDATE = "Plan_BeginDate";
		public const string PLAN_ENDDATE = "Plan_EndDate";
		public const string PLAN_THEME = "Plan_Theme";
		public const string PLAN_USER_ID = "Plan_USER_ID";
		public const string PLAN_PRI = "Plan_PRI";
		public const string PLAN_CONTENTS = "Plan_Contents";
		public const string PLAN_TYPE = "Plan_Type";
		public const string PLAN_ASSGINEMP = "Plan_AssginEmp";
		public const string PLAN_COMPLETED_STATUS = "Plan_Completed_Status";
		public const string PLAN_MEMO = "Plan_Memo";
		public const string CUST_KEY = "CUST_KEY";
		/// <summary>
		/// Cursor shared by all properties; it starts at 0.
		/// </summary>
		private int _index = 0;
		public MyPlanOrTaskData()
		{
            BuildDataTables();
		}

		// Serialization Constructor
		public MyPlanOrTaskData(SerializationInfo info, StreamingContext context) : base(info, context)
		{}
		public int PlanId
		{
			// With no range check, an Index outside the rows fails inside the row collection
			// indexer rather than with ArgumentOutOfRangeException.
			get { return (int) Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_ID]; }
			set { Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_ID] = value; }
		}
		public DateTime PlanBegindate
		{
			// A row fresh from NewRow holds DBNull, so this unboxing throws InvalidCastException
			// until a date is assigned.
			get { return (DateTime) Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_BEGINDATE]; }
			set { Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_BEGINDATE] = value; }
		}
		public DateTime PlanEnddate
		{
			get { return (DateTime) Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_ENDDATE]; }
			set { Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_ENDDATE] = value; }
		}
		public string PlanTheme
		{
			get { return (string) Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_THEME]; }
			set { 
					// Theme and assigned-employee text share a 50-character limit; null skips the
					// check.
					if(value!=null && value.Length > 50)
						throw new ArgumentOutOfRangeException("Invalid value for PlanTheme", value, value.ToString());
					Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_THEME] = value;
				 }
		}
		public string PlanUserId
		{
			get { return (string) Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_USER_ID]; }
			set {
					// User id allows at most 15 characters, so a 16-character id throws before the
					// row changes.
					if(value!=null && value.Length > 15)
						throw new ArgumentOutOfRangeException("Invalid value for PlanUserId", value, value.ToString());
					Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_USER_ID] = value;
				}
		}
		/// <summary>
		/// Priority, type and completion status are int columns and need int values for the
		/// unboxing to work.
		/// </summary>
		public int PlanPri
		{
			get { return (int) Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_PRI]; }
			set{Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_PRI] = value;}
		}
		public string PlanContents
		{
			get { return (string) Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_CONTENTS]; }
			set {
					// Contents may reach 500 characters and the memo 250.
					if(value!=null && value.Length > 500)
						throw new ArgumentOutOfRangeException("Invalid value for PlanContents", value, value.ToString());
					Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_CONTENTS] = value;
				}
		}
		public int PlanType
		{
			get { return (int) Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_TYPE]; }
			set{Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_TYPE] = value;}
		}
		public string PlanAssginemp
		{
			get { return (string) Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_ASSGINEMP]; }
			set {
					if(value!=null && value.Length > 50)
						throw new ArgumentOutOfRangeException("Invalid value for PlanAssginemp", value, value.ToString());
					Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_ASSGINEMP] = value;
				}
		}
		public int PlanCompletedStatus
		{
			get { return (int) Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_COMPLETED_STATUS]; }
			set{Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_COMPLETED_STATUS] = value;}
		}
		public string PlanMemo
		{
			get { return (string) Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_MEMO]; }
			set {
					if(value!=null && value.Length > 250)
						throw new ArgumentOutOfRangeException("Invalid value for PlanMemo", value, value.ToString());
					Tables[MYPLANORTASK_TABLE].Rows[Index][PLAN_MEMO] = value;
				}
		}
		public int CustKey
		{
			// Customer key is an int column here, so the cast requires an Int32 cell.
			get { return (int) Tables[MYPLANORTASK_TABLE].Rows[Index][CUST_KEY]; }
			set{Tables[MYPLANORTASK_TABLE].Rows[Index][CUST_KEY] = value;}
		}
		/// <summary>
		/// Setting Index checks nothing; the next property access reveals a bad value.
		/// </summary>
		public int Index {get { return _index;}set{_index = value;}}
		/// <summary>
		/// The column order and types declared here are the ones every property casts against; no
		/// primary key is set.
		/// </summary>
		private void BuildDataTables()
		{
			// MyPlanOrTask				
			DataTable tableMyPlanOrTask = new DataTable(MYPLANORTASK_TABLE);
			tableMyPlanOrTask.Columns.Add(PLAN_ID, typeof(int));
			tableMyPlanOrTask.Columns.Add(PLAN_BEGINDATE, typeof(DateTime));
			tableMyPlanOrTask.Columns.Add(PLAN_ENDDATE, typeof(DateTime));
			tableMyPlanOrTask.Columns.Add(PLAN_THEME, typeof(string));
			tableMyPlanOrTask.Columns.Add(PLAN_USER_ID, typeof(string));
			tableMyPlanOrTask.Columns.Add(PLAN_PRI, typeof(int));
			tableMyPlanOrTask.Columns.Add(PLAN_CONTENTS, typeof(string));
			tableMyPlanOrTask.Columns.Add(PLAN_TYPE, typeof(int));
			tableMyPlanOrTask.Columns.Add(PLAN_ASSGINEMP, typeof(string));
			tableMyPlanOrTask.Columns.Add(PLAN_COMPLETED_STATUS, typeof(int));
			tableMyPlanOrTask.Columns.Add(PLAN_MEMO, typeof(string));
			tableMyPlanOrTask.Columns.Add(CUST_KEY, typeof(int));
			Tables.Add(tableMyPlanOrTask);
		}
		/// <summary>
		/// Example: on an empty table the first call adds row 0, which Index already points to; a
		/// second call adds row 1, and Index must be set to 1 to fill it.
		/// </summary>
		public void NewRow(){
			DataRow newRow = Tables[MYPLANORTASK_TABLE].NewRow();
			Tables[MYPLANORTASK_TABLE].Rows.Add(newRow);
		}
	}
}
