/*
 * Searches contacts with paging and deletes the selected ones. A first load checks the user's
 * query rights, binds the decision-level list and shows page 1. ProcduceWhere turns the filled
 * search boxes into a WHERE fragment, and DataBinding passes it with the page index to
 * LinkMan.GetList, which also returns the total count for the pager. Search, delete, edit and
 * paging all end in DataBinding, so the grid and pager stay in step.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.Common;

public partial class CustomerRelation_SearchContact : PageBase
{
    #region Members
    private LinkMan LkmBll = new LinkMan();
    #endregion

    #region System Event

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Runs only on the first load; postbacks keep the controls' state from ViewState.
            AuthorizationReview(Function.OM_CONTACTMAN_QUERY);
            if (!Authorization.Validate(User_ID, Function.OM_CONTACTMAN_QUERY, Operate.Search))
            {
                btnSearch.Enabled = !btnSearch.Enabled;
            }

            if (!Authorization.Validate(User_ID, Function.OM_CONTACTMAN_QUERY, Operate.Delete))
            {
                btnDelete.Enabled = !btnDelete.Enabled;
            }

            Initialize();
            DataBinding(1); 
        }
    }

    /// <summary>
    /// 初始化显示控件
    /// </summary>
    protected void Initialize()
    {
        UIHelper.BindCodesToDdl(drpDecisionLevel, "CCM_LEVEL", true);  
    }

    /// <summary>
    /// 搜索
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        DataBinding(1);
    }

    /// <summary>
    /// 拼接出SQL语句的where条件
    /// </summary>
    /// <returns></returns>
    private string ProcduceWhere()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        /**
         * 姓名搜索框
         * */
        if (!String.IsNullOrEmpty(txtName.Text))
        {
            // Single quotes are doubled so the text stays inside the SQL string literal.
            sb.Append(" and CCM_NAME like '%" + txtName.Text.Replace("'", "''") + "%'");
        }

        /**
         * 联系电话搜索框
         * */
        if (!String.IsNullOrEmpty(txtPhone.Text))
        {
            sb.Append(" and CCM_TEL like '%" + txtPhone.Text.Replace("'", "''") + "%'");
        }

        /**
         * 决策级别搜索框
         * */
        int level;
        // Index 0 is skipped, so that entry never filters; a non-numeric value is also ignored.
        if (drpDecisionLevel.SelectedIndex != 0 && Int32.TryParse(drpDecisionLevel.SelectedValue, out level))
        {
            sb.Append(" and CCM_LEVEL = " + level);
        }

        /**
         * 备注搜索框
         * */
        if (!String.IsNullOrEmpty(txtRemark.Text))
        {
            sb.Append(" and CCM_REMARK like '%" + txtRemark.Text.Replace("'", "''") + "%'");
        }

        string ReturnWhere = sb.ToString();

        // 过滤掉最前面的 and 字符串
        int i = ReturnWhere.IndexOf("and", 0, ReturnWhere.Length, StringComparison.CurrentCultureIgnoreCase);
        ReturnWhere = i == -1 ? ReturnWhere : ReturnWhere.Substring(i + 3);

        return ReturnWhere;

    }

    /// <summary>
    /// 分页
    /// </summary>
    protected void anpLink_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        DataBinding(e.NewPageIndex);
    }
   
    /// <summary>
    /// 设置控件的数据源，并绑定
    /// </summary>
    private void DataBinding(int NewPageIndex)
    {
        int RecordCount = 0;
        string filter = ProcduceWhere();
        // The filter is rebuilt from the current boxes each time, so paging keeps the last search;
        // RecordCount comes back through the out parameter.
        DataSet ds = LkmBll.GetList(User_ID, filter, NewPageIndex, anpLink.PageSize, out RecordCount);
        anpLink.RecordCount = RecordCount;

        LinkManGridView1.DataSource = ds.Tables[0];
        LinkManGridView1.DataBindToShow();
        
        // 设置当前页
        anpLink.CurrentPageIndex = NewPageIndex;
        anpLink.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), anpLink.RecordCount, anpLink.PageCount);
    }

    /// <summary>
    /// 删除选择的联系人
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // SelectRowId gives the ticked rows; after a delete the current page is reloaded, so the
        // list shows what remains.
        if (LkmBll.DeleteByKeyList(LinkManGridView1.SelectRowId))
        {
            DisplayClientMessage(String.Format(GetMessageByKey("INFOR_0011"), "联系人"));
            DataBinding(anpLink.CurrentPageIndex);
        }
        else
        {
            DisplayClientMessage(String.Format(GetMessageByKey("INFOR_0012"), "联系人"));
        }
    }

    /// <summary>
    /// 修改成功后，重新绑定GridView
    /// </summary>
    protected void Edit_Click(object sender, EventArgs e)
    {
        DataBinding(anpLink.CurrentPageIndex);
    }

    #endregion


}
