/*
 * Shows a customer's latest SMS records, with the customer key taken from the query string, and
 * links each message and recipient to detail dialogs. BindGrid runs on every request and loads the
 * messages. It then calls BindRecipition, which adds a contact link and a phone label to each row.
 * Because those controls are created in code, they must be rebuilt on each postback with the same
 * IDs for their Click handler, RefreshGridView, to fire.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

public partial class CustomerResource_SMSRecordGrid : PageBase
{
    private SMSRecordBL smsBl = new SMSRecordBL();
    private CustContactManBLL ccmBLL = new CustContactManBLL();

    /// <summary>
    /// 取得App范围内的方法
    /// </summary>
    /// <value></value>
    protected ASP.Global ApplicationInstance
    {
        get { return (ASP.Global)this.Context.ApplicationInstance; }
    }

    /// <summary>
    /// 个性化设置选项卡
    /// </summary>
    /// <value></value>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Headers and the "more" dialog link are set once, and only when a customer key is given.
        if (!IsPostBack && Request["custkey"] != null)
        {
            //mutillanguage
            gvSMSList.Columns[0].HeaderText = GetMutillanguage("SystemSetting_SMSContent");
            gvSMSList.Columns[1].HeaderText = GetMutillanguage("SystemSetting_SMSRecipient");
            gvSMSList.Columns[2].HeaderText = GetMutillanguage("SystemSetting_Sender");
            gvSMSList.Columns[3].HeaderText = GetMutillanguage("SystemSetting_SendDateTime");
            gvSMSList.Columns[4].HeaderText = GetMutillanguage("SMS_SendStatus");

            BindGrid();

            //调转到更多短信
            PageBase.ShowModalDialog2(this.btnMore, "Cust_Relation_SMS", "CustomerResource/SMSRecordMore.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"]), 715, 530, true);
        }
        // Binding on postbacks too recreates the dynamic contact links before postback events are
        // raised.
        BindGrid();
    }

    /// <summary>
    /// 刷新当前页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void RefreshGridView(object sender, EventArgs e)
    {
        BindGrid();
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void BindGrid()
    {
        // The key is quote-doubled to stay inside the SQL literal, and a missing key is sent as an
        // empty string.
        DataTable dt = smsBl.GetTopThreeSMS(" AND sr.SMS_CUST_KEY='" + (Request["custkey"] ?? "").Replace("'", "''") + "' ", "");
        this.gvSMSList.DataSource = dt;
        this.gvSMSList.DataBind();

        //绑定联系人信息
        BindRecipition();

    }

    /// <summary>
    /// 绑定查看内容
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvSMSList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtnSMSContent = e.Row.FindControl("lbtnSMSContent") as LinkButton;
            HiddenField hfSMSKey = e.Row.FindControl("hfSMSKey") as HiddenField;

            //查看短信
            PageBase.ShowModalDialog2(lbtnSMSContent, "COMMON_LABLE_SMSRECORD", "CustomerResource/SMSRecordInfo.aspx?op=0&smsKey=" + hfSMSKey.Value, 494, 354, true);
        }
    }


    /// <summary>
    /// 绑定联系人信息
    /// </summary>
    private void BindRecipition()
    {
        // Each row's cell 1 gets the contact name link, if one is found, followed by the phone
        // label.
        foreach (GridViewRow gvr in this.gvSMSList.Rows)
        {
            //取出ccmkey
            HiddenField hfCcm = gvr.FindControl("hfCcmKey") as HiddenField;
            //取出电话
            HiddenField hfPhone = gvr.FindControl("hfPhone") as HiddenField;

            //根据ccmkey取出客户信息
            CustContactMan ccm = ccmBLL.GetCustContactManByKey(hfCcm.Value);

            if (ccm != null)
            {
                //加载联系人姓名，之后加载电话
                LinkButton lb = new LinkButton();
                // IDs derive from the row index so each request produces the same IDs, letting a
                // postback from the link be matched to it.
                lb.ID = "lbtnCCMName_" + gvr.RowIndex.ToString();
                lb.Text = ccm.CCM_NAME;
                //注：参数获取的是ccmKey
                lb.Click += new EventHandler(RefreshGridView);

                //给控件添加至客户名称列中
                gvr.Cells[1].Controls.Add(lb);

                //获得客户主键
                if (!string.IsNullOrEmpty(ccm.CCM_CUST_KEY))
                {
                    // 绑定联系人弹出窗口
                    PageBase.ShowModalDialog2(lb, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + ccm.CCM_CUST_KEY + "&key=" + ccm.CCM_KEY, PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
                }
                else
                {
                    // Without a customer key no dialog URL can be built, so the link is hidden but
                    // still added.
                    lb.Visible = false;
                }

            }

            //联系人信息的电话号码     
            Label lblCCMName = new Label();
            lblCCMName.ID = "lblCCMName_" + gvr.RowIndex.ToString();
            // The phone is HTML-encoded and wrapped in entity brackets, so "123" renders as <123>;
            // the label is added even when no contact was found.
            lblCCMName.Text = "&lt;" + HttpUtility.HtmlEncode(hfPhone.Value) + "&gt;";
            gvr.Cells[1].Controls.Add(lblCCMName);

        }
    }
}
