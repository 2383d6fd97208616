/*
 * On the first request, adds one table row holding a single department cell built from an empty
 * query detail.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class Usercontrols_test : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            TableRow tr = new TableRow();
            TableCellModle tk = new TableCellModle();
            // Index 1 and a new UserQueryDetail are passed, so no saved criterion feeds the cell.
            tr.Cells.Add(tk.CreateCellKYDepartment(1, new UserQueryDetail()));
            tbl.Rows.Add(tr);
        }
    }
}
