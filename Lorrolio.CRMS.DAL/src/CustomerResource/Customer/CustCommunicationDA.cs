/*
 * Reads and writes customer communication records in CUST_COMMUNICATION through a shared
 * SqlHelper. Insert and update run fixed parameterized statements. The list search builds its
 * WHERE clause from whichever named parameters carry usable values. Delete and the single-record
 * read splice their keys into the SQL text. Search and single reads join CUST and employee rows
 * and turn the method code and follow-up flag into display text.
 */
using System;
using System.Text;
using System.Data;
using Lorrolio.CRMS.Common;
using System.Data.SqlClient;
using System.Collections;

namespace Lorrolio.CRMS.DAL.CustomerResource.Customer
{
    /// <summary>
    /// 沟通留痕
    /// </summary>
    public class CustCommunicationDA
    {
        /// <summary>
        /// GetInstance supplies one SqlHelper that is held statically, so every instance of this
        /// class runs its SQL through the same object.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 添加沟通信息
        /// </summary>
        /// <param name="pms"></param>
        /// <returns></returns>
        public int CreateCustCommunication(SqlParameter[] pms)
        {
            // The caller's array must supply all eight named parameters in the VALUES list,
            // including CCMM_KEY and the creation date and user, because nothing is filled in
            // here; the affected row count is returned.
            string sql = @"insert into CUST_COMMUNICATION 
                            (CCMM_KEY,CCMM_CUST_KEY,CCMM_METHOD_CD,CCMM_ISFOLLOWUP,CCMM_CONTENT,CCMM_RESULT,CCMM_CREATE_DT,CCMM_CREATE_BY)
                            VALUES 
                            (@CCMM_KEY,@CCMM_CUST_KEY,@CCMM_METHOD_CD,@CCMM_ISFOLLOWUP,@CCMM_CONTENT,@CCMM_RESULT,@CCMM_CREATE_DT,@CCMM_CREATE_BY)";

            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, pms);
        }

