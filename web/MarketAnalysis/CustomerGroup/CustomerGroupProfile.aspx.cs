/*
 * Shows and edits one customer group picked by the custgroupkey query value. On the first request,
 * InitData loads the group into curCustGroup and fills the name, type, expression and SQL fields,
 * and gvCustListBind lists the group's customers. Later postbacks rename the group, count the rows
 * its stored SQL matches, rebuild its membership, or remove checked customers; most of them then
 * reload the list through gvCustListBind. Each change sets Session["IsModify"] to "1", which
 * ShowCustomerGroup reads to decide whether to reload its list. The Enabled query value turns the
 * remove and rebuild buttons and the row checkboxes off.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.CustomerGroupData;
using Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using ValraLix;
using Lorrolio.CRMS.BLL;

public partial class CustomerGroupProfile : PageBase
{
    CustomerGroupBA bal = new CustomerGroupBA();
    Customer custBll = new Customer();
    /// <summary>
    /// Static, so the group InitData loads on the first request is the object that btnExcute_Click
    /// changes and btnRemoveCust_Click reads its key from on later postbacks.
    /// </summary>
    static CustomerGroupData curCustGroup = new CustomerGroupData();
    /// <summary>
    /// Holds the customer rows fetched by gvCustListBind during the current request; it is null at
    /// the start of every request.
    /// </summary>
    DataTable dtCustData;
    /// <summary>
    /// Set to false on the first request when the query has Enabled=false; it disables the row
    /// checkboxes in RowDataBound and the remove and rebuild buttons.
    /// </summary>
    bool custlistEnabled = true;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // Starts out empty, so the list page sees no change until a save, rebuild or removal
            // sets it to "1".
            this.Session["IsModify"] = string.Empty;
            DisplayClientConfirmByKey("CUST_GROUP_REBUILD_CONFIRM", btnExcute);
            DisplayClientConfirm("真的要将选中的客户从该客户群中移除?", btnRemoveCust);

            // The list page builds this value from a bool, so it arrives as "False" or "True";
            // lowering the case lets "False" match.
            if (Request["Enabled"].ToLower() == "false")
            {
                custlistEnabled = false;
            }
            btnRemoveCust.Attributes.Add("onclick", "return(ShowConfirm('" + gvCustList.ClientID + "'))");
            btnRemoveCust.Enabled = custlistEnabled;
            btnExcute.Enabled = custlistEnabled;
            InitData();
            gvCustListBind();
        }
        if (!this.Page.ClientScript.IsClientScriptBlockRegistered("selectAll"))
        {
            RegisterSelectAllCheckBox();
        }
    }

    public void InitData()
    {
        try
        {
            curCustGroup = bal.GetCustomerGroupbyKey(Request["custgroupkey"]);
            ShowModalDialog2(this.btnViewReSearch, "编辑调查问卷", "MarketAnalysis/ReSearchAssign.aspx?groupkey=" + Request["custgroupkey"].ToString(), 500, 450, true);
            // The group's customer type value is used directly as the item index, so a value of 1
            // selects the second radio item.
            radlCustType.Items[(int)curCustGroup.CgCustTyp].Selected = true;
            txtCustGrpDesc.Text = curCustGroup.CgGrpDesc;
            txtExpression.Text = curCustGroup.CgExpression;
            txtSQL.Text = curCustGroup.CgSql;
            EdInfo.TableName = "CUSTOMER_GROUP";
            EdInfo.NoField = "CG_CUST_GRP_KEY";
            EdInfo.NoFieldValue = curCustGroup.CgCustGrpKey.ToString();
            EdInfo.CreateBy = "CG_CREATE_BY";
            EdInfo.CreateDate = "CG_CREATE_DT";
            EdInfo.EditBy = "CG_LAST_MAINT_BY";
            EdInfo.EditDate = "CG_LAST_MAINT_DT";
            EdInfo.RowType = RowType.BasicInfo;
            EdInfo.LabelStyle = "";

        }
        catch (Exception ex)
        {
            base.DisplayClientMessage(ex.Message);
        }
    }
    protected void gvCustList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new index must be set before DataBind so the grid shows that page.
        gvCustList.PageIndex = e.NewPageIndex;
        if (dtCustData != null)
        {
            gvCustList.DataSource = dtCustData;
            gvCustList.DataBind();
        }
        else
        {
            gvCustListBind();
        }
        // Registered again after paging so the select-all function is on the page the grid was
        // rebound into.
        RegisterSelectAllCheckBox();
    }

    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            CheckBox chkAll = e.Row.FindControl("chkHeader") as CheckBox;
            if (chkAll != null)
            {
                chkAll.Attributes["onClick"] = "showChecked(this)";
            }
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox ch = e.Row.FindControl("chkSelect") as CheckBox;
            // Follows custlistEnabled, so on a read-only group the rows cannot be checked for
            // removal.
            ch.Enabled = custlistEnabled;

            string custKey = (e.Row.FindControl("lblCustKey") as Label).Text;
            Label lblType = e.Row.FindControl("lblCustType") as Label;
            // Turns the localized type label back into the code that CustomerInfoNew expects: the
            // person label gives "1", the non-person label gives "2", and anything else gives an
            // empty string.
            string type = lblType.Text == Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_TYPE_PER") ? "1" : lblType.Text == Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_TYPE_NON") ? "2" : "";

            LinkButton lbtnCustName = e.Row.FindControl("lbtnCustomerName") as LinkButton;
            string contactKey= (e.Row.FindControl("lblContactManKey") as Label).Text;
            LinkButton lbtnContact = e.Row.FindControl("lbtnContactManName") as LinkButton;
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            if (lbtnCustName != null)
            {
                ShowModalDialog(lbtnCustName, "CUST_BROWSE", string.Format("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=browse", custKey, type), 900, 650, true);
            }
            if (lbtnContact != null)
            {
                ShowModalDialog(lbtnContact, "联系人信息", string.Format("CustomerResource/ContactManManage/AddCustomerContact.aspx?mode=show&Lid={0}",contactKey), 900, 650, true);
            }            
            if (ibtnEdit != null)
            {
                ShowModalDialog(ibtnEdit, "CUST_Edit", string.Format("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=edit", custKey, type), 900, 650, true);
            }
        }
    }
    public void gvCustListBind()
    {
        try
        {
            // Reads the group's members again on each call, so the grid, the count label and the
            // pager always show the current membership.
            dtCustData = bal.GetCustbyCustomerGroupKey(Request["custgroupkey"]);
            gvCustList.DataSource = dtCustData;
            gvCustList.DataBind();
            this.ViewState["DataSource"] = dtCustData;
            lblCount.Text = Convert.ToString(dtCustData.Rows.Count);
            pagerItem.PageSize = gvCustList.PageSize;
            pagerItem.RecordCount = dtCustData.Rows.Count;
            // With no customers there is nothing to remove, so the remove button is hidden.
            if (dtCustData.Rows.Count <= 0)
            {
                btnRemoveCust.Visible = false;
            }
            else
            {
                btnRemoveCust.Visible = true;
            }
        }
        catch (Exception ex)
        {
            base.DisplayClientMessage(ex.Message);
        }
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        if (txtCustGrpDesc.Text.Trim() == string.Empty)
        {
            DisplayClientMessage("请输入名称!");
            txtCustGrpDesc.Focus();
            return;
        }

        // Stops the save when the trimmed name is already in use; the current group's key is
        // passed along with the name.
        if (bal.ExistsDesc(txtCustGrpDesc.Text.Trim(),"0", Request["custgroupkey"].ToString()))
        {
            DisplayClientMessage("该客户群名称已经存在!");
            txtCustGrpDesc.Focus();
            return;
        }

        bal.UpdateCustGroupByKey(txtCustGrpDesc.Text.Trim(), Request["custgroupkey"], this.UserInfo.EmployeeID);
        Session["IsModify"] = "1";
        DisplayClientMessage("保存成功!");
    }
    protected void btnCount_Click(object sender, EventArgs e)
    {
        // Counts with the SQL saved for the group, not the text in txtSQL, so edits that are not
        // yet saved do not change the count.
        string storedSql = bal.GetCustomerGroupbyKey(Request["custgroupkey"]).CgSql;
        if (storedSql == null || storedSql.Trim() == string.Empty)
        {
            DisplayClientMessage(Resource.GetString("CUST_ERR_CONSTRUCT_EXPRESSION"));
            return;
        }
        int count = Convert.ToInt32(bal.GetCountBySQL(storedSql));
        // The resource text has "#" as its placeholder; a count of 42 puts "42" where the "#" was.
        DisplayClientMessage((Resource.GetString("CUST_GROUP_SEARCH_RESULT")).Replace("#", count.ToString()));
    }
    protected void btnExcute_Click(object sender, EventArgs e)
    {
        // A rebuild needs an expression that has already been turned into SQL, so an empty txtSQL
        // stops it here.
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
        if (bal.ExistsDesc(txtCustGrpDesc.Text,"0", Request["custgroupkey"].ToString()))
        {
            DisplayClientMessage("该客户群名称已经存在!");
            txtCustGrpDesc.Focus();
            return;
        }

        // Only the name and the last maintainer are copied onto the loaded group before the
        // rebuild; its other values stay as InitData read them.
        curCustGroup.CgGrpDesc = txtCustGrpDesc.Text;
        curCustGroup.CgLastMainBy = this.UserInfo.EmployeeID;
        if (bal.ReBuildCustGroup(curCustGroup))
        {
            gvCustListBind();
            DisplayClientMessage("重建客户群成功!");
        }
        else
            DisplayClientMessage("重建客户群失败!");
        // Set whether the rebuild succeeded or failed, so the list page reloads either way.
        Session["IsModify"] = "1";
    }
    /// <summary>
    /// Emits showChecked, which sets every enabled checkbox in form1 to the header box's state.
    /// Disabled boxes keep their state. The "selectAll" key lets Page_Load skip registering it
    /// twice.
    /// </summary>
    private void RegisterSelectAllCheckBox()
    {
        StringBuilder jsScript = new StringBuilder();

        jsScript.Append("<script Language='javascript'> ");
        jsScript.Append(
        "function showChecked(obj){" +
        "for(var i=0;i<document.form1.elements.length;i++){" +
        "if (document.form1.elements[i].type==\"checkbox\"){" +
        "if (!document.form1.elements[i].disabled){" +
        "document.form1.elements[i].checked=obj.checked;}}}}");
        jsScript.Append("</script>");
        this.Page.ClientScript.RegisterClientScriptBlock(typeof(System.String), "selectAll", jsScript.ToString());

    }
    protected void btnRemoveCust_Click(object sender, EventArgs e)
    {
        ArrayList lista = new ArrayList();
        int count = 0;
        // Rows holds only the rows of the page shown, so only customers checked on that page are
        // collected.
        foreach (GridViewRow row in gvCustList.Rows)
        {
            CheckBox ch = (CheckBox)row.FindControl("chkSelect");
            // If a row has no chkSelect, the handler returns before removing anything or setting
            // IsModify.
            if (ch == null) return;
            if (ch.Checked)
            {
                string custKey = (row.FindControl("lblCustKey") as Label).Text;
                lista.Add(custKey);
                count++;
            }
        }
            string[] keys = (string[])lista.ToArray(typeof(System.String));
            try
            {
                if (bal.RemoveCustFromCustGroup(curCustGroup.CgCustGrpKey.ToString(), keys, this.UserInfo.EmployeeID))
                {
                    base.DisplayClientMessage("移除成功!");
                }
            }
            catch (Exception ex)
            {
                DisplayClientMessage(ex.Message);
            }
            finally
            {
                // Rebinds in finally so the grid shows the real membership even when the removal
                // throws.
                gvCustListBind();
            }
            Session["IsModify"] = "1";
    }
    protected void pagerItem_PageChanged(object src, PageChangedEventArgs e)
    {
        pagerItem.CurrentPageIndex = e.NewPageIndex;
        // The pager counts pages from 1 and the grid from 0, so pager page 3 becomes PageIndex 2.
        gvCustList.PageIndex = e.NewPageIndex - 1;
        gvCustListBind();
    }
}
