/*
 * Describes a city lookup DataSet with one DICT_CITIES table holding the city ID and name, a code,
 * parent country and province IDs, an area code and a ZIP, keyed on CITY_ID. The parameterless
 * constructor builds the empty schema. The serialization constructor restores the tables from the
 * stream instead.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities
{
	/// <summary>
	/// Summary description for DictCityData.
	/// </summary>
	[Serializable()]
	public class DictCityData : DataSet
    {
        public const string DICT_CITIES_TABLE = "DICT_CITIES";
		public const string CITY_ID = "CITY_ID";
		public const string CITY  = "CITY";
		public const string PY_CODE  = "PY_CODE";
		public const string COUNTRY_ID = "COUNTRY_ID";
		public const string PROVINCE_ID = "PROVINCE_ID";
		public const string AREA_CODE = "AREA_Code";
		public const string ZIP = "ZIP";

        public DictCityData()
        {
            // 建立資料表的 Schema ...
            this.BuildDataTables() ;
        }

        /// <summary>
        /// The base constructor restores the tables, so BuildDataTables is skipped; adding a second
        /// DICT_CITIES table would fail on the duplicate name.
        /// </summary>
        public DictCityData(SerializationInfo info, StreamingContext context) 
            : base(info, context) 
        {
        }

        /// <summary>
        /// 建立 Schema
        /// </summary>
        /// <remarks>
        /// 包含回傳的資料集所需要的資料表 Schema
        /// </remarks>
        private void BuildDataTables()
        {
			// 建立資料表, DICT_CITIES....
            DataTable table = new DataTable(DICT_CITIES_TABLE) ;

            // 建立 DICT_CITIES 資料表的欄位
            table.Columns.Add(CITY_ID, typeof(int));
            table.Columns.Add(CITY, typeof(string));
            table.Columns.Add(PY_CODE, typeof(string));
            table.Columns.Add(COUNTRY_ID, typeof(int));
            table.Columns.Add(PROVINCE_ID, typeof(int));
            table.Columns.Add(AREA_CODE, typeof(string));
            table.Columns.Add(ZIP, typeof(string));
            // 設定 CITY_ID 為主鍵
            DataColumn[] pk = new DataColumn [1] ;
            // With CITY_ID as primary key, the table rejects a second row with the same city ID
            // and lets Rows.Find locate a city by its ID.
            pk[0] = table.Columns[CITY_ID] ;
            table.PrimaryKey = pk ;
          
            // 將資料表加入集合
            this.Tables.Add(table) ;
        } 
    }
}
