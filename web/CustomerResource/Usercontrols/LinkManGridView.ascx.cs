/*
 * Shows a contact-person grid whose data columns OnInit builds from the field list that
 * LinkMan.GetLinkManFields returns. The host page sets DataSource and calls DataBindToShow to fill
 * it. Options the host sets, such as the click-script templates, the checkbox locks and the flag
 * column position, live in ViewState. DataSource is a plain field, so it must be set again on
 * every request that binds. gvLink_RowDataBound wires each row's links and checkbox, SelectRowId
 * reads back the checked keys, and the edit image button raises Edit_OnClick.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Text;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.Common;

public partial class CustomerResource_Usercontrols_LinkManGridView : UserControlBase 
{
    /// <summary>
    /// Created in OnInit and used only to fetch the field list that drives column generation.
    /// </summary>
    private LinkMan Link;
    DataTable dataSource;
    public CustomerResource_Usercontrols_LinkManGridView()
    {

    }

    /// <summary>
    /// Format template for the name label's client onClick. {0} is replaced with the row's
    /// HiddenField1 value in gvLink_RowDataBound, so literal braces in the script must be doubled
    /// or string.Format throws.
    /// </summary>
    public string NavigateUrl
    {
        get 
        {
            if (ViewState["Url"] != null)
            {
                return ViewState["Url"].ToString();
            }
            return string.Empty; 
        }
        set 
        {
            ViewState["Url"] = value;
        }
    }

    public DataTable DataSource
    {
        get
        {
            return dataSource;
        }
        set
        {
            dataSource = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Emits a showChecked(obj) function that copies obj's checked state to every enabled checkbox
    /// in form1. Because the type and key are fixed, a second registration on the same page is
    /// ignored.
    /// </summary>
    private void RegisterSelectAllCheckBox()
    {
        StringBuilder sb = new StringBuilder();
        //注册客户端的 checkbox js
        sb.Append("<script Language='javascript'type='text/javascript'> ");
        sb.Append("function showChecked(obj){");
        sb.Append("for(var i=0;i<document.form1.elements.length;i++){");
        sb.Append("if (document.form1.elements[i].type==\"checkbox\"){");
        sb.Append("if(!document.form1.elements[i].disabled)");
        sb.Append("document.form1.elements[i].checked=obj.checked;}}}");
        sb.Append("</script>");
        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "selectAll", sb.ToString());
    }
    /// <summary>
    /// 返回 选中行的主键ID
    /// </summary>
    public  string SelectRowId
    {
        get
        {
            // Appends the HiddenField1 value and a comma for each checked, enabled row. For
            // example, keys 5 and 9 give "5,9,", and the trailing comma is then cut to give "5,9".
            // With no checked row the result is an empty string.
            string rows = string.Empty;
            foreach (GridViewRow row in gvLink.Rows)
            {
                CheckBox ch = row.FindControl("chkSelect") as CheckBox;
                if (ch!=null && ch.Checked && ch.Enabled)
                {
                    HiddenField @field = row.FindControl("HiddenField1") as HiddenField;
                    if (@field!=null)
                    {
                        rows = rows + @field.Value + ",";
                    }
                }
            }
            if (!string.IsNullOrEmpty(rows))
            {
                if (rows.LastIndexOf(",") != (rows.Length - 1))
                {
                    return rows;
                }
                else
                {
                    return rows.Substring(0, rows.Length -1);
                }
            }
            return "";
        }
    }

    /// <summary>
    /// 前端页面中的 EditOnClick
    /// </summary>
    public event EventHandler Edit_OnClick
    {
        add
        {
            // Handlers are kept in the control's Events list under EventEditKey, and OnEditClick
            // looks them up with the same key object.
            Events.AddHandler(EventEditKey, value);
        }
        remove
        {
            Events.RemoveHandler(EventEditKey, value);
        }
    }
    public static readonly object EventEditKey = new object();
    /// <summary>
    /// 页面UI上面点击事件方法
    /// </summary>
    /// <param name="e"></param>
    public virtual void OnEditClick(EventArgs e)
    {
        // Raises the event with the control itself as sender. When no handler is attached, nothing
        // happens.
        EventHandler handler = (EventHandler)Events[EventEditKey];
        if (null != handler)
        {
            handler(this, e);
        }
    }
    protected void ibtnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        OnEditClick(EventArgs.Empty);
    }

    /// <summary>
    /// Format template for the edit button's client onClick, filled with the row's HiddenField1
    /// value in the same way as NavigateUrl.
    /// </summary>
    public string EditClientScript
    {
        get
        {
            if (ViewState["EditClientScript"] != null)
            {
                return ViewState["EditClientScript"].ToString();
            }
            return string.Empty;
        }
        set
        {
            ViewState["EditClientScript"] = value;
        }
    }

    /// <summary>
    /// 是否显示复选框
    /// </summary>
    public bool CheckBoxColumn
    {
        get 
        {
            // A missing ViewState entry reads as false. When the value is true, OnInit hides the
            // grid's first column.
            return ViewState["CheckBoxColumn"] != null && Convert.ToBoolean(ViewState["CheckBoxColumn"]);
        }
        set
        {
            ViewState["CheckBoxColumn"] = value;
        }
    }
    protected void gvLink_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped, because only data rows carry a DataRowView to
        // read from.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //单位名称链接
            Label lb = e.Row.FindControl("lbName") as Label;
            //编辑链接
            ImageButton ibt = e.Row.FindControl("ibtnEdit") as ImageButton;
            // The link gets an empty NavigateUrl and is only styled like a link. The dialog URL
            // built below is handed to PageBase.ShowModalDialog2 instead.
            HyperLink hlCust = e.Row.FindControl("HyperLinkCust") as HyperLink;
            hlCust.NavigateUrl = "";
            hlCust.Style.Add("cursor", "hand");
            hlCust.ForeColor = System.Drawing.Color.Blue;
            hlCust.Font.Underline = true;
            //根据控件处理相关的 客户信息
            DataRowView drw = e.Row.DataItem as DataRowView;
            hlCust.Text = drw["cus_nm_line"].ToString();
            // For example, ccm_cust_key C001 and CUS_TYP_CD 1 give
            // CustomerInfoNew.aspx?CustKey=C001&CustType=1&Status=browse, which is passed on with
            // an 840 by 580 size.
            string url = "CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=browse";
            url = string.Format(url, drw["ccm_cust_key"].ToString(),drw["CUS_TYP_CD"].ToString());
            PageBase.ShowModalDialog2(hlCust, "客户概览", url, 840, 580, true);


            if (ibt != null)
            {
                // Users allowed to modify contacts get edit and name click scripts built from the
                // row key. Everyone else gets no script and sees the disabled edit image.
                if (Authorization.Validate(User_ID, Function.LINKMAN, Operate.MODIFY))
                {
                    HiddenField field = e.Row.FindControl("HiddenField1") as HiddenField;
                    if (field != null)
                    {
                        ibt.Attributes["onClick"] = string.Format(EditClientScript, field.Value);
                        lb.Attributes["onClick"] = string.Format(NavigateUrl, field.Value);
                    }
                }
                else
                {
                    ibt.ImageUrl = "~/images/disedit.png";
                }
            }
            

            // IsTabooCheckBox disables every row's checkbox, while IsStopMainLink disables only
            // rows whose flag cell reads True. A disabled box is skipped by SelectRowId and by the
            // client select-all.
            CheckBox cb = e.Row.FindControl("chkSelect") as CheckBox;
            if (IsTabooCheckBox)
            {
                cb.Enabled = false;
                cb.Checked = false;
            }
            // This test reads the raw bound text before the block below replaces it, so the two
            // blocks must stay in this order.
            if (IsStopMainLink && e.Row.Cells[FalgIndex].Text.Equals("True", StringComparison.CurrentCultureIgnoreCase))
            {
                cb.Enabled = false;
                cb.Checked = false;
            }
            // FalgIndex stays 0 when no CCM_CHIEFLY_FG field exists, and the >= 3 test then keeps
            // a leading cell from being overwritten. Only the exact texts True and False are
            // replaced.
            if (FalgIndex >= 3)
            {
                if (e.Row.Cells[FalgIndex].Text.Equals("True", StringComparison.CurrentCultureIgnoreCase))
                {
                    e.Row.Cells[FalgIndex].Text = base.GetMessageByKey("IS_MASTER_LINK_MAN");
                }
                else if (e.Row.Cells[FalgIndex].Text.Equals("False", StringComparison.CurrentCultureIgnoreCase))
                {
                    e.Row.Cells[FalgIndex].Text = base.GetMessageByKey("IS_NOT_MASTER_LINK_MAN");
                }
            }
        }
    }

    public Unit Width
    {
        get
        {
            return gvLink.Width;
        }
        set
        {
            gvLink.Width = value;
        }
    }

    public Unit Height
    {
        get
        {
            return gvLink.Height;
        }
        set
        {
            gvLink.Height = value;
        }
    }

    /// <summary>
    /// Binds whatever DataSource holds at call time, so DataSource must be set earlier in the same
    /// request.
    /// </summary>
    public void DataBindToShow()
    {
        gvLink.DataSource = DataSource;
        gvLink.DataBind();
    }

    public bool AllowPaging
    {
        get
        {
            return gvLink.AllowPaging;
        }
        set
        {
            gvLink.AllowPaging = value;
        }
    }

    public int PageSize
    {
        get
        {
            return gvLink.PageSize;
        }
        set
        {
            gvLink.PageSize = value;
        }
    }

    public bool PagerSettingsVisible
    {
        get
        {
            return gvLink.PagerSettings.Visible;
        }
        set
        {
            gvLink.PagerSettings.Visible = value;
        }
    }

    /// <summary>
    /// 禁用 checkbox
    /// </summary>
    public bool IsTabooCheckBox
    {
        get
        {
            return ViewState["Taboo"] != null && Convert.ToBoolean(ViewState["Taboo"]);
        }
        set
        {
            ViewState["Taboo"] = value;
        }
    }

    public bool IsStopMainLink
    {
        get
        {
            return ViewState["Stop"] != null && Convert.ToBoolean(ViewState["Stop"]);
        }
        set
        {
            ViewState["Stop"] = value;
        }
    }

    /// <summary>
    /// Cell index of the CCM_CHIEFLY_FG column, written by OnInit and read for each row during
    /// binding. A missing entry reads as 0.
    /// </summary>
    private int FalgIndex
    {
        get
        {
            if (ViewState["FalgIndex"] != null)
            {
                return Convert.ToInt32(ViewState["FalgIndex"]);
            }
            return 0;
        }
        set
        {
            ViewState["FalgIndex"] = value;
        }
    }
    /// <summary>
    /// Runs on every request, so the generated columns are rebuilt each time. Each field-list row
    /// appends one centred BoundField after the columns already declared on the grid.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        Link = new LinkMan();
        gvLink.AutoGenerateColumns = false;
        DataTable dt = Link.GetLinkManFields();
        int index = 0;
        foreach (DataRow row in dt.Rows)
        {
            // The CCM_NAME field also renames the header of existing column 2, and it still gets
            // its own generated column.
            if (row["SW_FIELD"].Equals("CCM_NAME"))
            {
                //副单位名称,
                gvLink.Columns[2].HeaderText = GetMutillanguage(Convert.ToString(row["SW_SHOW_NAME"] == null ? "" : row["SW_SHOW_NAME"]));
            }
            if (row["SW_FIELD"].Equals("CCM_CHIEFLY_FG"))
            {
                // The +4 offset turns the field's position into a cell position, which holds only
                // while exactly four columns precede the generated ones. For example, the flag as
                // the third field (index 2) gives cell 6.
                FalgIndex = index + 4;
                BoundField bd = new BoundField();
                // Convert.ToString turns a DBNull value into an empty string.
                bd.HeaderText = GetMutillanguage(Convert.ToString(row["SW_SHOW_NAME"] == null ? "" : row["SW_SHOW_NAME"]));
                bd.DataField = Convert.ToString(row["SW_FIELD"] == null ? "" : row["SW_FIELD"]);
                gvLink.Columns.Add(bd);
            }
            else
            {
                BoundField bf = new BoundField();
                bf.HeaderText = GetMutillanguage(Convert.ToString(row["SW_SHOW_NAME"] == null ? "" : row["SW_SHOW_NAME"]));
                bf.DataField = Convert.ToString(row["SW_FIELD"] == null ? "" : row["SW_FIELD"]);
                gvLink.Columns.Add(bf);
            }
            // These styles target the last column, which is the one either branch just added.
            gvLink.Columns[gvLink.Columns.Count - 1].HeaderStyle.VerticalAlign = VerticalAlign.Middle;
            gvLink.Columns[gvLink.Columns.Count - 1].HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
            gvLink.Columns[gvLink.Columns.Count - 1].ItemStyle.VerticalAlign = VerticalAlign.Middle;
            gvLink.Columns[gvLink.Columns.Count - 1].ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            index++;
        }
        if (CheckBoxColumn)
        {
            gvLink.Columns[0].Visible = false;
        }
    }

}
