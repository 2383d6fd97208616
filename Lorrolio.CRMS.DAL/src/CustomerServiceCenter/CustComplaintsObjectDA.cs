/*
 * Reads and writes rows of CUST_COMPLAINTS_OBJECT, which link a complaint number (CMO_CMP_NO) to
 * an object given by a numeric type and an id. Each method builds a SQL string with its values
 * quoted inline after passing through EscapeSql, then hands the string to the shared SqlHelper.
 * Add takes its key from GetMaxId and writes that key back onto the model before inserting. Update
 * and DeleteByKey match rows on that key, while Exists, DeleteByCmpNo, GetByCmpNO and
 * GetCompObjectName match on the complaint number. GetCompObjectName makes two round trips: it
 * loads the link row, then asks the database function GetCompObjectName for a display name.
 */
namespace Lorrolio.CRMS.DAL.CustomerServiceCenter
{
    using Lorrolio.CRMS.Common;
    using Lorrolio.CRMS.Entities.CustomerServiceCenter;
    using System;
    using System.Text;

    public class CustComplaintsObjectDA
    {
        /// <summary>
        /// One SqlHelper from GetInstance is shared by every instance of this class and by every
        /// method below.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal, e.g. O'Brien
        /// becomes O''Brien. The value goes through Convert.ToString first, so keys that are not
        /// strings are accepted.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        public int GetMaxId()
        {
            // CMO_KEY is cast to INT so keys are compared as numbers, not as text, where '9' would
            // rank above '10'.
            return database.GetMaxID(" CAST(CMO_KEY AS INT) ", "CUST_COMPLAINTS_OBJECT");
        }

        public bool Exists(string CMO_CMP_NO)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select count(1) from CUST_COMPLAINTS_OBJECT where CMO_CMP_NO='" + EscapeSql(CMO_CMP_NO) + "'");

            return database.Exists(sql.ToString());
        }

        public string Add(CustComplaintsObjectData model)
        {
            // Any key the caller set is overwritten. The method returns the complaint number, so a
            // caller that needs the new key must read it from model.CmoKey afterwards.
            model.CmoKey = GetMaxId().ToString();

            StringBuilder sql = new StringBuilder();
            sql.Append("insert into CUST_COMPLAINTS_OBJECT(");
            sql.Append("CMO_KEY,CMO_CMP_NO,CMO_OBJECT_TYPE,CMO_OBJECT_ID");
            sql.Append(")");
            sql.Append(" values (");
            sql.Append("'" + EscapeSql(model.CmoKey) + "',");
            sql.Append("'" + EscapeSql(model.CmoCmpNo) + "',");
            // CMO_OBJECT_TYPE is written as a bare numeric literal, without quotes and without
            // going through EscapeSql.
            sql.Append("" + model.CmoObjectType + ",");
            sql.Append("'" + EscapeSql(model.CmoObjectId) + "'");
            sql.Append(")");

            database.ExecuteNonquery(sql.ToString());
            return model.CmoCmpNo;
        }

        public void Update(CustComplaintsObjectData model)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("update CUST_COMPLAINTS_OBJECT set ");
            sql.Append("CMO_CMP_NO='" + EscapeSql(model.CmoCmpNo) + "',");
            sql.Append("CMO_OBJECT_TYPE=" + model.CmoObjectType + ",");
            sql.Append("CMO_OBJECT_ID='" + EscapeSql(model.CmoObjectId) + "'");
            sql.Append(" where CMO_KEY='" + EscapeSql(model.CmoKey) + "'");

            database.ExecuteNonquery(sql.ToString());
        }

        public void DeleteByKey(string cmoKey)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("delete CUST_COMPLAINTS_OBJECT ");
            sql.Append(" where CMO_KEY='" + EscapeSql(cmoKey) + "'");

            database.ExecuteNonquery(sql.ToString());
        }

        public void DeleteByCmpNo(string cmpNO)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("delete CUST_COMPLAINTS_OBJECT ");
            // Removes every link row for the complaint number, not just one.
            sql.Append(" where CMO_CMP_NO='" + EscapeSql(cmpNO) + "'");

            database.ExecuteNonquery(sql.ToString());
        }

        public CustComplaintsObjectData GetModel(string cmoKey)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select  ");
            sql.Append(" [CMO_KEY],[CMO_CMP_NO],[CMO_OBJECT_TYPE],[CMO_OBJECT_ID] ");
            sql.Append(" from CUST_COMPLAINTS_OBJECT ");
            sql.Append(" where CMO_KEY='" + EscapeSql(cmoKey) + "'");
            CustComplaintsObjectData model = new CustComplaintsObjectData();
            database.LoadData(sql.ToString(), model, "CUST_COMPLAINTS_OBJECT");
            return model;
        }

        public CustComplaintsObjectData GetByCmpNO(string cmpNO)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select  ");
            sql.Append(" [CMO_KEY],[CMO_CMP_NO],[CMO_OBJECT_TYPE],[CMO_OBJECT_ID] ");
            sql.Append(" from CUST_COMPLAINTS_OBJECT ");
            sql.Append(" where CMO_CMP_NO='" + EscapeSql(cmpNO) + "'");
            CustComplaintsObjectData model = new CustComplaintsObjectData();
            database.LoadData(sql.ToString(), model, "CUST_COMPLAINTS_OBJECT");
            return model;
        }


        public string GetCompObjectName(string cmpNo)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" [CMO_KEY],[CMO_CMP_NO],[CMO_OBJECT_TYPE],[CMO_OBJECT_ID] ");
            strSql.Append(" from CUST_COMPLAINTS_OBJECT ");
            strSql.Append(" where CMO_CMP_NO='" + EscapeSql(cmpNo) + "'");
            CustComplaintsObjectData _dc = new CustComplaintsObjectData();
            database.LoadData(strSql.ToString(), _dc, "CUST_COMPLAINTS_OBJECT");

            // Setting Length to 0 empties the builder so it can be reused for the second query.
            strSql.Length = 0;
            // Index is set to 0 before CmoObjectType and CmoObjectId are read, so both values come
            // from position 0 of what LoadData filled.
            _dc.Index = 0;
            strSql.AppendFormat(" SELECT DBO.GetCompObjectName({0},'{1}') as objectName", _dc.CmoObjectType, EscapeSql(_dc.CmoObjectId));

            // Convert.ToString turns a null or DBNull scalar into an empty string, so this method
            // never returns null.
            return Convert.ToString(database.ExecuteScalar(strSql.ToString()));
        }
    }
}
