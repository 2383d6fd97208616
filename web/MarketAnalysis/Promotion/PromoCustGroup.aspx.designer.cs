public partial class MarketAnalysis_Promotion_PromoCustGroup
{
    protected System.Web.UI.WebControls.TextBox txtCustGroupName;
    protected System.Web.UI.WebControls.ImageButton imgSelectCustGroup;
    protected System.Web.UI.WebControls.HiddenField hfOldCustGroup;
    protected System.Web.UI.WebControls.HiddenField hfCustGroupKey;
    protected System.Web.UI.WebControls.HiddenField hfCustGroupCustCnt;
    protected System.Web.UI.WebControls.HiddenField hfCustGroupDesc;
    protected System.Web.UI.WebControls.TextBox txtStatus;
    protected System.Web.UI.HtmlControls.HtmlTableRow trTestPec;
    protected System.Web.UI.WebControls.TextBox txtTestCustPec;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvTestCustPec;
    protected System.Web.UI.HtmlControls.HtmlTableRow trTestCustCnt;
    protected System.Web.UI.WebControls.TextBox txtTestCustCnt;
    protected System.Web.UI.WebControls.CompareValidator cvCustCnt;
    protected System.Web.UI.HtmlControls.HtmlTableRow trTestStartDT;
    protected System.Web.UI.WebControls.TextBox txtTestStartDT;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvTestStartDT;
    protected System.Web.UI.HtmlControls.HtmlTableRow trTestEndDT;
    protected System.Web.UI.WebControls.TextBox txtTestEndDT;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvTestEndDT;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnClose;
}
