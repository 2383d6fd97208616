/*
 * Reads and writes customer records through one shared SqlHelper. It uses stored procedures to
 * create, update, page, assign and merge customers, and plain SQL text for single-value lookups.
 * Typed datasets supply single rows whose columns are copied by position into SqlParameter arrays,
 * so each array's declaration order and its index assignments must stay aligned. Several methods
 * take a caller-built SQL predicate and reuse it on related tables by renaming CUST_KEY to that
 * table's key column. Key generation reads the highest existing key with a given prefix and pads
 * the next number to a fixed width.
 */
namespace Lorrolio.CRMS.DAL.CustomerResource
{
    using System;
    using System.Data;
    using Lorrolio.CRMS.Common;
    using Lorrolio.CRMS.Entities.CustomerData;
    using System.Data.SqlClient;
    using System.Collections;
    /// <summary>
    /// Holds no instance state; every method goes through the static database helper, so all
    /// instances share the one helper obtained when the type initialises.
    /// </summary>
    public class CustomerDA
    {
        /// <summary>
        /// Obtained once and shared by every instance and by the static GetCustomerEmployeeNo; it
        /// is a public non-readonly field, so reassigning it changes the target for all callers at
        /// once.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();
        /// <summary>
        /// Format template whose {0} is filled with a customer key after EscapeSql; the formatted
        /// query is passed to the helper's Exists.
        /// </summary>
        public static readonly string EXIST_SQL = "SELECT CUST_KEY FROM CUST WHERE CUST_KEY='{0}'";
        /// <summary>
        /// Returns at most one employee key for a user id; GetEmployeeByUser fills {0} after
        /// EscapeSql and trims the scalar it gets back.
        /// </summary>
        public static readonly string GET_EMPLOYEE_BY_USER_SQL = "SELECT TOP 1 [USER_EMP_KEY] FROM [users] WHERE [USER_ID] = '{0}'";
        /// <summary>
        /// Unfiltered base query; SearchCustomer appends a where clause built from the caller's
        /// predicate.
        /// </summary>
        public static readonly string CUSTOMER_ALL_SQL = "SELECT * FROM [cust]";

        /// <summary>
        /// Doubles every single quote so the value fits inside a quoted SQL string literal, e.g.
        /// it's becomes it''s; a null input returns null, which string.Format and concatenation
        /// render as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 创建客户
        /// </summary>
        /// <param name="cust"></param>
        /// <param name="linkMan"></param>
        /// <returns></returns>
        public bool CreateCustomer(CustData cust, LinkManData linkMan)
        {
            // Only the first row of each typed table is used. An empty table throws
            // IndexOutOfRangeException here, before any database call, and a table name not in the
            // dataset gives a null table and a NullReferenceException.
            DataRow cust_row = cust.Tables["CUST"].Rows[0];
            // The contact row supplies only the three CCM_ values at indexes 62 to 64, and they
            // travel in the same stored procedure call as the customer values.
            DataRow linkman_row = linkMan.Tables["CUST_CONTACTMAN"].Rows[0];
            // Parameters are matched by name on the server, but values are assigned below by array
            // index, so inserting or removing an entry here shifts every later index and puts
            // values under the wrong names. The array has 67 entries, indexes 0 to 66. No sizes
            // are given, so SqlClient infers string lengths from the values.
            SqlParameter[] param =
                {
                    new SqlParameter("@CUST_KEY",SqlDbType.NVarChar),                   // varchar(18), no
                    new SqlParameter("@CUS_TYP_CD",SqlDbType.SmallInt),                     // typ
                    new SqlParameter("@CUS_ID_TYP",SqlDbType.SmallInt),                     // typ
                    new SqlParameter("@CUS_ID_NO",SqlDbType.NVarChar),               //varchar
                    new SqlParameter("@CUS_ID_SRC",SqlDbType.NVarChar),                //varchar
                    new SqlParameter("@CUS_ID_EXP_DT",SqlDbType.DateTime),                  // date
                    new SqlParameter("@CUS_ID_MAINT_DT",SqlDbType.DateTime),                // sys_maint
                    new SqlParameter("@CUS_ID_ISSUE_CNTRY",SqlDbType.NVarChar),        // varchar
               
                    new SqlParameter("@CUS_NM_TYP_CD",SqlDbType.SmallInt),                  // typ
                    new SqlParameter("@CUS_LAST_NM",SqlDbType.NVarChar),                    // varchar
                    new SqlParameter("@CUS_FIRST_NM",SqlDbType.NVarChar),                   // varchar
                    new SqlParameter("@CUS_NM_LINE",SqlDbType.NVarChar),                    // varchar 
                    new SqlParameter("@CUS_GREETING",SqlDbType.NVarChar),                   // varchar 
                    new SqlParameter("@CUS_CAREER_ID",SqlDbType.NVarChar),                  // varchar
                    new SqlParameter("@CUS_NM_MAINT_DT",SqlDbType.DateTime),                    // sys_maint
                    
                    new SqlParameter("@CUS_ADDR_TYP_CD",SqlDbType.SmallInt),                // typ
                    new SqlParameter("@CUS_HOME_URL",SqlDbType.NVarChar),                   // varchar
                    new SqlParameter("@CUS_ADDR_LINE1",SqlDbType.NVarChar),                 // varchar
                    new SqlParameter("@CUS_EMAIL",SqlDbType.NVarChar),                 // varchar
                    new SqlParameter("@CUS_ADDR_COUNTRY",SqlDbType.NVarChar),               // varchar
                    new SqlParameter("@CUS_ADDR_STATE",SqlDbType.NVarChar),                // varchar 
                    new SqlParameter("@CUS_ADDR_CITY",SqlDbType.NVarChar),                 // varchar
                    new SqlParameter("@CUS_ADDR_ZIP_CD",SqlDbType.NVarChar),

                    new SqlParameter("@CUS_PHONE_TYP_CD",SqlDbType.SmallInt),                  // typ
                    new SqlParameter("@CUS_PHONE_CNTRY",SqlDbType.NVarChar),                   // varchar
                    new SqlParameter("@CUS_PHONE_AREA_CD",SqlDbType.NVarChar),                 // varchar 
                    new SqlParameter("@CUS_PHONE_NO",SqlDbType.NVarChar),                      // varchar 
                    new SqlParameter("@CUS_PHONE_EXT",SqlDbType.NVarChar),                     // varchar
                    new SqlParameter("@CUS_DAY_NIGHT_IND",SqlDbType.SmallInt),                 // ind
                    new SqlParameter("@CUS_PHONE_FROM_TM",SqlDbType.DateTime),                     // time
                    new SqlParameter("@CUS_PHONE_TO_TM",SqlDbType.DateTime),
              
                    new SqlParameter("@CUS_LISTING_IND",SqlDbType.SmallInt),                    // ind
                    new SqlParameter("@CUS_STAT_CD",SqlDbType.SmallInt),                    // typ   
                    new SqlParameter("@CUS_STAT_MAINT_DT",SqlDbType.DateTime),              // sys_maint
                    new SqlParameter("@CUS_POTENTAIL_IND",SqlDbType.SmallInt),              // ind
                    new SqlParameter("@CUS_EMP_FLG",SqlDbType.SmallInt),                    //integeger
                    new SqlParameter("@CUS_GOOD_STND_IND",SqlDbType.SmallInt),              //ind
                    new SqlParameter("@CUS_KEEP_IND",SqlDbType.SmallInt),                   //ind

                    new SqlParameter("@CUS_MKT_SEG_CD",SqlDbType.Int),                     // typ
                    new SqlParameter("@CUS_MKT_SUB_SEG_CD",SqlDbType.Int),                 //typ
                    new SqlParameter("@CUS_SINCE_DT",SqlDbType.DateTime),                   // date
                    new SqlParameter("@CUS_CLOSE_DT",SqlDbType.DateTime),                   // date
                    new SqlParameter("@CUS_TYP_IND",SqlDbType.NVarChar),               // varchar

                    new SqlParameter("@CUS_PROD_SOL_IND",SqlDbType.SmallInt),                   //ind
                    new SqlParameter("@CUS_MAIL_SOL_IND",SqlDbType.SmallInt),                   //ind 
                    new SqlParameter("@CUS_PHONE_SOL_IND",SqlDbType.SmallInt),                  //ind
                    new SqlParameter("@CUS_SOL_INSTR",SqlDbType.NVarChar),                  //varchar  
                    new SqlParameter("@CUS_LST_MAINT_DT",SqlDbType.DateTime),                   // sys_maint
                    new SqlParameter("@CUS_LST_ACTIVITY_DT",SqlDbType.DateTime),                    // sys_maint
                    new SqlParameter("@CUS_LST_MAINT_BY",SqlDbType.NVarChar),                      // varchar
                
                    new SqlParameter("@CUS_CREATE_BY",SqlDbType.NVarChar),                  // varchar
                    new SqlParameter("@CUS_CREATE_DT",SqlDbType.DateTime),                      // sys_maint
                    new SqlParameter("@CUS_ORIGIN_CD",SqlDbType.SmallInt),                  // typ
                  

                    new SqlParameter("@CUS_ORIGIN_IFO",SqlDbType.NVarChar),                    // varchar
                    
                    new SqlParameter("@CUS_IMPORTANCE_CD",SqlDbType.SmallInt),              //typ
                    new SqlParameter("@CUS_RELATION_CD",SqlDbType.SmallInt),                //typ 
                    new SqlParameter("@CUS_VALUE_CD",SqlDbType.SmallInt),                   //typ 
                    new SqlParameter("@CUS_CON_CYC_CD",SqlDbType.SmallInt),                 //typ 
                    new SqlParameter("@CUS_REMARK",SqlDbType.NVarChar),                 //varchar 

                    new SqlParameter("@CUS_IMPORTANT_DT",SqlDbType.DateTime), //crst_dt
                    new SqlParameter("@CUS_IMPT_DT_DESC",SqlDbType.NVarChar),
             
                    new SqlParameter("@CUS_EMP_ID",SqlDbType.NVarChar),                   //emp_key 

                    new SqlParameter("@CCM_KEY",SqlDbType.NVarChar), 
                    new SqlParameter("@CCM_NAME",SqlDbType.NVarChar), 
                    new SqlParameter("@CCM_TEL",SqlDbType.NVarChar), 
                    new SqlParameter("@CUS_PHONE_SMSService",SqlDbType.Bit),
                    new SqlParameter("@CUS_ASSIGN_DT",SqlDbType.DateTime)
                };

            // Values are copied exactly as stored in the row, including DBNull for empty cells,
            // which SqlClient sends as SQL NULL; unlike UpdateCustomer, no date values are
            // translated here.
            param[0].Value = cust_row["CUST_KEY"];
            param[1].Value = cust_row["CUS_TYP_CD"];
            param[2].Value = cust_row["CUS_ID_TYP"];
            param[3].Value = cust_row["CUS_ID_NO"];
            param[4].Value = cust_row["CUS_ID_SRC"];
            param[5].Value = cust_row["CUS_ID_EXP_DT"];
            param[6].Value = cust_row["CUS_ID_MAINT_DT"];
            param[7].Value = cust_row["CUS_ID_ISSUE_CNTRY"];
            param[8].Value = cust_row["CUS_NM_TYP_CD"];
            param[9].Value = cust_row["CUS_LAST_NM"];
            param[10].Value = cust_row["CUS_FIRST_NM"];
            param[11].Value = cust_row["CUS_NM_LINE"];
            param[12].Value = cust_row["CUS_GREETING"];
            param[13].Value = cust_row["CUS_CAREER_ID"];
            param[14].Value = cust_row["CUS_NM_MAINT_DT"];
            param[15].Value = cust_row["CUS_ADDR_TYP_CD"];
            param[16].Value = cust_row["CUS_HOME_URL"];
            param[17].Value = cust_row["CUS_ADDR_LINE1"];
            param[18].Value = cust_row["CUS_EMAIL"];
            param[19].Value = cust_row["CUS_ADDR_COUNTRY"];
            param[20].Value = cust_row["CUS_ADDR_STATE"];
            param[21].Value = cust_row["CUS_ADDR_CITY"];
            param[22].Value = cust_row["CUS_ADDR_ZIP_CD"];
            param[23].Value = cust_row["CUS_PHONE_TYP_CD"];
            param[24].Value = cust_row["CUS_PHONE_CNTRY"];
            param[25].Value = cust_row["CUS_PHONE_AREA_CD"];
            param[26].Value = cust_row["CUS_PHONE_NO"];
            param[27].Value = cust_row["CUS_PHONE_EXT"];
            param[28].Value = cust_row["CUS_DAY_NIGHT_IND"];
            param[29].Value = cust_row["CUS_PHONE_FROM_TM"];
            param[30].Value = cust_row["CUS_PHONE_TO_TM"];
            param[31].Value = cust_row["CUS_LISTING_IND"];
            param[32].Value = cust_row["CUS_STAT_CD"];
            param[33].Value = cust_row["CUS_STAT_MAINT_DT"];
            param[34].Value = cust_row["CUS_POTENTAIL_IND"];
            param[35].Value = cust_row["CUS_EMP_FLG"];
            param[36].Value = cust_row["CUS_GOOD_STND_IND"];
            param[37].Value = cust_row["CUS_KEEP_IND"];
            param[38].Value = cust_row["CUS_MKT_SEG_CD"];
            param[39].Value = cust_row["CUS_MKT_SUB_SEG_CD"];
            param[40].Value = cust_row["CUS_SINCE_DT"];
            param[41].Value = cust_row["CUS_CLOSE_DT"];
            param[42].Value = cust_row["CUS_TYP_IND"];
            param[43].Value = cust_row["CUS_PROD_SOL_IND"];
            param[44].Value = cust_row["CUS_MAIL_SOL_IND"];
            param[45].Value = cust_row["CUS_PHONE_SOL_IND"];
            param[46].Value = cust_row["CUS_SOL_INSTR"];
            param[47].Value = cust_row["CUS_LST_MAINT_DT"];
            param[48].Value = cust_row["CUS_LST_ACTIVITY_DT"];
            param[49].Value = cust_row["CUS_LST_MAINT_BY"];
            param[50].Value = cust_row["CUS_CREATE_BY"];
            param[51].Value = cust_row["CUS_CREATE_DT"];
            param[52].Value = cust_row["CUS_ORIGIN_CD"];
            param[53].Value = cust_row["CUS_ORIGIN_IFO"];
            
            param[54].Value = cust_row["CUS_IMPORTANCE_CD"];
            param[55].Value = cust_row["CUS_RELATION_CD"];
            param[56].Value = cust_row["CUS_VALUE_CD"];
            param[57].Value = cust_row["CUS_CON_CYC_CD"];
            param[58].Value = cust_row["CUS_REMARK"];

            param[59].Value = cust_row["CUS_IMPORTANT_DT"];
            param[60].Value = cust_row["CUS_IMPT_DT_DESC"];
            param[61].Value = cust_row["CUS_EMP_ID"];

            // Indexes 62 to 64 read from the contact row; every other index in this block reads
            // from cust_row.
            param[62].Value = linkman_row["CCM_KEY"];
            param[63].Value = linkman_row["CCM_NAME"];
            param[64].Value = linkman_row["CCM_TEL"];
            // The row column is spelled CUS_PHONE_SMSSERVICE while the parameter is
            // @CUS_PHONE_SMSService; DataRow column lookup falls back to a case-insensitive match,
            // so the different casing still finds the column.
            param[65].Value = cust_row["CUS_PHONE_SMSSERVICE"];

            //客户分派日期
            param[66].Value = cust_row["CUS_ASSIGN_DT"];

            // Success means the helper reported at least one affected row; zero or a negative
            // count yields false, while database errors propagate because nothing here catches
            // them.
            int rows = database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "CreateCustomer", param);

