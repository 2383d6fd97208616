// Stands in for the FCKeditor.NET rich-text editor control (FredCK.FCKeditorV2.FCKeditor): it keeps
// the editor's members the screens use (Value, Width, Height) and edits the
// HTML text in a plain <textarea>, posted back like the editor's hidden field.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FredCK.FCKeditorV2
{
    /// <summary>
    /// Keeps the HTML in view state; OnPreRender registers the control for postback, so
    /// LoadPostData copies the posted textarea text into Value and reports a change only when it
    /// differs.
    /// </summary>
    [ValidationProperty("Value")]
    public class FCKeditor : Control, IPostBackDataHandler
    {
        public string Value
        {
            get { return (string)ViewState["Value"] ?? string.Empty; }
            set { ViewState["Value"] = value; }
        }

        public Unit Width
        {
            get { return ViewState["Width"] == null ? Unit.Percentage(100) : (Unit)ViewState["Width"]; }
            set { ViewState["Width"] = value; }
        }

        public Unit Height
        {
            get { return ViewState["Height"] == null ? Unit.Pixel(200) : (Unit)ViewState["Height"]; }
            set { ViewState["Height"] = value; }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null)
            {
                Page.RegisterRequiresPostBack(this);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, Width.ToString());
            writer.AddStyleAttribute(HtmlTextWriterStyle.Height, Height.ToString());
            writer.RenderBeginTag(HtmlTextWriterTag.Textarea);
            writer.WriteEncodedText(Value);
            writer.RenderEndTag();
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted != null && posted != Value)
            {
                Value = posted;
                return true;
            }
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}
