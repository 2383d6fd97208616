/*
 * Reads and writes products in PRODUCT: list queries built from caller text, lookups of a product
 * number by name or number, loading and saving the entity, a paged list through the Pagination
 * stored procedure, an export query, a reference count and a sale-date update. GetModel maps a row
 * to ProductListE and Params maps it back, so the two must agree on columns such as PROD_PICTURE
 * and the dates. Add also fills PROD_PROD_CD and PROD_SHORT_DESC from the number and name, and
 * Update keeps PROD_SHORT_DESC equal to the name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 PRODUCT (产品)
    /// </summary>
    public class ProductListDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 产品列表
        /// </summary>
        /// <param name="where">以 " AND ..." 起首的条件</param>
        /// <param name="top">如 " top 10 "</param>
        /// <param name="order">如 "ORDER BY PROD_NAME"</param>
        public DataTable GetProductList(string where, string top, string order)
        {
            DataTable dt;
            // top goes between SELECT and the column list, and order goes after where. With top "
            // top 10 " and an empty where the statement reads SELECT top 10 ... WHERE 1=1 ORDER BY
            // ..., and WHERE 1=1 lets where start with AND.
            database.LoadData("SELECT " + top + @" PROD_PROD_NO, PROD_NAME, PROD_CLASS_ID, PROD_SPEC, PROD_UNIT_PRICE, PROD_UNIT_MEASURE,
 PROD_MINI_PRICE, PROD_TYP_CD, PROD_EXPIRY, PROD_EXPIRY_UNIT, PORD_STOP_FG FROM PRODUCT WHERE 1=1 " + where + " " + order, out dt);
            return dt;
        }

        /// <summary>
        /// 按条件取第一笔产品的编号，没有时返回 string.Empty
        /// </summary>
        private static string GetProdNo(string column, string value)
        {
            DataTable dt;
            // column is pasted into the SQL as text and only the two fixed names from the callers
            // below reach it; the value travels as @VALUE. ORDER BY makes the first row the lowest
            // product number when several rows match.
            database.LoadData(CommandType.Text, "SELECT TOP 1 PROD_PROD_NO FROM PRODUCT WHERE " + column + " = @VALUE ORDER BY PROD_PROD_NO",
                out dt, Param("@VALUE", value));
            // A null table and an empty one both give string.Empty.
            return dt == null || dt.Rows.Count == 0 ? string.Empty : dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// 按名称取产品编号
        /// </summary>
        public string GetProdNoByName(string prodName)
        {
            return GetProdNo("PROD_NAME", prodName);
        }

        /// <summary>
        /// 按编号取产品编号 (确认存在)
        /// </summary>
        public string GetProdNoByNo(string prodNo)
        {
            // Gives back the same number when it exists and string.Empty when not, so it works as
            // an existence test.
            return GetProdNo("PROD_PROD_NO", prodNo);
        }

        /// <summary>
        /// 取产品实体，单位名称 (PROD_UNIT_NAME) 为 CODE_DESCR 'MEASURE' 的说明
        /// </summary>
        public ProductListE GetModel(string prodNo)
        {
            DataTable dt;
            // The unit code is cast to text to match CDE_CODE; a unit with no description reads as
            // an empty PROD_UNIT_NAME, since ToString of DBNull is empty.
            database.LoadData(CommandType.Text, @"SELECT P.*, C.CDE_CODE_DESCR AS PROD_UNIT_NAME FROM PRODUCT P
 LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'MEASURE' AND C.CDE_CODE = CAST(P.PROD_UNIT_MEASURE AS nvarchar(50))
 WHERE P.PROD_PROD_NO = @PROD_PROD_NO", out dt, Param("@PROD_PROD_NO", prodNo));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            ProductListE model = new ProductListE();
            // ToString turns DBNull text cells into empty strings, while FixToInt and FixToDec
            // convert the number cells.
            model.PROD_PROD_NO = dr["PROD_PROD_NO"].ToString();
            model.PROD_NAME = dr["PROD_NAME"].ToString();
            model.PROD_CLASS_ID = Method.FixToInt(dr["PROD_CLASS_ID"]);
            model.PROD_SPEC = dr["PROD_SPEC"].ToString();
            model.PROD_UNIT_PRICE = Method.FixToDec(dr["PROD_UNIT_PRICE"]);
            model.PROD_UNIT_MEASURE = Method.FixToInt(dr["PROD_UNIT_MEASURE"]);
            model.PROD_UNIT_NAME = dr["PROD_UNIT_NAME"].ToString();
            model.PROD_MINI_PRICE = Method.FixToDec(dr["PROD_MINI_PRICE"]);
            // A NULL date becomes DateTime.MinValue; Params turns MinValue back into DBNull, but
            // only for PROD_CREATE_DT.
            model.PROD_MAINT_DT = dr["PROD_MAINT_DT"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(dr["PROD_MAINT_DT"]);
            model.PROD_DESC = dr["PROD_DESC"].ToString();
            model.PROD_REMARK = dr["PROD_REMARK"].ToString();
            // NULL is read as false.
            model.PORD_STOP_FG = dr["PORD_STOP_FG"] != DBNull.Value && Convert.ToBoolean(dr["PORD_STOP_FG"]);
            model.PROD_PICTURE = dr["PROD_PICTURE"].ToString();
            model.PROD_TYP_CD = Method.FixToInt(dr["PROD_TYP_CD"]);
            model.PROD_EXPIRY = Method.FixToInt(dr["PROD_EXPIRY"]);
            model.PROD_EXPIRY_UNIT = Method.FixToInt(dr["PROD_EXPIRY_UNIT"]);
            model.PROD_CREATE_BY = dr["PROD_CREATE_BY"].ToString();
            model.PROD_CREATE_DT = dr["PROD_CREATE_DT"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(dr["PROD_CREATE_DT"]);
            model.PROD_LST_MAINT_BY = dr["PROD_LST_MAINT_BY"].ToString();
            model.PROD_LST_MAINT_DT = dr["PROD_LST_MAINT_DT"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(dr["PROD_LST_MAINT_DT"]);
            return model;
        }

        /// <summary>
        /// PROD_UNIT_MEASURE is sent as text. An empty or null PROD_PICTURE is stored as NULL;
        /// otherwise its UTF-16 bytes (Encoding.Unicode, two per character) go into the Image
        /// column, so "a.jpg" becomes 10 bytes. PROD_CREATE_DT of MinValue is sent as NULL, while
        /// PROD_LST_MAINT_DT is sent as it is.
        /// </summary>
        private static SqlParameter[] Params(ProductListE model)
        {
            return new SqlParameter[] {
                Param("@PROD_PROD_NO", model.PROD_PROD_NO), Param("@PROD_NAME", model.PROD_NAME), Param("@PROD_CLASS_ID", model.PROD_CLASS_ID),
                Param("@PROD_SPEC", model.PROD_SPEC), Param("@PROD_UNIT_PRICE", model.PROD_UNIT_PRICE), Param("@PROD_UNIT_MEASURE", model.PROD_UNIT_MEASURE.ToString()),
                Param("@PROD_MINI_PRICE", model.PROD_MINI_PRICE), Param("@PROD_DESC", model.PROD_DESC), Param("@PROD_REMARK", model.PROD_REMARK),
                Param("@PORD_STOP_FG", model.PORD_STOP_FG), Param("@PROD_TYP_CD", model.PROD_TYP_CD), Param("@PROD_EXPIRY", model.PROD_EXPIRY),
                Param("@PROD_EXPIRY_UNIT", model.PROD_EXPIRY_UNIT), Param("@PROD_CREATE_BY", model.PROD_CREATE_BY), Param("@PROD_CREATE_DT", model.PROD_CREATE_DT == DateTime.MinValue ? (object)DBNull.Value : model.PROD_CREATE_DT),
                Param("@PROD_LST_MAINT_BY", model.PROD_LST_MAINT_BY), Param("@PROD_LST_MAINT_DT", model.PROD_LST_MAINT_DT),
                new SqlParameter("@PROD_PICTURE", SqlDbType.Image) { Value = string.IsNullOrEmpty(model.PROD_PICTURE) ? (object)DBNull.Value : System.Text.Encoding.Unicode.GetBytes(model.PROD_PICTURE) } };
        }

        /// <summary>
        /// 新增产品 (图片为文件名)；编号、名称也记入市场分析的产品画面与推广读的 PROD_PROD_CD、PROD_SHORT_DESC，修改时名称同步；
        /// 销售状态 PORD_SALES_STATUS 记 0 (在售)，市场分析的产品选择 (SearchType) 只列在售产品
        /// </summary>
        public bool Add(ProductListE model)
        {
            // @PROD_PROD_NO and @PROD_NAME are each referenced twice in VALUES, so Params needs no
            // extra entries for PROD_PROD_CD and PROD_SHORT_DESC. True when a row was inserted.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO PRODUCT (PROD_PROD_NO, PROD_PROD_CD, PROD_NAME, PROD_SHORT_DESC, PROD_CLASS_ID, PROD_SPEC, PROD_UNIT_PRICE, PROD_UNIT_MEASURE,
 PROD_MINI_PRICE, PROD_DESC, PROD_REMARK, PORD_STOP_FG, PROD_PICTURE, PROD_TYP_CD, PROD_EXPIRY, PROD_EXPIRY_UNIT, PROD_CREATE_BY, PROD_CREATE_DT, PROD_LST_MAINT_BY, PROD_LST_MAINT_DT, PORD_SALES_STATUS)
 VALUES (@PROD_PROD_NO, @PROD_PROD_NO, @PROD_NAME, @PROD_NAME, @PROD_CLASS_ID, @PROD_SPEC, @PROD_UNIT_PRICE, @PROD_UNIT_MEASURE, @PROD_MINI_PRICE, @PROD_DESC, @PROD_REMARK, @PORD_STOP_FG,
 @PROD_PICTURE, @PROD_TYP_CD, @PROD_EXPIRY, @PROD_EXPIRY_UNIT, @PROD_CREATE_BY, @PROD_CREATE_DT, @PROD_LST_MAINT_BY, @PROD_LST_MAINT_DT, 0)", Params(model)) > 0;
        }

        /// <summary>
        /// 修改产品 (产品编号、建立人与时间不变)
        /// </summary>
        public bool Update(ProductListE model)
        {
            // PROD_PROD_CD, PROD_CREATE_BY, PROD_CREATE_DT and PORD_SALES_STATUS are not in SET,
            // so they keep their inserted values, and the create parameters are sent but not
            // referenced. False when no row has the number.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE PRODUCT SET PROD_NAME = @PROD_NAME, PROD_SHORT_DESC = @PROD_NAME, PROD_CLASS_ID = @PROD_CLASS_ID, PROD_SPEC = @PROD_SPEC,
 PROD_UNIT_PRICE = @PROD_UNIT_PRICE, PROD_UNIT_MEASURE = @PROD_UNIT_MEASURE, PROD_MINI_PRICE = @PROD_MINI_PRICE, PROD_DESC = @PROD_DESC, PROD_REMARK = @PROD_REMARK,
 PORD_STOP_FG = @PORD_STOP_FG, PROD_PICTURE = @PROD_PICTURE, PROD_TYP_CD = @PROD_TYP_CD, PROD_EXPIRY = @PROD_EXPIRY, PROD_EXPIRY_UNIT = @PROD_EXPIRY_UNIT,
 PROD_LST_MAINT_BY = @PROD_LST_MAINT_BY, PROD_LST_MAINT_DT = @PROD_LST_MAINT_DT WHERE PROD_PROD_NO = @PROD_PROD_NO", Params(model)) > 0;
        }

        /// <summary>
        /// 产品列表第 pageIndex 页 (where 以 " AND ..." 起首，order 如 "PROD_NAME DESC"，空时按产品编号)；PROD_CLASS_NM 为类别名称 (PROD_CLASS_ID 是代码表 PROD_TYP_CD 的代码，ProductInfo 与产品导入所选)
        /// </summary>
        public DataTable GetProductList(int pageSize, int pageIndex, out int recordCount, string where, string order)
        {
            // PROD_PROD_NO IS NOT NULL is always the first condition, so where can start with AND.
            // The class name comes from CODE_DESCR type PROD_TYP_CD, matched on PROD_CLASS_ID cast
            // to text.
            string query = @"SELECT P.PROD_PROD_NO, P.PROD_NAME, P.PROD_CLASS_ID, C.CDE_CODE_DESCR AS PROD_CLASS_NM, P.PROD_SPEC, P.PROD_UNIT_MEASURE,
 P.PROD_UNIT_PRICE, P.PORD_STOP_FG FROM PRODUCT P LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'PROD_TYP_CD' AND C.CDE_CODE = CAST(P.PROD_CLASS_ID AS nvarchar(10))
 WHERE P.PROD_PROD_NO IS NOT NULL " + where;
            System.Data.SqlClient.SqlParameter[] param = {
                Param("@QueryStr", query), Param("@PageSize", pageSize), Param("@PageCurrent", pageIndex),
                new System.Data.SqlClient.SqlParameter("@RecordsCount", SqlDbType.Int), new System.Data.SqlClient.SqlParameter("@PageCount", SqlDbType.Int),
                Param("@FdOrder", string.IsNullOrEmpty(order.Trim()) ? "PROD_PROD_NO" : order)
            };
            // Indexes 3 and 4 are @RecordsCount and @PageCount; index 3 is read back below, so the
            // array order must not change.
            param[3].Direction = ParameterDirection.Output;
            param[4].Direction = ParameterDirection.Output;
            DataTable dt = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref dt, param);
            recordCount = (int)param[3].Value;
            return dt;
        }

        /// <summary>
        /// 记下产品最近售出 (赢单) 的时间 (PROD_SALE_DT)
        /// </summary>
        public void ChangeProductSaleDate(string prodNo, DateTime saleDate)
        {
            // A null prodNo is sent as an empty string, which only matches a product whose number
            // is empty.
            database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE PRODUCT SET PROD_SALE_DT = @DT WHERE PROD_PROD_NO = @NO",
                new SqlParameter("@DT", saleDate), new SqlParameter("@NO", prodNo ?? ""));
        }

        /// <summary>
        /// 引用此产品的订单明细 (SALES_ORDER_DETAIL) 与促销产品 (PROMO_PROD_REL) 笔数
        /// </summary>
        public int GetReferenceCount(string prodNo)
        {
            DataTable dt;
            // The two scalar subqueries add into one value in one row: 2 order details and 1
            // promotion row give 3, and 0 means nothing refers to the product.
            database.LoadData(CommandType.Text, "SELECT (SELECT COUNT(1) FROM SALES_ORDER_DETAIL WHERE SOD_PROD_NO = @NO) + (SELECT COUNT(1) FROM PROMO_PROD_REL WHERE PPD_PROD_CD = @NO)",
                out dt, Param("@NO", prodNo));
            return Convert.ToInt32(dt.Rows[0][0]);
        }
        /// <summary>
        /// 删除产品
        /// </summary>
        public bool Delete(string prodNo)
        {
            // Deletes without looking at references; GetReferenceCount is the separate check. True
            // when a row was deleted.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM PRODUCT WHERE PROD_PROD_NO = @NO", Param("@NO", prodNo)) > 0;
        }
        /// <summary>
        /// 导出产品：fields 为 "列 AS [名称]" 的列表，where 以 " AND ..." 起首 (PRODUCT 的列与类别名称 PROD_CLASS_NM)，order 空时按产品编号
        /// </summary>
        public DataTable GetExportList(string fields, string where, string order)
        {
            DataTable dt = null;
            // fields goes straight into the select list and may name any PRODUCT column or
            // PROD_CLASS_NM, because the derived table X exposes both, and order sees the same
            // columns. An all-space order falls back to PROD_PROD_NO.
            database.LoadData(CommandType.Text, "SELECT " + fields + @" FROM (SELECT P.*, C.CDE_CODE_DESCR AS PROD_CLASS_NM FROM PRODUCT P
 LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'PROD_TYP_CD' AND C.CDE_CODE = CAST(P.PROD_CLASS_ID AS nvarchar(10))) X
 WHERE X.PROD_PROD_NO IS NOT NULL " + where + " ORDER BY " + (string.IsNullOrEmpty(order.Trim()) ? "PROD_PROD_NO" : order), ref dt);
            return dt;
        }
    }
}
