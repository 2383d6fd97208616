/*
 * Lets the user pick which customer fields go into a spreadsheet export, then builds the file. On
 * first load, gvList is filled with the field list stored for this program and user. On confirm,
 * the keys of the checked rows are joined into an ordered list. That list goes to CustBLL with the
 * hidden-field values, the filter saved in session and a phone-export permission. The table and
 * format string that CustBLL returns drive ExportToExcel.
 */
using System;
using System.Data;
using System.Web.Profile;
using ASP;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using System.Web.UI.WebControls;


public partial class CustomerResource_CustListExport : PageBase
{
    #region 成员变量
    /// <summary>
    /// Program id passed with the user's id to SetWindowBL.GetListByUser, so the rows offered come
    /// from the setting saved for this page.
    /// </summary>
    private string prog_id = "10010";
    #endregion
    #region Profile
    /// <summary>
    /// 获取自上次升级以来的Profile
    /// </summary>
    protected new DefaultProfile Profile
    {
        get
        {
            return ((DefaultProfile)(this.Context.Profile));
        }
    }
    #endregion
    #region 获取应用程序对象
    /// <summary>
    /// 获取应用程序对象
    /// </summary>
    protected new Global ApplicationInstance
    {
        get
        {
            return ((Global)(this.Context.ApplicationInstance));
        }
    }
    #endregion

    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            gvList.Columns[1].HeaderText = GetMutillanguage("SystemSetting_HeaderText_Name");
            initGrid();
            // Client-side CheckOper gets the grid id and a localized warning; when it returns
            // false the browser cancels the click, so the server handler does not run.
            btnConfirm.Attributes["onclick"] = "return CheckOper('gvList','" + GetMutillanguageForScript("CustomerResource_ExportColunmWarn") + "')";
        }
    }
    #endregion

    #region 
    private void initGrid()
    {
        DataTable dt = new SetWindowBL().GetListByUser(prog_id, UserInfo.USER_ID);

        gvList.DataSource = dt;
        gvList.DataBind();
    }
    #endregion

    #region 导出
    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        string fdOrder = string.Empty;
        HiddenField hfKey;
        CheckBox chk;
        // Builds a comma-led list of checked keys in grid order, e.g. rows A and C checked give
        // ",A,C", trimmed below to "A,C"; with nothing checked it stays an empty string.
        foreach (GridViewRow gvr in gvList.Rows)
        {
            hfKey = (HiddenField)gvr.FindControl("hfKey");
            chk = (CheckBox)gvr.FindControl("chkSelect");
            // A row without chkSelect ends the loop, so the rows after it are not read.
            if (chk == null)
                break;
            if (chk.Checked)
                fdOrder += "," + hfKey.Value;
        }
        if (!string.IsNullOrEmpty(fdOrder))
            fdOrder = fdOrder.Substring(1);

        LogHelper.WriteBusinessLog(Lorrolio.CRMS.Entities.ConstantEnum.LogClass.客户管理, "",
                        UserInfo.EMP_EMP_NO, Lorrolio.CRMS.Entities.ConstantEnum.LogEditType.Add);

        CustBLL bll = new CustBLL();
        string fdValue = "";
        // Whether the user holds the 导出电话 right with 执行; passed on to GetExportList.
        bool ifExportTel = Authorization.Validate(UserInfo.USER_ID, UserControl.导出电话, Operate.执行);
        // Convert.ToString turns a missing session filter into an empty string. GetExportList
        // fills fdValue through ref, and that has to happen before fdValue is used as FormatStr.
        DataTable dt = bll.GetExportList(fdOrder, hfFdOrder.Value, Method.FixToInt(hfViewType.Value), UserInfo.EMP_EMP_NO, Convert.ToString(Session["CustExportWhere"]),ifExportTel, ref fdValue);

        ExportToExcel export = new ExportToExcel();
        export.Title = GetMutillanguage("SMENUFUNC_MENUTEXT_10001_1");   //客户资源管理
        export.FormatStr = fdValue;
        export.Export(dt, "CustList");
    }
    #endregion
}
