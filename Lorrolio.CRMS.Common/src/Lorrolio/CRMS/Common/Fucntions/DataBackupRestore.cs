/*
 * Runs SQL Server BACKUP and RESTORE for one database over a connection to master, built from the
 * constructor's server and login. Both operations go through Execute, which passes the file as
 * @FILE, waits with no command timeout, and turns any SqlException into false.
 */
using System;
using System.Data.SqlClient;

namespace Lorrolio.CRMS.Common.Fucntions
{
    /// <summary>
    /// 数据库的备份与恢复 (SQL Server 的 BACKUP / RESTORE DATABASE)
    /// </summary>
    public class DataBackupRestore
    {
        private readonly string connString;
        private readonly string database;

        public DataBackupRestore(string server, string user, string password, string database)
        {
            this.database = database;
            // Connects to master rather than the target, since a database cannot be restored while
            // this connection is using it.
            connString = "Data Source=" + server + ";Initial Catalog=master;User ID=" + user + ";Password=" + password + ";";
        }

        /// <summary>
        /// 备份到 path 下的 fileName.Bak；失败时返回 false
        /// </summary>
        public bool DbBackup(string path, string fileName)
        {
            // A backslash is added only if the path lacks one; for example, D:\Bak with crm gives
            // D:\Bak\crm.Bak.
            string file = path + (path.EndsWith("\\") ? "" : "\\") + fileName + ".Bak";
            // WITH INIT overwrites earlier backup sets in the file instead of appending.
            return Execute("BACKUP DATABASE [" + database + "] TO DISK = @FILE WITH INIT", file);
        }

        /// <summary>
        /// 由备份文件恢复 (先断开其他连接)；失败时返回 false
        /// </summary>
        public bool RestoreDataBase(string file)
        {
            // SINGLE_USER with ROLLBACK IMMEDIATE ends other sessions so the restore gets
            // exclusive access. REPLACE allows overwriting the existing database, and the last
            // statement reopens it to all users.
            return Execute("ALTER DATABASE [" + database + "] SET SINGLE_USER WITH ROLLBACK IMMEDIATE; RESTORE DATABASE [" + database + "] FROM DISK = @FILE WITH REPLACE; ALTER DATABASE [" + database + "] SET MULTI_USER", file);
        }

        private bool Execute(string sql, string file)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(connString))
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    // 0 means no timeout, since a backup or restore of a large database can run
                    // for a long time.
                    cmd.CommandTimeout = 0;
                    cmd.Parameters.AddWithValue("@FILE", file);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (SqlException)
            {
                return false;
            }
        }
    }
}
