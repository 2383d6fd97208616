/*
 * Loads and saves competitor records in RIVALIFO together with three child tables keyed by the
 * competitor number: contacts in RIVALLINK, products in RIVALPROD and activities in RIVALPLOY. The
 * readers map rows to entities, keeping NULL prices and dates as null and reading NULL flags as
 * false. Save writes the parent and every changed child inside one transaction on the helper's
 * connection, and SaveRow picks insert, update or delete from each child's status code. GetList
 * hands a composed query to the Pagination stored procedure, and Delete clears the children before
 * the parent in one batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.MarketAnalysis;

namespace Lorrolio.CRMS.DAL.MarketAnalysis
{
    /// <summary>
    /// 竞争对手 (RIVALIFO) 及其联系方式 (RIVALLINK)、产品 (RIVALPROD)、活动 (RIVALPLOY) 的数据访问
    /// </summary>
    public class FellowTraderDA
    {
        /// <summary>
        /// One helper instance shared by every FellowTraderDA object.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Returns null when no row matches. String columns go through ToString, so NULL values
        /// come back as empty strings, and the create and maintenance dates are not loaded.
        /// </summary>
        public FellowTrader GetModel(string key)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM RIVALIFO WHERE RIVA_NO = @RIVA_NO", ref dt, SqlHelperExtensions.Param("@RIVA_NO", key));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            FellowTrader model = new FellowTrader();
            model.RIVA_NO = row["RIVA_NO"].ToString();
            model.RIVA_NAME = row["RIVA_NAME"].ToString();
            model.RIVA_MARK_AREA = row["RIVA_MARK_AREA"].ToString();
            model.RIVA_PRINCIPAL = row["RIVA_PRINCIPAL"].ToString();
            model.RIVA_INDUSTRY = row["RIVA_INDUSTRY"].ToString();
            model.RIVA_INTRO = row["RIVA_INTRO"].ToString();
            model.RIVA_CREATE_BY = row["RIVA_CREATE_BY"].ToString();
            model.RIVA_LST_MAINT_BY = row["RIVA_LST_MAINT_BY"].ToString();
            return model;
        }

        public List<FellowTraderLink> GetLinkList(string key)
        {
            DataTable dt = null;
            // The CODE_DESCR join compares the numeric type code with CDE_CODE after casting it to
            // nvarchar(10). A type with no description gives an empty RIVL_TYPE_DESCR instead of
            // dropping the contact. Rows come back in RIVL_ID order.
            database.LoadData(CommandType.Text, "SELECT l.*, c.CDE_CODE_DESCR FROM RIVALLINK l LEFT JOIN CODE_DESCR c ON c.CDE_INT_TYP_CD = 'Rivl_type_cd' AND c.CDE_CODE = CAST(l.RIVL_TYPE_CD AS nvarchar(10)) WHERE l.RIVL_NO = @NO ORDER BY l.RIVL_ID",
                ref dt, SqlHelperExtensions.Param("@NO", key));
            List<FellowTraderLink> list = new List<FellowTraderLink>();
            foreach (DataRow row in dt.Rows)
            {
                FellowTraderLink model = new FellowTraderLink();
                // RIVL_ID goes through Convert.ToInt32 and cannot be NULL here. The type code goes
                // through Method.FixToInt on its string form instead.
                model.RIVL_ID = Convert.ToInt32(row["RIVL_ID"]);
                model.RIVL_TYPE_CD = Method.FixToInt(row["RIVL_TYPE_CD"].ToString());
                model.RIVL_TYPE_DESCR = row["CDE_CODE_DESCR"].ToString();
                model.RIVL_VALUE = row["RIVL_VALUE"].ToString();
                list.Add(model);
            }
            return list;
        }

        public List<FellowTraderProd> GetProdList(string key)
        {
            DataTable dt = null;
            // Products come back in RIVP_ID order, the same id that Save later uses to match rows
            // for update and delete.
            database.LoadData(CommandType.Text, "SELECT * FROM RIVALPROD WHERE RIVP_NO = @NO ORDER BY RIVP_ID", ref dt, SqlHelperExtensions.Param("@NO", key));
            List<FellowTraderProd> list = new List<FellowTraderProd>();
            foreach (DataRow row in dt.Rows)
            {
                FellowTraderProd model = new FellowTraderProd();
                model.RIVP_ID = Convert.ToInt32(row["RIVP_ID"]);
                model.RIVP_NAME = row["RIVP_NAME"].ToString();
                model.RIVP_CLASS = row["RIVP_CLASS"].ToString();
                model.RIVP_TYPE = row["RIVP_TYPE"].ToString();
                model.RIVP_UNIT = row["RIVP_UNIT"].ToString();
                // A NULL price stays null rather than 0, and a NULL RIVP_MAIN reads as false.
                model.RIVP_PRICE = row["RIVP_PRICE"] == DBNull.Value ? (decimal?)null : Convert.ToDecimal(row["RIVP_PRICE"]);
                model.RIVP_MAIN = row["RIVP_MAIN"] != DBNull.Value && Convert.ToBoolean(row["RIVP_MAIN"]);
                list.Add(model);
            }
            return list;
        }

        public List<FellowTraderPloy> GetPloyList(string key)
        {
            DataTable dt = null;
            // Activities come back in RIVY_ID order. The list query in GetList instead takes the
            // latest RIVY_DT as the current activity.
            database.LoadData(CommandType.Text, "SELECT * FROM RIVALPLOY WHERE RIVY_NO = @NO ORDER BY RIVY_ID", ref dt, SqlHelperExtensions.Param("@NO", key));
            List<FellowTraderPloy> list = new List<FellowTraderPloy>();
            foreach (DataRow row in dt.Rows)
            {
                FellowTraderPloy model = new FellowTraderPloy();
                model.RIVY_ID = Convert.ToInt32(row["RIVY_ID"]);
                model.RIVY_TITLE = row["RIVY_TITLE"].ToString();
                // A NULL activity date stays null.
                model.RIVY_DT = row["RIVY_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["RIVY_DT"]);
                model.RIVY_PLACE = row["RIVY_PLACE"].ToString();
                model.RIVY_PRINCIPAL = row["RIVY_PRINCIPAL"].ToString();
                model.RIVY_CLASS = row["RIVY_CLASS"].ToString();
                model.RIVY_TEXT = row["RIVY_TEXT"].ToString();
                model.RIVY_RESULT = row["RIVY_RESULT"].ToString();
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 新增 (isNew) 或修改竞争对手，并按各行的状态 (1 新增，2 修改，3 删除) 保存其联系方式、产品、活动
        /// </summary>
        public bool Save(FellowTrader model, bool isNew)
        {
            // The helper's connection is opened here and closed in finally. Every statement below
            // passes tran, so all of them run on this connection inside the one transaction.
            SqlConnection conn = (SqlConnection)database.Conn;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                // The insert fills both create and maintain stamps from the database's GETDATE().
                // The update leaves the create columns alone, so @CREATE_BY is bound in both cases
                // but used only by the insert.
                string sql = isNew
                    ? "INSERT INTO RIVALIFO (RIVA_NO, RIVA_NAME, RIVA_PRINCIPAL, RIVA_MARK_AREA, RIVA_INDUSTRY, RIVA_INTRO, RIVA_CREATE_DT, RIVA_CREATE_BY, RIVA_LST_MAINT_DT, RIVA_LST_MAINT_BY) VALUES (@NO, @NAME, @PRINCIPAL, @AREA, @INDUSTRY, @INTRO, GETDATE(), @CREATE_BY, GETDATE(), @MAINT_BY)"
                    : "UPDATE RIVALIFO SET RIVA_NAME = @NAME, RIVA_PRINCIPAL = @PRINCIPAL, RIVA_MARK_AREA = @AREA, RIVA_INDUSTRY = @INDUSTRY, RIVA_INTRO = @INTRO, RIVA_LST_MAINT_DT = GETDATE(), RIVA_LST_MAINT_BY = @MAINT_BY WHERE RIVA_NO = @NO";
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran,
                    SqlHelperExtensions.Param("@NO", model.RIVA_NO), SqlHelperExtensions.Param("@NAME", model.RIVA_NAME),
                    SqlHelperExtensions.Param("@PRINCIPAL", model.RIVA_PRINCIPAL), SqlHelperExtensions.Param("@AREA", model.RIVA_MARK_AREA),
                    SqlHelperExtensions.Param("@INDUSTRY", model.RIVA_INDUSTRY), SqlHelperExtensions.Param("@INTRO", model.RIVA_INTRO),
                    SqlHelperExtensions.Param("@CREATE_BY", model.RIVA_CREATE_BY), SqlHelperExtensions.Param("@MAINT_BY", model.RIVA_LST_MAINT_BY));
                // A null child list counts as empty. Each child is matched by competitor number
                // plus its own id, so ids must be unique within one competitor for an update or
                // delete to hit a single row. Every child stamp, including the create columns on
                // insert, uses RIVA_LST_MAINT_BY as @BY.
                foreach (FellowTraderLink l in model.RIVA_LINK ?? new List<FellowTraderLink>())
                {
                    // All parameters are passed whichever statement SaveRow picks; for example,
                    // the delete ignores @TYPE and @VALUE.
                    SaveRow(tran, l.RIVL_STATUS,
                        "INSERT INTO RIVALLINK (RIVL_NO, RIVL_ID, RIVL_TYPE_CD, RIVL_VALUE, RIVL_CREATE_DT, RIVL_CREATE_BY, RIVL_LST_MAINT_DT, RIVL_LST_MAINT_BY) VALUES (@NO, @ID, @TYPE, @VALUE, GETDATE(), @BY, GETDATE(), @BY)",
                        "UPDATE RIVALLINK SET RIVL_TYPE_CD = @TYPE, RIVL_VALUE = @VALUE, RIVL_LST_MAINT_DT = GETDATE(), RIVL_LST_MAINT_BY = @BY WHERE RIVL_NO = @NO AND RIVL_ID = @ID",
                        "DELETE FROM RIVALLINK WHERE RIVL_NO = @NO AND RIVL_ID = @ID",
                        SqlHelperExtensions.Param("@NO", model.RIVA_NO), SqlHelperExtensions.Param("@ID", l.RIVL_ID), SqlHelperExtensions.Param("@BY", model.RIVA_LST_MAINT_BY),
                        SqlHelperExtensions.Param("@TYPE", l.RIVL_TYPE_CD), SqlHelperExtensions.Param("@VALUE", l.RIVL_VALUE));
                }
                foreach (FellowTraderProd p in model.RIVA_PROD ?? new List<FellowTraderProd>())
                {
                    SaveRow(tran, p.RIVP_STATUS,
                        "INSERT INTO RIVALPROD (RIVP_NO, RIVP_ID, RIVP_NAME, RIVP_CLASS, RIVP_TYPE, RIVP_UNIT, RIVP_PRICE, RIVP_MAIN, RIVP_CREATE_DT, RIVP_CREATE_BY, RIVP_LST_MAINT_DT, RIVP_LST_MAINT_BY) VALUES (@NO, @ID, @NAME, @CLASS, @TYPE, @UNIT, @PRICE, @MAIN, GETDATE(), @BY, GETDATE(), @BY)",
                        "UPDATE RIVALPROD SET RIVP_NAME = @NAME, RIVP_CLASS = @CLASS, RIVP_TYPE = @TYPE, RIVP_UNIT = @UNIT, RIVP_PRICE = @PRICE, RIVP_MAIN = @MAIN, RIVP_LST_MAINT_DT = GETDATE(), RIVP_LST_MAINT_BY = @BY WHERE RIVP_NO = @NO AND RIVP_ID = @ID",
                        "DELETE FROM RIVALPROD WHERE RIVP_NO = @NO AND RIVP_ID = @ID",
                        SqlHelperExtensions.Param("@NO", model.RIVA_NO), SqlHelperExtensions.Param("@ID", p.RIVP_ID), SqlHelperExtensions.Param("@BY", model.RIVA_LST_MAINT_BY),
                        SqlHelperExtensions.Param("@NAME", p.RIVP_NAME), SqlHelperExtensions.Param("@CLASS", p.RIVP_CLASS), SqlHelperExtensions.Param("@TYPE", p.RIVP_TYPE),
                        SqlHelperExtensions.Param("@UNIT", p.RIVP_UNIT), SqlHelperExtensions.Param("@PRICE", p.RIVP_PRICE), SqlHelperExtensions.Param("@MAIN", p.RIVP_MAIN));
                }
                foreach (FellowTraderPloy y in model.RIVA_PLOY ?? new List<FellowTraderPloy>())
                {
                    SaveRow(tran, y.RIVY_STATUS,
                        "INSERT INTO RIVALPLOY (RIVY_NO, RIVY_ID, RIVY_TITLE, RIVY_DT, RIVY_PLACE, RIVY_PRINCIPAL, RIVY_CLASS, RIVY_TEXT, RIVY_RESULT, RIVY_CREATE_DT, RIVY_CREATE_BY, RIVY_LST_MAINT_DT, RIVY_LST_MAINT_BY) VALUES (@NO, @ID, @TITLE, @DT, @PLACE, @PRINCIPAL, @CLASS, @TEXT, @RESULT, GETDATE(), @BY, GETDATE(), @BY)",
                        "UPDATE RIVALPLOY SET RIVY_TITLE = @TITLE, RIVY_DT = @DT, RIVY_PLACE = @PLACE, RIVY_PRINCIPAL = @PRINCIPAL, RIVY_CLASS = @CLASS, RIVY_TEXT = @TEXT, RIVY_RESULT = @RESULT, RIVY_LST_MAINT_DT = GETDATE(), RIVY_LST_MAINT_BY = @BY WHERE RIVY_NO = @NO AND RIVY_ID = @ID",
                        "DELETE FROM RIVALPLOY WHERE RIVY_NO = @NO AND RIVY_ID = @ID",
                        SqlHelperExtensions.Param("@NO", model.RIVA_NO), SqlHelperExtensions.Param("@ID", y.RIVY_ID), SqlHelperExtensions.Param("@BY", model.RIVA_LST_MAINT_BY),
                        SqlHelperExtensions.Param("@TITLE", y.RIVY_TITLE), SqlHelperExtensions.Param("@DT", y.RIVY_DT), SqlHelperExtensions.Param("@PLACE", y.RIVY_PLACE),
                        SqlHelperExtensions.Param("@PRINCIPAL", y.RIVY_PRINCIPAL), SqlHelperExtensions.Param("@CLASS", y.RIVY_CLASS), SqlHelperExtensions.Param("@TEXT", y.RIVY_TEXT),
                        SqlHelperExtensions.Param("@RESULT", y.RIVY_RESULT));
                }
                // The commit is reached only after the parent and every child statement have run
                // without an exception.
                tran.Commit();
                return true;
            }
            catch
            {
                // Any exception from the parent or a child rolls back the whole save and is
                // reported as false, and the exception itself is discarded.
                tran.Rollback();
                return false;
            }
            finally
            {
                // Runs after both commit and rollback, so the connection is never left open by
                // this method.
                conn.Close();
            }
        }

        /// <summary>
        /// Status 1 inserts, 2 updates and 3 deletes. Any other value, such as 0 for an unchanged
        /// row, skips the row without a database call.
        /// </summary>
        private void SaveRow(SqlTransaction tran, int status, string insert, string update, string delete, params SqlParameter[] param)
        {
            string sql = status == 1 ? insert : status == 2 ? update : status == 3 ? delete : null;
            if (sql != null)
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, sql, tran, param);
            }
        }

        /// <summary>
        /// 竞争对手列表第 pageIndex 页：名称、负责人、联系方式 (第一条)、最近活动、主要产品
        /// </summary>
        public DataTable GetList(int pageIndex, int pageSize, string strWhere, string strSort, ref int recordCount)
        {
            // Each listed competitor gets three correlated subqueries: the contact with the lowest
            // RIVL_ID, the activity with the latest RIVY_DT, and the product with the lowest
            // RIVP_ID among those flagged main. Each is NULL when nothing matches. strWhere
            // follows "WHERE 1 = 1", so it must be empty or start with AND.
            string query = "SELECT r.RIVA_NO, r.RIVA_NAME, r.RIVA_PRINCIPAL, r.RIVA_CREATE_DT,"
                + " (SELECT TOP 1 l.RIVL_VALUE FROM RIVALLINK l WHERE l.RIVL_NO = r.RIVA_NO ORDER BY l.RIVL_ID) AS RIVL_VALUE,"
                + " (SELECT TOP 1 y.RIVY_TITLE FROM RIVALPLOY y WHERE y.RIVY_NO = r.RIVA_NO ORDER BY y.RIVY_DT DESC) AS RIVY_TITLE,"
                + " (SELECT TOP 1 p.RIVP_NAME FROM RIVALPROD p WHERE p.RIVP_NO = r.RIVA_NO AND p.RIVP_MAIN = 1 ORDER BY p.RIVP_ID) AS RIVP_NAME"
                + " FROM RIVALIFO r WHERE 1 = 1 " + strWhere;
            // Parameters of the Pagination procedure: the full query text (up to 4000 characters),
            // the page size and current page going in, the record count and page count coming out,
            // and the ORDER BY text.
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
            // A blank sort falls back to RIVA_CREATE_DT DESC.
            param[5].Value = string.IsNullOrEmpty(strSort.Trim()) ? "RIVA_CREATE_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // The total is read from the output parameter after LoadData returns; the cast expects
            // the procedure to have set it.
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 删除竞争对手及其联系方式、产品、活动
        /// </summary>
        public void Delete(string key)
        {
            // A single batch that deletes the three child tables before the parent row.
            database.ExecuteNonqueryWithParam(CommandType.Text,
                "DELETE FROM RIVALLINK WHERE RIVL_NO = @NO; DELETE FROM RIVALPROD WHERE RIVP_NO = @NO; DELETE FROM RIVALPLOY WHERE RIVY_NO = @NO; DELETE FROM RIVALIFO WHERE RIVA_NO = @NO",
                SqlHelperExtensions.Param("@NO", key));
        }
    }
}
