public partial class CustomerRival_AddRivalinfo
{
    protected System.Web.UI.WebControls.TextBox txt_NO;
    protected System.Web.UI.WebControls.TextBox Txt_name;
    protected System.Web.UI.WebControls.TextBox Txt_Master;
    protected System.Web.UI.WebControls.TextBox Txt_area;
    protected System.Web.UI.WebControls.TextBox Txt_trade;
    protected System.Web.UI.WebControls.TextBox Txt_introduction;
    protected System.Web.UI.WebControls.Label confineLength;
    protected System.Web.UI.WebControls.Label Label1;
    protected CustomerRival_Usercontrols_ShowEditByInfo ShowEditByInfo1;
    protected System.Web.UI.WebControls.Button but_NewRivallink;
    protected System.Web.UI.WebControls.Button but_deleRivallink;
    protected System.Web.UI.WebControls.GridView gr_Rivallink;
    protected ValraLix.AspNetPager pagerItem1;
    protected System.Web.UI.WebControls.Button but_NewProduct;
    protected System.Web.UI.WebControls.Button but_deletePro;
    protected System.Web.UI.WebControls.GridView gr_ProductInfo;
    protected ValraLix.AspNetPager pagerItem2;
    protected System.Web.UI.WebControls.Button but_NewPloyInfo;
    protected System.Web.UI.WebControls.Button but_delploy;
    protected System.Web.UI.WebControls.GridView gr_PloyInfo;
    protected ValraLix.AspNetPager pagerItem3;
    protected System.Web.UI.WebControls.Button But_save;
}
