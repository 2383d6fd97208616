/*
 * Lists customer service requests, either consultations or complaints, that wait to be processed
 * or executed. Filter controls drive a SQL query, and its result is bound to a paged grid.
 * Page_Load calls Initia on first load, and btnSearch_Click runs filtrate, GetCmdText and
 * SearchList in turn. The result DataSet is cached under the session ID so paging can reuse it.
 * RowDataBound puts each row's key into a hidden field. The client MoveChecked script copies the
 * chosen row's key into Hidden2 and enables or disables the Process and Execute buttons. The
 * dialog scripts read Hidden2 back before opening a modal frame, and a postback follows only if
 * the dialog returns 1.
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
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.DAL.CustomerServiceCenter;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
public partial class CustomerServiceCenter_Process_WaitProcessList : PageBase
{
    /// <summary>
    /// Runs on every request, not only on the first load. Startup scripts are emitted only with the
    /// current response, so all three client script blocks are registered again on each postback.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        AuthorizationReview(Function.ServiceProcessManage);

        if (!IsPostBack)
        {
            this.Initia();            
        }
        // Refreshed on every request because MoveChecked compares it with the processor and
        // executor cells (12 and 13) of the selected row.
        hfEmpId.Value = this.UserInfo.EmployeeID;
        // A false return from the client getDate() cancels the search postback.
        btn_Search.Attributes.Add("onclick", "return getDate()");
        // Each block uses a distinct key ("common", "ServicesProcess", "ServicesExecute"), so all
        // three are written to the page rather than one replacing another.
        ClientScript.RegisterStartupScript(PageBase.CurrentPage.GetType(), "common", this.AddClientScript());
        ClientScript.RegisterStartupScript(PageBase.CurrentPage.GetType(), "ServicesProcess", this.AddClickOnProcess(btn_Process, "服务处理", "CustomerServiceCenter/Process/UIServicesProcess.aspx", 620, 630, true));
        ClientScript.RegisterStartupScript(PageBase.CurrentPage.GetType(), "ServicesExecute", this.AddClickOnExecute(btn_Execute, "服务执行", "CustomerServiceCenter/Process/UIServicesExecute.aspx", 620, 680, true));      
    }
    #region Button Events

    /// <summary>
    /// 初始化
    /// </summary>
    private void Initia()
    {
        // The button only toggles the moreCondition panel on the client and records the state in
        // hfMoreCondition. Setting returnValue to false and returning false stop the postback.
        // GetCmdText applies the extra filters only when that hidden field holds "1".
        this.btnMoreCondition.Attributes["onclick"] = string.Format("DisplayControl('moreCondition','{0}');event.returnValue = false;return false;", this.hfMoreCondition.ClientID);
        this.btn_Execute.Attributes["onclick"] = "return openModalDialog2();";
        this.btn_Process.Attributes.Add("onclick", "return openModalDialog();");
        // These permission-based states are set on first load only. The btnSearch_Click call at
        // the end of this method replaces them with states based on the row count.
        this.btn_Execute.Enabled = Authorization.Validate(this.User_ID, Function.ServiceProcessManage, Operate.Browse) ;
        this.btn_Process.Enabled = Authorization.Validate(this.User_ID, Function.ServiceProcessManage, Operate.Browse);
        this.txt_Commit_StartDT.Attributes["onclick"] = "calendar()";
        this.txt_Commit_EndDT.Attributes["onclick"] = "calendar()";
        this.txt_Commit_StartDT.Attributes["onclick"] = "calendar()";
        this.txt_Commit_EndDT.Attributes["onclick"] = "calendar()";
        this.txt_Exec_StartDT.Attributes["onclick"] = "calendar()";
        this.txt_Exec_EndDT.Attributes["onclick"] = "calendar()";
        this.txt_Process_StartDT.Attributes["onclick"] = "calendar()";
        this.txt_Process_EndDT.Attributes["onclick"] = "calendar()";
        
        UIHelper.BindCodesToDdl(drp_Urgency_Level, "CCN_EMER_CD", true);
        UIHelper.BindCodesToDdl(drp_ExecuteFG, "CCN_STATUS_CD", true);
        // Removes the status code "0", so the list offers only empty, "1", "2" and "3". Those are
        // the values that filtrate and GetCmdText branch on.
        if (drp_ExecuteFG.Items.FindByValue("0") != null)
        {
            drp_ExecuteFG.Items.Remove(drp_ExecuteFG.Items.FindByValue("0"));
        }

        // Runs an initial search so the grid is filled on first display. It uses the control
        // defaults and IsPostBack false, which GetCmdText checks in the complaint branch.
        this.btnSearch_Click(null, null);
    }

    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        DataSet ds = filtrate();
        // Cache is shared by the whole application, so the session ID prefix keeps each user's
        // result apart. Each search overwrites the entry, and pagerItem_PageChanged reads it
        // instead of querying again.
        Cache[Session.SessionID + "ServiceSearchResult"] = ds;
        grServicesProcessList.DataSource = ds;
        // Three key columns are kept per row. The same three names must appear in the SELECT that
        // GetCmdText builds, or binding fails.
        grServicesProcessList.DataKeyNames = new string[] { "CDS_KEY", "CDS_EXECUTE_FG", "CDS_OBJECT_NO" };
        //绑定查询结果数据库            
        grServicesProcessList.DataBind();
        // Only the first table is used. The count sets the pager's total and decides whether the
        // action buttons are usable.
        int RecordCount = ds.Tables[0].Rows.Count;
        pagerItem.RecordCount = RecordCount;
        //获取结果条数，分页控件显示到相应的行号
        if (RecordCount > 0)
        {
            this.btn_Process.Enabled = true;
            this.btn_Execute.Enabled = true;
        }
        else
        {
            this.btn_Process.Enabled = false;
            this.btn_Execute.Enabled = false;
        }
        // Record count and page count are passed as the two format arguments of the localized
        // paging text.
        pagerItem.CustomInfoText = pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerItem.RecordCount, pagerItem.PageCount);
        // Clears the stored selection because the new rows may not contain the previously chosen
        // row. With Hidden2 empty, both dialog scripts alert and return false instead of opening.
        this.Hidden2.Value = "";        
    }
    #endregion

    #region 数据库操作
    /// <summary>
    /// Builds the user restriction, runs the query, then prepares the print button and the filter
    /// captions of a Service object from the current control values. The query is run before the
    /// captions are set, so the captions have no effect on the returned DataSet.
    /// </summary>
    private DataSet filtrate()
    {
        string sql1 = string.Empty;
        string sql2 = string.Empty;
        // Users without ServiceViewAll are limited to rows where they are the processor or the
        // executor. For status "2", the assignment below replaces the processor condition set for
        // "1"/"2", leaving only the executor condition. For "1" only the processor condition
        // applies; for empty or "3", either one.
        if (Authorization.Validate(this.User_ID, Function.ServiceViewAll, Operate.Browse) == false)
        {
            if (this.drp_ExecuteFG.SelectedValue == string.Empty)
            {
                sql2 = @" (s.CDS_DEAL_EMP_NO ='" + this.UserInfo.EmployeeID + "' or " + @" s.CDS_EXECUTE_EMP_NO = '" + this.UserInfo.EmployeeID + "')";
            }
            if (this.drp_ExecuteFG.SelectedValue == "1" || this.drp_ExecuteFG.SelectedValue == "2")
            {
                sql2 = " s.CDS_DEAL_EMP_NO ='" + this.UserInfo.EmployeeID + "'";
            }
            if (this.drp_ExecuteFG.SelectedValue == "2")
            {
                sql2 = " s.CDS_EXECUTE_EMP_NO ='" + this.UserInfo.EmployeeID + "'";
            }
            if (this.drp_ExecuteFG.SelectedValue == "3")
            {
                sql2 = @" (s.CDS_DEAL_EMP_NO ='" + this.UserInfo.EmployeeID + "' or " + @" s.CDS_EXECUTE_EMP_NO = '" + this.UserInfo.EmployeeID + "')";
            }
            sql1 = "";
            // GetCmdText inserts sql2 right after WHERE and before the type condition, so the
            // trailing " and " joins the two. When the user may view all rows, sql2 stays empty
            // and WHERE is followed directly by the type condition.
            sql2 = sql2 + " and ";
        }

        DataSet ds = SearchList(GetCmdText(sql1, sql2));
        // Formats the function enum as its number ("D"), so the print page gets a numeric
        // reportID.
        ShowModalDialog2(btnPrint, "打印", "Print.aspx?reportID=" + Function.ServiceProcessManage.ToString("D"), 800, 500, true);
        string strhead = "";
        Service oSrv = new Service(this.User_ID, Function.ServiceProcessManage);
        // The header string is built from the grid columns, a CDS_TITLE column captioned 主题 is
        // added, and the result is stored back on the Service object.
        strhead = oSrv.BuildGridviewHead(this.grServicesProcessList, 1);
        strhead = oSrv.SetGridviewTemplateField("主题,CDS_TITLE", 1, strhead);
        oSrv.SetGridviewHead(strhead);
        // Each filter caption is then given the matching control value. The dropdown lines read
        // SelectedItem.Text, so each of those dropdowns must have a selected item.
        oSrv.ClearFilter();
        oSrv.SetFilter("主题", txt_Topic.Text);
        oSrv.SetFilter("提交开始时间", txt_Commit_StartDT.Text);
        oSrv.SetFilter("提交结束时间", txt_Commit_EndDT.Text);
        oSrv.SetFilter("客户名称", txt_Customer.Text);
        oSrv.SetFilter("提交人", txt_Commit_Emp.Text);
        oSrv.SetFilter("服务类型", drp_ServiceClass.SelectedItem.Text);
        oSrv.SetFilter("处理状态", drp_ExecuteFG.SelectedItem.Text);
        oSrv.SetFilter("执行人", txt_Execute_Emp.Text);
        oSrv.SetFilter("处理人", txt_Process_Emp.Text);
        oSrv.SetFilter("紧急程度", drp_Urgency_Level.SelectedItem.Text);
        oSrv.SetFilter("执行开始时间", txt_Exec_StartDT.Text);
        oSrv.SetFilter("执行结束时间", txt_Exec_EndDT.Text);
        oSrv.SetFilter("处理开始时间", txt_Process_StartDT.Text);
        oSrv.SetFilter("处理结束时间", txt_Process_EndDT.Text);
        oSrv.SetFilter("内容", txt_Content.Text);
        // Stays empty when neither radio button is checked, so the 是否执行 caption gets an empty
        // value.
        string Execfg = string.Empty;
        if (rbt_Exec_False.Checked)
            Execfg = "否";
        if (rbt_Exec_True.Checked)
            Execfg = "是";
        oSrv.SetFilter("是否执行", Execfg);

        return ds;
    }

    /// <summary>
    /// 返回搜索语句
    /// </summary>
    /// <returns></returns>
    private string GetCmdText(string sql1, string sql2)
    {
        #region sql
        // Builds the query in two builders. sb holds SELECT, FROM and every JOIN, and sbU holds
        // sql1, the Employee join and the WHERE clause. Joins added to sb later still land before
        // WHERE because sb is placed first at the end. Deal_Status yields 未处理 when CDS_DEAL_FG is
        // 0. When it is 1, the status is 完毕 if CDS_EXECUTE_FG is 0, and otherwise depends on
        // CDE_EXEC_STAT_FG: 1 gives 完毕 and 0 gives 已处理未执行.
        StringBuilder sb = new StringBuilder(@"SELECT  CDS_DEAL_EMP_NO, isnull(CDS_EXECUTE_EMP_NO,'') as CDS_EXECUTE_EMP_NO, 'Deal_Status'= CASE CDS_DEAL_FG WHEN 1 THEN 
                                                case CDS_EXECUTE_FG when 0 then '完毕' when 1 then case CDE_EXEC_STAT_FG 
	                                                when 1 then '完毕' when 0 then '已处理未执行'  end end 
                                                WHEN 0 THEN '未处理' END
                                                ,s.CDS_DEAL_FG
                                                ,s.CDS_KEY
                                                ,s.CDE_EXEC_STAT_FG 
                                                ,s.CDS_EXECUTE_FG
                                                ,s.CDS_OBJECT_TYPE_CD AS 'CDS_OBJECT_TYPE_CD1'
                                                ,S.CDS_TITLE AS 'CDS_TITLE'
	                                                ,c.CUS_NM_LINE AS 'CUS_NM_LINE'
	                                                ,'CDS_OBJECT_TYPE_CD' = CASE CDS_OBJECT_TYPE_CD WHEN 1 THEN '咨询' WHEN 2 THEN '投诉' END 
	                                                ,s.CDS_OBJECT_NO AS 'CDS_OBJECT_NO'
	                                                ,d.CDE_CODE_DESCR AS 'CDE_CODE_DESCR1'
	                                                ,e.CDE_CODE_DESCR AS 'CDE_CODE_DESCR2'
	                                                ,");

        // The last maintainer's name and date are shown only for processed rows. Emps is joined in
        // sbU, so both branches below must add that join.
        sb.Append(" 'CDS_LST_MAINT_BY'= case s.CDS_DEAL_FG when 1 then Emps.emp_name when 0 then '' end , 'CDS_LST_MAINT_DT' = case s.CDS_DEAL_FG when 1 then s.CDS_LST_MAINT_DT  when 0 then null end ");
        // Exe is 1 when the same record is processed, marked for execution and not yet executed.
        // The subquery returns no row otherwise, and isnull turns that into 0.
        sb.Append(" ,isnull((select 1 from  CUST_DEAL_SERVICE t where t.CDS_KEY = s.CDS_KEY and t.CDS_EXECUTE_FG = 1 and t.CDS_DEAL_FG = 1 and t.CDE_EXEC_STAT_FG = 0),0) Exe FROM CUST_DEAL_SERVICE s ");
        sb.Append(" LEFT JOIN CUST c ON c.CUST_KEY = s.CDS_CUST_KEY ");
        StringBuilder sbU = new StringBuilder();
        // Type "1" matches the CASE above, where object type 1 is shown as 咨询 and 2 as 投诉. Each
        // branch joins its own detail table as t, and all later t conditions depend on that alias.
        if (this.drp_ServiceClass.SelectedValue.Trim().Equals("1"))
        {
            // d and e translate the request's urgency and status codes through CODE_DESCR, using
            // the code type names for consultations.
            sb.Append(" LEFT JOIN CUST_CONSULTATION t ON t.CCN_CONS_NO = s.CDS_OBJECT_NO LEFT JOIN CODE_DESCR d ON d.CDE_INT_TYP_CD = 'CCN_EMER_CD' AND d.CDE_Code = t.CCN_EMER_CD ");
            sb.Append(" LEFT JOIN CODE_DESCR e ON e.CDE_INT_TYP_CD = 'CCN_STATUS_CD' AND e.CDE_Code = t.CCN_STATUS_CD ");
            sbU.Append(sql1);
            sbU.Append(" left join Employee Emps ");
            sbU.Append(" on s.CDS_LST_MAINT_BY =Emps.emp_emp_No ");
            sbU.Append("  WHERE ");
            sbU.Append(sql2);
            // Consultations are included only when CCN_ANSWER_FG is 1. The service type value from
            // the dropdown is appended unquoted as a number.
            sbU.Append(" t.CCN_ANSWER_FG =1 and s.CDS_OBJECT_TYPE_CD = ");
            sbU.Append(this.drp_ServiceClass.SelectedValue);
            // Status "1" keeps unprocessed rows and "2" keeps processed rows that wait for
            // execution. Status "3" keeps finished rows, meaning executed ones or processed ones
            // needing no execution. Without ServiceViewAll, executed rows also need the current
            // user as executor.
            if (this.drp_ExecuteFG.SelectedValue.Trim().Length > 0)
            {
                string value = this.drp_ExecuteFG.SelectedValue;
                if (value == "1")
                {
                    sbU.Append(" And CDS_DEAL_FG = 0 ");
                }
                if (value == "2")
                {
                    sbU.Append(" And CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG =0 and CDS_EXECUTE_FG = 1 ");
                }
                if (value == "3")
                {
                    if (Authorization.Validate(this.User_ID, Function.ServiceViewAll, Operate.Browse))
                    {
                        sbU.Append(" And ((CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG = 1 and CDS_EXECUTE_FG =1) or (CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG =0 and CDS_EXECUTE_FG =0) ) ");
                    }
                    else
                    {
                        sbU.Append(" And ((CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG = 1 and CDS_EXECUTE_FG =1 and CDS_EXECUTE_EMP_NO ='" + this.UserInfo.EmployeeID + "') or (CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG =0 and CDS_EXECUTE_FG =0) ) ");
                    }
                }
            }
            else
            {
                // With no status chosen, the list shows the user's own unprocessed rows, rows
                // awaiting execution and finished rows, limited as for status "3". The "((" opened
                // here is closed by the final string of whichever branch follows.
                sbU.Append(" and ((CDS_DEAL_FG = 0 and CDS_DEAL_EMP_NO ='").Append(this.UserInfo.EmployeeID).Append("')");
                sbU.Append(" or ( CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG =0 and CDS_EXECUTE_FG = 1) ");
                if (Authorization.Validate(this.User_ID, Function.ServiceViewAll, Operate.Browse))
                {
                    sbU.Append(" or  (CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG = 1 and CDS_EXECUTE_FG =1) " +
                        "or (CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG =0 and CDS_EXECUTE_FG =0) ) ");
                }
                else
                {
                    sbU.Append(" or (CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG = 1 and CDS_EXECUTE_FG =1 and CDS_EXECUTE_EMP_NO ='" + this.UserInfo.EmployeeID + "') " +
                        "or (CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG =0 and CDS_EXECUTE_FG =0)) ");
                }
            }
            // The commit date must parse as a DateTime, or the catch drops the filter silently.
            // The entered text itself, after CorrectText, is what goes into the SQL, not the
            // parsed value.
            if (this.txt_Commit_StartDT.Text.Trim().Length > 0)
            {
                string strCommitStartDT = UIHelper.CorrectText(this.txt_Commit_StartDT.Text.Trim());
                try { DateTime dt = DateTime.Parse(strCommitStartDT); sbU.Append(" AND t.CCN_CREATE_DT >= '"); sbU.Append(strCommitStartDT); sbU.Append("' "); }
                catch { }
            }
            if (this.txt_Commit_EndDT.Text.Trim().Length > 0)
            {
                string strCommitEndDT = UIHelper.CorrectText(this.txt_Commit_EndDT.Text.Trim());
                // Appending 23:59:59 makes the end day inclusive. A plain day entered as the end
                // date covers rows created until the last second of that day.
                try { DateTime dt = DateTime.Parse(strCommitEndDT); sbU.Append(" AND t.CCN_CREATE_DT <= '"); sbU.Append(strCommitEndDT + " 23:59:59"); sbU.Append("' "); }
                catch { }
            }
            if (this.drp_Urgency_Level.SelectedValue.Trim().Length > 0 && this.drp_ServiceClass.SelectedValue == "1")
            {
                // The urgency code is appended unquoted, as a numeric comparison.
                string txtUrgencyLevel = UIHelper.CorrectText(this.drp_Urgency_Level.SelectedValue);
                sbU.Append(" AND t.CCN_EMER_CD = ");
                sbU.Append(txtUrgencyLevel);
            }
            //内容查询条件
            if (!(this.txt_Content.Text.Equals("")))
            {
                // Content search joins CUST_CONSULTATION a second time as cu. The join is added to
                // sb so that it falls in the FROM part, before WHERE.
                sb.Append(" left JOIN CUST_CONSULTATION cu ON cu.CCN_CONS_NO = s.CDS_OBJECT_NO ");
                sbU.Append(" and cu.CCN_CONS_CONTENT like ");
                sbU.Append("'%" + UIHelper.CorrectText(this.txt_Content.Text) + "%'");
            }
        }
        else if (this.drp_ServiceClass.SelectedValue.Trim().Equals("2"))
        {
            // The complaint branch joins CUST_COMPLAINTS as t and resolves its urgency and status
            // through the CCMP code types.
            sb.Append(" LEFT JOIN CUST_COMPLAINTS t  ON s.CDS_OBJECT_NO=t.CCMP_CCMP_NO  LEFT JOIN CODE_DESCR d ON d.CDE_INT_TYP_CD = 'CCMP_EMER_CD' AND d.CDE_Code = t.CCMP_EMER_CD ");
            sb.Append(" LEFT JOIN CODE_DESCR e ON e.CDE_INT_TYP_CD = 'CCMP_STATUS_CD' AND e.CDE_Code = t.CCMP_STATUS_CD");
            sbU.Append(sql1);
            sbU.Append("  left join Employee Emps ");
            sbU.Append(" on s.CDS_LST_MAINT_BY =Emps.emp_emp_No ");
            sbU.Append("   ");
            sbU.Append("  WHERE ");
            sbU.Append(sql2);
            // Only complaints with CCMP_EXECUTE_FG equal to 1 are listed.
            sbU.Append(" t.CCMP_EXECUTE_FG =1 and s.CDS_OBJECT_TYPE_CD = ");
            sbU.Append(this.drp_ServiceClass.SelectedValue);
            // Only on the first page load, complaints are further limited to unprocessed rows or
            // processed rows still waiting for execution. Searches made on later postbacks do not
            // add this condition.
            if (!this.Page.IsPostBack)
            {
                sbU.Append(" and ((s.CDS_EXECUTE_FG =1 and s.CDS_DEAL_FG = 1 and s.cde_exec_stat_fg=0) or (CDS_DEAL_FG = 0) ) ");
            }
            // Uses the same status rules as the consultation branch, including the executor
            // restriction for users without ServiceViewAll.
            if (this.drp_ExecuteFG.SelectedValue.Trim().Length > 0)
            {
                string value = this.drp_ExecuteFG.SelectedValue;
                if (value == "1")
                {
                    sbU.Append(" And CDS_DEAL_FG = 0 ");
                }
                if (value == "2")
                {
                    sbU.Append(" And CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG =0 and CDS_EXECUTE_FG = 1 ");
                }
                if (value == "3")
                {
                    if (Authorization.Validate(this.User_ID, Function.ServiceViewAll, Operate.Browse))
                    {
                        sbU.Append(" And ((CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG = 1 and CDS_EXECUTE_FG =1) or (CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG =0 and CDS_EXECUTE_FG =0) ) ");
                    }
                    else
                    {
                        sbU.Append(" And ((CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG = 1 and CDS_EXECUTE_FG =1 and CDS_EXECUTE_EMP_NO ='" + this.UserInfo.EmployeeID + "') or (CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG =0 and CDS_EXECUTE_FG =0) ) ");
                    }
                }
            }
            else
            {
                sbU.Append(" and ((CDS_DEAL_FG = 0 and CDS_DEAL_EMP_NO ='").Append(this.UserInfo.EmployeeID).Append("')");
                sbU.Append(" or ( CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG =0 and CDS_EXECUTE_FG = 1) ");
                if (Authorization.Validate(this.User_ID, Function.ServiceViewAll, Operate.Browse))
                {
                    sbU.Append(" or  (CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG = 1 and CDS_EXECUTE_FG =1) " +
                        "or (CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG =0 and CDS_EXECUTE_FG =0) ) ");
                }
                else
                {
                    sbU.Append(" or (CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG = 1 and CDS_EXECUTE_FG =1 and CDS_EXECUTE_EMP_NO ='" + this.UserInfo.EmployeeID + "') " +
                       "or (CDS_DEAL_FG =1 and CDE_EXEC_STAT_FG =0 and CDS_EXECUTE_FG =0)) ");
                }
            }
            if (this.txt_Commit_StartDT.Text.Trim().Length > 0)
            {
                string strCommitStartDT = UIHelper.CorrectText(this.txt_Commit_StartDT.Text.Trim());
                try { DateTime dt = DateTime.Parse(strCommitStartDT); sbU.Append(" AND t.CCMP_CREATE_DT >= '"); sbU.Append(strCommitStartDT); sbU.Append("' "); }
                catch { }
            }
            if (this.txt_Commit_EndDT.Text.Trim().Length > 0)
            {
                string strCommitEndDT = UIHelper.CorrectText(this.txt_Commit_EndDT.Text.Trim());
                try { DateTime dt = DateTime.Parse(strCommitEndDT); sbU.Append(" AND t.CCMP_CREATE_DT <= '"); sbU.Append(strCommitEndDT + " 23:59:59"); sbU.Append("' "); }
                catch { }
            }
            if (this.drp_Urgency_Level.SelectedValue.Trim().Length > 0)
            {
                string txtUrgencyLevel = UIHelper.CorrectText(this.drp_Urgency_Level.SelectedValue);
                sbU.Append(" AND t.CCMP_EMER_CD = ");
                sbU.Append(txtUrgencyLevel);
            }
            //内容查询条件
            if (!(this.txt_Content.Text.Equals("")))
            {
                // Complaint content is searched on the already joined t table, so no extra join is
                // needed here.
                sbU.Append(" and t.CCMP_CONTENT like ");
                sbU.Append("'%" + UIHelper.CorrectText(this.txt_Content.Text) + "%'");
            }
        }
        // Topic and customer filters apply to both service types and are added after the
        // type-specific conditions.
        if (this.txt_Topic.Text.Trim().Length > 0)
        {
            string txtTopic = UIHelper.CorrectText(this.txt_Topic.Text);
            sbU.Append(" AND CDS_TITLE LIKE '%");
            sbU.Append(txtTopic);
            sbU.Append("%'  ");
        }
        if (this.txt_Customer.Text.Trim().Length > 0)
        {
            string txtCustomer = UIHelper.CorrectText(this.txt_Customer.Text);
            sbU.Append(" AND  c.CUS_NM_LINE LIKE '%");
            sbU.Append(txtCustomer);
            sbU.Append("%'  ");
        }
        // The extended filters apply only while the extra panel is marked open. Values left in the
        // hidden panel's fields are otherwise ignored.
        if (this.hfMoreCondition.Value.Equals("1"))
        {
            if (this.txt_Execute_Emp.Text.Trim().Length > 0)
            {
                // Each employee-name filter adds its own EMPLOYEE alias (l, x, y) to sb, so
                // several can be combined without alias clashes.
                sb.Append(" LEFT JOIN EMPLOYEE l ON l.EMP_EMP_NO = s.CDS_EXECUTE_EMP_NO ");
                string txtExecuteEmp = UIHelper.CorrectText(this.txt_Execute_Emp.Text);
                sbU.Append(" AND l.EMP_NAME LIKE '%");
                sbU.Append(txtExecuteEmp);
                sbU.Append("%'  ");
            }
            if (this.txt_Commit_Emp.Text.Trim().Length > 0)
            {
                sb.Append(" LEFT JOIN EMPLOYEE x ON x.EMP_EMP_NO = s.CDS_CREATE_BY ");
                string txtCommitEmp = UIHelper.CorrectText(this.txt_Commit_Emp.Text);
                sbU.Append(" AND x.EMP_NAME LIKE '%");
                sbU.Append(txtCommitEmp);
                sbU.Append("%'  ");
            }
            if (this.txt_Process_Emp.Text.Trim().Length > 0)
            {
                sb.Append(" LEFT JOIN EMPLOYEE y ON y.EMP_EMP_NO = s.CDS_DEAL_EMP_NO ");
                string txtProcessEmp = UIHelper.CorrectText(this.txt_Process_Emp.Text);
                sbU.Append(" AND y.EMP_NAME LIKE '%");
                sbU.Append(txtProcessEmp);
                sbU.Append("%'  ");
            }
            if (this.txt_Process_StartDT.Text.Trim().Length > 0)
            {
                DateTime dt;
                try
                {
                    // Unlike the commit dates, processing dates are parsed and written back with
                    // ToShortDateString. The SQL text therefore follows the server culture's short
                    // date format, and input that fails to parse drops the filter.
                    dt = Convert.ToDateTime(this.txt_Process_StartDT.Text.Trim());
                    sbU.Append(" AND s.CDS_DEAL_DT >='");
                    sbU.Append(dt.ToShortDateString());
                    sbU.Append("'");
                }
                catch { }
            }
            if (this.txt_Process_EndDT.Text.Trim().Length > 0)
            {

                DateTime dt;
                try
                {
                    dt = Convert.ToDateTime(this.txt_Process_EndDT.Text.Trim());
                    sbU.Append(" AND s.CDS_DEAL_DT <='");
                    sbU.Append(dt.ToShortDateString() + " 23:59:59");
                    sbU.Append("'");
                }
                catch { }
            }
            string DealFG = string.Empty;
            string ExecuteFG = string.Empty;
            // If neither radio button is checked, DealFG stays empty. Appending it below then adds
            // nothing, so no processing-flag condition is applied.
            if (this.rbt_Process_True.Checked)
                DealFG = "1";
            else if (this.rbt_Process_False.Checked)
                DealFG = "0";
            if (DealFG != string.Empty)
            {
                sbU.Append(" AND s.CDS_DEAL_FG =");
            }
            sbU.Append(DealFG);

            if (this.rbt_Exec_True.Checked)
                ExecuteFG = "1";
            else if (rbt_Exec_False.Checked)
                ExecuteFG = "0";
            if (this.txt_Exec_StartDT.Text.Trim().Length > 0)
            {

                DateTime dt;
                try
                {
                    dt = DateTime.Parse(this.txt_Exec_StartDT.Text.Trim());
                    sbU.Append(" AND s.CDE_EXEC_DT >='");
                    sbU.Append(dt.ToShortDateString());
                    sbU.Append("'");
                }
                catch { }
            }
            if (this.txt_Exec_EndDT.Text.Trim().Length > 0)
            {
                DateTime dt;
                try
                {
                    dt = System.DateTime.Parse(this.txt_Exec_EndDT.Text.Trim());
                    sbU.Append(" AND s.CDE_EXEC_DT <='");
                    sbU.Append(dt.ToShortDateString() + " 23:59:59");
                    sbU.Append("'");
                }
                catch { }
            }
            // Execution flag "1" adds the flag condition together with the execution date bounds;
            // "0" adds only the flag condition; an empty value adds no flag condition.
            if (ExecuteFG.Equals("1"))
            {
                sbU.Append(" AND s.CDS_EXECUTE_FG=" + ExecuteFG);
                if (this.txt_Exec_StartDT.Text.Trim().Length > 0)
                {
                    DateTime dt;
                    try
                    {
                        dt = DateTime.Parse(this.txt_Exec_StartDT.Text.Trim());
                        sbU.Append(" AND s.CDE_EXEC_DT >='");
                        sbU.Append(dt.ToShortDateString());
                        sbU.Append("'");
                    }
                    catch { }
                }
                if (this.txt_Exec_EndDT.Text.Trim().Length > 0)
                {
                    DateTime dt;
                    try
                    {
                        dt = System.DateTime.Parse(this.txt_Exec_EndDT.Text.Trim());
                        sbU.Append(" AND s.CDE_EXEC_DT <='");
                        sbU.Append(dt.ToShortDateString() + " 23:59:59");
                        sbU.Append("'");
                    }
                    catch { }
                }
            }
            else if (ExecuteFG.Equals("0"))
            {
                sbU.Append(" AND s.CDS_EXECUTE_FG=" + ExecuteFG);
            }
        }
        // sb comes first so that every JOIN precedes the sql1, Employee join and WHERE text
        // collected in sbU.
        return sb.ToString() + sbU.ToString();
        #endregion
    }

    private void Search(string sql1, string sql2)
    {
    }

    /// <summary>
    /// Passes the finished SQL text to CustDealServiceDA.GetServices and returns its DataSet.
    /// Callers read only its first table.
    /// </summary>
    private DataSet SearchList(string sqlText)
    {
        CustDealServiceDA CustDealServiceDA = new CustDealServiceDA();
        return CustDealServiceDA.GetServices(sqlText);
    }

    #endregion

    #region 事件
    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pagerItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        DataSet ds = null;
        // Uses the cached result from the last search when it is present. Otherwise the query is
        // built again from the current control values.
        if (Cache[Session.SessionID + "ServiceSearchResult"] != null)
        {
            ds = Cache[Session.SessionID + "ServiceSearchResult"] as DataSet;
        }
        else
        {
            ds = filtrate();
        }
        // The pager counts pages from 1 and GridView counts from 0, so a NewPageIndex of 3 becomes
        // PageIndex 2.
        pagerItem.CurrentPageIndex = e.NewPageIndex;
        this.grServicesProcessList.PageIndex = e.NewPageIndex - 1;
        grServicesProcessList.DataSource = ds.Tables[0].DefaultView;
        grServicesProcessList.DataBind();
        // Keeps the current pager page in a hidden field for the client.
        this.hidFieldPageIndex.Value = e.NewPageIndex.ToString();
        if (ds.Tables[0].Rows.Count > 0)
        {
            this.btn_Process.Enabled = true;
            this.btn_Execute.Enabled = true;
        }
        else
        {
            this.btn_Process.Enabled = false;
            this.btn_Execute.Enabled = false;
        }
        // The rows on the new page differ, so the previous selection is cleared as it is after a
        // search.
        this.Hidden2.Value = "";
    }

    /// <summary>
    /// A change of service type empties the grid and pager instead of searching. The client Clear()
    /// runs, and the user must search again to see rows of the new type.
    /// </summary>
    protected void drp_ServiceClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.grServicesProcessList.DataSource = null;
        this.grServicesProcessList.DataBind();
        pagerItem.RecordCount = 0;
        pagerItem.CustomInfoText = "";
        ExecuteClientFunction("Clear();");
    }
    protected void grServicesProcessList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            HtmlInputHidden obj = e.Row.FindControl("Hidden1") as HtmlInputHidden;
           


            HtmlInputHidden i = obj;
            // Stores the row key as execute flag, object number, type code and processing flag,
            // joined by "|". For example, "True|123|1|False". The bit columns appear as True/False
            // text, which is what the client scripts and the "True" check below compare against.
            i.Value = DataBinder.Eval(e.Row.DataItem, "CDS_EXECUTE_FG") + "|" + DataBinder.Eval(e.Row.DataItem, "CDS_OBJECT_NO") + "|" + DataBinder.Eval(e.Row.DataItem, "CDS_OBJECT_TYPE_CD1") + "|" + DataBinder.Eval(e.Row.DataItem, "CDS_DEAL_FG");
            RadioButton rb = e.Row.FindControl("RadioButton1") as RadioButton;
            // Clicking a row's radio button runs MoveChecked, which makes it the only selection
            // and copies this row's Hidden1 value into Hidden2.
            rb.Attributes.Add("onclick", "MoveChecked('" + grServicesProcessList.ClientID + "','" + this.Hidden2.ClientID + "');");
            DataRowView drv = e.Row.DataItem as DataRowView;
            string status = drv["CDS_DEAL_FG"].ToString();
            string cde_exec_fg = drv["CDS_EXECUTE_FG"].ToString();
            string cde_stata_fg = drv["CDE_EXEC_STAT_FG"].ToString();
            HyperLink hlink = e.Row.FindControl("HyperLink1") as HyperLink;
            if (hlink != null)
            {
                // Rows marked for execution open the review dialog taller (680 instead of 400),
                // and the same row key is passed as TypeID.
                if (cde_exec_fg == "True")
                {
                    ShowModalDialog(hlink, "查看处理和执行信息", "CustomerServiceCenter/Process/UIServicesExecute.aspx?View=Review&TypeID=" + obj.Value, 620, 680, true);

                }
                else
                {
                    ShowModalDialog(hlink, "查看处理和执行信息", "CustomerServiceCenter/Process/UIServicesExecute.aspx?View=Review&TypeID=" + obj.Value, 620, 400, true);
                }

            }
        }
    }


    /// <summary>
    /// MoveChecked starts at row 1 to skip the header. It unchecks the first INPUT in cell 0 of
    /// every row, checks the clicked one, and stores '&amp;TypeId=' plus the second INPUT's value
    /// in Hidden2. The button rules read cells 8 to 13 by position, so reordering the grid's
    /// columns changes which values they test.
    /// </summary>
    private string AddClientScript()
    {
        StringBuilder sb = new StringBuilder("<script language=javascript>");
        sb.Append("function MoveChecked(gridviewId,hiddenId)");
        sb.Append("{");
        sb.Append("var gvServices=document.getElementById(gridviewId);");
        sb.Append("for(i=1;i<gvServices.rows.length;i++)");
        sb.Append("{");
        sb.Append("var obj=gvServices.rows[i].cells[0].getElementsByTagName('INPUT')[0];");
        sb.Append("obj.checked=false;");
        sb.Append("}");
        sb.Append("event.srcElement.checked=true;");
        sb.Append("for(i=1;i<gvServices.rows.length;i++)");
        sb.Append("{");
        sb.Append("var obj=gvServices.rows[i].cells[0].getElementsByTagName('INPUT')[0];");
        sb.Append("var hidden2=gvServices.rows[i].cells[0].getElementsByTagName('INPUT')[1];");
        sb.Append("if(obj.checked==true)");
        sb.Append("{document.getElementById(hiddenId).value='&TypeId='+hidden2.value; ");
        sb.Append(" if (gvServices.rows[i].cells[9].innerText == 'True')");
        //如果已执行，则不能处理
        sb.Append("{ document.getElementById('btn_Process').disabled = true;}");
        sb.Append(" else  {document.getElementById('btn_Process').disabled =false;}");
        sb.Append(" if (gvServices.rows[i].cells[10].innerText == 'True' ){");
        //如果标记要执行
        sb.Append(" if (gvServices.rows[i].cells[11].innerText == 'True' && gvServices.rows[i].cells[9].innerText == 'False' && document.getElementById('hfEmpId').value == gvServices.rows[i].cells[12].innerText)  ");
        //服务是否执行 = false ，服务处理是否 = true ，登陆人 = 处理人 
        sb.Append(" document.getElementById('btn_Process').disabled = false;");
        sb.Append(" else document.getElementById('btn_Process').disabled = true;}");
        //如果不标记要执行，但是登陆人 = 处理人 ，能执行处理
        sb.Append(" else { if (document.getElementById('hfEmpId').value == gvServices.rows[i].cells[12].innerText){");
        sb.Append(" document.getElementById('btn_Process').disabled = false;}else{ document.getElementById('btn_Process').disabled = true;} }");
        //执行按钮  //服务处理结果 = 处理完毕 并且 服务处理标记 = True 、登陆员 = 执行人
        sb.Append("if(gvServices.rows[i].cells[8].innerText == '1' && document.getElementById('hfEmpId').value == gvServices.rows[i].cells[13].innerText )");
        sb.Append("{ document.getElementById('btn_Execute').disabled=false;} ");
        sb.Append("else{document.getElementById('btn_Execute').disabled=true;} ");
        sb.Append("}");
        sb.Append("}");        
        sb.Append("}");
        sb.Append("</script>");
        return sb.ToString();
    }

    /// <summary>
    /// openModalDialog2 alerts and returns false when nothing is selected, when the service needs
    /// no execution, or when it has not been processed. Otherwise it opens ModalDialogFrame with
    /// the title, the link path and the selection appended. The postback to btn_Execute_Click
    /// proceeds only when the dialog returns 1.
    /// </summary>
    private string AddClickOnExecute(WebControl col, string title, string linkPath, int width, int height, bool beforePostback)
    {
        StringBuilder sb = new StringBuilder("<script language=javascript>");
        sb.Append("function openModalDialog2()");
        sb.Append("{");
        sb.Append("var txt = document.getElementById('" + Hidden2.ClientID + "').value;");
        sb.Append("if(txt.length==0)");
        sb.Append("{alert('请选择一个服务..');return false;");
        sb.Append("}");
        // Hidden2 begins with '&TypeId=', so the first segment needs a split on '='. For example,
        // "&TypeId=True|123|1|False" gives "True" for exec and "False" for proc.
        sb.Append("else { var exec=(txt.split('|')[0]).split('=')[1];");
        sb.Append("var objId=txt.split('|')[1];");
        sb.Append("var objType=txt.split('|')[2];");
        sb.Append("var proc=(txt.split('|')[3]);");
        sb.Append("if(exec=='False')");
        sb.Append("{alert('此服务不需执行....');return false;");
        sb.Append("}");
        sb.Append("else if(exec=='True'){ ");
        sb.Append("if(proc=='False'){ alert('此服务未被处理.不能执行...');return false;} ");
        // The selection already starts with '&TypeId=', so appending it adds TypeId as another
        // query parameter after linkPath.
        sb.Append(" var url='?title=" + title + "&linkPath=" + linkPath + "'+document.getElementById('" + Hidden2.ClientID + "').value;");
        string rpath = GetHttpHostPath("/ModalDialogFrame.aspx");
        sb.Append("var local='" + rpath + "'+url;");
        sb.Append("return window.showModalDialog(local,window,'dialogWidth:" + width + "px;dialogHeight:" + height + "px;') == 1 ? true : false");
        sb.Append("}");
        sb.Append("}");
        sb.Append("}");
        sb.Append("</script>");
        return sb.ToString();
    }

    /// <summary>
    /// openModalDialog checks only that a row is selected and then opens the processing page in the
    /// same frame. Its return value, true only when the dialog returns 1, decides whether
    /// btn_Process_Click posts back.
    /// </summary>
    private string AddClickOnProcess(WebControl col, string title, string linkPath, int width, int height, bool beforePostback)
    {
        StringBuilder sb = new StringBuilder("<script language=javascript>");
        sb.Append("function openModalDialog()");
        sb.Append("{");
        sb.Append("var txt = document.getElementById('" + Hidden2.ClientID + "').value;");
        sb.Append("if(txt.length==0)");
        sb.Append("{alert('请选择一个服务..');return false;");
        sb.Append("}");
        sb.Append("else { var exec=(txt.split('|')[0]);");
        sb.Append("var objId=txt.split('|')[1];");
        sb.Append("var objType=txt.split('|')[2];");
        sb.Append("var proc=(txt.split('|')[3]);");
        sb.Append("var url='?title=" + title + "&linkPath=" + linkPath + "'+document.getElementById('" + Hidden2.ClientID + "').value;");
        string rpath = GetHttpHostPath("/ModalDialogFrame.aspx");
        sb.Append("var local='" + rpath + "'+url;");
        sb.Append("return window.showModalDialog(local,window,'dialogWidth:" + width + "px;dialogHeight:" + height + "px;') == 1 ? true : false");
        sb.Append("}");
        sb.Append("}");
        sb.Append("</script>");
        return sb.ToString();
    }

    /// <summary>
    /// Runs the search again after a confirmed dialog so the grid and cache reflect the processed
    /// service.
    /// </summary>
    protected void btn_Process_Click(object sender, EventArgs e)
    {
        this.btnSearch_Click(null, null);
    }
    /// <summary>
    /// Every "?" in linkPath becomes "&amp;", so the target page's own parameters become extra
    /// parameters of the frame URL. For example, "A.aspx?x=1" becomes "A.aspx&amp;x=1". The
    /// template closes the URL literal itself and carries the window and size arguments, so
    /// string.Format fills placeholders {0} to {3} inside one showModalDialog call.
    /// </summary>
    private void ShowModalDialog3(WebControl col, string title, string linkPath, int width, int height, bool beforePostback)
    {
        if (linkPath.Contains("?"))
        {
            linkPath = linkPath.Replace("?", "&");
        }
        string urlTemplate = GetHttpHostPath("/ModalDialogFrame.aspx?title={0}&linkPath={1}',window,'dialogWidth:{2}px;dialogHeight:{3}px;");
        string func = "return window.showModalDialog('" + urlTemplate + "') == 1 ? true : false";
        func = string.Format(func, title, linkPath, width.ToString(), height.ToString());
        // When true, the dialog is tied to the control's click. Otherwise it is emitted as a
        // startup script and opens as soon as the page loads.
        if (beforePostback)
        {
            col.Attributes.Add("onclick", func);
        }
        else
        {
            CurrentPage.ClientScript.RegisterStartupScript(PageBase.CurrentPage.GetType(), "click", "<script language=javascript>" + func + "</script>");
        }
    }
    ArrayList list = new ArrayList();

    /// <summary>
    /// Runs the search again after a confirmed execution dialog so the list shows the updated
    /// status.
    /// </summary>
    protected void btn_Execute_Click(object sender, EventArgs e)
    {
        this.btnSearch_Click(null, null);
    }
    #endregion
}
