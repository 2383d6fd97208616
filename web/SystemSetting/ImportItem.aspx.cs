/*
 * Lists import batches in a paged grid and gives each row an undo link and a link to its import
 * log. Page_Load checks rights and binds page 1. BindGV filters for batches created by the current
 * user or by employees listed against the user in V_GetAllTeamEmp, then asks ImportMainBL for one
 * page. Row binding sets the localized status text and turns each link on or off from the row's
 * counts, its status and the user's rights.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SystemSetting;
using ValraLix;
using System.Data;

public partial class ImportItem : PageBase
{
    protected string UploadPath
    {
        get
        {
            return "../UploadFiles";
        }
    }
    protected string deleteTipText
    {
        // These localized texts are looked up again on every read.
        get { return GetMutillanguage("Cust_Import_Main_Undo"); }
    }
    protected string UndoSuccess
    {
        get { return GetMutillanguage("Cust_Import_Undo_Success"); }
    }
    protected string UndoFailed
    {
        get { return GetMutillanguage("Cust_Import_Undo_Failed"); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //查看权限设置
            AuthorizationReview(ConstantEnum.UserControl.CUST_IMPORT);
            // Without the Add right on customer import, the export button is disabled, but the
            // list still loads.
            if (!AuthorizationRight(ConstantEnum.UserControl.CUST_IMPORT, ConstantEnum.Operate.Add))
            {
                KYBtnExport.Enabled = false;
            }
            InitMutilLanguage();
            BindGV(1);
        }
    }
    /// <summary>
    /// 设置界面文字
    /// </summary>
    private void InitMutilLanguage()
    {
        gvCustList.Columns[0].HeaderText = GetMutillanguage("Cust_Import_Import_File");
        gvCustList.Columns[1].HeaderText = GetMutillanguage("Cust_Import_Total_Count");
        gvCustList.Columns[2].HeaderText = GetMutillanguage("Cust_Import_Success_Count");
        gvCustList.Columns[3].HeaderText = GetMutillanguage("Cust_Import_Fail_Count");
        gvCustList.Columns[4].HeaderText = GetMutillanguage("CODE_DESCR_CDE_CLASS_SRF_STATUS");
        gvCustList.Columns[5].HeaderText = GetMutillanguage("Cust_Import_Import_date");
        gvCustList.Columns[6].HeaderText = GetMutillanguage("Cust_Import_CreateMan");
        gvCustList.Columns[7].HeaderText = GetMutillanguage("Cust_Import_Import_Operate");
    }

    /// <summary>
    /// 翻页事件
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pageUser_PageChanged(Object src, PageChangedEventArgs e)
    {
        pageImportMain.CurrentPageIndex = e.NewPageIndex;
        BindGV(pageImportMain.CurrentPageIndex);
    }

    /// <summary>
    /// 绑定gv
    /// </summary>
    /// <param name="index"></param>
    protected void BindGV(int index)
    {
        int total = 0;

        StringBuilder strSQL = new StringBuilder();
        //查询对自己创建的申请进行查询
        string empNo = (UserInfo.EMP_EMP_NO ?? "").Replace("'", "''");
        strSQL.Append("WHERE IMR_CREATE_BY='" + empNo + "' OR IMR_CREATE_BY IN ");
        strSQL.Append("(SELECT EMP_EMP_NO FROM V_GetAllTeamEmp WHERE DL_EMP_NO='" + empNo + "') ");

        // Newest batches come first unless a sort string has been placed in ViewState["sortStr"].
        string orderField = "IMN_MAINID desc ";
        if (this.ViewState["sortStr"] != null)
        {
            orderField = Method.FixToString(this.ViewState["sortStr"]);
        }
        // Returns one page of rows and, through total, the full record count used by the pager.
        DataTable dt = new ImportMainBL().GetImportMailList(UIHelper.DefaultPageSize, index, orderField, strSQL.ToString(), out total);
        gvCustList.DataSource = dt;
        gvCustList.DataBind();

        pageImportMain.PageSize = UIHelper.DefaultPageSize;
        pageImportMain.CurrentPageIndex = index;
        pageImportMain.RecordCount = total;
        // The record count and the pager's page count fill placeholders 0 and 1 of the localized
        // paging text.
        pageImportMain.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageImportMain.RecordCount, pageImportMain.PageCount);
    }

    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // This rights lookup runs for every row, header and footer rows included.
        bool op = AuthorizationRight(ConstantEnum.UserControl.CUST_IMPORT, ConstantEnum.Operate.Add);
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            HyperLink hUndo = (HyperLink)e.Row.FindControl("hyUndo");
            string type = ((HiddenField)e.Row.FindControl("hiddenIMN_STATUS")).Value;
            string IMN_MAINID = ((HiddenField)e.Row.FindControl("hiddenIMN_MAINID")).Value;
            string orgiName = ((HiddenField)e.Row.FindControl("hiddenOrgiName")).Value;
            string successCount = ((HiddenField)e.Row.FindControl("hiddenIMN_SUCCESS_COUNT")).Value;

            hUndo.Text = GetMutillanguage("Cust_Import_Cacel_import");
            bool authorizeUndo = AuthorizationRight(ConstantEnum.UserControl.SYS_CUSTIMPORTUNDO, ConstantEnum.Operate.Add);
            // Undo is offered only when the batch imported at least one row, its status is not
            // "2", and the user holds both the import Add right and the undo Add right. For
            // example, a batch with success count "0" always gets a disabled link.
            if (successCount != "0" && type != "2" && op != false && authorizeUndo != false)
            {
                hUndo.Attributes.Add("onclick", "undo('" + IMN_MAINID + "')");
                hUndo.Attributes.Add("style", "text-decoration: underline;color: Blue; cursor: pointer");
            }
            else
            {
                hUndo.Enabled = false;
            }
            Label state = (Label)e.Row.FindControl("LblSTATUS");
            state.Text = getStatusNmame(type);
            HyperLink hyLog = (HyperLink)e.Row.FindControl("hyLog");
            // A log link showing "0" is left without a target; any other value links to
            // ImportAttDown.aspx with the batch ID and the original file name.
            if (hyLog.Text != "0")
            {
                hyLog.NavigateUrl = "ImportAttDown.aspx?DownType=ImportLog&IMN_MAINID=" + IMN_MAINID + "&orgiName=" + orgiName;
                hyLog.Attributes.Add("style", "text-decoration:underline;color:blue");
            }
        }
    }

    /// <summary>
    /// 获取状态的文本
    /// </summary>
    /// <param name="status"></param>
    /// <returns></returns>

    protected string getStatusNmame(string status)
    {
        // Status codes "1", "2" and "3" map to localized names; any other value, including an
        // empty one, yields an empty string.
        string statusName = "";
        switch (status)
        {
            case "1": statusName = GetMutillanguage("Cust_Import_Status1_Name"); break;
            case "2": statusName = GetMutillanguage("Cust_Import_Status2_Name"); break;
            case "3": statusName = GetMutillanguage("Cust_Import_Status3_Name"); break;
        }
        return statusName;
    }
}
