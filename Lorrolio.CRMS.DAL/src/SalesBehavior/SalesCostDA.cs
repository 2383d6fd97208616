/*
 * Reads and writes sales cost sheets (SALES_COSTS, keyed by SCS_KEY) and their line items
 * (SALES_COSTS_ITEM, whose SCI_KEY holds the owning SCS_KEY and whose SCI_ID numbers the lines)
 * through one shared SqlHelper. Header and item writes are usually paired: a header insert or
 * update is followed by deleting every item under that key and inserting the new lines again. The
 * older methods run these steps in one transaction on database.Conn, opening it if closed and
 * always closing it afterwards. The CostBL region issues separate parameterized calls and expects
 * item rows shaped like the GetCostDetail result. Several read methods append caller-supplied SQL
 * fragments directly after "WHERE 1 = 1".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SalesBehavior;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// Holds no state of its own apart from the shared helper and a query template, so instances
    /// are interchangeable.
    /// </summary>
    public class SalesCostDA
    {

        /// <summary>
        /// Every method goes through this instance; the transactional methods also take its Conn
        /// and begin their transactions on it, so they share the helper's connection.
        /// </summary>
        private SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Composite format template: {0} sits inside quotes and is filled by
        /// GetSalesChanceByCustNo only after EscapeSql has doubled any single quotes.
        /// </summary>
        private static readonly string SEARCH_SALES_CHANCE = "select SRF_NO from dbo.SALES_REFERRL where SRF_CUST_KEY ='{0}' and SRF_STATUS = 0";

        #region SalesCosts

        //获取费用主键
        public int GetMaxId()
        {
            // Whatever GetMaxID returns for SCS_KEY is used unchanged by Add as the new header
            // key.
            return database.GetMaxID("SCS_KEY", "SALES_COSTS");
        }

        public bool Exists(string SCS_KEY)
        {
            // Passes a count query to database.Exists, with the key bound as a VarChar parameter
            // rather than spliced into the text.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from SALES_COSTS");
            strSql.Append(" where SCS_KEY= @SCS_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@SCS_KEY", SqlDbType.VarChar)			};
            parameters[0].Value = SCS_KEY;

            return database.Exists(strSql.ToString(), parameters);
        }

        public string Add(Lorrolio.CRMS.Entities.SalesBehavior.SalesCostData model)
        {
            // Overwrites any key already set on the model; the caller receives the assigned key as
            // the return value.
            model.ScsKey = GetMaxId().ToString();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into SALES_COSTS(");
            strSql.Append("SCS_KEY,SCS_COSTS_DT,SCS_TOTAL_AMT,SCS_EMP_NO,SCS_STATUS,SCS_CREATE_BY,SCS_CREATE_DT,SCS_LST_MAINT_BY,SCS_LST_MAINT_DT,SCS_REMARK,SCS_DEFAULT)");
            strSql.Append(" values (");
            strSql.Append("@SCS_KEY,@SCS_COSTS_DT,@SCS_TOTAL_AMT,@SCS_EMP_NO,@SCS_STATUS,@SCS_CREATE_BY,@SCS_CREATE_DT,@SCS_LST_MAINT_BY,@SCS_LST_MAINT_DT,@SCS_REMARK,@SCS_DEFAULT)");
            // The parameter order must match the column list above, because values are assigned by
            // index 0 to 10 in the same order.
            SqlParameter[] parameters = {
					new SqlParameter("@SCS_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_COSTS_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_TOTAL_AMT", SqlDbType.Money,8),
					new SqlParameter("@SCS_EMP_NO", SqlDbType.NVarChar),
					new SqlParameter("@SCS_STATUS", SqlDbType.Bit,1),
					new SqlParameter("@SCS_CREATE_BY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_CREATE_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_LST_MAINT_BY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_LST_MAINT_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_REMARK", SqlDbType.NVarChar),
					new SqlParameter("@SCS_DEFAULT", SqlDbType.NVarChar)};
            parameters[0].Value = model.ScsKey;
            parameters[1].Value = model.ScsCostsDt;
            parameters[2].Value = model.ScsTotalAmt;
            parameters[3].Value = model.ScsEmpNo;
            parameters[4].Value = model.ScsStatus;
            parameters[5].Value = model.ScsCreateBy;
            parameters[6].Value = model.ScsCreateDt;
            parameters[7].Value = model.ScsLstMaintBy;
            parameters[8].Value = model.ScsLstMaintDt;
            parameters[9].Value = model.ScsRemark;
            parameters[10].Value = model.ScsDefault;


            // The insert runs without a transaction, so a second caller could read the same
            // GetMaxId result before this row exists.
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
            return model.ScsKey;
        }

        public void Update(Lorrolio.CRMS.Entities.SalesBehavior.SalesCostData model)
        {
            // Rewrites every column except the key, including the SCS_CREATE_BY and SCS_CREATE_DT
            // creation fields, so the model must carry their current values or they are
            // overwritten.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update SALES_COSTS set ");
            strSql.Append("SCS_COSTS_DT=@SCS_COSTS_DT,");
            strSql.Append("SCS_TOTAL_AMT=@SCS_TOTAL_AMT,");
            strSql.Append("SCS_EMP_NO=@SCS_EMP_NO,");
            strSql.Append("SCS_STATUS=@SCS_STATUS,");
            strSql.Append("SCS_CREATE_BY=@SCS_CREATE_BY,");
            strSql.Append("SCS_CREATE_DT=@SCS_CREATE_DT,");
            strSql.Append("SCS_LST_MAINT_BY=@SCS_LST_MAINT_BY,");
            strSql.Append("SCS_LST_MAINT_DT=@SCS_LST_MAINT_DT,");
            strSql.Append("SCS_REMARK=@SCS_REMARK,");
            strSql.Append("SCS_DEFAULT=@SCS_DEFAULT");
            strSql.Append(" where SCS_KEY=@SCS_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@SCS_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_COSTS_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_TOTAL_AMT", SqlDbType.Money,8),
					new SqlParameter("@SCS_EMP_NO", SqlDbType.NVarChar),
					new SqlParameter("@SCS_STATUS", SqlDbType.Bit,1),
					new SqlParameter("@SCS_CREATE_BY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_CREATE_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_LST_MAINT_BY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_LST_MAINT_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_REMARK", SqlDbType.NVarChar),
					new SqlParameter("@SCS_DEFAULT", SqlDbType.NVarChar)};
            parameters[0].Value = model.ScsKey;
            parameters[1].Value = model.ScsCostsDt;
            parameters[2].Value = model.ScsTotalAmt;
            parameters[3].Value = model.ScsEmpNo;
            parameters[4].Value = model.ScsStatus;
            parameters[5].Value = model.ScsCreateBy;
            parameters[6].Value = model.ScsCreateDt;
            parameters[7].Value = model.ScsLstMaintBy;
            parameters[8].Value = model.ScsLstMaintDt;
            parameters[9].Value = model.ScsRemark;
            parameters[10].Value = model.ScsDefault;

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }

        public void Delete(string SCS_KEY)
        {

            // Removes only the header row; the SALES_COSTS_ITEM rows under this key are left in
            // place (DeleteCostAndItem and DeleteCost remove both).
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete SALES_COSTS ");
            strSql.Append(" where SCS_KEY=@SCS_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@SCS_KEY", SqlDbType.VarChar)			};
            parameters[0].Value = SCS_KEY;

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }

        public SalesCostData GetModelByKey(string salesCostKey)
        {
            // The key is embedded as a quoted literal after EscapeSql doubles its quotes; a null
            // key becomes an empty literal because concatenation treats null as "".
            string SqlStr = "select * from SALES_COSTS where SCS_KEY ='" + EscapeSql(salesCostKey) + "'";

            // A new object is always returned, even when no row matches, so callers can't test the
            // result for null to detect a missing key.
            SalesCostData ds = new SalesCostData();
            database.LoadData(SqlStr, ds, "SALES_COSTS");

            return ds;

        }

        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from SALES_COSTS ");
            // strWhere must not be null because Trim would throw; an empty or whitespace-only
            // string yields the whole table ordered by key.
            if (strWhere.Trim() != "")
            {
                // The fragment is appended as raw SQL, so it must already be valid T-SQL with any
                // literals quoted by the caller.
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by SCS_KEY ");
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "SALES_COSTS");
            return ds;
        }
        /// <summary>
        /// 根据费用主键修改SALES_COSTS中的SCS_STATUS,将状态改为1.
        /// </summary>
        public void CheckCostForm(string custKey, string editBy)
        {
            // The parameter named custKey is matched against SCS_KEY, so callers pass the cost
            // sheet key here; SCS_STATUS is set to '1' together with the maintainer name and the
            // current time.
            string strSql = "update dbo.SALES_COSTS set SCS_STATUS='1',SCS_LST_MAINT_BY=@SCS_LST_MAINT_BY,SCS_LST_MAINT_DT=@SCS_LST_MAINT_DT where SCS_KEY=@SCS_KEY";
            SqlParameter[] parameters = {
					new SqlParameter("@SCS_LST_MAINT_BY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_LST_MAINT_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_KEY", SqlDbType.NVarChar)};
            // Null arguments are sent as empty strings instead of DBNull, so a null key matches
            // only a row whose key is the empty string.
            parameters[0].Value = editBy ?? string.Empty;
            parameters[1].Value = System.DateTime.Now;
            parameters[2].Value = custKey ?? string.Empty;
            database.ExecuteNonqueryWithParam(strSql, parameters);
        }
        #endregion SalesCosts

        #region SalesCostsItem
        //获取费用主键
        public int GetMaxItemId(string costKey)
        {
            // Overload scoped to one cost sheet: the helper receives SCI_KEY = costKey as a
            // filter, so line numbers are computed within that sheet.
            return database.GetMaxID("SCI_ID", "SALES_COSTS_ITEM", "SCI_KEY", costKey);
        }

        public int GetMaxItemId()
        {
            // Unscoped overload over the whole item table; AddItem uses the scoped overload
            // instead.
            return database.GetMaxID("SCI_ID", "SALES_COSTS_ITEM");
        }

        public bool ItemExists(string SCI_KEY)
        {
            // SCI_KEY is the owning cost key, so this is true when the sheet has at least one
            // item, not when a particular line exists.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from SALES_COSTS_ITEM");
            strSql.Append(" where SCI_KEY= @SCI_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@SCI_KEY", SqlDbType.VarChar)			};
            parameters[0].Value = SCI_KEY;

            return database.Exists(strSql.ToString(), parameters);
        }

        public string AddItem(Lorrolio.CRMS.Entities.SalesBehavior.SalesCostsItemData model)
        {
            // Assigns the line number from the per-sheet overload, so the model's SciKey must
            // already be set before calling.
            model.SciId = GetMaxItemId(model.SciKey);
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into SALES_COSTS_ITEM(");
            strSql.Append("SCI_KEY,SCI_ID,SCI_COSTS_CONTENT,SCI_COSTS_TYPE_CD,SCI_COSTS_AMT,SCI_REMARK,SCI_DEFAULT,SCS_CUST_KEY,SCS_REFF_KEY)");
            strSql.Append(" values (");
            strSql.Append("@SCI_KEY,@SCI_ID,@SCI_COSTS_CONTENT,@SCI_COSTS_TYPE_CD,@SCI_COSTS_AMT,@SCI_REMARK,@SCI_DEFAULT,@SCS_CUST_KEY,@SCS_REFF_KEY)");
            SqlParameter[] parameters = {
					new SqlParameter("@SCI_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCI_ID", SqlDbType.Int,4),
					new SqlParameter("@SCI_COSTS_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@SCI_COSTS_TYPE_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@SCI_COSTS_AMT", SqlDbType.Money,8),
					new SqlParameter("@SCI_REMARK", SqlDbType.NVarChar),
					new SqlParameter("@SCI_DEFAULT", SqlDbType.NVarChar),
                    new SqlParameter("@SCS_CUST_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_REFF_KEY", SqlDbType.NVarChar)};
            parameters[0].Value = model.SciKey;
            parameters[1].Value = model.SciId;
            parameters[2].Value = model.SciCostsContent;
            parameters[3].Value = model.SciCostsTypeCd;
            parameters[4].Value = model.SciCostsAmt;
            parameters[5].Value = model.SciRemark;
            parameters[6].Value = model.SciDefault;
            parameters[7].Value = model.ScsCustKey;
            parameters[8].Value = model.ScsReffKey;

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
            // Returns the owning cost key, not the new line number; the new number is left in
            // model.SciId.
            return model.SciKey;
        }

        public void UpdateItem(Lorrolio.CRMS.Entities.SalesBehavior.SalesCostsItemData model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update SALES_COSTS_ITEM set ");
            strSql.Append("SCI_ID=@SCI_ID,");
            strSql.Append("SCI_COSTS_CONTENT=@SCI_COSTS_CONTENT,");
            strSql.Append("SCI_COSTS_TYPE_CD=@SCI_COSTS_TYPE_CD,");
            strSql.Append("SCI_COSTS_AMT=@SCI_COSTS_AMT,");
            strSql.Append("SCI_REMARK=@SCI_REMARK,");
            strSql.Append("SCI_DEFAULT=@SCI_DEFAULT,");
            strSql.Append("SCS_CUST_KEY=@SCS_CUST_KEY,");
            strSql.Append("SCS_REFF_KEY=@SCS_REFF_KEY");
            strSql.Append(" where SCI_KEY=@SCI_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@SCI_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCI_ID", SqlDbType.Int,4),
					new SqlParameter("@SCI_COSTS_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@SCI_COSTS_TYPE_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@SCI_COSTS_AMT", SqlDbType.Money,8),
					new SqlParameter("@SCI_REMARK", SqlDbType.NVarChar),
					new SqlParameter("@SCI_DEFAULT", SqlDbType.NVarChar),
                    new SqlParameter("@SCS_CUST_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_REFF_KEY", SqlDbType.NVarChar)};
            parameters[0].Value = model.SciKey;
            parameters[1].Value = model.SciId;
            parameters[2].Value = model.SciCostsContent;
            parameters[3].Value = model.SciCostsTypeCd;
            parameters[4].Value = model.SciCostsAmt;
            parameters[5].Value = model.SciRemark;
            parameters[6].Value = model.SciDefault;
            parameters[7].Value = model.ScsCustKey;
            parameters[8].Value = model.ScsReffKey;

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }

        public void DeleteItem(int SCI_ID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete SALES_COSTS_ITEM ");
            strSql.Append(" where SCI_ID=@SCI_ID");
            SqlParameter[] parameters = {
					new SqlParameter("@SCI_ID", SqlDbType.Int)			};
            parameters[0].Value = SCI_ID;

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }

        public DataSet GetItemList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from SALES_COSTS_ITEM ");
            // Same contract as GetList: strWhere must be non-null, blank means no filter, and any
            // other value is appended as raw SQL.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by SCI_KEY ");
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "SALES_COSTS_ITEM");
            return ds;
        }

        public DataSet GetItemListByCostKey(string costKey)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from SALES_COSTS_ITEM ");
            // A blank key returns items of all sheets; a null key throws at Trim. Filtered results
            // are ordered by line number.
            if (costKey.Trim() != "")
            {
                strSql.AppendFormat(" where SCI_KEY = '{0}' ", EscapeSql(costKey));
            }
            strSql.Append(" order by SCI_ID ");
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "SALES_COSTS_ITEM");
            return ds;
        }

        public void AddCostAndItem(SalesCostData scReal, SalesCostsItemData scItemReal)
        {
            #region //Add Cost
            // This overload leaves SCS_LST_MAINT_BY and SCS_LST_MAINT_DT out of the insert, so
            // they take whatever the table provides for omitted columns.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into SALES_COSTS(");
            strSql.Append("SCS_KEY,SCS_COSTS_DT,SCS_TOTAL_AMT,SCS_EMP_NO,SCS_STATUS,SCS_CREATE_BY,SCS_CREATE_DT,SCS_REMARK,SCS_DEFAULT)");
            strSql.Append(" values (");
            strSql.Append("@SCS_KEY,@SCS_COSTS_DT,@SCS_TOTAL_AMT,@SCS_EMP_NO,@SCS_STATUS,@SCS_CREATE_BY,@SCS_CREATE_DT,@SCS_REMARK,@SCS_DEFAULT)");
            SqlParameter[] parameters = {
					new SqlParameter("@SCS_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_COSTS_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_TOTAL_AMT", SqlDbType.Money,8),
					new SqlParameter("@SCS_EMP_NO", SqlDbType.NVarChar),
					new SqlParameter("@SCS_STATUS", SqlDbType.Bit,1),
					new SqlParameter("@SCS_CREATE_BY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_CREATE_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_REMARK", SqlDbType.NVarChar),
					new SqlParameter("@SCS_DEFAULT", SqlDbType.NVarChar)};
            parameters[0].Value = scReal.ScsKey;
            parameters[1].Value = scReal.ScsCostsDt;
            parameters[2].Value = scReal.ScsTotalAmt;
            parameters[3].Value = scReal.ScsEmpNo;
            parameters[4].Value = scReal.ScsStatus;
            parameters[5].Value = scReal.ScsCreateBy;
            parameters[6].Value = scReal.ScsCreateDt;
            parameters[7].Value = scReal.ScsRemark;
            parameters[8].Value = scReal.ScsDefault;

            #endregion

            #region ///Delete Old CostItem

            StringBuilder sbD = new StringBuilder();
            // Int32.Parse runs before the connection is opened, so a non-numeric key throws a
            // FormatException before anything is written; a numeric key is written into the text
            // unquoted.
            sbD.AppendFormat(string.Format("DELETE SALES_COSTS_ITEM WHERE SCI_KEY = {0}", Int32.Parse(scReal.ScsKey)));


            #endregion

            // The connection is opened only if it is closed, but the finally block closes it
            // whenever it is open, so a connection the caller had opened is closed as well.
            System.Data.Common.DbConnection conn = database.Conn;
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            // Header insert, removal of old items and each item insert share this transaction, so
            // a failure at any row undoes the header too.
            System.Data.Common.DbTransaction trans = conn.BeginTransaction();

            try
            {
                database.ExecuteNonqueryWithParam(System.Data.CommandType.Text, strSql.ToString(), trans, parameters);
                database.ExecuteNonquery(System.Data.CommandType.Text, sbD.ToString(), trans);

                StringBuilder sb = new StringBuilder();
                // Iterates the SALES_COSTS_ITEM table of the item dataset; a dataset without that
                // table makes the indexer return null and this line throw inside the try, which
                // rolls back the header insert.
                for (int i = 0; i < scItemReal.Tables["SALES_COSTS_ITEM"].Rows.Count; i++)
                {
                    DataRow DaR = scItemReal.Tables["SALES_COSTS_ITEM"].Rows[i];

                    // Overwrites each row's SCI_KEY with the header key, changing the caller's
                    // dataset, so items always attach to the sheet just inserted whatever key they
                    // carried.
                    DaR["SCI_KEY"] = scReal.ScsKey;

                    sb.Append("insert into SALES_COSTS_ITEM(");
                    sb.Append("SCI_KEY,SCI_ID,SCI_COSTS_CONTENT,SCI_COSTS_TYPE_CD,SCI_COSTS_AMT,SCI_REMARK,SCI_DEFAULT,SCS_CUST_KEY,SCS_REFF_KEY)");
                    sb.Append(" values (");
                    sb.Append("@SCI_KEY,@SCI_ID,@SCI_COSTS_CONTENT,@SCI_COSTS_TYPE_CD,@SCI_COSTS_AMT,@SCI_REMARK,@SCI_DEFAULT,@SCS_CUST_KEY,@SCS_REFF_KEY)");
                    // Each row gets freshly built SqlParameter objects, while sb is reused and
                    // cleared after execution so every command holds a single insert.
                    parameters = new SqlParameter[] { 
					new SqlParameter("@SCI_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCI_ID", SqlDbType.Int,4),
					new SqlParameter("@SCI_COSTS_CONTENT", SqlDbType.NVarChar),
					new SqlParameter("@SCI_COSTS_TYPE_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@SCI_COSTS_AMT", SqlDbType.Money,8),
					new SqlParameter("@SCI_REMARK", SqlDbType.NVarChar),
					new SqlParameter("@SCI_DEFAULT", SqlDbType.NVarChar),
                    new SqlParameter("@SCS_CUST_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_REFF_KEY", SqlDbType.NVarChar)};
                    // Values are passed as strings, and SqlClient converts them to each
                    // parameter's declared type (Int, SmallInt, Money) when the command runs; a
                    // DBNull cell becomes an empty string here.
                    parameters[0].Value = DaR["SCI_KEY"].ToString();
                    parameters[1].Value = DaR["SCI_ID"].ToString();
                    parameters[2].Value = DaR["SCI_COSTS_CONTENT"].ToString();
                    parameters[3].Value = DaR["SCI_COSTS_TYPE_CD"].ToString();
                    parameters[4].Value = DaR["SCI_COSTS_AMT"].ToString();
                    parameters[5].Value = DaR["SCI_REMARK"].ToString();
                    parameters[6].Value = DaR["SCI_DEFAULT"].ToString();
                    parameters[7].Value = DaR["SCS_CUST_KEY"].ToString();
                    parameters[8].Value = DaR["SCS_REFF_KEY"].ToString();


                    database.ExecuteNonqueryWithParam(System.Data.CommandType.Text, sb.ToString(), trans, parameters);
                    sb.Length = 0;
                }

                trans.Commit();
            }
            catch
            {
                // Rolls back everything written so far and rethrows the original exception
                // unchanged.
                trans.Rollback();
                throw;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                // The transaction is disposed after the connection is closed, on both the success
                // and the failure path.
                trans.Dispose();
            }
        }


        /// <summary>
        /// 新增费用和费用明细
        /// </summary>
        public void AddCostAndItem(SalesCostData scReal, DataTable scItemTb)
        {

            //Add Cost
            #region Sql
            #region //Add Cost
            StringBuilder strSql = new StringBuilder();
            // Like the other overload, this inserts the header without the last-maintained
            // columns, but it writes the items through a data adapter instead of explicit inserts.
            strSql.Append("insert into SALES_COSTS(");
            strSql.Append("SCS_KEY,SCS_COSTS_DT,SCS_TOTAL_AMT,SCS_EMP_NO,SCS_STATUS,SCS_CREATE_BY,SCS_CREATE_DT,SCS_REMARK,SCS_DEFAULT)");
            strSql.Append(" values (");
            strSql.Append("@SCS_KEY,@SCS_COSTS_DT,@SCS_TOTAL_AMT,@SCS_EMP_NO,@SCS_STATUS,@SCS_CREATE_BY,@SCS_CREATE_DT,@SCS_REMARK,@SCS_DEFAULT)");
            SqlParameter[] parameters = {
					new SqlParameter("@SCS_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_COSTS_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_TOTAL_AMT", SqlDbType.Money,8),
					new SqlParameter("@SCS_EMP_NO", SqlDbType.NVarChar),
					new SqlParameter("@SCS_STATUS", SqlDbType.Bit,1),
					new SqlParameter("@SCS_CREATE_BY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_CREATE_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_REMARK", SqlDbType.NVarChar),
					new SqlParameter("@SCS_DEFAULT", SqlDbType.NVarChar)};
            parameters[0].Value = scReal.ScsKey;
            parameters[1].Value = scReal.ScsCostsDt;
            parameters[2].Value = scReal.ScsTotalAmt;
            parameters[3].Value = scReal.ScsEmpNo;
            parameters[4].Value = scReal.ScsStatus;
            parameters[5].Value = scReal.ScsCreateBy;
            parameters[6].Value = scReal.ScsCreateDt;
            parameters[7].Value = scReal.ScsRemark;
            parameters[8].Value = scReal.ScsDefault;

            #endregion

            #endregion
            //开启事务
            System.Data.Common.DbConnection conn = database.Conn;
            // Same connection handling as the other overload: opened only if closed, and always
            // closed in the finally block.
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            System.Data.Common.DbTransaction trans = conn.BeginTransaction();

            try
            {
                //执行SqlCommand
                database.ExecuteNonqueryWithParam(System.Data.CommandType.Text, strSql.ToString(), trans, parameters);
                if (scItemTb != null)
                {
                    // Items are written only if the table has rows and the first row's first
                    // column is non-empty; otherwise only the header is saved, and no existing
                    // items are deleted.
                    if (scItemTb.Rows.Count > 0 && !String.IsNullOrEmpty(scItemTb.Rows[0][0].ToString()))
                    {
                        string strSql1 = "SELECT * FROM SALES_COSTS_ITEM ";
                        // The adapter applies each row according to its RowState (Added rows
                        // inserted, Modified rows updated, Deleted rows deleted), and Unchanged
                        // rows are skipped, so rows must carry their intended state.
                        UpdateReader(strSql1, scItemTb, trans);
                    }
                }



                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                trans.Dispose();
            }



        }
        /// <summary>
        /// 修改费用和费用明细
        /// </summary>
        public void UpdateCostAndItem(SalesCostData scReal, DataTable scItemTb)
        {
            #region sql command
            // Unlike Update, this leaves SCS_CREATE_BY and SCS_CREATE_DT untouched and writes only
            // the content and maintenance columns.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update SALES_COSTS set ");
            strSql.Append("SCS_COSTS_DT=@SCS_COSTS_DT,");
            strSql.Append("SCS_TOTAL_AMT=@SCS_TOTAL_AMT,");
            strSql.Append("SCS_EMP_NO=@SCS_EMP_NO,");
            strSql.Append("SCS_STATUS=@SCS_STATUS,");
            strSql.Append("SCS_LST_MAINT_BY=@SCS_LST_MAINT_BY,");
            strSql.Append("SCS_LST_MAINT_DT=@SCS_LST_MAINT_DT,");
            strSql.Append("SCS_REMARK=@SCS_REMARK,");
            strSql.Append("SCS_DEFAULT=@SCS_DEFAULT");
            strSql.Append(" where SCS_KEY=@SCS_KEY");
            SqlParameter[] parameters = {
					new SqlParameter("@SCS_KEY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_COSTS_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_TOTAL_AMT", SqlDbType.Money,8),
					new SqlParameter("@SCS_EMP_NO", SqlDbType.NVarChar),
					new SqlParameter("@SCS_STATUS", SqlDbType.Bit,1),					
					new SqlParameter("@SCS_LST_MAINT_BY", SqlDbType.NVarChar),
					new SqlParameter("@SCS_LST_MAINT_DT", SqlDbType.DateTime),
					new SqlParameter("@SCS_REMARK", SqlDbType.NVarChar),
					new SqlParameter("@SCS_DEFAULT", SqlDbType.NVarChar)};
            parameters[0].Value = scReal.ScsKey;
            parameters[1].Value = scReal.ScsCostsDt;
            parameters[2].Value = scReal.ScsTotalAmt;
            parameters[3].Value = scReal.ScsEmpNo;
            parameters[4].Value = scReal.ScsStatus;            
            parameters[5].Value = scReal.ScsLstMaintBy;
            parameters[6].Value = scReal.ScsLstMaintDt;
            parameters[7].Value = scReal.ScsRemark;
            parameters[8].Value = scReal.ScsDefault;
            #endregion

            #region ///Delete Old CostItem

            StringBuilder sbD = new StringBuilder();
            sbD.Append("DELETE SALES_COSTS_ITEM WHERE SCI_KEY = @SCI_KEY");
            SqlParameter[] deleteParameters = {
					new SqlParameter("@SCI_KEY", SqlDbType.NVarChar)};
            // A null header key becomes an empty string, so the delete then matches only items
            // whose SCI_KEY is empty.
            deleteParameters[0].Value = scReal.ScsKey ?? string.Empty;


            #endregion

            System.Data.Common.DbConnection conn = database.Conn;
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            System.Data.Common.DbTransaction trans = conn.BeginTransaction();
            try
            {
                database.ExecuteNonqueryWithParam(System.Data.CommandType.Text, strSql.ToString(), trans, parameters);
                // All existing items of the sheet are removed before reinsertion, so the table
                // passed in must hold the complete new item list, not just changes.
                database.ExecuteNonqueryWithParam(System.Data.CommandType.Text, sbD.ToString(), trans, deleteParameters);


                if (scItemTb != null && scItemTb.Rows.Count > 0)
                {
                    foreach (DataRow DaR in scItemTb.Rows)
                    {
                        StringBuilder sb = new StringBuilder();
                        // Rows with an empty SCI_KEY are skipped; the key is not forced to the
                        // header key here, so each row's own SCI_KEY decides which sheet it joins.
                        if (DaR != null && !DaR["SCI_KEY"].ToString().Equals(string.Empty))
                        {
                            sb.Append("insert into SALES_COSTS_ITEM(");
                            sb.Append("SCI_KEY,SCI_ID,SCI_COSTS_CONTENT,SCI_COSTS_TYPE_CD,SCI_COSTS_AMT,SCI_REMARK,SCI_DEFAULT,SCS_CUST_KEY,SCS_REFF_KEY)");
                            sb.Append(" values (");
                            sb.Append("@SCI_KEY,@SCI_ID,@SCI_COSTS_CONTENT,@SCI_COSTS_TYPE_CD,@SCI_COSTS_AMT,@SCI_REMARK,@SCI_DEFAULT,@SCS_CUST_KEY,@SCS_REFF_KEY)");
                        // Reassigns the header parameters variable; the header update has already
                        // run, so only the item inserts use these objects.
                        parameters = new SqlParameter[] { 
					    new SqlParameter("@SCI_KEY", SqlDbType.NVarChar),
					    new SqlParameter("@SCI_ID", SqlDbType.Int,4),
					    new SqlParameter("@SCI_COSTS_CONTENT", SqlDbType.NVarChar),
					    new SqlParameter("@SCI_COSTS_TYPE_CD", SqlDbType.SmallInt,2),
					    new SqlParameter("@SCI_COSTS_AMT", SqlDbType.Money,8),
					    new SqlParameter("@SCI_REMARK", SqlDbType.NVarChar),
					    new SqlParameter("@SCI_DEFAULT", SqlDbType.NVarChar),
                        new SqlParameter("@SCS_CUST_KEY", SqlDbType.NVarChar),
					    new SqlParameter("@SCS_REFF_KEY", SqlDbType.NVarChar)};
                            
                            parameters[0].Value = DaR["SCI_KEY"].ToString();
                            parameters[1].Value = DaR["SCI_ID"].ToString();
                            parameters[2].Value = DaR["SCI_COSTS_CONTENT"].ToString();
                            parameters[3].Value = DaR["SCI_COSTS_TYPE_CD"].ToString();
                            parameters[4].Value = DaR["SCI_COSTS_AMT"].ToString();
                            parameters[5].Value = DaR["SCI_REMARK"].ToString();
                            parameters[6].Value = DaR["SCI_DEFAULT"].ToString();
                            parameters[7].Value = DaR["SCS_CUST_KEY"].ToString();
                            parameters[8].Value = DaR["SCS_REFF_KEY"].ToString();

                            database.ExecuteNonqueryWithParam(System.Data.CommandType.Text, sb.ToString(), trans, parameters);
                        }
                        sb.Length = 0;
                    }
                }
                

                trans.Commit();
            }
            catch (Exception ex)
            {
                
                string errMessage = ex.Message;
                trans.Rollback();
                // A bare throw keeps the original stack trace after the rollback; the message
                // copied above is not used further.
                throw;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                trans.Dispose();
            }
        }

        /// <summary>
        /// 根据业务员(可为空)、客户(可为空)、费用类型;根据金额范围、日期范围查询
        /// </summary>
        public DataSet GetListByCondition(string salesManNo, string custNo, int costType, string cost1, string cost2, string date1, string date2, string isCheck)
        {
            StringBuilder strSql = new StringBuilder();
            // DISTINCT collapses the header rows that the item joins repeat once per matching
            // item, so each sheet appears once even when filtering by item columns.
            strSql.Append("select distinct a.*,d.CDE_CODE_DESCR as StatusValue,e.EMP_NAME from SALES_COSTS a left join SALES_COSTS_ITEM b on a.SCS_KEY=b.SCI_KEY ");
            strSql.Append(" left join SALES_COSTS_ITEM c on a.SCS_KEY=b.SCI_KEY ");
            // Resolves the status code to its display text through code_descr type
            // 'SCS_COST_STATUS_CD', returned as StatusValue next to the employee name.
            strSql.Append(" left join code_descr d on d.cde_int_typ_cd='SCS_COST_STATUS_CD' and SCS_STATUS=d.cde_code");
            strSql.Append(" left join employee e on e.emp_emp_no=SCS_EMP_NO");
            // "where 1=1" lets every optional filter below start with " and" whether or not an
            // earlier filter was added.
            strSql.Append(" where 1=1 ");
            if (!String.IsNullOrEmpty(salesManNo))
                strSql.AppendFormat(" and a.SCS_EMP_NO = '{0}'", EscapeSql(salesManNo));
            if (!String.IsNullOrEmpty(custNo))
                strSql.AppendFormat(" and b.SCS_CUST_KEY = '{0}'", EscapeSql(custNo));
            if (!String.IsNullOrEmpty(costType.ToString()))
            {
                // A cost type of -1 disables the type filter; any other integer is written
                // unquoted into the query.
                if (costType != -1)
                    strSql.AppendFormat(" and b.SCI_COSTS_TYPE_CD = {0}", costType);
            }
            decimal amount;
            // Amount bounds are parsed with the invariant culture and NumberStyles.Number, so
            // "1,500.50" becomes 1500.50 and is written back as "1500.50"; text that fails to
            // parse adds no bound instead of raising an error.
            if (!String.IsNullOrEmpty(cost1) && decimal.TryParse(cost1, NumberStyles.Number, CultureInfo.InvariantCulture, out amount))
                strSql.AppendFormat(" and a.SCS_TOTAL_AMT >= {0}", amount.ToString(CultureInfo.InvariantCulture));
            if (!String.IsNullOrEmpty(cost2) && decimal.TryParse(cost2, NumberStyles.Number, CultureInfo.InvariantCulture, out amount))
                strSql.AppendFormat(" and a.SCS_TOTAL_AMT <= {0}", amount.ToString(CultureInfo.InvariantCulture));
            // Both sides go through convert(char(10), ..., 21), which keeps only the yyyy-mm-dd
            // day part, so the date range is inclusive by whole days and ignores time of day.
            if (!String.IsNullOrEmpty(date1))
                strSql.Append(" and convert(char(10),SCS_COSTS_DT,21) >= convert(char(10),'" + EscapeSql(date1) + "',21)");
            if (!String.IsNullOrEmpty(date2))
                strSql.Append(" and convert(char(10),SCS_COSTS_DT,21) <= convert(char(10),'" + EscapeSql(date2) + "',21)");
            if (!String.IsNullOrEmpty(isCheck))
            {
                // An isCheck of "-1" (after trimming) means all statuses; any other non-empty
                // value filters SCS_STATUS by its quoted text.
                if(isCheck.Trim() != "-1")
                    strSql.AppendFormat(" and a.SCS_STATUS = '{0}'", EscapeSql(isCheck));
            }
                // Newest maintenance first; headers with a null SCS_LST_MAINT_DT sort after the
                // others in descending order.
                strSql.Append(" order by a.SCS_LST_MAINT_DT desc ");
            DataSet ds = new DataSet();
            string[] tables = { "SALES_COSTS", "SALES_COSTS_ITEM" };
            // The table names are passed along with the query so the helper can name the result
            // tables in the returned DataSet.
            database.LoadData(strSql.ToString(), ds, tables);
            // After loading, the final SQL text is also given to a Service for the sale-cost
            // function through SetReportSQL.
            Service service = new Service("", Function.FUNC_SALE_COST);
            service.SetReportSQL(SQLType.MySql, strSql.ToString(), null);

            return ds;
        }

        /// <summary>
        /// 删除费用和费用明细(仅限未审核且为本人创建的费用单)
        /// </summary>
        ///<param name="salesCostKey">费用主键 string</param> 
        ///<param name="userId">费用主人 string</param>
        public void DeleteCostAndItem(string salesCostKey, string userId)
        {
            // Deletion runs only when CanDelte returns 0; for 1 or 2 the method returns without
            // deleting or signalling why.
            if (CanDelte(salesCostKey, userId) == 0)
            {
                //资料为编辑,可删除
                StringBuilder strSql = new StringBuilder();
                strSql.Append("DELETE SALES_COSTS WHERE SCS_KEY = @SCS_KEY");
                SqlParameter[] parameters = {
					new SqlParameter("@SCS_KEY", SqlDbType.NVarChar)};
                // Header and item deletes bind the same key, and a null key is turned into an
                // empty string in both.
                parameters[0].Value = salesCostKey ?? string.Empty;


                StringBuilder sbD = new StringBuilder();
                sbD.Append("DELETE SALES_COSTS_ITEM WHERE SCI_KEY = @SCI_KEY");
                SqlParameter[] itemParameters = {
					new SqlParameter("@SCI_KEY", SqlDbType.NVarChar)};
                itemParameters[0].Value = salesCostKey ?? string.Empty;

                System.Data.Common.DbConnection conn = database.Conn;
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                System.Data.Common.DbTransaction trans = conn.BeginTransaction();
                try
                {
                    database.ExecuteNonqueryWithParam(System.Data.CommandType.Text, strSql.ToString(), trans, parameters);
                    // Header and items are removed in one transaction, so either both deletes take
                    // effect or neither does.
                    database.ExecuteNonqueryWithParam(System.Data.CommandType.Text, sbD.ToString(), trans, itemParameters);
                    trans.Commit();
                }
                catch
                {
                    // On failure both deletes are rolled back and the exception is not rethrown,
                    // so the caller returns normally either way.
                    trans.Rollback();
                }
                finally
                {
                    if (conn.State == ConnectionState.Open)
                    {
                        conn.Close();
                    }
                    trans.Dispose();
                }
            }
        }

        /// <summary>
        /// 判断费用单是否可删除:0可删除,1已审核,2不是自己创建的
        /// </summary>
        ///<param name="salesCostKey">费用主键 string</param> 
        ///<param name="userId">费用主人 string</param>
        public int CanDelte(string salesCostKey, string userId)
        {
            // Starts at 0 (deletable); the checks below can only raise it.
            int ret = 0;
            SalesCostData sd = GetModelByKey(salesCostKey);
            // GetModelByKey always returns a new object, so this branch is always taken even when
            // the key matches no row.
            if (sd != null)
            {
                // Compares the status's string form with "True", the text a true bool produces, so
                // a set bit marks the sheet as audited.
                if (sd.ScsStatus.ToString() == "True")
                    ret = 1;//不可删除，状态为已审核
                // Checked after the status, so it wins: a sheet that is audited and was created by
                // someone else returns 2, not 1.
                if (sd.ScsCreateBy != userId)
                    ret = 2;//不可删除，不是自己创建的 

            }

            return ret;
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        private void UpdateReader(string strSql, DataTable dt, System.Data.Common.DbTransaction trans)
        {
            // The builder is attached to the adapter before Update, which lets it generate insert,
            // update and delete commands from the SELECT; update and delete commands need the
            // table's key information.
            SqlCommandBuilder cb = new SqlCommandBuilder();
            SqlDataAdapter myRead = new SqlDataAdapter();
            cb.DataAdapter = myRead;

            // The SELECT runs on the transaction's own connection and transaction, so the
            // generated commands join the caller's transaction and commit or roll back with the
            // header.
            myRead.SelectCommand = new SqlCommand(strSql, (SqlConnection)trans.Connection, (SqlTransaction)trans);
            myRead.Update(dt);
        }

        private void UpdateReaderTest(string keyValue, DataTable dt)
        {
            SqlDataAdapter sda = new SqlDataAdapter();
            SqlCommandBuilder cbd = new SqlCommandBuilder(sda);
            sda.Update(dt);
            sda.Update(dt);
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal: a'b
            // becomes a''b. Null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 取得费用单的费用明细
        /// </summary>
        public DataTable GetCostItem(string costId)
        {
            // The filter on b.SCI_KEY discards every header without items, so only existing item
            // rows come back.
            string strSql = @"select b.* 
                                from SALES_COSTS a left join SALES_COSTS_ITEM b on a.SCS_KEY=SCI_KEY 
                                where b.SCI_KEY=@SCI_KEY";

            DataTable dt = new DataTable();
            // The key travels as a parameter of DbType Int32, so costId must be convertible to an
            // integer when the command runs.
            SqlParameter[] Parameters ={ 
				new SqlParameter("@SCI_KEY", System.Data.DbType.Int32)
				};
            Parameters[0].Value = costId;
            database.LoadData(CommandType.Text, strSql, ref dt, Parameters);
            // When no items exist, one blank row is added so callers always get at least one row;
            // its fields are all DBNull.
            if (dt.Rows.Count == 0)
            {
                DataRow dr = dt.NewRow();
                
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 获取SALES_REFERRL表中对应客户而且状态是0的记录编号.
        /// </summary>
        public string GetSalesChanceByCustNo(string custNo)
        {
            // Null or empty input returns "" without touching the database.
            if (String.IsNullOrEmpty(custNo))
                return "";
            // With several open (status 0) referrals for the customer, the query has no ORDER BY,
            // so which SRF_NO comes first is not fixed.
            string strSql = String.Format(SEARCH_SALES_CHANCE, EscapeSql(custNo));
            DataTable dt = new DataTable();
            database.LoadData(strSql, ref dt);
            if (dt.Rows.Count > 0)
                return dt.Rows[0]["SRF_NO"].ToString();
            return "";
        }

        /// <summary>
        /// 销售进度编号和建立时间
        /// </summary>
        public DataTable GetSalesListChangeByCustNo(string custNo)
        {
            // Returns null both for an empty customer key and when nothing matches, never an empty
            // table.
            if (String.IsNullOrEmpty(custNo))
                return null;
            StringBuilder sb = new StringBuilder();
            // Combines the customer's status 0 referrals with up to ten status 1 referrals; UNION
            // also drops duplicate number and date pairs.
            sb.Append("select SRF_NO,SRF_CREATE_DT from dbo.SALES_REFERRL ");
            sb.AppendFormat(" where SRF_CUST_KEY ='{0}' and SRF_STATUS = 0", EscapeSql(custNo));
            sb.Append("union select top 10 SRF_NO,SRF_CREATE_DT from dbo.SALES_REFERRL ");
            sb.AppendFormat(" where SRF_CUST_KEY ='{0}' and SRF_STATUS =1 order by SRF_CREATE_DT DESC ", EscapeSql(custNo));
            DataTable dt = new DataTable();
            database.LoadData(sb.ToString(), ref dt);
            if (dt.Rows.Count > 0)
                return dt;
            return null;
        }

        #endregion
    
        #region 费用单 (CostBL)

        /// <summary>
        /// Column aliases rename the item columns to SCI_CUST_KEY, SCI_REFF_KEY and SCI_COSTS_TYPE,
        /// which are the names AddCostItems reads, so a table loaded here can be edited and passed
        /// back as EXECSQLSTR. The type code is cast to nvarchar(10) to compare with the text
        /// CDE_CODE.
        /// </summary>
        private const string COST_DETAIL = @"SELECT I.SCI_ID, I.SCS_CUST_KEY AS SCI_CUST_KEY, C.CUS_NM_LINE AS SCI_CUST_KEY_Name, I.SCS_REFF_KEY AS SCI_REFF_KEY,
 R.SRF_SUBJECT AS SCI_REFF_KEY_Name, I.SCI_REMARK, I.SCI_COSTS_TYPE_CD AS SCI_COSTS_TYPE, T.CDE_CODE_DESCR AS SCI_COSTS_TYPE_Name,
 I.SCI_COSTS_AMT, I.SCI_COSTS_DT, I.SCI_SC_NO FROM SALES_COSTS_ITEM I LEFT JOIN CUST C ON C.CUST_KEY = I.SCS_CUST_KEY
 LEFT JOIN SALES_REFERRL R ON R.SRF_KEY = I.SCS_REFF_KEY
 LEFT JOIN CODE_DESCR T ON T.CDE_INT_TYP_CD = N'FeeTpye_CD' AND T.CDE_CODE = CAST(I.SCI_COSTS_TYPE_CD AS nvarchar(10))
 WHERE I.SCI_KEY = @KEY ORDER BY I.SCI_ID";

        /// <summary>
        /// 费用单 (SALES_COSTS 一行)，没有时为空表
        /// </summary>
        public DataTable GetCost(string costKey)
        {
            // dt starts as null and is passed by reference, so the returned table is the one
            // LoadData assigns.
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM SALES_COSTS WHERE SCS_KEY = @KEY", ref dt, SqlHelperExtensions.Param("@KEY", costKey));
            return dt;
        }

        /// <summary>
        /// 费用单的明细：客户及其名称、机会及其主题、说明、费用类型及其名称、金额、发生日期、合同号
        /// </summary>
        public DataTable GetCostDetail(string costKey)
        {
            // Returns the item lines of one sheet in line-number order, with customer name,
            // referral subject and type description resolved by the left joins (null where no
            // match).
            DataTable dt = null;
            database.LoadData(CommandType.Text, COST_DETAIL, ref dt, SqlHelperExtensions.Param("@KEY", costKey));
            return dt;
        }

        /// <summary>
        /// 新增费用单及其明细
        /// </summary>
        public void AddCost(CostModel model)
        {
            // The @DT parameter for SCS_COSTS_DT is bound to model.SCS_CREATE_DT, so the sheet's
            // cost date is stored as the creation date.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO SALES_COSTS (SCS_KEY, SCS_COSTS_DT, SCS_TOTAL_AMT, SCS_EMP_NO, SCS_STATUS,
 SCS_CREATE_BY, SCS_CREATE_DT, SCS_LST_MAINT_BY, SCS_LST_MAINT_DT, SCS_REMARK, SCS_AUDIT_STATUS)
 VALUES (@KEY, @DT, @AMT, @EMP, @STATUS, @CREATE_BY, @CREATE_DT, @MAINT_BY, @MAINT_DT, @REMARK, @AUDIT)",
                SqlHelperExtensions.Param("@KEY", model.SCS_KEY), SqlHelperExtensions.Param("@DT", model.SCS_CREATE_DT),
                SqlHelperExtensions.Param("@AMT", model.SCS_TOTAL_AMT), SqlHelperExtensions.Param("@EMP", model.SCS_EMP_NO),
                SqlHelperExtensions.Param("@STATUS", model.SCS_STATUS), SqlHelperExtensions.Param("@CREATE_BY", model.SCS_CREATE_BY),
                SqlHelperExtensions.Param("@CREATE_DT", model.SCS_CREATE_DT), SqlHelperExtensions.Param("@MAINT_BY", model.SCS_LST_MAINT_BY),
                SqlHelperExtensions.Param("@MAINT_DT", model.SCS_LST_MAINT_DT), SqlHelperExtensions.Param("@REMARK", model.SCS_REMARK),
                SqlHelperExtensions.Param("@AUDIT", model.AuditStatus));
            // Items are inserted through separate calls after the header; nothing in this method
            // wraps them in a transaction with the header insert.
            AddCostItems(model);
        }

        /// <summary>
        /// 修改费用单 (业务员、金额、状态) 并以 model.EXECSQLSTR 重写其明细
        /// </summary>
        public void UpdateCost(CostModel model)
        {
            // Leaves SCS_COSTS_DT and the creation columns unchanged while rewriting amount,
            // employee, statuses, remark and maintenance fields.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE SALES_COSTS SET SCS_TOTAL_AMT = @AMT, SCS_EMP_NO = @EMP, SCS_STATUS = @STATUS,
 SCS_LST_MAINT_BY = @MAINT_BY, SCS_LST_MAINT_DT = @MAINT_DT, SCS_REMARK = @REMARK, SCS_AUDIT_STATUS = @AUDIT WHERE SCS_KEY = @KEY",
                SqlHelperExtensions.Param("@KEY", model.SCS_KEY), SqlHelperExtensions.Param("@AMT", model.SCS_TOTAL_AMT),
                SqlHelperExtensions.Param("@EMP", model.SCS_EMP_NO), SqlHelperExtensions.Param("@STATUS", model.SCS_STATUS),
                SqlHelperExtensions.Param("@MAINT_BY", model.SCS_LST_MAINT_BY), SqlHelperExtensions.Param("@MAINT_DT", model.SCS_LST_MAINT_DT),
                SqlHelperExtensions.Param("@REMARK", model.SCS_REMARK), SqlHelperExtensions.Param("@AUDIT", model.AuditStatus));
            // Removes all existing items before reinserting, so EXECSQLSTR must hold the complete
            // list; if EXECSQLSTR is null, the sheet ends up with no items.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_COSTS_ITEM WHERE SCI_KEY = @KEY", SqlHelperExtensions.Param("@KEY", model.SCS_KEY));
            AddCostItems(model);
        }

        private void AddCostItems(CostModel model)
        {
            // A null table means no items to write; for UpdateCost that leaves the sheet empty
            // after the delete above.
            if (model.EXECSQLSTR == null) return;
            int id = 0;
            // Reads the columns SCI_COSTS_TYPE, SCI_COSTS_AMT, SCI_REMARK, SCI_CUST_KEY,
            // SCI_REFF_KEY, SCI_COSTS_DT and SCI_SC_NO, which is the column set GetCostDetail
            // returns.
            foreach (DataRow row in model.EXECSQLSTR.Rows)
            {
                // Deleted rows are skipped because reading a field of a deleted DataRow throws;
                // they are simply not reinserted.
                if (row.RowState == DataRowState.Deleted) continue;
                // Line numbers are renumbered from 1 with no gaps, ignoring any SCI_ID in the row:
                // with three rows and the second deleted, the remaining two get 1 and 2.
                id++;
                // Type and amount go through Method.FixToInt and FixToDec, while a DBNull date
                // stays DBNull rather than being converted.
                database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO SALES_COSTS_ITEM (SCI_KEY, SCI_ID, SCI_COSTS_TYPE_CD, SCI_COSTS_AMT, SCI_REMARK,
 SCS_CUST_KEY, SCS_REFF_KEY, SCI_COSTS_DT, SCI_SC_NO) VALUES (@KEY, @ID, @TYPE, @AMT, @REMARK, @CUST, @REFF, @DT, @SC_NO)",
                    SqlHelperExtensions.Param("@KEY", model.SCS_KEY), SqlHelperExtensions.Param("@ID", id),
                    SqlHelperExtensions.Param("@TYPE", Method.FixToInt(row["SCI_COSTS_TYPE"])), SqlHelperExtensions.Param("@AMT", Method.FixToDec(row["SCI_COSTS_AMT"])),
                    SqlHelperExtensions.Param("@REMARK", row["SCI_REMARK"]), SqlHelperExtensions.Param("@CUST", row["SCI_CUST_KEY"]),
                    SqlHelperExtensions.Param("@REFF", row["SCI_REFF_KEY"]),
                    SqlHelperExtensions.Param("@DT", row["SCI_COSTS_DT"] == DBNull.Value ? (object)DBNull.Value : Method.FixToDateTime(row["SCI_COSTS_DT"])),
                    SqlHelperExtensions.Param("@SC_NO", row["SCI_SC_NO"]));
            }
        }

        /// <summary>
        /// 删除费用单及其明细
        /// </summary>
        public void DeleteCost(string costKey)
        {
            // One batch with both statements sharing @KEY; items are deleted before the header.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_COSTS_ITEM WHERE SCI_KEY = @KEY; DELETE FROM SALES_COSTS WHERE SCS_KEY = @KEY",
                SqlHelperExtensions.Param("@KEY", costKey));
        }

        /// <summary>
        /// 删除费用单的一笔明细，单的金额改为其余明细之和
        /// </summary>
        public void DeleteCostItem(string costKey, int itemId)
        {
            // After removing the line, the header total is recomputed as the sum of the remaining
            // lines: lines of 100, 50 and 30 with the 50 removed leave 130, and removing the last
            // line gives 0 through ISNULL.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"DELETE FROM SALES_COSTS_ITEM WHERE SCI_KEY = @KEY AND SCI_ID = @ID;
 UPDATE SALES_COSTS SET SCS_TOTAL_AMT = (SELECT ISNULL(SUM(SCI_COSTS_AMT), 0) FROM SALES_COSTS_ITEM WHERE SCI_KEY = @KEY) WHERE SCS_KEY = @KEY",
                SqlHelperExtensions.Param("@KEY", costKey), SqlHelperExtensions.Param("@ID", itemId));
        }

        /// <summary>
        /// 改费用单的状态 (SCS_STATUS) 或审批状态 (SCS_AUDIT_STATUS)
        /// </summary>
        public bool UpdateCostColumn(string costKey, bool auditStatus, int status)
        {
            // The column name is one of two fixed literals chosen by the flag, so the key and new
            // value remain parameters; returns true when at least one row was updated.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_COSTS SET " + (auditStatus ? "SCS_AUDIT_STATUS" : "SCS_STATUS") + " = @STATUS WHERE SCS_KEY = @KEY",
                SqlHelperExtensions.Param("@STATUS", status), SqlHelperExtensions.Param("@KEY", costKey)) > 0;
        }

        /// <summary>
        /// 各费用单的审批状态 (SCS_AUDIT_STATUS) 与其最近审批单的状态 (AU_STAT_CD，费用的审批对象类型 4)
        /// </summary>
        public DataTable GetFees()
        {
            DataTable dt = null;
            // MAX(AU_KEY) picks each sheet's latest AUDIT row with AU_REL_TYP_CD 4; sheets without
            // one still appear, with a null AU_STAT_CD.
            database.LoadData(CommandType.Text, @"SELECT S.SCS_KEY, S.SCS_AUDIT_STATUS, A.AU_STAT_CD FROM SALES_COSTS S
 LEFT JOIN AUDIT A ON A.AU_KEY = (SELECT MAX(AU_KEY) FROM AUDIT WHERE AU_REL_KEY = S.SCS_KEY AND AU_REL_TYP_CD = 4)", ref dt);
            return dt;
        }

        /// <summary>
        /// 费用明细列表第 pageIndex 页 (每笔明细一行，连同其费用单)：condition 以 " and sc. ..." 接在条件后 (sc 为 SALES_COSTS)
        /// </summary>
        public DataTable GetCostList(string condition, string sortField, string sortDirection, int pageSize, int pageIndex, out int totalRecords)
        {
            // INNER JOIN returns one row per item, so sheets without items are left out; a null
            // audit status is shown and looked up as 0.
            string query = @"SELECT sc.SCS_KEY, sc.SCS_EMP_NO, sc.SCS_STATUS, ISNULL(sc.SCS_AUDIT_STATUS, 0) AS SCS_AUDIT_STATUS, sc.SCS_CREATE_DT,
 st.CDE_CODE_DESCR AS SCS_STATUS_NAME, au.CDE_CODE_DESCR AS SCS_AUDIT_STATUS_NAME, e.EMP_NAME, i.SCI_ID, i.SCI_COSTS_DT, i.SCI_SC_NO,
 i.SCI_COSTS_AMT, i.SCI_REMARK, c.CUS_NM_LINE, t.CDE_CODE_DESCR AS SCI_COSTS_TYPE_NAME
 FROM SALES_COSTS sc INNER JOIN SALES_COSTS_ITEM i ON i.SCI_KEY = sc.SCS_KEY
 LEFT JOIN CUST c ON c.CUST_KEY = i.SCS_CUST_KEY LEFT JOIN EMPLOYEE e ON e.EMP_EMP_NO = sc.SCS_EMP_NO
 LEFT JOIN CODE_DESCR t ON t.CDE_INT_TYP_CD = N'FeeTpye_CD' AND t.CDE_CODE = CAST(i.SCI_COSTS_TYPE_CD AS nvarchar(10))
 LEFT JOIN CODE_DESCR st ON st.CDE_INT_TYP_CD = N'FeeStatus_CD' AND st.CDE_CODE = CAST(sc.SCS_STATUS AS nvarchar(10))
 LEFT JOIN CODE_DESCR au ON au.CDE_INT_TYP_CD = N'Audit_SeriesAuditStatus_CD' AND au.CDE_CODE = CAST(ISNULL(sc.SCS_AUDIT_STATUS, 0) AS nvarchar(10))
 WHERE 1 = 1 " + condition;
            // Parameters for the Pagination procedure: the whole query text goes in @QueryStr
            // (declared at 4000 characters), and record and page counts come back as output
            // parameters.
            SqlParameter[] param = new SqlParameter[7]{
                new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),new SqlParameter("@PageSize",SqlDbType.Int),
                new SqlParameter("@PageCurrent",SqlDbType.Int),new SqlParameter("@RecordsCount",SqlDbType.Int),
                new SqlParameter("@PageCount",SqlDbType.Int),new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000),new SqlParameter("@Des",SqlDbType.NVarChar,1000)
            };
            param[0].Value = query;
            param[1].Value = pageSize;
            param[2].Value = pageIndex;
            param[3].Direction = ParameterDirection.Output;
            param[4].Direction = ParameterDirection.Output;
            // Sorts by SCS_KEY when no field is given.
            param[5].Value = string.IsNullOrEmpty(sortField) ? "SCS_KEY" : sortField;
            // ", SCI_ID" is added after the direction so lines within one sheet keep a stable
            // order: empty inputs give "SCS_KEY" with "ASC, SCI_ID".
            param[6].Value = (string.IsNullOrEmpty(sortDirection) ? "ASC" : sortDirection) + ", SCI_ID";
            DataTable dt = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref dt, param);
            // The record count is read from the output parameter after the call; a DBNull there
            // would make this cast throw.
            totalRecords = (int)param[3].Value;
            return dt;
        }

        #endregion

        /// <summary>
        /// 费用统计：每条费用明细 (sci，其类型 SCI_COSTS_TYPE 即 SCI_COSTS_TYPE_CD；费用单 sco，客户 cst，业务员 emp，销售机会 sr)：客户、费用单号、发生日期、
        /// 合同号、业务员、类型名称、金额、费用状态名称、机会主题、说明；strWhere 以 "AND ..." 接在条件后
        /// </summary>
        public DataTable GetExpenseStatistics(string strWhere, string strOrder)
        {
            // The derived table adds SCI_COSTS_TYPE as a copy of SCI_COSTS_TYPE_CD, so strWhere
            // and strOrder may use either name on sci. INNER JOIN drops items whose sheet no
            // longer exists.
            string sql = @"SELECT cst.CUS_NM_LINE, sco.SCS_KEY, sci.SCI_COSTS_DT, sci.SCI_SC_NO, emp.EMP_NAME, T.CDE_CODE_DESCR AS SCI_COSTS_TYPE_NM,
 sci.SCI_COSTS_AMT, S.CDE_CODE_DESCR AS SCS_STATUS_NM, sr.SRF_SUBJECT, sci.SCI_REMARK
 FROM (SELECT I.*, I.SCI_COSTS_TYPE_CD AS SCI_COSTS_TYPE FROM SALES_COSTS_ITEM I) sci INNER JOIN SALES_COSTS sco ON sco.SCS_KEY = sci.SCI_KEY
 LEFT JOIN CUST cst ON cst.CUST_KEY = sci.SCS_CUST_KEY LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = sco.SCS_EMP_NO
 LEFT JOIN SALES_REFERRL sr ON sr.SRF_KEY = sci.SCS_REFF_KEY
 LEFT JOIN CODE_DESCR T ON T.CDE_INT_TYP_CD = N'FeeTpye_CD' AND T.CDE_CODE = CAST(sci.SCI_COSTS_TYPE_CD AS nvarchar(10))
 LEFT JOIN CODE_DESCR S ON S.CDE_INT_TYP_CD = N'FeeStatus_CD' AND S.CDE_CODE = CAST(sco.SCS_STATUS AS nvarchar(10))
 WHERE 1 = 1 " + strWhere + " ORDER BY " + strOrder;
            // As with GetCost, the table returned is whatever LoadData assigns to the null
            // reference passed in.
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt);
            return dt;
        }
    }
}
