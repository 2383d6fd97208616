/*
 * Lists recording records in a paged, sortable grid, filtered by a date range, phone, customer
 * name, owner and call type, and lets permitted users delete them together with their audio files.
 * Sort state and the user's permission flags live in ViewState, so they survive postbacks without
 * being looked up again. Every search, page change, sort or delete ends in BindGV, which builds a
 * filter string, asks RecordingBL for one page of rows and updates the pager. Permissions are
 * checked before the first bind because row binding reads them to enable or disable row links and
 * checkboxes.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;
using System.IO;
using ValraLix;

public partial class CustomerResource_RecordList : global::PageBase
{
    /// <summary>
    /// Shared by the bind and delete paths for all data access on this page.
    /// </summary>
    private RecordingBL recordBll = new RecordingBL();

    #region 属性

    #region  排序

    // 排序属性，用于保存上次排序列 
    private string PrevSortExpression
    {
        get
        {
            if (ViewState["PrevSortExpression"] == null)
                return null;
            return (string)ViewState["PrevSortExpression"];
        }
        set
        {
            ViewState["PrevSortExpression"] = value;
        }
    }
    //排序属性，用于保存当前排序列
    private string CurrentSortExpression
    {
        get
        {
            if (ViewState["CurrentSortExpression"] == null)
                return null;
            return (string)ViewState["CurrentSortExpression"];
        }
        set
        {
            ViewState["CurrentSortExpression"] = value;
        }
    }
    //排序属性，用于保存当前排序方向
    private SortDirection CurrentSortDirection
    {
        get
        {
            if (ViewState["CurrentSortDirection"] == null)
                return SortDirection.Ascending;
            return (SortDirection)ViewState["CurrentSortDirection"];
        }
        set
        {
            ViewState["CurrentSortDirection"] = value;
        }
    }
    /// <summary>
    /// 排序条件
    /// </summary>
    public string SortJoinConditions
    {
        get
        {
            return ViewState["SortJionConditions"].ToString(); ;
        }
        set
        {
            ViewState["SortJionConditions"] = value; ;
        }
    }

    #endregion
    #region  权限
    /// <summary>
    /// 编辑权限
    /// </summary>
    public bool UpdateAuth
    {
        get
        {
            if (ViewState["UpdateAuth"] == null)
                return false;
            return (bool)ViewState["UpdateAuth"];
        }
        set
        {
            ViewState["UpdateAuth"] = value;
        }
    }

    /// <summary>
    /// 删除权限除此功能
    /// </summary>
    public bool DeleteAuth
    {
        get
        {
            if (ViewState["DeleteAuth"] == null)
                return false;
            return (bool)ViewState["DeleteAuth"];
        }
        set
        {
            ViewState["DeleteAuth"] = value;
        }
    }

    /// <summary>
    /// 查看所有客户权限 
    /// </summary>
    public bool ViewAllCust
    {
        get
        {
            if (ViewState["ViewAllCust"] == null)
                return false;
            return (bool)ViewState["ViewAllCust"];
        }
        set
        {
            ViewState["ViewAllCust"] = value;
        }
    }
    #endregion


    #endregion

    #region 客户资源-录音记录查询 20140521
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request; later postbacks rebind through the event handlers and
        // reuse the ViewState values.
        if (!IsPostBack)
        {
            this.txtStartDT.Text = DateTimeEx.GetFristDateOfWeek(DateTime.Now).ToShortDateString();
            this.txtEndDT.Text = DateTimeEx.GetLastDateOfWeek(DateTime.Now).ToShortDateString();
            // Permissions must be set before BindGV, because gvRecordList_RowDataBound reads
            // UpdateAuth, DeleteAuth and ViewAllCust while rows are bound.
            AuthenticateUser();
            // ddlType is filled here before the first bind, so GetConditions reads a real
            // selection.
            InitMutilLanguage();
            BindGV(1);

        }
    }

    /// <summary>
    /// 初使化多语言
    /// </summary>
    private void InitMutilLanguage()
    {
        // Column indexes 2 to 7 are fixed positions in the grid markup; reordering the columns
        // there requires changing these indexes.
        gvRecordList.Columns[2].HeaderText = base.GetMutillanguage("CustomerResource_TelNo");
        gvRecordList.Columns[3].HeaderText = base.GetMutillanguage("CustomerResource_Type");
        gvRecordList.Columns[4].HeaderText = base.GetMutillanguage("HandingEvent_DateTime");
        gvRecordList.Columns[5].HeaderText = base.GetMutillanguage("CustomerResource_CustName");
        gvRecordList.Columns[6].HeaderText = base.GetMutillanguage("CustomerResource_ContactName");
        gvRecordList.Columns[7].HeaderText = base.GetMutillanguage("CustomerService_dealWith");
        UIHelper.BindCodesToDdl(ddlType, "RECORDING_CALLTYPE", true);
    }
    /// <summary>
    /// 权限
    /// </summary>
    private void AuthenticateUser()
    {
        ConstantEnum.UserControl ctl = ConstantEnum.UserControl.CusRec;
        base.AuthorizationReview(ctl);
        this.UpdateAuth = Authorization.Validate(UserInfo.USER_ID
           , ctl, ConstantEnum.Operate.Update);
        this.DeleteAuth = Authorization.Validate(UserInfo.USER_ID
            , ctl, ConstantEnum.Operate.Delete);
        this.ViewAllCust = Authorization.Validate(UserInfo.USER_ID
         , ConstantEnum.UserControl.LOGIN, ConstantEnum.Operate.Access);

        // Both delete buttons share one confirm script, and the click goes ahead only when
        // ShowConfirm returns true.
        btnDelete.Attributes["onclick"] = btnDeleteLog.Attributes["onclick"] = "return ShowConfirm('gvRecordList','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','"
                + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

        this.btnDelete.Visible = btnDeleteLog.Visible = DeleteAuth;

    }

    /// <summary>
    /// 强制刷新GV数据
    /// </summary>
    protected void BindGV(int index)
    {
        int totalCount = 0;
        string conditions = GetConditions();
        string sortDir = CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC";
        string sortExp = string.Empty;

        // With no sort column the sort text stays empty rather than just "ASC" or "DESC", which
        // would be invalid on its own.
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            sortExp = CurrentSortExpression + " " + sortDir;
        }
        SortJoinConditions = sortExp;

        DataTable dtRecordList
            = recordBll.GetRecordList(UIHelper.DefaultPageSize, index,
            sortExp, UserInfo.EMP_EMP_NO, conditions, ref totalCount);

        gvRecordList.DataSource = dtRecordList;
        gvRecordList.DataBind();

        //单独判断Gview中DataSource,DataTable.Rows
        this.btnDelete.Enabled = this.btnDeleteLog.Enabled = UIHelper.CtrlDeleteBtnEnable(gvRecordList, "chkSelect");

        // The grid's and pager's page size are both set from UIHelper.DefaultPageSize, the same
        // size passed to GetRecordList.
        pageLog.PageSize = UIHelper.DefaultPageSize;
        gvRecordList.PageSize = pageLog.PageSize;
        pageLog.CurrentPageIndex = index;
        pageLog.RecordCount = totalCount;
        pageLog.CustomInfoText = string.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"),
                                                        pageLog.RecordCount, pageLog.PageCount);
    }

    /// <summary>
    /// 条件
    /// </summary>
    private string GetConditions()
    {
        StringBuilder sf = new StringBuilder();
        sf.Append((txtStartDT.Text.Trim() != "" ? string.Format(" AND RE_CALL_TIME >= N'{0}' ", Method.FilterSql(this.txtStartDT.Text.Trim())) : ""));
        // Appending 23:59:59 makes the end date inclusive, so calls later on that day still match.
        sf.Append((txtEndDT.Text.Trim() != "" ? string.Format(" AND RE_CALL_TIME <=N'{0} 23:59:59' ", Method.FilterSql(this.txtEndDT.Text.Trim())) : ""));
        sf.Append((txtPhone.Text.Trim() != "" ? string.Format(" AND RE_PHONE LIKE N'%{0}%' ", Lorrolio.CRMS.Common.Method.FilterSql(this.txtPhone.Text.Trim())) : ""));
        sf.Append((txtCustName.Text.Trim() != "" ? string.Format(" and CUS_NM_LINE LIKE  N'%{0}%' ", Method.FilterSql(this.txtCustName.Text.Trim())) : ""));
        sf.Append((txtOwner.Text.Trim() != "" ? string.Format(" and d.EMP_NAME LIKE  N'%{0}%' ", Method.FilterSql(this.txtOwner.Text.Trim())) : ""));
        // The call type is added as a number through FixToInt rather than as a quoted string.
        sf.Append((this.ddlType.SelectedValue.Trim()!= "" ? string.Format(" and a.RE_TYPE = {0} ", Method.FixToInt(this.ddlType.SelectedValue)) : ""));
        return sf.ToString();

    }
    #endregion

    #region  控件Click

    /// <summary>
    /// 搜索
    /// </summary>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // A new search drops any column sort and unbolds its header, so results come back in the
        // default order on page 1.
        ResetSort();
        BindGV(1);

    }
    /// <summary>
    /// 刷新
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {

        BindGV(1);


    }
    /// <summary>
    /// 删除项
    /// </summary>
    protected void btnDeleteLog_Click(object sender, EventArgs e)
    {
        // Each checked row is deleted on its own; a row whose delete returns false writes no log
        // and leaves its file.
        foreach  (GridViewRow gvr in gvRecordList.Rows)
        {
            HiddenField HidRekey = gvr.FindControl("RE_KEY") as HiddenField;
            HiddenField HidFile = gvr.FindControl("RE_FILE_PATH") as HiddenField;
            CheckBox chkbox = (CheckBox)gvr.FindControl("chkSelect");
            if (chkbox != null && chkbox.Checked && HidRekey != null)
            {
                if (recordBll.Delete(Method.FixToInt(HidRekey.Value)))
                {
                    //删除文件
                    if (HidFile != null && HidFile.Value != "")
                    {
                        try
                        {
                            //只删除录音目录内的文件
                            SysInfo sysInfo = new SysInfoBL().Select(SysInfoEnum.RecordingPath);
                            string folder = Path.GetFullPath(Method.GetRecordingPath(sysInfo != null && !string.IsNullOrEmpty(sysInfo.Sys_Value) ? sysInfo.Sys_Value : Server.MapPath(UploadPath + "/Recording")))
                                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                            // A file path outside the recording folder is left on disk, though the
                            // database row is already deleted.
                            if (Path.GetFullPath(HidFile.Value).StartsWith(folder, StringComparison.OrdinalIgnoreCase))
                            {
                                File.Delete(HidFile.Value);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while resolving or deleting the file is only logged, so
                            // the business log below is still written and the loop goes on.
                            LogHelper.WriteExceptionLog(ex);
                        }
                    }
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CusRec,
                        HidRekey.Value, UserInfo.EMP_EMP_NO,
                        ConstantEnum.LogEditType.Delete);
                } 
            }
        }
        // Returns to page 1 after deleting, since the current page may now hold fewer rows or no
        // longer exist.
        BindGV(1);
    }

    #endregion

    #region 数据绑定


    /// <summary>
    /// 数据绑定
    /// </summary>
    protected void gvRecordList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows have none of these controls, so only data rows are
        // handled.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox checkbox = (CheckBox)e.Row.FindControl("chkSelect");
            ImageButton btnEdit = (ImageButton)e.Row.FindControl("ibtnEdit");
            LinkButton phone = (LinkButton)e.Row.FindControl("lbtnPhone");
           
            //录音
            HiddenField HidPath = (HiddenField)e.Row.FindControl("RE_FILE_PATH");
            LinkButton btnRadio = (LinkButton)e.Row.FindControl("ShowRadio");
            HiddenField HidRekey = (HiddenField)e.Row.FindControl("RE_KEY");
            HiddenField re_multi_fg = (HiddenField)e.Row.FindControl("RE_MULTI_FG");
            
            //客户 联系人
            LinkButton lbtnCustName = e.Row.FindControl("lbtnCustName") as LinkButton;
            LinkButton lbtnName = e.Row.FindControl("lbtnName") as LinkButton;
            HiddenField HidKey = e.Row.FindControl("hdnKey") as HiddenField;
            HiddenField HidCustKey = e.Row.FindControl("hdnCustKey") as HiddenField;
            HiddenField HidCust_Rel = e.Row.FindControl("hfRel") as HiddenField;
            HyperLink LinkShow = e.Row.FindControl("lnkRedio") as HyperLink;

           

            string filename = HidPath.Value;
            // Backslashes become forward slashes before URL encoding; an empty file path gives an
            // empty result, which disables the recording link below.
            string encodedPath = Server.UrlEncode(filename.Replace("\\", "/"));

            // The phone link always opens the record view dialog (op=0), whatever the user's
            // rights.
            ShowModalDialog2(phone, "CODE_DESCR_RECORDLIST", "CustomerResource/RecordInfo.aspx?op=0&re_Key=" + HidRekey.Value + "" , 360, 320, true);
           
            // Customer and contact names are left as plain text only when the user lacks
            // ViewAllCust and the row's hfRel value is "0"; a missing hfRel control lets the links
            // open.
            if (!this.ViewAllCust && HidCust_Rel!=null && HidCust_Rel.Value =="0")
            {
                lbtnCustName.Enabled = false;
                lbtnCustName.Text = HtmlEcodeToText(lbtnCustName.Text);
                lbtnName.Enabled = false;
                lbtnName.Text = HtmlEcodeToText(lbtnName.Text);
            }
            else
            {
                ShowModalDialog2(lbtnCustName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + HidCustKey.Value, 928, 712, true);
                ShowModalDialog2(lbtnName, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + HidCustKey.Value + "&key=" + HidKey.Value, PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
           
            }
             if (encodedPath == "")
            {
                LinkShow.Text = HtmlEcodeToText(LinkShow.Text);
                LinkShow.Enabled = false;
            }


            // Without update rights the edit button shows a disabled image and opens nothing.
            if (this.UpdateAuth)
            {
                ShowModalDialog2(btnEdit, "CODE_DESCR_RECORDLIST", "CustomerResource/RecordInfo.aspx?re_Key=" + HidRekey.Value + " &op=2", 360, 320, true);
            }
            else
            {
                btnEdit.ImageUrl = "~/images/disedit.png";
                btnEdit.Enabled = false;
            }
            // Without delete rights the row checkbox is disabled, so btnDeleteLog_Click finds no
            // checked rows on it.
            if (checkbox != null) { checkbox.Enabled = this.DeleteAuth; }
        }
    }
    
    /// <summary>
    /// 转客户详细信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnCustName_Click(object sender, EventArgs e)
    {
       
        // These link handlers only rebind page 1 and keep the current sort.
        BindGV(1);
    }

    /// <summary>
    /// 传联系人详细信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnName_Click(object sender, EventArgs e)
    {
        
        BindGV(1);

    }

    /// <summary>
    /// 电话
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnPhone_Click(object sender, EventArgs e)
    {

        BindGV(1);

    }
    
    #endregion

    #region 排序

    //排序语句 
    protected void gvRecordList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // 判断点击的链接列是不是上一次点击的链接列 
        if (PrevSortExpression == e.SortExpression)
        {
            //如果是同一列，则转换列的排列方式 
            e.SortDirection = SortDirection.Descending;
            PrevSortExpression = null;
        }
        else
        {
            PrevSortExpression = e.SortExpression;
        }
        CurrentSortDirection = e.SortDirection;
        CurrentSortExpression = e.SortExpression;
        // Headers are restyled before the rebind so the bold marking matches the new
        // CurrentSortExpression.
        ChangeHeaders();
        // Each sort change goes back to page 1.
        BindGV(1);
    } 

    #endregion

    #region 页码改变事件




    protected void pageLog_PageChanged(object src, PageChangedEventArgs e)
    {
        // The sort and filters in ViewState and the text boxes carry over, so only the page index
        // changes.
        pageLog.CurrentPageIndex = e.NewPageIndex;
        BindGV(pageLog.CurrentPageIndex);
    }

    #endregion

    #region 私有方法
    /// <summary>
    /// Unbolds the header of the sorted column, if any, then clears the sort column and direction
    /// so BindGV applies no ORDER BY text.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField dcf in gvRecordList.Columns)
        {
            if (dcf.SortExpression == CurrentSortExpression)
            {
                dcf.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;
    }

    /// <summary>
    /// Bolds the header of the column whose SortExpression equals CurrentSortExpression and unbolds
    /// the others; fields without a sort expression are always unbolded.
    /// </summary>
    private void ChangeHeaders()
    {

        GridViewRow headerRow = gvRecordList.HeaderRow;
        for (int i = 0; i < headerRow.Cells.Count; i++)
        {
            if (headerRow.Cells[i] is DataControlFieldCell)
            {
                DataControlField field = ((DataControlFieldCell)headerRow.Cells[i]).ContainingField;
                if ((field.SortExpression != null) && field.SortExpression == CurrentSortExpression)
                {
                    field.HeaderStyle.Font.Bold = true;
                }
                else
                {
                    field.HeaderStyle.Font.Bold = false;
                }
            }
        }
    }
   
    #endregion
}