            return (rows > 0);
        }

        /// <summary>
        /// 修改客户(包括个人客户和非个人客户)基本信息
        /// </summary>
        /// <param name="cust"></param>
        /// <returns></returns>
        public bool UpdateCustomer(CustData cust)
        {
            // Same single-row precondition as CreateCustomer, but only the CUST table is read, so
            // contact data, creator fields and the assignment date are not sent by this update.
            DataRow cust_row = cust.Tables["CUST"].Rows[0];

            // 61 parameters, indexes 0 to 60. The list matches CreateCustomer up to index 49 and
            // then omits the creator fields, so index 50 here is CUS_ORIGIN_CD while in
            // CreateCustomer it is CUS_CREATE_BY; code copied between the two methods must be
            // re-indexed.
            SqlParameter[] param =
                {
                    new SqlParameter("@CUST_KEY",SqlDbType.NVarChar),                   // varchar(18), no
                    new SqlParameter("@CUS_TYP_CD",SqlDbType.SmallInt),                     // typ
                    new SqlParameter("@CUS_ID_TYP",SqlDbType.SmallInt),                     // typ
                    new SqlParameter("@CUS_ID_NO",SqlDbType.NVarChar),               //varchar
                    new SqlParameter("@CUS_ID_SRC",SqlDbType.NVarChar),                //varchar
                    new SqlParameter("@CUS_ID_EXP_DT",SqlDbType.DateTime),                  // date
                    new SqlParameter("@CUS_ID_MAINT_DT",SqlDbType.DateTime),                // sys_maint
                    new SqlParameter("@CUS_ID_ISSUE_CNTRY",SqlDbType.NVarChar),        // varchar
               
                    new SqlParameter("@CUS_NM_TYP_CD",SqlDbType.SmallInt),                  // typ
                    new SqlParameter("@CUS_LAST_NM",SqlDbType.NVarChar),                    // varchar
                    new SqlParameter("@CUS_FIRST_NM",SqlDbType.NVarChar),                   // varchar
                    new SqlParameter("@CUS_NM_LINE",SqlDbType.NVarChar),                    // varchar 
                    new SqlParameter("@CUS_GREETING",SqlDbType.NVarChar),                   // varchar 
                    new SqlParameter("@CUS_CAREER_ID",SqlDbType.NVarChar),                  // varchar
                    new SqlParameter("@CUS_NM_MAINT_DT",SqlDbType.DateTime),                    // sys_maint
                    
                    new SqlParameter("@CUS_ADDR_TYP_CD",SqlDbType.SmallInt),                // typ
                    new SqlParameter("@CUS_HOME_URL",SqlDbType.NVarChar),                   // varchar
                    new SqlParameter("@CUS_ADDR_LINE1",SqlDbType.NVarChar),                 // varchar
                    new SqlParameter("@CUS_EMAIL",SqlDbType.NVarChar),                 // varchar
                    new SqlParameter("@CUS_ADDR_COUNTRY",SqlDbType.NVarChar),               // varchar
                    new SqlParameter("@CUS_ADDR_STATE",SqlDbType.NVarChar),                // varchar 
                    new SqlParameter("@CUS_ADDR_CITY",SqlDbType.NVarChar),                 // varchar
                    new SqlParameter("@CUS_ADDR_ZIP_CD",SqlDbType.NVarChar),

                    new SqlParameter("@CUS_PHONE_TYP_CD",SqlDbType.SmallInt),                  // typ
                    new SqlParameter("@CUS_PHONE_CNTRY",SqlDbType.NVarChar),                   // varchar
                    new SqlParameter("@CUS_PHONE_AREA_CD",SqlDbType.NVarChar),                 // varchar 
                    new SqlParameter("@CUS_PHONE_NO",SqlDbType.NVarChar),                      // varchar 
                    new SqlParameter("@CUS_PHONE_EXT",SqlDbType.NVarChar),                     // varchar
                    new SqlParameter("@CUS_DAY_NIGHT_IND",SqlDbType.SmallInt),                 // ind
                    new SqlParameter("@CUS_PHONE_FROM_TM",SqlDbType.DateTime),                     // time
                    new SqlParameter("@CUS_PHONE_TO_TM",SqlDbType.DateTime),
              
                    new SqlParameter("@CUS_LISTING_IND",SqlDbType.SmallInt),                    // ind
                    new SqlParameter("@CUS_STAT_CD",SqlDbType.SmallInt),                    // typ   
                    new SqlParameter("@CUS_STAT_MAINT_DT",SqlDbType.DateTime),              // sys_maint
                    new SqlParameter("@CUS_POTENTAIL_IND",SqlDbType.SmallInt),              // ind
                    new SqlParameter("@CUS_EMP_FLG",SqlDbType.SmallInt),                    //integeger
                    new SqlParameter("@CUS_GOOD_STND_IND",SqlDbType.SmallInt),              //ind
                    new SqlParameter("@CUS_KEEP_IND",SqlDbType.SmallInt),                   //ind

                    new SqlParameter("@CUS_MKT_SEG_CD",SqlDbType.Int),                     // typ
                    new SqlParameter("@CUS_MKT_SUB_SEG_CD",SqlDbType.Int),                 //typ
                    new SqlParameter("@CUS_SINCE_DT",SqlDbType.DateTime),                   // date
                    new SqlParameter("@CUS_CLOSE_DT",SqlDbType.DateTime),                   // date
                    new SqlParameter("@CUS_TYP_IND",SqlDbType.NVarChar),               // varchar

                    new SqlParameter("@CUS_PROD_SOL_IND",SqlDbType.SmallInt),                   //ind
                    new SqlParameter("@CUS_MAIL_SOL_IND",SqlDbType.SmallInt),                   //ind 
                    new SqlParameter("@CUS_PHONE_SOL_IND",SqlDbType.SmallInt),                  //ind
                    new SqlParameter("@CUS_SOL_INSTR",SqlDbType.NVarChar),                  //varchar  
                    new SqlParameter("@CUS_LST_MAINT_DT",SqlDbType.DateTime),                   // sys_maint
                    new SqlParameter("@CUS_LST_ACTIVITY_DT",SqlDbType.DateTime),                    // sys_maint
                    new SqlParameter("@CUS_LST_MAINT_BY",SqlDbType.NVarChar),                      // varchar

                    new SqlParameter("@CUS_ORIGIN_CD",SqlDbType.SmallInt),                  // typ
                  
                    new SqlParameter("@CUS_ORIGIN_IFO",SqlDbType.NVarChar),                    // varchar
                    
                    new SqlParameter("@CUS_IMPORTANCE_CD",SqlDbType.SmallInt),              //typ
                    new SqlParameter("@CUS_RELATION_CD",SqlDbType.SmallInt),                //typ 
                    new SqlParameter("@CUS_VALUE_CD",SqlDbType.SmallInt),                   //typ 
                    new SqlParameter("@CUS_CON_CYC_CD",SqlDbType.SmallInt),                 //typ 
                    new SqlParameter("@CUS_REMARK",SqlDbType.NVarChar),                 //varchar 

                    new SqlParameter("@CUS_IMPORTANT_DT",SqlDbType.DateTime), //crst_dt
                    new SqlParameter("@CUS_IMPT_DT_DESC",SqlDbType.NVarChar),
             
                    new SqlParameter("@CUS_EMP_ID",SqlDbType.NVarChar),                   //emp_key 

                    new SqlParameter("@CUS_PHONE_SMSService",SqlDbType.Bit)
                };

            param[0].Value = cust_row["CUST_KEY"];
            param[1].Value = cust_row["CUS_TYP_CD"];
            param[2].Value = cust_row["CUS_ID_TYP"];
            param[3].Value = cust_row["CUS_ID_NO"];
            param[4].Value = cust_row["CUS_ID_SRC"];
            // A value whose ToString text is exactly 1900-1-1 is replaced by DBNull so it is
            // stored as NULL; the match is on formatted text, so it depends on how the value
            // renders under the current culture. Empty cells come back as DBNull, not null, render
            // as empty text and pass through unchanged.
            param[5].Value = cust_row["CUS_ID_EXP_DT"] == null ? DBNull.Value : (cust_row["CUS_ID_EXP_DT"].ToString().Equals("1900-1-1") ? DBNull.Value : cust_row["CUS_ID_EXP_DT"]);
            param[6].Value = cust_row["CUS_ID_MAINT_DT"] == null ? DBNull.Value : (cust_row["CUS_ID_MAINT_DT"].ToString().Equals("1900-1-1") ? DBNull.Value : cust_row["CUS_ID_MAINT_DT"]);
            param[7].Value = cust_row["CUS_ID_ISSUE_CNTRY"];
            param[8].Value = cust_row["CUS_NM_TYP_CD"];
            param[9].Value = cust_row["CUS_LAST_NM"];
            param[10].Value = cust_row["CUS_FIRST_NM"];
            param[11].Value = cust_row["CUS_NM_LINE"];
            param[12].Value = cust_row["CUS_GREETING"];
            param[13].Value = cust_row["CUS_CAREER_ID"];
            param[14].Value = cust_row["CUS_NM_MAINT_DT"] == null ? DBNull.Value : (cust_row["CUS_NM_MAINT_DT"].ToString().Equals("1900-1-1") ? DBNull.Value : cust_row["CUS_NM_MAINT_DT"]);
            param[15].Value = cust_row["CUS_ADDR_TYP_CD"];
            param[16].Value = cust_row["CUS_HOME_URL"];
            param[17].Value = cust_row["CUS_ADDR_LINE1"];
            param[18].Value = cust_row["CUS_EMAIL"];
            param[19].Value = cust_row["CUS_ADDR_COUNTRY"];
            param[20].Value = cust_row["CUS_ADDR_STATE"];
            param[21].Value = cust_row["CUS_ADDR_CITY"];
            param[22].Value = cust_row["CUS_ADDR_ZIP_CD"];
            param[23].Value = cust_row["CUS_PHONE_TYP_CD"];
            param[24].Value = cust_row["CUS_PHONE_CNTRY"];
            param[25].Value = cust_row["CUS_PHONE_AREA_CD"];
            param[26].Value = cust_row["CUS_PHONE_NO"];
            param[27].Value = cust_row["CUS_PHONE_EXT"];
            param[28].Value = cust_row["CUS_DAY_NIGHT_IND"];
            param[29].Value = cust_row["CUS_PHONE_FROM_TM"];
            param[30].Value = cust_row["CUS_PHONE_TO_TM"];
            param[31].Value = cust_row["CUS_LISTING_IND"];
            param[32].Value = cust_row["CUS_STAT_CD"];
            // The same 1900-1-1 mapping is applied only to the ID maintenance, name maintenance,
            // status maintenance and last activity dates; other dates such as CUS_SINCE_DT and
            // CUS_CLOSE_DT are sent as stored.
            param[33].Value = cust_row["CUS_STAT_MAINT_DT"] == null ? DBNull.Value : (cust_row["CUS_STAT_MAINT_DT"].ToString().Equals("1900-1-1") ? DBNull.Value : cust_row["CUS_STAT_MAINT_DT"]);
            param[34].Value = cust_row["CUS_POTENTAIL_IND"];
            param[35].Value = cust_row["CUS_EMP_FLG"];
            param[36].Value = cust_row["CUS_GOOD_STND_IND"];
            param[37].Value = cust_row["CUS_KEEP_IND"];
            param[38].Value = cust_row["CUS_MKT_SEG_CD"];
            param[39].Value = cust_row["CUS_MKT_SUB_SEG_CD"];
            param[40].Value = cust_row["CUS_SINCE_DT"];
            param[41].Value = cust_row["CUS_CLOSE_DT"];
            param[42].Value = cust_row["CUS_TYP_IND"];
            param[43].Value = cust_row["CUS_PROD_SOL_IND"];
            param[44].Value = cust_row["CUS_MAIL_SOL_IND"];
            param[45].Value = cust_row["CUS_PHONE_SOL_IND"];
            param[46].Value = cust_row["CUS_SOL_INSTR"];
            // The last-maintenance date is always the application server's current time, so any
            // CUS_LST_MAINT_DT value in the dataset is ignored on update.
            param[47].Value = DateTime.Now;
            param[48].Value = cust_row["CUS_LST_ACTIVITY_DT"] == null ? DBNull.Value : (cust_row["CUS_LST_ACTIVITY_DT"].ToString().Equals("1900-1-1") ? DBNull.Value : cust_row["CUS_LST_ACTIVITY_DT"]);
            param[49].Value = cust_row["CUS_LST_MAINT_BY"];
            // From here the indexes trail CreateCustomer by two because the creator fields are
            // absent.
            param[50].Value = cust_row["CUS_ORIGIN_CD"];
            param[51].Value = cust_row["CUS_ORIGIN_IFO"];

            param[52].Value = cust_row["CUS_IMPORTANCE_CD"];
            param[53].Value = cust_row["CUS_RELATION_CD"];
            param[54].Value = cust_row["CUS_VALUE_CD"];
            param[55].Value = cust_row["CUS_CON_CYC_CD"];
            param[56].Value = cust_row["CUS_REMARK"];

            param[57].Value = cust_row["CUS_IMPORTANT_DT"];
            param[58].Value = cust_row["CUS_IMPT_DT_DESC"];
            param[59].Value = cust_row["CUS_EMP_ID"];

            // Last entry, index 60; as in CreateCustomer, the row column casing differs from the
            // parameter name.
            param[60].Value = cust_row["CUS_PHONE_SMSSERVICE"];

            // Returns true only when the helper reports a positive affected-row count for the
            // UpdateCustomer procedure.
            int rows = database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "UpdateCustomer", param);
            return (rows > 0);
        }

        /// <summary>
        /// 获取最大客户编号
        /// </summary>
        /// <param name="prefix"></param>
        /// <param name="lengthNumber"></param>
        /// <returns></returns>
        public string GetMaxCustomrKey(string prefix, int lengthNumber)
        {
            // Builds CUST keys from the CUST_KEY column; GetMaxKey computes the next value.
            return GetMaxKey(prefix, lengthNumber, "CUST", "CUST_KEY");
        }

        /// <summary>
        /// 获取联系人的最高编号
        /// </summary>
        /// <param name="prefix"></param>
        /// <param name="lengthNumber"></param>
        /// <returns></returns>
        public string GetMaxLinkmanKey(string prefix, int lengthNumber)
        {
            // The same generator applied to contact keys in CUST_CONTACTMAN.CCM_KEY.
            return GetMaxKey(prefix, lengthNumber, "CUST_CONTACTMAN", "CCM_KEY");
        }

        /// <summary>
        /// Returns prefix plus the next number after the largest key starting with prefix,
        /// zero-padded to lengthNumber digits. For prefix C and width 5, a maximum of C00042 gives
        /// C00043 and no matching key gives C00001. A maximum of C99999 gives 100000, which is six
        /// digits, so ConvertNumber returns empty and the method returns an empty string.
        /// </summary>
        private string GetMaxKey(string prefix, int lengthNumber, string tableName, string fieldName)
        {
            // MAX on a string column compares text, so every suffix must have the same width for
            // the largest text to be the largest number; with mixed widths C9 sorts after C10.
            string sqlString = "SELECT MAX({0}) FROM {1} WHERE LEFT({2}, {3}) = '{4}'";
            // Placeholders 0 and 2 both take the column name, 1 takes the table, 3 takes the
            // prefix length as a number literal and 4 the escaped prefix inside quotes.
            string SQL = string.Format(sqlString, fieldName, tableName, fieldName, prefix.Length, EscapeSql(prefix));
            object obj = database.ExecuteScalar(SQL);
            // MAX over no matching rows yields DBNull, which becomes an empty key and takes the
            // start-at-one branch.
            string key = obj.Equals(DBNull.Value) ? string.Empty : obj.ToString();
            if (string.IsNullOrEmpty(key))
            {
                key = ConvertNumber(lengthNumber, 1);
            }
            else
            {
                // Everything after the prefix is treated as the number; Convert.ToInt32 throws
                // FormatException if that suffix holds non-digits and OverflowException if it
                // exceeds Int32.
                string numberString = key.Substring(prefix.Length, key.Length - prefix.Length);
                int numberKey = Convert.ToInt32(numberString);
                numberKey++;
                // Pads the incremented value; ConvertNumber returns empty once it no longer fits
                // in lengthNumber digits.
                key = ConvertNumber(lengthNumber, numberKey);
            }
            // An empty key means the numbers for this prefix and width are used up; the prefix is
            // not added, so callers must check for an empty return.
            key = string.IsNullOrEmpty(key) ? string.Empty : prefix + key;
            return key;
        }

        /// <summary>
        /// Renders key in decimal and left-pads it with zeros to exactly lengthNumber characters,
        /// e.g. width 4 and key 7 give 0007. A value with more digits than lengthNumber returns an
        /// empty string instead of being truncated, and a negative value keeps its minus sign with
        /// the zeros placed before it.
        /// </summary>
        private string ConvertNumber(int lengthNumber, int key)
        {
            string strKey = key.ToString();
            if (strKey.Length > lengthNumber)
                return string.Empty;
            strKey = strKey.PadLeft(lengthNumber, '0');
            return strKey;
        }

        /// <summary>
        /// 获取CustKey的最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxID()
        {
            // Delegates to the helper with column CUST_KEY and table CUST; how a numeric maximum
            // is taken from that string key is decided by the helper.
            return database.GetMaxID("CUST_KEY", "CUST");
        }

        /// <summary>
        /// 判断编码是否存在
        /// </summary>
        /// <param name="custKey"></param>
        /// <returns></returns>
        public bool Exists(string custKey)
        {
            // The escaped key goes inside the quoted literal of EXIST_SQL, and the helper's Exists
            // evaluates the formatted query.
            return database.Exists(string.Format(EXIST_SQL, EscapeSql(custKey)));
        }


        /// <summary>
        /// 查询所有单位信息
        /// </summary>
        /// <param name="where"></param>
        /// <param name="customer"></param>
        public void SearchCustomer(string where, CustData customer)
        {
            // Only customer is checked; a null where fails with NullReferenceException at the Trim
            // below.
            if (customer == null)
            {
                throw new ArgumentNullException();
            }
            // A blank or whitespace-only predicate loads every customer. Otherwise the caller's
            // text is appended unchanged after where, so it must be a complete predicate over CUST
            // columns.
            string condition = string.IsNullOrEmpty(where.Trim()) ? "" : " where " + where;
            // Results go into the CUST table of the supplied dataset; whether rows already there
            // are kept depends on the helper's LoadData.
            database.LoadData(CUSTOMER_ALL_SQL + condition, customer, "CUST");
        }

        /// <summary>
        /// 根据员工ID，查询所有客户
        /// </summary>
        /// <param name="customer"></param>
        /// <param name="roleID">角色</param>
        /// <param name="where">搜索条件</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="curPageIndex">当前页</param>
        /// <returns>返回总记录数</returns>
        public int SearchCustomerByEmployeeID(string employeeID,int roleID, string where, CustData customer,int pageSize,int curPageIndex)
        {
            // As in SearchCustomer, a null where is not checked and fails later at Trim.
            if (customer == null)
            {
                throw new ArgumentNullException();
            }

            // Parameters are built from the values themselves, so SqlClient infers NVarChar for
            // the strings and Int for the three integers. A null employeeID or where leaves Value
            // null, which SqlClient treats as a parameter not supplied rather than as NULL.
            SqlParameter[] parm = 
            {
                new SqlParameter("@employeeID",employeeID),
                new SqlParameter("@roleID",roleID),
                new SqlParameter("@condition",where),
                new SqlParameter("@pageSize",pageSize),
                new SqlParameter("@curPageIndex",curPageIndex)
            };


            // The procedure's first result set fills the CUST table; the next result set is read
            // below by position as the total record count used for paging.
            database.LoadData(CommandType.StoredProcedure, "GetCustomerByCondition", customer, "CUST", parm);
            // Reads row 0, column 0 of Tables[1], so the dataset must hold the procedure's second
            // result set at index 1. The value is the total matching count across all pages, and
            // an empty second result throws here.
            int iRecordCount = Convert.ToInt32(customer.Tables[1].Rows[0][0]);

            string strSQL = "";
            // The same predicate is rebuilt for a second, unpaged query. A non-blank predicate
            // gets a leading and so it can follow the fixed condition, and a descending order on
            // last activity date is always appended; for CUS_STAT_CD=1 the tail becomes and
            // CUS_STAT_CD=1 ORDER BY CUS_LST_ACTIVITY_DT DESC.
            if (where.Trim() != "")
            {
                where = " and " + where;
            }
            where += " ORDER BY CUS_LST_ACTIVITY_DT DESC ";

            // Role 0 limits the query to customers whose CUS_EMP_ID equals the escaped employeeID;
            // any other roleID uses where 1=1 and covers all customers. Both forms add custType
            // from CODE_DESCR rows of type CUS_TYP_CD and empName from the employee table.
            if (roleID == 0)
            {
                strSQL = "select *,(select CDE_CODE_DESCR from CODE_DESCR where CDE_INT_TYP_CD= 'CUS_TYP_CD' and  CDE_CODE  = CUS_TYP_CD) as custType,(select EMP_NAME from employee where  EMP_EMP_NO = CUS_EMP_ID) as empName  from cust where [CUS_EMP_ID] = '" + EscapeSql(employeeID) + "' " + where;
            }
            else
            {
                strSQL = "select *,(select CDE_CODE_DESCR from CODE_DESCR where CDE_INT_TYP_CD= 'CUS_TYP_CD' and  CDE_CODE  = CUS_TYP_CD) as custType,(select EMP_NAME from employee where  EMP_EMP_NO = CUS_EMP_ID) as empName  from cust where 1=1 " + where;
            }

            // The unpaged SQL is handed to a Service created for Function.FUNC_10010 through
            // SetReportSQL with EUSP_SELECT; nothing here reads it back.
            Service svc = new Service("", Function.FUNC_10010);
            svc.SetReportSQL(SQLType.EUSP_SELECT, strSQL, null);

            // Returns the procedure's total count, not the number of rows loaded into CUST for the
            // current page.
            return iRecordCount;
        }

        /// <summary>
        /// 查询指派客户
        /// </summary>
        /// <param name="employeeID"></param>
        /// <param name="roleID"></param>
        /// <param name="where"></param>
        /// <param name="customer"></param>
        /// <param name="pageSize"></param>
        /// <param name="curPageIndex"></param>
        /// <returns></returns>
        public int SearchCustomerAssign(string employeeID, int roleID, string where, CustData customer, int pageSize, int curPageIndex, string orderBy)
        {
            // Same flow as SearchCustomerByEmployeeID, except that orderBy goes to the
            // GetCustomerAssign procedure and is appended to the unpaged query.
            if (customer == null)
            {
                throw new ArgumentNullException();
            }

            // @orderBy is sent as given; a null orderBy leaves the parameter value null and adds
            // nothing when concatenated below.
            SqlParameter[] parm = 
            {
                new SqlParameter("@employeeID",employeeID),
                new SqlParameter("@roleID",roleID),
                new SqlParameter("@condition",where),
                new SqlParameter("@pageSize",pageSize),
                new SqlParameter("@curPageIndex",curPageIndex),
                new SqlParameter("@orderBy",orderBy)
            };


            database.LoadData(CommandType.StoredProcedure, "GetCustomerAssign", customer, "CUST", parm);
            // The total count is read by position from the second result set, as in
            // SearchCustomerByEmployeeID.
            int iRecordCount = Convert.ToInt32(customer.Tables[1].Rows[0][0]);

            string strSQL = "";
            // No ORDER BY keyword is added here; orderBy is appended raw after the predicate, so
            // it must carry its own leading space and ORDER BY text, e.g. " ORDER BY CUS_ASSIGN_DT
            // DESC".
            if (where.Trim() != "")
            {
                where = " and " + where;
            }
            where += orderBy;
            // Role 0 restricts to the given employee's customers; any other role uses where 1=1,
            // with the same custType and empName columns as the other search.
            if (roleID == 0)
            {
                strSQL = "select *,(select CDE_CODE_DESCR from CODE_DESCR where CDE_INT_TYP_CD= 'CUS_TYP_CD' and  CDE_CODE  = CUS_TYP_CD) as custType,(select EMP_NAME from employee where  EMP_EMP_NO = CUS_EMP_ID) as empName  from cust where [CUS_EMP_ID] = '" + EscapeSql(employeeID) + "' " + where;
            }
            else
            {
                strSQL = "select *,(select CDE_CODE_DESCR from CODE_DESCR where CDE_INT_TYP_CD= 'CUS_TYP_CD' and  CDE_CODE  = CUS_TYP_CD) as custType,(select EMP_NAME from employee where  EMP_EMP_NO = CUS_EMP_ID) as empName  from cust where 1=1 " + where;
            }

            // Same report hand-off as the other search; the returned count again comes only from
            // the procedure.
            Service svc = new Service("", Function.FUNC_10010);
            svc.SetReportSQL(SQLType.EUSP_SELECT, strSQL, null);

            return iRecordCount;
        }

        /// <summary>
        /// 由用户ID获得员工ID
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public string GetEmployeeByUser(string userID)
        {
            // Empty or whitespace ids throw ArgumentNullException; a null userID throws
            // NullReferenceException from Trim before that check completes.
            if (string.IsNullOrEmpty(userID.Trim()))
                throw new ArgumentNullException();

            // TOP 1 returns the first matching employee key, and the text is trimmed. A user id
            // with no row makes the scalar null, so the id must exist in users.
            return database.ExecuteScalar(string.Format(GET_EMPLOYEE_BY_USER_SQL, EscapeSql(userID))).ToString().Trim();
        }


        /// <summary>
        /// 根据客户key获取客户创建的兴趣库集合
        /// </summary>
        /// <param name="custKey">客户key</param>
        /// <param name="dtInterest">返回的兴趣库集合</param>
        public void GetCustInterestByKey(string custKey, ref DataTable dtInterest)
        {
            // Loads every CUST_HOBBY row for the escaped key into dtInterest. It is passed by ref,
            // so the caller should use the variable after the call rather than an earlier
            // reference to a table.
            string sqlString = string.Format("select * from CUST_HOBBY where cust_key='{0}'", EscapeSql(custKey));
            database.LoadData(sqlString, ref dtInterest);
        }

        /// <summary>
        /// 修改客户(包括个人客户和非个人客户)兴趣信息
        /// </summary>
        /// <param name="custKey"></param>
        /// <param name="ht"></param>
        /// <returns></returns>
        public bool UpdateCustomerLike(string custKey, Hashtable ht)
        {
            // A null or empty key, or a null table, returns false without touching the database;
            // an empty Hashtable still proceeds and sends an empty list.
            if (string.IsNullOrEmpty(custKey) || ht == null) return false;
            string hobbyListKey = string.Empty;
            // Only the keys are used and the values are ignored. Hashtable enumeration order is
            // unspecified, so keys 3 and 7 can give 3,7 or 7,3.
            IDictionaryEnumerator idEnum = ht.GetEnumerator();
            while (idEnum.MoveNext())
            {
                hobbyListKey += idEnum.Key.ToString() + ",";
            }
            // Removes the comma added after the last key; skipped when there were no keys, which
            // leaves an empty string.
            if (hobbyListKey.Length > 0)
            {
                hobbyListKey = hobbyListKey.Substring(0, hobbyListKey.Length - 1);
            }

            // Fixed sizes of 18 characters for the key and 1000 for the list; SqlClient truncates
            // longer input values to the declared size.
            SqlParameter[] commandParameters =
                {
                    new SqlParameter("@custKey",SqlDbType.NVarChar,18),      
                    new SqlParameter("@hobbyList",SqlDbType.NVarChar,1000)
                };
            commandParameters[0].Value = custKey;
            commandParameters[1].Value = hobbyListKey;
            // Any exception from the procedure is caught and reported as false. The affected-row
            // count is not checked, so a run that changes nothing still returns true.
            try
            {
                database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "UpdateCustomerHobby", commandParameters);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 修改个人客户的所有信息
        /// </summary>
        /// <param name="baseCust">客户基本信息</param>
        /// <param name="per">客户属性，个人为xml类型，非个人为指定字段类型</param>
        /// <param name="ht">key=hobbyList</param>
        /// <returns></returns>
        public bool UpdatePerCustomerAllPropety(CustData baseCust, CustPerData per, Hashtable ht, string custKey)
        {
            // Runs three updates in turn: the base customer row, the personal properties through
            // PersonalCustomerInfo, and the hobbies through UpdateCustomerLike.
            bool blnSuccess = false;
            try
            {
                blnSuccess = UpdateCustomer(baseCust);
                // &= on bool always evaluates its right side, so later updates still run after an
                // earlier one returns false; the result is true only if all three succeed.
                blnSuccess &= new PersonalCustomerInfo().UpdatePerCustomer(per);
                // The hobby update uses the separate custKey argument, not the key inside
                // baseCust, so the two must name the same customer.
                blnSuccess &= UpdateCustomerLike(custKey, ht);
                return blnSuccess;
            }
            catch
            {
                // An exception from any step returns false; steps that completed before it are not
                // undone here.
                return false;
            }

        }

        /// <summary>
        /// 更新非个人客户的所有属性
        /// </summary>
        /// <returns></returns>
        public bool UpdatePerCustomerAllPropety(CustData baseCust, CustNonPerData nonPer)
        {
            // Non-personal counterpart: it updates the base row and then the CustomerNonProperty
            // data, with the same all-must-succeed result and exception-to-false handling.
            try
            {
                bool blnSuccess = UpdateCustomer(baseCust);
                blnSuccess &= new CustomerNonProperty().UpdateCustomerProperty(nonPer);
                return blnSuccess;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 根据Division ID获得Division的描述
        /// </summary>
        /// <param name="DivisionId">Division ID</param>
        /// <returns>Division描述</returns>
        public string GetCustomerDivision(string DivisionId)
        {
            // A null or empty id returns an empty string without running a query.
            if (string.IsNullOrEmpty(DivisionId)) return "";

            string sql = "select CG_GRP_DESC from  CUSTOMER_GROUP where CG_CUST_GRP_KEY = '" + EscapeSql(DivisionId) + "'";
            object divisionName = null;
            try
            {
                divisionName = database.ExecuteScalar(sql);
                // No matching group makes ExecuteScalar return null, which is mapped to an empty
                // string; a NULL description arrives as DBNull and ToString renders it as empty
                // text.
                if (divisionName == null) divisionName = string.Empty;
            }
            catch (Exception ex)
            {
                // ExceptionManager's return value decides whether the error is rethrown; the bare
                // throw keeps the original stack trace.
                if (ExceptionManager.HandleException(ex, "CRMS"))
                    throw;
            }
            return divisionName.ToString();
        }

        /// <summary>
        /// 删除客户
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public bool DeleteCustomerByKeyList(string where)
        {
            // The argument is a predicate over CUST_KEY, not a list of keys; a null or empty value
            // returns false, so an unfiltered delete is never built.
            if (string.IsNullOrEmpty(where))
                return false;

            // The predicate is reused on the child tables by renaming the column text. Replace is
            // case-sensitive, so the caller must write CUST_KEY in upper case: CUST_KEY IN
            // ('A','B') becomes PER_CUST_KEY IN ('A','B') and NP_CUST_KEY IN ('A','B'). Any other
            // occurrence of CUST_KEY in the text, even inside a value, is renamed too.
            string perWhere = where.Replace("CUST_KEY", "PER_CUST_KEY");
            string npWhere = where.Replace("CUST_KEY", "NP_CUST_KEY");

            // One command string deletes the non-personal and personal rows before the CUST rows,
            // so child rows go first.
            int rows = database.ExecuteNonquery(" delete CUST_NON_PERS where " + npWhere +
                " delete CUST_PERS where " + perWhere + " delete CUST where " + where);
            // True when the helper reports any affected row; which of the three deletes
            // contributed is not distinguished.
            return (rows > 0);
        }

        /// <summary>
        /// 根据客户的分组类型，查询其下的所有组别
        /// </summary>
        /// <param name="typeId">分组类型</param>
        /// <returns></returns>
        public DataTable GetAllGroup(string typeId)
        {
            // Loads every customer_group row whose cg_grp_typ equals the escaped typeId.
            string sql = "select * from customer_group where cg_grp_typ ='" + EscapeSql(typeId) + "'";
            DataTable data = new DataTable();
            try
            {
                database.LoadData(sql, ref data);
            }
            catch (Exception ex)
            {
                // If the handler does not ask for a rethrow, the error is dropped and the table is
                // returned as far as it was filled, possibly empty.
                if (ExceptionManager.HandleException(ex, "CRMS")) throw ex;
            }
            return data;
        }

        /// <summary>
        /// 客户分派（CustomerResource/Assigning/Default.aspx）
        /// </summary>
        /// <param name="CustomerList"></param>
        /// <param name="EmployeeId"></param>
        /// <param name="CreateBy"></param>
        /// <returns></returns>
        public bool AssignCustomer(string CustomerList, string EmployeeId, string CreateBy)
        {
            // Stays 0 when a handled exception is not rethrown, so the method then returns false.
            int rows = 0;
            // Sizes cap the customer list at 200 characters and each employee or user id at 18.
            SqlParameter[] param =
            {
                new SqlParameter("@ECR_CUST_KEY",SqlDbType.NVarChar,200),
                new SqlParameter("@ECR_EMP_NO",SqlDbType.NVarChar,18),
                new SqlParameter("@ECR_CREATE_BY",SqlDbType.NVarChar,18),
                new SqlParameter("@ECR_CREATE_DT",SqlDbType.DateTime),
                new SqlParameter("@ECR_LST_MAINT_BY",SqlDbType.NVarChar,18),
                new SqlParameter("@ECR_LST_MAINT_DT",SqlDbType.DateTime)
            };
            param[0].Value = CustomerList;
            param[1].Value = EmployeeId;
            param[2].Value = CreateBy;
            // The dates are sent as short-date strings on DateTime parameters, so only the date
            // part is kept and the text must convert back to a DateTime.
            param[3].Value = DateTime.Now.ToShortDateString();
            param[4].Value = CreateBy;
            param[5].Value = DateTime.Now.ToShortDateString();
            try
            {
                rows = database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "AssignCustomer", param);

            }
            catch (Exception ex)
            {
                // As in GetAllGroup, errors that are not rethrown end with a false result.
                if (ExceptionManager.HandleException(ex, "CRMS")) throw ex;
            }
            return rows > 0;
        }

        /// <summary>
        /// 客户分派:更新客户信息表
        /// </summary>
        /// <param name="CustWhere"></param>
        /// <param name="EmployeeId"></param>
        /// <param name="LST_MAINT_BY"></param>
        /// <param name="LST_ACTIVITY_DT"></param>
        /// <returns></returns>
        public bool AssignCustomer(string CustWhere, string EmployeeId, string LST_MAINT_BY, string LST_ACTIVITY_DT)
        {
            // Updates CUST directly from a caller predicate, then moves open referrals and
            // unreceived reminders of the same customers to the new employee.
            int rows = 0;
            try
            {
                // Sets the owner, last maintainer and last activity text from the arguments, and
                // CUS_ASSIGN_DT to the current local time formatted yyyy-MM-dd HH:mm:ss; CustWhere
                // is appended after where unchanged.
                rows = database.ExecuteNonquery("Update CUST SET CUS_EMP_ID = '" + EscapeSql(EmployeeId) +
                    "', cus_LST_MAINT_BY = '" + EscapeSql(LST_MAINT_BY) + "',cus_LST_ACTIVITY_DT ='" + EscapeSql(LST_ACTIVITY_DT) + "',CUS_ASSIGN_DT='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where " + CustWhere);

                //更新作废机会点相关员工信息

                CustWhere = CustWhere.ToUpper();
                // The predicate was upper-cased just before, so CUST_KEY is found whatever case
                // the caller used. Quoted keys are upper-cased too, e.g. cust_key='c01' becomes
                // SRF_CUST_KEY='C01', which matches the same rows only if the column's collation
                // ignores case.
                string strWhere = CustWhere.Replace("CUST_KEY", "SRF_CUST_KEY");
                // Only referrals with SRF_STATUS 0 are reassigned. The renamed predicate is
                // wrapped in parentheses so an OR inside it stays under the status test:
                // SRF_STATUS=0 AND (SRF_CUST_KEY='A' OR SRF_CUST_KEY='B').
                string sql = "update SALES_REFERRL set SRF_EMP_ID='" + EscapeSql(EmployeeId) + "' WHERE SRF_STATUS=0 AND (" + strWhere + ")";
                database.ExecuteNonquery(sql);

                // Reminder rows use the column name RMD_CUSK_KEY, spelled as in that table, and
                // only rows with RMD_RECEIVED_FG 0 are moved.
                string strWhere2 = CustWhere.Replace("CUST_KEY", "RMD_CUSK_KEY");
                sql = "update SYS_REMIND SET RMD_EMP_ID='" + EscapeSql(EmployeeId) + "' WHERE RMD_RECEIVED_FG=0 AND (" + strWhere2 + ")";
                database.ExecuteNonquery(sql);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS")) throw ex;
            }
            // Reflects only the CUST update; the follow-up counts are discarded. The three
            // statements are separate calls, so an exception after the first leaves CUST already
            // changed.
            return rows > 0;
        }

        /// <summary>
        /// 获取客户总收入
        /// </summary>
        /// <param name="CustKey"></param>
        /// <returns></returns>
        public decimal GetCustomerTotalIncome(string CustKey)
        {
            // SUM over no rows gives NULL, and isnull turns that into 0, so a customer without
            // income rows yields 0 rather than DBNull.
            string sqlString = "select isnull(sum(ci_inc_tot_amt),0) from cust_income where ci_cust_key=@custkey";
            SqlParameter[] parm =
            {
                    new SqlParameter("@custkey",SqlDbType.NVarChar,18)
            };
            parm[0].Value = CustKey;

            DataTable dt = null;
            database.LoadData(CommandType.Text, sqlString, ref dt, parm);
            // A null table after loading is treated as zero income.
            if (object.Equals(dt, null)) return new decimal(0);

            // Otherwise the single aggregate cell is converted; a result with no rows also gives
            // 0.
            if (dt.Rows.Count > 0) return Convert.ToDecimal(dt.Rows[0][0]); else return new decimal(0);

        }

        /// <summary>
        /// 根据客户编号，获取客户的个人信息
        /// </summary>
        /// <param name="CustKey">CustKey</param>
        /// <returns>返回客户的个人信息表</returns>
        public DataTable GetCustInfoPersByCustKey(string CustKey)
        {
            // The inner join on the key means a customer without a CUST_PERS row yields an empty
            // table; a.* and b.* put both tables' columns in one row.
            string sqlString = "select a.*,b.* from cust A inner join  CUST_PERS B on (cust_key= PER_CUST_KEY) where cust_key=@CustKey";
            SqlParameter[] parm =
            {
                    new SqlParameter("@CustKey",SqlDbType.NVarChar,18)
            };
            parm[0].Value = CustKey;

            // dt starts null and the helper assigns the loaded table through ref, so a null return
            // means the helper supplied no table.
            DataTable dt = null;
            database.LoadData(CommandType.Text, sqlString, ref dt, parm);
            return dt;
        }

        /// <summary>
        /// 根据客户编号,获取客户的非个人信息
        /// </summary>
        /// <param name="CustKey"></param>
        /// <returns></returns>
        public DataTable GetCustInfoNonePersByCustKey(string CustKey)
        {
            // Same as the personal variant but joined to CUST_NON_PERS through NP_CUST_KEY;
            // customers without that row are left out.
            string sqlString = "select a.*,b.* from cust A inner join  CUST_NON_PERS B on (cust_key= NP_CUST_KEY) where cust_key=@CustKey";
            SqlParameter[] parm =
            {
                    new SqlParameter("@CustKey",SqlDbType.NVarChar,18)
            };
            parm[0].Value = CustKey;

            DataTable dt = null;
            database.LoadData(CommandType.Text, sqlString, ref dt, parm);
            return dt;
        }

        // Common
        /// <summary>
        /// 获取指定编号的客户信息
        /// </summary>
        /// <param name="CustKey">客户编号</param>
        /// <returns>客户信息</returns>
        public DataTable GetCustMasterInfo(string CustKey)
        {
            // Reads only the master row, with the key bound as an 18-character NVarChar parameter.
            string sqlString = "select * from cust where cust_key=@CustKey";
            SqlParameter[] parm =
            {
                    new SqlParameter("@CustKey",SqlDbType.NVarChar,18)
            };
            parm[0].Value = CustKey;

            DataTable dt = null;
            database.LoadData(CommandType.Text, sqlString, ref dt, parm);
            return dt;

        }

        //CUST_PERS
        /// <summary>
        /// 获取个人客户属性信息
        /// </summary>
        /// <param name="CustKey">客户编号</param>
        /// <returns>个人客户属性信息</returns>
        public DataTable GetCustPersInfo(string CustKey)
        {
            // Reads the personal-properties row by per_cust_key without joining CUST.
            string sqlString = "select * from cust_pers where per_cust_key=@CustKey";
            SqlParameter[] parm =
            {
                    new SqlParameter("@CustKey",SqlDbType.NVarChar,18)
            };
            parm[0].Value = CustKey;

            DataTable dt = null;
            database.LoadData(CommandType.Text, sqlString, ref dt, parm);
            return dt;
        }

        //CUST_NON_PERS
        /// <summary>
        /// 获取非个人客户属性信息
        /// </summary>
        /// <param name="CustKey">客户编号</param>
        /// <returns>非个人客户属性信息</returns>
        public DataTable GetCustNonPersInfo(string CustKey)
        {
            // Reads the non-personal-properties row by np_cust_key without joining CUST.
            string sqlString = "select * from cust_non_pers where np_cust_key=@CustKey";
            SqlParameter[] parm =
            {
                    new SqlParameter("@CustKey",SqlDbType.NVarChar,18)
            };
            parm[0].Value = CustKey;

            DataTable dt = null;
            database.LoadData(CommandType.Text, sqlString, ref dt, parm);
            return dt;
        }

        /// <summary>
        /// 合并校验
        /// </summary>
        /// <param name="strCustKeyA">客户A</param>
        /// <param name="strCustKeyB">客户B</param>
        /// <param name="Result">校验结果</param>
        /// <returns> CUST_KEY_Result  约定一方记录不保存时，该字段返回其出口客户址录树的客户ID；约定一方记录保存，返回客户A与客户B都不保存时，该字段返回为空。
        /// ReturnValue  0: 成功返回；-1：失败</returns>
        public string MergerCustRule(string strCustKeyA, string strCustKeyB, out int Result)
        {
            // @CUST_KEY_RESULT and @ReturnValue are outputs read after the call; the result key is
            // limited to 18 characters.
            SqlParameter[] parm =
            {
                new SqlParameter("@CUST_KEY_A",SqlDbType.NVarChar,18),
                new SqlParameter("@CUST_KEY_B",SqlDbType.NVarChar,18),
                new SqlParameter("@CUST_KEY_RESULT",SqlDbType.NVarChar,18),
                new SqlParameter("@ReturnValue",SqlDbType.Int)
            };

            parm[0].Value = strCustKeyA;
            parm[1].Value = strCustKeyB;
            // The direction must be set before execution so SqlClient copies the returned values
            // back into these parameter objects.
            parm[2].Direction = ParameterDirection.Output;
            parm[3].Direction = ParameterDirection.Output;
            database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "CustMergerRule", parm);
            // Result 0 returns the output key; any other value returns an empty string.
            Result = Convert.ToInt32(parm[3].Value);
            if (Result == 0)
            {
                // Convert.ToString turns a DBNull output into an empty string, which is how the
                // case where neither customer is kept reaches the caller.
                return Convert.ToString(parm[2].Value);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 客户合并
        /// </summary>
        /// <param name="SourceCustKey">源客户</param>
        /// <param name="DestCustKey">去向客户 </param>
        /// <returns>成功返回空字符串,否则返回错误信息</returns>
        public string MergerCust(string SourceCustKey, string DestCustKey)
        {
            // Merges SourceCustKey into DestCustKey through the CustMerger procedure; only
            // @ReturnValue comes back.
            SqlParameter[] parm =
            {
                new SqlParameter("@SourceCustKey",SqlDbType.NVarChar,18),
                new SqlParameter("@DestCustKey",SqlDbType.NVarChar,18),
                new SqlParameter("@ReturnValue",SqlDbType.Int)
            };
            parm[2].Direction = ParameterDirection.Output;

            parm[0].Value = SourceCustKey;
            parm[1].Value = DestCustKey;

            database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "CustMerger", parm);
            // Code 0 gives an empty string; 1 and 2 give a not-found message naming the source or
            // destination key; -1 gives a general failure message.
            int Result = Convert.ToInt32(parm[2].Value);
            if (Result == 0)
            {
                return "";
            }
            else
            {
                string retString = "";
                // Any other nonzero code matches no case and returns an empty string, the same
                // value as success, so each new procedure code needs its own case here.
                switch (Result)
                {
                    case 1:
                        retString = "客户[" + parm[0].Value.ToString() + "]不存在";
                        break;
                    case 2:
                        retString = "客户[" + parm[1].Value.ToString() + "]不存在";
                        break;
                    case -1:
                        retString = "客户合并失败！";
                        break;
                }
                return retString;
            }
        }

        /// <summary>
        /// 得到所有客户属性
        /// </summary>
        /// <returns></returns>
        public DataTable GetCustProperty()
        {
            // Loads the whole CUST_PROPERTY table sorted by CUST_TYPE, then CUST_ID.
            string sql = "Select * from CUST_PROPERTY ORDER BY CUST_TYPE,CUST_ID";
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 取得描述
        /// </summary>
        /// <param name="CodeValue"></param>
        /// <param name="TypeCD"></param>
        /// <returns></returns>
        public string GetCodeValue(string CodeValue, string TypeCD)
        {
            // Looks up one description by type and code; parameters are matched by name, so their
            // order in the array differs from the SQL without effect.
            string sqlString = "select CDE_CODE_DESCR from code_descr where CDE_INT_TYP_CD=@TypeCD AND CDE_CODE=@CodeValue";
            SqlParameter[] parm =
            {
                    new SqlParameter("@CodeValue",SqlDbType.NVarChar,50),
                    new SqlParameter("@TypeCD",SqlDbType.NVarChar,50)
            };
            parm[0].Value = CodeValue;
            parm[1].Value = TypeCD;

            DataTable dt = null;
            database.LoadData(CommandType.Text, sqlString, ref dt, parm);
            // The first matching row wins; no match returns an empty string.
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0][0].ToString();
            }
            return "";
        }

        /// <summary>
        /// 更新客户信息
        /// </summary>
        /// <param name="htCust">客户基本信息HASHTABLE</param>
        /// <returns>影响记录 1-更新成功</returns>
        public int UpdateCustMainData(Hashtable htCust)
        {
            // Full-row update of CUST: every listed column is overwritten, so the Hashtable must
            // supply a value for every @name, unchanged fields included, plus @CUST_KEY for the
            // where clause.
            string sqlString = @"Update Cust set CUS_ADDR_CITY=@CUS_ADDR_CITY , 
                            CUS_ADDR_COUNTRY=@CUS_ADDR_COUNTRY , 
                            CUS_ADDR_LINE1=@CUS_ADDR_LINE1 , 
                            CUS_ADDR_STATE=@CUS_ADDR_STATE , 
                            CUS_ADDR_TYP_CD=@CUS_ADDR_TYP_CD , 
                            CUS_ADDR_ZIP_CD=@CUS_ADDR_ZIP_CD , 
                            CUS_CAREER_ID=@CUS_CAREER_ID , 
                            CUS_CLOSE_DT=@CUS_CLOSE_DT , 
                            CUS_CON_CYC_CD=@CUS_CON_CYC_CD , 
                            CUS_CREATE_BY=@CUS_CREATE_BY , 
                            CUS_CREATE_DT=@CUS_CREATE_DT , 
                            CUS_DAY_NIGHT_IND=@CUS_DAY_NIGHT_IND , 
                            CUS_EMAIL=@CUS_EMAIL , 
                            CUS_EMP_FLG=@CUS_EMP_FLG , 
                            CUS_EMP_ID=@CUS_EMP_ID , 
                            CUS_FIRST_NM=@CUS_FIRST_NM , 
                            CUS_GOOD_STND_IND=@CUS_GOOD_STND_IND , 
                            CUS_GREETING=@CUS_GREETING , 
                            CUS_HOME_URL=@CUS_HOME_URL , 
                            CUS_ID_EXP_DT=@CUS_ID_EXP_DT , 
                            CUS_ID_ISSUE_CNTRY=@CUS_ID_ISSUE_CNTRY , 
                            CUS_ID_MAINT_DT=@CUS_ID_MAINT_DT , 
                            CUS_ID_NO=@CUS_ID_NO , 
                            CUS_ID_SRC=@CUS_ID_SRC , 
                            CUS_ID_TYP=@CUS_ID_TYP , 
                            CUS_IMPORTANCE_CD=@CUS_IMPORTANCE_CD , 
                            CUS_IMPORTANT_DT=@CUS_IMPORTANT_DT , 
                            CUS_IMPT_DT_DESC=@CUS_IMPT_DT_DESC , 
                            CUS_KEEP_IND=@CUS_KEEP_IND , 
                            CUS_LAST_NM=@CUS_LAST_NM , 
                            CUS_LISTING_IND=@CUS_LISTING_IND , 
                            CUS_LST_ACTIVITY_DT=@CUS_LST_ACTIVITY_DT , 
                            CUS_LST_MAINT_BY=@CUS_LST_MAINT_BY , 
                            CUS_LST_MAINT_DT=@CUS_LST_MAINT_DT , 
                            CUS_MAIL_SOL_IND=@CUS_MAIL_SOL_IND , 
                            CUS_MKT_SEG_CD=@CUS_MKT_SEG_CD , 
                            CUS_MKT_SUB_SEG_CD=@CUS_MKT_SUB_SEG_CD , 
                            CUS_NM_LINE=@CUS_NM_LINE , 
                            CUS_NM_MAINT_DT=@CUS_NM_MAINT_DT , 
                            CUS_NM_TYP_CD=@CUS_NM_TYP_CD , 
                            CUS_ORIGIN_CD=@CUS_ORIGIN_CD , 
                            CUS_ORIGIN_IFO=@CUS_ORIGIN_IFO , 
                            CUS_PHONE_AREA_CD=@CUS_PHONE_AREA_CD , 
                            CUS_PHONE_CNTRY=@CUS_PHONE_CNTRY , 
                            CUS_PHONE_EXT=@CUS_PHONE_EXT , 
                            CUS_PHONE_FROM_TM=@CUS_PHONE_FROM_TM , 
                            CUS_PHONE_NO=@CUS_PHONE_NO , 
                            CUS_PHONE_SMSService=@CUS_PHONE_SMSService , 
                            CUS_PHONE_SOL_IND=@CUS_PHONE_SOL_IND , 
                            CUS_PHONE_TO_TM=@CUS_PHONE_TO_TM , 
                            CUS_PHONE_TYP_CD=@CUS_PHONE_TYP_CD , 
                            CUS_POTENTAIL_IND=@CUS_POTENTAIL_IND , 
                            CUS_PROD_SOL_IND=@CUS_PROD_SOL_IND , 
                            CUS_RELATION_CD=@CUS_RELATION_CD , 
                            CUS_REMARK=@CUS_REMARK , 
                            CUS_SINCE_DT=@CUS_SINCE_DT , 
                            CUS_SOL_INSTR=@CUS_SOL_INSTR , 
                            CUS_STAT_CD=@CUS_STAT_CD , 
                            CUS_STAT_MAINT_DT=@CUS_STAT_MAINT_DT , 
                            CUS_TYP_CD=@CUS_TYP_CD , 
                            CUS_TYP_IND=@CUS_TYP_IND , 
                            CUS_VALUE_CD=@CUS_VALUE_CD 
                            where  
                            CUST_KEY=@CUST_KEY";
            // One parameter per Hashtable entry; the array length equals the entry count, and
            // entries the SQL never names are still sent.
            SqlParameter[] parm = new SqlParameter[htCust.Count];
            int i = 0;
            foreach (System.Collections.DictionaryEntry de in htCust)
            {
                SqlParameter p = new SqlParameter();
                // Each key has the form NAME|TypeName, e.g. CUS_EMAIL|String or CUS_STAT_CD|Int16;
                // the part before the bar becomes the parameter name and the part after picks the
                // SQL type. A key without a bar makes keyParts[1] throw IndexOutOfRangeException.
                string[] keyParts = de.Key.ToString().Split('|');
                p.ParameterName = "@" + keyParts[0];
                // Type names follow System type names: Int16 maps to SmallInt, Int32 to Int, Byte
                // to TinyInt, Decimal to Money and DateTime to DateTime.
                switch (keyParts[1])
                {
                    case "String": p.SqlDbType = SqlDbType.NVarChar; break;
                    case "Int16": p.SqlDbType = SqlDbType.SmallInt; break;
                    case "DateTime": p.SqlDbType = SqlDbType.DateTime; break;
                    case "Int32": p.SqlDbType = SqlDbType.Int; break;
                    case "Byte": p.SqlDbType = SqlDbType.TinyInt; break;
                    case "Decimal": p.SqlDbType = SqlDbType.Money; break;
                    // String and any unrecognised type name both become NVarChar.
                    default: p.SqlDbType = SqlDbType.NVarChar; break;
                }
                // Values are sent as given; to write NULL an entry must hold DBNull.Value, because
                // SqlClient treats a null Value as a parameter that was not supplied.
                p.Value = de.Value;
                parm[i] = p;
                i++;
            }

            // Returns the affected-row count: 1 when the key matched a row, 0 when none did.
            return database.ExecuteNonqueryWithParam(CommandType.Text, sqlString, parm);
        }

        /// <summary>
        /// 更新个人客户信息
        /// </summary>
        /// <param name="htCustPers">个人客户基本信息HASHTABLE</param>
        /// <returns>影响记录 1-更新成功</returns>
        public int UpdateCustPersData(Hashtable htCustPers)
        {
            // Same scheme for CUST_PERS: NAME|TypeName keys, and every listed column plus
            // PER_CUST_KEY must be supplied because all listed columns are overwritten.
            string sqlString = @"Update CUST_PERS SET PER_CUST_DOB=@PER_CUST_DOB , 
                            PER_EDUC_LEVEL_CD=@PER_EDUC_LEVEL_CD , 
                            PER_EMP_ADDR1=@PER_EMP_ADDR1 , 
                            PER_EMP_DEPT=@PER_EMP_DEPT , 
                            PER_EMP_DT=@PER_EMP_DT , 
                            PER_EMP_NM=@PER_EMP_NM , 
                            PER_EMP_NM_MDT=@PER_EMP_NM_MDT , 
                            PER_EMP_OCCUP=@PER_EMP_OCCUP , 
                            PER_EMP_STAT_CD=@PER_EMP_STAT_CD , 
                            PER_EMP_TYP_CD=@PER_EMP_TYP_CD , 
                            PER_ETHNIC_IND_CD=@PER_ETHNIC_IND_CD , 
                            PER_FAMILY_QTY=@PER_FAMILY_QTY , 
                            PER_HEAR_IMPR_IND=@PER_HEAR_IMPR_IND , 
                            PER_INC_EFF_DT=@PER_INC_EFF_DT , 
                            PER_INC_TOT=@PER_INC_TOT , 
                            PER_LANGPRF_SRC_CD=@PER_LANGPRF_SRC_CD , 
                            PER_MARIT_STAT_CD=@PER_MARIT_STAT_CD , 
                            PER_OTH_HDCAP_DESC=@PER_OTH_HDCAP_DESC , 
                            PER_RENT_IND_MDT=@PER_RENT_IND_MDT , 
                            PER_RENT_OWN_IND=@PER_RENT_OWN_IND , 
                            PER_SEX_CD=@PER_SEX_CD , 
                            PER_SGHT_IMPR_IND=@PER_SGHT_IMPR_IND , 
                            PER_UNEMPLOYED_CD=@PER_UNEMPLOYED_CD , 
                            PER_UNEMPLOYED_IND=@PER_UNEMPLOYED_IND
                            WHERE 
                            PER_CUST_KEY=@PER_CUST_KEY";
            // Parameters are built exactly as in UpdateCustMainData; a change to the type mapping
            // must be made in all three update methods.
            SqlParameter[] parm = new SqlParameter[htCustPers.Count];
            int i = 0;
            foreach (System.Collections.DictionaryEntry de in htCustPers)
            {
                SqlParameter p = new SqlParameter();
                string[] keyParts = de.Key.ToString().Split('|');
                p.ParameterName = "@" + keyParts[0];
                switch (keyParts[1])
                {
                    case "String": p.SqlDbType = SqlDbType.NVarChar; break;
                    case "Int16": p.SqlDbType = SqlDbType.SmallInt; break;
                    case "DateTime": p.SqlDbType = SqlDbType.DateTime; break;
                    case "Int32": p.SqlDbType = SqlDbType.Int; break;
                    case "Byte": p.SqlDbType = SqlDbType.TinyInt; break;
                    case "Decimal": p.SqlDbType = SqlDbType.Money; break;
                    default: p.SqlDbType = SqlDbType.NVarChar; break;
                }
                p.Value = de.Value;
                parm[i] = p;
                i++;
            }

            return database.ExecuteNonqueryWithParam(CommandType.Text, sqlString, parm);
        }

        /// <summary>
        /// 更新非个人客户信息
        /// </summary>
        /// <param name="htNonPers">非个人客户基本信息HASHTABLE</param>
        /// <returns>影响记录 1-更新成功</returns>
        public int UpdateCustNonPersData(Hashtable htNonPers)
        {
            // Same scheme for CUST_NON_PERS, keyed by NP_CUST_KEY; amounts passed with type name
            // Decimal are sent as Money.
            string sqlString = @"Update CUST_NON_PERS SET NP_BUS_PFT_LOS_AMT=@NP_BUS_PFT_LOS_AMT , 
                            NP_BUS_REG_NO=@NP_BUS_REG_NO , 
                            NP_BUS_REVENUE_AMT=@NP_BUS_REVENUE_AMT , 
                            NP_COMP_BOR_POWER=@NP_COMP_BOR_POWER , 
                            NP_CORP_SIZE_CD=@NP_CORP_SIZE_CD , 
                            NP_CUST_DOI=@NP_CUST_DOI , 
                            NP_DIR_BOR_POWER=@NP_DIR_BOR_POWER , 
                            NP_LEAD_BACK_NO=@NP_LEAD_BACK_NO , 
                            NP_LEAD_BANK_NM=@NP_LEAD_BANK_NM , 
                            NP_LEASE_FG=@NP_LEASE_FG , 
                            NP_NET_GROWTH_AMT=@NP_NET_GROWTH_AMT , 
                            NP_NO_LOCALEMP=@NP_NO_LOCALEMP , 
                            NP_OPERATION_AREA=@NP_OPERATION_AREA , 
                            NP_OWN_FG=@NP_OWN_FG , 
                            NP_OWN_VALUE=@NP_OWN_VALUE , 
                            NP_PRIMARY_SIC_CD=@NP_PRIMARY_SIC_CD , 
                            NP_SALE_BS_YR_AMT=@NP_SALE_BS_YR_AMT , 
                            NP_SECOND_SIC_CD=@NP_SECOND_SIC_CD , 
                            NP_SIC_STATUS_CD=@NP_SIC_STATUS_CD , 
                            NP_STOCK_TRD_SYM=@NP_STOCK_TRD_SYM , 
                            NP_TAX_REG_NO=@NP_TAX_REG_NO
                            WHERE 
                            NP_CUST_KEY=@NP_CUST_KEY";
            // Built exactly as in the other two update methods.
            SqlParameter[] parm = new SqlParameter[htNonPers.Count];
            int i = 0;
            foreach (System.Collections.DictionaryEntry de in htNonPers)
            {
                SqlParameter p = new SqlParameter();
                string[] keyParts = de.Key.ToString().Split('|');
                p.ParameterName = "@" + keyParts[0];
                switch (keyParts[1])
                {
                    case "String": p.SqlDbType = SqlDbType.NVarChar; break;
                    case "Int16": p.SqlDbType = SqlDbType.SmallInt; break;
                    case "DateTime": p.SqlDbType = SqlDbType.DateTime; break;
                    case "Int32": p.SqlDbType = SqlDbType.Int; break;
                    case "Byte": p.SqlDbType = SqlDbType.TinyInt; break;
                    case "Decimal": p.SqlDbType = SqlDbType.Money; break;
                    default: p.SqlDbType = SqlDbType.NVarChar; break;
                }
                p.Value = de.Value;
                parm[i] = p;
                i++;
            }

            return database.ExecuteNonqueryWithParam(CommandType.Text, sqlString, parm);
        }

        /// <summary>
        /// 取得客户名称
        /// </summary>
        /// <param name="CustKey"></param>
        /// <param name="CustNameType">输出客户名称类型</param>
        /// <param name="CustType">客户类型</param>
        /// <returns>客户名称</returns>
        public string GetCustName(string CustKey, out string CustNameType, string CustType)
        {
            // CustType 1 takes the name-type descriptions from code type CN_CUS_NM_TYP_CD; any
            // other value, null included, uses CN_CUS_NM_TYP_CD2.
            string sqlString = "";
            if (CustType == "1")
            {
                // isnull maps a NULL CUS_NM_TYP_CD to code 0 for the join, and the inner join
                // drops the customer when no description row exists for that code, which ends in
                // the empty branch.
                sqlString = @"select cde_code_descr as CUS_NM_TYP_CD,cus_nm_line 
                        from cust inner join code_descr on cde_int_typ_cd='CN_CUS_NM_TYP_CD' 
                        and cde_code=isnull(cust.CUS_NM_TYP_CD,0) where CUST_KEY=@CUSTKEY";
            }
            else
            {
                sqlString = @"select cde_code_descr as CUS_NM_TYP_CD,cus_nm_line 
                        from cust inner join code_descr on cde_int_typ_cd='CN_CUS_NM_TYP_CD2' 
                        and cde_code=isnull(cust.CUS_NM_TYP_CD,0) where CUST_KEY=@CUSTKEY";
            }
            DataTable dt = null;
            SqlParameter[] sqlParam = {
											new SqlParameter("@CUSTKEY",SqlDbType.NVarChar,18)
									  };
            sqlParam[0].Value = CustKey;
            database.LoadData(CommandType.Text, sqlString, ref dt, sqlParam);
            // CustNameType receives the description text, not the numeric code, because the query
            // aliases the description as CUS_NM_TYP_CD; the return value is the name line.
            if (dt.Rows.Count > 0)
            {
                CustNameType = dt.Rows[0]["CUS_NM_TYP_CD"].ToString();
                return dt.Rows[0]["cus_nm_line"].ToString();
            }
            else
            {
                // An unknown customer and a missing code description both give empty strings.
                CustNameType = "";
                return "";
            }
        }

        /// <summary>
        /// 取得客户地址信息
        /// </summary>
        /// <param name="CustKey">客户编号</param>
        /// <param name="outContry">国家</param>
        /// <param name="outCity">城市</param>
        /// <param name="outZipCD">邮编</param>
        /// <param name="outState">省份</param>
        /// <param name="outAreaId">区号</param>
        /// <returns>客户详细地址</returns>
        public string GetCustAddr(string CustKey, out string outContry, out string outCity, out string outZipCD, out string outState, out string outAreaId)
        {
            // The first lookup builds its SQL with the escaped key; the later lookups in this
            // method use parameters.
            string sqlString = "select CUS_ADDR_LINE1,CUS_ADDR_COUNTRY,CUS_ADDR_STATE,CUS_ADDR_CITY,CUS_ADDR_ZIP_CD FROM CUST WHERE CUST_KEY='" + EscapeSql(CustKey) + "'";
            DataTable dt = null;
            string sReturn = "";
            // dt is reused by ref for all four loads, so each later query replaces the previous
            // table.
            database.LoadData(sqlString, ref dt);
            if (dt.Rows.Count > 0)
            {
                sReturn = dt.Rows[0]["CUS_ADDR_LINE1"].ToString();
                outContry = dt.Rows[0]["CUS_ADDR_COUNTRY"].ToString();
                outCity = dt.Rows[0]["CUS_ADDR_CITY"].ToString();
                outZipCD = dt.Rows[0]["CUS_ADDR_ZIP_CD"].ToString();
                outState = dt.Rows[0]["CUS_ADDR_STATE"].ToString();
            }
            else
            {
                outContry = "";
                outCity = "";
                outZipCD = "";
                outState = "";
            }
            // The area code defaults to empty and is filled only when country, province and city
            // all resolve.
            outAreaId = "";
            // The country lookup runs even when the customer was not found, then with an empty
            // country name.
            sqlString = "SELECT COUNTRY_ID FROM DICT_COUNTRIES WHERE COUNTRY=@COUNTRY";
            SqlParameter[] sqlParam = {new SqlParameter("@COUNTRY",SqlDbType.NVarChar,30)};
            sqlParam[0].Value = outContry;
            database.LoadData(CommandType.Text, sqlString, ref dt, sqlParam);
            int countryID = 0;
            int provinceID = 0;
            if (!object.Equals(dt, null) && dt.Rows.Count > 0)
            {
                // A NULL COUNTRY_ID is treated as 0.
                countryID = object.Equals(dt.Rows[0][0], DBNull.Value) ? 0 : Convert.ToInt32(dt.Rows[0][0]);
                // Province and city are looked up only when the country id is 1; for any other id
                // outAreaId stays empty.
                if (countryID == 1)
                {
                    //取得省份ID
                    sqlString = "select PROVINCE_ID FROM DICT_PROVINCES WHERE PROVINCE=@PROVINCE";
                    // The province name comes from CUS_ADDR_STATE.
                    SqlParameter[] sqlParam2 = {new SqlParameter("@PROVINCE",SqlDbType.NVarChar,40)};
                    sqlParam2[0].Value = outState;
                    database.LoadData(CommandType.Text, sqlString, ref dt, sqlParam2);
                    if (!object.Equals(dt, null) && dt.Rows.Count > 0)
                    {
                        provinceID = object.Equals(dt.Rows[0][0], DBNull.Value) ? 0 : Convert.ToInt32(dt.Rows[0][0]);
                        // The city match needs the country id, the province id and the city name
                        // together; a NULL province id is matched as 0.
                        sqlString = "select AREA_Code from DICT_CITIES where COUNTRY_ID=@COUNTRY_ID and PROVINCE_ID=@PROVINCE_ID and CITY=@CITY";
                        SqlParameter[] sqlParam3 ={new SqlParameter("@COUNTRY_ID",SqlDbType.Int),
											new SqlParameter("@PROVINCE_ID",SqlDbType.Int),
											new SqlParameter("@CITY",SqlDbType.NVarChar,30)};
                        sqlParam3[0].Value = countryID;
                        sqlParam3[1].Value = provinceID;
                        sqlParam3[2].Value = outCity;
                        // The first matching city row supplies AREA_Code; NULL gives an empty
                        // string.
                        database.LoadData(CommandType.Text, sqlString, ref dt, sqlParam3);
                        if (!object.Equals(dt, null))
                        {
                            if (dt.Rows.Count > 0)
                                outAreaId = object.Equals(dt.Rows[0][0], DBNull.Value) ? "" : Convert.ToString(dt.Rows[0][0]);
                        }
                    }
                }
            }
            // Returns only the street line; country, city, zip and state are set through the out
            // parameters even when the area lookup fails.
            return sReturn;
        }


        /// <summary>
        /// 取得客户电话信息
        /// </summary>
        /// <param name="CustKey">客户编号</param>
        /// <param name="outAreaCD">返回客户区号</param>
        /// <param name="outExt">返回客户分机号</param>
        /// <param name="outSmsService">是否支持短信</param>
        /// <returns>客户电话</returns>
        public string GetCustPhone(string CustKey, out string outAreaCD, out string outExt, out bool outSmsService)
        {
            // All out values are reset before reading, so every path leaves them assigned,
            // including an unknown key.
            string sqlString = "select CUS_PHONE_AREA_CD,CUS_PHONE_NO,CUS_PHONE_EXT,CUS_PHONE_SMSSERVICE from cust WHERE CUST_KEY=@CUST_KEY";
            SqlParameter[] sqlParam = {new SqlParameter("@CUST_KEY",SqlDbType.NVarChar,18)};
            sqlParam[0].Value = CustKey;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sqlString, ref dt, sqlParam);
            outAreaCD = "";
            outExt = "";
            outSmsService = false;
            string outPhoneNoString = "";
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    outAreaCD = dt.Rows[0]["CUS_PHONE_AREA_CD"].ToString();
                    outExt = dt.Rows[0]["CUS_PHONE_EXT"].ToString();
                    // A NULL SMS flag counts as false; otherwise the bit converts to a bool.
                    if (object.Equals(dt.Rows[0]["CUS_PHONE_SMSSERVICE"], DBNull.Value))
                    {
                        outSmsService = false;
                    }
                    else
                    {
                        outSmsService = Convert.ToBoolean(dt.Rows[0]["CUS_PHONE_SMSSERVICE"]);
                    }
                    outPhoneNoString = dt.Rows[0]["CUS_PHONE_NO"].ToString();
                }
            }
            // Empty when the customer is unknown.
            return outPhoneNoString;
        }

        /// <summary>
        /// 得到客户类型
        /// </summary>
        /// <param name="CustKey"></param>
        /// <returns></returns>
        public int GetCustType(string CustKey)
        {
            // Reads the numeric customer type for the escaped key.
            string sqlString = "select CUS_TYP_CD FROM CUST WHERE CUST_KEY='" + EscapeSql(CustKey) + "'";
            object retValue = database.ExecuteScalar(sqlString);
            // A customer whose CUS_TYP_CD is NULL is reported as type 1.
            if (object.Equals(retValue, DBNull.Value)) return 1;
            // With no matching customer ExecuteScalar gives null and Convert.ToInt32 returns 0, so
            // 0 marks an unknown key.
            return Convert.ToInt32(retValue);
        }

        /// <summary>
        /// 更新客户的最后活动日期
        /// </summary>
        /// <param name="CustKey">客户编号</param>
        /// <param name="ActiveDate">活动日期</param>
        public bool UpdateCustActiveDate(string CustKey, DateTime ActiveDate)
        {
            // Sets only CUS_LST_ACTIVITY_DT; returns false when no row has that key.
            string sqlString = "Update CUST SET CUS_LST_ACTIVITY_DT=@ACTIVEDATE WHERE CUST_KEY=@CUSTKEY";
            SqlParameter[] sqlParam = {   new SqlParameter("@ACTIVEDATE",SqlDbType.DateTime),
									  new SqlParameter("@CUSTKEY",SqlDbType.NVarChar,18)
									  };
            sqlParam[0].Value = ActiveDate;
            sqlParam[1].Value = CustKey;
            int result = database.ExecuteNonqueryWithParam(CommandType.Text, sqlString, sqlParam);
            return result > 0;
        }

        /// <summary>
        /// 返回客户数据负责人工号
        /// </summary>
        /// <param name="CustKey">客户编号</param>
        /// <returns>员工工号</returns>
        public static string GetCustomerEmployeeNo(string CustKey)
        {
            // Static, so it can be called without an instance; it uses the shared static helper.
            string sqlString = "select CUS_EMP_ID FROM CUST WHERE CUST_KEY='" + EscapeSql(CustKey) + "'";
            object obj = database.ExecuteScalar(sqlString);
            // A NULL CUS_EMP_ID comes back as an empty string because DBNull renders as empty
            // text; the key must exist, since a missing row makes the scalar null.
            return obj.ToString();
        }
    }
}
