/*
 * Collapsible panel that hosts a user control loaded from UserControlFilePath inside its Content
 * cell. Each instance appends two values at PreRender to the page-wide JavaScript arrays
 * StrinkPanelsControlArray and StrinkPanelsControlStatusArray. The first is its Content client id;
 * the second is its collapsed flag, 1 for hidden and 0 for shown. It also adds the __StrinkPanels
 * hidden field. The script copies every panel's state into that field as "id=flag" pairs. On
 * postback, Page_Load takes this panel's pair back into _isShrink, so the open or closed state is
 * kept across requests.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

public class Usercontrols_ShrinkPanel : UserControl
{
    private const string SCRIPT_ID = "{68486D3F-7B1B-44a2-B788-5D44B8C134DE}";
    /// <summary>
    /// Init serializes both arrays into the hidden field. StrinkPanel(o) flips o's display and
    /// collapses all other panels, recording 1 for each hidden one. The final loop applies the
    /// stored flags when the page loads.
    /// </summary>
    private const string SCRIPT =
        @"<script type='text/javascript'>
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
					str+=StrinkPanelsControlArray[j].id+'='+StrinkPanelsControlStatusArray[j];
				}
			}
			document.all.__StrinkPanels.value=str;
        }
        function StrinkPanel(o)
        {
			for (var i=0;i<StrinkPanelsControlArray.length ;i++ )
			{
				if (StrinkPanelsControlArray[i]==o)
				{
					StrinkPanelsControlStatusArray[i]=(o.style.display=='')?'1':'0';
					o.style.display=(o.style.display=='')?'none':'';
				}
				else
				{
					StrinkPanelsControlStatusArray[i]=1;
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
                StrinkPanelsControlArray[i].style.display='';
            }
            else
            {
                StrinkPanelsControlArray[i].style.display='none';
            }
        }
    </script>";

    protected HtmlImage ShrinkBtn;
    protected HtmlTableCell TitleBar;
    protected HtmlTableCell Content;

    /// <summary>
    /// 标题背景色，默认为空
    /// </summary>
    public string TitleBackground
    {
        get { return _TitleBackground; }
        set { _TitleBackground = value; }
    }
    private string _TitleBackground = string.Empty;

    /// <summary>
    /// 按钮图片，默认为空
    /// </summary>
    public string TitleButtonImg
    {
        get { return _TitleButtonImg; }
        set { _TitleButtonImg = value; }
    }
    private string _TitleButtonImg = string.Empty;

    /// <summary>
    /// 标题，默认为空
    /// </summary>
    public string Title
    {
        get { return _Title; }
        set { _Title = value; }
    }
    private string _Title = string.Empty;

    /// <summary>
    /// 要展开或隐藏的控件名称
    /// </summary>
    public string HideControlID
    {
        get { return Content.ClientID; }
    }

    /// <summary>
    /// 要显示的用户控件文件路径
    /// </summary>
    public string UserControlFilePath
    {
        get { return _UserControlFilePath; }
        set { _UserControlFilePath = value; }
    }
    private string _UserControlFilePath = string.Empty;

    /// <summary>
    /// 是否已经收缩
    /// </summary>
    public bool IsShrink
    {
        get { return _isShrink; }
        set { _isShrink = value; }
    }
    /// <summary>
    /// Default true renders flag 1, so a new panel starts hidden.
    /// </summary>
    private bool _isShrink = true; //默认为已收缩状态
    protected void Page_Load(object sender, EventArgs e)
    {
        this.DataBind();

        if (this.IsPostBack)
        {
            // The field holds comma-separated pairs such as
            // "ctl00_P1_Content=1,ctl00_P2_Content=0".
            string str_StrinkPanels = (Request.Form["__StrinkPanels"]);
            char[] _char = { ',' };
            string[] entries = str_StrinkPanels.Split(_char);
            foreach (string entry in entries)
            {
                // The pair is found by substring match, which works because Content's ClientID
                // begins with this control's ClientID. "=0" yields false (shown) and "=1" yields
                // true (hidden).
                if (entry.IndexOf(this.ClientID) != -1)
                {
                    char[] _char2 = { '=' };
                    string[] keyAndFlag = entry.Split(_char2);
                    _isShrink = Convert.ToBoolean(Convert.ToInt32(keyAndFlag[1]));
                }
            }
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Every panel appends to the same two arrays. Registering both values in one step keeps
        // each id at the same index as its flag.
        this.Page.ClientScript.RegisterArrayDeclaration("StrinkPanelsControlArray", Content.ClientID);
        this.Page.ClientScript.RegisterArrayDeclaration("StrinkPanelsControlStatusArray", Convert.ToInt32(_isShrink).ToString());
        this.Page.ClientScript.RegisterHiddenField("__StrinkPanels", "");

        if (!this.Page.ClientScript.IsStartupScriptRegistered(SCRIPT_ID))
        {
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), SCRIPT_ID, SCRIPT);
        }
    }
    /// <summary>
    /// Loads the configured user control into Content. An empty path leaves Content as declared in
    /// markup.
    /// </summary>
    protected override void CreateChildControls()
    {
        base.CreateChildControls();

        //决定是否有用户控件存在
        if (string.IsNullOrEmpty(_UserControlFilePath))
        {
            //没有用户控件则无返回
            return;
        }

        Control c = null;
        try
        {
            c = this.Page.LoadControl(_UserControlFilePath);
            Content.Controls.Add(c);
        }
        catch (FileNotFoundException)
        {
            // A missing control file is reported as a general Exception whose Chinese message says
            // the user control file was not found.
            throw new Exception("用户控件文件未找到！");
        }
    }
}
