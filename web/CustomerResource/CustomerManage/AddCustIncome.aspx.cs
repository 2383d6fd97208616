/*
 * Adds, edits or shows one customer income record, depending on the Action query value: ADD, EDIT,
 * or anything else (view). Page_Load fills both code lists through Initialize before
 * LoadIncomeInfo selects the stored codes, and ViewincomeInfo reuses that load before swapping the
 * inputs for labels. The customer key, income key and mode are kept in ViewState so btnSave_Click
 * can still use them on postback. It builds a data row from the inputs, then inserts or updates it
 * and refreshes the customer's activity date.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL.CustomerResource;
using System.Text;

namespace UI
{
    public partial class CustomerResource_CustomerManage_AddCustIncome : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // An expiry of -1 marks the response as already expired, so the browser requests the
            // form again instead of showing a cached copy.
            Response.Expires = -1;
            if (!IsPostBack)
            {
                // Initialize must come before LoadIncomeInfo, because loading selects stored codes
                // among the items that Initialize binds.
                Initialize();
                if (Request.QueryString["Action"] != null && Request.QueryString["Action"].ToString().Equals("ADD"))
                {
                    ViewState["Action"] = "ADD";
                }
                else if (Request.QueryString["Action"] != null && Request.QueryString["Action"].ToString().Equals("EDIT"))
                {
                    ViewState["Action"] = "EDIT";
                    ViewState["IncomeKey"] = Request.QueryString["IncomeKey"];
                    LoadIncomeInfo(Convert.ToInt32(Request.QueryString["IncomeKey"]));
                }
                else
                {
                    ViewState["Action"] = "VIEW";
                    // With no IncomeKey in the query, Convert.ToInt32 of a null string gives 0, so
                    // the lookup runs with key 0.
                    ViewincomeInfo(Convert.ToInt32(Request.QueryString["IncomeKey"]));

                }
                if (Request.QueryString["CustKey"] == null)
                {
                    // The response ends here, so none of the settings below are applied and
                    // ViewState never receives a CustKey.
                    Response.Write("未提供客户编号参数");
                    Response.End();
                    return;
                }
                // eiInfo receives the names of the creator, editor, key and table columns, plus
                // the current key value (empty when adding).
                eiInfo.CreateBy = "CI_CREATE_BY";
                eiInfo.CreateDate = "CI_CREATE_DT";
                eiInfo.EditBy = "CI_LST_MAINT_BY";
                eiInfo.EditDate = "CI_LST_MAINT_DT";
                eiInfo.NoField = "CI_KEY";
                eiInfo.NoFieldValue = Request.QueryString["IncomeKey"] == null ? "" : Request.QueryString["IncomeKey"].ToString();
                eiInfo.TableName = "CUST_INCOME";
                eiInfo.RowType = RowType.EditContact;
                eiInfo.LabelStyle = "width:auto;text-align: left;";
                ViewState["CustKey"] = Request.QueryString["CustKey"];
            }
            // The message is cleared on every request, so an error shows only on the postback that
            // produced it.
            lblMsg.Text = string.Empty;
        }

        /// <summary>
        /// 查看收入信息
        /// </summary>
        /// <param name="IncomeKey"></param>
        protected void ViewincomeInfo(int IncomeKey)
        {
            // The editable controls are filled first because every label below copies its text
            // from the control it replaces.
            LoadIncomeInfo(IncomeKey);
            ddlIncomeType.Visible = false;
            lblType.Text = ddlIncomeType.SelectedItem.Text;
            txtIncomeAmount.Visible = false;
            lblIncomeAmount.Text = txtIncomeAmount.Text;
            txtEffDate.Visible = false;
            lblEfDate.Text = txtEffDate.Text;
            txtTopIncome.Visible = false;
            lblTopIncome.Text = txtTopIncome.Text;
            txtBottomIncome.Visible = false;
            lblBottomAmount.Text = txtBottomIncome.Text;
            ddlIncomeSource.Visible = false;
            lblIncomeSource.Text = ddlIncomeSource.SelectedItem.Text;
            // Without the save button a viewed record cannot reach btnSave_Click.
            btnSave.Visible = false;
        }

        /// <summary>
        /// 加载主界面时候直接加载信息
        /// </summary>
        protected void LoadIncomeInfo(int IncomeKey)
        {
            CustIncome cs = new CustIncome();
            CustIncomeData CustIncomeData = cs.GetCustIncomeInfoByKey(IncomeKey);
            // When no row comes back, the controls keep the defaults that Initialize set.
            if (CustIncomeData != null && CustIncomeData.Tables[0].Rows.Count > 0)
            {
                // The selection is cleared before a match is marked, so a DropDownList never has
                // two selected items, which it refuses to render.
                ddlIncomeType.SelectedIndex = -1;
                ListItem itemSelect = ddlIncomeType.Items.FindByValue(CustIncomeData.CiIncTypCd.ToString());
                if (itemSelect != null)
                {
                    itemSelect.Selected = true;
                }
                txtIncomeAmount.Text = CustIncomeData.CiIncTotAmt.ToString();
                txtTopIncome.Text = CustIncomeData.CiIncHighAmt.ToString();
                txtBottomIncome.Text = CustIncomeData.CiIncLowAmt.ToString();
                // 1900-01-01 stands for "no date": btnSave_Click stores it when the date box does
                // not convert, and here it is shown as an empty box.
                if (CustIncomeData.CiIncEffDt == Convert.ToDateTime("1900-01-01"))
                {
                    txtEffDate.Text = string.Empty;
                }
                else
                {
                    txtEffDate.Text = CustIncomeData.CiIncEffDt.ToShortDateString();
                }
                ddlIncomeSource.SelectedIndex = -1;
                itemSelect = ddlIncomeSource.Items.FindByValue(CustIncomeData.CiIncSrcCd.ToString());
                if (itemSelect != null)
                {
                    itemSelect.Selected = true;
                }
            }
        }

        /// <summary>
        /// 加载收入信息及状态
        /// </summary>
        protected void Initialize()
        {
            // Both lists are filled from the code sets named by the second argument, and their
            // first entry is preselected.
            UIHelper.BindCodesToDdl(ddlIncomeType, "CI_INC_TYP_CD", false);
            ddlIncomeType.SelectedIndex = 0;
            UIHelper.BindCodesToDdl(ddlIncomeSource, "CI_INC_SRC_CD", false);
            ddlIncomeSource.SelectedIndex = 0;
            // The date box opens the client-side calendar() script when it gets focus.
            txtEffDate.Attributes.Add("onfocus", "calendar()");
        }

        protected void txtContactTel_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 保存收入信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            CustIncomeData custIncomeData = new CustIncomeData();
            custIncomeData.NewRow();
            custIncomeData.CiCustKey = ViewState["CustKey"].ToString();
            // The selected value is converted to a short, matching the short that short.Parse
            // gives for the source code below.
            custIncomeData.CiIncTypCd = Convert.ToInt16(ddlIncomeType.SelectedValue);
            decimal incomeAmount = 0.00m;
            // When the total does not parse, its fallback checks whether txtIncomeAmount is
            // empty. If neither branch applies, the field keeps whatever NewRow gave it.
            if (decimal.TryParse(txtIncomeAmount.Text, out incomeAmount))
                custIncomeData.CiIncTotAmt = incomeAmount;
            else if (txtIncomeAmount.Text.Trim().Equals(string.Empty))
                custIncomeData.CiIncTotAmt = 0.00m;

            // The high and low amounts follow the same rule as the total: a number parses, blank
            // gives 0.00, and other text keeps the new row's value.
            if (decimal.TryParse(txtTopIncome.Text.Trim(), out incomeAmount))
                custIncomeData.CiIncHighAmt = incomeAmount;
            else if (txtTopIncome.Text.Trim().Equals(string.Empty))
                custIncomeData.CiIncHighAmt = 0.00m;

            if (decimal.TryParse(txtBottomIncome.Text.Trim(), out incomeAmount))
                custIncomeData.CiIncLowAmt = incomeAmount;
            else if (txtBottomIncome.Text.Trim().Equals(string.Empty))
                custIncomeData.CiIncLowAmt = 0.00m;

            custIncomeData.CiIncSrcCd = short.Parse(ddlIncomeSource.SelectedValue.Trim());
            try
            {
                // An empty or malformed date makes Convert.ToDateTime throw; for example "" falls
                // to the catch and is stored as 1900-01-01, which reloads as a blank box.
                custIncomeData.CiIncEffDt = Convert.ToDateTime(txtEffDate.Text);
            }
            catch
            {
                custIncomeData.CiIncEffDt = Convert.ToDateTime("1900-01-01");
            }
            // The maintenance stamp is set on every save, but the creator fields only for ADD, so
            // an edit leaves the creator untouched.
            custIncomeData.CiLstMaintDt = System.DateTime.Now;
            custIncomeData.CiLstMaintBy = GetCurrentAgent();
            CustIncome custIncome = new CustIncome();
            Lorrolio.CRMS.BLL.Customer dalCust = new Lorrolio.CRMS.BLL.Customer();
            try
            {
                // Only ADD and EDIT save anything; in view mode the save button is hidden.
                if (ViewState["Action"].ToString().Equals("ADD"))
                {
                    custIncomeData.CiCreateBy = GetCurrentAgent();
                    custIncomeData.CiCreateDt = System.DateTime.Now;
                    custIncome.InsertCustIncome(custIncomeData);

                    //更新客户活跃度
                    dalCust.UpdateCustActiveDate(ViewState["CustKey"].ToString(), DateTime.Now);

                    // If the user cancels the confirm, the window closes; otherwise it stays open
                    // with cleared inputs for another entry.
                    StringBuilder confirmStr0 = new StringBuilder("<script> if(!confirm('新增客户收入成功,是否继续?')) window.close();</script>");
                    // Both branches use the key "ConfirmContinueKey", so at most one of these
                    // scripts is registered per response.
                    if (!ClientScript.IsStartupScriptRegistered("ConfirmContinueKey"))
                    {
                        ClientScript.RegisterStartupScript(typeof(string), "ConfirmContinueKey", confirmStr0.ToString());
                    }
                    // Action stays ADD in ViewState, so the next save inserts another row for the
                    // same customer.
                    Clear();
                }
                else if (ViewState["Action"].ToString().Equals("EDIT"))
                {
                    // The key saved in ViewState during the first load names the row to update on
                    // every later postback.
                    custIncomeData.CiKey = Convert.ToInt32(ViewState["IncomeKey"]);
                    custIncome.ModifCustIncomInfo(custIncomeData);

                    //更新客户活跃度
                    dalCust.UpdateCustActiveDate(ViewState["CustKey"].ToString(), DateTime.Now);

                    StringBuilder confirmStr1 = new StringBuilder("<script> alert('修改客户收入成功');window.close();</script>");
                    if (!ClientScript.IsStartupScriptRegistered("ConfirmContinueKey"))
                    {
                        ClientScript.RegisterStartupScript(typeof(string), "ConfirmContinueKey", confirmStr1.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from the insert, the update or the activity-date update appears
                // here in red; an insert or update that already finished is not reversed.
                lblMsg.Text = ex.Message;
                lblMsg.ForeColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// 保存成功后清除
        /// </summary>
        protected void Clear()
        {
            ddlIncomeType.SelectedIndex = 0;
            ddlIncomeSource.SelectedIndex = 0;
            txtIncomeAmount.Text = string.Empty;
            // The effective date is reset to today, not left blank.
            txtEffDate.Text = DateTime.Now.ToShortDateString();
            txtTopIncome.Text = string.Empty;
            txtBottomIncome.Text = string.Empty;
        }

        /// <summary>
        /// Returns the logged-in employee's ID, or "Admin" when there is no user or the ID is
        /// empty; the result fills both the creator and maintainer fields.
        /// </summary>
        protected string GetCurrentAgent()
        {
            if (UserInfo == null || string.IsNullOrEmpty(UserInfo.EmployeeID))
            {
                return "Admin";
            }
            return UserInfo.EmployeeID;
        }
    }
}
