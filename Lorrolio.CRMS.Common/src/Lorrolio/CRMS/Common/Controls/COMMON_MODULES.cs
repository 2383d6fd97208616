/*
 * Language keys for module titles. Each value equals its constant's name.
 */
using System;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 模块标题（语言键），用作弹出窗口的标题
    /// </summary>
    public static class COMMON_MODULES
    {
        public const string CustomerResource_Communicate = "CustomerResource_Communicate";
        public const string CustomerResource_CustomerInfo = "CustomerResource_CustomerInfo";
    }
}
