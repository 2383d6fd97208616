/*
 * Renders a small HTML table showing who created and last edited a record, and when. The caller
 * sets the creator, the dates, the table name, the key field and the key value through
 * ViewState-backed properties. OnPreRender then calls DataBinder, which passes them to
 * Method.GetEditInfo and writes the returned CreateBy, CreateDate, EditBy and EditDate values into
 * tdr. RowType decides where the four label/value pairs break into rows, and Nowrap decides which
 * cells get the nowrap attribute.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using System.Text;
using Lorrolio.CRMS.Common.Controls;

public partial class Usercontrols_EditInfo : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 创建人
    /// </summary>
    public string CreateBy
    {
        get
        {
            if (this.ViewState["CreateBy"] != null)
                return this.ViewState["CreateBy"].ToString();
            else
                return string.Empty;
        }
        set
        {
            this.ViewState["CreateBy"] = value;
        }
    }

    /// <summary>
    /// 创建日期
    /// </summary>
    public string CreateDate
    {
        get
        {
            if (this.ViewState["CreateDate"] != null)
                return this.ViewState["CreateDate"].ToString();
            else
                return string.Empty;
        }
        set
        {
            this.ViewState["CreateDate"] = value;
        }
    }

    /// <summary>
    /// 修改人
    /// </summary>
    public string EditBy
    {
        get
        {
            if (this.ViewState["EditBy"] != null)
                return this.ViewState["EditBy"].ToString();
            else
                return string.Empty;
        }
        set
        {
            this.ViewState["EditBy"] = value;
        }
    }

    /// <summary>
    /// 修改日期
    /// </summary>
    public string EditDate
    {
        get
        {
            if (this.ViewState["EditDate"] != null)
                return this.ViewState["EditDate"].ToString();
            else
                return string.Empty;
        }
        set
        {
            this.ViewState["EditDate"] = value;
        }
    }

    /// <summary>
    /// 表名
    /// </summary>
    public string TableName
    {
        get
        {
            if (this.ViewState["TableName"] != null)
                return this.ViewState["TableName"].ToString();
            else
                return string.Empty;
        }
        set
        {
            this.ViewState["TableName"] = value;
        }
    }

    /// <summary>
    /// 表名的字段名称
    /// </summary>
    public string NoField
    {
        // Passed to Method.GetEditInfo together with TableName, NoFieldValue and the four explicit
        // values.
        get
        {
            if (this.ViewState["NoField"] != null)
                return this.ViewState["NoField"].ToString();
            else
                return string.Empty;
        }
        set
        {
            this.ViewState["NoField"] = value;
        }
    }
    /// <summary>
    /// 字段名的值
    /// </summary>
    public string NoFieldValue
    {
        get
        {
            if (this.ViewState["NoFieldValue"] != null)
                return this.ViewState["NoFieldValue"].ToString();
            else
                return string.Empty;
        }
        set
        {
            this.ViewState["NoFieldValue"] = value;
        }
    }
    /// <summary>
    /// 排版模式
    /// </summary> 
    public RowType RowType
    {
        // Converts the stored value back through GetRowType.GetType; when unset, all four pairs
        // share one row.
        get
        {
            if (this.ViewState["RowType"] != null)
                return GetRowType.GetType(this.ViewState["RowType"]);
            else
                return RowType.OneRow;
        }
        set
        {
            this.ViewState["RowType"] = value;
        }
    }
    public string LabelStyle
    {
        get
        {
            // The default gives labels a fixed 80px right-aligned cell; the value goes into a
            // style attribute exactly as given, with no encoding.
            if (this.ViewState["LabelStyle"] != null)
                return this.ViewState["LabelStyle"].ToString();
            else
                return "width:80px;text-align: right;";
        }
        set
        {
            this.ViewState["LabelStyle"] = value;
        }
    }
    public bool Nowrap
    {
        get
        {
            if (this.ViewState["Nowrap"] != null)
            {
                // The stored bool round-trips through its string form "True" or "False", which
                // Convert.ToBoolean parses; unset means false.
                return Convert.ToBoolean(this.ViewState["Nowrap"].ToString());
            }
            return false;
        }
        set
        {
            this.ViewState["Nowrap"] = value;
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        // Building at PreRender means property values set during Load or in control events are
        // used; the markup is rebuilt on every request.
        base.OnPreRender(e);
        DataBinder();
    }


    /// <summary>
    /// 取得相关信息，创建人，建立日，最后修改人，最后修改日
    /// </summary>
    public void DataBinder()
    {

        // The result is used only when it holds entries; otherwise tdr keeps its current contents.
        Hashtable ht = Lorrolio.CRMS.Common.Method.GetEditInfo(CreateBy, CreateDate, EditBy, EditDate, TableName, NoField, NoFieldValue);
        if (ht != null && ht.Count > 0)
        {
            StringBuilder scri = new StringBuilder();
            // Without Nowrap, only the last label/value pair gets nowrap; with it, every cell
            // does, and the layout is otherwise the same.
            if (!Nowrap)
            {
                scri.Append("<table><tr><td  valign=\"bottom\" style=\"" + LabelStyle + "\">" + GetMutillanguageWithColonForScript("COMMON_EditInfo_CreateBy") + "</td><td>");
                // Database values are HTML-encoded, while labels from
                // GetMutillanguageWithColonForScript are inserted as returned.
                scri.Append(HttpUtility.HtmlEncode(ht["CreateBy"].ToString()) + "&nbsp;&nbsp;&nbsp;</td>");
                // Row breaks follow RowType: OneRow puts all four pairs in one row; TwoRow breaks
                // only after the creation date, giving a creator row and an editor row; FourRow
                // breaks after each pair, giving four rows.
                if (RowType == RowType.FourRow)
                {
                    scri.Append("</tr><tr>");
                }
                scri.Append("<td valign=\"bottom\"  style=\"" + LabelStyle + "\" >" + GetMutillanguageWithColonForScript("COMMON_EditInfo_CreateDT") + "</td><td>");
                scri.Append(HttpUtility.HtmlEncode(ht["CreateDate"].ToString()) + "&nbsp;&nbsp;</td>");
                if (RowType == RowType.FourRow || RowType == RowType.TwoRow)
                {
                    scri.Append("</tr><tr>");
                }
                scri.Append(" <td valign=\"bottom\" style=\"" + LabelStyle + "\">" + GetMutillanguageWithColonForScript("COMMON_EditInfo_EditBy") + "</td><td>");
                scri.Append(HttpUtility.HtmlEncode(ht["EditBy"].ToString()) + "&nbsp;&nbsp;&nbsp;</td>");
                if (RowType == RowType.FourRow)
                {
                    scri.Append("</tr><tr>");
                }
                scri.Append("<td valign=\"bottom\" style=\"" + LabelStyle + "\" nowrap=\"nowrap\">" + GetMutillanguageWithColonForScript("COMMON_EditInfo_EditDT") + "</td><td nowrap=\"nowrap\">");
                scri.Append(HttpUtility.HtmlEncode(ht["EditDate"].ToString()) + "&nbsp;&nbsp;</td></tr></table>");
            }
            else
            {
                // Same structure and RowType breaks as the branch above, with nowrap on every
                // label and value cell.
                scri.Append("<table><tr><td  valign=\"bottom\" style=\"" + LabelStyle + "\" nowrap=\"nowrap\">" + GetMutillanguageWithColonForScript("COMMON_EditInfo_CreateBy") + "</td><td nowrap=\"nowrap\">");
                scri.Append(HttpUtility.HtmlEncode(ht["CreateBy"].ToString()) + "&nbsp;&nbsp;&nbsp;</td>");
                if (RowType == RowType.FourRow)
                {
                    scri.Append("</tr><tr>");
                }
                scri.Append("<td valign=\"bottom\"  style=\"" + LabelStyle + "\" nowrap=\"nowrap\" >" + GetMutillanguageWithColonForScript("COMMON_EditInfo_CreateDT") + "</td><td nowrap=\"nowrap\">");
                scri.Append(HttpUtility.HtmlEncode(ht["CreateDate"].ToString()) + "&nbsp;&nbsp;</td>");
                if (RowType == RowType.FourRow || RowType == RowType.TwoRow)
                {
                    scri.Append("</tr><tr>");
                }
                scri.Append(" <td valign=\"bottom\" style=\"" + LabelStyle + "\" nowrap=\"nowrap\" >" + GetMutillanguageWithColonForScript("COMMON_EditInfo_EditBy") + "</td><td nowrap=\"nowrap\">");
                scri.Append(HttpUtility.HtmlEncode(ht["EditBy"].ToString()) + "&nbsp;&nbsp;&nbsp;</td>");
                if (RowType == RowType.FourRow)
                {
                    scri.Append("</tr><tr>");
                }
                scri.Append("<td valign=\"bottom\" style=\"" + LabelStyle + "\" nowrap=\"nowrap\" >" + GetMutillanguageWithColonForScript("COMMON_EditInfo_EditDT") + "</td><td nowrap=\"nowrap\">");
                scri.Append(HttpUtility.HtmlEncode(ht["EditDate"].ToString()) + "&nbsp;&nbsp;</td></tr></table>");
            }
            // InnerHtml replaces the cell's contents each time this runs.
            this.tdr.InnerHtml = scri.ToString();
        }
    }
}
