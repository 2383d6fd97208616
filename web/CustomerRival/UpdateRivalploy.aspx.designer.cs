public partial class CustomerRival_UpdateRivalploy
{
    protected System.Web.UI.WebControls.TextBox txt_Title;
    protected System.Web.UI.WebControls.TextBox txt_dt;
    protected System.Web.UI.WebControls.TextBox txt_place;
    protected System.Web.UI.WebControls.TextBox txt_principal;
    protected System.Web.UI.WebControls.TextBox txt_calss;
    protected System.Web.UI.WebControls.TextBox txt_result;
    protected System.Web.UI.WebControls.Label confineLength1;
    protected System.Web.UI.WebControls.TextBox txt_text;
    protected System.Web.UI.WebControls.Label confineLength2;
    protected System.Web.UI.WebControls.Label alert;
    protected CustomerRival_Usercontrols_ShowEditByInfo ShowEditByInfo1;
    protected System.Web.UI.WebControls.Button Button2;
}
