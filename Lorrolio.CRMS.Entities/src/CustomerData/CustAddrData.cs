/*
 * Defines a DataSet whose schema holds one customer address table, CUST_ADDR, keyed by CA_KEY. The
 * default constructor builds that table and its columns. The serialization constructor leaves
 * setup to the base DataSet deserialization. No row accessors exist here, so callers read and
 * write cells by table and column name using the public constants.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.CustomerData
{
	[Serializable]
	public class CustAddrData:DataSet
	{
		#region member constants 
		/// <summary>
		/// These names are the keys callers pass to Tables[...] and row[...]. Changing a value
		/// renames the table or column the schema is built with, so any code that matches by the
		/// literal string stops finding it.
		/// </summary>
		public const string CUST_ADDR_TABLE = "CUST_ADDR";
		public const string CA_KEY = "CA_KEY";
		public const string CA_CUST_KEY = "CA_CUST_KEY";
		public const string CA_ADDR_STAT = "CA_ADDR_STAT";
		public const string CA_ADDR_TYP = "CA_ADDR_TYP";
		public const string CA_ADDR_PRI_IND = "CA_ADDR_PRI_IND";
		public const string CA_ADDR_LINE1 = "CA_ADDR_LINE1";
		public const string CA_ADDR_LINE2 = "CA_ADDR_LINE2";
		public const string CA_ADDR_STREET_NO = "CA_ADDR_STREET_NO";
		public const string CA_ADDR_STREET_DIR = "CA_ADDR_STREET_DIR";
		public const string CA_ADDR_STREET_NM = "CA_ADDR_STREET_NM";
		public const string CA_ADDR_STREET_TYP = "CA_ADDR_STREET_TYP";
		public const string CA_ADDR_CITY = "CA_ADDR_CITY";
		public const string CA_ADDR_COUNTY = "CA_ADDR_COUNTY";
		public const string CA_ADDR_STATE = "CA_ADDR_STATE";
		public const string CA_ADDR_ZIP_CD = "CA_ADDR_ZIP_CD";
		public const string CA_ADDR_APT_NO = "CA_ADDR_APT_NO";
		public const string CA_ADDR_RURAL = "CA_ADDR_RURAL";
		public const string CA_ADDR_AREA = "CA_ADDR_AREA";
		public const string CA_ADDR_TOWN = "CA_ADDR_TOWN";
		public const string CA_ADDR_COMPLEX = "CA_ADDR_COMPLEX";
		public const string CA_ADDR_BUILDING = "CA_ADDR_BUILDING";
		public const string CA_ADDR_BOX_NO = "CA_ADDR_BOX_NO";
		public const string CA_ADDR_COMPLEX_NM = "CA_ADDR_COMPLEX_NM";
		public const string CA_ADDR_COUNTRY = "CA_ADDR_COUNTRY";
		public const string CA_LST_MAINT_DT = "CA_LST_MAINT_DT";
		#endregion

		#region Public Methods
		public CustAddrData()
		{
			// Builds the schema up front, so a new instance already holds the empty CUST_ADDR
			// table before any rows are added.
			BuildDataTables();
		}
		/// <summary>
		/// Does not call BuildDataTables; the base constructor restores what was serialized. Adding
		/// the table again would collide with the existing CUST_ADDR name, which the Tables
		/// collection rejects.
		/// </summary>
		public CustAddrData(SerializationInfo info, StreamingContext context)
			:base(info, context)
		{	
		}
		#endregion

		#region protected methods

		
		private void BuildDataTables()
		{
			//cust_addr
			DataTable custAddr = new DataTable(CUST_ADDR_TABLE);	
			// Type.GetType with a full name resolves these core types. Both key columns are Int32,
			// CA_ADDR_STAT, CA_ADDR_TYP and CA_ADDR_PRI_IND are Int16, the address parts are
			// strings and CA_LST_MAINT_DT is DateTime.
			custAddr.Columns.Add(CA_KEY,System.Type.GetType("System.Int32"));
			custAddr.Columns.Add(CA_CUST_KEY,System.Type.GetType("System.Int32"));
			custAddr.Columns.Add(CA_ADDR_STAT,System.Type.GetType("System.Int16"));
			custAddr.Columns.Add(CA_ADDR_TYP,System.Type.GetType("System.Int16"));
			custAddr.Columns.Add(CA_ADDR_PRI_IND,System.Type.GetType("System.Int16"));
			custAddr.Columns.Add(CA_ADDR_LINE1,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_LINE2,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_STREET_NO,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_STREET_DIR,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_STREET_NM,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_STREET_TYP,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_CITY,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_COUNTY,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_STATE,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_ZIP_CD,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_APT_NO,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_RURAL,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_AREA,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_TOWN,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_COMPLEX,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_BUILDING,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_BOX_NO,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_COMPLEX_NM,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_ADDR_COUNTRY,System.Type.GetType("System.String"));
			custAddr.Columns.Add(CA_LST_MAINT_DT,System.Type.GetType("System.DateTime"));
			// Setting CA_KEY as the primary key also makes that column unique and non-null. Adding
			// two rows with the same CA_KEY, or a row with no CA_KEY, therefore throws, and
			// Rows.Find can look rows up by key.
			DataColumn[] Key=new DataColumn[1];
			Key[0]=custAddr.Columns[CA_KEY];
			custAddr.PrimaryKey=Key;

			// Only this one table is added, so after construction the Tables collection holds
			// exactly one entry.
			this.Tables.Add(custAddr);

		}
		#endregion

	}
}
