/*
 * Holds CUST_IDS rows in a DataSet with one table whose columns are named by the public string
 * constants, so callers read and write cells by those names. The default constructor builds the
 * schema. The serialization constructor only calls the base DataSet constructor, which restores
 * tables from the serialized data, and does not call BuildDataTables.
 */
using System;
using System.Data;

namespace Lorrolio.CRMS.Entities.CustomerData
{
	/**
	 * CustIdData Typed Dataset Class
	 *
	 * Description: 
	 *	This Class holds one or more CUST_IDS records
	 *	in a dataset object
	 */
	[Serializable()]
	public class CustIdData : DataSet
	{
		// Member
		public  const string CUST_IDS_TABLE = "CUST_IDS";
		public	const string CID_KEY = "CID_KEY";
		public	const string CID_CUST_KEY = "CID_CUST_KEY";
		public	const string CID_TYP_CD = "CID_TYP_CD";
		public	const string CID_ID = "CID_ID";
		public	const string CID_PRI_IND = "CID_PRI_IND";
		public	const string CID_STATUS = "CID_STATUS";
		public	const string CID_ID_SRC = "CID_ID_SRC";
		public	const string CID_ID_EXP_DT = "CID_ID_EXP_DT";
		public	const string CID_ISSUE_ST_CNTRY = "CID_ISSUE_ST_CNTRY";
		public	const string CID_LST_MAINT_DT = "CID_LST_MAINT_DT";
		public  const string CDE_CODE_DESCR = "CDE_CODE_DESCR";
		
		//****** Constructor Logic ******

		public CustIdData()
		{
			BuildDataTables();
		}

		// Constructor for serialization
		public CustIdData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) 
		{
		}
		
		/// <summary>
		/// Creates the CUST_IDS table and adds it to Tables. It runs once per instance, because the
		/// DataSet rejects a second table with the same name.
		/// </summary>
		private void BuildDataTables()
		{				
			DataTable tableCUST_IDS = new DataTable(CUST_IDS_TABLE);			
			
			tableCUST_IDS.Columns.Add(CID_KEY, typeof(Int32));
			tableCUST_IDS.Columns.Add(CID_CUST_KEY, typeof(String));
			tableCUST_IDS.Columns.Add(CID_TYP_CD, typeof(Int16));
			tableCUST_IDS.Columns.Add(CID_ID, typeof(String));
			tableCUST_IDS.Columns.Add(CID_PRI_IND, typeof(Int16));
			tableCUST_IDS.Columns.Add(CID_STATUS, typeof(Int16));
			tableCUST_IDS.Columns.Add(CID_ID_SRC, typeof(String));
			tableCUST_IDS.Columns.Add(CID_ID_EXP_DT, typeof(DateTime));
			tableCUST_IDS.Columns.Add(CID_ISSUE_ST_CNTRY, typeof(String));
			tableCUST_IDS.Columns.Add(CID_LST_MAINT_DT, typeof(DateTime));
			tableCUST_IDS.Columns.Add(CDE_CODE_DESCR, typeof(String));
			
			// The key is the pair of type code and ID, not CID_KEY. Two rows with the same pair
			// (say type 1 and ID "A") are rejected on add, and neither key column accepts DBNull.
			DataColumn[] pk = new DataColumn[2];

			pk[0] = tableCUST_IDS.Columns[CID_TYP_CD];
			pk[1] = tableCUST_IDS.Columns[CID_ID];

			tableCUST_IDS.PrimaryKey = pk;

			Tables.Add(tableCUST_IDS);			
		}
	}
}
