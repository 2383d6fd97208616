/*
 * Builds SQL text for the customer service tables (deal-service records, customer visits,
 * complaints and consultations) and runs it through one shared SqlHelper instance. Most methods
 * splice values into quoted literals after passing them through Quote. Add alone binds typed
 * SqlParameters, taking their values from the first row of a CustDealServiceData table.
 * Deal-service rows are keyed by an object type and object number pair, and the complaint and
 * consultation queries join them with type 2 and type 1. GetModel fills the same CUST_DEAL_SERVICE
 * table that Add reads from, and every generated timestamp comes from the local clock formatted as
 * yyyy-MM-dd HH:mm:ss.
 */
namespace Lorrolio.CRMS.DAL.CustomerServiceCenter
{
    using Lorrolio.CRMS.Common;
    using Lorrolio.CRMS.Entities.CustomerServiceCenter;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;

    /// <summary>
    /// Holds no instance state: every member, static or not, works through the static database
    /// field, so any instance behaves the same as any other.
    /// </summary>
    public class CustDealServiceDA
    {
        /// <summary>
        /// Obtained once when the type initialises and shared by every call in the class.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();
        /// <summary>
        /// Format template where {0} is the object type and {1} the object number, both already
        /// inside quotes, so arguments should go through Quote first, as Delete does.
        /// </summary>
        public static readonly string DELETE_SQL = "delete CUST_DEAL_SERVICE WHERE CDS_OBJECT_TYPE_CD='{0}' AND CDS_OBJECT_NO = '{1}'";
        /// <summary>
        /// Selects the CUST_DEAL_SERVICE columns that GetModel loads for one object type and
        /// number; its placeholders sit inside quotes, as in DELETE_SQL.
        /// </summary>
        public static readonly string GET_PROCESS_CONTENT_SQL = "SELECT [CDS_KEY],[CDS_CUST_KEY],[CDS_OBJECT_TYPE_CD],[CDS_OBJECT_NO],[CDS_DEAL_CONTENT],[CDS_DEAL_DT],[CDS_DEAL_EMP_NO],[CDS_EXECUTE_FG],[CDS_CREATE_BY],[CDS_CREATE_DT],[CDS_LST_MAINT_BY],[CDS_LST_MAINT_DT],[CDS_REMARK],[CDS_DEFAULT]  FROM CUST_DEAL_SERVICE WHERE CDS_OBJECT_TYPE_CD = '{0}' AND CDS_OBJECT_NO = '{1}'";

        /// <summary>
        /// Doubles each single quote so the value can sit inside a SQL string literal; for example,
        /// O'Neil becomes O''Neil. Non-strings go through ToString first. Null stays null, and once
        /// concatenated or formatted it yields the empty literal ''.
        /// </summary>
        private static string Quote(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Inserts one cust_Visit row from string arguments; every value, the visit date included,
        /// is sent as text for the server to convert. CV_CREATE_DT takes the local clock at call
        /// time rather than a caller value. Returns whatever ExecuteNonquery returns.
        /// </summary>
        public static int CreatCustVisit(string cv_key, string cv_cust_key, string cv_object_type_cd, string cv_object_no, string cv_visit_date, string cv_satisfaction, string cv_content, string cv_create_by)
        {
            string cmdText = "INSERT INTO cust_Visit(CV_KEY,CV_CUST_KEY,CV_OBJECT_TYPE_CD,CV_OBJECT_NO,CV_VISIT_DT,CV_SATISFACTION,CV_CONTENT,CV_CREATE_BY,CV_CREATE_DT) VALUES('" + Quote(cv_key) + "','" + Quote(cv_cust_key) + "','" + Quote(cv_object_type_cd) + "','" + Quote(cv_object_no) + "','" + Quote(cv_visit_date) + "','" + Quote(cv_satisfaction) + "','" + Quote(cv_content) + "','" + Quote(cv_create_by) + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')";
            return database.ExecuteNonquery(cmdText);
        }

        /// <summary>
        /// Removes every deal-service row for the given type and number, not just one. Nothing is
        /// returned, so a call that matches no row looks the same as one that does.
        /// </summary>
        public void Delete(string objecType, string requestNO)
        {
            StringBuilder commandText = new StringBuilder();
            commandText.AppendFormat(DELETE_SQL, Quote(objecType), Quote(requestNO));
            database.ExecuteNonquery(commandText.ToString());
        }

        /// <summary>
        /// Matches a list instead of one number: requestNO goes into in(...) verbatim, without
        /// Quote, so the caller must pass ready-made SQL items such as 'C001','C002'. An empty
        /// builder produces in (), which is not valid SQL.
        /// </summary>
        public void Delete(string objecType, StringBuilder requestNO)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("delete CUST_DEAL_SERVICE WHERE CDS_OBJECT_TYPE_CD='{0}' AND CDS_OBJECT_NO in ({1})", Quote(objecType), requestNO.ToString());
            database.ExecuteNonquery(builder.ToString());
        }

