/*
 * Builds the web table cells for a custom query condition row: a right-aligned translated label, a
 * fixed-width spacer, and a department drop-down filled from DEPT. Control IDs carry the caller's
 * index so several rows on one page stay distinct.
 */
using System.Data;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 自定义查询条件表格的单元格 (标签、空白、部门下拉框)
    /// Common 之中：单元格里的控件属于 Web 层，Entities 不引用 Common
    /// </summary>
    public class TableCellModle
    {
        /// <summary>
        /// 条件下拉框是否可见
        /// </summary>
        public static bool drpVisibleFg = true;

        /// <summary>
        /// 列名单元格
        /// </summary>
        public TableCell CreateCellLabel(int index, ModuleColumn mc)
        {
            TableCell cell = new TableCell();
            // For example, index 3 gives "tdLabel3" and "lblColumn3", matching "tdValue3" from the
            // department cell.
            cell.ID = "tdLabel" + index.ToString();
            cell.HorizontalAlign = HorizontalAlign.Right;
            Label label = new Label();
            label.ID = "lblColumn" + index.ToString();
            // The column name is used as a language key, so an untranslated name shows as-is with
            // a colon.
            label.Text = MutiLanguageHelper.GetMutillanguageWithColon(mc.MC_ColumnName);
            cell.Controls.Add(label);
            return cell;
        }

        /// <summary>
        /// 指定宽度的空白单元格
        /// </summary>
        public TableCell CreateEmptyCell(int width)
        {
            TableCell cell = new TableCell();
            cell.Width = Unit.Pixel(width);
            // The non-breaking space keeps the empty cell from collapsing.
            cell.Text = "&nbsp;";
            return cell;
        }

        /// <summary>
        /// 部门下拉框单元格，选中条件值中的部门
        /// </summary>
        public TableCell CreateCellKYDepartment(int index, UserQueryDetail detail)
        {
            TableCell cell = new TableCell();
            cell.ID = "tdValue" + index.ToString();
            DropDownList ddl = new DropDownList();
            ddl.ID = "ddlDept" + index.ToString();
            DataTable dt = null;
            SqlHelper.GetInstance().LoadData("SELECT DEPT_ID, DEPT_NAME FROM DEPT ORDER BY DEPT_ID", ref dt);
            ddl.DataTextField = "DEPT_NAME";
            ddl.DataValueField = "DEPT_ID";
            ddl.DataSource = dt;
            ddl.DataBind();
            // The blank first item stands for no department.
            ddl.Items.Insert(0, new ListItem(string.Empty, string.Empty));
            // The stored value is selected only when it exists in the list, because setting
            // SelectedValue to a missing value throws.
            if (detail != null && !string.IsNullOrEmpty(detail.UQD_ColumnValue) && ddl.Items.FindByValue(detail.UQD_ColumnValue) != null)
            {
                ddl.SelectedValue = detail.UQD_ColumnValue;
            }
            ddl.Visible = true;
            cell.Controls.Add(ddl);
            return cell;
        }
    }
}
