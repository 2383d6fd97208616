/*
 * Produces .NET numeric format strings such as N2 from the decimal places in the cached system
 * settings, and applies them to values and GridView BoundFields. Every read goes through
 * CRMSettingsManager, whose static cache makes the repeated new instances cheap. A settings change
 * therefore appears here only after that cache is cleared.
 */
using System;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.BLL.CRMSetting
{
    /// <summary>
    /// 金额、数量的显示格式（小数位数取自系统设定 SYS_INFO 28）
    /// </summary>
    public static class FormatManager
    {
        /// <summary>
        /// 金额格式，例如 N2（报表参数 CurrencyFormat）
        /// </summary>
        public static string FORMAT_CURRENCY
        {
            // With 2 currency decimals this is "N2", so 1234.5 is shown with two decimals and
            // group separators under the current culture.
            get { return "N" + GetSystemDigitNumForCurrency(); }
        }

        /// <summary>
        /// 数量格式，例如 N2（报表参数 QtyFormat）
        /// </summary>
        public static string FORMAT_QTY
        {
            get { return "N" + GetSystemDigitNumForQty(); }
        }

        /// <summary>
        /// 金额小数位数
        /// </summary>
        public static int GetSystemDigitNumForCurrency()
        {
            return new CRMSettingsManager().GetAllSettings().DeicmalNumForCurrency;
        }

        /// <summary>
        /// 数量小数位数
        /// </summary>
        public static int GetSystemDigitNumForQty()
        {
            return new CRMSettingsManager().GetAllSettings().DeicmalNumForQty;
        }

        /// <summary>
        /// 数量输入错误的提示参数：允许的小数位数
        /// </summary>
        public static string GetErrorMsgForInvalidQty()
        {
            // Only the digit count is returned, for use as a message argument.
            return GetSystemDigitNumForQty().ToString();
        }

        /// <summary>
        /// 按金额格式显示
        /// </summary>
        public static string FormatCurrency(decimal value)
        {
            return value.ToString(FORMAT_CURRENCY);
        }

        /// <summary>
        /// 按数量格式显示
        /// </summary>
        public static string FormatQty(decimal value)
        {
            return value.ToString(FORMAT_QTY);
        }

        /// <summary>
        /// GridView 的金额列按金额格式显示
        /// </summary>
        public static void SetBoundFieldDataFormatString_Currency(params object[] fields)
        {
            SetDataFormatString(fields, FORMAT_CURRENCY);
        }

        /// <summary>
        /// GridView 的数量列按数量格式显示
        /// </summary>
        public static void SetBoundFieldDataFormatString_Qty(params object[] fields)
        {
            SetDataFormatString(fields, FORMAT_QTY);
        }

        private static void SetDataFormatString(object[] fields, string format)
        {
            // Objects that are not BoundFields are skipped without error.
            foreach (object field in fields)
            {
                BoundField boundField = field as BoundField;
                if (boundField != null)
                {
                    // The format is wrapped as a composite format such as {0:N2}. HtmlEncode is
                    // turned off so the BoundField applies the format to the raw value.
                    boundField.DataFormatString = "{0:" + format + "}";
                    boundField.HtmlEncode = false;
                }
            }
        }
    }
}
