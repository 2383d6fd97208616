/*
 * Shows one bulletin read-only after a view-permission check that runs on every request.
 * GetListByUserId loads the row named by the "id" query value and fills labels with the recipient
 * names, content, issue date and issuer name. The expiry line appears only for a real date.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Common;

public partial class Studio_Bulletin_ShowBullentin : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry stops the browser from caching the page.
        Response.Expires = -1;
        // 检查用户权限
        this.AuthorizationReview(Function.STUDIO_AFFICHE);        
        if (!Authorization.Validate(User_ID, Function.STUDIO_AFFICHE, Operate.VIEW))
        {
            DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_NO_AUTH"), "查看"));
            this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
            return;
        }

        if (Request.QueryString["id"].ToString() != "")
        {
            GetListByUserId(int.Parse(Request.QueryString["id"].ToString()));
        }

    }
    private void GetListByUserId(int affichId)
    {
        MyAffiche myAffiche = new MyAffiche();
        MyAfficheData query = new MyAfficheData();
        query = myAffiche.GetRealByAfficheId(affichId);
        string namelist = myAffiche.GetAfficheReceiveNameList(affichId);
        lblNameList.Text = "公告接收人: " + namelist;
        DataRow dr = query.Tables["MY_AFFICHE"].Rows[0];
        lblContent.Text = dr["MA_CONTENT"].ToString();
        lblTitle.ForeColor = System.Drawing.Color.Red;
        // The issuer label gets its name from GetIssueNameByUserId using the MA_CREATE_BY value.
        // An unissued bulletin leaves the date part empty.
        lblIssueInfo.Text = "发布日期：" + dr["MA_ISSUE_DT"].ToString() + "&nbsp;&nbsp;&nbsp;&nbsp;发布人：" + myAffiche.GetIssueNameByUserId(dr["MA_CREATE_BY"].ToString());
        // The title is wrapped in bold tags and set in red, so the label renders it as markup.
        lblTitle.Text = "<B>" + dr["MA_TITLE"].ToString() + "</B>";
        // The expiry panel is shown only when the date is neither empty nor the no-expiry value
        // stored when no date was given.
        if (dr["MA_EFF_DT"].ToString() != "" && dr["MA_EFF_DT"].ToString() != "9999-1-1 0:00:00")
        {
            pnlLeaveDay.Visible = true;
            lblLeaveDay.Text = "有效期至：" + DateTime.Parse(dr["MA_EFF_DT"].ToString()).ToShortDateString();
        }
    }
}
