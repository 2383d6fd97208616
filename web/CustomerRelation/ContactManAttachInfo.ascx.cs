/*
 * Lists the customers related to a contact. On the first request only, and only when the query
 * string carries contact_key, the key goes to BindAttachInfo, which binds the returned data set to
 * gvOther.
 */
using System;
using System.Web.UI;
using Lorrolio.CRMS.BLL;

public partial class CustomerRelation_ContactManAttachInfo : UserControl
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack && Request.QueryString["contact_key"] != null)
        {
            BindAttachInfo(Convert.ToString(Request.QueryString["contact_key"]));
        }
    }

    /// <summary>
    /// 绑定联系人相关客户信息
    /// </summary>
    /// <param name="ccmKey">联系人key</param>
    protected void BindAttachInfo(string ccmKey)
    {
        CustCcmRel custCcm = new CustCcmRel();
        System.Data.DataSet ds = custCcm.GetRelCustList(ccmKey);
        gvOther.DataSource = ds;
        gvOther.DataBind();
    }
}
