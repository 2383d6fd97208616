/*
 * Searches contact people by the start of their name or phone numbers, and by exact decision
 * level, then shows the matches in a grid. On first load, Initialize fills the level drop-down
 * from the CCM_LEVEL code list. On the image button click, the handler builds a SQL filter string
 * from the filled fields, passes it to CustContactman.GetList and binds the returned DataSet to
 * gvContactList.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;

public partial class CustomerRelation_SearchContact : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Initialize();
        }
    }
    protected void Initialize()
    {
        Lorrolio.CRMS.BLL.SystemSetting.CodeDescription objCodeDescr = new Lorrolio.CRMS.BLL.SystemSetting.CodeDescription();
        
        drpDecisionLevel.DataTextField = "CDE_CODE_DESCR";
        drpDecisionLevel.DataValueField = "CDE_CODE";
        drpDecisionLevel.DataSource = objCodeDescr.GetCodeDescrByTypeID("CCM_LEVEL");
        drpDecisionLevel.DataBind();
        // The blank item at index 0 gives an empty SelectedValue, which the search treats as no
        // level filter.
        drpDecisionLevel.Items.Insert(0, "");
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        Lorrolio.CRMS.BLL.CustContactman objCntMan = new Lorrolio.CRMS.BLL.CustContactman();//创建
        // Starting with 1=1 lets every condition be appended with a leading AND; with all fields
        // empty the filter stays 1=1 and matches every row.
        StringBuilder strbuider = new StringBuilder(" 1=1 ");
        if (!String.IsNullOrEmpty(txtName.Text.Trim()))
        {
            // Single quotes are doubled so the typed text stays inside the SQL literal, and the
            // trailing % makes it a prefix match, e.g. Li matches Lin.
            strbuider.AppendFormat(" AND CCM_NAME like '{0}%' ", txtName.Text.Replace("'", "''"));
        }
        if (!String.IsNullOrEmpty(txtCompanyPhone.Text.Trim()))
        {
            strbuider.AppendFormat(" AND CCM_OFC_TEL like '{0}%' ", txtCompanyPhone.Text.Replace("'", "''"));
        }
        if (!String.IsNullOrEmpty(txtFamilyPhone.Text.Trim()))
        {
            strbuider.AppendFormat(" AND CCM_HOME_TEL like '{0}%' ", txtFamilyPhone.Text.Replace("'", "''"));
        }
        if (!String.IsNullOrEmpty(txtMobilePhone.Text.Trim()))
        {
            strbuider.AppendFormat(" AND CCM_MOB like '{0}%' ", txtMobilePhone.Text.Replace("'", "''"));
        }
        if (!String.IsNullOrEmpty(drpDecisionLevel.SelectedValue))
        {
            strbuider.AppendFormat(" AND CCM_LEVEL = '{0}' ", drpDecisionLevel.SelectedValue.Replace("'", "''"));
        }
        DataSet ds = objCntMan.GetList(strbuider.ToString());
        gvContactList.DataSource = ds;
        gvContactList.DataBind();
    }
}
