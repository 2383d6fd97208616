/*
 * Reads and maintains a customer's names: the main name stored on the CUST row, and any further
 * names in cust_other_names. The list and detail methods give the main name the same column shape
 * as the other names and mark it with CN_KEY 0, so callers can treat every name alike.
 * UpdateCustOtherName then needs blMaster to choose which table to write. Name-type descriptions
 * come from CODE_DESCR, under CN_CUS_NM_TYP_CD for customer type 1 and CN_CUS_NM_TYP_CD2 for type
 * 2, and GetCustType supplies the customer's type. The other methods return lookup lists or run
 * insert and delete statements with parameters built by the caller, all through the shared
 * SqlHelper.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Lorrolio.CRMS.Common;


namespace Lorrolio.CRMS.DAL.CustomerResource.Customer
{
    /// <summary>
    /// 客戶其他名稱
    /// </summary>
    public class CustOtherNameDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 獲取客戶其他名稱列表
        /// </summary>
        /// <param name="CustKey"></param>
        /// <returns></returns>
        public DataTable GetCustOtherNameList(string CustKey)
        {

            // The CASE chooses the description list by the customer's CUS_TYP_CD. Type 1 reads
            // CN_CUS_NM_TYP_CD and type 2 reads CN_CUS_NM_TYP_CD2; any other type yields NULL for
            // CUS_NM_TYP.
            string strsql = @"select CN_KEY,CN_CUST_KEY,
                            case b.CUS_TYP_CD 
	                            WHEN 1 THEN (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_CODE=A.CN_CUS_NM_TYP_CD AND CDE_INT_TYP_CD='CN_CUS_NM_TYP_CD' )
	                            WHEN 2 THEN (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_CODE=A.CN_CUS_NM_TYP_CD AND CDE_INT_TYP_CD='CN_CUS_NM_TYP_CD2')
                            END AS CUS_NM_TYP,CN_CUS_NAME_LINE,b.CUS_TYP_CD
                            from cust_other_names a inner join cust b on b.cust_key=a.CN_CUST_KEY";
            strsql = strsql + " WHERE a.CN_CUST_KEY=@CustKey";
            SqlParameter[] otherPms = new SqlParameter[] { new SqlParameter("@CustKey", SqlDbType.NVarChar) };
            // A null key is sent as an empty string, not as DBNull.
            otherPms[0].Value = CustKey ?? "";

            DataTable otherNames = new DataTable();
            database.LoadData(CommandType.Text, strsql, ref otherNames, otherPms);
            // The main name is read from cust and given the same column names as the other-name
            // query, with CN_KEY fixed at 0 to mark it. A NULL CUS_NM_TYP_CD is looked up as code
            // 0.
            strsql = @"select CN_KEY=0,cust_key as CN_CUST_KEY,
                        case CUS_TYP_CD 
                            WHEN 1 THEN (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_CODE=isnull(CUS_NM_TYP_CD,0) AND CDE_INT_TYP_CD='CN_CUS_NM_TYP_CD' )
                            WHEN 2 THEN (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_CODE=isnull(CUS_NM_TYP_CD,0) AND CDE_INT_TYP_CD='CN_CUS_NM_TYP_CD2')
                        END AS CUS_NM_TYP,CUS_NM_LINE AS CN_CUS_NAME_LINE,CUS_TYP_CD 
                        from cust";
            strsql = strsql + " WHERE CUST_KEY=@CustKey";
            SqlParameter[] custPms = new SqlParameter[] { new SqlParameter("@CustKey", SqlDbType.NVarChar) };
            custPms[0].Value = CustKey ?? "";
            DataTable dt = null;
            database.LoadData(CommandType.Text, strsql, ref dt, custPms);
            // Merge appends the other-name rows after the main-name row, matching columns by name.
            // A customer with two other names gives three rows, the first with CN_KEY 0. dt starts
            // as null, so it relies on LoadData to create the table.
            dt.Merge(otherNames);
            return dt;
        }

        public string GetCustType(string CustKey)
        {
            // The key is joined into the SQL text with its single quotes doubled, so a key A'1
            // becomes 'A''1' and stays one literal. A null key is treated as an empty string.
            string strsql = "SELECT CUS_TYP_CD FROM CUST WHERE CUST_KEY='" + (CustKey ?? "").Replace("'", "''") + "'";
           
            object Type = database.ExecuteScalar(strsql);
            // A missing customer and a NULL type both fall back to "1", which GetAllCustNameType
            // maps to the first name-type list.
            if (object.Equals(Type, null) || object.Equals(Type, DBNull.Value))
            {
                return "1";
            }

            return Convert.ToString(Type);
        }
        /// <summary>
        /// 獲取所有客戶名稱類型數據
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllCustNameType(string TypeCD)
        {
            string strsql;
            // Only "1" selects CN_CUS_NM_TYP_CD. Every other value, null included, gets the
            // CN_CUS_NM_TYP_CD2 list, whereas the list query's CASE gives NULL for types other
            // than 1 and 2.
            if (TypeCD == "1")
            {
                strsql = "select CDE_CODE,CDE_CODE_DESCR from CODE_DESCR WHERE CDE_INT_TYP_CD='CN_CUS_NM_TYP_CD' ORDER BY CDE_CODE_NUM";
            }
            else
            {
                strsql = "select CDE_CODE,CDE_CODE_DESCR from CODE_DESCR WHERE CDE_INT_TYP_CD='CN_CUS_NM_TYP_CD2' ORDER BY CDE_CODE_NUM";
            }
            DataTable dt = new DataTable();
            database.LoadData(strsql, ref dt);
            return dt;
        }

        /// <summary>
        /// 獲取所有客戶稱呼類型數據
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllCustGreeting()
        {
            // Returns the greeting codes for the CUS_GREETING and CN_CUS_GREETING columns, in
            // CDE_CODE_NUM order.
            string strsql = "select CDE_CODE,CDE_CODE_DESCR from CODE_DESCR WHERE CDE_INT_TYP_CD='CUS_GREETING' ORDER BY CDE_CODE_NUM";
            DataTable dt = new DataTable();
            database.LoadData(strsql, ref dt);
            return dt;
        }

        /// <summary>
        /// 獲取客戶職業數據
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllCustCareer()
        {
            // Returns the career codes for CUS_CAREER_ID and CN_CUS_CAREER_ID, in CDE_CODE_NUM
            // order.
            string strsql = "select CDE_CODE,CDE_CODE_DESCR from CODE_DESCR WHERE CDE_INT_TYP_CD='CUS_CAREER_ID' ORDER BY CDE_CODE_NUM";
            DataTable dt = new DataTable();
            database.LoadData(strsql, ref dt);
            return dt;
        }

        /// <summary>
        /// 刪除客戶其他名稱列表
        /// </summary>
        /// <param name="CN_KEYS"></param>
        /// <returns></returns>
        public int DeleteCustOtherName(System.Collections.ArrayList CN_KEYS)
        {
            // An empty list returns 0 with no database call, and three keys give
            // IN(@CN_KEY0,@CN_KEY1,@CN_KEY2). Only cust_other_names is touched, so the main name,
            // which lives in cust and is listed with CN_KEY 0, is not deleted here.
            if (CN_KEYS.Count > 0)
            {
                string strsql = "DELETE FROM cust_other_names WHERE CN_KEY IN({0})";
                string TEMP = "";
                SqlParameter[] pms = new SqlParameter[CN_KEYS.Count];
                for (int i = 0; i < CN_KEYS.Count; i++)
                {
                    TEMP = TEMP + "@CN_KEY" + i + ",";
                    pms[i] = new SqlParameter("@CN_KEY" + i, CN_KEYS[i].ToString());
                }
                if (TEMP.Length > 0)
                {
                    TEMP = TEMP.Substring(0, TEMP.Length - 1);
                }
                strsql = string.Format(strsql, TEMP);
                return database.ExecuteNonqueryWithParam(CommandType.Text, strsql, pms);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 獲取客戶其他名稱信息數據
        /// </summary>
        /// <param name="CNKEY"></param>
        /// <returns></returns>
        public DataTable GetCustOtherNameInfo(string CNKEY,string CustKey)
        {
            DataTable dt = new DataTable();
            string strsql;
            // "0" is the marker the list gives to the main name, so this branch reads cust and
            // renames its columns to match cust_other_names. CustKey is used only in this branch,
            // and CNKEY only in the other one.
            if (CNKEY == "0")
            {
                strsql = "select CN_KEY=0,CUST_KEY as CN_CUST_KEY,CUS_NM_TYP_CD as CN_CUS_NM_TYP_CD,CUS_NM_LINE as CN_CUS_NAME_LINE,CUS_GREETING as CN_CUS_GREETING,CUS_LAST_NM as CN_CUS_LAST_NM,CUS_FIRST_NM as CN_CUS_FIRST_NM,CUS_CAREER_ID as CN_CUS_CAREER_ID from cust WHERE CUST_KEY=@CustKey";
                SqlParameter[] cpms = new SqlParameter[] { new SqlParameter("@CustKey", SqlDbType.NVarChar, 18) };
                cpms[0].Value = CustKey;
                database.LoadData(CommandType.Text, strsql, ref dt, cpms);
            }
            else
            {
                strsql = "select CN_KEY,CN_CUST_KEY,CN_CUS_NM_TYP_CD,CN_CUS_NAME_LINE,CN_CUS_GREETING,CN_CUS_LAST_NM,CN_CUS_FIRST_NM,CN_CUS_CAREER_ID from cust_other_names";
                strsql += " WHERE CN_KEY=@CN_KEY";
                SqlParameter[] parameter = new SqlParameter[] { new SqlParameter("@CN_KEY", DbType.Int16) };
                parameter[0].Value = CNKEY;
                database.LoadData(CommandType.Text, strsql, ref dt, parameter);
            }
            return dt;
        }

        /// <summary>
        /// 新增客戶其他名稱
        /// </summary>
        /// <param name="pms"></param>
        /// <returns></returns>
        public int CreateCustOtherName(SqlParameter[] pms)
        {
            // The caller's array must include every parameter named here. The maintenance date and
            // user columns are not set on insert.
            string strsql = @"insert into cust_other_names 
                            (CN_CUST_KEY,CN_CUS_NM_TYP_CD,CN_CUS_NAME_LINE,CN_CUS_GREETING,CN_CUS_LAST_NM,CN_CUS_FIRST_NM,
                            CN_CUS_CAREER_ID,CN_CREATE_BY,CN_CREATE_DT)
                             values 
                            (@CN_CUST_KEY,@CN_CUS_NM_TYP_CD,@CN_CUS_NAME_LINE,@CN_CUS_GREETING,@CN_CUS_LAST_NM,@CN_CUS_FIRST_NM,
                            @CN_CUS_CAREER_ID,@CN_CREATE_BY,@CN_CREATE_DT)";

            return database.ExecuteNonqueryWithParam(CommandType.Text, strsql, pms);
        }

        /// <summary>
        /// 更新客戶其他名稱
        /// </summary>
        /// <param name="pms"></param>
        /// <param name="blMaster">blMaster決定修改的是主名稱還是其他名稱</param>
        /// <returns></returns>
        public int UpdateCustOtherName(SqlParameter[] pms, bool blMaster)
        {
            string strsql = "";
            // For the main name, the CN_-named parameters are written into CUST columns and
            // @CUST_KEY picks the row. No maintenance stamp is written in this case.
            if (blMaster)
            {
                strsql = @"update CUST SET 
                            CUS_NM_TYP_CD=@CN_CUS_NM_TYP_CD,
                            CUS_NM_LINE=@CN_CUS_NAME_LINE,
                            CUS_GREETING=@CN_CUS_GREETING,
                            CUS_LAST_NM=@CN_CUS_LAST_NM,
                            CUS_FIRST_NM=@CN_CUS_FIRST_NM,
                            CUS_CAREER_ID=@CN_CUS_CAREER_ID
                            WHERE CUST_KEY=@CUST_KEY";
            }
            else
            {
                // For another name, @CN_KEY picks the row and CN_LST_MAINT_DT/BY are set as well.
                // The parameters the caller must supply therefore differ from the master branch.
                strsql = @"update CUST_OTHER_NAMES SET 
                            CN_CUS_NM_TYP_CD=@CN_CUS_NM_TYP_CD,
                            CN_CUS_NAME_LINE=@CN_CUS_NAME_LINE,
                            CN_CUS_GREETING=@CN_CUS_GREETING,
                            CN_CUS_LAST_NM=@CN_CUS_LAST_NM,
                            CN_CUS_FIRST_NM=@CN_CUS_FIRST_NM,
                            CN_CUS_CAREER_ID=@CN_CUS_CAREER_ID,
                            CN_LST_MAINT_DT=@CN_LST_MAINT_DT,
                            CN_LST_MAINT_BY=@CN_LST_MAINT_BY
                            WHERE CN_KEY=@CN_KEY";
            }
            return database.ExecuteNonqueryWithParam(CommandType.Text, strsql, pms);
        }
    }
}
