/*
 * Edits one row of a customer-group test list that is kept in Session as a DataTable and shared
 * with the page that opens this dialog. Page_Load reads the OP query value. For EDIT it finds the
 * row whose column 7 matches RowGuid and copies that row into the form; for NEW it only sets a
 * default status text. ibtnSearch_Click takes a newly chosen group from Session, refuses
 * duplicates and recomputes the test quantity. btnOK_Click validates the form, writes the row back
 * into the table, clears the current group and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerResource;

public partial class MarketAnalysis_AddTestCustGroup : PageBase
{
    private CodeDescription codeDescr = new CodeDescription();

    /// <summary>
    /// 当前选中的客户群
    /// </summary>
    /// <value>The customer group.</value>
    private CustomerGroup CustGroup
    {
        // Holds the group being edited or just chosen; it is kept in Session so it survives
        // postbacks, and it is set to null after a successful save.
        get { return (CustomerGroup)Session["__SearchCustGroup"]; }
        set { Session["__SearchCustGroup"] = value; }
    }

    /// <summary>
    /// 特殊活动成员客户群Grid datasource
    /// </summary>
    /// <value>The dt grid datasource.</value>
    private DataTable GvCustGroupListDataSource
    {
        // Row layout used throughout this page: 0 is the CustomerGroup object, 1 the percent, 2
        // the test count, 3 the start date, 4 the end date, 5 the status code, 6 the status text
        // and 7 the row GUID string.
        get { return (Session["gvCustGroupListDataSource"] as DataTable); }
        set { Session["gvCustGroupListDataSource"] = value; }
    }

    #region UI Events

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Both NEW and EDIT are matched after upper-casing, so lower-case values work too; any
            // other value leaves the form blank.
            string OP = Request.QueryString["OP"].ToUpper();

            ViewState.Remove("hasSave");

            if (OP == "NEW")
            {
                txtTestStatus.Text = GetMutillanguage(codeDescr.GetCodeDescrName("PCGR_STATUS_FLG", "0"));
            }

            if (OP == "EDIT")
            {
                string RowGuid = Request.QueryString["RowGuid"];

                DataTable dt = GvCustGroupListDataSource;
                CustomerGroup cg;
                foreach (DataRow dr in dt.Rows)
                {
                    // Rows are matched by the GUID assigned in btnOK_Click, and only the first
                    // match is loaded.
                    if (dr[7].ToString() == RowGuid)
                    {
                        cg = (CustomerGroup)dr[0];
                        CustGroup = cg;

                        txtCustGroupName.Text = cg.CG_GRP_DESC;
                        hdfCustGroupCustCount.Value = cg.CG_CUST_GRP_CNT.ToString();

                        txtTestPercent.Text = dr[1].ToString();
                        txtTestQty.Text = dr[2].ToString();
                        // Stored dates may be DBNull, which shows as an empty box; rows added by
                        // this page hold the trimmed date text instead.
                        txtStartDate.Text = dr[3] is DBNull ? "" : Convert.ToDateTime(dr[3]).ToShortDateString();
                        txtEndDate.Text = dr[4] is DBNull ? "" : Convert.ToDateTime(dr[4]).ToShortDateString();

                        hdfTestStatusCD.Value = dr[5].ToString();
                        txtTestStatus.Text = dr[6].ToString();

                        break;
                    }
                }
            }

            // The group name can only be set through the selection dialog that ibtnSearch opens.
            UIHelper.ChangeControlsEnable(txtCustGroupName, false);
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            ShowModalDialog2(ibtnSearch, "MarketAnalysis_SelectCustGroup", "SystemSetting/SelectCustGroup.aspx?SearchType=single", 800, 600, true);
        }
    }

    protected void ibtnSearch_Click(object sender, EventArgs e)
    {
        // The selection arrives under the key SearchCustGroup, which is separate from the
        // __SearchCustGroup key behind CustGroup. It is cleared once accepted, so a later click
        // does not apply it again.
        CustomerGroup targetCustGroup = Session["SearchCustGroup"] as CustomerGroup;
        if (targetCustGroup != null)
        {
            //客户群重复性判断
            DataTable dt = GvCustGroupListDataSource;
            CustomerGroup cgItem;
            // A group already present in any row, including the row being edited, is refused and
            // the current group is left unchanged.
            foreach (DataRow dr in dt.Rows)
            {
                cgItem = dr[0] as CustomerGroup;
                if (cgItem.CG_CUST_GRP_KEY == targetCustGroup.CG_CUST_GRP_KEY)
                {
                    DisplayClientMessageByLanKey("MarketAnalysis_CustGroupHasBeenSelected");
                    return;
                }
            }

            CustGroup = targetCustGroup;

            Session["SearchCustGroup"] = null;
        }

        if (CustGroup != null)
        {
            txtCustGroupName.Text = CustGroup.CG_GRP_DESC;
            hdfCustGroupCustCount.Value = CustGroup.CG_CUST_GRP_CNT.ToString();

            if (txtTestPercent.Text.Trim() != "")
            {
                int percent = Convert.ToInt32(txtTestPercent.Text.Trim());

                // The test quantity is the percentage of the group's customer count, rounded half
                // away from zero. For example, 250 customers at 15 gives 37.5, which is shown as
                // 38.
                double temp = (CustGroup.CG_CUST_GRP_CNT.Value * percent) / 100.00;
                temp = Math.Round(temp, MidpointRounding.AwayFromZero);

                txtTestQty.Text = temp.ToString();
            }
            else
            {
                txtTestQty.Text = "";
            }
        }
        else
        {
            // With no group chosen yet, the required-field validator for the group name is
            // flagged.
            Req1.IsValid = false;
            return;
        }
    }

    protected void btnOK_Click(object sender, EventArgs e)
    {
        // Once a save has succeeded, further clicks do nothing, so a NEW row is not added twice.
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
            return;

        // Each failed check clears hasError and marks its own validator, so every failing field is
        // flagged before the method returns.
        bool hasError = true;

        if (string.IsNullOrEmpty(txtCustGroupName.Text.Trim()))
        {
            Req1.IsValid = false;
            hasError = false;
        }

        if (string.IsNullOrEmpty(txtTestPercent.Text.Trim()))
        {
            Req2.IsValid = false;
            hasError = false;
        }

        // A non-empty percentage that Method.FixToInt turns into 0 flags RegEx1.
        if (!string.IsNullOrEmpty(txtTestPercent.Text.Trim()) && 
            Method.FixToInt(txtTestPercent.Text.Trim()) == 0)
        {
            RegEx1.IsValid = false;
            hasError = false;
        }

        if (string.IsNullOrEmpty(txtStartDate.Text.Trim()))
        {
            Req3.IsValid = false;
            hasError = false;
        }

        if (string.IsNullOrEmpty(txtEndDate.Text.Trim()))
        {
            Req4.IsValid = false;
            hasError = false;
        }

        if (!hasError)
            return;

        #region 试用范围客户数计算判断
        int percent = Convert.ToInt32(txtTestPercent.Text.Trim());
        double testCnt = (CustGroup.CG_CUST_GRP_CNT.Value * percent) / 100.00;
        testCnt = Math.Round(testCnt, MidpointRounding.AwayFromZero);

        // A group too small for the chosen percentage is refused, and the computed 0 is shown. For
        // example, 3 customers at 10 gives 0.3, which rounds to 0.
        if (testCnt == 0)
        {
            txtTestQty.Text = testCnt.ToString();
            DisplayClientMessageByLanKey("MarketAnalysis_Msg_3");
            return;
        }
        #endregion

        DataTable dtGvList = GvCustGroupListDataSource;
        string OP = Request.QueryString["OP"].ToUpper();

        #region NEW
        if (OP == "NEW")
        {
            DataRow newDr = dtGvList.NewRow();
            newDr[0] = CustGroup;
            newDr[1] = txtTestPercent.Text.Trim();
            newDr[2] = testCnt;
            newDr[3] = txtStartDate.Text.Trim();
            newDr[4] = txtEndDate.Text.Trim();
            newDr[5] = hdfTestStatusCD.Value;
            newDr[6] = txtTestStatus.Text.Trim();
            // EDIT later uses this GUID, passed in through the RowGuid query value, to find the
            // row again.
            newDr[7] = Guid.NewGuid().ToString();

            dtGvList.Rows.Add(newDr);
        }
        #endregion

        #region EDIT
        if (OP == "EDIT")
        {
            string RowGuid = Request.QueryString["RowGuid"];
            foreach (DataRow dr in dtGvList.Rows)
            {
                if (dr[7].ToString() == RowGuid)
                {
                    // An edit changes only the group, percent, count and dates; the status columns
                    // 5 and 6 keep their values.
                    dr[0] = CustGroup;
                    dr[1] = txtTestPercent.Text.Trim();
                    dr[2] = testCnt;
                    dr[3] = txtStartDate.Text.Trim();
                    dr[4] = txtEndDate.Text.Trim();
                    break;
                }
            }
        }
        #endregion

        ViewState["hasSave"] = "1";

        // The table is written back to Session, and the window closes with returnValue set to true
        // for the window that opened it.
        GvCustGroupListDataSource = dtGvList;
        CustGroup = null;

        ExecuteClientFunction("window.returnValue = true;window.close();");
    }

    #endregion UI Events
}
