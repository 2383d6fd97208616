/*
 * Prefills and saves a customer visit record for one customer. The first load stores the operation
 * type and customer id in ViewState. It then fills the form from customer details for a new visit,
 * or from the existing visit for edit and view-only modes, and binds the satisfaction list. Saving
 * reads those ViewState values back, inserts or updates the visit, and refreshes the opening page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.DAL.CustomerServiceCenter;
using Lorrolio.CRMS.Entities;
/// <summary>
/// CustomerServiceCenter_Process_UICustVisitOP 的摘要说明
/// </summary>
public class CustomerServiceCenter_Process_UICustVisitOP : PageBase
{
    protected TextBox txt_Customer;
    protected TextBox txt_Contact_Tel;
    protected TextBox txt_Visit_DT;
    protected TextBox txt_CreateBy;
    protected TextBox txt_Content;
    protected DropDownList drp_Satisfaction;
    protected Button btn_Save;
    protected Button btn_Cancel;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string opType="1";
            string custId = "CUST0047";
            // btn_Save_Click reads these ViewState entries on postback, when this block does not
            // run.
            this.ViewState["opType"] = opType;
            this.ViewState["custId"] = custId;
            this.ViewState["typeId"] = 2;
            // "1" prefills name and phone for a new visit, and "2" loads the existing visit for
            // editing. "3" loads it the same way but disables Save.
            switch (opType)
            {
                case "1":
                    CreateCustVisit(custId);
                    break;
                case "2":
                    UpdateCustVisit(custId);
                    break;
                case "3":
                    UpdateCustVisit(custId);
                    this.btn_Save.Enabled = false;
                    break;
            }
            this.txt_CreateBy.Text = this.UserInfo.EmployeeName;
            this.txt_Visit_DT.Attributes["onclick"] = "calendar();";
            this.btn_Cancel.Attributes["onclick"] = "javascript:window.close();";
            UIHelper.BindCodesToDdl(this.drp_Satisfaction, "CV_SATISFACTION", false);
        }
    }

    private void CreateCustVisit(string custId)
    {
        DataTable dtCustInfo = CustDealServiceDA.GetCustInfoByCUSTKEY(custId);
        // With no matching row the name and phone stay empty.
        if (dtCustInfo.Rows.Count > 0)
        {
            this.txt_Customer.Text = dtCustInfo.Rows[0]["CUS_NM_LINE"].ToString();
            this.txt_Contact_Tel.Text = dtCustInfo.Rows[0]["CUS_PHONE_NO"].ToString();
        }
    }

    private void UpdateCustVisit(string custId)
    {
        // Only the first row is used. A DBNull CV_VISIT_DT makes the DateTime cast throw
        // InvalidCastException.
        DataTable dtCustVisitInfo = CustDealServiceDA.GetCustVisitInfoBy(custId);
        if (dtCustVisitInfo.Rows.Count > 0)
        {
            this.txt_Customer.Text = dtCustVisitInfo.Rows[0]["CUS_NM_LINE"].ToString();
            this.txt_Contact_Tel.Text = dtCustVisitInfo.Rows[0]["CUS_PHONE_NO"].ToString();
            this.txt_Visit_DT.Text = ((DateTime)dtCustVisitInfo.Rows[0]["CV_VISIT_DT"]).ToShortDateString();
            this.txt_Content.Text = dtCustVisitInfo.Rows[0]["cv_content"].ToString();
            this.drp_Satisfaction.SelectedValue = dtCustVisitInfo.Rows[0]["CV_SATISFACTION"].ToString();
            // The update branch of btn_Save_Click reads cv_key back, so the key is present only
            // when a visit row was found here.
            this.ViewState["cv_key"] = dtCustVisitInfo.Rows[0]["CV_KEY"].ToString();
        }
    }

    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // An empty date or empty content ends the save with no message and no write.
        if (this.txt_Visit_DT.Text.Length == 0)
        {
            return;
        }
        if (this.txt_Content.Text.Length == 0)
        {
            return;
        }

        string opType = this.ViewState["opType"].ToString();

        string visit_DT = this.txt_Visit_DT.Text;
        // The text is passed through CorrectText and then cut to its first 500 characters, so 620
        // resulting characters are stored as 500.
        string content = UIHelper.CorrectText(this.txt_Content.Text).Length > 500 ? UIHelper.CorrectText(this.txt_Content.Text).Substring(0, 500) : UIHelper.CorrectText(this.txt_Content.Text);
        string staisfaction = this.drp_Satisfaction.SelectedValue;

        switch (opType)
        {
            case "1":
                // The new row gets a key from IDGenerator.GetID("F") and the date with single
                // quotes doubled. The satisfaction value goes in unquoted, followed by the current
                // employee id and the current time formatted as yyyy-MM-dd HH:mm:ss.
                string custVisit = "INSERT INTO cust_Visit(CV_KEY,CV_CUST_KEY,CV_VISIT_DT,CV_SATISFACTION,CV_CONTENT,CV_CREATE_BY,CV_CREATE_DT) VALUES('" + IDGenerator.GetID("F") + "','" + this.ViewState["custId"].ToString() + "','" + visit_DT.Replace("'", "''") + "'," + staisfaction + ",'" + content + "'," + this.UserInfo.EmployeeID.ToString() + ",'" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')";
                CustDealServiceDA.ExecuteCmdText(custVisit);
                break;
            case "2":
                //保存
                CustDealServiceDA.UpdateCustVisit(this.ViewState["cv_key"].ToString(), this.ViewState["custId"].ToString(), visit_DT, staisfaction, content);
                break;
            // View-only mode writes nothing but still reaches the parent refresh below.
            case "3":
                break;

            default:
                break;
        }

        // The refresh runs for every operation type once both required fields were filled.
        PageBase.RefreshParentPage();
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
    }
}
