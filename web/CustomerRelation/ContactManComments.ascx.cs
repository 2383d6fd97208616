/*
 * Lists, deletes and links to editing the comments for one contact, identified by LinkManId. The
 * host must set LinkManId before the first load, because it lives in view state and BindBaseInfo
 * returns early on an empty id. Each bind fetches the contact's full comment table, binds it to
 * the grid and sets the pager's record count. The new, edit, delete and page-change paths all end
 * by rebinding. New and edit open NewLinkComment.aspx in a modal dialog.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;

public partial class CustomerRelation_ContactManComments : global::UserControlBase
{
    /// <summary>
    /// Kept in view state so it survives postbacks. It reads as an empty string until a value is
    /// set.
    /// </summary>
    public string LinkManId//联系人
    {
        get
        {
            if (this.ViewState["LinkManId"] != null)
            {
                return this.ViewState["LinkManId"].ToString();
            }
            return string.Empty;
        }
        set
        {
            this.ViewState["LinkManId"] = value;
        } 
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Runs on the first request only. Later requests rely on the grid's own view state
            // until a handler rebinds.
            BindBaseInfo(LinkManId);

            PageBase.ShowModalDialog(btnNew, "编辑联系人意见", "CustomerResource/ContactManManage/NewLinkComment.aspx?LinkManId=" + LinkManId, 360, 360, true);
        }

        // Runs on every request, postbacks included, so the showChecked script is emitted each
        // time the page renders.
        RegisterSelectAllCheckBox();
    }

    /// <summary>
    /// Passes straight through to the panel, so disabling it disables every control inside
    /// pnlControl.
    /// </summary>
    public bool Enabled
    {
        get { return pnlControl.Enabled; }
        set
        {
            pnlControl.Enabled = value;
        }
    }

    protected void BindBaseInfo(string ccmKey)
    {
        if (String.IsNullOrEmpty(ccmKey))
        {
            return;
        }

        CcmComments comment = new CcmComments();

        System.Data.DataTable dt = comment.GetList(ccmKey);
        gvComments.DataSource = dt;
        gvComments.DataBind();

        this.ViewState["DataSource"] = dt;

        // The whole table is bound, and its full row count goes to the pager. For example, 25
        // comments give a RecordCount of 25.
        AspNetPager1.RecordCount = dt.Rows.Count;
    }
    protected void gvComments_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        ImageButton btn = e.Row.FindControl("ibtnEdit") as ImageButton;
        // Header and footer rows have no ibtnEdit, so the null check keeps DataKeys from being
        // indexed with their row index.
        if (btn != null)
        {
            // The script returns the dialog's result. The image button's postback, and with it the
            // rebind in ibtnEdit_Click, goes ahead only when the dialog returns a true value.
            btn.OnClientClick = "return window.showModalDialog('../ContactManManage/NewLinkComment.aspx?CommId=" + gvComments.DataKeys[e.Row.RowIndex].Value + "&model=Update','','dialogWidth=360px;dialogHeight=360px')";
          
        }
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        BindBaseInfo(LinkManId);
    }

    /// <summary>
    /// Returns the signed-in user's name from UserInfo. It does not depend on any row's data.
    /// </summary>
    public string GetEmployeeName()
    {
        return UserInfo.EmployeeName;
    }

    private void RegisterSelectAllCheckBox()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script Language='javascript'> ");
        sb.Append("function showChecked(obj){");
        // Sets every checkbox in form1 to the clicked box's state, including checkboxes outside
        // this grid.
        sb.Append("for(var i=0;i<document.form1.elements.length;i++){");
        sb.Append("if (document.form1.elements[i].type==\"checkbox\"){");
        sb.Append("document.form1.elements[i].checked=obj.checked;}}}");
        sb.Append("</script>");
        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "selectAll", sb.ToString());
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        int delId = 0;

        CcmComments entity = new CcmComments();

        foreach (GridViewRow gr in gvComments.Rows)
        {
            CheckBox cbk = gr.FindControl("chkSelect") as CheckBox;

            // Every data row's template must contain chkSelect, or cbk is null here and this line
            // throws.
            if (cbk.Checked)
            {
                delId = Convert.ToInt32(gvComments.DataKeys[gr.RowIndex].Value);
                // Each ticked row is deleted separately, and each one shows its own success or
                // failure message.
                if (entity.Delete(delId))
                {
                    DisplayClientMessage(string.Format(GetMessageByKey("INFOR_0011"), "用户意见"));
                }
                else
                {
                    DisplayClientMessage(string.Format(GetMessageByKey("INFOR_0012"), "用户意见"));
                }
            }
        }
        // The rebind runs once, after all deletes, so the grid and pager count drop the removed
        // rows.
        BindBaseInfo(LinkManId);
    }
    protected void AspNetPager1_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        // The grid's page index is set before rebinding, so the new data binds at the chosen page.
        gvComments.PageIndex = e.NewPageIndex;
        BindBaseInfo(LinkManId);
    
    }
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        BindBaseInfo(LinkManId);
    }
}
