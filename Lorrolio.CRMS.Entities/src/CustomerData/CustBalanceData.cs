/*
 * Defines a DataSet holding a single CUST_BALANCE table, with every table and column name exposed
 * as a public constant so callers can index rows by name. The parameterless constructor builds the
 * schema, and the serialization constructor leaves restoring the table to the DataSet base.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.CustomerData
{
	[Serializable]
	public class CustBalanceData : DataSet
	{
		#region Table and Column Name Constants
		public const string CUST_BALANCE_TABLE = "CUST_BALANCE";
		public const string CB_KEY = "CB_KEY";
		public const string CB_CUST_KEY = "CB_CUST_KEY";
		public const string CB_NO_SERVICE = "CB_NO_SERVICE";
		public const string CB_NO_ACCOUNT = "CB_NO_ACCOUNT";
		public const string CB_TOT_ORI_DEP_AMT = "CB_TOT_ORI_DEP_AMT";
		public const string CB_TOT_ORI_LN_AMT = "CB_TOT_ORI_LN_AMT";
		public const string CB_TOT_ORI_INV_AMT = "CB_TOT_ORI_INV_AMT";
		public const string CB_TOT_ORI_LM_AMT = "CB_TOT_ORI_LM_AMT";
		public const string CB_TOT_DEP_AMT = "CB_TOT_DEP_AMT";
		public const string CB_TOT_LOAN_AMT = "CB_TOT_LOAN_AMT";
		public const string CB_TOT_INV_AMT = "CB_TOT_INV_AMT";
		public const string CB_TOT_LMT_AMT = "CB_TOT_LMT_AMT";
		public const string CB_LST_MAINT_DT = "CB_LST_MAINT_DT";
		#endregion

		#region Constructors
		public CustBalanceData()
			: base()
		{
			this.BuildDataTables();
		}

		/// <summary>
		/// Tables come back from the serialized stream through the base constructor, so
		/// BuildDataTables is not called here. Calling it would add a second CUST_BALANCE table,
		/// and the collection would throw for the duplicate name.
		/// </summary>
		public CustBalanceData(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region Methods
		private void BuildDataTables()
        {
			// CUST_BALANCE
	        DataTable myTable = new DataTable(CUST_BALANCE_TABLE);
			myTable.Columns.Add(CB_KEY, typeof(System.Int32));
			myTable.Columns.Add(CB_CUST_KEY, typeof(System.Int32));
			myTable.Columns.Add(CB_NO_SERVICE, typeof(System.Int16));
			myTable.Columns.Add(CB_NO_ACCOUNT, typeof(System.Int16));
			myTable.Columns.Add(CB_TOT_ORI_DEP_AMT, typeof(System.Int32));
			myTable.Columns.Add(CB_TOT_ORI_LN_AMT, typeof(System.Int32));
			myTable.Columns.Add(CB_TOT_ORI_INV_AMT, typeof(System.Int32));
			myTable.Columns.Add(CB_TOT_ORI_LM_AMT, typeof(System.Int32));
			myTable.Columns.Add(CB_TOT_DEP_AMT, typeof(System.Int32));
			myTable.Columns.Add(CB_TOT_LOAN_AMT, typeof(System.Int32));
			myTable.Columns.Add(CB_TOT_INV_AMT, typeof(System.Int32));
			myTable.Columns.Add(CB_TOT_LMT_AMT, typeof(System.Int32));
			myTable.Columns.Add(CB_LST_MAINT_DT, typeof(System.DateTime));
			// Making CB_KEY the primary key also makes that column unique and non-null, so adding
			// a row with a missing or repeated CB_KEY throws, and Rows.Find can look rows up by
			// it.
			DataColumn[] PkColumns = new DataColumn[1];
			PkColumns[0] = myTable.Columns[CB_KEY];
			myTable.PrimaryKey = PkColumns;
			this.Tables.Add(myTable);
		}
		#endregion
	}
}