        /// <summary>
        /// 客户沟通留痕查询
        /// </summary>
        /// <param name="pms"></param>
        /// <returns></returns>
        public DataSet SearchCommunicationList(SqlParameter[] pms)
        {
            // The method code is replaced by its CODE_DESCR text for type AXS_OFFER_METHOD, or
            // NULL if there is no match. A follow-up flag of 1 becomes '是' and anything else '否'.
            // The creator's name comes from a left join, so records with no matching employee
            // still appear. "Where 1=1" lets every filter below start with AND.
            StringBuilder sqlstring = new StringBuilder(
                                            @"SELECT A.CCMM_KEY,A.CCMM_CUST_KEY,
                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR Z WHERE Z.CDE_INT_TYP_CD='AXS_OFFER_METHOD' AND Z.CDE_CODE = A.CCMM_METHOD_CD) CCMM_METHOD_CD,                                                                                                                                                                
                                                    (CASE A.CCMM_ISFOLLOWUP WHEN 1 THEN '是' ELSE '否' END) CCMM_ISFOLLOWUP,
                                                     A.CCMM_CONTENT,A.CCMM_RESULT,                                                     
                                                     A.CCMM_CREATE_DT,A.CCMM_LST_MAINT_DT,A.CCMM_CREATE_BY,A.CCMM_LST_MAINT_BY,
                                                     B.CUS_NM_LINE,C.EMP_NAME,B.CUS_TYP_CD
	                                                 FROM CUST_COMMUNICATION A INNER JOIN CUST B ON A.CCMM_CUST_KEY = B.CUST_KEY 
                                                     LEFT join employee c on c.emp_emp_no=A.CCMM_CREATE_BY 
                                                      Where 1=1");

            // Parameter order only changes clause order, and names with no matching case are
            // ignored. Each Value must be non-null because ToString is called on it.
            foreach (SqlParameter pm in pms)
            {
                switch (pm.ParameterName)
                {
                    // Prefixing "%" and formatting into '{0}%' gives a contains match: the value
                    // ab becomes LIKE '%ab%'. Quotes are doubled first by EscapeQuotes.
                    case "@CUS_NM_LINE":
                        if (!string.IsNullOrEmpty(pm.Value.ToString()))
                            sqlstring.AppendFormat(" AND B.CUS_NM_LINE LIKE '{0}%' ", "%" + EscapeQuotes(pm.Value.ToString()));
                        break;
                    case "@CCMM_METHOD_CD":
                        if (!string.IsNullOrEmpty(pm.Value.ToString()))
                            sqlstring.AppendFormat(" AND A.CCMM_METHOD_CD = '{0}' ", EscapeQuotes(pm.Value.ToString()));
                        break;
                    // Date bounds are reformatted with the current culture's short date pattern
                    // and padded with 00:00:00 here and 23:59:59 for the end date, so both whole
                    // days are covered. Values that DateTimeEx.IsDate rejects add no filter.
                    case "@CCMM_START_DT":
                        if (DateTimeEx.IsDate(pm.Value.ToString()))
                            sqlstring.AppendFormat(" AND  A.CCMM_CREATE_DT >= '{0} 00:00:00'", Convert.ToDateTime(pm.Value).ToShortDateString());
                        break;
                    case "@CCMM_END_DT":
                        if (DateTimeEx.IsDate(pm.Value.ToString()))
                            sqlstring.AppendFormat(" AND  A.CCMM_CREATE_DT <= '{0} 23:59:59'", Convert.ToDateTime(pm.Value).ToShortDateString());
                        break;
                    // Only the exact strings "0" and "1" filter the flag, and they are inserted
                    // unquoted; any other value, such as an empty string, leaves follow-up
                    // unfiltered.
                    case "@CCMM_ISFOLLOWUP":
                        if (pm.Value.ToString() != "0" && pm.Value.ToString() != "1")
                        { }
                        else
                        {
                            sqlstring.AppendFormat("  AND A.CCMM_ISFOLLOWUP = {0} ", pm.Value.ToString());
                        }
                        break;
                    case "@CCMM_CONTENT":
                        if (!string.IsNullOrEmpty(pm.Value.ToString()))
                            sqlstring.AppendFormat(" AND A.CCMM_CONTENT LIKE '{0}%' ", "%" + EscapeQuotes(pm.Value.ToString()));
                        break;
                    case "@CCMM_RESULT":
                        if (!string.IsNullOrEmpty(pm.Value.ToString()))
                            sqlstring.AppendFormat(" AND A.CCMM_RESULT LIKE '{0}%' ", "%" + EscapeQuotes(pm.Value.ToString()));
                        break;
                    // This filter matches the employee name, not the number, and as a prefix only
                    // (no leading %), so "Li" keeps records whose creator's EMP_NAME starts with
                    // Li.
                    case "@CCMM_CREATE_BY":
                        if (!string.IsNullOrEmpty(pm.Value.ToString()))
                            sqlstring.AppendFormat(" AND A.CCMM_CREATE_BY IN ( select EMP_EMP_NO from employee WHERE EMP_NAME LIKE '{0}%') ", EscapeQuotes(pm.Value.ToString()));
                        break;
                }
            }
            // Newest records come first.
            sqlstring.Append(" ORDER BY A.CCMM_CREATE_DT DESC");

            DataSet ds = new DataSet();
            // The rows are loaded into a table named ccmmList inside the returned DataSet.
            database.LoadData(sqlstring.ToString(), ds, "ccmmList");
            // The same final SQL text is also passed through SetReportSQL to a Service created for
            // Function.CooperateSearchForSales; the returned DataSet does not depend on this call.
            Service service = new Service("", Function.CooperateSearchForSales);
            service.SetReportSQL(SQLType.NormalQuery, sqlstring.ToString());
            return ds;
        }

