/*
 * Describes a user-account DataSet with one users table holding the user ID, password, name,
 * employee key, group and role IDs, a remark and a last-maintained date, keyed on USER_ID. The
 * parameterless constructor builds the empty schema. The serialization constructor restores the
 * tables from the stream.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.UserData
{
	/// <summary>
	/// Summary description for UserData
	/// </summary>
    [Serializable()]
    public class UserData: DataSet
    {
        public const string USER_TABLE = "users" ;
        public const string USER_ID = "USER_ID";
        public const string USER_PASSWORD = "USER_PASSWORD";
        public const string USER_NAME = "USER_NAME";
        public const string USER_EMP_KEY = "USER_EMP_KEY";
        public const string USER_GRP_ID = "USER_GRP_ID";
        public const string USER_Role_ID = "USER_Role_ID";
        public const string USER_REMARK = "USER_REMARK";
        public const string USER_LST_MAINT_DT = "USER_LST_MAINT_DT";

        public UserData()
        { 
            // 建立資料表的 Schema ...
            this.BuildDataTables() ;
        }

        /// <summary>
        /// The base constructor rebuilds the tables from the stream, so BuildDataTables is skipped;
        /// adding a second users table would fail on the duplicate name.
        /// </summary>
        public UserData(SerializationInfo info, StreamingContext context) 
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
            // 建立資料表, users
            DataTable table = new DataTable(USER_TABLE) ;

            // 建立 users 資料表的欄位
            table.Columns.Add(USER_ID, typeof(string));
            table.Columns.Add(USER_PASSWORD, typeof(string));
            table.Columns.Add(USER_NAME, typeof(string));
            table.Columns.Add(USER_EMP_KEY, typeof(string));
            table.Columns.Add(USER_GRP_ID, typeof(int));
            table.Columns.Add(USER_Role_ID, typeof(int));
            table.Columns.Add(USER_REMARK, typeof(string));
            table.Columns.Add(USER_LST_MAINT_DT, typeof(DateTime));
            
            // 設定 USER_ID 為主鍵
            DataColumn[] pk = new DataColumn [1] ;
            // Making USER_ID the primary key marks the column unique and non-nullable. A row with
            // a repeated or missing user ID is rejected, and Rows.Find can look a user up by ID.
            pk[0] = table.Columns[USER_ID] ;
            table.PrimaryKey = pk ;
          
            // 將資料表加入集合
            this.Tables.Add(table) ;
        } 
    }
}
