/*
 * Shows one consultation or complaint with its processing record and lets the assigned executor
 * record how it was carried out. The TypeId query value carries the object number and type.
 * LoadData uses them to bind the execution-type list, set a default executor and date, and call
 * the matching loader. Each loader fills the form from the first data row and stores the execute
 * flag in ViewState. It also locks the execution fields for other employees, or once a result
 * exists. Review mode hides Save and then hides or disables the execution part according to that
 * flag. Saving validates the inputs, updates the service row, refreshes the opening page, stamps
 * the customer's active date and updates the consultation or complaint status.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.DAL.CustomerServiceCenter;
using Lorrolio.CRMS.Entities;

/// <summary>
/// CustomerServiceCenter_Process_UIServicesExecute 的摘要说明
/// </summary>
public class CustomerServiceCenter_Process_UIServicesExecute : PageBase
{
    protected Literal ltl_Service_Type;
    protected TextBox txt_Object_Id;
    protected TextBox txt_Customer;
    protected HiddenField hid_CustKey;
    protected TextBox txt_Contact;
    protected TextBox txt_Contact_Phone;
    protected TextBox txt_Contact_Address;
    protected DropDownList drp_Cons_Type;
    protected DropDownList drp_Emer_CD;
    protected TextBox txt_Cons_Content;
    protected TextBox txt_Create_By;
    protected TextBox txt_Create_DT;
    protected TextBox txt_Process_Content;
    protected DropDownList drp_Execute_Type;
    protected TextBox txt_Intending_Execute_DT;
    protected HtmlTableRow trType;
    protected TextBox txt_Solution;
    protected HtmlTableRow trSolution;
    protected TextBox txt_Process_By;
    protected TextBox txt_Process_DT;
    protected TextBox txt_real_Execute_DT;
    protected TextBox txt_Execute_EMP;
    protected Label lab_DTAlert;
    protected TextBox txt_Execute_Content;
    protected HtmlGenericControl isTsC;
    protected TextBox txt_Execute_Result;
    protected HtmlGenericControl isTsR;
    protected HtmlTable tbexec;
    protected Button btn_Save;
    protected Button btn_Cancel;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already expired, so the browser requests the page
        // again instead of using a cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            if (Request["TypeId"] != null)
            {
                btn_Cancel.Attributes["onclick"] = "javascript:window.close();";
                txt_real_Execute_DT.Attributes.Add("onclick", "calendar();");
                string type = Request["TypeId"];
                // TypeId is split on '|': part 1 is the object number and part 2 the type, so
                // "x|C01|2" gives object C01 and type "2". Part 0 is ignored, and fewer than three
                // parts throw IndexOutOfRangeException.
                string objectId = type.Split('|')[1];
                string typeId =  Request["TypeId"].Split('|')[2];

                // Kept in ViewState because btn_Save_Click needs the type on postback to build the
                // update and to pick the status call.
                this.ViewState["typeId"] = typeId;
                LoadData(typeId, objectId);
            }

            // This check runs after LoadData because it reads the ExecFG value the loaders set.
            // With no row loaded, ExecFG is null and the else branch applies.
            if (Request["View"] != null && Request["View"].ToString() == "Review")
            {
                this.btn_Save.Visible = false;
                if (this.ViewState["ExecFG"] != null && this.ViewState["ExecFG"].ToString() == "False")
                {
                    // With the flag false, the execution table and the solution and type rows are
                    // hidden rather than just disabled.
                    tbexec.Visible = false;
                    trSolution.Visible = false;
                    trType.Visible = false;
                    
                }
                else
                {
                    this.txt_real_Execute_DT.Enabled = false;
                    this.txt_Execute_Content.Enabled = false;
                    this.txt_Execute_Result.Enabled = false;
                    this.isTsC.Visible = false;
                    this.isTsR.Visible = false;
                }
                this.Title = "查看处理和执行信息";
            }
        }
    }

    /// <summary>
    /// Binds the execution-type list first because both loaders set its SelectedValue. The executor
    /// name and today's date written next are only defaults, and a loaded row overwrites them.
    /// </summary>
    private void LoadData(string typeId, string objectId)
    {
        //绑定处理类型
        UIHelper.BindCodesToDdl(this.drp_Execute_Type, "CDE_TYPE_CD", false);
        this.txt_Execute_EMP.Text = this.UserInfo.EmployeeName;
        this.txt_real_Execute_DT.Text = UIHelper.ConverDate(DateTime.Now);
        // Any type other than "1" or "2" leaves the service label empty and loads no record.
        switch (typeId)
        {
            case "1":
                this.ltl_Service_Type.Text = "咨询信息";
                GetConsultation(objectId);
                break;
            case "2":
                this.ltl_Service_Type.Text = "投诉信息";
                GetComplaints(objectId);
                break;
        }
    }

    /// <summary>
    /// Fills the form from the first complaint row. With no row every field keeps its default and
    /// ExecFG stays unset.
    /// </summary>
    private void GetComplaints(string objectId)
    {
        CustDealServiceDA custDealServiceBll = new CustDealServiceDA();
        DataTable dataSource = custDealServiceBll.GetComplaintsBy(objectId);
        if (dataSource.Rows.Count > 0)
        {
            this.txt_Object_Id.Text = objectId;
            this.txt_Customer.Text = dataSource.Rows[0]["CUS_NM_LINE"].ToString();
            this.hid_CustKey.Value = dataSource.Rows[0]["CUST_KEY"].ToString();
            this.txt_Contact.Text = dataSource.Rows[0]["CCM_NAME"].ToString();
            this.txt_Contact_Phone.Text = dataSource.Rows[0]["CCM_TEL"].ToString();
            this.txt_Contact_Address.Text = dataSource.Rows[0]["CUS_ADDR_LINE1"].ToString();
            // Each dropdown gets one item holding the stored code text as both text and value, not
            // the full code list.
            this.drp_Cons_Type.Items.Add(new ListItem(dataSource.Rows[0]["CCN_CONS_TYPE_CD"].ToString()));
            this.drp_Emer_CD.Items.Add(new ListItem(dataSource.Rows[0]["CCN_EMER_CD"].ToString()));
            this.txt_Cons_Content.Text = dataSource.Rows[0]["CCMP_CONTENT"].ToString();
            this.txt_Create_By.Text = dataSource.Rows[0]["CREATE_BY"].ToString();
            this.txt_Create_DT.Text = ((DateTime)dataSource.Rows[0]["CCMP_CREATE_DT"]).ToString();
            this.drp_Execute_Type.SelectedValue = dataSource.Rows[0]["Type_CD"].ToString();
            // A DBNull date makes the cast throw, and the empty catch keeps the earlier text. For
            // CDE_DO_DT that is today's date from LoadData, and for CDE_EXEC_DT it is blank.
            try
            {

                this.txt_real_Execute_DT.Text = ((DateTime)dataSource.Rows[0]["CDE_DO_DT"]).ToShortDateString();
            }
            catch { }
            try
            {
                this.txt_Intending_Execute_DT.Text = ((DateTime)dataSource.Rows[0]["CDE_EXEC_DT"]).ToShortDateString();
            }
            catch { }
            this.txt_Process_Content.Text = dataSource.Rows[0]["CDS_DEAL_CONTENT"].ToString();
            this.txt_Solution.Text = dataSource.Rows[0]["CDE_SOLUTION"].ToString();
            this.txt_Process_By.Text = dataSource.Rows[0]["DEAL_EMP"].ToString();
            this.txt_Process_DT.Text = ((DateTime)dataSource.Rows[0]["CDS_DEAL_DT"]).ToString();
            this.txt_Execute_Content.Text= dataSource.Rows[0]["CDE_CONTENT"].ToString();
            this.txt_Execute_Result.Text=dataSource.Rows[0]["CDE_RESULT"].ToString();
            this.txt_Execute_EMP.Text=dataSource.Rows[0]["Emp_name"].ToString();
            // Convert.ToBoolean accepts "True" or "False" in any letter case, and any other text
            // throws FormatException.
            ViewState["ExecFG"] = Convert.ToBoolean(dataSource.Rows[0]["CDS_EXECUTE_FG"].ToString());
            // Only the employee whose ID equals CDS_EXECUTE_EMP_NO keeps Save and the execution
            // inputs enabled.
            if (!this.UserInfo.EmployeeID.Equals(dataSource.Rows[0]["CDS_EXECUTE_EMP_NO"].ToString()))
            {
                this.btn_Save.Enabled = false;
                this.txt_Execute_Content.Enabled = false;
                this.txt_Execute_Result.Enabled = false;
                this.txt_real_Execute_DT.Enabled = false;
            }
            // A stored result means execution was already recorded. Save and the date are
            // disabled, and both text boxes become read-only.
            if (this.txt_Execute_Result.Text.Length > 0)
            {
                this.btn_Save.Enabled = false;
                this.txt_real_Execute_DT.Enabled = false;
                this.txt_Execute_Result.ReadOnly = true;
                this.txt_Execute_Content.ReadOnly = true;
            }
        }
    }

    /// <summary>
    /// Follows the same flow as GetComplaints, but reads the consultation's content and
    /// creation-date columns instead of the complaint's.
    /// </summary>
    private void GetConsultation(string objectId)
    {
        CustDealServiceDA custDealServiceBll = new CustDealServiceDA();
        DataTable dataSource = custDealServiceBll.GetConsultationBy(objectId);
        if (dataSource.Rows.Count > 0)
        {
            this.txt_Object_Id.Text = objectId;
            this.txt_Customer.Text = dataSource.Rows[0]["CUS_NM_LINE"].ToString();
            this.hid_CustKey.Value = dataSource.Rows[0]["CUST_KEY"].ToString();
            this.txt_Contact.Text = dataSource.Rows[0]["CCM_NAME"].ToString();
            this.txt_Contact_Phone.Text = dataSource.Rows[0]["CCM_TEL"].ToString();
            this.txt_Contact_Address.Text = dataSource.Rows[0]["CUS_ADDR_LINE1"].ToString();
            this.drp_Cons_Type.Items.Add(new ListItem(dataSource.Rows[0]["CCN_CONS_TYPE_CD"].ToString()));
            this.drp_Emer_CD.Items.Add(new ListItem(dataSource.Rows[0]["CCN_EMER_CD"].ToString()));
            this.txt_Cons_Content.Text = dataSource.Rows[0]["CCN_CONS_CONTENT"].ToString();
            this.txt_Create_By.Text = dataSource.Rows[0]["CREATE_BY"].ToString();
            this.txt_Create_DT.Text = ((DateTime)dataSource.Rows[0]["CCN_CREATE_DT"]).ToString();
            this.txt_Process_Content.Text = dataSource.Rows[0]["CDS_DEAL_CONTENT"].ToString();
            this.drp_Execute_Type.SelectedValue = dataSource.Rows[0]["Type_CD"].ToString();
            this.txt_Solution.Text = dataSource.Rows[0]["CDE_SOLUTION"].ToString();
            this.txt_Process_By.Text = dataSource.Rows[0]["DEAL_EMP"].ToString();
            this.txt_Execute_EMP.Text = dataSource.Rows[0]["Emp_name"].ToString();
            this.txt_Process_DT.Text = ((DateTime)dataSource.Rows[0]["CDS_DEAL_DT"]).ToString();
            ViewState["ExecFG"] = Convert.ToBoolean(dataSource.Rows[0]["CDS_EXECUTE_FG"].ToString());

            // As in GetComplaints, a DBNull date is skipped. The intended date stays blank and the
            // real date keeps today's default.
            try
            {

                this.txt_Intending_Execute_DT.Text = ((DateTime)dataSource.Rows[0]["CDE_EXEC_DT"]).ToShortDateString();
            }
            catch { }

            try
            {

                this.txt_real_Execute_DT.Text = ((DateTime)dataSource.Rows[0]["CDE_DO_DT"]).ToShortDateString();
            }
            catch { }
            this.txt_Execute_Content.Text = dataSource.Rows[0]["CDE_CONTENT"].ToString();
            this.txt_Execute_Result.Text = dataSource.Rows[0]["CDE_RESULT"].ToString();
            if (!this.UserInfo.EmployeeID.Equals(dataSource.Rows[0]["CDS_EXECUTE_EMP_NO"].ToString()))
            {
                this.btn_Save.Enabled = false;
                this.txt_Execute_Content.Enabled = false;
                this.txt_Execute_Result.Enabled = false;
                this.txt_real_Execute_DT.Enabled = false;
            }
            if (this.txt_Execute_Result.Text.Length > 0)
            {
                this.btn_Save.Enabled = false;
                this.txt_real_Execute_DT.Enabled = false;

                this.txt_Execute_Result.ReadOnly = true;
                this.txt_Execute_Content.ReadOnly = true;
            }
        }
    }

    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // Content, result and real date are all required after trimming, and any blank one ends
        // the save silently.
        if (this.txt_Execute_Content.Text.Trim().Length == 0)
        {
            return;
        }

        if (this.txt_Execute_Result.Text.Trim().Length == 0)
        {
            return;
        }

        if (this.txt_real_Execute_DT.Text.Trim().Length == 0)
        {
            return;
        }

        // A date later than now shows lab_DTAlert and stops the save.
        if (ComparerDate())
        {
            return;
        }

        string execute_Dt = this.txt_real_Execute_DT.Text.Replace("'", "''");
        string execute_Result = UIHelper.CorrectText(this.txt_Execute_Result.Text);
        string execute_Content = UIHelper.CorrectText(this.txt_Execute_Content.Text);
        // Both texts pass through CorrectText and are then cut to 255 and 500 characters, so a
        // 300-character result keeps its first 255.
        execute_Result = execute_Result.Length > 255 ? execute_Result.Substring(0, 255) : execute_Result;
        execute_Content = execute_Content.Length > 500 ? execute_Content.Substring(0, 500) : execute_Content;
        // The type is parsed as an int before being placed unquoted, and the object number has its
        // single quotes doubled. The row is matched on both and marked with CDE_EXEC_STAT_FG=1.
        string updateCmd = "UPDATE CUST_DEAL_SERVICE SET CDE_DO_DT='" + execute_Dt + "',CDE_EXEC_STAT_FG=1,CDE_RESULT='" + execute_Result + "',CDE_CONTENT='" + execute_Content + "'  WHERE cds_object_type_Cd =" + int.Parse(this.ViewState["typeId"].ToString()).ToString() + " AND cds_object_no='" + this.txt_Object_Id.Text.Replace("'", "''") + "';";
        CustDealServiceDA custDealServiceDao = new CustDealServiceDA();
        custDealServiceDao.ExecuteServices(updateCmd);
        // The parent refresh is issued before the customer and status updates below.
        PageBase.RefreshParentPage();
        //更新客户资料活动日期
        Lorrolio.CRMS.BLL.Customer custBll = new Lorrolio.CRMS.BLL.Customer();
        // The customer key comes from the hidden field a loader filled, and the activity date is
        // set to now.
        custBll.UpdateCustActiveDate(this.hid_CustKey.Value, DateTime.Now);

        // Type "1" updates the consultation's status and type "2" the complaint's, using the same
        // object number as the update above.
        switch (this.ViewState["typeId"].ToString())
        {
            case "1":
                custDealServiceDao.UpdateConsultationStauts(this.txt_Object_Id.Text);
                break;
            case "2":
                custDealServiceDao.UpdateComplanintsStatus(this.txt_Object_Id.Text);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 检查日期，不能超过今日
    /// </summary>
    private bool ComparerDate()
    {
        //检查执行日期是否晚于今日
        int result = System.DateTime.Compare(DateTime.Parse(txt_real_Execute_DT.Text), DateTime.Now);
        // The parsed date is midnight when no time is typed, and it is compared with the current
        // time including hours. So today's date is earlier than now and passes, while tomorrow's
        // is later and is rejected. Text that is not a date throws FormatException.
        if (result > 0)
        {
            this.lab_DTAlert.Visible = true;
            return true;
        }
        else
        {
            // Hiding the label on success clears an alert left from an earlier failed attempt.
            this.lab_DTAlert.Visible = false;
            return false;
        }
    }
}
