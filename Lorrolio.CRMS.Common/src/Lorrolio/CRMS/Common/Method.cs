/*
 * Static helpers shared by page and data code: escaping for SQL literals, script strings and HTML,
 * a configured page size, truncation, ceiling division for page counts, an upload extension check,
 * and two lookups that query the employee table through SqlHelper.GetInstance and LoadData.
 * GetEmpNameByID returns one name, and GetEditInfo joins any table's creator and editor columns to
 * employee names. No helper keeps state between calls.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Security.Cryptography;
namespace Lorrolio.CRMS.Common
{	
	/// <summary>
	/// Method 的摘要说明
	/// </summary>
	public static partial class Method
	{		
		/// <summary>
		/// 转换成字符型
		/// </summary>
		/// <param name="obj">需要转换的对象</param>
		/// <returns>转换结果</returns>
		public static string GetStringVaule(object obj)
		{
			try
			{
				// A null obj throws here and comes back as the empty string; any other value uses
				// its own ToString.
				return obj.ToString();
			}
			catch
			{				
				return "";
			}
		}
		/// <summary>
		/// 转换掉特殊字符 ',"
		/// </summary>
		/// <param name="str">替换字符</param>
		/// <returns>替换后结果</returns>
		public static string FilterChar(string str)
		{
			// Doubling each single quote keeps the text inside a SQL string literal, so O'Neil
			// becomes O''Neil; a null str throws.
			str = str.Replace("'","''");
			return str;
		}
		/// <summary>
		/// 转换掉特殊字符 ',"
		/// </summary>
		/// <param name="str">替换字符</param>
		/// <returns>替换后结果</returns>
		public static string FilterDisplayMsgChar(string str)
		{
			// Backslash-escapes both quote kinds so the text can sit inside a JavaScript string
			// literal of either quote style.
			str = str.Replace("'","\\'");
			str = str.Replace("\"","\\\"");
			return str;
		}
		/// <summary>
		/// 转换掉Script中特殊字符 ',"
		/// </summary>
		/// <param name="str">替换字符</param>
		/// <returns>替换后结果</returns>
		public static string FilterValue(string str)
		{
			str = str.Trim();
			str = str.Replace("'","'");
			// Every double quote becomes a single quote, so the trimmed result never contains a
			// double quote.
			str = str.Replace("\"","'");
			return str;
		}

		/// <summary>
		/// 取得默认设置的datagrid每页记录数
		/// </summary>
		/// <returns></returns>
		public static int GetDefaultPageSize()
		{
			// Read on every call; this throws if the DefaultPageSize setting is missing or is not
			// an integer.
			return int.Parse(ConfigurationManager.AppSettings["DefaultPageSize"]);
		}

        public static string SubString(string content, int length)
        {
            // At exactly the limit the ellipsis is still added: "abcde" with length 5 gives
            // "abcde..."; a negative length makes Substring throw.
            if (content.Length >= length)
            {
                return content.Substring(0, length) + "...";
            }
            else
            {
                return content;
            }
        }


        public static string GetEmpNameByID(string EmpId)
        {
            SqlHelper sqlHelper=SqlHelper.GetInstance();
            SqlParameter[] _arrSqlParameters = 
            {
                new SqlParameter("@EmpID", SqlDbType.NVarChar, 18)
                
            };

            _arrSqlParameters[0].Value = EmpId;
            
            string sqlString = "select EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO=@EmpId";
            DataTable dt=null;

            // dt starts as null and is passed by reference; a null or empty table afterwards
            // yields the empty string, otherwise the first column of the first row is returned.
            sqlHelper.LoadData(CommandType.Text, sqlString,ref dt, _arrSqlParameters);

            if (dt != null && dt.Rows.Count > 0)
                return dt.Rows[0][0].ToString();
            else
                return "";
 
        }

        /// <summary>
        ///获取指定查询语言调用存储过程获取相关数据表创建者、创建时间、编辑者、编辑时间相关信息
        /// </summary>
        /// <returns>创建者、创建时间、编辑者、编辑时间相关信息</returns>
        /// <param name="createByField">创建人字段名称</param>
        /// <param name="createDTField">创建时间字段名称</param>
        /// <param name="editByField">编辑人字段名称</param>
        /// <param name="editDTField">编辑时间字段名称</param>
        /// <param name="tableName">相关表名</param>
        /// <param name="noField">编号字段名称</param>
        /// <param name="noFieldValue">编号字段值</param>
        public static Hashtable GetEditInfo(string createByField, string createDTField, string editByField, string editDTField, string tableName, string noField, string noFieldValue)
        {

            if (string.IsNullOrEmpty(noFieldValue))
                return null;
            StringBuilder sb = new StringBuilder();
            // Only the key value is passed as a parameter; the table and column names go into the
            // SQL text as given, so they must be real identifiers. Left joins keep the row when
            // the creator or editor has no employee record, leaving those names DBNull.
            sb.Append(" select emp.Emp_name as CreateBy ,tempT." + createDTField + " as createDate,emp2.emp_name as EditBy ,tempT." + editDTField + " as EditDate  from " + tableName + " tempT left join employee emp on emp.emp_emp_No = tempT." + createByField + " left join employee emp2 on  emp2.emp_emp_No = tempT." + editByField + " where tempT." + noField + " = @NoFieldValue");
            SqlParameter[] _arrSqlParameters = 
            {
                new SqlParameter("@NoFieldValue", noFieldValue)
            };
            SqlHelper sqlHelper = SqlHelper.GetInstance();

            DataTable dt = new DataTable();
            try
            {
                sqlHelper.LoadData(CommandType.Text, sb.ToString(), ref dt, _arrSqlParameters);
                Hashtable hs = new Hashtable();

                // No matching row gives an empty Hashtable; null comes only from an empty key or
                // from an exception in the query or the conversions.
                if (dt != null && dt.Rows.Count > 0)
                {
                    hs["CreateBy"] = (dt.Rows[0]["CreateBy"] == System.DBNull.Value) ? "" : dt.Rows[0]["CreateBy"].ToString();
                    // The lookup by "CreateDate" finds the column aliased createDate because
                    // DataTable column lookup ignores case when there is no exact match; a stored
                    // 1900-1-1 is shown as blank, like DBNull.
                    hs["CreateDate"] = (dt.Rows[0]["CreateDate"] == System.DBNull.Value) ? "" : (Convert.ToDateTime(dt.Rows[0]["CreateDate"]) == Convert.ToDateTime("1900-1-1") ? "" : dt.Rows[0]["CreateDate"].ToString());
                    hs["EditBy"] = (dt.Rows[0]["EditBy"] == System.DBNull.Value) ? "" : dt.Rows[0]["EditBy"].ToString();
                    hs["EditDate"] = (dt.Rows[0]["EditDate"] == System.DBNull.Value) ? "" : (Convert.ToDateTime(dt.Rows[0]["EditDate"]) == Convert.ToDateTime("1900-1-1") ? "" : dt.Rows[0]["EditDate"].ToString());
                }

                return hs;
            }
            catch
            {
                return null;
            }

            

        }

        /// <summary>
        /// 获得Num被Val除后的上界整数值.计算页数用
        /// </summary>
        /// <param name="num">被除数</param>
        /// <param name="val">除数</param>
        /// <returns>Num被Val除后的上界整数值</returns>
        public static int Divide(int num, int val)
        {
            int remainder = 0;
            // Ceiling division: 25 records at 10 per page gives quotient 2 and remainder 5, so 3
            // pages, while 20 gives exactly 2. A zero val throws DivideByZeroException.
            int quotient = Math.DivRem(num, val, out remainder);  //除，求余

            if (remainder > 0)
            {
                return quotient + 1;
            }
            else { return quotient; }

        }

        /// <summary>
        /// 文字以 HTML 显示 (同 PageBase.HtmlEcodeToText)：&amp;、空格、&lt;、&gt; 转义
        /// </summary>
        public static string HtmlEcodeToText(string text)
        {
            // Ampersands are replaced first so the entities added afterwards are not escaped a
            // second time; each space becomes &nbsp; so runs of spaces survive in HTML.
            return text.Replace("&", "&amp;").Replace(" ", "&nbsp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// 服务器可执行的扩展名不允许上传 (CommunicationInfo、ContractInfo 的附件, UpFile)
        /// </summary>
        public static bool IsBlockedExtension(string ext)
        {
            string[] blocked = { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".asax", ".asa", ".axd", ".cer", ".cshtml", ".vbhtml", ".config", ".master", ".svc", ".soap", ".rem", ".shtml", ".shtm", ".stm", ".cs", ".vb", ".dll", ".exe", ".bat", ".cmd", ".com", ".php", ".jsp", ".pl", ".cgi", ".htr", ".idc", ".xamlx", ".ps1", ".vbs", ".wsf" };
            // Entries carry a leading dot, so the extension must be passed with its dot. Trailing
            // dots and spaces are dropped because Windows strips them from file names, so " .ASPX.
            // " becomes .aspx and is blocked; null becomes empty and is allowed.
            ext = (ext ?? "").Trim().TrimEnd('.', ' ').ToLowerInvariant();
            // Any colon is rejected outright, since NTFS uses it to name alternate data streams,
            // as in file.aspx::$DATA.
            return ext.IndexOf(':') >= 0 || Array.IndexOf(blocked, ext) >= 0;
        }
    }
}
