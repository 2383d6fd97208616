/*
 * Lists contracts in a paged, sortable grid so the user can pick one in a dialog. The filter is
 * built once into a SQL condition and cached in ViewState strWhere, along with the sort text and
 * three permission flags. Paging and sorting reuse that cache until btnSearch_Click clears it.
 * Clicking a contract number loads that contract, puts it in Session under SearchContract, sets
 * window.returnValue and closes the dialog. A custkey in the query string fixes the filter to one
 * customer, and checked rows can be deleted, attachments first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;

/// <summary>
///SalesBehavior_SelectContract 的摘要说明
/// </summary>
public class SalesBehavior_SelectContract : PageBase, System.Web.SessionState.IRequiresSessionState
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    /// <summary>
    /// lblCustType 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblCustType;
    
    /// <summary>
    /// txtContractNO 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtContractNO;
    
    /// <summary>
    /// lblRelationMgr 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblRelationMgr;
    
    /// <summary>
    /// ddlContractStatus 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlContractStatus;
    
    /// <summary>
    /// lblSalesman 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblSalesman;
    
    /// <summary>
    /// txtContactSignor 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtContactSignor;
    
    /// <summary>
    /// btnSearchEMP 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnSearchEMP;

    /// <summary>
    /// lblCityOrCounty 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblCityOrCounty;
    
    /// <summary>
    /// txtExpiryStart 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.MinDate txtExpiryStart;
    
    /// <summary>
    /// txtExpiryEnd 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.MaxDate txtExpiryEnd;
    
    /// <summary>
    /// KYlabel2 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel2;
    
    /// <summary>
    /// txtCustName 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtCustName;
    
    /// <summary>
    /// KYlabel1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel1;
    
    /// <summary>
    /// MinefectDate 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.MinDate MinefectDate;
    
    /// <summary>
    /// MaxefectDate 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.MaxDate MaxefectDate;
    
    /// <summary>
    /// btnSearch 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnSearch;
    
    /// <summary>
    /// Reset1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYButton Reset1;
    
    /// <summary>
    /// gvContractList 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYGridView gvContractList;
    
    /// <summary>
    /// pageItem 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::ValraLix.AspNetPager pageItem;
    
    /// <summary>
    /// btnClose 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnClose;
    
    /// <summary>
    /// hfLoad 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField hfLoad;
    
    /// <summary>
    /// hfSortField 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfSortField;
    
    /// <summary>
    /// hfSortDirection 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfSortDirection;
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    /// Profile 属性。
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance 属性。
    /// </summary>
    protected ASP.Global ApplicationInstance {
        get {
            return ((ASP.Global)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// Page_Load
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Setup runs only on the first request. Later requests take the filter, sort and
        // permission flags from view state.
        if (!IsPostBack)
        {
            AuthorizationReview(Lorrolio.CRMS.Entities.ConstantEnum.UserControl.合同查询);
            // The employee picker writes its result back into txtContactSignor, which conditionstr
            // matches by name.
            ShowModalDialogClientReturn(btnSearchEMP, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "txtContactSignor|txtContactSignor");
            UIHelper.BindCodesToDdl(ddlContractStatus, "ContractStatus_CD", true);
            InitLanguage();
            // Any query string at all sets hfLoad to 1, which stops conditionstr from limiting the
            // list to the current employee's own contracts.
            if (Request.QueryString.Count > 0)
            {
                hfLoad.Value = "1";
                if (Request.QueryString["custkey"] != null)
                {
                    string custkey = Request.QueryString["custkey"];
                    Lorrolio.CRMS.Entities.CustomerResource.Cust model = new Lorrolio.CRMS.BLL.CustomerResource.CustBLL().SearchCustByKey(custkey);
                    if (model != null)
                    {
                        this.txtCustName.Text = model.CUS_NM_LINE;
                        this.txtCustName.Enabled = false;
                    }
                    // Single quotes in the key are doubled before it goes into the N-quoted
                    // literal. conditionstr appends this filter to every search while view state
                    // holds it.
                    string qryFilter = string.Format(" AND SC_CUST_KEY = N'{0}' ", custkey.Replace("'", "''"));
                    this.ViewState["qryFilter"] = qryFilter;

                    // Setting ShowAll here makes initGrid skip its permission lookup, so
                    // conditionstr does not apply the department restriction to this customer's
                    // contracts. The edit and delete flags are still computed from the user's
                    // rights.
                    this.ViewState["ShowAll"] = "1";
                    this.ViewState["UpdateAuth"] = Lorrolio.CRMS.Common.Authorization.Validate(base.UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.合同查询, Lorrolio.CRMS.Entities.ConstantEnum.Operate.修改) ? "1" : "0";
                    this.ViewState["DelAuth"] = Lorrolio.CRMS.Common.Authorization.Validate(base.UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.合同查询, Lorrolio.CRMS.Entities.ConstantEnum.Operate.删除) ? "1" : "0";
                }
            }
            // Columns 0 and 1 are hidden only after the first bind.
            initGrid(1);
            this.gvContractList.Columns[0].Visible = false;
            this.gvContractList.Columns[1].Visible = false;
        }
    }

    /// <summary>
    /// Loads page Index of the contract list. The permission flags are computed only when ShowAll
    /// is missing, and they must exist before conditionstr runs because it reads ShowAll directly.
    /// The condition is taken from view state when cached; otherwise it is built once and cached.
    /// Paging therefore uses the filter of the last search, not whatever the boxes hold now.
    /// </summary>
    private void initGrid(int Index)
    {
        int RecordsCount = 0;
        Lorrolio.CRMS.BLL.SalesBehavior.ContractBL contrbl = new Lorrolio.CRMS.BLL.SalesBehavior.ContractBL();
        DataTable dt = new DataTable();
        int gdPageSize = PageBase.DefaultPageSize;
        string strWhere = "";
        string sortStr = "";

        if (this.ViewState["ShowAll"] == null)
        {
            this.ViewState["UpdateAuth"] = Lorrolio.CRMS.Common.Authorization.Validate(base.UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.合同查询, Lorrolio.CRMS.Entities.ConstantEnum.Operate.修改) ? "1" : "0";
            this.ViewState["DelAuth"] = Lorrolio.CRMS.Common.Authorization.Validate(base.UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.合同查询, Lorrolio.CRMS.Entities.ConstantEnum.Operate.删除) ? "1" : "0";
            // ShowAll is 1 when the user holds the 查看本部门 right. Otherwise conditionstr restricts
            // rows through dbo.GetSRFEmpRel.
            this.ViewState["ShowAll"] = Lorrolio.CRMS.Common.Authorization.Validate(base.UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.合同查询, Lorrolio.CRMS.Entities.ConstantEnum.Operate.查看本部门) ? "1" : "0";
        }

        if (this.ViewState["sortStr"] != null)
        {
            sortStr = this.ViewState["sortStr"].ToString();
        }
        if (this.ViewState["strWhere"] != null)
        {
            strWhere = this.ViewState["strWhere"].ToString();
        }
        else
        {
            // The rmdType view applies only on the first load. It lists contracts with status 2
            // assigned to the current employee that have a payment dated today or later and no
            // later than today plus SR_BEF_DAY of a matching enabled SETREMID row.
            if (Request.QueryString["rmdType"] != null && !IsPostBack)
            {
                strWhere = "  and SC_NO in(select SCP_SC_NO from SALES_CONT_PAY pay where cast(convert(char(8),SCP_PAY_DT,112) as datetime)>='" + Method.FixToDateTime(DateTime.Now).ToShortDateString() + "' and " + " exists(select 1 from SETREMID where SR_ID=6 and " +
                    " SR_FG=1 and pay.SCP_PAY_DT<= dateadd(day,SETREMID.SR_BEF_DAY,'" + Method.FixToDateTime(DateTime.Now).ToShortDateString() + "') ) ) " +
                    " and SC_STATUS=2 and d.SRF_EMP_NO =N'" + UserInfo.EMP_EMP_NO + "' ";
            }
            else
            {
                strWhere = conditionstr();
            }
            this.ViewState["strWhere"] = strWhere;
        }
        // GetList returns one page and sets RecordsCount to the total row count through the ref
        // argument, which the pager needs.
        dt = contrbl.GetList(Index, strWhere, sortStr, ref RecordsCount, UserInfo.EMP_EMP_NO);
        // Translates the code description column into the user's language before binding.
        GetMutillanguageDataTable(dt, new string[] { "CDE_CODE_DESCR" });
        gvContractList.DataSource = dt;
        gvContractList.DataBind();

        // Pager state is set after every bind. The info text fills the localized paging pattern
        // with the total record count and the pager's page count.
        pageItem.CurrentPageIndex = Index;
        pageItem.PageSize = gdPageSize;
        pageItem.RecordCount = RecordsCount;
        pageItem.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageItem.RecordCount,
            pageItem.PageCount);
    }

    /// <summary>
    /// Header texts are set by column position, so columns 2 to 7 must keep this order in the grid.
    /// </summary>
    private void InitLanguage()
    {
        gvContractList.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_ContractNo");
        gvContractList.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_ContractSubject");
        gvContractList.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_ContractSignDT");
        gvContractList.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_signor");
        gvContractList.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_Opportunity_Subject");
        gvContractList.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_ContractStatus");
    }
    /// <summary>
    /// 按查询按扭
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // A new search clears the cached condition, the sort and the permission flags, so initGrid
        // rebuilds them all from the current inputs. Clearing ShowAll also drops the value of 1
        // set for a customer page, leaving ShowAll to the user's rights.
        hfLoad.Value = "1";
        this.ViewState.Remove("strWhere");
        ResetSort();
        this.ViewState.Remove("UpdateAuth");
        this.ViewState.Remove("DelAuth");
        this.ViewState.Remove("ShowAll");
        initGrid(1);
    }

    protected void gvContractList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
       

    }


    private string conditionstr()
    {
        // Starts with 1=1 so every later clause can begin with and.
        StringBuilder strWhere = new StringBuilder();
        strWhere.Append(" and 1=1 ");

        if (this.ViewState["qryFilter"] != null)
        {
            strWhere.Append(this.ViewState["qryFilter"].ToString());
        }

        if (txtContractNO.Text.Trim() != "")
        {
            // Text inputs pass through Method.FilterSql before they are placed in like patterns.
            // The contract number and signer name match anywhere in the stored value.
            strWhere.Append(" and a.SC_NO like N'%" + Lorrolio.CRMS.Common.Method.FilterSql(txtContractNO.Text.Trim()) + "%'");
        }
        // Index 0 is treated as no status filter; otherwise the selected code is appended
        // unquoted.
        if (this.ddlContractStatus.SelectedIndex != 0)
        {
            strWhere.Append(" and SC_STATUS=" + this.ddlContractStatus.SelectedValue);
        }
        if (this.txtContactSignor.Text != "")
        {
            strWhere.Append(" and c.EMP_NAME like N'%" + Lorrolio.CRMS.Common.Method.FilterSql(txtContactSignor.Text.Trim()) + "%'");
        }
        if (txtExpiryStart.Text.Trim() != "")
        {
            // Start bounds use >=. End bounds add one day and use <, so an end date D keeps every
            // row up to the end of day D.
            strWhere.Append(" and SC_EFFE_DT>='" + Lorrolio.CRMS.Common.Method.FixToDateTime(txtExpiryStart.Text.Trim()).ToShortDateString() + "'");
        }
        if (txtExpiryEnd.Text.Trim() != "")
        {
            strWhere.Append(" and SC_EFFE_DT<'" + Lorrolio.CRMS.Common.Method.FixToDateTime(txtExpiryEnd.Text.Trim()).AddDays(1).ToString(Lorrolio.CRMS.Common.DateTimeEx.DATETIME_SHORT_FORMART) + "'");
        }
        if (MinefectDate.Text.Trim() != "")
        {
            strWhere.Append(" and SC_SIGNED_DT>='" + Lorrolio.CRMS.Common.Method.FixToDateTime(MinefectDate.Text.Trim()).ToShortDateString() + "'");
        }
        if (MaxefectDate.Text.Trim() != "")
        {
            strWhere.Append(" and SC_SIGNED_DT<'" + Lorrolio.CRMS.Common.Method.FixToDateTime(MaxefectDate.Text.Trim()).AddDays(1).ToString(Lorrolio.CRMS.Common.DateTimeEx.DATETIME_SHORT_FORMART) + "'");
        }
        if (this.txtCustName.Text != "")
        {
            strWhere.Append(" and cst.CUS_NM_LINE like N'%" + Lorrolio.CRMS.Common.Method.FilterSql(txtCustName.Text.Trim()) + "%'");
        }
        // hfLoad 0 limits the list to contracts whose d.SRF_EMP_NO is the current employee.
        // Searches and any query string set hfLoad to 1.
        if (hfLoad.Value == "0")
        {
            //是否仅查看本人关联单据
            strWhere.Append(" and d.SRF_EMP_NO=N'" + base.UserInfo.EMP_EMP_NO + "'");
        }

        // ShowAll must already be in view state here; initGrid sets it before calling this method.
        bool ShowAll = this.ViewState["ShowAll"].ToString() == "1";

        //是否查看本部门
        if (!ShowAll)
        {
            strWhere.AppendFormat(" and dbo.GetSRFEmpRel(d.SRF_KEY,N'{0}')>0  ", base.UserInfo.EMP_EMP_NO);
        }

        return strWhere.ToString();
    }

    /// <summary>
    /// Same as btnNew_Click: resets the sort and rebinds page 1 with the cached condition.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        initGrid(1);
    }

    /// <summary>
    /// Moves to the requested page, reusing the cached condition and sort.
    /// </summary>
    protected void pageItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pageItem.CurrentPageIndex = e.NewPageIndex;
        initGrid(e.NewPageIndex);
    }

    /// <summary>
    /// 检索供选择的删除事件
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {

        // Rows are handled one at a time. A contract in SUCCEED status shows a warning and ends
        // the loop, so rows before it are already deleted and rows after it are left.
        for (int i = 0; i < gvContractList.Rows.Count; i++)
        {
            GridViewRow row = gvContractList.Rows[i];
            LinkButton lkid = (LinkButton)row.FindControl("Contract_KEYLink");
            CheckBox ckb = (CheckBox)row.FindControl("chkSelect");
            Lorrolio.CRMS.BLL.SalesBehavior.ContractBL bll = new Lorrolio.CRMS.BLL.SalesBehavior.ContractBL();
            if (ckb != null && ckb.Checked == true)
            {

                Lorrolio.CRMS.Entities.SalesBehavior.Contract model = bll.GetModel(lkid.Text.Trim());
                if (model != null)
                {
                    if (model.SC_STATUS == (int)Lorrolio.CRMS.Entities.ConstantEnum.ContractStatus.SUCCEED)
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                        break;
                    }
                    //先删除附件
                    if (DeleteContractAttachmentFile(lkid.Text.Trim()))
                    {
                        bll.Del(lkid.Text.Trim());
                        //删除流程附属信息
                        Lorrolio.CRMS.BLL.FlowAudit.AuditFlowBLL auditFlowBll = new Lorrolio.CRMS.BLL.FlowAudit.AuditFlowBLL();
                        auditFlowBll.DeleteAudit(lkid.Text.Trim(),(int)Lorrolio.CRMS.Entities.ConstantEnum.AuditRelateType.CONTRACT);

                        WriteBusinessLog(Lorrolio.CRMS.Entities.ConstantEnum.LogClass.合同管理, lkid.Text.Trim(), Lorrolio.CRMS.Entities.ConstantEnum.LogEditType.删除);
                    }
                }
            }
        }
        // Rebinds page 1 with the cached condition so deleted rows disappear.
        initGrid(1);
    }

    /// <summary>
    /// Deletes each attachment file listed for the contract, resolved under UploadMapPath. Missing
    /// files are skipped, and any exception returns false so the caller keeps the contract.
    /// </summary>
    private bool DeleteContractAttachmentFile(string ContractNo)
    {
        try
        {
            Lorrolio.CRMS.BLL.SystemSetting.AttachmentBl TableBll = new Lorrolio.CRMS.BLL.SystemSetting.AttachmentBl();
            DataTable dt = TableBll.GetItems(ContractNo, (int)Lorrolio.CRMS.Entities.DataControl.ItemType.SCAttachment);
            string fileName = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                fileName = base.UploadMapPath + "/" + dt.Rows[i]["AT_FILE_URL"].ToString();
                if (System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                }
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }

    }

    /// <summary>
    /// Only resets the sort and rebinds the first page with the cached condition.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        initGrid(1);
    }
    /// <summary>
    /// 合同号的LINK
    /// </summary>
    protected void Contract_KEYLink_Click(object sender, EventArgs e)
    {
        LinkButton contractLink = (LinkButton)sender;

        Lorrolio.CRMS.BLL.SalesBehavior.ContractBL bll = new Lorrolio.CRMS.BLL.SalesBehavior.ContractBL();
        Lorrolio.CRMS.Entities.SalesBehavior.Contract Model = bll.GetModel(contractLink.Text);
        // The old entry is removed first, so a failed lookup never leaves an earlier contract in
        // Session.
        Session.Remove("SearchContract");
        if (Model != null)
        {
            Session["SearchContract"] = Model;
            // Sets returnValue to true and closes the dialog.
            ExecuteClientFunction("window.returnValue=true;window.close()");
        }
        else
        {
            // When the number no longer matches a contract, the grid is refreshed instead.
            initGrid(1);
        }
    }

    protected void gvContractList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Unbolds the previous sort column and bolds the new one. Both checks run on the same
        // column in turn, so clicking the current column leaves it bold.
        foreach (DataControlField dcf in gvContractList.Columns)
        {
            if (dcf.SortExpression == hfSortField.Value)
            {
                dcf.HeaderStyle.Font.Bold = false;
            }
            if (dcf.SortExpression == e.SortExpression)
            {
                dcf.HeaderStyle.Font.Bold = true;
            }
        }
        // Clicking the same column flips the direction, and a new column starts ascending.
        // Example: clicking SC_NO twice gives SC_NO, then SC_NO DESC.
        if (hfSortField.Value == e.SortExpression)
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string _sortCol = "";
        if (hfSortDirection.Value == "1")
            _sortCol = " DESC ";

        string _sortStr = hfSortField.Value + _sortCol;

        this.ViewState["sortStr"] = _sortStr;

        // Sorting returns to page 1 and keeps the cached condition.
        initGrid(1);
    }

    /// <summary>
    /// 重置排序按钮
    /// </summary>
    private void ResetSort()
    {
        // Unbolds the current sort header and clears the sort state, so initGrid passes an empty
        // sort string.
        foreach (DataControlField dcf in gvContractList.Columns)
        {
            if (dcf.SortExpression == hfSortField.Value)
            {
                dcf.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
    }
}
