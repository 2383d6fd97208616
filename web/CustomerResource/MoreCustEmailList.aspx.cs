/*
 * Shows a paged list of email records linked to one customer, and lets a user with delete
 * permission remove the link between selected emails and that customer. The customer key from the
 * query string is kept in view state. BindGridView uses it to build the email query filter, fill
 * the grid and set the pager from a total count returned by reference. The delete right is read
 * once on first load and stored in view state through DeleteAuth. Later requests reuse it to hide
 * the delete button and to enable row checkboxes. Handlers that change data rebind from page 1 and
 * set window.returnValue on the client.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using ValraLix;

public partial class CustomerResource_MoreCustEmailList : PageBase
{
    EmailBLL emailBll = new EmailBLL();
    EmailRelationBLL erBll = new EmailRelationBLL();
    /// <summary>
    /// Passed as the third argument when each row's recipient list is fetched.
    /// </summary>
    private const int MaxNumber = 20;

    /// <summary>
    /// Kept in view state so the value computed on first load survives postbacks; reads as false
    /// until set.
    /// </summary>
    public bool DeleteAuth
    {
        get
        {
            if (ViewState["DeleteAuth"] == null) return false;
            return (bool)ViewState["DeleteAuth"];
        }
        set { ViewState["DeleteAuth"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.AuthorizationReview(ConstantEnum.UserControl.CUST_CONTACT_COMMUNICAT);
            DeleteAuth = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_CONTACT_COMMUNICAT, ConstantEnum.Operate.DELETE);

            InitMuti();

            if (Request["custkey"] != null)
            {
                ViewState["custkey"] = Request["custkey"].ToString();
                BindGridView(1);
            }
            // The confirm script is given the literal id gvCommunicat, not the grid's ClientID.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvCommunicat','" +
                                                                    base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" +
                                                                    base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            base.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            if (!DeleteAuth)
            {
                btnDelete.Visible = false;
            }
        }
    }

    /// <summary>
    /// Headers are set for columns 1 to 5 by position, so the markup's column order must match.
    /// </summary>
    private void InitMuti()
    {
        gvCommunicat.Columns[1].HeaderText = this.GetMutillanguage("CustomerService_Subject");
        gvCommunicat.Columns[2].HeaderText = this.GetMutillanguage("CustomerResource_EmailSender");
        gvCommunicat.Columns[3].HeaderText = this.GetMutillanguage("CustomerResource_EmailTo"); ;
        gvCommunicat.Columns[4].HeaderText = this.GetMutillanguage("CustomerResource_RelationMgr");
        gvCommunicat.Columns[5].HeaderText = this.GetMutillanguage("SystemSetting_SendDateTime"); 
    }


    /// <summary>
    /// 初始化
    /// </summary>
    private void BindGridView(int pageIndex)
    {
        int count = 0;
        //客户是否删除
        ViewState["IsCustDel"] = null;
        Cust c = new CustBLL().SearchCustByKey(ViewState["custkey"].ToString());
        // When the customer is not found, the window closes and the grid keeps whatever it held
        // before.
        if (c == null)
        {
            this.ExecuteClientFunction("CloseWindow()");
            return;
        }
        //显示联系记录
        StringBuilder sb = new StringBuilder();
        // Single quotes in the key are doubled so the value stays inside the N'' literal; for
        // example, ab'c becomes N'ab''c'.
        sb.Append(" AND er.ER_CUST_KEY=N'"+ViewState["custkey"].ToString().Replace("'", "''") + "'");

        DataTable dt = new DataTable() ;
        int stype = 1;
        // count is filled by reference with the total number of matching records, which the pager
        // uses to work out its page count.
        dt = emailBll.GetMailList(PageBase.DefaultPageSize, pageIndex, "", UserInfo.EMP_EMP_NO, sb.ToString(), ref count, stype);

        gvCommunicat.DataSource = dt;
        gvCommunicat.DataBind();
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvCommunicat, "chkSelect");
        //绑定分页控件
        pager.PageSize = PageBase.DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = count;
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }


    /// <summary>
    /// 当页面更改时执行操作
    /// </summary>
    protected void pager_PageChanged(object src, PageChangedEventArgs e)
    {
        pager.CurrentPageIndex = e.NewPageIndex;

        BindGridView(pager.CurrentPageIndex);
    }


    protected void btnNew_Click(object sender, EventArgs e)
    {
        BindGridView(1);
        this.ExecuteClientFunction("window.returnValue=true;");
    }

    protected void gvCommunicat_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lnkSubject = e.Row.FindControl("lnkSubject") as LinkButton;
            HiddenField hfEmailKey = e.Row.FindControl("hfEmailKey") as HiddenField;
            

            CheckBox cbxSelect = (CheckBox)e.Row.FindControl("chkSelect");

            //收件人
            Label lblToEmails = e.Row.FindControl("lblToEmails") as Label;
            // Recipients are fetched per row by email key, so each bound row makes one extra call.
            lblToEmails.Text = emailBll.GetEmailsByEmailType(1, Method.FixToInt(hfEmailKey.Value), MaxNumber);

            //打开新窗口显示详细信息
            ShowModalDialog2(lnkSubject, "COMMON_LABLE_MAILRECORD", "CustomerResource/EmailRecordInfo.aspx?op=0&emailKey=" + hfEmailKey.Value, 880, 700, true);

            //不可删除
            if (cbxSelect != null)
            {
                // Without the delete right, rows cannot be selected, in line with the hidden
                // delete button.
                cbxSelect.Enabled = DeleteAuth;
            }
        }
    }

    /// <summary>
    /// Only the link between each checked email and this customer is cleared, and the change is
    /// logged as an update of the email relation, not a delete; the list then returns to page 1.
    /// </summary>
    protected void btnDeleteLog_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gvr in gvCommunicat.Rows)
        {
            HiddenField hfEmailKey = gvr.FindControl("hfEmailKey") as HiddenField;

            CheckBox cbxSelect = (CheckBox)gvr.FindControl("chkSelect");

            // Rows that lack the hidden key or the checkbox are skipped.
            if (hfEmailKey != null && cbxSelect != null && cbxSelect.Checked == true)
            {
                //清除关联
                erBll.ClearRel(Method.FixToInt(hfEmailKey.Value), ViewState["custkey"].ToString());

                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.EMAIL_RELATION, hfEmailKey.Value,
                UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
            }
        }
        BindGridView(1);
        //重新绑定主页面的Gridview
        this.ExecuteClientFunction("window.returnValue=true;");
    }
    
}
