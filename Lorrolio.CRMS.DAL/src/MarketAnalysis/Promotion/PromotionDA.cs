/*
 * Reads and writes promotion data in SQL Server through the shared SqlHelper: the promotion rows,
 * their product and customer-group links, and the per-customer cross-sell prompt rows that testing
 * and execution generate. A promotion moves through status codes 0, 1, 2 and 3 as TestPromotion,
 * ExecPromotion and FinishPromotion run. Each linked group carries its own PCGR_STATUS_FLG.
 * AutoFinishPromotion advances both kinds of status by date and runs at the start of GetAllPromo.
 * Multi-statement writes take the helper's single Conn, begin a transaction, pass it to every
 * statement and close the connection in finally, while list queries hand their SQL text to the
 * Pagination stored procedure.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.MarketAnalysis.Promotion
{
    /// <summary>
    /// Holds no state of its own apart from the static helper; every method builds its SQL and
    /// parameters locally, so calls do not depend on each other except through the data they
    /// change.
    /// </summary>
    public class PromotionDA
    {
        /// <summary>
        /// One helper is shared by all instances, and the transactional methods all open its Conn.
        /// That connection must therefore be closed when such a method starts, because
        /// SqlConnection.Open throws on a connection that is already open.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Returns every promotion, newest id first, after first advancing overdue statuses so the
        /// list already shows them finished. The PRO_STAT_CD column of the result holds the status
        /// description, not the code.
        /// </summary>
        public DataTable GetAllPromo()
        {
            AutoFinishPromotion();
            DataTable dtResult = new DataTable();
            // The inner join drops any promotion whose status code has no PRO_STAT_CD row in
            // code_descr.
            string strSql = @"select PRO_PROM_ID,PRO_PROM_NM,PRO_START_DT,PRO_END_DT,CDE_CODE_DESCR as PRO_STAT_CD,PRO_PROMOTION_DESC from promotion
                            inner join code_descr on CDE_INT_TYP_CD='PRO_STAT_CD' and CDE_CODE=PRO_STAT_CD order by PRO_PROM_ID desc";
            database.LoadData(strSql, ref dtResult);
            return dtResult;
        }
        /// <summary>
        /// Advances statuses by elapsed time with four independent updates, none of them in a
        /// transaction. Each update matches only one source status, so running it again changes
        /// nothing further.
        /// </summary>
        public void AutoFinishPromotion()
        {
            // A running promotion (2) whose planned end has passed becomes finished (3). Its
            // actual execution end is set to the planned end, not to the current time as in
            // FinishPromotion.
            string strSql = "update PROMOTION SET PRO_STAT_CD=3,PRO_EXEC_END_DT=PRO_END_DT WHERE PRO_STAT_CD=2 AND PRO_END_DT< @Now";
            SqlParameter[] parmsNow = { new SqlParameter("@Now", SqlDbType.DateTime) };
            // This update compares against the application's clock, while the three below use the
            // database server's getdate().
            parmsNow[0].Value = DateTime.Now;
            database.ExecuteNonqueryWithParam(CommandType.Text, strSql, parmsNow);
            // Groups that are running (2) become 4 once their test end date has passed.
            strSql = "update PROM_CUST_GRP_REL set PCGR_STATUS_FLG=4 WHERE PCGR_STATUS_FLG=2 AND PCGR_TEST_EDT<getdate()";
            database.ExecuteNonquery(strSql);
            // Groups still under test (1) become 3 once their test end date has passed, the same
            // code StopTestPromotion writes.
            strSql = "update PROM_CUST_GRP_REL set PCGR_STATUS_FLG=3 WHERE PCGR_STATUS_FLG=1 AND PCGR_TEST_EDT<getdate()";
            database.ExecuteNonquery(strSql);

            // Prompts still flagged 0 are flagged 1 once AXS_EFFECTIVE_DT is in the past; that
            // column holds the promotion end date. The new flag drops them from the open-prompt
            // queries further down.
            strSql = "update CUST_XSELL_PROMPT set AXS_ST_FLG=1 WHERE AXS_ST_FLG=0 AND AXS_EFFECTIVE_DT<GETDATE()";
            database.ExecuteNonquery(strSql);
        }

        /// <summary>
        /// Returns the promotion's products with their catalogue details; a linked code that has no
        /// product row is omitted by the inner join.
        /// </summary>
        public DataTable GetPromoProd(int PromoId)
        {
            string strSql = @"select a.PPD_PROM_ID,a.PPD_PROD_CD,b.PROD_SHORT_DESC,b.PROD_UNIT_MEASURE,b.PROD_UNIT_PRICE,b.PROD_SPEC
                            from promo_prod_rel a inner join product b on b.PROD_PROD_CD=a.PPD_PROD_CD
                            where a.PPD_PROM_ID=@PPD_PROM_ID";
            DataTable dtResult = new DataTable();
            // SqlParameter has no (string, DbType) constructor, so this call binds to the (string,
            // object) one. The value is overwritten below, so the parameter type ends up inferred
            // from the int.
            SqlParameter[] parms = {
                                        new SqlParameter("@PPD_PROM_ID",DbType.Int32)
                                   };
            parms[0].Value = PromoId;
            database.LoadData(CommandType.Text, strSql, ref dtResult, parms);
            // With no products the table still gets exactly one row whose columns are all DBNull,
            // so a caller looping over the rows sees one entry. GetPromoProdCodes returns the
            // plain list instead.
            if (dtResult.Rows.Count == 0)
            {
                DataRow drNew = dtResult.NewRow();
                dtResult.Rows.Add(drNew);
            }
            return dtResult;
        }

        /// <summary>
        /// Returns the promotion's customer groups with group size and test settings. Groups
        /// without a customer_group row, or whose status has no PCGR_STATUS_FLG description, are
        /// left out by the inner joins.
        /// </summary>
        public DataTable GetPromoCustGroup(int PromId)
        {
            // PCGR_STATUS_FLG is replaced by its description, and the raw code is kept as
            // StatusValue, which is the column GetCustGroupParmas reads back on save.
            // PCGR_TEST_CNT is the test share of the group: 25 percent of 1,000 customers gives
            // 250, and 33 percent of 10 gives 3 after the cast to int.
            string strSql = @"select a.PCGR_PROM_ID,a.PCGR_GRP_KEY,b.CG_GRP_DESC,b.CG_CUST_GRP_CNT,a.PCGR_TEST_FLG,
                            c.cde_code_descr as PCGR_STATUS_FLG,a.PCGR_STATUS_FLG as StatusValue,a.PCGR_TEST_PCT,
                            cast(a.PCGR_TEST_PCT*b.CG_CUST_GRP_CNT/100 as int) as PCGR_TEST_CNT,
                            a.PCGR_TEST_SDT,a.PCGR_TEST_EDT,a.PCGR_DESELECT
                            from PROM_CUST_GRP_REL a inner join customer_group b on b.CG_CUST_GRP_KEY=a.PCGR_GRP_KEY 
                            inner join code_descr c on c.CDE_INT_TYP_CD='PCGR_STATUS_FLG' AND c.CDE_CODE=a.PCGR_STATUS_FLG
                            where a.PCGR_PROM_ID=@PCGR_PROM_ID";
            DataTable dtResult = new DataTable();
            SqlParameter[] parms = {
                                        new SqlParameter("@PCGR_PROM_ID",DbType.Int32)
                                   };
            parms[0].Value = PromId;
            database.LoadData(CommandType.Text, strSql, ref dtResult, parms);
            // Gives the same single all-DBNull placeholder row as GetPromoProd when the promotion
            // has no groups.
            if (dtResult.Rows.Count == 0)
            {
                DataRow drNew = dtResult.NewRow();
                dtResult.Rows.Add(drNew);
            }
            return dtResult;
        }

        /// <summary>
        /// Loads the promotion row itself with its raw status code, test flag and execution dates;
        /// no placeholder row is added here.
        /// </summary>
        public DataTable GetPromoMasterData(int PromId)
        {
            

            string strSql = @"select PRO_PROM_ID,PRO_PROM_NM,PRO_START_DT,PRO_END_DT,PRO_STAT_CD,PRO_PROMOTION_DESC,PRO_TEST_FG,PRO_EXEC_DT,PRO_EXEC_END_DT
                            from promotion where PRO_PROM_ID=@PRO_PROM_ID";


            DataTable dtResult = new DataTable();
            SqlParameter[] parms = {
                                        new SqlParameter("@PRO_PROM_ID",DbType.Int32)
                                   };
            parms[0].Value = PromId;
            database.LoadData(CommandType.Text, strSql, ref dtResult, parms);

                        
            return dtResult;
        }

        /// <summary>
        /// Creates a promotion in status 0 together with its links and returns the new id, or 0 on
        /// failure. The promotion row is inserted on its own first, because its identity value is
        /// needed for the link rows. The links are then written in one transaction, and if that
        /// fails the promotion row is deleted again.
        /// </summary>
        public int InsertPromoData(string PromoNm, string StartDt, string EndDt, string PromoDesc, int TestFG, string EmpNo, DataTable PromoProduct, DataTable PromoCustGroup)
        {
            int NewPromoId = 0;
            // SELECT @@IDENTITY in the same batch returns the identity just generated on this
            // session; the code reads it back as the first cell of the result.
            string strSql = @"INSERT INTO PROMOTION 
                            (PRO_PROM_NM,PRO_START_DT,PRO_END_DT,PRO_STAT_CD,PRO_PROMOTION_DESC,PRO_TEST_FG,PRO_CREATE_BY,PRO_CREATE_DT)
                            VALUES
                            (@PRO_PROM_NM,@PRO_START_DT,@PRO_END_DT,0,@PRO_PROMOTION_DESC,@PRO_TEST_FG,@PRO_CREATE_BY,@PRO_CREATE_DT) 
                            SELECT @@IDENTITY";
            SqlParameter[] parms = { new SqlParameter("@PRO_PROM_NM",SqlDbType.NVarChar,40),
                                     new SqlParameter("@PRO_START_DT",SqlDbType.DateTime),
                                     new SqlParameter("@PRO_END_DT",SqlDbType.DateTime),
                                     new SqlParameter("@PRO_PROMOTION_DESC",SqlDbType.NVarChar,500), 
                                     new SqlParameter("@PRO_TEST_FG",SqlDbType.Bit),
                                     new SqlParameter("@PRO_CREATE_BY",SqlDbType.NVarChar,18),
                                     new SqlParameter("@PRO_CREATE_DT",SqlDbType.DateTime)                                     
                                   };
            parms[0].Value = PromoNm;
            // An empty date string stores NULL. Any other text is parsed by Convert.ToDateTime
            // under the current culture, and text it cannot parse throws before anything is
            // written.
            if (string.Equals(StartDt, string.Empty))
            {
                parms[1].Value = DBNull.Value;
            }
            else
            {
                parms[1].Value = Convert.ToDateTime(StartDt);
            }
            if (string.Equals(EndDt, string.Empty))
            {
                parms[2].Value = DBNull.Value;
            }
            else
            {
                parms[2].Value = Convert.ToDateTime(EndDt);
            }
            parms[3].Value = PromoDesc;
            // The Bit parameter takes the int as a flag: 0 stores false and any other value stores
            // true.
            parms[4].Value = TestFG;
            parms[5].Value = EmpNo;
            parms[6].Value = System.DateTime.Now;

            DataTable dtNew = null;
            // dtNew starts as null so that the check below can tell whether a result table came
            // back.
            database.LoadData(CommandType.Text, strSql, ref dtNew, parms);
            // A null result table is reported as 0, and no link rows are written.
            if (object.Equals(dtNew, null))
            {
                return 0;
            }
            else
            {
                NewPromoId = Convert.ToInt32(dtNew.Rows[0][0]);

                // From here on the statements share the helper's connection and this transaction,
                // so the link rows are stored together or not at all.
                SqlConnection conn = database.Conn as SqlConnection;
                conn.Open();
                SqlTransaction trans = conn.BeginTransaction();
                try
                {
                    //Insert PromoProduct
                    strSql = "INSERT INTO PROMO_PROD_REL (PPD_PROM_ID,PPD_PROD_CD) VALUES (@PPD_PROM_ID,@PPD_PROD_CD)";
                    SqlParameter[] parms2;
                    // Writes one link row per table row; GetProdParams reads only the PPD_PROD_CD
                    // column.
                    for (int i = 0; i < PromoProduct.Rows.Count; i++)
                    {
                        parms2 = this.GetProdParams(PromoProduct, i, NewPromoId);
                        database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms2);
                    }

                    //Insert PromoCustGroup
                    strSql = @"INSERT INTO PROM_CUST_GRP_REL 
                    (PCGR_PROM_ID,PCGR_GRP_KEY,PCGR_TEST_FLG,PCGR_STATUS_FLG,PCGR_TEST_PCT,PCGR_TEST_SDT,PCGR_TEST_EDT)
                    VALUES
                    (@PCGR_PROM_ID,@PCGR_GRP_KEY,@PCGR_TEST_FLG,@PCGR_STATUS_FLG,@PCGR_TEST_PCT,@PCGR_TEST_SDT,@PCGR_TEST_EDT)";
                    SqlParameter[] parms3;
                    // Writes one row per group; each status comes from the row's StatusValue, and
                    // DBNull is stored as 0.
                    for (int i = 0; i < PromoCustGroup.Rows.Count; i++)
                    {
                        parms3 = this.GetCustGroupParmas(PromoCustGroup, i, NewPromoId);
                        database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms3);
                    }
                    trans.Commit();

                    return NewPromoId;
                }
                catch
                {
                    // The rollback undoes only the link rows. The promotion row was committed by
                    // its own earlier statement, so it is removed here by a separate command after
                    // the connection is closed, and the caller gets 0.
                    trans.Rollback();
                    conn.Close();
                    strSql = "DELETE FROM PROMOTION WHERE PRO_PROM_ID=@PRO_PROM_ID";
                    SqlParameter[] parmsDel = { new SqlParameter("@PRO_PROM_ID", SqlDbType.Int) };
                    parmsDel[0].Value = NewPromoId;
                    database.ExecuteNonqueryWithParam(CommandType.Text, strSql, parmsDel);
                    return 0;
                }
                finally
                {
                    // This Close also runs after the catch has already closed the connection;
                    // closing a closed SqlConnection does nothing.
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Overwrites the promotion's editable fields and replaces its product and group links
        /// wholesale, all in one transaction. Any failure returns false and leaves every row as it
        /// was. Status, creator and execution dates are not touched.
        /// </summary>
        public bool UpdatePromoData(int PromoId, string PromoNm, string StartDt, string EndDt, string PromoDesc, int TestFG, string EmpNo, DataTable PromoProduct, DataTable PromoCustGroup)
        {
            string strSql = @"UPDATE PROMOTION 
                            SET PRO_PROM_NM=@PRO_PROM_NM,
                            PRO_START_DT=@PRO_START_DT,
                            PRO_END_DT=@PRO_END_DT,
                            PRO_PROMOTION_DESC=@PRO_PROMOTION_DESC,
                            PRO_TEST_FG=@PRO_TEST_FG,
                            PRO_LST_MAINT_DT=@PRO_LST_MAINT_DT,
                            PRO_LST_MAINT_BY=@PRO_LST_MAINT_BY
                            WHERE PRO_PROM_ID=@PRO_PROM_ID";
            SqlParameter[] parms = { new SqlParameter("@PRO_PROM_NM",SqlDbType.NVarChar,40),
                                     new SqlParameter("@PRO_START_DT",SqlDbType.DateTime),
                                     new SqlParameter("@PRO_END_DT",SqlDbType.DateTime),
                                     new SqlParameter("@PRO_PROMOTION_DESC",SqlDbType.NVarChar,500), 
                                     new SqlParameter("@PRO_TEST_FG",SqlDbType.Bit),                                     
                                     new SqlParameter("@PRO_LST_MAINT_DT",SqlDbType.DateTime),
                                     new SqlParameter("@PRO_LST_MAINT_BY",SqlDbType.NVarChar,18),
                                     new SqlParameter("@PRO_PROM_ID",SqlDbType.Int),                                     
                                   };
            parms[0].Value = PromoNm;
            if (string.Equals(StartDt, string.Empty))
            {
                parms[1].Value = DBNull.Value;
            }
            else
            {
                parms[1].Value = Convert.ToDateTime(StartDt);
            }
            if (string.Equals(EndDt, string.Empty))
            {
                parms[2].Value = DBNull.Value;
            }
            else
            {
                parms[2].Value = Convert.ToDateTime(EndDt);
            }
            parms[3].Value = PromoDesc;
            parms[4].Value = TestFG;
            // The maintenance timestamp is the application's current time, and the maintainer is
            // recorded as EmpNo.
            parms[5].Value = System.DateTime.Now;
            parms[6].Value = EmpNo;
            parms[7].Value = PromoId;

            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                // The promotion update runs first inside the transaction, so a failing link insert
                // below undoes it as well.
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms);

                //Delete Promo Product
                strSql = "Delete From PROMO_PROD_REL WHERE PPD_PROM_ID=@PPD_PROM_ID";
                SqlParameter[] parms2 = { new SqlParameter("@PPD_PROM_ID", SqlDbType.Int) };
                parms2[0].Value = PromoId;
                // All existing links are removed before reinsertion, so the tables passed in must
                // hold the complete new set. A group row missing from PromoCustGroup loses its
                // status and test dates.
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms2);

                //Delete Promo CustGroup
                strSql = "DELETE FROM PROM_CUST_GRP_REL WHERE PCGR_PROM_ID=@PCGR_PROM_ID";
                SqlParameter[] parms3 = { new SqlParameter("@PCGR_PROM_ID", SqlDbType.Int) };
                parms3[0].Value = PromoId;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms3);

                //Insert PromoProduct
                strSql = "INSERT INTO PROMO_PROD_REL (PPD_PROM_ID,PPD_PROD_CD) VALUES (@PPD_PROM_ID,@PPD_PROD_CD)";
                SqlParameter[] parms4;
                // Reinserts the links with the PromoId argument, whatever promotion id the rows
                // themselves carry.
                for (int i = 0; i < PromoProduct.Rows.Count; i++)
                {
                    parms4 = this.GetProdParams(PromoProduct, i, PromoId);
                    database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms4);
                }

                //Insert PromoCustGroup
                strSql = @"INSERT INTO PROM_CUST_GRP_REL 
                    (PCGR_PROM_ID,PCGR_GRP_KEY,PCGR_TEST_FLG,PCGR_STATUS_FLG,PCGR_TEST_PCT,PCGR_TEST_SDT,PCGR_TEST_EDT)
                    VALUES
                    (@PCGR_PROM_ID,@PCGR_GRP_KEY,@PCGR_TEST_FLG,@PCGR_STATUS_FLG,@PCGR_TEST_PCT,@PCGR_TEST_SDT,@PCGR_TEST_EDT)";
                SqlParameter[] parms5;
                for (int i = 0; i < PromoCustGroup.Rows.Count; i++)
                {
                    parms5 = this.GetCustGroupParmas(PromoCustGroup, i, PromoId);
                    database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms5);
                }
                trans.Commit();
                return true;
            }
            catch
            {
                // Any error rolls back the promotion update, the deletes and the inserts together.
                trans.Rollback();
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Builds the two parameters for one PROMO_PROD_REL row: the given promotion id and that
        /// row's PPD_PROD_CD, passed through as it is, including DBNull.
        /// </summary>
        private SqlParameter[] GetProdParams(DataTable dtProd, int index,int PromoId)
        {
            SqlParameter[] parms = { new SqlParameter("@PPD_PROM_ID",SqlDbType.Int),
                                     new SqlParameter("@PPD_PROD_CD",SqlDbType.NVarChar,18)
                                   };
            parms[0].Value = PromoId;
            parms[1].Value = dtProd.Rows[index]["PPD_PROD_CD"];
            return parms;
        }

        /// <summary>
        /// Builds the seven parameters for one PROM_CUST_GRP_REL row from the row at index. It
        /// expects the column names GetPromoCustGroup produces; a missing column makes the DataRow
        /// indexer throw ArgumentException.
        /// </summary>
        private SqlParameter[] GetCustGroupParmas(DataTable dtCustGroup, int index,int PromoId)
        {
            SqlParameter[] parms = { new SqlParameter("@PCGR_PROM_ID",SqlDbType.Int),
                                     new SqlParameter("@PCGR_GRP_KEY",SqlDbType.Int),
                                     new SqlParameter("@PCGR_TEST_FLG",SqlDbType.Char,1),
                                     new SqlParameter("@PCGR_STATUS_FLG",SqlDbType.Char,1),
                                     new SqlParameter("@PCGR_TEST_PCT",SqlDbType.Int),
                                     new SqlParameter("@PCGR_TEST_SDT",SqlDbType.DateTime),
                                     new SqlParameter("@PCGR_TEST_EDT",SqlDbType.DateTime)
                                   };
            DataRow dr = dtCustGroup.Rows[index];

            parms[0].Value = PromoId;
            parms[1].Value = dr["PCGR_GRP_KEY"];
            parms[2].Value = dr["PCGR_TEST_FLG"];
            // StatusValue holds the code, not PCGR_STATUS_FLG, because the read query replaces
            // PCGR_STATUS_FLG with its description. DBNull becomes 0, and the int goes through a
            // Char(1) parameter.
            parms[3].Value = dr["StatusValue"]==DBNull.Value ? 0 : Convert.ToInt32(dr["StatusValue"]);
            parms[4].Value = dr["PCGR_TEST_PCT"];
            parms[5].Value = dr["PCGR_TEST_SDT"];
            parms[6].Value = dr["PCGR_TEST_EDT"];
            return parms;
        }

        /// <summary>
        /// Returns page currentPage of promotions filtered by the entries of parms, with ten rows
        /// per page. The total row and page counts come back through the out parameters.
        /// </summary>
        public DataTable SearchPromotion(Hashtable parms, int currentPage,out int recordsCount,out int pageCount)
        {            
            // The @-tokens here are not SQL parameters but placeholders; the loop below replaces
            // them with literal conditions before the text is sent.
            string strQ = @"select a.PRO_PROM_ID,a.PRO_PROM_NM,a.PRO_START_DT,a.PRO_END_DT,b.CDE_CODE_DESCR as PRO_STAT_CD,a.PRO_STAT_CD as StatusValue 
                        from promotion a
                        inner join code_descr b on b.CDE_INT_TYP_CD='PRO_STAT_CD' and b.CDE_CODE=a.PRO_STAT_CD 
                        where @PRO_PROM_NM and @PRO_START_DT  and @PRO_END_DT and @PRO_STAT_CD ";


            int groupCount = 0;
            // Each key has the form operator,column and its value is the operand. For example, the
            // key like,PRO_PROM_NM with value %sale% turns @PRO_PROM_NM into PRO_PROM_NM like
            // '%sale%'. A key without a comma throws IndexOutOfRangeException.
            foreach (DictionaryEntry where in parms)
            {
                string strName = where.Key as string;
                string[] arrName = strName.Split(',');
                // Empty, -1, % and %% all mean no filter for that column. A value that is not a
                // string yields null from as string, passes all four tests, and is filtered on
                // through Convert.ToString.
                if (where.Value as string != "" && where.Value as string != "-1" && where.Value as string != "%" && where.Value as string != "%%")
                {
                    // Single quotes are doubled because the value is placed inside a quoted
                    // literal, so O'Neil becomes 'O''Neil'.
                    string strValue = Convert.ToString(where.Value).Replace("'", "''");
                    // Replacing the token with nothing and comparing the result to the original
                    // tells whether the placeholder is present outside quoted text.
                    if (CustomerServiceCenter.QuestionnaireAccess.ReplaceOutsideLiterals(strQ, "@" + arrName[1], "") != strQ)
                    {
                        strQ = CustomerServiceCenter.QuestionnaireAccess.ReplaceOutsideLiterals(strQ, "@" + arrName[1], arrName[1] + " " + arrName[0] + " '" + strValue + "'");
                    }
                    else
                    {
                        // A column with no placeholder is appended as an extra and-condition at
                        // the end of the where clause.
                        strQ = strQ + " and " + arrName[1] + " " + arrName[0] + " '" + strValue + "'";
                    }
                }
                else
                {
                    // An unused filter turns its placeholder into 1 = 1, so the surrounding chain
                    // of and-conditions stays valid.
                    strQ = CustomerServiceCenter.QuestionnaireAccess.ReplaceOutsideLiterals(strQ, "@" + arrName[1], "1 = 1");
                }
                groupCount = groupCount + 1;
            }
            DataTable dtResult = new DataTable();
            
            SqlParameter[] mySqlParams ={
				new SqlParameter("@QueryStr", SqlDbType.VarChar, 4000),
				new SqlParameter("@PageSize", SqlDbType.Int),
				new SqlParameter("@PageCurrent", SqlDbType.Int),
				new SqlParameter("@RecordsCount", SqlDbType.Int),
				new SqlParameter("@PageCount", SqlDbType.Int),
				new SqlParameter("@FdOrder", SqlDbType.NVarChar,1000)
			};
            mySqlParams[0].Value = strQ;
            // Page size is fixed at ten, and rows are ordered by PRO_PROM_ID through FdOrder.
            mySqlParams[1].Value = 10;
            mySqlParams[2].Value = currentPage;
            // Both counts are output parameters read after the procedure returns; the casts to int
            // throw if they come back as DBNull.
            mySqlParams[3].Direction = ParameterDirection.Output;
            mySqlParams[4].Direction = ParameterDirection.Output;
            mySqlParams[5].Value = "PRO_PROM_ID";

            dtResult = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref dtResult, mySqlParams);
            recordsCount = (int)mySqlParams[3].Value;
            pageCount = (int)mySqlParams[4].Value;
            // The same procedure name and parameter array are also handed to a Service built for
            // Function.CR040030 through SetReportSQL.
            Service ser=new Service("",Function.CR040030);
            ser.SetReportSQL(SQLType.StoreProcedure,"Pagination",mySqlParams);
            return dtResult;
        }

        //测试
        public bool TestPromotion(string PromoId, DataTable dtProd, string CustGroupKey, string StartDT, string EndDT,int TestCnt)
        {
            // Creates test prompts for one group and marks the promotion and that group as testing
            // (1), all in one transaction; any error returns false. The product codes are joined
            // into a quoted IN list that always starts with '0' so it is never empty: codes A1 and
            // B'2 give '0','A1','B''2'.
            string Proucts = "'0'";
            for (int i = 0; i < dtProd.Rows.Count; i++)
            {
                Proucts = Proucts + ",'" + dtProd.Rows[i]["PPD_PROD_CD"].ToString().Replace("'", "''")+"'";
            }

            // The connection is opened before the try, so it must be closed when this method is
            // called.
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                //插入noXSell
                string strSql = 
                @"Insert into cust_xsell_prompt 
                            (axs_c_cust_key,axs_p_prod_cd,axs_pm_prom_id,axs_expiration_dt,axs_effective_dt,axs_status_cd,AXS_ST_FLG )
                            select distinct cgr_cust_key,prod_prod_cd , @PROMOID ,@StartDt,@EndDt,0,0 from cust_cust_grp_rel,product 
                                Where cgr_grp_key = @CustGroupKey and prod_prod_cd in ({0}) 
                                and cgr_cust_key in 
                                    (select {1} cgr_cust_key from cust_cust_grp_rel where cgr_grp_key=@CustGroupKey)";
                // The insert pairs every selected customer of the group with every listed product,
                // one prompt per pair, with status 0 and flag 0. The start date goes into
                // AXS_EXPIRATION_DT and the end date into AXS_EFFECTIVE_DT, the layout the
                // open-prompt queries rely on.
                SqlParameter[] parms2 ={ new SqlParameter("@PROMOID", SqlDbType.Int),
                                         new SqlParameter("@StartDt", SqlDbType.DateTime),
                                         new SqlParameter("@EndDt", SqlDbType.DateTime),
                                         new SqlParameter("@CustGroupKey", SqlDbType.Int)
                                      };
                // A positive TestCnt limits how many customers are selected: 50 gives select top
                // 50 cgr_cust_key. Zero or less keeps the whole group.
                string TopSql = "";
                if (TestCnt > 0) TopSql = " top " + TestCnt.ToString();
                // Placeholder {0} takes the product list and {1} the top clause, both as text; the
                // ids and dates stay parameters.
                strSql = string.Format(strSql, Proucts,TopSql);
                parms2[0].Value = Convert.ToInt32(PromoId);
                
                // Empty dates store NULL in the prompt rows.
                if (StartDT == string.Empty)
                    parms2[1].Value = DBNull.Value;
                else
                    parms2[1].Value = Convert.ToDateTime(StartDT);
                if (EndDT == string.Empty)
                    parms2[2].Value = DBNull.Value;
                else
                    parms2[2].Value = Convert.ToDateTime(EndDT);
                // The key is assigned as a string to an Int parameter and converted when the
                // command runs. Non-numeric text fails inside the try and returns false.
                parms2[3].Value = CustGroupKey;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms2); 
                
                //更新Promotion状态--测试中
                strSql = "Update Promotion set pro_stat_cd=1 where pro_prom_id=@PROMOID";
                // Promotion status 1 marks testing.
                SqlParameter[] parms3 = 
                { 
                    new SqlParameter("@PROMOID", SqlDbType.Int)
                };
                parms3[0].Value = Convert.ToInt32(PromoId);
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms3);

                //更新Promotion CUSTGROUP 状态 --测试中
                strSql = "UPDATE prom_cust_grp_rel set pcgr_status_flg = 1 WHERE pcgr_prom_id=@PROMID AND pcgr_grp_key=@CustGroupKey";
                // Only the tested group moves to 1; AutoFinishPromotion later moves it to 3 once
                // its test end date passes.
                SqlParameter[] parms4 = 
                { 
                    new SqlParameter("@PROMID", SqlDbType.Int),
                    new SqlParameter("@CustGroupKey",SqlDbType.Int)
                };
                parms4[0].Value = Convert.ToInt32(PromoId);
                parms4[1].Value = CustGroupKey;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms4);

                trans.Commit();
                return true;
            }
            catch(Exception e)
            {
                string strErr = e.ToString();
                // The rollback removes the inserted prompts together with both status changes.
                trans.Rollback();
                return false;
            }
            finally
            {   
                conn.Close();
            }
        }

        //结束测试
        public bool StopTestPromotion(string PromoId, string CustGroupKey)
        {
            // Ends a group's test. In one transaction it removes the promotion's prompts for every
            // customer in the group and sets the group to 3; the promotion's own status is left as
            // it is.
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                //删除CustPrompt
                string strSql = @"DELETE FROM cust_xsell_prompt WHERE axs_pm_prom_id=@PROMOID AND axs_c_cust_key IN 
                                (SELECT cgr_cust_key FROM cust_cust_grp_rel WHERE cgr_grp_key = @CustGroupKey)";
                SqlParameter[] parms = 
                { 
                    new SqlParameter("@PROMOID", SqlDbType.Int),
                    new SqlParameter("@CustGroupKey",SqlDbType.Int)
                };

                parms[0].Value = Convert.ToInt32(PromoId);
                // Non-numeric ids throw FormatException inside the try, which rolls back and
                // returns false.
                parms[1].Value = Convert.ToInt32(CustGroupKey);
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms); 
                
                //更新Promotion CUSTGROUP 状态 
                strSql = "UPDATE prom_cust_grp_rel set pcgr_status_flg = 3 WHERE pcgr_prom_id=@PROMID AND pcgr_grp_key=@CustGroupKey";
                SqlParameter[] parms2 = 
                { 
                    new SqlParameter("@PROMID", SqlDbType.Int),
                    new SqlParameter("@CustGroupKey",SqlDbType.Int)
                };
                parms2[0].Value = Convert.ToInt32(PromoId);
                parms2[1].Value = CustGroupKey;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms2);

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
                conn.Close();
            }
        }

        #region 执行此方案

        //执行：将站在CUST_GROUP、product 、promotion 身份上非法的的记录删除-置为可用
        //再将当前的不存在的记录写入prompt中，状态置为可用
        public bool ExecPromotion(string PromoId, DataTable dtProd, string CustGroupKey, string StartDT, string EndDT,string UserID)
        {
            // Puts the promotion into execution for one group, in one transaction. It drops
            // prompts for customers outside the group, adds prompts for group customers who have
            // none, and resets dates and flag on the existing ones. It then sets promotion status
            // 2 with the execution time, sets this group to 2 and every other group of the
            // promotion to 3. The product list is built as in TestPromotion.
            string Proucts = "'0'";
            for (int i = 0; i < dtProd.Rows.Count; i++)
            {
                Proucts = Proucts + ",'" + dtProd.Rows[i]["PPD_PROD_CD"].ToString().Replace("'", "''")+"'";
            }

            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                // All four values are converted at the start of the try, so an empty or unparsable
                // id or date rolls back and returns false. Unlike TestPromotion, the dates cannot
                // be NULL here.
                int nPromoId = Convert.ToInt32(PromoId);
                int nCustGrupKey = Convert.ToInt32(CustGroupKey);
                DateTime dtStartDT = Convert.ToDateTime(StartDT);
                DateTime dtEndDT = Convert.ToDateTime(EndDT);

                //删除非法的记录
                string strSql = @"DELETE FROM cust_xsell_prompt 
                            WHERE axs_pm_prom_id=@PROMOID
                            AND axs_c_cust_key IN
                            (
                                select axs_c_cust_key from CUST_XSELL_PROMPT 
                                where AXS_PM_PROM_ID=@PROMOID AND 
                                axs_c_cust_key not IN 
                                (SELECT CGR_CUST_KEY FROM CUST_CUST_GRP_REL WHERE CGR_GRP_KEY=@CustGroupKey)
                            )";
                // The first delete removes this promotion's prompts whose customer is not in
                // CustGroupKey, such as rows left from testing another group.
                SqlParameter[] parms = { new SqlParameter("@PROMOID", SqlDbType.Int),
                                         new SqlParameter("@CustGroupKey", SqlDbType.Int)
                                      };
                parms[0].Value = nPromoId;
                parms[1].Value = nCustGrupKey;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms);
            
                //写入当前的记录
                strSql = @"Insert into cust_xsell_prompt 
                        (axs_c_cust_key,axs_p_prod_cd,axs_pm_prom_id,axs_expiration_dt,axs_effective_dt,axs_status_cd,AXS_ST_FLG )
                        select distinct cgr_cust_key,prod_prod_cd , @PROMOID ,@StartDt,@EndDt,0,0 from cust_cust_grp_rel,product 
                        Where cgr_grp_key = @CustGroupKey and prod_prod_cd in ({0}) 
                        and cgr_cust_key not in 
                        (
                            select axs_c_cust_key from CUST_XSELL_PROMPT 
                            where AXS_PM_PROM_ID=@PROMOID AND 
                            axs_c_cust_key IN 
                            (SELECT CGR_CUST_KEY FROM CUST_CUST_GRP_REL WHERE CGR_GRP_KEY=@CustGroupKey)
                        )";

                // The insert skips any customer who already has a prompt for this promotion for
                // any product, so such a customer gets no new rows even for a product without one.
                // There is no top limit here, so the whole group is covered.
                SqlParameter[] parms2 ={ new SqlParameter("@PROMOID", SqlDbType.Int),
                                         new SqlParameter("@StartDt", SqlDbType.DateTime),
                                         new SqlParameter("@EndDt", SqlDbType.DateTime),
                                         new SqlParameter("@CustGroupKey", SqlDbType.Int)
                                      };
            
                // This statement has only the {0} placeholder, which takes the product list.
                strSql = string.Format(strSql, Proucts);
                parms2[0].Value = nPromoId;
                parms2[1].Value = dtStartDT;
                parms2[2].Value = dtEndDT;
                parms2[3].Value = nCustGrupKey;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms2); 
                
                //更新剩余记录为可用,更新日期
                strSql = @"Update cust_xsell_prompt 
                            set axs_expiration_dt=@StartDT,
                            axs_effective_dt=@EndDT,
                            axs_st_flg=0

                            WHERE axs_pm_prom_id=@PROMOID 
                            AND axs_p_prod_cd IN ({0})
                            AND axs_c_cust_key IN
                            (
                                select axs_c_cust_key from CUST_XSELL_PROMPT 
                                where AXS_PM_PROM_ID=@PROMOID AND 
                                axs_c_cust_key IN 
                                (SELECT CGR_CUST_KEY FROM CUST_CUST_GRP_REL WHERE CGR_GRP_KEY=@CustGroupKey)
                            )";
                strSql = string.Format(strSql,Proucts);
                // The update rewrites the start and end dates of the existing prompts for the
                // listed products and group customers and sets their flag back to 0. Prompts
                // earlier flagged 1 become open again.
                SqlParameter[] parms3 = { new SqlParameter("@PROMOID", SqlDbType.Int), 
                                         new SqlParameter("@CustGroupKey", SqlDbType.Int),
                                         new SqlParameter("@StartDT",SqlDbType.DateTime),
                                         new SqlParameter("@EndDT",SqlDbType.DateTime)
                                      };

                parms3[0].Value = nPromoId;
                parms3[1].Value = nCustGrupKey;
                parms3[2].Value = dtStartDT;
                parms3[3].Value = dtEndDT;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms3); 
               
                //更新Promotion状态--执行中
                strSql = "Update Promotion set pro_stat_cd=2,PRO_EXEC_DT=@ExeDT where pro_prom_id=@PROMOID";
                // Status 2 marks execution; PRO_EXEC_DT is the application's current time.
                SqlParameter[] parms4 = 
                { 
                    new SqlParameter("@PROMOID", SqlDbType.Int),
                    new SqlParameter("@ExeDT",SqlDbType.DateTime)
                };
                parms4[0].Value = Convert.ToInt32(PromoId);
                parms4[1].Value = System.DateTime.Now;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms4);

                //更新Promotion CUSTGROUP 状态 --进行中
                strSql = "UPDATE prom_cust_grp_rel set pcgr_status_flg = 2 WHERE pcgr_prom_id=@PROMID AND pcgr_grp_key=@CustGroupKey";
                SqlParameter[] parms5 = 
                { 
                    new SqlParameter("@PROMID", SqlDbType.Int),
                    new SqlParameter("@CustGroupKey",SqlDbType.Int)
                };
                parms5[0].Value = Convert.ToInt32(PromoId);
                parms5[1].Value = CustGroupKey;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms5);

                //废除其它已测试的客户群
                //客户群状态：1-选中　0-未选中　2-进行中 3-已测 4-完成
                strSql = "UPDATE prom_cust_grp_rel set pcgr_status_flg = 3 WHERE pcgr_prom_id=@PROMID AND pcgr_grp_key<>@CustGroupKey";
                // All other groups of the promotion move to 3, whatever their current status.
                SqlParameter[] parms6 = 
                { 
                    new SqlParameter("@PROMID", SqlDbType.Int),
                    new SqlParameter("@CustGroupKey",SqlDbType.Int)
                };
                parms6[0].Value = Convert.ToInt32(PromoId);
                parms6[1].Value = CustGroupKey;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms6);

                // The commit comes before the SMS call, so the data changes stand even if sending
                // fails.
                trans.Commit();

                //SendSMS
                SMSService.SMSFunctions smsFunc = new Lorrolio.CRMS.DAL.SMSService.SMSFunctions();
                // The dates are passed as short date strings in the current culture.
                smsFunc.SendSMS(nPromoId, nCustGrupKey, dtStartDT.ToShortDateString(), dtEndDT.ToShortDateString(),UserID);

                return true;
            }
            catch(Exception e)
            {
                string strErr = e.ToString();
                // After Commit the transaction's Connection is null, so an exception from the SMS
                // call skips the rollback; the method then returns false even though the changes
                // were committed.
                if (trans.Connection != null)
                    trans.Rollback();
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        #endregion

        //结束优惠
        public bool FinishPromotion(string PromoId, string CustGroupKey)
        {
            // Ends a promotion in one transaction: it flags all its prompts 1, sets status 3 with
            // the current time as execution end, and sets the given group to 4. The ids are
            // converted before the try, so a non-numeric id throws to the caller instead of
            // returning false.
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            int nPromoId = Convert.ToInt32(PromoId);
            int nCustGroupKey = Convert.ToInt32(CustGroupKey);
            try
            {
                //1更新Prompt状态
                string strSql = "Update cust_xsell_prompt set axs_st_flg=1 where axs_pm_prom_id=@PROMOID";
                // Every prompt of the promotion is flagged 1, not only those of CustGroupKey.
                SqlParameter[] parms = 
                { 
                    new SqlParameter("@PROMOID", SqlDbType.Int)
                };

                parms[0].Value = nPromoId;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms); 

                //2更新promotion状态
                strSql = "Update Promotion set pro_stat_cd=3,PRO_EXEC_END_DT=@ExeEndDT where pro_prom_id=@PROMOID";
                SqlParameter[] parms2 = 
                { 
                    new SqlParameter("@PROMOID", SqlDbType.Int),
                    new SqlParameter("@ExeEndDT",SqlDbType.DateTime)
                };
                parms2[0].Value = nPromoId;
                parms2[1].Value = System.DateTime.Now;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms2); 

                //更新客户组状态
                //客户群状态：1-选中　0-未选中　2-进行中 3-暂停 4-结束
                strSql = "UPDATE prom_cust_grp_rel set pcgr_status_flg = 4 WHERE pcgr_prom_id=@PROMID AND pcgr_grp_key=@CustGroupKey";
                // Only the given group becomes 4; the other groups keep their status.
                SqlParameter[] parms3 = 
                { 
                    new SqlParameter("@PROMID", SqlDbType.Int),
                    new SqlParameter("@CustGroupKey",SqlDbType.Int)
                };
                parms3[0].Value = nPromoId;
                parms3[1].Value = nCustGroupKey;
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms3);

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
                conn.Close();
            }
        }

        //删除优惠
        public bool DeletePromotion(string PromoId)
        {
            // Deletes a promotion and its links only while its status is 0. Any other status, an
            // unparsable id or a failed statement returns false.
            int nCheckPromoId;
            if (!int.TryParse(PromoId, out nCheckPromoId))
            {
                return false;
            }
            // The id is parsed with TryParse before it is appended to the query text.
            string strSql = @"SELECT PRO_STAT_CD FROM PROMOTION WHERE PRO_PROM_ID=" + nCheckPromoId.ToString();
            object obRes = database.ExecuteScalar(strSql);
            // A DBNull status counts as not deletable.
            if (!object.Equals(obRes, DBNull.Value))
            {
                int Res = Convert.ToInt32(obRes);
                if (Res == 0)//只有未开始的方案才可删除
                {
                    SqlConnection conn = (SqlConnection)database.Conn;
                    conn.Open();
                    SqlTransaction trans = conn.BeginTransaction();
                    try
                    {
                        // The promotion row is deleted first, then its group and product links,
                        // all in one transaction, so a failure leaves all three in place.
                        strSql = "DELETE FROM PROMOTION WHERE PRO_PROM_ID=@PROMID";
                        SqlParameter[] parms = 
                        { 
                            new SqlParameter("@PROMID", SqlDbType.Int)
                        };

                        parms[0].Value = Convert.ToInt32(PromoId);
                        database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms); 

                        strSql = "DELETE FROM PROM_CUST_GRP_REL WHERE PCGR_PROM_ID=@PROMID";
                        SqlParameter[] parms2 ={ new SqlParameter("@PROMID", SqlDbType.Int) };
                        parms2[0].Value = Convert.ToInt32(PromoId);
                        database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms2); 

                        strSql = "DELETE FROM PROMO_PROD_REL WHERE PPD_PROM_ID=@PROMID";
                        SqlParameter[] parms3 ={ new SqlParameter("@PROMID", SqlDbType.Int) };
                        parms3[0].Value = Convert.ToInt32(PromoId);
                        database.ExecuteNonqueryWithParam(CommandType.Text, strSql, trans, parms3); 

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
                        conn.Close();
                    }
                }
                else
                {
                    return false;     
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the PromotionReport stored procedure for one promotion and date range and returns
        /// its result.
        /// </summary>
        public DataTable PromoReport(string PromoId, DateTime StartDate, DateTime EndDate, string CustGroupKey)
        {
            //Promotion Statistic

            SqlParameter[] parms = {
                                        new SqlParameter("@PromoId",SqlDbType.Int),
                                        new SqlParameter("@CustGroupList",SqlDbType.NVarChar,200),
                                        new SqlParameter("@BEGINDT",SqlDbType.DateTime),
                                        new SqlParameter("@ENDDT",SqlDbType.DateTime)
                                   };
            // A non-numeric PromoId throws FormatException. CustGroupKey is passed unchanged as
            // @CustGroupList, an NVarChar(200).
            parms[0].Value = Convert.ToInt32(PromoId);
            parms[1].Value = CustGroupKey;
            parms[2].Value = StartDate;
            parms[3].Value = EndDate;

            DataTable dt = null;
            database.LoadData(CommandType.StoredProcedure, "PromotionReport", ref dt, parms);

            return dt;
        }

        //获取客户所有事项
        public DataTable GetAllXsellByCustKey(string CustKey)
        {
            // Lists a customer's open prompts: flag 0, no employee assigned yet, and the current
            // time inside the window from AXS_EXPIRATION_DT (the start) to the end of the
            // AXS_EFFECTIVE_DT day. If AXS_EFFECTIVE_DT is midnight on day D, the upper bound is D
            // plus one day minus one second, which is 23:59:59 on D. Prompts whose status has no
            // AXS_STATUS_CD description are dropped by the inner join.
            string strSql = @"select a.AXS_XSELL_ID,b.PROD_PROD_CD,b.PROD_SHORT_DESC,c.PRO_PROM_NM,a.AXS_EXPIRATION_DT,AXS_EFFECTIVE_DT,e.CDE_CODE_DESCR as Status,c.PRO_PROM_ID,C.PRO_PROMOTION_DESC 
                            from CUST_XSELL_PROMPT a
                            inner join product b on a.AXS_P_PROD_CD=b.PROD_PROD_CD
                            INNER JOIN PROMOTION c ON a.AXS_PM_PROM_ID=c.PRO_PROM_ID 
                            inner join code_descr e on e.CDE_INT_TYP_CD='AXS_STATUS_CD' AND a.AXS_STATUS_CD=e.CDE_CODE
                            WHERE AXS_ST_FLG=0 AND AXS_EXPIRATION_DT<=@DATE AND @DATE<=DATEADD(s,-1, DATEADD(d,1,AXS_EFFECTIVE_DT))
                            and AXS_C_CUST_KEY=@CustKey and AXS_E_EMP_ID is null";
                            
            SqlParameter[] parms = { new SqlParameter("@CustKey",SqlDbType.NVarChar,18),
                                     new SqlParameter("@DATE",SqlDbType.DateTime)
                                   };
            parms[0].Value = CustKey;
            // @DATE is the application's current time, used at both ends of the window.
            parms[1].Value = System.DateTime.Now; 

            DataTable dt = null;
            database.LoadData(CommandType.Text, strSql, ref dt, parms);
            return dt;
        }

        //通过ID获取Xsell
        public DataTable GetXsellByID(string XSellId)
        {
            // Returns one prompt with its codes, product and promotion name. The code_descr join
            // selects no columns but still drops the prompt when its status code has no
            // description.
            string strSql = @"select a.AXS_XSELL_ID,a.AXS_STATUS_CD,a.AXS_REJ_REASON_CD,AXS_OFFER_METH_CD,AXS_COMMENT,
                             b.PROD_PROD_CD,b.PROD_SHORT_DESC,c.PRO_PROM_NM,
                            a.AXS_EXPIRATION_DT,AXS_EFFECTIVE_DT 
                            from CUST_XSELL_PROMPT a
                            inner join product b on a.AXS_P_PROD_CD=b.PROD_PROD_CD
                            INNER JOIN PROMOTION c ON a.AXS_PM_PROM_ID=c.PRO_PROM_ID 
                            inner join code_descr e on e.CDE_INT_TYP_CD='AXS_STATUS_CD' AND a.AXS_STATUS_CD=e.CDE_CODE
                            where AXS_XSELL_ID=@XSellID";
            SqlParameter[] parms = { new SqlParameter("@XSellID",SqlDbType.Int) };
            // A non-numeric id throws FormatException to the caller.
            parms[0].Value = Convert.ToInt32(XSellId);

            DataTable dt = null;
            database.LoadData(CommandType.Text, strSql, ref dt, parms);
            return dt;
        }

        //通过ID更新Xsell
        public bool UpdateXsell(string XSellID, string Status, string Rej, string Offer,string Comment)
        {   
            // Records a response without assigning an employee, so the prompt stays in the open
            // lists. UpdateXsellResult is the variant that sets AXS_E_EMP_ID.
            string strSql = @"update CUST_XSELL_PROMPT set AXS_STATUS_CD=@Status,AXS_REJ_REASON_CD=@Rej,AXS_OFFER_METH_CD=@Offer,AXS_COMMENT=@Comment WHERE AXS_XSELL_ID=@XSellID";
            SqlParameter[] parms = {
                                       new SqlParameter("@Status",SqlDbType.Int),
                                       new SqlParameter("@Rej",SqlDbType.Int),
                                       new SqlParameter("@Offer",SqlDbType.Int),
                                       new SqlParameter("@Comment",SqlDbType.NVarChar,500),
                                       new SqlParameter("@XSellID",SqlDbType.Int),                                       
                                   };
            // Status is converted before the try, so a non-numeric status throws to the caller;
            // only the database call returns false on error.
            parms[0].Value = Convert.ToInt32(Status);
            // An empty reject or offer code stores NULL.
            if (Rej == "")
                parms[1].Value = DBNull.Value;
            else
                parms[1].Value = Convert.ToInt32(Rej);

            if (Offer == "")
                parms[2].Value = DBNull.Value;
            else
                parms[2].Value = Convert.ToInt32(Offer);

            parms[3].Value = Comment;
            parms[4].Value = Convert.ToInt32(XSellID);
            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, parms);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Tells whether the customer has at least one open prompt, using the same filter as
        /// GetAllXsellByCustKey but without its joins.
        /// </summary>
        public bool FindXsell(string CustKey)
        {
            string strSql = @"select count(AXS_XSELL_ID) FROM CUST_XSELL_PROMPT 
                            WHERE AXS_ST_FLG=0 AND AXS_EXPIRATION_DT<=@DATE AND @DATE<=DATEADD(s,-1, DATEADD(d,1,AXS_EFFECTIVE_DT))
                            and AXS_C_CUST_KEY=@CustKey and AXS_E_EMP_ID is null";
            SqlParameter[] parms = { new SqlParameter("@CustKey", SqlDbType.NVarChar, 18),
                                     new SqlParameter("@DATE",SqlDbType.DateTime)
                                   };
            parms[0].Value = CustKey;
            parms[1].Value = System.DateTime.Now;

            DataTable dt = null;
            database.LoadData(CommandType.Text, strSql, ref dt, parms);
            // A null table, no rows or a zero count all give false.
            if (!object.Equals(dt, null))
            {
                if (dt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dt.Rows[0][0]) > 0)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;                     
        }

        /// <summary>
        /// 优惠执行中延长时间
        /// </summary>
        public bool UpdateExePromoDate(string PromoId,DateTime EndDate)
        {
            // Moves the end date of a promotion and of all its prompts as two separate statements
            // with no transaction. It returns true whenever neither statement throws.
            string strSql="Update Promotion set pro_end_dt=@EndDate where pro_prom_id=@PROMOID";
            SqlParameter[] parms = 
                { 
                    new SqlParameter("@PROMOID", SqlDbType.Int),
                    new SqlParameter("EndDate",SqlDbType.DateTime)
                };
            parms[0].Value = Convert.ToInt32(PromoId);
            parms[1].Value = EndDate;
            database.ExecuteNonqueryWithParam(CommandType.Text, strSql, parms);

            // In prompt rows AXS_EFFECTIVE_DT holds the end date, so this widens the customer
            // window; prompts already flagged 1 keep their flag.
            strSql = "Update cust_xsell_prompt set axs_effective_dt=@EndDT WHERE axs_pm_prom_id=@PROMOID";
            SqlParameter[] parms2 ={ new SqlParameter("@PROMOID", SqlDbType.Int), 
                                         new SqlParameter("@EndDT",SqlDbType.DateTime)
                                      };

            parms2[0].Value = Convert.ToInt32(PromoId);
            parms2[1].Value = EndDate;
            database.ExecuteNonqueryWithParam(CommandType.Text, strSql, parms2); 
            return true;
        }

        /// <summary>
        /// 更新Xsell结果
        /// </summary>
        public bool UpdateXsellResult(string XSellID, string Status, string Rej, string Offer, string Comment,string EmpID, DateTime ActionDate)
        {   
            // Records a handled response. Once AXS_E_EMP_ID is set, the prompt no longer matches
            // the open-prompt filters; an empty EmpID stores NULL and keeps it open.
            string strSql = @"update CUST_XSELL_PROMPT set AXS_STATUS_CD=@Status,AXS_REJ_REASON_CD=@Rej,
                            AXS_OFFER_METH_CD=@Offer,AXS_COMMENT=@Comment,AXS_E_EMP_ID=@EmpId,AXS_ACTION_DT=@ActionDate
                            WHERE AXS_XSELL_ID=@XSellID";
            SqlParameter[] parms = { new SqlParameter("@Status",SqlDbType.Int),
                                     new SqlParameter("@Rej",SqlDbType.Int),
                                     new SqlParameter("@Offer",SqlDbType.Int),
                                     new SqlParameter("@Comment",SqlDbType.NVarChar,500),
                                     new SqlParameter("@XSellID",SqlDbType.Int),
                                     new SqlParameter("@EmpId",SqlDbType.NVarChar,18),
                                     new SqlParameter("@ActionDate",SqlDbType.DateTime)
                                 };

            parms[0].Value = Convert.ToInt32(Status);
            if (Rej == "")
                parms[1].Value = DBNull.Value;
            else
                parms[1].Value = Convert.ToInt32(Rej);

            if (Offer == "")
                parms[2].Value = DBNull.Value;
            else
                parms[2].Value = Convert.ToInt32(Offer);

            parms[3].Value = Comment;
            parms[4].Value = Convert.ToInt32(XSellID);
            if (EmpID == "")
                parms[5].Value = DBNull.Value;
            else
                parms[5].Value = EmpID;
            parms[6].Value = ActionDate;
            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql, parms);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 取得测试的客户信息
        /// </summary>
        public DataTable GetPromoTestCust(string PromId,int TestCnt)
        {
            // Returns up to TestCnt customers that hold any prompt for the promotion, each with
            // its first primary contact by lowest CCM_KEY.
            string strSql = @"Select top {0} *,
                            (Select top 1 CCM_KEY from CUST_CONTACTMAN Where CCM_CUST_KEY=CUST_KEY AND CCM_CHIEFLY_FG=1 ORDER BY CCM_KEY) CCM_KEY ,
                            (Select top 1 CCM_NAME from CUST_CONTACTMAN Where CCM_CUST_KEY=CUST_KEY AND CCM_CHIEFLY_FG=1 ORDER BY CCM_KEY) CCM_NAME 
                            from CUST Where Cust_Key in (Select AXS_C_CUST_KEY From CUST_XSELL_PROMPT Where AXS_PM_PROM_ID=@PromId)";
            DataTable dt = new DataTable();
            // TestCnt is formatted into the top clause, so 0 gives no rows.
            strSql = string.Format(strSql,TestCnt);
            SqlParameter[] parms = { new SqlParameter("@PromId", SqlDbType.NVarChar, 50) };
            // A null id becomes NULL, which matches no AXS_PM_PROM_ID and gives an empty table.
            // Otherwise the id is sent as NVarChar(50) and compared with the prompt column.
            parms[0].Value = (object)PromId ?? DBNull.Value;
            database.LoadData(CommandType.Text, strSql, ref dt, parms);
            return dt;
        }
    
        /// <summary>
        /// 推广列表第 pageIndex 页：strWhere 为整个 WHERE 子句；PRO_STAT_NM 为状态说明，CUST_COUNT 为其交叉销售提示的客户数
        /// </summary>
        public DataTable Search(int pageIndex, int pageSize, string strWhere, string strSort, out int recordCount)
        {
            // strWhere is placed in the inner select as it is, so it must be empty or begin with
            // WHERE. CUST_COUNT counts distinct customers with prompts. The LEFT JOIN keeps
            // promotions whose status has no description, leaving PRO_STAT_NM NULL. PRO_STAT_CD is
            // cast to nvarchar(10) so it can be compared with CDE_CODE.
            string query = "SELECT p.*, c.CDE_CODE_DESCR AS PRO_STAT_NM,"
                + " (SELECT COUNT(DISTINCT x.AXS_C_CUST_KEY) FROM CUST_XSELL_PROMPT x WHERE x.AXS_PM_PROM_ID = p.PRO_PROM_ID) AS CUST_COUNT"
                + " FROM (SELECT * FROM PROMOTION " + strWhere + ") p LEFT JOIN CODE_DESCR c ON c.CDE_INT_TYP_CD = N'PRO_STAT_CD' AND c.CDE_CODE = CAST(p.PRO_STAT_CD AS nvarchar(10))";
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
            // A blank sort falls back to newest id first; strSort must not be null, because Trim
            // is called on it.
            param[5].Value = string.IsNullOrEmpty(strSort.Trim()) ? "PRO_PROM_ID DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // Only the record count is returned; the page count output is not read.
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 客户当前的交叉销售提示 (同 GetAllXsellByCustKey)，带其状态与拒绝原因的代码
        /// </summary>
        public DataTable GetXsellByCustKey(string CustKey)
        {
            // Uses the same open-prompt filter as GetAllXsellByCustKey but without the code_descr
            // join, so no prompt is dropped for a missing status description.
            string strSql = @"select a.AXS_XSELL_ID,a.AXS_STATUS_CD,a.AXS_REJ_REASON_CD,b.PROD_PROD_CD,b.PROD_SHORT_DESC,c.PRO_PROM_ID,c.PRO_PROM_NM,c.PRO_PROMOTION_DESC
                            from CUST_XSELL_PROMPT a
                            inner join product b on a.AXS_P_PROD_CD=b.PROD_PROD_CD
                            INNER JOIN PROMOTION c ON a.AXS_PM_PROM_ID=c.PRO_PROM_ID
                            WHERE AXS_ST_FLG=0 AND AXS_EXPIRATION_DT<=@DATE AND @DATE<=DATEADD(s,-1, DATEADD(d,1,AXS_EFFECTIVE_DT))
                            and AXS_C_CUST_KEY=@CustKey and AXS_E_EMP_ID is null";
            DataTable dt = null;
            database.LoadData(CommandType.Text, strSql, ref dt, SqlHelperExtensions.Param("@CustKey", CustKey), SqlHelperExtensions.Param("@DATE", DateTime.Now));
            return dt;
        }

        /// <summary>
        /// 交叉销售提示的状态标志 AXS_ST_FLG，没有时为 null
        /// </summary>
        public object GetXsellFlag(int XSellID)
        {
            // Returns the flag of one prompt, or null when the table is null or has no rows; a row
            // whose flag is NULL gives DBNull, not null.
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT AXS_ST_FLG FROM CUST_XSELL_PROMPT WHERE AXS_XSELL_ID = @ID", ref dt, SqlHelperExtensions.Param("@ID", XSellID));
            return dt == null || dt.Rows.Count == 0 ? null : dt.Rows[0][0];
        }

        /// <summary>
        /// 推广的产品编号 (PROMO_PROD_REL.PPD_PROD_CD)
        /// </summary>
        public DataTable GetPromoProdCodes(int PromoId)
        {
            // Returns only the product codes, with no placeholder row and no product join, so
            // codes without a product row are kept.
            DataTable dt = new DataTable();
            SqlParameter[] parms = { new SqlParameter("@PPD_PROM_ID", SqlDbType.Int) };
            parms[0].Value = PromoId;
            database.LoadData(CommandType.Text, "SELECT PPD_PROD_CD FROM PROMO_PROD_REL WHERE PPD_PROM_ID=@PPD_PROM_ID", ref dt, parms);
            return dt;
        }

        /// <summary>
        /// 推广中客户群的状态 (PCGR_STATUS_FLG)，没有时返回 null
        /// </summary>
        public object GetCustGroupStatus(int PromoId, int CustGroupKey)
        {
            // Returns the raw group status code for one promotion and group, or null when the
            // group is not linked to that promotion.
            SqlParameter[] parms = { new SqlParameter("@PROMID", SqlDbType.Int), new SqlParameter("@CustGroupKey", SqlDbType.Int) };
            parms[0].Value = PromoId;
            parms[1].Value = CustGroupKey;
            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, "SELECT PCGR_STATUS_FLG FROM PROM_CUST_GRP_REL WHERE PCGR_PROM_ID=@PROMID AND PCGR_GRP_KEY=@CustGroupKey", ref dt, parms);
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0];
        }

        /// <summary>
        /// 客户群中得到推广交叉销售提示的客户：主联系人的姓名、邮件与接收标记，负责业务员的姓名与电话
        /// </summary>
        public DataTable GetCustInProcess(int PromoId, int CustGroupKey)
        {
            // Lists group customers that hold any prompt for this promotion, with their primary
            // contact and responsible employee. The LEFT JOINs keep customers without a primary
            // contact or employee, with NULLs in those columns. A customer with several primary
            // contacts appears once per contact.
            string strSql = @"SELECT c.CUST_KEY, m.CCM_NAME, m.CCM_EMAIL, m.CCM_ACCEPT_EMAIL, e.EMP_NAME, e.EMP_PHONE_NO
                            FROM CUST c INNER JOIN CUST_CUST_GRP_REL r ON r.CGR_CUST_KEY=c.CUST_KEY AND r.CGR_GRP_KEY=@CustGroupKey
                            LEFT JOIN CUST_CONTACTMAN m ON m.CCM_CUST_KEY=c.CUST_KEY AND m.CCM_CHIEFLY_FG=1
                            LEFT JOIN EMPLOYEE e ON e.EMP_EMP_NO=c.CUS_EMP_ID
                            WHERE c.CUST_KEY IN (SELECT AXS_C_CUST_KEY FROM CUST_XSELL_PROMPT WHERE AXS_PM_PROM_ID=@PROMID)";
            DataTable dt = new DataTable();
            SqlParameter[] parms = { new SqlParameter("@PROMID", SqlDbType.Int), new SqlParameter("@CustGroupKey", SqlDbType.Int) };
            parms[0].Value = PromoId;
            parms[1].Value = CustGroupKey;
            database.LoadData(CommandType.Text, strSql, ref dt, parms);
            return dt;
        }

        /// <summary>
        /// 客户群中得到推广交叉销售提示的客户数 (XsellCount) 与其中已处理 (AXS_STATUS_CD 非 0) 的客户数 (HandledCount)
        /// </summary>
        public DataTable GetXsellCount(int PromoId, int CustGroupKey)
        {
            // CASE yields NULL for status 0, and COUNT skips NULL. A customer with prompts in
            // status 0 and 1 counts in both columns, while one with only status 0 counts only in
            // XsellCount.
            string strSql = @"SELECT COUNT(DISTINCT x.AXS_C_CUST_KEY) AS XsellCount,
                            COUNT(DISTINCT CASE WHEN x.AXS_STATUS_CD <> 0 THEN x.AXS_C_CUST_KEY END) AS HandledCount
                            FROM CUST_XSELL_PROMPT x INNER JOIN CUST_CUST_GRP_REL r ON r.CGR_CUST_KEY=x.AXS_C_CUST_KEY AND r.CGR_GRP_KEY=@CustGroupKey
                            WHERE x.AXS_PM_PROM_ID=@PROMID";
            DataTable dt = new DataTable();
            SqlParameter[] parms = { new SqlParameter("@PROMID", SqlDbType.Int), new SqlParameter("@CustGroupKey", SqlDbType.Int) };
            parms[0].Value = PromoId;
            parms[1].Value = CustGroupKey;
            database.LoadData(CommandType.Text, strSql, ref dt, parms);
            return dt;
        }
}
}