        /// <summary>
        /// Runs caller-built SQL unchanged; ExecuteServices is the instance form of the same call.
        /// </summary>
        public static int ExecuteCmdText(string cmdText)
        {
            return database.ExecuteNonquery(cmdText);
        }

        public int ExecuteServices(string cmdText)
        {
            return database.ExecuteNonquery(cmdText);
        }

        /// <summary>
        /// Counts the deal-service rows for the pair and leaves it to SqlHelper.Exists to turn that
        /// count query into the boolean.
        /// </summary>
        public bool Exists(string type, string NO)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("select count(1) from CUST_DEAL_SERVICE where CDS_OBJECT_TYPE_CD = '{0}' and CDS_OBJECT_NO ='{1}' ", Quote(type), Quote(NO));
            return database.Exists(builder.ToString());
        }

        /// <summary>
        /// Inserts one deal-service row using bound parameters instead of spliced text, reading the
        /// values from the first row of the model's CUST_DEAL_SERVICE table. That table must hold
        /// at least one row, or Rows[0] throws.
        /// </summary>
        public void Add(CustDealServiceData model)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("insert into CUST_DEAL_SERVICE(");
            builder.Append("CDS_KEY,CDS_CUST_KEY,CDS_OBJECT_TYPE_CD,CDS_OBJECT_NO, CDS_DEAL_CONTENT,CDS_DEAL_DT,CDS_DEAL_EMP_NO,CDS_EXECUTE_FG,CDS_CREATE_BY,CDS_CREATE_DT,CDS_REMARK,CDS_DEFAULT,CDS_TITLE,CDS_DEAL_FG)");
            builder.Append(" values (");
            builder.Append("@CDS_KEY,@CDS_CUST_KEY,@CDS_OBJECT_TYPE_CD,@CDS_OBJECT_NO, @CDS_DEAL_CONTENT,@CDS_DEAL_DT,@CDS_DEAL_EMP_NO,@CDS_EXECUTE_FG,@CDS_CREATE_BY,@CDS_CREATE_DT,@CDS_REMARK,@CDS_DEFAULT,@CDS_TITLE,@CDS_DEAL_FG)");
            // Positions 0 to 13 follow the order of the values list above, because the assignments
            // below set each parameter by index; reordering either list misplaces values.
            SqlParameter[] commandParameters = new SqlParameter[] { new SqlParameter("@CDS_KEY", SqlDbType.Int, 4), new SqlParameter("@CDS_CUST_KEY", SqlDbType.NVarChar), new SqlParameter("@CDS_OBJECT_TYPE_CD", SqlDbType.SmallInt, 2), new SqlParameter("@CDS_OBJECT_NO", SqlDbType.NVarChar), new SqlParameter("@CDS_DEAL_CONTENT", SqlDbType.NVarChar), new SqlParameter("@CDS_DEAL_DT", SqlDbType.DateTime), new SqlParameter("@CDS_DEAL_EMP_NO", SqlDbType.NVarChar), new SqlParameter("@CDS_EXECUTE_FG", SqlDbType.Bit, 1), new SqlParameter("@CDS_CREATE_BY", SqlDbType.NVarChar), new SqlParameter("@CDS_CREATE_DT", SqlDbType.DateTime), new SqlParameter("@CDS_REMARK", SqlDbType.NVarChar), new SqlParameter("@CDS_DEFAULT", SqlDbType.NVarChar), new SqlParameter("@CDS_TITLE", SqlDbType.NVarChar), new SqlParameter("@CDS_DEAL_FG", SqlDbType.Bit, 1) };
            model.Index = 0;
            DataRow row = model.Tables["CUST_DEAL_SERVICE"].Rows[0];
            commandParameters[0].Value = row["CDS_KEY"];
            commandParameters[1].Value = row["CDS_CUST_KEY"];
            commandParameters[2].Value = row["CDS_OBJECT_TYPE_CD"];
            commandParameters[3].Value = row["CDS_OBJECT_NO"];
            commandParameters[4].Value = row["CDS_DEAL_CONTENT"];
            commandParameters[5].Value = row["CDS_DEAL_DT"];
            commandParameters[6].Value = row["CDS_DEAL_EMP_NO"];
            commandParameters[7].Value = row["CDS_EXECUTE_FG"];
            commandParameters[8].Value = row["CDS_CREATE_BY"];
            commandParameters[9].Value = row["CDS_CREATE_DT"];
            commandParameters[10].Value = row["CDS_REMARK"];
            commandParameters[11].Value = row["CDS_DEFAULT"];
            commandParameters[12].Value = row["CDS_TITLE"];
            // Reading a column the table lacks throws, so a model without CDS_DEAL_FG falls back
            // to the string False for the bit parameter and the insert still runs. Any other
            // exception from this read is swallowed the same way.
            try
            {
                commandParameters[13].Value = row["CDS_DEAL_FG"];
            }
            catch
            {
                commandParameters[13].Value = "False";
            }
            database.ExecuteNonqueryWithParam(builder.ToString(), commandParameters);
        }

        /// <summary>
        /// Rewrites the date, satisfaction and content of the visit keyed by cv_key. It also resets
        /// CV_CREATE_DT to the current local time, so after an update that column holds the last
        /// edit time.
        /// </summary>
        public static int UpdateCustVisit(string cv_key, string cv_cust_key, string cv_visit_date, string cv_satisfaction, string cv_content)
        {
            string cmdText = "UPDATE Cust_visit SET CV_VISIT_DT='" + Quote(cv_visit_date) + "',CV_SATISFACTION='" + Quote(cv_satisfaction) + "',CV_CONTENT='" + Quote(cv_content) + "',CV_CREATE_DT='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE cv_Key='" + Quote(cv_key) + "'";
            return database.ExecuteNonquery(cmdText);
        }

        /// <summary>
        /// Sets the complaint to status 3 and stamps CCMP_DEAL_DT. Any exception from the update is
        /// caught and reported as false; a number that matches no row still returns true.
        /// </summary>
        public bool UpdateComplanintsStatus(string complanintsID)
        {
            // The timestamp is concatenated before string.Format runs, and it contains no braces,
            // so {0} stays the only placeholder.
            string cmdText = "update CUST_COMPLAINTS set CCMP_STATUS_CD = 3 ,CCMP_DEAL_DT ='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where CCMP_CCMP_NO = '{0}'";
            cmdText = string.Format(cmdText, Quote(complanintsID));
            bool succeeded = true;
            try
            {
                database.ExecuteNonquery(cmdText);
            }
            catch
            {
                succeeded = false;
            }
            return succeeded;
        }

        /// <summary>
        /// Sets the complaint's visited flag to 1 and stamps the visit time, with the same
        /// true/false handling as UpdateComplanintsStatus.
        /// </summary>
        public bool UpdateCompVisitedStatus(string ComplaintID)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat(" update CUST_COMPLAINTS set CCMP_VISITED_FG=1 ,CCMP_VISITED_DT ='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where CCMP_CCMP_NO = '{0}'", Quote(ComplaintID));
            bool succeeded = true;
            try
            {
                database.ExecuteNonquery(builder.ToString());
            }
            catch
            {
                succeeded = false;
            }
            return succeeded;
        }

        /// <summary>
        /// Consultation counterpart of UpdateComplanintsStatus: it sets status 3 and CCN_ANSWER_DT
        /// and handles errors the same way.
        /// </summary>
        public bool UpdateConsultationStauts(string consultationID)
        {
            string cmdText = "update CUST_CONSULTATION set CCN_STATUS_CD = 3 ,CCN_ANSWER_DT ='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where CCN_CONS_NO = '{0}'";
            cmdText = string.Format(cmdText, Quote(consultationID));
            bool succeeded = true;
            try
            {
                database.ExecuteNonquery(cmdText);
            }
            catch
            {
                succeeded = false;
            }
            return succeeded;
        }

        /// <summary>
        /// Consultation counterpart of UpdateCompVisitedStatus, setting CCN_VISITED_FG and
        /// CCN_VISITED_DT.
        /// </summary>
        public bool UpdateVisitedStatus(string consultationID)
        {
            string cmdText = "update CUST_CONSULTATION set CCN_VISITED_FG = 1 ,CCN_VISITED_DT ='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where CCN_CONS_NO = '{0}'";
            cmdText = string.Format(cmdText, Quote(consultationID));
            bool succeeded = true;
            try
            {
                database.ExecuteNonquery(cmdText);
            }
            catch
            {
                succeeded = false;
            }
            return succeeded;
        }

        /// <summary>
        /// Runs caller-built SQL unchanged and returns ExecuteNonquery's result.
        /// </summary>
        public int UpdateConsultation(string cmdText)
        {
            return database.ExecuteNonquery(cmdText);
        }

        /// <summary>
        /// Overwrites the editable deal-service columns of every row that shares the model's object
        /// type and number; the key, customer and creation columns are left untouched. Booleans are
        /// written as unquoted 1 or 0, so a true CdsDealFg yields CDS_DEAL_FG =1, and dates use the
        /// same text format as the rest of the class.
        /// </summary>
        public void Update(CustDealServiceData model)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("update CUST_DEAL_SERVICE set ");
            builder.Append("CDS_DEAL_CONTENT='" + Quote(model.CdsDealContent) + "',");
            builder.Append("CDS_DEAL_DT='" + model.CdsDealDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
            string dealFg = model.CdsDealFg ? "1" : "0";
            builder.Append(" CDS_DEAL_FG =" + dealFg + ",");
            builder.Append("CDS_DEAL_EMP_NO='" + Quote(model.CdsDealEmpNo) + "',");
            string executeFg = model.CdsExecuteFg ? "1" : "0";
            builder.Append("CDS_EXECUTE_FG=" + executeFg + ",");
            builder.Append("CDS_LST_MAINT_BY='" + Quote(model.CdsLstMaintBy) + "',");
            builder.Append("CDS_LST_MAINT_DT='" + model.CdsLstMaintDt.ToString("yyyy-MM-dd HH:mm:ss") + "' ");
            // The space after the last SET item and the leading space here keep where from running
            // into the date literal.
            builder.AppendFormat(" where CDS_OBJECT_TYPE_CD='{0}' AND CDS_OBJECT_NO='{1}'", Quote(model.CdsObjectTypeCd), Quote(model.CdsObjectNo));
            database.ExecuteNonquery(builder.ToString());
        }

        /// <summary>
        /// Returns one row per deal-service record of the complaint, or a single row with null
        /// service columns when there is none, because every join is LEFT and the service join is
        /// limited to object type 2. The complaint type description comes back under the alias
        /// CCN_CONS_TYPE_CD, the same column name that GetConsultationBy returns.
        /// </summary>
        public DataTable GetComplaintsBy(string objectId)
        {
            // The CASE turns service type codes 0, 1 and 2 into display labels; any other code, or
            // a missing service row, yields null.
            string cmdText = "SELECT s.CDS_DEAL_EMP_NO,emp.EMp_Name,uc.CUST_KEY, uc.CUS_ADDR_LINE1,s.CDS_EXECUTE_EMP_NO,s.CDE_EXEC_STAT_FG,uc.CUS_NM_LINE,uk.CCM_NAME\t,uk.CCM_TEL\t,cd.CDE_CODE_DESCR AS 'CCN_CONS_TYPE_CD',a.CDE_CODE_DESCR AS 'CCN_EMER_CD',c.CCMP_CONTENT\t,us.EMP_NAME AS 'CREATE_BY'\t,c.CCMP_CREATE_DT ,s.CDS_DEAL_CONTENT,s.CDS_EXECUTE_FG, CDE_TYPE_CD as 'Type_CD'  ,'CDE_TYPE_CD' = CASE s.CDE_TYPE_CD WHEN 0 THEN '电邮' WHEN 1 THEN '电话' "
                                      + "WHEN 2 THEN '上门服务' END,s.CDE_EXEC_DT,s.CDE_SOLUTION,emp.EMP_NAME AS 'EXECUTE_EMP',s.CDS_DEAL_FG,pemp.EMP_NAME AS 'DEAL_EMP'"
                                      + ",s.CDS_DEAL_DT,s.CDE_DO_DT,s.CDE_CONTENT ,s.CDE_RESULT FROM Cust_complaints c "
                                      + "\tLEFT JOIN CUST uc ON c.CCMP_CUST_KEY = uc.CUST_KEY\t "
                                      + "LEFT JOIN CUST_CONTACTMAN uk ON c.CCMP_CCM_KEY = uk.CCM_KEY "
                                      + "\tLEFT JOIN CODE_DESCR cd ON cd.CDE_CODE = c.CCMP_TYPE_CD AND cd.CDE_INT_TYP_CD = 'CCMP_COMP_TYPE_CD' "
                                      + "\tLEFT JOIN CODE_DESCR ce ON ce.CDE_CODE = c.CCmp_EMER_CD AND ce.CDE_INT_TYP_CD = 'CCMP_EMER_CD' "
                                      + "\tLEFT JOIN EMPLOYEE us ON us.EMP_EMP_NO = c.CCmp_CREATE_BY LEFT JOIN CUST_DEAL_SERVICE s ON "
                                      + "c.ccmp_ccmp_no = s.cds_object_no AND S.cds_object_type_cd = 2 "
                                      + "LEFT JOIN EMPLOYEE emp ON s.CDS_EXECUTE_EMP_NO = emp.emp_emp_no  "
                                      + "LEFT JOIN EMPLOYEE pemp ON pemp.emp_emp_no  =s.CDS_DEAL_EMP_NO  "
                                      + "LEFT JOIN CODE_DESCR a ON a.CDE_INT_TYP_CD = 'CCMP_EMER_CD'and a.CDE_CODE = c.ccmp_emer_cd  " +
                                      " WHERE  CCMP_CCMP_NO=  '" + Quote(objectId) + "'";

            // The DataSet starts empty, so Tables[0] can only be a table that LoadData added; if
            // LoadData adds none, the indexer throws.
            DataSet dataSet = new DataSet();
            database.LoadData(cmdText, dataSet, "complaints");
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Looks up the name, key and phone number for one customer key.
        /// </summary>
        public static DataTable GetCustInfoByCUSTKEY(string custkey)
        {
            string cmdText = "SELECT CUS_NM_LINE,CUST_KEY,CUS_PHONE_NO FROM CUST WHERE CUST_KEY = '" + Quote(custkey) + "'";
            DataSet dataSet = new DataSet();
            database.LoadData(cmdText, dataSet, "custInfo");
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Returns the customer together with each of their visits. The LEFT JOIN keeps a customer
        /// who has no visits as one row with null visit columns, while a key that is not in CUST
        /// gives no rows.
        /// </summary>
        public static DataTable GetCustInfoById(string custId)
        {
            string cmdText = "SELECT c.CUST_KEY,c.CUS_NM_LINE,c.CUS_PHONE_NO,v.CV_KEY,v.cv_object_type_cd,v.CV_VISIT_DT,v.cv_content FROM CUST c LEFT JOIN Cust_visit v ON c.CUST_KEY = v.CV_CUST_KEY WHERE c.CUST_KEY = '" + Quote(custId) + "'";
            DataSet dataSet = new DataSet();
            database.LoadData(cmdText, dataSet, "custInfo");
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Loads caller-built SQL, then passes the same text to Service.SetReportSQL under
        /// Function.DetailVisitSummary. The load runs first, so if it throws, that call never
        /// happens.
        /// </summary>
        public static DataTable GetCustVisitInfo(string cmdText)
        {
            DataSet dataSet = new DataSet();
            database.LoadData(cmdText, dataSet, "custInfo");
            new Service("", Function.DetailVisitSummary).SetReportSQL(SQLType.GetDataByDataSource, cmdText, null);
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Because of the INNER JOIN, a visit whose customer is missing from CUST returns no row.
        /// </summary>
        public static DataTable GetCustVisitInfoBy(string cv_key)
        {
            string cmdText = "SELECT c.CUST_KEY,c.CUS_NM_LINE,c.CUS_PHONE_NO,v.CV_KEY,v.cv_object_type_cd,v.CV_VISIT_DT,v.cv_content,v.CV_SATISFACTION FROM Cust_visit v INNER JOIN CUST c ON c.CUST_KEY = v.CV_CUST_KEY WHERE CV_KEY = '" + Quote(cv_key) + "'";
            DataSet dataSet = new DataSet();
            database.LoadData(cmdText, dataSet, "custInfo");
            return dataSet.Tables[0];
        }

        /// <summary>
        /// typeID is formatted as a bare number and objectNo is quoted; select * returns every
        /// CUST_VISIT column.
        /// </summary>
        public static DataTable GetCustVisitInfoByTypeAndObject(int typeID, string objectNo)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat(" select * from CUST_VISIT where CV_OBJECT_TYPE_CD = {0} and CV_OBJECT_NO = '{1}'", typeID, Quote(objectNo));
            DataSet dataSet = new DataSet();
            database.LoadData(builder.ToString(), dataSet, "VisitInfo");
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Consultation version of GetComplaintsBy, with the same column layout and aliases; here
        /// the deal-service join is limited to object type 1.
        /// </summary>
        public DataTable GetConsultationBy(string objectId)
        {
            string cmdText = "SELECT s.CDS_EXECUTE_EMP_NO,uc.CUST_KEY,emp.EMp_Name,s.CDS_DEAL_EMP_NO, s.CDE_EXEC_STAT_FG,uc.CUS_ADDR_LINE1,uc.CUS_NM_LINE,uk.CCM_NAME,uk.CCM_TEL,cd.CDE_CODE_DESCR AS 'CCN_CONS_TYPE_CD',a.CDE_CODE_DESCR AS 'CCN_EMER_CD',c.CCN_CONS_CONTENT\t,us.EMP_NAME AS 'CREATE_BY'\t,c.CCN_CREATE_DT ,s.CDS_DEAL_CONTENT,s.CDS_EXECUTE_FG,  CDE_TYPE_CD as 'Type_CD' , 'CDE_TYPE_CD' = CASE s.CDE_TYPE_CD WHEN 0 THEN '电邮' WHEN 1 THEN '电话' WHEN 2 THEN '上门服务' END,s.CDE_EXEC_DT,s.CDE_SOLUTION,emp.EMP_NAME AS 'EXECUTE_EMP',s.CDS_DEAL_FG,pemp.EMP_NAME AS 'DEAL_EMP',s.CDS_DEAL_DT,s.CDE_DO_DT,s.CDE_CONTENT ,s.CDE_RESULT FROM Cust_Consultation c \tLEFT JOIN CUST uc ON c.CCN_CUST_KEY = uc.CUST_KEY\tLEFT JOIN CUST_CONTACTMAN uk ON c.CCN_CCM_KEY = uk.CCM_KEY \t  LEFT JOIN CODE_DESCR cd ON cd.CDE_CODE = c.CCN_CONS_TYPE_CD AND cd.CDE_INT_TYP_CD = 'CCN_CONS_TYPE_CD' \tLEFT JOIN CODE_DESCR ce ON ce.CDE_CODE = c.CCN_EMER_CD AND ce.CDE_INT_TYP_CD = 'CCN_EMER_CD' \tLEFT JOIN EMPLOYEE us ON us.EMP_EMP_NO = c.CCN_CREATE_BY LEFT JOIN CUST_DEAL_SERVICE s ON c.ccn_cons_no = s.cds_object_no AND S.cds_object_type_cd = 1 LEFT JOIN EMPLOYEE emp ON s.CDS_EXECUTE_EMP_NO = emp.emp_emp_no  LEFT JOIN EMPLOYEE pemp ON pemp.emp_emp_no  =s.CDS_DEAL_EMP_NO LEFT JOIN CODE_DESCR a ON a.CDE_INT_TYP_CD = 'CCMP_EMER_CD'and a.CDE_CODE = c.CCN_EMER_CD  WHERE CCN_CONS_NO = '" + Quote(objectId) + "'";
            DataSet dataSet = new DataSet();
            database.LoadData(cmdText, dataSet, "consultation");
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Rejects a null or empty number or type before any SQL is built. It then fills a new
        /// CustDealServiceData under the table name CUST_DEAL_SERVICE, the table from whose first
        /// row Add reads.
        /// </summary>
        public CustDealServiceData GetModel(string objectType, string requestNo)
        {
            if (string.IsNullOrEmpty(requestNo))
            {
                throw new ArgumentNullException("consNO");
            }
            if (string.IsNullOrEmpty(objectType))
            {
                throw new ArgumentNullException("objectType");
            }
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat(GET_PROCESS_CONTENT_SQL, Quote(objectType), Quote(requestNo));
            CustDealServiceData dataSet = new CustDealServiceData();
            database.LoadData(builder.ToString(), dataSet, "CUST_DEAL_SERVICE");
            return dataSet;
        }

        /// <summary>
        /// Returns the whole DataSet rather than a single table. After loading, it forwards the
        /// same SQL to Service.SetReportSQL under Function.ServiceInformation.
        /// </summary>
        public DataSet GetServices(string cmdText)
        {
            DataSet dataSet = new DataSet();
            database.LoadData(cmdText, dataSet, "Services");
            new Service("", Function.ServiceInformation).SetReportSQL(SQLType.GetDataByDataSource, cmdText, null);
            return dataSet;
        }

        /// <summary>
        /// Passes SqlHelper.GetMaxID the expression CAST(CDS_KEY AS INT) instead of the bare
        /// column, so the maximum is taken over integer values.
        /// </summary>
        public int GetMaxId()
        {
            return database.GetMaxID(" CAST(CDS_KEY AS INT) ", "CUST_DEAL_SERVICE");
        }
    }
}
