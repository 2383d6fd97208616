/*
 * Holds employee records in a DataSet with one EMPLOYEE table of 16 typed columns, created by the
 * parameterless constructor. NewRow appends a blank row, the shared Index cursor selects a row,
 * and the typed properties read and write that row's columns by name. Getters check Index against
 * the row count before reading. Setters write through with neither an index check nor a length
 * check. After deserialization the table comes from the serialized data rather than from
 * BuildDataTables.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Lorrolio.CRMS.Entities.SystemSetting {
	[Serializable()]
	public class EmployeeData: DataSet {
		/// <summary>
		/// The table is created and looked up under this one name, so data must carry EMPLOYEE as
		/// its table name for the properties to find it.
		/// </summary>
		public const string EMPLOYEE_TABLE = "EMPLOYEE";
		public const string EMP_EMP_NO = "EMP_EMP_NO";
		public const string EMP_DEPT_NO = "EMP_DEPT_NO";
		/// <summary>
		/// The constant's name and value differ: EMP_JOB_NO holds the column name EMP_JOB_CD. The
		/// table column is therefore EMP_JOB_CD, while code refers to it as EMP_JOB_NO.
		/// </summary>
		public const string EMP_JOB_NO = "EMP_JOB_CD";
        public const string EMP_NAME = "EMP_NAME";
		public const string EMP_ADDR = "EMP_ADDR";
		public const string EMP_PHONE_NO = "EMP_PHONE_NO";
        public const string EMP_PHONE_SMSSERVICE = "EMP_PHONE_SMSSERVICE";
		public const string EMP_EMAIL = "EMP_EMAIL";
		public const string EMP_STATUS_CD = "EMP_STATUS_CD";
		public const string EMP_CREATE_BY = "EMP_CREATE_BY";
		public const string EMP_CREATE_DT = "EMP_CREATE_DT";
		public const string EMP_LST_MAINT_BY = "EMP_LST_MAINT_BY";
		public const string EMP_LST_MAINT_DT = "EMP_LST_MAINT_DT";
		/// <summary>
		/// Likewise, EMP_DESC holds the column name EMP_REMARK, and that is the column EmpDesc
		/// reads and writes.
		/// </summary>
		public const string EMP_DESC = "EMP_REMARK";
		public const string EMP_PHONE_EXT = "EMP_PHONE_EXT";
        public const string EMP_DEFAULT = "EMP_DEFAULT";

		/// <summary>
		/// Row cursor shared by every property, starting at the first row. Changing it switches
		/// which row all reads and writes use.
		/// </summary>
		private int _index = 0;
        public EmployeeData() {
			// Builds the empty EMPLOYEE table. There are no rows until NewRow is called, so the
			// properties fail before that.
			BuildDataTables();

		}
        
        /// <summary>
        /// Deserialization path. The DataSet base restores the tables and rows, so BuildDataTables
        /// is not called here.
        /// </summary>
        public EmployeeData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			:base(info, context) {	
		}
        
        public DataTable EmployeeTable {
			get {
				// With no tables this throws ArgumentOutOfRangeException; otherwise it returns the
				// lookup by EMPLOYEE_TABLE.
				if (Tables.Count > 0) {
					return Tables[EMPLOYEE_TABLE];
				}
				else		
					throw new ArgumentOutOfRangeException("Index") ;
			}
		}
        
        public string Default {
            get {
				// With 2 rows, only Index 0 and 1 pass. Reading a column that has not been
				// assigned since NewRow throws InvalidCastException, because the cell holds
				// DBNull.
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 )
					return((string)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_DEFAULT]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				// None of the setters in this class check length or Index. A string of any length
				// is stored as given, and an Index outside the rows fails in the row collection.
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_DEFAULT] = value;
			}
        }

        public string PhoneExt {
            get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 )
					return((string)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_PHONE_EXT]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_PHONE_EXT] = value;
			}
        }
        
        public string EmpEmpNo {
			get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 )
					return((string)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_EMP_NO]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_EMP_NO] = value;
			}
		}
        
        public string EmpDeptNo {
			get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 )
					return((string)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_DEPT_NO]);
                else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_DEPT_NO] = value;
			}
		}
        
        public string EmpName {
            get {
                if (_index < EmployeeTable.Rows.Count && _index >= 0)
                    return ((string)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_NAME]);
                else
                    throw new ArgumentOutOfRangeException("Index");
            }
            set {
                Tables[EMPLOYEE_TABLE].Rows[Index][EMP_NAME] = value;
            }
        }
        
        public string EmpAddr {
			get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 )
					return((string)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_ADDR]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_ADDR] = value;
			}
		}
        
        public string EmpPhoneNo {
			get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 )
					return((string)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_PHONE_NO]);
                else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_PHONE_NO] = value;
			}
		}

        public byte EmpPhoneSMSService
        {
            get
            {
                if (_index < EmployeeTable.Rows.Count && _index >= 0)
                    return ((byte)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_PHONE_SMSSERVICE]);
                else
                    throw new ArgumentOutOfRangeException("Index");
            }
            set
            {
                Tables[EMPLOYEE_TABLE].Rows[Index][EMP_PHONE_SMSSERVICE] = value;
            }
        }
        
        public string EmpEmail {
			get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 ) 
					return((string)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_EMAIL]);
                else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_EMAIL] = value;
			}
		}
        
        public short EmpStatusCd {
			get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 ) 
					return((short)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_STATUS_CD]);
                else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_STATUS_CD] = value;
			}
		}
        
        public string EmpCreateBy {
			get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 )
					return((string)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_CREATE_BY]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_CREATE_BY] = value;
			}
		}
        
        public DateTime EmpCreateDt {
			get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 )
					return((DateTime)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_CREATE_DT]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_CREATE_DT] = value;
			}
		}
        
        public string EmpLstMaintBy {
			get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 )
					return((string)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_LST_MAINT_BY]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_LST_MAINT_BY] = value;
			}
		}
        
        public DateTime EmpLstMaintDt {
			get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 )
					return((DateTime)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_LST_MAINT_DT]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_LST_MAINT_DT] = value;
			}
		}
        
        public string EmpDesc {
			get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 )
					return((string)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_DESC]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_DESC] = value;
			}
		}
        
        public int EmpJobNo {
			get {
				if ( _index < EmployeeTable.Rows.Count && _index >= 0 )
					return((int)Tables[EMPLOYEE_TABLE].Rows[Index][EMP_JOB_NO]);	
				else
					throw new ArgumentOutOfRangeException("Index") ;
			}
			set {
				Tables[EMPLOYEE_TABLE].Rows[Index][EMP_JOB_NO] = value;
			}
		}
        
        /// <summary>
        /// The setter accepts any int. Invalid positions are caught only by the getters' range
        /// check.
        /// </summary>
        public int Index {
			get {	
				return(_index);
			}
			set {	
				_index = value;
			}
		}

		#region constructor
        
		/// <summary>
		/// The column order here differs from the constant order and puts the SMS column last.
		/// Properties find columns by name, so the order matters only to code that reads columns by
		/// position.
		/// </summary>
		private void BuildDataTables() {
			// Create Employee datatable

			DataTable tableEmployee = new DataTable(EMPLOYEE_TABLE) ;

			tableEmployee.Columns.Add(EMP_EMP_NO, typeof(string));
			tableEmployee.Columns.Add(EMP_DEPT_NO, typeof(string));
            tableEmployee.Columns.Add(EMP_NAME, typeof(string));
			tableEmployee.Columns.Add(EMP_ADDR, typeof(string));
			tableEmployee.Columns.Add(EMP_PHONE_NO, typeof(string));
			tableEmployee.Columns.Add(EMP_EMAIL, typeof(string));
			tableEmployee.Columns.Add(EMP_STATUS_CD, typeof(short));
			tableEmployee.Columns.Add(EMP_CREATE_BY, typeof(string));
			tableEmployee.Columns.Add(EMP_CREATE_DT, typeof(DateTime));
			tableEmployee.Columns.Add(EMP_LST_MAINT_BY, typeof(string));
			tableEmployee.Columns.Add(EMP_LST_MAINT_DT, typeof(DateTime));
			tableEmployee.Columns.Add(EMP_DESC, typeof(string));
			tableEmployee.Columns.Add(EMP_JOB_NO, typeof(int));
			tableEmployee.Columns.Add(EMP_PHONE_EXT, typeof(string));
            tableEmployee.Columns.Add(EMP_DEFAULT, typeof(string));
            tableEmployee.Columns.Add(EMP_PHONE_SMSSERVICE, typeof(byte));

			// Only once the table is added can the lookups by EMPLOYEE_TABLE in every property
			// succeed.
			Tables.Add(tableEmployee);

		}

        #endregion constructor

		#region public function

		public void NewRow()
		{
			DataRow row = Tables[EMPLOYEE_TABLE].NewRow();
			// Appends a row whose columns are all DBNull, without moving Index. Set Index to
			// EmployeeTable.Rows.Count - 1 before filling it. For example, after a third NewRow
			// call, Index must become 2 to write the new row.
			Tables[EMPLOYEE_TABLE].Rows.Add(row);
		}
		#endregion
	}
}
