/*
 * Typed DataSet for one sales goal table, reached through a row cursor. Index picks the row that
 * all twelve column properties read and write. Callers add rows with NewRow and then point Index
 * at them before assigning values. Each getter checks Index against the row count and casts the
 * stored object straight to the property type, so a DBNull field throws. Each string setter
 * enforces a maximum length before writing. No primary key is defined, so SGO_KEY values are not
 * checked for uniqueness.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
namespace Lorrolio.CRMS.Entities.SalesBehavior
{
	[Serializable]
	public class SalesGoalData : DataSet
	{
		#region Constructors

		public SalesGoalData() 
		{
			BuildDataTables();
		}

		public SalesGoalData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Resolves the table by name. The count check only guards a DataSet that holds no tables,
		/// for example one deserialized without them.
		/// </summary>
		public DataTable SalesGoalTable
		{
			get
			{
				if(Tables.Count > 0) 
				{
					return Tables[SALES_GOALS_TABLE];
				} 
				else 
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
		}
		#endregion

		#region Properties


		public int SgoKey
		{
			get 
			{
				// With two rows, Index 0 and 1 pass this check, while 2 or -1 throw
				// ArgumentOutOfRangeException.
				if(_index < this.SalesGoalTable.Rows.Count && _index >= 0)
					return (int)Tables[SALES_GOALS_TABLE].Rows[Index][SGO_KEY];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				// Setters do not check Index. An out-of-range value surfaces as the row
				// collection's own IndexOutOfRangeException instead.
				Tables[SALES_GOALS_TABLE].Rows[Index][SGO_KEY] = value;
			}
		}

		public string SgoEmpId
		{
			get 
			{
				if(_index < this.SalesGoalTable.Rows.Count && _index >= 0)
					return (string)Tables[SALES_GOALS_TABLE].Rows[Index][SGO_EMP_ID];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				// The limit is 18 characters, so 19 or more throws. Null skips the check and goes
				// to the row as is.
				if ( value != null && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for SgoEmpId",value, value.ToString());

				Tables[SALES_GOALS_TABLE].Rows[Index][SGO_EMP_ID] = value;
			}
		}

		public short SgoGoalTypCd
		{
			get 
			{
				// The column is Int16, so the boxed value unboxes directly to short. If the column
				// type changed, this cast would fail.
				if(_index < this.SalesGoalTable.Rows.Count && _index >= 0)
					return (short)Tables[SALES_GOALS_TABLE].Rows[Index][SGO_GOAL_TYP_CD];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[SALES_GOALS_TABLE].Rows[Index][SGO_GOAL_TYP_CD] = value;
			}
		}

		public short SgoPeriod
		{
			get 
			{
				// This getter follows the same rule as the goal type code: the Int16 column backs
				// a short cast, and a null period throws.
				if(_index < this.SalesGoalTable.Rows.Count && _index >= 0)
					return (short)Tables[SALES_GOALS_TABLE].Rows[Index][SGO_PERIOD];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[SALES_GOALS_TABLE].Rows[Index][SGO_PERIOD] = value;
			}
		}

		public int SgoCallCnt
		{
			get 
			{
				if(_index < this.SalesGoalTable.Rows.Count && _index >= 0)
					return (int)Tables[SALES_GOALS_TABLE].Rows[Index][SGO_CALL_CNT];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[SALES_GOALS_TABLE].Rows[Index][SGO_CALL_CNT] = value;
			}
		}

		public decimal SgoTranAmt
		{
			get 
			{
				// The decimal cast matches the Decimal column. An unset amount is DBNull and
				// throws rather than reading as 0.
				if(_index < this.SalesGoalTable.Rows.Count && _index >= 0)
					return (decimal)Tables[SALES_GOALS_TABLE].Rows[Index][SGO_TRAN_AMT];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[SALES_GOALS_TABLE].Rows[Index][SGO_TRAN_AMT] = value;
			}
		}

		public DateTime SgoStartDt
		{
			get 
			{
				// An unset start date throws InvalidCastException, because DBNull cannot unbox to
				// DateTime.
				if(_index < this.SalesGoalTable.Rows.Count && _index >= 0)
					return (DateTime)Tables[SALES_GOALS_TABLE].Rows[Index][SGO_START_DT];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[SALES_GOALS_TABLE].Rows[Index][SGO_START_DT] = value;
			}
		}

		public string SgoCreateBy
		{
			get 
			{
				if(_index < this.SalesGoalTable.Rows.Count && _index >= 0)
					return (string)Tables[SALES_GOALS_TABLE].Rows[Index][SGO_CREATE_BY];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				// The creator ID uses the same 18-character limit as the employee ID.
				if ( value != null && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for SgoCreateBy",value, value.ToString());

				Tables[SALES_GOALS_TABLE].Rows[Index][SGO_CREATE_BY] = value;
			}
		}

		public DateTime SgoCtreateDt
		{
			// The property and constant names are both spelled Ctreate, and the column is created
			// under that same constant, so the three stay in step.
			get 
			{
				if(_index < this.SalesGoalTable.Rows.Count && _index >= 0)
					return (DateTime)Tables[SALES_GOALS_TABLE].Rows[Index][SGO_CTREATE_DT];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[SALES_GOALS_TABLE].Rows[Index][SGO_CTREATE_DT] = value;
			}
		}

		public string SgoLstMaintBy
		{
			get 
			{
				if(_index < this.SalesGoalTable.Rows.Count && _index >= 0)
					return (string)Tables[SALES_GOALS_TABLE].Rows[Index][SGO_LST_MAINT_BY];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				// The maintainer ID is capped at 18 characters, like the other user ID columns.
				if ( value != null && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for SgoLstMaintBy",value, value.ToString());

				Tables[SALES_GOALS_TABLE].Rows[Index][SGO_LST_MAINT_BY] = value;
			}
		}

		public DateTime SgoLstMaintDt
		{
			get 
			{
				if(_index < this.SalesGoalTable.Rows.Count && _index >= 0)
					return (DateTime)Tables[SALES_GOALS_TABLE].Rows[Index][SGO_LST_MAINT_DT];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[SALES_GOALS_TABLE].Rows[Index][SGO_LST_MAINT_DT] = value;
			}
		}

		public string SgoDefault
		{
			get 
			{
				if(_index < this.SalesGoalTable.Rows.Count && _index >= 0)
					return (string)Tables[SALES_GOALS_TABLE].Rows[Index][SGO_DEFAULT];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				// This field is a free-text string of up to 500 characters, checked before the
				// write.
				if ( value != null && value.Length > 500)
					throw new ArgumentOutOfRangeException("Invalid value for SgoDefault",value, value.ToString());

				Tables[SALES_GOALS_TABLE].Rows[Index][SGO_DEFAULT] = value;
			}
		}

		/// <summary>
		/// Changing Index only moves the cursor. It never validates the value or touches the table.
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
		/// Columns are added in this order, so positional access by ordinal depends on it. No
		/// primary key or constraint is set.
		/// </summary>
		private void BuildDataTables()
		{
			DataTable dtTable = new DataTable(SALES_GOALS_TABLE);
			dtTable.Columns.Add(SGO_KEY, typeof(Int32));
			dtTable.Columns.Add(SGO_EMP_ID, typeof(String));
			dtTable.Columns.Add(SGO_GOAL_TYP_CD, typeof(Int16));
			dtTable.Columns.Add(SGO_PERIOD, typeof(Int16));
			dtTable.Columns.Add(SGO_CALL_CNT, typeof(Int32));
			dtTable.Columns.Add(SGO_TRAN_AMT, typeof(Decimal));
			dtTable.Columns.Add(SGO_START_DT, typeof(DateTime));
			dtTable.Columns.Add(SGO_CREATE_BY, typeof(String));
			dtTable.Columns.Add(SGO_CTREATE_DT, typeof(DateTime));
			dtTable.Columns.Add(SGO_LST_MAINT_BY, typeof(String));
			dtTable.Columns.Add(SGO_LST_MAINT_DT, typeof(DateTime));
			dtTable.Columns.Add(SGO_DEFAULT, typeof(String));
			
			Tables.Add(dtTable);
		}

		/// <summary>
		/// Adds a row with every field DBNull. Reading any property on that row throws until the
		/// field is assigned.
		/// </summary>
		public void NewRow()
		{
			DataRow row = this.Tables[SALES_GOALS_TABLE].NewRow();
			this.Tables[SALES_GOALS_TABLE].Rows.Add(row);
		}
		#endregion

		#region Constants

		public const string SALES_GOALS_TABLE = "SALES_GOALS";

		public const string SGO_KEY = "SGO_KEY";

		public const string SGO_EMP_ID = "SGO_EMP_ID";

		public const string SGO_GOAL_TYP_CD = "SGO_GOAL_TYP_CD";

		public const string SGO_PERIOD = "SGO_PERIOD";

		public const string SGO_CALL_CNT = "SGO_CALL_CNT";

		public const string SGO_TRAN_AMT = "SGO_TRAN_AMT";

		public const string SGO_START_DT = "SGO_START_DT";

		public const string SGO_CREATE_BY = "SGO_CREATE_BY";

		public const string SGO_CTREATE_DT = "SGO_CTREATE_DT";

		public const string SGO_LST_MAINT_BY = "SGO_LST_MAINT_BY";

		public const string SGO_LST_MAINT_DT = "SGO_LST_MAINT_DT";

		public const string SGO_DEFAULT = "SGO_DEFAULT";


		#endregion

		/// <summary>
		/// The cursor starts at row 0 and is shared by all column properties.
		/// </summary>
		private int _index =0;

	}
}
