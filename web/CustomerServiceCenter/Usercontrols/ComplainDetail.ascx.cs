/*
 * On first load, checks that the user may read the customer consult module, then shows one
 * complaint, chosen by the CMPNO query string, in read-only labels and text boxes. The complaint's
 * customer, contact, code descriptions, complaint object and employee names each come from a
 * separate lookup. The execute flag decides whether the assigned employee or the recorded handling
 * content is shown, and a startup script tells the page which section to display. Last, the
 * edit-info control is pointed at the complaint table's audit columns for the same record.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Entities.CustomerServiceCenter;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL;

public partial class CustomerServiceCenter_Usercontrols_ComplainDetail : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request, not on postbacks.
        if (!IsPostBack)
        {
            // Without read permission a message is shown and nothing is loaded, so every field
            // stays blank.
            if (!Authorization.Validate(this.UserInfo.UserID, Function.MODULE_CUST_CONSULT_MNTN, Operate.READ))
            {
                DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("SYSTEM_PERMISSION_HAVENOT"));
                return;
            }
            LoadSavedConsu(Request.QueryString["CMPNO"]);
            DataBindEdit();
        }
        
        
    }

    /// <summary>
    /// 加载已经保存的留言信息
    /// </summary>
    protected void LoadSavedConsu(string cmpKey)
    {
        CustComplaintData ccd;
        CustComplaint cc = new CustComplaint();
        ccd = cc.GetModel(cmpKey);
        // With no matching complaint row the method stops here, before any label is filled or any
        // other lookup is made.
        if (ccd.Tables["CUST_COMPLAINTS"].Rows.Count <= 0)
        {
            return;
        }
        lblServiceNO.Text = ccd.CcmpCcmpNo;
        lblCustNO.Text = ccd.CcmpCustKey.ToString();
        // If formatting the creation date throws, the label keeps its current text and loading
        // goes on.
        try
        {
            lbComTime.Text = ccd.CcmpCreateDt.ToString();
        }
        catch
        {
        }

        LinkMan lm = new LinkMan();
        LinkManData lmd = lm.GetModel(ccd.CcmpCcmKey);

        Customer cust = new Customer();
        CustData cd = cust.SearchCustomerByKey(ccd.CcmpCustKey);

        lblCustName.Text = cd.CusNmLine;
        if (lmd != null)
        {
            lblContactName.Text = lmd.CcmName;
            lblContactPhone.Text = lmd.CcmTel;
        }
        lblAddress.Text = cd.CusAddrLine1;

        CodeDescription codeDesc = new CodeDescription();
        // The code category and the stored code value are passed together to get the display names
        // for type and urgency.
        lblType.Text = codeDesc.GetCodeDescrName("CCMP_COMP_TYPE_CD", Convert.ToString(ccd.CcmpTypeCd));
        lblUrgenceType.Text = codeDesc.GetCodeDescrName("CCN_EMER_CD", ccd.CcmpEmerCd.ToString());

        CustComplaintsObject cco = new CustComplaintsObject();
        lblObject.Text = cco.GetCompObjectName(ccd.CcmpCcmpNo);

        txtcontent.Text = ccd.CcmpContent;
        txtComments.Text = ccd.CcmpCustComments;


        Employee emp = new Employee();
        string userId;
        string pwd;
        EmployeeData empData;

        // When the flag is set, the handling employee's name is shown and showType('1') runs.
        // Otherwise the handling content is read from CUST_DEAL_SERVICE by type "2" and the
        // complaint number, and showType('2') runs. Both branches use the key "HiddenLine", so
        // only one script is registered.
        if (ccd.CcmpExecuteFg)
        {
            empData = emp.GetEmployeeById(ccd.CcmpDealEmpNo, out userId, out pwd);
            if (empData != null && empData.Tables[0].Rows.Count > 0)
            {
                lblToEmployee.Text = empData.EmpName;
            }
            else
            {
                lblToEmployee.Text = string.Empty;
            }
            this.Page.ClientScript.RegisterStartupScript(typeof(string), "HiddenLine", "<script>showType('1');</script>");
        }
        else
        {
            CustDealService cds = new CustDealService();
            CustDealServiceData cdsd = cds.GetModel("2", ccd.CcmpCcmpNo);
            if (cdsd.Tables["CUST_DEAL_SERVICE"].Rows.Count > 0)
            {
                txtResult.Text = cdsd.CdsDealContent;
            }
            this.Page.ClientScript.RegisterStartupScript(typeof(string), "HiddenLine", "<script>showType('2');</script>");

        }
        // The operator is the record's creator; the label is blank when no employee matches.
        empData = emp.GetEmployeeById(ccd.CcmpCreateBy, out userId, out pwd);
        if (empData != null && empData.Tables[0].Rows.Count > 0)
        {
            lblOperator.Text = empData.EmpName;
        }
        else
        {
            lblOperator.Text = string.Empty;
        }
    }

    /// <summary>
    /// Points EditInfo1 at the complaint table, its key column and its created and maintained
    /// columns, for the complaint number in CMPNO.
    /// </summary>
    private void DataBindEdit()
    {
        
        EditInfo1.CreateBy = "CCMP_CREATE_BY";
        EditInfo1.CreateDate = "CCMP_CREATE_DT";
        EditInfo1.EditBy = "CCMP_LST_MAINT_BY";
        EditInfo1.EditDate = "CCMP_LST_MAINT_DT";
        EditInfo1.TableName = "CUST_COMPLAINTS";
        EditInfo1.NoField = "CCMP_CCMP_NO";
        EditInfo1.RowType = RowType.ServerDataBase;
        EditInfo1.NoFieldValue = Request.QueryString["CMPNO"].ToString();

    }
}
