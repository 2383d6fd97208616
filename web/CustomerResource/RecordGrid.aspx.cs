/*
 * Shows a short list of call recordings for one customer, named by the custkey query value. On
 * first load it sets localized column headers and keeps the key in view state, so later postbacks
 * rebind for the same customer. It then fills the grid and wires btnMoreRecord to open
 * MoreCustRecordList.aspx in a dialog. Each bound row gets a dialog link to RecordInfo.aspx, a
 * disabled link when no file path is set, and a localized call direction. The handlers only rebind
 * the grid, and one also sets returnValue on the parent window.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using System.Data;

using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class CustomerResource_RecordGrid : PageBase
{
    #region 属性
    /// <summary>
    /// 原始数据
    /// </summary>
    private string CustKey
    {
        // Gives back the key saved on first load, or an empty string when view state holds none.
        get
        {
            if (this.ViewState["CustKey"] != null)
                return this.ViewState["CustKey"].ToString();
            else
                return string.Empty;
        }
        set
        {
            this.ViewState["CustKey"] = value;
        }
    }
    #endregion
    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack )
        {
            // Without a custkey value nothing is set up, so the grid stays unbound and the key
            // stays empty.
            if (Request["custkey"] != null)
            {
                InitMutilLanguage();
                CustKey = Method.QueryString("custkey");
                BindGrid();
                // The dialog URL uses the raw request value, trimmed and encoded, rather than
                // CustKey.
                ShowModalDialog2(btnMoreRecord, "CODE_CUST_RELATIONRECORD", "CustomerResource/MoreCustRecordList.aspx?custkey=" + EncodeQueryValue(Request["custkey"].ToString().Trim()), 715, 530, true);
            }
        }

        // Attached on every request, postbacks included, because handlers added in code are not
        // kept between requests; without this a click on btnMoreRecord would not reach
        // btnMoreRecord_Click.
        btnMoreRecord.Click += new EventHandler(btnMoreRecord_Click);
    }

    private static string EncodeQueryValue(string value)
    {
        // UrlEncode is followed by turning any apostrophe into %27, so the value placed in the
        // dialog URL holds no raw apostrophe.
        return HttpUtility.UrlEncode(value).Replace("'", "%27");
    }
     #endregion

    #region 初始化多国语言
    /// <summary>
    /// 初始化多国语言
    /// </summary>
    private void InitMutilLanguage()
    {
        gvRecordList.Columns[0].HeaderText = GetMutillanguage("CustomerResource_TelNo");
        gvRecordList.Columns[1].HeaderText = GetMutillanguage("CustomerResource_Type");
        gvRecordList.Columns[2].HeaderText = GetMutillanguage("HandingEvent_DateTime");
        gvRecordList.Columns[3].HeaderText = GetMutillanguage("CustomerResource_ContactName");
        gvRecordList.Columns[4].HeaderText = GetMutillanguage("CustomerService_dealWith");
    }
    #endregion
    #region BindGrid（显示）
    /// <summary>
    /// 显示
    /// </summary>
    /// <returns></returns>
    private void BindGrid()
    {   
            RecordingBL bll = new RecordingBL();
            // Passes the text "TOP 3", CustKey and the signed-in employee number; the returned
            // list is bound as it comes back.
            List<RECORDING> ints = bll.GetListByCustKey("TOP 3", CustKey, UserInfo.EMP_EMP_NO);
            gvRecordList.DataSource = ints;
            gvRecordList.DataBind();    
    }
    #endregion
    #region lbtnCustName_Click（编辑）
    /// <summary>
    /// （编辑）联系人
    /// </summary>
    protected void lbtnCustName_Click(object sender, EventArgs e)
    {
        BindGrid();
        // Shows btnMoreRecord only when the rebound grid is empty; nothing here hides it again.
        if (this.gvRecordList.Rows.Count == 0)
        {
            this.btnMoreRecord.Visible = true;
        }
    }

    #endregion
    #region btnMoreRevalant_Click（获取返回值）
    /// <summary>
    /// 获取返回值
    /// </summary>
    protected void btnMoreRevalant_Click(object sender, EventArgs e)
    {
        BindGrid();
        // After the rebind, script run in the browser sets the parent window's returnValue to
        // true.
        ExecuteClientFunction("window.parent.returnValue = true;");
    }
    #endregion
    #region gvRelation_RowDataBound（绑定）
    /// <summary>
    /// 绑定
    /// </summary>
    protected void gvRecordList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lnkSubject = e.Row.FindControl("lbtnPhone") as LinkButton;//ID编辑
            LinkButton lbtnCustomerName = e.Row.FindControl("ShowRadio") as LinkButton;//客户全称（编辑联系人）
            HiddenField hfReKey = e.Row.FindControl("RE_KEY") as HiddenField;//ID主键
            HiddenField RE_FILE_PATH = (HiddenField)e.Row.FindControl("RE_FILE_PATH");//录音地址
            HyperLink lnkRedio = e.Row.FindControl("lnkRedio") as HyperLink;//最新录音
            HiddenField hfCallType = e.Row.FindControl("hfCallType") as HiddenField;
            Label lblCallType = e.Row.FindControl("lblCallType") as Label;
            string fileType = RE_FILE_PATH.Value;
            // Backslashes become slashes before encoding, e.g. "rec\a.wav" gives "rec/a.wav" and
            // then "rec%2fa.wav"; an empty path stays empty.
            string fileUrl = Server.UrlEncode(fileType.Replace("\\", "/"));//录音路径
            //点击弹出录音详情页面
            ShowModalDialog2(lnkSubject, "CODE_DESCR_RECORDLIST", "CustomerResource/RecordInfo.aspx?op="+0 + "&re_Key=" + hfReKey.Value + "", 360, 320, true);
            
            // With no file path, the link text is passed through HtmlEcodeToText and the link is
            // disabled.
            if (fileUrl == "") //如果录音地址为空时，连接设为不可用
            {
                
                lnkRedio.Text = HtmlEcodeToText(lnkRedio.Text);//带编码转换文键

                lnkRedio.Enabled = false;
            }
            // An empty call type leaves the label text untouched; "1" and "2" pick the localized
            // in and out texts, and any other value blanks the label.
            if (!string.IsNullOrEmpty(hfCallType.Value))
            {
                switch (hfCallType.Value)
                {
                    case "1": lblCallType.Text = GetMutillanguage("RECORDING_CALLTYPE_IN"); break;
                    case "2": lblCallType.Text = GetMutillanguage("RECORDING_CALLTYPE_OUT"); break;
                    default:lblCallType.Text="";break;
                }
            }
           
        }
    }
    #endregion
    #region btnMoreRecord_Click（显示）
    /// <summary>
    /// 显示
    /// </summary>
    private void btnMoreRecord_Click(object sender, EventArgs e)
    {
        BindGrid();
    }
    #endregion
}
