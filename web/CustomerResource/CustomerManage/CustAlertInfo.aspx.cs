/*
 * Edits a single customer alert in a popup page, in one of three modes chosen from the request on
 * first load: ADD when only CUSTKEY is given, UPDATE when CALKEY is given with Type=UPDATE, and
 * VIEW when CALKEY is given with any other Type. The mode and the keys are kept in ViewState, so
 * that btnOK_Click on a later postback knows whether to create a row under the customer key or
 * update the row with the alert key. The selected alert type also sets a preview image whose file
 * name ends in the type code.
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
using Lorrolio.CRMS.BLL.CustomerResource.Customer;


public partial class CustomerResource_CustomerManage_CustAlertInfo :PageBase
{
    /// <summary>
    /// Business object shared by the load and save paths for reading and writing alert rows.
    /// </summary>
    CustAlerts bl = new CustAlerts();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already expired, so reopening the dialog fetches
        // current data instead of a cached page.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            btnCancel.Attributes.Add("onclick", "Close();");
            UIHelper.BindCodesToDdl(ddlType, "CAL_ALER_TYP_CD", false);
            // Set after the dropdown is bound so the image matches the first type code; a code of
            // 2 gives ~/CustomerResource/Images/alert2.gif.
            imgShow.ImageUrl = string.Format("~/CustomerResource/Images/alert{0}.gif", ddlType.SelectedValue.ToString());
            rblAlertInd.DataTextField = "CDE_CODE_DESCR";
            rblAlertInd.DataValueField = "CDE_CODE";
            DataTable dtAlertInd = bl.GetAllAlerInd();
            GetMutillanguageDataTable(dtAlertInd, "CDE_CODE_DESCR");
            rblAlertInd.DataSource = dtAlertInd;
            rblAlertInd.DataBind();
            // Preselecting the first indicator means a new alert always submits an indicator
            // value.
            rblAlertInd.SelectedIndex = 0;
            string calkey = "";
            // A missing CALKEY and an empty one both mean a new alert, which then needs CUSTKEY;
            // without it the page shows a message, asks the client to close, and returns before
            // the audit control is set up.
            if (Request["CALKEY"] == "" || Request["CALKEY"] == null)
            {
                if (Request["CUSTKEY"] == "" || Request["CUSTKEY"] == null)
                {
                    DisplayClientMessage("新增出错！");
                    ExecuteClientFunction("close()");
                    return;
                }
                else
                {
                    ViewState["CUSTKEY"] = Request["CUSTKEY"].ToString();
                    ViewState["Type"] = "ADD";
                }
            }
            else
            {
                calkey = Request["CALKEY"].ToString();
                // Any Type other than UPDATE, including none, opens the alert read-only.
                if (Request["Type"] == "UPDATE")
                {
                    ViewState["Type"] = "UPDATE";
                    initCustAlertInfo(calkey, false);
                }
                else
                {
                    ViewState["Type"] = "VIEW";
                    initCustAlertInfo(calkey, true);
                }

            }
            // Points the audit-info control at the CUST_ALERTS audit columns and the alert key; in
            // ADD mode the key stays empty.
            eiInfo.CreateBy = "CAL_CREATE_BY";
            eiInfo.CreateDate = "CAL_CREATE_DT";
            eiInfo.EditBy = "CAL_LST_MAINT_BY";
            eiInfo.EditDate = "CAL_LST_MAINT_DT";
            eiInfo.NoField = "CAL_KEY";
            eiInfo.NoFieldValue = calkey;
            eiInfo.TableName = "CUST_ALERTS";
            eiInfo.RowType = RowType.Both;
            eiInfo.LabelStyle = "width:80px;text-align: left;";

        }
    }
    /// <summary>
    /// Copies the first row found for the key into the controls and keeps the key in ViewState for
    /// the later update. In view mode it disables the inputs, hides save, and puts an HTML-encoded
    /// copy of the explanation into the content cell, so the text shows literally rather than as
    /// markup.
    /// </summary>
    private void initCustAlertInfo(string CALKEY, bool blView)
    {
        DataTable dt = new DataTable();
        dt = this.bl.GetCustAlertInfo(CALKEY);
        if (dt.Rows.Count > 0)
        {
            ViewState["CALKEY"] = CALKEY;
            txtExplain.Text = dt.Rows[0]["CAL_ALER_EXPLAIN"].ToString();
            // These selections only work because Page_Load binds both lists before calling this
            // method.
            ddlType.SelectedValue = dt.Rows[0]["CAL_ALER_TYP_CD"].ToString();
            rblAlertInd.SelectedValue = dt.Rows[0]["CAL_ALER_IND"].ToString();
            imgShow.ImageUrl = string.Format("~/CustomerResource/Images/alert{0}.gif", ddlType.SelectedValue.ToString());

        }
        if (blView)
        {
            rblAlertInd.Enabled = false;
            ddlType.Enabled = false;
            btnOK.Visible = false;
            tdContent.InnerHtml = string.Format("<div style='width:98%;border-style: solid;border-width: 1px;border-color: #1984cc;word-break: break-all;word-wrap: break-word'>{0}</div>", HttpUtility.HtmlEncode(dt.Rows[0]["CAL_ALER_EXPLAIN"].ToString()));
        }
    }
    /// <summary>
    /// Rejects an empty explanation. Otherwise it builds a Hashtable keyed by column name and uses
    /// the ViewState mode to choose between create and update.
    /// </summary>
    protected void btnOK_Click(object sender, EventArgs e)
    {
        if (this.txtExplain.Text.ToString() == "")
        {
            this.DisplayClientMessage("预警内容不能为空");
            return;
        }
        string CAL_ALER_IND = this.rblAlertInd.SelectedValue.ToString();
        string CAL_ALER_TYP_CD = this.ddlType.SelectedValue.ToString();
        String CAL_ALER_EXPLAIN = this.txtExplain.Text;
        DateTime CAL_LST_MAINT_DT = DateTime.Now;
        String CAL_LST_MAINT_BY = this.UserInfo.EmployeeID.ToString();
        DateTime CAL_CREATE_DT = DateTime.Now;
        String CAL_CREATE_BY = this.UserInfo.EmployeeID.ToString();
        Hashtable ht = new Hashtable();
        // Keeps only the first 500 characters; a 620-character entry is saved as characters 0 to
        // 499.
        if (CAL_ALER_EXPLAIN.Length > 500)
        {
            CAL_ALER_EXPLAIN = CAL_ALER_EXPLAIN.Substring(0, 500);
        }
        ht.Add("CAL_ALER_IND", CAL_ALER_IND);
        ht.Add("CAL_ALER_TYP_CD", CAL_ALER_TYP_CD);
        ht.Add("CAL_ALER_EXPLAIN", CAL_ALER_EXPLAIN);
        ht.Add("CAL_LST_MAINT_DT", CAL_LST_MAINT_DT);
        ht.Add("CAL_LST_MAINT_BY", CAL_LST_MAINT_BY);
        // Only ADD adds the customer key and the creation audit fields; both branches carry the
        // last-maintained fields.
        if (ViewState["Type"].ToString() == "ADD")
        {
            String CAL_CUST_KEY = this.ViewState["CUSTKEY"].ToString();
            ht.Add("CAL_CUST_KEY", CAL_CUST_KEY);
            ht.Add("CAL_CREATE_BY", CAL_CREATE_BY);
            ht.Add("CAL_CREATE_DT", CAL_CREATE_DT);
            bl.CreateCustAlerts(ht);

            // The form resets after a create so another alert can be entered, and the mode stays
            // ADD.
            ClearValue();
            ExecuteClientFunction("ShowConform()");
        }
        else
        {
            // The update targets the key stored by initCustAlertInfo.
            ht.Add("CAL_KEY", this.ViewState["CALKEY"].ToString());
            bl.UpdateCustAlerts(ht);
            ExecuteClientFunction("ShowSaveOk()");
        }



    }

    /// <summary>
    /// 清空录入值
    /// </summary>
    private void ClearValue()
    {
        txtExplain.Text = "";
        // Index 0 reselects the first item in each list, matching the first-load defaults.
        ddlType.SelectedIndex = 0;
        rblAlertInd.SelectedIndex = 0;
    }
    protected void ddlType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Keeps the preview image in step with the type after each selection postback.
        imgShow.ImageUrl = string.Format("~/CustomerResource/Images/alert{0}.gif", ddlType.SelectedValue.ToString());
    }
}
