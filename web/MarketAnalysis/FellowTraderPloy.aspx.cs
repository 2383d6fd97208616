/*
 * Edits one activity row of a list shared through Session. Page_Load fills the form from the row
 * whose id matches the key query value, and op 0 locks every control. btnSave_Click either appends
 * a new row or changes the matched row in place, so the session list holds the change without any
 * explicit write-back.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.MarketAnalysis;

/// <summary>
/// 竞争对手的活动 (FellowTraderInfo 的对话框)：op 1 新增、2 修改、0 查看 key 行；改的是 FellowTraderInfo 读回的 Session["PloyList"]
/// </summary>
public partial class MarketAnalysis_FellowTraderPloy : PageBase
{
    private List<FellowTraderPloy> PloyList
    {
        get
        {
            List<FellowTraderPloy> list = Session["PloyList"] as List<FellowTraderPloy>;
            if (list == null)
            {
                // A missing list is created and stored right away so that rows added below land in
                // Session.
                list = new List<FellowTraderPloy>();
                Session["PloyList"] = list;
            }
            return list;
        }
    }

    private FellowTraderPloy Current
    {
        // Returns null when no row has that id.
        get { return PloyList.Find(delegate(FellowTraderPloy y) { return y.RIVY_ID == Method.FixToInt(Request.QueryString["key"]); }); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["op"] != "1" && Current != null)
            {
                txtTitle.Text = Current.RIVY_TITLE;
                // The date is shown as yyyy-MM-dd; a null date shows as empty text.
                txtDate.Text = Current.RIVY_DT == null ? "" : Current.RIVY_DT.Value.ToString("yyyy-MM-dd");
                txtPlace.Text = Current.RIVY_PLACE;
                txtPrincipal.Text = Current.RIVY_PRINCIPAL;
                txtClass.Text = Current.RIVY_CLASS;
                txtText.Text = Current.RIVY_TEXT;
                txtResult.Text = Current.RIVY_RESULT;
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
        if (string.IsNullOrEmpty(txtTitle.Text.Trim()))
        {
            Req1.IsValid = false;
            return;
        }
        FellowTraderPloy ploy = Current;
        // A key with no matching row also adds a new row rather than failing.
        if (Request.QueryString["op"] == "1" || ploy == null)
        {
            ploy = new FellowTraderPloy();
            foreach (FellowTraderPloy y in PloyList)
            {
                // The new id is one above the largest in the list; for example, ids 2 and 5 give
                // 6.
                ploy.RIVY_ID = Math.Max(ploy.RIVY_ID, y.RIVY_ID);
            }
            ploy.RIVY_ID++;
            ploy.RIVY_STATUS = 1;
            PloyList.Add(ploy);
        }
        else if (ploy.RIVY_STATUS == 0)
        {
            // Only status 0 becomes 2. A row at 1 keeps 1, so a row added earlier stays marked as
            // new after later edits.
            ploy.RIVY_STATUS = 2;
        }
        DateTime date;
        ploy.RIVY_TITLE = txtTitle.Text.Trim();
        // Empty or unparsable date text is stored as null instead of being rejected.
        ploy.RIVY_DT = DateTime.TryParse(txtDate.Text.Trim(), out date) ? date : (DateTime?)null;
        ploy.RIVY_PLACE = txtPlace.Text.Trim();
        ploy.RIVY_PRINCIPAL = txtPrincipal.Text.Trim();
        ploy.RIVY_CLASS = txtClass.Text.Trim();
        ploy.RIVY_TEXT = txtText.Text.Trim();
        ploy.RIVY_RESULT = txtResult.Text.Trim();
        ExecuteClientFunction("window.returnValue = true;window.close();");
    }
}
