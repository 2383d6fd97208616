using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common.Controls;

public partial class SystemSetting_A_UserGroupList
{
    protected HtmlHead Head1;
    protected KYButton btnNew_Up;
    protected KYButton btnDelete_Up;
    protected KYButton btnSave_Up;
    protected KYButton btnCancel_Up;
    protected TreeView tvGroupList;
    protected KYlabel lblInfo;
    protected HtmlTableRow trInfo;
    protected KYlabel lblName;
    protected TextBox txtName;
    protected KYRequiredFieldValidator Req1;
    protected KYlabel lblLogName;
    protected TextBox txtLogName;
    protected KYlabel lblDept;
    protected Usercontrols_department ddlDept;
    protected HtmlTableRow trHidden;
    protected HtmlGenericControl menuContainer;
    protected KYGridView gvPermission;
    protected HtmlTableRow trContent;
    protected KYButton btnNew;
    protected KYButton btnDelete;
    protected KYlabel lblUCDesc;
    protected HiddenField menuCount;
    protected HiddenField menuKey;
    protected HiddenField menuIndex;
    protected HiddenField opType;
    protected HiddenField nodeValue;
    protected KYButton btnSave;
    protected KYButton btnCancel;
    protected Label lblMsg;
    protected Button btnhd;
    protected HiddenField updateFlag;
    protected HiddenField hfClass1;
    protected HtmlForm form1;
}
