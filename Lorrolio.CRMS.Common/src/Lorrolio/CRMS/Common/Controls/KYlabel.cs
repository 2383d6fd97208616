/*
 * Label that fills its Text from a language key at render time.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 标签：未设置 Text 时显示语言键 Lankey 对应的多语言文字
    /// </summary>
    public class KYlabel : Label
    {
        /// <summary>
        /// 语言键
        /// </summary>
        public string Lankey
        {
            get { return (string)ViewState["Lankey"] ?? string.Empty; }
            set { ViewState["Lankey"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Applies only when Text is empty and the label has no child controls. For example,
            // Lankey "COMMON_Button_Close" with empty Text renders that key's translation.
            if (Text.Length == 0 && Lankey.Length > 0 && !HasControls())
            {
                Text = MutiLanguageHelper.GetMutillanguage(Lankey);
            }
            base.Render(writer);
        }
    }
}
