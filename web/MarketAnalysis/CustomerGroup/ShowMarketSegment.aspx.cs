/*
 * Drives a two-tab page for defining market segmentation points (tab 1, SegmentType "1") and
 * sub-segmentation points (tab 2, SegmentType "2"), both backed by CustomerGroupBA. Each tab runs
 * in one of two modes. When the database already holds points of that type, the tab shows them
 * read-only and offers only a rebuild action. Otherwise it shows the condition panel and an
 * unsaved colMarketSegment buffer kept in Session["globalSegments"] or
 * Session["globalSubSegments"]. The shared condition list lstCond is swapped between tabs through
 * ViewState and mirrored into Session["SegmentCond"], Session["SubSegmentCond"] and
 * Session["globalConds"]. ViewState["SegmentType"] must be set before InitCtrls or any button
 * handler runs, since they all branch on it.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.DAL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

public partial class MarketAnalysis_CustomerGroup_ShowMarketSegment : PageBase
{
    /// <summary>
    /// Business-layer object created per request; every data read and write on this page goes
    /// through it.
    /// </summary>
    CustomerGroupBA bal = new CustomerGroupBA();

    /// <summary>
    /// Rows last bound to gvMarketSegmentList, from the database in read-only mode or from the
    /// session buffer in edit mode; InitCtrls reads its row count right after the bind call to pick
    /// a mode.
    /// </summary>
    private DataTable dsMarketSegment;
    /// <summary>
    /// Same role as dsMarketSegment, for the sub-segment grid.
    /// </summary>
    private DataTable dsMarketSubSegment;

    protected void Page_Load(object sender, EventArgs e)
    {
        // First request only: later postbacks keep control state, the tab selection and the
        // conditions through ViewState.
        if (!Page.IsPostBack)
        {
            AuthorizationReview(Function.ShowCustGroup);
            // Users without modify rights on ShowCustGroup get every editing button disabled,
            // though the buttons stay visible.
            if (!Authorization.Validate(User_ID, Function.ShowCustGroup, Operate.Modify))
            {

                btnCreateMarketSegment.Enabled = false;
                btnCreateMarketSubSegment.Enabled = false;

                btnReBuildMarketSegment.Enabled = false;
                btnReBuildMarketSubSegment.Enabled = false;

                btnAddCond.Enabled = false;
                btnRemoveCond.Enabled = false;
            }

            //if the datasegments is not null ,return nomal
            if (Session["globalSegments"] == null)
            {
                //this is the normal load condition then control visible or not by the authority
                if (!Authorization.Validate(User_ID, Function.ShowCustGroup, Operate.Modify))
                {
                    // Column 1 is hidden only when no unsaved buffer exists, so while a buffer is
                    // held in session it stays visible even to users without modify rights.
                    gvMarketSegmentList.Columns[1].Visible = false;
                }
            }

            if (Session["globalSubSegments"] == null)
            {
                //this is the normal load condition then control visible or not by the authority
                if (!Authorization.Validate(User_ID, Function.ShowCustGroup, Operate.Modify))
                {
                    gvMarketSubSegmentList.Columns[1].Visible = false;
                }
            }

            // Start on the first tab: view index 0 matches SegmentType "1", and
            // menuNav_MenuItemClick keeps the rule index = value - 1.
            mvMain.ActiveViewIndex = 0;
            menuNav.Items[0].Selected = true;
            ViewState["SegmentType"] = "1";

            // Conditions saved in session by earlier add/remove actions are restored into
            // ViewState for both tabs, and globalConds is pointed at the first tab's set because
            // that tab opens first.
            ViewState["SegmentCond"] = Session["SegmentCond"];
            ViewState["SubSegmentCond"] = Session["SubSegmentCond"];
            Session["globalConds"] = Session["SegmentCond"];

            // Attaches browser confirm prompts, so rebuild (which deletes existing points) and
            // delete only post back after the user agrees.
            DisplayClientConfirm("重新分割将先删除现有分割点,确定要重新分割吗?", btnReBuildMarketSegment);
            DisplayClientConfirm("真的要删除选中的分割点吗?", btnDeleteMarketSegment);

            DisplayClientConfirm("重新分割将先删除现有分割点,确定要重新分割吗?", btnReBuildMarketSubSegment);
            DisplayClientConfirm("真的要删除选中的分割点吗?", btnDeleteMarketSubSegment);

            // ddlCategoryBind also fills ddlField for the first category; InitCtrls then depends
            // on the SegmentType set above.
            ddlCategoryBind();
            InitCtrls();
            // A null SegmentCond just leaves the list empty, because lstCondBind clears first and
            // swallows binding errors.
            lstCondBind((DataTable)Session["SegmentCond"]);

        }


        //用来实现全选
        if (!Page.ClientScript.IsClientScriptBlockRegistered("selectAll"))
        {
            // Runs on every request, including postbacks; the key check keeps the script block
            // from being added twice.
            RegisterSelectAllCheckBox();
        }

    }

    /// <summary>
    /// Emits showChecked(obj), which sets every enabled checkbox in form1 to the clicked box's
    /// state. It is not scoped to one grid, so a header box affects checkboxes in both grids and
    /// elsewhere on the form; the RowDataBound handlers wire the header boxes to it.
    /// </summary>
    private void RegisterSelectAllCheckBox()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script Language='javascript'> ");
        sb.Append("function showChecked(obj){");
        sb.Append("for(var i=0;i<document.form1.elements.length;i++){");
        sb.Append("if (document.form1.elements[i].type==\"checkbox\"){");
        sb.Append("if (!document.form1.elements[i].disabled){");
        sb.Append("document.form1.elements[i].checked=obj.checked;}}}}");
        sb.Append("</script>");
        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "selectAll", sb.ToString());
    }

    private void CheckLstCondCnt()
    {
    }

    /// <summary>
    /// Sets the active tab's mode. If the database already has points of that type, the grid shows
    /// them read-only, with selection column 0 hidden, columns 5 to 8 shown and only rebuild
    /// offered. Otherwise the condition panel and create/save/delete buttons are shown, and the
    /// grid is rebound from the session buffer.
    /// </summary>
    private void  InitCtrls()
    {
        if (ViewState["SegmentType"].ToString() == "1")//分割点的Pannel
        {
            gvMarketSegmentListBind();
            if (dsMarketSegment.Rows.Count > 0)
            {
                pnlMain.Visible = false;

                btnCreateMarketSegment.Visible = false;
                btnSaveMarketSegment.Visible = false;
                btnDeleteMarketSegment.Visible = false;

                btnReBuildMarketSegment.Visible = true;

                lblOtherCustCntDesc.Visible = false;
                lblOtherCustCnt.Visible = false;

                // Columns 6 and 8 carry employee ids, which RowDataBound turns into names.
                gvMarketSegmentList.Columns[0].Visible = false;
                gvMarketSegmentList.Columns[5].Visible = true;
                gvMarketSegmentList.Columns[6].Visible = true;
                gvMarketSegmentList.Columns[7].Visible = true;
                gvMarketSegmentList.Columns[8].Visible = true;
            }
            else
            {
                pnlMain.Visible = true;

                btnCreateMarketSegment.Visible = true;
                btnSaveMarketSegment.Visible = true;
                btnDeleteMarketSegment.Visible = true;

                btnReBuildMarketSegment.Visible = false;

                lblOtherCustCntDesc.Visible = true;
                lblOtherCustCnt.Visible = true;

                gvMarketSegmentList.Columns[0].Visible = true;
                gvMarketSegmentList.Columns[5].Visible = false;
                gvMarketSegmentList.Columns[6].Visible = false;
                gvMarketSegmentList.Columns[7].Visible = false;
                gvMarketSegmentList.Columns[8].Visible = false;

                // Replaces the empty database result in the grid with the buffered, unsaved
                // points.
                gvMarketSegmentBind2();
            }
        }
        else if (ViewState["SegmentType"].ToString() == "2")//分割子点的Pannel
        {
            // Mirrors the branch above for sub-segments, using the sub grid, its own labels and
            // Session["globalSubSegments"].
            gvMarketSubSegmentListBind();
            if (dsMarketSubSegment.Rows.Count > 0)
            {
                pnlMain.Visible = false;

                btnCreateMarketSubSegment.Visible = false;
                btnSaveMarketSubSegment.Visible = false;
                btnDeleteMarketSubSegment.Visible = false;

                btnReBuildMarketSubSegment.Visible = true;

                lblSubOtherCustCntDesc.Visible = false;
                lblSubOtherCustCnt.Visible = false;

                gvMarketSubSegmentList.Columns[0].Visible = false;
                gvMarketSubSegmentList.Columns[5].Visible = true;
                gvMarketSubSegmentList.Columns[6].Visible = true;
                gvMarketSubSegmentList.Columns[7].Visible = true;
                gvMarketSubSegmentList.Columns[8].Visible = true;
            }
            else
            {
                pnlMain.Visible = true;

                btnCreateMarketSubSegment.Visible = true;
                btnSaveMarketSubSegment.Visible = true;
                btnDeleteMarketSubSegment.Visible = true;

                btnReBuildMarketSubSegment.Visible = false;

                lblSubOtherCustCntDesc.Visible = true;
                lblSubOtherCustCnt.Visible = true;

                gvMarketSubSegmentList.Columns[0].Visible = true;
                gvMarketSubSegmentList.Columns[5].Visible = false;
                gvMarketSubSegmentList.Columns[6].Visible = false;
                gvMarketSubSegmentList.Columns[7].Visible = false;
                gvMarketSubSegmentList.Columns[8].Visible = false;

                gvMarketSubSegmentBind2();
            }
        }
        
    }

    /// <summary>
    /// Recomputes the active tab's mode and rebinds its grid, picking up whatever is now in the
    /// database or the session buffer.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        InitCtrls();
    }

    protected void menuNav_MenuItemClick(object sender, MenuEventArgs e)
    {
        // Clicking the already active tab does nothing; item values are "1" and "2", so the view
        // index is value - 1.
        if (ViewState["SegmentType"].ToString() != e.Item.Value.ToString())
        {
            mvMain.ActiveViewIndex = System.Convert.ToInt16(e.Item.Value) - 1;
            ViewState["SegmentType"] = e.Item.Value;

            if (ViewState["SegmentType"].ToString() == "1")
            {
                // Before the switch, the list still shows the tab being left, so it is captured
                // into that tab's ViewState slot first. Only then are the target tab's conditions
                // bound and globalConds pointed at them. Reversing the order would store the wrong
                // tab's conditions.
                ViewState["SubSegmentCond"] = BuildDataTable(lstCond.Items);
                lstCondBind((DataTable)ViewState["SegmentCond"]);
                Session["globalConds"] = ViewState["SegmentCond"];
            }
            else if (ViewState["SegmentType"].ToString() == "2")
            {
                // Same swap in the other direction: the list currently holds the first tab's
                // conditions.
                ViewState["SegmentCond"] = BuildDataTable(lstCond.Items);
                lstCondBind((DataTable)ViewState["SubSegmentCond"]);
                Session["globalConds"] = ViewState["SubSegmentCond"];
            }

            InitCtrls();
        }
    }

    /// <summary>
    /// Copies list items into a two-column Text/Value table, the shape lstCondBind binds back. A
    /// null collection yields a table with no columns at all, not an empty Text/Value table.
    /// </summary>
    private DataTable BuildDataTable(ListItemCollection lstItems)
    {
        DataTable dtItems = new DataTable();
        if (lstItems == null)
        {
            return dtItems;
        }
        dtItems.Columns.Add("Text", typeof(string));
        dtItems.Columns.Add("Value", typeof(string));
        for (int i = 0; i < lstItems.Count; i++)
        {
            ListItem li = lstItems[i];
            DataRow dr = dtItems.NewRow();
            dr["Text"] = li.Text;
            dr["Value"] = li.Value;
            dtItems.Rows.Add(dr);
        }

        return dtItems;
    }

    /// <summary>
    /// Clears before binding, so a null table or a table without Text/Value columns leaves the list
    /// empty; any exception from binding is swallowed.
    /// </summary>
    private void lstCondBind(DataTable dtItems)
    {
        try
        {
            lstCond.Items.Clear();
            lstCond.DataSource = dtItems;
            lstCond.DataTextField = "Text";
            lstCond.DataValueField = "Value";
            lstCond.DataBind();
        }
        catch
        {
        }
    }

    protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlFieldBind();
    }

    protected void ddlCategoryBind()
    {
        // Category 0 is passed to GetExpressionCategory. The first category is then preselected
        // and its fields loaded, so ddlField always matches the selected category after this call.
        DataTable dt = bal.GetExpressionCategory(0);
        ddlCategory.DataSource = dt;
        ddlCategory.DataTextField = "CU_NM";
        ddlCategory.DataValueField = "CU_ID";
        ddlCategory.DataBind();
        if (ddlCategory.Items.Count > 0)
        {
            ddlCategory.Items[0].Selected = true;
            ddlFieldBind();
        }
    }

    protected void ddlFieldBind()
    {
        // Needs a selected category whose value parses as an integer; the callers reach this only
        // when ddlCategory has items.
        DataTable dt = bal.GetExpressionField(Convert.ToInt32(ddlCategory.SelectedItem.Value));
        ddlField.DataSource = dt;
        ddlField.DataTextField = "COL_BUS_NM";
        ddlField.DataValueField = "Keys";
        ddlField.DataBind();
        if (ddlField.Items.Count > 0)
        {
            ddlField.Items[0].Selected = true;
        }
        else
        {
            // No fields for this category: the text is cleared so no earlier selection lingers.
            ddlField.Text = string.Empty;
        }
    }

    protected void btnAddCond_Click(object sender, EventArgs e)
    {
        // Adds one category/field pair to the active tab's conditions and mirrors the new list
        // into session.
        if (ddlCategory.SelectedItem == null)
        {
            DisplayClientMessage("请选择种类!");
            return;
        }

        if (ddlField.SelectedItem == null)
        {
            DisplayClientMessage("请选择字段!");
            return;
        }

        ListItem li = new ListItem();
        li.Text = ddlCategory.SelectedItem.Text + "\u0007" + ddlField.SelectedItem.Text;
        li.Value = ddlCategory.SelectedItem.Value + "\u0007" + ddlField.SelectedItem.Value;

        foreach (ListItem liExit in lstCond.Items)
        {
            if (li.Value == liExit.Value)
            {
                DisplayClientMessage("该属性已经存在!");
                return;
            }
        }

        lstCond.Items.Add(li);

        // The session copies let the conditions survive a fresh page load; which key receives them
        // depends on the active tab.
        Session["globalConds"] = BuildDataTable(lstCond.Items);
        if (ViewState["SegmentType"].ToString() == "1")
        {
            Session["SegmentCond"] = Session["globalConds"];
        }
        else if (ViewState["SegmentType"].ToString() == "2")
        {
            Session["SubSegmentCond"] = Session["globalConds"];
        }
    }

    protected void btnRemoveCond_Click(object sender, EventArgs e)
    {
        // An empty list skips the message and falls through, and the finally block still rewrites
        // the session copies.
        if (lstCond.Items.Count > 0 && lstCond.SelectedIndex == -1)
        {
            DisplayClientMessage("请选择属性值!");
            return;
        }

        try
        {
            int lices = lstCond.Items.Count;

            // Each removal shifts later items down, so the index is corrected by the count already
            // removed. Example: with items A,B,C,D and B and C selected, i=1 removes B
            // (removed=1). At i=2, index 1 now holds C, which is removed (removed=2). At i=3,
            // index 1 holds D, which is kept.
            int removed = 0;
            for (int i = 0; i < lices; i++)
            {
                if (lstCond.Items[i - removed].Selected)
                {
                    lstCond.Items.Remove(lstCond.Items[i - removed]);
                    removed++;
                }
            }
        }
        catch (Exception ec)
        {
            DisplayClientMessage(ec.Message);
        }
        finally
        {
            // Runs even after a failed removal, so session always matches what is left in the
            // list.
            Session["globalConds"] = BuildDataTable(lstCond.Items);
            if (ViewState["SegmentType"].ToString() == "1")
            {
                Session["SegmentCond"] = Session["globalConds"];
            }
            else if (ViewState["SegmentType"].ToString() == "2")
            {
                Session["SubSegmentCond"] = Session["globalConds"];
            }
        }
    }

    /// <summary>
    /// 分割点列表
    /// </summary>
    public void gvMarketSegmentListBind()
    {
        try
        {
            // Loads stored points from the database; on failure the message is shown and
            // dsMarketSegment keeps its earlier value.
            dsMarketSegment = bal.GetMarketSegment();
            gvMarketSegmentList.DataSource = dsMarketSegment;
            gvMarketSegmentList.DataBind();
            this.ViewState["dsMarketSegment"] = dsMarketSegment;
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    /// <summary>
    /// Binds the unsaved buffer, starting from an empty colMarketSegment when none is in session;
    /// that new one is not stored back here. RefSegmentCustCnt is called before GetDataTable so the
    /// rows carry fresh customer counts.
    /// </summary>
    public void gvMarketSegmentBind2()
    {
        try
        {
            colMarketSegment cg;
            if (Session["globalSegments"] == null)
            {
                cg = new colMarketSegment();
            }
            else
            {
                cg = (colMarketSegment)Session["globalSegments"];
            }
            cg.RefSegmentCustCnt();
            dsMarketSegment = cg.GetDataTable();

            // While buffered points exist, the condition panel is disabled, so conditions cannot
            // change under existing points; save and delete are enabled only in that case.
            if (dsMarketSegment.Rows.Count > 0)
            {

                pnlMain.Enabled = false;
                btnSaveMarketSegment.Enabled = true;
                btnDeleteMarketSegment.Enabled = true;

            }
            else
            {
                pnlMain.Enabled = true;
                btnSaveMarketSegment.Enabled = false;
                btnDeleteMarketSegment.Enabled = false;
            }

            gvMarketSegmentList.DataSource = dsMarketSegment;
            gvMarketSegmentList.DataBind();
            this.ViewState["dsMarketSegment"] = dsMarketSegment;

            //lablel: 区隔外客户数=总客户数-符合条件的客户数
            lblOtherCustCnt.Text = bal.GetMarketSegmentOddCustCnt(cg).ToString();
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    protected void btnReBuildMarketSegment_Click(object sender, EventArgs e)
    {
        // Deletes stored points of the active type, with view index 0 mapping to type 1. Only on
        // success is the tab reset to edit mode, with an empty condition list and no buffer;
        // gvMarketSegmentBind2 then shows an empty grid.
        if (bal.ClearMarketSegmentByType(mvMain.ActiveViewIndex + 1))
        {
            pnlMain.Visible = true;
            lstCond.Items.Clear();
            dsMarketSegment = null;
            ViewState["dsMarketSegment"] = null;
            Session["globalSegments"] = null;

            btnCreateMarketSegment.Visible = true;
            btnSaveMarketSegment.Visible = true;
            btnDeleteMarketSegment.Visible = true;

            btnReBuildMarketSegment.Visible = false;

            lblOtherCustCntDesc.Visible = true;
            lblOtherCustCnt.Visible = true;

            gvMarketSegmentList.Columns[0].Visible = true;
            gvMarketSegmentList.Columns[5].Visible = false;
            gvMarketSegmentList.Columns[6].Visible = false;
            gvMarketSegmentList.Columns[7].Visible = false;
            gvMarketSegmentList.Columns[8].Visible = false;

            gvMarketSegmentBind2();
        }
    }

    protected void btnSaveMarketSegment_Click(object sender, EventArgs e)
    {
        try
        {
            // No buffer in session means nothing to save, and the handler returns without a
            // message.
            if (Session["globalSegments"] == null)
            {
                return;
            }
            colMarketSegment cg = (colMarketSegment)Session["globalSegments"];

            // On success the buffer is dropped and the tab switches to read-only mode, rebinding
            // from the database. On a false result the buffer stays, so the user can try again.
            if (bal.BuildMarketSegment(cg))
            {
                DisplayClientMessage("分割成功!");

                pnlMain.Visible = false;
                Session["globalSegments"] = null;

                btnCreateMarketSegment.Visible = false;
                btnSaveMarketSegment.Visible = false;
                btnDeleteMarketSegment.Visible = false;

                btnReBuildMarketSegment.Visible = true;
                
                lblOtherCustCntDesc.Visible = false;
                lblOtherCustCnt.Visible = false;
                
                gvMarketSegmentList.Columns[0].Visible = false;
                gvMarketSegmentList.Columns[5].Visible = true;
                gvMarketSegmentList.Columns[6].Visible = true;
                gvMarketSegmentList.Columns[7].Visible = true;
                gvMarketSegmentList.Columns[8].Visible = true;

                gvMarketSegmentListBind();
            }
            else
            {
                DisplayClientMessage("分割失败");
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    /// <summary>
    /// Header row: hooks the select-all box to showChecked. Data rows: wires the edit button to
    /// open the profile page as a 680x480 modal dialog, and replaces the employee ids in cells 6
    /// and 8 with names.
    /// </summary>
    protected void gvMarketSegmentList_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.Header)
        {
            CheckBox ckbAll = e.Row.FindControl("chkHeader") as CheckBox;
            if (ckbAll != null)
            {
                ckbAll.Attributes["onClick"] = "showChecked(this)";
            }
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtn = e.Row.FindControl("ibtnEdit") as ImageButton;
            if (ibtn != null) 
            {
                Label lblK = e.Row.FindControl("lblKey") as Label;
                string strPath = string.Empty;

                // With no buffer the grid shows stored rows, so the dialog opens in DataBase mode
                // and the edit button is hidden from users without modify rights. With a buffer it
                // opens in Buffer mode for everyone. lblKey supplies skey.
                if (Session["globalSegments"] == null)
                {
                    if (!Authorization.Validate(User_ID, Function.ShowCustGroup, Operate.Modify))
                    {
                        ibtn.Visible = false;
                    }

                    strPath = "MarketAnalysis/CustomerGroup/MarketSegmentProfile.aspx?SegmentType=1&ActionMode=DataBase&skey=" + lblK.Text;
                }
                else
                {
                    strPath = "MarketAnalysis/CustomerGroup/MarketSegmentProfile.aspx?SegmentType=1&ActionMode=Buffer&skey=" + lblK.Text;
                }

                PageBase.ShowModalDialog(ibtn, "分割点信息", strPath, 680, 480, true);
            }


            // These lookups run for every data row in both modes, even when the columns are
            // hidden.
            string strTemp = e.Row.Cells[6].Text;
            e.Row.Cells[6].Text = bal.GetEmpNameById(strTemp);

            strTemp = e.Row.Cells[8].Text;
            e.Row.Cells[8].Text = bal.GetEmpNameById(strTemp);
        }
    }

    /// <summary>
    /// Removes the checked rows from the buffer, then stores the buffer back and rebinds, even if a
    /// removal threw.
    /// </summary>
    protected void btnDeleteMarketSegment_Click(object sender, EventArgs e)
    {
        colMarketSegment cg;
        if (Session["globalSegments"] == null)
        {
            cg = new colMarketSegment();
        }
        else
        {
            cg = (colMarketSegment)Session["globalSegments"];
        }

        int j = 0;
        try
        {
            foreach (GridViewRow gvr in gvMarketSegmentList.Rows)
            {
                CheckBox ck = (CheckBox)gvr.FindControl("chkSelect");
                // A row without the checkbox ends the loop, and finally still saves and rebinds.
                if (ck == null)
                {
                    return;
                }

                if (ck.Checked == true)
                {
                    Label label = gvr.FindControl("lblKey") as Label;
                    // lblKey is taken as the row's position in the buffer, and each earlier
                    // removal shifts later positions down by one, hence - j. Example: with keys 0
                    // to 3 and rows 1 and 3 checked, RemoveAt(1) runs first, then RemoveAt(3 - 1)
                    // = RemoveAt(2), which is the former position 3.
                    cg.RemoveAt(Convert.ToInt32(label.Text) - j);
                    j++;
                }
            }
        }
        catch (Exception ec)
        {
            DisplayClientMessage(ec.Message);
        }
        finally
        {

            Session["globalSegments"] = cg;
            gvMarketSegmentBind2();
        }
    }

    protected void btnCreateMarketSegment_Click(object sender, EventArgs e)
    {
        // Rebinds the grid from the session buffer and refreshes its customer counts.
        gvMarketSegmentBind2();
    }

    /// <summary>
    /// 分割点列表
    /// </summary>
    public void gvMarketSubSegmentListBind()
    {
        try
        {
            // Loads stored sub-segmentation points, following the same flow as
            // gvMarketSegmentListBind.
            dsMarketSubSegment = bal.GetMarketSubSegment();
            gvMarketSubSegmentList.DataSource = dsMarketSubSegment;
            gvMarketSubSegmentList.DataBind();
            this.ViewState["dsMarketSubSegment"] = dsMarketSubSegment;
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    /// <summary>
    /// Sub-segment twin of gvMarketSegmentBind2, reading Session["globalSubSegments"]. Both tabs
    /// share pnlMain, so this enables or disables the same condition panel.
    /// </summary>
    public void gvMarketSubSegmentBind2()
    {
        try
        {
            colMarketSegment cg;
            if (Session["globalSubSegments"] == null)
            {
                cg = new colMarketSegment();
            }
            else
            {
                cg = (colMarketSegment)Session["globalSubSegments"];
            }
            cg.RefSegmentCustCnt();
            dsMarketSubSegment = cg.GetDataTable();
            
            if (dsMarketSubSegment.Rows.Count > 0)
            {

                pnlMain.Enabled = false;
                btnSaveMarketSubSegment.Enabled = true;
                btnDeleteMarketSubSegment.Enabled = true;

            }
            else
            {
                pnlMain.Enabled = true;
                btnSaveMarketSubSegment.Enabled = false;
                btnDeleteMarketSubSegment.Enabled = false; 
            }
            
            gvMarketSubSegmentList.DataSource = dsMarketSubSegment;
            gvMarketSubSegmentList.DataBind();
            this.ViewState["dsMarketSubSegment"] = dsMarketSubSegment;

            //lablel: 区隔外客户数=总客户数-符合条件的客户数
            lblSubOtherCustCnt.Text = bal.GetMarketSegmentOddCustCnt(cg).ToString();
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    protected void btnReBuildMarketSubSegment_Click(object sender, EventArgs e)
    {
        // Uses the same view-index-to-type mapping as the first tab, which gives type 2 here; the
        // shared condition list is cleared as well.
        if (bal.ClearMarketSegmentByType(mvMain.ActiveViewIndex + 1))
        {
            pnlMain.Visible = true;
            lstCond.Items.Clear();
            dsMarketSubSegment = null;
            ViewState["dsMarketSubSegment"] = null;
            Session["globalSubSegments"] = null;

            btnCreateMarketSubSegment.Visible = true;
            btnSaveMarketSubSegment.Visible = true;
            btnDeleteMarketSubSegment.Visible = true;

            btnReBuildMarketSubSegment.Visible = false;

            lblSubOtherCustCntDesc.Visible = true;
            lblSubOtherCustCnt.Visible = true;

            gvMarketSubSegmentList.Columns[0].Visible = true;
            gvMarketSubSegmentList.Columns[5].Visible = false;
            gvMarketSubSegmentList.Columns[6].Visible = false;
            gvMarketSubSegmentList.Columns[7].Visible = false;
            gvMarketSubSegmentList.Columns[8].Visible = false;

            gvMarketSubSegmentBind2();
        }
    }

    protected void btnCreateMarketSubSegment_Click(object sender, EventArgs e)
    {
        gvMarketSubSegmentBind2();
    }

    /// <summary>
    /// Same save flow as the first tab, applied to the sub-segment buffer; BuildMarketSegment
    /// receives only the buffer, with no separate type argument.
    /// </summary>
    protected void btnSaveMarketSubSegment_Click(object sender, EventArgs e)
    {
        try
        {
            if (Session["globalSubSegments"] == null)
            {
                return;
            }
            colMarketSegment cg = (colMarketSegment)Session["globalSubSegments"];

            if (bal.BuildMarketSegment(cg))
            {
                DisplayClientMessage("分割成功!");

                pnlMain.Visible = false;
                Session["globalSubSegments"] = null;

                btnCreateMarketSubSegment.Visible = false;
                btnSaveMarketSubSegment.Visible = false;
                btnDeleteMarketSubSegment.Visible = false;
                
                btnReBuildMarketSubSegment.Visible = true;
                
                lblSubOtherCustCntDesc.Visible = false;
                lblSubOtherCustCnt.Visible = false;

                gvMarketSubSegmentList.Columns[0].Visible = false;
                gvMarketSubSegmentList.Columns[5].Visible = true;
                gvMarketSubSegmentList.Columns[6].Visible = true;
                gvMarketSubSegmentList.Columns[7].Visible = true;
                gvMarketSubSegmentList.Columns[8].Visible = true;

                gvMarketSubSegmentListBind();
            }
            else
            {
                DisplayClientMessage("分割失败");
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    /// <summary>
    /// Same position-shifting removal as btnDeleteMarketSegment_Click, applied to the sub-segment
    /// buffer.
    /// </summary>
    protected void btnDeleteMarketSubSegment_Click(object sender, EventArgs e)
    {
        colMarketSegment cg;
        if (Session["globalSubSegments"] == null)
        {
            cg = new colMarketSegment();
        }
        else
        {
            cg = (colMarketSegment)Session["globalSubSegments"];
        }

        int j = 0;
        try
        {
            foreach (GridViewRow gvr in gvMarketSubSegmentList.Rows)
            {
                CheckBox ck = (CheckBox)gvr.FindControl("chkSelect");
                if (ck == null)
                {
                    return;
                }

                if (ck.Checked == true)
                {
                    Label label = gvr.FindControl("lblKey") as Label;
                    cg.RemoveAt(Convert.ToInt32(label.Text) - j);
                    j++;
                }
            }
        }
        catch (Exception ec)
        {
            DisplayClientMessage(ec.Message);
        }
        finally
        {

            Session["globalSubSegments"] = cg;
            gvMarketSubSegmentBind2();
        }
    }

    /// <summary>
    /// Mirrors gvMarketSegmentList_RowDataBound, with SegmentType=2 in the dialog URL and the
    /// sub-segment buffer deciding between DataBase and Buffer mode.
    /// </summary>
    protected void gvMarketSubSegmentList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            CheckBox ckbAll = e.Row.FindControl("chkHeader") as CheckBox;
            if (ckbAll != null)
            {
                ckbAll.Attributes["onClick"] = "showChecked(this)";
            }
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtn = e.Row.FindControl("ibtnEdit") as ImageButton;
            if (ibtn != null)
            {
                string strPath = string.Empty;
                Label lblK = e.Row.FindControl("lblKey") as Label;

                if (Session["globalSubSegments"] == null)
                {
                    if (!Authorization.Validate(User_ID, Function.ShowCustGroup,Operate.Modify))
                    {
                        ibtn.Visible = false;
                    }

                    strPath = "MarketAnalysis/CustomerGroup/MarketSegmentProfile.aspx?SegmentType=2&ActionMode=DataBase&skey=" + lblK.Text;
                }
                else
                {
                    strPath = "MarketAnalysis/CustomerGroup/MarketSegmentProfile.aspx?SegmentType=2&ActionMode=Buffer&skey=" + lblK.Text;
                }
                PageBase.ShowModalDialog(ibtn, "分割点信息", strPath, 680, 480, true);
            }
            // Cells 6 and 8 hold employee ids here as well and are replaced with names.
            string strTemp = e.Row.Cells[6].Text;
            e.Row.Cells[6].Text = bal.GetEmpNameById(strTemp);
            strTemp = e.Row.Cells[8].Text;
            e.Row.Cells[8].Text = bal.GetEmpNameById(strTemp);


        }
    }

}
