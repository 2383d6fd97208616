/*
 * Typed DataSet for one department table, reached through a row cursor. Index selects the row that
 * the seven column properties read and write. NewRow appends a blank row, and callers set Index to
 * it before assigning fields. Getters check Index against the row count and cast the stored object
 * directly. Because of that cast, any DBNull field throws InvalidCastException. String setters
 * enforce per-column length limits. No primary key is defined, so DEPT_NO is not checked for
 * uniqueness.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
namespace Lorrolio.CRMS.Entities.SystemSetting
{
	[Serializable]
	public class DepartmentData : DataSet
	{
		#region Constructors

		public DepartmentData() 
		{
			BuildDataTables();
		}

		public DepartmentData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Looks the table up by name. The count check only catches a DataSet that has no tables.
		/// </summary>
		public DataTable DepartmentTable
		{
			get
			{
				if(Tables.Count > 0) 
				{
					return Tables[DEPARTMENT_TABLE];
				} 
				else 
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
		}
		#endregion

		#region Properties


		public string DeptNo
		{
			get 
			{
				// With three rows, Index 0 to 2 pass and 3 throws ArgumentOutOfRangeException. A
				// DBNull department number then fails the string cast.
				if(_index < this.DepartmentTable.Rows.Count && _index >= 0)
					return (string)Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_NO];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				// Department numbers may be up to 18 characters. A null value skips this check.
				if ( value != null && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for DeptNo",value, value.ToString());

				// Setters rely on the row collection to reject a bad Index, which throws
				// IndexOutOfRangeException rather than the getters' exception.
				Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_NO] = value;
			}
		}

		public string DeptName
		{
			get 
			{
				if(_index < this.DepartmentTable.Rows.Count && _index >= 0)
					return (string)Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_NAME];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				// Names are capped at 50 characters, so a 51-character name throws before the
				// write.
				if ( value != null && value.Length > 50)
					throw new ArgumentOutOfRangeException("Invalid value for DeptName",value, value.ToString());

				Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_NAME] = value;
			}
		}

		public string DeptDesc
		{
			get 
			{
				if(_index < this.DepartmentTable.Rows.Count && _index >= 0)
					return (string)Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_DESC];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				// Descriptions allow up to 500 characters.
				if ( value != null && value.Length > 500)
					throw new ArgumentOutOfRangeException("Invalid value for DeptDesc",value, value.ToString());

				Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_DESC] = value;
			}
		}

		public string DeptCreateBy
		{
			get 
			{
				if(_index < this.DepartmentTable.Rows.Count && _index >= 0)
					return (string)Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_CREATE_BY];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				// The creator ID follows the 18-character limit shared by all user ID columns in
				// this table.
				if ( value != null && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for DeptCreateBy",value, value.ToString());

				Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_CREATE_BY] = value;
			}
		}

		public DateTime DeptCreateDt
		{
			get 
			{
				// An unset creation date is DBNull, so this cast throws rather than returning a
				// default date.
				if(_index < this.DepartmentTable.Rows.Count && _index >= 0)
					return (DateTime)Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_CREATE_DT];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_CREATE_DT] = value;
			}
		}

		public string DeptLstMaintBy
		{
			get 
			{
				if(_index < this.DepartmentTable.Rows.Count && _index >= 0)
					return (string)Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_LST_MAINT_BY];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				// The maintainer ID is capped at 18 characters like the creator ID.
				if ( value != null && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for DeptLstMaintBy",value, value.ToString());

				Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_LST_MAINT_BY] = value;
			}
		}

		public DateTime DeptLstMaintDt
		{
			get 
			{
				// This getter throws on DBNull just as the creation date does, so both date fields
				// must be assigned before they are read.
				if(_index < this.DepartmentTable.Rows.Count && _index >= 0)
					return (DateTime)Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_LST_MAINT_DT];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[DEPARTMENT_TABLE].Rows[Index][DEPT_LST_MAINT_DT] = value;
			}
		}

		/// <summary>
		/// The setter accepts any integer. Range is only enforced when a getter runs.
		/// </summary>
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

		/// <summary>
		/// Every column is a string apart from the two dates. Nothing here enforces non-null values
		/// or uniqueness.
		/// </summary>
		private void BuildDataTables()
		{
			DataTable dtTable = new DataTable(DEPARTMENT_TABLE);
			dtTable.Columns.Add(DEPT_NO, typeof(String));
			dtTable.Columns.Add(DEPT_NAME, typeof(String));
			dtTable.Columns.Add(DEPT_DESC, typeof(String));
			dtTable.Columns.Add(DEPT_CREATE_BY, typeof(String));
			dtTable.Columns.Add(DEPT_CREATE_DT, typeof(DateTime));
			dtTable.Columns.Add(DEPT_LST_MAINT_BY, typeof(String));
			dtTable.Columns.Add(DEPT_LST_MAINT_DT, typeof(DateTime));
			
			Tables.Add(dtTable);
		}

		/// <summary>
		/// The new row starts with every field DBNull, so set Index to Rows.Count - 1 and fill
		/// fields before reading them.
		/// </summary>
		public void NewRow()
		{
			DataRow row = this.Tables[DEPARTMENT_TABLE].NewRow();
			this.Tables[DEPARTMENT_TABLE].Rows.Add(row);
		}
		#endregion

		#region Constants

		public const string DEPARTMENT_TABLE = "DEPARTMENT";

		public const string DEPT_NO = "DEPT_NO";

		public const string DEPT_NAME = "DEPT_NAME";

		public const string DEPT_DESC = "DEPT_DESC";

		public const string DEPT_CREATE_BY = "DEPT_CREATE_BY";

		public const string DEPT_CREATE_DT = "DEPT_CREATE_DT";

		public const string DEPT_LST_MAINT_BY = "DEPT_LST_MAINT_BY";

		public const string DEPT_LST_MAINT_DT = "DEPT_LST_MAINT_DT";

		#endregion

		/// <summary>
		/// The cursor is shared by all department column properties and starts at the first row.
		/// </summary>
		private int _index =0;

	}
}
