/*
 * Lists all departments in a paged grid, deletes the checked ones, and opens an edit dialog for a
 * row. DataBindContorl reloads the whole department set on every call and sets the pager's count
 * and info text. Each handler ends by calling it at the current page.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common.Resources;
using Lorrolio.CRMS.Entities.SystemSetting;
using ValraLix;

public partial class SystemSetting_Department : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            DataBindContorl();
        }
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    private void DataBindContorl()
    {
        Department dept = new Department();
        DepartmentData dpt = dept.GetDepartment();
        gvDepartment.DataSource = dpt;
        gvDepartment.DataBind();
        pagerDep.PageSize = gvDepartment.PageSize;
        pagerDep.RecordCount = dpt.DepartmentTable.Rows.Count;
        // The info text is built from a resource format string, filled with the record count and
        // the pager's page count.
        pagerDep.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT")
           , pagerDep.RecordCount, pagerDep.PageCount);
    }

    /// <summary>
    /// 换页
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pagerDep_PageChanged(object src, PageChangedEventArgs e)
    {
        // The pager counts from 1 and the grid from 0.
        pagerDep.CurrentPageIndex = e.NewPageIndex;
        gvDepartment.PageIndex = e.NewPageIndex - 1;
        DataBindContorl();
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDele_Click(object sender, EventArgs e)
    {
        Department dept = new Department();
        ArrayList altDept = new ArrayList();
        int count = 0;
        // Only rows on the current page are scanned, and each ID comes from the third cell. If any
        // row lacks the checkbox, the handler returns before deleting anything.
        foreach (GridViewRow row in gvDepartment.Rows)
        {
            CheckBox cbx = (CheckBox)row.FindControl("chkSelect");
            if (cbx == null)
            {
                return;
            }
            if (cbx.Checked == true)
            {
                string deptID = row.Cells[2].Text.Trim();
                altDept.Add(deptID);
                count = count + 1;
            }
        }
        string[] keys = (string[])altDept.ToArray(typeof(string));

        try
        {
            // A success message appears only when DeleDepartment returns true, and an exception
            // shows its own message instead. The finally block rebinds in every case.
            if (dept.DeleDepartment(keys))
            {
                DisplayClientMessage(string.Format(GetMessageByKey("INFOR_0011"),"部门"));
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
        finally
        {
            DataBindContorl();
        }
    }

    //绑定
    protected void btnNew_ServerClick(object sender, EventArgs e)
    {
        // Rebinding at the pager's current page, converted to 0-based, refreshes the list without
        // leaving that page.
        gvDepartment.PageIndex = pagerDep.CurrentPageIndex - 1;
        DataBindContorl();
    }

    //绑定
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        gvDepartment.PageIndex = pagerDep.CurrentPageIndex - 1;
        DataBindContorl();
    }

    protected void gvDepartment_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            if (ibtnEdit != null)
            {
                // The dialog gets the row's department ID from the third cell, plus mode=2.
                // showModalDialog blocks until the dialog closes; the button's postback then
                // reaches ibtnEdit_Click, which rebinds the grid.
                ibtnEdit.Attributes["onclick"] = "javascript:window.showModalDialog('DepartmentEdit.aspx?deptId=" + e.Row.Cells[2].Text + "&mode=2','','dialogWidth:560px')";
            }
        }
    }
}
