/*
 * Links the contact given by the ccm_key query string to a customer chosen with a picker, storing
 * department, duty, superior and a main-contact flag. Page_Load keeps the contact key in view
 * state on the first request and wires the client buttons. Button1_Click checks whether the
 * customer-contact pair already exists and adds it only if it does not. It reports the outcome in
 * lblMsg: blue on success, red on failure.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities.CustomerData;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using System.Drawing;

public partial class CustomerRelation_CreateCustAndContactRel : PageBase
{
    #region 生命周期

    protected void Page_Load(object sender, EventArgs e)
    {

        // This check runs on every request, postbacks included. Without a key the page shows the
        // message and returns before any control is wired.
        if (Request.QueryString["ccm_key"] == null)
        {
            DisplayClientMessage("未指定联系人编号");
            return;
        }

        if (!IsPostBack)
        {
            ViewState["ccm_key"] = Convert.ToString(Request.QueryString["ccm_key"]);
            // The refresh button never posts back; it only closes the window on the client.
            btnRefresh.OnClientClick = String.Format("javascript:window.close();");
            hrefSearchCust.Attributes["onclick"] =
                String.Format("selectCustomer('{0}','{1}');return false;", txtCustNum.ClientID, txtCustName.ClientID);
        }
        // The message is cleared on each request, so a result shows only on the postback that
        // produced it.
        lblMsg.Text = "";
        return;


    }

    #endregion

    #region 事件响应

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {

    }

    protected void btnSave_Click(object sender, ImageClickEventArgs e)
    {
        

    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        //建立联系人与客户关系
        CustCcmRel CustBLL = new CustCcmRel();
        int custKey;
        // txtCustNum holds the key filled in by the customer picker script. A blank or non-numeric
        // value is treated as no customer chosen, and nothing is saved.
        if (!Int32.TryParse(txtCustNum.Text, out custKey))
        {
            lblMsg.ForeColor = Color.Red;
            lblMsg.Text = "请先选择客户";
            return;
        }
        // A pair that already exists is reported and not added again. The message colour is left
        // as it was.
        if (CustBLL.Exists(custKey, Convert.ToInt32(this.ViewState["ccm_key"])))
        {
            lblMsg.Text = Resource.GetString("CUST_CCM_REL_EXISTS_INFO");
        }
        else
        {
            CustCcmRelData data = new CustCcmRelData();
            data.NewRow();

            data.Index = 0;
            data.CustKey = custKey;
            data.CcmKey = Convert.ToInt32(this.ViewState["ccm_key"]);
            data.CcmDept = txtDepart.Text;
            data.CcmDuty = txtZhiWu.Text;
            data.CcmUpper = txtLeader.Text;
            // The first radio option means main contact; any other selection, or none, stores
            // false.
            data.CcmChiefly = radIsMain.SelectedIndex == 0 ? true : false;

            if (CustBLL.Add(data))
            {
                lblMsg.ForeColor = Color.Blue;
                lblMsg.Text = Resource.GetString("CUST_CCM_REL_CREATE_SUCCESS");
            }
            else
            {
                lblMsg.ForeColor = Color.Red;
                lblMsg.Text = Resource.GetString("CUST_CCM_REL_CREATE_FAILURE");
            }
        }
    }
    #endregion
}
