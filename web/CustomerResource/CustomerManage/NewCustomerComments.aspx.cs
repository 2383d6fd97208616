/*
 * Adds or edits one customer comment in a dialog. The model query value picks the mode: "update"
 * loads the comment named by CommId through BindData, and any other value starts a new comment for
 * CustId with the author and date filled in. CommentId, CustomerId and PageStatus keep this state
 * in view state across postbacks. btnSave_Click branches on PageStatus to call AddComments or
 * Update on the shared CustomerComments instance, then updates the customer's active date and
 * registers dialog scripts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerResource.Customer;
using System.Data.SqlClient;
using Lorrolio.CRMS.BLL.CustomerResource;
public partial class CustomerResource_CustomerManage_NewCustomerComments : PageBase
{
    /// <summary>
    /// One instance serves both the load and the save within a request.
    /// </summary>
    protected CustomerComments comments = new CustomerComments();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Page.IsPostBack == false)
        {
            this.Page.Response.Expires = -1;

            // model is required, because ToLower throws when it is missing; only "update", in any
            // case, loads an existing comment.
            if (Request.QueryString["model"].ToLower() == "update")
            {
                // The query value is stored as given, for example "UPDATE", and later checks
                // ignore case, so it still matches.
                this.PageStatus = Request.QueryString["model"];
                this.CommentId = Convert.ToInt32(Request.QueryString["CommId"]);
                // BindData sets CustomerId from the stored row, which the update later uses for
                // the active date.
                BindData();
                ViewPageStatus();
            }
            else
            {

                // Without CustId, PageStatus stays empty and btnSave_Click matches neither branch.
                if (Request.QueryString["CustId"] != null)
                {
                    CustomerId = Request.QueryString["CustId"];
                    this.PageStatus = "New";
                    // The box shows the employee's name, while AddComments is passed the
                    // EmployeeID.
                    this.txtUserId.Text = base.UserInfo.EmployeeName;
                    this.txtUserTime.Text = DateTime.Now.ToShortDateString();
                }
            }
            this.eiInfo.CreateBy = "CCO_CREATE_BY";
            this.eiInfo.CreateDate = "CCO_CREATE_DT";
            this.eiInfo.EditBy = "CCO_LST_MAINT_BY";
            this.eiInfo.EditDate = "CCO_LST_MAINT_DT";
            this.eiInfo.NoField = "CCO_KEY";
            // For a new comment CommentId is still 0, so eiInfo gets "0" as its key value.
            this.eiInfo.NoFieldValue = this.CommentId.ToString();
            this.eiInfo.TableName = "CUST_COMMENTS";
            this.eiInfo.RowType = RowType.EditAndDetailRow;
            this.eiInfo.LabelStyle = "width:auto;text-align: left;";
        }
    }

    /// <summary>
    ///  用户意见编号
    /// </summary>
    public int CommentId
    {
        get
        {
            // Reads 0 until a comment id has been stored.
            if (ViewState ["CommId"] != null )
            {
                return Convert .ToInt32 (ViewState["CommId"]) ;
            }
            return 0 ;
        }
        set
        {
            ViewState["CommId"] = value;
        }
    }

    /// <summary>
    /// 客户编号
    /// </summary>
    public string CustomerId
    {
        get
        {
            // Empty until set from the query or from the loaded row.
            if (ViewState["CustId"] != null)
            {
                return ViewState["CustId"].ToString();
            }
            return string.Empty;
        }
        set { ViewState["CustId"] = value; }
    }

    /// <summary>
    /// 页面状态
    /// </summary>
    public string PageStatus
    {
        get
        {
            if (ViewState["Status"] != null)
            {
                return ViewState["Status"].ToString();
            }
            return string.Empty;
        }

        set
        {
            ViewState["Status"] = value;
        }
    }

    /// <summary>
    /// 查看的时候隐藏按钮
    /// </summary>
    private void ViewPageStatus()
    {
        // Only update and view change controls; New or an empty status leaves them as they are.
        switch (this.PageStatus.ToLower())
        {
            case "update":
                this.txtComments.Enabled = true;
                break;
            case "view":
                this.txtComments.Enabled = false;
                this.btnSave.Visible = false;
                break;
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Text is cut to its first 255 characters before either save, so 300 characters are stored
        // as 255.
        if (txtComments.Text.Length > 255)
        {
            txtComments.Text = txtComments.Text.Substring(0, 255);
        }

        Lorrolio.CRMS.BLL.Customer cust = new Lorrolio.CRMS.BLL.Customer();
        //当状态为新建时，将客户用意见插入到数据库
        if (PageStatus.Equals("New", StringComparison.OrdinalIgnoreCase))
        {
            // A new comment needs a CustomerId; without one, a message is shown and nothing is
            // saved.
            if (string.IsNullOrEmpty(CustomerId))
            {
                this.DisplayClientMessage("请先保存客户信息.");
                return;
            }

            // The active date and the scripts follow only when AddComments reports success.
            if (comments.AddComments(CustomerId, txtComments.Text, UserInfo.EmployeeID))
            {
                cust.UpdateCustActiveDate(CustomerId, DateTime.Now);
                // returnValue is set to true for the dialog's opener, and the startup script calls
                // the client function ConfirmMessage.
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window",
                      "<script language=\"javascript\" type=\"text/javascript\">window.returnValue = true;</script>");
                this.Page.ClientScript.RegisterStartupScript(typeof(string), "confirm",
                      "<script language=\"javascript\" type=\"text/javascript\">ConfirmMessage()</script>");
                // The box is emptied so another comment can be entered.
                txtComments.Text = "";
            }
            else
            {
                DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_ADD_FAILURE"), "用户意见"));
            }
        }

        // PageStatus cannot be both New and Update, so at most one of the two branches runs.
        if (PageStatus.Equals("Update", StringComparison.OrdinalIgnoreCase))
        {
            if (comments.Update(this.CommentId, this.txtComments.Text, UserInfo.EmployeeID))
            {
                cust.UpdateCustActiveDate(CustomerId, DateTime.Now);
                DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_SUCCESS"), "用户意见"));

                // After a successful update the script sets returnValue and closes the dialog.
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window",
                 "<script language=\"javascript\" type=\"text/javascript\">window.returnValue = true;window.close();</script>");
            }
            else
            {
                DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_FAIL"), "用户意见"));
            }
        }
    }

    protected void BindData()
    {
        // With no rows, CustomerId and the boxes keep their current values.
        DataTable dt = comments.GetCommentByKey(this.CommentId);
        if (dt.Rows.Count > 0)
        {
            CustomerId = dt.Rows[0]["CCO_CUST_KEY"].ToString();
            // These checks test for a C# null; a DBNull gives an empty string from ToString, but
            // Convert.ToDateTime throws on DBNull.
            txtComments.Text = dt.Rows[0]["CCO_CMNT_LINE"] == null ? string.Empty : dt.Rows[0]["CCO_CMNT_LINE"].ToString();
            txtUserTime.Text = dt.Rows[0]["CCO_CREATE_DT"] == null ? string.Empty : Convert.ToDateTime(dt.Rows[0]["CCO_CREATE_DT"]).ToShortDateString();
            // The stored creator id is turned into a display name through GetEmpNameByID.
            txtUserId.Text = dt.Rows[0]["CCO_CREATE_BY"] == null ? string.Empty : Lorrolio.CRMS.Common.Method.GetEmpNameByID(dt.Rows[0]["CCO_CREATE_BY"].ToString());
        }
    }


}
