/*
 * Shows one sales track record read-only, named by leadNo, with its audit fields and a message
 * read from a second result table. Nothing loads on a postback or when leadNo is absent.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;

public partial class SalesBehavior_Track_TrackView : System.Web.UI.Page
{
    Lorrolio.CRMS.BLL.SalesBehavior.TrackLogic track = new Lorrolio.CRMS.BLL.SalesBehavior.TrackLogic();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack && Request.QueryString["leadNo"] != null)
        {
            DataSet dst = track.GetViewInfo(Request.QueryString["leadNo"]);
            DataTable dt = dst.Tables["ViewInfo"];
            // Fields are filled only when exactly one row comes back; otherwise the labels stay
            // empty.
            if (dt.Rows.Count == 1)
            {
                labNO.Text = Request.QueryString["leadNo"];
                labCustName.Text = Method.GetStringVaule(dt.Rows[0]["cus_nm_line"]);
                labTrackDate.Text = Method.GetStringVaule(dt.Rows[0]["sl_sche_dt"]);
                txtTrackTheme.Text = Method.GetStringVaule(dt.Rows[0]["sl_lead_title"]);
                txtTrackContent.Text = Method.GetStringVaule(dt.Rows[0]["sl_lead_content"]);
                txtResult.Text = Method.GetStringVaule(dt.Rows[0]["sl_result_cd"]);
                txtDescript.Text = Method.GetStringVaule(dt.Rows[0]["sl_result_content"]);
                labResultDate.Text = Method.GetStringVaule(dt.Rows[0]["sl_result_dt"]);
                labLinkMan.Text = Method.GetStringVaule(dt.Rows[0]["ccm_name"]);
                labTel.Text = Method.GetStringVaule(dt.Rows[0]["ccm_tel"]);
                labAddress.Text = Method.GetStringVaule(dt.Rows[0]["cus_addr_line1"]);
                labSalesTheme.Text = Method.GetStringVaule(dt.Rows[0]["srf_subject"]);
                labCustNo.Text = Method.GetStringVaule(dt.Rows[0]["sl_cust_key"]);
                labCcmNO.Text = Method.GetStringVaule(dt.Rows[0]["sl_ccm_key"]);
                labEmployeeNo.Text = Method.GetStringVaule(dt.Rows[0]["sl_emp_no"]);
                labSalesNo.Text = Method.GetStringVaule(dt.Rows[0]["sl_ref_key"]);
                // The type is shown through the "descr" column, the description of the type rather
                // than its code.
                labTrackType.Text = Method.GetStringVaule(dt.Rows[0]["descr"]);

                ShowEditInfo();
            }
            // The Message table is read even when the record was not found, and only the first
            // cell of its first row is used.
            DataTable message = dst.Tables["Message"];
            labMessage.Text = Method.GetStringVaule(message.Rows[0][0]);
        }
    }

    /// <summary>
    /// Uses the same audit settings as TrackInfo, keyed by leadNo.
    /// </summary>
    private void ShowEditInfo()
    {
        EditInfo1.CreateBy = "SL_CREATE_BY";
        EditInfo1.CreateDate = "SL_CREATE_DT";
        EditInfo1.EditBy = "SL_LST_MAINT_BY";
        EditInfo1.EditDate = "SL_LST_MAINT_DT";
        EditInfo1.TableName = "SALES_LEAD";
        EditInfo1.NoField = "SL_KEY";
        EditInfo1.RowType = RowType.OpenTable;
        EditInfo1.LabelStyle = "width:80px;text-align: right;";
        EditInfo1.NoFieldValue = Request.QueryString["leadNo"];
    }
}
