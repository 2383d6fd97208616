/*
 * Sends the user to the personal or business customer detail page. On first load it copies
 * CustKey, Status and CustType from the query string into ViewState-backed properties. When no
 * type is given, it looks the customer up and reads CUS_TYP_CD. Type "1" then redirects to
 * PersonalInfoNew.aspx and type "2" to Business.aspx, and both redirects pass the key and status
 * along.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;

public partial class CustomerResource_CustomerManage_CustomerInfoNew : PageBase
{
    ///<summary>
    /// 常量 个人客户
    ///</summary>
    public const string PERSONAL_CUST = "1";

    /// <summary>
    /// 常量 企业客户
    /// </summary>
    public const string BUSINESS_CUST = "2";

    #region Custom Properties

    /// <summary>
    /// 客户编号
    /// </summary>
    public string CustKey
    {
        // A missing ViewState entry reads as an empty string rather than null, so callers can
        // compare it without a null check.
        get
        {
            if (ViewState["CustKey"] != null)
            {
                return ViewState["CustKey"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set { ViewState["CustKey"] = value; }
    }

    /// <summary>
    /// 显示状态，编辑，查看
    /// </summary>
    public string Status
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
        set { ViewState["Status"] = value; }
    }

    /// <summary>
    /// 客户类型
    /// </summary>
    public string CustType
    {
        get
        {
            if (ViewState["CustType"] != null)
            {
                return ViewState["CustType"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set { ViewState["CustType"] = value; }
    }
    #endregion

    #region Page Event Control

    /// <summary>
    /// Page Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (!this.Page.IsPostBack)
        {
            // 客户主键 必须
            this.CustKey = Request.QueryString["CustKey"];

            // 显示状态（编辑，查看）必须
            this.Status = Request.QueryString["Status"];

            //客户类型
            this.CustType = Request.QueryString["CustType"];


            // An absent type triggers a lookup by key; if no row comes back the type stays empty,
            // neither redirect runs, and this page renders.
            if (String.IsNullOrEmpty(this.CustType))
            {
                DataSet ds = new Lorrolio.CRMS.BLL.Customer().SearchCustomerByKey(this.CustKey);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.CustType = Convert.ToString(ds.Tables[0].Rows[0]["CUS_TYP_CD"]);
                }
            }
            // The literal "1" matches PERSONAL_CUST. A redirect with endResponse true ends the
            // request, so the type "2" check never runs after it.
            if (this.CustType == "1")
            {
                //跳转到个人信息页面
                Response.Redirect("PersonalInfoNew.aspx?CustKey=" + this.CustKey + "&Status=" + this.Status, true);
            }
            if (this.CustType == "2")
            {
                //跳转到企业信息页面
                Response.Redirect("Business.aspx?CustKey=" + this.CustKey + "&Status=" + this.Status, true);
            }
        }
    }
    #endregion


    private object ArgumentException(string p)
    {
        throw new Exception(p);
    }
}
