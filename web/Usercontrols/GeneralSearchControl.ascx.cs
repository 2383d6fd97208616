/*
 * Builds a search form from a saved query definition and reads the entered criteria back as query
 * details. GenerateTable walks the query's module columns and gives each shown column with a
 * displayed saved detail a label cell plus an input control, two columns per table row. ListResult
 * reverses that layout: it walks the rendered rows and asks CustomSearchManager for the value at
 * each column index. Both sides must therefore number columns the same way. DataSource is a plain
 * field, so on a postback the table is rebuilt only if the page sets it again before Load.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class Usercontrols_GeneralSearchControl : System.Web.UI.UserControl
{
    private UserQuery _dataSource;
    private List<UserQueryDetail> _listResult;
    [System.ComponentModel.Browsable(false)]
    public UserQuery DataSource
    {
        get { return _dataSource; }
        set { _dataSource = value; }
    }

    /// <summary>
    /// Kept in view state so it survives postbacks; an unset value reads as an empty string.
    /// ListResult copies it into every detail it returns.
    /// </summary>
    public string EmpName
    {
        set {ViewState["EmpName"]=value ;}
        get
        {
            if (ViewState["EmpName"] == null)
            {
                return string.Empty;
            }
            else
            {
                return ViewState["EmpName"].ToString();
            }
        }
    }
    [System.ComponentModel.Browsable(false)]
    public string SearchName
    {
        get { string name = (string)this.ViewState["SearchName"]; return name == null ? string.Empty : name; }
        set { ViewState["SearchName"] = value; }
    }
    [System.ComponentModel.Browsable(false)]
    public List<UserQueryDetail> ListResult
    {
        // Each row is taken to hold two conditions, so row r yields indexes 2r and 2r+1, matching
        // cellIndex in GenerateTable. A padded final row still yields two entries.
        get 
        {
            List<UserQueryDetail> result = new List<UserQueryDetail>();

            int orderIndex = 0;
            foreach (TableRow item in tblSearchCondition.Rows)
            {
                for (int i = orderIndex; i < orderIndex + 2; i++)
                {
                    UserQueryDetail ud = new UserQueryDetail();
                    // Every detail is marked displayed and stamped with EmpName before
                    // CustomSearchManager fills in the value from the row's control.
                    ud.UQD_ColumnDisplayFG = 1;
                    ud.EMPName = EmpName;
                    CustomSearchManager.GetValueFromCustomControl(item, i, ref ud);
                    result.Add(ud);
                }
                orderIndex = orderIndex + 2;
            }
            for (int i = 0; i < result.Count;i++)
			{
			 // Each collected value passes through Method.FilterSql before the list is returned.
			 result[i].UQD_ColumnValue =Method.FilterSql(result[i].UQD_ColumnValue);   
			}
            return result;
        }
        set { this._listResult = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request; a null DataSource leaves the table untouched.
        GenerateTable(DataSource);
    }

    public void GenerateTable(UserQuery dataSource)
    {
        if (dataSource == null)
            return;
        // Clearing first keeps repeated calls from stacking rows.
        tblSearchCondition.Controls.Clear();
        List<UserQueryDetail> keyList = dataSource.ListUserQueryDetail.FindAll(model => model.UQD_ColumnDisplayFG == 1 && model.UQD_ColumnDisplayFG != null);
        int keyCount = 0;
        if (keyList != null)
        {
            keyCount = keyList.Count;
        }
        TableCellModle tm = new TableCellModle();
        TableCellModle.drpVisibleFg = false;
        TableRow tr = null;

        int cellIndex = 0;       
        SearchName = dataSource.UQ_QueryName;//设置搜索名称
        UserQueryDetail ud;
        foreach (ModuleColumn mc in dataSource.ListModuleColumn)
        {
            // The saved detail for this column decides whether it appears; a column with no
            // matching detail is skipped.
            ud = dataSource.ListUserQueryDetail.Find(model => model.UQD_ColumnID == mc.MC_ColumnID);
            if (ud != null && ud.UQD_ColumnDisplayFG != null && ud.UQD_ColumnDisplayFG != null)
            {
                if (ud.UQD_ColumnDisplayFG.Value == 1)
                {
                    if (ud == null)
                    {
                        ud = new UserQueryDetail();
                    }
                    //这里加入需要显示的列
                    if (mc.ShowFG)
                    {
                        // Even indexes open a new row and odd ones close it. For example, three
                        // shown columns give one full row (0 and 1) and a second row holding only
                        // 2.
                        if (cellIndex % 2 == 0
                            || tr == null)
                        {
                            tr = new TableRow();
                        }
                        tr.Cells.Add(tm.CreateCellLabel(cellIndex, mc));
                        // The name of the employee numbered by the query's EMP_NO is written into
                        // the detail before its control is built.
                        EMPLOYEE mEmployee = new EmployeeBL().GetModel(dataSource.EMP_NO);
                        if (mEmployee != null) { ud.EMPName = mEmployee.EMP_NAME; }
                        CustomSearchManager.AddCustomControlToTable(tm, ref tr, cellIndex, mc, ud);
                        if (cellIndex % 2 != 0)
                        {
                            tblSearchCondition.Rows.Add(tr);
                            tr = null;
                        }
                        cellIndex++;
                    }

                }
            }
        }
        if (tr != null)
        {
            // A leftover row holds a single condition; when it has fewer than four cells, two
            // empty cells of widths 100 and 283 fill the remaining space before it is added.
            if (tr.Cells.Count < 4)
            {
                TableCellModle tm2 = new TableCellModle();
                tr.Cells.Add(tm2.CreateEmptyCell(100));
                tr.Cells.Add(tm2.CreateEmptyCell(283));
            }
            tblSearchCondition.Rows.Add(tr);
        }
    }
}
