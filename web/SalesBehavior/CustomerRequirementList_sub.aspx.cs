/*
 * Lists customer requirement records in a paged, sortable grid with filter, edit, view and delete
 * actions. Page_Load sets up the controls once. Initgrid then builds a SQL filter fragment, either
 * from BrindWhere or from a fixed reminder filter, caches it in ViewState and asks the business
 * layer for one page of rows plus the total count. ViewState carries shared state across
 * postbacks: the cached filter, the sort string, the permission flags UpdateAuth, DelAuth and
 * ShowAll, and the record count that gvrequ_RowDataBound reads for each row. Search clears the
 * cached filter and flags so they are rebuilt; paging, sorting and the other buttons reuse them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using Lorrolio.CRMS.Common;
using System.IO;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.SalesBehavior;
using SalesCustQuestion = Lorrolio.CRMS.Entities.SalesCustQuestion;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.Common.Controls;
using ValraLix;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SalesBehavior_CustomerRequirementList_sub : PageBase
{
    /// <summary>
    /// Business-layer object shared by every handler for listing, fetching and deleting records; a
    /// new one is created for each request.
    /// </summary>
    SalesCustQuestionBL bll = new SalesCustQuestionBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            base.AuthorizationReview(ConstantEnum.UserControl.SalesBehaviorCustReqReView);
            //画面データ取得
            UIHelper.BindCodesToDdl(ddlLevel, "SCS_QUEST_LEVEL_CD", true);
            btnClear.Attributes.Add("onclick", "Clear()");
            InitMutilLanguage();
            // btnrecorder_Click later copies the employee stored in Session["SearchEmp"] into
            // txtrecorder.
            ShowModalDialogClientReturn(btnrecorder, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "txtrecorder|txtrecorder");
            // If the onclick returns false the postback is cancelled, so nothing is deleted unless
            // the confirm script allows it.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvrequ.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorCustReqReView, ConstantEnum.Operate.insert);
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorCustReqReView, ConstantEnum.Operate.delete);
            // Any query string sets hfLoad to 1, which drops the current-employee restriction in
            // BrindWhere; no default date range is filled in.
            if (Request.QueryString.Count > 0)
            {
                hfLoad.Value = "1";
                if (Request.QueryString["custkey"] != null)
                {
                    string custkey = Request.QueryString["custkey"];
                    ShowModalDialog2(btnNew, "SalesBehavior_CustReqireManage", "SalesBehavior/RequirementInfo.aspx?op=new&scqKey=&custkey=" + custkey, 720, 660, true);
                    // Single quotes are doubled so the key stays inside the N'...' literal, e.g.
                    // ab'c becomes ab''c. ShowAll set to 1 also skips the relation check in
                    // BrindWhere, so every record for that customer is listed.
                    string strRel = string.Format(" AND SCQ_CUST_KEY = N'{0}' ", custkey.Replace("'", "''"));
                    ViewState["qryFilter"] = strRel;
                    ViewState["ShowAll"] = "1";
                    // The flags are set here because Initgrid computes them only when ShowAll is
                    // missing from ViewState.
                    ViewState["UpdateAuth"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorCustReqReView, ConstantEnum.Operate.update) ? "1" : "0");
                    ViewState["DelAuth"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorCustReqReView, ConstantEnum.Operate.delete) ? "1" : "0");

                }
                
            }
            else
            {
                // The default range runs from the first of the current month to today, and today
                // is included because BrindWhere adds one day to the end date.
                DateTime fristDT = DateTimeEx.GetFirstofMonthDate(DateTime.Now);
                txtQuestionTime1.Text = fristDT.ToShortDateString();
                txtQuestionTime2.Text = DateTime.Now.ToShortDateString();
            }
            Initgrid(1);
        }
    }
    /// <summary>
    /// 多语言初始化
    /// </summary>
    private void InitMutilLanguage()
    {
        // Header texts are set by column index, so reordering the grid columns means these indexes
        // must change too.
        gvrequ.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_lblSubject");
        gvrequ.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_UrgencyLevel");
        gvrequ.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_FinalSolutionTime");
        gvrequ.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_lblrecorder");
        gvrequ.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_Status");
      

    }
    /// <summary>
    /// Builds the WHERE tail from the customer filter and the search controls. Every piece starts
    /// with " and ", so the result appends to an existing condition and is empty when nothing
    /// applies.
    /// </summary>
    private string BrindWhere()
    {
        StringBuilder strWhere = new StringBuilder();
        if (ViewState["qryFilter"] != null) { strWhere.Append(ViewState["qryFilter"].ToString()); }
        if (txtrecorder.Text.Trim() != "") { strWhere.AppendFormat(" and e.EMP_NAME LIKE N'%{0}%'", Method.FilterSql(txtrecorder.Text.Trim())); }
        if (ddlLevel.Text != "") { strWhere.AppendFormat(" and SCQ_QUEST_LEVEL_CD={0}", ddlLevel.SelectedItem.Value); }
        if (txtSubject.Text.Trim() != "") { strWhere.AppendFormat(" and SCQ_QUEST_TITLE like N'%{0}%'", Method.FilterSql(txtSubject.Text.Trim())); }
      
        if ((txtQuestionTime1.Text) != "")
        {
            // The start date is inclusive.
            strWhere.AppendFormat(" and SCQ_QUEST_DT >='{0}'", Method.FixToDateTime(txtQuestionTime1.Text).ToString(DateTimeEx.DATETIME_SHORT_FORMART));
        }

        if ((txtQuestionTime2.Text) != "")
        {
            // The end bound is the day after the entered date and is exclusive, so any time on the
            // entered day still matches.
            strWhere.AppendFormat(" and SCQ_QUEST_DT <'{0}'", Method.FixToDateTime(txtQuestionTime2.Text).AddDays(1).ToString(DateTimeEx.DATETIME_SHORT_FORMART));
        }
        
        // While hfLoad is still 0 (neither a search nor a query-string load has set it to 1), only
        // rows whose SR.SRF_EMP_NO is the current employee are kept.
        if (hfLoad.Value == "0" )
        {
            strWhere.AppendFormat(" and SR.SRF_EMP_NO=N'"+ UserInfo.EMP_EMP_NO +"'");
         }
        // ShowAll must already be in ViewState; Initgrid and btSearch_Click set it before the
        // filter is built.
        bool showReal = ViewState["ShowAll"].ToString() == "1";
        if (!showReal)
        {
            // Without ShowAll, rows are limited to those for which the database function
            // GetSRFEmpRel returns a positive value for the current employee.
            strWhere.AppendFormat(" and (dbo.GetSRFEmpRel(SR.SRF_KEY,N'{0}')>0 ) ", UserInfo.EMP_EMP_NO);
        }
       
       
        return strWhere.ToString();
    }

    /// <summary>
    /// Loads one page (pageIndex is 1-based) into the grid and updates the pager. The filter is
    /// built once and cached in ViewState["strWhere"], so later paging and sorting reuse the same
    /// conditions even if the search boxes change; only btSearch_Click removes it.
    /// </summary>
    private void Initgrid(int pageIndex)
    {
        int restRows = 0;
        string sortStr = "";
        // Permission flags are computed once and kept in ViewState; on a customer-key load
        // Page_Load has already set them.
        if (ViewState["ShowAll"] == null)
        {
            ViewState["UpdateAuth"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorCustReqReView, ConstantEnum.Operate.update) ? "1" : "0");
            ViewState["DelAuth"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorCustReqReView, ConstantEnum.Operate.delete) ? "1" : "0");
            ViewState["ShowAll"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustumerManagement, ConstantEnum.Operate.Show) ? "1" : "0");
        }
        if (ViewState["sortStr"] != null)
        {
            sortStr = ViewState["sortStr"].ToString();
        }
        string strWhere ="";
        if (ViewState["strWhere"] != null)
        {
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            // On the first load with an rmdType parameter, a fixed filter replaces the search
            // controls. It keeps open records (status 0) that have a last-deal date and no result
            // date and that belong to the current employee with SRF_STATUS 0. A SETREMID row must
            // also exist whose lead days move the last-deal date to before tomorrow.
            if (Request["rmdType"] != null&&!IsPostBack)
            {
                strWhere = " and SCQ_QUEST_STATUS_CD=0 and  SCQ_LAST_DEAL_DT is not null and SCQ_LAST_DEAL_DT<>''  ";
                strWhere += @" and  exists(select 1 from SETREMID where SR_ID=5 and  SR_FG=1 and dateadd(day,-SETREMID.SR_BEF_DAY,q.SCQ_LAST_DEAL_DT) <'"+ System.DateTime.Now.AddDays(1).ToString(DateTimeEx.DATETIME_SHORT_FORMART) + "')";
                strWhere += @" and  SR.SRF_EMP_NO='"+UserInfo.EMP_EMP_NO+ "' and SR.SRF_STATUS =0 and isnull(SCQ_RESULT_DT,'')=''";
            }
            else
            {
                strWhere = BrindWhere();
            }
            ViewState["strWhere"] = strWhere;
        }
        // restRows comes back as the record count that the pager uses to work out its pages.
        DataTable dt = bll.GetList(pageIndex, strWhere, sortStr, out restRows, UserInfo.EMP_EMP_NO);
        gvrequ.PageSize = UIHelper.DefaultPageSize;
        gvrequ.DataSource = dt;
        ViewState["recordCount"] = restRows;
        gvrequ.DataBind();
        // The helper result is combined with delete permission, so the helper returning true does
        // not enable the button on its own.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvrequ, "chbSelect")
            && Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorCustReqReView, ConstantEnum.Operate.delete);
        pagerQuestion.CurrentPageIndex = pageIndex;
        pagerQuestion.PageSize = UIHelper.DefaultPageSize;
        pagerQuestion.RecordCount = restRows;
        // The localized paging text receives the record count as {0} and the page count as {1}.
        pagerQuestion.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pagerQuestion.RecordCount, pagerQuestion.PageCount);

    }
    /// <summary>
    /// Runs for each data row during DataBind in Initgrid and reads the permission flags from
    /// ViewState, so those flags must be set before binding.
    /// </summary>
    protected void gvrequ_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            KYImageButton btn = (KYImageButton)e.Row.FindControl("editbt");
            CheckBox rbCell = e.Row.FindControl("chbSelect") as CheckBox;
            Label lblKey = e.Row.FindControl("lblKey") as Label;
            Label lblStatus = e.Row.FindControl("lblStatus") as Label;
            Label lblSRStatus = e.Row.FindControl("lblSRStatus") as Label;
            bool upAuth = ViewState["UpdateAuth"].ToString() == "1";
            bool delAuth = ViewState["DelAuth"].ToString() == "1";
            if (btn != null)
            {
                // Edit opens only for users with update rights, on rows whose status is 0 and
                // whose SR status text is exactly "0"; every other row gets the disabled edit
                // image.
                if (upAuth && (Method.FixToInt(lblStatus.Text) == 0) && (lblSRStatus.Text == "0"))
                {
                    ShowModalDialog2(btn, "SalesBehavior_CustReqireManage", "SalesBehavior/RequirementInfo.aspx?op=edit&scqKey=" + lblKey.Text, 720, 660, true);
                }
                else
                {
                    btn.ImageUrl="~/images/disedit.png";
                    btn.Enabled=false;
                }
                // Rows with status 1 cannot be selected for delete, which matches the status check
                // in btnDelete_Click.
                if (!delAuth||Method.FixToInt(lblStatus.Text)==1)
                {
                    rbCell.Enabled = false;
                }
            }
            LinkButton lbnTitle = (LinkButton)(e.Row.FindControl("lbnTitle"));
            if (lbnTitle != null)
            {
                // After a search that returns exactly one record, the title link also gets
                // ShowModalDialog in view mode. IsSearch is then removed so only the first bound
                // row does this.
                if (ViewState["IsSearch"] != null && (ViewState["IsSearch"].ToString() == "1") && ViewState["recordCount"] != null && (Method.FixToInt(ViewState["recordCount"]) == 1))
                {
                    ShowModalDialog(lbnTitle, "SalesBehavior_CustReqireManage", "SalesBehavior/RequirementInfo.aspx?op=view&scqKey=" + lblKey.Text, 720, 660, false);
                    ViewState.Remove("IsSearch");
                }
                ShowModalDialog2(lbnTitle, "SalesBehavior_CustReqireManage", "SalesBehavior/RequirementInfo.aspx?op=view&scqKey=" + lblKey.Text, 720, 660, true);
                
            }
        }
    }
    /// <summary>
    /// Reuses the cached filter and sort; only the page index changes.
    /// </summary>
    protected void pagerQuestion_PageChanged(object src, PageChangedEventArgs e)
    {
        pagerQuestion.CurrentPageIndex = e.NewPageIndex;
        Initgrid(pagerQuestion.CurrentPageIndex);
    }
    /// <summary>
    /// Clears the sort and reloads page 1 with the cached filter.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        Initgrid(1);
    }
    protected void editbt_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        Initgrid(1);
    }
    /// <summary>
    /// Search throws away the cached filter and permission flags and recomputes them, so Initgrid
    /// rebuilds the WHERE text from the current controls. hfLoad set to 1 drops the
    /// current-employee restriction. IsSearch lasts only for this bind, so RowDataBound can open a
    /// single result.
    /// </summary>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        hfLoad.Value = "1";
        ViewState["IsSearch"] = "1";
		ViewState.Remove("strWhere");
        ViewState.Remove("UpdateAuth");
        ViewState.Remove("DelAuth");
        ViewState.Remove("ShowAll");
        ResetSort();
        ViewState["UpdateAuth"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorCustReqReView, ConstantEnum.Operate.update) ? "1" : "0");
        ViewState["DelAuth"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorCustReqReView, ConstantEnum.Operate.delete) ? "1" : "0");
        ViewState["ShowAll"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustumerManagement, ConstantEnum.Operate.Show) ? "1" : "0");
        Initgrid(1);
        ViewState.Remove("IsSearch");

    }
    /// <summary>
    /// Deletes the checked rows one at a time and re-reads each record first. If a record has
    /// already reached status 1, a warning is shown and the loop stops, so later checked rows are
    /// left alone.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        AttachmentBl _bllAttachment = new AttachmentBl();
        foreach (GridViewRow row in gvrequ.Rows)
        {
            CheckBox cb = (CheckBox)row.FindControl("chbSelect");
            if (cb != null && cb.Checked)
            {
                string SCQKey = ((Label)row.FindControl("lblKey")).Text;
                SalesCustQuestion QuentionD = bll.GetModel(SCQKey);
                if (QuentionD != null)
                {
                    if (QuentionD.SCQ_QUEST_STATUS_CD == 1)
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                        break;
                    }
                      // The attachment list is read before Delete so that the file paths are still
                      // at hand after the record is gone.
                      DataTable dtFiles = _bllAttachment.GetItems(SCQKey, 1);
                      if (bll.Delete(SCQKey))
                      {
                          WriteBusinessLog(ConstantEnum.LogClass.BusinessRequierment, SCQKey, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                          #region 删除物理文件
                          // A file-removal error is logged and ends the loop; by that point the
                          // database delete has already succeeded for this row.
                          try
                          {
                              foreach (DataRow dr in dtFiles.Rows)
                              {
                                  if (File.Exists(UploadMapPath + "/" + dr["AT_FILE_URL"].ToString()))
                                  {
                                      File.Delete(UploadMapPath + "/" + dr["AT_FILE_URL"].ToString());
                                  }
                              }
                          }
                          catch (Exception err)
                          {
                              LogHelper.WriteExceptionLog(err);
                              break;
                          }
                          #endregion
                      }
                      else
                      {
                          DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                          break;
                      }
                }

            }
            Initgrid(pagerQuestion.CurrentPageIndex);
        }
    }

    /// <summary>
    /// Copies the name of the employee held in Session and then removes the entry, so a later
    /// postback cannot pick it up again.
    /// </summary>
    protected void btnrecorder_Click(object sender, ImageClickEventArgs e)
    {
     
        if (Session["SearchEmp"] != null)
        {
            EMPLOYEE emp= ((EMPLOYEE)Session["SearchEmp"]);
            txtrecorder.Text = emp.EMP_NAME;
            Session.Remove("SearchEmp");
        }
    }

    #region sort 事件
    /// <summary>
    /// Ignores sort requests whose expression is not declared on a grid column. Clicking the same
    /// column again toggles the direction (0 ascending, 1 descending), and a new column starts
    /// ascending. The stored string is the field plus an optional " DESC ", e.g. clicking column X
    /// twice gives "X DESC ".
    /// </summary>
    protected void gvrequ_Sorting(object sender, GridViewSortEventArgs e)
    {
        if (!gvrequ.Columns.Cast<DataControlField>().Any(f => !string.IsNullOrEmpty(f.SortExpression) && f.SortExpression == e.SortExpression))
        {
            e.Cancel = true;
            return;
        }
        //==========设置标题加粗=================
        foreach (DataControlField field in gvrequ.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
                field.HeaderStyle.Font.Bold = false;
            if (field.SortExpression == e.SortExpression) field.HeaderStyle.Font.Bold = true;
        }
        //=========保存排序字段者排序方式=========
        if (hfSortField.Value == e.SortExpression)
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string sortDirection = "";
        if (hfSortDirection.Value == "1") sortDirection = " DESC ";
        //==========数据绑定=============
        string strWhere = hfSortField.Value + sortDirection;
        ViewState["sortStr"] = strWhere;
        Initgrid(1);
    }
    /// <summary>
    /// 排序重置
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField field in gvrequ.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
      
    }
    #endregion

    /// <summary>
    /// Reloads page 1 with the cached filter and the current sort.
    /// </summary>
    protected void lbnTitle_Click(object sender, EventArgs e)
    {
        Initgrid(1);
    }
}
