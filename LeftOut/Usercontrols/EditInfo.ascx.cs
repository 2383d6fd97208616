/*
 * Renders a small table showing who created and last edited a record, and when. The page sets the
 * record details through properties stored in ViewState, so they persist across postbacks. At
 * PreRender, DataBinder passes all seven values to Method.GetEditInfo. It then writes four
 * label/value pairs into tdr, encoding the values and not the labels. RowType decides where the
 * table breaks into rows.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
public class Usercontrols_EditInfo : UserControlBase
{
    protected HtmlTableCell tdr;

    /// <summary>
    /// This and the other string properties below store their value in ViewState. Each returns an
    /// empty string when it was never set.
    /// </summary>
    public string CreateBy
    {
        get
        {
            if (this.ViewState["CreateBy"] != null)
            {
                return this.ViewState["CreateBy"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            this.ViewState["CreateBy"] = value;
        }
    }
    public string CreateDate
    {
        get
        {
            if (this.ViewState["CreateDate"] != null)
            {
                return this.ViewState["CreateDate"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            this.ViewState["CreateDate"] = value;
        }
    }
    public string EditBy
    {
        get
        {
            if (this.ViewState["EditBy"] != null)
            {
                return this.ViewState["EditBy"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            this.ViewState["EditBy"] = value;
        }
    }
    public string EditDate
    {
        get
        {
            if (this.ViewState["EditDate"] != null)
            {
                return this.ViewState["EditDate"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            this.ViewState["EditDate"] = value;
        }
    }
    public string TableName
    {
        get
        {
            if (this.ViewState["TableName"] != null)
            {
                return this.ViewState["TableName"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            this.ViewState["TableName"] = value;
        }
    }
    public string NoField
    {
        get
        {
            if (this.ViewState["NoField"] != null)
            {
                return this.ViewState["NoField"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            this.ViewState["NoField"] = value;
        }
    }
    public string NoFieldValue
    {
        get
        {
            if (this.ViewState["NoFieldValue"] != null)
            {
                return this.ViewState["NoFieldValue"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            this.ViewState["NoFieldValue"] = value;
        }
    }
    /// <summary>
    /// The stored value is converted back through GetRowType.GetType. When it was never set, the
    /// layout defaults to One.
    /// </summary>
    public RowType RowType
    {
        get
        {
            if (this.ViewState["RowType"] != null)
            {
                return GetRowType.GetType(this.ViewState["RowType"]);
            }
            else
            {
                return Lorrolio.CRMS.Common.RowType.One;
            }
        }
        set
        {
            this.ViewState["RowType"] = value;
        }
    }
    /// <summary>
    /// Inline CSS inserted as given into each label cell's style attribute. The default gives an
    /// 80px right-aligned label.
    /// </summary>
    public string LabelStyle
    {
        get
        {
            if (this.ViewState["LabelStyle"] != null)
            {
                return this.ViewState["LabelStyle"].ToString();
            }
            else
            {
                return "width:80px;text-align: right;";
            }
        }
        set
        {
            this.ViewState["LabelStyle"] = value;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Binding at PreRender means values set during Load or in event handlers are already in
    /// ViewState when the table is built.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        DataBinder();
    }
    public void DataBinder()
    {
        System.Collections.Hashtable htb = Method.GetEditInfo(this.CreateBy, this.CreateDate, this.EditBy, this.EditDate, this.TableName, this.NoField, this.NoFieldValue);
        // A null or empty result leaves tdr as it was. Otherwise the keys CreateBy, CreateDate,
        // EditBy and EditDate are each read and converted with ToString.
        if (htb != null && htb.Count > 0)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<table><tr><td  style=\"" + LabelStyle + "\">创建人:</td><td>");
            str.Append(HttpUtility.HtmlEncode(htb["CreateBy"].ToString()) + "&nbsp;&nbsp;&nbsp;</td>");
            // Four puts each pair on its own row, giving four rows. Tow breaks only after the
            // creation time, giving two rows of two pairs. Any other RowType keeps all four pairs
            // in one row.
            if (this.RowType == RowType.Four)
            {
                str.Append("</tr><tr>");
            }
            str.Append("<td style=\"" + LabelStyle + "\" >创建时间:</td><td>");
            str.Append(HttpUtility.HtmlEncode(htb["CreateDate"].ToString()) + "&nbsp;&nbsp;</td>");
            // This break after the creation time is shared by Four and Tow.
            if (this.RowType == RowType.Four || this.RowType == RowType.Tow)
            {
                str.Append("</tr><tr>");
            }
            str.Append(" <td style=\"" + LabelStyle + "\">最后修改人:</td><td>");
            str.Append(HttpUtility.HtmlEncode(htb["EditBy"].ToString()) + "&nbsp;&nbsp;&nbsp;</td>");
            if (this.RowType == RowType.Four)
            {
                str.Append("</tr><tr>");
            }
            str.Append("<td style=\"" + LabelStyle + "\" >最后修改时间:</td><td>");
            str.Append(HttpUtility.HtmlEncode(htb["EditDate"].ToString()) + "&nbsp;&nbsp;</td></tr></table>");
            this.tdr.InnerHtml = str.ToString();
        }
    }
}
