/*
 * Reads and writes customer groups and market segments in SQL Server through the shared static
 * SqlHelper instance named database. A group stores a query (CG_SQL) that selects customer keys;
 * creating or rebuilding a group runs that query to count its members and copies them into
 * CUST_CUST_GRP_REL. Market segments are groups of type 1 or 2 whose keys are written onto each
 * customer's CUS_MKT_SEG_CD or CUS_MKT_SUB_SEG_CD column. Earlier segments take priority, and a
 * catch-all group holds everyone left over. Multi-step writes open database.Conn, run in one
 * transaction and close the connection in finally, while most reads format values into SQL text
 * after EscapeLiteral.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerGroupData;
namespace Lorrolio.CRMS.DAL.MarketAnalysis.CustomerGroup
{
	/// <summary>
	/// Business Logic for  CustomerGroup DA
	/// </summary>
  public class CustomerGroupDA
  {
		#region Constant and Constructor
		/// <summary>
		/// Database
		/// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// The {0} slot sits inside single quotes, so callers fill it with an EscapeLiteral result;
        /// EXIST_SQL backs Exists and EXIST_IN_PROMOTION backs ExistsInPromotion, both through
        /// database.Exists.
        /// </summary>
        public static readonly string EXIST_SQL = "SELECT CG_CUST_GRP_KEY FROM CUSTOMER_GROUP WHERE CG_CUST_GRP_KEY='{0}'";
        public static readonly string EXIST_IN_PROMOTION = "SELECT * FROM PROM_CUST_GRP_REL WHERE PCGR_GRP_KEY='{0}'";

        /// <summary>
        /// CUSTOMERGROUP_ALL_SQL ends without a WHERE so SearchCustomerGroupbyType can append its
        /// own filter; DELETE_CUSTCUSTGRP_REL_BY_KEY_SQL is filled with the integer group key
        /// directly rather than an escaped string.
        /// </summary>
        public const string CUSTOMERGROUP_ALL_SQL = "SELECT * FROM CUSTOMER_GROUP";
        public const string CUSTOMERGROUP_BY_KEY_SQL = "SELECT * FROM CUSTOMER_GROUP WHERE CG_CUST_GRP_KEY='{0}'";
        public const string DELETE_CUSTCUSTGRP_REL_BY_KEY_SQL = "Delete From CUST_CUST_GRP_REL Where CGR_GRP_KEY='{0}'";
        public const string SELECT_CODEDESC_BY_TYP_SQL = "Select * From CODE_DESCR Where CDE_INT_TYP_CD='{0}'";
		#endregion

        /// <summary>
        /// Doubles every single quote so a value formatted between quotes stays one SQL string
        /// literal, e.g. O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            // A null input returns null, and string.Format renders a null argument as nothing, so
            // the literal becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }

		public int GetMaxID()
		{
            // The result is used directly as the new key in CreateCustGroup and as the base of the
            // key range in BuildMarketSegment.
            return database.GetMaxID("CG_CUST_GRP_KEY","CUSTOMER_GROUP");
		}

        public bool Exists(string custgroupKey)
        {
            return database.Exists(string.Format(EXIST_SQL, EscapeLiteral(custgroupKey)));
        }

        public bool ExistsDesc(string sDesc,string sType)
        {
            // Both sides are trimmed before comparing: the column with RTRIM/LTRIM and the
            // argument with Trim below, so " VIP " matches a stored "VIP".
            string strSQL = "SELECT CG_CUST_GRP_KEY FROM CUSTOMER_GROUP WHERE RTRIM(LTRIM(CG_GRP_DESC))='{0}'" +
                                "AND CG_GRP_TYP='{1}'";
            // Quotes are doubled before trimming, so only outer whitespace is removed; a null
            // sDesc throws on Replace before any query runs.
            sDesc = sDesc.Replace("'", "''").Trim();
            strSQL = string.Format(strSQL,sDesc,EscapeLiteral(sType));
            return database.Exists(strSQL);
        }

        /// <summary>
        /// Same duplicate-description test, but rows with curKey are excluded, so a group being
        /// renamed does not match itself.
        /// </summary>
        public bool ExistsDesc(string sDesc, string sType,string curKey)
        {
            string strSQL = "SELECT CG_CUST_GRP_KEY FROM CUSTOMER_GROUP WHERE RTRIM(LTRIM(CG_GRP_DESC))='{0}'" +
                                "AND CG_GRP_TYP='{1}'" +
                                " AND CG_CUST_GRP_KEY<>'{2}'";
            sDesc = sDesc.Replace("'", "''").Trim();
            strSQL = string.Format(strSQL, sDesc, EscapeLiteral(sType),EscapeLiteral(curKey));
            return database.Exists(strSQL);
        }

        /// <summary>
        /// Fills customergroup's CUSTOMER_GROUP table with every group, or only those of one type,
        /// depending on custgrouptype.
        /// </summary>
        public void SearchCustomerGroupbyType(CustomerGroupData customergroup, string custgrouptype)
        {
            if (customergroup == null)
            {
                throw new ArgumentNullException();
            }
            // A blank or whitespace type leaves the SQL unfiltered and unordered; a null type
            // throws on Trim before this test completes.
            if (string.IsNullOrEmpty(custgrouptype.Trim()))
                custgrouptype = "";
            else
            {
                // "0" is compared unquoted and gets no ORDER BY, so "0" gives "... WHERE
                // CG_GRP_TYP =0".
                if (custgrouptype == "0")
                    custgrouptype = " WHERE CG_GRP_TYP =" + custgrouptype;
                else
                {
                    // Any other value is quoted and the rows are ordered by key, e.g. "1" gives
                    // "... WHERE CG_GRP_TYP ='1'  ORDER BY CG_CUST_GRP_KEY".
                    custgrouptype = " WHERE CG_GRP_TYP ='" + EscapeLiteral(custgrouptype) + "'  ORDER BY CG_CUST_GRP_KEY";
                }
            }

            // The suffix is appended directly to CUSTOMERGROUP_ALL_SQL, which is why each branch
            // above starts with a space.
            database.LoadData(CUSTOMERGROUP_ALL_SQL + custgrouptype, customergroup, "CUSTOMER_GROUP");
        }

        public void GetCustGroupbyKey(CustomerGroupData customergroup, string custgrpKey)
        {
            // Trim is evaluated first, so a null key throws a null-reference error rather than
            // ArgumentNullException; a whitespace-only key or a null customergroup throws
            // ArgumentNullException.
            if (string.IsNullOrEmpty(custgrpKey.Trim()) || customergroup == null)
            {
                throw new ArgumentNullException();
            }
            string strSQL = string.Format(CUSTOMERGROUP_BY_KEY_SQL, EscapeLiteral(custgrpKey));
            database.LoadData(strSQL, customergroup, "CUSTOMER_GROUP");
        }

        /// <summary>
        /// Renames one group and stamps who changed it and when; returns the helper's result for
        /// the single UPDATE.
        /// </summary>
        public int UpdateCustGroupByKey(string custgrpDesc, string custgrpKey,string Updateby)
        {
            string strSQL = "UPDATE CUSTOMER_GROUP SET CG_GRP_DESC = @CG_GRP_DESC,CG_LAST_MAINT_BY=@CG_LAST_MAINT_BY,CG_LAST_MAINT_DT=@CG_LAST_MAINT_DT WHERE CG_CUST_GRP_KEY = @CG_CUST_GRP_KEY";


            SqlParameter[] parms = new SqlParameter[]
            {
                new SqlParameter("@CG_CUST_GRP_KEY", SqlDbType.Int,4),
                new SqlParameter("@CG_GRP_DESC", SqlDbType.NVarChar),
                new SqlParameter("@CG_LAST_MAINT_BY", SqlDbType.NVarChar),
                new SqlParameter("@CG_LAST_MAINT_DT", SqlDbType.DateTime)
            };
            // The key arrives as a string but the parameter is typed Int, so a non-numeric key
            // fails when the command executes.
            parms[0].Value = custgrpKey;
            parms[1].Value = custgrpDesc;
            parms[2].Value = Updateby;
            // Uses the server process's local clock, not the database's.
            parms[3].Value = DateTime.Now;
            
            return database.ExecuteNonqueryWithParam(strSQL, parms);
        }

        /// <summary>
        /// Counts by loading every row of strSQL into memory and reading Rows.Count, so the cost
        /// grows with the result size.
        /// </summary>
        public int GetCountBySQL(string strSQL)
        {
            DataTable dataTable = new DataTable();
            database.LoadData(strSQL, ref dataTable);
            return dataTable.Rows.Count;
        }

        /// <summary>
        /// Used by GetMarketSegmentOddCust as the result when there are no segments, i.e. every
        /// customer is "left over".
        /// </summary>
        public DataTable GetAllCustKey()
        {
            string Sql = "Select Cust_KEY from Cust";
            DataTable dataTable = new DataTable();
            database.LoadData(Sql, ref dataTable);
            return dataTable;
        }

        /// <summary>
        /// Inserts a new group and its member links in one transaction; returns false instead of
        /// throwing on any failure after the connection opens.
        /// </summary>
        public bool CreateCustGroup(CustomerGroupData customergroup)
        {
            if (customergroup == null)
            {
                throw new ArgumentNullException();
            }
            // The connection is opened here and closed in finally; every statement that must be
            // atomic is passed this transaction.
            DbConnection connection = database.Conn;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            // GetMaxID and GetCountBySQL are called without the transaction object, so the key and
            // member count are read through the helper's own calls.
            try
            {
                //create a new group
                customergroup.CgCustGrpKey = GetMaxID();
                string speSQL = "INSERT INTO CUSTOMER_GROUP (CG_CUST_GRP_KEY,CG_GRP_DESC,CG_GRP_TYP,CG_CUST_TYP,CG_EXPRESSION,CG_SQL,CG_CUST_GRP_CNT,CG_CREATE_DT,CG_CREATE_BY) Values(@CG_CUST_GRP_KEY,@CG_GRP_DESC,@CG_GRP_TYP,@CG_CUST_TYP,@CG_EXPRESSION,@CG_SQL,@CG_CUST_GRP_CNT,@CG_CREATE_DT,@CG_CREATE_BY)";
                SqlParameter[] parms = new SqlParameter[]{
                    new SqlParameter("@CG_CUST_GRP_KEY",SqlDbType.Int,4),
                    new SqlParameter("@CG_GRP_DESC",SqlDbType.NVarChar),                            
                    new SqlParameter("@CG_GRP_TYP",SqlDbType.Int,4),
                    new SqlParameter("@CG_CUST_TYP",SqlDbType.Int,4),
                    new SqlParameter("@CG_EXPRESSION",SqlDbType.NVarChar),
                    new SqlParameter("@CG_SQL",SqlDbType.NVarChar),
                    new SqlParameter("@CG_CUST_GRP_CNT",SqlDbType.Int,4),
                    new SqlParameter("@CG_CREATE_DT",SqlDbType.DateTime),
                    new SqlParameter("@CG_CREATE_BY",SqlDbType.NVarChar)
                };
                parms[0].Value = customergroup.CgCustGrpKey;
                parms[1].Value = customergroup.CgGrpDesc;
                parms[2].Value = customergroup.CgGrpTyp;
                parms[3].Value = customergroup.CgCustTyp;
                parms[4].Value = customergroup.CgExpression;
                parms[5].Value = customergroup.CgSql;
                // CG_CUST_GRP_CNT is the number of rows CgSql returns at creation time, not a
                // value supplied by the caller.
                parms[6].Value = GetCountBySQL(customergroup.CgSql);
                parms[7].Value = customergroup.CgCreateDt;
                parms[8].Value = customergroup.CgCreateBy;
              
                database.ExecuteNonqueryWithParam(CommandType.Text, speSQL, transaction, parms);
              
                //relate the customer and customer group
                speSQL = "INSERT INTO CUST_CUST_GRP_REL(CGR_GRP_KEY,CGR_CUST_KEY) SELECT " + customergroup.CgCustGrpKey.ToString() + "," + customergroup.CgSql.Substring(7);
                database.ExecuteNonquery(CommandType.Text, speSQL, transaction);
                transaction.Commit();
                return true;
            }
            catch (Exception)
            {
                // The exception is swallowed and false returned; customergroup.CgCustGrpKey keeps
                // the key assigned above even though nothing was saved.
                transaction.Rollback();
                return false;

            }
            finally
            {
                

                // Runs on both success and failure, so the connection taken from database.Conn is
                // always closed before returning.
                transaction.Dispose();
                connection.Close();
            }
        }

        /// <summary>
        /// Re-runs an existing group's CgSql to refresh its count and member links, saving the
        /// description and maintainer as well.
        /// </summary>
        public bool ReBuildCustGroup(CustomerGroupData customergroup)
        {
            if (customergroup == null)
            {
                throw new ArgumentNullException();
            }
            DbConnection connection = database.Conn;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            try
            {

                string speSQL = "UPDATE CUSTOMER_GROUP SET CG_GRP_DESC = @CG_GRP_DESC,CG_LAST_MAINT_BY=@CG_LAST_MAINT_BY,CG_CUST_GRP_CNT =@CG_CUST_GRP_CNT,CG_LAST_MAINT_DT=@CG_LAST_MAINT_DT WHERE CG_CUST_GRP_KEY = @CG_CUST_GRP_KEY";
                SqlParameter[] parms = new SqlParameter[]{
                    new SqlParameter("@CG_CUST_GRP_KEY",SqlDbType.Int,4),
                    new SqlParameter("@CG_GRP_DESC",SqlDbType.NVarChar),                            
                    new SqlParameter("@CG_LAST_MAINT_BY",SqlDbType.NVarChar),
                    new SqlParameter("@CG_LAST_MAINT_DT",SqlDbType.DateTime),
					new SqlParameter("@CG_CUST_GRP_CNT",SqlDbType.Int,4)
                };
                parms[0].Value = customergroup.CgCustGrpKey;
                parms[1].Value = customergroup.CgGrpDesc;
                parms[2].Value = customergroup.CgLastMainBy;
                parms[3].Value = DateTime.Now;
				// The count is recomputed from the current result of CgSql, so membership changes
				// since creation are picked up.
				parms[4].Value = GetCountBySQL(customergroup.CgSql);

                // Old links are deleted before the new INSERT...SELECT runs; without that order a
                // rebuilt group would keep customers that no longer match and duplicate those that
                // still do.
                database.ExecuteNonqueryWithParam(CommandType.Text, speSQL, transaction, parms);

                //删除原来的关系
                database.ExecuteNonquery(CommandType.Text, string.Format(DELETE_CUSTCUSTGRP_REL_BY_KEY_SQL,customergroup.CgCustGrpKey), transaction);

                //relate the customer and customer group
                speSQL = "INSERT INTO CUST_CUST_GRP_REL(CGR_GRP_KEY,CGR_CUST_KEY) SELECT " + customergroup.CgCustGrpKey.ToString() + "," + customergroup.CgSql.Substring(7);
                // Builds the same "SELECT key, ..." insert as CreateCustGroup, relying on CgSql
                // starting with "SELECT ".
                database.ExecuteNonquery(CommandType.Text, speSQL, transaction);
                transaction.Commit();
                return true;

            }
            catch (Exception)
            {
                transaction.Rollback();
                return false;

            }
            finally
            {
               
                transaction.Dispose();
                connection.Close();
            }
        }

        /// <summary>
        /// Lists the expression categories allowed for a group type: type 1 gets ids 1, 2, 6; type
        /// 2 gets 1, 3, 6; type 0 gets 1, 6.
        /// </summary>
        public DataTable GetExpressionCategory(short custgroupType)
        {
            string strSQL = "SELECT CU_ID,CU_NM FROM CATEGORY_USAGE";
            // Any other type adds no WHERE clause, so every category is returned.
            switch (custgroupType)
            {
                case 1:
                    strSQL += " WHERE CU_ID IN (1,2,6)";
                    break;
                case 2:
                    strSQL += " WHERE CU_ID IN (1,3,6)";
                    break;
                case 0:
                    strSQL += " WHERE CU_ID IN (1,6)";
                    break;
            }
            DataTable dataTable = new DataTable();
            database.LoadData(strSQL, ref dataTable);
            return dataTable;
        }

        public DataTable GetExpressionField(int CategoryID)
        {
            // Keys joins "Key", table, column, type code and SQL function with char(6) as the
            // separator; a NULL function becomes an empty last field, so every row has five parts.
            string strSQL = "select A.CU_ID,A.CU_NM,C.COL_TBL_NM,C.COL_NM,C.COL_BUS_NM,C.COL_LEN,C.COL_INT_TYP_CD,C.COL_SQLFUNC" +
                                        ",'Key' + char(6) + COL_TBL_NM+ char(6) + COL_NM + char(6) + COL_INT_TYP_CD+ char(6) + isnull(COL_SQLFUNC,'') as Keys" + 
                                        " FROM category_usage A INNER JOIN cat_col_rel B ON A.CU_ID=B.CUC_CAT_ID " +
                                        " INNER JOIN COLUMN_DEF C ON C.COL_TBL_NM=B.CUC_COL_TBL_NM AND C.COL_NM=B.CUC_COL_NM WHERE A.CU_ID=" + CategoryID.ToString();
            DataTable dataTable=new DataTable();
            database.LoadData(strSQL, ref dataTable);
            return dataTable;
        }
        /// <summary>
        /// Returns the CODE_DESCR rows for one code type, with the type escaped into a quoted
        /// literal.
        /// </summary>
        public DataTable GetCodeDescbyType(string sType)
        {
            DataTable dataTable = new DataTable();
            database.LoadData(string.Format(SELECT_CODEDESC_BY_TYP_SQL, EscapeLiteral(sType)), ref dataTable);
            return dataTable;
        }
        /// <summary>
        /// Runs strSQL exactly as given and returns the rows; most readers below build SQL text and
        /// call this.
        /// </summary>
        public DataTable GetDataTable(string strSQL)
        {
            DataTable dataTable = new DataTable();
            database.LoadData(strSQL, ref dataTable);
            return dataTable;
        }
        public DataTable GetCustbyCustomerGroupKey(string custgroupKey)
        {
            // Each customer in the group gets CCM_KEY and CCM_NAME from its lowest-keyed contact
            // with CCM_CHIEFLY_FG=1 and CCM_DEL_FG<>1; both stay NULL when no such contact exists.
            string strSQL = "Select *,(Select top 1 CCM_KEY from CUST_CONTACTMAN Where CCM_CUST_KEY=CUST_KEY AND CCM_CHIEFLY_FG=1 AND CCM_DEL_FG<>1 ORDER BY CCM_KEY) CCM_KEY " +
                ",(Select top 1 CCM_NAME from CUST_CONTACTMAN Where CCM_CUST_KEY=CUST_KEY AND CCM_CHIEFLY_FG=1 AND CCM_DEL_FG<>1 ORDER BY CCM_KEY) CCM_NAME " +
                "from CUST Where Cust_Key in (Select CGR_CUST_KEY From CUST_CUST_GRP_REL Where CGR_GRP_KEY='" + EscapeLiteral(custgroupKey) +"')";
            return GetDataTable(strSQL);
        }

        /// <summary>
        /// strSQL is placed inside IN(...), so it must return a single column of customer keys.
        /// </summary>
        public DataTable GetCustbySQLExpression(string strSQL)
        {
            return GetDataTable("Select * from Cust Where Cust_key In("+strSQL+")");
        }

        /// <summary>
        /// True when any promotion links to the group, per the escaped key in EXIST_IN_PROMOTION.
        /// </summary>
        public bool ExistsInPromotion(string custgroupkey)
        {
            return database.Exists(string.Format(EXIST_IN_PROMOTION, EscapeLiteral(custgroupkey)));
        }

        /// <summary>
        /// Deletes several groups and their member links together; returns true only when at least
        /// one CUSTOMER_GROUP row was removed.
        /// </summary>
        public bool DeleteCustGroupbyKey(string[] keys)
        {
            string whereCondition = string.Empty;
            string whereCondition1 = string.Empty;
            // A null array throws here; an empty array leaves both conditions empty, so the method
            // returns false without opening a connection.
            foreach (string key in keys)
            {
                whereCondition += " CG_CUST_GRP_KEY = '" + EscapeLiteral(key) + "' OR ";
                whereCondition1 += " CGR_GRP_KEY = '" + EscapeLiteral(key) + "' OR ";
            }
            if (string.IsNullOrEmpty(whereCondition))
                return false;
            if (string.IsNullOrEmpty(whereCondition1))
                return false;
            // Each key appended " ... OR ", so the last "OR" is always the trailing one; for keys
            // 3 and 5 this leaves " CG_CUST_GRP_KEY = '3' OR  CG_CUST_GRP_KEY = '5' ".
            whereCondition = whereCondition.Substring(0, whereCondition.LastIndexOf("OR",whereCondition.Length ));
            whereCondition1 = whereCondition1.Substring(0, whereCondition1.LastIndexOf("OR",whereCondition1.Length ));
            int ret = int.MinValue;
            DbConnection connection = database.Conn;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                // ret keeps only the group delete's result; the link delete's count does not
                // affect the return value.
                ret = database.ExecuteNonquery(CommandType.Text, " DELETE CUSTOMER_GROUP WHERE " + whereCondition, transaction);
                database.ExecuteNonquery(CommandType.Text, " DELETE CUST_CUST_GRP_REL WHERE " + whereCondition1, transaction);
                transaction.Commit();

            }
            catch (Exception e)
            {
                 // After rollback ret is reset so the method returns false, unless
                 // ExceptionManager.HandleException returns true, in which case the exception is
                 // rethrown.
                 transaction.Rollback();
                 ret = int.MinValue;
                 if (ExceptionManager.HandleException(e, "CRMS"))
                 {
                     throw;
                 }
            }
            finally
            {
                transaction.Dispose();
                connection.Close();
            }

            return ret > 0;
        }

        /// <summary>
        /// Unlinks the given customers from one group and lowers the group's stored count, in one
        /// transaction.
        /// </summary>
        public bool RemoveCustFromCustGroup(string custgroupkey, string[] keys,string RemoveBy)
        {
            string whereCondition = string.Empty;
            foreach (string key in keys)
            {
                whereCondition += " CGR_CUST_KEY = '" + EscapeLiteral(key) + "' OR ";
            }
            if (string.IsNullOrEmpty(whereCondition))
                return false;
            // Trims the trailing " OR " as in DeleteCustGroupbyKey; an empty keys array returns
            // false before the connection is opened.
            whereCondition = whereCondition.Substring(0, whereCondition.LastIndexOf("OR", whereCondition.Length));
            int ret = int.MinValue;

            DbConnection connection = database.Conn;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            try
            {
                // The OR list is wrapped in parentheses so the group-key test applies to every
                // customer key, not just the first.
                ret = database.ExecuteNonquery(CommandType.Text, " DELETE CUST_CUST_GRP_REL WHERE CGR_GRP_KEY='" + EscapeLiteral(custgroupkey) +
                  "' AND (" + whereCondition + ")", transaction);

                // The count drops by keys.Length, the number of keys passed in, and the
                // maintenance date is written as a local "yyyy-MM-dd HH:mm:ss" literal.
                string strSQL = "UPDATE CUSTOMER_GROUP SET CG_CUST_GRP_CNT=CG_CUST_GRP_CNT-" + keys.Length.ToString() +
                ",CG_LAST_MAINT_BY=@CG_LAST_MAINT_BY,CG_LAST_MAINT_DT='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE CG_CUST_GRP_KEY = @CG_CUST_GRP_KEY";
                SqlParameter[] parms = new SqlParameter[]
            {
                new SqlParameter("@CG_CUST_GRP_KEY", SqlDbType.Int,4),
                 new SqlParameter("@CG_LAST_MAINT_BY", SqlDbType.NVarChar)
            };
                parms[0].Value = custgroupkey;
                parms[1].Value = RemoveBy;
                ret = database.ExecuteNonqueryWithParam(CommandType.Text, strSQL, transaction, parms);
                transaction.Commit();

                // A committed run always returns true here, so the ret > 0 line below only runs
                // after a swallowed exception and then gives false.
                return true;

            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ret = int.MinValue;
                // Rethrows when ExceptionManager.HandleException returns true; otherwise falls
                // through to return false.
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }
            finally
            {
                transaction.Dispose();
                connection.Close();
            }
            

            return ret > 0;
        }

        /// <summary>
        /// Returns keys of customers who match none of the segments; a null or empty collection
        /// returns every customer key.
        /// </summary>
        public DataTable GetMarketSegmentOddCust(colCustomerGroupData segments)
        {
            if (segments == null)
            {
                return GetAllCustKey();
            }
            if (segments.Count <= 0)
            {//the object's count is less 0
                return GetAllCustKey();
            }
            string sSel = "Select Cust_Key From Cust Where ";
            string sWhere = " Cust_Key Not In({0})";
            string sSQL = string.Empty;
            // Each segment adds a NOT IN filter joined by And; for segments with CgSql A and B the
            // query is "Select Cust_Key From Cust Where  Cust_Key Not In(A) And  Cust_Key Not
            // In(B)".
            for (int iLoop = 0; iLoop < segments.Count; iLoop++)
            {
                CustomerGroupData custgroup = segments[iLoop];
                if (iLoop == 0)
                {
                    sSQL = sSel + string.Format(sWhere, custgroup.CgSql);
                }
                else
                {
                    sSQL = sSQL + " And " + string.Format(sWhere, custgroup.CgSql);
                }
            }
            return GetDataTable(sSQL);
        }

        /// <summary>
        /// Builds the same leftover-customer query text as GetMarketSegmentOddCust without running
        /// it, but returns an empty string, not all customers, for a null or empty collection.
        /// </summary>
        public string GetMarketSegmentOddCustSQL(colCustomerGroupData segments)
        {
            if (segments == null)
            {
                return string.Empty;
            }
            if (segments.Count <= 0)
            {//the object's count is less 0
                return string.Empty;
            }
            string sSel = "Select Cust_Key From Cust Where ";
            string sWhere = " Cust_Key Not In({0})";
            string sSQL = string.Empty;
            for (int iLoop = 0; iLoop < segments.Count; iLoop++)
            {
                CustomerGroupData custgroup = segments[iLoop];
                if (iLoop == 0)
                {
                    sSQL = sSel + string.Format(sWhere, custgroup.CgSql);
                }
                else
                {
                    sSQL = sSQL + " And " + string.Format(sWhere, custgroup.CgSql);
                }
            }
            return sSQL;
        }

        /// <summary>
        /// Counts the rows GetMarketSegmentOddCust returns, so no segments yields the total number
        /// of customers.
        /// </summary>
        public int GetMarketSegmentOddCustCnt(colCustomerGroupData segments)
        {
            DataTable dt = GetMarketSegmentOddCust(segments);
            return dt.Rows.Count;
        }

        /// <summary>
        /// Replaces all segments of one type: clears that segment column on every customer, deletes
        /// the old groups, inserts each segment and stamps its key on matching customers, then adds
        /// a catch-all group for everyone else.
        /// </summary>
        public bool BuildMarketSegment(colCustomerGroupData segments)
        {
            string strSql = string.Empty;
            int iRet = int.MinValue;
            short iGrpType = (short)1;
            string sColumn = string.Empty;
            string sSQl = string.Empty;
            string sUserId = string.Empty;
            if (segments == null)
            {
                throw new ArgumentNullException();
            }
            CustomerGroupData data;
            // Keys run from GetMaxID() up to GetMaxID()+Count; with GetMaxID()=10 and 3 segments,
            // iMaxCustGrpKey is 13, indexes 2, 1, 0 get 12, 11, 10, and the catch-all gets 13.
            int iMaxCustGrpKey = GetMaxID() + segments.Count;
            int iCurrKey = iMaxCustGrpKey - 1;
            // The leftover count is taken before the transaction and outside it, from the
            // segments' queries rather than from the columns being rewritten.
            int iCustCnt = GetMarketSegmentOddCustCnt(segments);
            DbConnection connection = database.Conn;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            try
            {
                //create a new group
                sSQl = "INSERT INTO CUSTOMER_GROUP (CG_CUST_GRP_KEY,CG_GRP_DESC,CG_GRP_TYP,CG_CUST_TYP,CG_EXPRESSION,CG_SQL,CG_CUST_GRP_CNT,CG_CREATE_DT,CG_CREATE_BY) Values(@CG_CUST_GRP_KEY,@CG_GRP_DESC,@CG_GRP_TYP,@CG_CUST_TYP,@CG_EXPRESSION,@CG_SQL,@CG_CUST_GRP_CNT,'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',@CG_CREATE_BY)";
                
                // Segments are processed last to first, so a customer matching several segments is
                // overwritten each time and ends with the lowest-indexed match, the same priority
                // GetCustSQLbySegmentIndex uses.
                for (int iLoop = segments.Count - 1; iLoop >= 0; iLoop--)
                {
                    data = segments[iLoop];
                    // The last segment decides the group type, the creator for the catch-all and
                    // the column to write; a type other than 1 or 2 throws inside try, so the
                    // method rolls back and returns false.
                    if (iLoop == segments.Count - 1)
                    {
                        iGrpType = data.CgGrpTyp;
                        sUserId = data.CgCreateBy;
                        if (data.CgGrpTyp == 1)
                            sColumn = "CUS_MKT_SEG_CD";
                        else if (data.CgGrpTyp == 2)
                            sColumn = "CUS_MKT_SUB_SEG_CD";
                        else
                            throw new ArgumentOutOfRangeException();
                        // Clearing the column and deleting old groups of this type happen once,
                        // before any insert, so no stale segment key survives the rebuild.
                        strSql = "Update Cust Set " + sColumn + "=NULL";
                        iRet = database.ExecuteNonquery(CommandType.Text, strSql, transaction);
                        strSql = "Delete From Customer_Group Where CG_GRP_TYP=" + data.CgGrpTyp.ToString();
                        iRet = database.ExecuteNonquery(CommandType.Text, strSql, transaction);

                    }
                    // The segment object is given its new key here, and keeps it even if the
                    // transaction later rolls back.
                    data.CgCustGrpKey = iCurrKey;
                    SqlParameter[] parms = new SqlParameter[]{
                    new SqlParameter("@CG_CUST_GRP_KEY",SqlDbType.Int,4),
                    new SqlParameter("@CG_GRP_DESC",SqlDbType.NVarChar),                            
                    new SqlParameter("@CG_GRP_TYP",SqlDbType.Int,4),
                    new SqlParameter("@CG_CUST_TYP",SqlDbType.Int,4),
                    new SqlParameter("@CG_EXPRESSION",SqlDbType.NVarChar),
                    new SqlParameter("@CG_SQL",SqlDbType.NVarChar),
                    new SqlParameter("@CG_CUST_GRP_CNT",SqlDbType.Int,4),                    
                    new SqlParameter("@CG_CREATE_BY",SqlDbType.NVarChar)
                };
                    parms[0].Value = data.CgCustGrpKey;
                    parms[1].Value = data.CgGrpDesc;
                    parms[2].Value = data.CgGrpTyp;
                    parms[3].Value = data.CgCustTyp;
                    parms[4].Value = data.CgExpression;
                    parms[5].Value = data.CgSql;
                    // The stored count is the caller's CgCustGrpCnt, not recomputed from CgSql as
                    // in CreateCustGroup.
                    parms[6].Value = data.CgCustGrpCnt;                    
                    parms[7].Value = data.CgCreateBy;

                    database.ExecuteNonqueryWithParam(CommandType.Text, sSQl, transaction, parms);

                    //Update Cust
                    strSql = "Update Cust Set " + sColumn + "=" + data.CgCustGrpKey + " Where Cust_Key IN({0})";
                    // CgSql is placed inside IN(...), so each segment query must return one column
                    // of customer keys.
                    strSql = string.Format(strSql, data.CgSql);
                    iRet = database.ExecuteNonquery(CommandType.Text, strSql, transaction);

                    iCurrKey--;
                }

                SqlParameter[] parms1 = new SqlParameter[]{
                    new SqlParameter("@CG_CUST_GRP_KEY",SqlDbType.Int,4),
                    new SqlParameter("@CG_GRP_DESC",SqlDbType.NVarChar),                            
                    new SqlParameter("@CG_GRP_TYP",SqlDbType.Int,4),
                    new SqlParameter("@CG_CUST_TYP",SqlDbType.Int,4),
                    new SqlParameter("@CG_EXPRESSION",SqlDbType.NVarChar),
                    new SqlParameter("@CG_SQL",SqlDbType.NVarChar),
                    new SqlParameter("@CG_CUST_GRP_CNT",SqlDbType.Int,4),                    
                    new SqlParameter("@CG_CREATE_BY",SqlDbType.NVarChar)
                };
                // The catch-all group takes the highest key, one above the last segment key
                // assigned.
                parms1[0].Value = iMaxCustGrpKey;
                // The catch-all uses the label "其他" for both description and expression, with
                // customer type 0.
                parms1[1].Value = "其他";
                parms1[2].Value = iGrpType;
                parms1[3].Value = 0;
                parms1[4].Value = "其他";
                // Its stored query is the NOT IN chain over all segments, so it can be rerun like
                // any other group's CG_SQL.
                parms1[5].Value = GetMarketSegmentOddCustSQL(segments); 
                // With an empty collection no column was chosen and this query is empty, so the
                // following update cannot run and the method ends in rollback and false.
                parms1[6].Value = iCustCnt;                
                parms1[7].Value = sUserId;
                database.ExecuteNonqueryWithParam(CommandType.Text, sSQl, transaction, parms1);

                //Update Cust
                strSql = "Update Cust Set " + sColumn + "=" + parms1[0].Value + " Where Cust_Key IN({0})";
                // Stamps the catch-all key on every customer outside all segments, using the same
                // text stored in CG_SQL.
                strSql = string.Format(strSql, parms1[5].Value);
                iRet = database.ExecuteNonquery(CommandType.Text, strSql, transaction);

                transaction.Commit();
                return true;

            }
            catch (Exception)
            {
                // Any failure, including an unsupported group type, undoes every step above and
                // returns false without rethrowing.
                transaction.Rollback();
                return false;

            }
            finally
            {
                
                transaction.Dispose();
                connection.Close();
            }
        }

        /// <summary>
        /// Removes every segment group of one type and clears the matching customer column, in one
        /// transaction.
        /// </summary>
        public bool ClearMarketSegmentByType(int iType)
        {
            string strSQL = string.Empty;
            string spSQL = string.Empty;
            int ret = int.MinValue;

            DbConnection connection = database.Conn;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            try
            {
                // Type 1 maps to CUS_MKT_SEG_CD and type 2 to CUS_MKT_SUB_SEG_CD; other values
                // throw inside try, so the result is rollback and false.
                if (iType == 1)
                    strSQL = "CUS_MKT_SEG_CD";
                else if (iType == 2)
                    strSQL = "CUS_MKT_SUB_SEG_CD";
                else
                    throw new ArgumentOutOfRangeException();
                spSQL = "Delete From Customer_Group Where CG_GRP_TYP=" + iType.ToString();
                ret = database.ExecuteNonquery(CommandType.Text, spSQL, transaction);
                spSQL = "Update Cust Set " + strSQL + "=NULL";
                ret = database.ExecuteNonquery(CommandType.Text, spSQL, transaction);
                transaction.Commit();
                return true;

            }
            catch (Exception)
            {
                transaction.Rollback();
                return false;

            }
            finally
            {
                
                transaction.Dispose();
                connection.Close();
            }
        }

        /// <summary>
        /// Returns a group's CG_GRP_TYP as text; a missing key throws ArgumentOutOfRangeException,
        /// and a NULL type gives an empty string because DBNull prints as empty.
        /// </summary>
        public string GetCustGroupTypeByKey(string sKey)
        {
            string strSQL = "Select CG_GRP_TYP From Customer_Group where CG_CUST_GRP_KEY='"+EscapeLiteral(sKey)+"'";
            DataTable dt = GetDataTable(strSQL);
            if (dt.Rows.Count <= 0)
                throw new ArgumentOutOfRangeException();
            DataRow dr = dt.Rows[0];
            return dr[0].ToString();
        }

        /// <summary>
        /// Lists the customers currently stamped with a segment key, each with its lowest-keyed
        /// contact, with no chief or deleted-flag filter.
        /// </summary>
        public DataTable GetCustbySegmentKey(string sKey)
        {
            string strSQL = "Select *,(Select top 1 CCM_KEY from CUST_CONTACTMAN Where CCM_CUST_KEY=CUST_KEY ORDER BY CCM_KEY) CCM_KEY " +
                ",(Select top 1 CCM_NAME from CUST_CONTACTMAN Where CCM_CUST_KEY=CUST_KEY ORDER BY CCM_KEY) CCM_NAME  from Cust";
            // The group's type picks which customer column is compared: "1" uses CUS_MKT_SEG_CD
            // and "2" uses CUS_MKT_SUB_SEG_CD; anything else throws.
            string sColumn = GetCustGroupTypeByKey(sKey);
            if (sColumn == "1")
                strSQL = strSQL + " Where CUS_MKT_SEG_CD='" + EscapeLiteral(sKey) + "'";
            else if (sColumn == "2")
                strSQL = strSQL + " Where CUS_MKT_SUB_SEG_CD='" + EscapeLiteral(sKey) + "'";
            else
                throw new ArgumentOutOfRangeException();
            return GetDataTable(strSQL);
        }

        /// <summary>
        /// Builds the query for the customers a segment would own under BuildMarketSegment's
        /// priority: those matching it but none of the earlier segments.
        /// </summary>
        public string GetCustSQLbySegmentIndex(colCustomerGroupData segments,int Index)
        {
            if (segments == null)
            {
                return string.Empty;
            }
            if (segments.Count <= 0)
            {//the object's count is less 0
                return string.Empty;
            }
            // Segment 0 has highest priority, so its own CgSql is returned unchanged.
            if (Index == 0)
            {
                return segments[Index].CgSql;
            }
            // This query gets " And ..." appended, so for Index above 0 the segment's CgSql must
            // already end in a WHERE clause.
            string strSQL = segments[Index].CgSql;
            string sWhere = " Cust_Key Not In({0})";
            string sSQL = string.Empty;
            // For Index 2 the result is CgSql2 + " And  Cust_Key Not In(CgSql0) And  Cust_Key Not
            // In(CgSql1)".
            for (int iLoop = 0; iLoop < Index; iLoop++)
            {
                CustomerGroupData custgroup = segments[iLoop];
                sSQL = sSQL + " And " + string.Format(sWhere, custgroup.CgSql);
            }
            sSQL = strSQL + sSQL;
            return sSQL;
        }

        /// <summary>
        /// Wraps the segment query with the customer and first-contact columns; an empty query
        /// returns a DataTable with no columns or rows.
        /// </summary>
        public DataTable GetCustbySegmentIndex(colCustomerGroupData segments, int Index)
        {
            string strSQL = GetCustSQLbySegmentIndex(segments,Index);
            DataTable dt = new DataTable();
            if (!string.IsNullOrEmpty(strSQL))
            {
                strSQL = "Select *,(Select top 1 CCM_KEY from CUST_CONTACTMAN Where CCM_CUST_KEY=CUST_KEY ORDER BY CCM_KEY) CCM_KEY " + 
                    ",(Select top 1 CCM_NAME from CUST_CONTACTMAN Where CCM_CUST_KEY=CUST_KEY ORDER BY CCM_KEY) CCM_NAME  from Cust Where Cust_Key In (" + strSQL +")";
                dt = GetDataTable(strSQL); 
            }
            return dt;
        }

        public DataTable GetAllCondColumName()
        {
            // The union puts one blank COL_BUS_NM row alongside the condition column names, and
            // UNION also removes duplicate names.
            string strSQL = "Select '' as COL_BUS_NM union (Select C.COL_BUS_NM FROM category_usage A INNER JOIN cat_col_rel B ON A.CU_ID=B.CUC_CAT_ID "+
                    "INNER JOIN COLUMN_DEF C ON C.COL_TBL_NM=B.CUC_COL_TBL_NM AND C.COL_NM=B.CUC_COL_NM)";
            
            return  GetDataTable(strSQL);
        }

        /// <summary>
        /// Where is appended verbatim after the employee joins, so it must be a full clause such as
        /// "WHERE ..." and can refer to aliases a and b.
        /// </summary>
        public DataTable SearchCustomerGroup(string Where)
        {
            // LEFT joins keep groups whose creator or maintainer has no EMPLOYEE row, with
            // CREATEBY or LASTMAINBY left NULL.
            string strSQL = @"select customer_group.*,A.EMP_NAME AS CREATEBY,B.EMP_NAME AS LASTMAINBY 
                            from customer_group LEFT join employee a on a.emp_emp_no=CG_CREATE_BY 
                            LEFT JOIN EMPLOYEE b on b.emp_emp_no=CG_LAST_MAINT_BY ";

            strSQL = strSQL + Where;

            return GetDataTable(strSQL);
        }

        /// <summary>
        /// Returns the employee's name, or "" when no row matches; a NULL name also prints as "".
        /// </summary>
        public string GetEmpNameById(string strEmpId)
        {
            string strSQL = "select EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO='{0}'";

            strSQL = string.Format(strSQL,EscapeLiteral(strEmpId));
            object obj=database.ExecuteScalar(strSQL);
            if (Object.Equals(obj, null))
            {
                return "";
            }
            else
            {
                return obj.ToString();
            }
        }
	
        /// <summary>
        /// 客户群 (CG_GRP_TYP 0) 列表第 pageIndex 页：Where 为整个 WHERE 子句 (创建人 A、最后修改人 B)，
        /// CG_CUST_GRP_USED_COUNT 为用它的推广数
        /// </summary>
        public DataTable SearchCustomerGroup(int pageIndex, int pageSize, string Where, string strSort, out int recordCount)
        {
            // ISNULL treats a group with no type as type 0, so it is listed; Where follows the
            // joins and is part of the text sent as @QueryStr.
            string query = @"select customer_group.*,A.EMP_NAME AS CREATEBY,B.EMP_NAME AS LASTMAINBY,
 (SELECT COUNT(*) FROM PROM_CUST_GRP_REL P WHERE P.PCGR_GRP_KEY = customer_group.CG_CUST_GRP_KEY) AS CG_CUST_GRP_USED_COUNT
 from (SELECT * FROM CUSTOMER_GROUP WHERE ISNULL(CG_GRP_TYP, 0) = 0) customer_group LEFT join employee a on a.emp_emp_no=CG_CREATE_BY
 LEFT JOIN EMPLOYEE b on b.emp_emp_no=CG_LAST_MAINT_BY " + Where;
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
            // A blank sort falls back to newest first by CG_CREATE_DT; a null strSort throws on
            // Trim.
            param[5].Value = string.IsNullOrEmpty(strSort.Trim()) ? "CG_CREATE_DT DESC" : strSort;
            DataTable t = null;
            // The Pagination stored procedure receives the whole query plus page size, page number
            // and sort, and fills t with one page.
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // recordCount comes from the @RecordsCount output parameter; the @PageCount output is
            // not read.
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 删除客户群及其客户；返回客户群是否删除
        /// </summary>
        public bool DeleteCustomerGroup(int custgroupKey)
        {
            // The two deletes run as separate commands without a shared transaction, and the link
            // delete runs even when no group row matched.
            int ret = database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CUSTOMER_GROUP WHERE CG_CUST_GRP_KEY = @KEY", SqlHelperExtensions.Param("@KEY", custgroupKey));
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CUST_CUST_GRP_REL WHERE CGR_GRP_KEY = @KEY", SqlHelperExtensions.Param("@KEY", custgroupKey));
            // Only the group delete's row count decides the result; removed link rows do not
            // affect it.
            return ret > 0;
        }
}
}
