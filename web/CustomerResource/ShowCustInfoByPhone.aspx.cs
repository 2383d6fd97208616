/*
 * Lists the customers whose phone matches an incoming call number given in the query string, along
 * with the call number and time. If the search returns exactly one row and the user may see it,
 * the page redirects straight to that customer's view page instead of showing the list. Otherwise
 * each row's name link opens the customer dialog, or is disabled, depending on the view right and
 * the row's relation value. The New Customer button opens a creation dialog. Its postback then
 * opens the edit dialog for a customer key found in Session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.Common.Controls;
using System.Collections.Generic;
using System.Data.SqlClient;
public partial class CustomerResource_ShowCustInfoByPhone :
    PageBase
{
    private CustBLL custbll = new CustBLL();
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblCallNo1;
    protected System.Web.UI.WebControls.Label lblCallNo;
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblCallTime1;
    protected System.Web.UI.WebControls.Label lblCallTime;
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvCustList;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNewCust;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnClose;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hfSortField;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hfSortDirection;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnEscOwner;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    #region 属性
    /// <summary>
    /// Stored in ViewState so the value survives postbacks; it reads as an empty string until set.
    /// </summary>
    public string CallNum
    {
        get
        {
            if (ViewState["CallNum"] != null)
            {
                return ViewState["CallNum"].ToString();
            }
            return "";
        }
        set
        {
            ViewState["CallNum"] = value;
        }
    }

    public string CallTime
    {
        get
        {
            if (ViewState["CallTime"] != null)
            {
                return ViewState["CallTime"].ToString();
            }
            return "";
        }
        set
        {
            ViewState["CallTime"] = value;
        }
    }

    #endregion

    #region 初始化/变更
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            // Without a call number nothing is set up: the labels, the grid and the dialogs stay
            // uninitialized.
            if (Request.QueryString["CallNum"] == null)
            {
                return;
            }

            this.CallNum = Request.QueryString["CallNum"];
            this.CallTime = Request.QueryString["CallTime"] == null ? "" : Request.QueryString["CallTime"];
            // Both values come from the query string, so they are HTML-encoded before being shown.
            this.lblCallNo.Text = HttpUtility.HtmlEncode(this.CallNum);
            this.lblCallTime.Text = HttpUtility.HtmlEncode(this.CallTime);

            //根据参数设置页面
            InitMuti();
            BindGrid(this.CallNum);

            // 添加关闭按键的提示信息
            CloseConfirm(this.btnClose, RESOURCE_COMMON_BUTTONS.COMMON_Button_Close, "");

            //新建客户模态窗口
            ShowModalDialog2(btnNewCust, COMMON_MODULES.CustomerResource_CustomerInfo, "CustomerResource/NewCustInfo.aspx?CallNum=" + HttpUtility.UrlEncode(this.CallNum), 455, 620, true);
        }
    }

    /// <summary>
    /// 绑定GridView
    /// </summary>
    private void BindGrid(string CallNum)
    {
        // The search takes both the phone number and the current employee number.
        DataSet ds = custbll.SearchCustsByPhone(CallNum,this.UserInfo.EMP_EMP_NO);

        this.gvCustList.DataSource = ds;
        gvCustList.DataBind();

        // 当只有一条数据时，直接转入客户信息编辑页面
        if (this.gvCustList.Rows.Count.Equals(1))
        {
            HiddenField hfCustKey = gvCustList.Rows[0].FindControl("hfCustKey") as HiddenField;
            Label lblRel = gvCustList.Rows[0].FindControl("lblRel") as Label;

            // Users without the view right are sent on only when the row's relation value, read as
            // an integer, is above zero. Otherwise they stay on the list.
            if (!Authorization.Validate(this.UserInfo.USER_ID, UserControl._10070_CUSTOMER_INFO_EDIT, Operate._2_VIEW))
            {
                // 以无查看权限的身份查看客户 且 查看人为客户的销售负责人
                if (Method.FixToInt(lblRel.Text) > 0)
                {
                    Response.Redirect("EditCustInfo.aspx?op=view&custkey=" + hfCustKey.Value);
                }
            }
            else
            {
                Response.Redirect("EditCustInfo.aspx?op=view&custkey=" + hfCustKey.Value);
            }
        }
    }

    /// <summary>
    /// Indexes 0 to 6 must match the column order in the grid markup.
    /// </summary>
    private void InitMuti()
    {
        this.gvCustList.Columns[0].HeaderText = GetMutillanguage("CustomerResource_CustName");
        this.gvCustList.Columns[1].HeaderText = GetMutillanguage("CustomerResource_CustomerType");
        this.gvCustList.Columns[2].HeaderText = GetMutillanguage("CustomerResource_CustLevel");
        this.gvCustList.Columns[3].HeaderText = GetMutillanguage("CustomerResource_CustStatus");
        this.gvCustList.Columns[4].HeaderText = GetMutillanguage("CustomerResource_RelationMgr");
        this.gvCustList.Columns[5].HeaderText = GetMutillanguage("CustomerResource_Contact");
        this.gvCustList.Columns[6].HeaderText = GetMutillanguage("CustomerResource_CustomerTel");
    }
    #endregion

    #region 事件
    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtnCustomerName = e.Row.FindControl("lbtnCustomerName") as LinkButton;
            Label lblCustKey = e.Row.FindControl("lblCustKey") as Label;
            Label lblCustName = e.Row.FindControl("lblCustName") as Label;
            Label lblRel = e.Row.FindControl("lblRel") as Label;

            // The same rule as the single-row redirect: with the view right the link always opens
            // the dialog. Without it the link opens the dialog only when the relation value is
            // above zero, and is disabled otherwise.
            if (!Authorization.Validate(this.UserInfo.USER_ID, UserControl._10070_CUSTOMER_INFO_EDIT, Operate._2_VIEW))
            {
                // 以无查看权限的身份查看客户 且 查看人为客户的销售负责人
                if (Method.FixToInt(lblRel.Text) > 0)
                {
                    ShowModalDialog2(lbtnCustomerName, COMMON_MODULES.CustomerResource_CustomerInfo, "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + lblCustKey.Text, 928, 712, true);
                }
                else
                {
                    lbtnCustomerName.Enabled = false;
                }
            }
            else
            {
                ShowModalDialog2(lbtnCustomerName, COMMON_MODULES.CustomerResource_CustomerInfo, "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + lblCustKey.Text, 928, 712, true);
            }
        }
    }

    /// <summary>
    /// 新客户弹窗的关闭事件
    /// </summary>
    protected void btnNewCust_Click(object sender, EventArgs e)
    {
        // The edit dialog opens only when Session holds a non-empty customer key. If the dialog
        // returns a true value, the page reloads itself.
        if (this.Session["ShowMore_CustKey"] != null && !string.IsNullOrEmpty(this.Session["ShowMore_CustKey"].ToString()))
        {
            // IE7 gets a 922×666 dialog; every other browser gets 928×712.
            if (HttpContext.Current.Request.Browser.Type.ToUpper() == "IE7")
            {
                ExecuteClientFunction("var returnFlg = showModalDialog('../ModalDialogFrame.aspx?title=" + COMMON_MODULES.CustomerResource_CustomerInfo + "&linkPath=CustomerResource/EditCustInfo.aspx&op=edit&custkey=" + this.Session["ShowMore_CustKey"].ToString() + "','window','dialogWidth:922px;dialogHeight:666px');if(returnFlg)window.location.href=window.location.href;");
            }
            else
            {
                ExecuteClientFunction("var returnFlg = showModalDialog('../ModalDialogFrame.aspx?title=" + COMMON_MODULES.CustomerResource_CustomerInfo + "&linkPath=CustomerResource/EditCustInfo.aspx&op=edit&custkey=" + this.Session["ShowMore_CustKey"].ToString() + "','window','dialogWidth:928px;dialogHeight:712px');if(returnFlg)window.location.href=window.location.href;");
            }
        }
        // The key is always removed, so it can open the edit dialog at most once, and a later
        // click finds no stale key.
        this.Session.Remove("ShowMore_CustKey");
    }


    #endregion
}
