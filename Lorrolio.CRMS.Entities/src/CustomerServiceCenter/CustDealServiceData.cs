/*
 * Holds CUST_DEAL_SERVICE rows in a DataSet with one table and the same cursor-style API: Index
 * picks a row, and each property reads or writes one column of it. The CDE_ columns sit in the
 * same table as the CDS_ columns, so one row carries both sets. Getters cast the raw cell
 * directly: string getters use "as string", so an empty cell reads as null. The int, short,
 * DateTime and bool getters unbox, so reading an unassigned cell of those types throws
 * InvalidCastException. Setters check string lengths but not Index.
 */
using System;
using System.Data;

namespace Lorrolio.CRMS.Entities.CustomerServiceCenter
{
	/**
	 * CustDealServiceData Typed Dataset Class
	 *
	 * Description: 
	 *	This Class holds one or more CUST_DEAL_SERVICE records
	 *	in a dataset object
	 */
	[Serializable()]
	public class CustDealServiceData : DataSet
	{

		//****** Members ***********

		public  const string CUST_DEAL_SERVICE_TABLE = "CUST_DEAL_SERVICE";
		public	const string CDS_KEY = "CDS_KEY";
		public	const string CDS_CUST_KEY = "CDS_CUST_KEY";
		public	const string CDS_OBJECT_TYPE_CD = "CDS_OBJECT_TYPE_CD";
		public	const string CDS_OBJECT_NO = "CDS_OBJECT_NO";
		public	const string CDS_DEAL_CONTENT = "CDS_DEAL_CONTENT";
		public	const string CDS_DEAL_DT = "CDS_DEAL_DT";
		public	const string CDS_DEAL_EMP_NO = "CDS_DEAL_EMP_NO";
		public	const string CDS_EXECUTE_FG = "CDS_EXECUTE_FG";
		public	const string CDS_CREATE_BY = "CDS_CREATE_BY";
		public	const string CDS_CREATE_DT = "CDS_CREATE_DT";
		public	const string CDS_LST_MAINT_BY = "CDS_LST_MAINT_BY";
		public	const string CDS_LST_MAINT_DT = "CDS_LST_MAINT_DT";
		public	const string CDS_REMARK = "CDS_REMARK";
		public	const string CDS_DEFAULT = "CDS_DEFAULT";
		public	const string CDS_TITLE = "CDS_TITLE";
		public	const string CDS_EXECUTE_EMP_NO = "CDS_EXECUTE_EMP_NO";
		public	const string CDS_DEAL_FG = "CDS_DEAL_FG";

		public	const string CDE_TYPE_CD = "CDE_TYPE_CD";
		public	const string CDE_SOLUTION = "CDE_SOLUTION";
		public	const string CDE_CONTENT = "CDE_CONTENT";		
		public	const string CDE_EXEC_DT = "CDE_EXEC_DT";		
		public	const string CDE_DO_DT = "CDE_DO_DT";		
		public	const string CDE_EXEC_STAT_FG = "CDE_EXEC_STAT_FG";		
		public	const string CDE_RESULT = "CDE_RESULT";

		/// <summary>
		/// Current row position, shared by every column property. It starts at 0 and is changed
		/// only through Index.
		/// </summary>
		private int _index = 0;

		//****** Constructor Logic ******

		public CustDealServiceData()
		{
			BuildDataTables();
		}

		// Constructor for serialization
		public CustDealServiceData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) 
		{
		}
		
		//****** Methods ***********

