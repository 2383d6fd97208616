using System;

/// <summary>
/// 页面脚本的异步请求 (AutoCompleteAsyn.aspx?type=...&amp;words=...) 由 AutoCompleteAsyn.GetData 按 type 回答
/// </summary>
public partial class AutoCompleteAsynPage : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        new AutoCompleteAsyn().GetData();
    }
}
