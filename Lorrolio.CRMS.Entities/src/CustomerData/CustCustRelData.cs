///*******************************************************************
///This object represents the properties and methods of a CUST_CUST_REL.
///*******************************************************************

using System;
using System.Data;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lorrolio.CRMS.Entities.CustomerData
{
	/// <summary>
	/// Builds an in-memory DataSet that holds one CUST_CUST_REL table with seven columns named by
	/// the public constants. Callers fill, read and serialize its rows through the standard DataSet
	/// API, using the constants as column names. The parameterless constructor creates the schema
	/// through BuildDataTables. The serialization constructor instead lets DataSet restore the
	/// tables and rows from the serialized state.
	/// </summary>
	[System.Serializable]
	public class CustCustRelData : DataSet
	{
		public const string CUST_CUST_REL_TABLE = "CUST_CUST_REL";
		public const string CCR_KEY = "CCR_KEY";
		public const string CCR_CUST_KEY = "CCR_CUST_KEY";
		public const string CCR_REL_CUST_KEY = "CCR_REL_CUST_KEY";
		public const string CCR_REL_TYP_CD = "CCR_REL_TYP_CD";
		public const string CCR_REL_MEMO = "CCR_REL_MEMO";
		public const string CCR_EFFECTIVE_DT = "CCR_EFFECTIVE_DT";
		public const string CCR_LST_MAINT_DT = "CCR_LST_MAINT_DT";

		public CustCustRelData()
		{
			// Calls local method
			BuildDataTables();
		}

		/// <summary>
		/// Initializes a new class instanc from serialization.
		/// </summary>
		/// <param name="info">Serialization Information</param>
		/// <param name="context">Serialization Context< /param >
		public CustCustRelData(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
			// Calls inherited Dataset Serialization
		}

		/// <summary>
		/// Fixes each column's CLR type here, so values stored in a row must convert to the listed
		/// Int32, Int16, String or DateTime type.
		/// </summary>
		private void BuildDataTables()
		{
			// CUST_CUST_REL
			DataTable mCustCustRelTable = new DataTable(CUST_CUST_REL_TABLE);
			mCustCustRelTable.Columns.Add(CCR_KEY, typeof(System.Int32));
			mCustCustRelTable.Columns.Add(CCR_CUST_KEY, typeof(System.Int32));
			mCustCustRelTable.Columns.Add(CCR_REL_CUST_KEY, typeof(System.Int32));
			mCustCustRelTable.Columns.Add(CCR_REL_TYP_CD, typeof(System.Int16));
			mCustCustRelTable.Columns.Add(CCR_REL_MEMO, typeof(System.String));
			mCustCustRelTable.Columns.Add(CCR_EFFECTIVE_DT, typeof(System.DateTime));
			mCustCustRelTable.Columns.Add(CCR_LST_MAINT_DT, typeof(System.DateTime));
			// The primary key is the pair of customer keys, not CCR_KEY: a second row with
			// CCR_CUST_KEY 10 and CCR_REL_CUST_KEY 20 is rejected with a ConstraintException,
			// while 20 and 10 is a different key and is accepted. Both key columns also become
			// non-null.
			DataColumn[] custCustRelTableKey = new DataColumn[2];
			custCustRelTableKey[0] = mCustCustRelTable.Columns[CCR_CUST_KEY];
			custCustRelTableKey[1] = mCustCustRelTable.Columns[CCR_REL_CUST_KEY];
			mCustCustRelTable.PrimaryKey = custCustRelTableKey;

			this.Tables.Add(mCustCustRelTable);
		}
	}
}
