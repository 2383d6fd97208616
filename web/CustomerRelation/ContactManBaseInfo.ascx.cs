/*
 * Shows one contact person's stored details as labels. On the first load, Page_Load takes
 * contact_key from the query string and hands it to ShowContactsManInfo, which fetches a DataSet
 * for that key and copies one row's fields into the labels.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using System.Data;

public partial class CustomerRelation_ContactManBaseInfo : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Without contact_key nothing is fetched, so the labels keep whatever text the markup
            // gives them.
            if (Request.QueryString["contact_key"] != null)
            {
                ShowContactsManInfo(Convert.ToString(Request.QueryString["contact_key"]));
            }
        }
    }

    protected void ShowContactsManInfo(string contactKey)
    {
        CustContactman cust = new CustContactman();
        DataSet ds = cust.GetTranModel(contactKey);
        // A null DataSet leaves every label unchanged.
        if (ds == null) return;
        
        // Only the first row of the CUST_CONTACTMAN table is read, and its values go straight into
        // the labels.
        DataRow row = ds.Tables["CUST_CONTACTMAN"].Rows[0];
        lblKey.Text = Convert.ToString(row["CCM_KEY"]);
        lblName.Text = Convert.ToString(row["CCM_NAME"]);
        lblNickName.Text = Convert.ToString(row["CCM_NICKNAME"]);
        lblLevel.Text = Convert.ToString(row["CCM_LEVEL"]);
        lblEmail.Text = Convert.ToString(row["CCM_EMAIL"]);
        lblHomepage.Text = Convert.ToString(row["CCM_HOMEPAGE"]);
        lblQQ.Text = Convert.ToString(row["CCM_QQ"]);
        lblMsn.Text = Convert.ToString(row["CCM_MSN"]);
        lblMarried.Text = Convert.ToString(row["CCM_MARIT_STAT_CD"]);
        lblHealth.Text = Convert.ToString(row["CCM_HEALTH_CD"]);
        lblDeformity.Text  = Convert.ToString(row["CCM_DEFORMITY"]);

        
    }
}
