/*
 * Shows up to three related customers of the customer given by the custkey query value in a grid,
 * each name opening that customer's detail dialog. Page_Load runs only on the first request,
 * caches the user's customer authority and the HasOpen flag in ViewState, then binds the grid and
 * wires the New and More buttons to the related-customer list dialog. BindGrid sets isChild before
 * DataBind because gvRelation_RowDataBound reads it for every row. On later postbacks the
 * ViewState values stay available to the row handler.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class CustomerResource_RelatonCustGrid : PageBase
{
    /// <summary>
    /// Resets to false on every request, so it is true only after BindGrid has seen HasOpen equal
    /// to "1" during that request.
    /// </summary>
    bool isChild = false;//是否查看“子关系客户”

    #region 页面事件

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack && Request["custkey"] != null)
        {
            gvRelation.Columns[0].HeaderText = GetMutillanguage("CustomerResource_CustName");
            gvRelation.Columns[1].HeaderText = GetMutillanguage("CustomerResource_ContactTel");
            //用于存储客户权限
            if (ViewState["CustAuth"] == null)
            {
                // Stored once so postbacks reuse the same authority string, whose first character
                // the row handler checks.
                string CustAuth = AuthorizationForCust();
                ViewState["CustAuth"] = CustAuth;
            }
            //添加是否从父关系客户打开的标识，用于屏蔽修改按钮
            if (Request["HasOpen"] != null)
            {
                ViewState["HasOpen"] = (Request["HasOpen"]).ToString();
            }
            BindGrid();
            // The key is URL-encoded for the query string and then JavaScript-encoded because the
            // URL is embedded in client script.
            ShowModalDialog2(btnNew, "CustomerResource_RelatonCust", "CustomerResource/MoreCustRelList.aspx?custkey=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["custkey"].ToString().Trim())), 715, 530, true);
            ShowModalDialog2(btnMoreRevalant, "CustomerResource_RelatonCust", "CustomerResource/MoreCustRelList.aspx?custkey=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["custkey"].ToString().Trim())), 715, 530, true);
        }

    }

    /// <summary>
    /// 查询出前三条关系客户记录
    /// </summary>
    private void BindGrid()
    {
        if (ViewState["HasOpen"] != null && ViewState["HasOpen"].ToString() == "1")
        {
            // Set before DataBind so each row's link is configured for a child view.
            isChild = true;
            btnMoreRevalant.Visible = false;
        }

        CustBLL bll = new CustBLL();
        // The "TOP 3" argument limits the result to three rows, leaving the rest to the More
        // dialog.
        DataTable dt = bll.GetRelationList(Request["custkey"].ToString(), "TOP 3", "", UserInfo.EMP_EMP_NO);

        gvRelation.DataSource = dt;
        gvRelation.DataBind();
    }

    /// <summary>
    /// 父客户名称超链接事件
    /// </summary>
    protected void lbtnCustName_Click(object sender, EventArgs e)
    {
        BindGrid();
        // An empty grid makes the More button visible again after BindGrid may have hidden it.
        if (gvRelation.Rows.Count == 0)
        {
            btnMoreRevalant.Visible = true;
        }
    }

    /// <summary>
    /// “查看更多相关”click事件
    /// </summary>
    protected void btnMoreRevalant_Click(object sender, EventArgs e)
    {
        BindGrid();
        // Tells the parent dialog that data may have changed.
        ExecuteClientFunction("window.parent.returnValue = true;");
    }
    protected void btnNew_Click(object sender, EventArgs e)
    {
        BindGrid();
        ExecuteClientFunction("window.parent.returnValue = true;");
    }

    /// <summary>
    /// 对“查看”列的操作
    /// </summary>
    protected void gvRelation_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtnCustName = e.Row.FindControl("lbtnCustName") as LinkButton;
            Label lblCustKey = e.Row.FindControl("lblCustKey") as Label;
            Label lblRel = e.Row.FindControl("lblRel") as Label;
            int rel = Method.FixToInt(lblRel.Text.Trim());

            if (lbtnCustName != null)
            {
                #region 客户权限不为3，并且自己不是客户的相关人，或从父关系客户打开时，屏蔽超链接
                // The && binds tighter than ||, so the link is disabled when authority does not
                // start with "3" and the relation flag is "0", or whenever the page was opened
                // from a parent. Example: authority "2…" with relation "0" disables it.
                if (ViewState["CustAuth"].ToString().Substring(0, 1) != "3" && lblRel.Text.Trim() == "0" || (ViewState["HasOpen"] != null && ViewState["HasOpen"].ToString() == "1"))
                {
                    lbtnCustName.Enabled = false;
                    return;
                }
                #endregion

                if (!isChild)
                {
                    // HasOpen=1 makes the opened detail page treat itself as opened from a parent
                    // relation.
                    ShowModalDialog2(lbtnCustName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&HasOpen=1&custkey=" + lblCustKey.Text.Trim(), 928, 712, true);
                }
                else
                {
                    ShowModalDialog2(lbtnCustName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + lblCustKey.Text.Trim(), 928, 712, true);
                }
            }
        }
    }
    #endregion


}
