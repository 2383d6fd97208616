/*
 * Checks that the current user may search within the customer and supplier assignment function. It
 * then exposes the state of the embedded TranCustomer1 control through IAssingCustomer, so other
 * code can read the assignment list, flag, search condition and page URL from the page itself.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;

public partial class CustomerResource_CustomerManage_CustomerAssign :PageBase, IAssingCustomer
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // 验证权限
        if (!Authorization.Validate(this.UserInfo.UserID, Function.AssignCustAndSuppl, Operate.Search))
        {
            // A failed check throws, so the request stops before anything renders.
            throw new NoRourceAssignException();
        }
    }

    /// <summary>
    /// 分配情况
    /// </summary>
    public virtual DataTable CustomerList()
    {
        // Every member delegates to TranCustomer1; the page holds none of this state itself.
        return TranCustomer1.CustomerList();
    }

    /// <summary>
    /// 分配区域标志
    /// </summary>
    public bool Assign
    {
        get { return TranCustomer1.Assign; }
    }

    /// <summary>
    /// 传递分配区域的搜索条件
    /// </summary>
    public string CustomerWhere
    {
        get { return TranCustomer1.CustomerWhere; }
    }

    /// <summary>
    /// 页面名 用于传递值给搜索区域
    /// </summary>
    public string FrontPageUrl
    {
        get { return TranCustomer1.FrontPageUrl; }
    }
}
