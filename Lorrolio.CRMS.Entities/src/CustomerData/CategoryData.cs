using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.CustomerData
{
	/// <summary>
	/// Summary description for CategoryData
	/// </summary>
    [Serializable()]
    public class CategoryData : DataSet
    {
        public const string CATEGORY_TABLE = "Category" ;
        public const string CATEGORYID = "CategoryID" ;
        public const string CATEGORYNAME = "CategoryName";

        /// <summary>
        /// The schema is built only for new instances. The deserialization constructor below
        /// restores tables from the stream instead.
        /// </summary>
        public CategoryData()
        { 
            // 建立資料表的 Schema ...
            this.BuildDataTables() ;
        }

        /// <summary>
        /// This is called by DataSet deserialization. It leaves table creation to the serialized
        /// data, so BuildDataTables must not run again here or it would add a duplicate table name.
        /// </summary>
        public CategoryData(SerializationInfo info, StreamingContext context) 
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
            // 建立資料表, Category
            // 包含 CategoryID 和 CategoryName 等欄位
            DataTable table = new DataTable(CATEGORY_TABLE) ;

            // 建立 Category 資料表的欄位
            table.Columns.Add(CATEGORYID, typeof(int));
            table.Columns.Add(CATEGORYNAME, typeof(string));
            // 設定 CategoryID 為主鍵
            DataColumn[] pk = new DataColumn [1] ;
            // CategoryID is the only key column. Category rows can be looked up with Rows.Find,
            // and a duplicate or null CategoryID throws when the row is added.
            pk[0] = table.Columns[CATEGORYID] ;
            table.PrimaryKey = pk ;
          
            // 將資料表加入集合
            this.Tables.Add(table) ;
        } 
    }
}