		public DataTable CustDealServiceTable
		{
			get
			{
				// This checks only that some table exists; the row-count tests in every getter go
				// through this property.
				if(Tables.Count > 0)
				{
					return Tables[CUST_DEAL_SERVICE_TABLE];
				}
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
		}

		public int CdsKey
		{
			get
			{
				// The (int) unbox matches the Int32 column, so a stored 42 reads back as 42. A
				// DBNull cell, such as one in a fresh NewRow row, throws InvalidCastException
				// instead of giving 0.
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return (int)Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_KEY];
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// This table has no primary key or unique constraint, so duplicate CDS_KEY values
				// are accepted.
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_KEY] = value;
			}
		}
		
		public string CdsCustKey
		{
			get
			{
				// "as string" gives null for a DBNull cell rather than the "" that the complaints
				// dataset returns, so callers must handle null.
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_CUST_KEY] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// The limit is 18 characters: an 18-character key is stored, and a 19-character
				// one throws before the row is touched. The same 18 limit applies to the other key
				// and employee-number columns.
				if (value != null && value.Length > 18) 
					throw new ArgumentOutOfRangeException("Invalid value for CdsCustKey", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_CUST_KEY] = value;
			}
		}
		
		public short CdsObjectTypeCd
		{
			get
			{
				// The (short) unbox works only because the column is typed Int16; an Int32 value
				// stored in it would not unbox to short.
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return (short)Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_OBJECT_TYPE_CD];
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			// No range check is needed here because the property type already matches the Int16
			// column.
			set
			{
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_OBJECT_TYPE_CD] = value;
			}
		}
		
		public string CdsObjectNo
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_OBJECT_NO] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value != null && value.Length > 18) 
					throw new ArgumentOutOfRangeException("Invalid value for CdsObjectNo", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_OBJECT_NO] = value;
			}
		}
			
		public string CdsDealContent
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_DEAL_CONTENT] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// Content allows up to 500 characters, a wider limit than the key fields.
				if (value != null && value.Length > 500) 
					throw new ArgumentOutOfRangeException("Invalid value for CdsDealContent", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_DEAL_CONTENT] = value;
			}
		}
		
		public DateTime CdsDealDt
		{
			get
			{
				// This unboxes to DateTime, so an unassigned date cell throws rather than giving a
				// default date.
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return (DateTime)Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_DEAL_DT];
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_DEAL_DT] = value;
			}
		}
		public string CdsDealEmpNo
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_DEAL_EMP_NO] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value != null && value.Length > 18) 
					throw new ArgumentOutOfRangeException("Invalid value for CdsDealEmpNo", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_DEAL_EMP_NO] = value;
			}
		}
		
		public bool CdsExecuteFg
		{
			get
			{
				// This unboxes to bool, so a flag must be assigned after NewRow before it is read.
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return (bool)Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_EXECUTE_FG];
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_EXECUTE_FG] = value;
			}
		}	
		
		public string CdsCreateBy
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_CREATE_BY] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value != null && value.Length > 18) 
					throw new ArgumentOutOfRangeException("Invalid value for CdsCreateBy", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_CREATE_BY] = value;
			}
		}
		
		public DateTime CdsCreateDt
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return (DateTime)Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_CREATE_DT];
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_CREATE_DT] = value;
			}
		}
		
		public string CdsLstMaintBy
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_LST_MAINT_BY] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value != null && value.Length > 18) 
					throw new ArgumentOutOfRangeException("Invalid value for CdsLstMaintBy", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_LST_MAINT_BY] = value;
			}
		}
		
		public DateTime CdsLstMaintDt
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return (DateTime)Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_LST_MAINT_DT];
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_LST_MAINT_DT] = value;
			}
		}
		
		public string CdsRemark
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_REMARK] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// Remarks are capped at 100 characters; 101 throws.
				if (value != null && value.Length > 100) 
					throw new ArgumentOutOfRangeException("Invalid value for CdsRemark", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_REMARK] = value;
			}
		}
		
		public string CdsDefault
		{
			get
			{
				if (_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_DEFAULT] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// The 500-character limit matches the content columns.
				if (value != null && value.Length > 500) 
					throw new ArgumentOutOfRangeException("Invalid value for CdsDefault", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_DEFAULT] = value;
			}
		}
		
		public string CdsTitle
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_TITLE] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// Titles are capped at 60 characters.
				if (value != null && value.Length > 60) 
					throw new ArgumentOutOfRangeException("Invalid value for CdsTitle", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_TITLE] = value;
			}
		}
		
		public string CdsExecuteEmpNo
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_EXECUTE_EMP_NO] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value != null && value.Length > 18) 
					throw new ArgumentOutOfRangeException("Invalid value for CdsExecuteEmpNo", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_EXECUTE_EMP_NO] = value;
			}
		}
		
		public bool CdsDealFg
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return (bool)Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_DEAL_FG];
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDS_DEAL_FG] = value;
			}
		}	

		public short CdeTypeCd
		{
			get
			{
				// This is a short unbox against the Int16 CDE_TYPE_CD column; a DBNull cell throws
				// InvalidCastException.
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return (short)Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_TYPE_CD];
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_TYPE_CD] = value;
			}
		}

		public string CdeSolution
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_SOLUTION] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// Same 500-character limit as the other long text columns.
				if (value != null && value.Length > 500) 
					throw new ArgumentOutOfRangeException("Invalid value for CdeSolution", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_SOLUTION] = value;
			}
		}

        public string CdeContent
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_CONTENT] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value != null && value.Length > 500) 
					throw new ArgumentOutOfRangeException("Invalid value for CdeContent", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_CONTENT] = value;
			}
		}

		public DateTime CdeExecDt
		{
			get
			{
				// Like the other date getters, this throws on an unassigned cell.
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return (DateTime)Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_EXEC_DT];
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_EXEC_DT] = value;
			}
		}

        public DateTime CdeDoDt
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return (DateTime)Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_DO_DT];
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_DO_DT] = value;
			}
		}

        public bool CdeExecStatFg
		{
			get
			{
				// This is a bool unbox; an unassigned flag throws rather than reading as false.
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return (bool)Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_EXEC_STAT_FG];
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_EXEC_STAT_FG] = value;
			}
		}
	
        public string CdeResult
		{
			get
			{
				if(_index < CustDealServiceTable.Rows.Count && _index >= 0)
					return Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_RESULT] as string;
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// The result text is capped at 255 characters.
				if (value != null && value.Length > 255) 
					throw new ArgumentOutOfRangeException("Invalid value for CdeResult", value, value.ToString());
					
				Tables[CUST_DEAL_SERVICE_TABLE].Rows[Index][CDE_RESULT] = value;
			}
		}

		/// <summary>
		/// Any int is accepted; an out-of-range value makes every getter throw
		/// ArgumentOutOfRangeException and every setter fail in the row collection.
		/// </summary>
		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

		/// <summary>
		/// Column types here must match the getter casts. For example, typing CDS_KEY as Int64
		/// would make the (int) unbox in CdsKey fail for every stored value.
		/// </summary>
		private void BuildDataTables()
		{				
			DataTable tableCUST_DEAL_SERVICE = new DataTable(CUST_DEAL_SERVICE_TABLE);			
			
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_KEY, typeof(Int32));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_CUST_KEY, typeof(string));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_OBJECT_TYPE_CD, typeof(Int16));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_OBJECT_NO, typeof(string));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_DEAL_CONTENT, typeof(string));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_DEAL_DT, typeof(DateTime));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_DEAL_EMP_NO, typeof(string));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_EXECUTE_FG, typeof(bool));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_CREATE_BY, typeof(string));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_CREATE_DT, typeof(DateTime));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_LST_MAINT_BY, typeof(string));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_LST_MAINT_DT, typeof(DateTime));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_REMARK, typeof(string));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_DEFAULT, typeof(string));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_TITLE, typeof(string));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_EXECUTE_EMP_NO, typeof(string));
			tableCUST_DEAL_SERVICE.Columns.Add(CDS_DEAL_FG, typeof(bool));

			// The CDE_ columns are added to the same table rather than a second one, so
			// CustDealServiceTable and Index cover them too.
			tableCUST_DEAL_SERVICE.Columns.Add(CDE_TYPE_CD, typeof(Int16));
			tableCUST_DEAL_SERVICE.Columns.Add(CDE_SOLUTION, typeof(string));
			tableCUST_DEAL_SERVICE.Columns.Add(CDE_CONTENT, typeof(string));
			tableCUST_DEAL_SERVICE.Columns.Add(CDE_EXEC_DT, typeof(DateTime));
			tableCUST_DEAL_SERVICE.Columns.Add(CDE_DO_DT, typeof(DateTime));
			tableCUST_DEAL_SERVICE.Columns.Add(CDE_EXEC_STAT_FG, typeof(bool));
			tableCUST_DEAL_SERVICE.Columns.Add(CDE_RESULT, typeof(string));

			Tables.Add(tableCUST_DEAL_SERVICE);
			
		}

		/// <summary>
		/// Appends a row with every column DBNull and leaves Index where it was. Set Index to
		/// Rows.Count - 1, then assign every value-type column that will be read.
		/// </summary>
		public void NewRow()
		{
			DataRow newRow = Tables[CUST_DEAL_SERVICE_TABLE].NewRow();

			// Add new row to rows collection of row
			Tables[CUST_DEAL_SERVICE_TABLE].Rows.Add(newRow);
		}		
	}
}
