/*
 * Wraps Regex.IsMatch, returning false on null input; an unanchored pattern matches anywhere in
 * the text.
 */
using System.Text.RegularExpressions;

namespace Lorrolio.CRMS.Common.UserRegex
{
    /// <summary>
    /// 正则表达式校验
    /// </summary>
    public class UserRegex
    {
        /// <summary>
        /// 输入是否符合正则表达式
        /// </summary>
        public static bool IsValidate(string input, string pattern)
        {
            return input != null && Regex.IsMatch(input, pattern);
        }
    }
}
