/*
 * Shared by the validator controls to turn an ErrTip into warning-icon Text.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 验证控件的提示：未设置 Text 时显示警告图片，提示文字取 ErrTip
    /// </summary>
    internal static class KYValidatorText
    {
        internal static void Apply(BaseValidator validator, string tip)
        {
            // An explicit Text or an empty tip leaves the validator unchanged.
            if (validator.Text.Length > 0 || string.IsNullOrEmpty(tip))
            {
                return;
            }
            // Encoded because the tip goes into the alt and title attributes; a quote, for
            // example, becomes &quot;.
            tip = HttpUtility.HtmlAttributeEncode(tip);
            // The ~ path is resolved relative to the validator, so the image loads from pages in
            // subfolders.
            validator.Text = "<img src=\"" + validator.ResolveClientUrl("~/images/Warn.gif") + "\" alt=\"" + tip + "\" title=\"" + tip + "\"/>";
        }
    }
}
