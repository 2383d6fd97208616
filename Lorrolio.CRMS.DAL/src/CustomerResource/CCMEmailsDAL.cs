/*
 * Reads and writes a contact's extra email addresses in CCM_EMAILS. Each row is keyed by CCE_KEY
 * and tied to its contact by CCE_CCM_KEY. Every method sends parameterized SQL through the one
 * shared helper, using SqlHelperExtensions.Param so that null values go out as DBNull. Lookups
 * turn rows into CCM_Emails objects through ToModel, and writes report success as an affected-row
 * count above zero. SetMainEmail also touches CUST_CONTACTMAN, swapping one extra address with the
 * contact's main address in a single command text.
 */
using System;
using Lorrolio.CRMS.Entities.CustomerResource;
using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CCM_EMAILS (联系人其他Email)
    /// </summary>
    public class CCMEmailsDAL
    {
        /// <summary>
        /// Static, so every instance and every method of the class runs its SQL through this one
        /// helper, obtained once when the class is first used.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 除编号为 key 的记录外，联系人 ownerKey 是否已有 Email email
        /// </summary>
        public bool CheckEmailExists(int key, string ownerKey, string email)
        {
            // Leaving out CCE_KEY lets an edit recheck the record it is changing without matching
            // itself. COUNT(1) gives one row with one cell, which is read below.
            string sql = "SELECT COUNT(1) FROM CCM_EMAILS WHERE CCE_KEY <> @CCE_KEY AND CCE_EmailAddress = @CCE_EmailAddress AND CCE_CCM_KEY = @CCE_CCM_KEY";
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CCE_KEY", key),
                SqlHelperExtensions.Param("@CCE_EmailAddress", email), SqlHelperExtensions.Param("@CCE_CCM_KEY", ownerKey));
            // A missing table and an empty result both count as "no duplicate". For example, a
            // count of 1 means another record of the same contact already holds the address.
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public CCM_Emails GetModel(int key)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM CCM_EMAILS WHERE CCE_KEY = @KEY", ref dt, SqlHelperExtensions.Param("@KEY", key));
            // Returns null both when the load yields no table and when no row has the key, never
            // an empty model.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            return ToModel(dt.Rows[0]);
        }

        /// <summary>
        /// CCE_KEY must not be NULL, or Convert.ToInt32 throws. Text columns use ToString, so a
        /// database NULL becomes "". The create and maintenance dates are not read, so the model
        /// keeps its own defaults for them.
        /// </summary>
        private static CCM_Emails ToModel(DataRow dr)
        {
            CCM_Emails model = new CCM_Emails();
            model.CCE_Key = Convert.ToInt32(dr["CCE_KEY"]);
            model.CCE_CCM_KEY = dr["CCE_CCM_KEY"].ToString();
            model.CCE_EmailAddress = dr["CCE_EmailAddress"].ToString();
            model.CCE_CREATE_BY = dr["CCE_CREATE_BY"].ToString();
            model.CCE_LST_MAINT_BY = dr["CCE_LST_MAINT_BY"].ToString();
            return model;
        }

        /// <summary>
        /// CCM_KEY 的其他Email
        /// </summary>
        public List<CCM_Emails> GetListArray(string ownerKey)
        {
            DataTable dt = null;
            // Ordered by CCE_KEY so the list comes back in key order. A null table gives an empty
            // list, not null.
            database.LoadData(CommandType.Text, "SELECT * FROM CCM_EMAILS WHERE CCE_CCM_KEY = @KEY ORDER BY CCE_KEY", ref dt, SqlHelperExtensions.Param("@KEY", ownerKey));
            List<CCM_Emails> list = new List<CCM_Emails>();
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
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CCM_EMAILS WHERE CCE_KEY = @KEY", SqlHelperExtensions.Param("@KEY", key)) > 0;
        }

        /// <summary>
        /// 把其他Email中的一个设为主Email (CUST_CONTACTMAN.CCM_EMAIL)：原主Email换入该条记录 (原主Email为空时删去该条)
        /// </summary>
        public bool SetMainEmail(string ownerKey, int key, string email, string empNo)
        {
            DataTable dt = null;
            // The contact's current main address is read first, because it decides which second
            // statement runs. An unknown contact returns false before anything is written.
            database.LoadData(CommandType.Text, "SELECT CCM_EMAIL FROM CUST_CONTACTMAN WHERE CCM_KEY = @OWNER", ref dt, SqlHelperExtensions.Param("@OWNER", ownerKey));
            if (dt == null || dt.Rows.Count == 0)
            {
                return false;
            }
            // Trimmed, so a main address made only of spaces counts as empty.
            string oldMail = dt.Rows[0][0].ToString().Trim();
            string swap = string.IsNullOrEmpty(oldMail)
                ? "DELETE FROM CCM_EMAILS WHERE CCE_KEY = @KEY"
                : "UPDATE CCM_EMAILS SET CCE_EmailAddress = @OLD, CCE_LST_MAINT_BY = @EMP, CCE_LST_MAINT_DT = @DT WHERE CCE_KEY = @KEY";
            // Both statements go in one command text. All six parameters are passed even when the
            // DELETE branch leaves @OLD, @EMP and @DT unused. The result is true when the helper
            // reports any affected row for the batch.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE CUST_CONTACTMAN SET CCM_EMAIL = @MAIL WHERE CCM_KEY = @OWNER; " + swap,
                SqlHelperExtensions.Param("@MAIL", email), SqlHelperExtensions.Param("@OWNER", ownerKey),
                SqlHelperExtensions.Param("@OLD", oldMail), SqlHelperExtensions.Param("@EMP", empNo),
                SqlHelperExtensions.Param("@DT", DateTime.Now), SqlHelperExtensions.Param("@KEY", key)) > 0;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(CCM_Emails model)
        {
            // CCE_KEY is not inserted, so the database supplies it, and this method does not
            // return the new key.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "INSERT INTO CCM_EMAILS (CCE_CCM_KEY, CCE_EmailAddress, CCE_CREATE_BY, CCE_CREATE_DT, CCE_LST_MAINT_BY, CCE_LST_MAINT_DT) VALUES (@CCE_CCM_KEY, @CCE_EmailAddress, @CCE_CREATE_BY, @CCE_CREATE_DT, @CCE_LST_MAINT_BY, @CCE_LST_MAINT_DT)",
                SqlHelperExtensions.Param("@CCE_CCM_KEY", model.CCE_CCM_KEY),
                SqlHelperExtensions.Param("@CCE_EmailAddress", model.CCE_EmailAddress),
                SqlHelperExtensions.Param("@CCE_CREATE_BY", model.CCE_CREATE_BY),
                SqlHelperExtensions.Param("@CCE_CREATE_DT", model.CCE_CREATE_DT),
                SqlHelperExtensions.Param("@CCE_LST_MAINT_BY", model.CCE_LST_MAINT_BY),
                SqlHelperExtensions.Param("@CCE_LST_MAINT_DT", model.CCE_LST_MAINT_DT)) > 0;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(CCM_Emails model)
        {
            // Only the address and the maintenance fields change. The owner and the create fields
            // stay as stored.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE CCM_EMAILS SET CCE_EmailAddress = @CCE_EmailAddress, CCE_LST_MAINT_BY = @CCE_LST_MAINT_BY, CCE_LST_MAINT_DT = @CCE_LST_MAINT_DT WHERE CCE_KEY = @CCE_KEY",
                SqlHelperExtensions.Param("@CCE_EmailAddress", model.CCE_EmailAddress),
                SqlHelperExtensions.Param("@CCE_LST_MAINT_BY", model.CCE_LST_MAINT_BY),
                SqlHelperExtensions.Param("@CCE_LST_MAINT_DT", model.CCE_LST_MAINT_DT),
                SqlHelperExtensions.Param("@CCE_KEY", model.CCE_Key)) > 0;
        }
}
}
