/*
 * Builds the header's two-level menu and its exit button. OnInit adds one cell per top-level row
 * from MenuNav.GetData to PlaceHolder1, and each cell's id is "mainMenu" plus its menukey.
 * Page_Load then adds one row of links per top-level key to allSubMenuTable, and each row's id is
 * "subMenu" plus the same key, so the client-side DisplaySubMenu call can pair a cell with its
 * row. Both queries use UserID, read from session. On first load the navigation image's click
 * target is set from the role. The exit button ends the login and sends the top window to the
 * login page.
 */
using System;
using System.Web.UI;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
public class Usercontrols_Header : UserControlBase
{
    #region 变量
    /// <summary>
    /// Key under which SCRIPT is registered as a client script block in OnPreRender.
    /// </summary>
    private const string SCRIPT_ID = "{03CEAE18-73F3-4d3f-B2C0-1AC1D609E521}";
    /// <summary>
    /// Defines onMouseOn_Out, which each top-level cell calls from its onMouseOver and onMouseOut
    /// attributes.
    /// </summary>
    private const string SCRIPT =
    @"<script language='JavaScript' type='text/JavaScript'>
                                        <!--
                                        function onMouseOn_Out(n,s)
                                        {
/*
                                            if (n.isSelect=='true') 
                                            {
                                                n.width='131';
                                                return;
                                            }
                                            else if (n.isSelect=='false')
                                            {
                                                n.background=s;
                                                if (s.length>0)
                                                {
                                                    //n.width=131;
                                                }
                                                else
                                                {
                                                    //n.width='';
                                                }
                                            }
*/
                                        }

                                        //-->
                                    </script>";
    #endregion

    protected PlaceHolder PlaceHolder1;
    protected Image imgInformation;
    protected Image imgNav;
    protected ImageButton ibtnExit;
    protected PlaceHolder PlaceHolder2;
    protected HtmlTable allSubMenuTable;
    protected HiddenField hd_SelectItem;

