/*
 * Shows system parameters in a paged grid and lets one value be edited at a time, checked against
 * the row's type code before saving. The edit handler stores the record ID in ViewState and
 * selects the row. On the next postback the save handler reads the new value and the type code
 * from that selected row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using ValraLix;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemSetting_SysParaSetting : PageBase
{
    private SysslbData sslbReal = new SysslbData();
    private Sysslb sslbBL = new Sysslb();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            gvBind();
        }
    }
    //初始化数据
    private void gvBind()
    {
        Sysslb sslbBLNew = new Sysslb();
        // GetList is called with the sslbReal instance, once for the grid and again for the pager
        // count.
        this.gvSysSetting.DataSource = sslbBLNew.GetList(sslbReal).Tables["SYSSLB"];
        this.gvSysSetting.DataBind();
        this.AspNetPager1.PageSize = this.gvSysSetting.PageSize;
        this.AspNetPager1.RecordCount = sslbBLNew.GetList(sslbReal).Tables["SYSSLB"].Rows.Count;
    }
    //编辑
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ImageButton ibtnEdit = (ImageButton)sender;
        GridViewRow row = (GridViewRow)ibtnEdit.Parent.NamingContainer;
        this.gvSysSetting.SelectedIndex = row.RowIndex;
        this.gvSysSetting.EditIndex = row.RowIndex;
        // The ID is stored so the save postback knows which record to update, and SelectedIndex
        // lets the save handler find the edited row.
        ViewState["sysId"] = gvSysSetting.DataKeys[gvSysSetting.SelectedIndex].Value.ToString();
        gvBind();
    }
    //取消
    protected void ibtnCancel_Click(object sender, ImageClickEventArgs e)
    {
        this.gvSysSetting.EditIndex = -1;
        gvBind();
    }
    //分页
    protected void AspNetPager1_PageChanged(object src, PageChangedEventArgs e)
    {
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        gvSysSetting.PageIndex = e.NewPageIndex - 1;
        gvBind();
    }
    //保存
    protected void iibtnSave_Click(object sender, ImageClickEventArgs e)
    {
        
        // The value and type code are read from SelectedRow, which ibtnEdit_Click set, and the
        // stored ID must parse as an int.
        int sysId = int.Parse(ViewState["sysId"].ToString());
        TextBox tbx = (TextBox)gvSysSetting.SelectedRow.FindControl("txtParmValue");
        string inputData = tbx.Text.Trim();
        Label lbl = (Label)gvSysSetting.SelectedRow.FindControl("lblType1");
        string checkType = lbl.Text.Trim();
        if (sysId.ToString() != "" && DataCheck(inputData,checkType))
        {
            sslbBL.Update(inputData,sysId);
            this.gvSysSetting.EditIndex = -1;
            gvBind();
        }
        else
        {
            // When the check fails, the message is shown and edit mode is left without saving
            // anything.
            DisplayClientMessage("输入类型不符，请参照说明填写。");
            this.gvSysSetting.EditIndex = -1;
        }
    }
    /// <summary>
    /// 按类型检查页面输入的数据是否符合格式
    /// </summary>
    /// <param name="checkType">按类型检查-C-只能输入“Y”或者“N”，I-须含有数字</param>
    private bool DataCheck(string inputData, string checkType)
    {
        bool checkResult=false;
        string digitReg = @"\d";
        if (checkType.Trim()=="")
        {
            return checkResult;
        }
        switch (checkType)
        {
            case "C":   //只能输入“Y”或者“N”
                if (!inputData.Trim().Equals("Y") && !inputData.Trim().Equals("N"))
                {
                    break;
                }
                checkResult = true;
                break;
            case "I":   //整型
                checkResult = (Regex.IsMatch(inputData, digitReg)==true) ? true : false;
                break;
            default:
                break;
        }
        return checkResult;
    }
}
