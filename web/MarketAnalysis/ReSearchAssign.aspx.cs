/*
 * Links questionnaires to a customer group. On first load, the group key from the query string is
 * kept in ViewState, and three grids are bound: the group's linked questionnaires, the customer
 * groups of type '0', and one page of questionnaires filtered for the current user. Every later
 * handler reads ViewState["GroupID"]: choosing a group replaces it, the select button links each
 * checked questionnaire to it, and deleting a row unlinks one.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup;

public partial class MarketAnalysis_ReSearchAssign : PageBase
{   
    /// <summary>
    /// Shared by every handler; a new instance is created on each request.
    /// </summary>
    QuestionnaireLogic logic = new QuestionnaireLogic();

    protected void Page_Load(object sender, EventArgs e) {
        // A negative expiry makes the browser refetch the page rather than reuse a cached copy.
        Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            // Throws when the groupkey parameter is missing, because ToString is called on null.
            this.ViewState["GroupID"] = Request.QueryString["groupkey"].ToString();
            DataBindSelectQues(Convert.ToInt32(this.ViewState["GroupID"]));
            
            DataBinds(1);
        }
    }
    private void DataBinds(int currPage) {
        CustomerGroupBA bll = new CustomerGroupBA();
        gvCustGropList.DataSource = bll.SearchCustomerGroup(" Where CG_GRP_TYP='0'");
        gvCustGropList.DataBind();

        Hashtable Parms = new Hashtable();
        // Each key pairs an operator with a column; "%%" with like matches any name.
        Parms.Add("like,INV_NAME", "%%");
        Parms.Add("=,INV_STATE_CD", "1");
        Parms.Add("=,INV_TYPE_CD", "");
        this.ViewState["Parms"] = Parms;
        int rowCount = 0, pageCount = 0;
        // Returns only the requested page and reports the total rows and pages through the out
        // parameters used by the pager below.
        DataTable dtQuesList = logic.FilterQues(Parms, "", "", base.User_ID,currPage, out rowCount, out pageCount);
        gvQuestList.DataSource = dtQuesList;
        gvQuestList.DataBind();

        ANPageQues.PageSize = Method.GetDefaultPageSize();
        ANPageQues.RecordCount = rowCount;
        ANPageQues.CurrentPageIndex = currPage;
        // With 45 rows and 20 per page, this shows 45 items and 3 pages.
        ANPageQues.CustomInfoText = string.Format("共 {0} 项数据/共 {1} 页", rowCount, pageCount);
    }
    private void DataBindSelectQues(int groupID)
    {
        gvQuesListSelect.DataSource = logic.GetQuesnaireByGroupID(groupID);
        gvQuesListSelect.DataBind();
    }
    protected void gvCustGropList_SelectedIndexChanged(object sender, EventArgs e) {        
        // The selected row's data key becomes the new group, and only the linked grid is rebound.
        string groupId=gvCustGropList.DataKeys[gvCustGropList.SelectedIndex].Value.ToString();
        this.ViewState["GroupID"] = groupId;
        DataBindSelectQues(Convert.ToInt32(groupId));
    }
    protected void btnSelect_Click(object sender, EventArgs e) {
        #region 是否选择存利要开展的调研
        bool seleFlag = false;
       
        foreach (GridViewRow gvr in gvQuestList.Rows) {
            // Expects the checkbox at Controls[1] of the first cell; another layout gives null
            // here.
            CheckBox chb = gvr.Cells[0].Controls[1] as CheckBox;
            string checkName = chb.Text;
            if (chb.Checked) {
                seleFlag = true;
            }
        }
        // Stops with a client message so nothing is created when no box is checked.
        if (!seleFlag) {
            DisplayClientMessage("please select one!");
            return;
        }
        #endregion 
        foreach (GridViewRow gvr in gvQuestList.Rows) {
            CheckBox chk = gvr.Cells[0].Controls[1] as CheckBox;          
            if (chk.Checked) {
                //标识
                string key = gvQuestList.DataKeys[gvr.DataItemIndex].Value.ToString();
                logic.CreateGroupQuesRef(this.ViewState["GroupID"].ToString(), key);               
            }
        }
        // Rebinds so the new links show at once.
        DataBindSelectQues(Convert.ToInt32(this.ViewState["GroupID"].ToString()));
    }

   
    protected void gvQuesListSelect_RowDeleting(object sender, GridViewDeleteEventArgs e) {
        // RowIndex picks the data key of the row whose delete button was clicked.
        string invID = gvQuesListSelect.DataKeys[e.RowIndex].Value.ToString();
        logic.DeleteGroupQuesRef(this.ViewState["GroupID"].ToString(),invID);
        DataBindSelectQues(Convert.ToInt32(this.ViewState["GroupID"].ToString()));
    }
    protected void gvQuestList_RowDataBound(object sender, GridViewRowEventArgs e) {
        if (e.Row.RowType == DataControlRowType.DataRow) {
            DataRowView view = e.Row.DataItem as DataRowView;
            LinkButton  lkbtnQuesnire = e.Row.FindControl("lkbtnQuesnire") as LinkButton;
            // Opens the questionnaire preview in a 700 by 500 modal for this row's INV_ID.
            PageBase.ShowModalDialog2(lkbtnQuesnire, "浏览问卷", "CustomerServiceCenter/Questionnaire/Review.aspx?invNo="+view["INV_ID"].ToString(), 700, 500, true);
        }
    }
    protected void gvQuesListSelect_RowDataBound(object sender, GridViewRowEventArgs e) {
        if (e.Row.RowType == DataControlRowType.DataRow) {
            ImageButton imgDeleteBtn = e.Row.Cells[1].Controls[0] as ImageButton;
            // Returning false from the confirm cancels the postback, so the row is not deleted.
            imgDeleteBtn.OnClientClick = "javascript:if (confirm('你确定删除么！')== false) return false;";
        }

    }
    protected void ANPageQues_PageChanged(object src, ValraLix.PageChangedEventArgs e) {
        ANPageQues.CurrentPageIndex = e.NewPageIndex;
        // The pager counts from 1 and the GridView from 0, so pager page 3 sets PageIndex 2.
        gvQuestList.PageIndex = e.NewPageIndex - 1;
        DataBinds(e.NewPageIndex);
    }
   
    
}
