/*
 * Carries the target page index for a page-change event; the index is fixed when the object is
 * built and read back through NewPageIndex.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ValraLix
{
    /// <summary>
    /// 改变页面事件参数
    /// </summary>
    public sealed class PageChangedEventArgs : System.EventArgs
    {
        private readonly int _newpageindex;
        public PageChangedEventArgs(int newPageIndex)
        {
            _newpageindex = newPageIndex;
        }
        public int NewPageIndex { get { return _newpageindex; } }
    }

}
