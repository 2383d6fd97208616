/*
 * Lists one customer's phone numbers in a grid and opens ContactTelInfo dialogs to add, view or
 * edit them, using the op values new, view and edit in the URLs it builds. The customer key is
 * read from the query string once and kept in view state for every postback handler. Add and
 * delete are shown only when the customer-level check passes, and row binding reuses those
 * visibilities to lock edit icons and checkboxes. Each change handler rebinds the grid, which
 * closes the window if the customer no longer exists.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;

public class CustomerResource_ContactTelList : PageBase
{
    #region 控件
    protected HtmlHead Head1;
    protected KYGridView gvContactTelList;
    protected KYButton btnNew;
    protected KYButton btnDelete;
    protected KYButton btnClose;
    protected HtmlForm form1;

    CustPhonesBLL custPhonesbll = new CustPhonesBLL();

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.AuthorizationReview(ConstantEnum.UserControl.CUSTOMER); 
            InitMuti(); 
            // Without custkey nothing is bound and the add button gets no dialog, though the
            // delete confirm below is still wired.
            if (Request["custkey"] != null)
            {
                ViewState["custkey"] = Request["custkey"].ToString();

                string custAuth = AuthorizationForCust();
                // Combines the second character of the AuthorizationForCust string with
                // ValidateCustEsc for this customer and employee. The string needs at least two
                // characters or Substring throws.
                bool chk = CheckCustAuth(custAuth.Substring(1, 1), Authorization.ValidateCustEsc(ViewState["custkey"].ToString(), UserInfo.EMP_EMP_NO));
                btnNew.Visible = btnDelete.Visible = chk;

                // The customer key is URL-encoded here, and op=new makes the dialog add rather
                // than update.
                ShowModalDialog2(btnNew, "CustomerResource_ContactTelInfo", "CustomerResource/ContactTelInfo.aspx?op=new&custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 320, 290, true);

                BindGridView(ViewState["custkey"].ToString());
            }

            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvContactTelList.ClientID + "','" +
                GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        }
    }
    private void InitMuti()
    {
        // Headers for columns 2 to 5 are localized by index, so they depend on the grid's column
        // order.
        this.gvContactTelList.Columns[2].HeaderText = base.GetMutillanguage("CustomerResource_PhoneType");
        this.gvContactTelList.Columns[3].HeaderText = base.GetMutillanguage("CustomerResource_AreaCode");
        this.gvContactTelList.Columns[4].HeaderText = base.GetMutillanguage("CustomerResource_TelNo");
        this.gvContactTelList.Columns[5].HeaderText = base.GetMutillanguage("CustomerResource_ExtNo");
    }
    
    private void BindGridView(string custkey)
    {
        Cust cust = new Cust();
        CustBLL custBll = new CustBLL();
        cust = custBll.SearchCustByKey(custkey);
        // A customer that no longer exists closes the window through CloseWindow2 before the phone
        // list is read.
        if (cust == null)
        {
            ExecuteClientFunction("CloseWindow2()");
            return;
        }

        DataTable dt = custPhonesbll.GetList(custkey);
        if (dt != null)
        {
            gvContactTelList.DataSource = dt;
            gvContactTelList.DataBind();
            btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvContactTelList, "chkSelect");
        }
        else
        {
            btnDelete.Enabled = false;
        }
    }
    #region 事件处理
    protected void btnNew_Click(object sender, EventArgs e)
    {
        //更新列表显示
        if (ViewState["custkey"] != null)
        {
            // After the add dialog closes, rebinding shows the new row and the customer view is
            // refreshed.
            BindGridView(ViewState["custkey"].ToString());
            RefreshCustInfo2(ViewState["custkey"].ToString());
        }
    }

    #region gvContactTelList
    /// <summary>
    /// 数据绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvContactTelList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkSel = e.Row.FindControl("chkSelect") as CheckBox;
            Label lblcustkey = e.Row.FindControl("lblCustKey") as Label;
            LinkButton lbtnTelTypeName = e.Row.FindControl("lbtnTelTypeName") as LinkButton;
            Label lblKey = e.Row.FindControl("lblKey") as Label;
            ImageButton btnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            // The type link opens the row in view mode, which makes the dialog read-only. The
            // customer key and phone key come from the row's labels.
            ShowModalDialog2(lbtnTelTypeName, "CustomerResource_ContactTelInfo", "CustomerResource/ContactTelInfo.aspx?op=view&custkey=" + lblcustkey.Text.Trim() + "&key=" + lblKey.Text.Trim(), 320, 290, true);

            // btnNew.Visible carries the customer permission from first load. Without it the edit
            // icon is greyed and disabled, and the checkbox follows delete's visibility.
            bool chk = btnNew.Visible;
            chkSel.Enabled = btnDelete.Visible;

            if (!chk)
            {
                btnEdit.ImageUrl = "~/images/disedit.png";
                btnEdit.Enabled = false;
            }
            else
            {
                ShowModalDialog2(btnEdit, "CustomerResource_ContactTelInfo", "CustomerResource/ContactTelInfo.aspx?op=edit&custkey=" + lblcustkey.Text.Trim() + "&key=" + lblKey.Text.Trim(), 320, 290, true);
            }
        }
    }

    /// <summary>
    /// 点击编辑按钮更新列表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        //更新列表显示
        if (ViewState["custkey"] != null)
        {
            BindGridView(ViewState["custkey"].ToString());
            RefreshParent();
        }
    }

    /// <summary>
    /// 删除联系人
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in gvContactTelList.Rows)
        {
            CheckBox chk = (CheckBox)row.FindControl("chkSelect");
            if (chk != null && chk.Checked)
            {
                int key = Method.FixToInt(((Label)row.FindControl("lblKey")).Text);
                // A row whose phone was already removed is skipped silently rather than treated as
                // a failed delete.
                if (custPhonesbll.SearchCustPhonesByKey(key) != null)
                {
                    if (!custPhonesbll.Delete(key))
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                        // The first failed delete stops the loop. Earlier deletes remain, and the
                        // grid is rebound after the loop either way.
                        break;
                    }
                    
                    //记录日志
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerPhones_Edit, key.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);


                }
            }
        }
        //更新列表显示
        BindGridView(ViewState["custkey"].ToString());
        //删除后，右框架显示有更新
        RefreshCustInfo2(ViewState["custkey"].ToString());
    }
    #endregion

    protected void lbtnTelTypeName_Click(object sender, EventArgs e)
    {
        if (ViewState["custkey"] != null)
        {
            // Rebinds after the view dialog closes so the grid shows any change made in the
            // meantime.
            BindGridView(ViewState["custkey"].ToString());
        }
    }
    #endregion

}
