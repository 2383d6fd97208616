/*
 * Gives each layer one static entry point into the Enterprise Library exception handling block,
 * passing the exception and a policy name straight through to ExceptionPolicy.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// 异常管理调用类
    /// </summary>
    /// <remarks>
    /// 异常管理调用类：
    /// 在'UI','BusinessEntity','BusinessLogicLayer','DataAccessLayer'层的代码中调用异常管理
    /// 引用Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy类管理异常
    /// </remarks>
    public class ExceptionManager
    {

        /// <summary>
        /// 调用Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy类管理异常
        /// </summary>
        /// <param name="exception">要处理的异常</param>
        /// <param name="policyName">异常策略名称</param>
        /// <returns>true/false</returns>
        public static bool HandleException(Exception exception, string policyName)
        {
            // The named policy must exist in configuration; the returned bool is the block's
            // recommendation, with true meaning the caller should rethrow the original exception.
            return ExceptionPolicy.HandleException(exception, policyName);
        }
    }
}
