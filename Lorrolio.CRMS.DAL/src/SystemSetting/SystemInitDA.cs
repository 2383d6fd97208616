/*
 * Runs a SQL script file against the database one batch at a time, and empties a list of tables.
 * Both methods log any exception and return false instead of throwing.
 */
using System;
using System.IO;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 系统初始化：执行初始化脚本，清空各模块的业务资料表
    /// </summary>
    public class SystemInitDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 执行初始化脚本 (文件中以 GO 分隔的批次)；文件不存在或执行出错时返回 false
        /// </summary>
        public bool ExecuteScript(string sqlPath)
        {
            if (!File.Exists(sqlPath))
            {
                return false;
            }
            try
            {
                // With Multiline, only a line holding GO alone (any case) splits the text, and \s*
                // also takes a CRLF's \r, so "A\r\nGO\r\nB" gives "A\r\n" and "\nB".
                foreach (string batch in System.Text.RegularExpressions.Regex.Split(File.ReadAllText(sqlPath), @"^\s*GO\s*$", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                {
                    if (batch.Trim().Length > 0)
                    {
                        // No transaction wraps the loop, so a failing batch stops it and the
                        // batches before it stay applied.
                        database.ExecuteNonquery(batch);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog(ex);
                return false;
            }
        }

        /// <summary>
        /// 清空这些表的资料；出错时返回 false
        /// </summary>
        public bool ClearTables(string[] tables)
        {
            try
            {
                foreach (string table in tables)
                {
                    // Tables are emptied in array order, so one failure leaves the tables before
                    // it already empty.
                    database.ExecuteNonquery("DELETE FROM " + table);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog(ex);
                return false;
            }
        }
    }
}
