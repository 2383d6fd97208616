/*
 * Typed DataSet holding a single table of customer comment rows, with eleven columns keyed on the
 * comment key. Only the parameterless constructor builds the schema; the serialization constructor
 * relies on the base DataSet to restore the tables it was given. The public constants are the
 * column and table names, so callers can index rows without repeating the literals.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
namespace Lorrolio.CRMS.Entities.CustomerData
{
	[Serializable]
	public class CustCommentData : DataSet
	{
		#region Constructors

		public CustCommentData() 
		{
			BuildDataTables();
		}

		public CustCommentData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region Methods

		private void BuildDataTables()
		{
			DataTable dtTable = new DataTable(CUST_COMMENTS_TABLE);
			dtTable.Columns.Add(CCO_KEY, typeof(Int32));
			dtTable.Columns.Add(CCO_CUST_KEY, typeof(Int32));
			dtTable.Columns.Add(CCO_SEQ, typeof(Int32));
			// The comment type code is an Int16 column, so a value assigned to it must convert to
			// a short or the row rejects it.
			dtTable.Columns.Add(CCO_CMNT_TYP_CD, typeof(Int16));
			dtTable.Columns.Add(CCO_CMNT_LINE, typeof(String));
			dtTable.Columns.Add(CCO_CMNT_DATE, typeof(DateTime));
			// The org unit key and employee ID are text columns, unlike the integer customer key
			// above.
			dtTable.Columns.Add(CCO_ORG_UNIT_KEY, typeof(String));
			dtTable.Columns.Add(CCO_EMP_ID, typeof(String));
			dtTable.Columns.Add(CCO_EFF_FRM_DT, typeof(DateTime));
			dtTable.Columns.Add(CCO_EFF_TO_DT, typeof(DateTime));
			dtTable.Columns.Add(CCO_LST_MAINT_DT, typeof(DateTime));
			// Only CCO_KEY is unique, so the same customer key and sequence number may appear on
			// many rows.
			DataColumn[] pk = new DataColumn[1];
			pk[0] = dtTable.Columns[CCO_KEY];
			dtTable.PrimaryKey = pk;
			Tables.Add(dtTable);
		}

		#endregion

		#region Constants

		public const string CUST_COMMENTS_TABLE = "CUST_COMMENTS";

		public const string CCO_KEY = "CCO_KEY";

		public const string CCO_CUST_KEY = "CCO_CUST_KEY";

		public const string CCO_SEQ = "CCO_SEQ";

		public const string CCO_CMNT_TYP_CD = "CCO_CMNT_TYP_CD";

		public const string CCO_CMNT_LINE = "CCO_CMNT_LINE";

		public const string CCO_CMNT_DATE = "CCO_CMNT_DATE";

		public const string CCO_ORG_UNIT_KEY = "CCO_ORG_UNIT_KEY";

		public const string CCO_EMP_ID = "CCO_EMP_ID";

		public const string CCO_EFF_FRM_DT = "CCO_EFF_FRM_DT";

		public const string CCO_EFF_TO_DT = "CCO_EFF_TO_DT";

		public const string CCO_LST_MAINT_DT = "CCO_LST_MAINT_DT";


		#endregion
	}
}
