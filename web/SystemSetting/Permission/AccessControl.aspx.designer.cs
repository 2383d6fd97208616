using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class SystemSetting_Permission_AccessControl
{
    protected HtmlInputRadioButton radRole;
    protected DropDownList drpRole;
    protected HtmlTableRow trRole;
    protected HtmlInputRadioButton radUser;
    protected TextBox txtUser;
    protected HtmlTableRow trUser;
    protected Button btnFind;
    protected Label labRole;
    protected DropDownList drpGroup;
    protected Button btnOKGroup;
    protected HtmlTableRow group;
    protected Label labUser;
    protected DropDownList drpChooseRole;
    protected Button btnOKRole;
    protected HtmlTableRow role;
    protected HtmlTable property;
    protected TreeView tvModel;
    protected GridView gvPermission;
    protected Button btnOK;
    protected Button btnCancel;
    protected HtmlTable permission;
    protected HtmlInputHidden hidRoleID;
    protected HtmlForm form1;
}
