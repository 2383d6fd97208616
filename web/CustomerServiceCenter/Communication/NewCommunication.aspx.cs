/*
 * Creates a new customer communication record in a dialog that the list page opens. Initialize can
 * prefill the customer and contacts from a CustKey query value, enables save from the Insert
 * right, binds the methods and wires the customer-search dialog. imgSelect_Click takes the
 * customer chosen in that dialog from Session["CUSTOMER"], and changing the contact updates the
 * phone. btnSave_Click generates a new key, writes every field with creation and maintenance
 * stamps, and closes the window.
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
using Lorrolio.CRMS.BLL.CustomerResource.Customer;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Resources;

public partial class CustomerServiceCenter_Communication_NewCommunication : PageBase
{
    /// <summary>
    /// Contact business object, used for the customer's contact list and for phone lookups.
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

        //装载页面初始信息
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
        // CustKey is optional. An unknown key returns no customer and leaves the fields blank.
        if (Request["CustKey"] != null)
        {
            String CustKey_REQ = Request["CustKey"].ToString();
            CustomerDO custDO = custbal.GetCustomerInfoByCustKey(CustKey_REQ);
            if (custDO != null)
            {
                txtCustName.Text = custDO.CustName;
                hfCustKey.Value = custDO.Custkey;
                txtCustAddr.Text = custDO.CustAddress;
                // 增加联系人
                DataTable lkmDt = lkmBll.GetByCustKey(custDO.Custkey).Tables[0];
                // Binds all contacts and shows the phone of the first one, which is the dropdown's
                // default item.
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
        }

        // Without the Insert right, a message is shown and save is disabled. The page still loads
        // so the user can see the form.
        if (!Authorization.Validate(UserInfo.UserID, Function.CUST_COMMUNICATION, Operate.Insert))
        {
            DisplayClientMessage("SYSTEM_PERMISSION_HAVENOT");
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
    }

    #endregion

    /// <summary>
    /// Each save generates a fresh key with IDGenerator.GetID("I"), so every click inserts a
    /// separate record. hfCustKey is sent exactly as it stands. The create and maintenance times
    /// come from two separate DateTime.Now calls, so they can differ slightly.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string strKey = IDGenerator.GetID("I");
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
        DateTime dtCreateDate = DateTime.Now;
        string strCreateBy = UserInfo.EmployeeID.ToString();

        // Content and result are capped at 400 characters, the same limit the list and detail
        // pages use.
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
        hsTable.Add("CCMM_CREATE_DT",dtCreateDate);
        hsTable.Add("CCMM_CREATE_BY",strCreateBy);
         // After the insert, save is disabled so the response cannot trigger a second insert
         // before the window closes.
         ccmmBLL.CreateCustCommunication(hsTable);
        //将“新增”按动置为不可用状态
        btnSave.Enabled = false;
        StringBuilder lsbScript = new StringBuilder();
        lsbScript.Append("<script Language='javascript'> ");
        lsbScript.Append("window.close();");
        lsbScript.Append("</script>");
        this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "Close", lsbScript.ToString());
    }
    /// <summary>
    /// Takes the customer left by the search dialog and loads that customer's contacts. The session
    /// entry is always cleared afterwards, even when it was empty.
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
    /// Shows the selected contact's phone, and leaves the current phone in place when the key
    /// matches no contact.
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
}
