/*
 * Shows the three most recent communication records for the customer given by the custkey query
 * value, and attaches modal dialogs for adding a record, opening one record and listing all
 * records. Page_Load works only on the first request: it sets the new button's visibility from the
 * user's Insert permission, sets the localized column headers, binds the grid and attaches the
 * dialogs. Each button click handler simply queries and binds the grid again, so the three shown
 * rows are refreshed after each of those postbacks. While rows are bound, each row's title link
 * gets its own dialog, built from the record key held in that row's label.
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
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class CustomerResource_CommunicateGrid : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // Without Insert permission on customer communication the new button is hidden, not
            // just disabled.
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustCommunication, ConstantEnum.Operate.Insert);

            // With no custkey the grid is never bound and no dialogs are attached.
            if (Request["custkey"] != null)
            {
                gvCommunicateInfo.Columns[0].HeaderText = GetMutillanguage("CustomerResource_ContactSubject");
                gvCommunicateInfo.Columns[1].HeaderText = GetMutillanguage("CustomerResource_CommunicatTime");
                BindGrid();

                //查看联系历史
                ShowModalDialog2(btnNew, "CustomerResource_Communicate",
                    "CustomerResource/CommunicationInfo.aspx?op=1&custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 740, 550, true);

                ShowModalDialog2(btnCommunicate, "CustomerResource_Communicate",
                    "CustomerResource/MoreCommunicateList.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString()), 715, 530, true);
            }

        }
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void BindGrid()
    {
        // The fragment is appended to GetList's filter, and "TOP 3" limits the rows. Single quotes
        // are doubled so the key stays inside the N'' literal, e.g. AB'C becomes N'AB''C'.
        DataTable dt = new CustCommunicationBL().GetList(" AND CC_CUST_KEY=N'" + Request["custkey"].ToString().Replace("'", "''") + "'", "TOP 3");
        gvCommunicateInfo.DataSource = dt;
        gvCommunicateInfo.DataBind();
    }

    /// <summary>
    /// Only rebinds, so the grid shows the current top three after this postback.
    /// </summary>
    protected void btnCommunicate_Click(object sender, EventArgs e)
    {
        BindGrid();
    }

    /// <summary>
    /// Same rebind as the other click handlers.
    /// </summary>
    protected void lbtnTitle_Click(object sender, EventArgs e)
    {
        BindGrid();
    }

    /// <summary>
    /// Same rebind as the other click handlers.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        BindGrid();
    }

    protected void gvCommunicateInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The row template must contain lbtnTitle and lblCCKey; a missing control gives null
            // from the as-cast.
            LinkButton lbtnTitle = e.Row.FindControl("lbtnTitle") as LinkButton;
            Label lblCCKey = e.Row.FindControl("lblCCKey") as Label;
            // op=0 with cckey opens one existing record, unlike the op=1 custkey URL used for the
            // new button.
            ShowModalDialog2(lbtnTitle, "CustomerResource_Communicate",
                "CustomerResource/CommunicationInfo.aspx?op=0&cckey=" + HttpUtility.UrlEncode(lblCCKey.Text), 740, 565, true);
        }
    }

    private bool IsShowXsell()
    {
        string custKey = Request["custkey"].ToString();
        // Returns true only when the session does not already hold this customer key and the
        // promotion lookup returns rows. If the session holds the same key, it returns false
        // without any lookup.
        if (Session["__XsellCustKey"] == null || Session["__XsellCustKey"].ToString() != custKey)
        {
            Lorrolio.CRMS.BLL.MarketAnalysis.PromotionBL bll = new Lorrolio.CRMS.BLL.MarketAnalysis.PromotionBL();
            System.Data.DataTable dt = bll.GetXsellByCustKey(custKey);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same rebind as the other click handlers.
    /// </summary>
    protected void btnXsel_Click(object sender, EventArgs e)
    {
        BindGrid();
    }
}
