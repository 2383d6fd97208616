/*
 * Edits one contact row of a list shared through Session. Page_Load fills the form from the row
 * whose id matches the key query value. btnSave_Click either appends a new row or changes the
 * matched row in place, so the session list holds the change without any explicit write-back.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.MarketAnalysis;

/// <summary>
/// 竞争对手的联系方式 (FellowTraderInfo 的对话框)：op 1 新增、2 修改、0 查看 key 行；改的是 FellowTraderInfo 读回的 Session["LinkList"]
/// </summary>
public partial class MarketAnalysis_FellowTraderLink : PageBase
{
    private List<FellowTraderLink> LinkList
    {
        get
        {
            List<FellowTraderLink> list = Session["LinkList"] as List<FellowTraderLink>;
            // A missing list is created and stored right away so that rows added below land in
            // Session.
            if (list == null)
            {
                list = new List<FellowTraderLink>();
                Session["LinkList"] = list;
            }
            return list;
        }
    }

    private FellowTraderLink Current
    {
        // Returns null when no row has that id.
        get { return LinkList.Find(delegate(FellowTraderLink l) { return l.RIVL_ID == Method.FixToInt(Request.QueryString["key"]); }); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            UIHelper.BindCodesToDdl(ddlType, "Rivl_type_cd", false);
            if (Request.QueryString["op"] != "1" && Current != null)
            {
                UIHelper.SetDropdowListValue(ddlType, Current.RIVL_TYPE_CD.ToString());
                txtValue.Text = Current.RIVL_VALUE;
            }
            if (Request.QueryString["op"] == "0")
            {
                UIHelper.ChangeControlsEnable(this, false);
                btnSave.Visible = false;
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(txtValue.Text.Trim()))
        {
            Req1.IsValid = false;
            return;
        }
        FellowTraderLink link = Current;
        // A key with no matching row also adds a new row rather than failing.
        if (Request.QueryString["op"] == "1" || link == null)
        {
            link = new FellowTraderLink();
            foreach (FellowTraderLink l in LinkList)
            {
                // The new id is one above the largest in the list; for example, ids 3 and 7 give
                // 8.
                link.RIVL_ID = Math.Max(link.RIVL_ID, l.RIVL_ID);
            }
            link.RIVL_ID++;
            link.RIVL_STATUS = 1;
            LinkList.Add(link);
        }
        else if (link.RIVL_STATUS == 0)
        {
            // Only status 0 becomes 2. A row at 1 keeps 1, so a row added earlier stays marked as
            // new after later edits.
            link.RIVL_STATUS = 2;
        }
        link.RIVL_TYPE_CD = Method.FixToInt(ddlType.SelectedValue);
        link.RIVL_TYPE_DESCR = ddlType.SelectedItem == null ? "" : ddlType.SelectedItem.Text;
        link.RIVL_VALUE = txtValue.Text.Trim();
        ExecuteClientFunction("window.returnValue = true;window.close();");
    }
}
