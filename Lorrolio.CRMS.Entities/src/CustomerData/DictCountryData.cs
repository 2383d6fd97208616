/*
 * Builds a DataSet with one country lookup table of four columns, keyed on the pair of country id
 * and country name. It has no row accessors, so callers reach rows through Tables.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities
{
	/// <summary>
	/// Represents a strong DataSet.
	/// </summary>
	[Serializable]
	public class DictCountryData : DataSet
	{
		/// <summary>
		/// Represents the strong named DataTable class.
		/// </summary>
		public const string DICT_COUNTRIES_TABLE = "DICT_COUNTRIES";
		public const string COUNTRY_ID = "COUNTRY_ID";
		public const string COUNTRY = "COUNTRY";
		public const string PY_CODE = "PY_CODE";
		public const string COUNTRY_CODE = "COUNTRY_CODE";
		public DictCountryData()
		{
            BuildDataTables();
		}

		// Serialization Constructor
		public DictCountryData(SerializationInfo info, StreamingContext context) : base(info, context)
		{}
		/// <summary>
		/// Runs only from the parameterless constructor; the serialization constructor leaves
		/// schema and rows to the base DataSet restore.
		/// </summary>
		private void BuildDataTables()
		{
			// DICT_COUNTRIES
			DataTable tableDICT_COUNTRIES = new DataTable(DICT_COUNTRIES_TABLE);
			tableDICT_COUNTRIES.Columns.Add(COUNTRY_ID, typeof(int));
			tableDICT_COUNTRIES.Columns.Add(COUNTRY, typeof(string));
			tableDICT_COUNTRIES.Columns.Add(PY_CODE, typeof(string));
			tableDICT_COUNTRIES.Columns.Add(COUNTRY_CODE, typeof(string));
			// The key is composite, so two rows may share an id if their names differ; adding a
			// repeated id-and-name pair throws a ConstraintException.
			DataColumn[] keys= new DataColumn[2];
			keys[0] = tableDICT_COUNTRIES.Columns[COUNTRY_ID];
			keys[1] = tableDICT_COUNTRIES.Columns[COUNTRY];
			tableDICT_COUNTRIES.PrimaryKey = keys;
			Tables.Add(tableDICT_COUNTRIES);
		}
	}
}
