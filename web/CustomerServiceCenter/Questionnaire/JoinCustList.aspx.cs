/*
 * Lists the customers who took part in one questionnaire, filtered by a customer-name pattern and
 * shown a page at a time. The questionnaire number comes from the invNo query string. FilterData
 * runs on every load, postbacks included, so it saves the criteria in ViewState and resets the
 * pager to page 1. A page change arrives after load, and RebindGridView then re-queries the saved
 * criteria at the new page. The first cell of each row opens that customer's answers in a dialog.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Common;

public partial class CustomerServiceCenter_Questionnaire_JoinCustList : PageBase
{
    QuestionnaireLogic logic = new Lorrolio.CRMS.BLL.CustomerServiceCenter.QuestionnaireLogic();

    protected void Page_Load(object sender, EventArgs e)
    {
        
        FilterData();
    }

    private void FilterData()
    {
        Hashtable parms = new Hashtable();
        // Each key pairs a comparison operator with a column name, and the questionnaire number is
        // matched exactly.
        parms.Add("=,inv_id", Request.QueryString["invNo"]);
        // The typed name is wrapped in % on both sides, so "Li" becomes "%" plus
        // FilterChar("Li%"), a contains match; an empty box matches every name.
        parms.Add("like,cus_nm_line", "%" + Method.FilterChar(Convert.ToString(txtCustName.Text.Trim() + "%")));
        
        this.ViewState["Parms"] = parms;
        int recordCount = 0;
        int pageCount = 0;
        DataTable dt = logic.FiterJoinCust(parms,1, out recordCount, out pageCount);
        gvResult.DataSource = dt;
        gvResult.DataBind();

        navPager.PageSize = Method.GetDefaultPageSize();
        navPager.RecordCount = recordCount;
        navPager.CurrentPageIndex = 1;
        navPager.CustomInfoText = string.Format("共 {0} 项数据/共 {1} 页", recordCount, pageCount);
    }

    private void RebindGridView()
    {
        int recordCount = 0;
        int pageCount = 0;
        Hashtable parms = this.ViewState["Parms"] as Hashtable;
        DataTable dt = logic.FiterJoinCust(parms,navPager.CurrentPageIndex, out recordCount, out pageCount);
        // An empty page, such as one left past the end after the record count shrank, is replaced
        // by the last page that the first query reported.
        if (dt.Rows.Count == 0)
        {
            dt = logic.FiterJoinCust(parms,pageCount, out recordCount, out pageCount);
        }
        gvResult.DataSource = dt;
        gvResult.DataBind();

        navPager.PageSize = Method.GetDefaultPageSize();
        navPager.RecordCount = recordCount;
        navPager.CustomInfoText = string.Format("共 {0} 项数据/共 {1} 页", recordCount, pageCount);
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        FilterData();
    }
    protected void navPager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        navPager.CurrentPageIndex = e.NewPageIndex;
        RebindGridView();
    }
    protected void gvResult_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string url="CustomerServiceCenter/Questionnaire/ViewCustAnswer.aspx?invNo={0}&custKey={1}";
            // Cell 4 carries the customer key that is passed to the answer view.
            url = string.Format(url,Request.QueryString["invNo"],e.Row.Cells[4].Text);
            ShowModalDialog2(e.Row.Cells[0], "问卷调查", url, 650, 500, true);
        }
    }
}
