public partial class CustomerRival_UpdateRivalinfo
{
    protected System.Web.UI.WebControls.GridView gr_rival;
    protected ValraLix.AspNetPager pagerItem;
    protected System.Web.UI.WebControls.GridView gr_rivallink;
    protected System.Web.UI.WebControls.GridView gr_rivalprod;
    protected System.Web.UI.WebControls.GridView gr_rivalploy;
}
