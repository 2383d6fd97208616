public partial class SalesBehavior_OrderList {
    
    /// <summary>
    /// btnAdvancedSearch 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYButton btnAdvancedSearch;
    
    /// <summary>
    /// drpAllSearch 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList drpAllSearch;
    
    /// <summary>
    /// hiddisplay 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hiddisplay;
    
    /// <summary>
    /// GeneralSearchControl1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected global::Usercontrols_GeneralSearchControl GeneralSearchControl1;
    
    /// <summary>
    /// btnSearch 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSearch;
    
    /// <summary>
    /// Reset1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYButton Reset1;
    
    /// <summary>
    /// btnNewUp 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNewUp;
    
    /// <summary>
    /// btnDeleteUp 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDeleteUp;
    
    /// <summary>
    /// hfLoad 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfLoad;
    
    /// <summary>
    /// hfSortField 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfSortField;
    
    /// <summary>
    /// hfSortDirection 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfSortDirection;
    
    /// <summary>
    /// gvorder 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvorder;
    
    /// <summary>
    /// pageUser 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected global::ValraLix.AspNetPager pageUser;
    
    /// <summary>
    /// btnNew 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNew;
    
    /// <summary>
    /// btnDelete 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDelete;
    
    /// <summary>
    /// hfModuleID 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField hfModuleID;
    
    /// <summary>
    /// hfIsSearch 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField hfIsSearch;
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
