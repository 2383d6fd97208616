/*
 * Builds a table of custom-search inputs from a UserQuery and reads the entered values back.
 * Page_Load calls GenerateTable with DataSource on every request, and DataSource is a plain field
 * rather than ViewState. So it must be set before Load on each request, postbacks included, or no
 * inputs exist for ListResult to read.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;

public partial class Usercontrols_AdvancedSearchControl : System.Web.UI.UserControl
{
    private UserQuery _dataSource;
    private List<UserQueryDetail> _listResult;

    /// <summary>
    /// 自定义查询条件
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public UserQuery DataSource
    {
        get { return _dataSource; }
        set { _dataSource = value; }
    }

    /// <summary>
    /// 自定义查询名称
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public string SearchName
    {
        get
        {
            string l_str = (string)this.ViewState["SearchName"];
            if (l_str != null)
                return l_str;
            else
                return string.Empty;
        }
        set { this.ViewState["SearchName"] = value; }
    }
    public string EmpName
    {
        get
        {
            if(this.ViewState["EmpName"]==null)
            {
                return string.Empty ;
            }
            return this.ViewState["EmpName"].ToString() ; 
        }
        set
        {
            this.ViewState["EmpName"] = value;
        }
    }

    /// <summary>
    /// 取得用户自定义的查询条件
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public List<UserQueryDetail> ListResult
    {
        get
        {
            // Reads the values from tblSearchCondition again on each access and passes EmpName
            // along.
            return CustomSearchManager.GetConditionValues(tblSearchCondition, EmpName);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        GenerateTable(this.DataSource);
    }

    /// <summary>
    /// 根据数据库信息生成查询条件页面
    /// </summary>
    /// <param name="dataSource"></param>
    public void GenerateTable(UserQuery dataSource)
    {
        if (dataSource == null)
            return;

        // Clearing first stops a second call in the same request from duplicating inputs; a null
        // query returns before this and leaves the table as it was.
        tblSearchCondition.Controls.Clear();
        this.SearchName = dataSource.UQ_QueryName;

        CustomSearchManager.GenerateTable(tblSearchCondition, dataSource);
    }
}
