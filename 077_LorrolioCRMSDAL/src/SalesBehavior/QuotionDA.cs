using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SalesBehavior;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 SALES_QUOTATION (报价单)
    /// </summary>
    public class QuotionDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按报价单号取报价单，客户名称取自 CUST；没有时返回null
        /// </summary>
        public QUOTION GetModel(string quotNo)
        {
            string sql = @"SELECT Q.QUOT_NO, Q.QUOT_DATE, Q.QUOT_REF_KEY, Q.QUOT_AUDIT_STATUS, C.CUS_NM_LINE AS QUOT_CUST_NAME
 FROM SALES_QUOTATION Q LEFT JOIN CUST C ON C.CUST_KEY = Q.QUOT_CUST_KEY WHERE Q.QUOT_NO = @QUOT_NO";
            SqlParameter[] pms = { new SqlParameter("@QUOT_NO", SqlDbType.NVarChar, 50) };
            pms[0].Value = (object)quotNo ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            QUOTION model = new QUOTION();
            model.QUOT_NO = Method.FixToString(row["QUOT_NO"]);
            model.QUOT_DATE = Method.FixToDateTime(row["QUOT_DATE"]);
            model.QUOT_REF_KEY = Method.FixToString(row["QUOT_REF_KEY"]);
            model.QUOT_CUST_NAME = Method.FixToString(row["QUOT_CUST_NAME"]);
            model.QUOT_AUDIT_STATUS = Method.FixToInt(row["QUOT_AUDIT_STATUS"]);
            return model;
        }

        /// <summary>
        /// 报价单的产品 (QUOT_ITEM，已删除的 QUIT_STATUS 3 除外)，带产品的规格、种类与服务期限
        /// </summary>
        public DataTable GetItems(string quotNo)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, @"SELECT QI.QUIT_PROD_NO, QI.QUIT_PROD_NAME, QI.QUIT_PRICE, QI.QUIT_QTY, QI.QUIT_UNIT, QI.QUIT_REMARK,
 P.PROD_SPEC, P.PROD_TYP_CD, P.PROD_EXPIRY, P.PROD_EXPIRY_UNIT FROM QUOT_ITEM QI LEFT JOIN PRODUCT P ON P.PROD_PROD_NO = QI.QUIT_PROD_NO
 WHERE QI.QUIT_QUOT_NO = @QUOT_NO AND ISNULL(QI.QUIT_STATUS, 0) <> 3 ORDER BY QI.QUIT_SEQ", ref dt, new SqlParameter("@QUOT_NO", quotNo));
            return dt;
        }
    }
}
