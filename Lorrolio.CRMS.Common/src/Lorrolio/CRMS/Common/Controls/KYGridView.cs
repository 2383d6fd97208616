/*
 * GridView whose EmptyDataText falls back to translated text. The fallback is computed on every
 * read, and the setter stores only what the page set.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 表格：页面未设置 EmptyDataText 时，无数据显示多语言文字 COMMON_GridView_EmptyDataText
    /// </summary>
    public class KYGridView : GridView
    {
        public override string EmptyDataText
        {
            get
            {
                string text = base.EmptyDataText;
                // An EmptyDataTemplate takes precedence, so no fallback is used then. The key is
                // looked up on each get and never cached.
                if (text.Length == 0 && EmptyDataTemplate == null)
                {
                    text = MutiLanguageHelper.GetMutillanguage("COMMON_GridView_EmptyDataText");
                }
                return text;
            }
            set { base.EmptyDataText = value; }
        }
    }
}
