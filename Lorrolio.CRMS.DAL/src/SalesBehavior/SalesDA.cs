/*
 * Reads and writes sales referral records in SALES_REFERRL and the customer rows tied to them,
 * sending every query through one shared SqlHelper. The list queries share one select that joins
 * the customer, employee, contact and phase-code tables. GetDefaultData picks its filter from the
 * caller's permissions and then hands the final SQL to a Service for SaleChanceReport, as
 * SearchResult does for caller-built filters. Creating or updating a referral also moves the
 * customer's owner and open reminders to the assigned employee in the same batch. Several writes
 * report their outcome as integer or string codes instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    public class SalesDA
    {
        /// <summary>
        /// Static, so every SalesDA instance issues its commands through the single SqlHelper
        /// returned by GetInstance.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Returns the referrals the user may see, newest SRF_NO first. With ProjectChanceCheck
        /// read the user sees all of them. With ProjectChanceOwn read the user sees referrals for
        /// customers owned by employeeNum. Otherwise the user sees only referrals they created.
        /// </summary>
        public DataTable GetDefaultData(string employeeNum, string userName)
        {
            // Base list query, also used by SearchResult. DISTINCT collapses the repeated rows the
            // CUST_CONTACTMAN join gives a customer with several contacts, since no contact column
            // is selected. An intent longer than 15 characters is cut to 15 plus '...', so a
            // 20-character intent shows its first 15. A probability of 60 becomes '60 %'. Status 0
            // and 1 map to fixed labels and any other value gives null. The trailing where 1=1
            // lets each branch append ' and ...' clauses.
            string sql = @"select distinct s.SRF_NO, s.SRF_SUBJECT,c.CUS_NM_LINE,e.emp_name, 'CUST_INTENT' = 
                            case  when len(s.SRF_CUST_INTENT)>15 then left(s.SRF_CUST_INTENT,15) + '...' else s.SRF_CUST_INTENT end ,
                            s.SRF_VALUE_AMT,cast(s.SRF_PROB_PERCENT as varchar(10)) + ' %' PROB_PERCENT ,case s.SRF_STATUS when 0 then '未完成' when 1 then '完成' end STATUS,tmp.cde_code_descr srf_phase,s.SRF_CREATE_DT
                            from SALES_REFERRL s left join cust c on c.cust_key = s.SRF_CUST_KEY left join employee e on e.EMP_EMP_NO = s.srf_emp_id
                            left join 	CUST_CONTACTMAN cm on cm.ccm_cust_key = c.cust_key left join (select cde_code,cde_code_descr from CODE_DESCR where cde_int_typ_cd = 'SRF_PHASE') tmp on tmp.cde_code = s.srf_phase
                            where 1=1 ";
            DataTable dt = new DataTable();
            if (Authorization.Validate(userName, Function.ProjectChanceCheck, Operate.Read))
            {
                // The ordering is added only for this load; the Service below receives the base
                // query without order by, typed as defaultSql and with no parameters.
                database.LoadData(sql + " order by srf_no desc ", out dt);
                Service service = new Service("", Function.SaleChanceReport);
                service.SetReportSQL(SQLType.defaultSql, sql, null);
            }
            else
            {
                if (Authorization.Validate(userName, Function.ProjectChanceOwn, Operate.Read))
                {
                    // Filters on the customer's owner (cus_emp_id), not on the referral's own
                    // employee column.
                    sql = sql + " and c.cus_emp_id = @employeeNum order by srf_no desc ";
                    SqlParameter[] cmdParams = new SqlParameter[]{
                     new SqlParameter("@employeeNum", SqlDbType.NVarChar,20)
                     };
                    cmdParams[0].Value = employeeNum;

                    database.LoadData(CommandType.Text, sql, out dt, cmdParams);

                    Service service = new Service("", Function.SaleChanceReport);
                    // The reported SQL here already carries the filter and order by, so the same
                    // parameter array must travel with it.
                    service.SetReportSQL(SQLType.custom, sql, cmdParams);
                }
                else
                {
                    // Fallback for users with neither read right: only referrals whose creator
                    // matches userName.
                    sql = sql + " and s.srf_create_by = @userName order by srf_no desc ";
                    SqlParameter[] cmdParams = new SqlParameter[]{
                     new SqlParameter("@userName", SqlDbType.NVarChar,20)
                     };
                    cmdParams[0].Value = userName;

                    database.LoadData(CommandType.Text, sql, out dt, cmdParams);

                    Service service = new Service("", Function.SaleChanceReport);
                    service.SetReportSQL(SQLType.custom, sql, cmdParams);
                }
            }
            return dt;

        }

        /// <summary>
        /// Deletes one referral by number and returns "0" on success or the given number when the
        /// command throws, so callers can collect the numbers that failed. A number that matches no
        /// row still returns "0", because the affected count is not checked.
        /// </summary>
        public string DeleteSales(string salesNo)
        {
            string sql = "delete from SALES_REFERRL where SRF_NO = @salesNo";
            SqlParameter[] sqlParameter ={
				 new SqlParameter("@salesNo",SqlDbType.NVarChar,20)};
            sqlParameter[0].Value = salesNo;

            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, sqlParameter);
                return "0";
            }
            catch
            {
                return salesNo;
            }
        }
        /// <summary>
        /// Same return contract as DeleteSales, but the DeleteSalesChange stored procedure does the
        /// work. A non-zero procedure return code is treated as failure and yields salesNo, as does
        /// any exception.
        /// </summary>
        public string DeleteSalesBySP(string salesNo)
        {
            SqlParameter[] sqlParameter ={
				 new SqlParameter("@salesNum",SqlDbType.NVarChar,20),
				 new SqlParameter("@return",SqlDbType.Int)};
            sqlParameter[0].Value = salesNo;
            // The ReturnValue direction puts the procedure's RETURN code into Value after the
            // call; the check below casts it to int.
            sqlParameter[1].Direction = ParameterDirection.ReturnValue;

            try
            {
                database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "DeleteSalesChange", sqlParameter);
                if ((int)sqlParameter[1].Value != 0)
                {
                    return salesNo;
                }
                return "0";
            }
            catch
            {
                return salesNo;
            }
        }

        /// <summary>
        /// filter is appended verbatim after where 1=1, so it must be empty or start with ' and',
        /// and it may refer only to names present in parameters. The final SQL, including order by,
        /// goes to the report Service with the same parameters.
        /// </summary>
        public DataTable SearchResult(string filter, SqlParameter[] parameters)
        {
            string sql = @"select distinct s.SRF_NO, s.SRF_SUBJECT,c.CUS_NM_LINE,e.emp_name, 'CUST_INTENT' = 
                            case  when len(s.SRF_CUST_INTENT)>15 then left(s.SRF_CUST_INTENT,15) + '...' else s.SRF_CUST_INTENT end ,
                            s.SRF_VALUE_AMT,cast(s.SRF_PROB_PERCENT as varchar(10)) + ' %' PROB_PERCENT ,case s.SRF_STATUS when 0 then '未完成' when 1 then '完成' end STATUS,tmp.cde_code_descr srf_phase,s.SRF_CREATE_DT
                            from SALES_REFERRL s left join cust c on c.cust_key = s.SRF_CUST_KEY left join employee e on e.EMP_EMP_NO = s.srf_emp_id
                            left join 	CUST_CONTACTMAN cm on cm.ccm_cust_key = c.cust_key left join (select cde_code,cde_code_descr from CODE_DESCR where cde_int_typ_cd = 'SRF_PHASE') tmp on tmp.cde_code = s.srf_phase
                            where 1=1 ";
            sql = sql + filter + " order by srf_no desc ";

            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, sql, out dt, parameters);
            Service service = new Service("", Function.SaleChanceReport);
            service.SetReportSQL(SQLType.custom, sql, parameters);
            return dt;
        }
        /// <summary>
        /// Lists up to 20 customers, most recent referral first, that have an open referral (status
        /// 0) not already taken by an order other than orderNo, so an order being edited still sees
        /// its own referral. When isSaleManger is false, only customers owned by empID are listed.
        /// </summary>
        public DataTable GetHaveRefrlCustomer(string empID,bool isSaleManger,string orderNo)
        {
            string sql = @"select top 20 cust_key,cus_nm_line, cus_emp_ID from CUST cust inner join
                            SALES_REFERRL ref on cust.cust_key= ref.SRF_CUST_KEY  where  1=1 and
                             ref.SRF_STATUS=0 ";
            if (!isSaleManger)
            {
                sql = sql + " and cus_emp_id = @empID";
            }
            sql = sql + " and ref.srf_no not in (select ODMT_REF_NO from ORDERMAST where ODMT_NO != @orderNo) order by ref.srf_create_dt desc ";

            // Both parameters are always passed, even when the owner clause was not added. Null
            // arguments become empty strings so each parameter carries a value.
            SqlParameter[] cmdParams = new SqlParameter[]{
                 new SqlParameter("@empID", SqlDbType.NVarChar),
                 new SqlParameter("@orderNo", SqlDbType.NVarChar)
                 };
            cmdParams[0].Value = empID ?? string.Empty;
            cmdParams[1].Value = orderNo ?? string.Empty;

            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, sql, out dt, cmdParams);
            return dt;
        }

        /// <summary>
        /// Returns up to 10 customers for a drop-down, most recently active first. Only a user who
        /// has ProjectChanceOwn but not ProjectChanceCheck is limited to customers owned by
        /// employeeNum. Both other branches fill the {0} slot with 1=1 and see all customers.
        /// </summary>
        public DataTable GetCustDataForDDL(string employeeNum, string userName)
        {
            string sql = @"select top 10 c.cust_key,c.CUS_NM_LINE from cust c where {0} order by c.CUS_LST_ACTIVITY_DT desc ";
            DataTable dt = new DataTable();
            if (Authorization.Validate(userName, Function.ProjectChanceCheck, Operate.Read))
            {
                sql = string.Format(sql, "1=1");
                database.LoadData(sql, out dt);
            }
            else
            {
                if (Authorization.Validate(userName, Function.ProjectChanceOwn, Operate.Read))
                {
                    sql = string.Format(sql, "c.CUS_EMP_ID = @employeeNum");
                    SqlParameter[] cmdParams = new SqlParameter[]{
                     new SqlParameter("@employeeNum", SqlDbType.NVarChar,20)
                     };
                    cmdParams[0].Value = employeeNum;
                    database.LoadData(CommandType.Text, sql, out dt, cmdParams);
                }
                else
                {
                    sql = string.Format(sql, "1=1");
                    database.LoadData(sql, out dt);
                }
            }

            return dt;
        }

        /// <summary>
        /// Phase and importance lists are read from CODE_DESCR by type code and give cde_code_num
        /// with its description. GetCodeDescription looks descriptions up by that same
        /// cde_code_num.
        /// </summary>
        public DataTable InitPhaseDDL()
        {
            string sql = "select cde_code_num,cde_code_descr from CODE_DESCR where cde_int_typ_cd = 'SRF_PHASE'";
            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, sql, out dt);
            return dt;
        }

        public DataTable InitImportanceDDL()
        {
            string sql = "select cde_code_num,cde_code_descr from CODE_DESCR where cde_int_typ_cd = 'SRF_IMPORTANCE_CD'";
            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, sql, out dt);
            return dt;
        }
        /// <summary>
        /// Returns one row per non-deleted contact (CCM_DEL_FG not 1) of the matching customer,
        /// with the customer's type and origin descriptions from CODE_DESCR. The left joins keep
        /// the row with null descriptions when a code has no entry. custKey is matched with LIKE,
        /// so it acts as an exact match unless the caller includes wildcards.
        /// </summary>
        public DataTable GetCustInfoFormDDL(string custKey, string employeeNum)
        {
            string sql = @"select ct.cde_code_descr custType ,a.cde_code_descr custForm,tmp.CUS_NM_LINE customer,tmp.ccm_name linkMan,tmp.ccm_tel linkTel,tmp.CUS_ADDR_LINE1 address 
                            from 
                            (select * from cust c,cust_contactman cm where c.cust_key = cm.CCM_CUST_KEY and cm.CCM_DEL_FG<>1 and c.cust_key like @cust_key) tmp
                            left join 
                            (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'CUS_ORIGIN_CD') a
                            on tmp.CUS_ORIGIN_CD = a.cde_code
                            left join
                            (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd ='CUS_TYP_CD') ct 
                            on ct.cde_code = tmp.CUS_TYP_CD
                            order by tmp.CUS_LST_ACTIVITY_DT desc ";
            SqlParameter[] cmdParams = new SqlParameter[]{
				 new SqlParameter("@employeeNum",SqlDbType.NVarChar,20),
				 new SqlParameter("@cust_key",SqlDbType.NVarChar,20)
				 };

            cmdParams[0].Value = employeeNum;
            cmdParams[1].Value = custKey;
            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, sql, out dt, cmdParams);
            return dt;
        }


        public Int32 CreateNew(SqlParameter[] parameters, string custKey, string userName)
        {
            string sqlExec = "select count(*) status from SALES_REFERRL s where SRF_CUST_KEY = @custKey and srf_status = '0'";
            SqlParameter[] checkParams = new SqlParameter[]{
                 new SqlParameter("@custKey", SqlDbType.NVarChar)
                 };
            checkParams[0].Value = custKey ?? string.Empty;
            DataTable dt = new DataTable();

            database.LoadData(CommandType.Text, sqlExec, out dt, checkParams);
            // count(*) always returns exactly one row, so Rows[0] exists, and any non-zero count
            // blocks the insert. The check and the insert run as separate commands.
            if (dt.Rows[0][0].ToString() != "0")
            {
                return -1;
            }
            else
            {
                // One batch does three things: it inserts the referral, makes the assigned
                // employee (@adscription) the customer's owner, and moves that customer's
                // not-yet-received reminders to the same employee.
                string sql = @"insert into SALES_REFERRL (SRF_NO,SRF_SUBJECT,SRF_CUST_KEY,SRF_EMP_ID,SRF_CUST_INTENT,SRF_CONTENT,SRF_IMPORTANCE_CD,SRF_VALUE_AMT,SRF_PROB_PERCENT,SRF_PHASE,SRF_CREATE_BY) values(@chanceNumber,@theme,@custKey,@adscription,@will,@description,@importance,@intending,@percent,@phase,@createby) update cust set cus_emp_id = @adscription where cust_key = @custKey update SYS_REMIND SET RMD_EMP_ID = @adscription WHERE RMD_RECEIVED_FG=0 AND RMD_CUSK_KEY = @custKey ";
                try
                {
                    // rs is the row count reported for the whole batch and is used below only to
                    // choose between 2 and 1.
                    Int32 rs = database.ExecuteNonqueryWithParam(CommandType.Text, sql, parameters);

                    // An SMS failure, whether thrown or returned as false, is swallowed and the
                    // method still returns 1, since the referral is already saved.
                    try
                    {
                        SMSService.SMSFunctions smsFunction = new SMSService.SMSFunctions();
                        if (smsFunction.SendSMS(parameters, userName))
                        {
                            if (rs > 0) return 2;
                        }
                    }
                    catch
                    {
                    }

                    return 1;
                }
                catch
                {
                    return 0;
                }
            }

        }

        /// <summary>
        /// Loads one referral by number for editing, with columns aliased to the form's field
        /// names. The left joins keep the row when the employee or customer is missing, and an
        /// unknown number yields an empty table.
        /// </summary>
        public DataTable GetUpdateInfo(string salesNum)
        {
           
            string sql = @"select SRF_NO ChanceNumber,SRF_EMP_ID emp_id, emp_name Adscription,SRF_CUST_KEY Customer,cus_nm_line CustName,SRF_SUBJECT Theme,SRF_CONTENT Description,SRF_IMPORTANCE_CD Importance,SRF_VALUE_AMT Intending,SRF_PROB_PERCENT Percents,SRF_CUST_INTENT Will,SRF_PHASE Phase from SALES_REFERRL s left join employee e on e.emp_emp_no = s.srf_emp_id left join cust c on s.SRF_CUST_KEY = c.cust_key where s.SRF_NO = @SRF_NO";
            SqlParameter[] sqlParameter ={
				 new SqlParameter("@SRF_NO",SqlDbType.NVarChar,20)
				 };
            sqlParameter[0].Value = salesNum;

            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, sql, out dt, sqlParameter);
            return dt;
        }

        public Int32 UpdateInfo(SqlParameter[] parameters, string userName)
        {
            string sql = @"update SALES_REFERRL set SRF_EMP_ID=@adscription,SRF_CUST_KEY=@custKey,SRF_SUBJECT=@theme,SRF_CONTENT=@description,SRF_IMPORTANCE_CD=@importance,SRF_VALUE_AMT=@intending,SRF_PROB_PERCENT=@percent,SRF_CUST_INTENT=@will,SRF_PHASE=@phase,SRF_LST_MAINT_BY = @lstMaintBy,SRF_LST_MAINT_DT = @lstMaintDt where SRF_NO = @chanceNumber update cust set cus_emp_id = @adscription where cust_key = @custKey update SYS_REMIND SET RMD_EMP_ID = @adscription WHERE RMD_RECEIVED_FG=0 AND RMD_CUSK_KEY = @custKey ";
            try
            {
                Int32 rs = database.ExecuteNonqueryWithParam(CommandType.Text, sql, parameters);
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns a one-column table holding the importance code's description rows followed by
        /// the phase code's, read from the two result sets of one batch. A code with no CODE_DESCR
        /// entry adds no row, so row positions are then not fixed. Both arguments go through
        /// int.Parse, so a non-numeric or empty string throws FormatException before any query
        /// runs. The parsed ints are written into the SQL text.
        /// </summary>
        public DataTable GetCodeDescription(string importance, string phase)
        {
            string sql = @"select cde_code_descr from code_descr where cde_int_typ_cd = 'SRF_IMPORTANCE_CD' and cde_code_num = {0};select cde_code_descr from code_descr where cde_int_typ_cd = 'SRF_PHASE' and cde_code_num = {1}";

            sql = string.Format(sql, int.Parse(importance), int.Parse(phase));

            DataTable res = new DataTable();
            res.Columns.Add("value", Type.GetType("System.String"));
            SqlDataReader sqlDataReader = database.ExecuteReader(sql);

            while (sqlDataReader.Read())
            {
                DataRow dr = res.NewRow();
                dr["value"] = sqlDataReader.GetString(0);
                res.Rows.Add(dr);
            }

            // Advances to the second statement's result set, the phase descriptions, after the
            // first has been read to its end.
            sqlDataReader.NextResult();

            while (sqlDataReader.Read())
            {
                DataRow dr = res.NewRow();
                dr["value"] = sqlDataReader.GetString(0);
                res.Rows.Add(dr);
            }
            sqlDataReader.Close();

            return res;
        }

        /// <summary>
        /// Stamps the customer's last activity time with the local clock of the machine running
        /// this code, written into the SQL as yyyy-MM-dd HH:mm:ss in 24-hour time. The drop-down
        /// lists order by this column. Returns the affected row count, which is 0 for an unknown
        /// key.
        /// </summary>
        public int UpdateCustActiveTime(string custKey)
        {
            DateTime lstMaintDt = System.DateTime.Now;

            string sql = @"update cust set CUS_LST_ACTIVITY_DT = '{0:yyyy-MM-dd HH:mm:ss}' where cust_key = @custKey";
            sql = string.Format(sql, lstMaintDt);
            SqlParameter[] cmdParams = new SqlParameter[]{
                 new SqlParameter("@custKey", SqlDbType.NVarChar)
                 };
            cmdParams[0].Value = custKey ?? string.Empty;

            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, cmdParams);
        }

        /// <summary>
        /// Returns the customer's owning employee id and name. Because of the inner join, the table
        /// is empty when the customer has no owner or the owner has no employee row.
        /// </summary>
        public DataTable GetCustofEmployee(string custKey)
        {
            string sql = @"select cus_emp_id,emp_name from cust c ,employee e where c.cus_emp_id = e.emp_emp_no and c.cust_key = @custKey";
            SqlParameter[] cmdParams = new SqlParameter[]{
                 new SqlParameter("@custKey", SqlDbType.NVarChar)
                 };
            cmdParams[0].Value = custKey ?? string.Empty;

            DataTable res = new DataTable();

            database.LoadData(CommandType.Text, sql, out res, cmdParams);

            return res;
        }

        public int UpdateCustOfEmployee(string custKey, string employeeID)
        {
            string sql = @"update cust set cus_emp_id = @employeeID where cust_key = @custKey";
            SqlParameter[] cmdParams = new SqlParameter[]{
                 new SqlParameter("@employeeID", SqlDbType.NVarChar),
                 new SqlParameter("@custKey", SqlDbType.NVarChar)
                 };
            cmdParams[0].Value = employeeID ?? string.Empty;
            cmdParams[1].Value = custKey ?? string.Empty;

            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, cmdParams);
        }
        /// <summary>
        /// Reassigns both the customer and one referral to employeeID in a single batch. Null
        /// arguments become empty strings.
        /// </summary>
        public int UpdateCustOfEmployeeAll(string custKey, string employeeID, string salesNo)
        {
            string sql = @"update cust set cus_emp_id = @employeeID where cust_key = @custKey update sales_referrl set srf_emp_id = @employeeID where srf_no = @salesNo";
            SqlParameter[] cmdParams = new SqlParameter[]{
                 new SqlParameter("@employeeID", SqlDbType.NVarChar),
                 new SqlParameter("@custKey", SqlDbType.NVarChar),
                 new SqlParameter("@salesNo", SqlDbType.NVarChar)
                 };
            cmdParams[0].Value = employeeID ?? string.Empty;
            cmdParams[1].Value = custKey ?? string.Empty;
            cmdParams[2].Value = salesNo ?? string.Empty;

            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, cmdParams);
        }

        /// <summary>
        /// Moves a referral to the order phase inside the caller's transaction, so the change
        /// commits or rolls back with the caller's other work. The enum is cast to int to match the
        /// Int parameter, and the method returns the affected row count.
        /// </summary>
        public int UpdateSaleSrfPhase(string srfNo, SqlTransaction trans)
        {
            string sql = "update SALES_REFERRL set SRF_PHASE = @Phase where SRF_NO = @SRFNO";
            SqlParameter[] paras ={
				 new SqlParameter("@Phase",SqlDbType.Int),
				  new SqlParameter("@SRFNO",SqlDbType.NVarChar,20)
				 };

            paras[0].Value = (Int32)ProjectChancePhase.order;
            paras[1].Value = srfNo;

            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, trans, paras);
        }

        /// <summary>
        /// True when the customer has at least one open referral (srf_status '0'). This is the same
        /// count CreateNew checks before inserting.
        /// </summary>
        public bool ExistNotCompletedSaleChange(string custKey)
        {
            string sqlExec = "select count(*) status from SALES_REFERRL s where SRF_CUST_KEY = @custKey and srf_status = '0'";
            SqlParameter[] cmdParams = new SqlParameter[]{
                 new SqlParameter("@custKey", SqlDbType.NVarChar)
                 };
            cmdParams[0].Value = custKey ?? string.Empty;
            DataTable dt = new DataTable();

            database.LoadData(CommandType.Text, sqlExec, out dt, cmdParams);
            if (dt.Rows[0][0].ToString() != "0") return true;
            else return false;
        }
    }
}
