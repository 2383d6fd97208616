/*
 * Lists shared knowledge documents in a paged, sortable grid with keyword and type filters. Users
 * open, add and edit documents through modal dialogs, and authorized users delete them. The filter
 * values are copied into ViewState once and reused by every later BindGrid call until
 * btnSearch_Click clears them. As a result, paging and sorting keep the last searched filter
 * rather than whatever is currently typed. Sort state is held in the hfSortField and
 * hfSortDirection hidden fields plus a ViewState sort string that BindGrid passes to the query.
 * Deleting removes each checked document's attachment files, then the record, writes a business
 * log, and rebinds page 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using ValraLix;
using Lorrolio.CRMS.BLL.KnowledgeWarehouse;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using ConstantEnum = Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.KnowledgeWarehouse;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.IO;

public partial class Studio_ShareDocList : PageBase
{
    /// <summary>
    /// Shared by BindGrid and btnDel_Click for listing, loading and deleting documents.
    /// </summary>
    DocBL docBl = new DocBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.KnowledgeWarehouse_DocInfo);
            InitMuti();
            // The buttons appear only with insert or delete rights, and the upper copies mirror
            // the lower buttons' visibility.
            this.btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.KnowledgeWarehouse_DocInfo, ConstantEnum.Operate.INSERT_VALIDATE);
            this.btnDel.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.KnowledgeWarehouse_DocInfo, ConstantEnum.Operate.DELETE_VALIDATE);
            btnNewUp.Visible = btnNew.Visible;
            btnDelUp.Visible = btnDel.Visible;

          
            // The dropdown is filled before BindGrid so that its selected value can seed the type
            // filter.
            UIHelper.BindCodesToDdl(ddlShareDocType, "Knowledge_CD", true);
            BindGrid(1);
            //处理弹出
            PageBase.ShowModalDialog2(this.btnNew, "SMENUFUNC_MENUTEXT_10005_4", "KnowledgeWarehouse/ShareDocInfo.aspx?op=1", 680, 600, true);
            // Both New buttons open ShareDocInfo with op=1 in a 680 by 600 dialog; row edit uses
            // op=2 and the title link uses op=0.
            PageBase.ShowModalDialog2(this.btnNewUp, "SMENUFUNC_MENUTEXT_10005_4", "KnowledgeWarehouse/ShareDocInfo.aspx?op=1", 680, 600, true);
            // The client-side confirm receives the grid id and localized messages; returning false
            // cancels the delete postback.
            this.btnDel.Attributes["onclick"] = "return ShowConfirm('gvShareDocList','" 
            + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','"
            + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            this.btnDelUp.Attributes["onclick"] = "return ShowConfirm('gvShareDocList','" 
            + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" 
            + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        }
    }

    private void BindGrid(int pageIndex)
    {
        int count = 0;
        string strKeyWords = string.Empty;
        string strType = string.Empty;
        string strSortStr = "";
        // An empty sort string leaves the ordering to GetList.
        if (this.ViewState["sortStr"] != null)
        {
            strSortStr = this.ViewState["sortStr"].ToString();
        }
        // Filters are read from the controls only when ViewState holds none. For example,
        // searching for "it's" stores "it''s" with the quote doubled, and later pages reuse that
        // value even if the textbox has changed since.
        if (this.ViewState["strKeyWords"] == null)
        {
            if (!string.IsNullOrEmpty(txtKeyWords.Text.Trim()))
            {
                strKeyWords = txtKeyWords.Text.Trim().Replace("'", "''");
            }
            this.ViewState["strKeyWords"] = strKeyWords;
        }
        else
        {
            strKeyWords = this.ViewState["strKeyWords"].ToString();
        }
        if (this.ViewState["strType"] == null)
        {
            if (!string.IsNullOrEmpty(ddlShareDocType.SelectedValue.ToString()))
            {
                strType = ddlShareDocType.SelectedValue.ToString();
            }
            this.ViewState["strType"] = strType;
        }
        else
        {
            strType = this.ViewState["strType"].ToString();
        }
      
        // count comes back as the total number of matching rows, not the rows on this page, and
        // feeds the pager.
        DataTable tbl = docBl.GetList(pageIndex, strKeyWords, strType, out count, strSortStr, UserInfo.EMP_EMP_NO);
        
        gvShareDocList.DataSource = tbl;
        gvShareDocList.DataBind();
        
        // UIHelper enables the delete buttons based on the grid's chkSelect boxes.
        this.btnDel.Enabled = UIHelper.CtrlDeleteBtnEnable(gvShareDocList, "chkSelect");
        btnDelUp.Enabled = btnDel.Enabled;
        pagedoc.PageSize = PageBase.DefaultPageSize;
        pagedoc.CurrentPageIndex = pageIndex;
        pagedoc.RecordCount = count;
        // The record count and page count are the two format arguments of the localized paging
        // text.
        pagedoc.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pagedoc.RecordCount, pagedoc.PageCount);
      

    }

    private void InitMuti()
    {
        // Column indexes are fixed, so reordering the grid's columns in markup requires updating
        // them here.
        gvShareDocList.Columns[2].HeaderText = GetMutillanguage("Knowledge_Title");
        gvShareDocList.Columns[3].HeaderText = GetMutillanguage("COMMON_EditInfo_CreateDT");
        gvShareDocList.Columns[4].HeaderText = GetMutillanguage("CustomerResource_CreateBy");
    }
    protected void gvShareDocList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            ImageButton imgBtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;

            HiddenField hfCreateBy = e.Row.FindControl("hfCreateBy") as HiddenField;
            bool blnCreateByEqualUserID = false;
            // Editing needs both the update right and a row creator equal to the current employee;
            // otherwise the edit button is disabled and shown greyed.
            if (hfCreateBy != null && hfCreateBy.Value == UserInfo.EMP_EMP_NO)
            {
                blnCreateByEqualUserID = true;
            }
            if (!AuthorizationRight(ConstantEnum.UserControl.KnowledgeWarehouse_DocInfo, ConstantEnum.Operate.UPDATE_VALIDATE) || blnCreateByEqualUserID == false)
            {
                imgBtnEdit.Enabled = false;
                imgBtnEdit.ImageUrl = "~/images/disedit.png";
            }
            // Without the delete right, the row checkbox is disabled so the row cannot be selected
            // for deletion.
            if (!AuthorizationRight(ConstantEnum.UserControl.KnowledgeWarehouse_DocInfo, ConstantEnum.Operate.DELETE_VALIDATE))
            {
                chkSelect.Enabled = false;
            }
         
            LinkButton lbtnTitle = e.Row.FindControl("lbtnTitle") as LinkButton;
            HiddenField key = e.Row.FindControl("hfKey") as HiddenField;
            // The edit button opens op=2 and the title link opens op=0, both keyed by the row's
            // hfKey value.
            PageBase.ShowModalDialog2(imgBtnEdit, "SMENUFUNC_MENUTEXT_10005_4", "KnowledgeWarehouse/ShareDocInfo.aspx?op=2&key=" + key.Value, 680, 600, true);
            PageBase.ShowModalDialog2(lbtnTitle, "SMENUFUNC_MENUTEXT_10005_4", "KnowledgeWarehouse/ShareDocInfo.aspx?op=0&key=" + key.Value, 680, 600, true);
          
        }
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        BindGrid(1);
    }
    protected void pagedoc_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        this.pagedoc.CurrentPageIndex = e.NewPageIndex;
        this.BindGrid(pagedoc.CurrentPageIndex);
    }
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        BindGrid(1);
    }
    
    protected void btnDel_Click(object sender, EventArgs e)
    {
        // Each checked row is handled on its own, and a key whose document no longer loads is
        // skipped.
        foreach (GridViewRow row in gvShareDocList.Rows)
        {
            CheckBox cbx = (CheckBox)row.FindControl("chkSelect");
            if (cbx != null && cbx.Checked)
            {
                HiddenField hf = (HiddenField)row.FindControl("hfKey");
                Doc doc = docBl.GetModel(hf.Value);
                if (doc != null)
                {
                    //删除附件
                    DeleteAttachmentFile(doc.DOC_KEY);
                    // The attachment files are looked up and removed before the document record is
                    // deleted.
                    docBl.Delete(hf.Value);
                    LogHelper.WriteBusinessLog(LogClass.KnowledgeWarehouse, hf.Value, UserInfo.EMP_EMP_NO, LogEditType.DELETE);
                }
            }
        }
        // Rebinding returns to page 1, because deleting rows can reduce the page count.
        BindGrid(1);
    }
    private bool DeleteAttachmentFile(string detailKey)
    {
        try
        {
            AttachmentBl attBl = new AttachmentBl();
            DataTable tbl = attBl.GetItems(detailKey, Convert.ToInt32(ConstantEnum.AttachmentType.KNOWLEDGE));
            string filePath = "";
            // Each path joins UploadMapPath with the row's AT_FILE_URL, and files that are already
            // absent are skipped.
            for (int j = 0; j < tbl.Rows.Count; j++)
            {
                filePath = UploadMapPath + "/" + tbl.Rows[j]["AT_FILE_URL"].ToString();
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

            }          
            return true;
        }
        catch
        {
            // Any exception, such as an IO error or a null table, stops the remaining file
            // deletions and returns false.
            return false;
        }
    }
    protected void lbtnTitle_Click(object sender, EventArgs e)
    {
        BindGrid(1);
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Removing these keys forces BindGrid to read the textbox and dropdown again.
        ViewState.Remove("strKeyWords");
        ViewState.Remove("strType");
        hfLoad.Value = "1";
        ViewState.Remove("strWhere");
        ResetSort();
        BindGrid(1);
        // When exactly one row matches, its title link is wired again through ShowModalDialog with
        // a 680 by 560 dialog.
        if (gvShareDocList.Rows.Count == 1)
        {
            LinkButton lbtnInfo = gvShareDocList.Rows[0].FindControl("lbtnTitle") as LinkButton;
            HiddenField key = gvShareDocList.Rows[0].FindControl("hfKey") as HiddenField;
            PageBase.ShowModalDialog(lbtnInfo, "SMENUFUNC_MENUTEXT_10005_4", "KnowledgeWarehouse/ShareDocInfo.aspx?op=0&key=" + key.Value, 680, 560, false);
        }
    }
        #region 排序
    protected void gvShareDocList_Sorting(object sender, GridViewSortEventArgs e)
    {
        //重置样式
        foreach (DataControlField c in this.gvShareDocList.Columns)
        {
            // The previous sort column's header is unbolded and the newly clicked column's header
            // is bolded.
            if (c.SortExpression == this.hfSortField.Value)
                c.HeaderStyle.Font.Bold = false;
            if (c.SortExpression == e.SortExpression)
                c.HeaderStyle.Font.Bold = true;

        }
        // Clicking the same column flips the direction between "0" and "1"; clicking a new column
        // starts at "0".
        if (this.hfSortField.Value == e.SortExpression)
        {
            //排序列相同,反序 
            this.hfSortDirection.Value = (this.hfSortDirection.Value == "0" ? "1" : "0");
        }
        else
        {
            //改变排序列
            this.hfSortField.Value = e.SortExpression;
            this.hfSortDirection.Value = "0";
        }

        //生成排序字符串
        string sortDir = "";
        if (this.hfSortDirection.Value == "1")   //0正序，1倒序
            sortDir = " DESC ";
        // Ascending gives just the field name; descending appends " DESC ", for example "Title
        // DESC ".
        string sortStr = this.hfSortField.Value + sortDir;
        this.ViewState["sortStr"] = sortStr;
        //调用重绑数据方法
        this.BindGrid(1);

    }

    /// <summary>
    /// 重置排序恢复默认
    /// </summary>
    private void ResetSort()
    {
        // Only the previously sorted column is bold, so the loop stops at the first match.
        foreach (DataControlField c in this.gvShareDocList.Columns)
        {
            if (c.SortExpression == this.hfSortField.Value)
            {
                c.HeaderStyle.Font.Bold = false;
                break;
            }

        }
        // An empty sort string makes the next BindGrid use GetList's default order.
        this.hfSortField.Value = "";
        this.hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
    }
    #endregion

}
