/*
 * Loads the four most recently maintained rows of each customer-facing record kind for one
 * customer key: service requests, sales leads, complaints, consultations and communications. Every
 * method takes the same path. It builds a T-SQL text with the key passed through Method.FilterChar
 * and set between quotes, hands that text to the shared SqlHelper's LoadData, and returns the
 * filled DataTable. Code columns are turned into readable labels inside the query, through CASE
 * expressions or CODE_DESCR lookups by code type, so callers get display text rather than raw
 * codes. The methods share no state besides the helper and can be called in any order.
 */
using System.Text;
using Lorrolio.CRMS.Common;
using System.Data;
namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 处理与客户业务相关的数据交互
    /// </summary>

    public class ServiceInfoDA
    {
        /// <summary>
        /// Obtained once per ServiceInfoDA object from SqlHelper.GetInstance; every query in this
        /// class runs through it.
        /// </summary>
        private SqlHelper database = SqlHelper.GetInstance();   //初始化

        /// <summary>
        /// 获取客户请求服务信息
        /// </summary>
        /// <param name="custKey">客户编码</param>
        /// <returns>客户请求服务信息数据</returns>
        public DataTable GetServiceInfoList(string custKey)
        {
            // Deal_Status nests three flags. Dealt 0 gives '未处理'. Dealt 1 with execute flag 0
            // gives '完毕'. Dealt 1 with execute flag 1 gives '完毕' or '已处理未执行' by the execution
            // state. Any other combination yields NULL. Object type 1 is labelled consultation and
            // 2 complaint, so CDE_CODE_DESCR1 reads the urgency code from CUST_CONSULTATION or
            // CUST_COMPLAINTS accordingly, both under code type CCN_EMER_CD. Exe is 1 only for a
            // row that is dealt, needs execution and is not executed: flags 1/1/0 give 1, while
            // 1/0/0 give 0.
            string strSql = @"SELECT top 4 CDS_DEAL_EMP_NO, 
	                        isnull(CDS_EXECUTE_EMP_NO,'') as CDS_EXECUTE_EMP_NO,   
	                        'Deal_Status'= CASE CDS_DEAL_FG WHEN 1 THEN 
				                         case CDS_EXECUTE_FG when 0 then '完毕' when 1 then 
				                         case CDE_EXEC_STAT_FG 
					                    when 1 then '完毕' when 0 then '已处理未执行' 
				                         end 
					                    end   WHEN 0 THEN '未处理' END,
					                    s.CDS_DEAL_FG,s.CDS_KEY,s.CDE_EXEC_STAT_FG ,s.CDS_EXECUTE_FG,s.CDS_OBJECT_TYPE_CD AS 'CDS_OBJECT_TYPE_CD1',
				                        S.CDS_TITLE AS 'CDS_TITLE'	,
				                        c.CUS_NM_LINE AS 'CUS_NM_LINE'	,
				                        'CDS_OBJECT_TYPE_CD' = CASE CDS_OBJECT_TYPE_CD WHEN 1 THEN '咨询' WHEN 2 THEN '投诉' END ,
				                        'CDE_CODE_DESCR1' = case CDS_OBJECT_TYPE_CD 
                                        WHEN 1 THEN (
                                          SELECT CDE_CODE_DESCR FROM CODE_DESCR 
                                          WHERE CDE_INT_TYP_CD = 'CCN_EMER_CD' AND 
                                          CDE_CODE=(
                                           SELECT A.CCN_EMER_CD FROM CUST_CONSULTATION A 
                                           WHERE A.CCN_CONS_NO=s.CDS_OBJECT_NO)
                                           )
                                         WHEN 2 THEN (
                                         SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE 
                                          CDE_INT_TYP_CD = 'CCN_EMER_CD' AND 
                                          CDE_CODE=(SELECT CCMP_EMER_CD FROM CUST_COMPLAINTS 
                                          WHERE CCMP_CCMP_NO=s.CDS_OBJECT_NO))
				                        END  ,
				                        s.CDS_OBJECT_NO AS 'CDS_OBJECT_NO'	,
				                        --d.CDE_CODE_DESCR AS 'CDE_CODE_DESCR1'	,
				                        e.CDE_CODE_DESCR AS 'CDE_CODE_DESCR2'	, 
				                        'CDS_LST_MAINT_BY'= case s.CDS_DEAL_FG when 1 then Emps.emp_name when 0 then '' end , 
				                        CDS_LST_MAINT_DT  ,
				                        isnull((select 1 from  CUST_DEAL_SERVICE t where t.CDS_KEY = s.CDS_KEY and t.CDS_EXECUTE_FG = 1 and t.CDS_DEAL_FG = 1 and t.CDE_EXEC_STAT_FG = 0),0) Exe ,
				                        s.CDS_OBJECT_TYPE_CD type 
			                        FROM CUST_DEAL_SERVICE s 
			                        LEFT JOIN  CUST c ON c.CUST_KEY = s.CDS_CUST_KEY  
                                    LEFT JOIN CUST_COMPLAINTS t ON t.CCMP_CCMP_NO = s.CDS_OBJECT_NO 
                                    LEFT JOIN CODE_DESCR d ON d.CDE_INT_TYP_CD = 'CCN_EMER_CD' AND d.CDE_Code = t.CCMP_EMER_CD 	
                                    LEFT JOIN CODE_DESCR e ON e.CDE_INT_TYP_CD = 'CCN_STATUS_CD' AND e.CDE_Code = t.CCMP_STATUS_CD   
                                    left join Employee Emps  on s.CDS_LST_MAINT_BY =Emps.emp_emp_No   
                                    where s.CDS_CUST_KEY ='{0}' 
                                    order by s.CDS_LST_MAINT_DT desc ";
            // The only {0} sits between quotes in the WHERE clause, so the filtered key becomes a
            // string literal. The SQL contains no other braces, which string.Format would
            // otherwise read as format items.
            strSql = string.Format(strSql, Method.FilterChar(custKey));

            DataTable _table = null;
            // LoadData assigns the result through the out parameter; the table is returned as it
            // comes back.
            database.LoadData(strSql, out _table);

            return _table;
        }

        /// <summary>
        /// 获取客户销售跟踪
        /// </summary>
        /// <returns>客户销售跟踪数据</returns>
        public DataTable GetTraceInfoList(string custKey)
        {
            // The comma-listed tables act as inner joins, so a lead whose customer, contact or
            // employee row is missing is left out. TOP 4 with the descending maintenance date
            // keeps the four latest leads.
            string strSql = "select top 4 l.sl_key, c.cus_nm_line,cm.ccm_name,cm.ccm_tel,l.SL_LEAD_TITLE,l.SL_RESULT_CD,e.emp_name from sales_lead l ,cust c,CUST_CONTACTMAN cm,employee e where l.SL_CUST_KEY = c.cust_key and l.SL_CCM_KEY = cm.ccm_key and l.SL_EMP_NO = e.emp_emp_no " +
                             " and l.SL_CUST_KEY = '" + Method.FilterChar(custKey) + "' order by SL_LST_MAINT_DT desc ";

            DataTable _table = null;
            database.LoadData(strSql, out _table);

            return _table;
        }

        /// <summary>
        /// 获取客户投诉信息
        /// </summary>
        /// <param name="custKey">客户编码</param>
        /// <returns>客户投诉信息数据</returns>
        public DataTable GetComplainInfoList(string custKey)
        {

            StringBuilder strSql = new StringBuilder();
            // Raw code columns are kept, and three companion columns carry text. CCN_EMER_CD_DESCR
            // and CCMP_TYPE_CD_DESCR come from CODE_DESCR, and OBJECT_NAME comes from the database
            // function GetCompObjectName, given the type and the object id or -1 when none. Status
            // 3 counts as handled: HAS_DEAL is '是' and DEAL_TIME carries CCMP_DEAL_DT; otherwise
            // they are '否' and NULL. NEED_REQUEST maps execute flag 1 to '是' and every other
            // value, NULL included, to '否'.
            strSql.Append("select top 4 A.[CCMP_CCMP_NO],A.[CCMP_CUST_KEY],A.[CCMP_CCM_KEY],A.[CCMP_TYPE_CD],A.[CCMP_EMER_CD],A.[CCMP_CONTENT],A.[CCMP_CUST_COMMENTS],A.[CCMP_EXECUTE_FG],A.[CCMP_DEAL_EMP_NO],A.[CCMP_DEAL_DT],A.[CCMP_CREATE_BY],A.[CCMP_CREATE_DT],A.[CCMP_LST_MAINT_BY],A.[CCMP_LST_MAINT_DT],A.[CCMP_REMARK],A.[CCMP_STATUS_CD],A.[CCMP_DEFAULT], \r\n                            B.CUS_NM_LINE,\r\n                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR X WHERE X.CDE_INT_TYP_CD='CCN_EMER_CD' AND X.CDE_CODE = A.CCMP_EMER_CD) CCN_EMER_CD_DESCR,\r\n                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR Y WHERE Y.CDE_INT_TYP_CD='CCMP_COMP_TYPE_CD' AND Y.CDE_CODE = A.CCMP_TYPE_CD) CCMP_TYPE_CD_DESCR,\r\n                            (SELECT DBO.GetCompObjectName(A.[CCMP_TYPE_CD],ISNULL(C.CMO_OBJECT_ID,-1)) )  OBJECT_NAME,  \r\n                            (CASE WHEN A.[CCMP_EXECUTE_FG] = 0 THEN '否' WHEN A.[CCMP_EXECUTE_FG] = 1 THEN '是' ELSE '否' END) NEED_REQUEST,\r\n                            (CASE WHEN A.CCMP_STATUS_CD = 3 THEN '是' ELSE '否' END ) HAS_DEAL,\r\n                            (CASE WHEN A.CCMP_STATUS_CD = 3 THEN A.CCMP_DEAL_DT ELSE NULL END ) DEAL_TIME\r\n                            ");
            // The inner join to CUST_COMPLAINTS_OBJECT on both number and type drops complaints
            // without a matching object row. It also repeats a complaint once per matching object
            // row, and those repeats count toward the TOP 4.
            strSql.Append(" FROM CUST_COMPLAINTS A INNER JOIN CUST B ON A.CCMP_CUST_KEY = B.CUST_KEY \r\n                             INNER JOIN CUST_COMPLAINTS_OBJECT C ON A.CCMP_CCMP_NO = C.CMO_CMP_NO AND A.CCMP_TYPE_CD = C.CMO_OBJECT_TYPE \r\n                             LEFT JOIN CUST_DEAL_SERVICE D ON A.CCMP_CCMP_NO = D.CDS_OBJECT_NO AND D.CDS_OBJECT_TYPE_CD = 2                                \r\n                             ");
            // The leading space separates the WHERE clause from the join text; the key lands
            // between quotes after Method.FilterChar.
            strSql.Append(" WHERE ccmp_cust_key = '" + Method.FilterChar(custKey) + "'");
            // Newest maintenance first, so TOP 4 returns the four most recently changed
            // complaints.
            strSql.Append(" order by CCMP_LST_MAINT_DT desc ");

            DataTable _table = null;
            database.LoadData(strSql.ToString(), out _table);

            return _table;
        }

        /// <summary>
        /// 获取客户咨询信息
        /// </summary>
        /// <param name="custKey">客户编码</param>
        /// <returns>客户咨询信息数据</returns>
        public DataTable GetConsultationInfoList(string custKey)
        {
            // The aliases CCN_CONS_TYPE_CD and CCN_EMER_CD reuse code column names but hold
            // CODE_DESCR descriptions, so readers of those columns get text, not codes. Status 3
            // counts as answered: CCN_ANSWER_DT and CDS_DEAL_DT are filled only then. CDS_DEAL_DT
            // comes from the deal-service row of object type 1 joined on the consultation number.
            StringBuilder strSql = new StringBuilder(@"SELECT top 4 A.CCN_CONS_NO,A.CCN_CUST_KEY,A.CCN_CCM_KEY,
                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR Z WHERE Z.CDE_INT_TYP_CD='CCN_CONS_TYPE_CD' AND Z.CDE_CODE = A.CCN_CONS_TYPE_CD) CCN_CONS_TYPE_CD,                                                      
                                                      (SELECT CDE_CODE_DESCR FROM CODE_DESCR Z WHERE Z.CDE_INT_TYP_CD='CCN_EMER_CD' AND Z.CDE_CODE = A.CCN_EMER_CD) CCN_EMER_CD,
                                                      A.CCN_CONS_CONTENT,
                                                      (CASE A.CCN_ANSWER_FG WHEN 1 THEN '是' ELSE '否' END) CCN_ANSWER_FG,
                                                      (CASE A.CCN_STATUS_CD WHEN 3 THEN '是' ELSE  '否' END) HASANSWERED,
                                                      A.CCN_STATUS_CD,                      
                                                      (CASE A.CCN_STATUS_CD WHEN 3 THEN A.CCN_ANSWER_DT ELSE NULL END) CCN_ANSWER_DT,
                                                      (CASE A.CCN_VISITED_FG WHEN 1 THEN '是' ELSE '否' END) CCN_VISITED_FG,
                                                      A.CCN_VISITED_DT,A.CCN_CREATE_DT,A.CCN_LST_MAINT_DT,A.CCN_CREATE_BY,A.CCN_LST_MAINT_BY,A.CCN_REMARK,A.CCN_DEFAULT,A.CCN_ANSWER_EMP_NO, 
                                                      B.CUS_NM_LINE, (CASE A.CCN_STATUS_CD WHEN 3 THEN E.CDS_DEAL_DT ELSE  NULL END) CDS_DEAL_DT   ,
                                                      (CASE WHEN  CCN_ANSWER_DT IS NULL THEN '否' WHEN   CCN_ANSWER_DT IS NOT NULL THEN '是' END) HASANSWERED                                                                   
	                                                  FROM CUST_CONSULTATION A INNER JOIN CUST B ON A.CCN_CUST_KEY = B.CUST_KEY 
                                                      LEFT JOIN CUST_DEAL_SERVICE E ON A.CCN_CONS_NO = E.CDS_OBJECT_NO AND E.CDS_OBJECT_TYPE_CD=1 ");
            // Appended after the join text that the constructor holds, and before ORDER BY, which
            // the next line adds.
            strSql.Append(" WHERE ccn_cust_key = '" + Method.FilterChar(custKey) + "'");
            strSql.Append(" order by CCN_LST_MAINT_DT desc ");

            DataTable _table = null;
            database.LoadData(strSql.ToString(), out _table);

            return _table;
        }

        /// <summary>
        /// 获取客户联系信息
        /// </summary>
        /// <param name="custKey">客户编码</param>
        /// <returns>客户联系信息数据</returns>
        public DataTable GetCustCommunicationInfoList(string custKey)
        {
            // The contact method is shown as its CODE_DESCR text under code type AXS_OFFER_METHOD.
            // The follow-up flag is '是' for 1 and '否' otherwise. The left join to employee keeps
            // records whose creator has no employee row, with EMP_NAME then NULL.
            StringBuilder strSql = new StringBuilder(@"SELECT top 4 A.CCMM_KEY,A.CCMM_CUST_KEY,
                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR Z WHERE Z.CDE_INT_TYP_CD='AXS_OFFER_METHOD' AND Z.CDE_CODE = A.CCMM_METHOD_CD) CCMM_METHOD_CD,                                                                                                                                                                
                                                    (CASE A.CCMM_ISFOLLOWUP WHEN 1 THEN '是' ELSE '否' END) CCMM_ISFOLLOWUP,
                                                     A.CCMM_CONTENT,A.CCMM_RESULT,                                                     
                                                     A.CCMM_CREATE_DT,A.CCMM_LST_MAINT_DT,A.CCMM_CREATE_BY,A.CCMM_LST_MAINT_BY,
                                                     B.CUS_NM_LINE,C.EMP_NAME
	                                                 FROM CUST_COMMUNICATION A INNER JOIN CUST B ON A.CCMM_CUST_KEY = B.CUST_KEY 
                                                     LEFT join employee c on c.emp_emp_no=A.CCMM_CREATE_BY 
                                                    ");
            strSql.Append(" WHERE CCMM_CUST_KEY = '" + Method.FilterChar(custKey) + "'");
            // Ordering by maintenance date descending makes TOP 4 return the latest four
            // communications.
            strSql.Append(" order by CCMM_LST_MAINT_DT desc ");

            DataTable _table = null;
            database.LoadData(strSql.ToString(), out _table);

            return _table;
        }
    }
}
