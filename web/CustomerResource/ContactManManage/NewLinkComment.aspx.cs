/*
 * Adds, edits or shows one comment on a contact person, keeping its mode, comment key and contact
 * key in ViewState across postbacks. On first load, a model query value selects edit or view of an
 * existing comment; BindData loads it and ViewPageStatus locks it. Without that value the page
 * starts in New mode for the LinkManId query value. btnSave_Click then adds or updates the comment
 * through CcmComments and reports back to the opening window through client script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

/// <summary>
/// 联系人用户意见
/// </summary>
public partial class CustomerResource_ContactManManage_NewLinkComment : PageBase
{
    /// <summary>
    /// 联系人意见业务逻辑
    /// </summary>
    protected CcmComments comments = new CcmComments();

    /// <summary>
    /// 得到意见标识
    /// </summary>
    public int CommentId
    {
        get {
            if (ViewState["CommId"] != null)
            {
                return Convert.ToInt32(ViewState["CommId"]);
            }
            // 0 means no stored comment key, and a page opened in New mode keeps this value.
            return 0;
        }
        set
        {
            ViewState["CommId"] = value;
        }
    }

    /// <summary>
    /// 联系人标识
    /// </summary>
    public string LinkManId
    {
        get
        {
            if (ViewState["LinkManId"] != null)
            {
                return ViewState["LinkManId"].ToString();
            }
            else {
                return string.Empty;
            }
        }
        set
        {
            ViewState["LinkManId"] = value;
        }
    }

    public string PageStatus
    {
        get
        {
            if (ViewState["Status"] != null)
            {
                return ViewState["Status"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            ViewState["Status"] = value;
        }
    }

    /// <summary>
    /// 查看视图
    /// </summary>
    private void ViewPageStatus()
    {
        // Any mode other than update or view, such as New, leaves the controls as they are.
        switch (PageStatus.ToLower())
        {
            case "update":
                txtComments.Enabled = true;
                break;
            case "view":
                txtComments.Enabled = false;
                btnSave.Visible = false;
                break;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // An Expires value of -1 marks the response as already expired, so the browser fetches a
        // fresh copy each time.
        Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            if (Request.QueryString["model"] != null)
            {
                PageStatus = Request.QueryString["model"];
                // Convert.ToInt32 gives 0 for a missing CommId and throws on non-numeric text.
                CommentId = Convert.ToInt32(Request.QueryString["CommId"]);
                BindData();
                ViewPageStatus();
            }
            else if (1 != null)
            {
                LinkManId = Request.QueryString["LinkManId"];
                // New is the only mode in which btnSave_Click adds a row.
                PageStatus = "New";
                txtUserId.Text = base.UserInfo.EmployeeName;
                txtUserTime.Text = System.DateTime.Now.ToShortDateString();
            }
            //编辑信息
            eiInfo.CreateBy = "CCO_CREATE_BY";
            eiInfo.CreateDate = "CCO_CREATE_DT";
            eiInfo.EditBy = "CCO_LST_MAINT_BY";
            eiInfo.EditDate = "CCO_LST_MAINT_DT";
            eiInfo.NoField = "CCO_KEY";
            // For a new comment this is 0, since CommentId is never set on that branch.
            eiInfo.NoFieldValue = CommentId.ToString();
            eiInfo.TableName = "CCM_COMMENTS";
            eiInfo.RowType = RowType.View;
            eiInfo.LabelStyle = "width:auto;text-align: left;";
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Text over 255 characters is cut to its first 255 before saving, e.g. 300 characters
        // become 255.
        if (txtComments.Text.Length > 255)
        {
            txtComments.Text = txtComments.Text.Substring(0, 255);
        }
        //新增用户意见
        if (PageStatus.Equals("New", StringComparison.OrdinalIgnoreCase))
        {
            // A new comment needs the contact's key, which is empty when the page was opened
            // without LinkManId.
            if (string.IsNullOrEmpty(LinkManId))
            {
                base.DisplayClientMessage("请先保存联系人信息.");
                return;
            }
            if (comments.Add(LinkManId, txtComments.Text, base.UserInfo.EmployeeID))
            {
                // Sets window.returnValue to true for the window that opened this page as a
                // dialog; the startup script then calls ConfirmMessage once the form has rendered.
                Page.ClientScript.RegisterClientScriptBlock(typeof(string),
                 "window",
                  "<script language=\"javascript\" type=\"text/javascript\">window.returnValue = true;</script>");
                Page.ClientScript.RegisterStartupScript(typeof(string),
                    "confirm", 
                    "<script language=\"javascript\" type=\"text/javascript\">ConfirmMessage()</script>"
                    );
                // Clearing the box lets another comment be entered without reopening the page.
                txtComments.Text = "";
            }
            else {
                base.DisplayClientMessage(string.Format(base.GetMessageByKey("STUDIO_ADD_FAILURE"), "用户意见"));
            }
        }

        //修改用户意见
        if (PageStatus.Equals("Update", StringComparison.OrdinalIgnoreCase))
        {
            // Uses the CommentId kept in ViewState; the modes exclude each other, so at most one
            // of the two blocks runs per click.
            if (comments.Update(CommentId, txtComments.Text, base.UserInfo.EmployeeID))
            {
                base.DisplayClientMessage(string.Format(base.GetMessageByKey("STUDIO_UPDATE_SUCCESS"), "用户意见"));
                // On success the script sets the return value and closes the dialog window.
                Page.ClientScript.RegisterClientScriptBlock(typeof(string),
                 "window",
                  "<script language=\"javascript\" type=\"text/javascript\">window.returnValue = true;window.close();</script>");
            }
            else {
                base.DisplayClientMessage(string.Format(base.GetMessageByKey("STUDIO_UPDATE_FAIL"), "用户意见"));
            }
        }
    }

    /// <summary>
    /// 绑定意见数据
    /// </summary>
    protected void BindData()
    {
        // Only the first row is used; with no rows the fields keep their current text.
        System.Data.DataTable dt = comments.GetListByKey(CommentId.ToString());
        if (dt.Rows.Count > 0)
        {
            txtComments.Text = dt.Rows[0]["CCO_CMNT_LINE"] == null ? string.Empty : dt.Rows[0]["CCO_CMNT_LINE"].ToString() ;
            // The creation date is shown as a short date in the server's current culture.
            txtUserTime.Text = dt.Rows[0]["CCO_CREATE_DT"] == null ? string.Empty: Convert.ToDateTime(dt.Rows[0]["CCO_CREATE_DT"]).ToShortDateString();
            txtUserId.Text = dt.Rows[0]["CCO_CREATE_BY"]==null ? string.Empty : dt.Rows[0]["CCO_CREATE_BY"].ToString();
        }
    }
}
