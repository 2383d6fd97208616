/*
 * Implements a pop-up page for recording or editing a customer's follow-up visit on a consultation
 * or complaint service record. On first load, Initia reads a pipe-separated query value into
 * ViewState. It then calls GetProcessed to fill the read-only case details and, when a visit key
 * was passed, loads the existing visit. btn_Save_Click relies on those ViewState entries surviving
 * postback to insert or update the visit row, optionally flag the source record as visited, and
 * refresh the customer's active date.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.DAL.CustomerServiceCenter;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Entities.CustomerServiceCenter;
using Lorrolio.CRMS.BLL;

public partial class CustomerServiceCenter_Process_UICreateCustVisit : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Makes the response expire at once, so the browser fetches the page again instead of
        // showing a cached copy.
        Response.Expires = -1;

        // Setup runs only on the first request; on postback the control values and ViewState
        // entries set here are kept.
        if (!IsPostBack)
        { 
            txt_CreateBy.Text = UserInfo.EmployeeName;
            // Defaults the visit date to today; Initia overwrites it when an existing visit is
            // loaded.
            txt_Visit_DT.Text = UIHelper.ConverDate(DateTime.Now);
            UIHelper.BindCodesToDdl(drp_Satisfaction, "CV_SATISFACTION", false);
            UIHelper.BindCodesToDdl(drp_Execute_Type, "CDE_TYPE_CD", false);
            UIHelper.BindCodesToDdl(drp_Emer_CD, "CCN_EMER_CD", false);
            Initia();
            txt_Visit_DT.Attributes["onclick"] = "calendar();";
            btn_Cancel.Attributes["onclick"] = "javascript:window.close();";
        }
    }
    private static string SqlText(object value)
    {
        // Returns an empty string for null and doubles each apostrophe so the value can sit inside
        // a single-quoted SQL literal, e.g. O'Neil becomes O''Neil.
        return value == null ? string.Empty : value.ToString().Replace("'", "''");
    }
    /// <summary>
    /// Splits the "str" request value on '|' into six positional fields, e.g. "A|B|C|1|V|True"
    /// gives object id A, type B, service key C, object type 1, visit key V and flag True. Fewer
    /// than six parts, or a missing value, throws before anything is stored.
    /// </summary>
    private void Initia()
    {
        string Works = Request.Params["str"];
        string wk_ObjectID = Works.Split('|')[0].ToString();
        string Type = Works.Split('|')[1].ToString();
        string jtd_key = Works.Split('|')[2].ToString();
        string objType = Works.Split('|')[3].ToString();

        string _visitKey = Works.Split('|')[4].ToString();
        string _both = Works.Split('|')[5].ToString();
        ViewState["objectID"] = wk_ObjectID;
        ViewState["typeId"] = Type;
        ViewState["cds_key"] = jtd_key;
        ViewState["visited"] = _visitKey;
        ViewState["objType"] = objType;//1:申请 2：投诉
        // The comparison is exact and case-sensitive, so only the text "False" hides panel p1.
        if (_both.Equals("False"))
        {
            p1.Visible = false;
        }
        // Must run after cds_key is stored, because GetProcessed reads it from ViewState; it also
        // stores CDS_CUST_KEY, which the save handler needs.
        GetProcessed(objType, false);
        // An empty visit key means a new visit; otherwise the stored visit replaces the defaults
        // set in Page_Load.
        if (_visitKey != null && _visitKey.Length > 0)
        {

            string sSql = "SELECT v.cv_visit_DT,CV_CREATE_BY,e.EMP_NAME,v.cv_content,cv_satisfaction FROM Cust_visit v INNER JOIN EMPLOYEE e ON v.cv_create_by = EMP_EMP_NO WHERE cv_key = '" + SqlText(_visitKey) + "'";
            DataTable dtcontent = CustDealServiceDA.GetCustVisitInfo(sSql);
            if (dtcontent.Rows.Count > 0)
            {
                txt_Visit_DT.Text = ((DateTime)dtcontent.Rows[0]["cv_visit_DT"]).ToShortDateString();
                txt_CreateBy.Text = dtcontent.Rows[0]["EMP_NAME"].ToString();
                txt_CV_Content.Text = dtcontent.Rows[0]["cv_content"].ToString();
                drp_Satisfaction.SelectedValue = dtcontent.Rows[0]["cv_satisfaction"].ToString();

                // Only the employee who created the visit may save changes to it; anyone else sees
                // it with Save disabled.
                if (!UserInfo.EmployeeID.Equals(dtcontent.Rows[0]["CV_CREATE_BY"].ToString()))
                {
                    btn_Save.Enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Object type "1" reads from the consultation table and any other value reads from the
    /// complaint table, each joined to its service row by cds_key. Only the first returned row is
    /// used, and nothing is filled when no row matches.
    /// </summary>
    private void GetProcessed(string objectType, bool update)
    {
        DataTable dtcontent = null;
        var visitchk=false;
        if (objectType.Equals("1"))
        {
            string strSql = "SELECT CCN_EMER_CD as EMERType , uc.cus_addr_country +  (case uc.cus_addr_state  when uc.cus_addr_city   then  uc.cus_addr_state else  uc.cus_addr_state + uc.cus_addr_city  end) + uc.cus_addr_line1 as addr , s.CDS_CUST_KEY, emps.emp_name as Exec_Name,s.CDS_EXECUTE_FG, s.CDS_OBJECT_NO,uc.CUS_NM_LINE	,uk.CCM_NAME	,uk.CCM_TEL		,uk.CCM_NATIVE_PLACE,cd.CDE_CODE_DESCR AS 'CONS_TYPE',ce.CDE_CODE_DESCR AS 'EMER_CD'	,c.CCN_CONS_CONTENT as 'Content',us.EMP_NAME AS 'CREATE_BY'	,c.CCN_CREATE_DT  as 'Create_DT' ,s.CDS_DEAL_CONTENT,s.CDE_TYPE_CD,s.CDE_EXEC_DT,s.CDE_SOLUTION,ep.EMP_NAME AS 'deal_emp',s.CDS_DEAL_DT,s.CDE_DO_DT,s.CDE_CONTENT,s.CDE_RESULT FROM Cust_Consultation c 	LEFT JOIN CUST uc ON c.CCN_CUST_KEY = uc.CUST_KEY	LEFT JOIN CUST_CONTACTMAN uk ON c.CCN_CCM_KEY = uk.CCM_KEY 	LEFT JOIN CODE_DESCR cd ON cd.CDE_CODE = c.CCN_CONS_TYPE_CD AND cd.CDE_INT_TYP_CD = 'CCN_CONS_TYPE_cD' 	LEFT JOIN CODE_DESCR ce ON ce.CDE_CODE = c.CCN_EMER_CD AND ce.CDE_INT_TYP_CD = 'CCN_EMER_CD' 	LEFT JOIN EMPLOYEE us ON us.EMP_EMP_NO = c.CCN_CREATE_BY INNER JOIN CUST_DEAL_SERVICE s ON c.ccn_cons_no = s.cds_object_no AND S.cds_object_type_cd = 1 LEFT JOIN EMPLOYEE ep ON ep.emp_emp_no = s.CDS_DEAL_EMP_NO left join EMployee Emps on Emps.Emp_emp_No = s.CDS_EXECUTE_EMP_NO  WHERE s.cds_key = '" + SqlText(ViewState["cds_key"]) + "'";
            dtcontent = CustDealServiceDA.GetCustVisitInfo(strSql);
        }
        else
        {
            string strSql = "SELECT CCMP_EMER_CD as EMERType,  uc.cus_addr_country +  (case uc.cus_addr_state  when uc.cus_addr_city   then  uc.cus_addr_state else  uc.cus_addr_state + uc.cus_addr_city  end) + uc.cus_addr_line1 as addr , s.CDS_CUST_KEY, emps.emp_name as Exec_Name,s.CDS_EXECUTE_FG, s.CDS_OBJECT_NO,uc.CUS_NM_LINE	,uk.CCM_NAME	,uk.CCM_TEL		,uk.CCM_NATIVE_PLACE,cd.CDE_CODE_DESCR AS 'CONS_TYPE',ce.CDE_CODE_DESCR AS 'EMER_CD'	,c.CCMP_CONTENT as 'Content',us.EMP_NAME AS 'CREATE_BY'	,c.CCMP_CREATE_DT as 'Create_DT' ,s.CDS_DEAL_CONTENT,s.CDE_TYPE_CD,s.CDE_EXEC_DT,s.CDE_SOLUTION,ep.EMP_NAME AS 'deal_emp',s.CDS_DEAL_DT,s.CDE_DO_DT,s.CDE_CONTENT,s.CDE_RESULT FROM cust_complaints c 	LEFT JOIN CUST uc ON c.CCMP_CUST_KEY = uc.CUST_KEY	 LEFT JOIN CUST_CONTACTMAN uk ON c.CCMP_CCM_KEY = uk.CCM_KEY 	 LEFT JOIN CODE_DESCR cd ON cd.CDE_CODE = c.CCMP_TYPE_CD AND cd.CDE_INT_TYP_CD = 'CCMP_COMP_TYPE_CD' 	LEFT JOIN CODE_DESCR ce ON ce.CDE_CODE = c.CCMP_EMER_CD AND ce.CDE_INT_TYP_CD = 'CCMP_EMER_CD' 	LEFT JOIN EMPLOYEE us ON us.EMP_EMP_NO = c.CCMP_CREATE_BY  INNER JOIN CUST_DEAL_SERVICE s ON c.CCMP_CCMP_NO = s.cds_object_no AND S.cds_object_type_cd = 2 LEFT JOIN EMPLOYEE ep ON ep.emp_emp_no = s.CDS_DEAL_EMP_NO left join EMployee Emps on Emps.Emp_emp_No = s.CDS_EXECUTE_EMP_NO  WHERE s.cds_key = '" + SqlText(ViewState["cds_key"]) + "'";
            dtcontent = CustDealServiceDA.GetCustVisitInfo(strSql);

        }
        if (dtcontent.Rows.Count > 0)
        {
            txt_Cons_Content.Text = dtcontent.Rows[0]["Content"].ToString();//内容
            // This cast has no guard, so a null creation date throws here, unlike the three dates
            // below.
            txt_Create_DT.Text = ((DateTime)dtcontent.Rows[0]["Create_DT"]).ToString();//创建日期
            this.ViewState["CDS_CUST_KEY"] = dtcontent.Rows[0]["CDS_CUST_KEY"].ToString();
            this.txt_Object_Id.Text = dtcontent.Rows[0]["CDS_OBJECT_NO"].ToString();
            this.ViewState["ObjectNO"] = dtcontent.Rows[0]["CDS_OBJECT_NO"].ToString();
            this.txt_Customer.Text = dtcontent.Rows[0]["CUS_NM_LINE"].ToString();
            this.txt_Contact.Text = dtcontent.Rows[0]["CCM_NAME"].ToString();
            this.txt_Contact_Phone.Text = dtcontent.Rows[0]["CCM_TEL"].ToString();
            this.txt_Contact_Address.Text = dtcontent.Rows[0]["addr"].ToString();
            // Appends the looked-up description as a new list item instead of selecting an
            // existing one.
            this.drp_Cons_Type.Items.Add(new ListItem(dtcontent.Rows[0]["CONS_TYPE"].ToString()));
            drp_Emer_CD.SelectedValue = dtcontent.Rows[0]["EMERType"].ToString();
            this.ViewState["CDS_EXECUTE_FG"] = dtcontent.Rows[0]["CDS_EXECUTE_FG"].ToString();
            this.txt_Create_By.Text = dtcontent.Rows[0]["CREATE_BY"].ToString();
            this.txt_Process_Content.Text = dtcontent.Rows[0]["CDS_DEAL_CONTENT"].ToString();
            this.txtExeEmp.Text = dtcontent.Rows[0]["Exec_Name"].ToString();

            this.txt_Execute_Content.Text = dtcontent.Rows[0]["CDE_CONTENT"].ToString();
            this.txt_Process_By.Text = dtcontent.Rows[0]["deal_emp"].ToString();
            this.txt_Solution.Text = dtcontent.Rows[0]["CDE_SOLUTION"].ToString();
            drp_Execute_Type.Items.Add(new ListItem(dtcontent.Rows[0]["CDE_TYPE_CD"].ToString()));
            this.txt_Execute_Result.Text = dtcontent.Rows[0]["CDE_RESULT"].ToString();
            // A null date comes back as DBNull, the cast then throws, and the empty catch leaves
            // the text box as it was.
            try
            {
                txt_Intending_Execute_DT.Text = ((DateTime)dtcontent.Rows[0]["CDE_EXEC_DT"]).ToString();
            }
            catch { 
            }
            try
            {
                txt_Process_DT.Text = ((DateTime)dtcontent.Rows[0]["CDS_DEAL_DT"]).ToString();
            }
            catch { }
            try
            {
                txt_real_Execute_DT.Text = ((DateTime)dtcontent.Rows[0]["CDE_DO_DT"]).ToString();
            }
            catch { }

            // Reads the source record's visited flag using the object number from the query
            // result.
            if (objectType.Equals("1"))
            {
                //判读 是否已经回访
                CustConsultation cusConsultation = new CustConsultation();
                Lorrolio.CRMS.Entities.CustomerServiceCenter.CustConsultationData cusData = cusConsultation.GetModel(ViewState["ObjectNO"].ToString());
                visitchk = cusData.CcnVisitedFg;
            }
            else
            {
                //判读 是否已经回访
                CustComplaint custComplaint = new CustComplaint();
                Lorrolio.CRMS.Entities.CustomerServiceCenter.CustComplaintData custData = custComplaint.GetModel(ViewState["ObjectNO"].ToString());
                visitchk = custData.CcmpVisitedFg;
            }
            // A visit already recorded locks every entry control and Save, and shows the checkbox
            // as ticked.
            if (visitchk)
            {
                //tr回访
                txt_CV_Content.Enabled = false;
                this.font_CV_Content.Visible = false;
                txt_Visit_DT.Enabled = false;
                drp_Satisfaction.Enabled = false;
                txt_Create_By.Enabled = false;
                ckVisit.Enabled = false;
                btn_Save.Enabled = false;
                ckVisit.Checked = true;
            }
        
            // A bool stored through ToString becomes "False", so records not marked for execution
            // hide the solution and type rows.
            if (this.ViewState["CDS_EXECUTE_FG"].ToString() == "False")
            {
                trsolution.Visible = false;
                trType.Visible = false;
                //tr处理执行
            }
        }

    }
    /// <summary>
    /// Empty date or content, or a date later than now, ends the handler silently; only the
    /// future-date case shows a message, via ComparerDate.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        if (txt_Visit_DT.Text.Length==0)
        { 
            return;
        } 

        if (txt_CV_Content.Text.Length==0)
        {
            return;
        }
        if (ComparerDate())
        { 
            return;
        }

        string DT_Visit = txt_Visit_DT.Text;
        // Cleaned content is cut to its first 500 characters, e.g. 620 characters become 500.
        string VisitContent = UIHelper.CorrectText(txt_CV_Content.Text).Length > 500 ? UIHelper.CorrectText(txt_CV_Content.Text).Substring(0,500) : UIHelper.CorrectText(txt_CV_Content.Text);
        string drpCustType = this.drp_Satisfaction.SelectedValue;
        // The visit key from the query string chooses the path: none inserts a new row, otherwise
        // the row with that key is updated.
        if (this.ViewState["visited"]==null || this.ViewState["visited"].ToString().Length == 0)
        {
            
            // The new key comes from IDGenerator with prefix "F", and the creation time is written
            // as yyyy-MM-dd HH:mm:ss text.
            string sql = "INSERT INTO cust_Visit(CV_KEY,CV_CUST_KEY,CV_OBJECT_TYPE_CD, CV_OBJECT_NO,CV_VISIT_DT,CV_SATISFACTION,CV_CONTENT,CV_CREATE_BY,CV_CREATE_DT) VALUES('"
                + IDGenerator.GetID("F") + "','"
                + SqlText(this.ViewState["CDS_CUST_KEY"]) + "','"
                + SqlText(this.ViewState["objType"]) + "','"
                + SqlText(this.ViewState["objectID"]) + "','"
                + SqlText(DT_Visit) + "','"
                + SqlText(drp_Satisfaction.SelectedValue) + "','"
                + SqlText(VisitContent) + "','"
                + SqlText(UserInfo.EmployeeID) + "','"
                + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')";


            CustDealServiceDA.ExecuteCmdText(sql);
         
        }
        else
        {
            string updateSql = "UPDATE cust_visit SET CV_VISIT_DT='" + SqlText(DT_Visit) + "',CV_SATISFACTION='" + SqlText(drpCustType) + "',CV_CONTENT='" + SqlText(VisitContent) + "' WHERE CV_KEY = '" + SqlText(this.ViewState["visited"]) + "'";
            CustDealServiceDA.ExecuteCmdText(updateSql);

        }

        
        // The client close call is requested before the status and active-date updates, which
        // still run in this request.
        this.ExecuteClientFunction("closed();");

        // The checkbox sets the source record's visited status; type "1" updates a consultation,
        // "2" a complaint, and any other value updates neither.
        if (this.ckVisit.Checked)
        {
            CustDealServiceDA cds = new CustDealServiceDA();
            switch (this.ViewState["objType"].ToString())
            {
                case "1": //更新申请服务回访状态
                    cds.UpdateVisitedStatus(this.ViewState["objectID"].ToString());
                    break;
                case "2"://更新投诉服务回访状态
                    cds.UpdateCompVisitedStatus(this.ViewState["objectID"].ToString());
                    break;
            }
        }

        // Runs on every save that passes validation, whether it inserted or updated, and stamps
        // the customer's active date with the current time.
        Customer cust = new Customer();
        cust.UpdateCustActiveDate(this.ViewState["CDS_CUST_KEY"].ToString(),DateTime.Now);

    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Returns true and shows the alert when the entered visit date is later than now. A plain date
    /// parses to midnight, so today's date compares as earlier and passes, while tomorrow's fails.
    /// Text that cannot be parsed throws FormatException.
    /// </summary>
    private bool ComparerDate()
    {
        int result = DateTime.Compare(DateTime.Parse(txt_Visit_DT.Text), DateTime.Now);

        if (result > 0)
        {
            lab_DTAlert.Visible = true;
            return true;
        }
        else
        {
            lab_DTAlert.Visible = false;
            return false;
        }
    }
}
