/*
 * Maintains a customer's addresses, which are kept in two places: the main address in CUST's
 * CUS_ADDR_ columns and any further ones as CUST_ADDR rows. Reads alias the CUST columns to
 * CUST_ADDR names and give the main address CA_KEY 0. Update and GetAddressByKey take key 0 to
 * mean that CUST row, so 0 is the marker these methods share. Add only inserts into CUST_ADDR and
 * DeleteByKeyList only deletes from it, so the main address can be read and changed here but not
 * added or removed. Free text is bound as parameters, while keys placed in SQL text are
 * quote-doubled or parsed to integers.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Lorrolio.CRMS.Common;
namespace Lorrolio.CRMS.DAL.CustomerResource.Customer
{
    public class AddressProperty
    {
        public static SqlHelper database = SqlHelper.GetInstance();
        /// <summary>
        /// 列出地址列表
        /// </summary>
        /// <param name="custId"></param>
        /// <returns></returns>
        public DataTable GetAddrList(string custId)
        {
            // Doubling single quotes keeps the id inside the quoted literals of both queries
            // below, so A'1 becomes A''1; a null id becomes an empty literal.
            string safeCustId = (custId ?? string.Empty).Replace("'", "''");
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT CA_KEY,CA_CUST_KEY,CA_ADDR_TYP");
            strSql.Append("=(SELECT CDE_CODE_DESCR FROM CODE_DESCR ");
            strSql.Append(" WHERE CDE_INT_TYP_CD='CUS_ADDR_TYP_CD' ");
            strSql.Append(" AND CDE_CODE = CA_ADDR_TYP),CA_ADDR_LINE1 ");
            strSql.Append("= (CA_ADDR_CITY+CA_ADDR_LINE1),CA_ADDR_CITY,CA_ADDR_STATE,");
            strSql.Append("CA_ADDR_ZIP_CD,CA_ADDR_COUNTRY,CA_LST_MAINT_DT ");
            strSql.AppendFormat(" FROM CUST_ADDR WHERE CA_CUST_KEY = '{0}'", safeCustId);
            DataTable dt = new DataTable();
            try
            {
                
                database.LoadData(strSql.ToString(), ref dt);
            }
            catch (Exception ex)
            {
                // If HandleException returns false, the error is dropped and dt stays empty, so
                // the result holds only the main address.
                if(ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }
            // The aliases give this row the same column names as the CUST_ADDR query so that Merge
            // lines them up. CA_KEY=0 tags it as the main address for Update and GetAddressByKey.
            string sql = @"select CA_KEY=0,CUST_KEY AS CA_CUST_KEY,
                            CA_ADDR_TYP=(SELECT CDE_CODE_DESCR FROM CODE_DESCR  WHERE CDE_INT_TYP_CD='CUS_ADDR_TYP_CD'  AND CDE_CODE = CUS_ADDR_TYP_CD),
                            CA_ADDR_LINE1 = (CUS_ADDR_CITY+CUS_ADDR_LINE1),
                            CUS_ADDR_CITY AS CA_ADDR_CITY,CUS_ADDR_STATE AS CA_ADDR_STATE,
                            CUS_ADDR_ZIP_CD AS CA_ADDR_ZIP_CD,CUS_ADDR_COUNTRY AS CA_ADDR_COUNTRY,CUS_LST_MAINT_DT AS CA_LST_MAINT_DT
                            FROM CUST WHERE CUST_KEY='" + safeCustId+"'";
            DataTable mainAddress=null;
            database.LoadData(sql, ref mainAddress);
            // Merge adds dt's rows to the table holding the main address, and that table is
            // returned. Errors from this second load are not caught here.
            mainAddress.Merge(dt);
            return mainAddress;
            
        }

        /// <summary>
        /// 增加联系地址
        /// </summary>
        public bool Add(string custId,string addrType,string contry,string priv,string city,string addr,string postId,string userid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Insert into CUST_ADDR(CA_CUST_KEY,CA_ADDR_TYP,");
            strSql.Append("CA_ADDR_LINE1,CA_ADDR_CITY,CA_ADDR_STATE,");
            strSql.Append("CA_ADDR_ZIP_CD,CA_ADDR_COUNTRY,CA_CREATE_DT,CA_CREATE_BY)");
            // The creation date is written into the SQL text in the invariant yyyy-MM-dd HH:mm:ss form.
            strSql.Append( "values(@CA_CUST_KEY,@CA_ADDR_TYP,@CA_ADDR_LINE1,@CA_ADDR_CITY,@CA_ADDR_STATE,@CA_ADDR_ZIP_CD,@CA_ADDR_COUNTRY,'"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+"',@CA_CREATE_BY)");
           
            int n = 0;
            SqlParameter[] pars ={
                                  new SqlParameter("@CA_CUST_KEY",SqlDbType.NVarChar,18),
                                  new SqlParameter("CA_ADDR_TYP",SqlDbType.Int),
                                  new SqlParameter("CA_ADDR_LINE1",SqlDbType.NVarChar),
                                  new SqlParameter("CA_ADDR_CITY",SqlDbType.NVarChar),
                                  new SqlParameter("CA_ADDR_STATE",SqlDbType.NVarChar),

                                  new SqlParameter("CA_ADDR_ZIP_CD",SqlDbType.NVarChar),
                                  new SqlParameter("CA_ADDR_COUNTRY",SqlDbType.NVarChar),

                                  new SqlParameter("CA_CREATE_BY",SqlDbType.NVarChar)
                              };
            pars[0].Value = custId;
            pars[1].Value = addrType;
            pars[2].Value = addr;
            pars[3].Value = city;
            pars[4].Value = priv;
            pars[5].Value = postId;
            pars[6].Value = contry;
            pars[7].Value = userid;
            try
            {
                n = database.ExecuteNonqueryWithParam(CommandType.Text,strSql.ToString(), pars);

            }
            catch (Exception ex)
            {
                // An error that is handled but not rethrown leaves n at 0, so the caller sees
                // false, the same as an insert that wrote no row.
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }
            
            return n > 0;
            
        }
        /// <summary>
        /// 修改联系地址
        /// </summary>        
        public bool Update(string key,string addrType,string contry,string priv,string city,string addr,string postId,string userid,string CustKey)
        {
            StringBuilder strSql = new StringBuilder();
            // GetAddrList gives the main address the key "0", so that value updates the CUST row
            // chosen by CustKey. Any other key updates the CUST_ADDR row whose CA_KEY it names.
            if (key != "0")
            {
                strSql.Append("Update CUST_ADDR set CA_ADDR_TYP = @CA_ADDR_TYP,CA_ADDR_LINE1 =@CA_ADDR_LINE1,");
                strSql.Append("CA_ADDR_CITY=@CA_ADDR_CITY,CA_ADDR_STATE= @CA_ADDR_STATE,CA_ADDR_ZIP_CD=@CA_ADDR_ZIP_CD,");
                strSql.Append("CA_ADDR_COUNTRY=@CA_ADDR_COUNTRY,CA_LST_MAINT_DT=@CA_LST_MAINT_DT,CA_LST_MAINT_BY=@CA_LST_MAINT_BY");
                strSql.Append(" where CA_KEY = @CA_KEY");
                SqlParameter[] pars = {
                                  new SqlParameter("@CA_ADDR_TYP",SqlDbType.SmallInt),
                                  new SqlParameter("@CA_ADDR_LINE1",SqlDbType.NVarChar,60),
                                  new SqlParameter("@CA_ADDR_CITY",SqlDbType.NVarChar,20),
                                  new SqlParameter("@CA_ADDR_STATE",SqlDbType.NVarChar,20),
                                  new SqlParameter("@CA_ADDR_ZIP_CD",SqlDbType.NVarChar,20),
                                  new SqlParameter("@CA_ADDR_COUNTRY",SqlDbType.NVarChar,20),
                                  new SqlParameter("@CA_LST_MAINT_DT",SqlDbType.DateTime),
                                  new SqlParameter("@CA_LST_MAINT_BY",SqlDbType.NVarChar,18),

                                  new SqlParameter("@CA_KEY",SqlDbType.Int)
                              };
                pars[0].Value = (addrType);
                pars[1].Value = (addr);
                pars[2].Value = (city);
                pars[3].Value = (priv);
                pars[4].Value = (postId);
                pars[5].Value = (contry);
                // The maintenance date is bound as a DateTime parameter here, unlike the text
                // literal Add uses. The string key goes into an Int parameter.
                pars[6].Value = DateTime.Now;
                pars[7].Value = (userid);
                pars[8].Value = (key);
                int ret = 0;
                try
                {
                    ret = database.ExecuteNonqueryWithParam(CommandType.Text, strSql.ToString(), pars);
                }
                catch (Exception ex)
                {
                    if (ExceptionManager.HandleException(ex, "CRMS"))
                    {
                        throw ex;
                    }
                }
                // Returns true only when a row was updated; a swallowed error leaves ret at 0 and
                // gives false.
                return ret > 0;
            }
            else //修改的是主地址
            {
                // This main-address branch writes no maintenance date or user, and CustKey rather
                // than key selects the row.
                strSql.Append("update cust set CUS_ADDR_TYP_CD=@CUS_ADDR_TYP_CD,");
                strSql.Append("CUS_ADDR_LINE1=@CUS_ADDR_LINE1,");
                strSql.Append("CUS_ADDR_COUNTRY=@CUS_ADDR_COUNTRY,");
                strSql.Append("CUS_ADDR_STATE=@CUS_ADDR_STATE,");
                strSql.Append("CUS_ADDR_CITY=@CUS_ADDR_CITY,");
                strSql.Append("CUS_ADDR_ZIP_CD=@CUS_ADDR_ZIP_CD ");
                strSql.Append("where CUST_KEY=@CUST_KEY");
                SqlParameter[] pars = {
                                  new SqlParameter("@CUS_ADDR_TYP_CD",SqlDbType.SmallInt),
                                  new SqlParameter("@CUS_ADDR_LINE1",SqlDbType.NVarChar,60),
                                  new SqlParameter("@CUS_ADDR_COUNTRY",SqlDbType.NVarChar,20),
                                  new SqlParameter("@CUS_ADDR_STATE",SqlDbType.NVarChar,20),
                                  new SqlParameter("@CUS_ADDR_CITY",SqlDbType.NVarChar,20),
                                  new SqlParameter("@CUS_ADDR_ZIP_CD",SqlDbType.NVarChar,20),
                                  new SqlParameter("@CUST_KEY",SqlDbType.NVarChar,18)
                              };
                pars[0].Value = (addrType);
                pars[1].Value = (addr);
                pars[2].Value = (contry);
                pars[3].Value = (priv);
                pars[4].Value = (city);
                pars[5].Value = (postId);
                pars[6].Value = CustKey;
                // Errors here are not passed to HandleException and so reach the caller. The
                // result is true whether or not any CUST row matched.
                database.ExecuteNonqueryWithParam(CommandType.Text, strSql.ToString(), pars);
                return true;
                
            }

        }
        //得到某个地址明细
        public DataTable GetAddressByKey(int key, string CustKey)
        {
            DataTable dt = new DataTable();
            string sql = "";
            // Key 0 reads the main address from CUST under CUST_ADDR column names. Unlike
            // GetAddrList, CA_ADDR_TYP here is the raw code and CA_ADDR_LINE1 the bare line, and
            // CA_LST_MAINT_DT is NULL.
            if (key == 0) //说明选择的是公司的主地址
                sql = "select CA_KEY=0,cust_key as CA_CUST_KEY," +
                    "CUS_ADDR_TYP_CD AS CA_ADDR_TYP,CUS_ADDR_LINE1 AS CA_ADDR_LINE1," +
                    "CUS_ADDR_COUNTRY AS CA_ADDR_COUNTRY,CUS_ADDR_STATE AS CA_ADDR_STATE,CUS_ADDR_CITY AS CA_ADDR_CITY,CUS_ADDR_ZIP_CD AS CA_ADDR_ZIP_CD," +
                    "CA_LST_MAINT_DT=NULL FROM CUST WHERE CUST_KEY='" + (CustKey ?? string.Empty).Replace("'", "''") + "'";
            else
                sql = "Select * from CUST_ADDR where CA_KEY = " + key + "";
            // In the other branch key is an int, so only its digits reach the SQL text. Select *
            // there returns every CUST_ADDR column, not just the ones the key-0 branch supplies.
            try
            {
                database.LoadData(sql.ToString(), ref dt);
            }
            catch (Exception ex)
            {
                if(ExceptionManager.HandleException(ex,"CRMS"))
                {
                    throw ex;
                }
            }
            return dt;
        }

        public bool DeleteByKeyList(string keyList)
        {
            // A null or empty list returns false without touching the database.
            if (string.IsNullOrEmpty(keyList))
            {
                return false;
            }
            else 
            {
                string strCondition = string.Empty;
                string[] idArry = keyList.Split(new char[] { ','});
                foreach(string item in idArry)
                {
                    int caKey;
                    // Entries that are not whole numbers are skipped, so "3,x,7" builds " CA_KEY =
                    // 3 or  CA_KEY = 7 or ". A list with no valid entry returns false below.
                    if (!int.TryParse(item, out caKey))
                    {
                        continue;
                    }
                    strCondition += " CA_KEY = " + caKey + " or ";
                }
                if (string.IsNullOrEmpty(strCondition))
                {
                    return false;
                }
                // Cutting at the last "or" drops the trailing connector and leaves " CA_KEY = 3 or
                // CA_KEY = 7 ". Only the appended separators contain "or", so the cut always falls
                // on the final one, and duplicate keys just repeat a condition.
                strCondition = strCondition.Substring(0, strCondition.LastIndexOf("or"));
                // Returns true when at least one CUST_ADDR row was deleted; keys that match no row
                // are ignored.
                return database.ExecuteNonquery(" delete CUST_ADDR where " + strCondition) > 0;

            }
        }

    }
}
