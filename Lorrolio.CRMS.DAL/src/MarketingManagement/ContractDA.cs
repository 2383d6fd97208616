/*
 * Reads and writes sales contracts and their payment schedules through one shared SqlHelper
 * instance. Search and lookup methods fill DataTables, and the two schema builders return tables
 * with the column names that Insert and Update read: row 0 of the contract table and the rows of
 * the payment table. Insert writes the contract and its payments in one transaction. Update writes
 * only the changed contract columns, then replaces the payments in a transaction. Both then pass
 * the contract row and payments to SMSFunctions.SendSMS. The remaining methods check or read
 * orders and, inside transactions, set status fields on the referral, order and customer tied to a
 * contract.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SMSService;
using Lorrolio.CRMS.DAL.SalesBehavior;


namespace Lorrolio.CRMS.DAL.MarketingManagement
{
    /// <summary>
    /// 合同管理
    /// </summary>
    public class ContractDA
    {
        /// <summary>
        /// Shared by every method; its Conn is also opened and closed by each transactional method
        /// (Insert, Update, SetStatusInformation, SetCompleInformation), so those methods open it
        /// before the try and close it in finally.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();
       
        /// <summary>
        /// 根据查询条件查询合同信息数据
        /// </summary>
        /// <param name="where"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static DataTable GetSearcheResult(string where, SqlParameter[] parameters)
        {
            DataTable dt = new DataTable();
            // The caller's where text is appended straight after "where", so it must be a complete
            // condition whose @names match the supplied parameters. The inner join to cust (alias
            // ct) keeps only contracts whose SC_CUST_KEY matches a customer row, even though b is
            // a left join. Status 1 gets the first label; any other value, including NULL, gets
            // the second.
            string sql = @"select ct.cus_emp_id,emp.emp_name, SC_CUST_KEY,b.CUS_NM_LINE,SC_ORDER_NO,SC_CONT_NAME,SC_NO,SC_SIGNED_DT,
                            SC_CONT_EFFE_DT,SC_SIGNED_EMP_NAME,SC_REF_NO,SRF_SUBJECT,SC_CONT_STATUS_CD,
                            case when SC_CONT_STATUS_CD=1 then '生效' 
                                 else '未生效' end ScContStatusCdDescription
                            from SALES_CONTRACT a LEFT JOIN CUST b on a.SC_CUST_KEY=b.CUST_KEY
					                              LEFT JOIN SALES_REFERRL c ON a.SC_REF_NO=c.SRF_NO
                                                     left join Employee emp on emp.emp_emp_no = a.SC_SIGNED_EMP_NAME
                                                  inner join cust ct on a.SC_CUST_KEY = ct.Cust_key 
                                          where " + where;

                // Loading and report logging share this try and the empty catch, so the caller
                // never sees an exception and cannot tell a failure from a search with no matches.
                try
                {
                    database.LoadData(CommandType.Text, sql, out dt, parameters);
                    Function func = Function.合同查询;
                    // The Service is built with an empty string and the contract-query function
                    // value, then given the same SQL and parameters that were just executed.
                    Service srereport = new Service("", func);
                    srereport.SetReportSQL(SQLType.Select, sql, parameters);
                }
                catch { }


            return dt;
        }

        /// <summary>
        /// 获取合同数据表结构
        /// </summary>
        /// <returns></returns>
        public static DataTable GetContractMastDataTable(bool addNullRow)
        {
            // The columns match the contract query plus the joined CUS_NM_LINE and SRF_SUBJECT and
            // the status description; Insert reads these names from row 0, and Update compares
            // each of them against the stored row.
            DataTable dt = new DataTable("ContractMast");
            dt.Columns.Add("SC_CONT_NAME", typeof(string));
            dt.Columns.Add("SC_NO", typeof(string));
            dt.Columns.Add("SC_SIGNED_DT", typeof(DateTime));
            dt.Columns.Add("SC_SIGNED_EMP_NAME", typeof(string));
            dt.Columns.Add("SC_CONT_EFFE_DT", typeof(DateTime));
            dt.Columns.Add("SC_SIGNED_AUTH_EMP_NAME", typeof(string));
            dt.Columns.Add("CUS_NM_LINE", typeof(string));
            dt.Columns.Add("SC_SIGNED_ADDR", typeof(string));
            dt.Columns.Add("SC_CUST_KEY", typeof(string));
            dt.Columns.Add("SC_REF_NO", typeof(string));
            dt.Columns.Add("SC_ORDER_NO", typeof(string));
            dt.Columns.Add("SRF_SUBJECT", typeof(string));
            dt.Columns.Add("SC_TOTAL_AMT", typeof(decimal));
            dt.Columns.Add("SC_CONT_CONTENT", typeof(string));
            dt.Columns.Add("SC_CONT_STATUS_CD", typeof(int));
            dt.Columns.Add("ScContStatusCdDescription", typeof(string));
            // The optional blank row has every column DBNull, so dt.Rows[0] exists for callers
            // such as Insert and Update that read row 0.
            if (addNullRow)
            {
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// 返回付款方式数据表结构
        /// </summary>
        /// <param name="addNullRow"></param>
        /// <returns></returns>
        public static DataTable GetPaymentModeDataTable(bool addNullRow)
        {
            DataTable dt = new DataTable("PaymentMode");
            dt.Columns.Add("SCP_KEY", typeof(int));
            dt.Columns.Add("SCP_SC_NO", typeof(string));
            // SCP_SEQ numbers rows as they are added to this table, starting at 1 with step 1:
            // three added rows get 1, 2 and 3. GetParameters passes this value on as the stored
            // sequence.
            DataColumn col = dt.Columns.Add("SCP_SEQ", typeof(int));
            col.AutoIncrement = true;
            col.AutoIncrementSeed = 1;
            col.AutoIncrementStep = 1;
            dt.Columns.Add("SCP_PAY_PERC", typeof(double));
            dt.Columns.Add("SCP_PAY_AMT", typeof(decimal));
            dt.Columns.Add("SCP_PAY_DT", typeof(DateTime));
            if (addNullRow)
            {
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 通过合同编号获取合同数据
        /// </summary>
        /// <param name="ContractNo"></param>
        /// <returns></returns>
        public static DataTable GetContractDataByContractNo(string ContractNo)
        {
            // SC_SIGNED_EMP_NAME is matched against emp_emp_no, so emp_name is the signer's name.
            // No match on SC_NO yields zero rows, and Update reads Rows[0] of this result.
            string sql = @"select emp.emp_name, SC_CONT_NAME,SC_NO,SC_SIGNED_DT,SC_SIGNED_EMP_NAME,SC_CONT_EFFE_DT,
                            SC_SIGNED_AUTH_EMP_NAME,SC_CUST_KEY,CUS_NM_LINE,SC_SIGNED_ADDR,
                            SC_REF_NO,SRF_SUBJECT,SC_ORDER_NO,SC_TOTAL_AMT,SC_CONT_CONTENT,SC_CONT_STATUS_CD 
                            from SALES_CONTRACT a left join CUST b on a. SC_CUST_KEY=b.CUST_KEY
                                                  left join SALES_REFERRL c on a.SC_REF_NO=c.SRF_NO
                                                  left join Employee emp on emp.emp_emp_no = a.SC_SIGNED_EMP_NAME
                            WHERE SC_NO=@SC_NO";
            SqlParameter[] parameters = 
            {
                new SqlParameter("@SC_NO",ContractNo)
            };
            // The named table is discarded, because LoadData assigns a new table through the out
            // parameter.
            DataTable dt = new DataTable("Contract");
            database.LoadData(CommandType.Text, sql, out dt, parameters);
            return dt;
        }

        /// <summary>
        /// 通过合同编号获取合同付款方式数据
        /// </summary>
        /// <param name="ContractNo"></param>
        /// <returns></returns>
        public static DataTable GetContractPayMentDataByContractNo(string ContractNo)
        {
            // No ORDER BY, so row order is whatever the server returns; SCP_SEQ carries the
            // intended order.
            string sql = "select * from SALES_CONT_PAY where SCP_SC_NO=@SCP_SC_NO";
            SqlParameter[] parameters = 
            {
                new SqlParameter("@SCP_SC_NO",ContractNo)
            };
            DataTable dt = new DataTable("SALES_CONT_PAY");
            database.LoadData(CommandType.Text, sql, out dt, parameters);
            return dt;
        }

        /// <summary>
        /// 添加合同信息
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dtPayMent"></param>
        /// <returns></returns>
        public static bool Insert(DataTable dt, DataTable dtPayMent,string userID)
        {
            // Only row 0 is inserted and any further rows are ignored; an empty table throws here,
            // before the connection is opened.
            DataRow dr = dt.Rows[0];
            // The batch ends by selecting @SC_NO, so ExecuteScalar returns the caller's contract
            // number; the returned value is not used afterwards.
            string sql = @"                     
                            --SELECT @SC_NO_DATE,@SC_NO_SEARIA,@SC_NO
                            insert into SALES_CONTRACT (SC_CONT_NAME,SC_NO,SC_SIGNED_DT,SC_SIGNED_EMP_NAME,SC_CONT_EFFE_DT,
                                SC_SIGNED_AUTH_EMP_NAME,SC_CUST_KEY,SC_SIGNED_ADDR,SC_REF_NO,SC_ORDER_NO,SC_TOTAL_AMT,
                                SC_CONT_CONTENT,SC_CONT_STATUS_CD,SC_CREATE_DT,SC_CREATE_BY) 
                            values (@SC_CONT_NAME,@SC_NO,@SC_SIGNED_DT,@SC_SIGNED_EMP_NAME,@SC_CONT_EFFE_DT,
                                    @SC_SIGNED_AUTH_EMP_NAME,@SC_CUST_KEY,@SC_SIGNED_ADDR,@SC_REF_NO,@SC_ORDER_NO,
                                    @SC_TOTAL_AMT,@SC_CONT_CONTENT,@SC_CONT_STATUS_CD,@SC_CREATE_DT,@SC_CREATE_BY)
                            select @SC_NO";
            string sqlPayMent = @"insert into SALES_CONT_PAY(SCP_SC_NO,SCP_SEQ,SCP_PAY_PERC,SCP_PAY_AMT,SCP_PAY_DT) values
                            (@SCP_SC_NO,@SCP_SEQ,@SCP_PAY_PERC,@SCP_PAY_AMT,@SCP_PAY_DT)";
            // DBNull cells pass through as SQL NULL. SC_CREATE_BY takes the signer column, not
            // userID; userID goes only to the SMS call.
            SqlParameter[] parameters = 
            {
                new SqlParameter("@SC_CONT_NAME",dr["SC_CONT_NAME"]),
                new SqlParameter("@SC_NO",dr["SC_NO"]),
                new SqlParameter("@SC_SIGNED_DT",dr["SC_SIGNED_DT"]),
                new SqlParameter("@SC_SIGNED_EMP_NAME",dr["SC_SIGNED_EMP_NAME"]),
                new SqlParameter("@SC_CONT_EFFE_DT",dr["SC_CONT_EFFE_DT"]),
                new SqlParameter("@SC_SIGNED_AUTH_EMP_NAME",dr["SC_SIGNED_AUTH_EMP_NAME"]),
                new SqlParameter("@SC_CUST_KEY",dr["SC_CUST_KEY"]),
                new SqlParameter("@SC_SIGNED_ADDR",dr["SC_SIGNED_ADDR"]),
                new SqlParameter("@SC_REF_NO",dr["SC_REF_NO"]),
                new SqlParameter("@SC_ORDER_NO",dr["SC_ORDER_NO"]),
                new SqlParameter("@SC_TOTAL_AMT",dr["SC_TOTAL_AMT"]),
                new SqlParameter("@SC_CONT_CONTENT",dr["SC_CONT_CONTENT"]),
                new SqlParameter("@SC_CONT_STATUS_CD",dr["SC_CONT_STATUS_CD"]),
                new SqlParameter("@SC_CREATE_BY",dr["SC_SIGNED_EMP_NAME"]),
                new SqlParameter("@SC_CREATE_DT",DateTime.Now)
            };
            // The connection is opened before the try, so a failure to open reaches the caller as
            // an exception instead of returning false.
            SqlConnection con = database.Conn as SqlConnection;
            con.Open();
            SqlTransaction trans = con.BeginTransaction();
            SqlParameter[] parametersPayMent = null;
             try
             {
                 object value = database.ExecuteScalar(CommandType.Text, sql, trans, parameters);
                 // A null payment table commits only the contract and returns true without sending
                 // an SMS; finally still closes the connection.
                 if (dtPayMent == null)
                 {
                     trans.Commit();
                     return true;
                 }
                 //插入付款方式数据
                 for (int i = 0; i < dtPayMent.Rows.Count; i++)
                 {
                     // Every payment row is stamped with the contract number, which changes the
                     // caller's table. Rows are not filtered by SCP_SC_NO as in Update, so a blank
                     // row from addNullRow is inserted too.
                     dtPayMent.Rows[i]["SCP_SC_NO"] = dr["SC_NO"].ToString();
                     parametersPayMent = GetParameters(dtPayMent, i);
                     database.ExecuteNonqueryWithParam(CommandType.Text, sqlPayMent, trans, parametersPayMent);
                 }
                // Committing before the SMS means an SMS failure cannot undo the saved data, and
                // the inner empty catch keeps Insert returning true when SendSMS throws.
                trans.Commit();
                //发送短信
                SMSFunctions smsFuncions = new SMSFunctions();
                try
                {
                    smsFuncions.SendSMS(dr, dtPayMent, userID);
                }
                catch { }
                return true;
             }
             catch
             {
                 // An exception in the contract insert or any payment insert rolls back all of
                 // them, so nothing from this call is kept.
                 trans.Rollback();
                 return false;
             }
             finally
            {
                con.Close();
            }
         }

        /// <summary>
        /// Builds the insert parameters from one payment row, used by both Insert and Update;
        /// values are passed as stored, so DBNull becomes NULL.
        /// </summary>
        private static SqlParameter[] GetParameters(DataTable dtPayMent, int index)
        {
            SqlParameter[] parametersPayMent =
                    {
                        new SqlParameter("@SCP_SC_NO",dtPayMent.Rows[index]["SCP_SC_NO"]),
                        new SqlParameter("@SCP_SEQ",dtPayMent.Rows[index]["SCP_SEQ"]),
                        new SqlParameter("@SCP_PAY_PERC",dtPayMent.Rows[index]["SCP_PAY_PERC"]),
                        new SqlParameter("SCP_PAY_AMT",dtPayMent.Rows[index]["SCP_PAY_AMT"]),
                        new SqlParameter("@SCP_PAY_DT",dtPayMent.Rows[index]["SCP_PAY_DT"])
                    };
            return parametersPayMent;
        }

        /// <summary>
        /// 修改合同信息
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dtPayMent"></param>
        /// <returns></returns>
        public static bool Update(DataTable dt, DataTable dtPayMent,string userID)
        {             
            string sql = "Update SALES_CONTRACT set ";
            DataRow drNew = dt.Rows[0];
            //取对应数据库里的记录行
            DataTable dbTable = GetContractDataByContractNo(drNew["SC_NO"].ToString());
            DataRow drOld = dbTable.Rows[0];
            // SortedList orders the "[col]=@col" fragments by key, so the SET clause comes out
            // alphabetically. The parameter list is built alongside it, so every fragment has a
            // matching parameter.
            IDictionary<string, object> params1 = new SortedList<string, object>();
            List<SqlParameter> parameters = new List<SqlParameter>();
            foreach (DataColumn column in drNew.Table.Columns)
            {
                // Only columns present in both tables are compared, and equal values are skipped
                // (DBNull equals DBNull). Example: if only SC_TOTAL_AMT went from 100 to 120, the
                // SET clause holds SC_TOTAL_AMT plus the two maintenance columns.
                if (dbTable.Columns.Contains(column.ColumnName))
                {
                    if (drOld[column.ColumnName].Equals(drNew[column.ColumnName])) continue;
                    // These two values come from the joined CUST and SALES_REFERRL tables, not
                    // from SALES_CONTRACT, so they are never written.
                    if (column.ColumnName != "CUS_NM_LINE" && column.ColumnName != "SRF_SUBJECT")
                    {
                        params1.Add("[" + column.ColumnName + "]=@" + column.ColumnName, drNew[column.ColumnName]);
                        parameters.Add(new SqlParameter("@" + column.ColumnName, drNew[column.ColumnName]));
                    }
                }
            }

          
            //合同表更新
            params1.Add("[SC_LST_MAINT_DT]=@SC_LST_MAINT_DT", DateTime.Now);
            // The two maintenance entries are always added, so params1.Count is at least 2 and the
            // check below always passes. The maintainer recorded is the signer column, not userID.
            parameters.Add(new SqlParameter("@SC_LST_MAINT_DT", DateTime.Now));
            params1.Add("[SC_LST_MAINT_BY]=@SC_LST_MAINT_BY", drNew["SC_SIGNED_EMP_NAME"]);
            parameters.Add(new SqlParameter("@SC_LST_MAINT_BY", drNew["SC_SIGNED_EMP_NAME"]));
            if (params1.Count > 0)
            {
                foreach (string key in params1.Keys)
                {
                    sql += key + ",";
                }
                // Removes the trailing comma. Example: "set
                // [SC_LST_MAINT_BY]=@SC_LST_MAINT_BY,[SC_LST_MAINT_DT]=@SC_LST_MAINT_DT," loses
                // its last character before the where clause is appended.
                sql = sql.Substring(0, sql.Length - 1);
                sql += " where SC_NO=@SC_NO";
                parameters.Add(new SqlParameter("@SC_NO", drNew["SC_NO"].ToString()));
                SqlParameter[] parametersArray = parameters.ToArray();
                // This update uses the overload without a transaction and runs before the payment
                // transaction starts. Any count other than exactly 1 returns false and leaves the
                // payments untouched.
                int result = database.ExecuteNonqueryWithParam(sql, parametersArray);
                if (result != 1) return false;
            }
            // A null payment table means a contract-only update with no SMS.
            if (dtPayMent == null) return true;
            //付款方式更新
            sql = "delete SALES_CONT_PAY where SCP_SC_NO=@SCP_SC_NO";
            SqlParameter[] parametersDelete =
            {
                new SqlParameter("@SCP_SC_NO", drNew["SC_NO"].ToString())
            };
            // The schedule is replaced wholesale: every stored row is deleted, then the current
            // rows are inserted. These statements run in one transaction.
            SqlConnection con = database.Conn as SqlConnection;
            con.Open();
            SqlTransaction trans = con.BeginTransaction();
            try
            {
            database.ExecuteNonqueryWithParam(CommandType.Text, sql, trans, parametersDelete);

            sql = @"insert into SALES_CONT_PAY(SCP_SC_NO,SCP_SEQ,SCP_PAY_PERC,SCP_PAY_AMT,SCP_PAY_DT) values
                            (@SCP_SC_NO,@SCP_SEQ,@SCP_PAY_PERC,@SCP_PAY_AMT,@SCP_PAY_DT)";
            //插入付款方式数据
            for (int i = 0; i < dtPayMent.Rows.Count; i++)
            {
                 // Rows whose SCP_SC_NO is DBNull are skipped, so a new row is saved only if it
                 // already holds some contract number, which the next line overwrites. Rows loaded
                 // by GetContractPayMentDataByContractNo already have one; a blank addNullRow row
                 // does not.
                 if (dtPayMent.Rows[i]["SCP_SC_NO"] is DBNull) continue;
                 dtPayMent.Rows[i]["SCP_SC_NO"] = drNew["SC_NO"].ToString();
                 SqlParameter[] parametersPayMent = GetParameters(dtPayMent, i);
                 database.ExecuteNonqueryWithParam(CommandType.Text, sql, trans, parametersPayMent);
             }
                trans.Commit();
            }
            catch
            {
                // The rollback restores the deleted payment rows; the contract update above has
                // already been applied separately.
                trans.Rollback();
                return false;
            }
            finally
            {
                con.Close();
            }
            //发送短信
            SMSFunctions smsFuncions = new SMSFunctions();
            // The SMS is sent after the connection closes and outside any try, so an exception
            // from SendSMS reaches the caller even though the data is saved.
            smsFuncions.SendSMS(drNew, dtPayMent, userID);
             return true;
        }

        /// <summary>
        /// 删除合同
        /// </summary>
        /// <param name="ContractNo"></param>
        /// <returns></returns>
        public static bool Delete(string ContractNo)
        {
            // Both deletes run as one batch keyed by the same contract number, with no
            // transaction; true only when the helper reports exactly one affected row.
            string sql = @"delete SALES_CONTRACT where SC_NO=@SC_NO 
                            delete SALES_CONT_PAY where SCP_SC_NO=@SC_NO";
            SqlParameter[] parameters = {
            new SqlParameter("@SC_NO",ContractNo)};
            int result = database.ExecuteNonqueryWithParam(sql, parameters);
            return result == 1;
        }

        /// <summary>
        /// 根据订单编号寻找是否订单存在
        /// </summary>
        /// <param name="OrderNO"></param>
        /// <returns></returns>
        public static bool ExistOrder(string OrderNO)
        {
            // A null order number is sent as an empty string. count(*) returns an int, so the
            // unboxing cast below matches its type.
            string sql = @"select count(*) from ORDERMAST where OrderNo=@OrderNo";
            SqlParameter[] parameters =
            {
                new SqlParameter("@OrderNo", OrderNO ?? string.Empty)
            };
            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, sql, out dt, parameters);
            // Guards against a missing table or no rows, and treats either as the order not
            // existing.
            object objValue = (dt != null && dt.Rows.Count > 0) ? dt.Rows[0][0] : null;
            if (objValue == null) return false;
            if ((int)objValue > 0) return true;
            else
                return false;
        }

        /// <summary>
        /// 根据订单编号获取订单数据
        /// </summary>
        /// <param name="OrderNo"></param>
        /// <returns></returns>
        public static DataTable GetOrderMastByNo(string OrderNo)
        {
            // The left join keeps orders without a referral; for those, SRF_SUBJECT is NULL.
            string sql = @"select ODMT_NO,ODMT_REF_NO,SRF_SUBJECT,ODMT_CUST_KEY,ODMT_CUST_NAME,ODMT_TOTAL 
                             from ORDERMAST a left join SALES_REFERRL b on a.ODMT_REF_NO=b.SRF_NO where ODMT_NO=@ODMT_NO";
            SqlParameter[] parameters = 
            {
                new SqlParameter("@ODMT_NO",OrderNo)
            };
            DataTable dt = new DataTable("OrderMast");
            database.LoadData(CommandType.Text, sql, out dt, parameters);
            return dt;
        }

        /// <summary>
        /// 根据订单编号获取订单详细数据
        /// </summary>
        /// <param name="OrderNo"></param>
        /// <returns></returns>
        public static DataTable GetOrderDetailByNo(string OrderNo)
        {
            // FactPrice is price times quantity. TotalPrice also multiplies by the discount,
            // treating NULL or 0 as 1. Example: price 10, quantity 3, discount 0.9 gives 30 and
            // 27; with discount 0 both are 30.
            string sql = @"select ODIT_NO,ODIT_SKNO,ODIT_SKNAME,ODIT_PRICE,ODIT_DIS,ODIT_QTY,
                            ODIT_PRICE*ODIT_QTY FactPrice,
                            ODIT_PRICE*ODIT_QTY* case when ODIT_DIS is null or ODIT_DIS=0 then 1
                                                  else ODIT_DIS end TotalPrice
                             from ORDERITEM where ODIT_NO=@ODIT_NO";
            SqlParameter[] parameters = 
            {
                new SqlParameter("@ODIT_NO",OrderNo)
            };
            DataTable dt = new DataTable("OrderDetail");
            database.LoadData(CommandType.Text, sql, out dt, parameters);
            return dt;
        }

        /// <summary>
        /// Marks an order as effective. Inside one transaction it runs the referral phase update,
        /// the two customer updates, then the referral and order status batch; any exception rolls
        /// back all of them and returns false.
        /// </summary>
        public static bool SetStatusInformation(string custKey, string saleNo, string orderNo)
        {
            string sqlman = @"
                        update SALES_REFERRL set SRF_STATUS = 1 where SRF_NO = @SRF_NO
                        update ORDERMAST set ODMT_STATUS = 1 , ODMT_EFFICIENT_DT = @ODMT_EFFICIENT_DT where ODMT_NO = @ODMT_NO";
            // ODMT_EFFICIENT_DT takes the time when these parameters are built, before the
            // transaction starts. Null numbers become empty strings, which match no rows.
            SqlParameter[] parametersMan =
            {
                new SqlParameter("@SRF_NO", saleNo ?? string.Empty),
                new SqlParameter("@ODMT_EFFICIENT_DT", DateTime.Now),
                new SqlParameter("@ODMT_NO", orderNo ?? string.Empty)
            };
            SqlConnection con = database.Conn as SqlConnection;
            con.Open();
            SqlTransaction trans = con.BeginTransaction();
            try
            {

                SalesDA sdAnaly = new SalesDA();
                // The referral phase update receives the same transaction as the statements that
                // follow.
                sdAnaly.UpdateSaleSrfPhase(saleNo, trans);
                string sql = "";
                //由C类转为B类客户，设置客户合作成功时间
                sql = "update cust set CUS_STAT_CD = 1 ,CUS_SINCE_DT=@NOW where CUS_STAT_CD =0 and CUST_KEY = (select ODMT_CUST_KEY from ORDERMAST where ODMT_NO = @ODMT_NO)";
                SqlParameter[] parameters =
                {
                    new SqlParameter("@NOW", DateTime.Now),
                    new SqlParameter("@ODMT_NO", orderNo ?? string.Empty)
                };
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, trans, parameters);
                // Unlike the status change, the close date is set on every call, whatever the
                // customer's status.
                sql = "update cust set CUS_CLOSE_DT = @NOW  where  CUST_KEY = (select ODMT_CUST_KEY from ORDERMAST where ODMT_NO = @ODMT_NO)";
                parameters = new SqlParameter[]
                {
                    new SqlParameter("@NOW", DateTime.Now),
                    new SqlParameter("@ODMT_NO", orderNo ?? string.Empty)
                };

                database.ExecuteNonqueryWithParam(CommandType.Text, sql, trans, parameters);

                // The referral and order updates run last, so a failure in any earlier step stops
                // them and is rolled back with everything else.
                database.ExecuteNonqueryWithParam(CommandType.Text, sqlman, trans, parametersMan);
                trans.Commit();
                return true;
            }
            catch
            {
                trans.Rollback();
                return false;
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Marks an order as complete. In one transaction it runs the referral phase update, then a
        /// batch that sets the customer's status to 1 by custKey without a status check or date,
        /// sets the referral status, and sets the order's complete flag with ODMT_CHECKED taken
        /// from completeStatus.
        /// </summary>
        public static bool SetCompleInformation(string custKey, string saleNo, int completeStatus, string orderNo)
        {
            string sqlman = @"update cust set CUS_STAT_CD = 1 where CUST_KEY = @CUST_KEY 
                        update SALES_REFERRL set SRF_STATUS = 1 where SRF_NO = @SRF_NO
                        update ORDERMAST set ODMT_COMPLETE = 1 ,ODMT_CHECKED = @ODMT_CHECKED where ODMT_NO = @ODMT_NO";

            SqlParameter[] parametersMan =
            {
                new SqlParameter("@CUST_KEY", custKey ?? string.Empty),
                new SqlParameter("@SRF_NO", saleNo ?? string.Empty),
                new SqlParameter("@ODMT_CHECKED", completeStatus),
                new SqlParameter("@ODMT_NO", orderNo ?? string.Empty)
            };

            SqlConnection con = database.Conn as SqlConnection;
            con.Open();
            SqlTransaction trans = con.BeginTransaction();
            try
            {
                SalesDA sdAnaly = new SalesDA();
                // The phase update receives the same transaction, so its work is committed or
                // rolled back together with the batch below.
                sdAnaly.UpdateSaleSrfPhase(saleNo, trans);

                database.ExecuteNonqueryWithParam(CommandType.Text, sqlman, trans, parametersMan);
                trans.Commit();
                return true;
            }
            catch
            {
                trans.Rollback();
                return false;
            }
            finally
            {
                con.Close();
            }
        }
    }
}