        /// <summary>
        /// 删除沟通记录
        /// </summary>
        /// <param name="Keys"></param>
        /// <returns></returns>
        public int DeleteCommunications(ArrayList Keys)
        {
            // An empty list returns 0 without touching the database.
            if (Keys.Count > 0)
            {
                string sql = @"DELETE FROM CUST_COMMUNICATION WHERE CCMM_KEY IN ({0})";
                string values = "";
                // Each key is quoted and followed by a comma, so keys A and B become IN ('A','B')
                // once the trailing comma is cut.
                for (int i = 0; i < Keys.Count; i++)
                {
                    values += "'" + EscapeQuotes(Keys[i].ToString()) + "',";
                }
                // Drops the trailing comma left by the loop.
                if (values.Length > 0)
                {
                    values = values.Substring(0, values.Length - 1);
                }
                sql = string.Format(sql, values);

                return database.ExecuteNonquery(sql);
            }
            else
                return 0;
        }

        /// <summary>
        /// 通过Key取得沟通信息
        /// </summary>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public DataTable GetCustCommunicationbyKey(string sKey)
        {
            // Same projection as the search, plus a second employee join that supplies the last
            // maintainer's name as LST_MAINT_EMP_NAME; top 1 limits the result to one row.
            StringBuilder sqlstring = new StringBuilder(
                                            @"SELECT top 1 A.CCMM_KEY,A.CCMM_CUST_KEY,
                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR Z WHERE Z.CDE_INT_TYP_CD='AXS_OFFER_METHOD' AND Z.CDE_CODE = A.CCMM_METHOD_CD) CCMM_METHOD_CD,                                                                                                                                                                
                                                    (CASE A.CCMM_ISFOLLOWUP WHEN 1 THEN '是' ELSE '否' END) CCMM_ISFOLLOWUP,
                                                     A.CCMM_CONTENT,A.CCMM_RESULT,                                                     
                                                     A.CCMM_CREATE_DT,A.CCMM_LST_MAINT_DT,A.CCMM_CREATE_BY,A.CCMM_LST_MAINT_BY,
                                                     B.CUS_NM_LINE,C.EMP_NAME,D.EMP_NAME AS LST_MAINT_EMP_NAME
	                                                 FROM CUST_COMMUNICATION A INNER JOIN CUST B ON A.CCMM_CUST_KEY = B.CUST_KEY 
                                                     LEFT join employee c on c.emp_emp_no=A.CCMM_CREATE_BY 
                                                     LEFT join employee d on d.emp_emp_no=A.CCMM_LST_MAINT_BY 
                                                    ");

            // The key passes through Method.FilterChar before it is quoted into the WHERE clause.
            sqlstring.Append(" WHERE CCMM_KEY = '" + Method.FilterChar(sKey) + "'");
            DataTable dt = null;

            // dt starts as null, is assigned by LoadData through ref and is returned as received.
            database.LoadData(sqlstring.ToString(), ref dt);

            return dt;
        }

        /// <summary>
        /// 更新客户沟通信息
        /// </summary>
        /// <param name="pms"></param>
        /// <returns></returns>
        public int UpdateCustCommunication(SqlParameter[] pms)
        {
            // Every column except the creation fields is overwritten. The caller must supply all
            // eight parameters, including the row's CCMM_KEY. The result is the affected row
            // count, which is 0 when no row has that key.
            string sql = @"Update CUST_COMMUNICATION
                             Set CCMM_CUST_KEY=@CCMM_CUST_KEY,CCMM_METHOD_CD=@CCMM_METHOD_CD,CCMM_ISFOLLOWUP=@CCMM_ISFOLLOWUP,   
                             CCMM_CONTENT=@CCMM_CONTENT,CCMM_RESULT=@CCMM_RESULT,CCMM_LST_MAINT_DT=@CCMM_LST_MAINT_DT,CCMM_LST_MAINT_BY=@CCMM_LST_MAINT_BY 
                             Where CCMM_KEY=@CCMM_KEY";

            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, pms);
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal; null is
        /// returned unchanged.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
