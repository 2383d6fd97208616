/*
 * Shows one customer consultation or complaint in a pop-up form and saves how it is being handled.
 * On the first request, Inita wires the client-side scripts and the employee picker, reads the
 * service type and record key from the query string, and calls LoadData. LoadData calls
 * GetConsultation or GetComplaints, which fill the form and lock it when the case is finished or
 * belongs to another handler. On Save, btn_Save_Click checks the required fields and SaveData
 * writes CUST_DEAL_SERVICE, sends the SMS notice, touches the customer's active date and may close
 * the source record. The page's state between steps is kept in ViewState: typeId, emp_Id and
 * Deal_Emp.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.CustomerServiceCenter;
using Lorrolio.CRMS.BLL.SMSService;

public partial class CustomerServiceCenter_Process_UIServicesProcess : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request loads data; on postback the controls keep their edited values, so
        // Save reads what the user typed.
        if (!IsPostBack)
        {
            Inita();
        }
    }
    private void Inita()
    {
        // Cancel closes the window in the browser, so its server-side Click handler has no work to
        // do.
        btn_Cancel.Attributes["onclick"] = "javascript:window.close();";
        rbt_Yes.Attributes["onclick"] = "executed('1');";
        rbt_No.Attributes["onclick"] = "executed('0');";
        txt_Intending_Execute_DT.Attributes["onclick"] = "calendar();";

        // The value is split on '|' and indexed up to segment 3, so it must have at least four
        // segments or the indexing throws; segment 2 is the service type and segment 1 is passed
        // on as the record key, e.g. "x|A|2|B" loads record "A" as a complaint.
        string typeObjectId = Request["typeId"];

        string emp_Id = typeObjectId.Split('|')[1];
        string typeid = typeObjectId.Split('|')[2];
        string objectId = typeObjectId.Split('|')[3];
        // SaveData reads this type back to choose the target table and SMS category, so it must
        // survive postbacks.
        ViewState["typeId"] = typeid;
        string mywhere = PageBase.GetHttpHostPath("/SystemSetting/EmployeeSelect.aspx?SearchType=search");
        // The find button opens the employee selector as a modal dialog; ImageButton1_Click then
        // picks the chosen employee out of Session.
        PageBase.ShowModalDialog(ibtn_Find_Custoemr, "选择执行人", mywhere, 800, 600, true);
        // The execute-type list must be filled before LoadData sets its SelectedValue from the
        // row.
        UIHelper.BindCodesToDdl(drp_Execute_Type, "CDE_TYPE_CD", false);      
        LoadData(typeid, emp_Id);
    }

    private void LoadData(string typeId, string objectId)
    {
        // "1" loads a consultation and "2" a complaint; any other type leaves the form blank, and
        // a later Save fails at the int.Parse of the unselected execute type or writes with no
        // matching handler.
        switch (typeId)
        {
            case "1":
                {
                    ltl_Service_Type.Text = "咨询信息";
                    GetConsultation(objectId);
                    break;
                }
            case "2":
                {
                    ltl_Service_Type.Text = "投诉信息";
                    GetComplaints(objectId);
                    break;
                }
            default:
                break;
        }

    }

    /// <summary>
    /// Fills the form from the first row of the complaint query and then applies the lock rules; an
    /// empty result leaves every field blank.
    /// </summary>
    private void GetComplaints(string objectId)
    {
        CustDealServiceDA serviceDA = new CustDealServiceDA();
        System.Data.DataTable dt = serviceDA.GetComplaintsBy(objectId);
        if (dt.Rows.Count > 0)
        {
            txt_Object_Id.Text = objectId;
            txt_Customer.Text = dt.Rows[0]["CUS_NM_LINE"].ToString();
            hid_CustKey.Value = dt.Rows[0]["CUST_KEY"].ToString();
            txt_Contact.Text = dt.Rows[0]["CCM_NAME"].ToString();
            txt_Contact_Phone.Text = dt.Rows[0]["CCM_TEL"].ToString();
            txt_Contact_Address.Text = dt.Rows[0]["CUS_ADDR_LINE1"].ToString();
            // The type and urgency lists get a single display-only item holding the stored text.
            drp_Cons_Type.Items.Add(new ListItem(dt.Rows[0]["CCN_CONS_TYPE_CD"].ToString()));
            drp_Emer_CD.Items.Add(new ListItem(dt.Rows[0]["CCN_EMER_CD"].ToString()));
            txt_Cons_Content.Text = dt.Rows[0]["CCMP_CONTENT"].ToString();
            txt_Create_By.Text = dt.Rows[0]["CREATE_BY"].ToString();
            txt_Create_DT.Text = ((DateTime)dt.Rows[0]["CCMP_CREATE_DT"]).ToString();

            txt_Process_Content.Text = dt.Rows[0]["CDS_DEAL_CONTENT"].ToString();
            // The direct bool casts need non-null flag columns; a DBNull value throws here.
            rbt_Yes.Checked = (bool)dt.Rows[0]["CDS_EXECUTE_FG"];
            rbt_No.Checked = rbt_Yes.Checked ? false : true;
            drp_Execute_Type.SelectedValue = dt.Rows[0]["Type_CD"].ToString();
            try
            {
                DateTime intendingDT = Convert.ToDateTime(dt.Rows[0]["CDE_EXEC_DT"]);
                // A stored 1900-1-1 is treated as no planned date and shown as today; any
                // conversion failure is swallowed and leaves the box unchanged.
                if (intendingDT.ToShortDateString() == "1900-1-1")
                {
                    txt_Intending_Execute_DT.Text = DateTime.Now.ToShortDateString();
                }
                else
                {
                    txt_Intending_Execute_DT.Text = Convert.ToDateTime(dt.Rows[0]["CDE_EXEC_DT"]).ToShortDateString();
                }
            }
            catch { }
            txt_Solution.Text = dt.Rows[0]["CDE_SOLUTION"].ToString();
            txt_Process_By.Text = dt.Rows[0]["EXECUTE_EMP"].ToString();
            // ViewState holds the executor that Save will write and the picker can replace it;
            // SessionState keeps the executor as loaded, which SaveData passes to the SMS call.
            ViewState["emp_Id"] = dt.Rows[0]["CDS_EXECUTE_EMP_NO"].ToString();
            SessionState["emp_Id"] = dt.Rows[0]["CDS_EXECUTE_EMP_NO"].ToString();
            // Once execution is flagged done, saving is blocked.
            bool valuee = (bool)dt.Rows[0]["CDE_EXEC_STAT_FG"];
            if (valuee == true)
            {
                btn_Save.Enabled = false;
            }
            this.chk_isCompleted.Checked = (bool)dt.Rows[0]["CDS_DEAL_FG"];
            this.ViewState["Deal_Emp"] = dt.Rows[0]["CDS_DEAL_EMP_NO"].ToString();
            // A case marked completed freezes all handling fields.
            if (this.chk_isCompleted.Checked == true)
            {
                txt_Process_Content.Enabled = false;
                this.drp_Execute_Type.Enabled = false;
                txt_Solution.Enabled = false;
                rbt_Yes.Enabled = false;
                rbt_No.Enabled = false;
                this.chk_isCompleted.Enabled = false;
                txt_Intending_Execute_DT.Enabled = false;
            }
            
            // Deal_Emp is never null here, because ToString on a DBNull gives ""; so a row with no
            // handler, or with a different one, makes the whole form read-only and disables Save
            // for the current user.
            if (ViewState["Deal_Emp"] != null && ViewState["Deal_Emp"].ToString() != base.UserInfo.EmployeeID)
            {
                txt_Process_Content.ReadOnly = true;
                this.drp_Execute_Type.Enabled = false;
                txt_Solution.ReadOnly = true;
                txt_Intending_Execute_DT.Enabled = false;
                rbt_Yes.Enabled = false;
                rbt_No.Enabled = false;
                this.chk_isCompleted.Enabled = false;
                this.ibtn_Find_Custoemr.Enabled = false;
                this.btn_Save.Enabled = false;
            }

            // Runs the same client script the "No" radio button triggers, so the page opens in the
            // not-executed layout.
            if (rbt_No.Checked)
            {
                this.ExecuteClientFunction("executed(0)");
            }
        }
    }


    /// <summary>
    /// Works like GetComplaints but for consultations: it reads the consultation columns and, in
    /// the completed case, makes the text boxes read-only instead of disabled.
    /// </summary>
    private void GetConsultation(string objectId)
    {
        CustDealServiceDA serviceDA = new CustDealServiceDA();
        System.Data.DataTable dt = serviceDA.GetConsultationBy(objectId);
        if (dt.Rows.Count > 0)
        {
            txt_Object_Id.Text = objectId;
            txt_Customer.Text = dt.Rows[0]["CUS_NM_LINE"].ToString();
            hid_CustKey.Value = dt.Rows[0]["CUST_KEY"].ToString();
            txt_Contact.Text = dt.Rows[0]["CCM_NAME"].ToString();
            txt_Contact_Phone.Text = dt.Rows[0]["CCM_TEL"].ToString();
            txt_Contact_Address.Text = dt.Rows[0]["CUS_ADDR_LINE1"].ToString();
            drp_Cons_Type.Items.Add(new ListItem(dt.Rows[0]["CCN_CONS_TYPE_CD"].ToString()));
            drp_Emer_CD.Items.Add(new ListItem(dt.Rows[0]["CCN_EMER_CD"].ToString()));
            txt_Cons_Content.Text = dt.Rows[0]["CCN_CONS_CONTENT"].ToString();
            txt_Create_By.Text = dt.Rows[0]["CREATE_BY"].ToString();
            txt_Create_DT.Text = ((DateTime)dt.Rows[0]["CCN_CREATE_DT"]).ToString();

            txt_Process_Content.Text = dt.Rows[0]["CDS_DEAL_CONTENT"].ToString();
            rbt_Yes.Checked = (bool)dt.Rows[0]["CDS_EXECUTE_FG"];
            rbt_No.Checked = rbt_Yes.Checked ? false : true;
            drp_Execute_Type.SelectedValue = dt.Rows[0]["Type_CD"].ToString(); 
            try
            {
                txt_Intending_Execute_DT.Text = ((DateTime)dt.Rows[0]["CDE_EXEC_DT"]).ToShortDateString();
                // The 1900-01-01 value, or any failure such as a null date, falls back to today,
                // unlike the complaint path, which leaves the box as it was on failure.
                if ((DateTime)dt.Rows[0]["CDE_EXEC_DT"] == DateTime.Parse("1900-01-01"))
                {
                    txt_Intending_Execute_DT.Text = DateTime.Now.Date.ToShortDateString();
                } 
            }
            catch
            {
                txt_Intending_Execute_DT.Text = DateTime.Now.Date.ToShortDateString();//默认当前日期
            }
            txt_Solution.Text = dt.Rows[0]["CDE_SOLUTION"].ToString();
            txt_Process_By.Text = dt.Rows[0]["EXECUTE_EMP"].ToString();
            ViewState["emp_Id"] = dt.Rows[0]["CDS_EXECUTE_EMP_NO"].ToString();
            SessionState["emp_Id"] = dt.Rows[0]["CDS_EXECUTE_EMP_NO"].ToString();
            bool valuee = (bool)dt.Rows[0]["CDE_EXEC_STAT_FG"];
            if (valuee == true)
            {
                btn_Save.Enabled = false;
                // For consultations, finished execution also stops the completed box from being
                // changed.
                this.chk_isCompleted.Enabled = false;
            }
            this.chk_isCompleted.Checked = (bool)dt.Rows[0]["CDS_DEAL_FG"];
            this.ViewState["Deal_Emp"] = dt.Rows[0]["CDS_DEAL_EMP_NO"].ToString();
            if (this.chk_isCompleted.Checked == true)
            {
                txt_Process_Content.ReadOnly = true;
                this.drp_Execute_Type.Enabled = false;
                txt_Solution.ReadOnly = true;
                txt_Intending_Execute_DT.Enabled = false;
                rbt_Yes.Enabled = false;
                rbt_No.Enabled = false;
                this.chk_isCompleted.Enabled = false;
            }

            if (ViewState["Deal_Emp"] != null && ViewState["Deal_Emp"].ToString() != base.UserInfo.EmployeeID)
            {
                txt_Process_Content.ReadOnly = true;
                this.drp_Execute_Type.Enabled = false;
                txt_Solution.ReadOnly = true;
                txt_Intending_Execute_DT.Enabled = false;
                rbt_Yes.Enabled = false;
                rbt_No.Enabled = false;
                this.chk_isCompleted.Enabled = false;
                this.ibtn_Find_Custoemr.Enabled = false;
                this.btn_Save.Enabled = false;
            }

            if (rbt_No.Checked)
            {
                this.ExecuteClientFunction("executed(0)");
            }
        }
    }

    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // Each missing required field aborts the save silently, with no message and no parent
        // refresh.
        if (txt_Process_Content.Text.Trim().Length == 0)
        {
            return;
        }
        string procContent = UIHelper.CorrectText(txt_Process_Content.Text);
        string isExecuted = rbt_Yes.Checked ? "1" : "0";

        string solution = string.Empty;
        string procEmpId = string.Empty;
        string intendingDT = string.Empty;

        // int.Parse rejects a non-numeric selection and normalizes the value, e.g. "03" becomes
        // "3".
        string execType = int.Parse(drp_Execute_Type.SelectedValue).ToString();
        string isCompleted = chk_isCompleted.Checked ? "1" : "0";//处理标识
        // Solution, executor and planned date are required and collected only when execution is
        // "Yes"; otherwise they stay empty strings for SaveData.
        if (rbt_Yes.Checked)
        {
            if (txt_Solution.Text.Trim().Length == 0)
            {
                return;
            }
            solution = UIHelper.CorrectText(txt_Solution.Text);
            if (txt_Process_By.Text.Trim().Length == 0)
            {
                return;
            }
            // emp_Id comes from the loaded row or from the employee picked in ImageButton1_Click.
            procEmpId = ViewState["emp_Id"].ToString();
            if (txt_Intending_Execute_DT.Text.Trim().Length == 0)
            {
                return;
            }
            intendingDT = UIHelper.CorrectText(txt_Intending_Execute_DT.Text);
        }

        SaveData(procContent, isExecuted, solution, procEmpId, intendingDT, execType, isCompleted);

        // The opener page is refreshed only after a save has been attempted.
        RefreshParentPage();
    }

    private void SaveData(string procContent, string isExecute, string solution,
        string procBy, string intendingDT, string execType, string isCompleted)
    {
        // Builds one UPDATE for the service row, matched by object type and object number, with
        // single quotes in the number doubled.
        StringBuilder updateStr = new StringBuilder("UPDATE CUST_DEAL_SERVICE SET ");
        updateStr.Append("CDS_EXECUTE_FG=" + isExecute);
        // With no executor chosen the column is left out, so the stored executor stays as it was.
        if (procBy.Length > 0)
        {
            updateStr.Append(",CDS_EXECUTE_EMP_NO = '" + procBy + "'");
        }
        // The saving user always becomes the handler, so from then on other users get the
        // read-only form.
        updateStr.Append(",CDS_DEAL_EMP_NO = '" + base.UserInfo.EmployeeID);
        updateStr.Append("',CDE_TYPE_CD = " + execType);
        updateStr.Append(",CDE_SOLUTION ='" + solution + "' ,CDS_DEAL_CONTENT='" + procContent
            + "',CDE_EXEC_DT='" + intendingDT + "',CDS_LST_MAINT_BY ='" + base.UserInfo.EmployeeID
            + "', CDS_LST_MAINT_DT ='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' ,CDS_DEAL_FG= " + isCompleted + " , CDS_DEAL_DT = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            + "'  WHERE cds_object_type_Cd =" + int.Parse(ViewState["typeId"].ToString()).ToString() + " AND cds_object_no='" + txt_Object_Id.Text.Replace("'", "''") + "';");
        
        CustDealServiceDA serviceDA = new CustDealServiceDA();
        serviceDA.UpdateConsultation(updateStr.ToString());

        SMSServiceBLL serviceBLL = new SMSServiceBLL();

        // After the row update, each type sends its SMS under its own category, stamps the
        // customer's active date, and, when the case is completed, closes the source record.
        switch (ViewState["typeId"].ToString())
        {
            case "1":
                serviceBLL.ProcessSendSMS(isExecute, procBy, base.UserInfo.EmployeeID, "Cust_Consultation", txt_Object_Id.Text,
                    SessionState["emp_Id"].ToString());
                Customer custBLL = new Customer();
                custBLL.UpdateCustActiveDate(hid_CustKey.Value, DateTime.Now);
                // Completed without execution closes the record through the data-access method;
                // completed with execution sets status 2 and stamps the answer time directly.
                if (isExecute == "0" && isCompleted == "1")
                {
                    serviceDA.UpdateConsultationStauts(txt_Object_Id.Text);
                }
                if (isExecute == "1" && isCompleted == "1")
                {
                    string updata = "update CUST_CONSULTATION set CCN_STATUS_CD = 2,CCN_ANSWER_DT ='" 
                        + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")  + "' where CCN_CONS_NO = '{0}'";
                    updata = string.Format(updata, txt_Object_Id.Text.Replace("'", "''"));
                    serviceDA.UpdateConsultation(updata);
                }
                break;
            case "2":
                serviceBLL.ProcessSendSMS(isExecute, procBy, base.UserInfo.EmployeeID, "Cust_Complaints", txt_Object_Id.Text,
                    SessionState["emp_Id"].ToString());
                Customer custBLL2 = new Customer();
                custBLL2.UpdateCustActiveDate(hid_CustKey.Value, DateTime.Now);
                if (isExecute == "0" && isCompleted == "1")
                {
                    serviceDA.UpdateComplanintsStatus(txt_Object_Id.Text);
                }
                if (isExecute == "1" && isCompleted == "1")
                {
                    string updata = "update CUST_COMPLAINTS set CCMP_STATUS_CD = 2 ,CCMP_DEAL_DT ='" 
                        + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where CCMP_CCMP_NO = '{0}'";
                    updata = string.Format(updata, txt_Object_Id.Text.Replace("'", "''"));
                    // UpdateConsultation runs whatever SQL text it is given, so it also serves the
                    // complaints table.
                    serviceDA.UpdateConsultation(updata);
                }
                break;
            default: break;
        }
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // The picker dialog leaves its choice in Session; it is copied into the form and removed,
        // so a later click does not reuse a stale selection.
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend employeeExtend = Session["EmployeeExtend"] as EmployeeExtend;
            txt_Process_By.Text = employeeExtend.Name;
            ViewState["emp_Id"] = employeeExtend.EmployeeId;
            Session.Remove("EmployeeExtend");
        }
    }
}
