/*
 * Adds or edits one row of a payment schedule: a percentage, an amount and a date. SetValue loads
 * an existing row from the Session table at Session["RowIndex"] and copies the table and index
 * into ViewState, which puts the control in edit mode. On save, Validate checks the inputs and
 * works out the amount from the Session totals. In edit mode the row is updated, the table goes
 * back to Session, and the RefreashList and SetControlVisible events are raised. Otherwise a new
 * one-row table goes to Session["PaymentMode"] and a script closes the parent window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlTypes;
using Lorrolio.CRMS.BLL.MarketingManagement;

public partial class MarketingManagement_Usercontrols_AddPaymentQuomodo : UserControlBase
{
    /// <summary>
    /// 刷新列表事件
    /// </summary>
    public event RefreashListHandler RefreashList;

    /// <summary>
    /// 设置控制的显示状态
    /// </summary>
    public event SetControlVisibleHandler SetControlVisible;


    /// <summary>
    /// 定义设置控件显示状态的委托.
    /// </summary>
    /// <param name="visible">显示状态</param>
    public delegate void SetControlVisibleHandler(bool visible);

    /// <summary>
    /// Only the first request sets up the date box; postbacks go to OnPostBack, which does nothing.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //禁用IE缓存
            Response.Expires = -1;
            OnInitialDisplay();

        }
        else
        {
            OnPostBack();
        }
    }
    #region 事件，方法以及相关数据结构



    /// <summary>
    /// 定义刷新列表页的委托.
    /// </summary>
    public delegate void RefreashListHandler();


    /// <summary>
    /// 页面加载初始化时执行
    /// </summary>
    private void OnInitialDisplay()
    {
        //付款日期处理
        txt_SCP_PAY_DT.Attributes.Add("onclick", "calendar()");
        // With the box read-only, the date can only come from the calendar script, but the server
        // still parses whatever text is posted.
        txt_SCP_PAY_DT.Attributes.Add("readonly", "readOnly");
    }

    /// <summary>
    /// 回传处理
    /// </summary>
    private void OnPostBack()
    {
    }

    /// <summary>
    /// Call this before showing the control for an edit. Session["RowIndex"] must hold an int,
    /// because it is unboxed before the table is checked for null. If Session["PaymentModeTable"]
    /// is missing, nothing is loaded and the control stays in add mode.
    /// </summary>
    public  void SetValue()
    {
        DataTable _dtSession = Session["PaymentModeTable"] as DataTable;
        int rindex = (int)Session["RowIndex"];
        if (_dtSession == null)
        {
            return;
        }
        txt_SCP_PAY_PERC.Text = _dtSession.Rows[rindex]["SCP_PAY_PERC"].ToString();
        txt_SCP_PAY_AMT.Text = _dtSession.Rows[rindex]["SCP_PAY_AMT"].ToString();
        // The stored value is turned into a string, parsed back to a DateTime and shown as a short
        // date, so any time of day is dropped from the box.
        txt_SCP_PAY_DT.Text = Convert.ToDateTime(_dtSession.Rows[rindex]["SCP_PAY_DT"].ToString()).ToShortDateString();
        // The ViewState copies survive the save postback; btn_Save_Click and btn_Cancel_Click
        // treat both keys being set as edit mode.
        ViewState["PaymentModeTable"] = _dtSession;
        ViewState["RowIndex"] = Session["RowIndex"];

    }

    /// <summary>
    /// Shows a client message and returns false on the first failed check. On success it overwrites
    /// txt_SCP_PAY_AMT with a computed amount, so a typed amount is never kept.
    /// </summary>
    private bool Validate()
    {

        if (txt_SCP_PAY_PERC.Text.Trim().Length == 0)   //判断付款百分比是否为空
        {
            DisplayClientMessage("输入付款百分比错误.");
            return false;
        }
        //判断付款百分比是否为decimal
        try { decimal.Parse(txt_SCP_PAY_PERC.Text); }
        catch
        {
            DisplayClientMessage("输入付款百分比错误."); return false;
        }
        // Zero and negative percentages are rejected; only a value above 0 passes.
        if (decimal.Parse(txt_SCP_PAY_PERC.Text) <= decimal.Parse("0"))   //判断付款百分比是否大于0
        {
            DisplayClientMessage("输入付款百分比大于0");
            return false;
        }

        //判断日期是否为空，是否为日期类型
        try
        {
            if (string.IsNullOrEmpty(txt_SCP_PAY_DT.Text.Trim()))
            {
                DisplayClientMessage("请输入付款日期."); return false;
            }
            DateTime Currentdate = Convert.ToDateTime(txt_SCP_PAY_DT.Text);
            // The comparison is against today's date with no time, so a payment dated today is
            // allowed.
            if (Currentdate < Convert.ToDateTime(System.DateTime.Now.ToShortDateString()))
            {
                DisplayClientMessage("付款日期不能小于当前日期."); return false;
            }
        }
        catch { DisplayClientMessage(""); return false; }

        // Session["percent"] is taken as the percentage already allocated and defaults to 0 when
        // absent. If set, it must hold a double.
        double total = 0;
        if (Session["percent"] != null)
        {
            total = (double)Session["percent"];
        }
        // Session["Total"] must already hold a decimal; the unbox throws otherwise.
        decimal percenttotal = (decimal)Session["Total"];
        decimal currenttotal = 0.00M;

        if (Session["CurrentTotal"] != null)
        {
            currenttotal = (decimal)Session["CurrentTotal"];
        }
        // Example: 30 already allocated plus 80 entered gives 110, which is rejected.
        if (decimal.Parse(txt_SCP_PAY_PERC.Text) + Convert.ToDecimal(total) > 100)   //判断付款百分比不能超过合同总金额
        {
            DisplayClientMessage("超过订单最大金额.");
            return false;
        }
        // When the allocation reaches exactly 100, the amount is whatever is left. Example: Total
        // 10000 and CurrentTotal 3000 give 7000, so rounding in earlier rows is absorbed here.
        if (decimal.Parse(txt_SCP_PAY_PERC.Text) + Convert.ToDecimal(total) == 100)   //付款百分比合计为100时取剩余金额
        {
            txt_SCP_PAY_AMT.Text = Convert.ToString(percenttotal - currenttotal);
        }
        else
        {
            // Otherwise the amount is proportional. Example: Total 10000 and 20 entered give
            // 10000*20/100 = 2000.
            decimal m = percenttotal*decimal.Parse(txt_SCP_PAY_PERC.Text)/100;
            txt_SCP_PAY_AMT.Text = m.ToString();
        }

        try
        {
            // This re-parses the amount just written; it fails only if the computed text cannot be
            // read back as a decimal.
            decimal.Parse(txt_SCP_PAY_AMT.Text);
        }
        catch
        {
            DisplayClientMessage("输入付款金额错误."); return false;
        }




        return true;
    }

    /// <summary>
    /// 保存
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // When validation fails, SetControlVisible(false) is raised before returning, so a
        // listener can react to the failed save.
        DataTable dt = null;
        if (!Validate())
        {
            if (SetControlVisible != null)
            {
                SetControlVisible(false);
            }
            return;
        }

        // Edit mode exists only when SetValue has stored both the table and the row index.
        if (this.ViewState["RowIndex"] != null && this.ViewState["PaymentModeTable"] != null)
        {

            dt = this.ViewState["PaymentModeTable"] as DataTable;
            int rindex = (int)this.ViewState["RowIndex"];
            // rindex must still point at a row of the table stored by SetValue.
            DataRow dr = dt.Rows[rindex];

            dr["SCP_PAY_PERC"] = Convert.ToDouble(txt_SCP_PAY_PERC.Text);
            dr["SCP_PAY_AMT"] = Convert.ToDecimal(txt_SCP_PAY_AMT.Text);
            dr["SCP_PAY_DT"] = Convert.ToDateTime(txt_SCP_PAY_DT.Text);
            // Hides the container this control sits in, not just the control.
            this.Parent.Visible = false;
            // Clearing both keys returns the control to add mode for its next use.
            this.ViewState["RowIndex"] = null;
            this.ViewState["PaymentModeTable"] = null;

            // The edited table is written back so the list that raises RefreashList can rebind
            // from Session.
            Session["PaymentModeTable"] = dt;

            if (RefreashList != null)
            {
                RefreashList();
            }

            if (SetControlVisible != null)
            {
                SetControlVisible(true);
            }

            return;
        }

        // Add mode: the code expects the table from ContractBLL to have at least one row and fills
        // row 0.
        dt = ContractBLL.GetPaymentModeDataTable(true);
        DataRow newRow = dt.Rows[0];


        newRow["SCP_PAY_PERC"] = Convert.ToDouble(txt_SCP_PAY_PERC.Text);
        newRow["SCP_PAY_AMT"] = Convert.ToDecimal(txt_SCP_PAY_AMT.Text);
        newRow["SCP_PAY_DT"] = Convert.ToDateTime(txt_SCP_PAY_DT.Text);        
        // The filled table goes to Session["PaymentMode"], not to Session["PaymentModeTable"] used
        // by edit mode.
        Session["PaymentMode"] = dt;
        string script = "<script>\r\n";
        script += "window.parent.close()\r\n";
        script += "</script>\r\n";
        // The fixed key stops the close-window script from being registered twice on one page.
        if (!this.Page.ClientScript.IsClientScriptBlockRegistered("clientVendorPartScript"))
        {
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "clientVendorPartScript", script);
        }
    }

    /// <summary>
    /// 取消
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {

        // Cancel in edit mode hides the container and clears edit state without touching the
        // Session table; in add mode it closes the parent window instead.
        if (this.ViewState["RowIndex"] != null && this.ViewState["PaymentModeTable"] != null)
        {
            this.Parent.Visible = false;
            this.ViewState["RowIndex"] = null;
            this.ViewState["PaymentModeTable"] = null;

            if (SetControlVisible != null)
            {
                SetControlVisible(true);
            }

            return;
        }
        string script = "<script>\r\n";
        script += "window.parent.close()\r\n";
        script += "</script>\r\n";
        if (!this.Page.ClientScript.IsClientScriptBlockRegistered("clientVendorPartScript"))
        {
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "clientVendorPartScript", script);
        }
    }



    #endregion
}
