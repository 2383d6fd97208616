/*
 * Reads and writes the CUST_CCM_REL table, which links customers to contacts, through the shared
 * SqlHelper instance. Lookups by key build SQL text directly: numbers go in as they are, and
 * string keys are quoted after EscapeSqlValue. Add sends its values as SqlParameters. Both list
 * queries return null rather than an empty set when nothing matches, so callers must check for
 * null.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerData;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类:CustCcmRel
    /// </summary>
    public class CustCcmRelDA
    {
        /// <summary>
        /// Shared by every instance of the class, so all methods go through this one helper.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s. Null stays null, and string.Format then writes nothing, giving ''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return database.GetMaxID("CCR_KEY", "CUST_CCM_REL");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int custKey, int ccmKey)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from CUST_CCM_REL ");
            // Both keys are ints, so they are formatted straight into the text without quotes.
            strSql.Append(string.Format("where CUST_KEY = {0} and CCM_KEY = {1}", custKey, ccmKey));
            return database.Exists(strSql.ToString());
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public CustCcmRelData GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [CUST_KEY],[CCM_KEY],[CCM_DEPT],[CCM_DUTY],[CCM_UPPER],[CCM_CHIEFLY] ");
            strSql.Append(" FROM CUST_CCM_REL ");
            // strWhere must be a complete SQL condition without the where keyword and is appended
            // as given. A null strWhere throws here, while a blank one loads every row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            CustCcmRelData mcd = new CustCcmRelData();
            database.LoadData(strSql.ToString(), mcd, "CUST_CCM_REL");
            // An empty result gives null, not an empty dataset.
            if (mcd.Tables["CUST_CCM_REL"].Rows.Count > 0)
            {
                return mcd;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(CustCcmRelData model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CUST_CCM_REL(");
            strSql.Append("CUST_KEY,CCM_KEY,CCM_DEPT,CCM_DUTY,CCM_UPPER,CCM_CHIEFLY)");
            strSql.Append(" values (");
            strSql.Append("@CUST_KEY,@CCM_KEY,@CCM_DEPT,@CCM_DUTY,@CCM_UPPER,@CCM_CHIEFLY)");
            SqlParameter[] parameters = {
					new SqlParameter("@CUST_KEY", SqlDbType.SmallInt,2),
					new SqlParameter("@CCM_KEY", SqlDbType.SmallInt,2),
					new SqlParameter("@CCM_DEPT", SqlDbType.NVarChar),
					new SqlParameter("@CCM_DUTY", SqlDbType.NVarChar),
					new SqlParameter("@CCM_UPPER", SqlDbType.NVarChar),
					new SqlParameter("@CCM_CHIEFLY", SqlDbType.Bit,1)};

            model.Index = 0;

            parameters[0].Value = model.CustKey;
            parameters[1].Value = model.CcmKey;
            parameters[2].Value = model.CcmDept;
            parameters[3].Value = model.CcmDuty;
            parameters[4].Value = model.CcmUpper;
            parameters[5].Value = model.CcmChiefly;
            // Any exception from the insert is caught and turned into false, so true only means
            // the statement ran without throwing.
            try
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql.ToString(), parameters);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获得客户联系人主表下的客户信息
        /// </summary>
        public DataSet GetRelCustList(string ccmKey)
        {
            StringBuilder strSql = new StringBuilder();
            // CCM_CHIEFLY becomes a text column named WHENCCM_CHIEFLY: 1 gives 是, and anything
            // else, including NULL, gives 否.
            strSql.Append("SELECT CUST.CUST_KEY,CUS_NM_LINE,CUS_ADDR_LINE1,CUS_TYP_CD,CUS_PHONE_NO,CCM_DEPT,CCM_DUTY,CCM_UPPER,(CASE WHEN CCM_CHIEFLY = 1 THEN '是' else '否' END) WHENCCM_CHIEFLY ");
            // The contact key filter sits in the join condition, so only customers with a link row
            // for that key are returned.
            strSql.AppendFormat(" FROM CUST INNER JOIN CUST_CCM_REL ON CUST.CUST_KEY = CUST_CCM_REL.CUST_KEY AND CUST_CCM_REL.CCM_KEY = '{0}' ", EscapeSqlValue(ccmKey));

            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "CUST");
            if (ds.Tables["CUST"].Rows.Count > 0)
            {
                return ds;
            }
            else
            {
                return null;
            }
        }
    }
}
