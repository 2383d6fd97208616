/*
 * Lists the alerts of one customer, named by the CustKey request value, in the gvCustAlerts grid
 * with a separate one-based pager. First load keeps the key in ViewState. Every later action (add,
 * edit, delete, page change) calls ResetGridView, which fetches the whole list again from
 * CustAlerts and rebinds the grid and pager. Each row opens the alert form in modal dialogs for
 * editing or viewing.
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

public partial class CustomerResource_CustomerManage_CustAlertsList : PageBase
{
    CustAlerts bl = new CustAlerts();
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;  
        if (!IsPostBack)
        {
            btnCancel.Attributes.Add("onclick", "Close();");
            string custKey = Request["CustKey"].ToString();
            btnDel.Attributes.Add("onclick", "return ShowConform()");
            if (custKey == "")
            {
                base.DisplayClientMessage("客户编号错误！");
                ExecuteClientFunction("close()");
                return;
            }
            else
            {
                // Later postbacks read the key from here, so ResetGridView depends on first load
                // having passed this branch.
                ViewState["CustKey"] = custKey;
                PageBase.ShowModalDialog(btnAdd, "新建客户预警", "CustomerResource/CustomerManage/CustAlertInfo.aspx?CUSTKEY=" + custKey,  400, 350, true);
                DataTable dt = bl.GetCustAlertsList(custKey );
                gvCustAlerts.DataSource = dt;
                gvCustAlerts.PageIndex = 0;
                gvCustAlerts.DataBind();
                
                pagerCustAlerts.RecordCount = dt.Rows.Count;
                // Grid pages count from zero and the pager from one, so grid page 0 shows as pager
                // page 1.
                pagerCustAlerts.CurrentPageIndex = gvCustAlerts.PageIndex + 1;
                pagerCustAlerts.CustomInfoText = string.Format("共{0}项数据", dt.Rows.Count);
                pagerCustAlerts.DataBind();

            }

            
        }

    }

    /// <summary>
    /// Reloads the full alert list on each call and leaves the page choice to the grid's own
    /// PageIndex. The grid's page size is copied to the pager so their page counts agree.
    /// </summary>
    protected void ResetGridView()
    {
        int recordCount = 0;
        string custKey = ViewState["CustKey"].ToString();
        DataTable dt = bl.GetCustAlertsList(custKey);
        gvCustAlerts.DataSource = dt;
        gvCustAlerts.DataBind();

        recordCount = dt.Rows.Count;
        pagerCustAlerts.RecordCount = recordCount;
        pagerCustAlerts.PageSize = gvCustAlerts.PageSize;
        pagerCustAlerts.CurrentPageIndex = gvCustAlerts.PageIndex + 1;
        pagerCustAlerts.CustomInfoText = string.Format("共 {0} 项数据", recordCount);
    }

    protected void gvCustAlerts_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows carry no DataItem, so only data rows get their dialog
        // links and icon.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            DataRowView dr = e.Row.DataItem as DataRowView;
            string path = "CustomerResource/CustomerManage/CustAlertInfo.aspx?Type=UPDATE&CALKEY=" + dr["CAL_KEY"].ToString();
            ibtnEdit.Attributes.Add("onclick", "ShowEdit(" + path + ");");
            PageBase.ShowModalDialog(ibtnEdit, "预警编辑", path, 400, 400, true);

            Image img = e.Row.FindControl("imgShow") as System.Web.UI.WebControls.Image;
            path = "CustomerResource/CustomerManage/CustAlertInfo.aspx?Type=VIEW&CALKEY=" + dr["CAL_KEY"].ToString();
            PageBase.ShowModalDialog(img, "预警查看", path, 400, 400, true);
            // The icon file is chosen by the row's TYP value, so a TYP of 2 gives alert2.gif.
            img.ImageUrl = string.Format("~/CustomerResource/Images/alert{0}.gif",dr["TYP"].ToString ());
        }
    }
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        ResetGridView();
    }
    protected void btnDel_Click(object sender, EventArgs e)
    {
        ArrayList al = new ArrayList();
        // Collects the CAL_KEY label text of every checked row on the current grid page only.
        foreach (GridViewRow gvr in gvCustAlerts.Rows)
        {
            CheckBox ck = (CheckBox)gvr.Cells[0].FindControl("chkSingleSelect");
            if (ck.Checked)
            {             
                Label lbl = (Label)gvr.Cells[0].FindControl("CAL_KEY");
                al.Add(lbl.Text.ToString());
            }
        }
        if (al.Count > 0)
        {
            int cnt = bl.DeleteCustAlert(al);

            // The success message shows only when the delete reports at least one affected row,
            // but the grid is reloaded either way.
            if (cnt > 0)
            {
                this.DisplayClientMessage("删除成功!");
            }
            ResetGridView();
        }
        else
        {
            this.DisplayClientMessage("未选择任何产品!");
        }
    }
    protected void pagerCustAlerts_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pagerCustAlerts.CurrentPageIndex = e.NewPageIndex;
        // Converts the pager's one-based page to the grid's zero-based index before ResetGridView
        // rebinds, so pager page 3 becomes PageIndex 2.
        gvCustAlerts.PageIndex = e.NewPageIndex - 1;
        ResetGridView();
    }
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ResetGridView();
    }
}
