using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
public partial class CustomerResource_CustomerManage_CreateCustomer {
    
    /// <summary>
    /// CreateCustomer1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::CustomerResource_Usercontrols_CreateCustomer CreateCustomer1;
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    /// Profile 属性。
    /// </summary>
    protected new DefaultProfile Profile {
        get {
            return ((DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance 属性。
    /// </summary>
    protected new ASP.Global ApplicationInstance {
        get {
            return ((ASP.Global)(this.Context.ApplicationInstance));
        }
    }
}
