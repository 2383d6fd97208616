using System;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 图片按钮
    /// </summary>
    public class KYImageButton : ImageButton
    {
    }
}
