/*
 * Master page with a top menu of eight LinkButtons, each inside its own table cell. One click
 * handler serves all eight: it fills lt_subMenu with that section's submenu cells, then marks only
 * the clicked button's cell as selected with a background image and an isSelect attribute. On the
 * first request the customer-management section is selected by calling that handler directly.
 * Before rendering, every top button gets client mouse-over and mouse-out handlers that call
 * onMouseOn_Out.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;

public class CRMSMaster : System.Web.UI.MasterPage
{
    protected LinkButton lbtn_CustManager;
    protected HtmlTableCell td_CustManager;
    protected LinkButton lbtn_CustService;
    protected HtmlTableCell td_CustService;
    protected LinkButton lbtn_Vendition;
    protected HtmlTableCell td_Vendition;
    protected LinkButton lbtn_MarketManger;
    protected HtmlTableCell td_MarketManger;
    protected LinkButton lbtn_Management;
    protected HtmlTableCell td_Management;
    protected LinkButton lbtn_Atelier;
    protected HtmlTableCell td_Atelier;
    protected LinkButton lbtn_ReportManger;
    protected HtmlTableCell td_ReportManger;
    protected LinkButton lbtn_SysManger;
    protected HtmlTableCell td_SysManger;
    protected System.Web.UI.WebControls.Image Image1;
    protected LinkButton LoginButton;
    protected System.Web.UI.WebControls.Image Image2;
    protected LinkButton LinkButton7;
    protected HtmlTable tb_menu;
    /// <summary>
    /// Holds the raw HTML cells built by the click handler; a Literal writes its Text without HTML
    /// encoding by default.
    /// </summary>
    protected Literal lt_subMenu;
    protected ContentPlaceHolder ContentPlaceHolder1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The handler ignores e, so null is fine here. The sender must be a LinkButton because
            // the handler casts it.
            lbtn_CustManager_Click(lbtn_CustManager, null);
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        // The attributes are added on every request, postbacks included, after the base pre-render
        // step.
        base.OnPreRender(e);
        //MouseOver Mouseout 设置顶部菜单栏背景
        lbtn_CustManager.Attributes.Add("onMouseOut", "onMouseOn_Out(this,'',false)");
        lbtn_CustManager.Attributes.Add("onMouseOver", "onMouseOn_Out(this,'App_Themes/BlueTheme/images/images_r2_c3.gif',true)");
        lbtn_CustService.Attributes.Add("onMouseOut", "onMouseOn_Out(this,'',false)");
        lbtn_CustService.Attributes.Add("onMouseOver", "onMouseOn_Out(this,'App_Themes/BlueTheme/images/images_r2_c3.gif',true)");
        lbtn_Vendition.Attributes.Add("onMouseOut", "onMouseOn_Out(this,'',false)");
        lbtn_Vendition.Attributes.Add("onMouseOver", "onMouseOn_Out(this,'App_Themes/BlueTheme/images/images_r2_c3.gif',true)");
        lbtn_MarketManger.Attributes.Add("onMouseOut", "onMouseOn_Out(this,'',false)");
        lbtn_MarketManger.Attributes.Add("onMouseOver", "onMouseOn_Out(this,'App_Themes/BlueTheme/images/images_r2_c3.gif',true)");
        lbtn_Management.Attributes.Add("onMouseOut", "onMouseOn_Out(this,'',false)");
        lbtn_Management.Attributes.Add("onMouseOver", "onMouseOn_Out(this,'App_Themes/BlueTheme/images/images_r2_c3.gif',true)");
        lbtn_Atelier.Attributes.Add("onMouseOut", "onMouseOn_Out(this,'',false)");
        lbtn_Atelier.Attributes.Add("onMouseOver", "onMouseOn_Out(this,'App_Themes/BlueTheme/images/images_r2_c3.gif',true)");
        lbtn_ReportManger.Attributes.Add("onMouseOut", "onMouseOn_Out(this,'',false)");
        lbtn_ReportManger.Attributes.Add("onMouseOver", "onMouseOn_Out(this,'App_Themes/BlueTheme/images/images_r2_c3.gif')");
        lbtn_SysManger.Attributes.Add("onMouseOut", "onMouseOn_Out(this,'',false)");
        lbtn_SysManger.Attributes.Add("onMouseOver", "onMouseOn_Out(this,'App_Themes/BlueTheme/images/images_r2_c3.gif')");

    }

    /// <summary>
    /// Shared handler that picks the section by the sender's ID. The first item of each case
    /// assigns Text, which clears the previous submenu, and later items append to it. An ID missing
    /// from the switch leaves the submenu unchanged, but SetPicture still runs and deselects every
    /// cell.
    /// </summary>
    protected void lbtn_CustManager_Click(object sender, EventArgs e)
    {
        // Opens a non-wrapping cell and a placeholder anchor; each item's text is followed by the
        // closing tags.
        string style = "<td nowrap style='padding-right:10px;'><a href='#'>";
        LinkButton lbtn = (LinkButton)sender;
        switch (lbtn.ID)
        {
            // Customer section: five items for creating and browsing customers and contacts and
            // for allocating customer resources.
            case "lbtn_CustManager":
                lt_subMenu.Text = style + "新建客户</a></td>";                
                lt_subMenu.Text += style + "客户概览</a></td>";
                lt_subMenu.Text += style + "新增联系人</a></td>";
                lt_subMenu.Text += style + "联系人管理</a></td>";                
                lt_subMenu.Text += style + "客户资源分配和转移</a></td>";
                break;
            case "lbtn_CustService":
                lt_subMenu.Text = style + "坐席服务</a></td>";
                lt_subMenu.Text += style + "服务申请</a></td>";
                lt_subMenu.Text += style + "服务处理</a></td>";
                lt_subMenu.Text += style + "咨询应答文稿</a></td>";
                lt_subMenu.Text += style + "服务案例</a></td>";
                break;
            case "lbtn_Vendition":
                lt_subMenu.Text = style + "销售目标和计划</a></td>";                
                lt_subMenu.Text += style + "销售机会管理</a></td>";
                lt_subMenu.Text += style + "行动沟通管理</a></td>";
                lt_subMenu.Text += style + "客户需求管理</a></td>";
                lt_subMenu.Text += style + "项目管理</a></td>";
                break;
            case "lbtn_MarketManger":
                lt_subMenu.Text = style + "市场分割管理</a></td>";
                lt_subMenu.Text += style + "产品推广</a></td>";
                lt_subMenu.Text += style + "市场推广管理</a></td>";
                lt_subMenu.Text += style + "竞争对手分析</a></td>";
                lt_subMenu.Text += style + "产品管理</a></td>";
                lt_subMenu.Text += style + "数据分析</a></td>";
                break;
            case "lbtn_Management":
                lt_subMenu.Text = style + "销售预约</a></td>";
                lt_subMenu.Text += style + "报价管理</a></td>";
                lt_subMenu.Text += style + "销售合同管理</a></td>";
                lt_subMenu.Text += style + "订单管理</a></td>";
                lt_subMenu.Text += style + "销售费用记录</a></td>";
                break;
            case "lbtn_Atelier":
                lt_subMenu.Text = style + "公告</a></td>";
                lt_subMenu.Text += style + "提醒</a></td>";
                lt_subMenu.Text += style + "任务管理</a></td>";
                lt_subMenu.Text += style + "日程备忘录</a></td>";
                break;
            // The report section has only two entries, so its submenu is shorter than the rest.
            case "lbtn_ReportManger":
                lt_subMenu.Text = style + "报表中心2</a></td>";
                lt_subMenu.Text += style + "我的文档2</a></td>";
                break;
            // The system section ends with six items, the longest submenu together with the market
            // section.
            case "lbtn_SysManger":
                lt_subMenu.Text = style + "用户管理</a></td>";                
                lt_subMenu.Text += style + "部门管理</a></td>";
                lt_subMenu.Text += style + "权限管理</a></td>";
                lt_subMenu.Text += style + "产品管理</a></td>";
                lt_subMenu.Text += style + "系统字典</a></td>";
                lt_subMenu.Text += style + "数据整合管理</a></td>";
                break;
        }
        // Runs after the submenu is built, so the highlight always follows the button that
        // triggered the click.
        SetPicture(lbtn.ID);
    }

    /// <summary>
    /// When selected, the cell gets the theme image as its background and isSelect="true".
    /// Otherwise the background is set empty and isSelect="false", so a previously selected cell is
    /// cleared.
    /// </summary>
    private void SetPicture(HtmlTableCell td, bool isSelect)
    {
        if (isSelect)
        {
            //在tag中添加background
            td.Attributes.Add("background","App_Themes/BlueTheme/images/images_r2_c3.gif");
            td.Attributes.Add("isSelect", "true");
        }
        else
        {
            td.Attributes.Add("background", "");
            td.Attributes.Add("isSelect", "false");
        }
    }

    /// <param name="ID">操作的按钮ID</param>
    private void SetPicture(HtmlTableCell td, LinkButton lbtn, string ID)
    {
        // string.Compare returns 0 only for an exact, case-sensitive match of the button ID.
        if (string.Compare(lbtn.ID, ID) == 0) SetPicture(td, true);
        else SetPicture(td, false);
    }

    /// <summary>
    /// Visits all eight cell and button pairs, so at most one cell ends up selected. If no button
    /// ID matches, none is selected.
    /// </summary>
    private void SetPicture(string ID)
    {
        SetPicture(td_CustManager, lbtn_CustManager, ID);
        SetPicture(td_CustService, lbtn_CustService, ID);
        SetPicture(td_Vendition, lbtn_Vendition, ID);
        SetPicture(td_MarketManger, lbtn_MarketManger, ID);
        SetPicture(td_Management, lbtn_Management, ID);
        SetPicture(td_Atelier, lbtn_Atelier, ID);
        SetPicture(td_ReportManger, lbtn_ReportManger, ID);
        SetPicture(td_SysManger, lbtn_SysManger, ID);
    }
    
}
