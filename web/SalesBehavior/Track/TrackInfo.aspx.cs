/*
 * Drives a dialog that either creates a new sales track record or edits an existing one, depending
 * on the operate query value. On first load in Create mode it issues a new number into labNO and
 * may prefill the customer from SaleCustNo; otherwise it loads the record named by leadNo through
 * TrackLogic and fills every field. Choosing a customer, from the query string or from the search
 * dialog, goes through FillCustInfo, which fills the referral number and employee that
 * btnSave_Click later requires. Saving gathers the fields into a Hashtable keyed by column name,
 * calls CreateTrack or UpdateTrack, updates the customer's active date and may add a reminder
 * through WakeLogic.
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

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SalesBehavior_Track_TrackInfo : PageBase
{
    /// <summary>
    /// A new page instance is built for each request, so these objects hold no state between
    /// postbacks; everything the save needs is read back from the controls.
    /// </summary>
    Lorrolio.CRMS.BLL.SalesBehavior.TrackLogic track = new Lorrolio.CRMS.BLL.SalesBehavior.TrackLogic();
    Lorrolio.CRMS.BLL.Customer cust = new Lorrolio.CRMS.BLL.Customer();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The search button opens the customer search dialog; on postback ibtnSearch_Click
            // reads the chosen customer from CustomerInfoByKey.
            PageBase.ShowModalDialog(ibtnSearch, "CUST_SERCHE_CUST", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600);
            UIHelper.BindCodesToDdl(drpTrackType, "AXS_OFFER_METHOD", false);

            if (Request.QueryString["operate"] == "Create")
            {
                // The number is issued before saving and shown to the user; btnSave_Click passes
                // this same labNO value to CreateTrack as the record's key.
                labNO.Text = IDGenerator.GetID("5");
                // Result fields are hidden when creating, because btnSave_Click only reads the
                // result text and date in Edit mode.
                resultInfo.Style["display"] = "none";
                resultDate.Style["display"] = "none";
                if (Request.QueryString["SaleCustNo"] != null)
                {
                    string custNo = Request.QueryString["SaleCustNo"];
                    CustomerDO cdo = cust.GetCustomerInfoByCustKey(custNo);
                    FillCustInfo(cdo);
                }
            }
            else
            {
                // Any operate value other than Create, including none, loads the record here;
                // btnSave_Click also updates for any value but Create, yet it reads result fields
                // only when the value is exactly Edit.
                labNO.Text = Request.QueryString["leadNo"];

                DataTable dt = track.GetUpdateInfo(labNO.Text);
                // Only exactly one row fills the form; with zero or several rows the fields stay
                // empty while labNO still shows leadNo.
                if (dt.Rows.Count == 1)
                {
                    txtCustName.Text = Method.GetStringVaule(dt.Rows[0]["cus_nm_line"]);
                    txtTrackDate.Value = Method.GetStringVaule(dt.Rows[0]["sl_sche_dt"]);
                    txtTrackTheme.Text = Method.GetStringVaule(dt.Rows[0]["sl_lead_title"]);
                    txtTrackContent.Text = Method.GetStringVaule(dt.Rows[0]["sl_lead_content"]);
                    txtResult.Text = Method.GetStringVaule(dt.Rows[0]["sl_result_cd"]);
                    txtDescript.Text = Method.GetStringVaule(dt.Rows[0]["sl_result_content"]);
                    txtResultDate.Value = Method.GetStringVaule(dt.Rows[0]["sl_result_dt"]);

                    ddlLinkMan.DataTextField = "ccm_name";
                    ddlLinkMan.DataValueField = "ccm_key";
                    // The contacts of the record's customer must be bound before the stored
                    // sl_ccm_key is selected, because SelectedValue can only pick an item already
                    // in the list.
                    ddlLinkMan.DataSource = track.GetLinkManOfCust(Method.GetStringVaule(dt.Rows[0]["sl_cust_key"]));
                    ddlLinkMan.DataBind();
                    ddlLinkMan.SelectedValue = Method.GetStringVaule(dt.Rows[0]["sl_ccm_key"]);
                    labTel.Text = Method.GetStringVaule(dt.Rows[0]["ccm_tel"]);
                    labAddress.Text = Method.GetStringVaule(dt.Rows[0]["cus_addr_line1"]);
                    labSalesTheme.Text = Method.GetStringVaule(dt.Rows[0]["srf_subject"]);
                    labCustNo.Text = Method.GetStringVaule(dt.Rows[0]["sl_cust_key"]);
                    labEmployeeNo.Text = Method.GetStringVaule(dt.Rows[0]["sl_emp_no"]);
                    labSalesNo.Text = Method.GetStringVaule(dt.Rows[0]["sl_ref_key"]);
                    string trackType = Method.GetStringVaule(dt.Rows[0]["sl_lead_type_cd"]);
                    // The type list was bound from the code table on this load, so the stored type
                    // code can be selected from it.
                    drpTrackType.SelectedValue = trackType;

                    ShowEditInfo();
                }
            }
        }
    }

    /// <summary>
    /// Points EditInfo1 at the audit columns of the SALES_LEAD row whose SL_KEY equals leadNo;
    /// TrackView uses the same settings.
    /// </summary>
    private void ShowEditInfo()
    {
        EditInfo1.CreateBy = "SL_CREATE_BY";
        EditInfo1.CreateDate = "SL_CREATE_DT";
        EditInfo1.EditBy = "SL_LST_MAINT_BY";
        EditInfo1.EditDate = "SL_LST_MAINT_DT";
        EditInfo1.TableName = "SALES_LEAD";
        EditInfo1.NoField = "SL_KEY";
        EditInfo1.RowType = RowType.OpenTable;
        EditInfo1.LabelStyle = "width:80px;text-align: right;";
        EditInfo1.NoFieldValue = Request.QueryString["leadNo"];
    }
    protected void ibtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // CustomerInfoByKey holds the customer picked in the search dialog; FillCustInfo ignores
        // it when it is null.
        FillCustInfo(CustomerInfoByKey);
    }

    /// <summary>
    /// Does nothing for a null customer. Otherwise it fills the customer labels, takes referral
    /// data from the first "referrl" row, rebinds the contact list, then clears CustomerInfoByKey
    /// and warns when the sales number or the employee is missing.
    /// </summary>
    private void FillCustInfo(CustomerDO custInfo)
    {
        if (custInfo != null)
        {
            labCustNo.Text = custInfo.Custkey;
            labAddress.Text = custInfo.CustAddress;
            txtCustName.Text = custInfo.CustName;

            // GetRelationInfo returns one DataSet holding both the "referrl" and "contactman"
            // tables, and it is disposed once both are read; a null DataSet leaves the old
            // referral and contact values in place.
            using (DataSet ds = track.GetRelationInfo(custInfo.Custkey))
            {
                if (ds != null)
                {
                    DataTable dt = ds.Tables["referrl"];
                    // With several referrals only the first row is used; with none, the three
                    // labels are cleared so btnSave_Click will refuse to save.
                    if (dt.Rows.Count >= 1)
                    {
                        labSalesTheme.Text = Method.GetStringVaule(dt.Rows[0]["srf_subject"]);
                        labSalesNo.Text = Method.GetStringVaule(dt.Rows[0]["srf_no"]);
                        labEmployeeNo.Text = Method.GetStringVaule(dt.Rows[0]["srf_emp_id"]);
                    }
                    else
                    {
                        labSalesTheme.Text = "";
                        labSalesNo.Text = "";
                        labEmployeeNo.Text = "";
                    }
                    DataTable contactMen = ds.Tables["contactman"];
                    if (contactMen.Rows.Count >= 1)
                    {
                        ddlLinkMan.DataTextField = "ccm_name";
                        ddlLinkMan.DataValueField = "ccm_key";
                        ddlLinkMan.DataSource = contactMen;
                        ddlLinkMan.DataBind();

                        // After binding, the first contact is selected by default, so its phone
                        // number is shown to match.
                        labTel.Text = Method.GetStringVaule(contactMen.Rows[0]["ccm_tel"]);
                    }
                    else
                    {
                        // A single empty item keeps the list non-empty, so SelectedValue gives an
                        // empty contact key when saving.
                        ddlLinkMan.Items.Clear();
                        ddlLinkMan.Items.Add("");
                        labTel.Text = "";
                    }
                }
            }

            // Clearing the shared value stops a later postback from filling the same customer
            // again.
            CustomerInfoByKey = null;
            // Only one warning is shown, and a missing sales number is reported before a missing
            // employee; btnSave_Click applies the same checks in the same order.
            if (labSalesNo.Text == "")
            {
                DisplayClientMessageByKey("SB_ERROR_TRACK");
            }
            else if (labEmployeeNo.Text == "")
            {
                DisplayClientMessageByKey("SB_ERROR2_TRACK");
            }

        }
    }

    /// <summary>
    /// Validates the form, builds the column-to-value record and then creates or updates. Every
    /// failed check returns before anything is written.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        //查询该客户是否与当前用户有销售关系
        if (labSalesNo.Text == "")
        {
            DisplayClientMessageByKey("SB_ERROR_TRACK");
            return;
        }
        if (labEmployeeNo.Text == "")
        {
            DisplayClientMessageByKey("SB_ERROR2_TRACK");
            return;
        }

        // Without a track type the save stops silently, with no message.
        if (drpTrackType.SelectedValue == "")
        {
            return;
        }

        // SL_STATUS is true only for an edit whose result text is non-empty, so a newly created
        // record always has a false status.
        bool status = false;
        Hashtable record = new Hashtable();
        record.Add("SL_EMP_NO", labEmployeeNo.Text);
        record.Add("SL_CUST_KEY", labCustNo.Text);
        record.Add("SL_CCM_KEY", ddlLinkMan.SelectedValue);
        record.Add("SL_REF_KEY", labSalesNo.Text);
        record.Add("SL_SCHE_DT", txtTrackDate.Value);
        record.Add("SL_LEAD_TYPE_CD", drpTrackType.SelectedValue);
        // Free text is trimmed and passed through FilterChar before storing; the title and content
        // are treated the same way.
        record.Add("SL_LEAD_TITLE", Method.FilterChar(txtTrackTheme.Text.Trim()));
        record.Add("SL_LEAD_CONTENT", Method.FilterChar(txtTrackContent.Text.Trim()));

        if (Request.QueryString["operate"] == "Edit")
        {
            Alertdate.Text = "";
            // A result needs a result date. For example, result text "done" with an empty date
            // sets Alertdate and stops the save.
            if (txtResult.Text.Trim() != "" && txtResultDate.Value == "")
            {
                Alertdate.Text = "接触结果必须有接触时间";
                return;
            }
            // A non-empty result date must not lie in the future; ComparerDate shows lab_DTalert
            // and returns true when it does.
            if (txtResultDate.Value.Equals("") == false)
            {
                if (ComparerDate() == true)
                {
                    return;
                }
            }
            // Result columns are added only in Edit mode, so a created record's Hashtable never
            // contains these keys.
            record.Add("SL_RESULT_DT", txtResultDate.Value);
            record.Add("SL_RESULT_CD", Method.FilterChar(txtResult.Text.Trim()));
            record.Add("SL_RESULT_CONTENT", Method.FilterChar(txtDescript.Text.Trim()));
            if (txtResult.Text.Trim() != "")
            {
                status = true;
            }
        }
        record.Add("SL_STATUS", status);

        if (Request.QueryString["operate"] == "Create")
        {
            // The signed-in user's EmployeeID is passed as well as the record and the number
            // issued on load.
            if (track.CreateTrack(record, UserInfo.EmployeeID, labNO.Text))
            {
                if (chkCreateWake.Checked)
                {
                    // A failed reminder is reported but does not undo the track record, which is
                    // already saved.
                    Lorrolio.CRMS.BLL.SalesBehavior.WakeLogic wake = new Lorrolio.CRMS.BLL.SalesBehavior.WakeLogic();
                    try
                    {
                        string wakeText = "接触编号 " + labNO.Text + " 提醒你与客户 " + txtCustName.Text + " 预约" ;
                        // On create, the reminder goes to the signed-in user; the update path
                        // below addresses it to labEmployeeNo.
                        wake.CreateWake(UserInfo.EmployeeID, labNO.Text, wakeText, labCustNo.Text , txtTrackDate.Value );
                    }
                    catch
                    {
                        DisplayClientMessage("消息提醒创建失败!");
                    }
                }
                // The dialog stays open for another entry: a new number is issued and the contact,
                // phone, address and sales subject are cleared, while the customer name, customer
                // number, sales number and employee keep their values.
                cust.UpdateCustActiveDate(labCustNo.Text, DateTime.Now);
                ExecuteClientFunction("ShowOnGoing()");
                labNO.Text = IDGenerator.GetID("5");
                labTel.Text = "";
                labSalesTheme.Text = "";
                labAddress.Text = "";
                ddlLinkMan.Items.Clear();
                ddlLinkMan.Items.Add("");
            }
            else
            {
                DisplayClientMessageByKey("COMMON_MESSAGE_NEW_FAILED");
            }
            
        }
        else
        {
            // Updates the record whose key is the leadNo shown in labNO.
            if (track.UpdateTrack(record, labNO.Text,UserInfo.EmployeeID))
            {
                cust.UpdateCustActiveDate(labCustNo.Text,DateTime.Now);
                if (chkCreateWake.Checked)
                {
                    Lorrolio.CRMS.BLL.SalesBehavior.WakeLogic wake = new Lorrolio.CRMS.BLL.SalesBehavior.WakeLogic();
                    try
                    {
                        string wakeText = "接触编号 " + labNO.Text + " 提醒你与客户 " + txtCustName.Text + " 预约";
                        wake.CreateWake(labEmployeeNo.Text, labNO.Text, wakeText, labCustNo.Text, txtTrackDate.Value);
                    }
                    catch
                    {
                        DisplayClientMessage("消息提醒创建失败!");
                    }
                }

                DisplayClientMessageByKey("COMMON_MESSAGE_UPDATE");
                // The parent list is refreshed so it shows the edited values.
                PageBase.RefreshParentPage ();
            }
            else
            {
                DisplayClientMessageByKey("COMMON_MESSAGE_UPDATE_FAILED");
            }
        }
    }
    /// <summary>
    /// Returns true when the result date is later than now. For example, tomorrow's date gives
    /// Compare &gt; 0, shows lab_DTalert and stops the save; today's earlier time gives false and
    /// hides the alert. DateTime.Parse uses the current culture and throws FormatException on text
    /// it cannot read.
    /// </summary>
    private bool ComparerDate()
    {
        DateTime StartDate = DateTime.Parse(txtResultDate.Value);
        int result = DateTime.Compare(StartDate, DateTime.Now);
        if(result>0)
        {
             lab_DTalert.Visible = true;
              return true;       
        }
        else
        {
             lab_DTalert.Visible = false;
              return false;
        }

    }

    /// <summary>
    /// Choosing another contact reloads that contact's phone number.
    /// </summary>
    protected void ddlLinkMan_SelectedIndexChanged(object sender, EventArgs e)
    {
        labTel.Text = track.GetCCMTel(ddlLinkMan.SelectedValue);
    }
}
