/*
 * Adds three attributes at render time, each skipped when the page already supplied its own:
 * readonly, an onclick that calls WdatePicker(), and the class Wdate.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 日期控件：文本框在页面上只读，点击时弹出日期选择（WdatePicker），选中的日期随页面回传到 Text
    /// </summary>
    public class DatePicker : TextBox
    {
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // The base writes its attributes first, including readonly when ReadOnly is true,
            // which is why that case is skipped here.
            base.AddAttributesToRender(writer);
            // 只读只写到页面上（不设 ReadOnly 属性），回传的值仍然读入 Text
            if (!ReadOnly && Attributes["readonly"] == null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
            }
            if (Attributes["onclick"] == null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "WdatePicker()");
            }
            // With a CssClass set, the base already writes a class attribute, so Wdate is added
            // only when none exists.
            if (CssClass.Length == 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "Wdate");
            }
        }
    }
}
