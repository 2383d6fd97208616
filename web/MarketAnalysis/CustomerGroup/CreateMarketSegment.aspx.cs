/*
 * Lets a user define a market segment or sub-segment as a logic expression, preview its customers,
 * and add it to a list kept in the session rather than writing it to the database. The query
 * string's SegmentType ("1" or "2") chooses the session list, globalSegments or globalSubSegments,
 * and is kept in ViewState for postbacks. The expression terms live in an SQLBuilder under
 * Session["globalSQLBuilder"]. They are edited through LogicExpression.aspx dialogs and turned
 * into SQL by InitData, always with customer type "0". Saving checks the name against the segments
 * already in the list, appends the new segment, writes the list back to the session and closes the
 * window.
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
/// 创建市场细分
/// </summary>
public partial class CreateMarketSegment : PageBase
{
    /// <summary>
    /// A new instance is made on every request, so each save appends a distinct object to the
    /// segment list.
    /// </summary>
    private CustomerGroupData curMarketSegment = new CustomerGroupData();
    /// <summary>
    /// Segments already defined in this session for the current SegmentType; it stays null until
    /// the first one is added.
    /// </summary>
    private colMarketSegment curSegments;
    CustomerGroupBA bal = new CustomerGroupBA();

    private SQLBuilder objSQL;

    /// <summary>
    /// Set only when gvCustListBind runs in the current request.
    /// </summary>
    private DataTable dtCustData;
    private int lsIndex = -1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {

            mvMain.ActiveViewIndex = 0;
            menuNav.Items[0].Selected = true;

            Session["IsModify"] = string.Empty;

            // SegmentType must be present on first load because ToString is called on it.
            // ViewState keeps the value for postbacks, which never read the query string again.
            ViewState["SegmentType"] = Request["SegmentType"].ToString(); //SegmentType 1:表市场细分,2:子市场细分
            objSQL = new SQLBuilder();
            Session["globalSQLBuilder"] = objSQL;

            // Any value other than "1" or "2" leaves curSegments null, so ExistsDesc reports no
            // duplicates.
            if (ViewState["SegmentType"].ToString() == "1")
            {
                //市场细分类型

                if (Session["globalSegments"] != null)
                {
                    curSegments = (colMarketSegment)Session["globalSegments"];
                }
                else
                {
                    curSegments = null;
                }
            }
            else if (ViewState["SegmentType"].ToString() == "2")
            {
                //子市场细分类型
                if (Session["globalSubSegments"] != null)
                {
                    curSegments = (colMarketSegment)Session["globalSubSegments"];
                }
                else
                {
                    curSegments = null;
                }
            }

            InitExpression();
        }
        else
        {
            lsIndex = lstExpression.SelectedIndex;
            objSQL = (SQLBuilder)Session["globalSQLBuilder"];
            // The segment list is read again on every postback because the field does not survive
            // between requests; an unknown SegmentType gives null.
            string sSegKey = ViewState["SegmentType"].ToString() == "1" ? "globalSegments" : ViewState["SegmentType"].ToString() == "2" ? "globalSubSegments" : null;
            curSegments = sSegKey != null ? (colMarketSegment)Session[sSegKey] : null;
        }

        // The customer type is fixed at "0" here for every dialog, instead of coming from a
        // selection.
        string sPageURL = string.Format("MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=actAdd&CustType={0}", "0");
        ShowModalDialog(btnAddExpression, "逻辑表达式", sPageURL, 470, 450, true);

        // TremIndex carries the selection captured just above, or -1 when nothing is selected.
        sPageURL = string.Format("MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=actUpdate&CustType={0}&TremIndex={1}", "0", lsIndex);
        ShowModalDialog(btnUpdateExpression, "逻辑表达式", sPageURL, 470, 450, true);

        sPageURL = string.Format("MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=actAnd&CustType={0}", "0");
        ShowModalDialog(btnLogicAnd, "逻辑表达式", sPageURL, 470, 450, true);

        sPageURL = string.Format("MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=actOr&CustType={0}", "0");
        ShowModalDialog(btnLogicOr, "逻辑表达式", sPageURL, 470, 450, true);


    }

    protected void menuNav_MenuItemClick(object sender, MenuEventArgs e)
    {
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
                // Drops terms with no fields. Subtracting removed from i corrects for the left
                // shift each removal causes.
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

                // Uses the same "0" customer type as BuildQuerySQL, so the SQL shown matches the
                // SQL that is queried.
                txtSQL.Text = objSQL.BuildSQL("0");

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

            // List rows follow SQLTerms order, and btnRemoveExpression_Click relies on that when
            // it removes by list position.
            DataTable oDataTable = objSQL.BuildExpressions();
            lstExpression.DataSource = oDataTable;
            lstExpression.DataTextField = "Expression";
            lstExpression.DataBind();
            if (lstExpression.Items.Count > 0)
            {
                btnAddExpression.Enabled = false;
                btnUpdateExpression.Enabled = true;
                btnRemoveExpression.Enabled = true;
                btnLogicAnd.Enabled = true;
                btnLogicOr.Enabled = true;

                // Counting and saving need at least one expression, so their buttons follow the
                // list state together with the editing buttons.
                btnExcute.Enabled = true;
                btnCount.Enabled = true;
            }
            else
            {
                btnAddExpression.Enabled = true;
                btnUpdateExpression.Enabled = false;
                btnRemoveExpression.Enabled = false;
                btnLogicAnd.Enabled = false;
                btnLogicOr.Enabled = false;

                btnExcute.Enabled = false;
                btnCount.Enabled = false;

                lsIndex = -1;
            }

            // Reapplies the selection that DataBind dropped.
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

            // Removes the term at its list position. Any failure here is shown to the user.
            objSQL.SQLTerms.RemoveAt(lstExpression.SelectedIndex);

            txtSQL.Text = objSQL.BuildSQL("0");

            lsIndex = -1;

            InitExpression();
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    protected void btnLogicAnd_Click(object sender, EventArgs e)
    {
        InitData();
    }

    protected void btnCount_Click(object sender, EventArgs e)
    {
        // The text box is only a gate; the count comes from the SQL that the session builder
        // generates.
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
            // With no SQL yet, the user is returned to the first view.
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

        // On a fresh postback dtCustData is null, so this branch normally queries again.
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

            // The trimmed name is compared only with segments in the session list; no database
            // check is made here.
            if (ExistsDesc(txtCustGrpDesc.Text.Trim()))
            {
                DisplayClientMessage("该分割点名称已经存在!");
                txtCustGrpDesc.Focus();
                return;
            }

            // Rejects the name 其他. The message says the system adds a segment with that name
            // itself, holding every customer not covered by another segment.
            if (txtCustGrpDesc.Text.Trim() == "其他")
            {
                DisplayClientMessage("系统将自动添加名为“其他”的分割点,该分割点将包含所有尚未设置分割点的客户!请使用另一个名称!");
                txtCustGrpDesc.Focus();
                return;
            }

            // The group type is the SegmentType value itself, "1" or "2".
            curMarketSegment.CgGrpTyp = Convert.ToInt16(ViewState["SegmentType"].ToString()); //1:市场细分,2:子市场细分
            curMarketSegment.CgGrpDesc = txtCustGrpDesc.Text.Trim();
            curMarketSegment.CgSql = BuildQuerySQL().Trim();
            // The readable expression is the strExpression extended property of the same table
            // that feeds the list.
            curMarketSegment.CgExpression = objSQL.BuildExpressions().ExtendedProperties["strExpression"].ToString();
            curMarketSegment.CgCustTyp = 0;
            curMarketSegment.CgCreateBy = UserInfo.EmployeeID;
            curMarketSegment.CgCustGrpCnt = 0;

            // For the first segment of this type, a new list is started.
            if (curSegments == null)
            {
                curSegments = new colMarketSegment();
            }

            curSegments.Add(curMarketSegment);

            // The list is written back under the key for its SegmentType so that later postbacks
            // and visits see the new segment; an unknown type is not stored.
            if (ViewState["SegmentType"].ToString() == "1")
            {
                Session["globalSegments"] = curSegments;

            }
            else if (ViewState["SegmentType"].ToString() == "2")
            {
                Session["globalSubSegments"] = curSegments;
            }

            Session["IsModify"] = "1";
            // Closing the window leaves the new segment only in the session list; this handler
            // writes nothing to the database.
            ClientScript.RegisterStartupScript(typeof(string), "close", "<script>window.close();</script>");

        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    /// <summary>
    /// Uses an exact, case-sensitive string comparison against each segment's CgGrpDesc; a null
    /// list means no duplicate.
    /// </summary>
    protected bool ExistsDesc(string sDesc)
    {
        if (curSegments == null)
        {

            return false;

        }

        foreach (CustomerGroupData c in curSegments)
        {
            if (sDesc == c.CgGrpDesc)
            {

                return true;
            }
        }

        return false;
    }

    private string BuildQuerySQL()
    {
        SQLBuilder builder = (SQLBuilder)Session["globalSQLBuilder"];
        // Returns an empty string when the session holds no builder.
        return builder != null ? builder.BuildSQL("0") : string.Empty;
    }

    protected void btnLogicOr_Click(object sender, EventArgs e)
    {
        InitData();
    }

    protected void pagerItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pagerItem.CurrentPageIndex = e.NewPageIndex;

        // Pager page 1 maps to grid page 0, and the customer query then runs again.
        gvCustList.PageIndex = e.NewPageIndex - 1;

        gvCustListBind();
    }

    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string sCustKey = (e.Row.FindControl("lblCustKey") as Label).Text;
            Label lblCustType = (e.Row.FindControl("lblCustType") as Label);
            // Maps the type label back to "1" or "2" by comparing it with the CUST_TYPE_PER and
            // CUST_TYPE_NON resource strings; any other label gives an empty CustType.
            string sCustType = lblCustType.Text == Resource.GetString("CUST_TYPE_PER") ? "1" : lblCustType.Text == Resource.GetString("CUST_TYPE_NON") ? "2" : "";
            LinkButton lbtnCustomerName = (e.Row.FindControl("lbtnCustomerName") as LinkButton);
            ImageButton ibtnEdit = (e.Row.FindControl("ibtnEdit") as ImageButton);
            if (lbtnCustomerName != null)
            {
                ShowModalDialog2(lbtnCustomerName, "客户浏览", string.Format("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=browse", sCustKey, sCustType), 900, 650, true);
            }
            if (ibtnEdit != null)
            {
                ShowModalDialog(ibtnEdit, "CUST_Edit", string.Format("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=edit", sCustKey, sCustType), 900, 650, true);
            }

        }
    }

    protected void lstExpression_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (lstExpression.SelectedItem != null)
        {
            // The tooltip shows the full selected expression; InitExpression clears it when
            // nothing is selected.
            lstExpression.ToolTip = lstExpression.SelectedItem.Text;
        }

    }

}