    /// <summary>
    /// Returns the session's USER_ID as text, or "0" when no user ID is stored; both menu queries
    /// use this value.
    /// </summary>
    private string UserID
    {
        get
        {
            if (this.Session["USER_ID"] == null)
            {
                return "0";
            }
            else
            {
                return this.Session["USER_ID"].ToString();
            }
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        DataTable dt = null;
        // Sub-menus are built on every request, postbacks included: dynamically added rows are
        // not recreated from view state.
        dt = MenuNav.GetSubMenuData(new decimal(10001), UserID);
        this.CreateSubMenu(dt, "", "");
        if (!IsPostBack)
        {
            // Roles 1 and 4, 2 and 5, and 3 and 6 each open a different flow page. Any other role
            // leaves imgNav with no onclick. A non-numeric RoleID makes int.Parse throw a
            // FormatException.
            switch (int.Parse(base.UserInfo.RoleID))
            {
                case 1:
                case 4:
                    imgNav.Attributes.Add("onclick", "ShowNav('MarketFlow.aspx')");
                    break;
                case 2:
                case 5:
                    imgNav.Attributes.Add("onclick", "ShowNav('flow.aspx')");
                    break;
                case 3:
                case 6:
                    imgNav.Attributes.Add("onclick", "ShowNav('CustServiceFlow.aspx')");
                    break;
            }
            PageBase.ShowModalDialog2(imgInformation, "COMMON_USERINFO", "UserInformation.aspx", 500, 420, true);
        }
    }
    /// <summary>
    /// Top-level cells are built during Init on every request, so they exist before Page_Load
    /// builds the sub-menu rows that refer to their ids.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        DataTable dt = MenuNav.GetData(this.UserID);
        this.CreateMastMenu(dt, true);
    }
    protected override void OnPreRender(EventArgs e)
    {
        if (!this.Page.ClientScript.IsClientScriptBlockRegistered(SCRIPT_ID))
        {
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), SCRIPT_ID, SCRIPT);
        }
    }

    /// <summary>
    /// Only the first cell gets the 18% width and the highlight background. If there are fewer than
    /// six rows, empty 14% cells pad the strip out to six.
    /// </summary>
    private void CreateMastMenu(DataTable tb, bool firstSelect)
    {
        HtmlTableCell td = null;
        Label lab = null;
        int _i = 0;
        bool _IsFirst = true;
        int j = 0;
        foreach (DataRow drTemp in tb.Rows)
        {
            td = new HtmlTableCell();
            td.Align = "center";
            td.BgColor = "";
            td.Attributes.Add("isSelect", "false");
            td.NoWrap = true;
            if (_i == 0)
            {
                td.Attributes.Add("width", "18%");
                _i++;
            }

            if (_IsFirst)
            {
                td.Attributes.Add("background", "App_Themes/BlueTheme/images/images_r2_c3.gif");
                _IsFirst = false;
            }

            // "mainMenu{menukey}" must match the key that CreateSubMenu uses for
            // "subMenu{menukey}", or DisplaySubMenu cannot pair the cell with its row.
            td.Attributes.Add("id", "mainMenu" + drTemp["menukey"].ToString());
            td.Attributes.Add("onMouseOut", "onMouseOn_Out(this,'',false)");
            td.Attributes.Add("onMouseOver", "onMouseOn_Out(this,'App_Themes/BlueTheme/images/images_r2_c3.gif',true)");

            Label menuLabel = new Label();
            menuLabel.Text = drTemp["MENUTITLE"].ToString();
            menuLabel.Style.Add("cursor", "hand");
            // For menukey 7 this gives DisplaySubMenu('subMenu7','mainMenu7').
            string errorMess = "DisplaySubMenu('subMenu{0}','mainMenu{0}')";
            errorMess = string.Format(errorMess, drTemp["menukey"].ToString());
            menuLabel.Attributes.Add("onclick", errorMess);
            td.Controls.Add(menuLabel);

            PlaceHolder1.Controls.Add(td);
        }
        // Example: 4 rows give j = 2, so two blank cells are added and the total is 6. With 0
        // rows, all six cells are blank. With 6 or more rows, no padding is added.
        if (tb.Rows.Count < 6)
        {
            j = 6 - tb.Rows.Count;
            for (int i = 0; i <= j - 1; i++)
            {
                td = new HtmlTableCell();
                td.Align = "center";
                td.BgColor = "";
                td.Attributes.Add("isSelect", "false");
                td.NoWrap = true;
                td.Attributes.Add("width", "14%");

                PlaceHolder1.Controls.Add(td);
            }
        }

        if (firstSelect && lab != null)
        {
            td = (lab.Parent as HtmlTableCell);
            td.Attributes.Add("isSelect", "true");
            td.Attributes.Add("background", "App_Themes/BlueTheme/images/images_r2_c3.gif");
        }
    }
    /// <summary>
    /// Walks the top-level menu table instead of tb, so the sub-menu rows follow the same order as
    /// the top-level cells.
    /// </summary>
    private void CreateSubMenu(DataTable tb, string selectMenuCode, string ptCode)
    {
        PlaceHolder2.Controls.Clear();
        HtmlTableCell td = null;
        DataTable mainTable = MenuNav.GetData(this.UserID);
        DataRow[] rowsColl;
        bool firstShow = true;
        int imageCount = 0;
        foreach (DataRow drTemp in mainTable.Rows)
        {
            // Picks the sub-items for this key. Keys with no sub-items are skipped and get no row
            // at all.
            rowsColl = tb.Select("menukey = " + drTemp["menukey"].ToString());
            if (rowsColl.Length == 0) { continue; }

            HtmlTableRow trTemp = null;
            trTemp = new HtmlTableRow();
            trTemp.Attributes.Add("id", "subMenu" + drTemp["menukey"].ToString());
            foreach (DataRow r in rowsColl)
            {
                td = new HtmlTableCell();
                td.NoWrap = true;
                td.Attributes.Add("style", "padding-right:10px;");
                Image img01 = new Image();
                img01.Attributes.Add("style", "display:none");
                img01.ImageUrl = "~/Images/RightTriangle.jpg";
                // imageCount runs across all rows, so marker image ids are unique on the page. If
                // the first key has 2 items they get img0 and img1, and the next key's items start
                // at img2.
                img01.Attributes.Add("id", "img" + imageCount.ToString());
                td.Controls.Add(img01);
                Label label = new Label();
                label.Text = r["MENUTEXT"].ToString();
                string errorMess = "loadMainPage('{0}','img{1}')";
                // Each link passes its HREF and its own marker image id to loadMainPage.
                errorMess = string.Format(errorMess, r["HREF"].ToString(), imageCount.ToString());
                label.Attributes.Add("onclick", errorMess);
                label.Style.Add("cursor", "hand");
                imageCount++;
                td.Controls.Add(label);
                trTemp.Cells.Add(td);
            }

            // Only the first row that has sub-items is visible at first; every later row starts
            // hidden.
            if (firstShow)
            {
                trTemp.Attributes.Add("style", "display:''");
                firstShow = false;
            }
            else
            {
                trTemp.Attributes.Add("style", "display:none");
            }
            this.allSubMenuTable.Rows.Add(trTemp);

        }

    }
    /// <summary>
    /// Ends the stored user's login through OnlineManagerBA, if a user ID is in session, and then
    /// redirects.
    /// </summary>
    protected void ibtnExit_Click(object sender, EventArgs e)
    {
        if (this.Session["USER_ID"] != null)
        {
            OnlineManagerBA onlineManagerBA = new OnlineManagerBA();
            onlineManagerBA.ForceExitLoginedUser(this.Session["USER_ID"].ToString());
        }
        System.Text.StringBuilder _builder = new System.Text.StringBuilder();
        // The script sets window.top, so the whole window, not just the frame holding the header,
        // goes to the login page.
        _builder.AppendFormat("<script>window.top.location.href='{0}';</script>", this.Page.ResolveUrl("~/LoginPage.aspx"));
        this.Page.ClientScript.RegisterStartupScript(typeof(string), "QuitKey", _builder.ToString());
    }
}
