/*
 * Reads and writes consultation rows in CUST_CONSULTATION through one shared SqlHelper instance.
 * Most statements are built as SQL text with values quoted after doubling single quotes, while
 * Update and the single-row Delete pass their values as SqlParameter objects. Add inserts a row
 * from a CustConsultationData model. When the model asks for an answer, AddToSERVICE adds a
 * matching CUST_DEAL_SERVICE row with object type 1 keyed by the consultation number, and the
 * multi-row Delete passes that same type to CustDealServiceDA. GetModel and GetList fill a typed
 * CustConsultationData, and the two search methods return plain DataSets whose filters are added
 * only for arguments that are set.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerServiceCenter;
using Lorrolio.CRMS.Common;


namespace Lorrolio.CRMS.DAL.CustomerServiceCenter
{
    /// <summary>
    /// 客户咨询
    /// </summary>
    public class CustConsultationDA
    {
        /// <summary>
        /// sqlhelper静态成员
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 查询客户咨询信息SQL语句
        /// </summary>
        public static readonly string GECONSULTATIO_SQL = @"SELECT * FROM CUST_CONSULTATION WHERE CCN_CONS_NO = '{0}'";

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(object value)
        {
            // Doubling each single quote keeps the value inside a '...' literal, so O'Neil becomes
            // O''Neil. Null stays null, and the format calls then write it as an empty string.
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 判断是否存在
        /// </summary>
        /// <param name="consNo"></param>
        /// <returns></returns>
        public bool Exists(string consNo)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("select count(1) from CUST_CONSULTATION where CCN_CONS_NO='{0}'", EscapeSql(consNo));
            return database.Exists(strSql.ToString());
        }

        public void Add(CustConsultationData model,string userID)
        {
            model.Index = 0;
            // Reads row 0 of the model's first table directly, so the model must hold at least one
            // table with one row or indexing throws. A DBNull there becomes "", so the insert
            // stores an empty string rather than failing on a null property.
            model.CcnAnswerEmpNo = Convert.IsDBNull(model.Tables[0].Rows[0]["CCN_ANSWER_EMP_NO"]) ? "" : model.CcnAnswerEmpNo;
  
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CUST_CONSULTATION(");
            strSql.Append("CCN_CONS_NO,CCN_CUST_KEY,CCN_CCM_KEY,CCN_STATUS_CD,CCN_CONS_TYPE_CD,CCN_EMER_CD,CCN_CONS_CONTENT,CCN_ANSWER_FG,CCN_VISITED_FG,CCN_CREATE_DT,CCN_CREATE_BY,CCN_ANSWER_EMP_NO");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append("'" + EscapeSql(model.CcnConsNo) + "',");
            strSql.Append("'" + EscapeSql(model.CcnCustKey) + "',");
            strSql.Append("'" + EscapeSql(model.CcnCcmKey) + "',");
            // Status, type and emergency codes are written without quotes, so they reach SQL as
            // numeric literals, matching the SmallInt parameters used in Update.
            strSql.Append("" + model.CcnStatusCd + ",");
            strSql.Append("" + model.CcnConsTypeCd + ",");
            strSql.Append("" + model.CcnEmerCd + ",");
            strSql.Append("'" + EscapeSql(model.CcnConsContent) + "',");
            // Booleans become 1 or 0 for the bit columns.
            strSql.Append("" + (model.CcnAnswerFg ? "1" : "0") + ",");
            strSql.Append("" + (model.CcnVisitedFg ? "1" : "0") + ",");
            // Written in a fixed year-month-day, 24-hour pattern with milliseconds dropped.
            strSql.Append("'" + model.CcnCreateDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strSql.Append("'" + EscapeSql(model.CcnCreateBy) + "',");            
            strSql.Append("'" + EscapeSql(model.CcnAnswerEmpNo) + "'");
            strSql.Append(")");

            // Runs on its own. AddToSERVICE must be called separately to create the matching
            // deal-service row.
            database.ExecuteNonquery(strSql.ToString());
        }

        /// <summary>
        /// 更新到客户服务里
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddToSERVICE(CustConsultationData model)
        {
                try
                {
                    // Only consultations flagged as needing an answer get a deal-service row. For
                    // the others nothing is written and true is still returned.
                    if (model.CcnAnswerFg == true)
                    {
                        // The new key is one more than the current maximum, or 1 when the table is
                        // empty. For example, a maximum of 41 gives 42. Reading the key and
                        // inserting the row are two separate statements.
                        string searchSql = @"select isnull(max(CDS_KEY),0) + 1 from CUST_DEAL_SERVICE";
                        DataTable dt = null;
                        database.LoadData(searchSql, ref dt);

                        // Object type 1 marks the row as belonging to a consultation, and the join
                        // in SearchConsuList matches on the same value. The title is "咨询编号："
                        // followed by the consultation number.
                        string insertSql = @"INSERT INTO CUST_DEAL_SERVICE (CDS_KEY,CDS_CUST_KEY,CDS_OBJECT_TYPE_CD,CDS_OBJECT_NO,CDS_DEAL_EMP_NO,cds_title)" +
                            @"values ({0},'{1}',1,'{2}','{3}','{4}')";
                        insertSql = string.Format(insertSql, dt.Rows[0][0].ToString(),
                            EscapeSql(model.CcnCustKey), EscapeSql(model.CcnConsNo), EscapeSql(model.CcnAnswerEmpNo), EscapeSql("咨询编号：" + model.CcnConsNo));

                        database.ExecuteNonquery(insertSql);
                    }
                    return true;
                }
                catch
                {
                    // Any exception from either statement is reported as false with no detail.
                    // This includes an empty key result, where Rows[0] throws.
                    return false;
                }
        }


        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(CustConsultationData model)
        {
            // CCN_CONS_NO only selects the row and is never changed. The create and visited
            // columns are not part of the set list, so they keep their stored values.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update CUST_CONSULTATION set ");
            strSql.Append("CCN_CUST_KEY=@CCN_CUST_KEY,");
            strSql.Append("CCN_CCM_KEY=@CCN_CCM_KEY,");
            strSql.Append("CCN_STATUS_CD=@CCN_STATUS_CD,");
            strSql.Append("CCN_CONS_TYPE_CD=@CCN_CONS_TYPE_CD,");
            strSql.Append("CCN_EMER_CD=@CCN_EMER_CD,");
            strSql.Append("CCN_CONS_CONTENT=@CCN_CONS_CONTENT,");
            strSql.Append("CCN_ANSWER_FG=@CCN_ANSWER_FG,");
            strSql.Append("CCN_LST_MAINT_BY=@CCN_LST_MAINT_BY,");
            strSql.Append("CCN_ANSWER_EMP_NO=@CCN_ANSWER_EMP_NO,");
            strSql.Append("CCN_LST_MAINT_DT=@CCN_LST_MAINT_DT ");           
            strSql.Append(" where CCN_CONS_NO=@CCN_CONS_NO");

            // Parameters bind by name, not position. The index assignments below must match this
            // array order, where @CCN_CONS_NO sits at 9 and @CCN_LST_MAINT_DT at 10.
            SqlParameter[] parameters = {
					new SqlParameter("@CCN_CUST_KEY", SqlDbType.NVarChar),
					new SqlParameter("@CCN_CCM_KEY", SqlDbType.NVarChar),
					new SqlParameter("@CCN_STATUS_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@CCN_CONS_TYPE_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@CCN_EMER_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@CCN_CONS_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@CCN_ANSWER_FG", SqlDbType.Bit,1),
					new SqlParameter("@CCN_LST_MAINT_BY", SqlDbType.NVarChar),
					new SqlParameter("@CCN_ANSWER_EMP_NO", SqlDbType.NVarChar),
					new SqlParameter("@CCN_CONS_NO", SqlDbType.NVarChar),
					new SqlParameter("@CCN_LST_MAINT_DT", SqlDbType.DateTime)};
            parameters[0].Value = model.CcnCustKey;
            parameters[1].Value = model.CcnCcmKey;
            parameters[2].Value = model.CcnStatusCd;
            parameters[3].Value = model.CcnConsTypeCd;
            parameters[4].Value = model.CcnEmerCd;
            parameters[5].Value = model.CcnConsContent;
            parameters[6].Value = model.CcnAnswerFg;
            parameters[7].Value = model.CcnLstMaintBy;
            parameters[8].Value = model.CcnAnswerEmpNo;
            parameters[9].Value = model.CcnConsNo;
            parameters[10].Value = model.CcnLstMaintDt;

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(string consNO)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete CUST_CONSULTATION ");
            strSql.Append(" where CCN_CONS_NO=@CCN_CONS_NO");
            // The number travels as a VarChar parameter, so quotes in it need no doubling. This
            // overload deletes whatever the status is and does not touch CUST_DEAL_SERVICE.
            SqlParameter[] parameters = {
					new SqlParameter("@CCN_CONS_NO", SqlDbType.VarChar)};
            parameters[0].Value = consNO;

            database.ExecuteNonqueryWithParam(strSql.ToString(),parameters);
        }

        /// <summary>
        /// 删除多条数据
        /// </summary>
        public void Delete(StringBuilder consNO)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete CUST_CONSULTATION ");
            // The StringBuilder is inserted as written inside IN (...). The caller must therefore
            // supply a ready quoted, comma-separated list such as '1001','1002'. Only rows still
            // at status 0 are removed.
            strSql.AppendFormat(" where CCN_CONS_NO IN ({0}) AND CCN_STATUS_CD= 0", consNO.ToString());
            database.ExecuteNonquery(strSql.ToString());

            CustDealServiceDA dealDA = new CustDealServiceDA();
            // Hands object type "1" and the same list to CustDealServiceDA, the type AddToSERVICE
            // writes for consultation rows. This runs as a separate call after the delete above.
            dealDA.Delete("1", consNO);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public CustConsultationData GetModel(string consNO)
        {
            // Both null and empty numbers are rejected with ArgumentNullException before any query
            // runs.
            if (string.IsNullOrEmpty(consNO))
            {
                throw new ArgumentNullException("consNO");
            }

            StringBuilder strSql = new StringBuilder();
            // GECONSULTATIO_SQL has a single quoted {0} slot, which is filled with the escaped
            // number.
            strSql.AppendFormat(GECONSULTATIO_SQL, EscapeSql(consNO));

            CustConsultationData ds = new CustConsultationData();
            // Rows load into a table named CUST_CONSULTATION in a new CustConsultationData. That
            // object is returned even when nothing matched.
            database.LoadData(strSql.ToString(), ds, "CUST_CONSULTATION");
            return ds;
        }

        /// <summary>
        /// 获得列表，包含查询功能
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public CustConsultationData GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [CCN_CONS_NO],[CCN_CUST_KEY],[CCN_CCM_KEY],[CCN_STATUS_CD],[CCN_CONS_TYPE_CD],[CCN_EMER_CD],[CCN_CONS_CONTENT],[CCN_ANSWER_FG],[CCN_ANSWER_DT],[CCN_ANSWER_DT],[CCN_VISITED_FG],[CCN_VISITED_DT],[CCN_CREATE_DT],[CCN_LST_MAINT_DT],[CCN_CREATE_BY],[CCN_LST_MAINT_BY],[CCN_REMARK],[CCN_DEFAULT],CCN_ANSWER_EMP_NO ");
            strSql.Append(" FROM CUST_CONSULTATION ");
            // strWhere is appended as raw SQL after " where ", so it must be a complete condition
            // such as CCN_STATUS_CD = 0. Whitespace means no filter, and null throws on Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }

            CustConsultationData ds = new CustConsultationData();
            database.LoadData(strSql.ToString(), ds, "CUST_CONSULTATION");
            return ds;
        }
        /// <summary>
        /// 进行咨询分析
        /// </summary>
        /// <returns></returns>
        public DataSet SearchAnalyse(string typeCd, string content, string beginDate, string endDate)
        {
            StringBuilder strSql = new StringBuilder();
            // Each consultation becomes one row with its number as objNo, the constant type '1',
            // the first 15 characters of its content and its type description. The inner join
            // drops consultations whose type code has no CODE_DESCR row. "where 1=1" lets every
            // optional filter start with " and ".
            strSql.Append(@" select CCN_CONS_NO as objNo, type ='1', left(CCN_CONS_CONTENT,15) as content,
                            cde.CDE_CODE_DESCR as objName,CCN_CREATE_DT as CreateDate
                             from dbo.CUST_CONSULTATION con inner join dbo.CODE_DESCR cde
                             on con.CCN_CONS_TYPE_CD = cde.CDE_CODE and
                            CDE_INT_TYP_CD ='CCN_CONS_TYPE_CD'where 1=1 ");
            if ( ! string.IsNullOrEmpty(content))
            {
                // Quotes are removed from the search text rather than doubled, so "it's" searches
                // for "its". Any % or _ in the text still acts as a LIKE wildcard.
                strSql.AppendFormat(" and CCN_CONS_CONTENT like  '%{0}%' ", content.Replace("'", ""));
            }
            if (!string.IsNullOrEmpty(typeCd))
            {
                strSql.AppendFormat(" and con.CCN_CONS_TYPE_CD  = '{0}' ", EscapeSql(typeCd));
            }
            if (!string.IsNullOrEmpty(beginDate))
            {
                strSql.AppendFormat(" and CCN_CREATE_DT >= '{0}' ", EscapeSql(beginDate));
            }
            if (!string.IsNullOrEmpty(endDate))
            {
                // Appending 23:59:59 includes the whole last day. For example, an endDate of D
                // matches rows up to D 23:59:59, which assumes endDate carries no time part.
                strSql.AppendFormat(" and CCN_CREATE_DT <= '{0} 23:59:59' ", EscapeSql(endDate));
            }
            strSql.Append("order by objName ");
            DataSet dat = new DataSet();
            // The results are returned in a table named "Consu".
            database.LoadData(strSql.ToString(),dat, "Consu" );
            return dat;
        }

        /// <summary>
        /// 查询咨询记录
        /// </summary>
        /// <param name="custName"></param>
        /// <param name="consuType"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="isRequestAnswer"></param>
        /// <param name="hasAnswerd"></param>
        /// <param name="emerDegree"></param>
        /// <param name="state"></param>
        /// <param name="processer"></param>
        /// <param name="creater"></param>
        /// <returns></returns>
        public DataSet SearchConsuList(string custName, string consuType, DateTime startDate, DateTime endDate,
            int isRequestAnswer, int hasAnswerd, string emerDegree, string state, string processer, string creater, string empID, bool hasFullPermission, bool blur)
        {
            // HASANSWERED and CDS_DEAL_DT treat status 2 and 3 as answered, while CCN_ANSWER_DT is
            // shown only for status 3. The left join brings in the type-1 row written by
            // AddToSERVICE. A consultation with several such rows appears once per row, and one
            // with none still appears with null deal columns.
            StringBuilder sqlStr = new StringBuilder(@"SELECT A.CCN_CONS_NO,A.CCN_CUST_KEY,A.CCN_CCM_KEY,
                                                    (SELECT CDE_CODE_DESCR FROM CODE_DESCR Z WHERE Z.CDE_INT_TYP_CD='CCN_CONS_TYPE_CD' AND Z.CDE_CODE = A.CCN_CONS_TYPE_CD) CCN_CONS_TYPE_CD,                                                      
                                                      (SELECT CDE_CODE_DESCR FROM CODE_DESCR Z WHERE Z.CDE_INT_TYP_CD='CCN_EMER_CD' AND Z.CDE_CODE = A.CCN_EMER_CD) CCN_EMER_CD,
                                                      A.CCN_CONS_CONTENT,
                                                      (CASE A.CCN_ANSWER_FG WHEN 1 THEN '是' ELSE '否' END) CCN_ANSWER_FG,
                                                      (CASE A.CCN_STATUS_CD WHEN 3 THEN '是' WHEN 2 THEN '是' ELSE  '否' END) HASANSWERED,
                                                      A.CCN_STATUS_CD,                      
                                                      (CASE A.CCN_STATUS_CD WHEN 3 THEN A.CCN_ANSWER_DT ELSE NULL END) CCN_ANSWER_DT,
                                                      (CASE A.CCN_VISITED_FG WHEN 1 THEN '是' ELSE '否' END) CCN_VISITED_FG,
                                                      A.CCN_VISITED_DT,A.CCN_CREATE_DT,A.CCN_LST_MAINT_DT,A.CCN_CREATE_BY,A.CCN_LST_MAINT_BY,A.CCN_REMARK,A.CCN_DEFAULT,A.CCN_ANSWER_EMP_NO, 
                                                      B.CUS_NM_LINE, (CASE A.CCN_STATUS_CD WHEN 3 THEN E.CDS_DEAL_DT WHEN 2 THEN E.CDS_DEAL_DT ELSE  NULL END) CDS_DEAL_DT
	                                                  FROM CUST_CONSULTATION A INNER JOIN CUST B ON A.CCN_CUST_KEY = B.CUST_KEY 
                                                      LEFT JOIN CUST_DEAL_SERVICE E ON A.CCN_CONS_NO = E.CDS_OBJECT_NO AND E.CDS_OBJECT_TYPE_CD=1                                                    
                                                      WHERE 1=1      
                                                     ");

            // 客户名称
            if (!string.IsNullOrEmpty(custName))
            {               
                // With blur set, the pattern becomes '%name%' and matches anywhere. Otherwise it
                // becomes 'name%' and matches only a prefix. The leading % is added before
                // escaping, so it stays a wildcard.
                sqlStr.AppendFormat(" AND B.CUS_NM_LINE LIKE '{0}%' ", EscapeSql(blur ? "%" + custName : custName));
            }

            // 咨询类别
            if (!string.IsNullOrEmpty(consuType))
            {
                sqlStr.AppendFormat(" AND A.CCN_CONS_TYPE_CD = '{0}' ", EscapeSql(consuType));
            }

            // 起始日期
            sqlStr.AppendFormat(" AND  A.CCN_CREATE_DT BETWEEN '{0} 00:00:00' and '{1} 23:59:59' ",  startDate.ToShortDateString(),  endDate.ToShortDateString());

           // 是否请求答复
            if (isRequestAnswer == 0 || isRequestAnswer == 1)
            {
                // Any value other than 0 or 1, for example -1, leaves the request flag unfiltered.
                sqlStr.AppendFormat("  AND A.CCN_ANSWER_FG = {0} ", isRequestAnswer);
            }

            // 是否答复完成
            if (hasAnswerd == 1)
            {
                // A value of 1 keeps status 2 or 3, and 0 keeps every other status including null.
                // Any other value adds no condition.
                sqlStr.AppendFormat(" AND ( A.CCN_STATUS_CD = 3 or A.CCN_STATUS_CD = 2 ) ");
            }
            else if (hasAnswerd == 0)
            {
                sqlStr.AppendFormat(" AND ( (A.CCN_STATUS_CD != 3 and A.CCN_STATUS_CD != 2) OR A.CCN_STATUS_CD IS NULL) ");
            }
            
            // 紧急程度
            if (!string.IsNullOrEmpty(emerDegree))
            {
                sqlStr.AppendFormat(" AND A.CCN_EMER_CD = '{0}' ", EscapeSql(emerDegree));
            }

            // 状态
            if (!string.IsNullOrEmpty(state))
            {
                sqlStr.AppendFormat(" AND A.CCN_STATUS_CD = '{0}' ", EscapeSql(state));
            }

            // 处理人
            if (!string.IsNullOrEmpty(processer))
            {
                // Matches handlers whose employee name starts with the text and also requires an
                // answered status. Because E comes from a left join, consultations without a
                // deal-service row drop out once this filter is used.
                sqlStr.AppendFormat(" AND ( E.CDS_DEAL_EMP_NO IN ( select EMP_EMP_NO from employee WHERE EMP_NAME LIKE '{0}%') AND ( A.CCN_STATUS_CD = 3 or A.CCN_STATUS_CD = 2 ) )", EscapeSql(processer));
            }

            // 录入人
            if (!string.IsNullOrEmpty(creater))
            {
                // CCN_CREATE_BY holds an employee number, so the typed name is first matched as a
                // prefix against employee names.
                sqlStr.AppendFormat(" AND A.CCN_CREATE_BY IN ( select EMP_EMP_NO from employee WHERE EMP_NAME LIKE '{0}%') ", EscapeSql(creater));
            }

            // 权限
            if (!hasFullPermission)
            {
                // Without full permission, only customers whose CUS_EMP_ID equals empID are
                // listed.
                sqlStr.AppendFormat(" AND B.CUS_EMP_ID='{0}'", EscapeSql(empID));
            }
            sqlStr.Append(" ORDER BY A.CCN_CREATE_DT DESC");
            DataSet ds = new DataSet();
            database.LoadData(sqlStr.ToString(), ds, "ConsuList");

            // The final SQL text, with every filter applied, is passed to a Common.Service for
            // function DHFW_XXSC_5 as a Search statement.
            Lorrolio.CRMS.Common.Service  service = new Lorrolio.CRMS.Common.Service("",Function.DHFW_XXSC_5);
            service.SetReportSQL(SQLType.Search,sqlStr.ToString(),null);

            return ds;
        }

       
        /// <summary>
        /// 取得最大的ID编号
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Casting to int makes the numbers compare numerically, so 1000 ranks above 999. A
            // consultation number that is not numeric makes the cast fail.
            return database.GetMaxID("CAST(CCN_CONS_NO AS INT)", "CUST_CONSULTATION");          
        }
    }
}
