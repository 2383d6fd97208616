/*
 * Edits one product row of a list shared through Session. Page_Load fills the form from the row
 * whose id matches the key query value, and op 0 locks every control. btnSave_Click either appends
 * a new row or changes the matched row in place, so the session list holds the change without any
 * explicit write-back.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.MarketAnalysis;

/// <summary>
/// 竞争对手的产品 (FellowTraderInfo 的对话框)：op 1 新增、2 修改、0 查看 key 行；改的是 FellowTraderInfo 读回的 Session["ProdList"]
/// </summary>
public partial class MarketAnalysis_FellowTraderProd : PageBase
{
    private List<FellowTraderProd> ProdList
    {
        get
        {
            List<FellowTraderProd> list = Session["ProdList"] as List<FellowTraderProd>;
            if (list == null)
            {
                // A missing list is created and stored right away so that rows added below land in
                // Session.
                list = new List<FellowTraderProd>();
                Session["ProdList"] = list;
            }
            return list;
        }
    }

    private FellowTraderProd Current
    {
        // Returns null when no row has that id.
        get { return ProdList.Find(delegate(FellowTraderProd p) { return p.RIVP_ID == Method.FixToInt(Request.QueryString["key"]); }); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["op"] != "1" && Current != null)
            {
                txtName.Text = Current.RIVP_NAME;
                txtClass.Text = Current.RIVP_CLASS;
                txtType.Text = Current.RIVP_TYPE;
                txtUnit.Text = Current.RIVP_UNIT;
                // A null price shows as empty text.
                txtPrice.Text = Current.RIVP_PRICE == null ? "" : Current.RIVP_PRICE.ToString();
                chkMain.Checked = Current.RIVP_MAIN;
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
        if (string.IsNullOrEmpty(txtName.Text.Trim()))
        {
            Req1.IsValid = false;
            return;
        }
        FellowTraderProd prod = Current;
        // A key with no matching row also adds a new row rather than failing.
        if (Request.QueryString["op"] == "1" || prod == null)
        {
            prod = new FellowTraderProd();
            foreach (FellowTraderProd p in ProdList)
            {
                // The new id is one above the largest in the list; for example, ids 1 and 4 give
                // 5.
                prod.RIVP_ID = Math.Max(prod.RIVP_ID, p.RIVP_ID);
            }
            prod.RIVP_ID++;
            prod.RIVP_STATUS = 1;
            ProdList.Add(prod);
        }
        else if (prod.RIVP_STATUS == 0)
        {
            // Only status 0 becomes 2. A row at 1 keeps 1, so a row added earlier stays marked as
            // new.
            prod.RIVP_STATUS = 2;
        }
        prod.RIVP_NAME = txtName.Text.Trim();
        prod.RIVP_CLASS = txtClass.Text.Trim();
        prod.RIVP_TYPE = txtType.Text.Trim();
        prod.RIVP_UNIT = txtUnit.Text.Trim();
        // A blank price is stored as null; any other text goes through Method.FixToDec.
        prod.RIVP_PRICE = string.IsNullOrEmpty(txtPrice.Text.Trim()) ? (decimal?)null : Method.FixToDec(txtPrice.Text.Trim());
        prod.RIVP_MAIN = chkMain.Checked;
        ExecuteClientFunction("window.returnValue = true;window.close();");
    }
}
