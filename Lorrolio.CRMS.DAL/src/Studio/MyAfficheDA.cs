/*
 * Reads and writes MY_AFFICHE notice records and their reader rows in MY_AFFICHE_READER_REL, using
 * the static SqlHelper shared by every instance. Add assigns a new key from GetMaxId before
 * inserting, and Update rewrites the notice and replaces its reader rows in one transaction.
 * Comma-separated receiver lists end with a trailing comma: receiverListExist builds one in that
 * form, and GetReaderToDtByAfficheId expects it. Most lookups splice values into the SQL templates
 * below with String.Format, and string values go through SqlText first. Several query methods also
 * append caller-supplied WHERE fragments verbatim.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;
namespace Lorrolio.CRMS.DAL.Studio
{
	public class MyAfficheDA
	{
        /// <summary>
        /// A single static helper serves all instances, and Update and DelteAfficheAndReciver take
        /// their connection from its Conn property.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();
        public static readonly string EXIST_SQL = "SELECT MA_KEY FROM MY_AFFICHE WHERE MA_TITLE = '{0}' AND MA_EFF_DT = '{1}'"; //标题和有效期是否已存在
        public static readonly string EXIST_SQL_ID = "SELECT * FROM MY_AFFICHE WHERE MA_KEY = '{0}'"; //公告id是否已存在
        public static readonly string SEARCH_EFF_SQL = "SELECT MA_KEY FROM MY_AFFICHE WHERE MA_EFF_DT < '{0}' and MA_CREATE_BY='{1}'";  //根据有效期早于指定时间查找公告ID
        public static readonly string AFFICHE_NEW_ITEMS = "SELECT TOP {0} * FROM MY_AFFICHE ORDER BY MA_CREATE_DT DESC";  // 加载最新信息公告栏内容
        public static readonly string AFFICHE_ISSUE =  "UPDATE MY_AFFICHE SET MA_STATUS_CD = 1 WHERE MA_KEY = {0} ";  // 公告发布
        public static readonly string DEL_AFFICHE = "DELETE MY_AFFICHE WHERE MA_KEY= {0} and MA_CREATE_BY='{1}'";  // 删除公告
        /// <summary>
        /// {0} receives the optional " top N" clause from GetAuthorList. The left join yields one
        /// row per reader, so DISTINCT collapses a notice with several readers back to one row.
        /// </summary>
        public static readonly string SEARCH_AUTHOR_AFFICHE = "select distinct {0} MA_KEY,MA_TITLE,MA_LST_MAINT_DT,MA_ISSUE_DT,MA_STATUS_CD,MA_CREATE_BY from MY_AFFICHE a left join MY_AFFICHE_READER_REL b on a.MA_KEY = b.MARR_MA_KEY "; // 根据相关条件查询符合条件的公告内容
        public const string AFFICHE_COMM_SQL = "SELECT * FROM MY_AFFICHE "; // 根据相关编号查询公告相关信息

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so a value stays inside its quoted literal; for example,
            // O'Neil becomes O''Neil. Null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

		/// <summary>
		/// 取此最大编号
		/// </summary>
		public int GetMaxId()
		{
			// Returns whatever SqlHelper.GetMaxID yields for MA_KEY, and Add uses that value
			// directly as the new key.
			return database.GetMaxID("MA_KEY", "MY_AFFICHE");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string afficheTitle, string effDT)
		{
			// Both values are quoted in EXIST_SQL, so the effective date is compared in whatever
			// form the caller passes it.
			return database.Exists(String.Format(EXIST_SQL,SqlText(afficheTitle),SqlText(effDT)));
		}

        /// <summary>
        /// 接受者列表是否未被修改
        /// </summary>
        public bool receiverListExist(string newReceiveList,int afficheId)
        {
            // Rows come back in the order the database returns them, with no ORDER BY.
            string sqlString = String.Format("SELECT * FROM MY_AFFICHE_READER_REL WHERE MARR_MA_KEY = {0}", afficheId);

            string resultList = "";
            DataSet ds = new DataSet();
            database.LoadData(sqlString, ds, "MY_AFFICHE_READER_REL");
            DataTable list = ds.Tables["MY_AFFICHE_READER_REL"];
            if (list.Rows.Count > 0)
            {   
                for (int i = 0; i < list.Rows.Count; i++)
                {
                    // Builds a string such as "E1,E2," from rows E1 and E2. The trailing comma
                    // matches the form callers pass in.
                    if (i == 0)
                        resultList = list.Rows[i]["MARR_EMP_NO"].ToString();
                    else
                        resultList = resultList + "," + list.Rows[i]["MARR_EMP_NO"].ToString();
                }
                resultList += ",";
            }
            // The comparison is an exact string match, so the same readers in a different order,
            // or with extra spaces, count as changed. With no reader rows resultList stays "", so
            // it matches only an empty list.
            if (newReceiveList == resultList)
                return true;
            else
                return false;
        }

		/// <summary>
        /// id公告是否存在
		/// </summary>
		public bool ExistByAfficheId(int afficheId)
		{
            return database.Exists(String.Format(EXIST_SQL_ID, afficheId));
        }

        /**
    	 * 增加一条数据
    	 */
    	public int Add(MyAfficheData afficheReal)
    	{
            // The key comes from GetMaxId, and the return value is read back from the row's MA_KEY
            // column after MaKey is set.
            afficheReal.MaKey = GetMaxId();
            // Only the first row of MyAfficheTable is inserted; any other rows are ignored.
            DataRow mrow = afficheReal.MyAfficheTable.Rows[0];

            StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into MY_AFFICHE(");
            strSql.Append("MA_KEY,MA_TITLE,MA_CONTENT,MA_ISSUE_DT,MA_TYPE_CD,MA_STATUS_CD,MA_EFF_DT,MA_CREATE_BY,MA_CREATE_DT,MA_LST_MAINT_BY,MA_LST_MAINT_DT)");
            strSql.Append(" values (");
            strSql.Append("@MA_KEY,@MA_TITLE,@MA_CONTENT,@MA_ISSUE_DT,@MA_TYPE_CD,@MA_STATUS_CD,@MA_EFF_DT,@MA_CREATE_BY,@MA_CREATE_DT,@MA_LST_MAINT_BY,@MA_LST_MAINT_DT)");
			SqlParameter[] parameters = {
					new SqlParameter("@MA_KEY", SqlDbType.Int,4),
					new SqlParameter("@MA_TITLE", SqlDbType.NVarChar),
                    new SqlParameter("@MA_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@MA_ISSUE_DT", SqlDbType.DateTime),
					new SqlParameter("@MA_TYPE_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@MA_STATUS_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@MA_EFF_DT", SqlDbType.DateTime),
					new SqlParameter("@MA_CREATE_BY", SqlDbType.NVarChar),
					new SqlParameter("@MA_CREATE_DT", SqlDbType.DateTime),
					new SqlParameter("@MA_LST_MAINT_BY", SqlDbType.NVarChar),
                    new SqlParameter("@MA_LST_MAINT_DT", SqlDbType.DateTime)};
			parameters[0].Value = mrow["MA_KEY"];
			parameters[1].Value = mrow["MA_TITLE"];
			parameters[2].Value = mrow["MA_CONTENT"];
			parameters[3].Value = mrow["MA_ISSUE_DT"];
			parameters[4].Value = mrow["MA_TYPE_CD"];
			parameters[5].Value = mrow["MA_STATUS_CD"];
			parameters[6].Value = mrow["MA_EFF_DT"];
			parameters[7].Value = mrow["MA_CREATE_BY"];
			parameters[8].Value = mrow["MA_CREATE_DT"];
			parameters[9].Value = mrow["MA_LST_MAINT_BY"];
            parameters[10].Value = mrow["MA_LST_MAINT_DT"];

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);

            return int.Parse(mrow["MA_KEY"].ToString());
		}
        /// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MyAfficheData afficheReal, MyAfficheReaderRelData readerReal)
		{
            // Only the first row is written, and the row's MA_KEY selects the record to overwrite.
            // Every column, including the create fields, is replaced.
            DataRow mrow = afficheReal.MyAfficheTable.Rows[0];

			StringBuilder strSql=new StringBuilder();
			strSql.Append("update MY_AFFICHE set ");
			strSql.Append("MA_TITLE=@MA_TITLE,");
            strSql.Append("MA_CONTENT=@MA_CONTENT,");
			strSql.Append("MA_ISSUE_DT=@MA_ISSUE_DT,");
			strSql.Append("MA_TYPE_CD=@MA_TYPE_CD,");
			strSql.Append("MA_STATUS_CD=@MA_STATUS_CD,");
			strSql.Append("MA_EFF_DT=@MA_EFF_DT,");
			strSql.Append("MA_CREATE_BY=@MA_CREATE_BY,");
			strSql.Append("MA_CREATE_DT=@MA_CREATE_DT,");
			strSql.Append("MA_LST_MAINT_BY=@MA_LST_MAINT_BY,");
			strSql.Append("MA_LST_MAINT_DT=@MA_LST_MAINT_DT");
			strSql.Append(" where MA_KEY=@MA_KEY");
			SqlParameter[] parameters = {
					new SqlParameter("@MA_KEY", SqlDbType.Int,4),
					new SqlParameter("@MA_TITLE", SqlDbType.NVarChar),
                    new SqlParameter("@MA_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@MA_ISSUE_DT", SqlDbType.DateTime),
					new SqlParameter("@MA_TYPE_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@MA_STATUS_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@MA_EFF_DT", SqlDbType.DateTime),
					new SqlParameter("@MA_CREATE_BY", SqlDbType.NVarChar),
					new SqlParameter("@MA_CREATE_DT", SqlDbType.DateTime),
					new SqlParameter("@MA_LST_MAINT_BY", SqlDbType.NVarChar),
					new SqlParameter("@MA_LST_MAINT_DT", SqlDbType.DateTime)};
			parameters[0].Value = mrow["MA_KEY"];
			parameters[1].Value = mrow["MA_TITLE"];
			parameters[2].Value = mrow["MA_CONTENT"];
			parameters[3].Value = mrow["MA_ISSUE_DT"];
			parameters[4].Value = mrow["MA_TYPE_CD"];
			parameters[5].Value = mrow["MA_STATUS_CD"];
			parameters[6].Value = mrow["MA_EFF_DT"];
			parameters[7].Value = mrow["MA_CREATE_BY"];
			parameters[8].Value = mrow["MA_CREATE_DT"];
			parameters[9].Value = mrow["MA_LST_MAINT_BY"];
			parameters[10].Value = mrow["MA_LST_MAINT_DT"];

            string strDel = String.Format("DELETE MY_AFFICHE_READER_REL WHERE MARR_MA_KEY = {0}", int.Parse(mrow["MA_KEY"].ToString()));

            // The starting reader key is read before the transaction opens, and
            // GetReaderToDtByAfficheId numbers new reader rows upward from it.
            int rearderNo = database.GetMaxID("MARR_KEY", "MY_AFFICHE_READER_REL");
            System.Data.Common.DbConnection conn = database.Conn;
            // Opens the connection only when it is closed, so a connection that is already open is
            // reused; the finally block closes it either way.
            if (conn.State == System.Data.ConnectionState.Closed) conn.Open();
            System.Data.Common.DbTransaction tran = conn.BeginTransaction();
            try
            {

                // Runs in this order: update the notice, delete all its reader rows, then
                // re-insert readers only when MA_TYPE_CD is 1. For any other type the notice is
                // left with no reader rows. Any failure rolls back all three steps and rethrows.
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql.ToString(), tran, parameters);
                database.ExecuteNonquery(CommandType.Text, strDel, tran);

                if (int.Parse(mrow["MA_TYPE_CD"].ToString()) == 1)
                {
                    // Only the first reader row's MARR_EMP_NO is used, and it is expected to hold
                    // the whole comma-separated list.
                    string newReceiverList = readerReal.MyAfficheReaderRelTable.Rows[0]["MARR_EMP_NO"].ToString();
                    DataTable dt = GetReaderToDtByAfficheId(newReceiverList, int.Parse(mrow["MA_KEY"].ToString()), rearderNo);
                    string strSql1 = String.Format("SELECT * FROM MY_AFFICHE_READER_REL WHERE MARR_MA_KEY = {0} ", int.Parse(mrow["MA_KEY"].ToString()));
                    // dt is null when the list is blank, and then no reader rows are inserted.
                    if (dt != null)
                         UpdateReader(strSql1, dt, tran);
                }
                tran.Commit();
            }
            catch
            {
                tran.Rollback();
                throw;
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open) conn.Close();
                tran.Dispose();
            }
		}


        /// <summary>
        /// 根据接收者列表生成公告接收者数据
        /// </summary>
        private DataTable GetReaderToDtByAfficheId(string newReceiverList, int afficheId,int startReceiverNo)
        {
            // A blank list returns null rather than an empty table. A null list throws here.
            if (newReceiverList.Trim() == "") return null;
          
            MyAfficheReaderRelData readerDs = new MyAfficheReaderRelData();
            DataTable dt = readerDs.MyAfficheReaderRelTable;
            // Iterates Split(',').Length - 1 times, so the last segment is dropped; this expects
            // the trailing comma. For "E1,E2," the split gives 3 parts, so the loop runs twice,
            // creating keys N and N+1 for E1 and E2. Without the trailing comma, the last employee
            // is lost.
            for (int i = 0; i < newReceiverList.Split(',').Length - 1; i++)
            {
                if (i != 0) startReceiverNo++;
                DataRow row = dt.NewRow();
                // Columns are set by position, so MyAfficheReaderRelTable's first three columns
                // must be the reader key, the notice key and the employee number, in that order.
                row[0] = startReceiverNo;
                row[1] = afficheId;
                row[2] = newReceiverList.Split(',')[i].Trim();
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// The SqlCommandBuilder derives INSERT, UPDATE and DELETE commands from the SELECT, and
        /// adapter.Update applies rows by their RowState. New rows from GetReaderToDtByAfficheId
        /// are Added, so they become inserts. The derived commands run on the select command's
        /// connection and transaction, which ties them to the caller's transaction.
        /// </summary>
        private void UpdateReader(string strSql, DataTable dt, System.Data.Common.DbTransaction tran)
        {
            SqlCommandBuilder builder = new SqlCommandBuilder();
            SqlDataAdapter adapter = new SqlDataAdapter();
            builder.DataAdapter = adapter;

            adapter.SelectCommand = new SqlCommand();
            adapter.SelectCommand.CommandText = strSql;
            adapter.SelectCommand.Connection = (SqlConnection)tran.Connection;
            adapter.SelectCommand.Transaction = (SqlTransaction)tran;
            adapter.Update(dt);
        }

        /// <summary>
        /// 公告发布
        /// </summary>
        public void IssueAffiche(int afficheId)
        {
            // Sets MA_STATUS_CD to 1 for the given key, with no check on the creator.
            database.ExecuteNonquery(String.Format(AFFICHE_ISSUE, afficheId));
        }


        /// <summary>
        /// 根据公告id删除公告
        /// </summary>
        public void Delete(int MA_KEY)
        {
            // Deletes by key alone, with no creator check, and leaves any reader rows in place.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("delete MY_AFFICHE ");
            strSql.Append(" where MA_KEY=@MA_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@MA_KEY", SqlDbType.Int,4)			};
            parameters[0].Value = MA_KEY;

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 根据公告id和发布人删除公告及其关联接受者
        /// </summary>
        public void DelteAfficheAndReciver(int afficheId,string empId)
        {
            // HasReceiver returns false when the type code is set and non-zero. In that case the
            // notice and its reader rows are deleted together, but only if MA_CREATE_BY matches
            // empId. Otherwise only the notice row is deleted, by key alone.
            if (!HasReceiver(afficheId))
            {
                MyAfficheReaderRelDA receiverDA = new MyAfficheReaderRelDA();
                System.Data.Common.DbConnection conn = database.Conn;
                // Open is called unconditionally here, unlike in Update, and the connection is
                // closed and disposed in finally.
                conn.Open();
                System.Data.Common.DbTransaction tran = conn.BeginTransaction();
                try
                {
                    database.ExecuteNonquery(CommandType.Text, String.Format(DEL_AFFICHE, afficheId, SqlText(empId)), tran);
                    database.ExecuteNonquery(CommandType.Text, String.Format(MyAfficheReaderRelDA.DEL_RECEIVER_LIST_BYAFFICHEID, afficheId), tran);
                    tran.Commit();
                }
                catch
                {
                    // The rollback is not followed by a rethrow, so a failed delete returns to the
                    // caller normally.
                    tran.Rollback();
                }
                finally
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            else
            {
                Delete(afficheId);
            }
        }

        /// <summary>
        /// 根据有效期查询公告ID
        /// </summary>
        public string GetAfficheIdByEffDate(string dateStr,string empId)
        {
            string AfficheId = "";
            // MA_EFF_DT is compared against the caller's string as given, limited to notices
            // created by empId.
            string strSql = String.Format(SEARCH_EFF_SQL, SqlText(dateStr), SqlText(empId));
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "MY_AFFICHE");
            DataTable dtAffiche = ds.Tables["MY_AFFICHE"];
            if (dtAffiche != null)
            {
                if (dtAffiche.Rows.Count > 0)
                {
                    for (int i = 0; i < dtAffiche.Rows.Count; i++)
                    {
                        // Joins keys without a trailing comma, for example "3,7". The result is ""
                        // when nothing matches.
                        AfficheId = i == 0 ? dtAffiche.Rows[i]["MA_KEY"].ToString() : AfficheId + "," + dtAffiche.Rows[i]["MA_KEY"].ToString();
                    }
                }
            }
            return AfficheId;
        }

        /// <summary>
        /// 判断公告是否有接收者
        /// </summary>
        private bool HasReceiver(int afficheId)
        {
            // Returns true when MA_TYPE_CD is 0 or empty, and false for any other value. If no
            // notice has the key, Rows[0] throws.
            DataSet ds=GetList(" MA_KEY = " + afficheId);
            DataTable dt = ds.Tables["MY_AFFICHE"];

            if (dt.Rows[0]["MA_TYPE_CD"].ToString() != string.Empty)
            {
                if (int.Parse(dt.Rows[0]["MA_TYPE_CD"].ToString()) == 0)
                    return true;
                else
                    return false;
            }
            return true;
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select * from MY_AFFICHE ");
			// strWhere is appended verbatim after " where ", so it must be a complete condition. A
			// blank string selects every notice, ordered by key.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            strSql.Append(" order by MA_KEY ");
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "MY_AFFICHE");
			return ds;
		}

        /// <summary>
        /// 根据搜索条件检索公告信息
        /// </summary>
        public DataSet GetAuthorList(string strWhere, int showNum)
        {
            string strTop = "";
            // A showNum of 0 means no row limit. For example, 5 yields "select distinct  top 5
            // MA_KEY,...".
            if (showNum != 0)
            {
                strTop = " top " + showNum.ToString();
            }
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendFormat(SEARCH_AUTHOR_AFFICHE, strTop);

            // As in GetList, the caller's fragment is appended verbatim and may use the a. and b.
            // aliases from the join. Results are newest by last maintenance first.
            if (strWhere.Trim() != string.Empty)
            {
                strBuilder.Append(" where " + strWhere);
            }
            strBuilder.Append(" order by a.MA_LST_MAINT_DT desc ");
            DataSet ds = new DataSet();
            database.LoadData(strBuilder.ToString(), ds, "MY_AFFICHE");
            return ds;
        }

        /// <summary>
        /// 将最新的信息公告加载出来
        /// </summary>
        public DataSet GetNewItem(string userId, int showNum)
        {
            DataSet dsAffiche = new DataSet();
            // userId only gates the query and is not used in it. When it is empty, an empty
            // DataSet with no tables is returned.
            if (userId.ToString() != "")
            {
                StringBuilder strSql = new StringBuilder();
                // showNum goes straight into TOP, so the newest showNum notices by creation date
                // are returned.
                strSql.Append(String.Format(AFFICHE_NEW_ITEMS,showNum));
                database.LoadData(strSql.ToString(), dsAffiche, "MY_AFFICHE");
            }
            return dsAffiche;
        }

        /// <summary>
        /// 根据公告id得到公告相关数据
        /// </summary>
        public void GetRealByAfficheId(int id, MyAfficheData afficheDS)
        {
            // An int's string form is never empty, so the lookup always runs. It fills the
            // caller's MyAfficheData under the MY_AFFICHE table name.
            if (id.ToString() != "")
            {
                string strSql = AFFICHE_COMM_SQL + " where MA_KEY = " + id;
                database.LoadData(strSql, afficheDS, "MY_AFFICHE");
            }
        }

        /// <summary>
        /// 信息公告显示页面，修改删除按钮显示判断
        /// </summary>
        public DataSet isUpdateAndDelete(string where, string userId, int id)
        {
            // id and userId only gate the query; neither is used in it. userId being empty returns
            // null.
            if (id.ToString() != "" && userId.ToString() != "")
            {
                
                DataSet dsAffiche = new DataSet();
                // where is appended directly after "SELECT * FROM MY_AFFICHE ", so it must supply
                // its own WHERE keyword.
                string strSql = AFFICHE_COMM_SQL + where;
                database.LoadData(strSql, dsAffiche, "MY_AFFICHE");
                return dsAffiche;
            }
            else
            {
                return null;
            }

        }
        
	}
}
