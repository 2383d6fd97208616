/*
 * Typed DataSet holding one table of category-to-log link rows, with three Int32 columns keyed on
 * the link ID. The parameterless constructor builds the schema. The serialization constructor
 * leaves table rebuilding to the base DataSet, so calling BuildDataTables there as well would add
 * a second table of the same name.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
namespace Lorrolio.CRMS.Entities.CustomerData
{
	[Serializable]
	public class CategorylogData : DataSet
	{
		#region Constructors

		public CategorylogData() 
		{
			BuildDataTables();
		}

		public CategorylogData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region Methods

		private void BuildDataTables()
		{
			DataTable dtTable = new DataTable(CATEGORYLOG_TABLE);
			dtTable.Columns.Add(CATEGORYLOGID, typeof(Int32));
			dtTable.Columns.Add(CATEGORYID, typeof(Int32));
			dtTable.Columns.Add(LOGID, typeof(Int32));
			DataColumn[] pk = new DataColumn[1];
			pk[0] = dtTable.Columns[CATEGORYLOGID];
			// The single-column key lets Rows.Find look up a link by its ID and rejects a second
			// row with the same ID.
			dtTable.PrimaryKey = pk;
			Tables.Add(dtTable);
		}

		#endregion

		#region Constants

		public const string CATEGORYLOG_TABLE = "CategoryLog";

		public const string CATEGORYLOGID = "CategoryLogID";

		public const string CATEGORYID = "CategoryID";

		public const string LOGID = "LogID";

		#endregion
	}
}
