/*
 * Shows and saves which approval flows of six types apply either to one department or to one user,
 * with the mode chosen by the query string value "from". On first load, InitPage fills six
 * repeaters from FlowBLL through BindDropDownList, Page_Load hides rows for flow types the product
 * version check rejects, and user mode disables the propagation checkboxes. On save, the
 * comma-joined flow keys posted under fixed form field names are parsed into FLOW_DEPT records. In
 * department mode they are grouped per type into DeptFlowSetting objects; in user mode they go
 * into one flat list, and either result is handed to FlowBLL. After a successful save the page
 * rebinds, locks its controls and sets a client return value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.CasesManage;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.BLL.FlowAudit;
using System.Web.UI.WebControls.Expressions;

public partial class FlowAudit_FlowSetting : PageBase
{
    #region 变量定义

    /// <summary>
    /// One business object is shared by binding and saving within a request.
    /// </summary>
    private FlowBLL flowBll = new FlowBLL();
    private const int NEW_WINDOW_W = 660;
    private const int NEW_WINDOW_H = 600;

    #endregion

    private string _deptid;
    public string DeptId
    {
        get
        {
            // Values are read lazily from the query string and cached; a missing or empty value is
            // not cached, so it is read again on every access.
            if (string.IsNullOrEmpty(_deptid))
            {
                _deptid = Request.QueryString["dept"];
            }

            return _deptid;
        }
    }

    private string _userid;
    public string UserId
    {
        get
        {
            if (string.IsNullOrEmpty(_userid))
            {
                _userid = Request.QueryString["uid"];
            }

            return _userid;
        }
    }

    private string _deptOrUser;
    public string DeptOrUser
    {
        get
        {
            // "1" selects user mode and "0" selects department mode; any other value leaves
            // BindDropDownList with no data and btnSave_Click with nothing to save.
            if (string.IsNullOrEmpty(_deptOrUser))
            {
                _deptOrUser = Request.QueryString["from"];
            }

            return _deptOrUser;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            InitPage();

            // This runs after InitPage, so its CloseConfirm call comes after the one
            // BindDropDownList already made.
            if (Request.QueryString["op"] == "0")
            {
                btnSave.Visible = false;
                CloseConfirm(btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message", false);
            }

            // 控制各流程类型是否显示
            for (int i=1;i<=6;i++)
            {
                // Each i from 1 to 6 is passed as a string to the product version check; when it
                // returns false, the switch hides the row whose FlowEnum.FlowType value equals i,
                // and an i matching no case hides nothing.
                if (!RegisterClientBll.CheckProductVerRemoveAuditFlow(i.ToString()))
                {
                    switch (i)
                    {
                        case (int)FlowEnum.FlowType.OrderAudit:
                            trOrder.Visible = false;
                            break;
                        case (int)FlowEnum.FlowType.Quotation:
                            trQuotation.Visible = false;
                            break;
                        case (int)FlowEnum.FlowType.Contract:
                            trContract.Visible = false;
                            break;
                        case (int)FlowEnum.FlowType.Fee:
                            trFee.Visible = false;
                            break;
                        case (int)FlowEnum.FlowType.Visiting:
                            trVisiting.Visible = false;
                            break;
                        case (int)FlowEnum.FlowType.MarketActivity:
                            trMarketing.Visible = false;
                            break;
                    }
                }
            }
        }
    }

    private void BindDropDownList()
    {
        string userId = string.Empty;
        int deptId = 0;

        // In user mode each repeater is filled by employee and type, and the six divs are hidden.
        if (DeptOrUser == "1")
        {
            userId = UserId;
            #region 用户级别流程设置
            repOrderflow.DataSource = flowBll.GetFlowListByEmpAndType((int)FlowEnum.FlowType.OrderAudit, userId);
            repOrderflow.DataBind();
            repPriceflow.DataSource = flowBll.GetFlowListByEmpAndType((int)FlowEnum.FlowType.Quotation, userId);
            repPriceflow.DataBind();
            repContactflow.DataSource = flowBll.GetFlowListByEmpAndType((int)FlowEnum.FlowType.Contract, userId);
            repContactflow.DataBind();
            repFeesflow.DataSource = flowBll.GetFlowListByEmpAndType((int)FlowEnum.FlowType.Fee, userId);
            repFeesflow.DataBind();
            repVisitingflow.DataSource = flowBll.GetFlowListByEmpAndType((int)FlowEnum.FlowType.Visiting, userId);
            repVisitingflow.DataBind();
            repMarketflow.DataSource = flowBll.GetFlowListByEmpAndType((int)FlowEnum.FlowType.MarketActivity, userId);
            repMarketflow.DataBind();

            orderDiv.Visible = false;
            priceDiv.Visible = false;
            contactDiv.Visible = false;
            feesDiv.Visible = false;
            visitingDiv.Visible = false;
            divMarketActivity.Visible = false;
            #endregion
        }
        // Department mode also needs a numeric "dept" value; for example "abc" fails TryParse, so
        // no repeater gets a data source.
        if ((DeptOrUser == "0") && int.TryParse(DeptId, out deptId))
        {
            repOrderflow.DataSource = flowBll.GetFlowByType((int)FlowEnum.FlowType.OrderAudit, deptId);
            repOrderflow.DataBind();

            repPriceflow.DataSource = flowBll.GetFlowByType((int)FlowEnum.FlowType.Quotation, deptId);
            repPriceflow.DataBind();

            repContactflow.DataSource = flowBll.GetFlowByType((int)FlowEnum.FlowType.Contract, deptId);
            repContactflow.DataBind();

            repFeesflow.DataSource = flowBll.GetFlowByType((int)FlowEnum.FlowType.Fee, deptId);
            repFeesflow.DataBind();

            repVisitingflow.DataSource = flowBll.GetFlowByType((int)FlowEnum.FlowType.Visiting, deptId);
            repVisitingflow.DataBind();

            repMarketflow.DataSource = flowBll.GetFlowByType((int)FlowEnum.FlowType.MarketActivity, deptId);
            repMarketflow.DataBind();
        }

        // When no repeater holds rows, as when neither mode applied or every type returned an
        // empty table, saving is disabled and the close button gets the plain close text with
        // false.
        if (!IsReptExistData())
        {
            btnSave.Enabled = false;
            CloseConfirm(btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message", false);
            return;
        }

        btnSave.Enabled = true;
        CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
    }

    /// <summary>
    /// 当设置中的Flows的数量大于0时，说明该设置起作用。没有流程的设置是不能保存的。
    /// </summary>
    /// <returns></returns>
    private bool IsReptExistData()
    {
        // Returns true on the first repeater whose data source is a DataTable with at least one
        // row, so the order of the list does not affect the result.
        List<Repeater> reptList = new List<Repeater>();
        reptList.Add(repOrderflow);
        reptList.Add(repContactflow);
        reptList.Add(repPriceflow);
        reptList.Add(repFeesflow);
        reptList.Add(repVisitingflow);
        reptList.Add(repMarketflow);

        if (reptList != null && reptList.Count > 0)
        {
            DataTable dt = new DataTable();
            foreach (Repeater r in reptList)
            {
                // The source is read back through "as DataTable", so a source of any other type
                // counts as empty.
                dt = r.DataSource as DataTable;
                if (dt != null && dt.Rows.Count > 0)
                {
                    return true;
                }
            }
        }

        return false;
    }
    private void InitPage()
    {
        BindDropDownList();

        // Only user mode disables these checkboxes, so their Checked values only matter when
        // saving in department mode.
        if (DeptOrUser == "1")
        {
            // 用户设置时，禁用 update subordinate differences 和update user differences
            chkOrderflow.Enabled = false;
            chkOrderflow2.Enabled = false;
            chkPriceflow.Enabled = false;
            chkPriceflow2.Enabled = false;
            chkContactflow.Enabled = false;
            chkContactflow2.Enabled = false;
            chkFeesflow.Enabled = false;
            chkFeesflow2.Enabled = false;
            chkVisitingflow.Enabled = false;
            chkVisitingflow2.Enabled = false;
            chkMarketActivity.Enabled = false;
            chkMarketActivity2.Enabled = false;
        }
    }

    private void AddDeptToList(List<DeptFlowSetting> listDeptFlowSetting, string values,int dept, int flowType,bool IsUpdatesub,bool IsUpdateUser)
    {
        // One DeptFlowSetting is added for every call, even when values is null or empty; in that
        // case ListFlowDept is never assigned here.
        DeptFlowSetting dfs = new DeptFlowSetting();
        dfs.FD_DEPT_ID = dept;
        dfs.FD_TYP_CD = flowType;
        dfs.UpdateSubDeptFg = IsUpdatesub;
        dfs.UpdateUsersFg = IsUpdateUser;
        List<FLOW_DEPT> list = new List<FLOW_DEPT>();
        if (!string.IsNullOrEmpty(values))
        {
            // Keys that fail to parse are dropped; for example "3,x,7" gives two records, with
            // keys 3 and 7. Both propagation flags are copied onto the setting and onto each
            // record.
            string[] valuesArray = values.Split(new char[] { ',' });

            foreach (string strvalues in valuesArray)
            {
                int flowKey = 0;
                if (int.TryParse(strvalues, out flowKey))
                {
                    FLOW_DEPT fd = new FLOW_DEPT();
                    fd.FD_DEPT_ID = dept;
                    fd.FD_FLOW_KEY = flowKey;
                    fd.FD_TYP_CD = flowType;
                    fd.Is_Update_Sub = IsUpdatesub;
                    fd.Is_Update_User = IsUpdateUser;
                    list.Add(fd);
                }
            }
            dfs.ListFlowDept = list;
        }
        listDeptFlowSetting.Add(dfs);
    }
    /// <summary>
    /// 个人设置添加
    /// </summary>
    /// <param name="list"></param>
    /// <param name="values"></param>
    /// <param name="empNo"></param>
    /// <param name="flowType"></param>
    public void AddUserToList(List<FLOW_DEPT> list, string values, string empNo, int flowType)
    {
        // values must not be null; every caller in this page first checks it with IsNullOrEmpty.
        // User records carry only the employee number, flow key and type.
        string[] valuesArray = values.Split(new char[] { ',' });

        foreach (string strvalues in valuesArray)
        {
            int flowKey = 0;
            if (int.TryParse(strvalues, out flowKey))
            {
                FLOW_DEPT fd = new FLOW_DEPT();
                fd.FU_EMP_NO = empNo;
                fd.FD_FLOW_KEY = flowKey;
                fd.FD_TYP_CD = flowType;
                list.Add(fd);
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // When several checked inputs share one name, Request.Form returns their values joined
        // with commas. A name with nothing checked is not posted, so its value is null.
        string orderFlows = Request.Form["orderFlow"];
        string priceFlows = Request.Form["priceFlow"];
        string contactFlow = Request.Form["contactFlow"];
        string feesFlow = Request.Form["feesFlow"];
        string visitingFlow = Request.Form["visitingFlow"];
        string marketActivityFlow = Request.Form["marketActivityFlow"];

        int deptId = -1;
        // If DeptId does not parse, nothing is saved and no message is set, but control still
        // reaches the rebinding and locking below.
        if (DeptOrUser == "0")
        {
            // 部门设置保存
            if (int.TryParse(DeptId, out deptId))
            {
                List<DeptFlowSetting> list = new List<DeptFlowSetting>();
                AddDeptToList(list, orderFlows, deptId, (int)FlowEnum.FlowType.OrderAudit, chkOrderflow.Checked,chkOrderflow2.Checked);
                AddDeptToList(list, priceFlows, deptId, (int)FlowEnum.FlowType.Quotation, chkPriceflow.Checked, chkPriceflow2.Checked);
                AddDeptToList(list, contactFlow, deptId, (int)FlowEnum.FlowType.Contract, chkContactflow.Checked, chkContactflow2.Checked);
                AddDeptToList(list, feesFlow, deptId, (int)FlowEnum.FlowType.Fee, chkFeesflow.Checked, chkFeesflow2.Checked);
                AddDeptToList(list, visitingFlow, deptId, (int)FlowEnum.FlowType.Visiting, chkVisitingflow.Checked, chkVisitingflow2.Checked);
                AddDeptToList(list, marketActivityFlow, deptId, (int)FlowEnum.FlowType.MarketActivity, chkMarketActivity.Checked, chkMarketActivity2.Checked);

                // All six per-type settings go to the business layer in one call, including types
                // with no flows posted.
                if (flowBll.SetFlowsToDepartment(list))
                {
                    lblMsg.Text = this.GetMutillanguage("COMMON_Message_Save_OK");
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.FlowSetting, deptId.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);
                }
                else
                {
                    this.lblMsg.Text = this.GetMutillanguage("COMMON_Message_Save_Faild");
                    // Returning here skips the rebinding and locking below, so the form stays
                    // editable after a failed save.
                    return;
                }
            }
        }
        else if (DeptOrUser == "1" && !string.IsNullOrEmpty(UserId))
        {
            // Types with nothing posted add no records, and the full list goes to SetFlowToUser
            // together with UserId in one call.
            List<FLOW_DEPT> lis = new List<FLOW_DEPT>();
            // 用户设置保存

            if (!string.IsNullOrEmpty(orderFlows))
            {
                AddUserToList(lis, orderFlows, UserId, (int)FlowEnum.FlowType.OrderAudit);
            }
            if (!string.IsNullOrEmpty(priceFlows))
            {
                AddUserToList(lis, priceFlows, UserId, (int)FlowEnum.FlowType.Quotation);
            }
            if (!string.IsNullOrEmpty(contactFlow))
            {
                AddUserToList(lis, contactFlow, UserId, (int)FlowEnum.FlowType.Contract);
            }
            if (!string.IsNullOrEmpty(feesFlow))
            {
                AddUserToList(lis, feesFlow, UserId, (int)FlowEnum.FlowType.Fee);
            }
            if (!string.IsNullOrEmpty(visitingFlow))
            {
                AddUserToList(lis, visitingFlow, UserId, (int)FlowEnum.FlowType.Visiting);
            }
            if (!string.IsNullOrEmpty(marketActivityFlow))
            {
                AddUserToList(lis, marketActivityFlow, UserId, (int)FlowEnum.FlowType.MarketActivity);
            }
            
            if (flowBll.SetFlowToUser(lis, UserId))
            {
                lblMsg.Text = this.GetMutillanguage("COMMON_Message_Save_OK");
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.FlowSetting, UserId, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);
            }
            else
            {
                this.lblMsg.Text = this.GetMutillanguage("COMMON_Message_Save_Faild");
                return;
            }

        }

        //重新Binding数据
        BindDropDownList();
        //数据读取后， 页面控件不可编辑
        UIHelper.ChangeControlsEnable(this, false);
        // BindDropDownList enables btnSave again when any data exists, so disabling it must come
        // after the rebind.
        btnSave.Enabled = false;
        btnClose.Visible = true;
        CloseConfirm(btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message", false);

        // window.returnValue tells the page that opened this dialog that a save succeeded.
        ExecuteClientFunction("window.returnValue = true;");
    }

    private string GetChkValues(Repeater rptFlow, string chkName)
    {
        // Joins the Value of each item's HtmlInputCheckBox with the given id, whether or not it is
        // checked; items without that control are skipped. Values 4 and 9 give "4,9", and a
        // repeater with no items gives "".
        string all = "";
        for (int i = 0; i < rptFlow.Items.Count; i++)
        {
            HtmlInputCheckBox flowChk = rptFlow.Items[i].FindControl(chkName) as HtmlInputCheckBox;
            if (flowChk != null)
            {
                all += flowChk.Value + ",";
            }
        }
        all = all.TrimEnd(new char[] { ',' });

        return all;
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        //在用这个页面的页面设置以后，再赋他一个返回值，是会让他们再掉页面中的服务器方法的
        ExecuteClientFunction("CloseWindow()");
    }

    #region 方法
    /// <summary>
    /// 绑定复选框列表
    /// </summary>
    /// <param name="chkList"></param>
    /// <param name="values"></param>
    protected void BindCheckBoxList(CheckBoxList chkList, List<int> values)
    {
        // Nothing happens when either argument is null. Items are only ever selected here, never
        // cleared, so earlier selections stay. With values [2,5] and items "1", "2" and "5", items
        // "2" and "5" end up selected.
        if (chkList != null)
        {
            if (values != null)
            {
                int valueCount = values.Count;
                foreach (ListItem item in chkList.Items)
                {
                    for (int i = 0; i < valueCount; i++)
                    {
                        if (item.Value == values[i].ToString())
                        {
                            item.Selected = true;
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取复选框选中的所有值
    /// </summary>
    /// <param name="chkList"></param>
    /// <returns></returns>
    protected string GetCheckBoxValues(CheckBoxList chkList)
    {
        // Selected values are appended with no separator, so selected items "1" and "2" give "12".
        StringBuilder sb = new StringBuilder();

        foreach (ListItem item in chkList.Items)
        {
            if (item.Selected)
            {
                sb.Append(item.Value);
            }
        }

        return sb.ToString();
    }
    public bool IsUse(object isu)
    {
        // Adding "" turns null into an empty string. Empty, "0" and any casing of "false" give
        // false; every other value, such as "1" or "no", gives true.
        string str = isu + "";
        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        if (str == "0")
        {
            return false;
        }
        if (str.ToUpper() == "FALSE")
        {
            return false;
        }
        return true;
    }
    #endregion
}
