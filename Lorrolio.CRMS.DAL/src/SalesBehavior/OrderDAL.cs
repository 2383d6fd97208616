/*
 * Reads and writes sales orders, their product lines, serial-number changes and check history, and
 * builds the sales and collection reports. Single-order operations bind values as parameters. List
 * and report methods append caller-built strWhere and strSort fragments to fixed SQL, so each
 * fragment must begin with the connective its base query expects (" where ", " and " or " AND ").
 * Paged lists pass the finished query and sort to the Pagination stored procedure through Page.
 * Add and Update share OrderParams. Rows from GetListProduct start at LOAD_STATUS 0, which
 * SaveProduct treats as an update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 SALES_ORDER (销售订单)
    /// </summary>
    public class OrderDAL
    {
        /// <summary>
        /// One SqlHelper from GetInstance, held in a static field and shared by all instances.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按订单号取订单，没有时返回null
        /// </summary>
        public orderData GetOrderModel(string orderNo)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM SALES_ORDER WHERE SO_ORDER_NO = @SO_ORDER_NO",
                ref dt, Param("@SO_ORDER_NO", orderNo));
            // Returns null when no order has that number; otherwise the first row is mapped.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            orderData model = new orderData();
            model.SO_ORDER_NO = Method.FixToString(row["SO_ORDER_NO"]);
            model.SO_ORDER_DT = Method.FixToDateTime(row["SO_ORDER_DT"]);
            model.SO_CUST_KEY = Method.FixToString(row["SO_CUST_KEY"]);
            model.SO_CUST_NAME = Method.FixToString(row["SO_CUST_NAME"]);
            model.SO_SALES_NAME = Method.FixToString(row["SO_SALES_NAME"]);
            model.SO_ORDER_STATUS = Method.FixToInt(row["SO_ORDER_STATUS"]);
            model.SO_AUDIT_STATUS = Method.FixToInt(row["SO_AUDIT_STATUS"]);
            model.SO_SALES_NO = Method.FixToString(row["SO_SALES_NO"]);
            model.SO_EMP_NO = Method.FixToString(row["SO_EMP_NO"]);
            model.SO_CCM_NAME = Method.FixToString(row["SO_CCM_NAME"]);
            model.SO_ADDR = Method.FixToString(row["SO_ADDR"]);
            model.SO_EMAIL = Method.FixToString(row["SO_EMAIL"]);
            model.SO_REF_NO = Method.FixToString(row["SO_REF_NO"]);
            model.SO_QUOT_NO = Method.FixToString(row["SO_QUOT_NO"]);
            model.SO_PAY_METHOD = Method.FixToInt(row["SO_PAY_METHOD"]);
            model.SO_PAY_TERM = Method.FixToInt(row["SO_PAY_TERM"]);
            model.SO_SHIP_DT = Method.FixToDateTime(row["SO_SHIP_DT"]);
            model.SO_SHIP_METHOD = Method.FixToInt(row["SO_SHIP_METHOD"]);
            // Invoice type, freight and commission stay nullable: a DBNull becomes null here
            // instead of going through Method's FixTo helpers.
            model.SO_Invoice_Type = row["SO_INVOICE_TYPE"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["SO_INVOICE_TYPE"]);
            model.SO_TOTAL = Method.FixToDec(row["SO_TOTAL"]);
            model.SO_FREIGHT = row["SO_FREIGHT"] == DBNull.Value ? (decimal?)null : Convert.ToDecimal(row["SO_FREIGHT"]);
            model.SO_COMMISSION = row["SO_COMMISSION"] == DBNull.Value ? (decimal?)null : Convert.ToDecimal(row["SO_COMMISSION"]);
            model.SO_RECEIVABLE = Method.FixToDec(row["SO_RECEIVABLE"]);
            model.SO_EFFECTDT = Method.FixToDateTime(row["SO_EFFECTDT"]);
            model.SO_REMARK = Method.FixToString(row["SO_REMARK"]);
            model.SO_CREATE_BY = Method.FixToString(row["SO_CREATE_BY"]);
            model.SO_CREATE_DT = Method.FixToDateTime(row["SO_CREATE_DT"]);
            model.SO_LST_MAINT_BY = Method.FixToString(row["SO_LST_MAINT_BY"]);
            model.SO_LST_MAINT_DT = Method.FixToDateTime(row["SO_LST_MAINT_DT"]);
            return model;
        }

        /// <summary>
        /// 订单是否已生成合同 (SALES_CONTRACT.SC_ORDER_NO)
        /// </summary>
        public bool ExistContract(string orderNo)
        {
            DataTable dt = null;
            // COUNT always returns exactly one row, so reading row 0 relies on that.
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM SALES_CONTRACT WHERE SC_ORDER_NO = @SO_ORDER_NO", ref dt, Param("@SO_ORDER_NO", orderNo));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 由订单生成的合同号，没有时为空
        /// </summary>
        public string GetContractKey(string orderNo)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT TOP 1 SC_NO FROM SALES_CONTRACT WHERE SC_ORDER_NO = @SO_ORDER_NO", ref dt, Param("@SO_ORDER_NO", orderNo));
            // Returns an empty string, not null, when no contract references the order.
            return dt == null || dt.Rows.Count == 0 ? string.Empty : Convert.ToString(dt.Rows[0][0]);
        }

        /// <summary>
        /// 带该序列号的订单产品 (订单号、产品编号与名称、数量、单价、金额)
        /// </summary>
        public DataTable GetOrderDetailBySerialNum(string serial)
        {
            DataTable dt;
            // This overload fills the table through an out parameter. SOD_AMOUNT is quantity times
            // real price, for example 3 × 50 = 150.
            database.LoadData(CommandType.Text, @"SELECT SOD_KEY, SOD_ORDER_NO, SOD_PROD_NO, SOD_PROD_NAME, SOD_PROD_SERIAL, SOD_ORDER_QTY, SOD_REAL_PRICE,
 SOD_ORDER_QTY * SOD_REAL_PRICE AS SOD_AMOUNT FROM SALES_ORDER_DETAIL WHERE SOD_PROD_SERIAL = @SERIAL ORDER BY SOD_KEY", out dt, Param("@SERIAL", serial));
            return dt;
        }

        /// <summary>
        /// 已完成订单 (SO_ORDER_STATUS 8) 中产品的序列号由 oldSerial 改为 newSerial；改动的笔数
        /// </summary>
        public int UpdateProductSerial(string oldSerial, string newSerial)
        {
            // Only lines on orders with SO_ORDER_STATUS 8 change. Example: if the old serial is on
            // one line of a status-8 order and one line of a status-2 order, only the first
            // changes and the method returns 1.
            return database.ExecuteNonqueryWithParam(@"UPDATE SALES_ORDER_DETAIL SET SOD_PROD_SERIAL = @NEW WHERE SOD_PROD_SERIAL = @OLD
 AND SOD_ORDER_NO IN (SELECT SO_ORDER_NO FROM SALES_ORDER WHERE SO_ORDER_STATUS = 8)", Param("@NEW", newSerial), Param("@OLD", oldSerial));
        }

        /// <summary>
        /// 记录一次产品序列号的更换
        /// </summary>
        public void ChangeProduct(Lorrolio.CRMS.Entities.SalesBehavior.SalesChangeProduct model)
        {
            // Adds a history row only and leaves SALES_ORDER_DETAIL unchanged. The change time
            // comes from the model, not the database clock.
            database.ExecuteNonqueryWithParam(@"INSERT INTO SALES_CHANGE_PRODUCT (SCP_ORDER_NO, SCP_SOD_KEY, SCP_OLD_PROD_SERIAL, SCP_NEW_PROD_SERIAL, SCP_CREATE_BY, SCP_CRATE_DT)
 VALUES (@SCP_ORDER_NO, @SCP_SOD_KEY, @SCP_OLD_PROD_SERIAL, @SCP_NEW_PROD_SERIAL, @SCP_CREATE_BY, @SCP_CRATE_DT)",
                Param("@SCP_ORDER_NO", model.SCP_ORDER_NO), Param("@SCP_SOD_KEY", model.SCP_SOD_KEY), Param("@SCP_OLD_PROD_SERIAL", model.SCP_OLD_PROD_SERIAL),
                Param("@SCP_NEW_PROD_SERIAL", model.SCP_NEW_PROD_SERIAL), Param("@SCP_CREATE_BY", model.SCP_CREATE_BY), Param("@SCP_CRATE_DT", model.SCP_CRATE_DT));
        }

        /// <summary>
        /// 合乎条件的订单产品 (SALES_ORDER_DETAIL) 笔数
        /// </summary>
        public int CountOrderDetail(string where)
        {
            DataTable dt = null;
            // where goes straight after the table name, so it must carry its own WHERE keyword. An
            // empty string counts every detail row.
            database.LoadData("SELECT COUNT(1) FROM SALES_ORDER_DETAIL " + where, ref dt);
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// 已成交列表：生效订单 (S，销售机会 SR，销售负责人 E) 按客户与销售负责人汇总的成交次数 DONE_NUM、成交金额 DONE_AMOUNT；
        /// strWhere 以 " AND ..." 接在条件后，strSort 为空时按成交金额从大到小
        /// </summary>
        public DataTable GetDealDoneList(string strWhere, string strSort)
        {
            // CUST, EMPLOYEE and SALES_REFERRL are left-joined, and SR is never selected, so
            // strWhere can filter on it. Rows are grouped by customer name and employee name. A
            // null SO_TOTAL adds 0. Example: orders of 100 and null for the same pair give
            // DONE_NUM 2 and DONE_AMOUNT 100. A null or empty strSort sorts by DONE_AMOUNT DESC.
            string sql = @"SELECT C.CUS_NM_LINE, E.EMP_NAME, COUNT(1) AS DONE_NUM, SUM(ISNULL(S.SO_TOTAL, 0)) AS DONE_AMOUNT
 FROM SALES_ORDER S LEFT JOIN CUST C ON C.CUST_KEY = S.SO_CUST_KEY LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = S.SO_SALES_NO
 LEFT JOIN SALES_REFERRL SR ON SR.SRF_KEY = S.SO_REF_NO
 WHERE S.SO_EFFECTDT IS NOT NULL " + strWhere + " GROUP BY C.CUS_NM_LINE, E.EMP_NAME ORDER BY " + (string.IsNullOrEmpty(strSort) ? "DONE_AMOUNT DESC" : strSort);
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 已售产品清单：生效订单 (S，明细 SD，销售机会 SR) 的每个产品：编号、名称、生效日期、订单号、客户、数量 SALES_QTY、小计 SALES_SUBTOTAL；
        /// strWhere 以 " AND ..." 接在条件后，strSort 为空时按生效日期
        /// </summary>
        public DataTable GetProdSoldList(string strWhere, string strSort)
        {
            // SALES_QTY is the raw quantity and may be null, while SALES_SUBTOTAL treats a null
            // price or quantity as 0. Example: price 50 and quantity 3 give 150; a null quantity
            // gives 0.
            string sql = @"SELECT SD.SOD_PROD_NO, SD.SOD_PROD_NAME, S.SO_EFFECTDT, S.SO_ORDER_NO, C.CUS_NM_LINE,
 SD.SOD_ORDER_QTY AS SALES_QTY, ISNULL(SD.SOD_REAL_PRICE, 0) * ISNULL(SD.SOD_ORDER_QTY, 0) AS SALES_SUBTOTAL
 FROM SALES_ORDER_DETAIL SD INNER JOIN SALES_ORDER S ON S.SO_ORDER_NO = SD.SOD_ORDER_NO LEFT JOIN CUST C ON C.CUST_KEY = S.SO_CUST_KEY
 LEFT JOIN SALES_REFERRL SR ON SR.SRF_KEY = S.SO_REF_NO
 WHERE S.SO_EFFECTDT IS NOT NULL " + strWhere + " ORDER BY " + (string.IsNullOrEmpty(strSort) ? "S.SO_EFFECTDT, S.SO_ORDER_NO" : strSort);
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 已售产品统计：生效订单 (S，明细 SD，产品 P，销售机会 SR) 按产品汇总的销售量 SALES_QTY 与金额 SALES_TOTAL；
        /// strWhere 以 " AND ..." 接在条件后，strSort 为空时按金额从大到小
        /// </summary>
        public DataTable GetProdSoldStatistic(string strWhere, string strSort)
        {
            // PRODUCT P and SR are joined only so strWhere can filter on them. Grouping uses both
            // the product number and the name stored on the line. Example: lines of 2 × 10 and 1 ×
            // 30 for one product give SALES_QTY 3 and SALES_TOTAL 50.
            string sql = @"SELECT SD.SOD_PROD_NO, SD.SOD_PROD_NAME, SUM(ISNULL(SD.SOD_ORDER_QTY, 0)) AS SALES_QTY,
 SUM(ISNULL(SD.SOD_REAL_PRICE, 0) * ISNULL(SD.SOD_ORDER_QTY, 0)) AS SALES_TOTAL
 FROM SALES_ORDER_DETAIL SD INNER JOIN SALES_ORDER S ON S.SO_ORDER_NO = SD.SOD_ORDER_NO LEFT JOIN PRODUCT P ON P.PROD_PROD_NO = SD.SOD_PROD_NO
 LEFT JOIN SALES_REFERRL SR ON SR.SRF_KEY = S.SO_REF_NO
 WHERE S.SO_EFFECTDT IS NOT NULL " + strWhere + " GROUP BY SD.SOD_PROD_NO, SD.SOD_PROD_NAME ORDER BY " + (string.IsNullOrEmpty(strSort) ? "SALES_TOTAL DESC" : strSort);
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 订单列表 (SelectOrder 以活动选订单、OrderList) 第 pageIndex 页：订单 a、客户 c、机会 d、业务员 e；
        /// strWhere 以 " where " 起首，OrderStatus_lanKey 为订单状态的语言键，REL 为 empNo 是否与客户有关
        /// </summary>
        public DataTable GetList(string strWhere, string strSort, string empNo, int pageIndex, int pageSize, out int recordCount)
        {
            // This query has no WHERE, so strWhere must begin with " where ". empNo is written
            // into the SQL as an N'' literal: null becomes an empty string and each single quote
            // is doubled so the value stays inside the literal. REL is 1 when a CUST_EMP_REL row
            // links that employee to the order's customer.
            string query = @"SELECT a.SO_ORDER_NO, a.SO_ORDER_DT, a.SO_CUST_KEY, c.CUS_NM_LINE, a.SO_ORDER_STATUS,
 N'SalesBehavior_OrderStatus_' + CAST(a.SO_ORDER_STATUS AS nvarchar(10)) AS OrderStatus_lanKey, a.SO_AUDIT_STATUS, d.SRF_STATUS, e.EMP_NAME,
 CASE WHEN cer.CER_EMP_NO IS NULL THEN 0 ELSE 1 END AS REL
 FROM SALES_ORDER a LEFT JOIN CUST c ON c.CUST_KEY = a.SO_CUST_KEY LEFT JOIN SALES_REFERRL d ON d.SRF_KEY = a.SO_REF_NO
 LEFT JOIN EMPLOYEE e ON e.EMP_EMP_NO = a.SO_SALES_NO
 LEFT JOIN CUST_EMP_REL cer ON cer.CER_CUST_KEY = a.SO_CUST_KEY AND cer.CER_EMP_NO = N'" + (empNo ?? "").Replace("'", "''") + "' " + strWhere;
            // A null, empty or whitespace-only strSort falls back to the newest order date, then
            // the highest order number.
            return Page(query, string.IsNullOrEmpty((strSort ?? "").Trim()) ? "SO_ORDER_DT DESC, SO_ORDER_NO DESC" : strSort, pageIndex, pageSize, out recordCount);
        }

        /// <summary>
        /// 订单选择 (SelectOrder) 第 pageIndex 页：订单 SO、客户 C、机会 SR、业务员 E；strWhere 以 " and " 起首
        /// </summary>
        public DataTable GetListForSearch(string strWhere, string strSort, int pageIndex, int pageSize, out int recordCount)
        {
            // Because of WHERE 1 = 1, strWhere here begins with " and ". It can use the aliases
            // SO, C, SR and E.
            string query = @"SELECT SO.SO_ORDER_NO, SO.SO_ORDER_DT, SO.SO_CUST_KEY, C.CUS_NM_LINE, SO.SO_ORDER_STATUS,
 N'SalesBehavior_OrderStatus_' + CAST(SO.SO_ORDER_STATUS AS nvarchar(10)) AS OrderStatus_lanKey, E.EMP_NAME
 FROM SALES_ORDER SO LEFT JOIN CUST C ON C.CUST_KEY = SO.SO_CUST_KEY LEFT JOIN SALES_REFERRL SR ON SR.SRF_KEY = SO.SO_REF_NO
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = SO.SO_SALES_NO WHERE 1 = 1 " + strWhere;
            return Page(query, string.IsNullOrEmpty((strSort ?? "").Trim()) ? "SO_ORDER_DT DESC, SO_ORDER_NO DESC" : strSort, pageIndex, pageSize, out recordCount);
        }

        private static DataTable Page(string query, string order, int pageIndex, int pageSize, out int recordCount)
        {
            SqlParameter[] param = new SqlParameter[6]{
                new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),new SqlParameter("@PageSize",SqlDbType.Int),
                new SqlParameter("@PageCurrent",SqlDbType.Int),new SqlParameter("@RecordsCount",SqlDbType.Int),
                new SqlParameter("@PageCount",SqlDbType.Int),new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
            };
            param[0].Value = query;
            param[1].Value = pageSize;
            param[2].Value = pageIndex;
            param[3].Direction = ParameterDirection.Output;
            param[4].Direction = ParameterDirection.Output;
            param[5].Value = order;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 全部订单的审批状态 SO_AUDIT_STATUS 与其最近的审批单 (审批对象 1 订单) 的状态 AU_STAT_CD
        /// </summary>
        public DataTable GetOrders()
        {
            DataTable dt = null;
            // The correlated subquery picks each order's audit row with the highest AU_KEY among
            // those with AU_REL_TYP_CD 1. The left join gives a null AU_STAT_CD for orders that
            // have no audit row.
            database.LoadData(CommandType.Text, @"SELECT SO.SO_ORDER_NO, SO.SO_AUDIT_STATUS, AU.AU_STAT_CD FROM SALES_ORDER SO
 LEFT JOIN AUDIT AU ON AU.AU_KEY = (SELECT MAX(A.AU_KEY) FROM AUDIT A WHERE A.AU_REL_KEY = SO.SO_ORDER_NO AND A.AU_REL_TYP_CD = 1)", ref dt);
            return dt;
        }

        /// <summary>
        /// 销售状况概况：生效订单 (S，客户 C，销售负责人 E，明细 SD，销售机会 SR) 每单一行：客户、销售负责人、生效日期、订单号、
        /// 订单金额 SO_TOTAL、应收金额 SO_RECEIVABLE；strWhere 以 " AND ..." 接在条件后，strSort 为空时按生效日期
        /// </summary>
        public DataTable GetSalesSatusProfileList(string strWhere, string strSort)
        {
            // SALES_ORDER_DETAIL is joined only so strWhere can filter by line. DISTINCT folds the
            // repeated rows back into one per order. Example: an order with three lines yields one
            // row because every selected column is order-level.
            string sql = @"SELECT DISTINCT C.CUS_NM_LINE, E.EMP_NAME, S.SO_EFFECTDT, S.SO_ORDER_NO, S.SO_TOTAL, S.SO_RECEIVABLE
 FROM SALES_ORDER S LEFT JOIN CUST C ON C.CUST_KEY = S.SO_CUST_KEY LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = S.SO_SALES_NO
 LEFT JOIN SALES_ORDER_DETAIL SD ON SD.SOD_ORDER_NO = S.SO_ORDER_NO LEFT JOIN SALES_REFERRL SR ON SR.SRF_KEY = S.SO_REF_NO
 WHERE S.SO_EFFECTDT IS NOT NULL " + strWhere + " ORDER BY " + (string.IsNullOrEmpty(strSort) ? "S.SO_EFFECTDT, S.SO_ORDER_NO" : strSort);
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 销售状况明细：生效订单的每个产品：客户、销售负责人、生效日期、订单号、产品名称、数量、单位、售价、小计 SUBTOTAL；
        /// strWhere 以 " AND ..." 接在条件后，strSort 为空时按生效日期
        /// </summary>
        public DataTable GetSalesSatusStatementList(string strWhere, string strSort)
        {
            // One row per order line. SUBTOTAL treats a null price or quantity as 0, while the raw
            // columns show null.
            string sql = @"SELECT C.CUS_NM_LINE, E.EMP_NAME, S.SO_EFFECTDT, S.SO_ORDER_NO, SD.SOD_PROD_NAME, SD.SOD_ORDER_QTY, SD.SOD_PROD_UNIT, SD.SOD_REAL_PRICE,
 ISNULL(SD.SOD_REAL_PRICE, 0) * ISNULL(SD.SOD_ORDER_QTY, 0) AS SUBTOTAL
 FROM SALES_ORDER_DETAIL SD INNER JOIN SALES_ORDER S ON S.SO_ORDER_NO = SD.SOD_ORDER_NO LEFT JOIN CUST C ON C.CUST_KEY = S.SO_CUST_KEY
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = S.SO_SALES_NO LEFT JOIN SALES_REFERRL SR ON SR.SRF_KEY = S.SO_REF_NO
 WHERE S.SO_EFFECTDT IS NOT NULL " + strWhere + " ORDER BY " + (string.IsNullOrEmpty(strSort) ? "S.SO_EFFECTDT, S.SO_ORDER_NO" : strSort);
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 回款概况：有合同 (sc) 的订单 (so，客户 cu，销售负责人 emp，销售机会 sr) 每单一行：订单金额 SC_TOTAL_AMT、应收 SO_RECEIVABLE、
        /// 已收 RECEIVED_AMT (SALES_CONT_REMIT 之和)、未收 UNRECEIVED_AMT (不小于 0)；strWhere 以 "AND ..." 接在条件后
        /// </summary>
        public DataTable GetPaidProfile(string strWhere, string strOrder)
        {
            // Each remittance sum is recomputed in three identical subqueries. UNRECEIVED_AMT is
            // the contract total minus the received sum, floored at 0. Example: a total of 1000
            // with remittances of 400 and 700 gives RECEIVED_AMT 1100 and UNRECEIVED_AMT 0, not
            // -100. A null total counts as 0 in the arithmetic but shows as null in SC_TOTAL_AMT.
            // strOrder has no default and must be supplied.
            string sql = @"SELECT cu.CUS_NM_LINE, so.SO_ORDER_NO, so.SO_EFFECTDT, emp.EMP_NAME, sc.SC_TOTAL_AMT, so.SO_RECEIVABLE,
 ISNULL((SELECT SUM(r.SCR_REMIT_AMT) FROM SALES_CONT_REMIT r WHERE r.SCR_SC_NO = sc.SC_NO), 0) AS RECEIVED_AMT,
 CASE WHEN ISNULL(sc.SC_TOTAL_AMT, 0) - ISNULL((SELECT SUM(r.SCR_REMIT_AMT) FROM SALES_CONT_REMIT r WHERE r.SCR_SC_NO = sc.SC_NO), 0) < 0 THEN 0
 ELSE ISNULL(sc.SC_TOTAL_AMT, 0) - ISNULL((SELECT SUM(r.SCR_REMIT_AMT) FROM SALES_CONT_REMIT r WHERE r.SCR_SC_NO = sc.SC_NO), 0) END AS UNRECEIVED_AMT
 FROM SALES_CONTRACT sc INNER JOIN SALES_ORDER so ON so.SO_ORDER_NO = sc.SC_ORDER_NO LEFT JOIN CUST cu ON cu.CUST_KEY = so.SO_CUST_KEY
 LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = so.SO_SALES_NO LEFT JOIN SALES_REFERRL sr ON sr.SRF_KEY = so.SO_REF_NO
 WHERE 1 = 1 " + strWhere + " ORDER BY " + strOrder;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 回款明细：每笔回款 (scr，合同 sc，订单 so，客户 cu，销售负责人 emp，登记人 emp1，销售机会 sr)：订单、回款日期、付款方式、登记人、回款金额，
        /// 及其合同金额 SC_TOTAL_AMT 与合同的未收金额 UNRECEIVED_AMT；strWhere 以 "AND ..." 接在条件后
        /// </summary>
        public DataTable GetPaidDetails(string strWhere, string strOrder)
        {
            // Each remittance row repeats the contract's overall unreceived amount, not a running
            // balance. Example: a total of 1000 with remittances of 300 and 500 shows 200 on both
            // rows. The payment method name comes from CODE_DESCR under type 'PayMethod_CD',
            // matching the integer SCR_PAY_METHOD cast to nvarchar.
            string sql = @"SELECT cu.CUS_NM_LINE, so.SO_ORDER_NO, so.SO_EFFECTDT, emp.EMP_NAME, scr.SCR_REMIT_DT, PM.CDE_CODE_DESCR AS SCR_PAY_METHOD_NM,
 emp1.EMP_NAME AS SCR_CREATE_NAME, scr.SCR_REMIT_AMT, sc.SC_NO, sc.SC_TOTAL_AMT,
 CASE WHEN ISNULL(sc.SC_TOTAL_AMT, 0) - ISNULL((SELECT SUM(r.SCR_REMIT_AMT) FROM SALES_CONT_REMIT r WHERE r.SCR_SC_NO = sc.SC_NO), 0) < 0 THEN 0
 ELSE ISNULL(sc.SC_TOTAL_AMT, 0) - ISNULL((SELECT SUM(r.SCR_REMIT_AMT) FROM SALES_CONT_REMIT r WHERE r.SCR_SC_NO = sc.SC_NO), 0) END AS UNRECEIVED_AMT
 FROM SALES_CONT_REMIT scr INNER JOIN SALES_CONTRACT sc ON sc.SC_NO = scr.SCR_SC_NO INNER JOIN SALES_ORDER so ON so.SO_ORDER_NO = sc.SC_ORDER_NO
 LEFT JOIN CUST cu ON cu.CUST_KEY = so.SO_CUST_KEY LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = so.SO_SALES_NO LEFT JOIN EMPLOYEE emp1 ON emp1.EMP_EMP_NO = scr.SCR_CREATE_BY
 LEFT JOIN SALES_REFERRL sr ON sr.SRF_KEY = so.SO_REF_NO
 LEFT JOIN CODE_DESCR PM ON PM.CDE_INT_TYP_CD = N'PayMethod_CD' AND PM.CDE_CODE = CAST(scr.SCR_PAY_METHOD AS nvarchar(10))
 WHERE 1 = 1 " + strWhere + " ORDER BY " + strOrder;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt);
            return dt;
        }

            /// <summary>
        /// 没有完成的订单 (ORDERMAST.ODMT_COMPLETE 不为1)
        /// </summary>
        public DataTable GetNoCompleteOrder()
        {
            DataTable dt = null;
            // A null ODMT_COMPLETE is counted as 0, so both null and 0 rows are returned.
            database.LoadData("SELECT * FROM ORDERMAST WHERE ISNULL(ODMT_COMPLETE, 0) = 0", ref dt);
            return dt;
        }

        /// <summary>
        /// 订单是否有实际单价低于产品最低售价 (PROD_MINI_PRICE) 的产品
        /// </summary>
        public bool HasProductBelowMiniPrice(string orderNo)
        {
            DataTable dt = null;
            // The inner join skips lines whose product is missing from PRODUCT. A null price on
            // either side makes the comparison false, so that line is not counted either. Example:
            // a real price of 80 against a minimum of 100 counts.
            database.LoadData(CommandType.Text, @"SELECT COUNT(1) FROM SALES_ORDER_DETAIL SOD INNER JOIN PRODUCT P ON P.PROD_PROD_NO = SOD.SOD_PROD_NO
 WHERE SOD.SOD_ORDER_NO = @SO_ORDER_NO AND SOD.SOD_REAL_PRICE < P.PROD_MINI_PRICE", ref dt, Param("@SO_ORDER_NO", orderNo));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 删除订单的产品 (SALES_ORDER_DETAIL)
        /// </summary>
        public void DelOrderProduct(string orderNo)
        {
            // Deletes every line of the order in one statement. Nothing else about the order
            // changes.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_ORDER_DETAIL WHERE SOD_ORDER_NO = @SO_ORDER_NO", Param("@SO_ORDER_NO", orderNo));
        }

        /// <summary>
        /// 删除订单
        /// </summary>
        public void DelOrder(string orderNo)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_ORDER WHERE SO_ORDER_NO = @SO_ORDER_NO", Param("@SO_ORDER_NO", orderNo));
        }

        /// <summary>
        /// 订单审核中 (SO_AUDIT_STATUS 2) 时按其审批单的状态 (AU_STAT_CD：2 通过，3 未通过) 改其审批状态 (1 通过，3 未通过)
        /// </summary>
        public void SetAuditStatus(string orderNo, int auditStatus)
        {
            // Maps the audit result to the order's audit status: 2 becomes 1, 3 stays 3, and any
            // other value, such as 1, becomes 2. The UPDATE filters on the order number only.
            int status = auditStatus == 2 ? 1 : auditStatus == 3 ? 3 : 2;
            database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_ORDER SET SO_AUDIT_STATUS = @STATUS WHERE SO_ORDER_NO = @SO_ORDER_NO",
                Param("@STATUS", status), Param("@SO_ORDER_NO", orderNo));
        }

        /// <summary>
        /// 订单的产品，列序同订单画面的产品表：0 产品编号、1 单价、2 数量、3 折扣率、4 折扣额 (100-折扣率)、5 实价、6 金额、
        /// 7 单位、8 品名、9 规格、10 备注、11 序列号、12 服务起日、13 服务止日；另有 SOD_KEY、LOAD_STATUS (0)、订单状态，
        /// 及合同画面用的 SOD_ORDER_PRICE、SALEOFF_AMT (折扣额)、SOD_REAL_PRICE (净价)、PRODUCTTOTAL (金额)
        /// </summary>
        public DataTable GetListProduct(string orderNo)
        {
            DataTable dt = null;
            // SOD_SALEOFF2 is 100 minus the discount, with null treated as 0: a discount of 15
            // gives 85, and a null gives 100. SALEOFF_AMT is the order price minus the real price:
            // 200 − 170 = 30. Total and PRODUCTTOTAL are both real price × quantity, and either is
            // null when one side is null. A null orderNo is bound as an empty string.
            database.LoadData(CommandType.Text, @"SELECT SOD.SOD_PROD_NO, SOD.SOD_ORDER_PRICE AS PROD_UNIT_PRICE, SOD.SOD_ORDER_QTY, SOD.SOD_SALEOFF,
 100 - ISNULL(SOD.SOD_SALEOFF, 0) AS SOD_SALEOFF2, SOD.SOD_REAL_PRICE AS RealPrice, SOD.SOD_REAL_PRICE * SOD.SOD_ORDER_QTY AS Total,
 SOD.SOD_PROD_UNIT, SOD.SOD_PROD_NAME, P.PROD_SPEC, SOD.SOD_REMARK AS QUIT_REMARK, SOD.SOD_PROD_SERIAL, SOD.SOD_PROD_SD, SOD.SOD_PROD_ED,
 SOD.SOD_KEY, 0 AS LOAD_STATUS, SO.SO_ORDER_STATUS, SOD.SOD_ORDER_NO,
 SOD.SOD_ORDER_PRICE, SOD.SOD_ORDER_PRICE - SOD.SOD_REAL_PRICE AS SALEOFF_AMT, SOD.SOD_REAL_PRICE, SOD.SOD_REAL_PRICE * SOD.SOD_ORDER_QTY AS PRODUCTTOTAL
 FROM SALES_ORDER_DETAIL SOD INNER JOIN SALES_ORDER SO ON SO.SO_ORDER_NO = SOD.SOD_ORDER_NO
 LEFT JOIN PRODUCT P ON P.PROD_PROD_NO = SOD.SOD_PROD_NO
 WHERE SOD.SOD_ORDER_NO = @SO_ORDER_NO ORDER BY SOD.SOD_KEY", ref dt, Param("@SO_ORDER_NO", orderNo ?? ""));
            // Every column is made writable and nullable so the caller can edit loaded rows,
            // including computed ones, and add rows with empty cells. LOAD_STATUS 0 marks loaded
            // rows as updates for SaveProduct.
            foreach (DataColumn column in dt.Columns)
            {
                column.ReadOnly = false;
                column.AllowDBNull = true;
            }
            return dt;
        }

        /// <summary>
        /// 订单，最近的在前：strWhere 为调用方拼好的条件 (" AND ...")，strTop 如 "TOP 3"
        /// </summary>
        public DataTable GetList(string strWhere, string strTop)
        {
            DataTable dt = null;
            // strTop sits between SELECT and the column list; an empty string returns every match.
            // strWhere follows WHERE 1 = 1, so it begins with " AND ".
            database.LoadData("SELECT " + strTop + " SO_ORDER_NO, SO_ORDER_DT, SO_CUST_KEY, SO_ORDER_STATUS FROM SALES_ORDER WHERE 1 = 1 " + strWhere + " ORDER BY SO_ORDER_DT DESC, SO_ORDER_NO DESC", ref dt);
            return dt;
        }
        /// <summary>
        /// 该商机是否已有订单 (where 为另加的条件，以 " and " 起首)
        /// </summary>
        public bool GetRefhasOrder(string refNo, string where)
        {
            DataTable dt = null;
            // where follows the parameterised SO_REF_NO test, so it must begin with " and ".
            // Returns true when any such order exists.
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM SALES_ORDER WHERE SO_REF_NO = @SO_REF_NO " + where, ref dt, Param("@SO_REF_NO", refNo));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
        /// <summary>
        /// 新增订单 (SO_SALES_NO 为订单的业务员 SO_EMP_NO，SO_SALES_NAME 其姓名)
        /// </summary>
        public void Add(orderData model)
        {
            // SO_SALES_NO and SO_SALES_NAME both come from the model's SO_EMP_NO. The name is read
            // from EMPLOYEE by subquery and is null when no employee has that number.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO SALES_ORDER (SO_ORDER_NO, SO_ORDER_DT, SO_CUST_KEY, SO_CUST_NAME, SO_CCM_NAME, SO_ADDR, SO_EMAIL,
 SO_SALES_NO, SO_SALES_NAME, SO_EMP_NO, SO_ORDER_STATUS, SO_AUDIT_STATUS, SO_REF_NO, SO_QUOT_NO, SO_PAY_METHOD, SO_PAY_TERM, SO_SHIP_DT,
 SO_SHIP_METHOD, SO_INVOICE_TYPE, SO_TOTAL, SO_FREIGHT, SO_COMMISSION, SO_RECEIVABLE, SO_EFFECTDT, SO_REMARK, SO_CREATE_BY, SO_CREATE_DT,
 SO_LST_MAINT_BY, SO_LST_MAINT_DT)
 VALUES (@SO_ORDER_NO, @SO_ORDER_DT, @SO_CUST_KEY, @SO_CUST_NAME, @SO_CCM_NAME, @SO_ADDR, @SO_EMAIL,
 @SALES_NO, (SELECT EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO = @SALES_NAME_OF), @SO_EMP_NO, @SO_ORDER_STATUS, @SO_AUDIT_STATUS, @SO_REF_NO, @SO_QUOT_NO,
 @SO_PAY_METHOD, @SO_PAY_TERM, @SO_SHIP_DT, @SO_SHIP_METHOD, @SO_INVOICE_TYPE, @SO_TOTAL, @SO_FREIGHT, @SO_COMMISSION, @SO_RECEIVABLE, @SO_EFFECTDT,
 @SO_REMARK, @SO_CREATE_BY, @SO_CREATE_DT, @SO_LST_MAINT_BY, @SO_LST_MAINT_DT)", OrderParams(model));
        }
        /// <summary>
        /// 修改订单
        /// </summary>
        public void Update(orderData model)
        {
            // Update leaves SO_AUDIT_STATUS, SO_EFFECTDT, SO_CREATE_BY and SO_CREATE_DT unchanged
            // even though OrderParams binds them; audit status and the effective date change
            // through their own methods. The number of affected rows is discarded.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE SALES_ORDER SET SO_ORDER_DT = @SO_ORDER_DT, SO_CUST_KEY = @SO_CUST_KEY,
 SO_CUST_NAME = @SO_CUST_NAME, SO_CCM_NAME = @SO_CCM_NAME, SO_ADDR = @SO_ADDR, SO_EMAIL = @SO_EMAIL, SO_SALES_NO = @SALES_NO,
 SO_SALES_NAME = (SELECT EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO = @SALES_NAME_OF), SO_EMP_NO = @SO_EMP_NO, SO_ORDER_STATUS = @SO_ORDER_STATUS,
 SO_REF_NO = @SO_REF_NO, SO_QUOT_NO = @SO_QUOT_NO, SO_PAY_METHOD = @SO_PAY_METHOD, SO_PAY_TERM = @SO_PAY_TERM, SO_SHIP_DT = @SO_SHIP_DT,
 SO_SHIP_METHOD = @SO_SHIP_METHOD, SO_INVOICE_TYPE = @SO_INVOICE_TYPE, SO_TOTAL = @SO_TOTAL, SO_FREIGHT = @SO_FREIGHT,
 SO_COMMISSION = @SO_COMMISSION, SO_RECEIVABLE = @SO_RECEIVABLE, SO_REMARK = @SO_REMARK, SO_LST_MAINT_BY = @SO_LST_MAINT_BY,
 SO_LST_MAINT_DT = @SO_LST_MAINT_DT WHERE SO_ORDER_NO = @SO_ORDER_NO", OrderParams(model));
        }
        private static SqlParameter[] OrderParams(orderData m)
        {
            return new SqlParameter[] {
                Param("@SO_ORDER_NO", m.SO_ORDER_NO), Param("@SO_ORDER_DT", DateOrNull(m.SO_ORDER_DT)), Param("@SO_CUST_KEY", m.SO_CUST_KEY),
                Param("@SO_CUST_NAME", m.SO_CUST_NAME), Param("@SO_CCM_NAME", m.SO_CCM_NAME), Param("@SO_ADDR", m.SO_ADDR), Param("@SO_EMAIL", m.SO_EMAIL),
                Param("@SO_EMP_NO", m.SO_EMP_NO), Param("@SALES_NO", m.SO_EMP_NO), Param("@SALES_NAME_OF", m.SO_EMP_NO), Param("@SO_ORDER_STATUS", m.SO_ORDER_STATUS), Param("@SO_AUDIT_STATUS", m.SO_AUDIT_STATUS),
                Param("@SO_REF_NO", m.SO_REF_NO), Param("@SO_QUOT_NO", m.SO_QUOT_NO), Param("@SO_PAY_METHOD", m.SO_PAY_METHOD),
                Param("@SO_PAY_TERM", m.SO_PAY_TERM), Param("@SO_SHIP_DT", DateOrNull(m.SO_SHIP_DT)), Param("@SO_SHIP_METHOD", m.SO_SHIP_METHOD),
                Param("@SO_INVOICE_TYPE", m.SO_Invoice_Type), Param("@SO_TOTAL", m.SO_TOTAL), Param("@SO_FREIGHT", m.SO_FREIGHT),
                Param("@SO_COMMISSION", m.SO_COMMISSION), Param("@SO_RECEIVABLE", m.SO_RECEIVABLE), Param("@SO_EFFECTDT", DateOrNull(m.SO_EFFECTDT)),
                Param("@SO_REMARK", m.SO_REMARK), Param("@SO_CREATE_BY", m.SO_CREATE_BY), Param("@SO_CREATE_DT", DateOrNull(m.SO_CREATE_DT)),
                Param("@SO_LST_MAINT_BY", m.SO_LST_MAINT_BY), Param("@SO_LST_MAINT_DT", DateOrNull(m.SO_LST_MAINT_DT)) };
        }
        private static object DateOrNull(DateTime value)
        {
            // DateTime.MinValue, the default of an unset DateTime, is passed on as null instead of
            // as a date.
            return value == DateTime.MinValue ? (object)null : value;
        }
        /// <summary>
        /// 按产品的 LOAD_STATUS 新增 (1)、删除 (2) 或修改 (0) 订单产品
        /// </summary>
        public void SaveProduct(string orderNo, Lorrolio.CRMS.Entities.SalesBehavior.OrderProduct p)
        {
            // LOAD_STATUS 2 deletes the line by SOD_KEY and returns at once, so none of the other
            // values are used.
            if (p.LOAD_STATUS == 2)
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_ORDER_DETAIL WHERE SOD_KEY = @SOD_KEY", Param("@SOD_KEY", p.SOD_KEY));
                return;
            }
            // 1 inserts a new line under orderNo. Any other value, including 0 from
            // GetListProduct, updates the line by SOD_KEY. An update never moves the line to
            // another order, and an insert ignores SOD_KEY.
            string sql = p.LOAD_STATUS == 1
                ? @"INSERT INTO SALES_ORDER_DETAIL (SOD_ORDER_NO, SOD_PROD_NO, SOD_PROD_NAME, SOD_PROD_UNIT, SOD_PROD_SERIAL, SOD_ORDER_PRICE, SOD_ORDER_QTY,
 SOD_SALEOFF, SOD_REAL_PRICE, SOD_PROD_SD, SOD_PROD_ED, SOD_REMARK) VALUES (@SOD_ORDER_NO, @SOD_PROD_NO, @SOD_PROD_NAME, @SOD_PROD_UNIT, @SOD_PROD_SERIAL,
 @SOD_ORDER_PRICE, @SOD_ORDER_QTY, @SOD_SALEOFF, @SOD_REAL_PRICE, @SOD_PROD_SD, @SOD_PROD_ED, @SOD_REMARK)"
                : @"UPDATE SALES_ORDER_DETAIL SET SOD_PROD_NO = @SOD_PROD_NO, SOD_PROD_NAME = @SOD_PROD_NAME, SOD_PROD_UNIT = @SOD_PROD_UNIT,
 SOD_PROD_SERIAL = @SOD_PROD_SERIAL, SOD_ORDER_PRICE = @SOD_ORDER_PRICE, SOD_ORDER_QTY = @SOD_ORDER_QTY, SOD_SALEOFF = @SOD_SALEOFF,
 SOD_REAL_PRICE = @SOD_REAL_PRICE, SOD_PROD_SD = @SOD_PROD_SD, SOD_PROD_ED = @SOD_PROD_ED, SOD_REMARK = @SOD_REMARK WHERE SOD_KEY = @SOD_KEY";
            // One parameter list serves both statements; each statement uses only the parameters
            // it names.
            database.ExecuteNonqueryWithParam(CommandType.Text, sql, Param("@SOD_ORDER_NO", orderNo), Param("@SOD_PROD_NO", p.SOD_PROD_NO),
                Param("@SOD_PROD_NAME", p.SOD_PROD_NAME), Param("@SOD_PROD_UNIT", p.SOD_PROD_UNIT), Param("@SOD_PROD_SERIAL", p.SOD_PROD_SERIAL),
                Param("@SOD_ORDER_PRICE", p.SOD_ORDER_PRICE), Param("@SOD_ORDER_QTY", p.SOD_ORDER_QTY), Param("@SOD_SALEOFF", p.SOD_SALEOFF),
                Param("@SOD_REAL_PRICE", p.SOD_REAL_PRICE), Param("@SOD_PROD_SD", DateOrNull(p.SOD_PROD_SD)), Param("@SOD_PROD_ED", DateOrNull(p.SOD_PROD_ED)),
                Param("@SOD_REMARK", p.SOD_REMARK), Param("@SOD_KEY", p.SOD_KEY));
        }
        /// <summary>
        /// 改订单状态；转为生效 (8) 时记下生效日期
        /// </summary>
        public bool ChangeOrderStatus(string orderNo, int status)
        {
            // @STATUS2 carries the same value as @STATUS. Status 8 stamps SO_EFFECTDT with the
            // database clock; any other status keeps the existing date, so leaving 8 does not
            // clear it. Returns false when the order number matches no row.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE SALES_ORDER SET SO_ORDER_STATUS = @STATUS,
 SO_EFFECTDT = CASE WHEN @STATUS2 = 8 THEN GETDATE() ELSE SO_EFFECTDT END WHERE SO_ORDER_NO = @SO_ORDER_NO",
                Param("@STATUS", status), Param("@STATUS2", status), Param("@SO_ORDER_NO", orderNo)) > 0;
        }
        /// <summary>
        /// 改订单的审批状态
        /// </summary>
        public bool ChangeAuditStatus(string orderNo, int status)
        {
            // Sets the value as given, with none of SetAuditStatus's mapping. Returns true only
            // when the order exists.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_ORDER SET SO_AUDIT_STATUS = @STATUS WHERE SO_ORDER_NO = @SO_ORDER_NO",
                Param("@STATUS", status), Param("@SO_ORDER_NO", orderNo)) > 0;
        }
        /// <summary>
        /// 订单 a 与其商机 d 的状态 SRF_STATUS (strWhere 以 " AND " 起首)
        /// </summary>
        public DataTable IsEnableEidt(string strWhere, string empNo)
        {
            DataTable dt = null;
            // Because of WHERE 1 = 1, strWhere begins with " AND " and can use aliases a and d.
            // SRF_STATUS is null for orders with no linked opportunity.
            database.LoadData(CommandType.Text, @"SELECT a.SO_ORDER_NO, d.SRF_STATUS FROM SALES_ORDER a LEFT JOIN SALES_REFERRL d ON d.SRF_KEY = a.SO_REF_NO
 WHERE 1 = 1 " + strWhere, ref dt);
            return dt;
        }
        /// <summary>
        /// 订单产品的序列号更换记录 (ShowChangeProduct)
        /// </summary>
        public DataTable GetChangeProductList(string orderNo, int sodKey)
        {
            DataTable dt = null;
            // Lists the changes for one order line, oldest first. The employee name is null when
            // SCP_CREATE_BY matches no employee.
            database.LoadData(CommandType.Text, @"SELECT SCP.SCP_ID, SCP.SCP_ORDER_NO, SCP.SCP_OLD_PROD_SERIAL, SCP.SCP_NEW_PROD_SERIAL, E.EMP_NAME, SCP.SCP_CRATE_DT
 FROM SALES_CHANGE_PRODUCT SCP LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = SCP.SCP_CREATE_BY
 WHERE SCP.SCP_ORDER_NO = @SO_ORDER_NO AND SCP.SCP_SOD_KEY = @SOD_KEY ORDER BY SCP.SCP_CRATE_DT", ref dt, Param("@SO_ORDER_NO", orderNo), Param("@SOD_KEY", sodKey));
            return dt;
        }
        /// <summary>
        /// 订单的签核记录 (ORDER_CHECK_FLOW)：TYPE、STATUS 为签核种类与结果的语言键
        /// </summary>
        public DataTable AuditHistory(string orderNo)
        {
            DataTable dt = null;
            // Pending rows (CF_STATUS_CD 0) are left out. TYPE is 'SystemSetting_Audit' for check
            // type 0 and 'SystemSetting_Approve' for any other type. STATUS appends the code, so
            // status 2 gives 'SalesBehavior_OrderCheckStatus_2'. Rows are ordered by check time.
            database.LoadData(CommandType.Text, @"SELECT CF.CF_KEY, E.EMP_NAME, CASE WHEN CF.CF_CHECK_TYPE = 0 THEN N'SystemSetting_Audit' ELSE N'SystemSetting_Approve' END AS TYPE,
 N'SalesBehavior_OrderCheckStatus_' + CAST(CF.CF_STATUS_CD AS nvarchar(10)) AS STATUS, CF.CF_CHECK_DT, CF.CF_CHECK_TEXT
 FROM ORDER_CHECK_FLOW CF LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = CF.CF_EMP_NO
 WHERE CF.CF_RLATION_KEY = @SO_ORDER_NO AND CF.CF_STATUS_CD <> 0 ORDER BY CF.CF_CHECK_DT", ref dt, Param("@SO_ORDER_NO", orderNo));
            return dt;
        }
        /// <summary>
        /// 订单最近一次签核的人员
        /// </summary>
        public string GetLastAudit(string orderNo)
        {
            DataTable dt = null;
            // Only rows with status 1 count. The latest check time wins, and equal times fall to
            // the higher CF_KEY. Returns an empty string when there is no such row.
            database.LoadData(CommandType.Text, @"SELECT TOP 1 CF_EMP_NO FROM ORDER_CHECK_FLOW WHERE CF_RLATION_KEY = @SO_ORDER_NO AND CF_STATUS_CD = 1
 ORDER BY CF_CHECK_DT DESC, CF_KEY DESC", ref dt, Param("@SO_ORDER_NO", orderNo));
            return dt == null || dt.Rows.Count == 0 ? string.Empty : Convert.ToString(dt.Rows[0][0]);
        }
    }
}
