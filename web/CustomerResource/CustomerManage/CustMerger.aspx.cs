/*
 * Shows two customers' details before a merge and carries out the merge on request. On first load,
 * after a permission check, Page_Load asks Customer.GetMergerCustRule to validate the pair named
 * by the CustKeyA and CustKeyB query values. That call also returns each customer's fields as a
 * hashtable, and both keys are kept in ViewState. Only a result of 0 renders the fields through
 * ShowMergerInfo and shows btnMerger; every other result writes a message into litCustData
 * instead. btnMerger_Click reads the keys back from ViewState, so it relies on the first load
 * having stored them.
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
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource.Customer;
using Lorrolio.CRMS.Entities.CustomerData;
public partial class CustomerResource_CustomerManage_CustMerger : PageBase
{
    /// <summary>
    /// One business object per request, shared by the rule check, the property lookups in
    /// ShowMergerInfo and the merge itself.
    /// </summary>
    Customer cust = new Customer();

    #region 页面事件
    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already stale, so the browser fetches the
        // comparison again instead of reusing a cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            // Without query permission for the merge function the response ends here, so the rule
            // check, the button wiring and the messages below never run.
            if (!Authorization.Validate(User_ID, Function.客户资料合并, Operate.查询))
            {
                Response.End();
            }
            btnCancel.Attributes.Add("onclick", "window.close()");
            Hashtable htCustA = new Hashtable();
            Hashtable htCustB = new Hashtable();
            // The two hashtables are only read when the result is 0. Their keys are the CUST_FIELD
            // names from the property table, such as CUS_TYP_CD|Int16.
            int returnValue = cust.GetMergerCustRule(
                Request.QueryString["CustKeyA"].ToString(),
               Request.QueryString["CustKeyB"].ToString(),
               out htCustA, out htCustB);
            // btnMerger_Click reads the keys from here, not from the query string.
            ViewState["CustKeyA"] = Request.QueryString["CustKeyA"].ToString();
            ViewState["CustKeyB"] = Request.QueryString["CustKeyB"].ToString();

            // The button starts hidden so that any non-zero result, including a value the switch
            // does not list, leaves no way to start the merge.
            btnMerger.Visible = false;
            switch (returnValue)
            {
                case 0://合并客户
                    ShowMergerInfo(htCustA, htCustB);
                    btnMerger.Visible = true;
                    break;
                case 1:
                    litCustData.Text = "客户类别不一至！";
                    break;
                case 2:
                    // The key comes straight from the query string and goes into literal markup,
                    // so it is HTML-encoded first.
                    litCustData.Text = "客户[" + HttpUtility.HtmlEncode(Request.QueryString["CustKeyA"].ToString()) + "]不存在！";
                    break;
                case 3:
                    litCustData.Text = "客户[" + HttpUtility.HtmlEncode(Request.QueryString["CustKeyB"].ToString()) + "]不存在！";
                    break;
                case -1:
                    litCustData.Text = "客户客户出错！";
                    break;
            }
        }
    }
    /// <summary>
    /// 显示要合并的客户信息
    /// </summary>
    /// <param name="htCustMain">主客户数据</param>
    /// <param name="htCustOther">从属客户数据</param>
    private void ShowMergerInfo(Hashtable htCustMain, Hashtable htCustOther)
    {
        // Each property row describes one field. CUST_FIELD is the hashtable key and CUST_CHNAME
        // the label. CUST_DESCR says how to decode the raw value: "0" keeps it, "2" goes through
        // GetCustomerDivision, "EMPID" through GetEmpNameByID, and anything else is a code type
        // for GetCodeValue. CUST_TYPE says which customer the row applies to.
        DataTable dtProperty = cust.GetCustProperty();
        //客户A的类型
        int CustType = Convert.ToInt32(htCustMain["CUS_TYP_CD|Int16"]);
        string strCodeType = "";
        if (!object.Equals(dtProperty, null) && dtProperty.Rows.Count > 0)
        {
            string zhi = "";
            foreach (DataRow row in dtProperty .Rows)
            {
                strCodeType = row["CUST_DESCR"].ToString().Trim();
               string key= row["CUST_FIELD"].ToString().Trim();
              
                // Rows with CUST_TYPE 0 always take their value from the main customer.
                if (row["CUST_TYPE"].ToString() == "0")
                {
                    zhi = htCustMain[key].ToString();
                    if (strCodeType!= "0")
                    {
                        if (strCodeType == "2")
                        zhi = cust.GetCustomerDivision(htCustMain[key].ToString()); //客户归属
                        else if (strCodeType=="EMPID")
                        zhi =Method.GetEmpNameByID(htCustMain[key].ToString());
                        else 
                        zhi = cust.GetCodeValue(htCustMain[key].ToString(), strCodeType);
                    }
                    // Each shown field adds one line to litCustData: the label, a full-width
                    // colon, the HTML-encoded value and a line break.
                    this.litCustData.Text = litCustData.Text + row["CUST_CHNAME"].ToString().Trim() + "：" + HttpUtility.HtmlEncode(zhi) + "<br />";
                }
                else if (CustType.ToString() == row["CUST_TYPE"].ToString())
                {
                    // A non-zero CUST_TYPE row is shown only when it equals the main customer's
                    // CUS_TYP_CD, and its value is read from the other customer. For example, with
                    // type code 2, rows typed 2 show htCustOther values and rows typed 1 are
                    // skipped.
                    zhi = htCustOther[key].ToString();
                    if (strCodeType!= "0")
                    {
                        if (strCodeType == "2")
                        zhi = cust.GetCustomerDivision(htCustOther[key].ToString()); //客户归属
                        else if (strCodeType=="EMPID")
                       zhi= Method.GetEmpNameByID(htCustOther[key].ToString());
                        else 
                        zhi = cust.GetCodeValue(htCustOther[key].ToString(), strCodeType);
                    }
                    this.litCustData.Text = litCustData.Text + row["CUST_CHNAME"].ToString().Trim() + "：" + HttpUtility.HtmlEncode(zhi) + "<br />";
                }
            }
        }
    }
    /// <summary>
    /// 让客户合并操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnMerger_Click(object sender, EventArgs e)
    {
        string keyA = ViewState["CustKeyA"].ToString();
        string keyB = ViewState["CustKeyB"].ToString();
        string rstValue = cust.MergerCust(keyA, keyB);
        // An empty string from MergerCust counts as success. Any other string is shown as the
        // message passed, in single quotes, to the client closewindow function.
        if (rstValue == "")
            ExecuteClientFunction("closewindow('合并客户资料成功！')");
        else
            ExecuteClientFunction("closewindow('" + rstValue + "')");
         
    }
    #endregion
}
