/*
 * RegularExpressionValidator with an ErrTip kept in ViewState; KYValidatorText may turn Text into
 * a warning image at render.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 验证控件：未设置 Text 时显示警告图片，提示为 ErrTip
    /// </summary>
    public class KYRegularExpressionValidator : RegularExpressionValidator
    {
        /// <summary>
        /// 错误提示
        /// </summary>
        public string ErrTip
        {
            get { return (string)ViewState["ErrTip"] ?? string.Empty; }
            set { ViewState["ErrTip"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Must come before base.Render so the image markup is what gets written.
            KYValidatorText.Apply(this, ErrTip);
            base.Render(writer);
        }
    }
}
