/*
 * Shows the photos of a customer's contact people, with each photo and name opening the contact's
 * detail dialog. On first load with a custkey, BindGrid reads that customer's contacts, turns each
 * stored avatar file name into a path under UploadPath, and drops contacts without an avatar
 * before binding the repeater. ItemDataBound points both the name link and the image of each item
 * at the same contact, keyed by the link's CommandArgument. Click handlers rebind and then run
 * script that sets the parent window's return value and, through RefreshParent, reloads the
 * parent's ifrContactAvatar frame.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using ValraLix;

public partial class CustomerResource_ContactAvatarGrid : PageBase
{
    protected KYlabel KYlabel40;
    protected Repeater rptAvatar;
    protected KYlabel lblEmpty;
    protected HtmlInputHidden hdnLoad;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // If custkey is missing the repeater is never bound. The handlers below read custkey
        // without checking it.
        if (!IsPostBack && Request["custkey"] != null)
        {
            BindGrid();
        }
    }

    protected void rptAvatar_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Only data items are wired, so header, footer and separator templates are skipped.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            LinkButton lbtnName = e.Item.FindControl("lnkCCMName") as LinkButton;
            ImageButton img=e.Item.FindControl("imgAvatar") as ImageButton;
            // The image is wired only inside this check and takes its key from the name link. Both
            // controls therefore open the same contact record.
            if (lbtnName != null)
            {
                ShowModalDialog2(lbtnName, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString()) +
                    "&key=" + lbtnName.CommandArgument, PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);

                ShowModalDialog2(img, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString()) +
                    "&key=" + lbtnName.CommandArgument, PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
            }
        }
    }

    private void BindGrid()
    {
        CustContactManBLL custContactBLL = new CustContactManBLL();
        DataTable dt = custContactBLL.GetList(Request["custkey"].ToString(), " ");
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // A database null turns into an empty string here, so null and empty avatar values
            // both go to the else branch.
            if (!string.IsNullOrEmpty(dt.Rows[i]["CCM_Avatar_URL"].ToString()))
            {
                // For example, a stored value a.jpg becomes UploadPath + "/Contact/a.jpg".
                dt.Rows[i]["CCM_Avatar_URL"] = UploadPath + "/Contact/" + dt.Rows[i]["CCM_Avatar_URL"].ToString();
            }
            else
            {
                dt.Rows[i]["CCM_Avatar_URL"] = "";
            }
        }
        // Rows to drop are first collected with Select, because removing them while walking
        // dt.Rows by index would skip the row after each removal. Only rows with an avatar stay
        // bound.
        DataRow[] rows = dt.Select("CCM_Avatar_URL=''");
        foreach (DataRow dr in rows)
        {
            dt.Rows.Remove(dr);
        }
        rptAvatar.DataSource = dt;
        rptAvatar.DataBind();
    }

    protected void btnContact_Click(object sender, EventArgs e)
    {
        BindGrid();
        ExecuteClientFunction("window.parent.returnValue = true;");
    }

    protected void gvContactList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtnName = e.Row.FindControl("lbtnName") as LinkButton;
            Label lblkey = e.Row.FindControl("lblKey") as Label;
            // The contact key comes from the row's lblKey label text, trimmed, rather than from a
            // command argument.
            ShowModalDialog2(lbtnName, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString()) +
                "&key=" + lblkey.Text.Trim(), PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
        }
    }

    protected void imgAvatar_Click(object sender, ImageClickEventArgs e)
    {
        BindGrid();
        RefreshParent();
    }

    protected void lbtnName_Click(object sender, EventArgs e)
    {
        BindGrid();
        RefreshParent();
    }

    //编辑联系人刷新父框架信息，头像同时更新
    private void RefreshParent()
    {
        // Assigning the iframe's src to itself forces it to reload, which redraws the avatars
        // after an edit. The null check skips this when the parent page has no such frame.
        ExecuteClientFunction("window.parent.returnValue = true; " +//关闭当前窗口后会刷新当前父页
            "var iframe=window.parent.document.getElementById('ifrContactAvatar');" +
            "if(iframe!=null){iframe.src = iframe.src;} ");
    }
}
