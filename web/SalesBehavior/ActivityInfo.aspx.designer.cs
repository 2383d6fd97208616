/// <summary>
/// SalesBehavior_ActivityInfo 的部分类
/// </summary>
/// <remarks>
/// 此类的自动生成的常规对象。
/// 因为构造函数中调用方法
/// 根据本站点中定义的要求，分配并初始化这些字段
/// 此代码生成器。
/// </remarks>
public partial class SalesBehavior_ActivityInfo {
    protected Lorrolio.CRMS.Common.Controls.KYHyperLink btnEdit;

    protected System.Web.UI.HtmlControls.HtmlGenericControl topEditDiv;
    
    /// <summary>
    /// lblSubject 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblSubject;
    
    /// <summary>
    /// drpActType 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.DropDownList drpActType;
    
    /// <summary>
    /// lblCustName 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblCustName;
    
    /// <summary>
    /// txtActKey 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.TextBox txtActKey;
    
    /// <summary>
    /// lblContact 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblContact;
    
    /// <summary>
    /// txtActSubject 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.TextBox txtActSubject;
    
    /// <summary>
    /// Required1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator Required1;
    
    /// <summary>
    /// KYlabel1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel1;
    
    /// <summary>
    /// Limitlen 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel Limitlen;
    
    /// <summary>
    /// txtActDescription 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.TextBox txtActDescription;
    
    /// <summary>
    /// KYlabel3 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel3;
    
    /// <summary>
    /// txtCustName 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.TextBox txtCustName;
    
    /// <summary>
    /// btnSearchCust 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.Button btnSearchCust;
    
    /// <summary>
    /// KYlabel4 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel4;
    
    /// <summary>
    /// drpContactName 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.DropDownList drpContactName;
    
    /// <summary>
    /// KYlabel5 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel5;
    
    /// <summary>
    /// txtAssignTo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.TextBox txtAssignTo;
    
    /// <summary>
    /// btnAssignTo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.Button btnAssignTo;
    
    /// <summary>
    /// reqAssignTo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator reqAssignTo;
    
    /// <summary>
    /// KYlabel2 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel2;
    
    /// <summary>
    /// drpActStatus 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.DropDownList drpActStatus;
    
    /// <summary>
    /// lblContactMode 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.Label lblContactMode;
    
    /// <summary>
    /// drpActContactMode 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.DropDownList drpActContactMode;
    
    /// <summary>
    /// txtActContactDesc 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.TextBox txtActContactDesc;
    
    /// <summary>
    /// txt 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.Label txt;
    
    /// <summary>
    /// txtRelateModuleName 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.TextBox txtRelateModuleName;
    
    /// <summary>
    /// btnSearchRelateModule 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.Button btnSearchRelateModule;
    
    /// <summary>
    /// lblTel 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblTel;
    
    /// <summary>
    /// txtActPlanStartDt 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.DatePicker txtActPlanStartDt;
    
    /// <summary>
    /// chkRemind 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.CheckBox chkRemind;
    
    /// <summary>
    /// txtRemindValue 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.CustomSearch.KYNumberBox txtRemindValue;
    
    /// <summary>
    /// drpRemindType 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.DropDownList drpRemindType;
    
    /// <summary>
    /// KYlabel6 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel6;
    
    /// <summary>
    /// txtActPlanEndDt 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.DatePicker txtActPlanEndDt;
    
    /// <summary>
    /// KYlabel7 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel7;
    
    /// <summary>
    /// txtActRealStartDt 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.DatePicker txtActRealStartDt;
    
    /// <summary>
    /// KYlabel8 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel8;
    
    /// <summary>
    /// txtActRealEndDt 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.DatePicker txtActRealEndDt;
    
    /// <summary>
    /// KYlabel12 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel12;
    
    /// <summary>
    /// txtSendTo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.TextBox txtSendTo;
    
    /// <summary>
    /// btnSearchEmp 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.Button btnSearchEmp;
    
    /// <summary>
    /// KYlabel9 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel9;
    
    /// <summary>
    /// KYlabel10 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel10;
    
    /// <summary>
    /// txtActRemarks 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.TextBox txtActRemarks;
    
    /// <summary>
    /// lblRelatedFile 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblRelatedFile;
    
    /// <summary>
    /// AttachFile 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Usercontrols_AttachFile AttachFile;
    
    /// <summary>
    /// trAttachAdd 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.HtmlControls.HtmlTableRow trAttachAdd;
    
    /// <summary>
    /// KYlabel11 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel11;
    
    /// <summary>
    /// rptOpinion 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.Repeater rptOpinion;
    
    /// <summary>
    /// custEdit 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Usercontrols_EditInfo custEdit;
    
    /// <summary>
    /// lblMsg 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.Label lblMsg;
    
    /// <summary>
    /// btnSaveNext 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSaveNext;
    
    /// <summary>
    /// btnAddOpinion 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYButton btnAddOpinion;
    
    /// <summary>
    /// btnSave 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSave;
    
    /// <summary>
    /// btnClose 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected Lorrolio.CRMS.Common.Controls.KYButton btnClose;
    
    /// <summary>
    /// hfCustKey 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.HiddenField hfCustKey;
    
    /// <summary>
    /// hfCCMKey 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.HiddenField hfCCMKey;
    
    /// <summary>
    /// hfAssignEmpNo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.HiddenField hfAssignEmpNo;
    
    /// <summary>
    /// hfOriginalAssignNo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.HiddenField hfOriginalAssignNo;
    
    /// <summary>
    /// hfCreateBy 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.HiddenField hfCreateBy;
    
    /// <summary>
    /// hfRelataModuleID 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.HiddenField hfRelataModuleID;
    
    /// <summary>
    /// hfActContactDesc 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.HiddenField hfActContactDesc;
    
    /// <summary>
    /// hfActRelateKey 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected System.Web.UI.WebControls.HiddenField hfActRelateKey;
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
