/*
 * Reads and updates one non-personal customer record through a single shared SqlHelper instance.
 * GetNonCustomerProperty builds a text query for one customer key and loads its result into the
 * table CUST_NON_PERS of the caller's data set. UpdateCustomerProperty reads only the first row of
 * the first table in a data set, copies 22 of its columns into parameters and runs the stored
 * procedure UpdateNoPerCustomer. It reports success when the procedure affects at least one row.
 * The update picks its table by position rather than by the name used when loading.
 */
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerData;


namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// Holds no instance state, so every instance works through the same static helper.
    /// </summary>
    public class CustomerNonProperty
    {
        ///<summary>
        /// 描述: 按客户号查询得到非个人信息的所有信息
        ///</summary>
        ///
        //存储Sql语句
        //{0}= custId
        public const string NON_CUSTOMER_PERS_BY_CUSTID_SQL = "SELECT * FROM CUST_NON_PERS"+
                "  "+"WHERE NP_CUST_KEY = '{0}'";
        //实例化对象
        public static SqlHelper database = SqlHelper.GetInstance();
        /// <summary>
        /// 描述: 给DataSet中追加查询的信息
        /// </summary>
        /// <param name="custId">客户号</param>
        /// <param name="nonCustPro">DataSet，非个人客户数据</param>
        public  void GetNonCustomerProperty(string custId, CustNonPerData nonCustPro)
        {
            //检查参数是否为空
            if (string.IsNullOrEmpty(custId.Trim())||nonCustPro==null)
            {
                // A blank or whitespace-only key such as "  " is rejected here, as is a missing
                // data set, before any query text is built.
                throw new System.ArgumentNullException();
            }
            // Doubling each single quote keeps the key inside the quoted literal, so O'Brien
            // becomes O''Brien in the WHERE clause.
            string strSql = string.Format(NON_CUSTOMER_PERS_BY_CUSTID_SQL, custId.Replace("'", "''"));
            //加载数据
            database.LoadData(strSql, nonCustPro, "CUST_NON_PERS");
        }
        /// <summary>
        /// 描述: 更新非个人的属性信息
        /// </summary>
        /// <param name="nonCustPro">DataSet，非个人的所有信息</param>
        /// <returns>true 表示更新成功，false 表示更新失败。</returns>
        public bool UpdateCustomerProperty(CustNonPerData nonCustPro)
        {
            // An empty first table returns false without calling the database, so callers can't
            // tell this case apart from an update that matched no row.
            if (nonCustPro.Tables[0].Rows.Count==0)
            {
                return false;
            }
            else
            {
                // Each parameter's position in this array is fixed by the index assignments below.
                // Its name must match the stored procedure's parameter, and its type and size are
                // fixed here.
                SqlParameter[] sqlParams ={
                new SqlParameter("@NP_CUST_KEY",SqlDbType.NVarChar,18),
                new SqlParameter("@NP_BUS_REG_NO",SqlDbType.Int),
                new SqlParameter("@NP_PRIMARY_SIC_CD",SqlDbType.NVarChar,6),
                new SqlParameter("@NP_SECOND_SIC_CD",SqlDbType.NVarChar,6),
                new SqlParameter("@NP_SIC_STATUS_CD",SqlDbType.SmallInt),
                new SqlParameter("@NP_CORP_SIZE_CD",SqlDbType.SmallInt),
                new SqlParameter("@NP_NO_LOCALEMP",SqlDbType.Int),
                new SqlParameter("@NP_BUS_REVENUE_AMT",SqlDbType.Decimal),
                new SqlParameter("@NP_CUST_DOI",SqlDbType.DateTime),
                new SqlParameter("@NP_LEAD_BANK_NM",SqlDbType.NVarChar,100),
                new SqlParameter("@NP_OPERATION_AREA",SqlDbType.SmallInt),
                new SqlParameter("@NP_TAX_REG_NO",SqlDbType.NVarChar,50),
                new SqlParameter("@NP_BUS_PFT_LOS_AMT",SqlDbType.Decimal),
                new SqlParameter("@NP_DIR_BOR_POWER",SqlDbType.Decimal),
                new SqlParameter("@NP_COMP_BOR_POWER",SqlDbType.Decimal),
                new SqlParameter("@NP_OWN_FG",SqlDbType.SmallInt),
                new SqlParameter("@NP_LEASE_FG",SqlDbType.SmallInt),
                new SqlParameter("@NP_STOCK_TRD_SYM",SqlDbType.NVarChar,10),
                new SqlParameter("@NP_SALE_BS_YR_AMT",SqlDbType.Decimal),
                new SqlParameter("@NP_NET_GROWTH_AMT",SqlDbType.Decimal),
                new SqlParameter("@NP_OWN_VALUE",SqlDbType.Decimal),
                new SqlParameter("@NP_LEAD_BACK_NO",SqlDbType.NVarChar,60)};
                // Only row 0 is read, so any further rows in the table are ignored by this update.
                sqlParams[0].Value = nonCustPro.Tables[0].Rows[0]["NP_CUST_KEY"];
                sqlParams[1].Value = nonCustPro.Tables[0].Rows[0]["NP_BUS_REG_NO"];
                sqlParams[2].Value = nonCustPro.Tables[0].Rows[0]["NP_PRIMARY_SIC_CD"];
                sqlParams[3].Value = nonCustPro.Tables[0].Rows[0]["NP_SECOND_SIC_CD"];
                sqlParams[4].Value = nonCustPro.Tables[0].Rows[0]["NP_SIC_STATUS_CD"];
                //非空 Null 用DBNull.Value
                if (string.IsNullOrEmpty(nonCustPro.Tables[0].Rows[0]["NP_CORP_SIZE_CD"].ToString()))
                {
                    // The cell's ToString() is empty both for a null cell and for an empty value,
                    // so either case sends a database null for the corporate size code. The other
                    // columns are passed exactly as the row holds them.
                    sqlParams[5].Value = System.DBNull.Value;
                }
                else
                { 
                   sqlParams[5].Value = nonCustPro.Tables[0].Rows[0]["NP_CORP_SIZE_CD"];
                }
                sqlParams[6].Value = nonCustPro.Tables[0].Rows[0]["NP_NO_LOCALEMP"];
                sqlParams[7].Value = nonCustPro.Tables[0].Rows[0]["NP_BUS_REVENUE_AMT"];
                sqlParams[8].Value = nonCustPro.Tables[0].Rows[0]["NP_CUST_DOI"];
                sqlParams[9].Value = nonCustPro.Tables[0].Rows[0]["NP_LEAD_BANK_NM"];
                sqlParams[10].Value = nonCustPro.Tables[0].Rows[0]["NP_OPERATION_AREA"];
                sqlParams[11].Value = nonCustPro.Tables[0].Rows[0]["NP_TAX_REG_NO"];
                sqlParams[12].Value = nonCustPro.Tables[0].Rows[0]["NP_BUS_PFT_LOS_AMT"];
                sqlParams[13].Value = nonCustPro.Tables[0].Rows[0]["NP_DIR_BOR_POWER"];
                sqlParams[14].Value = nonCustPro.Tables[0].Rows[0]["NP_COMP_BOR_POWER"];
                sqlParams[15].Value = nonCustPro.Tables[0].Rows[0]["NP_OWN_FG"];
                sqlParams[16].Value = nonCustPro.Tables[0].Rows[0]["NP_LEASE_FG"];
                sqlParams[17].Value = nonCustPro.Tables[0].Rows[0]["NP_STOCK_TRD_SYM"];
                sqlParams[18].Value = nonCustPro.Tables[0].Rows[0]["NP_SALE_BS_YR_AMT"];
                sqlParams[19].Value = nonCustPro.Tables[0].Rows[0]["NP_NET_GROWTH_AMT"];
                sqlParams[20].Value = nonCustPro.Tables[0].Rows[0]["NP_OWN_VALUE"];
                sqlParams[21].Value = nonCustPro.Tables[0].Rows[0]["NP_LEAD_BACK_NO"];
                // The helper's affected-row count decides the result: 1 gives true, and 0 gives
                // false.
                int indexFlag = database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "UpdateNoPerCustomer", sqlParams);
                return indexFlag>0;
                }
                
            }       
    }
}
