/*
 * Wraps one CUST_CONSULTATION table in a DataSet and exposes one typed property per column, each
 * reading or writing a field of the row chosen by Index. Callers add a row with NewRow, point
 * Index at it, and then set or read properties. Every property goes through the same Index, so it
 * acts as a shared cursor over the table. Several string setters enforce maximum lengths before
 * writing. The serialization constructor relies on the base DataSet to restore the table.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.CustomerServiceCenter
{
	[Serializable]
	public class CustConsultationData : DataSet
	{
		#region Table and Column Name Constants
		public const string CUST_CONSULTATION_TABLE = "CUST_CONSULTATION";
		public const string CCN_CONS_NO = "CCN_CONS_NO";
		public const string CCN_CUST_KEY = "CCN_CUST_KEY";
		public const string CCN_CCM_KEY = "CCN_CCM_KEY";
		public const string CCN_STATUS_CD = "CCN_STATUS_CD";
		public const string CCN_CONS_TYPE_CD = "CCN_CONS_TYPE_CD";
		public const string CCN_EMER_CD = "CCN_EMER_CD";
		public const string CCN_CONS_CONTENT = "CCN_CONS_CONTENT";
		public const string CCN_ANSWER_FG = "CCN_ANSWER_FG";
		public const string CCN_ANSWER_DT = "CCN_ANSWER_DT";
		public const string CCN_VISITED_FG = "CCN_VISITED_FG";
		public const string CCN_VISITED_DT = "CCN_VISITED_DT";
		public const string CCN_CREATE_DT = "CCN_CREATE_DT";
		public const string CCN_LST_MAINT_DT = "CCN_LST_MAINT_DT";
		public const string CCN_CREATE_BY = "CCN_CREATE_BY";
		public const string CCN_LST_MAINT_BY = "CCN_LST_MAINT_BY";
		public const string CCN_REMARK = "CCN_REMARK";
		public const string CCN_DEFAULT = "CCN_DEFAULT";
		public const string CCN_ANSWER_EMP_NO = "CCN_ANSWER_EMP_NO";
		#endregion

		#region Constructors
		public CustConsultationData()
			: base()
		{
			this.BuildDataTables();
		}

		/// <summary>
		/// The base constructor restores the table from the stream, so BuildDataTables is skipped
		/// here. Calling it would try to add a second table with the same name and throw.
		/// </summary>
		public CustConsultationData(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Every getter casts the stored object directly. A field that was never set holds DBNull,
		/// so the cast throws InvalidCastException, and an Index at or past Rows.Count throws
		/// IndexOutOfRangeException.
		/// </summary>
		public string CcnConsNo
		{
			get { return (string)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CONS_NO]; }
			// A null value skips the length check and is written as is. A 19-character string
			// throws before the row is touched, while an 18-character one is stored.
			set { if (value != null && value.Length>18) throw new ArgumentOutOfRangeException("Invalid value for CcnConsNo", value, value.ToString()); else this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CONS_NO] = value; }
		}

		public string CcnAnswerEmpNo
		{
			get { return (string)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_ANSWER_EMP_NO]; }
			set { this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_ANSWER_EMP_NO] = value; }
		}
		
		/// <summary>
		/// Stored in a String column, matching the CCN_CUST_KEY column type built below; no length
		/// check applies to this setter.
		/// </summary>
		public string CcnCustKey
		{
			get { return (string)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CUST_KEY]; }
			set { this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CUST_KEY] = value; }
		}

		public string CcnCcmKey
		{
			get { return (string)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CCM_KEY]; }
			set { if (value != null && value.Length>18) throw new ArgumentOutOfRangeException("Invalid value for CcnCcmKey", value, value.ToString()); else this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CCM_KEY] = value; }
		}

		/// <summary>
		/// Short properties map to Int16 columns. Unboxing needs the stored value to be exactly a
		/// short, so the getter throws InvalidCastException when the field holds DBNull.
		/// </summary>
		public short CcnStatusCd
		{
			get { return (short)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_STATUS_CD]; }
			set { this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_STATUS_CD] = value; }
		}

		public short CcnConsTypeCd
		{
			get { return (short)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CONS_TYPE_CD]; }
			set { this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CONS_TYPE_CD] = value; }
		}

		public short CcnEmerCd
		{
			get { return (short)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_EMER_CD]; }
			set { this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_EMER_CD] = value; }
		}

		public string CcnConsContent
		{
			get { return (string)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CONS_CONTENT]; }
			// The limit is 500 characters here and for CcnDefault, 100 for CcnRemark, and 18 for
			// the other checked string fields.
			set { if (value != null && value.Length>500) throw new ArgumentOutOfRangeException("Invalid value for CcnConsContent", value, value.ToString()); else this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CONS_CONTENT] = value; }
		}

		/// <summary>
		/// Boolean column. Reading an unset flag throws because a fresh row holds DBNull, so set it
		/// after NewRow before reading it.
		/// </summary>
		public bool CcnAnswerFg
		{
			get { return (bool)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_ANSWER_FG]; }
			set { this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_ANSWER_FG] = value; }
		}

		public DateTime CcnAnswerDt
		{
			get { return (DateTime)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_ANSWER_DT]; }
			set { this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_ANSWER_DT] = value; }
		}

		public bool CcnVisitedFg
		{
			get { return (bool)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_VISITED_FG]; }
			set { this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_VISITED_FG] = value; }
		}

		public DateTime CcnVisitedDt
		{
			get { return (DateTime)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_VISITED_DT]; }
			set { this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_VISITED_DT] = value; }
		}

		public DateTime CcnCreateDt
		{
			get { return (DateTime)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CREATE_DT]; }
			set { this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CREATE_DT] = value; }
		}

		public DateTime CcnLstMaintDt
		{
			get { return (DateTime)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_LST_MAINT_DT]; }
			set { this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_LST_MAINT_DT] = value; }
		}

		public string CcnCreateBy
		{
			get { return (string)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CREATE_BY]; }
			set { if (value != null && value.Length>18) throw new ArgumentOutOfRangeException("Invalid value for CcnCreateBy", value, value.ToString()); else this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_CREATE_BY] = value; }
		}

		public string CcnLstMaintBy
		{
			get { return (string)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_LST_MAINT_BY]; }
			set { if (value != null && value.Length>18) throw new ArgumentOutOfRangeException("Invalid value for CcnLstMaintBy", value, value.ToString()); else this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_LST_MAINT_BY] = value; }
		}

		public string CcnRemark
		{
			get { return (string)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_REMARK]; }
			set { if (value != null && value.Length>100) throw new ArgumentOutOfRangeException("Invalid value for CcnRemark", value, value.ToString()); else this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_REMARK] = value; }
		}

		public string CcnDefault
		{
			get { return (string)Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_DEFAULT]; }
			set { if (value != null && value.Length>500) throw new ArgumentOutOfRangeException("Invalid value for CcnDefault", value, value.ToString()); else this.Tables[CUST_CONSULTATION_TABLE].Rows[Index][CCN_DEFAULT] = value; }
		}

		/// <summary>
		/// Zero-based position into the table's Rows collection, shared by every column property.
		/// It is not checked when set, so an out-of-range value only fails when a property is next
		/// accessed.
		/// </summary>
		private int _index = 0;

		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Column types set here must match the casts in the properties above: String, Int16,
		/// Boolean and DateTime. Changing one side alone makes the getters throw
		/// InvalidCastException.
		/// </summary>
		private void BuildDataTables()
        {
			// CUST_CONSULTATION
	        DataTable myTable = new DataTable(CUST_CONSULTATION_TABLE);
			myTable.Columns.Add(CCN_CONS_NO, typeof(System.String));
			myTable.Columns.Add(CCN_CUST_KEY, typeof(System.String));
			myTable.Columns.Add(CCN_CCM_KEY, typeof(System.String));
			myTable.Columns.Add(CCN_STATUS_CD, typeof(System.Int16));
			myTable.Columns.Add(CCN_CONS_TYPE_CD, typeof(System.Int16));
			myTable.Columns.Add(CCN_EMER_CD, typeof(System.Int16));
			myTable.Columns.Add(CCN_CONS_CONTENT, typeof(System.String));
			myTable.Columns.Add(CCN_ANSWER_FG, typeof(System.Boolean));
			myTable.Columns.Add(CCN_ANSWER_DT, typeof(System.DateTime));
			myTable.Columns.Add(CCN_VISITED_FG, typeof(System.Boolean));
			myTable.Columns.Add(CCN_VISITED_DT, typeof(System.DateTime));
			myTable.Columns.Add(CCN_CREATE_DT, typeof(System.DateTime));
			myTable.Columns.Add(CCN_LST_MAINT_DT, typeof(System.DateTime));
			myTable.Columns.Add(CCN_CREATE_BY, typeof(System.String));
			myTable.Columns.Add(CCN_LST_MAINT_BY, typeof(System.String));
			myTable.Columns.Add(CCN_REMARK, typeof(System.String));
			myTable.Columns.Add(CCN_DEFAULT, typeof(System.String));
			myTable.Columns.Add(CCN_ANSWER_EMP_NO, typeof(System.String));
			DataColumn[] PkColumns = new DataColumn[1];
			// The table must be added under CUST_CONSULTATION_TABLE, because every property looks
			// it up by that name.
			this.Tables.Add(myTable);
		}
		#endregion

		#region Misc Functions
		/// <summary>
		/// Creates a row with the table's schema and appends it at once, so it lands at position
		/// Rows.Count - 1 with every field DBNull. Index is left unchanged, so callers must set
		/// Index to that position before using the properties. For example, on an empty table the
		/// first call gives row 0, which matches the default Index.
		/// </summary>
		public DataRow NewRow()
        {
			DataRow newRow = this.Tables[CUST_CONSULTATION_TABLE].NewRow();
			this.Tables[CUST_CONSULTATION_TABLE].Rows.Add(newRow);
			return newRow;
		}
		#endregion
	}
}
