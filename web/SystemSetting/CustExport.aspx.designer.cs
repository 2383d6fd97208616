#pragma warning disable 1591

/// <summary>
///Head1 control.
///</summary>
/// <remarks>
///Auto-generated field.
///To modify move field declaration from designer file to code-behind file.
///</remarks>
public partial class CustomerResource_CustExport {
    /// <summary>
    ///Head1 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    /// <summary>
    ///btnAdvancedSearch control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnAdvancedSearch;
    
    /// <summary>
    ///drpAllSearch control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.DropDownList drpAllSearch;
    
    /// <summary>
    ///hiddisplay control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hiddisplay;
    
    /// <summary>
    ///GeneralSearchControl1 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::Usercontrols_GeneralSearchControl GeneralSearchControl1;
    
    /// <summary>
    ///btnSearch control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnSearch;
    
    /// <summary>
    ///Reset1 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYButton Reset1;
    
    /// <summary>
    ///btnExport_Up control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnExport_Up;
    
    /// <summary>
    ///gvCustList control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYGridView gvCustList;
    
    /// <summary>
    ///pageCustomer control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::ValraLix.AspNetPager pageCustomer;
    
    /// <summary>
    ///btnExport control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnExport;
    
    /// <summary>
    ///hfSortField control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfSortField;
    
    /// <summary>
    ///hfSortDirection control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfSortDirection;
    
    /// <summary>
    ///hfFdOrder control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfFdOrder;
    
    /// <summary>
    ///hfViewType control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfViewType;
    
    /// <summary>
    ///hfWhere control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfWhere;
    
    /// <summary>
    ///hdnEscOwner control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnEscOwner;
    
    /// <summary>
    ///hfWhere1 control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfWhere1;
    
    /// <summary>
    ///hfload control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.HiddenField hfload;
    
    /// <summary>
    ///hfModuleID control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.HiddenField hfModuleID;
    
    /// <summary>
    ///form1 control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
