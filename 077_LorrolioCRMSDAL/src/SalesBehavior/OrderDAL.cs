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
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按订单号取订单，没有时返回null
        /// </summary>
        public orderData GetOrderModel(string orderNo)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT SO_ORDER_NO, SO_ORDER_DT, SO_CUST_KEY, SO_CUST_NAME, SO_SALES_NAME, SO_ORDER_STATUS, SO_AUDIT_STATUS FROM SALES_ORDER WHERE SO_ORDER_NO = @SO_ORDER_NO",
                ref dt, Param("@SO_ORDER_NO", orderNo));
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
            return model;
        }

        /// <summary>
        /// 订单是否已生成合同 (SALES_CONTRACT.SC_ORDER_NO)
        /// </summary>
        public bool ExistContract(string orderNo)
        {
            DataTable dt = null;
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
            return dt == null || dt.Rows.Count == 0 ? string.Empty : Convert.ToString(dt.Rows[0][0]);
        }

        /// <summary>
        /// 合乎条件的订单产品 (SALES_ORDER_DETAIL) 笔数
        /// </summary>
        public int CountOrderDetail(string where)
        {
            DataTable dt = null;
            database.LoadData("SELECT COUNT(1) FROM SALES_ORDER_DETAIL " + where, ref dt);
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// 已成交列表：生效订单 (S，销售机会 SR，销售负责人 E) 按客户与销售负责人汇总的成交次数 DONE_NUM、成交金额 DONE_AMOUNT；
        /// strWhere 以 " AND ..." 接在条件后，strSort 为空时按成交金额从大到小
        /// </summary>
        public DataTable GetDealDoneList(string strWhere, string strSort)
        {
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
        /// 销售状况概况：生效订单 (S，客户 C，销售负责人 E，明细 SD，销售机会 SR) 每单一行：客户、销售负责人、生效日期、订单号、
        /// 订单金额 SO_TOTAL、应收金额 SO_RECEIVABLE；strWhere 以 " AND ..." 接在条件后，strSort 为空时按生效日期
        /// </summary>
        public DataTable GetSalesSatusProfileList(string strWhere, string strSort)
        {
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
            database.LoadData("SELECT * FROM ORDERMAST WHERE ISNULL(ODMT_COMPLETE, 0) = 0", ref dt);
            return dt;
        }
    }
}
