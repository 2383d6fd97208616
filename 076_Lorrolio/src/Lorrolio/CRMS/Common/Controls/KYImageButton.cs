using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 图片按钮：未设置 AlternateText 时显示语言键 LanguageKey 对应的多语言文字
    /// </summary>
    public class KYImageButton : ImageButton
    {
        /// <summary>
        /// 语言键
        /// </summary>
        public string LanguageKey
        {
            get { return (string)ViewState["LanguageKey"] ?? string.Empty; }
            set { ViewState["LanguageKey"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (AlternateText.Length == 0 && LanguageKey.Length > 0)
            {
                AlternateText = MutiLanguageHelper.GetMutillanguage(LanguageKey);
            }
            base.Render(writer);
        }
    }
}
