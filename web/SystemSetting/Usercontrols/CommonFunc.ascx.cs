/*
 * Builds the current user's shortcut menu. Page_Load binds the user's shortcut rows to a repeater
 * on every request. For each item, ItemDataBound reads the image and link values from hidden
 * inputs in the row template. It then sets a 20-unit image and a hyperlink that opens in the
 * "main" target.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common; 

 

public partial class SystemSetting_Usercontrols_CommonFunc : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        rptBind(); //绑定菜单 
    }

    private void rptBind()
    {
        ShutCustMenu bll = new ShutCustMenu();
        // User_ID comes from UserControlBase, so each user sees only their own shortcut rows.
        DataTable dt = bll.GetShortCutMenuByUserId(User_ID);
        this.rptCommonFunc.DataSource = dt;
        this.rptCommonFunc.DataBind();
    }
    /// <summary>
    /// 处理快捷方式url
    /// </summary>
    /// <param name="href"></param>
    /// <returns></returns>
    protected string ConvertEffPathByHref(object href)
    { 
            // Returns an empty string whatever href is passed.
            return "";  
    }
    protected void rptCommonFunc_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        //设置图片路径和超链接
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            //图片路径 
            string imgUrl = ((HtmlInputHidden)e.Item.FindControl("iptHidImg")).Value.Trim();
            // A missing image value or the value "0" both fall back to the default shortcut image.
            if (string.IsNullOrEmpty(imgUrl) || imgUrl == "0")
            {
                imgUrl = "Images/ShortCut/none.jpg";
            }
             ImageButton iImage = (ImageButton)e.Item.FindControl("imgShow");
            // The stored path is relative to the application root, so "~/" is prefixed for the
            // ImageButton to resolve.
            iImage.ImageUrl = "~/" + imgUrl;
            iImage.Width = new Unit("20"); 

            //超链接
            HyperLink hpCommonFunc = (HyperLink)e.Item.FindControl("hlkFuncName");
            string href = ((HtmlInputHidden)e.Item.FindControl("iptHidHref")).Value.Trim();
            // ResolveUrl turns an application-relative "~/" link into a path the browser can use.
            hpCommonFunc.NavigateUrl = this.Page.ResolveUrl(href);
            hpCommonFunc.Target = "main";
        }
    }
}
