/*
 * Reads and maintains the CODE_DESCR dictionary, where each row is one code in a type group
 * (CDE_INT_TYP_CD) with its description, sort number, caption and status. CDE_STAT_CD 1 marks a
 * code that the list queries skip and that the delete check reports as built in. Queries either
 * format quote-escaped values into SQL text constants or bind SqlParameters, supported by the
 * helpers SqlText and Scalar. Adding, deleting and sorting call stored procedures through
 * SqlHelper.ExecuteNonquery. DeleteMutiCodes runs several deletes on one connection in a single
 * transaction, so one failure rolls them all back.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Resources;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类:字典
    /// </summary>
    public class CodeDescriptionDA
    {
        /// <summary>
        /// Shared static helper; DeleteMutiCodes also takes its Conn to run a transaction.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();
        #region Constants
        /// <summary>
        /// 获取所有类型名称
        /// </summary>
        public static readonly string GET_ALL_TYPE_SQL = @"SELECT CDE_INT_TYP_CD,CDE_CODE,CDE_CODE_NUM,CDE_CODE_DESCR,CDE_STAT_CD,CDE_CAPTION,CDE_MAINT_DT,CDE_CLASS FROM CODE_DESCR WHERE  CDE_STAT_CD != 1";
        /// <summary>
        /// {0} is filled with the type id after SqlText has doubled its quotes, and rows come back
        /// in CDE_CODE_NUM order.
        /// </summary>
        public static readonly string SEARCH_CODE_BYTYPE_SQL = @"SELECT CDE_INT_TYP_CD,CDE_CODE,CDE_CODE_NUM,CDE_CODE_DESCR,CDE_STAT_CD,CDE_CAPTION,CDE_MAINT_DT,CDE_CLASS FROM CODE_DESCR WHERE CDE_INT_TYP_CD='{0}' ORDER BY CDE_CODE_NUM";
        //根据描述类型和代码修改代码文本
        public static readonly string MODIFY_CODE_BYCODEID_SQL = @"UPDATE CODE_DESCR SET CDE_CODE_DESCR =@CDE_CODE_DESCR WHERE CDE_INT_TYP_CD = @CDE_INT_TYP_CD AND CDE_CODE = @CDE_CODE";
        /// <summary>
        /// {0} takes the type and {1} the code, both passed through SqlText first.
        /// </summary>
        public static readonly string GET_CODE_DESCR_SQL = @"SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD='{0}' AND CDE_CODE = '{1}'";
        /// <summary>
        /// {0} takes the integer value of a SystemWordbookClass. DISTINCT yields one row per type
        /// and caption pair, skipping codes with status 1.
        /// </summary>
        public const string GET_WORDBOOK_BY_CLASS_ID = "SELECT DISTINCT CDE_INT_TYP_CD,CDE_CAPTION FROM CODE_DESCR WHERE  CDE_CLASS = {0} AND CDE_STAT_CD != 1";
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so that a value stays inside its '...' literal. Example:
            // O'Neil becomes O''Neil. A null value becomes an empty string.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// 带参数的查询，返回第一行第一栏 (没有行时为 null)
        /// </summary>
        private static object Scalar(string sql, params SqlParameter[] parameters)
        {
            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, sql, ref dt, parameters);
            // Returns null when the query yields no rows. A row can still carry DBNull, so callers
            // must handle both null and DBNull.
            return dt.Rows.Count > 0 ? dt.Rows[0][0] : null;
        }

        #region 代码说明BasicMethod

        /// <summary>
        /// []获取单类型代码的说明
        /// </summary>
        public CodeDescrData GetCodeDescrByTypeID(string typeID)
        {
            // A null or empty type throws before any query runs.
            if (string.IsNullOrEmpty(typeID))
                throw new ArgumentNullException("typeID");

            CodeDescrData cdData = new CodeDescrData();
            database.LoadData(string.Format(SEARCH_CODE_BYTYPE_SQL, SqlText(typeID)),
                cdData,
                "CODE_DESCR");
            return cdData;
        }

        /// <summary>
        /// 查询代码名称
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="codeID"></param>
        /// <returns></returns>
        public string GetCodeDescrName(string typeID, string codeID)
        {
            if (string.IsNullOrEmpty(typeID))
                throw new ArgumentNullException("typeID");

            // A missing row gives null, which is returned as an empty string. A null code is
            // compared as '' because SqlText maps it that way.
            object objCode = database.ExecuteScalar(string.Format(GET_CODE_DESCR_SQL, SqlText(typeID), SqlText(codeID)));

            if (objCode == null)
            {
                return string.Empty;
            }
            return objCode.ToString();
        }
        /// <summary>
        ///  []根据类型描述得到该类型的所有的代码描述信息
        /// </summary>
        public void GetAllCodeByID(DataSet ds, string typeID)
        {
            if (string.IsNullOrEmpty(typeID))
                throw new ArgumentNullException("typeID");

            // Loads into the table named codes in the caller's DataSet.
            database.LoadData( string.Format(SEARCH_CODE_BYTYPE_SQL, SqlText(typeID)), ds, "codes");                
        }

        /// <summary>
        /// 类型的所有代码，另加 sqlLan 给出的栏位
        /// </summary>
        public void GetAllCodeByID(DataSet ds, string typeID, string sqlLan)
        {
            if (string.IsNullOrEmpty(typeID))
                throw new ArgumentNullException("typeID");

            SqlParameter[] parameters = { new SqlParameter("@CDE_INT_TYP_CD", SqlDbType.NVarChar, 50) };
            parameters[0].Value = typeID;
            // sqlLan is appended directly after CDE_CLASS, so it must begin with a comma followed
            // by extra column names. Only the type id is bound as a parameter.
            database.LoadData(CommandType.Text, "SELECT CDE_INT_TYP_CD,CDE_CODE,CDE_CODE_NUM,CDE_CODE_DESCR,CDE_STAT_CD,CDE_CAPTION,CDE_MAINT_DT,CDE_CLASS" + sqlLan + " FROM CODE_DESCR WHERE CDE_INT_TYP_CD = @CDE_INT_TYP_CD ORDER BY CDE_CODE_NUM", ds, "codes", parameters);
        }

        /// <summary>
        /// 删除代码的检查：0 可删除，1 系统内置，3 类型的最后一笔
        /// </summary>
        public int GetDeleteFlag(string typeID, string codeID)
        {
            SqlParameter[] parameters = {
                    new SqlParameter("@CDE_INT_TYP_CD", SqlDbType.NVarChar, 50),
                    new SqlParameter("@CDE_CODE", SqlDbType.NVarChar, 50)};
            parameters[0].Value = typeID;
            parameters[1].Value = codeID;
            // The order of the CASE matters. A type with one code or none returns 3 before the
            // status is checked, so even a sole code that is not built in is blocked. Otherwise
            // status 1 on that code gives 1, and anything else gives 0. Example: a type with two
            // codes and a target with status 0 gives 0.
            return Convert.ToInt32(Scalar(@"SELECT CASE WHEN (SELECT COUNT(1) FROM CODE_DESCR WHERE CDE_INT_TYP_CD = @CDE_INT_TYP_CD) <= 1 THEN 3
                WHEN EXISTS (SELECT 1 FROM CODE_DESCR WHERE CDE_INT_TYP_CD = @CDE_INT_TYP_CD AND CDE_CODE = @CDE_CODE AND CDE_STAT_CD = 1) THEN 1 ELSE 0 END", parameters));
        }

        /// <summary>
        /// 同类型的其他代码 (说明为多语言KEY，或没有多语言的说明本身) 在该语言下有无相同的名称
        /// </summary>
        public bool IsExistSameTypeAndName(string lanKey, int lanID, string name, string typeID)
        {
            SqlParameter[] parameters = {
                    new SqlParameter("@CDE_INT_TYP_CD", SqlDbType.NVarChar, 50),
                    new SqlParameter("@LAN_KEY", SqlDbType.NVarChar, 200),
                    new SqlParameter("@LAN_ID", SqlDbType.Int),
                    new SqlParameter("@NAME", SqlDbType.NVarChar, 200)};
            parameters[0].Value = typeID;
            parameters[1].Value = lanKey;
            parameters[2].Value = lanID;
            parameters[3].Value = name;
            // Counts other codes in the type (those whose description differs from lanKey) whose
            // translation for lanID equals name, or whose own description equals name when it has
            // no translation at all. Example: another code with key K2 translated as name gives a
            // count of 1, so the result is true.
            return Convert.ToInt32(Scalar(@"SELECT COUNT(1) FROM CODE_DESCR C WHERE C.CDE_INT_TYP_CD = @CDE_INT_TYP_CD AND C.CDE_CODE_DESCR <> @LAN_KEY
                AND (EXISTS (SELECT 1 FROM MUTI_LANGUAGE M WHERE M.Lan_Key = C.CDE_CODE_DESCR AND M.Lan_ID = @LAN_ID AND M.Lan_Value = @NAME)
                  OR (C.CDE_CODE_DESCR = @NAME AND NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE M WHERE M.Lan_Key = C.CDE_CODE_DESCR)))", parameters)) > 0;
        }

        /// <summary>
        /// 类型的名称 (CDE_CAPTION)
        /// </summary>
        public string GetTypeCaption(string typeID)
        {
            SqlParameter[] parameters = { new SqlParameter("@CDE_INT_TYP_CD", SqlDbType.NVarChar, 50) };
            parameters[0].Value = typeID;
            // MAX always yields one row, holding DBNull for an unknown type, which is why DBNull
            // is checked as well as null.
            object caption = Scalar("SELECT MAX(CDE_CAPTION) FROM CODE_DESCR WHERE CDE_INT_TYP_CD = @CDE_INT_TYP_CD", parameters);
            return caption == null || caption == DBNull.Value ? string.Empty : caption.ToString();
        }

        /// <summary>
        /// 说明为 descr 的代码
        /// </summary>
        public string GetCodeByDescr(string typeID, string descr)
        {
            SqlParameter[] parameters = {
                    new SqlParameter("@CDE_INT_TYP_CD", SqlDbType.NVarChar, 50),
                    new SqlParameter("@CDE_CODE_DESCR", SqlDbType.NVarChar, 200)};
            parameters[0].Value = typeID;
            parameters[1].Value = descr;
            // Convert.ToString turns null or DBNull into an empty string, so an unmatched
            // description returns "". If several codes share the description, whichever row comes
            // first is returned.
            return Convert.ToString(Scalar("SELECT CDE_CODE FROM CODE_DESCR WHERE CDE_INT_TYP_CD = @CDE_INT_TYP_CD AND CDE_CODE_DESCR = @CDE_CODE_DESCR", parameters));
        }

        /// <summary>
        /// 新增一个代码说明 (说明、类型名称)
        /// </summary>
        public int AddCodeDescription(string typeID, string codeDescr, string caption)
        {
            // Calls the AddCodeDescription procedure with positional values, so their order must
            // match the procedure's parameters.
            return database.ExecuteNonquery("AddCodeDescription", typeID, codeDescr, caption);
        }

        /// <summary>
        /// []新增一个代码说明
        /// </summary>
        public int AddCodeDescription(CodeDescrData codeDesc)
        {
            // Same procedure as the overload above, fed from the entity's type, description and
            // caption.
            return database.ExecuteNonquery(
                "AddCodeDescription",
                codeDesc.CdeIntTypCd,
                codeDesc.CdeCodeDescr,
                codeDesc.CdeCaption);
        }

        /// <summary>
        /// []修改一个代码说明
        /// </summary>
        public int ModifyCodeDescriptionByID(CodeDescrData codeDesc)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@CDE_CODE_DESCR", SqlDbType.NVarChar,50),
					new SqlParameter("@CDE_INT_TYP_CD", SqlDbType.NVarChar,50),
					new SqlParameter("@CDE_CODE", SqlDbType.NVarChar,50)};
            parameters[0].Value = codeDesc.CdeCodeDescr;
            parameters[1].Value = codeDesc.CdeIntTypCd;
            parameters[2].Value = codeDesc.CdeCode;
            // Only the description changes. The code is located by type plus code, and the
            // parameters bind by name, so their order in the array does not matter.
            return database.ExecuteNonqueryWithParam(MODIFY_CODE_BYCODEID_SQL, parameters);
        }
        /// <summary>
        /// []删除单个记录
        /// </summary>
        public int DeleteCodeDescriptionByID(string typeID, string codeID)
        {
            // Returns what DeleteCodeDescByCodeID reports; DeleteMutiCodes treats 0 as a failure.
            return database.ExecuteNonquery(
                "DeleteCodeDescByCodeID",
                typeID,
                codeID);
        }
        /// <summary>
        /// []批量删除
        /// </summary>
        public bool DeleteMutiCodes(string typeID, string[] codeIDs)
        {
            bool code = true;
            System.Data.Common.DbConnection conn = database.Conn;
            // The shared connection is opened here, and its transaction is passed to each delete
            // so that they all commit or roll back together.
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                foreach (string codeID in codeIDs)
                {
                    // Null entries are skipped. An empty array commits an empty transaction and
                    // returns true.
                    if (codeID == null) continue;
                    int intResult = database.ExecuteNonquery(
                        "DeleteCodeDescByCodeID",
                        trans,
                        typeID,
                        codeID);
                    // A delete that touches no row aborts the whole batch with a localized message
                    // naming the code.
                    if (intResult == 0)
                    {
                        //删除代码描述 {0} 出现错误。
                        string strError = string.Format(ResourceManager.Resource.GetString("INFOR_0011"), codeID);
                        throw new Exception(strError);
                    }
                }
            }
            catch
            {
                // Setting code to false stops the finally block from committing after the
                // rollback. The exception is rethrown, so this method never returns false to a
                // caller.
                code = false;
                trans.Rollback();
                throw;
            }
            finally
            {
                if (code) trans.Commit();

                // The connection is closed if it is still open, after success and after failure
                // alike.
                if (conn.State == ConnectionState.Open)
                    conn.Close();
            }

            return code;
        }
        /// <summary>
        /// []排序
        /// </summary>
        public int SortCodeDescriptionByID(CodeDescrData codeDesc, int sortDirection)
        {
            // Moves one code within its type by calling SortCodeByCodeID with the type, the code
            // and the direction value.
            return database.ExecuteNonquery(
                "SortCodeByCodeID",
                codeDesc.CdeIntTypCd,
                codeDesc.CdeCode,
                sortDirection);
        }
        #endregion  BasicMethod

        #region Get Type Description
        public void GetAllTypeDescription(ref DataTable codeDescData)
        {
            // Fills the caller's table with every code whose status is not 1. The ref argument
            // lets the helper supply the table.
            database.LoadData(GET_ALL_TYPE_SQL, ref codeDescData);
        }
        #endregion

        /// <summary>
        /// 获取编码描述
        /// </summary>
        /// <param name="wordbook"></param>
        public void GetWordbook(CodeDescrData wordbook)
        {
            // Runs the same all-codes query, loaded into the CODE_DESCR table of the typed
            // CodeDescrData set.
            database.LoadData(GET_ALL_TYPE_SQL, wordbook, "CODE_DESCR");
        }

        /// <summary>
        /// 根据类型获取数据字典
        /// </summary>
        /// <param name="classType"></param>
        /// <param name="wordbook"></param>
        public void GetWordbookByClassType(SystemWordbookClass classType, ref DataTable wordbook)
        {
            // The enum is formatted as its integer, so CDE_CLASS is compared as a number.
            database.LoadData( string.Format(GET_WORDBOOK_BY_CLASS_ID, (int)classType), ref wordbook);
        }

        /// <summary>
        /// 判断数据字典中文本信息在数据库中是否已经存在
        /// </summary>
        /// <param name="text"></param>
        /// <param name="cdType"></param>
        /// <param name="CDE_INT_TYPE"></param>
        /// <returns></returns>
        public bool IsExistText(string text, string cdType, string CDE_INT_TYPE)
        {
            // Each value passes through Method.FilterChar before being quoted into the text. A
            // match requires the description, caption and type to be equal at the same time.
            int count = Convert.ToInt32(database.ExecuteScalar("select count(*) from CODE_DESCR where CDE_CODE_DESCR = '" + Method.FilterChar(text) + @"' and CDE_CAPTION = '" + Method.FilterChar(cdType) + @"' and CDE_INT_TYP_CD = '" + Method.FilterChar(CDE_INT_TYPE) + "' "));
            return count > 0;
        }
       

    }
}
