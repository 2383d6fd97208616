/*
 * Builds the form for creating a sales opportunity, or for editing an existing one named by the
 * salesNum query value. On first load, Page_Load fills the customer, phase and importance lists
 * and may preselect a customer passed as CustKey. It then either loads the stored record (edit
 * mode) or takes a fresh opportunity number from IDGenerator. Picking a customer, from the list or
 * the search dialog, runs FilterCust and BindInfoForCust, which set the owning employee and the
 * contact labels. btnAdd_Click packs the fields into a Hashtable for Sales and, for users in a
 * sales role, reveals the trace, quotation and order dialogs.
 */
#region

using System;
using System.Collections;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerData;

#endregion

public class SalesBehavior_SalesChance_CreateNewSale : PageBase, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlHead Head1;
    protected TextBox txtChanceNumber;
    protected TextBox txtTheme;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected DropDownList ddlCustomer;
    protected ImageButton ibtnSearch;
    protected CustomValidator CustomValidator1;
    protected Label lblLinkMan;
    protected Label lblTel;
    protected Label lblAddress;
    protected Label lblType;
    protected Label lblForm;
    protected HtmlTable htmTableInfo;
    protected TextBox txtAdscription;
    protected TextBox txtWill;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected TextBox txtDescription;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected DropDownList ddlImportance;
    protected TextBox txtIntending;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected TextBox txtPercent;
    protected RequiredFieldValidator RequiredFieldValidator5;
    protected RegularExpressionValidator RegularExpressionValidator2;
    protected DropDownList ddlPhase;
    protected Usercontrols_EditInfo EditInfo1;
    protected Button btnAdd;
    protected Button btnCancel;
    protected Button btnAssign;
    protected HtmlInputButton btnTrace;
    protected HtmlInputButton btnQuotation;
    protected HtmlInputButton btnOrder;
    protected HtmlInputHidden hidEmployeeID;
    protected HtmlForm form1;

    /// <summary>
    /// Business object behind every list, lookup, create and update call on this page.
    /// </summary>
    private readonly Sales sales = new Sales();
    /// <summary>
    /// Used only to resolve the CustKey query value into a customer record.
    /// </summary>
    private readonly Customer custbal = new Customer();

    public string linkMan = "";


    public string linkTel = "";


    public string address = "";


    public string custType = "";


    public string custForm = "";

    /// <summary>
    /// Set from the CustKey query value on first load. A new page instance serves each request, so
    /// it is empty on postbacks. btnAdd_Click uses its own local custKey taken from the list, not
    /// this field.
    /// </summary>
    public string custKey = "";

    /// <summary>
    /// All setup runs on the first request only. On postbacks the controls keep their values and
    /// items through view state, so rebinding here would discard the user's choices.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
            return;
        ddlCustomer.DataTextField = "CUS_NM_LINE";
        ddlCustomer.DataValueField = "cust_key";
        ddlCustomer.DataSource = sales.GetCustDataForDDL(UserInfo.EmployeeID, User_ID);
        ddlCustomer.DataBind();
        // A blank entry with value "-1" sits at index 0 so no customer starts selected. That is
        // why customers added later are inserted at index 1, just below it.
        ddlCustomer.Items.Insert(0, new ListItem("", "-1"));

        ddlPhase.DataTextField = "cde_code_descr";
        ddlPhase.DataValueField = "cde_code_num";
        DataTable dtPhase = sales.InitPhaseDDL();
        // Runs over the cde_code_descr column before binding, so the list shows whatever text this
        // leaves in that column; the same is done for importance.
        GetMutillanguageDataTable(dtPhase, "cde_code_descr");
        ddlPhase.DataSource = dtPhase;
        ddlPhase.DataBind();

        ddlImportance.DataTextField = "cde_code_descr";
        ddlImportance.DataValueField = "cde_code_num";
        DataTable dtImportance = sales.InitImportanceDDL();
        GetMutillanguageDataTable(dtImportance, "cde_code_descr");
        ddlImportance.DataSource = dtImportance;
        ddlImportance.DataBind();
        if (Request["CustKey"] != null)
        {
            custKey = Request["CustKey"].ToString();
            CustomerDO obj = custbal.GetCustomerInfoByCustKey(custKey);
            // Only a customer that resolves to a record is selected. An unknown CustKey leaves the
            // blank entry chosen.
            if (obj != null)
            {
                BindInfoForCust(obj.Custkey);
                // The list holds only customers returned for this employee and user. A customer
                // outside it is inserted at index 1 so it can still be shown as selected.
                if (ddlCustomer.Items.FindByValue(obj.Custkey) == null)
                {
                    ddlCustomer.Items.Insert(1, new ListItem(obj.CustName, obj.Custkey));
                    ddlCustomer.SelectedIndex = 1;
                }
                else {
                    // The selection is cleared first because a DropDownList refuses to render with
                    // two items marked Selected.
                    ddlCustomer.SelectedIndex = -1;
                    ddlCustomer.Items.FindByValue(obj.Custkey).Selected = true;
                }
                // Called after the selection so the owner fields match the chosen customer.
                FilterCust(obj.Custkey);
                // Cleared after use, as ibtnSearch_Click also does, so a stale customer is not
                // picked up by a later search click.
                CustomerInfoByKey = null;
            }
        }
        // Users allowed to pick employees start with themselves as owner; hidEmployeeID holds the
        // ID that is actually saved.
        if (Authorization.Validate(User_ID, Function.FIND_EMPLOYEE, Operate.Add))
        {
            txtAdscription.Text = UserInfo.EmployeeName;
            hidEmployeeID.Value = UserInfo.EmployeeID;
        }
        // The matching click handlers later read the chosen customer from CustomerInfoByKey and
        // the chosen employee from Session["EmployeeExtend"].
        ShowModalDialog(ibtnSearch, "CUST_SERCHE_CUST", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600, true);
        ShowModalDialog(btnAssign, "SB_FIND_EMPLOYEE", "SystemSetting/EmployeeSelect.aspx?Sales=true", 800, 600, true);
        btnCancel.Attributes.Add("onclick", "Close()");
        // The assign button appears only for users with the add right on SALE_ASSIGN.
        btnAssign.Visible = Authorization.Validate(User_ID, Function.SALE_ASSIGN, Operate.Add);

        // The same operate=Edit test in btnAdd_Click decides between UpdateInfo and CreateNew, so
        // both must see the same query string.
        if (Request.QueryString["operate"] == "Edit")
        {
            string strNum = Request.QueryString["salesNum"];
            DataTable dtbl = sales.GetUpdateInfo(strNum);

            txtChanceNumber.Text = Method.GetStringVaule(dtbl.Rows[0]["ChanceNumber"]);
            txtAdscription.Text = Method.GetStringVaule(dtbl.Rows[0]["Adscription"]);
            hidEmployeeID.Value = Method.GetStringVaule(dtbl.Rows[0]["emp_id"]);
            txtDescription.Text = Method.GetStringVaule(dtbl.Rows[0]["Description"]);
            // Reformats the stored amount to two decimals, e.g. "1234.5" becomes "1234.50". The
            // conversion uses the current culture.
            txtIntending.Text = Convert.ToDecimal(Method.GetStringVaule(dtbl.Rows[0]["Intending"])).ToString("0.00");
            txtPercent.Text = Method.GetStringVaule(dtbl.Rows[0]["Percents"]);
            txtTheme.Text = Method.GetStringVaule(dtbl.Rows[0]["Theme"]);
            txtWill.Text = Method.GetStringVaule(dtbl.Rows[0]["Will"]);
            ddlImportance.Items.FindByValue(Method.GetStringVaule(dtbl.Rows[0]["Importance"])).Selected = true;
            ddlPhase.Items.FindByValue(Method.GetStringVaule(dtbl.Rows[0]["Phase"])).Selected = true;

            // Same insert-at-index-1 approach as the CustKey branch, for a stored customer missing
            // from this user's list; its name comes from the CustName column.
            ListItem li = ddlCustomer.Items.FindByValue(Method.GetStringVaule(dtbl.Rows[0]["Customer"]));
            if (li == null) {
                ddlCustomer.Items.Insert(1, new ListItem(Method.GetStringVaule(dtbl.Rows[0]["CustName"]), Method.GetStringVaule(dtbl.Rows[0]["Customer"])));
                ddlCustomer.SelectedIndex = 1;
            }
            else {
                ddlCustomer.SelectedValue=li.Value;
            }
            // FilterCust is not called in edit mode, so the owner stays the stored emp_id rather
            // than being recomputed from the customer.
            BindInfoForCust(ddlCustomer.SelectedValue);
            // Number, theme and customer are fixed once the opportunity exists; only the remaining
            // fields can change.
            txtChanceNumber.Enabled = false;
            txtTheme.Enabled = false;
            ddlCustomer.Enabled = false;
            ibtnSearch.Enabled = false;
            // Assigning is possible only while the stored record has no owner.
            btnAssign.Enabled = hidEmployeeID.Value == "";
            // Each follow-up dialog receives the customer key as SaleCustNo.
            if (Authorization.ValidateSales(User_ID) || Authorization.VaildateSalesManager(User_ID))
            {
                ShowModalDialog2(btnTrace, "SB_NEW_TRACK", "SalesBehavior/Track/TrackInfo.aspx?operate=Create&SaleCustNo=" + Method.GetStringVaule(dtbl.Rows[0]["Customer"]), 700, 500, true);
                ShowModalDialog2(btnOrder, "ORDER_CREATE", "MarketingManagement/Orders/CreateOrder.aspx?SaleCustNo=" + Method.GetStringVaule(dtbl.Rows[0]["Customer"]), 800, 600, true);
                ShowModalDialog2(btnQuotation, "QUOTATION_ADD", "CommonPage.aspx?Val=MarketingManagement/Usercontrols/Quotation.ascx?SaleCustNo=" + Method.GetStringVaule(dtbl.Rows[0]["Customer"]), 800, 500, true);
                btnTrace.Visible = true;
                btnQuotation.Visible = true;
                btnOrder.Visible = true;
            }
            ShowEditInfo();
        }
        else
        {

            // Generated only on first load. Postbacks keep the text through view state, so a
            // number is never drawn twice for one form.
            txtChanceNumber.Text = IDGenerator.GetID(ConstantEnum.AutoIDType.Opportunity);
        }
    }

    /// <summary>
    /// Points EditInfo1 at the SALES_REFERRL table, its audit columns and the row keyed by
    /// salesNum, so it can show who created and last changed this record.
    /// </summary>
    private void ShowEditInfo() {
        EditInfo1.CreateBy = "SRF_CREATE_BY";
        EditInfo1.CreateDate = "SRF_CREATE_DT";
        EditInfo1.EditBy= "SRF_LST_MAINT_BY";
        EditInfo1.EditDate = "SRF_LST_MAINT_DT";
        EditInfo1.TableName = "SALES_REFERRL";
        EditInfo1.NoField = "SRF_NO";
        EditInfo1.RowType = RowType.SALE;
        EditInfo1.LabelStyle = "width:100px;text-align: right;";
        EditInfo1.NoFieldValue = Request.QueryString["salesNum"];
    }

    /// <summary>
    /// Owner first, then contact labels. The check afterwards calls the client DisableCreateSale()
    /// when this customer still has an unfinished opportunity. Choosing the blank entry passes
    /// "-1", not "", so BindInfoForCust still queries and clears the labels only if no row comes
    /// back.
    /// </summary>
    protected void ddlCustomer_SelectedIndexChanged(object sender, EventArgs e)
    {
        FilterCust(ddlCustomer.SelectedValue);
        BindInfoForCust(ddlCustomer.SelectedValue);


        if ( sales.ExistNotCompletedSaleChange(ddlCustomer.SelectedValue))
        {
            ExecuteClientFunction("DisableCreateSale()");
        }
        
    }


    /// <summary>
    /// The owner sent to Sales is the hidden employee ID, not the displayed name in txtAdscription.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        string chanceNumber = txtChanceNumber.Text.Trim();
        string theme = txtTheme.Text.Trim();
        string will = txtWill.Text.Trim();
        string description = txtDescription.Text.Trim();
        string intending = txtIntending.Text.Trim();
        string percent = txtPercent.Text.Trim();
        string adscription = hidEmployeeID.Value;  
        string phase = ddlPhase.SelectedValue;
        string importance = ddlImportance.SelectedValue;
        string custKey = ddlCustomer.SelectedValue;
        // These key names are what Sales.UpdateInfo and Sales.CreateNew read, so renaming one here
        // breaks the save.
        var salesInfo = new Hashtable
                            {
                                {"chanceNumber", chanceNumber},
                                {"theme", theme},
                                {"custKey", custKey},
                                {"adscription", adscription},
                                {"will", will},
                                {"description", description},
                                {"importance", importance},
                                {"intending", intending},
                                {"percent", percent},
                                {"phase", phase},
                                {"createby",UserInfo.EmployeeID},
                                {"lstMaintBy",UserInfo.EmployeeID},
                                {"lstMaintDt",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}
                            };
        if (Request.QueryString["operate"] == "Edit")
        {
            // Only a return of exactly 1 counts as a successful update. On success the parent page
            // is refreshed so its list shows the change.
            if (sales.UpdateInfo(salesInfo, UserInfo.EmployeeID) == 1)
            {
                DisplayClientMessageByKey("COMMON_MESSAGE_UPDATE");
                RefreshParentPage();
            }
            else
            {

                DisplayClientMessageByKey("COMMON_MESSAGE_UPDATE_FAILED");
            }
        }
        else
        {
            // CreateNew results: 1 and 2 are both treated as success; 0 shows the generic failure;
            // -1 shows a fixed message for a customer with an unfinished opportunity. Any other
            // value shows nothing.
            switch (sales.CreateNew(salesInfo, UserInfo.EmployeeID))
            {
                case 1:
                    {
                        if (Authorization.ValidateSales(User_ID) || Authorization.VaildateSalesManager(User_ID))
                        {
                            ShowModalDialog2(btnTrace, "SB_NEW_TRACK", "SalesBehavior/Track/TrackInfo.aspx?operate=Create&SaleCustNo="+custKey, 700, 500, true);
                            ShowModalDialog2(btnOrder, "ORDER_CREATE", "MarketingManagement/Orders/CreateOrder.aspx?SaleCustNo="+custKey, 800, 600, true);
                            ShowModalDialog2(btnQuotation, "QUOTATION_ADD", "CommonPage.aspx?Val=MarketingManagement/Usercontrols/Quotation.ascx?SaleCustNo=" + custKey, 800, 500, true);
                            btnTrace.Visible = true;
                            btnQuotation.Visible = true;
                            btnOrder.Visible = true;  
                            // Add is disabled only inside the sales-role check. The customer list
                            // and assign button are locked for everyone after a successful save.
                            btnAdd.Enabled = false;
                        }
                        ddlCustomer.Enabled = false;
                        btnAssign.Enabled = false;
                        // Case 1 confirms with an empty message, while case 2 passes a notice
                        // naming the assigned employee.
                        ExecuteClientFunction("ShowConform('')");
                    }
                    break;
                case 0:
                    {
                        DisplayClientMessageByKey("COMMON_MESSAGE_NEW_FAILED");
                    }
                    break;
                case -1:
                    {
                        DisplayClientMessage("该客户的销售机会尚未完成,新建失败!");
                    }
                    break;
                case 2:
                    {
                        if (Authorization.ValidateSales(User_ID) || Authorization.VaildateSalesManager(User_ID))
                        {
                            ShowModalDialog2(btnTrace, "SB_NEW_TRACK", "SalesBehavior/Track/TrackInfo.aspx?operate=Create&SaleCustNo=" + custKey, 700, 500, true);
                            ShowModalDialog2(btnOrder, "ORDER_CREATE", "MarketingManagement/Orders/CreateOrder.aspx?SaleCustNo=" + custKey, 800, 600, true);
                            ShowModalDialog2(btnQuotation, "QUOTATION_ADD", "CommonPage.aspx?Val=MarketingManagement/Usercontrols/Quotation.ascx?SaleCustNo=" + custKey, 800, 500, true);
                            btnTrace.Visible = true;
                            btnQuotation.Visible = true;
                            btnOrder.Visible = true;
                            btnAdd.Enabled = false;
                        }
                        ddlCustomer.Enabled = false;
                        btnAssign.Enabled = false;
                        // The message gets the employee's name only when txtAdscription holds
                        // text; otherwise ShowConform receives an empty string.
                        string mesg="";
                        if(txtAdscription.Text.Trim().Length>0)
                        {
                            mesg = "已发送消息至:";
                            mesg += txtAdscription.Text + " ";                            
                        }                        
                        // JavaScriptStringEncode escapes quotes and similar characters, so a name
                        // cannot break the single-quoted argument of ShowConform.
                        ExecuteClientFunction("ShowConform('"+System.Web.HttpUtility.JavaScriptStringEncode(mesg)+"')");                        
                    }
                    break;
            }
        }
        // Runs after every branch, including failed or rejected saves, always with the key
        // currently selected in the list.
        sales.UpdateCustActiveTime(custKey);

    }

    /// <summary>
    /// Fills the five contact labels from the first row returned for this customer and employee. An
    /// empty key or an empty result clears all five, so labels never show a previous customer's
    /// data.
    /// </summary>
    private void BindInfoForCust(string custKey)
    {
        if (custKey != "") {
            DataTable dt = sales.GetCustInfoFormDDL(custKey,UserInfo.EmployeeID);
            if (dt.Rows.Count > 0)
            {
                lblLinkMan.Text = Method.GetStringVaule(dt.Rows[0]["linkMan"]);
                lblTel.Text = Method.GetStringVaule(dt.Rows[0]["linkTel"]);
                lblAddress.Text = Method.GetStringVaule(dt.Rows[0]["address"]);
                lblType.Text = Method.GetStringVaule(dt.Rows[0]["custType"]);
                lblForm.Text = Method.GetStringVaule(dt.Rows[0]["custForm"]);
            }
            else {
                lblLinkMan.Text = "";
                lblTel.Text = "";
                lblAddress.Text = "";
                lblType.Text = "";
                lblForm.Text = "";
            }
        }
        else {
            lblLinkMan.Text = "";
            lblTel.Text = "";
            lblAddress.Text = "";
            lblType.Text = "";
            lblForm.Text = "";
        }
    }

    /// <summary>
    /// Sets the owner from the customer's employee rows. One row makes that employee the owner and
    /// locks assigning. No rows fall back to the current user, with assigning allowed, if they may
    /// pick employees; otherwise the owner is cleared. Two or more rows leave the owner fields and
    /// the assign button unchanged.
    /// </summary>
    private void FilterCust(string custKey)
    {
        // The using block disposes the DataTable once the owner fields are set.
        using (DataTable owners = sales.GetCustofEmployee(custKey))
        {
            if (owners.Rows.Count == 1)
            {
                txtAdscription.Text = Method.GetStringVaule(owners.Rows[0]["emp_name"]);
                hidEmployeeID.Value = Method.GetStringVaule(owners.Rows[0]["cus_emp_id"]);
                btnAssign.Enabled = false;
            }
            if (owners.Rows.Count == 0)
            {
                if (Authorization.Validate(User_ID, Function.FIND_EMPLOYEE, Operate.Add))
                {
                    txtAdscription.Text = UserInfo.EmployeeName;
                    hidEmployeeID.Value = UserInfo.EmployeeID;
                    btnAssign.Enabled = true;
                }
                else
                {
                    txtAdscription.Text = "";
                    hidEmployeeID.Value = "";
                }
                
            }

        }

    }

    /// <summary>
    /// The customer chosen in the search dialog arrives through CustomerInfoByKey; null means
    /// nothing was chosen and the form stays as it is. The steps mirror the CustKey branch of
    /// Page_Load, plus the unfinished-opportunity check.
    /// </summary>
    protected void ibtnSearch_Click(object sender, ImageClickEventArgs e) {

        CustomerDO customer = CustomerInfoByKey;
        if (customer != null) {
            BindInfoForCust(customer.Custkey);
            if (ddlCustomer.Items.FindByValue(customer.Custkey) == null) {
                ddlCustomer.Items.Insert(1, new ListItem(customer.CustName, customer.Custkey));
                ddlCustomer.SelectedIndex = 1;
            }
            else {
                ddlCustomer.SelectedIndex = -1;
                ddlCustomer.Items.FindByValue(customer.Custkey).Selected = true;
            }   
            FilterCust(customer.Custkey);

            if (sales.ExistNotCompletedSaleChange(customer.Custkey))
            {
                ExecuteClientFunction("DisableCreateSale()");
            }

            CustomerInfoByKey = null;
        }
    }
    /// <summary>
    /// Takes the employee picked in the employee dialog from session and writes both the shown name
    /// and the hidden ID that btnAdd_Click saves. Nothing changes when the session key is absent.
    /// </summary>
    protected void btnAssign_Click(object sender, EventArgs e) {
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend employee = Session["EmployeeExtend"] as EmployeeExtend;
            txtAdscription.Text = employee.Name;
            hidEmployeeID.Value = employee.EmployeeId;

        }
    }
}
