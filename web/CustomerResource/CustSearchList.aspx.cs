/*
 * Searches customers by name, phone or contact person and shows the results in a paged, sortable
 * grid. A search click checks that at least one field is filled and that each filled field meets
 * its minimum length from the CRM settings. It then clears the stored filter and sort and binds
 * page 1. BindGV builds the SQL filter only when ViewState has none, so paging and sorting reuse
 * the filter from the last search, not what the text boxes hold now. Sorting keeps its column and
 * direction in two hidden fields and passes the combined order text through ViewState. The name is
 * passed through FilterCustName before it is checked or used.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.CRMSetting;
using System.Text;
using System.Resources;
using System.Data.SqlClient;
using ValraLix;

public partial class CustomerResource_CustSearchList : PageBase
{
    protected HtmlHead Head1;
    protected KYlabel lblCustName;
    protected TextBox txtCustName;
    protected KYlabel lblPhone;
    protected TextBox txtContactNum;
    protected KYlabel lblContactMan;
    protected TextBox txtConactMan;
    protected KYButton btnSearch;
    protected KYButton Reset1;
    protected Label lblError;
    protected KYGridView gvCustList;
    protected AspNetPager pageCustomer;
    protected HiddenField hdfOrderType;
    protected HiddenField hdfOrderFiled;
    protected HiddenField hfNeedConditionMsg;
    protected HiddenField hfCustNameMsg;
    protected HiddenField hfPhoneMsg;
    protected HiddenField hfContactMsg;
    protected HtmlForm form1;

    CustBLL cBL = new CustBLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already expired, so the browser does not reuse a
        // cached copy of the results.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            InitMutilLanguage();
        }
    }

    private void InitMutilLanguage()
    {
        gvCustList.Columns[0].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvCustList.Columns[1].HeaderText = GetMutillanguage("CustomerResource_RelationMgr");
        // The localized messages, with the configured minimum lengths filled into their
        // placeholders, are stored in hidden fields that are rendered into the page.
        // btnSearch_Click later reads hfNeedConditionMsg back as its error text.
        hfNeedConditionMsg.Value = GetMutillanguage("CustomerResource_NeedCondition");
        CRMSettings settingEntity = new CRMSettingsManager().GetAllSettings();
        hfCustNameMsg.Value = string.Format(GetMutillanguage("CustSearch_NameLengthMustBiggerThan"), settingEntity.CustSearch_CustNameMinLength);
        hfPhoneMsg.Value = string.Format(GetMutillanguage("CustSearch_PhoneLengthMustBiggerThan"), settingEntity.CustSearch_PhoneMinLength);
        hfContactMsg.Value = string.Format(GetMutillanguage("CustSearch_ContactLengthMustBiggerThan"), settingEntity.CustSearch_ContactMinLength);
    }

    /// <summary>
    /// index is 1-based: a new search and a re-sort both call BindGV(1). The pager receives the
    /// same index.
    /// </summary>
    protected void BindGV(int index)
    {
        int recordCount = 0;
        // The filter is built once per search and kept in ViewState. If paging runs before any
        // search, it is built from whatever the text boxes hold at that moment.
        if (this.ViewState["StrWhere"] == null)
        {
            string custname = FilterCustName(txtCustName.Text.Trim());
            string phone = txtContactNum.Text.Trim();
            string cocname = txtConactMan.Text.Trim();
            StringBuilder strWhere = new StringBuilder();
            if (!string.IsNullOrEmpty(custname))
            {
                // Each value goes through Method.FilterSql and is wrapped in % for a substring
                // match. The N prefix makes the literal Unicode. Criteria are joined with AND, so
                // every filled field must match.
                strWhere.Append(" AND C.CUS_NAME_KEY LIKE N'%" + Method.FilterSql(custname) + "%'");
            }
            //如果有电话，就把公司，个人联系方式中带座机和个人带手机的取出来
            if (!string.IsNullOrEmpty(phone))
            {
                // A phone number matches on any of these: the customer's phone, the contact's
                // phone, a CUST_PHONES row of type code 0 for the customer, or the phone or extra
                // phone numbers of any of the customer's contacts. The ORs sit inside one
                // parenthesis so they act as a single AND condition.
                strWhere.Append(" AND ( C.CUS_PHONE_NO LIKE N'%" + Method.FilterSql(phone) + "%'"
                    + " OR  CM.CCM_TEL LIKE N'%" + Method.FilterSql(phone) + "%'"
                    + "   OR EXISTS(SELECT top 1 CPH_KEY FROM CUST_PHONES WHERE CPH_TYP_CD=0 AND CPH_CUST_KEY=CUST_KEY AND CPH_PHONE_NO LIKE N'%"
                    + Method.FilterSql(phone) + "%') " 
                    + "or EXISTS(SELECT top 1 CCM_KEY FROM CUST_CONTACTMAN LEFT JOIN dbo.CUST_CONTACTMAN_PHONES CMPH ON CMPH.CMPH_CUST_KEY=CCM_KEY WHERE CCM_CUST_KEY = CUST_KEY AND "
                    + "(CCM_TEL LIKE N'%" + Method.FilterSql(phone) + "%' OR CMPH_PHONE_NO LIKE N'%" + Method.FilterSql(phone) + "%'))) ");
            }
            if (!string.IsNullOrEmpty(cocname))
            {
                strWhere.Append(" AND CM.CCM_NAME LIKE N'%" + Method.FilterSql(cocname) + "%'");
            }
            this.ViewState["StrWhere"] = strWhere.ToString();
        }
        string strOderBy = "";
        if (this.ViewState["sortStr"] != null)
        {
            // ResetSort stores an empty string, so after a new search no ordering is passed down.
            strOderBy = Method.FixToString(this.ViewState["sortStr"]);
        }
        DataTable dt = new DataTable();
        // recordCount returns the total number of matches across all pages, which the pager needs.
        dt = cBL.GetCustomerEmpList(UIHelper.DefaultPageSize, index, strOderBy, this.ViewState["StrWhere"].ToString(), out recordCount);
        gvCustList.DataSource = dt;
        gvCustList.DataBind();
        pageCustomer.PageSize = UIHelper.DefaultPageSize;
        pageCustomer.CurrentPageIndex = index;
        pageCustomer.RecordCount = recordCount;
        // PageCount is read after PageSize and RecordCount are set, so the info text shows this
        // result's totals.
        pageCustomer.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageCustomer.RecordCount, pageCustomer.PageCount);
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // The filter runs before the empty check, so a name made only of removed words counts as
        // empty. If the other fields are also empty, the need-condition message is shown.
        string custname = FilterCustName(txtCustName.Text.Trim());
        string phone = txtContactNum.Text.Trim();
        string cocname = txtConactMan.Text.Trim();
        if (string.IsNullOrEmpty(custname) && string.IsNullOrEmpty(phone) && string.IsNullOrEmpty(cocname))
        {
            lblError.Text = hfNeedConditionMsg.Value;
            return;
        }
        CRMSettings settingEntity = new CRMSettingsManager().GetAllSettings();
        // Lengths are measured after filtering and space removal. With a minimum of 3, the input
        // "a b" becomes "ab" and is rejected.
        if (!string.IsNullOrEmpty(custname) && custname.Length < settingEntity.CustSearch_CustNameMinLength)
        {
            lblError.Text = string.Format(GetMutillanguage("CustSearch_NameLengthMustBiggerThan"), settingEntity.CustSearch_CustNameMinLength);
            return;
        }
        if (!string.IsNullOrEmpty(phone) && phone.Length < settingEntity.CustSearch_PhoneMinLength)
        {
            lblError.Text = string.Format(GetMutillanguage("CustSearch_PhoneLengthMustBiggerThan"), settingEntity.CustSearch_PhoneMinLength);
            return;
        }
        if (!string.IsNullOrEmpty(cocname) && cocname.Length < settingEntity.CustSearch_ContactMinLength)
        {
            lblError.Text = string.Format(GetMutillanguage("CustSearch_ContactLengthMustBiggerThan"), settingEntity.CustSearch_ContactMinLength);
            return;
        }
        lblError.Text = string.Empty;
        // Removing the stored filter makes BindGV rebuild it from the current text boxes.
        // Resetting the sort and starting at page 1 keeps old ordering and paging from carrying
        // into the new search.
        this.ViewState.Remove("StrWhere");
        ResetSort();
        BindGV(1);
    }
    #region 分页
    protected void pageCustomer_PageChanged(object src, PageChangedEventArgs e)
    {
        pageCustomer.CurrentPageIndex = e.NewPageIndex;
        BindGV(pageCustomer.CurrentPageIndex);
    }
    #endregion
    #region 排序
    protected void gvCustList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // The previous sort column's header loses its bold and the clicked column's header gains
        // it. When the same column is clicked twice, the second check bolds it again.
        foreach (DataControlField field in gvCustList.Columns)
        {
            if (field.SortExpression == hdfOrderFiled.Value)
            {
                field.HeaderStyle.Font.Bold = false;
            }
            if (field.SortExpression == e.SortExpression)
            {
                field.HeaderStyle.Font.Bold = true;
            }
        }

        // Clicking the same column again flips the direction between "0" and "1", while a new
        // column starts at "0". Clicking Name twice gives "Name" and then "Name DESC ".
        if (hdfOrderFiled.Value == e.SortExpression) hdfOrderType.Value = (hdfOrderType.Value == "0" ? "1" : "0");
        else { hdfOrderFiled.Value = e.SortExpression; hdfOrderType.Value = "0"; }

        string strOderDec = "";

        if (hdfOrderType.Value == "1")
        {
            strOderDec = " DESC ";
        }
        string oderBy = hdfOrderFiled.Value + strOderDec;
        this.ViewState["sortStr"] = oderBy;
        // Every sort change goes back to the first page.
        BindGV(1);
    }

    protected void ResetSort()
    {
        foreach (DataControlField field in gvCustList.Columns)
        {
            if (field.SortExpression == hdfOrderFiled.Value)
            {
                // Only the first column matching the old sort field is unbolded.
                field.HeaderStyle.Font.Bold = false; break;
            }
        }
        hdfOrderFiled.Value = "";
        hdfOrderType.Value = "0";
        this.ViewState["sortStr"] = "";
    }
    #endregion
    //替换关键字
    public string FilterCustName(string custName)
    {
        // Empty or null input returns an empty string, so the callers' IsNullOrEmpty checks treat
        // it as no name.
        if (string.IsNullOrEmpty(custName)) { return string.Empty; }

        Lorrolio.CRMS.BLL.CustomerResource.CustNameIlgAnalysisBL
            analysisBLL = new Lorrolio.CRMS.BLL.CustomerResource.CustNameIlgAnalysisBL();
        // The list of words to remove is read from CustNameIlgAnalysisBL on every call, once for
        // the check and again when the filter is built.
        DataTable ilgTable = analysisBLL.GetList();
        string Result = custName;
        if (ilgTable != null)
        {
            foreach (DataRow dr in ilgTable.Rows)
            {
                // Each word is lowercased and trimmed before removal, and Replace matches exact
                // case. With the word "Ltd", the input "abc ltd" becomes "abc", but "abc LTD" is
                // left unchanged.
                Result = Result.Replace(dr["CNIA_NAME_KEY"].ToString().ToLower().Trim(), "").Trim();
            }
        }
        // All spaces are removed, so "a b c" is searched as "abc".
        Result = Result.Replace(" ", "");
        return Result;
    }
}
