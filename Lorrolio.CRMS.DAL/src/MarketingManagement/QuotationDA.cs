/*
 * Reads and writes quotation headers (QUOTMAST) and their line items (QUOTITEM) in SQL Server
 * through one shared SqlHelper, and also looks up products, customers and orders. Callers build
 * in-memory tables with GetQuotmastDataTable and GetQuotitemDataTable, fill them, and pass them to
 * Insert or Update. Those methods read the header from row 0 and walk every item row. The
 * multi-step writes open the helper's connection and run the header and the items in one
 * SqlTransaction. On any error they roll back and return false, and they always close the
 * connection. Items are never updated in place: saving a quote deletes its items and inserts them
 * again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.MarketingManagement;
using System.ComponentModel;
using Lorrolio.CRMS.Entities.CustomerData;
using System.Data.SqlClient;
namespace Lorrolio.CRMS.DAL.MarketingManagement
{
    /// <summary>
    /// DataObject(true) marks the class for design-time data source tools; every member is static
    /// and shares the single helper held in the field below.
    /// </summary>
    [DataObject(true)]
    public class QuotationDA
    {
        /// <summary>
        /// Insert, Update, UpdateQuot and DeleteQuotation each open database.Conn, begin a
        /// transaction on it and close it in finally; if the object Conn returns is already open,
        /// their Open call throws before their try block is reached.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 根据平台报价单号获取报价单明细信息
        /// </summary>
        /// <param name="quitNo"></param>
        /// <returns></returns>
        public static QuotitemData GetProductByID(string quitNo)
        {
            // The inner join keeps only items whose QUIT_PAYMODE has a PAYMODE code row, so an
            // item with an unknown or null pay mode is left out. The left join keeps items with no
            // PAYTERM match and gives them a null term description. The two Chinese aliases hold
            // the pay mode and pay term descriptions and match the extra columns that
            // GetQuotitemDataTable declares; rows come back in QUIT_SEQ order.
            string sql = @"SELECT b.CDE_CODE_DESCR 付款方式,
		                            c.CDE_CODE_DESCR 付款条件,
		                            a.* 
                            FROM Quotitem a
                                inner join CODE_DESCR b on a.QUIT_PAYMODE=b.CDE_CODE  --付款方式
                                left join CODE_DESCR c on a.QUIT_PAYTERM=c.CDE_CODE and c.CDE_INT_TYP_CD='PAYTERM' --付款条件
                            WHERE QUIT_NO=@QUIT_NO 
	                            and b.CDE_INT_TYP_CD='PAYMODE' order by quit_seq ";
            SqlParameter[] parameters = { new SqlParameter("@QUIT_NO", quitNo) };
            QuotitemData quotitem = new QuotitemData();
            DataTable quotitemTable = quotitem.QuotitemTable;
            // The method always returns the new QuotitemData, so callers cannot use null to detect
            // a quote number that matched nothing.
            database.LoadData(CommandType.Text, sql, quotitem, "QUOTITEM", parameters);
            return quotitem;
        }

        /// <summary>
        /// 根据主机报价号获取报价单主表信息
        /// </summary>
        /// <param name="QuotNo"></param>
        /// <returns></returns>
        public static QuotmastData GetQuotmastDataByQuotNo(string QuotNo)
        {
            // Header lookup by the exact quote number; like the item lookup, it always returns a
            // new QuotmastData, and Insert and Update later read such a header from
            // QuotmastTable.Rows[0].
            string sql = @"SELECT * FROM QUOTMAST WHERE QUOT_NO=@QUOT_NO";
            SqlParameter[] parameters = { new SqlParameter("@QUOT_NO", QuotNo) };
            QuotmastData quotmast = new QuotmastData();
            DataTable quotmastTable = quotmast.QuotmastTable;
            database.LoadData(CommandType.Text, sql, quotmast, "QUOTMAST", parameters);
            return quotmast;
        }

        /// <summary>
        /// 根据SerialNumber和ShortDesc在Product表查找产品记录
        /// </summary>
        /// <param name="prod_serial"></param>
        /// <param name="prod_short_desc"></param>
        /// <returns></returns>
        public static DataTable GetProductByIDFromProductTable(string prod_serial, string prod_short_desc)
        {
            // A product row is returned only when both the code and the short description match
            // exactly; the result is a fresh DataTable filled through the ref overload of
            // LoadData, with whatever columns PRODUCT has.
            string sql = @"SELECT * FROM PRODUCT WHERE PROD_PROD_CD=@PROD_PROD_CD AND PROD_SHORT_DESC=@PROD_SHORT_DESC";
            SqlParameter[] parameters = { new SqlParameter("@PROD_PROD_CD", prod_serial), new SqlParameter("@PROD_SHORT_DESC", prod_short_desc) };
            DataTable productTable = new DataTable();
            database.LoadData(CommandType.Text, sql, ref productTable, parameters);
            return productTable;
        }

        /// <summary>
        /// 根据prod_cd在Product表查找产品记录
        /// </summary>
        /// <param name="prod_cd"></param>
        /// <returns></returns>
        public static DataTable GetProductByIDFromProductTable(string prod_cd)
        {
            // Same lookup keyed on the product code alone, so it can return several rows where the
            // two-argument overload would narrow them by short description.
            string sql = @"SELECT * FROM PRODUCT WHERE PROD_PROD_CD=@PROD_PROD_CD";
            SqlParameter[] parameters = { new SqlParameter("@PROD_PROD_CD", prod_cd) };
            DataTable productTable = new DataTable();
            database.LoadData(CommandType.Text, sql, ref productTable, parameters);
            return productTable;
        }

        /// <summary>
        /// Looks up a customer by CUST_NUM and loads the rows through the first table of a new
        /// CustData, which is returned whether or not a customer matched.
        /// </summary>
        public static CustData GetCustData(string cust_num)
        {
            string sql = "select * from CUST WHERE CUST_NUM=@CUST_NUM";
            CustData cust = new CustData();
            SqlParameter[] parameters = { new SqlParameter("@CUST_NUM", cust_num) };
            DataTable customerTable = cust.Tables[0];
            database.LoadData(CommandType.Text, sql, ref customerTable, parameters);
            return cust;
        }

        /// <summary>
        /// Inserts one item from the entity's properties as a standalone statement with no
        /// transaction; any exception is caught and reported as false, so the caller learns only
        /// success or failure.
        /// </summary>
        public static bool Insert(QuotitemData quotitem)
        {
            string sql = @"INSERT INTO QUOTITEM(QUIT_NO,QUIT_SEQ,QUIT_SKNO,QUIT_SKNAME,QUIT_SPEC,QUIT_PRICE,QUIT_UNIT,
                            QUIT_QTY,QUIT_UNIT_FG,QUIT_DIS,QUIT_STOT,QUIT_REMARK,QUIT_PAYMODE,QUIT_PAYTERM,QUIT_WHSE,QUIT_DEFUALT)
                            VALUES (@QUIT_NO,@QUIT_SEQ,@QUIT_SKNO,@QUIT_SKNAME,@QUIT_SPEC,@QUIT_PRICE,@QUIT_UNIT,@QUIT_QTY,
                            @QUIT_UNIT_FG,@QUIT_DIS,@QUIT_STOT,@QUIT_REMARK,@QUIT_PAYMODE,@QUIT_PAYTERM,@QUIT_WHSE,@QUIT_DEFAULT);";
            SqlParameter[] parameters = { 
                                new SqlParameter("@QUIT_NO",quotitem.QuitNo),new SqlParameter("@QUIT_SEQ",quotitem.QuitSeq),
                                new SqlParameter("@QUIT_SKNO",quotitem.QuitSkno),new SqlParameter("@QUIT_SKNAME",quotitem.QuitSkname),
                                new SqlParameter("QUIT_SPEC",quotitem.QuitSpec),new SqlParameter("@QUIT_PRICE",quotitem.QuitPrice),
                                new SqlParameter("@QUIT_UNIT",quotitem.QuitUnit),new SqlParameter("@QUIT_QTY",quotitem.QuitQty),
                                new SqlParameter("@QUIT_UNIT_FG",quotitem.QuitUnitFg),new SqlParameter("@QUIT_DIS",quotitem.QuitDis),
                                new SqlParameter("@QUIT_STOT",quotitem.QuitStot),new SqlParameter("@QUIT_REMARK",quotitem.QuitRemark),
                                new SqlParameter("@QUIT_PAYMODE",quotitem.QuitPaymode),new SqlParameter("@QUIT_PAYTERM",quotitem.QuitPayterm),
                                new SqlParameter("@QUIT_WHSE",quotitem.QuitWhse),new SqlParameter("@QUIT_DEFAULT",quotitem.QuitDefualt)};

            try
            {
                database.ExecuteNonqueryWithParam(sql, parameters);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public static bool Delete(string quotNo)
        {
            return true;

        }

        public static bool Delete(QuotitemData quotitem)
        {
            return true;
        }

        public static bool DeleteQuotation(string quotNo)
        {
            string sql = @"DELETE QUOTITEM WHERE QUIT_NO IN (@QUOT_NO)
                           DELETE QUOTMAST WHERE QUOT_NO IN (@QUOT_NO)";
            SqlParameter[] parameters = { new SqlParameter("@QUOT_NO", quotNo) };
            SqlConnection conn = database.Conn as SqlConnection;
            // Open and BeginTransaction come before the try, so a failure in either propagates to
            // the caller instead of producing false.
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                database.ExecuteNonqueryWithParam(sql, parameters);
                // Returns true only after the commit; the finally block still closes the
                // connection on this path.
                trans.Commit();
                return true;
            }
            catch
            {
                // After the rollback, control leaves the catch and falls through to the return
                // false below.
                trans.Rollback();
            }
            finally
            {
                conn.Close();
            }
            return false;
        }

        /// <summary>
        /// 获取报价单明细表表结构
        /// </summary>
        /// <param name="addNullRow">是否带一行空白行</param>
        /// <returns></returns>
        public static DataTable GetQuotitemDataTable(bool addNullRow)
        {
            // Builds an empty item table whose column names and types are the ones GetParameters
            // reads, including the QUIT_DEFUALT spelling used by the QUOTITEM inserts, so rows
            // edited here can be saved without renaming.
            var dataTable = new DataTable("Quotitem");
            dataTable.Columns.Add("QUIT_NO", typeof(string));
            var column = dataTable.Columns.Add("QUIT_SEQ", typeof(int));
            // QUIT_SEQ fills itself: the first row added gets 1, the next 2, and so on, so rows
            // added to this table have sequence numbers without caller code.
            column.AutoIncrement = true;
            column.AutoIncrementSeed = 1;
            column.AutoIncrementStep = 1;
            dataTable.Columns.Add("QUIT_SKNO", typeof(string));
            dataTable.Columns.Add("QUIT_SKNAME", typeof(string));
            dataTable.Columns.Add("QUIT_SPEC", typeof(string));
            dataTable.Columns.Add("QUIT_PRICE", typeof(decimal));
            dataTable.Columns.Add("QUIT_UNIT", typeof(string));
            dataTable.Columns.Add("QUIT_QTY", typeof(double));
            dataTable.Columns.Add("QUIT_UNIT_FG", typeof(bool));
            dataTable.Columns.Add("QUIT_DIS", typeof(short));
            dataTable.Columns.Add("QUIT_STOT", typeof(decimal));
            dataTable.Columns.Add("QUIT_REMARK", typeof(string));
            dataTable.Columns.Add("QUIT_PAYMODE", typeof(short));
            dataTable.Columns.Add("QUIT_PAYTERM", typeof(short));
            dataTable.Columns.Add("QUIT_WHSE", typeof(string));
            dataTable.Columns.Add("QUIT_DEFUALT", typeof(string));
            // These two description columns receive the joined text from GetProductByID;
            // GetParameters never reads them, so they are not written back to QUOTITEM.
            dataTable.Columns.Add("付款方式", typeof(string));
            dataTable.Columns.Add("付款条件", typeof(string));
            // With addNullRow the table holds one row whose QUIT_SEQ is 1 and every other field
            // DBNull.
            if (addNullRow)
            {
                DataRow newRow = dataTable.NewRow();
                dataTable.Rows.Add(newRow);
            }
            return dataTable;
        }

        /// <summary>
        /// 获取报价单主表表结构
        /// </summary>
        /// <param name="addNullRow"></param>
        /// <returns></returns>
        public static DataTable GetQuotmastDataTable(bool addNullRow)
        {
            // Header table whose columns match the QUOTMAST names that Insert, Update and
            // UpdateQuot read from row 0.
            var dataTable = new DataTable("Quotmast");
            dataTable.Columns.Add("QUOT_NO", typeof(string));
            dataTable.Columns.Add("QUOT_CUST_KEY", typeof(int));
            dataTable.Columns.Add("QUOT_CUST_NAME", typeof(string));
            dataTable.Columns.Add("QUOT_ADDR", typeof(string));
            dataTable.Columns.Add("QUOT_STATE", typeof(string));
            dataTable.Columns.Add("QUOT_CITY", typeof(string));
            dataTable.Columns.Add("QUOT_ZIP", typeof(string));
            dataTable.Columns.Add("QUOT_PHONE", typeof(string));
            dataTable.Columns.Add("QUOT_CREATE_BY", typeof(string));
            dataTable.Columns.Add("QUOT_CREATE_DT", typeof(DateTime));
            dataTable.Columns.Add("QUOT_LST_MAINT_BY", typeof(string));
            dataTable.Columns.Add("QUOT_LST_MAINT_DT", typeof(DateTime));
            dataTable.Columns.Add("QUOT_TOTAL", typeof(decimal));
            dataTable.Columns.Add("QUOT_CHECKER", typeof(string));
            dataTable.Columns.Add("QUOT_CHECKED", typeof(short));
            dataTable.Columns.Add("QUOT_AUDI", typeof(string));
            dataTable.Columns.Add("QUOT_DSCN_RATE", typeof(short));
            dataTable.Columns.Add("QUOT_SALES_TAX_AMT", typeof(decimal));
            dataTable.Columns.Add("QUOT_COST_AMT", typeof(decimal));
            dataTable.Columns.Add("QUOT_CHECK_MEMO", typeof(string));
            dataTable.Columns.Add("QUOT_AUDI_MEMO", typeof(string));
            dataTable.Columns.Add("QUOT_REMARK", typeof(string));
            dataTable.Columns.Add("QUOT_DEFAULT", typeof(string));
            // The save methods read only Rows[0] of a header table, so the table needs at least
            // one row; addNullRow supplies one with every field DBNull.
            if (addNullRow)
            {
                DataRow newRow = dataTable.NewRow();
                dataTable.Rows.Add(newRow);
            }
            return dataTable;
        }
        /// <summary>
        /// Saves a new quote in one transaction. A single batch settles the quote number, inserts
        /// the header and selects that number back. Each item row is then stamped with the number
        /// and inserted. If any statement fails, everything is rolled back and false is returned,
        /// but the item rows already stamped keep their new QUIT_NO in the caller's table.
        /// </summary>
        public static bool Insert(QuotmastData quotmast, QuotitemData quotitem)
        {
            SqlParameter[] parameters = null;
            SqlParameter[] parameters1 = null;
            string setGivenQuotNo = string.Empty;
            // When the caller already has a number in QuotNo, an extra SET placed after the
            // generated number overwrites it with @QUOT_NO_VALUE, so generation still runs but its
            // result is replaced; otherwise @QUOT_NO_VALUE is sent as an empty string and the
            // batch never reads it.
            if (!string.IsNullOrEmpty(quotmast.QuotNo))
            {
                setGivenQuotNo = " SET @QUOT_NO=@QUOT_NO_VALUE ";
            }
            string sql = null;
            // An empty QUOTMAST yields today's yyyyMMdd followed by 0001. Otherwise the first
            // eight characters of the largest QUOT_NO are compared with what dbo.GetBillOfDocument
            // returns for the current time: equal gives the next serial, different gives 0001. For
            // a largest number D0041, '1'+'0041' is '10041', adding 1 converts it to 10042, and
            // SUBSTRING from position 2 for 4 gives '0042'; the leading 1 preserves the zeros.
            // From 9999 the sum is 20000 and the serial becomes '0000'.
            sql = @"DECLARE @QUOT_NO nvarchar(50)
                            SELECT @QUOT_NO=MAX(QUOT_NO) FROM QUOTMAST
                            IF (@QUOT_NO IS NULL)
                            BEGIN
                                SET @QUOT_NO='" + DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + @"0001'
                            END ELSE 
                            BEGIN
	                            DECLARE @QUOT_NO_DATE varchar(8)
	                            DECLARE @QUOT_NO_SEARIA varchar(5)
	                            SET @QUOT_NO_DATE= dbo.GetBillOfDocument('" + DateTime.Now.ToString() + @"')
                                IF (SUBSTRING(@QUOT_NO,1,8)=@QUOT_NO_DATE)
                                    BEGIN
                                        SET @QUOT_NO_SEARIA=('1'+SUBSTRING(@QUOT_NO,9,4))+1
                                        SET @QUOT_NO_SEARIA=SUBSTRING(@QUOT_NO_SEARIA,2,4)
                                    END ELSE BEGIN
                                        SET @QUOT_NO_SEARIA='0001'
                                    END
                                SET @QUOT_NO=@QUOT_NO_DATE+CAST(@QUOT_NO_SEARIA AS VARCHAR(4))
                            END " + setGivenQuotNo +
                            @"INSERT INTO QUOTMAST(QUOT_NO,QUOT_CUST_KEY,QUOT_CUST_NAME,QUOT_ADDR,QUOT_STATE,QUOT_CITY,QUOT_ZIP,
                                QUOT_PHONE,QUOT_CREATE_BY,QUOT_CREATE_DT,QUOT_LST_MAINT_BY,QUOT_LST_MAINT_DT,
                                QUOT_TOTAL,QUOT_CHECKER,QUOT_CHECKED,QUOT_AUDI,QUOT_DSCN_RATE,QUOT_SALES_TAX_AMT,
                                QUOT_COST_AMT,QUOT_CHECK_MEMO,QUOT_AUDI_MEMO,QUOT_REMARK,QUOT_DEFAULT)
                           VALUES(@QUOT_NO,@QUOT_CUST_KEY,@QUOT_CUST_NAME,@QUOT_ADDR,@QUOT_STATE,@QUOT_CITY,@QUOT_ZIP,
                                @QUOT_PHONE,@QUOT_CREATE_BY,@QUOT_CREATE_DT,@QUOT_LST_MAINT_BY,@QUOT_LST_MAINT_DT,
                                cast(@QUOT_TOTAL as money),@QUOT_CHECKER,@QUOT_CHECKED,@QUOT_AUDI,@QUOT_DSCN_RATE,
                                cast(@QUOT_SALES_TAX_AMT as money),cast(@QUOT_COST_AMT as money),
                                @QUOT_CHECK_MEMO,@QUOT_AUDI_MEMO,@QUOT_REMARK,@QUOT_DEFAULT)
                           select @QUOT_NO";
            // Item insert run once per row; isnull turns a DBNull QUIT_UNIT_FG into 0, while every
            // other DBNull goes into its column as null.
            string sql1 = @"INSERT INTO QUOTITEM(QUIT_NO,QUIT_SEQ,QUIT_SKNO,QUIT_SKNAME,QUIT_SPEC,QUIT_PRICE,QUIT_UNIT,
                        QUIT_QTY,QUIT_UNIT_FG,QUIT_DIS,QUIT_STOT,QUIT_REMARK,QUIT_PAYMODE,QUIT_PAYTERM,QUIT_WHSE,QUIT_DEFUALT)
                    VALUES (@QUIT_NO,@QUIT_SEQ,@QUIT_SKNO,@QUIT_SKNAME,@QUIT_SPEC,@QUIT_PRICE,@QUIT_UNIT,@QUIT_QTY,
                        isnull(@QUIT_UNIT_FG,0),@QUIT_DIS,@QUIT_STOT,@QUIT_REMARK,@QUIT_PAYMODE,@QUIT_PAYTERM,@QUIT_WHSE,@QUIT_DEFUALT)";
            SqlParameter parameter = new SqlParameter();
            parameter.ParameterName = "@QUOT_NO";
            parameter.Direction = ParameterDirection.ReturnValue;
            // Every header value comes from row 0 of QuotmastTable, so an empty header table
            // throws here, before the connection is opened, rather than returning false. QUOT_NO
            // is not read from the row; the number comes from the batch.
            SqlParameter[] parameters2 = { 
                            new SqlParameter("@QUOT_CUST_KEY",quotmast.QuotmastTable.Rows[0]["QUOT_CUST_KEY"]),
                            new SqlParameter("@QUOT_CUST_NAME",quotmast.QuotmastTable.Rows[0]["QUOT_CUST_NAME"]),
                            new SqlParameter("@QUOT_ADDR",quotmast.QuotmastTable.Rows[0]["QUOT_ADDR"]),
                            new SqlParameter("QUOT_STATE",quotmast.QuotmastTable.Rows[0]["QUOT_STATE"]),
                            new SqlParameter("@QUOT_CITY",quotmast.QuotmastTable.Rows[0]["QUOT_CITY"]),
                            new SqlParameter("@QUOT_ZIP",quotmast.QuotmastTable.Rows[0]["QUOT_ZIP"]),
                            new SqlParameter("@QUOT_PHONE",quotmast.QuotmastTable.Rows[0]["QUOT_PHONE"]),
                            new SqlParameter("@QUOT_CREATE_BY",quotmast.QuotmastTable.Rows[0]["QUOT_CREATE_BY"]),
                            new SqlParameter("@QUOT_CREATE_DT",quotmast.QuotmastTable.Rows[0]["QUOT_CREATE_DT"]),
                            new SqlParameter("@QUOT_LST_MAINT_BY",quotmast.QuotmastTable.Rows[0]["QUOT_LST_MAINT_BY"]),
                            new SqlParameter("@QUOT_LST_MAINT_DT",quotmast.QuotmastTable.Rows[0]["QUOT_LST_MAINT_DT"]),
                            new SqlParameter("@QUOT_TOTAL",quotmast.QuotmastTable.Rows[0]["QUOT_TOTAL"]),
                            new SqlParameter("@QUOT_CHECKER",quotmast.QuotmastTable.Rows[0]["QUOT_CHECKER"]),
                            new SqlParameter("@QUOT_CHECKED",quotmast.QuotmastTable.Rows[0]["QUOT_CHECKED"]),
                            new SqlParameter("@QUOT_AUDI",quotmast.QuotmastTable.Rows[0]["QUOT_AUDI"]),
                            new SqlParameter("@QUOT_DSCN_RATE",quotmast.QuotmastTable.Rows[0]["QUOT_DSCN_RATE"]),
                            new SqlParameter("@QUOT_SALES_TAX_AMT",quotmast.QuotmastTable.Rows[0]["QUOT_SALES_TAX_AMT"]),
                            new SqlParameter("@QUOT_COST_AMT",quotmast.QuotmastTable.Rows[0]["QUOT_COST_AMT"]),
                            new SqlParameter("@QUOT_CHECK_MEMO",quotmast.QuotmastTable.Rows[0]["QUOT_CHECK_MEMO"]),
                            new SqlParameter("@QUOT_AUDI_MEMO",quotmast.QuotmastTable.Rows[0]["QUOT_AUDI_MEMO"]),
                            new SqlParameter("@QUOT_REMARK",quotmast.QuotmastTable.Rows[0]["QUOT_REMARK"]),
                            new SqlParameter("@QUOT_DEFAULT",quotmast.QuotmastTable.Rows[0]["QUOT_DEFAULT"]),
                            new SqlParameter("@QUOT_NO_VALUE",quotmast.QuotNo ?? string.Empty),
                        parameter};
            parameters = parameters2;
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                // ExecuteScalar yields the first column of the first row, which is the number
                // selected at the end of the header batch; it is written into every item's QUIT_NO
                // so the items point at the header just inserted.
                object quotNo;
                //主表中
                quotNo = database.ExecuteScalar(CommandType.Text, sql, trans, parameters);
                // A null quotitem saves a header with no items.
                if (quotitem != null)
                {
                    // The count is taken from Tables[0] while rows are read and written through
                    // QuotitemTable, so both must refer to the same table.
                    for (int i = 0; i < quotitem.Tables[0].Rows.Count; i++)
                    {
                        quotitem.QuotitemTable.Rows[i]["QUIT_NO"] = quotNo.ToString();
                        parameters1 = GetParameters(quotitem, i);
                        // Every item insert runs inside trans, so a failing item also undoes the
                        // header.
                        database.ExecuteNonqueryWithParam(CommandType.Text, sql1, trans, parameters1);
                    }
                }
                // The finally block closes the connection after both the commit and the rollback
                // path.
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                return false;
            }
            finally
            {
                conn.Close();
            }
            return true;
        }

        /// <summary>
        /// Turns one item row into the 16 parameters of the QUOTITEM insert statements, reading by
        /// column name, with DBNull cells sent as null. It is called after QUIT_NO has been stamped
        /// on the row, so it picks up the header's number.
        /// </summary>
        private static SqlParameter[] GetParameters(QuotitemData quotitem, int index)
        {
            SqlParameter[] parameters = { 
                                new SqlParameter("@QUIT_NO",quotitem.QuotitemTable.Rows[index]["QUIT_NO"]),
                                new SqlParameter("@QUIT_SEQ",quotitem.QuotitemTable.Rows[index]["QUIT_SEQ"]),
                                new SqlParameter("@QUIT_SKNO",quotitem.QuotitemTable.Rows[index]["QUIT_SKNO"]),
                                new SqlParameter("@QUIT_SKNAME",quotitem.QuotitemTable.Rows[index]["QUIT_SKNAME"]),
                                new SqlParameter("QUIT_SPEC",quotitem.QuotitemTable.Rows[index]["QUIT_SPEC"]),
                                new SqlParameter("@QUIT_PRICE",quotitem.QuotitemTable.Rows[index]["QUIT_PRICE"]),
                                new SqlParameter("@QUIT_UNIT",quotitem.QuotitemTable.Rows[index]["QUIT_UNIT"]),
                                new SqlParameter("@QUIT_QTY",quotitem.QuotitemTable.Rows[index]["QUIT_QTY"]),
                                new SqlParameter("@QUIT_UNIT_FG",quotitem.QuotitemTable.Rows[index]["QUIT_UNIT_FG"]),
                                new SqlParameter("@QUIT_DIS",quotitem.QuotitemTable.Rows[index]["QUIT_DIS"]),
                                new SqlParameter("@QUIT_STOT",quotitem.QuotitemTable.Rows[index]["QUIT_STOT"]),
                                new SqlParameter("@QUIT_REMARK",quotitem.QuotitemTable.Rows[index]["QUIT_REMARK"]),
                                new SqlParameter("@QUIT_PAYMODE",quotitem.QuotitemTable.Rows[index]["QUIT_PAYMODE"]),
                                new SqlParameter("@QUIT_PAYTERM",quotitem.QuotitemTable.Rows[index]["QUIT_PAYTERM"]),
                                new SqlParameter("@QUIT_WHSE",quotitem.QuotitemTable.Rows[index]["QUIT_WHSE"]),
                                new SqlParameter("@QUIT_DEFUALT",quotitem.QuotitemTable.Rows[index]["QUIT_DEFUALT"])
                                };
            return parameters;
        }
        /// <summary>
        /// Runs a quote search built by the caller. sql is only the condition; it is appended after
        /// SELECT * FROM QUOTMAST WHERE, so it must be a complete condition that an appended AND
        /// clause can follow. For a user that Authorization.ValidateSales accepts, results are
        /// narrowed to quotes whose customer's cus_emp_id equals that user's user_emp_key.
        /// </summary>
        public static DataTable GetSearcheResult(string sql, SqlParameter[] parameters, string userID)
        {
            DataTable result = new DataTable();
            try
            {
                if (Authorization.ValidateSales(userID))
                {
                    sql += " and quot_cust_key in (select cust_key from cust where cus_emp_id=(select user_emp_key from users where [user_id]=@SALES_USER_ID))";
                    // The caller's array is copied into a new list before @SALES_USER_ID is added,
                    // so the array passed in stays unchanged; a null array is also accepted.
                    List<SqlParameter> parameterList = new List<SqlParameter>();
                    if (parameters != null) parameterList.AddRange(parameters);
                    parameterList.Add(new SqlParameter("@SALES_USER_ID", userID ?? string.Empty));
                    parameters = parameterList.ToArray();
                }

                database.LoadData(CommandType.Text, "SELECT * FROM QUOTMAST WHERE " + sql, ref result, parameters);
                // After the load, the same statement and parameters are handed to a Service
                // created for Function.QuotSearch through SetReportSQL.
                Service serv = new Service(userID, Function.QuotSearch);
                serv.SetReportSQL(Lorrolio.CRMS.Common.SQLType.Select_Text, "SELECT * FROM QUOTMAST WHERE " + sql, parameters);
            }
            catch
            {
            }
            // Any exception inside the try is caught and ignored, so the caller gets the table as
            // it stood, empty if the load did not finish, and a failure looks the same as no
            // matches.
            return result;

        }
        /// <summary>
        /// Rewrites a saved quote in one transaction. The header is updated by QUOT_NO, every
        /// existing item for that number is deleted, and the given rows are inserted again under
        /// the header's number. Row 0's number is both the key and the new value, so this cannot
        /// renumber a quote. The create fields are overwritten with whatever row 0 holds.
        /// </summary>
        public static bool Update(QuotmastData quotmast, QuotitemData quotitem)
        {
            SqlParameter[] parameters = null;

            SqlParameter[] parameters1 = null;
            string sql = null;
            sql = @"UPDATE QUOTMAST SET QUOT_NO=@QUOT_NO,QUOT_CUST_KEY=@QUOT_CUST_KEY,QUOT_CUST_NAME=@QUOT_CUST_NAME,
                        QUOT_ADDR=@QUOT_ADDR,QUOT_STATE=@QUOT_STATE,QUOT_CITY=@QUOT_CITY,QUOT_ZIP=@QUOT_ZIP,
                        QUOT_PHONE=@QUOT_PHONE,QUOT_CREATE_BY=@QUOT_CREATE_BY,QUOT_CREATE_DT=@QUOT_CREATE_DT,
                        QUOT_LST_MAINT_BY=@QUOT_LST_MAINT_BY,QUOT_LST_MAINT_DT=@QUOT_LST_MAINT_DT,
                        QUOT_TOTAL=cast(@QUOT_TOTAL as money),QUOT_CHECKER=@QUOT_CHECKER,QUOT_CHECKED=@QUOT_CHECKED,
                        QUOT_AUDI=@QUOT_AUDI,QUOT_DSCN_RATE=@QUOT_DSCN_RATE,
                        QUOT_SALES_TAX_AMT=cast(@QUOT_SALES_TAX_AMT as money),QUOT_COST_AMT=cast(@QUOT_COST_AMT as money),
                        QUOT_CHECK_MEMO=@QUOT_CHECK_MEMO,QUOT_AUDI_MEMO=@QUOT_AUDI_MEMO,QUOT_REMARK=@QUOT_REMARK,
                        QUOT_DEFAULT=@QUOT_DEFAULT
                    WHERE QUOT_NO=@QUOT_NO";
            SqlParameter[] parameters2 = { 
                                new SqlParameter("@QUOT_CUST_KEY",quotmast.QuotmastTable.Rows[0]["QUOT_CUST_KEY"]),
                                new SqlParameter("@QUOT_CUST_NAME",quotmast.QuotmastTable.Rows[0]["QUOT_CUST_NAME"]),
                                new SqlParameter("@QUOT_ADDR",quotmast.QuotmastTable.Rows[0]["QUOT_ADDR"]),
                                new SqlParameter("QUOT_STATE",quotmast.QuotmastTable.Rows[0]["QUOT_STATE"]),
                                new SqlParameter("@QUOT_CITY",quotmast.QuotmastTable.Rows[0]["QUOT_CITY"]),
                                new SqlParameter("@QUOT_ZIP",quotmast.QuotmastTable.Rows[0]["QUOT_ZIP"]),
                                new SqlParameter("@QUOT_PHONE",quotmast.QuotmastTable.Rows[0]["QUOT_PHONE"]),
                                new SqlParameter("@QUOT_CREATE_BY",quotmast.QuotmastTable.Rows[0]["QUOT_CREATE_BY"]),
                                new SqlParameter("@QUOT_CREATE_DT",quotmast.QuotmastTable.Rows[0]["QUOT_CREATE_DT"]),
                                new SqlParameter("@QUOT_LST_MAINT_BY",quotmast.QuotmastTable.Rows[0]["QUOT_LST_MAINT_BY"]),
                                new SqlParameter("@QUOT_LST_MAINT_DT",quotmast.QuotmastTable.Rows[0]["QUOT_LST_MAINT_DT"]),
                                new SqlParameter("@QUOT_TOTAL",quotmast.QuotmastTable.Rows[0]["QUOT_TOTAL"]),
                                new SqlParameter("@QUOT_CHECKER",quotmast.QuotmastTable.Rows[0]["QUOT_CHECKER"]),
                                new SqlParameter("@QUOT_CHECKED",quotmast.QuotmastTable.Rows[0]["QUOT_CHECKED"]),
                                new SqlParameter("@QUOT_AUDI",quotmast.QuotmastTable.Rows[0]["QUOT_AUDI"]),
                                new SqlParameter("@QUOT_DSCN_RATE",quotmast.QuotmastTable.Rows[0]["QUOT_DSCN_RATE"]),
                                new SqlParameter("@QUOT_SALES_TAX_AMT",quotmast.QuotmastTable.Rows[0]["QUOT_SALES_TAX_AMT"]),
                                new SqlParameter("@QUOT_COST_AMT",quotmast.QuotmastTable.Rows[0]["QUOT_COST_AMT"]),
                                new SqlParameter("@QUOT_CHECK_MEMO",quotmast.QuotmastTable.Rows[0]["QUOT_CHECK_MEMO"]),
                                new SqlParameter("@QUOT_AUDI_MEMO",quotmast.QuotmastTable.Rows[0]["QUOT_AUDI_MEMO"]),
                                new SqlParameter("@QUOT_REMARK",quotmast.QuotmastTable.Rows[0]["QUOT_REMARK"]),
                                new SqlParameter("@QUOT_DEFAULT",quotmast.QuotmastTable.Rows[0]["QUOT_DEFAULT"]),
                                new SqlParameter("@QUOT_NO",quotmast.QuotmastTable.Rows[0]["QUOT_NO"])
                            };
            parameters = parameters2;
            // IN with one parameter matches the single number exactly, as in DeleteQuotation.
            string sql1 = @"DELETE QUOTITEM WHERE QUIT_NO IN (@QUIT_NO)";
            string sql2 = @"INSERT INTO QUOTITEM(QUIT_NO,QUIT_SEQ,QUIT_SKNO,QUIT_SKNAME,QUIT_SPEC,QUIT_PRICE,QUIT_UNIT,
                                QUIT_QTY,QUIT_UNIT_FG,QUIT_DIS,QUIT_STOT,QUIT_REMARK,QUIT_PAYMODE,QUIT_PAYTERM,QUIT_WHSE,QUIT_DEFUALT)
                            VALUES (@QUIT_NO,@QUIT_SEQ,@QUIT_SKNO,@QUIT_SKNAME,@QUIT_SPEC,@QUIT_PRICE,@QUIT_UNIT,@QUIT_QTY,
                                isnull(@QUIT_UNIT_FG,0),@QUIT_DIS,@QUIT_STOT,@QUIT_REMARK,@QUIT_PAYMODE,@QUIT_PAYTERM,@QUIT_WHSE,@QUIT_DEFUALT)";
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                // The order is header update, then delete, then inserts, all on trans, so the old
                // items are never left deleted if a later insert fails.
                database.ExecuteNonquery(CommandType.Text, sql, trans, parameters);
                //删除报价单明细
                database.ExecuteNonquery(CommandType.Text, sql1, trans, new SqlParameter[] { new SqlParameter("@QUIT_NO", quotmast.QuotmastTable.Rows[0]["QUOT_NO"]) });

                // With quotitem null, the quote ends up with no items, because the delete above
                // has already run.
                if (quotitem != null)
                {
                    //插入报价单明细
                    for (int i = 0; i < quotitem.Tables[0].Rows.Count; i++)
                    {
                        // Each item takes the header's number, so rows loaded under another number
                        // are saved under this quote.
                        quotitem.QuotitemTable.Rows[i]["QUIT_NO"] = quotmast.QuotmastTable.Rows[0]["QUOT_NO"];
                        parameters1 = GetParameters(quotitem, i);
                        database.ExecuteNonqueryWithParam(CommandType.Text, sql2, trans, parameters1);
                    }
                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                return false;
            }
            finally
            {
                conn.Close();
            }
            return true;

        }

        /// <summary>
        /// Same update, delete and reinsert flow as Update, but the statement leaves QUOT_CREATE_BY
        /// and QUOT_CREATE_DT untouched and sets the maintenance fields instead.
        /// </summary>
        public static bool UpdateQuot(QuotmastData quotmast, QuotitemData quotitem)
        {
            SqlParameter[] parameters = null;

            SqlParameter[] parameters1 = null;
            SqlParameter[] parameters2 = null;
            string sql = null;
            sql = @"UPDATE QUOTMAST SET QUOT_NO=@QUOT_NO,QUOT_CUST_KEY=@QUOT_CUST_KEY,QUOT_CUST_NAME=@QUOT_CUST_NAME,
                        QUOT_ADDR=@QUOT_ADDR,QUOT_STATE=@QUOT_STATE,QUOT_CITY=@QUOT_CITY,QUOT_ZIP=@QUOT_ZIP,
                        QUOT_PHONE=@QUOT_PHONE,QUOT_LST_MAINT_BY=@QUOT_LST_MAINT_BY,QUOT_LST_MAINT_DT=@QUOT_LST_MAINT_DT,
                        QUOT_TOTAL=cast(@QUOT_TOTAL as money),QUOT_CHECKER=@QUOT_CHECKER,QUOT_CHECKED=@QUOT_CHECKED,
                        QUOT_AUDI=@QUOT_AUDI,QUOT_DSCN_RATE=@QUOT_DSCN_RATE,
                        QUOT_SALES_TAX_AMT=cast(@QUOT_SALES_TAX_AMT as money),QUOT_COST_AMT=cast(@QUOT_COST_AMT as money),
                        QUOT_CHECK_MEMO=@QUOT_CHECK_MEMO,QUOT_AUDI_MEMO=@QUOT_AUDI_MEMO,QUOT_REMARK=@QUOT_REMARK,
                        QUOT_DEFAULT=@QUOT_DEFAULT
                    WHERE QUOT_NO=@QUOT_NO";
            // QUOT_LST_MAINT_BY is taken from the row's create-by column (the DataRow lookup finds
            // QUOT_CREATE_BY regardless of case). QUOT_LST_MAINT_DT is the application's current
            // local time, not a value from the row.
            SqlParameter[] parameters3 = { 
                                new SqlParameter("@QUOT_CUST_KEY",quotmast.QuotmastTable.Rows[0]["QUOT_CUST_KEY"]),
                                new SqlParameter("@QUOT_CUST_NAME",quotmast.QuotmastTable.Rows[0]["QUOT_CUST_NAME"]),
                                new SqlParameter("@QUOT_ADDR",quotmast.QuotmastTable.Rows[0]["QUOT_ADDR"]),
                                new SqlParameter("QUOT_STATE",quotmast.QuotmastTable.Rows[0]["QUOT_STATE"]),
                                new SqlParameter("@QUOT_CITY",quotmast.QuotmastTable.Rows[0]["QUOT_CITY"]),
                                new SqlParameter("@QUOT_ZIP",quotmast.QuotmastTable.Rows[0]["QUOT_ZIP"]),
                                new SqlParameter("@QUOT_PHONE",quotmast.QuotmastTable.Rows[0]["QUOT_PHONE"]),
                                new SqlParameter("@QUOT_LST_MAINT_BY",quotmast.QuotmastTable.Rows[0]["QUOT_Create_BY"]),
                                new SqlParameter("@QUOT_LST_MAINT_DT",DateTime.Now),
                                new SqlParameter("@QUOT_TOTAL",quotmast.QuotmastTable.Rows[0]["QUOT_TOTAL"]),
                                new SqlParameter("@QUOT_CHECKER",quotmast.QuotmastTable.Rows[0]["QUOT_CHECKER"]),
                                new SqlParameter("@QUOT_CHECKED",quotmast.QuotmastTable.Rows[0]["QUOT_CHECKED"]),
                                new SqlParameter("@QUOT_AUDI",quotmast.QuotmastTable.Rows[0]["QUOT_AUDI"]),
                                new SqlParameter("@QUOT_DSCN_RATE",quotmast.QuotmastTable.Rows[0]["QUOT_DSCN_RATE"]),
                                new SqlParameter("@QUOT_SALES_TAX_AMT",quotmast.QuotmastTable.Rows[0]["QUOT_SALES_TAX_AMT"]),
                                new SqlParameter("@QUOT_COST_AMT",quotmast.QuotmastTable.Rows[0]["QUOT_COST_AMT"]),
                                new SqlParameter("@QUOT_CHECK_MEMO",quotmast.QuotmastTable.Rows[0]["QUOT_CHECK_MEMO"]),
                                new SqlParameter("@QUOT_AUDI_MEMO",quotmast.QuotmastTable.Rows[0]["QUOT_AUDI_MEMO"]),
                                new SqlParameter("@QUOT_REMARK",quotmast.QuotmastTable.Rows[0]["QUOT_REMARK"]),
                                new SqlParameter("@QUOT_DEFAULT",quotmast.QuotmastTable.Rows[0]["QUOT_DEFAULT"]),
                                new SqlParameter("@QUOT_NO",quotmast.QuotmastTable.Rows[0]["QUOT_NO"])
                            };
            parameters = parameters3;

            // Key for deleting the old items, the header's own number.
            SqlParameter[] parameters5 = { 
                                new SqlParameter("@QUIT_NO",quotmast.QuotmastTable.Rows[0]["QUOT_NO"])
                                };
            parameters2 = parameters5;
            string sql1 = @"DELETE QUOTITEM WHERE QUIT_NO IN (@QUIT_NO)";
            string sql2 = @"INSERT INTO QUOTITEM(QUIT_NO,QUIT_SEQ,QUIT_SKNO,QUIT_SKNAME,QUIT_SPEC,QUIT_PRICE,QUIT_UNIT,
                                QUIT_QTY,QUIT_UNIT_FG,QUIT_DIS,QUIT_STOT,QUIT_REMARK,QUIT_PAYMODE,QUIT_PAYTERM,QUIT_WHSE,QUIT_DEFUALT)
                            VALUES (@QUIT_NO,@QUIT_SEQ,@QUIT_SKNO,@QUIT_SKNAME,@QUIT_SPEC,@QUIT_PRICE,@QUIT_UNIT,@QUIT_QTY,
                                isnull(@QUIT_UNIT_FG,0),@QUIT_DIS,@QUIT_STOT,@QUIT_REMARK,@QUIT_PAYMODE,@QUIT_PAYTERM,@QUIT_WHSE,@QUIT_DEFUALT)";
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                //主表中
                object temp;
                // The header update runs through ExecuteScalar on trans, followed by deletion of
                // every existing item for the number.
                temp = database.ExecuteScalar(CommandType.Text, sql, trans, parameters);
                database.ExecuteNonquery(CommandType.Text, sql1, trans, parameters2);

                // A null quotitem leaves the quote with no items after the delete.
                if (quotitem != null)
                {
                    //插入报价单明细
                    for (int i = 0; i < quotitem.Tables[0].Rows.Count; i++)
                    {
                        quotitem.QuotitemTable.Rows[i]["QUIT_NO"] = quotmast.QuotmastTable.Rows[0]["QUOT_NO"];
                        parameters1 = GetParameters(quotitem, i);
                        database.ExecuteNonqueryWithParam(CommandType.Text, sql2, trans, parameters1);
                    }
                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                return false;
            }
            finally
            {
                conn.Close();
            }
            return true;

        }

        /// <summary>
        /// Reports whether any ORDERMAST row refers to this quote number through ODMT_QUOT_NO; a
        /// null number is searched as an empty string, and any count above zero gives true.
        /// </summary>
        public static bool CheckQuotation(string quotNo)
        {
            //检查订单有没有这个报价号
            string sql = "select odmt_no from ordermast where odmt_quot_no=@ODMT_QUOT_NO";
            SqlParameter[] parameters = { new SqlParameter("@ODMT_QUOT_NO", quotNo ?? string.Empty) };
            DataTable result = new DataTable();
            database.LoadData(CommandType.Text, sql, ref result, parameters);
            if (result.Rows.Count == 0) return false;
            return true;
        }
    }
}
