using System;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 复选框
    /// </summary>
    public class KYCheckBox : CheckBox
    {
    }
}
