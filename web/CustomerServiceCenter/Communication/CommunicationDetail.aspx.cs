/*
 * Shows one customer communication record, chosen by the sKey query value, for viewing or editing.
 * Initialize loads the record, refreshes the customer name, address and contacts from customer
 * data, sets the method and follow-up controls and configures EdInfo. When IsView is 1, it locks
 * every input. The customer-search dialog leaves its choice in Session["CUSTOMER"], which
 * imgSelect_Click consumes and clears. btnSave_Click writes the edited fields back under the key
 * kept in ViewState and closes the window through a client script.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerResource.Customer;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Common.Resources;

public partial class CustomerServiceCenter_Communication_CommunicationDetail : PageBase
{
    /// <summary>
    /// Contact business object, used both for a customer's contact list and for looking up a single
    /// contact's phone.
    /// </summary>
    LinkMan lkmBll = new LinkMan();
    CustCommunication ccmmBLL = new CustCommunication();

    #region 组件

    private Customer custbal = new Customer();
    #endregion


    #region Page_Load

    protected void Page_Load(object sender, System.EventArgs e)
    {
        Response.Expires = -1;
     
        if (!IsPostBack)
        {
            this.Initialize();
        }
    }

    #endregion

    #region Class method
    //初始化
    private void Initialize()
    {
        // Save starts enabled only with the Update right. The later no-record and view-mode checks
        // can still turn it off.
        if (!Authorization.Validate(UserInfo.UserID, Function.CUST_COMMUNICATION, Operate.Update))
        {
            btnSave.Enabled = false;
        }
        else
        {
            btnSave.Enabled = true;
        }
        //绑定下拉菜单
        UIHelper.BindCodesToDdl(ddlOfferMeth, "AXS_OFFER_METHOD", false);

        //“查找”按钮的客户端调用语句
        ShowModalDialog(this.imgSelect, "查找客户", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600, true);

        // Kept in ViewState so the save postback updates the same record that was loaded on the
        // first request.
        this.ViewState["sKey"] = Request["sKey"].ToString();
        DataTable dt = ccmmBLL.GetCustCommunicationbyKey(ViewState["sKey"].ToString());
        // When no record matches, save stays disabled and the other fields stay empty.
        if (dt.Rows.Count <= 0)
        {
            btnSave.Enabled = false;
        }
        else
        {
            DataRow dr = dt.Rows[0];
            txtKey.Text = dr["CCMM_KEY"].ToString();
            txtCustName.Text = dr["CUS_NM_LINE"].ToString();
            hfCustKey.Value = dr["CCMM_CUST_KEY"].ToString();

            // When the customer lookup succeeds, its key and name replace the values from the
            // communication row. When it returns null, the row's values remain and the address
            // stays empty.
            CustomerDO custDO = custbal.GetCustomerInfoByCustKey(hfCustKey.Value);
            if (custDO != null)
            {
                hfCustKey.Value = custDO.Custkey;
                txtCustName.Text = custDO.CustName;
                txtCustAddr.Text = custDO.CustAddress;
                DataTable lkmDt = lkmBll.GetByCustKey(custDO.Custkey).Tables[0];
                // Lists all the customer's contacts and shows the phone of the first one, which is
                // the dropdown's default selection.
                if (lkmDt.Rows.Count > 0)
                {
                    ddlCustContactman.DataSource = lkmDt;
                    ddlCustContactman.DataTextField = "CCM_NAME";
                    ddlCustContactman.DataValueField = "CCM_KEY";
                    ddlCustContactman.DataBind();

                    DataRow drContact = lkmDt.Rows[0];
                    string strPhone = drContact["CCM_TEL"].ToString();
                    txtContactmanPhone.Text = strPhone;
                }
            }

            // Clears any customer left in the session by an earlier search, so a later
            // imgSelect_Click does not pick up a stale choice.
            Session["CUSTOMER"] = null;
            
            // The method is matched by display text. When no item matches, FindByText gives null,
            // IndexOf returns -1, and the selection is cleared.
            ddlOfferMeth.SelectedIndex = ddlOfferMeth.Items.IndexOf(ddlOfferMeth.Items.FindByText(dr["CCMM_METHOD_CD"].ToString()));
            // Only this exact stored text checks the box; any other value, including an empty one,
            // leaves it unchecked.
            if (dr["CCMM_ISFOLLOWUP"].ToString() == "是")
            {
                this.chkIsFollowup.Checked = true;
            }
            else
            {
                this.chkIsFollowup.Checked = false;
            }
            txtContent.Text = dr["CCMM_CONTENT"].ToString();
            txtResult.Text = dr["CCMM_RESULT"].ToString();

            //装载编辑信息
            EdInfo.TableName = "CUST_COMMUNICATION";
            // Gives the audit control the table, key column, key value and the names of the create
            // and maintenance columns. It is set only when the record exists.
            EdInfo.NoField = "CCMM_KEY";
            EdInfo.NoFieldValue = this.ViewState["sKey"].ToString();
            EdInfo.CreateBy = "CCMM_CREATE_BY";
            EdInfo.CreateDate = "CCMM_CREATE_DT";
            EdInfo.EditBy = "CCMM_LST_MAINT_BY";
            EdInfo.EditDate = "CCMM_LST_MAINT_DT";
            EdInfo.RowType = RowType.Horizontal;
            EdInfo.LabelStyle = "font-weight: bold; color: Blue; text-align: left";
        }
        // Applied last so that view mode overrides the enabling done above; a missing IsView or
        // any other value keeps the page editable.
        if ((Request["IsView"] != null) && (Request["IsView"].ToString() == "1"))
        {
            this.imgSelect.Visible = false;
            this.txtCustName.Enabled = false;
            this.txtContent.Enabled = false;
            this.txtResult.Enabled = false;
            this.ddlOfferMeth.Enabled = false;
            this.chkIsFollowup.Enabled = false;
            this.btnSave.Enabled = false;
        }
    }
    #endregion

    #region Event Method

    /// <summary>
    /// Fills the customer, address and contact fields from the customer chosen in the search
    /// dialog. The session entry is cleared even when it was empty.
    /// </summary>
    protected void imgSelect_Click(object sender, ImageClickEventArgs e)
    {
        CustomerDO cusDO = null;
        if (Session["CUSTOMER"] != null)
        {
            cusDO = (CustomerDO)Session["CUSTOMER"];
        }
        if (cusDO != null)
        {
            hfCustKey.Value = cusDO.Custkey;
            txtCustName.Text = cusDO.CustName;
            txtCustAddr.Text = cusDO.CustAddress;
            // 增加联系人
            DataTable lkmDt = lkmBll.GetByCustKey(cusDO.Custkey).Tables[0];
            if (lkmDt.Rows.Count > 0)
            {
                ddlCustContactman.DataSource = lkmDt;
                ddlCustContactman.DataTextField = "CCM_NAME";
                ddlCustContactman.DataValueField = "CCM_KEY";
                ddlCustContactman.DataBind();

                DataRow dr = lkmDt.Rows[0];
                string strPhone = dr["CCM_TEL"].ToString();
                txtContactmanPhone.Text = strPhone;
            }
        }
        Session["CUSTOMER"] = null;
    }
    protected void ddlCustContactman_SelectedIndexChanged(object sender, EventArgs e)
    {
        setLinkManPhone(ddlCustContactman.SelectedValue);
    }

    /// <summary>
    /// Leaves the phone unchanged when the key finds no contact.
    /// </summary>
    private void setLinkManPhone(string linkManKey)
    {
        DataTable lkmDt = lkmBll.GetLinkManByKey(linkManKey);
        if (lkmDt.Rows.Count > 0)
        {
            DataRow dr = lkmDt.Rows[0];
            string strPhone = dr["CCM_TEL"].ToString();
            txtContactmanPhone.Text = strPhone;
        }
    }

    /// <summary>
    /// Writes the edited fields back under the stored key. Follow-up becomes "1" or "0", content
    /// and result are capped at 400 characters, and the maintenance stamp is the current time and
    /// employee; the creation columns are not sent. Save is then disabled, and a script closes the
    /// window.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {

        string strKey = this.ViewState["sKey"].ToString();
        string strCustKey = hfCustKey.Value;
        string strMethodCode = ddlOfferMeth.SelectedValue;
        string strIsFollowout = "0";
        if (chkIsFollowup.Checked)
        {
            strIsFollowout = "1";
        }
        string strContent = txtContent.Text;
        string strResult = txtResult.Text;
        DateTime dtModiDate = DateTime.Now;
        string strModiBy = UserInfo.EmployeeID.ToString();

        if (strContent.Length > 400)
        {
            strContent = strContent.Substring(0, 400);
        }
        if (strResult.Length > 400)
        {
            strResult = strResult.Substring(0, 400);
        }
        Hashtable hsTable = new Hashtable();
        hsTable.Add("CCMM_KEY",strKey);
        hsTable.Add("CCMM_CUST_KEY",strCustKey);
        hsTable.Add("CCMM_METHOD_CD",strMethodCode);
        hsTable.Add("CCMM_ISFOLLOWUP",strIsFollowout);
        hsTable.Add("CCMM_CONTENT",strContent);
        hsTable.Add("CCMM_RESULT",strResult);
        hsTable.Add("CCMM_LST_MAINT_DT",dtModiDate);
        hsTable.Add("CCMM_LST_MAINT_BY",strModiBy);

        ccmmBLL.UpdateCustCommunication(hsTable);
        //将“新增”按动置为不可用状态
        btnSave.Enabled = false;
        StringBuilder lsbScript = new StringBuilder();
        lsbScript.Append("<script Language='javascript'> ");
        lsbScript.Append("window.close();");
        lsbScript.Append("</script>");
        // The "Close" script is registered under the string type; the block is added once per
        // response.
        this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "Close", lsbScript.ToString());
    }
    #endregion
}
