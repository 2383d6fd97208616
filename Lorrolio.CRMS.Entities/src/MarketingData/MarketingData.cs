using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.MarketingData 
{	
	/// <summary>
	/// The Class named MARKETING Stored Sales Activity
	/// </summary>
	[System.SerializableAttribute()]
	public class MarketingData : System.Data.DataSet
	{		
		/// <summary>
		/// The table name of MARKETING
		/// </summary>
		public const string MARKETING_TABLE = "MARKETING";
		/// <summary>
		/// MARKETING.MKT_KEY activity key
		/// fild type : char(18)
		/// </summary>
		public const string MKT_KEY = "MKT_KEY";
		/// <summary>
		/// MARKETING.MKT_NAME activity name
		/// fild type : varchar(50)
		/// </summary>
		public const string MKT_NAME = "MKT_NAME";
		/// <summary>
		/// MARKETING.MKT_STATUS_CD Activeity status 
		/// fild type : int(4,0)
		/// </summary>
		public const string MKT_STATUS_CD = "MKT_STATUS_CD";
		/// <summary>
		/// MARKETING.MKT_TYPE_CD activity type
		/// fild type : int(4,0)
		/// </summary>
		public const string MKT_TYPE_CD = "MKT_TYPE_CD";
		/// <summary>
		/// MARKETING.MKT_TARGET activity object
		/// fild type : varchar(100)
		/// </summary>
		public const string MKT_TARGET = "MKT_TARGET";
		/// <summary>
		/// MARKETING.MKT_GOAL activity goal
		/// fild type : varchar(200)
		/// </summary>
		public const string MKT_GOAL = "MKT_GOAL";
		/// <summary>
		/// MARKETING.MKT_DESC activity description
		/// fild type : varchar(500)
		/// </summary>
		public const string MKT_DESC = "MKT_DESC";
		/// <summary>
		/// MARKETING.MKT_BEGIN_DATE activity execute date
		/// fild type : smalldatetime(4,0)
		/// </summary>
		public const string MKT_BEGIN_DATE = "MKT_BEGIN_DATE";
		/// <summary>
		/// MARKETING.MKT_END_DATE Termination date
		/// fild type : smalldatetime(4,0)
		/// </summary>
		public const string MKT_END_DATE = "MKT_END_DATE";
		/// <summary>
		/// MARKETING.MKT_EXPECTED_CHARGE expected cost
		/// fild type : money(19,4)
		/// </summary>
		public const string MKT_EXPECTED_CHARGE = "MKT_EXPECTED_CHARGE";
		/// <summary>
		/// MARKETING.MKT_REAL_CHARGE actual cost
		/// fild type : money(19,4)
		/// </summary>
		public const string MKT_REAL_CHARGE = "MKT_REAL_CHARGE";
		/// <summary>
		/// MARKETING.MKT_EXPECTED_OPPORTUNITIES Expected chance to success
		/// fild type : int(4,0)
		/// </summary>
		public const string MKT_EXPECTED_OPPORTUNITIES = "MKT_EXPECTED_OPPORTUNITIES";
		/// <summary>
		/// MARKETING.MKT_REAL_OPPORTUNITIE actual chance to success
		/// fild type : int(4,0)
		/// </summary>
		public const string MKT_REAL_OPPORTUNITIE = "MKT_REAL_OPPORTUNITIE";
		/// <summary>
		/// MARKETING.MKT_CHARGE_DEPT activity charge department
		/// fild type : int(4,0)
		/// </summary>
		public const string MKT_CHARGE_DEPT = "MKT_CHARGE_DEPT";
		/// <summary>
		/// MARKETING.MKT_CHARGE_EMP_NO activity charge by
		/// fild type : char(18)
		/// </summary>
		public const string MKT_CHARGE_EMP_NO = "MKT_CHARGE_EMP_NO";
		/// <summary>
		/// MARKETING.MKT_CREATE_BY create by
		/// fild type : char(18)
		/// </summary>
		public const string MKT_CREATE_BY = "MKT_CREATE_BY";
		/// <summary>
		/// MARKETING.MKT_CREATE_DT Create date
		/// fild type : smalldatetime(4,0)
		/// </summary>
		public const string MKT_CREATE_DT = "MKT_CREATE_DT";
		/// <summary>
		/// MARKETING.MKT_LST_MAINT_BY Last modify by
		/// fild type : char(18)
		/// </summary>
		public const string MKT_LST_MAINT_BY = "MKT_LST_MAINT_BY";
		/// <summary>
		/// MARKETING.MKT_LST_MAINT_DT Last modify time
		/// fild type : smalldatetime(4,0)
		/// </summary>
		public const string MKT_LST_MAINT_DT = "MKT_LST_MAINT_DT";

		/// <summary>
		/// Row position for every field property; it starts at 0 and is never range-checked when
		/// set.
		/// </summary>
		private int _index = 0;

		/// <summary>
		/// Default constructor
		/// </summary>
		public MarketingData() 
		{
			// Builds the single MARKETING table that every property looks up by name.
			BuildDataTables();
		}

		/// <summary>
		/// Deserialization constructor: tables are restored from the stream instead of built.
		/// </summary>
		public MarketingData(SerializationInfo info, StreamingContext context): base(info, context){}
		
		#region Property Definition

		/// <summary>
		/// the table of MarketingTable
		/// </summary>
		public DataTable MarketingTable
		{
            get
            {
				// Only the table count is checked, so a DataSet holding some other table still
				// reaches the lookup by name.
				if (Tables.Count > 0)
				{
				    return Tables[MARKETING_TABLE];
				}
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
            }
		}

		/// <summary>
		/// MARKETING.MktKey
		/// fild type :char(18)
		/// </summary>
		public string MktKey
		{
			get {
				// Getters check the row count, so with no rows every read throws
				// ArgumentOutOfRangeException("Index").
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return Tables[MARKETING_TABLE].Rows[Index][MKT_KEY] as string;
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				// MktKey, MktChargeEmpNo, MktCreateBy and MktLstMaintBy are limited to 18
				// characters, matching their char(18) columns.
				if( value != null  && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for MktKey", value, value.ToString());
				// Setters do not check Index, so a bad position fails inside DataTable with its
				// own exception.
				Tables[MARKETING_TABLE].Rows[Index][MKT_KEY] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktName
		/// fild type :varchar(50)
		/// </summary>
		public string MktName
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return Tables[MARKETING_TABLE].Rows[Index][MKT_NAME] as string;
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 50)
					throw new ArgumentOutOfRangeException("Invalid value for MktName", value, value.ToString());
				Tables[MARKETING_TABLE].Rows[Index][MKT_NAME] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktStatusCd
		/// fild type :int(4,0)
		/// </summary>
		public int MktStatusCd
		{
			get {
				// Status and type codes are stored as plain int; the meaning of each value is not
				// set here.
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return (int) Tables[MARKETING_TABLE].Rows[Index][MKT_STATUS_CD];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[MARKETING_TABLE].Rows[Index][MKT_STATUS_CD] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktTypeCd
		/// fild type :int(4,0)
		/// </summary>
		public int MktTypeCd
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return (int) Tables[MARKETING_TABLE].Rows[Index][MKT_TYPE_CD];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[MARKETING_TABLE].Rows[Index][MKT_TYPE_CD] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktTarget
		/// fild type :varchar(100)
		/// </summary>
		public string MktTarget
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return Tables[MARKETING_TABLE].Rows[Index][MKT_TARGET] as string;
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 100)
					throw new ArgumentOutOfRangeException("Invalid value for MktTarget", value, value.ToString());
				Tables[MARKETING_TABLE].Rows[Index][MKT_TARGET] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktGoal
		/// fild type :varchar(200)
		/// </summary>
		public string MktGoal
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return Tables[MARKETING_TABLE].Rows[Index][MKT_GOAL] as string;
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 200)
					throw new ArgumentOutOfRangeException("Invalid value for MktGoal", value, value.ToString());
				Tables[MARKETING_TABLE].Rows[Index][MKT_GOAL] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktDesc
		/// fild type :varchar(500)
		/// </summary>
		public string MktDesc
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return Tables[MARKETING_TABLE].Rows[Index][MKT_DESC] as string;
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 500)
					throw new ArgumentOutOfRangeException("Invalid value for MktDesc", value, value.ToString());
				Tables[MARKETING_TABLE].Rows[Index][MKT_DESC] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktBeginDate
		/// fild type :smalldatetime
		/// </summary>
		public DateTime MktBeginDate
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return (DateTime) Tables[MARKETING_TABLE].Rows[Index][MKT_BEGIN_DATE];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				// No ordering is enforced between MktBeginDate and MktEndDate.
				Tables[MARKETING_TABLE].Rows[Index][MKT_BEGIN_DATE] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktEndDate
		/// fild type :smalldatetime
		/// </summary>
		public DateTime MktEndDate
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return (DateTime) Tables[MARKETING_TABLE].Rows[Index][MKT_END_DATE];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[MARKETING_TABLE].Rows[Index][MKT_END_DATE] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktExpectedCharge
		/// fild type :money(19,4)
		/// </summary>
		public decimal MktExpectedCharge
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return (decimal) Tables[MARKETING_TABLE].Rows[Index][MKT_EXPECTED_CHARGE];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[MARKETING_TABLE].Rows[Index][MKT_EXPECTED_CHARGE] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktRealCharge
		/// fild type :money(19,4)
		/// </summary>
		public decimal MktRealCharge
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return (decimal) Tables[MARKETING_TABLE].Rows[Index][MKT_REAL_CHARGE];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[MARKETING_TABLE].Rows[Index][MKT_REAL_CHARGE] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktExpectedOpportunities
		/// fild type :int(4,0)
		/// </summary>
		public int MktExpectedOpportunities
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return (int) Tables[MARKETING_TABLE].Rows[Index][MKT_EXPECTED_OPPORTUNITIES];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[MARKETING_TABLE].Rows[Index][MKT_EXPECTED_OPPORTUNITIES] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktRealOpportunitie
		/// fild type :int(4,0)
		/// </summary>
		public int MktRealOpportunitie
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return (int) Tables[MARKETING_TABLE].Rows[Index][MKT_REAL_OPPORTUNITIE];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[MARKETING_TABLE].Rows[Index][MKT_REAL_OPPORTUNITIE] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktChargeDept
		/// fild type :int(4,0)
		/// </summary>
		public int MktChargeDept
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return (int) Tables[MARKETING_TABLE].Rows[Index][MKT_CHARGE_DEPT];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[MARKETING_TABLE].Rows[Index][MKT_CHARGE_DEPT] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktChargeEmpNo
		/// fild type :char(18)
		/// </summary>
		public string MktChargeEmpNo
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return Tables[MARKETING_TABLE].Rows[Index][MKT_CHARGE_EMP_NO] as string;
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for MktChargeEmpNo", value, value.ToString());
				Tables[MARKETING_TABLE].Rows[Index][MKT_CHARGE_EMP_NO] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktCreateBy
		/// fild type :char(18)
		/// </summary>
		public string MktCreateBy
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return Tables[MARKETING_TABLE].Rows[Index][MKT_CREATE_BY] as string;
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for MktCreateBy", value, value.ToString());
				Tables[MARKETING_TABLE].Rows[Index][MKT_CREATE_BY] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktCreateDt
		/// fild type :smalldatetime
		/// </summary>
		public DateTime MktCreateDt
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return (DateTime) Tables[MARKETING_TABLE].Rows[Index][MKT_CREATE_DT];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[MARKETING_TABLE].Rows[Index][MKT_CREATE_DT] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktLstMaintBy
		/// fild type :char(18)
		/// </summary>
		public string MktLstMaintBy
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return Tables[MARKETING_TABLE].Rows[Index][MKT_LST_MAINT_BY] as string;
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for MktLstMaintBy", value, value.ToString());
				Tables[MARKETING_TABLE].Rows[Index][MKT_LST_MAINT_BY] = value;
			}
		}

		/// <summary>
		/// MARKETING.MktLstMaintDt
		/// fild type :smalldatetime
		/// </summary>
		public DateTime MktLstMaintDt
		{
			get {
				if( _index < MarketingTable.Rows.Count && _index >= 0 )
            		return (DateTime) Tables[MARKETING_TABLE].Rows[Index][MKT_LST_MAINT_DT];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[MARKETING_TABLE].Rows[Index][MKT_LST_MAINT_DT] = value;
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
		/// Column order and types must match the getter casts: string for char and varchar,
		/// DateTime for smalldatetime, decimal for money.
		/// </summary>
		private void BuildDataTables()
		{
			var marketingTable = new DataTable(MARKETING_TABLE);
			marketingTable.Columns.Add(MKT_KEY, typeof (string));
			marketingTable.Columns.Add(MKT_NAME, typeof (string));
			marketingTable.Columns.Add(MKT_STATUS_CD, typeof (int));
			marketingTable.Columns.Add(MKT_TYPE_CD, typeof (int));
			marketingTable.Columns.Add(MKT_TARGET, typeof (string));
			marketingTable.Columns.Add(MKT_GOAL, typeof (string));
			marketingTable.Columns.Add(MKT_DESC, typeof (string));
			marketingTable.Columns.Add(MKT_BEGIN_DATE, typeof (DateTime));
			marketingTable.Columns.Add(MKT_END_DATE, typeof (DateTime));
			marketingTable.Columns.Add(MKT_EXPECTED_CHARGE, typeof (decimal));
			marketingTable.Columns.Add(MKT_REAL_CHARGE, typeof (decimal));
			marketingTable.Columns.Add(MKT_EXPECTED_OPPORTUNITIES, typeof (int));
			marketingTable.Columns.Add(MKT_REAL_OPPORTUNITIE, typeof (int));
			marketingTable.Columns.Add(MKT_CHARGE_DEPT, typeof (int));
			marketingTable.Columns.Add(MKT_CHARGE_EMP_NO, typeof (string));
			marketingTable.Columns.Add(MKT_CREATE_BY, typeof (string));
			marketingTable.Columns.Add(MKT_CREATE_DT, typeof (DateTime));
			marketingTable.Columns.Add(MKT_LST_MAINT_BY, typeof (string));
			marketingTable.Columns.Add(MKT_LST_MAINT_DT, typeof (DateTime));
			Tables.Add(marketingTable);
		}

		/// <summary>
		/// Appends an empty row and leaves Index where it was; callers set Index to Rows.Count - 1
		/// to address the new row.
		/// </summary>
		public void NewRow()
		{
			var newRow = Tables[MARKETING_TABLE].NewRow();
			Tables[MARKETING_TABLE].Rows.Add(newRow);
		}
	}
}
