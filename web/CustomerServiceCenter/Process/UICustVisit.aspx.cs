/*
 * Lists customer service records in a grid, filtered by a chosen service status, by building one
 * of three SQL queries from the filter controls. Search is the main path: it picks a query method
 * by status value "1", "2" or "3", binds the grid, records a header and filter summary through
 * Service and sets the pager's record count. Paging runs the same query again instead of keeping
 * the table. The status dropdown also drives DisplayControl, which enables the visit-only filters
 * for status "3" alone. An employee picked in the dialog comes back through Session and is kept in
 * ViewState, so the visit query can match on employee id instead of name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using System.Text;
using System.Globalization;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.CustomerServiceCenter;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.BLL;

public partial class CustomerServiceCenter_Process_UICustVisit : PageBase
{
    /// <summary>
    /// Setup runs on the first request only; postbacks keep control state through ViewState and go
    /// through the event handlers.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DisplayControl();
            // Initia runs after DisplayControl, so on first load its disabling of the visit
            // filters wins even when the default status is "3". The row visibility that
            // DisplayControl set is left as it is.
            Initia();
            AuthorizationReview(Function.CusVisit);
        }        
    }

    private void Initia()
    {
        // Uses the CV_SATISFACTION code type, which is the same code type the queries join on to
        // get the satisfaction description.
        UIHelper.BindCodesToDdl(drp_Satisfaction, "CV_SATISFACTION", true);
        // The date boxes are read later as plain text and compared to cv_visit_dt inside quotes.
        txt_Visit_StartDT.Attributes["onclick"] = "calendar();";
        txt_Visit_EndDT.Attributes["onclick"] = "calendar();";

        // btn_Find_Emp_Click later reads the chosen employee from Session["EmployeeExtend"].
        string url = GetHttpHostPath("/SystemSetting/EmployeeSelect.aspx?SearchType=search");
        ShowModalDialog(btn_Find_Emp, "选择签订人", url, 800, 600, true);
        drp_Satisfaction.Enabled = false;
        txt_Create_By.Enabled = false;
        txt_Visit_StartDT.Enabled = false;
        txt_Visit_EndDT.Enabled = false;
        btn_Find_Emp.Enabled = false;
        btn_Find_Emp.ImageUrl = "~/Images/find2.gif";
        
        // The first search uses whatever status the dropdown starts with.
        Search();
    }

    protected void btn_Process_Click(object sender, EventArgs e)
    {
    }

    protected void btn_Execute_Click(object sender, EventArgs e)
    {

    }

    protected void btnSearch_Click(object sender, System.EventArgs e)
    {
        Search();
    }

    private void Search()
    {
        //根据服务状态查询
        string status = drp_Service_Status.SelectedValue;
        DataTable table = null;
        // Each branch runs a query with its own status condition and a fixed ServicesSatus label.
        // For example, "2" runs GetCustVisitInfoByExecuted, which keeps only rows with
        // CDE_EXEC_STAT_FG = 1.
        switch (status)
        {
            case "1": //已处理
                table = GetCustVisitInfoByProcessed();
                break;
            case "2": //已执行
                table = GetCustVisitInfoByExecuted();
                break;
            case "3": //已回访
                table = GetCustVisitInfo();
                break;
        }

        grCustVisit.DataSource = table;
        grCustVisit.DataBind();
        // reportID is the integer value of Function.CusVisit, and the "D" format writes it as
        // plain decimal digits.
        ShowModalDialog2(btnPrint, "打印", "Print.aspx?reportID=" + ((int)Function.CusVisit).ToString("D"), 800, 500, true);

        string text = "";
        Service service = new Service(User_ID, Function.CusVisit);
        // Each call takes the text from the previous one, so the order matters: build the header,
        // add the CUS_NM_LINE template field, then store it.
        text = service.BuildGridviewHead(grCustVisit, 0);
        text = service.SetGridviewTemplateField("客户名称,CUS_NM_LINE", 0, text);
        service.SetGridviewHead(text);

        //设置查询条件
        service.ClearFilter();
        // The filter summary holds the display text of the current selections. It is cleared first
        // so values from an earlier search do not carry over.
        service.SetFilter("客户名称", txt_Customer.Text);
        service.SetFilter("客户满意度", drp_Satisfaction.SelectedItem.Text);
        service.SetFilter("回访员工", txt_Create_By.Text);
        service.SetFilter("客户类型", drp_Cust_Type.SelectedItem.Text);
        service.SetFilter("服务状态", drp_Service_Status.SelectedItem.Text);
        service.SetFilter("服务类型", drp_Services_Type.SelectedItem.Text);

        // The visit dates are recorded only for status "3", because only GetCustVisitInfo filters
        // on them.
        if (drp_Service_Status.SelectedValue == "3")
        {
            service.SetFilter("回访开始时间", txt_Visit_StartDT.Text);
            service.SetFilter("回访结束时间", txt_Visit_EndDT.Text);
        }


        // The record count is the full row count of the table, since the grid pages over the whole
        // result.
        pagerItem.RecordCount = table.Rows.Count;
        pagerItem.CustomInfoText = pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
            pagerItem.RecordCount, pagerItem.PageCount);
    }

    /// <summary>
    /// Processed services have CDS_DEAL_FG = 1 and CDS_EXECUTE_FG = 0. The subquery joins each
    /// service to its customer and to the chief contact (CCM_CHIEFLY_FG = 1). The outer LEFT JOIN
    /// to Cust_Visit keeps services that have no visit, with null visit columns.
    /// </summary>
    private DataTable GetCustVisitInfoByProcessed()
    {
        StringBuilder sb = new StringBuilder(@"SELECT  y.*,d.CDE_CODE_DESCR ,emp.EMP_NAME,v.CV_VISIT_DT,v.CV_KEY FROM (SELECT s.CDE_EXEC_STAT_FG, s.CDS_OBJECT_TYPE_CD,s.CDS_OBJECT_NO as 'Object_NO', s.CDS_KEY,c.CUS_NM_LINE,t.CCM_NAME,
                        'CUS_STAT_CD' = CASE c.CUS_STAT_CD WHEN 0 THEN '潜在客户'
                                               WHEN 1 THEN '现行客户' END,
                        'ServicesType' = CASE s.CDS_OBJECT_TYPE_CD WHEN 1 THEN '咨询'
                        WHEN 2 THEN '投诉' END,'ServicesSatus' = '已处理' FROM Cust_Deal_Service s INNER JOIN Cust c ON s.cds_cust_key = c.cust_key LEFT JOIN CUST_CONTACTMAN t ON t.CCM_CUST_KEY = c.cust_key  AND CCM_CHIEFLY_FG = 1  WHERE ");

        //服务状态-已处理: CDS_DEAL_FG = 1 AND CDS_EXECUTE_FG= 0 
        if (txt_Customer.Text.Trim().Length > 0)
        {
            // Each optional condition ends in AND, and the fixed status clause added last
            // completes the chain. For example, a customer "abc" with type 2 gives "c.CUS_NM_LINE
            // LIKE '%abc%' AND c.CUS_TYP_CD = 2 AND s.CDS_DEAL_FG = 1 ...".
            sb.Append(" c.CUS_NM_LINE LIKE '%" + UIHelper.CorrectText(txt_Customer.Text) + "%' AND");
        }
        if (drp_Cust_Type.SelectedValue.Length > 0)
        {
            // An empty selection is skipped by the length check. A non-numeric value makes
            // ToSqlInt throw.
            sb.Append(" c.CUS_TYP_CD = " + ToSqlInt(drp_Cust_Type.SelectedValue) + " AND");
        }
        if (drp_Services_Type.SelectedValue.Length > 0)
        {
            sb.Append(" s.cds_object_type_cd =" + ToSqlInt(drp_Services_Type.SelectedValue) + " AND");
        }
        sb.Append(" s.CDS_DEAL_FG = 1 AND s.CDS_EXECUTE_FG = 0 ");

        // The satisfaction description comes through CODE_DESCR and the visitor's name through
        // EMPLOYEE, both matched from the visit row.
        sb.Append(@" ) Y LEFT JOIN Cust_Visit v ON y.Object_NO = v.cv_object_no LEFT JOIN CODE_DESCR d ON d.CDE_CODE = v.CV_SATISFACTION AND d.CDE_INT_TYP_CD = 'CV_SATISFACTION' 
                    LEFT JOIN EMPLOYEE emp ON v.CV_CREATE_BY = emp.EMP_EMP_NO ");
        return CustDealServiceDA.GetCustVisitInfo(sb.ToString());
    }

    /// <summary>
    /// Same query shape as the processed query; only the status condition and the ServicesSatus
    /// label differ.
    /// </summary>
    private DataTable GetCustVisitInfoByExecuted()
    {
        StringBuilder sb = new StringBuilder(@"SELECT y.*,d.CDE_CODE_DESCR ,emp.EMP_NAME,v.CV_VISIT_DT ,v.CV_KEY  FROM (SELECT s.CDE_EXEC_STAT_FG, s.CDS_OBJECT_TYPE_CD,s.CDS_OBJECT_NO  'Object_NO', s.CDS_KEY,c.CUS_NM_LINE,t.CCM_NAME,
                        'CUS_STAT_CD' = CASE c.CUS_STAT_CD WHEN 0 THEN '潜在客户'
                                               WHEN 1 THEN '现行客户' END,
                        'ServicesType' = CASE s.CDS_OBJECT_TYPE_CD WHEN 1 THEN '咨询'
                        WHEN 2 THEN '投诉' END,'ServicesSatus' = '已执行' FROM Cust_Deal_Service s INNER JOIN Cust c ON s.cds_cust_key = c.cust_key LEFT JOIN CUST_CONTACTMAN t ON t.CCM_CUST_KEY = c.cust_key  AND CCM_CHIEFLY_FG = 1  WHERE ");

        // 已执行: CDE_EXEC_STAT_FG=1
        if (txt_Customer.Text.Trim().Length > 0)
        {
            sb.Append(" c.CUS_NM_LINE LIKE '%" + UIHelper.CorrectText(txt_Customer.Text) + "%' AND");
        }
        if (drp_Cust_Type.SelectedValue.Length > 0)
        {
            sb.Append(" c.CUS_TYP_CD = " + ToSqlInt(drp_Cust_Type.SelectedValue) + " AND");
        }
        if (drp_Services_Type.SelectedValue.Length > 0)
        {
            sb.Append(" s.cds_object_type_cd =" + ToSqlInt(drp_Services_Type.SelectedValue) + " AND");
        }
        // This status checks only CDE_EXEC_STAT_FG, with no CDS_DEAL_FG condition.
        sb.Append(" s.CDE_EXEC_STAT_FG = 1  ");


        sb.Append(@" ) Y LEFT JOIN Cust_Visit v ON y.Object_NO = v.cv_object_no LEFT JOIN CODE_DESCR d ON d.CDE_CODE = v.CV_SATISFACTION AND d.CDE_INT_TYP_CD = 'CV_SATISFACTION' 
                    LEFT JOIN EMPLOYEE emp ON v.CV_CREATE_BY = emp.EMP_EMP_NO ");
        return CustDealServiceDA.GetCustVisitInfo(sb.ToString());
    }

    /// <summary>
    /// Starts from Cust_Visit. Because of the inner joins, a visit appears only when its
    /// satisfaction code has a description and a service row has the same object number. The
    /// aliases Object_NO and CDS_OBJECT_TYPE_CD give the same column names that the other two
    /// queries return, which RowDataBound reads.
    /// </summary>
    private DataTable GetCustVisitInfo()
    {
        StringBuilder sb = new StringBuilder(@"SELECT CDE_EXEC_STAT_FG, cds_key,v.*,v.cv_Object_NO as Object_NO,v.CV_OBJECT_TYPE_CD as CDS_OBJECT_TYPE_CD,v.CV_OBJECT_NO as 'Object_NO',d.CDE_CODE_DESCR ,emp.EMP_NAME,c.CUS_NM_LINE,
                        'CUS_STAT_CD' = CASE c.CUS_STAT_CD WHEN 0 THEN '潜在客户'
                                               WHEN 1 THEN '现行客户' END,t.CCM_NAME,
                        'ServicesType' = CASE CV_OBject_type_CD WHEN 1 THEN '咨询'
                        WHEN 2 THEN '投诉' END,'ServicesSatus' = '已回访' FROM Cust_Visit v 
                        INNER JOIN Cust c ON v.CV_cust_key = c.cust_key 
                        LEFT JOIN EMPLOYEE emp ON v.CV_CREATE_BY = emp.EMP_EMP_NO 
                        LEFT JOIN CUST_CONTACTMAN t ON t.CCM_CUST_KEY = c.cust_key AND CCM_CHIEFLY_FG = 1 
                        INNER JOIN CODE_DESCR d ON d.CDE_CODE = v.CV_SATISFACTION AND d.CDE_INT_TYP_CD = 'CV_SATISFACTION'
                        inner join CUST_DEAL_SERVICE cds on cds.CDS_OBJECT_NO = v.CV_OBJECT_NO   WHERE ");

        //回访信息
        if (txt_Customer.Text.Trim().Length > 0)
        {
            sb.Append(" c.CUS_NM_LINE LIKE '%" + UIHelper.CorrectText(txt_Customer.Text) + "%' AND ");
        }
        if (drp_Cust_Type.SelectedValue.Length > 0)
        {
            sb.Append(" c.CUS_TYP_CD = " + ToSqlInt(drp_Cust_Type.SelectedValue) + " AND ");
        }
        if (txt_Create_By.Text.Trim().Length > 0)
        {
            // The exact id match applies only while the text still equals the name stored when the
            // employee was picked. If the text was edited, the query falls back to a name LIKE.
            // For example, a picked employee with id E01 and unchanged text gives cv_create_by =
            // 'E01'.
            if (ViewState["emp_Id"] != null && txt_Create_By.Text == ViewState["emp_Name"] as string)
                sb.Append(" v.cv_create_by ='" + ViewState["emp_Id"].ToString().Replace("'", "''") + "' AND ");
            else
                sb.Append(" emp.EMP_NAME LIKE '%" + UIHelper.CorrectText(txt_Create_By.Text) + "%' AND ");
        }
        if (drp_Services_Type.SelectedValue.Length > 0)
        {
            sb.Append(" CV_OBject_type_CD =" + ToSqlInt(drp_Services_Type.SelectedValue) + " AND");
        }
        if (drp_Satisfaction.SelectedValue.Length > 0)
        {
            sb.Append(" v.cv_satisfaction = " + ToSqlInt(drp_Satisfaction.SelectedValue) + " AND ");
        }
        if (txt_Visit_StartDT.Text.Trim().Length > 0)
        {
            // Any single quotes in the date text are doubled before it is quoted.
            sb.Append(" v.cv_visit_dt >='" + txt_Visit_StartDT.Text.Replace("'", "''") + "' AND ");
        }
        if (txt_Visit_EndDT.Text.Trim().Length > 0)
        {
            sb.Append(" v.cv_visit_dt <='" + txt_Visit_EndDT.Text.Replace("'", "''") + "' AND ");
        }
        // This term completes the last trailing AND. With no filters, the WHERE clause is just "1
        // = 1".
        sb.Append(" 1 = 1");

        return CustDealServiceDA.GetCustVisitInfo(sb.ToString());

    }

    private static string ToSqlInt(string value)
    {
        // The value is trimmed, parsed with the invariant culture and formatted again, so only an
        // optional sign and digits reach the SQL. For example, " 07" becomes "7". Non-numeric text
        // throws FormatException, and a value out of Int32 range throws OverflowException.
        return int.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Reruns the query for the current status, but does not rebuild the filter summary or the
    /// record count.
    /// </summary>
    protected void pagerItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        //根据服务状态查询
        string status = drp_Service_Status.SelectedValue;
        DataTable table = null;
        switch (status)
        {
            case "1": //已处理
                table = GetCustVisitInfoByProcessed();
                break;
            case "2": //已执行
                table = GetCustVisitInfoByExecuted();
                break;
            case "3": //已回访
                table = GetCustVisitInfo();
                break;
        }

        pagerItem.CurrentPageIndex = e.NewPageIndex;
        // The pager counts pages from 1 and the GridView from 0. For example, pager page 3 becomes
        // PageIndex 2.
        grCustVisit.PageIndex = e.NewPageIndex - 1;

        grCustVisit.DataSource = table.DefaultView;
        grCustVisit.DataBind();

        // The stored value is the pager's index, counted from 1.
        hidFieldPageIndex.Value = e.NewPageIndex.ToString();
    }

    protected void btn_Find_Emp_Click(object sender, ImageClickEventArgs e)
    {
        // Runs only if the picker left an entry. The employee id and name are kept in ViewState,
        // and the Session entry is removed so a choice is used only once.
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend ext = Session["EmployeeExtend"] as EmployeeExtend;
            txt_Create_By.Text = ext.Name;
            ViewState["emp_Id"] = ext.EmployeeId;
            ViewState["emp_Name"] = txt_Create_By.Text;
            Session.Remove("EmployeeExtend");
        }
    }
    protected void grCustVisit_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Each data row's LinkButton1 in cell 0 gets a client call to ViewConsuInfo with a
        // pipe-separated value:
        // Object_NO|status|CDS_KEY|CDS_OBJECT_TYPE_CD|CV_KEY|CDE_EXEC_STAT_FG. A null column adds
        // an empty string, so a processed service with no visit gives a value such as
        // "N1|1|5|2||0".
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lb = e.Row.Cells[0].FindControl("LinkButton1") as LinkButton;

            string strOut;
            string strProcess;
            string strExecute;

            // The status code in the second field follows the dropdown value, not the data row.
            if (drp_Service_Status.SelectedValue.Equals("1"))
            {
                strProcess = DataBinder.Eval(e.Row.DataItem, "Object_NO") + "|1|" +  //1表示已处理
                             DataBinder.Eval(e.Row.DataItem, "CDS_KEY") + "|" +
                             DataBinder.Eval(e.Row.DataItem, "CDS_OBJECT_TYPE_CD") + "|" +
                             DataBinder.Eval(e.Row.DataItem, "CV_KEY") + "|" +
                              DataBinder.Eval(e.Row.DataItem, "CDE_EXEC_STAT_FG");

                lb.Attributes.Add("onclick", "ViewConsuInfo('" + strProcess + "')");
            }
            else if (drp_Service_Status.SelectedValue.Equals("2"))
            {
                strExecute = DataBinder.Eval(e.Row.DataItem, "Object_NO") + "|2|" +  //2表示已执行
                             DataBinder.Eval(e.Row.DataItem, "CDS_KEY") + "|" +
                             DataBinder.Eval(e.Row.DataItem, "CDS_OBJECT_TYPE_CD") + "|" +
                             DataBinder.Eval(e.Row.DataItem, "CV_KEY") + "|" +
                              DataBinder.Eval(e.Row.DataItem, "CDE_EXEC_STAT_FG");

                lb.Attributes.Add("onclick", "ViewConsuInfo('" + strExecute + "')");

            }
            else if (drp_Service_Status.SelectedValue.Equals("3"))
            {
                strOut = DataBinder.Eval(e.Row.DataItem, "Object_NO") + "|3|" +  //3表示已回访
                             DataBinder.Eval(e.Row.DataItem, "CDS_KEY") + "|" +
                             DataBinder.Eval(e.Row.DataItem, "CDS_OBJECT_TYPE_CD") + "|" +
                             DataBinder.Eval(e.Row.DataItem, "CV_KEY") + "|" +
                              DataBinder.Eval(e.Row.DataItem, "CDE_EXEC_STAT_FG");

                lb.Attributes.Add("onclick", "ViewConsuInfo('" + strOut + "')");

            }
        }
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        //回刷当前页
        Search();
    }
    protected void drp_Service_Status_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The controls are switched first so the summary and query match the status that was just
        // chosen.
        DisplayControl();
        Search();
    }

    private void DisplayControl()
    {
        // Only status "3" enables the visit filters and shows the date and visit rows. Every other
        // status disables them and shows the greyed find image.
        if (drp_Service_Status.SelectedValue == "3")
        {
            drp_Satisfaction.Enabled = true;
            txt_Create_By.Enabled = true;
            txt_Visit_StartDT.Enabled = true;
            txt_Visit_EndDT.Enabled = true;
            btn_Find_Emp.Enabled = true;
            btn_Find_Emp.ImageUrl = "~/Images/find.gif";
            trDate.Visible = true;
            trVisit.Visible = true;
        }
        else
        {
            drp_Satisfaction.Enabled = false;
            txt_Create_By.Enabled = false;
            txt_Visit_StartDT.Enabled = false;
            txt_Visit_EndDT.Enabled = false;
            btn_Find_Emp.Enabled = false;
            btn_Find_Emp.ImageUrl = "~/Images/find2.gif";
            trDate.Visible = false;
            trVisit.Visible = false;
        }
    }

    /// <summary>
    /// Resets the filters but not the status, and does not search.
    /// </summary>
    protected void But_Clear_Click(object sender, EventArgs e)
    {
        txt_Create_By.Text = string.Empty;
        // Setting emp_Name to null means any text entered later no longer matches it, so the visit
        // query matches the employee by name again.
        ViewState["emp_Id"] = string.Empty;
        ViewState["emp_Name"] = null;
        txt_Visit_EndDT.Text = string.Empty;
        txt_Visit_StartDT.Text = string.Empty;
        txt_Customer.Text = string.Empty;
        drp_Services_Type.SelectedIndex = 0;
        drp_Satisfaction.SelectedIndex = 0;
        drp_Cust_Type.SelectedIndex = 0;

        // Brings the filter controls back in line with the current status after the reset.
        DisplayControl();
    }

}
