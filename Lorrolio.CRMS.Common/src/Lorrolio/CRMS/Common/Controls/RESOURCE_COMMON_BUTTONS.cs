/*
 * Language key for the shared Close button; the value equals the constant's name.
 */
using System;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 公用按钮的语言键
    /// </summary>
    public static class RESOURCE_COMMON_BUTTONS
    {
        public const string COMMON_Button_Close = "COMMON_Button_Close";
    }
}
