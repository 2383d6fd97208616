/*
 * Column names that get translated captions. Each value equals its constant's name.
 */
using System;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 客户沟通记录（CUST_COMMUNICATION）中需多语言显示的列名
    /// </summary>
    public static class COMMUNICATION
    {
        public const string CC_METHOD = "CC_METHOD";
        public const string CC_FOLLOWUP = "CC_FOLLOWUP";
    }
}
