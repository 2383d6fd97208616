/*
 * Turns the control into a collapsible panel whose Content area can host a user control loaded
 * from a path, and keeps its shown or hidden state across postbacks. During prerender, each panel
 * on a page appends its Content element, its title element and its status to three shared
 * client-side arrays. A shared startup script uses those parallel arrays to show or hide panels
 * and writes every status into a hidden field. On the next postback Page_Load reads that field
 * back into _isShrink, and the following prerender emits it again. A status of 1 means hidden and
 * 0 means shown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
public partial class Usercontrols_ShrinkPanel : System.Web.UI.UserControl
{
    /// <summary>
    /// DataBind runs on every request before the posted state is read, so binding expressions in
    /// the markup see property values as they stand at load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        this.DataBind();
        if (IsPostBack)
        {
            // The field holds comma-separated "clientId=status" pairs written by the script's
            // Init, for example "ctl00_P1_Content=0,ctl00_P2_Content=1".
            string str = Request.Form["__StrinkPanels"];
            char[] cha = { ',' };
            string[] entries = str.Split(cha);
            foreach (string entry in entries)
            {
                // Each entry carries Content's client ID, which contains this control's ClientID,
                // so a substring test picks out this panel's pair.
                if (entry.IndexOf(this.ClientID) != -1)
                {
                    string[] data = entry.Split('=');
                    // "1" converts to true (hidden) and "0" to false (shown).
                    _isShrink = Convert.ToBoolean(Convert.ToInt32(data[1]));
                }
            }
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);        

        //register array
        this.Page.ClientScript.RegisterArrayDeclaration("StrinkPanelsControlArray", Content.ClientID);
        // Array values are written unquoted, so client IDs become references to the page elements
        // (the script reads id, style and childNodes from them) and the status becomes a number.
        // Registration order keeps the three arrays aligned index by index.
        this.Page.ClientScript.RegisterArrayDeclaration("StrinkPanelsMenuTitleArray", MenuTitle.ClientID);
        // true converts to 1 and false to 0, the encoding Page_Load decodes.
        this.Page.ClientScript.RegisterArrayDeclaration("StrinkPanelsControlStatusArray", Convert.ToInt32(_isShrink).ToString());
        // The field starts empty; the script's Init fills it on page load and after every toggle,
        // before the form is posted.
        this.Page.ClientScript.RegisterHiddenField("__StrinkPanels", "");
        
        //register script
        string scriptID = "{68486D3F-7B1B-44a2-B788-5D44B8C134DE}";
        // Init serialises the arrays into the hidden field. StrinkPanel toggles the clicked panel,
        // collapses all the others with 'down' icons and runs Init again. The trailing loop
        // applies the stored states at load, where status 0 shows a panel with an 'up' icon.
        // StrinkPanel stores '1' when the clicked panel was visible, because that click hides it.
        string scriptString = @"<script type='text/javascript'>
        function Init()
        {
			var str='';
			for (var j=0;j<StrinkPanelsControlArray.length ;j++ )
			{
				if (j<StrinkPanelsControlArray.length-1)
				{
					str+=StrinkPanelsControlArray[j].id+'='+StrinkPanelsControlStatusArray[j]+',';
				}
				else
				{

                    if (StrinkPanelsControlStatusArray.length==0)   
                    {   //当只有一个控件时,此数组无数据,添加一个值为0默认显示.
                        StrinkPanelsControlStatusArray[0]='0';
                    }
					str+=StrinkPanelsControlArray[j].id+'='+StrinkPanelsControlStatusArray[j];
				}
			}
			document.all.__StrinkPanels.value=str;

        }
        function StrinkPanel(obj,o)
        {
			for (var i=0;i<StrinkPanelsControlArray.length ;i++ )
			{
				if (StrinkPanelsControlArray[i]==o)
				{
					StrinkPanelsControlStatusArray[i]=(o.style.display=='block')?'1':'0';
					if(o.style.display=='block')
                    {
                        o.style.display = 'none';
                        obj.childNodes[0].className = 'down';
                    }
					else
                    {
                        o.style.display = 'block';
                        obj.childNodes[0].className = 'up';
                    }
				}
				else
				{
					StrinkPanelsControlStatusArray[i] = 1;
                    StrinkPanelsMenuTitleArray[i].childNodes[0].className = 'down';
					StrinkPanelsControlArray[i].style.display='none';
				}
			}
            Init();
        }

        Init();
        for (var i=0;i<StrinkPanelsControlArray.length ;i++ )
        {
            if (StrinkPanelsControlStatusArray[i]==0)
            {
                StrinkPanelsControlArray[i].style.display='block';
                StrinkPanelsMenuTitleArray[i].childNodes[0].className = 'up';
            }
            else
            {
                StrinkPanelsControlArray[i].style.display='none';
                StrinkPanelsMenuTitleArray[i].childNodes[0].className = 'down';
            }
        }
    </script>";
        if (!this.Page.ClientScript.IsStartupScriptRegistered(scriptID))
        {
            // ClientScriptManager ignores a second registration with the same type and key, so
            // panels of this type share one copy of the script.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), scriptID, scriptString);
        }
    }

    /// <summary>
    /// 通过加载用户控件方式创建子控件，以实现将用户控件以面板方式灵活载入，
    /// 满足嵌套组合使用需要。
    /// </summary>
    protected override void CreateChildControls()
    {
        base.CreateChildControls();

        // With no path, Content keeps only the children its markup declares.
        if (string.IsNullOrEmpty(_UserControlFilePath))
            return;

        System.Web.UI.Control ctl = null;
        try
        {
            ctl = Page.LoadControl(_UserControlFilePath);
            this.Content.Controls.Add(ctl);
        }
        catch (FileNotFoundException)
        {
            // A missing control file is rethrown as a plain Exception with a fixed message,
            // without the original exception attached.
            throw new Exception("用户控件文件未找到！");
        }
    }

    public string TitleBackground { get { return _TitleBackground; } set { this._TitleBackground = value; } }
    private string _TitleBackground = string.Empty;

    public string TitleButtonImg { get { return _TitleButtonImg; } set { this._TitleButtonImg = value; } }
    private string _TitleButtonImg = string.Empty;

    public string Title { get { return _Title; } set { this._Title = value; } }
    private string _Title = string.Empty;

    /// <summary>
    /// Client ID of the collapsible Content element, the same ID the client script uses to identify
    /// the panel.
    /// </summary>
    public string HideControlID { get { return Content.ClientID; } }

    public string UserControlFilePath { get { return _UserControlFilePath; } set { this._UserControlFilePath = value; } }
    private string _UserControlFilePath = string.Empty;

    public bool IsShrink { get { return _isShrink; } set { this._isShrink = value; } }
    /// <summary>
    /// Defaults to true, so a panel starts hidden unless the property is set or a postback reports
    /// it shown.
    /// </summary>
    private bool _isShrink = true;
}
