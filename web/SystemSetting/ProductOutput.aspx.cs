/*
 * Lets the user pick which product list columns to export, then exports the product list to Excel
 * with those columns. The grid lists the column definitions of program ID 90030 from SetWindowBL.
 * The checked column keys are joined into a comma list and passed to ProductListBL together with
 * the hfFdOrder value and the ProductExportWhere session value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ValraLix;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Data.SqlClient;

/// <summary>
/// 功能描述：列表导出列设置
/// </summary>
public partial class SystemSetting_ProductOutput : PageBase
{
    private string prog_id = "90030"; //产品列表

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            gvList.Columns[1].HeaderText = GetMutillanguage("SystemSetting_HeaderText_Name");
            initGrid();
            // CheckOper checks the selected rows of gvList on the client before postback and shows
            // a localized warning.
            btnConfirm.Attributes["onclick"] = "return CheckOper('gvList','" + GetMutillanguageForScript("CustomerResource_ExportColunmWarn") + "')";
        }
    }


    private void initGrid()
    {
        SetWindowBL bl = new SetWindowBL();
        DataTable dt = bl.GetAllList(prog_id);

        this.gvList.DataSource = dt;
        this.gvList.DataBind();
    }

 

    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        string where = string.Empty;
        // Each checked row adds its hfKey value with a leading comma, and the first comma is cut
        // off afterwards, so keys A and C give "A,C". A row without chkSelect ends the scan.
        foreach (GridViewRow gvr in gvList.Rows)
        {
            HiddenField hfkey = (HiddenField)gvr.FindControl("hfKey");

            CheckBox chk = (CheckBox)gvr.FindControl("chkSelect");

            if (chk == null)
            {
                break;
            }
            if (chk.Checked)
            {
                where += "," + hfkey.Value;
            }

        }
        if (!string.IsNullOrEmpty(where))
        {
            where = where.Substring(1);
        }
        string formatstr = "";

        LogHelper.WriteBusinessLog(LogClass.COMMON, "", this.UserInfo.EMP_EMP_NO , LogEditType.Import);

        ProductListBL bl = new ProductListBL();
        // GetExportList returns formatstr through its out parameter, and it is passed to the
        // exporter as FormatStr.
        DataTable dt = bl.GetExportList(where, hfFdOrder.Value, Convert.ToString(Session["ProductExportWhere"]), out formatstr);
        ExportToExcel export = new ExportToExcel();
        export.Title = GetMutillanguage("SystemSetting_ProductInfo"); ;
        export.FormatStr = formatstr;
        export.Export(dt, "ProductList");

    }
}
