/*
 * Lists questionnaires filtered by name, type, state and optionally one customer. Each row opens
 * dialogs to edit, analyse or preview the questionnaire, or to view that customer's answers. The
 * "type" query flag requires a different permission and hides the state filter, some columns and
 * the create and delete buttons. The "init" flag starts from the current customer, forces state
 * "1" and shows the answer-status filter. FilterData saves the criteria in ViewState and goes to
 * page 1; RebindGridView replays them at the pager's page after dialogs and deletions.
 * SaveReportInformation passes the grid header and the current filter text to the print report.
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
using Lorrolio.CRMS.Entities.CustomerData;

public partial class CustomerServiceCenter_Questionnaire_QuestionnireList : PageBase
{
    QuestionnaireLogic logic = new QuestionnaireLogic();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            if (Request.QueryString["type"] != null)
            {
                this.AuthorizationReview(Function.QUESTIONNAIRE_MANAGE);
            }
            else
            {
                this.AuthorizationReview(Function.MANAGE_POWER);
            }
            // These three rights are always checked against MANAGE_POWER, whatever permission the
            // mode required. The update right is kept in ViewState because row binding on later
            // postbacks reads it.
            btnCreate.Enabled = Authorization.Validate(User_ID, Function.MANAGE_POWER, Operate.Add);
            btnDelete.Enabled = Authorization.Validate(User_ID, Function.MANAGE_POWER, Operate.Delete);
            this.ViewState["Update"] = Authorization.Validate(User_ID, Function.MANAGE_POWER, Operate.Update);

            UIHelper.BindCodesToDdl(ddlState, "INV_STATE_CD", true);
            UIHelper.BindCodesToDdl(ddlType, "INV_TYPE_CD", true);
            ShowModalDialog2(btnCreate, "问卷信息", "CustomerServiceCenter/Questionnaire/Investigate.aspx", 600, 400, true);
            // The report id passed to Print.aspx is the numeric value of QUESTIONNAIRE_MANAGE.
            ShowModalDialog2(btnPrint, "PRINT_TITLE", "Print.aspx?reportID=" + ((int)Function.QUESTIONNAIRE_MANAGE).ToString("D"), 700, 500, true);
            ShowModalDialog(ibtnSearch, "CUST_SERCHE_CUST", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600, true);

            //在首页打开时,隐藏状态选择等.
            if (Request.QueryString["type"] != null)
            {
                this.htmlState.Attributes.Add("style", "display:none");
                this.htmlStateDll.Attributes.Add("style", "display:none");
                //隐藏区域中的一些按扭
                gvResult.Columns[0].Visible = false;
                gvResult.Columns[1].Visible = false;
                gvResult.Columns[8].Visible = false;
                btnCreate.Visible = false;
                btnDelete.Visible = false;
            }
            //当从客户查询页面进行问题查询时.
            if (Request.QueryString["init"] != null)
            {
                // In init mode the customer comes from CurrentCust and its key becomes the
                // customer filter. The state filter is pinned to "1" and Clear is disabled, so
                // that filter can't be dropped.
                CustomerDO cust = this.CurrentCust;
                txtCustName.Text = cust.CustName;
                ibtnSearch.Visible = false;
                this.ViewState["CustKey"] = cust.Custkey;
                this.lblCustAnswerStatus.Visible = true;
                this.ddlCustAnswerStatus.Visible = true;
                ddlState.SelectedValue = "1";
                ddlState.Enabled = false;
                this.btnClear.Enabled = false;
            }
            else
            {
                // Outside init mode, any customer left over from an earlier page is cleared.
                this.CurrentCust = null;
                this.lblCustAnswerStatus.Visible = false;
                this.ddlCustAnswerStatus.Visible = false;
                btnClear.Enabled = true;
            }
            FilterData();
            SaveReportInformation();
        }
    }

    /// <summary>
    /// Create, edit, add and number-link clicks all rebind with the saved criteria and the current
    /// page, which refreshes the grid after their dialog closes.
    /// </summary>
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        RebindGridView();
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        CustomerDO cust;
        // Outside init mode, the customer is whatever the search dialog stored in
        // CustomerInfoByKey.
        if (Request.QueryString["init"] == null)
        {
            cust = this.CustomerInfoByKey;
        }
        else
            cust = this.CurrentCust;
        // A blank name box drops the customer filter even if a customer was picked, because an
        // empty key is stored rather than null.
        if (cust != null && txtCustName.Text.Trim() != "")
        {
            this.ViewState["CustKey"] = cust.Custkey;
        }
        else
        {
            this.ViewState["CustKey"] = "";
        }
        FilterData();
        SaveReportInformation();
    }

    private void FilterData()
    {
        Hashtable parms = new Hashtable();
        parms.Add("like,INV_NAME", "%" + Method.FilterChar(Convert.ToString(txtName.Text.Trim() + "%")));
        parms.Add("=,INV_TYPE_CD", ddlType.SelectedValue);
        // Both flagged modes ignore the state dropdown and always filter on state "1".
        if (Request.QueryString["type"] != null || Request.QueryString["init"] != null)
        {
            parms.Add("=,INV_STATE_CD", "1");
        }
        else
            parms.Add("=,INV_STATE_CD", ddlState.SelectedValue);

        this.ViewState["Parms"] = parms;
        // A missing key is sent as an empty string.
        string custKey = this.ViewState["CustKey"] as string;
        if (string.IsNullOrEmpty(custKey))
        {
            custKey = "";
        }
        int recordCount = 0;
        int pageCount = 0;
        DataTable dt = logic.FilterQues(parms, custKey, ddlCustAnswerStatus.SelectedValue,
            User_ID, 1, out recordCount, out pageCount);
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
        string custKey = this.ViewState["CustKey"] as string;
        if (string.IsNullOrEmpty(custKey))
        {
            custKey = "";
        }
        DataTable dt = logic.FilterQues(parms, custKey, ddlCustAnswerStatus.SelectedValue,
            User_ID, navPager.CurrentPageIndex, out recordCount, out pageCount);
        // If the page at the pager's index is empty, for example after deleting every row on the
        // last page, the last page reported by the first query is loaded instead.
        if (dt.Rows.Count == 0)
        {
            dt = logic.FilterQues(parms, custKey, ddlCustAnswerStatus.SelectedValue,
            User_ID, pageCount, out recordCount, out pageCount);
        }
        gvResult.DataSource = dt;
        gvResult.DataBind();

        navPager.PageSize = Method.GetDefaultPageSize();
        navPager.RecordCount = recordCount;
        navPager.CustomInfoText = string.Format("共 {0} 项数据/共 {1} 页", recordCount, pageCount);
    }
    protected void gvResult_RowDataBound(object sender, GridViewRowEventArgs e)
    { 
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //修改
            ImageButton ibtn = e.Row.FindControl("ibtnAdd") as ImageButton;
            // Cell 10 carries the questionnaire number that every dialog on the row uses.
            ShowModalDialog2(ibtn, "编辑问卷", "CustomerServiceCenter/Questionnaire/Question.aspx?invNo=" + e.Row.Cells[10].Text, 800, 680, true);

            //分析
            ImageButton anason = e.Row.FindControl("ibtnAnswer") as ImageButton;
            // A questionnaire that already has answers can't be checked for deletion and gets the
            // analysis dialog; one without answers hides the analysis button.
            if (logic.CheckIsAnswerForInv(e.Row.Cells[10].Text))
            {
                CheckBox chb = e.Row.FindControl("chkSingleSelect") as CheckBox;
                chb.Enabled = false;
                ShowModalDialog2(anason, "问卷分析", "CustomerServiceCenter/Questionnaire/ReSearchAnalyse.aspx?invNo=" + e.Row.Cells[10].Text, 800, 620, true);
            }
            else
            {
                anason.Visible = false;
            }

            //编辑
            ImageButton ibEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            // The stored update right is read with a cast, so it relies on Page_Load having set it
            // on the first request.
            if (!(bool)this.ViewState["Update"])
            {
                ibEdit.Enabled = false;
                ibEdit.ImageUrl = "~/images/disedit.png";
            }

            //浏览问卷
            ShowModalDialog2(e.Row.Cells[1], "编辑问卷", "CustomerServiceCenter/Questionnaire/Investigate.aspx?invNo=" + e.Row.Cells[10].Text, 400, 300, true);
            LinkButton lbtn = e.Row.FindControl("lbtnInvNo") as LinkButton;
            // Rows whose state cell reads "完成" open a preview with status=off. The exception is
            // when a customer filter is set and that customer has answered; then the row is tinted
            // and opens the answers instead. Any other state opens the preview with status=on.
            if (e.Row.Cells[4].Text.Trim() == "完成")
            {
                // CustKey is null only before any search outside init mode, or after Clear. The
                // empty string left by a search without a customer is not null, so it takes the
                // IsAnswer branch.
                if (this.ViewState["CustKey"] == null)
                {
                    ShowModalDialog2(lbtn, "浏览问卷", "CustomerServiceCenter/Questionnaire/Review.aspx?status=off&invNo=" + e.Row.Cells[10].Text, 700, 600, true);
                }
                else
                {
                    if (logic.IsAnswer(e.Row.Cells[10].Text, this.ViewState["CustKey"].ToString(), "0000"))
                    {
                        //调查过,以背景色标示
                        e.Row.BackColor = System.Drawing.Color.LightYellow;
                        string url = "CustomerServiceCenter/Questionnaire/ViewCustAnswer.aspx?invNo={0}&custKey={1}";
                        url = string.Format(url, e.Row.Cells[10].Text, this.ViewState["CustKey"].ToString());
                        ShowModalDialog2(lbtn, "问卷调查", url, 650, 500, true);
                    }
                    else
                    {
                        ShowModalDialog2(lbtn, "浏览问卷", "CustomerServiceCenter/Questionnaire/Review.aspx?status=off&invNo=" + e.Row.Cells[10].Text, 700, 600, true);
                    }
                }
            }
            else
            {
                ShowModalDialog2(lbtn, "浏览问卷", "CustomerServiceCenter/Questionnaire/Review.aspx?status=on&invNo=" + e.Row.Cells[10].Text, 700, 600, true);
            }
        }
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        RebindGridView();
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string siv = "";
        ArrayList invIds = new ArrayList();
        CheckBox chbx;
        foreach (GridViewRow gvr in gvResult.Rows)
        {
            chbx = (CheckBox)gvr.Cells[0].FindControl("chkSingleSelect");
            if (chbx.Checked)
            {
                // Ids are quoted with inner quotes doubled and end with an empty pair, so a single
                // pick builds 'id','' and no pick builds ''.
                siv = siv + "'" + gvr.Cells[10].Text.Replace("'", "''") + "',";
                // The raw ids are kept separately so the matching files can be deleted.
                invIds.Add(gvr.Cells[10].Text);
            }
        }
        siv += "''";
        if (logic.DeleteInv(siv))
        {
            foreach (string invId in invIds)
            {
                // Each questionnaire's HTML file is removed only after the database delete
                // succeeds; File.Delete does nothing when the file does not exist.
                System.IO.File.Delete(Server.MapPath("~/CustomerServiceCenter/Files/" + invId + ".html"));
            }
            this.DisplayClientMessageByKey("COMMON_MESSAGE_UPDATE");
            RebindGridView();
        }
        else
            this.DisplayClientMessageByKey("COMMON_MESSAGE_UPDATE_FAILED");
    }
    protected void ibtnAdd_Click(object sender, ImageClickEventArgs e)
    {
        RebindGridView(); 
    }

    private void SaveReportInformation()
    {
        string gridHead = "";
        // The print header is built from the grid starting at column 2. Column 2 is given a
        // caption and the INV_ID field, and columns 8 to 10 are given empty strings.
        Lorrolio.CRMS.Common.Service ReportService = new Service(User_ID, Function.QUESTIONNAIRE_MANAGE);
        //设置Gridview的标题行以及生成打印表格的标题
        gridHead = ReportService.BuildGridviewHead(gvResult, 2);
        gridHead = ReportService.SetGridviewTemplateField("问卷编号,INV_ID", 2, gridHead);
        gridHead = ReportService.SetGridviewTemplateField("", 8, gridHead);
        gridHead = ReportService.SetGridviewTemplateField("", 9, gridHead);
        gridHead = ReportService.SetGridviewTemplateField("", 10, gridHead);
        ReportService.SetGridviewHead(gridHead);
        //设置打印的过滤条件
        ReportService.ClearFilter();
        // Filters are cleared first, so only the current search's values appear on the printout;
        // they are read from the controls, not from the saved criteria.
        ReportService.SetFilter("问卷名称", txtName.Text);
        ReportService.SetFilter("问卷状态", ddlState.SelectedItem.Text);
        ReportService.SetFilter("问卷类型", ddlType.SelectedItem.Text);
        ReportService.SetFilter("客户名称", txtCustName.Text);
    }
    protected void navPager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        navPager.CurrentPageIndex = e.NewPageIndex;
        RebindGridView();
    }
    protected void ibtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // Runs after the customer search dialog; the answer-status filter is shown only while a
        // customer is chosen.
        CustomerDO cust = this.CustomerInfoByKey;
        if (cust != null)
        {
            txtCustName.Text = cust.CustName;
            this.lblCustAnswerStatus.Visible = true;
            this.ddlCustAnswerStatus.Visible = true;
        }
        else
        {
            this.lblCustAnswerStatus.Visible = false;
            this.ddlCustAnswerStatus.Visible = false;
        }
    }
    protected void lbtnInvNo_Click(object sender, EventArgs e)
    {
        RebindGridView();
    }
    protected void btnClear_Click(object sender, EventArgs e)
    {
        txtCustName.Text = "";
        txtName.Text = "";
        ddlType.SelectedIndex = 0;
        this.ViewState["CustKey"] = null;
        this.lblCustAnswerStatus.Visible = false;
        this.ddlCustAnswerStatus.Visible = false;
        // In init mode the current customer and the pinned state stay, and only the other filters
        // and the customer key are cleared. The grid is not requeried here.
        if (Request.QueryString["init"] == null)
        {
            this.CustomerInfoByKey = null;
            ddlState.SelectedIndex = 0;
        }
    }
}
