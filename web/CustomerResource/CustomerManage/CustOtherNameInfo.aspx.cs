/*
 * Adds, edits or shows one alternate name of a customer in a popup. First load reads CNKEY,
 * CUSTKEY and CustKey from the request to choose ADD, UPDATE or VIEW mode, and stores the mode and
 * keys in ViewState. btnOK_Click later reads these back to create or update the name row. Every
 * save also updates the customer's activity date through the customer business object. An edit
 * whose name key is "0" is sent to the update with the customer key and a true flag instead of the
 * name key.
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

public partial class CustomerResource_CustomerManage_CustOtherNameInfo : PageBase
{
    /// <summary>
    /// Business object used for both the lookup and the save of name rows.
    /// </summary>
    CustOtherName bl = new CustOtherName();

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (!IsPostBack)
        {
            btnCancel.Attributes.Add("onclick", "Close();");
            // The code lists are bound before any row is loaded so that stored codes can be
            // selected in them.
            UIHelper.BindCodesToDdl(ddlGreeting, "CUS_GREETING", false);
            UIHelper.BindCodesToDdl(ddlCareer, "CUS_CAREER_ID", false);
            UIHelper.BindCodesToDdl(ddlNameType, "CN_CUS_NM_TYP_CD", false);
            #region 判断加载数据
            string cnkey = "";
            // A missing or empty CNKEY means a new name, which requires CUSTKEY; without it the
            // page shows a message, closes the client window and returns.
            if (Request["CNKEY"] == "" || Request["CNKEY"] == null)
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
                cnkey = Request["CNKEY"].ToString();
                // An existing name also needs CustKey, because the lookup takes both the name key
                // and the customer key; an empty value stops the page the same way.
                string custkey = Request.QueryString["CustKey"].ToString();
                if (custkey == "")
                {
                    DisplayClientMessage("初始化数据错误!");
                    ExecuteClientFunction("close()");
                    return;
                }
                else
                {
                    ViewState["CUSTKEY"] = custkey;
                    // Any Type other than UPDATE gives read-only VIEW mode.
                    if (Request["Type"] == "UPDATE")
                    {
                        ViewState["Type"] = "UPDATE";
                        initCustOtherNameInfo(cnkey, false);
                    }
                    else
                    {
                        ViewState["Type"] = "VIEW";
                        initCustOtherNameInfo(cnkey, true);
                    }

                }
            }
            #endregion
            // Points the audit-info control at CUST_OTHER_NAMES; cnkey stays empty in ADD mode.
            eiCustName.CreateBy = "CN_CREATE_BY";
            eiCustName.CreateDate = "CN_CREATE_DT";
            eiCustName.EditBy = "CN_LST_MAINT_BY";
            eiCustName.EditDate = "CN_LST_MAINT_DT";
            eiCustName.NoField = "CN_KEY";
            eiCustName.NoFieldValue = cnkey;
            eiCustName.TableName = "CUST_OTHER_NAMES";
            eiCustName.RowType = RowType.Both;
            eiCustName.LabelStyle = "width:73px;text-align: left;";
           
        }
    }
    /// <summary>
    /// Looks the row up by name key and customer key, copies the first row into the controls, and
    /// keeps the name key in ViewState for btnOK_Click. In view mode it disables every input and
    /// hides save.
    /// </summary>
    private void initCustOtherNameInfo(string CNKey, bool blView)
    {
        DataTable dt = new DataTable();
        dt = this.bl.GetCustOtherNameInfo(CNKey, ViewState["CUSTKEY"].ToString());
        if (dt.Rows.Count > 0)
        {
            ViewState["CNKEY"] = CNKey;
            txtName.Text = dt.Rows[0]["CN_CUS_NAME_LINE"].ToString();
            ddlCareer.SelectedValue = dt.Rows[0]["CN_CUS_CAREER_ID"].ToString();
            ddlGreeting.SelectedValue = dt.Rows[0]["CN_CUS_GREETING"].ToString();
            ddlNameType.SelectedValue = dt.Rows[0]["CN_CUS_NM_TYP_CD"].ToString();

        }
        if (blView)
        {
            txtName.Enabled = false;
            ddlNameType.Enabled = false;
            ddlGreeting.Enabled = false;
            ddlCareer.Enabled = false;
            btnOK.Visible = false;
         
        }
    }
    /// <summary>
    /// Rejects an empty name, then builds a Hashtable keyed by column name and saves it according
    /// to the ViewState mode.
    /// </summary>
    protected void btnOK_Click(object sender, EventArgs e)
    {
        if (this.txtName.Text.ToString() == "")
        {
            this.DisplayClientMessage("姓名不能为空");
            return;
        }
        string CN_CUS_NM_TYP_CD = ddlNameType.SelectedValue;
        String CN_CUS_NAME_LINE = this.txtName.Text;
        String CN_CUS_GREETING = this.ddlGreeting.SelectedValue;
        String CN_CUS_CAREER_ID = this.ddlCareer.SelectedValue;
        DateTime CN_LST_MAINT_DT = DateTime.Now;
        String CN_LST_MAINT_BY = this.UserInfo.EmployeeID;
        String CN_CREATE_BY = this.UserInfo.EmployeeID;
        DateTime CN_CREATE_DT = DateTime.Now;
        Hashtable ht = new Hashtable();
        ht.Add("CN_CUS_NM_TYP_CD", CN_CUS_NM_TYP_CD);
        ht.Add("CN_CUS_NAME_LINE", CN_CUS_NAME_LINE);
        ht.Add("CN_CUS_GREETING", CN_CUS_GREETING);
        // The last-name and first-name columns are always sent empty; only the single name line is
        // edited here.
        ht.Add("CN_CUS_LAST_NM", "");
        ht.Add("CN_CUS_FIRST_NM", "");
        ht.Add("CN_CUS_CAREER_ID", CN_CUS_CAREER_ID);
        Lorrolio.CRMS.BLL.Customer clCus = new Lorrolio.CRMS.BLL.Customer();
        if (ViewState["Type"].ToString() == "ADD")
        {
            String CN_CUST_KEY = this.ViewState["CUSTKEY"].ToString();
            ht.Add("CN_CUST_KEY", CN_CUST_KEY);
            ht.Add("CN_CREATE_BY", CN_CREATE_BY);
            ht.Add("CN_CREATE_DT", CN_CREATE_DT);
            bl.CreateCustOtherName(ht);
            //修改活动时间
            clCus.UpdateCustActiveDate(ViewState["CUSTKEY"].ToString(), DateTime.Now);

            // The form is cleared after a create so another name can be entered, and the mode
            // stays ADD.
            ClearValue();
            ExecuteClientFunction("ShowConform()");
        }
        else
        {
            // A name key other than "0" updates that row with the maintenance fields. A key of "0"
            // sends only the customer key with a true flag, and no maintenance fields.
            if (this.ViewState["CNKEY"].ToString() != "0")
            {
                ht.Add("CN_LST_MAINT_DT", CN_LST_MAINT_DT);
                ht.Add("CN_LST_MAINT_BY", CN_LST_MAINT_BY);
                ht.Add("CN_KEY", this.ViewState["CNKEY"].ToString());
                bl.UpdateCustOtherName(ht, false);
            }
            else
            {
                ht.Add("CUST_KEY", this.ViewState["CUSTKEY"].ToString());
                bl.UpdateCustOtherName(ht, true);
            }
            //修改活动时间
            clCus.UpdateCustActiveDate(ViewState["CUSTKEY"].ToString(), DateTime.Now);

            ExecuteClientFunction("ShowSaveOk()");
        }

    }
    /// <summary>
    /// 清空录入值
    /// </summary>
    private void ClearValue()
    {
        // Index 0 reselects the first item of each list.
        ddlCareer.SelectedIndex = 0;
        ddlGreeting.SelectedIndex = 0;
        ddlNameType.SelectedIndex = 0;
        txtName.Text = "";
    }
}
