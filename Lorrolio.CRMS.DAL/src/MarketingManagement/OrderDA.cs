/*
 * Reads and writes sales orders, kept as a master row in ORDERMAST with lines in ORDERITEM.
 * Queries are paged or single, writes are transactional inserts, updates and deletes, and two
 * sign-off steps record check opinions. Each write method opens the helper's Conn and runs all its
 * statements under one SqlTransaction. It then commits and returns true, or rolls back and returns
 * false, and closes the connection in finally. Inserts and updates write the master row, rebuild
 * the items numbered from 1, then store the summed PRODUCTTOTAL as ODMT_TOTAL; updates also pass
 * that total to the linked sales contract. With status 1, writers close the open sales referral,
 * call SalesDA.UpdateSaleSrfPhase in the same transaction, and all but the two updateOrder
 * overloads also mark the customer.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Entities.MarketingManagement;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.MarketingManagement
{
    /// <summary>
    /// Apart from the three fields below, no method keeps state between calls. Each call builds
    /// fresh parameter arrays and SQL text and passes them to the helper.
    /// </summary>
    public class OrderDA
    {
        /// <summary>
        /// Taken from SqlHelper.GetInstance and used by every method. The transactional methods
        /// take its Conn, open it themselves and close it in their finally blocks.
        /// </summary>
        SqlHelper database = SqlHelper.GetInstance();
        OrderItem item = new OrderItem();

        /// <summary>
        /// Used only inside the status == 1 branches. There UpdateSaleSrfPhase receives the
        /// referral number together with the current transaction, so its work sits inside the same
        /// unit as the order changes.
        /// </summary>
        SalesDA salesDA = new SalesDA();

        #region 查询订单数据
        /// <summary>
        /// 查询订单数据
        /// </summary>
        /// <param name="strWhere">where 条件</param>
        /// <param name="pageCurrent">当前页</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="recordsCount">记录数</param>
        /// <returns></returns>
        public DataTable getOrders(string strWhere, int pageCurrent, int pageSize, out int recordsCount)
        {
            // The parameters are matched to the stored procedure by name. @RecordsCount and
            // @PageCount are switched to output below, and only @RecordsCount is read back after
            // the call.
            SqlParameter[] prams = {                                
                                    new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),
                                    new SqlParameter("@PageSize",SqlDbType.Int),
                                    new SqlParameter("@PageCurrent",SqlDbType.Int),
                                    new SqlParameter("@RecordsCount",SqlDbType.Int),
                                    new SqlParameter("@PageCount",SqlDbType.Int),
                                    new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
                                   };

            //调用存储过程
            StringBuilder strSql = new StringBuilder();

            // Left joins add the creator, checker and auditor names from EMPLOYEE, the status text
            // from CODE_DESCR limited to the ORDER_STATUS code type, and the customer's
            // CUS_EMP_ID. An order with no match in any of them still appears, with NULLs in those
            // columns.
            strSql.Append(@"select a.*,b.EMP_NAME,c.CDE_CODE_DESCR,e.EMP_NAME as CHECKER,d.EMP_NAME as AUDI ,ct.CUS_EMP_ID as CustEmpID from OrderMast a 
                            left join EMPLOYEE b on a.ODMT_CREATE_BY=b.EMP_EMP_NO 
                            left join EMPLOYEE e on a.ODMT_CHECKER=e.EMP_EMP_NO 
                            left join EMPLOYEE d on a.ODMT_AUDI=d.EMP_EMP_NO 
                            left join CODE_DESCR c on a.ODMT_CHECKED=c.CDE_CODE                         
                            and c.CDE_INT_TYP_CD='ORDER_STATUS'  
                            left join cust ct on a.ODMT_CUST_KEY = ct.CUST_KEY     ");

            // strWhere is appended as raw SQL text after where, so an empty or whitespace-only
            // value lists every order. A null strWhere throws on Trim before any query runs.
            if (strWhere.Trim() != "")
            {
                // The caller's condition must use the aliases defined above (a, b, c, d, e, ct),
                // because it lands directly after the join list.
                strSql.Append(" where " + strWhere);
            }

            // The full select text, not a result, is handed to the procedure as @QueryStr. That is
            // why it is assembled here instead of being executed directly.
            prams[0].Value = strSql.ToString();
            prams[1].Value = pageSize;
            prams[2].Value = pageCurrent;
            prams[3].Direction = ParameterDirection.Output;
            prams[4].Direction = ParameterDirection.Output;
            // Among the paged queries, only this overload passes ODMT_NO as @FdOrder; the customer
            // overload and getQuotMast leave that parameter out.
            prams[5].Value = "ODMT_NO";

            DataTable dt = null;
            // Pagination is called as a stored procedure by name. dt starts as null and is filled
            // through the ref argument.
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref dt, prams);

            // The same select, with order by ODMT_NO appended, is registered through
            // Service.SetReportSQL as the DataList query for Function.SL200. This is separate from
            // the paged call above.
            Service se = new Service("", Function.SL200);
            se.SetReportSQL(SQLType.DataList, strSql.ToString() + "order by ODMT_NO");

            // The output value is read only after LoadData has returned. The cast expects an int,
            // so a DBNull left in @RecordsCount would throw here instead of yielding a count.
            recordsCount = (int)prams[3].Value;

            return dt;
        }

        /// <summary>
        /// 查询订单数据
        /// </summary>
        /// <param name="strWhere">where 条件</param>
        /// <param name="custKey">客户号</param>
        /// <param name="pageCurrent">当前页</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="recordsCount">记录数</param>
        /// <returns></returns>
        public DataTable getOrders(string strWhere, int pageCurrent, int pageSize, string custKey, out int recordsCount)
        {
            // Same paging call as the overload above, restricted to one customer. It has five
            // parameters, no @FdOrder, no CUS_EMP_ID column and no report registration.
            SqlParameter[] prams = {                                
                                    new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),
                                    new SqlParameter("@PageSize",SqlDbType.Int),
                                    new SqlParameter("@PageCurrent",SqlDbType.Int),
                                    new SqlParameter("@RecordsCount",SqlDbType.Int),
                                    new SqlParameter("@PageCount",SqlDbType.Int)
                                   };

            //调用存储过程
            StringBuilder strSql = new StringBuilder();

            strSql.Append(@"select a.*,b.EMP_NAME,c.CDE_CODE_DESCR,e.EMP_NAME as CHECKER,d.EMP_NAME as AUDI from OrderMast a 
                            left join EMPLOYEE b on a.ODMT_CREATE_BY=b.EMP_EMP_NO 
                            left join EMPLOYEE e on a.ODMT_CHECKER=e.EMP_EMP_NO 
                            left join EMPLOYEE d on a.ODMT_AUDI=d.EMP_EMP_NO 
                            left join CODE_DESCR c on a.ODMT_CHECKED=c.CDE_CODE and c.CDE_INT_TYP_CD='ORDER_STATUS'   ");

            // The customer filter always comes first, with custKey passed through
            // Method.FilterChar and placed inside single quotes, so strWhere is joined with and
            // rather than where. For strWhere a.ODMT_STATUS=0 the tail reads where a.ODMT_CUST_KEY
            // ='<filtered key>' and a.ODMT_STATUS=0.
            strSql.Append(" where a.ODMT_CUST_KEY ='" + Method.FilterChar(custKey) + "'");
            if (strWhere.Trim() != "")
            {
                // A null strWhere throws on the Trim above before the procedure is called, just as
                // in the first overload.
                strSql.Append(" and " + strWhere);
            }

            prams[0].Value = strSql.ToString();
            prams[1].Value = pageSize;
            prams[2].Value = pageCurrent;
            prams[3].Direction = ParameterDirection.Output;
            prams[4].Direction = ParameterDirection.Output;

            DataTable dt = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref dt, prams);

            // As above, the count comes from the output parameter after the call, and a DBNull
            // value there would make this cast throw.
            recordsCount = (int)prams[3].Value;

            return dt;
        }
        #endregion

        #region 查询订单数据
        /// <summary>
        /// 查询订单数据
        /// </summary>
        /// <param name="orderNumber">订单号</param>
        /// <returns></returns>
        public DataTable getOrder(string orderNumber)
        {
            // Loads one order with its descriptive columns: creator, checker and auditor names
            // plus three CODE_DESCR lookups for ORDER_STATUS, PAYMODE and PAYTERM. Each lookup has
            // its own alias, so the descriptions come back as CDE_CODE_DESCR, payMode and payTerm.
            string strSql = @"select a.*,b.EMP_NAME,c.CDE_CODE_DESCR,d.CDE_CODE_DESCR as payMode,e.CDE_CODE_DESCR as payTerm,f.EMP_NAME as CHECKER,g.EMP_NAME as AUDI from OrderMast a  
                            left join EMPLOYEE b on a.ODMT_CREATE_BY=b.EMP_EMP_NO 
                            left join EMPLOYEE f on a.ODMT_CHECKER=f.EMP_EMP_NO 
                            left join EMPLOYEE g on a.ODMT_AUDI=g.EMP_EMP_NO 
                            left join CODE_DESCR c on a.ODMT_CHECKED=c.CDE_CODE and c.CDE_INT_TYP_CD='ORDER_STATUS' 
                            left join CODE_DESCR d on a.ODMT_PAYMODE=d.CDE_CODE and d.CDE_INT_TYP_CD='PAYMODE' 
                            left join CODE_DESCR e on a.ODMT_PAYTERM=e.CDE_CODE and e.CDE_INT_TYP_CD='PAYTERM' where ODMT_NO=@ODMT_NO";

            SqlParameter[] prams = { new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18) };
            // A null order number becomes an empty string, so the query still runs and simply
            // matches no row instead of failing for a missing parameter value.
            prams[0].Value = orderNumber ?? string.Empty;

            DataTable dt = null;
            database.LoadData(CommandType.Text, strSql, ref dt, prams);

            return dt;
        }
        #endregion

        #region 删除订单数据
        /// <summary>
        /// 删除订单数据
        /// </summary>
        /// <param name="orderNumberList">订单号列表</param>
        /// <returns></returns>
        public bool deleteOrder(string orderNumberList)
        {
            // orderNumberList is a comma-separated list whose entries may be written as quoted SQL
            // literals; BuildOrderNumberParams unwraps each entry into a plain parameter value.
            string placeholders;
            SqlParameter[] prams = BuildOrderNumberParams(orderNumberList, out placeholders);
            // The list is parsed twice so that each delete statement gets its own SqlParameter
            // objects, because one ADO.NET SqlParameter cannot sit in two parameter collections at
            // once. Both calls produce identical names, so the placeholders from the second call
            // serve both statements.
            SqlParameter[] prams1 = BuildOrderNumberParams(orderNumberList, out placeholders);

            string sql = @"delete from ORDERMAST where ODMT_NO in ({0})";
            // Only parameter names such as @ODMT_NO0,@ODMT_NO1 are spliced into the text, and the
            // values travel as parameters. An empty or null list yields in (), which SQL Server
            // rejects, so the method then returns false.
            sql = string.Format(sql, placeholders);

            string sql1 = @"delete from ORDERITEM where ODIT_NO in ({0})";
            sql1 = string.Format(sql1, placeholders);

            // The connection opens and the transaction begins outside the try. A failure at either
            // step propagates to the caller instead of becoming false; once the transaction
            // exists, every failure becomes a rollback.
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();

            try
            {
                // Items are deleted before their master rows, in one transaction. If either
                // statement throws, both are undone and false is returned. Numbers that match no
                // order are not an error; they simply affect no rows.
                database.ExecuteNonqueryWithParam(CommandType.Text, sql1, tran, prams1);
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                tran.Commit();

                return true;
            }
            catch
            {
                // The caught exception is discarded, so the caller cannot tell a bad list from a
                // database failure; both return false.
                tran.Rollback();

                return false;
            }
            finally
            {
                // Runs on every path after the connection was opened, including both returns
                // above.
                conn.Close();
            }
        }

        private static SqlParameter[] BuildOrderNumberParams(string orderNumberList, out string placeholders)
        {
            string[] items = (orderNumberList ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            SqlParameter[] prams = new SqlParameter[items.Length];
            StringBuilder names = new StringBuilder();
            for (int i = 0; i < items.Length; i++)
            {
                string value = items[i].Trim();
                // Only the N is removed at this point; the quotes that remain are stripped by the
                // next check, so N'X' becomes 'X' and then X.
                if (value.StartsWith("N'"))
                {
                    value = value.Substring(1);
                }
                // The length test stops a lone quote character from being stripped to nothing. A
                // quoted value containing a comma has already been cut in two by the split above,
                // so such values cannot pass through this parser intact.
                if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
                {
                    value = value.Substring(1, value.Length - 2).Replace("''", "'");
                }
                // Names are indexed from 0 in list order. This keeps them unique within one
                // statement and identical between the two arrays deleteOrder builds.
                string name = "@ODMT_NO" + i;
                prams[i] = new SqlParameter(name, SqlDbType.NVarChar, 18);
                prams[i].Value = value;
                // The separator is written before every name except the first, so no trailing
                // comma is left.
                if (i > 0)
                {
                    names.Append(",");
                }
                names.Append(name);
            }
            placeholders = names.ToString();
            return prams;
        }
        #endregion

        #region 获得订单明细表
        /// <summary>
        /// 获得订单明细表
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <returns></returns>
        public DataTable getOrderItem(string orderNumber)
        {
            // FACT_PRICE is the unit price after discount, treating a NULL ODIT_DIS as 1, and
            // TOTAL_MONEY multiplies it by quantity. Example: price 100, discount 0.9 and quantity
            // 3 give 90 and 270; with a NULL discount they give 100 and 300. Rows come back in
            // ODIT_SEQ order, which the insert and update methods number from 1.
            string strSql = "select *,isnull(ODIT_DIS,1)*ODIT_PRICE as FACT_PRICE,isnull(ODIT_DIS,1)*ODIT_PRICE*ODIT_QTY as TOTAL_MONEY from ORDERITEM  where ODIT_NO=@ODIT_NO order by ODIT_SEQ";

            SqlParameter[] prams = { new SqlParameter("@ODIT_NO", SqlDbType.NVarChar, 18) };
            // Null is mapped to an empty string, as in getOrder, so the query returns an empty
            // table instead of failing.
            prams[0].Value = orderNumber ?? string.Empty;

            DataTable dt = null;
            database.LoadData(CommandType.Text, strSql, ref dt, prams);

            return dt;
        }
        #endregion

        #region 插入订单表
        /// <summary>
        /// 插入订单表
        /// </summary>
        /// <param name="orderNumber">订单编号</param>
        /// <param name="quotNumber">报价编号</param>
        /// <param name="refNumber">销售阶段编号</param>
        /// <param name="customerKey">客户编号</param>
        /// <param name="customerName">客户名称</param>
        /// <param name="address">客户地址</param>
        /// <param name="state">地区</param>
        /// <param name="city">城市</param>
        /// <param name="zip">邮编</param>
        /// <param name="phone">客户电话</param>
        /// <param name="createBy">负责人</param>
        /// <param name="status">阶段</param>
        /// <param name="complete">完成标注</param>
        /// <param name="payMode">付款方式</param>
        /// <param name="payTerm">付款条件</param>
        /// <param name="checkFlag">签核结果标签 1：申请 2：退回</param>
        /// <param name="efficientDate">生效日期</param>
        /// <param name="orderItem">订单明细</param>
        /// <returns></returns>
        public bool insertOrder(string orderNumber, string quotNumber, string refNumber, string customerKey,
                                string customerName, string address, string state, string city, string zip, string phone,
                                string createBy, int status, int complete, int payMode, int payTerm, int checkFlag,
                                string efficientDate, DataTable orderItem)
        {
            // The master row is written with ODMT_CHECKED copied directly from checkFlag and
            // without ODMT_TOTAL. The total is filled in by a later update, once the items have
            // been summed.
            string sql = @"INSERT INTO ORDERMAST 
                            (ODMT_NO,ODMT_QUOT_NO,ODMT_REF_NO,ODMT_CUST_KEY,ODMT_CUST_NAME,ODMT_ADDR,ODMT_STATE,ODMT_CITY,ODMT_ZIP,ODMT_PHONE,ODMT_CREATE_BY,ODMT_CREATE_DT,ODMT_STATUS,ODMT_COMPLETE,ODMT_PAYMODE,ODMT_PAYTERM,ODMT_CHECKED,ODMT_EFFICIENT_DT)
                            VALUES
                            (@ODMT_NO,@ODMT_QUOT_NO,@ODMT_REF_NO,@ODMT_CUST_KEY,@ODMT_CUST_NAME,@ODMT_ADDR,@ODMT_STATE,@ODMT_CITY,@ODMT_ZIP,@ODMT_PHONE,@ODMT_CREATE_BY,@ODMT_CREATE_DT,@ODMT_STATUS,@ODMT_COMPLETE,@ODMT_PAYMODE,@ODMT_PAYTERM,@ODMT_CHECKED,@ODMT_EFFICIENT_DT)";

            SqlParameter[] prams = {
                                    new SqlParameter("@ODMT_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_QUOT_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_REF_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CUST_KEY",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CUST_NAME",SqlDbType.NVarChar,50),
                                    new SqlParameter("@ODMT_ADDR",SqlDbType.NVarChar,60),
                                    new SqlParameter("@ODMT_STATE",SqlDbType.NVarChar,50),
                                    new SqlParameter("@ODMT_CITY",SqlDbType.NVarChar,50),
                                    new SqlParameter("@ODMT_ZIP",SqlDbType.NVarChar,10),
                                    new SqlParameter("@ODMT_PHONE",SqlDbType.NVarChar,20),
                                    new SqlParameter("@ODMT_CREATE_BY",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CREATE_DT",SqlDbType.DateTime),
                                    new SqlParameter("@ODMT_STATUS",SqlDbType.Int),
                                    new SqlParameter("@ODMT_COMPLETE",SqlDbType.Bit),
                                    new SqlParameter("@ODMT_PAYMODE",SqlDbType.Int),
                                    new SqlParameter("@ODMT_PAYTERM",SqlDbType.Int),
                                    new SqlParameter("@ODMT_CHECKED",SqlDbType.Int),
                                    new SqlParameter("@ODMT_EFFICIENT_DT",SqlDbType.DateTime)
                                   };
            prams[0].Value = orderNumber;
            prams[1].Value = quotNumber;
            prams[2].Value = refNumber;
            prams[3].Value = customerKey;
            prams[4].Value = customerName;
            prams[5].Value = address;
            prams[6].Value = state;
            prams[7].Value = city;
            prams[8].Value = zip;
            prams[9].Value = phone;
            prams[10].Value = createBy;
            // The creation time comes from the local clock of the process running this code, not
            // from the database server.
            prams[11].Value = DateTime.Now;
            prams[12].Value = status;
            // complete is an int sent to a Bit parameter, which ADO.NET converts when the command
            // runs: 0 becomes false and any other value true.
            prams[13].Value = complete;
            prams[14].Value = payMode;
            prams[15].Value = payTerm;
            prams[16].Value = checkFlag;
            // Only the exact empty string is stored as NULL. Any other text is passed as the value
            // and converted to DateTime when the insert runs, inside the try, so text that is not
            // a date ends in rollback and false.
            if (string.Equals(efficientDate, string.Empty))
            {
                prams[17].Value = DBNull.Value;
            }
            else
            {
                prams[17].Value = efficientDate;
            }

            // All parameter values are set before the connection opens. As in deleteOrder, opening
            // and beginning the transaction sit outside the try.
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();

            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                // totalMoney accumulates each row's PRODUCTTOTAL as supplied by the caller; it is
                // not recomputed from price, quantity and discount.
                decimal totalMoney = new decimal(0); //订单总额

                #region 添加订单明细项
                sql = @"INSERT INTO ORDERITEM (ODIT_NO,ODIT_QUOT_NO,ODIT_SEQ,ODIT_SKNO,ODIT_SKNAME,ODIT_SPEC,ODIT_PRICE,ODIT_UNIT,ODIT_QTY,ODIT_UNIT_FG,ODIT_DIS,ODIT_STOT) 
                            VALUES (@ODIT_NO,@ODIT_QUOT_NO,@ODIT_SEQ,@ODIT_SKNO,@ODIT_SKNAME,@ODIT_SPEC,@ODIT_PRICE,@ODIT_UNIT,@ODIT_QTY,@ODIT_UNIT_FG,@ODIT_DIS,@ODIT_STOT)";
                // Each DataTable row becomes one ORDERITEM row, and orderItem must contain all the
                // PRODUCT* columns read below. A missing column, a null table or a DBNull in a
                // converted column throws, which rolls back the whole order, including the master
                // row already inserted.
                for (int i = 0; i < orderItem.Rows.Count; i++)
                {
                    // A fresh array is built for every row because the previous row's parameter
                    // objects were already handed to a command.
                    prams = new SqlParameter[12];
                    prams[0] = new SqlParameter("@ODIT_NO", SqlDbType.NVarChar, 18);
                    prams[1] = new SqlParameter("@ODIT_QUOT_NO", SqlDbType.NVarChar, 18);
                    prams[2] = new SqlParameter("@ODIT_SEQ", SqlDbType.Int);
                    prams[3] = new SqlParameter("@ODIT_SKNO", SqlDbType.NVarChar, 18);
                    prams[4] = new SqlParameter("@ODIT_SKNAME", SqlDbType.NVarChar, 60);
                    prams[5] = new SqlParameter("@ODIT_SPEC", SqlDbType.NVarChar, 60);
                    prams[6] = new SqlParameter("@ODIT_PRICE", SqlDbType.Money);
                    prams[7] = new SqlParameter("@ODIT_UNIT", SqlDbType.NVarChar, 20);
                    prams[8] = new SqlParameter("@ODIT_QTY", SqlDbType.Int);
                    prams[9] = new SqlParameter("@ODIT_UNIT_FG", SqlDbType.Bit);
                    prams[10] = new SqlParameter("@ODIT_DIS", SqlDbType.Float);
                    prams[11] = new SqlParameter("@ODIT_STOT", SqlDbType.Money);
                    prams[0].Value = orderNumber;
                    prams[1].Value = quotNumber;
                    // ODIT_SEQ is the row's position plus one, so sequences run 1, 2, 3 in table
                    // order, whatever order the caller's data had elsewhere.
                    prams[2].Value = i + 1;
                    prams[3].Value = orderItem.Rows[i]["PRODUCTNUMBER"];
                    prams[4].Value = orderItem.Rows[i]["PRODUCTNAME"];
                    prams[5].Value = orderItem.Rows[i]["PRODUCTSPEC"];
                    prams[6].Value = Convert.ToDecimal(orderItem.Rows[i]["PRODUCTPRICE"]);
                    prams[7].Value = orderItem.Rows[i]["PRODUCTUNIT"];
                    prams[8].Value = Convert.ToInt32(orderItem.Rows[i]["PRODUCTQTY"]);
                    // PRODUCTUNITFLAG goes through Convert.ToBoolean, so it accepts a bool, a
                    // number or the text True/False. PRODUCTDIS is sent as a double to the Float
                    // parameter.
                    prams[9].Value = Convert.ToBoolean(orderItem.Rows[i]["PRODUCTUNITFLAG"]);
                    prams[10].Value = Convert.ToDouble(orderItem.Rows[i]["PRODUCTDIS"]);
                    prams[11].Value = Convert.ToDecimal(orderItem.Rows[i]["PRODUCTTOTAL"]);

                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                    // Example: two rows with PRODUCTTOTAL 270 and 50 leave totalMoney at 320. An
                    // empty table leaves it at 0, and the order is saved with no items.
                    totalMoney += Convert.ToDecimal(orderItem.Rows[i]["PRODUCTTOTAL"]);
                }
                #endregion

                #region 修改订单总金额
                // The total is written in a second statement because the sum is known only after
                // the loop. It runs in the same transaction, so a committed order always carries
                // the summed total.
                sql = @"update ORDERMAST
                               set ODMT_TOTAL=@ODMT_TOTAL where ODMT_NO=@ODMT_NO";

                prams = new SqlParameter[2];
                prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                prams[1] = new SqlParameter("@ODMT_TOTAL", SqlDbType.Money);
                prams[0].Value = orderNumber;
                prams[1].Value = totalMoney;

                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                #endregion
                //1：销售整理完成
                if (status == 1)
                {
                    //修改售前阶段状态 已完成 
                    sql = @"update SALES_REFERRL set SRF_STATUS=1 where SRF_NO=@SRF_NO and SRF_STATUS=0";
                    // SRF_STATUS moves only from 0 to 1. A referral that is already closed is left
                    // untouched, so repeating this step changes nothing.
                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@SRF_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = refNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                    //销售整理阶段完成，销售阶段创建新的销售阶段记录
                    this.salesDA.UpdateSaleSrfPhase(refNumber, tran);

                    //修改 签约客户 
                    sql = @"update cust set CUS_STAT_CD = 1 ,CUS_SINCE_DT= '{0:yyyy-MM-dd HH:mm:ss}' where CUS_STAT_CD =0 and   CUST_KEY = (select ODMT_CUST_KEY from ORDERMAST where ODMT_NO = @ODMT_NO)";
                    // The current time is formatted into the SQL text rather than passed as a
                    // parameter. The subquery finds the customer through the master row inserted
                    // earlier in this transaction. CUS_STAT_CD and CUS_SINCE_DT change only while
                    // CUS_STAT_CD is 0, so a customer's first since-date survives later orders.
                    sql = string.Format(sql, DateTime.Now);

                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = orderNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                    sql = @"update cust set CUS_CLOSE_DT = '{0:yyyy-MM-dd HH:mm:ss}' where  CUST_KEY = (select ODMT_CUST_KEY from ORDERMAST where ODMT_NO = @ODMT_NO)";
                    // CUS_CLOSE_DT has no status condition and is overwritten on every order saved
                    // with status 1. DateTime.Now is read again here, so it can differ slightly
                    // from the since-date written just before.
                    sql = string.Format(sql, DateTime.Now);

                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = orderNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                }

                // Commit is reached only after every statement, including the customer updates,
                // has run; any exception before this point lands in the catch.
                tran.Commit();

                return true;
            }
            catch
            {
                // Rollback undoes the master insert, the item inserts, the total and any referral,
                // phase or customer changes. The exception is discarded, and the caller only sees
                // false.
                tran.Rollback();

                return false;
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion

        #region 插入订单表
        /// <summary>
        /// 插入订单表
        /// </summary>
        /// <param name="orderNumber">订单编号</param>
        /// <param name="quotNumber">报价编号</param>
        /// <param name="refNumber">销售阶段编号</param>
        /// <param name="customerKey">客户编号</param>
        /// <param name="customerName">客户名称</param>
        /// <param name="address">客户地址</param>
        /// <param name="state">地区</param>
        /// <param name="city">城市</param>
        /// <param name="zip">邮编</param>
        /// <param name="phone">客户电话</param>
        /// <param name="createBy">负责人</param>
        /// <param name="status">阶段</param>
        /// <param name="complete">完成标注</param>
        /// <param name="payMode">付款方式</param>
        /// <param name="payTerm">付款条件</param>
        /// <param name="checker">经办人</param>
        /// <param name="checkFlag">签核结果标签 1：主管复核 、2:主管签核</param>
        /// <param name="efficientDate">生效日期</param>
        /// <param name="orderItem">订单明细</param>
        /// <returns></returns>
        public bool insertOrder(string orderNumber, string quotNumber, string refNumber, string customerKey,
                                string customerName, string address, string state, string city, string zip, string phone,
                                string createBy, int status, int complete, int payMode, int payTerm, string checker, int checkFlag,
                                string efficientDate, DataTable orderItem)
        {
            // This overload also records a person: checker goes either to ODMT_CHECKER or to
            // ODMT_AUDI depending on checkFlag, and ODMT_CHECKED is derived from checkFlag rather
            // than copied.
            string sql = @"INSERT INTO ORDERMAST 
                            (ODMT_NO,ODMT_QUOT_NO,ODMT_REF_NO,ODMT_CUST_KEY,ODMT_CUST_NAME,ODMT_ADDR,ODMT_STATE,ODMT_CITY,ODMT_ZIP,ODMT_PHONE,ODMT_CREATE_BY,ODMT_CREATE_DT,ODMT_STATUS,ODMT_COMPLETE,ODMT_PAYMODE,ODMT_PAYTERM,ODMT_CHECKER,ODMT_CHECKED,ODMT_EFFICIENT_DT,ODMT_AUDI)
                            VALUES
                            (@ODMT_NO,@ODMT_QUOT_NO,@ODMT_REF_NO,@ODMT_CUST_KEY,@ODMT_CUST_NAME,@ODMT_ADDR,@ODMT_STATE,@ODMT_CITY,@ODMT_ZIP,@ODMT_PHONE,@ODMT_CREATE_BY,@ODMT_CREATE_DT,@ODMT_STATUS,@ODMT_COMPLETE,@ODMT_PAYMODE,@ODMT_PAYTERM,@ODMT_CHECKER,@ODMT_CHECKED,@ODMT_EFFICIENT_DT,@ODMT_AUDI)";

            SqlParameter[] prams = {
                                    new SqlParameter("@ODMT_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_QUOT_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_REF_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CUST_KEY",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CUST_NAME",SqlDbType.NVarChar,50),
                                    new SqlParameter("@ODMT_ADDR",SqlDbType.NVarChar,60),
                                    new SqlParameter("@ODMT_STATE",SqlDbType.NVarChar,50),
                                    new SqlParameter("@ODMT_CITY",SqlDbType.NVarChar,50),
                                    new SqlParameter("@ODMT_ZIP",SqlDbType.NVarChar,10),
                                    new SqlParameter("@ODMT_PHONE",SqlDbType.NVarChar,20),
                                    new SqlParameter("@ODMT_CREATE_BY",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CREATE_DT",SqlDbType.DateTime),
                                    new SqlParameter("@ODMT_STATUS",SqlDbType.Int),
                                    new SqlParameter("@ODMT_COMPLETE",SqlDbType.Bit),
                                    new SqlParameter("@ODMT_PAYMODE",SqlDbType.Int),
                                    new SqlParameter("@ODMT_PAYTERM",SqlDbType.Int),
                                    new SqlParameter("@ODMT_CHECKER",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CHECKED",SqlDbType.Int),
                                    new SqlParameter("@ODMT_EFFICIENT_DT",SqlDbType.DateTime),
                                    new SqlParameter("@ODMT_AUDI",SqlDbType.NVarChar,18)
                                   //签核结果：0 :未签核,1：主管复核完成 2： 主管复核退回 3：主管签核退回 4：主管签核完成
                                   };
            prams[0].Value = orderNumber;
            prams[1].Value = quotNumber;
            prams[2].Value = refNumber;
            prams[3].Value = customerKey;
            prams[4].Value = customerName;
            prams[5].Value = address;
            prams[6].Value = state;
            prams[7].Value = city;
            prams[8].Value = zip;
            prams[9].Value = phone;
            prams[10].Value = createBy;
            prams[11].Value = DateTime.Now;
            prams[12].Value = status;
            prams[13].Value = complete;
            prams[14].Value = payMode;
            prams[15].Value = payTerm;
            // checkFlag 0 stores no checker and ODMT_CHECKED 0; 1 stores checker in ODMT_CHECKER
            // with ODMT_CHECKED 1; 2 stores checker in ODMT_AUDI with ODMT_CHECKED 4. Example:
            // checkFlag 2 with checker E01 saves ODMT_CHECKER '', ODMT_AUDI E01 and ODMT_CHECKED
            // 4. Only these three values are mapped by the independent ifs.
            if (checkFlag == 0)
            {
                prams[16].Value = "";
                prams[17].Value = 0;
                prams[19].Value = "";
            }
            if (checkFlag == 1)
            {
                prams[16].Value = checker;
                prams[17].Value = 1;
                prams[19].Value = "";
            }
            if (checkFlag == 2)
            {
                prams[16].Value = "";
                prams[17].Value = 4;
                prams[19].Value = checker;
            }
            // Same rule as the other insert: only an exact empty string becomes NULL for
            // ODMT_EFFICIENT_DT.
            if (string.Equals(efficientDate, string.Empty))
            {
                prams[18].Value = DBNull.Value;
            }
            else
            {
                prams[18].Value = efficientDate;
            }

            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();

            try
            {
                // From here the steps match the other insertOrder overload: master row, numbered
                // items, summed total, then the status 1 updates, all in one transaction.
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                decimal totalMoney = new decimal(0); //订单总额

                #region 添加订单明细项
                sql = @"INSERT INTO ORDERITEM (ODIT_NO,ODIT_QUOT_NO,ODIT_SEQ,ODIT_SKNO,ODIT_SKNAME,ODIT_SPEC,ODIT_PRICE,ODIT_UNIT,ODIT_QTY,ODIT_UNIT_FG,ODIT_DIS,ODIT_STOT) 
                            VALUES (@ODIT_NO,@ODIT_QUOT_NO,@ODIT_SEQ,@ODIT_SKNO,@ODIT_SKNAME,@ODIT_SPEC,@ODIT_PRICE,@ODIT_UNIT,@ODIT_QTY,@ODIT_UNIT_FG,@ODIT_DIS,@ODIT_STOT)";
                // The orderItem column requirements and the 1-based ODIT_SEQ numbering are the
                // same as in the other overload.
                for (int i = 0; i < orderItem.Rows.Count; i++)
                {
                    prams = new SqlParameter[12];
                    prams[0] = new SqlParameter("@ODIT_NO", SqlDbType.NVarChar, 18);
                    prams[1] = new SqlParameter("@ODIT_QUOT_NO", SqlDbType.NVarChar, 18);
                    prams[2] = new SqlParameter("@ODIT_SEQ", SqlDbType.Int);
                    prams[3] = new SqlParameter("@ODIT_SKNO", SqlDbType.NVarChar, 18);
                    prams[4] = new SqlParameter("@ODIT_SKNAME", SqlDbType.NVarChar, 60);
                    prams[5] = new SqlParameter("@ODIT_SPEC", SqlDbType.NVarChar, 60);
                    prams[6] = new SqlParameter("@ODIT_PRICE", SqlDbType.Money);
                    prams[7] = new SqlParameter("@ODIT_UNIT", SqlDbType.NVarChar, 20);
                    prams[8] = new SqlParameter("@ODIT_QTY", SqlDbType.Int);
                    prams[9] = new SqlParameter("@ODIT_UNIT_FG", SqlDbType.Bit);
                    prams[10] = new SqlParameter("@ODIT_DIS", SqlDbType.Float);
                    prams[11] = new SqlParameter("@ODIT_STOT", SqlDbType.Money);
                    prams[0].Value = orderNumber;
                    prams[1].Value = quotNumber;
                    prams[2].Value = i + 1;
                    prams[3].Value = orderItem.Rows[i]["PRODUCTNUMBER"];
                    prams[4].Value = orderItem.Rows[i]["PRODUCTNAME"];
                    prams[5].Value = orderItem.Rows[i]["PRODUCTSPEC"];
                    prams[6].Value = Convert.ToDecimal(orderItem.Rows[i]["PRODUCTPRICE"]);
                    prams[7].Value = orderItem.Rows[i]["PRODUCTUNIT"];
                    prams[8].Value = Convert.ToInt32(orderItem.Rows[i]["PRODUCTQTY"]);
                    prams[9].Value = Convert.ToBoolean(orderItem.Rows[i]["PRODUCTUNITFLAG"]);
                    prams[10].Value = Convert.ToDouble(orderItem.Rows[i]["PRODUCTDIS"]);
                    prams[11].Value = Convert.ToDecimal(orderItem.Rows[i]["PRODUCTTOTAL"]);

                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                    // The sum uses PRODUCTTOTAL only. FACT_PRICE and TOTAL_MONEY in getOrderItem
                    // are computed by the database, so they can disagree with ODMT_TOTAL if a
                    // caller's PRODUCTTOTAL is not price times discount times quantity.
                    totalMoney += Convert.ToDecimal(orderItem.Rows[i]["PRODUCTTOTAL"]);
                }
                #endregion

                #region 修改订单总金额
                sql = @"update ORDERMAST
                               set ODMT_TOTAL=@ODMT_TOTAL where ODMT_NO=@ODMT_NO";

                prams = new SqlParameter[2];
                prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                prams[1] = new SqlParameter("@ODMT_TOTAL", SqlDbType.Money);
                prams[0].Value = orderNumber;
                prams[1].Value = totalMoney;

                // Neither insert calls UpdateTotalMoney, so no sales contract amounts are touched
                // when an order is first created; only updateOrder does that.
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                #endregion
                //1：销售整理完成
                if (status == 1)
                {
                    //修改售前阶段状态 已完成 
                    sql = @"update SALES_REFERRL set SRF_STATUS=1 where SRF_NO=@SRF_NO and SRF_STATUS=0";
                    // Referral and phase updates mirror the other insert; SRF_STATUS changes only
                    // while it is still 0.
                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@SRF_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = refNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                    //销售整理阶段完成，销售阶段创建新的销售阶段记录
                    this.salesDA.UpdateSaleSrfPhase(refNumber, tran);

                    //修改 客户状态
                    sql = @"update cust set CUS_STAT_CD = 1 ,CUS_SINCE_DT= '{0:yyyy-MM-dd HH:mm:ss}' where CUS_STAT_CD =0 and CUST_KEY = (select ODMT_CUST_KEY from ORDERMAST where ODMT_NO = @ODMT_NO)";
                    // Customer status and since-date change only while CUS_STAT_CD is 0; the next
                    // statement then stamps CUS_CLOSE_DT regardless of status.
                    sql = string.Format(sql, DateTime.Now);

                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = orderNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                    sql = @"update cust set CUS_CLOSE_DT = '{0:yyyy-MM-dd HH:mm:ss}' where  CUST_KEY = (select ODMT_CUST_KEY from ORDERMAST where ODMT_NO = @ODMT_NO)";
                    sql = string.Format(sql, DateTime.Now);

                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = orderNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                }

                // Every statement above shares this transaction, so the order, its items, its
                // total and the referral and customer changes become visible together.
                tran.Commit();

                return true;
            }
            catch
            {
                tran.Rollback();

                return false;
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion

        #region 更新订单表
        /// <summary>
        /// 更新订单对应销售合同的总金额及付款金额
        /// </summary>
        /// <param name="orderNo">订单编号</param>
        /// <param name="orderTatolMoney">订单总金额</param>
        /// <param name="tran"></param>
        public void UpdateTotalMoney(string orderNo, decimal orderTatolMoney, SqlTransaction tran)
        {
            // Runs inside the caller's transaction and returns nothing. It first looks up the
            // sales contract linked to the order, and does nothing further when the lookup returns
            // null.
            string sql = "select SC_NO from sales_contract where sc_order_no = @orderNo";
            SqlParameter[] prams = { new SqlParameter("@orderNo", SqlDbType.NVarChar, 18) };
            prams[0].Value = orderNo;
            try
            {
                object scalar = database.ExecuteScalar(CommandType.Text, sql, tran, prams);
                // A contract counts as found only when the scalar is not null; its value is kept
                // as the contract number for the payment update below.
                if (scalar != null)
                {
                    // The contract total is set by sc_order_no, so every contract row with this
                    // order number gets the new amount. The payment rows below are limited to the
                    // single SC_NO read above.
                    string sqlUpdateContractTotal = "update sales_contract set  SC_TOTAL_AMT  = @totalMoney where sc_order_no = @orderNo";
                    prams = new SqlParameter[] { new SqlParameter("@orderNo", SqlDbType.NVarChar, 18),new SqlParameter("@totalMoney", SqlDbType.Decimal, 10)};
                    prams[0].Value = orderNo;
                    prams[1].Value = orderTatolMoney;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sqlUpdateContractTotal, tran, prams);
                    //修改合同付款信息约定的付款配置
                    string sqlUpdateContractPayTotal = " update SALES_CONT_PAY set SCP_PAY_AMT = SCP_PAY_PERC * @TotalMoney / 100 where SCP_SC_NO = @ContractNo ";
                    // Each payment row's amount is recomputed from its stored percentage. Example:
                    // a new total of 320 and SCP_PAY_PERC 30 give SCP_PAY_AMT 96. Nothing here
                    // checks that the percentages add up to 100.
                    prams = new SqlParameter[] { new SqlParameter("@ContractNo",SqlDbType.NVarChar,18),new SqlParameter("@TotalMoney",SqlDbType.Decimal,10)};
                    prams[0].Value = Convert.ToString(scalar);
                    prams[1].Value = orderTatolMoney;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sqlUpdateContractPayTotal, tran, prams);
                }
            }
            catch
            {
                // On any error the supplied transaction is rolled back here, and the method
                // returns normally instead of rethrowing.
                tran.Rollback();
            }
        }

        /// <summary>
        /// 更新订单表
        /// </summary>
        /// <param name="orderNumber">订单编号</param>
        /// <param name="quotNumber">报价编号</param>
        /// <param name="refNumber">销售阶段编号</param>
        /// <param name="customerKey">客户编号</param>
        /// <param name="customerName">客户名称</param>
        /// <param name="address">客户地址</param>
        /// <param name="state">地区</param>
        /// <param name="city">城市</param>
        /// <param name="zip">邮编</param>
        /// <param name="phone">客户电话</param>
        /// <param name="createBy">负责人</param>
        /// <param name="payMode">付款方式</param>
        /// <param name="payTerm">付款条件</param>
        /// <param name="status">阶段</param>
        /// <param name="complete">完成标注</param>
        /// <param name="checkFlag">签核结果标签 1：申请 2：退回</param>
        /// <param name="orderItem">订单明细</param>
        /// <returns></returns>
        public bool updateOrder(string orderNumber, string quotNumber, string refNumber, string customerKey,
                                string customerName, string address, string state, string city, string zip, string phone,
                                string createBy, int payMode, int payTerm, int status, int complete, int checkFlag, DataTable orderItem)
        {
            // The update goes through only while the order has ODMT_STATUS 0, ODMT_COMPLETE 0 and
            // ODMT_CHECKED 0, 2 or 5. It sets the last-maintenance fields from createBy and the
            // current time and leaves the creation fields as they were.
            string sql = @"update ORDERMAST
                               set ODMT_QUOT_NO=@ODMT_QUOT_NO,ODMT_REF_NO=@ODMT_REF_NO,ODMT_CUST_KEY=@ODMT_CUST_KEY,ODMT_CUST_NAME=@ODMT_CUST_NAME,ODMT_ADDR=@ODMT_ADDR,ODMT_STATE=@ODMT_STATE,
                                    ODMT_CITY=@ODMT_CITY,ODMT_ZIP=@ODMT_ZIP,ODMT_PHONE=@ODMT_PHONE,ODMT_LST_MAINT_BY=@ODMT_CREATE_BY,ODMT_LST_MAINT_DT=@ODMT_CREATE_DT,ODMT_PAYMODE=@ODMT_PAYMODE,ODMT_PAYTERM=@ODMT_PAYTERM,ODMT_STATUS=@ODMT_STATUS,ODMT_COMPLETE=@ODMT_COMPLETE,ODMT_CHECKED=@ODMT_CHECKED where ODMT_NO=@ODMT_NO and ODMT_STATUS=0 and ODMT_COMPLETE=0 and ODMT_CHECKED in(0,2,5)";

            SqlParameter[] prams = {
                                    new SqlParameter("@ODMT_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_QUOT_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_REF_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CUST_KEY",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CUST_NAME",SqlDbType.NVarChar,50),
                                    new SqlParameter("@ODMT_ADDR",SqlDbType.NVarChar,60),
                                    new SqlParameter("@ODMT_STATE",SqlDbType.NVarChar,50),
                                    new SqlParameter("@ODMT_CITY",SqlDbType.NVarChar,50),
                                    new SqlParameter("@ODMT_ZIP",SqlDbType.NVarChar,10),
                                    new SqlParameter("@ODMT_PHONE",SqlDbType.NVarChar,20),
                                    new SqlParameter("@ODMT_CREATE_BY",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CREATE_DT",SqlDbType.DateTime),
                                    new SqlParameter("@ODMT_PAYMODE",SqlDbType.Int),
                                    new SqlParameter("@ODMT_PAYTERM",SqlDbType.Int),
                                    new SqlParameter("@ODMT_STATUS",SqlDbType.Int),
                                    new SqlParameter("@ODMT_COMPLETE",SqlDbType.Int),
                                    new SqlParameter("@ODMT_CHECKED",SqlDbType.Int)
                                   };
            prams[0].Value = orderNumber;
            prams[1].Value = quotNumber;
            prams[2].Value = refNumber;
            prams[3].Value = customerKey;
            prams[4].Value = customerName;
            prams[5].Value = address;
            prams[6].Value = state;
            prams[7].Value = city;
            prams[8].Value = zip;
            prams[9].Value = phone;
            prams[10].Value = createBy;
            prams[11].Value = DateTime.Now;
            prams[12].Value = payMode;
            prams[13].Value = payTerm;
            prams[14].Value = status;
            prams[15].Value = complete;
            // checkFlag is copied straight into ODMT_CHECKED here, whereas the other updateOrder
            // overload maps it to fixed values.
            prams[16].Value = checkFlag;

            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();

            try
            {
                // Zero affected rows means the order number was not found or the order failed the
                // guard. The transaction is rolled back and false returned before any item is
                // touched, and the finally still closes the connection.
                if (database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams) <= 0)
                {
                    tran.Rollback();

                    return false;
                }

                decimal totalMoney = new decimal(0); //订单总额

                #region 删除订单明细项
                // Existing items are removed wholesale and rebuilt from orderItem, so the table
                // must hold the complete item list, not only changed rows. An empty table leaves
                // the order with no items and a total of 0.
                sql = @"delete ORDERITEM where ODIT_NO=@ODIT_NO";

                prams = new SqlParameter[1];
                prams[0] = new SqlParameter("@ODIT_NO", SqlDbType.NVarChar, 18);
                prams[0].Value = orderNumber;

                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                #endregion

                #region 添加订单明细项
                sql = @"INSERT INTO ORDERITEM (ODIT_NO,ODIT_QUOT_NO,ODIT_SEQ,ODIT_SKNO,ODIT_SKNAME,ODIT_SPEC,ODIT_PRICE,ODIT_UNIT,ODIT_QTY,ODIT_UNIT_FG,ODIT_DIS,ODIT_STOT) 
                            VALUES (@ODIT_NO,@ODIT_QUOT_NO,@ODIT_SEQ,@ODIT_SKNO,@ODIT_SKNAME,@ODIT_SPEC,@ODIT_PRICE,@ODIT_UNIT,@ODIT_QTY,@ODIT_UNIT_FG,@ODIT_DIS,@ODIT_STOT)";
                for (int i = 0; i < orderItem.Rows.Count; i++)
                {
                    prams = new SqlParameter[12];
                    prams[0] = new SqlParameter("@ODIT_NO", SqlDbType.NVarChar, 18);
                    prams[1] = new SqlParameter("@ODIT_QUOT_NO", SqlDbType.NVarChar, 18);
                    prams[2] = new SqlParameter("@ODIT_SEQ", SqlDbType.Int);
                    prams[3] = new SqlParameter("@ODIT_SKNO", SqlDbType.NVarChar, 18);
                    prams[4] = new SqlParameter("@ODIT_SKNAME", SqlDbType.NVarChar, 60);
                    prams[5] = new SqlParameter("@ODIT_SPEC", SqlDbType.NVarChar, 60);
                    prams[6] = new SqlParameter("@ODIT_PRICE", SqlDbType.Money);
                    prams[7] = new SqlParameter("@ODIT_UNIT", SqlDbType.NVarChar, 20);
                    prams[8] = new SqlParameter("@ODIT_QTY", SqlDbType.Int);
                    prams[9] = new SqlParameter("@ODIT_UNIT_FG", SqlDbType.Bit);
                    prams[10] = new SqlParameter("@ODIT_DIS", SqlDbType.Float);
                    prams[11] = new SqlParameter("@ODIT_STOT", SqlDbType.Money);
                    prams[0].Value = orderNumber;
                    prams[1].Value = quotNumber;
                    prams[2].Value = i + 1;
                    prams[3].Value = orderItem.Rows[i]["PRODUCTNUMBER"];
                    prams[4].Value = orderItem.Rows[i]["PRODUCTNAME"];
                    prams[5].Value = orderItem.Rows[i]["PRODUCTSPEC"];
                    prams[6].Value = Convert.ToDecimal(orderItem.Rows[i]["PRODUCTPRICE"]);
                    prams[7].Value = orderItem.Rows[i]["PRODUCTUNIT"];
                    prams[8].Value = Convert.ToInt32(orderItem.Rows[i]["PRODUCTQTY"]);
                    prams[9].Value = Convert.ToBoolean(orderItem.Rows[i]["PRODUCTUNITFLAG"]);
                    prams[10].Value = Convert.ToDouble(orderItem.Rows[i]["PRODUCTDIS"]);
                    prams[11].Value = Convert.ToDecimal(orderItem.Rows[i]["PRODUCTTOTAL"]);

                    // Same per-row mapping and PRODUCTTOTAL sum as the inserts; a bad row throws
                    // and undoes the header update and the item delete as well.
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                    totalMoney += Convert.ToDecimal(orderItem.Rows[i]["PRODUCTTOTAL"]);
                }
                #endregion

                #region 修改订单总金额
                sql = @"update ORDERMAST
                               set ODMT_TOTAL=@ODMT_TOTAL where ODMT_NO=@ODMT_NO";

                prams = new SqlParameter[2];
                prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                prams[1] = new SqlParameter("@ODMT_TOTAL", SqlDbType.Money);
                prams[0].Value = orderNumber;
                prams[1].Value = totalMoney;

                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                // After ORDERMAST gets the new total, UpdateTotalMoney carries it to the linked
                // sales contract and its payment schedule in the same transaction.
                this.UpdateTotalMoney(orderNumber, totalMoney, tran);
                #endregion

                // Only the referral and the sales phase are updated here; unlike the inserts and
                // the sign-off methods, the customer status and dates are left as they are.
                if (status == 1)
                {
                    //修改售前阶段状态 已完成 
                    sql = @"update SALES_REFERRL set SRF_STATUS=1 where SRF_NO=@SRF_NO and SRF_STATUS=0";
                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@SRF_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = refNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                    //销售整理阶段完成，销售阶段创建新的销售阶段记录
                    this.salesDA.UpdateSaleSrfPhase(refNumber, tran);
                }

                // Commit is reached only when the guarded update matched and every later statement
                // ran without an exception.
                tran.Commit();

                return true;
            }
            catch
            {
                tran.Rollback();

                return false;
            }
            finally
            {
                conn.Close();
            }
        }



        /// <summary>
        /// 更新订单表
        /// </summary>
        /// <param name="orderNumber">订单编号</param>
        /// <param name="quotNumber">报价编号</param>
        /// <param name="refNumber">销售阶段编号</param>
        /// <param name="customerKey">客户编号</param>
        /// <param name="customerName">客户名称</param>
        /// <param name="address">客户地址</param>
        /// <param name="state">地区</param>
        /// <param name="city">城市</param>
        /// <param name="zip">邮编</param>
        /// <param name="phone">客户电话</param>
        /// <param name="createBy">负责人</param>
        /// <param name="payMode">付款方式</param>
        /// <param name="payTerm">付款条件</param>
        /// <param name="status">阶段</param>
        /// <param name="complete">完成标注</param>
        /// <param name="checker">经办人</param>
        /// <param name="checkFlag">签核结果标签 1：主管复核 、2:主管签核</param>
        /// <param name="orderItem">订单明细</param>
        /// <returns></returns>
        public bool updateOrder(string orderNumber, string quotNumber, string refNumber, string customerKey,
                                string customerName, string address, string state, string city, string zip, string phone,
                                string createBy, int payMode, int payTerm,string checker, int checkFlag, 
                                int status, int complete, DataTable orderItem)
        {
            // Uses the same guard on ODMT_STATUS, ODMT_COMPLETE and ODMT_CHECKED as the other
            // updateOrder, but also rewrites ODMT_CHECKER and ODMT_AUDI. Its parameter order
            // differs: checker and checkFlag come before status and complete.
            string sql = @"update ORDERMAST
                               set ODMT_QUOT_NO=@ODMT_QUOT_NO,ODMT_REF_NO=@ODMT_REF_NO,ODMT_CUST_KEY=@ODMT_CUST_KEY,ODMT_CUST_NAME=@ODMT_CUST_NAME,ODMT_ADDR=@ODMT_ADDR,ODMT_STATE=@ODMT_STATE,
                                    ODMT_CITY=@ODMT_CITY,ODMT_ZIP=@ODMT_ZIP,ODMT_PHONE=@ODMT_PHONE,ODMT_LST_MAINT_BY=@ODMT_CREATE_BY,ODMT_LST_MAINT_DT=@ODMT_CREATE_DT,ODMT_PAYMODE=@ODMT_PAYMODE,ODMT_PAYTERM=@ODMT_PAYTERM,ODMT_CHECKER=@ODMT_CHECKER,ODMT_CHECKED=@ODMT_CHECKED,ODMT_STATUS=@ODMT_STATUS,ODMT_COMPLETE=@ODMT_COMPLETE,ODMT_AUDI=@ODMT_AUDI where ODMT_NO=@ODMT_NO and ODMT_STATUS=0 and ODMT_COMPLETE=0 and ODMT_CHECKED in(0,2,5)";

            SqlParameter[] prams = {
                                    new SqlParameter("@ODMT_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_QUOT_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_REF_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CUST_KEY",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CUST_NAME",SqlDbType.NVarChar,50),
                                    new SqlParameter("@ODMT_ADDR",SqlDbType.NVarChar,60),
                                    new SqlParameter("@ODMT_STATE",SqlDbType.NVarChar,50),
                                    new SqlParameter("@ODMT_CITY",SqlDbType.NVarChar,50),
                                    new SqlParameter("@ODMT_ZIP",SqlDbType.NVarChar,10),
                                    new SqlParameter("@ODMT_PHONE",SqlDbType.NVarChar,20),
                                    new SqlParameter("@ODMT_CREATE_BY",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CREATE_DT",SqlDbType.DateTime),
                                    new SqlParameter("@ODMT_PAYMODE",SqlDbType.Int),
                                    new SqlParameter("@ODMT_PAYTERM",SqlDbType.Int),
                                    new SqlParameter("@ODMT_CHECKER",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_CHECKED",SqlDbType.Int),
                                    new SqlParameter("@ODMT_STATUS",SqlDbType.Int),
                                    new SqlParameter("@ODMT_COMPLETE",SqlDbType.Int),
                                    new SqlParameter("@ODMT_AUDI",SqlDbType.NVarChar,18)
                                   };
            prams[0].Value = orderNumber;
            prams[1].Value = quotNumber;
            prams[2].Value = refNumber;
            prams[3].Value = customerKey;
            prams[4].Value = customerName;
            prams[5].Value = address;
            prams[6].Value = state;
            prams[7].Value = city;
            prams[8].Value = zip;
            prams[9].Value = phone;
            prams[10].Value = createBy;
            prams[11].Value = DateTime.Now;
            prams[12].Value = payMode;
            prams[13].Value = payTerm;
            // checkFlag 1 puts checker in ODMT_CHECKER with ODMT_CHECKED 1. Every other value, not
            // only 2, puts checker in ODMT_AUDI with ODMT_CHECKED 4. Example: checkFlag 0 with
            // checker E01 stores ODMT_AUDI E01 and ODMT_CHECKED 4, unlike insertOrder, which maps
            // 0 to ODMT_CHECKED 0.
            if (checkFlag == 1)
            {
                prams[14].Value = checker;
                prams[15].Value = 1;
                prams[18].Value = "";
            }
            else
            {
                prams[14].Value = "";
                prams[15].Value = 4;
                prams[18].Value = checker;
            }
            prams[16].Value = status;
            prams[17].Value = complete;

            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();

            try
            {
                // As in the other overload, no matched row means rollback and false, with the
                // items and total untouched.
                if (database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams) <= 0)
                {
                    tran.Rollback();

                    return false;
                }

                decimal totalMoney = new decimal(0); //订单总额

                #region 删除订单明细项
                // Items are again rebuilt from scratch, so orderItem must carry the full list.
                sql = @"delete ORDERITEM where ODIT_NO=@ODIT_NO";

                prams = new SqlParameter[1];
                prams[0] = new SqlParameter("@ODIT_NO", SqlDbType.NVarChar, 18);
                prams[0].Value = orderNumber;

                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                #endregion

                #region 添加订单明细项
                sql = @"INSERT INTO ORDERITEM (ODIT_NO,ODIT_QUOT_NO,ODIT_SEQ,ODIT_SKNO,ODIT_SKNAME,ODIT_SPEC,ODIT_PRICE,ODIT_UNIT,ODIT_QTY,ODIT_UNIT_FG,ODIT_DIS,ODIT_STOT) 
                            VALUES (@ODIT_NO,@ODIT_QUOT_NO,@ODIT_SEQ,@ODIT_SKNO,@ODIT_SKNAME,@ODIT_SPEC,@ODIT_PRICE,@ODIT_UNIT,@ODIT_QTY,@ODIT_UNIT_FG,@ODIT_DIS,@ODIT_STOT)";
                for (int i = 0; i < orderItem.Rows.Count; i++)
                {
                    prams = new SqlParameter[12];
                    prams[0] = new SqlParameter("@ODIT_NO", SqlDbType.NVarChar, 18);
                    prams[1] = new SqlParameter("@ODIT_QUOT_NO", SqlDbType.NVarChar, 18);
                    prams[2] = new SqlParameter("@ODIT_SEQ", SqlDbType.Int);
                    prams[3] = new SqlParameter("@ODIT_SKNO", SqlDbType.NVarChar, 18);
                    prams[4] = new SqlParameter("@ODIT_SKNAME", SqlDbType.NVarChar, 60);
                    prams[5] = new SqlParameter("@ODIT_SPEC", SqlDbType.NVarChar, 60);
                    prams[6] = new SqlParameter("@ODIT_PRICE", SqlDbType.Money);
                    prams[7] = new SqlParameter("@ODIT_UNIT", SqlDbType.NVarChar, 20);
                    prams[8] = new SqlParameter("@ODIT_QTY", SqlDbType.Int);
                    prams[9] = new SqlParameter("@ODIT_UNIT_FG", SqlDbType.Bit);
                    prams[10] = new SqlParameter("@ODIT_DIS", SqlDbType.Float);
                    prams[11] = new SqlParameter("@ODIT_STOT", SqlDbType.Money);
                    prams[0].Value = orderNumber;
                    prams[1].Value = quotNumber;
                    prams[2].Value = i + 1;
                    prams[3].Value = orderItem.Rows[i]["PRODUCTNUMBER"];
                    prams[4].Value = orderItem.Rows[i]["PRODUCTNAME"];
                    prams[5].Value = orderItem.Rows[i]["PRODUCTSPEC"];
                    prams[6].Value = Convert.ToDecimal(orderItem.Rows[i]["PRODUCTPRICE"]);
                    prams[7].Value = orderItem.Rows[i]["PRODUCTUNIT"];
                    prams[8].Value = Convert.ToInt32(orderItem.Rows[i]["PRODUCTQTY"]);
                    prams[9].Value = Convert.ToBoolean(orderItem.Rows[i]["PRODUCTUNITFLAG"]);
                    prams[10].Value = Convert.ToDouble(orderItem.Rows[i]["PRODUCTDIS"]);
                    prams[11].Value = Convert.ToDecimal(orderItem.Rows[i]["PRODUCTTOTAL"]);

                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                    totalMoney += Convert.ToDecimal(orderItem.Rows[i]["PRODUCTTOTAL"]);
                }
                #endregion

                #region 修改订单总金额
                sql = @"update ORDERMAST
                               set ODMT_TOTAL=@ODMT_TOTAL where ODMT_NO=@ODMT_NO";

                prams = new SqlParameter[2];
                prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                prams[1] = new SqlParameter("@ODMT_TOTAL", SqlDbType.Money);
                prams[0].Value = orderNumber;
                prams[1].Value = totalMoney;

                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                // The contract total and payment amounts follow the new order total inside this
                // transaction.
                this.UpdateTotalMoney(orderNumber, totalMoney, tran);
                #endregion

                // Referral and phase only, as in the other updateOrder; no customer update
                // follows.
                if (status == 1)
                {
                    //修改售前阶段状态 已完成 
                    sql = @"update SALES_REFERRL set SRF_STATUS=1 where SRF_NO=@SRF_NO and SRF_STATUS=0";
                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@SRF_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = refNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                    //销售整理阶段完成，销售阶段创建新的销售阶段记录
                    this.salesDA.UpdateSaleSrfPhase(refNumber, tran);
                }

                tran.Commit();

                return true;
            }
            catch
            {
                tran.Rollback();

                return false;
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion

        #region 查询报价数据
        /// <summary>
        /// 查询报价数据
        /// </summary>
        /// <param name="strWhere">where 条件</param>
        /// <param name="pageCurrent">当前页</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="recordsCount">记录数</param>
        /// <returns></returns>
        public DataTable getQuotMast(string strWhere, int pageCurrent, int pageSize, out int recordsCount)
        {
            // Pages QUOTMAST through the same Pagination procedure. strWhere is raw SQL after
            // where, using alias a, and there is no @FdOrder, no join and no report registration.
            SqlParameter[] prams = {                                
                                    new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),
                                    new SqlParameter("@PageSize",SqlDbType.Int),
                                    new SqlParameter("@PageCurrent",SqlDbType.Int),
                                    new SqlParameter("@RecordsCount",SqlDbType.Int),
                                    new SqlParameter("@PageCount",SqlDbType.Int)
                                   };

            //调用存储过程
            StringBuilder strSql = new StringBuilder();

            // The trailing space after the alias lets the where clause be appended without a
            // separator of its own.
            strSql.Append(@"select * from QUOTMAST a ");

            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }

            prams[0].Value = strSql.ToString();
            prams[1].Value = pageSize;
            prams[2].Value = pageCurrent;
            prams[3].Direction = ParameterDirection.Output;
            prams[4].Direction = ParameterDirection.Output;

            DataTable dt = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref dt, prams);

            // The total comes from the @RecordsCount output, read after LoadData returns; a DBNull
            // value there would make this cast throw.
            recordsCount = (int)prams[3].Value;

            return dt;
        }
        #endregion

        #region 获得报价明细
        /// <summary>
        /// Returns the quotation lines for one quotation, computed like getOrderItem: FACT_PRICE
        /// treats a NULL QUIT_DIS as 1, TOTAL_MONEY is FACT_PRICE times QUIT_QTY, and rows are
        /// ordered by QUIT_SEQ. A null number becomes an empty string and matches nothing.
        /// </summary>
        public DataTable getquitItem(string quitNumber)
        {
            string strSql = "select *,isnull(QUIT_DIS,1)*QUIT_PRICE as FACT_PRICE,isnull(QUIT_DIS,1)*QUIT_PRICE*QUIT_QTY as TOTAL_MONEY from QUOTITEM  where  QUIT_NO=@QUIT_NO order by QUIT_SEQ";

            SqlParameter[] prams = { new SqlParameter("@QUIT_NO", SqlDbType.NVarChar, 18) };
            prams[0].Value = quitNumber ?? string.Empty;

            DataTable dt = null;
            database.LoadData(CommandType.Text, strSql, ref dt, prams);

            return dt;
        }
        #endregion

        #region 更具客户编号查询销售阶段信息
        /// <summary>
        /// 根据客户编号查询销售阶段信息
        /// </summary>
        /// <param name="custNO">客户编号</param>
        /// <returns></returns>
        public DataTable getSaleReferrl(string custNO)
        {
            // Returns at most one referral for the customer that is still at SRF_STATUS 0. There
            // is no order by, so when several are open, SQL Server decides which one comes back.
            string strSql = @"SELECT top 1 * FROM SALES_REFERRL where SRF_CUST_KEY =@SRF_CUST_KEY and SRF_STATUS=0";

            SqlParameter[] prams = { new SqlParameter("@SRF_CUST_KEY", SqlDbType.NVarChar, 18) };
            prams[0].Value = custNO ?? string.Empty;

            DataTable dt = null;
            database.LoadData(CommandType.Text, strSql, ref dt, prams);

            return dt;
        }
        #endregion

        #region 判断销售阶段是否已创建订单
        /// <summary>
        /// 判断销售阶段是否已创建订单
        /// </summary>
        /// <param name="saleNo">销售阶段编号</param>
        /// <param name="orderNo">订单编号</param>
        /// <returns></returns>
        public bool GetSaleRefInOrder(string saleNo,string orderNo)
        {
            // Counts orders pointing at the same referral, excluding the order being edited so it
            // does not count against itself. For a new order, pass its number or an empty string.
            // Example: two other orders with ODMT_REF_NO R1 give a count of 2 and true.
            string strSql = "select count(*) from ORDERMAST where ODMT_REF_NO =@ODMT_REF_NO and ODMT_NO != @ODMT_NO";

            SqlParameter[] prams = {
                                    new SqlParameter("@ODMT_REF_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_NO",SqlDbType.NVarChar,18)
                                   };
            prams[0].Value = saleNo ?? string.Empty;
            prams[1].Value = orderNo ?? string.Empty;

            DataTable dt = null;
            database.LoadData(CommandType.Text, strSql, ref dt, prams);
            // A missing table or an empty result becomes null, and Convert.ToInt32(null) is 0, so
            // the method then returns false.
            object objResult = (dt != null && dt.Rows.Count > 0) ? dt.Rows[0][0] : null;

            // Any count of one or more means another order already uses this referral.
            if ((Convert.ToInt32(objResult) >= 1))
                return true;

            return false;
        }
        #endregion

        #region 保存订单签核意见——签核
        /// <summary>
        /// 保存订单签核意见——签核
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="checkFlag">如果增加经办人退回状态 那么就是  退回 主管退回 2： 经办人退回 3</param>
        /// <param name="checkContent"></param>
        /// <param name="audiName">如果径办人为空则  主管签核context订单信息</param>
        /// <param name="complete"></param>
        /// <param name="status"></param>
        /// <param name="efficientDate"></param>
        /// <param name="refNumber"></param>
        /// <returns></returns>
        public bool updateOrderCheck(string orderNumber, int checkFlag, string checkContent, string audiName,
                                     int complete, int status, string efficientDate, string refNumber,string empNo)
        {
            // The connection opens and the transaction begins before any parameter is built.
            // Everything after that runs inside the try, and the finally closes the connection.
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();

            // The guard accepts ODMT_COMPLETE 0 with ODMT_CHECKED from 0 through 5, so a completed
            // order, or one with any other check value, is not changed. ODMT_CHECK_DT gets the
            // time set below.
            string sql = @"update ORDERMAST
                               set ODMT_CHECKED=@ODMT_CHECKED,ODMT_CHECK_MEMO=@ODMT_CHECK_MEMO,ODMT_AUDI=@ODMT_AUDI,ODMT_COMPLETE=@ODMT_COMPLETE,ODMT_STATUS=@ODMT_STATUS,ODMT_CHECK_DT=@DateTimeNow,ODMT_EFFICIENT_DT=@ODMT_EFFICIENT_DT   
                                where ODMT_COMPLETE=0  and ODMT_NO=@ODMT_NO and (ODMT_CHECKED=0 or ODMT_CHECKED=1 or ODMT_CHECKED=2 or ODMT_CHECKED=3 or ODMT_CHECKED=4 or ODMT_CHECKED=5)";

            SqlParameter[] prams = {
                                    new SqlParameter("@ODMT_CHECKED",SqlDbType.Int),
                                    new SqlParameter("@ODMT_CHECK_MEMO",SqlDbType.NVarChar,500),
                                    new SqlParameter("@ODMT_AUDI",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_COMPLETE",SqlDbType.Int),
                                    new SqlParameter("@ODMT_STATUS",SqlDbType.Int),
                                    new SqlParameter("@ODMT_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_EFFICIENT_DT",SqlDbType.DateTime),
                                    new SqlParameter("@DateTimeNow",SqlDbType.DateTime)
                                   //签核结果：0 :未签核,1：主管复核完成 2： 主管复核退回 3：主管签核退回 4：主管签核完成
                                   };
            prams[1].Value = checkContent;
            // audiName decides the outcome. An exact empty string with checkFlag 2 stores
            // ODMT_CHECKED 2; an empty string with any other flag stores 3; both set ODMT_AUDI to
            // NULL. A non-empty name stores 4 and records that name in ODMT_AUDI, whatever
            // checkFlag is.
            if (string.Equals(audiName, string.Empty))
            {
                if (checkFlag == 2)
                {
                    prams[0].Value = 2;
                    prams[2].Value = DBNull.Value;
                }
                else
                {
                    prams[0].Value = 3;
                    prams[2].Value = DBNull.Value;
                }
            }
            else
            {
                prams[0].Value = 4;
                prams[2].Value = audiName;
                
            }
            prams[3].Value = complete;
            prams[4].Value = status;
            prams[5].Value = orderNumber;
            // Only an exact empty string clears the effective date; other text is converted when
            // the update runs.
            if (string.Equals(efficientDate, string.Empty))
            {
                prams[6].Value = DBNull.Value;
            }
            else
            {
                prams[6].Value = efficientDate;
            }
            // The same timestamp feeds ODMT_CHECK_DT, while the opinion record below reads the
            // clock again.
            prams[7].Value = DateTime.Now;
            try
            {
                // The affected-row count is not checked, so the opinion record and the status 1
                // steps still run when the guard matched no order row.
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                // The opinion is stored with type 0 and marked passed unless checkFlag is 2.
                // InsertOrderCheckOpinion catches its own errors, and its false return is ignored
                // here, so a failed opinion insert does not stop the commit.
                this.InsertOrderCheckOpinion(orderNumber, checkContent, "0", empNo, DateTime.Now, (checkFlag==2?false:true), tran);
                if (status == 1)
                {
                    // With status 1, the effective date is set to the current time, replacing
                    // whatever efficientDate the first update wrote.
                    sql = @"update ORDERMAST set ODMT_EFFICIENT_DT = '{0:yyyy-MM-dd HH:mm:ss}' where  ODMT_NO=@ODMT_NO";
                    sql = string.Format(sql, System.DateTime.Now);

                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@ODMT_NO",SqlDbType.NVarChar,18);
                    prams[0].Value = orderNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                    //修改售前阶段状态 已完成 
                    sql = @"update SALES_REFERRL set SRF_STATUS=1 where SRF_NO=@SRF_NO and SRF_STATUS=0";
                    // The referral is closed only while SRF_STATUS is still 0, then the sales
                    // phase is advanced in the same transaction.
                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@SRF_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = refNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                    //销售整理阶段完成，销售阶段创建新的销售阶段记录
                    this.salesDA.UpdateSaleSrfPhase(refNumber, tran);

                    //修改 签约客户 
                    sql = @"update cust set CUS_STAT_CD = 1 ,CUS_SINCE_DT= '{0:yyyy-MM-dd HH:mm:ss}' where CUS_STAT_CD =0 and  CUST_KEY = (select ODMT_CUST_KEY from ORDERMAST where ODMT_NO = @ODMT_NO)";
                    // The customer's status and since-date change only while CUS_STAT_CD is 0,
                    // found through the order's ODMT_CUST_KEY.
                    sql = string.Format(sql, DateTime.Now);

                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = orderNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                    sql = @"update cust set CUS_CLOSE_DT = '{0:yyyy-MM-dd HH:mm:ss}' where  CUST_KEY = (select ODMT_CUST_KEY from ORDERMAST where ODMT_NO = @ODMT_NO)";
                    // The close date is stamped on every status 1 sign-off, with no status
                    // condition.
                    sql = string.Format(sql, DateTime.Now);

                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = orderNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                }
                tran.Commit();
                // Reached only if no statement threw; the check result, opinion and any status 1
                // changes commit together.
                return true;
            }
            catch
            {
                // Any exception undoes the check update and every later step; the caller only sees
                // false.
                tran.Rollback();
                return false;
            }finally
            {
                conn.Close();
            }
        }
        #endregion

        #region 保存订单签核意见——复核
        /// <summary>
        /// 保存订单签核意见——复核
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="audiContent"></param>
        /// <param name="complete"></param>
        /// <param name="status"></param>
        /// <param name="efficientDate"></param>
        /// <param name="refNumber"></param>
        /// <returns></returns>
        public bool updateOrderAudi(string orderNumber, int checkFlag, string audiContent, int complete, int status, string efficientDate, string refNumber,string empId)
        {
            // Second sign-off step: ODMT_CHECKED is taken directly from checkFlag, and the memo,
            // completion, status, audit time and effective date are written in one update.
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();

            // Allowed only while ODMT_COMPLETE is 0 and ODMT_CHECKED is 0, 3, 4 or 5. Orders at 1
            // or 2 are not matched here, although updateOrderCheck accepts them.
            string sql = @"update ORDERMAST
                               set ODMT_CHECKED=@ODMT_CHECKED,ODMT_AUDI_MEMO=@ODMT_AUDI_MEMO,ODMT_COMPLETE=@ODMT_COMPLETE,ODMT_STATUS=@ODMT_STATUS,ODMT_AUDI_DT=@DateTimeNow,ODMT_EFFICIENT_DT=@ODMT_EFFICIENT_DT    
                                where ODMT_COMPLETE=0 and ODMT_NO=@ODMT_NO and (ODMT_CHECKED=0 or ODMT_CHECKED=3 or ODMT_CHECKED=4 or ODMT_CHECKED=5)";

            SqlParameter[] prams = {
                                    new SqlParameter("@ODMT_CHECKED",SqlDbType.Int),
                                    new SqlParameter("@ODMT_AUDI_MEMO",SqlDbType.NVarChar,500),
                                    new SqlParameter("@ODMT_COMPLETE",SqlDbType.Int),
                                    new SqlParameter("@ODMT_STATUS",SqlDbType.Int),
                                    new SqlParameter("@ODMT_NO",SqlDbType.NVarChar,18),
                                    new SqlParameter("@ODMT_EFFICIENT_DT",SqlDbType.DateTime),
                                    new SqlParameter("@DateTimeNow",SqlDbType.DateTime)
                                   //0 :未签核,1：主管复核 2： 经办人退回 3：主管退回 4：经办人签核 5：经办人复核退回 6：经办人复核完成 
                                   };

            // No mapping is applied; whatever checkFlag the caller passes becomes the stored check
            // value.
            prams[0].Value = checkFlag;
            prams[1].Value = audiContent;
            prams[2].Value = complete;
            prams[3].Value = status;
            prams[4].Value = orderNumber;
            if (string.Equals(efficientDate, string.Empty))
            {
                prams[5].Value = DBNull.Value;
            }
            else
            {
                prams[5].Value = efficientDate;
            }
            // ODMT_AUDI_DT receives this time.
            prams[6].Value = DateTime.Now;

            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                // Opinion type 1 separates this step from the type 0 written by updateOrderCheck,
                // and it counts as passed only when checkFlag is 6. Example: checkFlag 6 records
                // pass true; checkFlag 5 records false. As above, neither an unmatched guard nor a
                // failed opinion insert stops the later steps.
                this.InsertOrderCheckOpinion(orderNumber, audiContent, "1", empId, DateTime.Now, (checkFlag==6?true:false), tran);
                if (status == 1)
                {
                    // With status 1, the effective date is overwritten with the current time, as
                    // in updateOrderCheck.
                    sql = @"update ORDERMAST set ODMT_EFFICIENT_DT = '{0:yyyy-MM-dd HH:mm:ss}' where  ODMT_NO=@ODMT_NO";
                    sql = string.Format(sql, System.DateTime.Now);

                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = orderNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                    //修改售前阶段状态 已完成 
                    sql = @"update SALES_REFERRL set SRF_STATUS=1 where SRF_NO=@SRF_NO and SRF_STATUS=0";
                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@SRF_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = refNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                    //销售整理阶段完成，销售阶段创建新的销售阶段记录
                    this.salesDA.UpdateSaleSrfPhase(refNumber, tran);

                    //修改 签约客户 
                    sql = @"update cust set CUS_STAT_CD = 1 ,CUS_SINCE_DT= '{0:yyyy-MM-dd HH:mm:ss}' where CUS_STAT_CD =0 and CUST_KEY = (select ODMT_CUST_KEY from ORDERMAST where ODMT_NO = @ODMT_NO)";
                    // Only a customer still at CUS_STAT_CD 0 gets status 1 and a since-date.
                    sql = string.Format(sql, DateTime.Now);

                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = orderNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);

                    sql = @"update cust set CUS_CLOSE_DT = '{0:yyyy-MM-dd HH:mm:ss}' where  CUST_KEY = (select ODMT_CUST_KEY from ORDERMAST where ODMT_NO = @ODMT_NO)";
                    // The close date is overwritten without any status condition.
                    sql = string.Format(sql, DateTime.Now);

                    prams = new SqlParameter[1];
                    prams[0] = new SqlParameter("@ODMT_NO", SqlDbType.NVarChar, 18);
                    prams[0].Value = orderNumber;
                    database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, prams);
                }
                tran.Commit();
                return true;
            }
            catch
            {
                // Rollback covers the audit update, the opinion row and any referral, phase or
                // customer change.
                tran.Rollback();
                return false;
            }finally
            {
                conn.Close();
            }
        }
        #endregion

        #region 添加整理阶段
        /// <summary>
        /// 获得是否存在没有完成的订单
        /// </summary>
        /// <param name="orderStatus">订单状态</param>
        /// <returns></returns>
        public bool GetNoCompleteOrder(int orderStatus)
        {
            // Returns true when ORDERMAST is empty or when every row has ODMT_Complete equal to
            // orderStatus. Example with orderStatus 1: complete values 1 and 1 give a count of 0
            // and true; values 1 and 0 give 1 and false.
            bool IsOk = false;
            string strSql = @" select count(*) from ordermast where ODMT_Complete != " + orderStatus + "";
            string strSql2 = @" select count(*) from ordermast ";
            // Both counts run as separate statements through the ExecuteScalar overload that takes
            // only SQL text, with no transaction.
            object objResult = database.ExecuteScalar(strSql);
            object objResult2 = database.ExecuteScalar(strSql2);
            // A null total count leaves the result false; so does a null first count when the
            // table has rows.
            if (objResult2 != null)
            {
                if (Convert.ToInt32(objResult2) == 0)
                {
                    IsOk = true;
                }
                else
                {
                    if (objResult != null)
                    {
                        if (Convert.ToInt32(objResult) > 0)
                        {
                            IsOk = false;
                        }
                        else
                        {
                            IsOk = true;
                        }
                    }
                }
            }
            return IsOk;
        }

        /// <summary>
        /// Adds one row to ORDER_CHECK_RECORD inside the caller's transaction. It returns true once
        /// the insert runs without an exception and false if it throws, without touching the
        /// transaction, so the caller decides whether to go on.
        /// </summary>
        public bool InsertOrderCheckOpinion(string orderNo,string text,string type,string empId,System.DateTime date,bool checkFg,SqlTransaction trans)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" insert into ORDER_CHECK_RECORD (ODCK_OD_NO,ODCK_TYPE,ODCK_DT,ODCK_EMP,ODCK_TEXT,ODCK_PASS_FG) ");
            sb.Append(" values (@ODCK_OD_NO,@ODCK_TYPE,@ODCK_DT,@ODCK_EMP,@ODCK_TEXT,@ODCK_PASS_FG) ");

            // The NVarChar parameters have no size, so each takes its size from its value. type
            // arrives as a string and is converted for the SmallInt column when the command runs,
            // which works for the 0 and 1 the sign-off methods pass.
            SqlParameter[] parms = new SqlParameter[] { 
                new SqlParameter("@ODCK_OD_NO",SqlDbType.NVarChar), 
                new SqlParameter("@ODCK_TYPE",SqlDbType.SmallInt),
                new SqlParameter("@ODCK_DT",SqlDbType.DateTime),
                new SqlParameter("@ODCK_EMP",SqlDbType.NVarChar),
                new SqlParameter("@ODCK_TEXT",SqlDbType.NVarChar),
                new SqlParameter("@ODCK_PASS_FG",SqlDbType.Bit)
            };
            parms[0].Value = orderNo;
            parms[1].Value = type;
            parms[2].Value = date;
            parms[3].Value = empId;
            parms[4].Value = text; 
            parms[5].Value = checkFg;
            try
            {
                int result = database.ExecuteNonqueryWithParam(CommandType.Text, sb.ToString(), trans, parms);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取最新的订单意见两笔
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable GetOrderOpinion(string orderNo,string type)
        {
            StringBuilder sb = new StringBuilder();
            // Returns at most the two newest records of the given type for the order, newest
            // first. The inner join drops any record whose ODCK_EMP matches no employee, so fewer
            // than two rows can come back even when more records exist.
            sb.Append(" select top 2 emp.EMP_NAME,chkR.ODCK_TEXT,chkR.ODCK_DT,chkR.ODCK_PASS_FG from dbo.ORDER_CHECK_RECORD chkR inner join employee emp ");
            sb.Append(" on chkR.ODCK_EMP = emp.EMP_EMP_NO where chkR.ODCK_OD_NO = @OrderNO and chkR.ODCK_TYPE =@Type order by ODCK_DT desc ");

            SqlParameter[] parms = new SqlParameter[]
                {
                    new SqlParameter("@OrderNO",SqlDbType.NVarChar),
                    new SqlParameter("@Type",SqlDbType.Int)
                };
            parms[0].Value = orderNo;
            // type is a string here as well and is converted for the Int parameter when the query
            // runs. It must match the values written as ODCK_TYPE, such as 0 from updateOrderCheck
            // and 1 from updateOrderAudi.
            parms[1].Value = type;

            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, sb.ToString(), ref dt, parms);
            return dt;
        }

        #endregion
    }
}
