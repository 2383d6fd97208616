/*
 * Shows a customer's requests and complaints in a small grid, with dialog links to open each item,
 * create a new request or complaint, and open the full request list. Headers, grid and dialogs are
 * set up on the first request, and only when the query carries custkey. Each button click just
 * rebinds the grid from that same custkey.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Data;


using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class CustomerResource_ServiceGrid : PageBase
{
    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack )
        {          
            // Button visibility depends only on add rights and is set whether or not custkey is
            // present.
            btnNewComplaint.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.抱怨, Operate.新增);
            btnNewRequest.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.客户需求, Operate.新增);
            if (Request["custkey"] != null)
            {
                // Header indexes 0 to 3 must match the column order in the markup.
                gvServiceInfo.Columns[0].HeaderText = GetMutillanguage("CustomerService_Subject");
                gvServiceInfo.Columns[1].HeaderText = GetMutillanguage("CustomerService_Date");
                gvServiceInfo.Columns[2].HeaderText = GetMutillanguage("CustomerResource_Type");
                gvServiceInfo.Columns[3].HeaderText = GetMutillanguage("CustomerService_RequestSatus");
             
                BindGrid();
                // The customer key is encoded before it goes into each dialog URL; the full-list
                // link trims it first.
                ShowModalDialog2(btnNewRequest, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=new&reqKey=&custkey=" + EncodeQueryValue(Request["custkey"].ToString()), 820, 801, true);
                ShowModalDialog2(btnNewComplaint, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=new&custkey=" + EncodeQueryValue(Request["custkey"].ToString()), 770, 690, true);
                ShowModalDialog2(btnRequest, "CustomerResource_ServiceProcess", "CustomerService/MoreRequstList.aspx?custkey=" + EncodeQueryValue(Request["custkey"].ToString().Trim()), 715, 530, true);

            }
        }
    }

    /// <summary>
    /// HttpUtility.UrlEncode leaves apostrophes as they are, so they are replaced with %27
    /// afterwards: a'b becomes a%27b.
    /// </summary>
    private static string EncodeQueryValue(string value)
    {
        return HttpUtility.UrlEncode(value).Replace("'", "%27");
    }
    #endregion
    #region BindGrid（绑定）
    /// <summary>
    /// 绑定
    /// </summary>
    private void BindGrid()
    {   
        CustBLL bll = new CustBLL();
        // Needs custkey in the request, since ToString is called on it. The raw key and the text
        // TOP 3 are passed to the query method.
        DataTable dt = bll.GetRequestAndComplaint(Request["custkey"].ToString(), "TOP 3");
        gvServiceInfo.DataSource = dt;
        gvServiceInfo.DataBind();
    }
    #endregion

    #region btnMoreCustomerRequest_Click
    /// <summary>
    /// Like the handlers below, this only rebinds the grid from the request's custkey.
    /// </summary>
    protected void btnRequest_Click(object sender, EventArgs e)
    {
        BindGrid();
        
    }
    #endregion

    #region btnNewRequest_Click
    protected void btnNewRequest_Click(object sender, EventArgs e)
    {
        BindGrid();
    }
    #endregion

    #region btnNewComplaint_Click
    protected void btnNewComplaint_Click(object sender, EventArgs e)
    {
        BindGrid();
    }
    #endregion

    #region lbtnSubject_Click（编辑）
    /// <summary>
    /// （编辑）
    /// </summary>
    protected void lbtnSubject_Click(object sender, EventArgs e)
    {
        BindGrid();
    }

    #endregion

    #region gvServiceInfo_RowDataBound（绑定）
    /// <summary>
    /// 绑定
    /// </summary>
    protected void gvServiceInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lnkSubject = e.Row.FindControl("lbtnSubject") as LinkButton;
            Label lblKey = e.Row.FindControl("lblKey") as Label;//ID
            Label lblType = e.Row.FindControl("lblType") as Label;//申请类型

            // Type 1 opens the request dialog with reqKey; any other value opens the complaint
            // dialog with compKey. Both use the row's lblKey text as the key.
            if (lblType.Text.Trim() == "1")
            {
                ShowModalDialog2(lnkSubject, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=view&reqKey=" + lblKey.Text, 820, 801, true);

            }
            else
            {
                ShowModalDialog2(lnkSubject, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=view&compKey=" + lblKey.Text, 770, 690, true);
            }
        }
    }
    #endregion
}
