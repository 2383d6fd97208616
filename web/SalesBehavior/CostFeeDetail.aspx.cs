/*
 * Adds or edits one row of a cost-fee table kept in session under "fee_detail", inside a modal
 * dialog. On first load it registers the customer, contract and new-opportunity dialogs and binds
 * fee types. Unless op is "new", it also fills the controls from the row at "rowindex". The
 * customer and contract pickers leave their result in session, and their click handlers reset the
 * customer, reload the opportunity list through InitOpp and re-register the dialog URLs with the
 * new customer key. Save checks the amount and that the customer still exists, writes the row,
 * puts the table back in session and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities.SalesBehavior;

public partial class SalesBehavior_CostFeeDetail : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // These boxes are filled only by the selection dialogs and the code that reads their
            // results, so typing into them is blocked.
            txtcust.Attributes["readOnly"] = "readOnly";
            txtContractNo.Attributes["readOnly"] = "readOnly";
            // Today's date is only the default: in edit mode initControls overwrites it with the
            // row's date.
            txtoccurDate.Text = DateTime.Now.ToShortDateString();
            ShowModalDialog2(btnSeachCust, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=single&&isUpdate=y", 863, 660, true);
            // The contract dialog is registered without a customer key here; once a customer is
            // known it is re-registered with custkey.
            ShowModalDialog2(btnSearchContract, "SalesBehavior_SelectContract", "SalesBehavior/SelectContract.aspx", 850, 700, true);
            UIHelper.BindCodesToDdl(ddlfeetype, "FeeTpye_CD", false);
            // A missing op is also not "new", so initControls runs for it as well.
            if (Request["op"]!="new")
            {
                initControls();
            }
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=&saleskey=", 630, 390, true);
        }
    }

    private void initControls()
    {
        // Without a session table the controls keep their defaults.
        DataTable fee_detail = (DataTable)Session["fee_detail"];
        if (fee_detail != null)
        {
            // rowindex comes from the query string and must be a valid index into fee_detail.Rows.
            int rowIndex = Method.FixToInt(Request["rowindex"].Trim());
            txtoccurDate.Text = Method.FixToDateTime(fee_detail.Rows[rowIndex]["SCI_COSTS_DT"].ToString().Trim()).ToShortDateString();
            txtcust.Text = fee_detail.Rows[rowIndex]["SCI_CUST_KEY_Name"].ToString().Trim();
            CID.Value = fee_detail.Rows[rowIndex]["SCI_CUST_KEY"].ToString().Trim();
            // The opportunity list must be rebuilt before SelectedValue is set on ddlopp, or the
            // saved key would not be among its items.
            InitOpp(CID.Value.Trim());
            // When the row has no opportunity name and the list has no "Nocost" placeholder, a
            // placeholder is put first; built from text alone, its value equals its text.
            if (fee_detail.Rows[rowIndex]["SCI_REFF_KEY_Name"].ToString() == "" && ddlopp.Items.FindByValue("Nocost") == null)
            {
                ddlopp.Items.Insert(0, new ListItem(GetMutillanguage("SalesBehavior_CustChanceSub")));
            }
            ddlopp.SelectedValue = fee_detail.Rows[rowIndex]["SCI_REFF_KEY"].ToString().Trim();
            ddlfeetype.SelectedValue = fee_detail.Rows[rowIndex]["SCI_COSTS_TYPE"].ToString().Trim();
            txtfee.Amount = Method.FixToDec(fee_detail.Rows[rowIndex]["SCI_COSTS_AMT"].ToString().Trim());
            txtfeedetail.Text = fee_detail.Rows[rowIndex]["SCI_REMARK"].ToString().Trim();
            //后添加 合同
            txtContractNo.Text = fee_detail.Rows[rowIndex]["SCI_SC_NO"].ToString().Trim();
            // Narrows contract selection to the loaded customer.
            ShowModalDialog2(btnSearchContract, "SalesBehavior_SelectContract", "SalesBehavior/SelectContract.aspx?custkey=" + CID.Value, 850, 700, true);
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Without a session table nothing is written, but the window still closes with returnValue
        // true.
        DataTable fee_detail = (DataTable)Session["fee_detail"];
        if (fee_detail != null)
        {
            //金额不溢出验证
            try
            {
                // Empty, non-numeric or out-of-range text makes Convert.ToDecimal throw; the catch
                // below shows the same too-big message.
                decimal TxtMoneyVal = Convert.ToDecimal(txtfee.Text.Trim());
                decimal maxAmount = 922337203685476;
                // Example: 922337203685476 is accepted, 922337203685477 is rejected.
                if (TxtMoneyVal > maxAmount)
                {
                    DisplayClientMessage(GetMutillanguageForScript("SalesBehavior_FeeExpense") + " " + GetMutillanguageForScript("COMMON_TooBig"));
                    return;
                }
            }
            catch
            {
                DisplayClientMessage(GetMutillanguageForScript("SalesBehavior_FeeExpense") + " " + GetMutillanguageForScript("COMMON_TooBig"));
                return;
            }

            //客户是否存在
            CustBLL bll = new Lorrolio.CRMS.BLL.CustomerResource.CustBLL();
            // The customer is checked again at save time, so one removed after selection stops the
            // save and closes the dialog.
            Cust cust = bll.SearchCustByKey(CID.Value.Trim());
            if (cust == null)
            {
                DisplayClientMessageByLanKey("COMMON_Message_CustHasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }

            // "new" appends a row and "edit" overwrites the row at rowindex; any other op writes
            // no row, though the table is still stored and the window closed.
            if (Request["op"].Trim() == "new")
            {
                DataRow dr = fee_detail.NewRow();
                dr["SCI_CUST_KEY_Name"] = txtcust.Text.Trim();
                dr["SCI_CUST_KEY"] = CID.Value.Trim();
                dr["SCI_REFF_KEY"] = ddlopp.SelectedValue.Trim();
                dr["SCI_REFF_KEY_Name"] = ddlopp.SelectedItem.Text.Trim();
                dr["SCI_REMARK"] = txtfeedetail.Text.Trim();
                dr["SCI_COSTS_TYPE"] = ddlfeetype.SelectedValue.Trim();
                dr["SCI_COSTS_TYPE_Name"] = ddlfeetype.SelectedItem.Text.Trim();
                // Amount and date go into the row as the trimmed text, not as parsed values.
                dr["SCI_COSTS_AMT"] = txtfee.Text.Trim();
                dr["SCI_COSTS_DT"] = txtoccurDate.Text.Trim();
                dr["SCI_SC_NO"] = txtContractNo.Text.Trim();
                fee_detail.Rows.Add(dr);
            }
            else if (Request["op"].Trim() == "edit")
            {
                int rowIndex = Method.FixToInt(Request["rowindex"].Trim());
                DataRow dr = fee_detail.Rows[rowIndex];
                dr["SCI_CUST_KEY_Name"] = txtcust.Text.Trim();
                dr["SCI_CUST_KEY"] = CID.Value.Trim();
                dr["SCI_REFF_KEY"] = ddlopp.SelectedValue.Trim();
                dr["SCI_REFF_KEY_Name"] = ddlopp.SelectedItem.Text.Trim();
                dr["SCI_REMARK"] = txtfeedetail.Text.Trim();
                dr["SCI_COSTS_TYPE"] = ddlfeetype.SelectedValue.Trim();
                dr["SCI_COSTS_TYPE_Name"] = ddlfeetype.SelectedItem.Text.Trim();
                dr["SCI_COSTS_AMT"] = txtfee.Text.Trim();
                dr["SCI_COSTS_DT"] = txtoccurDate.Text.Trim();
                dr["SCI_SC_NO"] = txtContractNo.Text.Trim();
                // Re-registers the contract dialog with the current customer key.
                ShowModalDialog2(btnSearchContract, "SalesBehavior_SelectContract", "SalesBehavior/SelectContract.aspx?custkey=" + CID.Value, 850, 700, true);
            }

            Session["fee_detail"] = fee_detail;
        }
        ExecuteClientFunction("window.returnValue=true;window.close()");
    }

    private void InitOpp(string cust_key)
    {
        OpportunityBL bll = new OpportunityBL();
        DataTable dt= new DataTable();
        dt = bll.GetCustAllOpportunity(cust_key, " top 10 ");
        // With no opportunities the list holds one placeholder whose value is "Nocost", the value
        // initControls looks for.
        if (dt.Rows.Count == 0)
        {
            ddlopp.Items.Clear();
            ddlopp.Items.Add(new ListItem(GetMutillanguage("SalesBehavior_CustChanceSub"), "Nocost"));
            return;
        }

        // Binding replaces the existing items, with SRF_SUBJECT as text and SRF_KEY as value.
        ddlopp.DataSource = dt;
        ddlopp.DataTextField = "SRF_SUBJECT";
        ddlopp.DataValueField = "SRF_KEY";
        ddlopp.DataBind();
    }
    protected void ibtnOpporNew_Click(object sender, ImageClickEventArgs e)
    {
        if (Session["TempChanceKey"] != null)
        {
            // A key left in session under TempChanceKey is selected if it belongs to the current
            // customer.
            string key = Session["TempChanceKey"].ToString();
            OpportunityBL bll = new OpportunityBL();
            DataTable dt = new DataTable();
            dt = bll.GetCustAllOpportunity(CID.Value, " top 10 ");
            // The list is rebound only if the key is among the returned rows; single quotes are
            // doubled for the Select filter, so O'Brien becomes 'O''Brien'.
            if (dt != null && dt.Rows.Count > 0 && dt.Select("SRF_KEY='" + key.Replace("'", "''") + "'").Length > 0)
            {
                ddlopp.DataSource = dt;
                ddlopp.DataTextField = "SRF_SUBJECT";
                ddlopp.DataValueField = "SRF_KEY";
                ddlopp.DataBind();
                ListItem li = ddlopp.Items.FindByValue(key);
                if (li != null) li.Selected = true;
            }
            // The key is removed whether or not it matched, so a later postback won't reselect it.
            Session.Remove("TempChanceKey");
        }
    }
    protected void btnSeachCust_Click(object sender, EventArgs e)
    {
        if (Session["SearchCust"] != null)
        {
            Cust cust = (Cust)Session["SearchCust"];
            txtcust.Text = cust.CUS_NM_LINE;
            CID.Value = cust.CUST_KEY;
            // An empty key clears the opportunity list instead of querying it.
            if (CID.Value != "")
                InitOpp(CID.Value.Trim());
            else
                ddlopp.Items.Clear();
            // The contract box is cleared so a contract chosen for the earlier customer is not
            // kept.
            txtContractNo.Text = "";
            // Both dialogs are re-registered so they open with the newly chosen customer key.
            ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + CID.Value + "&saleskey=", 630, 390, true);
            ShowModalDialog2(btnSearchContract, "SalesBehavior_SelectContract", "SalesBehavior/SelectContract.aspx?custkey=" + CID.Value, 850, 700, true);
        }
    }
    protected void btnSearchContract_Click(object sender, EventArgs e)
    {
        if (Session["SearchContract"] != null)
        { 
            //此处取其订单的客户
            Contract contract = Session["SearchContract"] as Contract;
            txtContractNo.Text = contract.SC_NO;
            orderBL bllOrder = new orderBL();
            orderData orderD = bllOrder.GetModel(contract.SC_ORDER_NO);
            // If that order is not found, the customer fields keep their earlier values while the
            // contract number changes.
            if (orderD != null)
            {
                CID.Value = orderD.SO_CUST_KEY;
                txtcust.Text = orderD.SO_CUST_NAME;
                if(CID.Value!="")
                    InitOpp(CID.Value.Trim());
                else
                    ddlopp.Items.Clear();
            }
            ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + CID.Value + "&saleskey=", 630, 390, true);
            ShowModalDialog2(btnSearchContract, "SalesBehavior_SelectContract", "SalesBehavior/SelectContract.aspx?custkey=" + CID.Value, 850, 700, true);
            // Removing the result keeps a later click from reusing this contract.
            Session.Remove("SearchContract");
        }
    }


}
