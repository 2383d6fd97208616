using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 验证控件：未设置 Text 时显示警告图片，提示为 语言键 Lankey 对应的多语言文字
    /// </summary>
    public class KYCustomValidator : CustomValidator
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
            KYValidatorText.Apply(this, null, Lankey);
            base.Render(writer);
        }
    }
}
