/*
 * Writes business and login log rows through LogHelper and reads them back from BUSINESS_LOG
 * column by column. ReadLog requires exactly one matching row, so a reused key or a repeated write
 * fails the test. The login test follows the site's two-step order: the first WriteSystemLog
 * overload returns the new row's id, and the second overload, given that id, fills in the logout
 * time on that same row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Xunit;

namespace Lorrolio.CRMS.Tests.Common
{
    [Collection("site")]
    public class LogHelperTests
    {
        private static DataRow ReadLog(string column, object value)
        {
            DataSet ds = new DataSet();
            SqlHelper.GetInstance().LoadDataWithParam("SELECT * FROM BUSINESS_LOG WHERE " + column + " = @v", ds, "BUSINESS_LOG", new SqlParameter("@v", value));
            Assert.Equal(1, ds.Tables["BUSINESS_LOG"].Rows.Count);
            return ds.Tables["BUSINESS_LOG"].Rows[0];
        }

        [Fact]
        public void BusinessLog_IsWrittenAndReadBack()
        {
            string recordKey = Guid.NewGuid().ToString("N");
            Assert.True(LogHelper.WriteBusinessLog(ConstantEnum.LogClass.DecimalNumSet, recordKey, "EMP000001", ConstantEnum.LogEditType.Edit));

            DataRow row = ReadLog("LOG_RECORD_KEY", recordKey);
            Assert.Equal((int)ConstantEnum.LogClass.DecimalNumSet, Convert.ToInt32(row["LOG_CLASS_ID"]));
            Assert.Equal((int)ConstantEnum.LogEditType.Edit, Convert.ToInt32(row["LOG_OPERATE_TYPE"]));
            Assert.Equal("EMP000001", row["LOG_EMP_NO"]);
            // The write time is checked to within five minutes of now, not exactly, because the
            // row gets its own timestamp.
            Assert.True(Math.Abs((DateTime.Now - Convert.ToDateTime(row["LOG_OPERATE_DT"])).TotalMinutes) < 5);
        }

        [Fact]
        public void LoginLog_GetsLogoutTimeByItsId()
        {
            // LoginPage keeps the id in Session["LogID"]; Header's exit button writes the logout time with it.
            int logId = LogHelper.WriteSystemLog(ConstantEnum.LogClass.SystemLog, "EMP000001", ConstantEnum.LogEditType.Login, "127.0.0.1");
            Assert.True(logId > 0);
            // Right after the login write, the logout column is still null.
            Assert.Equal(DBNull.Value, ReadLog("LOG_ID", logId)["LOG_LOGOUT_DT"]);

            DateTime logout = new DateTime(2026, 1, 2, 3, 4, 5);
            LogHelper.WriteSystemLog(logId, logout);
            DataRow row = ReadLog("LOG_ID", logId);
            Assert.Equal(logout, Convert.ToDateTime(row["LOG_LOGOUT_DT"]));
            // The second write sets only the logout time, so the IP from the first write is still
            // there.
            Assert.Equal("127.0.0.1", row["LOG_IP"]);
        }
    }
}
