/*
 * Adds, edits or shows one alternate name of a customer in a dialog. First load picks a mode from
 * the request: no CNKEY with a CUSTKEY means ADD, a CNKEY with Type=UPDATE means UPDATE, and any
 * other CNKEY means read-only VIEW. The mode and keys are kept in ViewState for the save postback.
 * Saving creates or updates the row through CustOtherName, then refreshes the customer's active
 * date and runs a client script.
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
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CustomerResource.Customer;
using Lorrolio.CRMS.Common;

public partial class CustomerResource_CustomerManage_CustNPOtherNameInfo : PageBase
{
    CustOtherName bl = new CustOtherName();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnCancel.Attributes.Add("onclick", "Close();");
            UIHelper.BindCodesToDdl(ddlNameType, "CN_CUS_NM_TYP_CD2",false);
            // Stays empty in ADD mode, so eiCustName gets an empty key value for a new row.
            string CNKEY = ""; 
            #region 判断数据来源
            // Empty and missing values are treated alike. Without a customer key nothing can be
            // added, so the dialog closes.
            if (Request["CNKEY"] == "" || Object.Equals(Request["CNKEY"], null))
            {
                if (Request["CUSTKEY"] == "" || Object.Equals(Request["CUSTKEY"], null))
                {
                    this.DisplayClientMessage("新增出错！");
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
                CNKEY = Request["CNKEY"].ToString();
                // Edit and view links must also carry CustKey in the query string, because the
                // lookup and the save both use it alongside CNKEY.
                string custKey = Request.QueryString["CustKey"].ToString();
                if (custKey == "")
                {
                    this.DisplayClientMessage("初始化数据出错！");
                    ExecuteClientFunction("close()");
                    return;
                }
                else
                {
                    ViewState["CUSTKEY"] = custKey;
                    if (Request["Type"] == "UPDATE")
                    {
                        ViewState["Type"] = "UPDATE";
                        initCustOtherNameInfo(CNKEY, false);
                    }
                    else
                    {
                        ViewState["Type"] = "VIEW";
                        initCustOtherNameInfo(CNKEY, true);
                    }
                }
            }
            #endregion
            // Gives eiCustName the CUST_OTHER_NAMES column names for creator, editor, their dates
            // and the row key, plus this record's key value.
            eiCustName.CreateBy = "CN_CREATE_BY";
            eiCustName.CreateDate = "CN_CREATE_DT";
            eiCustName.EditBy = "CN_LST_MAINT_BY";
            eiCustName.EditDate = "CN_LST_MAINT_DT";
            eiCustName.NoField = "CN_KEY";
            eiCustName.NoFieldValue = CNKEY;
            eiCustName.TableName = "CUST_OTHER_NAMES";
            eiCustName.RowType = RowType.Edit;
            eiCustName.LabelStyle = "width:73px;text-align: left;";
        }
    }
    #region 初始化客户其他名称信息数据
    /// <summary>
    /// 初始化客户其他名称信息数据
    /// </summary>
    /// <param name="CNKey">客户名称流水</param>
    /// <param name="blView">是否查看</param>
    private void initCustOtherNameInfo(string CNKey, bool blView)
    {
        // Looks the name up by both its key and the customer key. CNKEY goes into ViewState only
        // when a row is found, and the update path reads it back.
        DataTable dt_CustOtherName = new DataTable();
        dt_CustOtherName = bl.GetCustOtherNameInfo(CNKey, ViewState["CUSTKEY"].ToString());
        if (dt_CustOtherName.Rows.Count > 0)
        {
            ViewState["CNKEY"] = CNKey;
            txtName.Text = dt_CustOtherName.Rows[0]["CN_CUS_NAME_LINE"].ToString();
            ddlNameType.SelectedValue = dt_CustOtherName.Rows[0]["CN_CUS_NM_TYP_CD"].ToString();
        }
        // View mode disables both inputs and hides OK, so no save postback comes from this dialog.
        if (blView)
        {
            txtName.Enabled = false;
            ddlNameType.Enabled = false;
            btnOK.Visible = false;
        }
    }
    #endregion
    protected void btnOK_Click(object sender, EventArgs e)
    {
        if (txtName.Text.ToString() == "")
        {
            base.DisplayClientMessage("名称不能为空");
            return;
        }
        //客户称谓
        string CN_CUS_NM_TYP_CD = ddlNameType.SelectedValue;
        // 格式化名称
        string CN_CUS_NAME_LINE = txtName.Text;
        // 称谓
        string CN_CUS_GREETING = "0";
        // 姓
        string CN_CUS_LAST_NM = "";
        // 名
        string CN_CUS_FIRST_NM = "";
        // 称谓职称
        string CN_CUS_CAREER_ID = "0";
        DateTime sysdate = DateTime.Now;;
        //修改人
        string Modify_By = UserInfo.EmployeeID;
        string Create_By = UserInfo.EmployeeID;
        DateTime Create_Dt =  DateTime.Now;
        #region 新增客户名称
        // Greeting, surname, given name and career id are always sent as fixed defaults, because
        // the form edits only the name line and its type.
        System.Collections.Hashtable ht = new System.Collections.Hashtable();
        ht.Add("CN_CUS_NM_TYP_CD", CN_CUS_NM_TYP_CD);
        ht.Add("CN_CUS_NAME_LINE", CN_CUS_NAME_LINE);
        ht.Add("CN_CUS_GREETING", CN_CUS_GREETING);
        ht.Add("CN_CUS_LAST_NM", CN_CUS_LAST_NM);
        ht.Add("CN_CUS_FIRST_NM", CN_CUS_FIRST_NM);
        ht.Add("CN_CUS_CAREER_ID", CN_CUS_CAREER_ID);
        Lorrolio.CRMS.BLL.Customer cust = new Lorrolio.CRMS.BLL.Customer();
        // ADD supplies the owning customer and the creator fields. Updates supply maintainer
        // fields instead, so this page never sends creator data on an update.
        if (ViewState["Type"].ToString() == "ADD")
        {
            string CUST_KEY = ViewState["CUSTKEY"].ToString();
            ht.Add("CN_CUST_KEY", CUST_KEY);

            ht.Add("CN_CREATE_BY", Create_By);
            ht.Add("CN_CREATE_DT", Create_Dt);

            bl.CreateCustOtherName(ht);
            cust.UpdateCustActiveDate(ViewState["CUSTKEY"].ToString(), System.DateTime.Now);
            // Clearing resets the type list to its first item and empties the name. The mode stays
            // ADD, so a further OK adds another row.
            ClearValue();
            ExecuteClientFunction("ShowConform()");
            return;
        }
        else
        {
            // A CNKEY of 0 makes the update go by customer key (flag true) instead of by name key
            // (flag false).
            if (ViewState["CNKEY"].ToString() != "0")
            {
              
                ht.Add("CN_LST_MAINT_DT", sysdate);
                ht.Add("CN_LST_MAINT_BY", Modify_By);
                ht.Add("CN_KEY", ViewState["CNKEY"].ToString());
                bl.UpdateCustOtherName(ht, false);
            }
            else
            {
                ht.Add("CUST_KEY", ViewState["CUSTKEY"].ToString());
                bl.UpdateCustOtherName(ht, true);
            }
            // Both add and update set the customer's active date to the current time.
            cust.UpdateCustActiveDate(ViewState["CUSTKEY"].ToString(), System.DateTime.Now);
            ExecuteClientFunction("ShowSaveOk()");
        }
        #endregion
    }
    private void ClearValue()
    {
        ddlNameType.SelectedIndex = 0;
        txtName.Text = "";
    }
}
