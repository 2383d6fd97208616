/*
 * Shows one sales chance, named by the salesNum query string, as read-only labels and lets the
 * user assign an employee when none is set. Page_Load fills the labels from GetUpdateInfo,
 * resolves the importance and phase codes through GetCodeDescription, and loads customer details
 * through GetCustInfoFormDDL. It keeps the customer key in ViewState for btnAssign_Click, which
 * reads the chosen employee from Session. ShowEditInfo points EditInfo1 at the record's audit
 * columns.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

public partial class SalesBehavior_SalesChance_ViewSales : PageBase
{
    Lorrolio.CRMS.BLL.SalesBehavior.Sales sales = new Lorrolio.CRMS.BLL.SalesBehavior.Sales();
    #region 页面初始化
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            ShowModalDialog(this.btnAssign, "", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600);
            string chanceNum = Request.QueryString["salesNum"];

            DataTable dt = sales.GetUpdateInfo(chanceNum);
            if (dt.Rows.Count != 0)
            {
                lblChanceNum.Text = Method.GetStringVaule(dt.Rows[0]["ChanceNumber"]);
                lblEmployee.Text = Method.GetStringVaule(dt.Rows[0]["Adscription"]);
                lblDescription.Text = Method.GetStringVaule(dt.Rows[0]["Description"]);
                // Intending is formatted with thousands separators and two decimals; for example,
                // 1234.5 shows as "1,234.50".
                lblValue.Text = Convert.ToDecimal(Method.GetStringVaule(dt.Rows[0]["Intending"])).ToString("#,##0.00");
                lblPersent.Text = Method.GetStringVaule(dt.Rows[0]["Percents"]);
                
                lblTheme.Text =Method.GetStringVaule(dt.Rows[0]["Theme"]);
                lblWill.Text = Method.GetStringVaule(dt.Rows[0]["Will"]);
                string importance = Method.GetStringVaule(dt.Rows[0]["Importance"]);
                string phase = Method.GetStringVaule(dt.Rows[0]["Phase"]);
                // The first returned row is read as the importance description and the second as
                // the phase, which stays blank when only one row comes back.
                DataTable dtName = sales.GetCodeDescription(importance, phase);
                if (dtName.Rows.Count != 0)
                {
                    lblImportent.Text = Method.GetStringVaule(dtName.Rows[0][0]);
                    lblPhase.Text = dtName.Rows.Count > 1 ? Method.GetStringVaule(dtName.Rows[1][0]) : "";
                }
                string custKey = Method.GetStringVaule(dt.Rows[0]["Customer"]);
                // Kept for the assign postback, which needs the customer key but does not reload
                // the record.
                ViewState["CustKey"] = custKey;
                DataTable dtCreateJION = sales.GetCustInfoFormDDL(custKey, UserInfo.EmployeeID);
                
                if (dtCreateJION.Rows.Count != 0)
                {
                    lblCustomer.Text = Method.GetStringVaule(dtCreateJION.Rows[0]["customer"]);
                    lblLinkMan.Text = Method.GetStringVaule(dtCreateJION.Rows[0]["linkMan"]);
                    lblTel.Text = Method.GetStringVaule(dtCreateJION.Rows[0]["linkTel"]);
                    lblAddress.Text = Method.GetStringVaule(dtCreateJION.Rows[0]["address"]);
                    lblType.Text = Method.GetStringVaule(dtCreateJION.Rows[0]["custType"]);
                    lblForm.Text = Method.GetStringVaule(dtCreateJION.Rows[0]["custForm"]);
                }
            }
            // Assigning is only enabled when no employee is shown, which includes the case where
            // no record was found.
            btnAssign.Enabled = (lblEmployee.Text == "");
            ShowEditInfo();
        }
    }
    #endregion
    #region 指派事件
    protected void btnAssign_Click(object sender, EventArgs e)
    {
        // When Session holds no selected employee, the click does nothing.
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend employeeRow = Session["EmployeeExtend"] as EmployeeExtend;
            lblEmployee.Text = employeeRow.Name;
            // Passes the customer key, the selected employee ID and the chance number shown on the
            // page.
            sales.UpdateCustOfEmployeeAll(ViewState["CustKey"].ToString(), employeeRow.EmployeeId, lblChanceNum.Text);
            DisplayClientMessage("指派完成!");
        }
    }
    #endregion
    #region 页面初始读取保存信息
    /// <summary>
    /// Tells EditInfo1 which SALES_REFERRL columns hold creator, creation date, last editor and
    /// edit date, and finds the row by SRF_NO equal to the salesNum query value.
    /// </summary>
    void ShowEditInfo()
    {
        EditInfo1.CreateBy = "SRF_CREATE_BY";
        EditInfo1.CreateDate = "SRF_CREATE_DT";
        EditInfo1.EditBy = "SRF_LST_MAINT_BY";
        EditInfo1.EditDate = "SRF_LST_MAINT_DT";
        EditInfo1.TableName = "SALES_REFERRL";
        EditInfo1.NoField = "SRF_NO";
        EditInfo1.RowType = RowType.FreeByRow;
        EditInfo1.LabelStyle = "width:80px;text-align: right;";
        EditInfo1.NoFieldValue = Request.QueryString["salesNum"];
    }
    #endregion
}
