/*
 * Turns business events, logins and logouts into rows through BusinessLogDA, and turns exceptions
 * into entries through Logger. A login call returns the new log number. The caller keeps that
 * number and later passes it, with the logout time, to the second WriteSystemLog overload, which
 * completes the same row. GetFrameIdx finds the first stack frame whose declaring type lies
 * outside the System and Microsoft namespaces.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities;

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// 日志辅助类：业务日志、登录（系统）日志写入 BUSINESS_LOG，异常写入系统错误日志
    /// （在 DAL 项目中，因为要用 DAL 的 BusinessLogDA）
    /// </summary>
    public static class LogHelper
    {
        private static BusinessLogDA dal = new BusinessLogDA();

        /// <summary>
        /// 记录业务日志
        /// </summary>
        /// <param name="classId">功能</param>
        /// <param name="recordKey">记录编号</param>
        /// <param name="empNo">操作人员</param>
        /// <param name="operateType">操作类型</param>
        public static bool WriteBusinessLog(ConstantEnum.LogClass classId, string recordKey, string empNo, ConstantEnum.LogEditType operateType)
        {
            // Both enums are stored as their integer values, and no IP is recorded for business
            // events. Success means that Add returned a positive number.
            return dal.Add((int)classId, recordKey, empNo, (int)operateType, DateTime.Now, null) > 0;
        }

        /// <summary>
        /// 记录登录日志，返回日志编号（退出时用它记下退出时间）
        /// </summary>
        public static int WriteSystemLog(ConstantEnum.LogClass classId, string empNo, ConstantEnum.LogEditType operateType, string ip)
        {
            // empNo fills both the record key and the operator. The raw result of Add is returned
            // so that the caller can find this row again at logout.
            return dal.Add((int)classId, empNo, empNo, (int)operateType, DateTime.Now, ip);
        }

        /// <summary>
        /// 记录退出时间
        /// </summary>
        public static void WriteSystemLog(int logId, DateTime logoutTime)
        {
            dal.UpdateLogoutTime(logId, logoutTime);
        }

        /// <summary>
        /// 把异常信息记录到系统错误日志中
        /// </summary>
        public static void WriteExceptionLog(Exception ex)
        {
            WriteExceptionLog(ex, string.Empty);
        }

        public static void WriteExceptionLog(Exception ex, string source)
        {
            // A source, when given, goes on its own line ahead of ex.ToString(), which holds the
            // exception type, message and stack trace.
            string message = string.IsNullOrEmpty(source) ? ex.ToString() : source + Environment.NewLine + ex.ToString();
            Lorrolio.CRMS.Common.Logging.Logger.Write(message, "Exception", -1, 0, TraceEventType.Error);
        }

        /// <summary>
        /// 堆栈中第一个程序自己的方法（跳过 System / Microsoft 的框架方法）
        /// </summary>
        public static int GetFrameIdx(StackTrace st)
        {
            for (int i = 0; i < st.FrameCount; i++)
            {
                MethodBase method = st.GetFrame(i).GetMethod();
                if (method == null || method.DeclaringType == null)
                {
                    continue;
                }
                string ns = method.DeclaringType.Namespace ?? string.Empty;
                // A null namespace counts as empty and therefore as the program's own. The test is
                // a plain prefix match, so a namespace such as SystemTools is skipped as well.
                if (!ns.StartsWith("System") && !ns.StartsWith("Microsoft"))
                {
                    return i;
                }
            }
            // When every frame is framework code or has no method, frame 0 is returned.
            return 0;
        }
    }
}
