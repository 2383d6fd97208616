/*
 * Maintains system dictionary codes. On the first load, gvTypeList is filled with the dictionary
 * types of ClassType. Selecting a type saves its id and name in ViewState as typeid and typedesc,
 * then loads its codes into the paged gdvCode grid. Every later handler reads those two ViewState
 * entries back, so they assume a type has already been selected. Adding and editing share one save
 * path that is steered by ViewState["EDIT_SATE"]. Up and down buttons reorder the selected code.
 * Delete removes the checked codes, but rows whose state is 1 are refused.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;

public partial class UserControls_SystemDictionary : UserControlBase
{
    private Lorrolio.CRMS.Entities.SystemSetting.SystemWordbookClass classType;

    /// <summary>
    /// ClassType has to be set before the first load, because ControlDataBinding passes it straight
    /// to GetWordbookByClass.
    /// </summary>
    public Lorrolio.CRMS.Entities.SystemSetting.SystemWordbookClass ClassType
    {
        get { return classType; }
        set { classType = value; }
    }

    /// <summary>
    /// A single business object serves every query and update this control makes during a request.
    /// </summary>
    Lorrolio.CRMS.BLL.SystemSetting.CodeDescription codeDescrption = new Lorrolio.CRMS.BLL.SystemSetting.CodeDescription();

    #region GridView绑定

    /// <summary>
    /// Loads the type's codes into the "codes" table. The grid is rebound and Add shown only when
    /// that table has rows; with none, Add is hidden and the grid is not rebound. The pager is then
    /// sized from the full row count.
    /// </summary>
    private void BindGridView(string typeID, string typedesc)
    {
        gdvCode.Columns[2].HeaderText = typedesc;
        DataSet ds = new DataSet();
        codeDescrption.GetAllCodeByID(ds, typeID);

        if (ds.Tables["codes"].Rows.Count > 0)
        {
            gdvCode.DataSource = ds.Tables["codes"].DefaultView;
            gdvCode.DataBind();
            btnAdd.Visible = true;
            // The hidden field carries the total code count out to the page.
            Hidden.Value = ds.Tables["codes"].Rows.Count.ToString();
        }
        else
        {
            btnAdd.Visible = false;
        }
        // This has to run after DataBind, because JudgeUpDown reads gdvCode.Rows from the page
        // just bound.
        JudgeUpDown();

        pagerItem.PageSize = gdvCode.PageSize;
        pagerItem.RecordCount = ds.Tables["codes"].Rows.Count;
        // The message template receives the record count and then the page count the pager derives
        // from PageSize.
        pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerItem.RecordCount, pagerItem.PageCount);
    }

    /// <summary>
    /// Shows the up and down buttons according to where the selection sits on the current page.
    /// With 5 rows and row 4 selected, only Up shows. With a single row, both are hidden. With row
    /// 2 selected, both show.
    /// </summary>
    private void JudgeUpDown()
    {
        if (gdvCode.Rows.Count == 0)
        {
            ibtnUp.Visible = false;
            ibtnDown.Visible = false;
            return;
        }
        // A cleared selection (-1) or an index left over from a longer page is moved to the first
        // row, so a row is always selected once rows exist.
        if (gdvCode.SelectedIndex >= gdvCode.Rows.Count || gdvCode.SelectedIndex == -1)
        {
            gdvCode.SelectedIndex = 0;
        }
        int current = gdvCode.SelectedIndex;
        if (current == 0 && current == gdvCode.Rows.Count - 1)
        {
            ibtnUp.Visible = false;
            ibtnDown.Visible = false;
        }
        else if (current == 0 && current < gdvCode.Rows.Count - 1)
        {
            ibtnUp.Visible = false;
            ibtnDown.Visible = true;
        }
        else if (current > 0 && current < gdvCode.Rows.Count - 1)
        {
            ibtnUp.Visible = true;
            ibtnDown.Visible = true;
        }
        else
        {
            ibtnUp.Visible = true;
            ibtnDown.Visible = false;
        }
    }
    /// <summary>
    /// Reads the type id and code id from the selected row and asks the business layer to move that
    /// code. The Up button passes 1 and the Down button passes 0.
    /// </summary>
    private bool SortCode(int direction)
    {
        string typeId = ((Label)gdvCode.SelectedRow.FindControl("lblTypeID")).Text;
        string codeId = ((Label)gdvCode.SelectedRow.FindControl("lblCodeID")).Text;
        return codeDescrption.SortCodeDescription(typeId, codeId, direction);
    }

    /// <summary>
    /// Unchecked boxes always pass. A checked row whose lblStateID reads 1 is unchecked and named
    /// in a message, and the method returns false. A non-numeric state label makes int.Parse throw.
    /// </summary>
    private bool AllowDelete(CheckBox chk)
    {
        bool result = true;
        if (chk.Checked)
        {
            // The checkbox sits inside a template container, so NamingContainer of its parent is
            // the grid row.
            GridViewRow row = (GridViewRow)chk.Parent.NamingContainer;
            int code = int.Parse(((Label)row.FindControl("lblStateID")).Text);
            if (code == 1)
            {
                chk.Checked = false;//不允许删除
                result = false;
                this.DisplayClientMessage(string.Format(GetMessageByKey("INFOR_0013"), ((LinkButton)row.Cells[2].Controls[1]).Text));
            }
            else
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Shows the Delete button only while at least one row on the current page is checked.
    /// </summary>
    private void JudgeButtonDelete()
    {
        int chkedNumber = 0;
        foreach (GridViewRow row in gdvCode.Rows)
        {
            CheckBox chk = (CheckBox)row.FindControl("chkSelect");
            if (chk.Checked)
            {
                chkedNumber++;
            }
        }
        if (chkedNumber > 0)
        {
            btnDelete.Visible = true;
        }
        else
        {
            btnDelete.Visible = false;
        }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Type binding and the rights checks happen only on the first load; on later postbacks the
        // grids and ViewState carry them forward.
        if (!Page.IsPostBack)
        {
            ControlDataBinding();
            // The client script gets the grid's id, and a false return from ShowConfirm cancels
            // the delete postback.
            this.btnDelete.Attributes.Add("onclick", "return ShowConfirm('" + gdvCode.ClientID + "')");

            //控制增、删除、修改等按钮是否可以执行
            this.btnAdd.Enabled = Authorization.Validate(User_ID, Function.XT_SYSD_YCZDWH, Operate.CREATE);
            this.btnDelete.Enabled = Authorization.Validate(User_ID, Function.XT_SYSD_YCZDWH, Operate.DELETE);
            // Stored in ViewState so RowDataBound can read it on every later postback. Without it
            // the edit buttons would stay enabled.
            this.ViewState["Edit"] = Authorization.Validate(User_ID, Function.XT_SYSD_YCZDWH, Operate.UPDATE);
        }
    }
    //编辑
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ImageButton btn = (ImageButton)sender;
        GridViewRow row = (GridViewRow)btn.Parent.NamingContainer;
        // Selecting the row as well keeps the up and down buttons and later sorting aligned with
        // the row being edited.
        gdvCode.SelectedIndex = row.RowIndex;
        gdvCode.EditIndex = row.RowIndex;
        string typeID = ViewState["typeid"].ToString();
        string typedesc = ViewState["typedesc"].ToString();
        // The grid has to be rebound for EditIndex to render that row with its edit template.
        BindGridView(typeID, typedesc);
        // Marks the pending save as a modify, so the save handler calls ModifyCodeDescription
        // instead of an add.
        this.ViewState["EDIT_SATE"] = "EDIT";

    }
    //保存
    protected void iibtnSave_Click(object sender, ImageClickEventArgs e)
    {
        ImageButton btn = (ImageButton)sender;
        GridViewRow row = (GridViewRow)btn.Parent.NamingContainer;
        TextBox txtDescription = (TextBox)row.FindControl("txtDescription");
        // Blank input is checked after trimming, but the untrimmed text is what gets compared and
        // saved.
        if (txtDescription.Text.Trim() == "")
        {
            DisplayClientMessage("请输入描述信息！");
            txtDescription.Focus();
            return;
        }
        string description = txtDescription.Text;
        string typeID = ViewState["typeid"].ToString();
        string typedesc = ViewState["typedesc"].ToString();
        string codeId = ((Label)row.FindControl("lblCodeID1")).Text;
        string olddesc = ((Label)row.FindControl("lblOldDesc1")).Text;
        // The duplicate check runs only when the text has changed, so resaving an unchanged
        // description does not flag itself.
        if (description != olddesc)
        {
            bool state = codeDescrption.IsExistText(description, typedesc, ViewState["typeid"].ToString());
            if (state)
            {
                DisplayClientMessage("已经存在相同的字典信息.");
                txtDescription.Focus();
                return;
            }
        }
        try
        {
            // With no pending add or edit, ViewState["EDIT_SATE"] is null and ToString throws; the
            // catch below then shows that exception's message.
            if (ViewState["EDIT_SATE"].ToString() == "ADD")
            {
                if (codeDescrption.AddCodeDescription(typeID, typedesc, description))
                {
                    gdvCode.EditIndex = -1;
                    BindGridView(typeID, typedesc);
                }
                else
                {
                    DisplayClientMessage(string.Format(GetMessageByKey("INFOR_0008"), typedesc));
                }
            }
            else if (ViewState["EDIT_SATE"].ToString() == "EDIT")
            {
                if (codeDescrption.ModifyCodeDescription(typeID, codeId, description))
                {
                    gdvCode.EditIndex = -1;
                    BindGridView(typeID, typedesc);
                }
                else
                {
                    DisplayClientMessage(string.Format(GetMessageByKey("INFOR_0010"), typedesc));
                }
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
        finally
        {
            // This runs whether the save succeeded or failed, but not after the validation returns
            // above, because those happen before the try.
            ViewState["EDIT_SATE"] = null;
            btnAdd.Enabled = true;
        }
    }
    //取消
    protected void ibtnCancel_Click(object sender, ImageClickEventArgs e)
    {
        // Leaving edit mode and rebinding from the database also drops the blank row that
        // btnAdd_Click added only to its in-memory DataSet.
        gdvCode.EditIndex = -1;
        string typeID = ViewState["typeid"].ToString();
        string typedesc = ViewState["typedesc"].ToString();
        BindGridView(typeID, typedesc);
        btnAdd.Enabled = true;
        ViewState["EDIT_SATE"] = null;
    }

    protected void gdvCode_SelectedIndexChanged(object sender, EventArgs e)
    {
        JudgeUpDown();
    }

    protected void ibtnUp_Click(object sender, ImageClickEventArgs e)
    {
        string typeID = ViewState["typeid"].ToString();
        string typedesc = ViewState["typedesc"].ToString();
        try
        {
            if (SortCode(1))
            {
                // Moving the selection with the code keeps the same entry selected after the
                // reordered rebind.
                gdvCode.SelectedIndex -= 1;
                BindGridView(typeID, typedesc);
                JudgeUpDown();
            }
            else
            {
                DisplayClientMessage(String.Format(GetMessageByKey("INFOR_0010"), (typedesc + "升序")));
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    protected void ibtnDown_Click(object sender, ImageClickEventArgs e)
    {
        string typeID = ViewState["typeid"].ToString();
        string typedesc = ViewState["typedesc"].ToString();
        try
        {
            if (SortCode(0))
            {
                // Mirrors the up case, so the moved code stays selected one row lower.
                gdvCode.SelectedIndex += 1;
                BindGridView(typeID, typedesc);
                JudgeUpDown();
            }
            else
            {
                DisplayClientMessage(String.Format(GetMessageByKey("INFOR_0010"), (typedesc + "降序")));
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }

    /// <summary>
    /// Appends an unsaved blank row to a fresh copy of the codes, moves the grid to the last page
    /// and opens that row for editing. Add is disabled until a save or cancel re-enables it.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        gdvCode.SelectedIndex = -1;
        btnAdd.Enabled = false;
        DataSet ds = new DataSet();
        string typeID = ViewState["typeid"].ToString();
        string typedesc = ViewState["typedesc"].ToString();
        codeDescrption.GetAllCodeByID(ds, typeID);
        DataRow nr = ds.Tables["codes"].NewRow();

        ds.Tables["codes"].Rows.Add(nr);

        int count = ds.Tables["codes"].Rows.Count;
        int pageSize = gdvCode.PageSize;
        // This is the page count rounded up. For example, 23 rows at 10 per page give 3.
        int pageIndex = count % pageSize == 0 ? count / pageSize : (count / pageSize) + 1;

        // The grid pages from zero while the pager counts from one, so 3 pages give grid index 2
        // and pager page 3.
        gdvCode.PageIndex = pageIndex - 1;
        pagerItem.CurrentPageIndex = pageIndex;

        // Since 1 % pageSize is evaluated first, index is count - 1. With 23 rows it is 22, so
        // EditIndex becomes 2, the third row of the last page, which is where the blank row sits.
        int index = count - 1 % pageSize;

        gdvCode.EditIndex = index % pageSize;
        gdvCode.DataSource = ds.Tables["codes"].DefaultView;
        gdvCode.DataBind();
        ViewState["EDIT_SATE"] = "ADD";
    }

    protected void gdvCode_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gdvCode.PageIndex = e.NewPageIndex;
        string typeID = ViewState["typeid"].ToString();
        string typedesc = ViewState["typedesc"].ToString();
        // After the rebind, JudgeUpDown keeps row 1 selected only if the new page has more than
        // one row; otherwise it falls back to row 0.
        gdvCode.SelectedIndex = 1;
        BindGridView(typeID, typedesc);
    }

    protected void chkSelectAll_CheckedChanged(object sender, EventArgs e)
    {
        foreach (GridViewRow row in gdvCode.Rows)
        {
            CheckBox chk = (CheckBox)row.FindControl("chkSelect");
            // Every row copies the header box's state, and AllowDelete then unchecks any rows that
            // are protected.
            chk.Checked = ((CheckBox)sender).Checked;
            AllowDelete(chk);
        }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Only rows on the current page can be checked, so PageSize slots are enough. Slots with
        // no selected code stay null.
        string[] codeList = new string[gdvCode.PageSize];
        int i = 0;
        string typeID = ViewState["typeid"].ToString();
        string typedesc = ViewState["typedesc"].ToString();
        foreach (GridViewRow row in gdvCode.Rows)
        {
            CheckBox chk = (CheckBox)row.FindControl("chkSelect");
            // AllowDelete is checked again here, so a protected row is skipped even if it arrives
            // checked.
            if (chk != null && chk.Checked && AllowDelete(chk))
            {
                string codeID = ((Label)row.FindControl("lblCodeID")).Text;
                codeList[i] = codeID;
                i++;
            }
        }
        try
        {
            if (!codeDescrption.DeleteCodes(typeID, codeList))
            {
                DisplayClientMessage(string.Format(GetMessageByKey("INFOR_0012"), typedesc));
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
        finally
        {
            // The grid is refreshed even when the delete fails or throws.
            BindGridView(typeID, typedesc);
        }
    }
    #region Grid事件编辑

    private void ControlDataBinding()
    {
        gvTypeList.DataSource = codeDescrption.GetWordbookByClass(classType);
        gvTypeList.DataBind();
    }

    protected void gvTypeList_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Switching types clears any selection or open edit, and the grid (zero-based) and pager
        // (one-based) both go back to the first page.
        gdvCode.SelectedIndex = -1;
        gdvCode.EditIndex = -1;
        pagerItem.CurrentPageIndex = 1;
        gdvCode.PageIndex = 0;
        if (Authorization.Validate(User_ID, Function.XT_SYSD_YCZDWH, Operate.CREATE))
        {
            btnAdd.Enabled = true;
        }
        string typeID = gvTypeList.DataKeys[gvTypeList.SelectedIndex].Value.ToString();
        // The values are passed in directly because typeid and typedesc are only written to
        // ViewState a few lines later.
        BindGridView(typeID, ((LinkButton)gvTypeList.SelectedRow.Cells[0].FindControl("lbtnType")).Text);
        pnlItemView.Visible = true;
        pnlModel.Visible = true;//选中一行时（WordBook)，将（CodeDescription)显示出来
        ViewState["typeid"] = typeID;
        ViewState["typedesc"] = ((LinkButton)gvTypeList.SelectedRow.FindControl("lbtnType")).Text;
    }

    /// <summary>
    /// Gives the hosting page the client id of the items panel.
    /// </summary>
    public string PanlClientID
    {
        get { return pnlItemView.ClientID; }
    }

    #endregion

    protected void pagerItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager is one-based and the grid is zero-based, so the pager's page 1 is grid page 0.
        gdvCode.PageIndex = e.NewPageIndex - 1;
        BindGridView(ViewState["typeid"].ToString(), ViewState["typedesc"].ToString());
        pagerItem.CurrentPageIndex = e.NewPageIndex;
    }

    //保存
    protected void lbtnSave_Click(object sender, EventArgs e)
    {
        LinkButton btn = (LinkButton)sender;
        GridViewRow row = (GridViewRow)btn.Parent.NamingContainer;
        TextBox txtDescription = (TextBox)row.FindControl("txtDescription");
        if (txtDescription.Text.Trim() == "")
        {
            DisplayClientMessage("请输入描述信息！");
            txtDescription.Focus();
            return;
        }
        string description = txtDescription.Text;
        string typeID = ViewState["typeid"].ToString();
        string typedesc = ViewState["typedesc"].ToString();
        string codeId = ((Label)row.FindControl("lblCodeID1")).Text;
        string olddesc = ((Label)row.FindControl("lblOldDesc1")).Text;
        if (description != olddesc)
        {
            bool state = codeDescrption.IsExistText(description, typedesc, ViewState["typeid"].ToString());
            if (state)
            {
                DisplayClientMessage("已经存在相同的字典信息.");
                txtDescription.Focus();
                return;
            }
        }
        try
        {
            if (ViewState["EDIT_SATE"].ToString() == "ADD")
            {
                if (codeDescrption.AddCodeDescription(typeID, typedesc, description))
                {
                    gdvCode.EditIndex = -1;
                    BindGridView(typeID, typedesc);
                }
                else
                {
                    DisplayClientMessage(string.Format(GetMessageByKey("INFOR_0008"), typedesc));
                }
            }
            else if (ViewState["EDIT_SATE"].ToString() == "EDIT")
            {
                if (codeDescrption.ModifyCodeDescription(typeID, codeId, description))
                {
                    gdvCode.EditIndex = -1;
                    BindGridView(typeID, typedesc);
                }
                else
                {
                    DisplayClientMessage(string.Format(GetMessageByKey("INFOR_0010"), typedesc));
                }
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
        finally
        {
            ViewState["EDIT_SATE"] = null;
            btnAdd.Enabled = true;
        }
    }

    //取消
    protected void lbtnCancel_Click(object sender, EventArgs e)
    {
        gdvCode.EditIndex = -1;
        string typeID = ViewState["typeid"].ToString();
        string typedesc = ViewState["typedesc"].ToString();
        BindGridView(typeID, typedesc);
        btnAdd.Enabled = true;
        ViewState["EDIT_SATE"] = null;
    }

    protected void gdvCode_RowDataBound(object sender, GridViewRowEventArgs e)
    {
         GridView gridView = sender as GridView;
        //编辑按钮控制
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;

            // Only an explicit false disables editing. A missing entry leaves the button enabled.
            if (ViewState["Edit"] != null && (bool)ViewState["Edit"] == false)
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = false;
            }

             if (gridView != gvTypeList) // 不是类型列表时添加双击选中行
            {
                // Rows of any grid other than gvTypeList post back a Select command for their
                // index on double-click. The client id with "_" turned into "$" is used as the
                // postback target name.
                e.Row.Attributes.Add("ondblclick", string.Format("__doPostBack('{0}','Select${1}');", gridView.ClientID.Replace("_", "$"), e.Row.RowIndex));
            }
        }
    }

}
