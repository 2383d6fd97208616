/*
 * Reads and writes customer complaint rows in CUST_COMPLAINTS through the shared SqlHelper, mostly
 * by building SQL text with SqlText-escaped literals. Add is the one method that uses SqlParameter
 * values instead. Update also rewrites the complaint's linked object row through
 * CustComplaintsObjectDA, and the batch Delete clears related CUST_DEAL_SERVICE entries through
 * CustDealServiceDA. AddToSERVICE writes one such service entry, with object type code 2, for
 * complaints flagged for execution. The two search methods join complaints to customers, complaint
 * objects and service rows, and they add one WHERE fragment for each filter that is supplied.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Resources;
using Lorrolio.CRMS.Entities.CustomerServiceCenter;

namespace Lorrolio.CRMS.DAL.CustomerServiceCenter
{
    /// <summary>
    /// 数据访问类:CustComplaintDA
    /// </summary>
    public class CustComplaintDA
    {
        /// <summary>
        /// One SqlHelper instance, taken from GetInstance, is shared by every method and every
        /// instance of this class.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// The {0} placeholder takes an already escaped complaint number, and it sits inside
        /// quotes, so the number is always compared as a string literal.
        /// </summary>
        public static readonly string GET_COMPLAIN_SQL = @"SELECT * FROM CUST_COMPLAINTS WHERE CCMP_CCMP_NO = '{0}'";

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(object value)
        {
            // Doubling each quote keeps the value inside a quoted SQL literal, so O'Brien becomes
            // O''Brien. A null value becomes an empty literal, and non-string values are escaped
            // through ToString.
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        #region BasicMethod
        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // The number is cast to INT before the maximum is taken, so numeric order applies and
            // '10' ranks above '9'. As a string, '9' would win. The cast means every stored number
            // must parse as an integer.
            return database.GetMaxID(@" CAST(CCMP_CCMP_NO AS INT) ", "CUST_COMPLAINTS");
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ccmpNO)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from CUST_COMPLAINTS");
            strSql.AppendFormat(" where CCMP_CCMP_NO= '{0}'", SqlText(ccmpNO));
            return database.Exists(strSql.ToString());
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public string Add(CustComplaintData model,string userID)
        {
            // All sixteen columns are bound as parameters, so no escaping is needed here. The
            // complaint number must already be set on the model, because the method stores it and
            // returns it as is.
            model.Index = 0;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CUST_COMPLAINTS(");
            strSql.Append("CCMP_CCMP_NO,CCMP_CUST_KEY,CCMP_CCM_KEY,CCMP_TYPE_CD,CCMP_EMER_CD,CCMP_CONTENT,CCMP_CUST_COMMENTS,CCMP_EXECUTE_FG,CCMP_DEAL_EMP_NO,CCMP_DEAL_DT,CCMP_CREATE_BY,CCMP_CREATE_DT,CCMP_REMARK,CCMP_STATUS_CD,CCMP_DEFAULT,CCMP_VISITED_FG)");
            strSql.Append(" values (");
            strSql.Append("@CCMP_CCMP_NO,@CCMP_CUST_KEY,@CCMP_CCM_KEY,@CCMP_TYPE_CD,@CCMP_EMER_CD,@CCMP_CONTENT,@CCMP_CUST_COMMENTS,@CCMP_EXECUTE_FG,@CCMP_DEAL_EMP_NO,@CCMP_DEAL_DT,@CCMP_CREATE_BY,@CCMP_CREATE_DT,@CCMP_REMARK,@CCMP_STATUS_CD,@CCMP_DEFAULT,@CCMP_VISITED_FG)");
            SqlParameter[] parameters = {
					new SqlParameter("@CCMP_CCMP_NO", SqlDbType.NVarChar),
					new SqlParameter("@CCMP_CUST_KEY", SqlDbType.NVarChar),
					new SqlParameter("@CCMP_CCM_KEY", SqlDbType.NVarChar),
					new SqlParameter("@CCMP_TYPE_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@CCMP_EMER_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@CCMP_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@CCMP_CUST_COMMENTS", SqlDbType.NVarChar),
					new SqlParameter("@CCMP_EXECUTE_FG", SqlDbType.Bit,1),
					new SqlParameter("@CCMP_DEAL_EMP_NO", SqlDbType.NVarChar),
					new SqlParameter("@CCMP_DEAL_DT", SqlDbType.DateTime),
					new SqlParameter("@CCMP_CREATE_BY", SqlDbType.NVarChar),
					new SqlParameter("@CCMP_CREATE_DT", SqlDbType.DateTime),
					new SqlParameter("@CCMP_REMARK", SqlDbType.NVarChar),
					new SqlParameter("@CCMP_STATUS_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@CCMP_DEFAULT", SqlDbType.NVarChar),
					new SqlParameter("@CCMP_VISITED_FG", SqlDbType.Bit)};
            parameters[0].Value = model.CcmpCcmpNo;
            parameters[1].Value = model.CcmpCustKey;
            parameters[2].Value = model.CcmpCcmKey;
            parameters[3].Value = model.CcmpTypeCd;
            parameters[4].Value = model.CcmpEmerCd;
            parameters[5].Value = model.CcmpContent;
            parameters[6].Value = model.CcmpCustComments;
            parameters[7].Value = model.CcmpExecuteFg;
            parameters[8].Value = model.CcmpDealEmpNo;
            parameters[9].Value = model.CcmpDealDt;
            parameters[10].Value = model.CcmpCreateBy;
            parameters[11].Value = model.CcmpCreateDt;
            parameters[12].Value = model.CcmpRemark;
            parameters[13].Value = model.CcmpStatusCd;
            parameters[14].Value = model.CcmpDefault;
            parameters[15].Value = model.CcmpVisitedFg;
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);

            return model.CcmpCcmpNo;
            
        }

        /// <summary>
        /// 投诉处理记录中新增一条记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns>bool</returns>
        public bool AddToSERVICE(CustComplaintData model)
        {
            try
            {
                //查询当前最大投诉处理记录
                if (model.CcmpExecuteFg == true)
                {
                    // isnull turns an empty table's max into 0, so the first key is 1; if the
                    // current max CDS_KEY is 7, the new key is 8. The method relies on LoadData to
                    // assign dt, because dt.Rows[0][0] is read next.
                    string getMaxSqlCount = "select isnull(max(CDS_KEY),0) + 1 from CUST_DEAL_SERVICE";
                    DataTable dt = null;
                    database.LoadData(getMaxSqlCount, ref dt);
                    // 再往CUST_DEAL_SERVICE表中增加相应的记录
                    string insertServiceSql = "INSERT INTO CUST_DEAL_SERVICE (CDS_KEY,CDS_CUST_KEY,CDS_OBJECT_TYPE_CD,CDS_OBJECT_NO,CDS_DEAL_EMP_NO,cds_title)" +
                                             "values ({0},'{1}',2,'{2}','{3}','{4}')";

                    // The title is a fixed prefix followed by the complaint number. Object type 2
                    // is the same code that SearchComplaints joins on and that the batch Delete
                    // passes to CustDealServiceDA.
                    insertServiceSql = string.Format(insertServiceSql, dt.Rows[0][0].ToString(), SqlText(model.CcmpCustKey), SqlText(model.CcmpCcmpNo), SqlText(model.CcmpDealEmpNo), SqlText("投诉编号：" + model.CcmpCcmpNo));

                    database.ExecuteNonquery(insertServiceSql);
                }
                // When CcmpExecuteFg is false, nothing is written and the method still returns
                // true. Any exception from either SQL step is swallowed and reported only as
                // false.
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(CustComplaintData model, CustComplaintsObjectData cmpObject)
        {
            model.Index = 0;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update CUST_COMPLAINTS set ");
            strSql.Append("CCMP_CUST_KEY='" + SqlText(model.CcmpCustKey) + "',");
            strSql.Append("CCMP_CCM_KEY='" + SqlText(model.CcmpCcmKey) + "',");
            strSql.Append("CCMP_TYPE_CD=" + model.CcmpTypeCd + ",");
            strSql.Append("CCMP_EMER_CD=" + model.CcmpEmerCd + ",");
            strSql.Append("CCMP_CONTENT='" + SqlText(model.CcmpContent) + "',");
            strSql.Append("CCMP_CUST_COMMENTS='" + SqlText(model.CcmpCustComments) + "',");
            // The flag is written as a bare 1 or 0, and both dates use the fixed yyyy-MM-dd
            // HH:mm:ss pattern. That makes the statement independent of the current culture's date
            // format.
            string strCMP_EXECUTE_FG = model.CcmpExecuteFg == true ? "1" : "0";
            strSql.Append("CCMP_EXECUTE_FG=" + strCMP_EXECUTE_FG + ",");
            strSql.Append("CCMP_DEAL_EMP_NO='" + SqlText(model.CcmpDealEmpNo) + "',");
            strSql.Append("CCMP_DEAL_DT='" + model.CcmpDealDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strSql.Append("CCMP_LST_MAINT_BY='" + SqlText(model.CcmpLstMaintBy) + "',");
            strSql.Append("CCMP_LST_MAINT_DT='" + model.CcmpLstMaintDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strSql.Append("CCMP_STATUS_CD=" + model.CcmpStatusCd + " ");
            strSql.Append(" where CCMP_CCMP_NO='" + SqlText(model.CcmpCcmpNo) + "'");
            database.ExecuteNonquery(strSql.ToString());

            // The existing object row is looked up by complaint number, and its CmoKey is copied
            // onto cmpObject so that Update targets that row. If no such row exists, objectData
            // may have no usable key.
            CustComplaintsObjectDA cmpObejectDA = new CustComplaintsObjectDA();
            CustComplaintsObjectData objectData = cmpObejectDA.GetByCmpNO(model.CcmpCcmpNo);
            cmpObject.CmoKey = objectData.CmoKey;
            cmpObejectDA.Update(cmpObject);
        }

        /// <summary>
        /// Removes exactly one complaint, selected by its escaped number. Unlike the batch
        /// overload, it leaves the related CUST_DEAL_SERVICE rows alone.
        /// </summary>
        public void Delete(string CCMP_CCMP_NO)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete CUST_COMPLAINTS ");
            strSql.Append(" where CCMP_CCMP_NO='" + SqlText(CCMP_CCMP_NO) + "'");
            database.ExecuteNonquery(strSql.ToString());
        }

        /// <summary>
        /// consNO is inserted unescaped between the IN parentheses, so the caller must pass a
        /// finished list such as '001','002'. Only listed complaints whose CCMP_STATUS_CD is 0 are
        /// deleted. The same list then goes to CustDealServiceDA.Delete with type "2".
        /// </summary>
        public void Delete(StringBuilder consNO)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete CUST_COMPLAINTS ");
            strSql.AppendFormat(" where CCMP_CCMP_NO IN ({0}) AND CCMP_STATUS_CD= 0",consNO.ToString());
            
            database.ExecuteNonquery(strSql.ToString());

            //删除所有客户服务记录中关于删除当前投诉单的记录消息
            CustDealServiceDA cdsDA = new CustDealServiceDA();
            cdsDA.Delete("2",consNO);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public CustComplaintData GetModel(string comNO)
        {
            // Null and empty numbers are both rejected before any query is built.
            if (string.IsNullOrEmpty(comNO)) 
                throw new ArgumentNullException("comNO");

            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(GET_COMPLAIN_SQL, SqlText(comNO));
            CustComplaintData cmpData = new CustComplaintData();
            database.LoadData(strSql.ToString(), cmpData, "CUST_COMPLAINTS");
            return cmpData;
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public CustComplaintData GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [CCMP_CCMP_NO],[CCMP_CUST_KEY],[CCMP_CCM_KEY],[CCMP_TYPE_CD],[CCMP_EMER_CD],[CCMP_CONTENT],[CCMP_CUST_COMMENTS],[CCMP_EXECUTE_FG],[CCMP_DEAL_EMP_NO],[CCMP_DEAL_DT],[CCMP_CREATE_BY],[CCMP_CREATE_DT],[CCMP_LST_MAINT_BY],[CCMP_LST_MAINT_DT],[CCMP_REMARK],[CCMP_STATUS_CD],[CCMP_DEFAULT] ");
            strSql.Append(" FROM CUST_COMPLAINTS ");
            // A blank or whitespace-only strWhere means no filter. A null strWhere throws on Trim,
            // and any other text is appended after WHERE as raw SQL.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            CustComplaintData cmpData = new CustComplaintData();
            database.LoadData(strSql.ToString(), cmpData, "CUST_COMPLAINTS");
            return cmpData;
        }

        /// <summary>
        /// 2009-1-17 查询分析SearchComplaints
        /// </summary>
        public DataSet SearchComplaints(string custName, int type, DateTime startTime, DateTime endTime, int needProcess, int hasProcess, string urgentType, string status, string product, string employee, string processer, string creater, string empID, bool hasFullPermission, bool blur, string order)
        {
            StringBuilder strSql = new StringBuilder();
            // The subqueries turn the emergency and type codes into descriptions from CODE_DESCR.
            // NEED_REQUEST and HAS_DEAL come back as 是 or 否, and status 2 or 3 counts as handled
            // and also supplies DEAL_TIME.
            strSql.Append(@"select A.[CCMP_CCMP_NO],A.[CCMP_CUST_KEY],A.[CCMP_CCM_KEY],A.[CCMP_TYPE_CD],A.[CCMP_EMER_CD],A.[CCMP_CONTENT],A.[CCMP_CUST_COMMENTS],A.[CCMP_EXECUTE_FG],A.[CCMP_DEAL_EMP_NO],A.[CCMP_DEAL_DT],A.[CCMP_CREATE_BY],A.[CCMP_CREATE_DT],A.[CCMP_LST_MAINT_BY],A.[CCMP_LST_MAINT_DT],A.[CCMP_REMARK],A.[CCMP_STATUS_CD],A.[CCMP_DEFAULT], 
                            B.CUS_NM_LINE,
                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR X WHERE X.CDE_INT_TYP_CD='CCN_EMER_CD' AND X.CDE_CODE = A.CCMP_EMER_CD) CCN_EMER_CD_DESCR,
                            (SELECT CDE_CODE_DESCR FROM CODE_DESCR Y WHERE Y.CDE_INT_TYP_CD='CCMP_COMP_TYPE_CD' AND Y.CDE_CODE = A.CCMP_TYPE_CD) CCMP_TYPE_CD_DESCR,
                            (SELECT DBO.GetCompObjectName(A.[CCMP_TYPE_CD],ISNULL(C.CMO_OBJECT_ID,-1)) )  OBJECT_NAME,  
                            (CASE WHEN A.[CCMP_EXECUTE_FG] = 0 THEN '否' WHEN A.[CCMP_EXECUTE_FG] = 1 THEN '是' ELSE '否' END) NEED_REQUEST,
                            (CASE WHEN A.CCMP_STATUS_CD = 3 THEN '是' WHEN A.CCMP_STATUS_CD = 2 THEN '是'  ELSE '否' END ) HAS_DEAL,
                            (CASE WHEN A.CCMP_STATUS_CD = 3 THEN A.CCMP_DEAL_DT WHEN A.CCMP_STATUS_CD = 2 THEN A.CCMP_DEAL_DT ELSE NULL END ) DEAL_TIME
                            ");
            // The inner joins drop complaints that have no customer, or no object row whose type
            // matches CCMP_TYPE_CD. The left join on type 2 service rows can repeat a complaint
            // once for each matching service row.
            strSql.Append(@" FROM CUST_COMPLAINTS A INNER JOIN CUST B ON A.CCMP_CUST_KEY = B.CUST_KEY 
                             INNER JOIN CUST_COMPLAINTS_OBJECT C ON A.CCMP_CCMP_NO = C.CMO_CMP_NO AND A.CCMP_TYPE_CD = C.CMO_OBJECT_TYPE 
                             LEFT JOIN CUST_DEAL_SERVICE D ON A.CCMP_CCMP_NO = D.CDS_OBJECT_NO AND D.CDS_OBJECT_TYPE_CD = 2                                
                             ");
            // WHERE 1=1 lets every optional filter below begin with AND.
            strSql.Append(" WHERE 1=1  ");

            if (!string.IsNullOrEmpty(custName))
            {
                // With blur, 'Lee' becomes LIKE '%Lee%', a contains match; without it the match is
                // LIKE 'Lee%', a prefix match.
                strSql.AppendFormat(" AND B.CUS_NM_LINE LIKE '{0}%' ", SqlText(blur ? "%" + custName : custName));
            }
            if (type != 0)
            {
                strSql.AppendFormat(" AND A.[CCMP_TYPE_CD] = {0}", type);
            }            
            // Dates are reduced to the current culture's short date and padded to cover the whole
            // of both days. The bound is inclusive, so 1 to 3 March spans 00:00:00 on the 1st to
            // 23:59:59 on the 3rd.
            strSql.AppendFormat(" AND  A.CCMP_CREATE_DT BETWEEN '{0} 00:00:00' and '{1} 23:59:59' ", startTime.ToShortDateString(), endTime.ToShortDateString());
            // needProcess 2 means either flag value. Any other value is compared directly against
            // CCMP_EXECUTE_FG.
            if (needProcess != 2)
            {
                strSql.AppendFormat(" AND A.CCMP_EXECUTE_FG = {0}", needProcess);
            }
            // hasProcess 1 keeps statuses 2 and 3, and 0 keeps every other status plus NULL. Any
            // other value adds no status filter.
            if (hasProcess == 1)
            {                
                strSql.AppendFormat(" AND (A.CCMP_STATUS_CD = 3 or A.CCMP_STATUS_CD = 2)  ");
            }
            else if (hasProcess == 0)
            {
                strSql.AppendFormat(" AND (( A.CCMP_STATUS_CD != 3 and A.CCMP_STATUS_CD != 2) OR A.CCMP_STATUS_CD IS NULL) ");
            }
            if (!string.IsNullOrEmpty(urgentType))
            {
                strSql.AppendFormat(" AND A.CCMP_EMER_CD = '{0}' ", SqlText(urgentType));
            }
            if (!string.IsNullOrEmpty(status))
            {
                strSql.AppendFormat(" AND A.CCMP_STATUS_CD = '{0}'", SqlText(status));
            }
            // With both names given, a row matches a product by name prefix with type 1, or an
            // employee by name prefix with type 2. With one name given, only that branch and its
            // type apply.
            if (!string.IsNullOrEmpty(product) )
            {
                if (!string.IsNullOrEmpty(employee))
                {
                strSql.AppendFormat(" AND ( (C.CMO_OBJECT_ID in (SELECT PROD_PROD_CD FROM PRODUCT WHERE PROD_SHORT_DESC LIKE '{0}%') AND A.CCMP_TYPE_CD=1 ) OR (C.CMO_OBJECT_ID  in (select EMP_EMP_NO from employee WHERE EMP_NAME LIKE '{1}%')  AND A.CCMP_TYPE_CD=2 )) ", SqlText(product), SqlText(employee));
                }
                else
                {
                strSql.AppendFormat(" AND (C.CMO_OBJECT_ID  in (SELECT PROD_PROD_CD FROM PRODUCT WHERE PROD_SHORT_DESC LIKE '{0}%')  AND A.CCMP_TYPE_CD=1 ) ", SqlText(product));
            }
            }
            else
            {
                if (!string.IsNullOrEmpty(employee))
                {
                    strSql.AppendFormat(" AND C.CMO_OBJECT_ID  in (select EMP_EMP_NO from employee WHERE EMP_NAME LIKE '{0}%') AND A.CCMP_TYPE_CD=2 ", SqlText(employee));
                }
            }
            //解决非法字符问题
            if (!string.IsNullOrEmpty(processer))
            {
                // Quotes in the processor name are removed rather than doubled, so O'Neil is
                // searched as ONeil.
                strSql.AppendFormat(" AND D.CDS_DEAL_EMP_NO  in (select EMP_EMP_NO from employee WHERE EMP_NAME LIKE '{0}%')",processer.Replace("'",""));
            }
            if (!string.IsNullOrEmpty(creater) )
            {
                strSql.AppendFormat(" AND A.CCMP_CREATE_BY  in (select EMP_EMP_NO from employee WHERE EMP_NAME LIKE '{0}%')", SqlText(creater));
            }
            // Without full permission, results are limited to customers whose CUS_EMP_ID equals
            // empID.
            if (!hasFullPermission)
            {
                strSql.AppendFormat(" AND B.CUS_EMP_ID='{0}'", SqlText(empID));
            }
            // order is placed after ORDER BY as given, so it must be valid column and direction
            // text.
            strSql.AppendFormat("ORDER BY {0} ", order);

            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "CompList");
            // After the data set is filled, the exact SQL text is also passed to a Service built
            // for Function.CUSTOMER_COMPLAINTS.
            Service service = new Service("", Function.CUSTOMER_COMPLAINTS);
            service.SetReportSQL(SQLType.ACTUAL, strSql.ToString(), null);
            return ds;

        }
        //analyse query search items
        /// <summary>
        /// 纬度环比分析查询
        /// </summary>
        /// <param name="type">产品或者职员投诉</param>
        public DataSet SearchComAnalyse(string type, string objId, string conent, string beginDate, string endDate)
        {
            StringBuilder strSql = new StringBuilder();

            // Every row carries the literal type '2' and the first 15 characters of the content
            // followed by '...'. ObjName is taken from PRODUCT for object type 1 and from EMPLOYEE
            // for object type 2.
            strSql.Append(@" select ccmp_ccmp_no as objNo ,type ='2',left(com.ccmp_content,15) + '...'  as Content ,conobj.cmo_object_id , (case cmo_object_type 
                            when 1 then ( select top 1 P.prod_short_desc from PRODUCT  P where P.prod_prod_cd = conobj.cmo_object_id  )  
                            when 2 then ( select top 1 emp_name  from  EMPLOYEE where emp_emp_no = conobj.cmo_object_id  ) end)  as ObjName 
                           , CCMP_CREATE_DT as CreateDate  from  CUST_COMPLAINTS com inner join CUST_COMPLAINTS_OBJECT
                            conobj on com.ccmp_ccmp_no = conobj.cmo_cmp_no where 1= 1 ");

            // 解决非法字符输入问题
            if (!string.IsNullOrEmpty(type)) 
            {
                // Quotes are stripped from type and from the content text, while objId and the
                // dates are escaped with SqlText. The content is wrapped in % signs, so the match
                // can fall anywhere in the text.
                strSql.AppendFormat(" and conobj.cmo_object_type = '{0}' ", type.Replace("'",""));
            }
            if (!string.IsNullOrEmpty(objId)) 
            {
                strSql.AppendFormat(" and conobj.cmo_object_id = '{0}' ", SqlText(objId));    
            }
            if (!string.IsNullOrEmpty(conent))
            {
                strSql.AppendFormat("  and com.ccmp_content like '%{0}%' ", conent.Replace("'",""));        
            }
            if (!string.IsNullOrEmpty(beginDate))
            { 
                // beginDate is used as given, which at midnight includes that whole day. endDate
                // is stretched to 23:59:59, so the end day is included as well.
                strSql.AppendFormat(" and CCMP_CREATE_DT >= '{0}' ", SqlText(beginDate));
            }
            if (!string.IsNullOrEmpty(endDate))
            {
                strSql.AppendFormat(" and CCMP_CREATE_DT <= '{0} 23:59:59' ", SqlText(endDate));
            }
            strSql.AppendFormat(" order by {0} ","ObjName");
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "CompLists");
            return ds;
        }
        #endregion  BasicMethod
    }
}
