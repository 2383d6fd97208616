/*
 * Builds and reads the ASP.NET controls of the custom search screens. BindDrpSearch fills the
 * query picker. GenerateTable lays out each shown module column as a label cell plus a value cell,
 * two columns per row. GetConditionValues later walks those rows to rebuild the condition list
 * from the posted controls. Both sides use the same ID scheme, a prefix plus the running column
 * index. The order and count of shown columns must therefore match between building the table and
 * reading it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.CustomSearch;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL
{
    /// <summary>
    /// 自定义查询的画面部分：查询下拉框、条件表格的生成与取值。
    /// 条件表格每行两列；第 i 列为标签单元格 (TableCellModle.CreateCellLabel) 与值单元格，
    /// 值单元格中 hfColumn{i} 存列编号，txtValue{i}（或部门下拉框 ddlDept{i}）存条件值，
    /// 高级查询另有 chkDisplay{i} 表示该条件是否在一般查询中显示。
    /// </summary>
    public static class CustomSearchManager
    {
        /// <summary>
        /// ID prefixes to which the index is appended: for example hfColumn3 and txtValue3 for the
        /// fourth shown column.
        /// </summary>
        private const string COLUMN_ID = "hfColumn";
        private const string VALUE = "txtValue";
        private const string DEPT_VALUE = "ddlDept";
        private const string DISPLAY = "chkDisplay";

        /// <summary>
        /// 绑定员工在该模块可选的查询（系统预置与自己的），选中 selectedValue，没有则选默认查询
        /// </summary>
        public static void BindDrpSearch(EMPLOYEE user, int moduleID, string selectedValue, DropDownList drpAllSearch)
        {
            drpAllSearch.Items.Clear();
            // The leading blank item is always present, so with no user it is the only choice.
            drpAllSearch.Items.Add(new ListItem(string.Empty, string.Empty));
            if (user == null)
            {
                return;
            }
            string defaultValue = null;
            foreach (DataRow dr in new CustomSearchDA().GetEmployeeQueries(user.EMP_EMP_NO, moduleID).Rows)
            {
                string value = dr["UQ_QueryID"].ToString();
                drpAllSearch.Items.Add(new ListItem(MutiLanguageHelper.GetMutillanguage(dr["UQ_QueryName"].ToString()), value));
                // Only the first row flagged as default is used.
                if (defaultValue == null && Convert.ToInt32(dr["DefaultFg"]) > 0)
                {
                    defaultValue = value;
                }
            }
            // Only null falls back to the default. An empty string selects the blank item, and a
            // value not in the list leaves the selection cleared.
            string selected = selectedValue ?? defaultValue;
            drpAllSearch.ClearSelection();
            if (selected != null && drpAllSearch.Items.FindByValue(selected) != null)
            {
                drpAllSearch.Items.FindByValue(selected).Selected = true;
            }
        }

        /// <summary>
        /// 在行中加入第 cellIndex 列的值单元格
        /// </summary>
        public static void AddCustomControlToTable(TableCellModle tm, ref TableRow tr, int cellIndex, ModuleColumn mc, UserQueryDetail ud)
        {
            tr.Cells.Add(CreateValueCell(cellIndex, mc, ud, false));
        }

        /// <summary>
        /// 从行中取第 index 列的列编号与条件值
        /// </summary>
        public static void GetValueFromCustomControl(TableRow tr, int index, ref UserQueryDetail ud)
        {
            // Without the hidden field there is no column at this index, and ud is left unchanged.
            HiddenField hfColumn = FindInRow(tr, COLUMN_ID + index) as HiddenField;
            if (hfColumn == null)
            {
                return;
            }
            ud.UQD_ColumnID = Method.FixToInt(hfColumn.Value);
            TextBox txtValue = FindInRow(tr, VALUE + index) as TextBox;
            DropDownList ddlDept = FindInRow(tr, DEPT_VALUE + index) as DropDownList;
            // A text box takes precedence over a department drop-down when both exist.
            if (txtValue != null)
            {
                ud.UQD_ColumnValue = txtValue.Text.Trim();
            }
            else if (ddlDept != null)
            {
                ud.UQD_ColumnValue = ddlDept.SelectedValue;
            }
            CheckBox chkDisplay = FindInRow(tr, DISPLAY + index) as CheckBox;
            // Without a check box, as in cells built by AddCustomControlToTable, the display flag
            // keeps its previous value.
            if (chkDisplay != null)
            {
                ud.UQD_ColumnDisplayFG = chkDisplay.Checked ? 1 : 0;
            }
        }

        /// <summary>
        /// 高级查询：模块的所有可查询列，每列带条件值与“显示”勾选
        /// </summary>
        public static void GenerateTable(Table tblSearchCondition, UserQuery dataSource)
        {
            TableCellModle tm = new TableCellModle();
            TableRow tr = null;
            int cellIndex = 0;
            List<UserQueryDetail> details = dataSource.ListUserQueryDetail ?? new List<UserQueryDetail>();
            foreach (ModuleColumn mc in dataSource.ListModuleColumn ?? new List<ModuleColumn>())
            {
                // Hidden columns do not consume an index, so indexes run without gaps over the
                // shown columns only.
                if (!mc.ShowFG)
                {
                    continue;
                }
                // A column with no saved detail gets an empty one, giving an empty text box and an
                // unchecked box.
                UserQueryDetail ud = details.Find(model => model.UQD_ColumnID == mc.MC_ColumnID) ?? new UserQueryDetail();
                // A new row starts at every even index, so row k holds indexes 2k and 2k+1.
                if (cellIndex % 2 == 0)
                {
                    tr = new TableRow();
                    tblSearchCondition.Rows.Add(tr);
                }
                tr.Cells.Add(tm.CreateCellLabel(cellIndex, mc));
                tr.Cells.Add(CreateValueCell(cellIndex, mc, ud, true));
                cellIndex++;
            }
        }

        /// <summary>
        /// 高级查询：从表格取回所有条件（含是否显示）
        /// </summary>
        public static List<UserQueryDetail> GetConditionValues(Table tblSearchCondition, string empName)
        {
            List<UserQueryDetail> result = new List<UserQueryDetail>();
            int orderIndex = 0;
            foreach (TableRow tr in tblSearchCondition.Rows)
            {
                // Row k is searched for indexes 2k and 2k+1, mirroring GenerateTable. On a last
                // row with only one column, the missing second index is skipped.
                for (int i = orderIndex; i < orderIndex + 2; i++)
                {
                    if (FindInRow(tr, COLUMN_ID + i) == null)
                    {
                        continue;
                    }
                    UserQueryDetail ud = new UserQueryDetail();
                    ud.EMPName = empName;
                    GetValueFromCustomControl(tr, i, ref ud);
                    // Every value passes through Method.FilterSql before it is returned.
                    ud.UQD_ColumnValue = Method.FilterSql(ud.UQD_ColumnValue);
                    result.Add(ud);
                }
                orderIndex = orderIndex + 2;
            }
            return result;
        }

        private static TableCell CreateValueCell(int index, ModuleColumn mc, UserQueryDetail ud, bool withDisplay)
        {
            TableCell cell = new TableCell();
            HiddenField hfColumn = new HiddenField();
            hfColumn.ID = COLUMN_ID + index;
            hfColumn.Value = mc.MC_ColumnID.ToString();
            cell.Controls.Add(hfColumn);
            TextBox txtValue = new TextBox();
            txtValue.ID = VALUE + index;
            txtValue.Text = ud == null ? string.Empty : ud.UQD_ColumnValue;
            cell.Controls.Add(txtValue);
            if (withDisplay)
            {
                CheckBox chkDisplay = new CheckBox();
                chkDisplay.ID = DISPLAY + index;
                // Checked only when the flag is exactly 1.
                chkDisplay.Checked = ud != null && ud.UQD_ColumnDisplayFG == 1;
                cell.Controls.Add(chkDisplay);
            }
            return cell;
        }

        private static Control FindInRow(TableRow tr, string id)
        {
            foreach (TableCell cell in tr.Cells)
            {
                Control ctrl = cell.FindControl(id);
                if (ctrl != null)
                {
                    return ctrl;
                }
                // If FindControl finds nothing, the cell's direct children are also compared by
                // ID.
                foreach (Control child in cell.Controls)
                {
                    if (child.ID == id)
                    {
                        return child;
                    }
                }
            }
            return null;
        }
    }
}
