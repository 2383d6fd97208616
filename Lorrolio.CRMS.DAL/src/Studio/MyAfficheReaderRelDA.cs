/*
 * Manages rows of MY_AFFICHE_READER_REL, each pairing an affiche key with an employee number. Some
 * queries are format templates declared as fields and filled with string.Format. Insert, update
 * and single delete read their values from row 0 of the entity's table and bind them as
 * SqlParameters. Add takes its key from GetMaxId before inserting and returns the key that was
 * written.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;

namespace Lorrolio.CRMS.DAL.Studio
{
    /// <summary>
    /// 数据访问类:MyAfficheReaderRel
    /// </summary>
    public class MyAfficheReaderRelDA
    {
        public const string CALENDAR_COMM_SQL = "SELECT * FROM MY_AFFICHE_READER_REL ";
        public static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Both placeholders sit inside quotes. {0} receives an int, which SQL Server converts when
        /// comparing, and {1} must be escaped first.
        /// </summary>
        public static readonly string EXIST_SQL = "SELECT MARR_KEY FROM MY_AFFICHE_READER_REL WHERE MARR_MA_KEY = '{0}' AND MARR_EMP_NO = '{1}'";
        public static readonly string SEARCH_RECEIVER_BYID = "SELECT * FROM MY_AFFICHE_READER_REL WHERE MARR_MA_KEY = '{0}'";
        public static readonly string DEL_RECEIVER_LIST_BYAFFICHEID = "DELETE FROM MY_AFFICHE_READER_REL WHERE MARR_MA_KEY = '{0}'";

        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 得到最大ID
        /// </summary>	
        public int GetMaxId()
        {
            return database.GetMaxID("MARR_KEY", "MY_AFFICHE_READER_REL");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int afficheNo, string empNo)
        {
            // afficheNo is an int and goes in unescaped, while empNo has its single quotes
            // doubled.
            return database.Exists(string.Format(EXIST_SQL, afficheNo, EscapeSqlValue(empNo)));
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(MyAfficheReaderRelData afficheRelReal)
        {
            // MarrKey is set from GetMaxId before row 0 is read. Both the insert and the return
            // value take MARR_KEY from that row.
            afficheRelReal.MarrKey = GetMaxId();

            // The entity's table must hold at least one row, and an empty table throws here. Only
            // the first row is written.
            DataRow dr = afficheRelReal.Tables["MY_AFFICHE_READER_REL"].Rows[0];

            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into MY_AFFICHE_READER_REL(");
            strSql.Append("MARR_KEY,MARR_MA_KEY,MARR_EMP_NO)");
            strSql.Append(" values (");
            strSql.Append("@MARR_KEY,@MARR_MA_KEY,@MARR_EMP_NO)");
            SqlParameter[] parameters ={
					new SqlParameter("@MARR_KEY", SqlDbType.Int,4),
					new SqlParameter("@MARR_MA_KEY", SqlDbType.Int,4),
					new SqlParameter("@MARR_EMP_NO", SqlDbType.NVarChar)};
            parameters[0].Value = dr["MARR_KEY"];
            parameters[1].Value = dr["MARR_MA_KEY"];
            parameters[2].Value = dr["MARR_EMP_NO"];

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
            // The key is parsed from the row's text, so the row must hold a whole number.
            return int.Parse(dr["MARR_KEY"].ToString());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(MyAfficheReaderRelData afficheRelReal)
        {
            // MARR_KEY selects the row to change and is not itself updated.
            DataRow dr = afficheRelReal.Tables["MY_AFFICHE_READER_REL"].Rows[0];

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update MY_AFFICHE_READER_REL set ");
            strSql.Append("MARR_MA_KEY=@MARR_MA_KEY,");
            strSql.Append("MARR_EMP_NO=@MARR_EMP_NO");
            strSql.Append(" where MARR_KEY=@MARR_KEY");
            SqlParameter[] parameters ={
					new SqlParameter("@MARR_KEY", SqlDbType.Int,4),
					new SqlParameter("@MARR_MA_KEY", SqlDbType.Int,4),
					new SqlParameter("@MARR_EMP_NO", SqlDbType.NVarChar)};
            parameters[0].Value = dr["MARR_KEY"];
            parameters[1].Value = dr["MARR_MA_KEY"];
            parameters[2].Value = dr["MARR_EMP_NO"];
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int MARR_KEY)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete MY_AFFICHE_READER_REL ");
            strSql.Append(" where MARR_KEY=@MARR_KEY");
            SqlParameter[] parameters = { new SqlParameter("@MARR_KEY", SqlDbType.Int, 4) };
            parameters[0].Value = MARR_KEY;
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除公告接收者
        /// </summary>
        public void DeleteReciverList(int afficheId)
        {

            // Removes every reader of one affiche in a single statement, with the int id formatted
            // into the quoted template.
            database.ExecuteNonquery(string.Format(DEL_RECEIVER_LIST_BYAFFICHEID, afficheId));
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from MY_AFFICHE_READER_REL ");
            // strWhere must be a full condition without the where keyword. A null value throws,
            // and a blank one returns every row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // Rows come back ordered by key, unlike GetReceiveList, which leaves the order to the
            // database.
            strSql.Append(" order by MARR_KEY ");
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "MY_AFFICHE_READER_REL");
            return ds;
        }

        /// <summary>
        /// 获得接收列表
        /// </summary>
        public DataSet GetReceiveList(int afficheId)
        {
            DataSet ds = new DataSet();
            // Always returns a DataSet, which is empty when the affiche has no readers.
            database.LoadData(string.Format(SEARCH_RECEIVER_BYID, afficheId), ds, "MY_AFFICHE_READER_REL");
            return ds;
        }
    }
}
