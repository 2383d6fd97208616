public partial class CustomerRival_UpdateRivalprod
{
    protected System.Web.UI.WebControls.TextBox txt_Pname;
    protected System.Web.UI.WebControls.TextBox txt_Ptype;
    protected System.Web.UI.WebControls.TextBox txt_Pspec;
    protected System.Web.UI.WebControls.TextBox txt_Pmode;
    protected System.Web.UI.WebControls.TextBox txt_Punit;
    protected System.Web.UI.WebControls.TextBox txt_Pprice;
    protected System.Web.UI.WebControls.TextBox txt_Pmarketdate;
    protected System.Web.UI.WebControls.CheckBox chk_ismain;
    protected System.Web.UI.WebControls.TextBox txt_Pmerit;
    protected System.Web.UI.WebControls.Label confineLength1;
    protected System.Web.UI.WebControls.TextBox txt_Pdefect;
    protected System.Web.UI.WebControls.Label confineLength2;
    protected System.Web.UI.WebControls.TextBox txt_Pintro;
    protected System.Web.UI.WebControls.Label confineLength3;
    protected System.Web.UI.WebControls.TextBox txt_Pnowcircs;
    protected System.Web.UI.WebControls.Label Label1;
    protected CustomerRival_Usercontrols_ShowEditByInfo ShowEditByInfo1;
    protected System.Web.UI.WebControls.Button Button1;
}
