/*
 * Lets a user build a customer-group filter from logic expressions, preview the matching customers
 * and save it as a new group with group type 0. The SQLBuilder that holds the expression terms is
 * kept in Session["globalSQLBuilder"]. It is created on first load, reloaded on each postback, and
 * read again by InitData and BuildQuerySQL. The Add, Update, And and Or buttons open
 * LogicExpression.aspx as a modal dialog, and their server clicks run InitData, which drops empty
 * terms, regenerates the SQL text and rebinds the expression list through InitExpression. The SQL
 * text box only decides whether counting, listing and saving may go ahead; the queries themselves
 * are rebuilt from the session builder for the selected customer type.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using System.Text;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression;
using Lorrolio.CRMS.Entities.CustomerGroupData;

/// <summary>
/// 创建群体客户群
/// </summary>
public partial class CreateCustomerGroup : PageBase
{
    /// <summary>
    /// A new instance is made on every request; only btnExcute_Click fills it and passes it to
    /// CreateCustomerGroup.
    /// </summary>
    private CustomerGroupData curCustGroup = new CustomerGroupData();

    CustomerGroupBA bal = new CustomerGroupBA();

    /// <summary>
    /// Per-request reference to the builder in Session["globalSQLBuilder"]; Page_Load sets it on
    /// every request, and handlers that use the field directly rely on that.
    /// </summary>
    private SQLBuilder objSQL;

    /// <summary>
    /// Holds query results only within the request that called gvCustListBind; on any later
    /// postback it starts out null again.
    /// </summary>
    private DataTable dtCustData;

    /// <summary>
    /// Selected expression index, captured in Page_Load before any rebinding so that InitExpression
    /// can restore it; -1 means nothing is selected.
    /// </summary>
    private int lsIndex = -1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // Cleared on first load; btnExcute_Click sets it to "1" only after a successful save.
            Session["IsModify"] = string.Empty;


            mvMain.ActiveViewIndex = 0;
            menuNav.Items[0].Selected = true;

            objSQL = new SQLBuilder();
            // Every fresh visit starts with an empty builder and replaces whatever terms an
            // earlier visit left in the session.
            Session["globalSQLBuilder"] = objSQL;

            // Because the handler returns chkExp's result, a false return cancels the click in the
            // browser.
            radlCustType.Attributes.Add("onclick", "return(chkExp(this))");

            InitExpression();
        }
        else
        {
            // If the session has expired this is null, and InitData checks for that case.
            objSQL = (SQLBuilder)Session["globalSQLBuilder"];
            lsIndex = lstExpression.SelectedIndex;
        }

        // The dialog URLs are rebuilt on every request because they carry the current customer
        // type and, for Update, the selected term index as TremIndex (-1 when nothing is
        // selected).
        string sPageURL = string.Format("MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=actAdd&CustType={0}", radlCustType.SelectedItem.Value);
        ShowModalDialog(btnAddExpression, "逻辑表达式", sPageURL, 470, 450, true);

        sPageURL = string.Format("MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=actUpdate&CustType={0}&TremIndex={1}", radlCustType.SelectedItem.Value, lsIndex);
        ShowModalDialog(btnUpdateExpression, "逻辑表达式", sPageURL, 470, 450, true);

        sPageURL = string.Format("MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=actAnd&CustType={0}", radlCustType.SelectedItem.Value);
        ShowModalDialog(btnLogicAnd, "逻辑表达式", sPageURL, 470, 450, true);

        sPageURL = string.Format("MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=actOr&CustType={0}", radlCustType.SelectedItem.Value);
        ShowModalDialog(btnLogicOr, "逻辑表达式", sPageURL, 470, 450, true);


    }


    protected void menuNav_MenuItemClick(object sender, MenuEventArgs e)
    {
        // Item values are view indexes. Value "2" is the customer-list view, and its query runs
        // only when that view is opened.
        mvMain.ActiveViewIndex = Convert.ToInt16(e.Item.Value);
        if (e.Item.Value == "2")
        {
            gvCustListBind();
        }

    }

    protected void btnAddExpression_Click(object sender, EventArgs e)
    {
        InitData();
    }

    private void InitData()
    {
        try
        {
            objSQL = (SQLBuilder)Session["globalSQLBuilder"];

            if (objSQL != null)
            {
                // removed counts the terms dropped so far, and i - removed corrects for the left
                // shift each removal causes. For terms [empty, X], i=0 reads the empty term and
                // removes it, which moves X to index 0.
                int removed = 0;
                for (int i = 0; i < objSQL.SQLTerms.Count; i++)
                {
                    colSQLField term = objSQL.SQLTerms[i - removed];
                    if (term.Count <= 0)
                    {
                        objSQL.SQLTerms.Remove(i - removed);
                        removed++;
                    }
                }
                txtSQL.Text = objSQL.BuildSQL(radlCustType.SelectedItem.Value);
                InitExpression();
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    private void InitExpression()
    {
        try
        {
            if (lstExpression.SelectedItem == null)
            {
                lstExpression.ToolTip = string.Empty;
            }

            // Each row becomes one list item showing its Expression column;
            // btnRemoveExpression_Click removes terms by list position, so the rows must follow
            // SQLTerms order.
            DataTable oDataTable = objSQL.BuildExpressions();
            lstExpression.DataSource = oDataTable;
            lstExpression.DataTextField = "Expression";
            lstExpression.DataBind();
            // Once an expression exists, Add is disabled and editing or combining is enabled; with
            // no expressions, only Add is enabled.
            if (lstExpression.Items.Count > 0)
            {
                btnAddExpression.Enabled = false;
                btnUpdateExpression.Enabled = true;
                btnRemoveExpression.Enabled = true;
                btnLogicAnd.Enabled = true;
                btnLogicOr.Enabled = true;
            }
            else
            {
                btnAddExpression.Enabled = true;
                btnUpdateExpression.Enabled = false;
                btnRemoveExpression.Enabled = false;
                btnLogicAnd.Enabled = false;
                btnLogicOr.Enabled = false;

                lsIndex = -1;
            }

            // DataBind drops the selection, so this reapplies the index captured in Page_Load, or
            // -1.
            lstExpression.SelectedIndex = lsIndex;

        }
        catch
        {
        }
    }

    protected void btnUpdateExpression_Click(object sender, EventArgs e)
    {
        InitData();
    }

    protected void btnRemoveExpression_Click(object sender, EventArgs e)
    {
        try
        {
            if (lstExpression.SelectedIndex == -1)
            {
                return;
            }

            // The term is removed by its list position, using the field that Page_Load loaded.
            objSQL.SQLTerms.RemoveAt(lstExpression.SelectedIndex);

            txtSQL.Text = objSQL.BuildSQL(radlCustType.SelectedItem.Value);

            lsIndex = -1;

            InitExpression();
        }
        catch
        {
        }
    }

    protected void btnLogicAnd_Click(object sender, EventArgs e)
    {
        InitData();
    }

    protected void btnCount_Click(object sender, EventArgs e)
    {
        // The text box is only a gate here; the count query is rebuilt by BuildQuerySQL.
        if (txtSQL.Text.Trim() == string.Empty)
        {
            DisplayClientMessage(Resource.GetString("_ME3243"));
            return;
        }

        DisplayClientMessage("找到" + bal.GetCountBySQL(BuildQuerySQL()).ToString() + "条记录!");
    }

    /// <summary>
    ///  绑定gv
    /// </summary>
    public void gvCustListBind()
    {
        try
        {
            // With no expression yet, the user is sent back to the first view instead of an empty
            // list.
            if (txtSQL.Text.Trim() == string.Empty)
            {
                DisplayClientMessage("请先构造逻辑表达式!");
                mvMain.ActiveViewIndex = 0;
                menuNav.Items[0].Selected = true;
                return;
            }

            dtCustData = bal.GetCustbySQLExpression(BuildQuerySQL());

            gvCustList.DataSource = dtCustData;
            gvCustList.DataBind();

            ViewState["DataSource"] = dtCustData;

            this.lblCount.Text = Convert.ToString(dtCustData.Rows.Count);

            pagerItem.PageSize = gvCustList.PageSize;
            pagerItem.RecordCount = dtCustData.Rows.Count;

        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    protected void gvCustList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvCustList.PageIndex = e.NewPageIndex;

        // dtCustData is set only if gvCustListBind has already run in this request; otherwise the
        // query runs again.
        if (dtCustData != null)
        {
            gvCustList.DataSource = dtCustData;
            gvCustList.DataBind();
        }
        else
        {
            gvCustListBind();
        }
    }

    protected void btnExcute_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtSQL.Text.Trim() == string.Empty)
            {
                DisplayClientMessage("请先构造逻辑表达式!");
                return;
            }

            if (txtCustGrpDesc.Text.Trim() == string.Empty)
            {
                DisplayClientMessage("请输入名称!");
                txtCustGrpDesc.Focus();
                return;
            }

            // The uniqueness check passes "0", the same value that is stored below as CgGrpTyp.
            if (bal.ExistsDesc(txtCustGrpDesc.Text, "0"))
            {
                DisplayClientMessage("该客户群名称已经存在!");
                txtCustGrpDesc.Focus();
                return;
            }

            curCustGroup.CgGrpTyp = 0;
            curCustGroup.CgGrpDesc = txtCustGrpDesc.Text;
            curCustGroup.CgSql = BuildQuerySQL().Trim();
            // The readable expression is the strExpression extended property of the same table
            // that feeds the list.
            curCustGroup.CgExpression = objSQL.BuildExpressions().ExtendedProperties["strExpression"].ToString();
            curCustGroup.CgCustTyp = Convert.ToInt16(radlCustType.SelectedValue);
            curCustGroup.CgCreateBy = UserInfo.EmployeeID;
            curCustGroup.CgCreateDt = DateTime.Now;

            if (bal.CreateCustGroup(curCustGroup))
            {
                Session["IsModify"] = "1";
                DisplayClientMessage("创建客户群成功!");
                ClientScript.RegisterStartupScript(typeof(string), "close", "<script>window.close();</script>");
            }
            else
            {
                DisplayClientMessage("创建客户群失败!");
            }

        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    protected void radlCustType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Terms belong to one customer type, so switching type discards them; with an empty list
        // there is nothing to reset.
        if (lstExpression.Items.Count > 0)
        {
            lstExpression.Items.Clear();
            // The fresh builder also goes into the session, so BuildQuerySQL and later postbacks
            // see the empty one.
            objSQL = new SQLBuilder();
            Session["globalSQLBuilder"] = objSQL;
            InitExpression();
            txtSQL.Text = string.Empty;
        }
    }

    private string BuildQuerySQL()
    {
        SQLBuilder builder = (SQLBuilder)Session["globalSQLBuilder"];
        // Returns an empty string when the session holds no builder.
        return builder != null ? builder.BuildSQL(radlCustType.SelectedItem.Value) : string.Empty;
    }

    protected void btnLogicOr_Click(object sender, EventArgs e)
    {
        InitData();
    }

    protected void pagerItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pagerItem.CurrentPageIndex = e.NewPageIndex;

        // Pager pages are treated as 1-based, so pager page 3 becomes grid index 2. The data is
        // then queried again.
        gvCustList.PageIndex = e.NewPageIndex - 1;

        gvCustListBind();
    }

    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string sCustKey = (e.Row.FindControl("lblCustKey") as Label).Text;
            Label lblCustType = (e.Row.FindControl("lblCustType") as Label);
            // Turns the displayed type label back into a code for the URL: "1" when it matches
            // resource CUST_TYPE_PER, "2" for CUST_TYPE_NON, and empty otherwise.
            string sCustType = lblCustType.Text == Resource.GetString("CUST_TYPE_PER") ? "1" : lblCustType.Text == Resource.GetString("CUST_TYPE_NON") ? "2" : "";
            LinkButton lbtnCustomerName = (e.Row.FindControl("lbtnCustomerName") as LinkButton);
            ImageButton ibtnEdit = (e.Row.FindControl("ibtnEdit") as ImageButton);
            // Both controls open the same customer page with this row's key; only Status (browse
            // or edit) differs.
            if (lbtnCustomerName != null)
            {
                ShowModalDialog(lbtnCustomerName, "客户浏览", string.Format("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=browse", sCustKey, sCustType), 900, 650, true);
            }
            if (ibtnEdit != null)
            {
                ShowModalDialog(ibtnEdit, "客户编辑", string.Format("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=edit", sCustKey, sCustType), 900, 650, true);
            }

        }
    }

    protected void lstExpression_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (lstExpression.SelectedItem != null)
        {
            // Shows the full text of the selected expression on hover; InitExpression clears the
            // tooltip when nothing is selected.
            lstExpression.ToolTip = lstExpression.SelectedItem.Text;
        }

    }

}
