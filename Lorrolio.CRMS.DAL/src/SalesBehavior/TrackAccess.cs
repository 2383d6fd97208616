/*
 * Data access for sales leads kept in SALES_LEAD: a filtered, paged search, lookups of one lead
 * with its customer, contact and referral, and insert, update and delete. Read queries insert keys
 * as text with quotes doubled by EscapeQuote. Insert and update send field values as SqlParameters
 * that MatchSQLParms builds from a Hashtable keyed by column name without the @. FilterTrack
 * passes its finished query to the Pagination stored procedure and then hands the same text to
 * Service. The write methods catch every exception and report failure as false instead of
 * throwing.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
	/// TrackAccess 的摘要说明。
	/// </summary>
	public class TrackAccess
	{
        /// <summary>
        /// Shared helper for every query of this object, taken from SqlHelper.GetInstance.
        /// </summary>
        private SqlHelper database = SqlHelper.GetInstance();
        #region ==========跟踪==========

        /// <summary>
        ///  获取接触列表
        /// </summary>
        /// <returns></returns>
        public DataTable FilterTrack(Hashtable parms, string userID, int currentPage, out int recordsCount,out int pageCount)
        {
            // The six @-tokens are text markers, not SQL parameters. The loop below replaces each
            // with a condition or with 1 = 1, and every one must be replaced before the text is
            // run.
            string strSQL = "select l.sl_key, c.cus_nm_line,cm.ccm_name,cm.ccm_tel,l.SL_LEAD_TITLE,convert(varchar(16),l.SL_SCHE_DT,121) SL_SCHE_DT,convert(varchar(16),l.SL_RESULT_DT,121) SL_RESULT_DT,l.SL_RESULT_CD,e.emp_name from sales_lead l ,cust c,CUST_CONTACTMAN cm,employee e where l.SL_CUST_KEY = c.cust_key and l.SL_CCM_KEY = cm.ccm_key and l.SL_EMP_NO = e.emp_emp_no and @cus_nm_line and @ccm_name and @ccm_tel and @emp_name and @SL_SCHE_DT and @cus_addr_line1 ";

            int i = 0;
            // Each Hashtable key has the form 'operator,column', and the entry's value is the
            // operand. Example: key 'like,ccm_name' with value '%abc%' turns @ccm_name into
            // ccm_name like '%abc%'.
            foreach (DictionaryEntry he in parms)
            {
                string key = he.Key as string;
                string[] kArray = key.Split(',');

                // An empty string, '-1', '%' and '%%' mean no filter, so the marker becomes 1 = 1
                // and the chain of ands stays valid. A non-string value makes 'as string' null,
                // which differs from all four, so it is used as a filter through Convert.ToString.
                if (he.Value as string != "" && he.Value as string != "-1" && he.Value as string != "%" && he.Value as string != "%%")
                {
                    // Replacing with an empty string and comparing to strSQL tests whether the
                    // column has a marker. If it does, the marker becomes the condition; otherwise
                    // the condition is appended with and at the end.
                    if (CustomerServiceCenter.QuestionnaireAccess.ReplaceOutsideLiterals(strSQL, "@" + kArray[1], "") != strSQL)
                        strSQL = CustomerServiceCenter.QuestionnaireAccess.ReplaceOutsideLiterals(strSQL, "@" + kArray[1], kArray[1] + " " + kArray[0] + @" '" + EscapeQuote(Convert.ToString(he.Value)) + "'");
                    else
                        strSQL = strSQL + " and " + kArray[1] + " " + kArray[0] + @" '" + EscapeQuote(Convert.ToString(he.Value)) + "'";
                }
                else
                    strSQL = CustomerServiceCenter.QuestionnaireAccess.ReplaceOutsideLiterals(strSQL, "@" + kArray[1], "1 = 1");
                i++;
            }

            //只有销售等级是销售的用户才加权限控制
            if (Authorization.ValidateSales(userID))
            {
                // For users that Authorization.ValidateSales accepts, results are limited to
                // customers whose cus_emp_id is the user's employee key from users.
                strSQL = strSQL + "and cus_emp_id = (select user_emp_key from users where user_id = '" + EscapeQuote(userID) + "') ";
            }

            //分页参数
            SqlParameter[] sqlparms = new SqlParameter[]{
                new SqlParameter("@QueryStr", SqlDbType.VarChar, 4000),
                new SqlParameter("@PageSize", SqlDbType.Int),
                new SqlParameter("@PageCurrent", SqlDbType.Int),
                new SqlParameter("@RecordsCount", SqlDbType.Int),
                new SqlParameter("@PageCount", SqlDbType.Int),
			    new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000),
		        new SqlParameter("@Des",SqlDbType.NVarChar,1000)
            };
            // The whole filter query, without ordering or paging, goes to the procedure as text
            // and must fit the 4000-character VarChar declared above.
            sqlparms[0].Value = strSQL;
            sqlparms[1].Value = Method.GetDefaultPageSize();// 每页显示
            sqlparms[2].Value = currentPage;
            sqlparms[3].Direction = ParameterDirection.Output;
            sqlparms[4].Direction = ParameterDirection.Output;
            // The procedure receives the sort column and the direction as separate strings:
            // sl_key, descending.
            sqlparms[5].Value = "sl_key";
            sqlparms[6].Value = "desc";
            DataTable _table = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", out _table, sqlparms);
            // The output totals are read only after the procedure has run; the casts expect it to
            // have set both to integers.
            recordsCount = (int)sqlparms[3].Value;
            pageCount = (int)sqlparms[4].Value;

            //查询记录访问
            Service service = new Service(userID,Function.T8_3_D_TrackQuery);
            // The same filter SQL, before paging, is given to Service for the track-query function
            // after the data is loaded.
            service.SetReportSQL(SQLType.RetrieveSQL, strSQL,null);
            //查询记录访问end

            return _table;
        }

        /// <summary>
        /// 取得客户名称和相关业务
        /// </summary>
        /// <param name="custKey"></param>
        /// <returns></returns>
        public DataSet GetRelationInfo(string custKey)
        {
            // The DataSet gets two tables: 'referrl' with the customer's referrals whose
            // srf_status is 0, and 'contactman' with its contacts.
            string sql = "select s.srf_subject,s.srf_emp_id,s.srf_no from sales_referrl s where s.srf_cust_key = '{0}' and srf_status = 0 ";
            sql = string.Format(sql, EscapeQuote(custKey));
            DataSet _table = new DataSet();
            database.LoadData(sql, _table,"referrl");

            //如果不是作废的联系人
            sql = "select ccm_name,ccm_tel,ccm_key from cust_contactman cm where cm.ccm_cust_key = '{0}' AND cm.CCM_DEL_FG<>1 order by ccm_chiefly_fg desc ";
            // CCM_DEL_FG<>1 also drops contacts whose flag is NULL, because a comparison with NULL
            // is not true. Ordering by ccm_chiefly_fg descending puts the main contact first.
            sql = string.Format(sql, EscapeQuote(custKey));
            database.LoadData(sql, _table, "contactman");

            return _table;
        }

        /// <summary>
        /// 获取所有联系人信息
        /// </summary>
        /// <param name="custKey"></param>
        /// <returns></returns>
        public DataTable GetLinkManOfCust(string custKey)
        {
            //如果不是作废的联系人
            string sql = "select ccm_name,ccm_tel,ccm_key from cust_contactman cm where cm.ccm_cust_key = '{0}' and cm.CCM_DEL_FG<>1 order by ccm_chiefly_fg desc ";
            // Same contact query as the 'contactman' table of GetRelationInfo, returned as a
            // single DataTable.
            sql = string.Format(sql, EscapeQuote(custKey));
            DataTable _table = null;
            database.LoadData(sql,out _table);
            return _table;
        }

        /// <summary>
        /// 增加接触
        /// </summary>
        /// <param name="parms"></param>
        /// <returns></returns>
        public bool CreateTrack(Hashtable parms, string newTrackID, string createBy)
        {
            // Hashtable keys must match the @ names in the statement below, such as SL_EMP_NO. A
            // missing one makes the command fail, and the method then returns false.
            SqlParameter[] sqlparms = MatchSQLParms(parms);
            // One batch inserts the lead and sets srf_phase to 1 on the referral named by
            // SL_REF_KEY. The lead key and creator come in through string.Format with quotes
            // doubled. The creation time is the application server's clock, written as yyyy-MM-dd
            // HH:mm:ss.
            string strSql = "insert into SALES_LEAD (SL_KEY,SL_EMP_NO,SL_CUST_KEY,SL_CCM_KEY,SL_REF_KEY,SL_LEAD_TYPE_CD,SL_SCHE_DT,SL_STATUS" +
                            " , SL_LEAD_TITLE,SL_LEAD_CONTENT,SL_CREATE_BY,SL_CREATE_DT) values('{0}',@SL_EMP_NO,@SL_CUST_KEY,@SL_CCM_KEY,@SL_REF_KEY,@SL_LEAD_TYPE_CD,@SL_SCHE_DT,@SL_STATUS" +
                            ", @SL_LEAD_TITLE,@SL_LEAD_CONTENT,'{1}','" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "') update SALES_REFERRL set srf_phase = 1 where srf_no = @SL_REF_KEY ";
            strSql = string.Format(strSql, EscapeQuote(newTrackID), EscapeQuote(createBy));

            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, sqlparms);
                return true;
            }
            catch
            {
                // Any exception, from the connection or from either statement, is reported only as
                // false.
                return false;
            }
        }

        /// <summary>
        /// 取得记录信息
        /// </summary>
        /// <param name="leadNo"></param>
        /// <returns></returns>
        public DataTable GetUpdateInfo(string leadNo)
        {
            // Inner joins with employee, contact, referral and customer mean a lead missing any of
            // them yields no row. Style 120 cut to 19 characters gives yyyy-mm-dd hh:mi:ss.
            string sql = "select s.srf_subject,ccm_name,ccm_tel,c.cus_addr_line1,c.cus_nm_line,l.sl_key,l.sl_emp_no,l.sl_cust_key,l.sl_ccm_key,l.sl_ref_key," +
                "convert(varchar(19),l.sl_sche_dt,120) sl_sche_dt, convert(varchar(19),l.sl_result_dt,120) sl_result_dt, l.sl_lead_type_cd," +
                "l.sl_lead_title,l.sl_lead_content,l.sl_result_cd,l.sl_result_content from sales_lead l,employee e,cust_contactman cm,sales_referrl s,cust c " +
                "where l.sl_cust_key = c.cust_key and e.emp_emp_no = l.sl_emp_no and cm.ccm_key = l.sl_ccm_key and s.srf_no = l.sl_ref_key and l.sl_key = '{0}'";
            sql = string.Format(sql, EscapeQuote(leadNo));
            DataTable _table = null;
            database.LoadData(sql, out _table);
            return _table;
        }

        /// <summary>
        /// 取得记录信息
        /// </summary>
        /// <param name="leadNo"></param>
        /// <returns></returns>
        public DataSet GetViewInfo(string leadNo)
        {
            // Like GetUpdateInfo, but the dates are cut to 16 characters, without seconds, and the
            // lead type's description from AXS_OFFER_METHOD is added. A type code without a
            // description leaves the ViewInfo table empty.
            string sql = "select s.srf_subject,ccm_name,ccm_tel,c.cus_addr_line1,c.cus_nm_line,l.sl_key,l.sl_emp_no,l.sl_cust_key,l.sl_ccm_key,l.sl_ref_key," +
                         "convert(varchar(16),l.sl_sche_dt,120) sl_sche_dt, convert(varchar(16),l.sl_result_dt,120) sl_result_dt, l.sl_lead_type_cd,t.cde_code_descr descr," +
                         "l.sl_lead_title,l.sl_lead_content,l.sl_result_cd,l.sl_result_content from sales_lead l,employee e,cust_contactman cm,sales_referrl s,cust c , (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'AXS_OFFER_METHOD') t " +
                         "where l.sl_cust_key = c.cust_key and e.emp_emp_no = l.sl_emp_no and cm.ccm_key = l.sl_ccm_key and s.srf_no = l.sl_ref_key and l.sl_lead_type_cd = t.cde_code and l.sl_key = '{0}'";
            sql = string.Format(sql, EscapeQuote(leadNo));
            DataSet _table = new DataSet();
            database.LoadData(sql, _table, "ViewInfo");

            // Adds a one-row 'Message' table: '已创建' when some SYS_REMIND row has rmd_key equal to
            // this lead key, otherwise '未创建'.
            sql = "select 'message' = case when count(*) > 0 then '已创建' else '未创建' end  from SYS_REMIND where rmd_key = '{0}'";
            sql = string.Format(sql, EscapeQuote(leadNo));
            database.LoadData(sql, _table, "Message");

            return _table;
        }

        /// <summary>
        /// 修改接触
        /// </summary>
        /// <param name="parms"></param>
        /// <returns></returns>
        public bool UpdateTrack(Hashtable parms, string trackID, string updateBy)
        {
            SqlParameter[] sqlparms = MatchSQLParms(parms);
            // Every listed column is overwritten, so parms must carry all twelve @ values. An
            // empty string sets a column to NULL through MatchSQLParms.
            string strSql = "update sales_lead set SL_STATUS = @SL_STATUS, SL_EMP_NO = @SL_EMP_NO,SL_CUST_KEY = @SL_CUST_KEY,SL_CCM_KEY = @SL_CCM_KEY," +
                "SL_REF_KEY = @SL_REF_KEY,SL_SCHE_DT = @SL_SCHE_DT,SL_LEAD_TYPE_CD = @SL_LEAD_TYPE_CD,SL_LEAD_TITLE = @SL_LEAD_TITLE,SL_LEAD_CONTENT = @SL_LEAD_CONTENT,SL_RESULT_DT = @SL_RESULT_DT," +
                "SL_RESULT_CD = @SL_RESULT_CD,SL_RESULT_CONTENT = @SL_RESULT_CONTENT,SL_LST_MAINT_BY = '{1}',SL_LST_MAINT_DT = '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'" +
                "where SL_KEY = '{0}'";
            // {0} is the lead key in the WHERE clause and {1} the maintainer, both with quotes
            // doubled.
            strSql = string.Format(strSql, EscapeQuote(trackID), EscapeQuote(updateBy));

            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, sqlparms);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除接触
        /// </summary>
        /// <param name="trackID"></param>
        /// <returns></returns>
        public bool DeleteTrack(string trackID)
        {
            try
            {
                ArrayList names = new ArrayList();
                ArrayList keyParms = new ArrayList();
                // trackID is a comma list whose items may be bare or wrapped in single quotes.
                // Blank items are skipped, and each remaining id becomes its own parameter.
                foreach (string item in trackID.Split(','))
                {
                    string id = item.Trim();
                    if (id == "")
                        continue;
                    // Quoted items are unwrapped and doubled quotes restored, so both 'A1','B2'
                    // and A1,B2 give the values A1 and B2.
                    if (id.Length >= 2 && id.StartsWith("'") && id.EndsWith("'"))
                        id = id.Substring(1, id.Length - 2).Replace("''", "'");
                    // Names follow the count of parameters already made (@sl_key0, @sl_key1), so
                    // skipped blanks leave no gaps.
                    string name = "@sl_key" + keyParms.Count;
                    names.Add(name);
                    keyParms.Add(new SqlParameter(name, id));
                }

                string strSql = "delete from sales_lead where sl_key in ({0})";
                // Two ids give in (@sl_key0,@sl_key1). With no ids the text is in (), which the
                // server rejects, and the method returns false.
                strSql = string.Format(strSql, string.Join(",", (string[])names.ToArray(typeof(string))));

                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, (SqlParameter[])keyParms.ToArray(typeof(SqlParameter)));

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 根据联系人键值 取得联系人电话
        /// </summary>
        /// <param name="ccmKey"></param>
        /// <returns></returns>
        public string GetCCMTel(string ccmKey)
        {
            string strSql = "select ccm_tel from cust_contactman where ccm_key = '{0}'";
            strSql = string.Format(strSql, EscapeQuote(ccmKey));
            try
            {
                // Any exception from the scalar call or from ToString becomes an empty string.
                return database.ExecuteScalar(strSql).ToString();
            }
            catch
            {
                return "";
            }
            
        }

        /// <summary>
        /// 将参数表转换为SQL参数
        /// </summary>
        /// <param name="parms"></param>
        /// <returns></returns>
        private SqlParameter[] MatchSQLParms(Hashtable parms)
        {
            // One parameter per Hashtable entry, named '@' plus the key. Hashtable order is
            // arbitrary, which is harmless because the statements refer to parameters by name.
            SqlParameter[] sqlparms = new SqlParameter[parms.Count];
            int i = 0;
            foreach (DictionaryEntry he in parms)
            {
                SqlParameter sqlparm = new SqlParameter();
                sqlparm.ParameterName = "@" + he.Key;
                // An empty string becomes DBNull, so the column is set to NULL. A null value would
                // throw at Equals, so entries must not be null.
                if (he.Value.Equals(""))
                    sqlparm.Value = DBNull.Value;
                else
                    sqlparm.Value = he.Value;
                sqlparms[i] = sqlparm;
                i++;
            }
            return sqlparms;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeQuote(string value)
        {
            // Doubling each single quote keeps the value inside the quoted SQL literal it is
            // placed in; null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
    #endregion ========== END 跟踪 ==========
}
