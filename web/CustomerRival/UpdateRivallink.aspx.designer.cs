public partial class CustomerRival_UpdateRivallink
{
    protected System.Web.UI.WebControls.DropDownList ddl_Ltype;
    protected System.Web.UI.WebControls.TextBox txt_Lvalue;
    protected System.Web.UI.WebControls.CheckBox chk_default;
    protected System.Web.UI.WebControls.Button Button1;
}
