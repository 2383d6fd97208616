/*
 * Keeps a customer's extra email addresses in CUST_EMAILS. Each row is keyed by CE_KEY and tied to
 * its customer by CE_CUST_KEY. The class can also promote one of these addresses to the customer's
 * main address in CUST.CUS_EMAIL. All statements are parameterized and run through the shared
 * static helper, with null values sent as DBNull. GetModel and ToModel turn rows into CUST_Emails
 * objects using the same column mapping, and writes return true when the helper reports at least
 * one affected row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_EMAILS (客户其他Email)
    /// </summary>
    public class CustEmailsDAL
    {
        /// <summary>
        /// One helper serves the whole class and all its instances. It is created when the class is
        /// first used.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 除编号为 key 的记录外，客户 ownerKey 是否已有 Email email
        /// </summary>
        public bool CheckEmailExists(int key, string ownerKey, string email)
        {
            // Excluding CE_KEY lets an update check its own record without counting it as a
            // duplicate of itself.
            string sql = "SELECT COUNT(1) FROM CUST_EMAILS WHERE CE_KEY <> @CE_KEY AND CE_EmailAddress = @CE_EmailAddress AND CE_CUST_KEY = @CE_CUST_KEY";
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CE_KEY", key),
                SqlHelperExtensions.Param("@CE_EmailAddress", email), SqlHelperExtensions.Param("@CE_CUST_KEY", ownerKey));
            // A null table or an empty result reads as false. A count of 1 or more means another
            // record of this customer already has the address.
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(CUST_Emails model)
        {
            // CE_KEY is left out of the insert, so the database supplies it, and nothing here
            // hands the new key back to the caller.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "INSERT INTO CUST_EMAILS (CE_CUST_KEY, CE_EmailAddress, CE_CREATE_BY, CE_CREATE_DT, CE_LST_MAINT_BY, CE_LST_MAINT_DT) VALUES (@CE_CUST_KEY, @CE_EmailAddress, @CE_CREATE_BY, @CE_CREATE_DT, @CE_LST_MAINT_BY, @CE_LST_MAINT_DT)",
                SqlHelperExtensions.Param("@CE_CUST_KEY", model.CE_CUST_KEY),
                SqlHelperExtensions.Param("@CE_EmailAddress", model.CE_EmailAddress),
                SqlHelperExtensions.Param("@CE_CREATE_BY", model.CE_CREATE_BY),
                SqlHelperExtensions.Param("@CE_CREATE_DT", model.CE_CREATE_DT),
                SqlHelperExtensions.Param("@CE_LST_MAINT_BY", model.CE_LST_MAINT_BY),
                SqlHelperExtensions.Param("@CE_LST_MAINT_DT", model.CE_LST_MAINT_DT)) > 0;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(CUST_Emails model)
        {
            // Only the address and the maintenance fields are written. CE_CUST_KEY and the create
            // fields stay as stored, and a model whose CE_Key matches no row gives false.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE CUST_EMAILS SET CE_EmailAddress = @CE_EmailAddress, CE_LST_MAINT_BY = @CE_LST_MAINT_BY, CE_LST_MAINT_DT = @CE_LST_MAINT_DT WHERE CE_KEY = @CE_KEY",
                SqlHelperExtensions.Param("@CE_EmailAddress", model.CE_EmailAddress),
                SqlHelperExtensions.Param("@CE_LST_MAINT_BY", model.CE_LST_MAINT_BY),
                SqlHelperExtensions.Param("@CE_LST_MAINT_DT", model.CE_LST_MAINT_DT),
                SqlHelperExtensions.Param("@CE_KEY", model.CE_Key)) > 0;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public CUST_Emails GetModel(int key)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM CUST_EMAILS WHERE CE_KEY = @CE_KEY", ref dt, SqlHelperExtensions.Param("@CE_KEY", key));
            // Null is returned both when the load gives no table and when no row has the key.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            CUST_Emails model = new CUST_Emails();
            // The mapping is the same as in ToModel. CE_KEY must not be NULL for Convert.ToInt32,
            // text NULLs become "", and the two date columns are not copied into the model.
            model.CE_Key = Convert.ToInt32(dr["CE_KEY"]);
            model.CE_CUST_KEY = dr["CE_CUST_KEY"].ToString();
            model.CE_EmailAddress = dr["CE_EmailAddress"].ToString();
            model.CE_CREATE_BY = dr["CE_CREATE_BY"].ToString();
            model.CE_LST_MAINT_BY = dr["CE_LST_MAINT_BY"].ToString();
            return model;
        }
    
        private static CUST_Emails ToModel(DataRow dr)
        {
            CUST_Emails model = new CUST_Emails();
            model.CE_Key = Convert.ToInt32(dr["CE_KEY"]);
            model.CE_CUST_KEY = dr["CE_CUST_KEY"].ToString();
            model.CE_EmailAddress = dr["CE_EmailAddress"].ToString();
            model.CE_CREATE_BY = dr["CE_CREATE_BY"].ToString();
            model.CE_LST_MAINT_BY = dr["CE_LST_MAINT_BY"].ToString();
            return model;
        }

        /// <summary>
        /// CUST_KEY 的其他Email
        /// </summary>
        public List<CUST_Emails> GetListArray(string ownerKey)
        {
            DataTable dt = null;
            // Rows are listed in CE_KEY order. A null table gives an empty list, never null.
            database.LoadData(CommandType.Text, "SELECT * FROM CUST_EMAILS WHERE CE_CUST_KEY = @KEY ORDER BY CE_KEY", ref dt, SqlHelperExtensions.Param("@KEY", ownerKey));
            List<CUST_Emails> list = new List<CUST_Emails>();
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(ToModel(dr));
                }
            }
            return list;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int key)
        {
            // Returns false when no row has that key.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CUST_EMAILS WHERE CE_KEY = @KEY", SqlHelperExtensions.Param("@KEY", key)) > 0;
        }

        /// <summary>
        /// 把其他Email中的一个设为主Email (CUST.CUS_EMAIL)：原主Email换入该条记录 (原主Email为空时删去该条)
        /// </summary>
        public bool SetMainEmail(string ownerKey, int key, string email, string empNo)
        {
            DataTable dt = null;
            // The current main address is read first, because it decides whether the chosen record
            // is updated or deleted. An unknown customer returns false before anything is written.
            database.LoadData(CommandType.Text, "SELECT CUS_EMAIL FROM CUST WHERE CUST_KEY = @OWNER", ref dt, SqlHelperExtensions.Param("@OWNER", ownerKey));
            if (dt == null || dt.Rows.Count == 0)
            {
                return false;
            }
            // Trim makes a blank or space-only main address count as empty.
            string oldMail = dt.Rows[0][0].ToString().Trim();
            string swap = string.IsNullOrEmpty(oldMail)
                ? "DELETE FROM CUST_EMAILS WHERE CE_KEY = @KEY"
                : "UPDATE CUST_EMAILS SET CE_EmailAddress = @OLD, CE_LST_MAINT_BY = @EMP, CE_LST_MAINT_DT = @DT WHERE CE_KEY = @KEY";
            // The CUST update and the swap run as one command text, so the result reflects the row
            // count the helper reports for the whole batch. All six parameters are passed
            // whichever branch was chosen.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE CUST SET CUS_EMAIL = @MAIL WHERE CUST_KEY = @OWNER; " + swap,
                SqlHelperExtensions.Param("@MAIL", email), SqlHelperExtensions.Param("@OWNER", ownerKey),
                SqlHelperExtensions.Param("@OLD", oldMail), SqlHelperExtensions.Param("@EMP", empNo),
                SqlHelperExtensions.Param("@DT", DateTime.Now), SqlHelperExtensions.Param("@KEY", key)) > 0;
        }
}
}
