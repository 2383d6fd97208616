/*
 * Reads and updates a personal customer's profile data through one shared SqlHelper instance. The
 * read methods build SQL text, quoting string keys with EscapeSqlLiteral, and pass it to LoadData,
 * which fills either a typed data object or a DataTable passed by reference. UpdatePerCustomer
 * works the other way: it takes the first row of a CustPerData table and sends its 25 fields as
 * typed parameters to the UpdatePerCustomer stored procedure. The methods share no state besides
 * the static helper, so they can be called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerData;
namespace Lorrolio.CRMS.DAL.CustomerResource
{
    public class PersonalCustomerInfo
    {
        /// <summary>
        /// One helper instance from GetInstance serves every method of this class. Because it is
        /// public and static, other code can use it as well.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();
        #region 字符串变量定义  
        /// <summary>
        /// The {0} placeholder sits inside single quotes, so the value filled in must first go
        /// through EscapeSqlLiteral, as GetCustomerPersonalProperty does.
        /// </summary>
        public const string CUSTOMER_PERS_BY_CUSTID_SQL = "SELECT * FROM CUST_PERS " +
                                                     " WHERE PER_CUST_KEY = '{0}'";
        #endregion

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal; for example,
        /// O'Neil becomes O''Neil. A null value comes back as null, and string.Format writes that
        /// as an empty string, so the query then matches ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 得到个人客户的个性属性
        /// </summary>
        /// <param name="custId">客户编号</param>
        /// <param name="custPer">个人客户个性属性</param>
        public void GetCustomerPersonalProperty(string custId, CustPerData custPer)
        {
            // A key that is empty or only whitespace, or a null target object, stops the call
            // before any query is built.
            if (string.IsNullOrEmpty(custId.Trim()) || custPer == null)
            {
                throw new ArgumentNullException();
            }
            string sql = string.Format(CUSTOMER_PERS_BY_CUSTID_SQL, EscapeSqlLiteral(custId));
            database.LoadData(sql, custPer, "CUST_PERS");
        }


        public void GetInterInterestByParentID(int parentID, HobbyDefData hobby)
        {
            // parentID is an int, so it is appended as plain digits with no quotes; for example, 5
            // gives hby_parent_no=5.
            string sql = "select * from HOBBY_DEF where hby_parent_no=" + parentID;
            database.LoadData(sql, hobby, "HOBBY_DEF");
        }

        public void GetCustInterestByCustID(ref DataTable dtInterest, string custKey)
        {
            // The inner join keeps only those CUST_HOBBY rows of the customer that have a matching
            // HOBBY_DEF entry. Each result row carries the hobby's number, parent number and text,
            // along with the customer key.
            string sql = string.Format("select b.HBY_NO, b.HBY_PARENT_NO, b.HBY_TEXT, a.CUST_KEY from CUST_HOBBY a INNER JOIN HOBBY_DEF b on a.CUST_HBY_NO = b.HBY_NO WHERE a.CUST_KEY = '{0}'", EscapeSqlLiteral(custKey));
            database.LoadData(sql, ref dtInterest);
        }

        public void GetCustComments(string custKey, ref DataTable dtComments)
        {
            string sql = string.Format("SELECT * FROM CUST_COMMENTS WHERE CCO_CUST_KEY = '{0}'", EscapeSqlLiteral(custKey));
            database.LoadData(sql, ref dtComments);
        }

        /// <summary>
        /// 更新个人客户的个性属性
        /// </summary>
        /// <param name="personal"></param>
        /// <returns></returns>
        public bool UpdatePerCustomer(CustPerData personal)
        {
            // With no row in the table there is nothing to send, so the method returns false
            // without calling the database. If there are several rows, only row 0 is used.
            if (personal.CustPerTable.Rows.Count < 1)
                return false;
            DataRow rowCustPer = personal.CustPerTable.Rows[0];
            // Array positions matter here, because the assignments below fill param[0] to
            // param[24] by index. A parameter added or moved in this list must be matched there;
            // the stored procedure itself receives them by name.
            SqlParameter[] param = new SqlParameter[]
           {
               new SqlParameter("@PER_CUST_KEY",SqlDbType.NVarChar,18),
               new SqlParameter("@PER_CUST_DOB",SqlDbType.DateTime),
               new SqlParameter("@PER_SEX_CD",SqlDbType.SmallInt),
               new SqlParameter("@PER_EMP_DT",SqlDbType.DateTime),
               new SqlParameter("@PER_EMP_NM",SqlDbType.NVarChar,40),
               new SqlParameter("@PER_EMP_NM_MDT",SqlDbType.DateTime),
               new SqlParameter("@PER_EMP_ADDR1",SqlDbType.NVarChar,40),
               new SqlParameter("@PER_EMP_OCCUP",SqlDbType.NVarChar,20),
               new SqlParameter("@PER_EMP_TYP_CD",SqlDbType.SmallInt),
               new SqlParameter("@PER_EMP_STAT_CD",SqlDbType.SmallInt),
               new SqlParameter("@PER_UNEMPLOYED_IND",SqlDbType.SmallInt),
               new SqlParameter("@PER_UNEMPLOYED_CD",SqlDbType.SmallInt),
               new SqlParameter("@PER_RENT_OWN_IND",SqlDbType.SmallInt),
               new SqlParameter("@PER_RENT_IND_MDT",SqlDbType.DateTime),
               new SqlParameter("@PER_MARIT_STAT_CD",SqlDbType.SmallInt),
               new SqlParameter("@PER_INC_TOT",SqlDbType.Money),
               new SqlParameter("@PER_INC_EFF_DT",SqlDbType.DateTime),
               new SqlParameter("@PER_EDUC_LEVEL_CD",SqlDbType.SmallInt),
               new SqlParameter("@PER_ETHNIC_IND_CD",SqlDbType.SmallInt),
               new SqlParameter("@PER_LANGPRF_SRC_CD",SqlDbType.SmallInt),
               new SqlParameter("@PER_HEAR_IMPR_IND",SqlDbType.SmallInt),
               new SqlParameter("@PER_SGHT_IMPR_IND",SqlDbType.SmallInt),
               new SqlParameter("@PER_OTH_HDCAP_DESC",SqlDbType.NVarChar,40),
               new SqlParameter("@PER_FAMILY_QTY",SqlDbType.SmallInt),
               new SqlParameter("@PER_EMP_DEPT",SqlDbType.NVarChar,40)
               
           };
            // Values are copied from the row as they are, so a DBNull column is sent as a database
            // NULL.
            param[0].Value = rowCustPer["PER_CUST_KEY"];
            param[1].Value = rowCustPer["PER_CUST_DOB"];
            param[2].Value = rowCustPer["PER_SEX_CD"];
            param[3].Value = rowCustPer["PER_EMP_DT"];
            param[4].Value = rowCustPer["PER_EMP_NM"];
            param[5].Value = rowCustPer["PER_EMP_NM_MDT"];

            param[6].Value = rowCustPer["PER_EMP_ADDR1"];
            param[7].Value = rowCustPer["PER_EMP_OCCUP"];
            param[8].Value = rowCustPer["PER_EMP_TYP_CD"];
            param[9].Value = rowCustPer["PER_EMP_STAT_CD"];
            param[10].Value = rowCustPer["PER_UNEMPLOYED_IND"];
            param[11].Value = rowCustPer["PER_UNEMPLOYED_CD"];
            param[12].Value = rowCustPer["PER_RENT_OWN_IND"];
            param[13].Value = rowCustPer["PER_RENT_IND_MDT"];
            param[14].Value = rowCustPer["PER_MARIT_STAT_CD"];
            param[15].Value = rowCustPer["PER_INC_TOT"];
            param[16].Value = rowCustPer["PER_INC_EFF_DT"];
            param[17].Value = rowCustPer["PER_EDUC_LEVEL_CD"];
            param[18].Value = rowCustPer["PER_ETHNIC_IND_CD"];
            param[19].Value = rowCustPer["PER_LANGPRF_SRC_CD"];
            param[20].Value = rowCustPer["PER_HEAR_IMPR_IND"];
            param[21].Value = rowCustPer["PER_SGHT_IMPR_IND"];
            param[22].Value = rowCustPer["PER_OTH_HDCAP_DESC"];
            param[23].Value = rowCustPer["PER_FAMILY_QTY"];
            param[24].Value = rowCustPer["PER_EMP_DEPT"];
            // Returns true only when the procedure reports at least one affected row.
            int rows = database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "UpdatePerCustomer", param);
            return rows > 0;
        }
    }
}
