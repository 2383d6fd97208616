/*
 * Lets users manage dictionary codes. A tree holds dictionary classes as roots and their types as
 * children, and a grid shows the codes of the selected type, with one column per valid language
 * plus a sequence column. The grid's Init handler builds the language columns on every request and
 * stores the language-id list and SQL fragment in view state. InitBindGridView reads those values
 * to fetch and localize the codes. View state also carries "typeid", the type every button handler
 * rebinds to, and "curIndex", the grid row being moved. After a reorder, the moved code stays
 * checked for the next click.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using System.Collections.Generic;

public partial class SystemSetting_DictionaryList : PageBase
{
    /// <summary>
    /// Shared by the tree, grid, sort and delete paths to read and change codes.
    /// </summary>
    CodeDescription codedes = new CodeDescription();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Tree, grid and button setup run only on the first request; postbacks rebind the grid
        // from the event handlers instead.
        if (!this.Page.IsPostBack && !IsPostBack)
        {
            this.AuthorizationReview(ConstantEnum.UserControl.SystemSetting_WordbookManageList);
            OnInitGrid();
            // The top and bottom copies of each button are shown only when the user holds the
            // matching Delete or Create permission.
            this.btnDelete_Up.Visible = this.btnDelete.Visible = Authorization.Validate(this.UserInfo.USER_ID,
                ConstantEnum.UserControl.SystemSetting_WordbookManageList,
                ConstantEnum.Operate.Delete);
            this.btnNew_Up.Visible = this.btnNew.Visible = Authorization.Validate(this.UserInfo.USER_ID,
                ConstantEnum.UserControl.SystemSetting_WordbookManageList,
                ConstantEnum.Operate.Create);
            // ShowConfirm receives the grid's client id and two localized messages; a false result
            // cancels the postback.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvDictDetail.ClientID + "','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDelete_Up.Attributes["onclick"] = "return ShowConfirm('" + gvDictDetail.ClientID + "','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        }
    }

    protected void tvDictList_TreeNodeExpanded(object sender, TreeNodeEventArgs e)
    {
        string nodevalue = e.Node.Value;
        // Only roots are compared, so expanding one class collapses every other root while child
        // nodes are left untouched.
        foreach (TreeNode node in tvDictList.Nodes)
        {
            if (node.Depth == 0 && node.Value != nodevalue)
            {
                node.CollapseAll();
            }
        }
    }

    protected void gvDictDetail_Init(object sender, EventArgs e)
    {
        base.OnInit(e);
        this.gvDictDetail.AutoGenerateColumns = false;
        LanguageSetBA bll = new LanguageSetBA();
        // Passed by ref; its value after the call is not used here.
        string strConn = "";
        DataSet ds = bll.GetAllValidLanguage(ref strConn);

        string languageFields = "";
        string languageIDs = "";

        // Each valid language adds a column bound to its Lan_ID and headed by Lan_Name_Key, and
        // appends a blank aliased field to the SQL fragment. With languages 1 and 2, languageIDs
        // becomes "1,2" and languageFields becomes ",'' as '1','' as '2'". The fragment always
        // starts with a comma, while the id list never does.
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            BoundField colTemp = new BoundField();

            string lanData = "'' as '" + dr["Lan_ID"].ToString() + "'";

            if (languageIDs.Length > 0)
            {
                languageIDs += ("," + dr["Lan_ID"].ToString());
            }
            else
            {
                languageIDs = dr["Lan_ID"].ToString();
            }

            languageFields += ("," + lanData);
            colTemp.DataField = dr["Lan_ID"].ToString();
            colTemp.HeaderText = dr["Lan_Name_Key"].ToString();
            colTemp.ItemStyle.HorizontalAlign = HorizontalAlign.Left;
            colTemp.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            colTemp.ItemStyle.Wrap = false;
            colTemp.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
            colTemp.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
            colTemp.HeaderStyle.Wrap = false;

            this.gvDictDetail.Columns.Add(colTemp);
        }

        // The sequence column is added after all language columns, so it is always the last bound
        // column.
        BoundField columnOrder = new BoundField();
        columnOrder.DataField = "CDE_CODE_NUM";
        columnOrder.HeaderText = GetMutillanguage("SystemSetting_Sequence");
        columnOrder.ItemStyle.HorizontalAlign = HorizontalAlign.Left;
        columnOrder.ItemStyle.VerticalAlign = VerticalAlign.Middle;
        columnOrder.ItemStyle.Wrap = false;
        columnOrder.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
        columnOrder.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
        columnOrder.HeaderStyle.Wrap = false;
        columnOrder.HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");

        this.gvDictDetail.Columns.Add(columnOrder);

        // Read back by InitBindGridView.
        this.ViewState["lan_IDList"] = languageIDs;
        this.ViewState["LanSql"] = languageFields;
    }

    private void OnInitGrid()
    {
        bool isFirstLoad = false;
        CodeDescription code_des = new CodeDescription();
        CodeDescrData data = new CodeDescrData();
        // Roots come from the CDE_CLASS_CD codes in the current language; a class is added only
        // when CheckProductVerRemoveCodeFunction returns true for its code.
        data = code_des.GetCodeDescrByTypeID("CDE_CLASS_CD", MutiLanguageHelper.GetCurrentLangID());

        tvDictList.Nodes.Clear();
        for (int i = 0; i < data.Tables[0].Rows.Count; i++)
        {
            if (RegisterClientBll.CheckProductVerRemoveCodeFunction(data.Tables[0].Rows[i]["CDE_CODE"].ToString()))
            {
                TreeNode tn = new TreeNode(data.Tables[0].Rows[i]["CDE_CODE_DESCR"].ToString(), data.Tables[0].Rows[i]["CDE_CODE"].ToString());
                tn.SelectAction = TreeNodeSelectAction.SelectExpand;
                tvDictList.Nodes.Add(tn);
            }
        }

        // Requires at least one root to have passed the filter, since Nodes[0] is indexed
        // directly.
        tvDictList.Nodes[0].Expanded = true;

        //bind data
        DataTable dt = new DataTable();

        for (int i = 0; i < tvDictList.Nodes.Count; i++)
        {
            // Each root's value is parsed as an int and cast to SystemWordbookClass to load that
            // class's types as child nodes. A child's text is the localized CDE_CAPTION and its
            // value is CDE_INT_TYP_CD.
            dt = codedes.GetWordbookByClass((SystemWordbookClass)Convert.ToInt32(tvDictList.Nodes[i].Value));

            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    TreeNode node = new TreeNode();
                    node.Text = GetMutillanguage(dr["CDE_CAPTION"].ToString());
                    node.Value = dr["CDE_INT_TYP_CD"].ToString();
                    tvDictList.Nodes[i].ChildNodes.Add(node);
                }

                //bind Grid
                if (!isFirstLoad)
                {
                    tvDictList.Nodes[i].ChildNodes[0].Select();
                    InitBindGridView(tvDictList.Nodes[i].ChildNodes[0].Value);
                    isFirstLoad = true;
                }
            }
        }
    }

    private void InitBindGridView(string typeID)
    {
        DataSet dsCode = new DataSet();
        // Stored first so later postbacks know which type the grid shows.
        this.ViewState["typeid"] = typeID;
        string sqlLan = "";
        string languageIDs = "";
        if(!object.Equals(ViewState["LanSql"],null))
        {
            sqlLan = this.ViewState["LanSql"].ToString();
        }
        if (!object.Equals(ViewState["lan_IDList"], null))
        {
            languageIDs = ViewState["lan_IDList"].ToString();
        }
        // Fills dsCode with a "codes" table that carries one blank column per language, named by
        // the fragment from the grid's Init handler.
        codedes.GetAllCodeByID(dsCode, typeID, sqlLan);

        string[] languages = languageIDs.Split(',');

        if (dsCode.Tables["codes"].Rows.Count > 0)
        {
            // Each blank language column is filled with CDE_CODE_DESCR localized for that
            // language. With languages "1,2", dr["1"] gets the text for language 1 and dr["2"] the
            // text for language 2.
            foreach (DataRow dr in dsCode.Tables[0].Rows)
            {
                for (int i = 0; i < languages.Length; i++)
                {
                    dr[languages[i]] = this.GetMutillanguage(dr["CDE_CODE_DESCR"].ToString(), Convert.ToInt32(languages[i]));
                }
            }
        }

        gvDictDetail.DataSource = dsCode.Tables["codes"].DefaultView;
        gvDictDetail.DataBind();
        // Delete buttons are enabled according to UIHelper.CtrlDeleteBtnEnable over the
        // "ckbSelect" column.
        btnDelete_Up.Enabled = btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvDictDetail, "ckbSelect");
        // The New dialogs are re-registered on every bind, so they carry the current typeid, with
        // cdeCode and SourceKey left empty.
        PageBase.ShowModalDialog2(btnNew, "SystemSetting_NewDictionary", String.Format("SystemSetting/DictionaryInfo.aspx?cdeCode={0}&typeid={1}&SourceKey={2}", "", typeID, ""), 410, 247);
        PageBase.ShowModalDialog2(btnNew_Up, "SystemSetting_NewDictionary", String.Format("SystemSetting/DictionaryInfo.aspx?cdeCode={0}&typeid={1}&SourceKey={2}", "", typeID, ""), 410, 247);
    }
    private void JudgeUpDown()
    {
        // curIndex must already be in view state; the callers run this only after a successful
        // SortCode, which sets it.
        int index = Convert.ToInt32(this.ViewState["curIndex"].ToString());
        int totalCount = gvDictDetail.Rows.Count;
        // After rebinding, the row at curIndex is checked again so the moved code stays selected;
        // an index past the last row is ignored.
        if (index <= totalCount - 1)
        {
            CheckBox ck = (CheckBox)this.gvDictDetail.Rows[index].FindControl("ckbSelect");
            if (ck != null)
            {
                ck.Checked = true;
            }
        }
    }
    /// <summary>
    /// 编码上下移动
    /// </summary>
    /// <param name="direction"></param>
    /// <returns></returns>
    private int SortCode(int direction)
    {
        // Only the first checked row is moved. The result is 2 when that code's description lookup
        // is empty, 1 when SortCodeDescription succeeds, and 0 when it fails or no row is checked.
        // Direction is 1 from the up handler and 0 from the down handler.
        foreach (GridViewRow gr in this.gvDictDetail.Rows)
        {
            if (((CheckBox)gr.FindControl("ckbSelect")).Checked == true)
            {
                string typeID = ((Label)gr.FindControl("lblTypeID")).Text;
                string codeID = ((Label)gr.FindControl("lblCodeID")).Text;
                string codedescr = codedes.GetCodeDescrName(typeID, codeID);
                if (string.IsNullOrEmpty(codedescr))
                {
                    return 2;//has deleted
                }
                // Recorded before sorting so the caller can shift it to the row's new position.
                this.ViewState["curIndex"] = gr.RowIndex;
                if (codedes.SortCodeDescription(typeID, codeID, direction))
                {
                    return 1;//success
                }
                else
                {
                    return 0;//failed
                }
            }
        }
        return 0;//没选择
    }
    protected void tvDictList_SelectedNodeChanged(object sender, EventArgs e)
    {
        TreeNode node = this.tvDictList.SelectedNode;
        // A new tree selection drops any remembered row so JudgeUpDown cannot check a row in
        // another type.
        if (this.ViewState["curIndex"] != null)
        {
            this.ViewState.Remove("curIndex");
        }
        // A child node binds its own type. A root binds its first child's type, and leaves the
        // grid as it is when it has no children.
        if (node.Depth == 1)
        {
            InitBindGridView(node.Value);
            return;
        }

        if (node.ChildNodes.Count > 0)
        {
            InitBindGridView(node.ChildNodes[0].Value);
        }
    }

    #region Event
    protected void gvDictDetail_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //判断是否有修改的权限，没有屏蔽掉
            bool canUpdate = Authorization.Validate(this.UserInfo.USER_ID,
                ConstantEnum.UserControl.SystemSetting_WordbookManageList,
                ConstantEnum.Operate.Update);

            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            if (ibtnEdit != null)
            {
                Label lbl = e.Row.FindControl("lblStateID") as Label;
                // Editing is disabled when the state label is "1" or the user lacks Update
                // permission.
                if (lbl.Text == "1"||canUpdate==false)//系统内置不可编辑
                {
                    ibtnEdit.ImageUrl = "~/images/disedit.png";
                    ibtnEdit.Enabled = false;
                }
                else
                {
                    string url = "SystemSetting/DictionaryInfo.aspx?cdeCode={0}&typeid={1}&SourceKey={2}";
                    Label lblCodeID = (Label)e.Row.FindControl("lblCodeID");
                    Label lblOldDesc = (Label)e.Row.FindControl("lblOldDesc");
                    if (lblCodeID != null && lblOldDesc != null)
                    {
                        // For code "5", typeid "12" and old description "X", the url becomes
                        // "SystemSetting/DictionaryInfo.aspx?cdeCode=5&typeid=12&SourceKey=X".
                        url = String.Format(url, lblCodeID.Text, this.ViewState["typeid"].ToString(), lblOldDesc.Text);
                        PageBase.ShowModalDialog2(ibtnEdit, "SystemSetting_NewDictionary", url, 410, 260);
                    }
                }
            }
        }
    }

    protected void ibtnUp_Click(object sender, ImageClickEventArgs e)
    {
        string typeID = this.ViewState["typeid"].ToString();

        try
        {
            // After a successful move, curIndex is decremented unless already 0. For example,
            // moving row 3 up leaves row 2 checked after the rebind.
            int sortResult = SortCode(1);
            if (sortResult == 1)
            {
                int curIndex = Convert.ToInt32(this.ViewState["curIndex"].ToString());
                if (curIndex > 0)
                {
                    this.ViewState["curIndex"] = curIndex - 1;
                }
                this.InitBindGridView(typeID);
                this.JudgeUpDown();
            }
            else if (sortResult == 2)
            {
                // The code has no description any more, so the grid is rebound to drop it.
                this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                InitBindGridView(typeID);
            }
            else
            {
                // A failed move only shows the message; the grid is not rebound here.
                this.ExecuteClientFunction("ShowMessage('" + GetMutillanguageForScript("SystemSetting_UpErr") + "')");
            }
        }
        catch (Exception ex)
        {
            this.DisplayClientMessage(ex.Message);
        }
    }

    protected void ibtnDown_Click(object sender, ImageClickEventArgs e)
    {
        string typeID = this.ViewState["typeid"].ToString();

        try
        {
            int sortResult = SortCode(0);
            if (sortResult == 1)
            {
                // curIndex is capped at the last row. With 5 rows, a code at index 4 keeps index
                // 4.
                int curIndex = Convert.ToInt32(this.ViewState["curIndex"].ToString());
                if (curIndex < this.gvDictDetail.Rows.Count - 1)
                {
                    this.ViewState["curIndex"] = curIndex + 1;
                }
                InitBindGridView(typeID);
                JudgeUpDown();
            }
            else if (sortResult == 2)
            {
                this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                InitBindGridView(typeID);
            }
            else
            {
                this.ExecuteClientFunction("ShowMessage('" + GetMutillanguageForScript("SystemSetting_DownErr") + "')");
                InitBindGridView(typeID);
            }
        }
        catch (Exception ex)
        {
            this.DisplayClientMessage(ex.Message);
        }
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        string typeID = this.ViewState["typeid"].ToString();

        // Rebinding picks up any changes made in the edit dialog.
        this.InitBindGridView(typeID);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // A one-element array reused for each delete, so codes are removed one call at a time.
        string[] strArray = new string[1];
        string typeID = this.ViewState["typeid"].ToString();

        // Checked rows are processed in grid order. Rows whose description lookup is empty are
        // skipped as already gone.
        foreach (GridViewRow row in this.gvDictDetail.Rows)
        {
            CheckBox chkActive = (CheckBox)row.FindControl("ckbSelect");
            if (chkActive != null && chkActive.Checked == true)
            {
                string codeID = ((Label)row.FindControl("lblCodeID")).Text;
                Label lblSource = (Label)row.FindControl("lblOldDesc");

                int flag = 0;

                string codedescr = codedes.GetCodeDescrName(typeID, codeID);
                if (!string.IsNullOrEmpty(codedescr))
                {
                    // AllowDelete reports the reason for a refusal through flag.
                    if (codedes.AllowDelete(typeID, codeID, out flag))
                    {
                        strArray[0] = codeID;
                        if (!codedes.DeleteCodes(typeID, strArray))
                        {
                            this.ExecuteClientFunction("ShowMessage('" + GetMutillanguageForScript("COMMON_Message_Delete_Failed") + "')");
                            break;
                        }
                        // Each successful delete is logged with "typeID_codeID" as detail.
                        WriteBusinessLog(ConstantEnum.LogClass.SystemSetting_WordbookManageList_Delete, typeID + "_" + codeID,
                            base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                    }
                    else
                    {
                        // Flag 3 shows the "less than one record" message. Any other refusal shows
                        // the reference message with the row's localized old description. Either
                        // case stops the loop, so codes deleted earlier stay deleted.
                        if (flag == 3)
                        {
                            this.ExecuteClientFunction("ShowMessage('" + GetMutillanguageForScript("SystemSetting_LessOneRecord") + "')");
                            break;
                        }
                        this.ExecuteClientFunction("ShowMessage('" + String.Format(GetMutillanguageForScript("COMMON_Data_Reference_NotDelete"), GetMutillanguageForScript(lblSource.Text)) + "')");
                        break;
                    }
                }
            }
        }
        // Runs after any stop or completion so the grid reflects what was actually removed.
        InitBindGridView(typeID);
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        string typeID = this.ViewState["typeid"].ToString();
        // Rebinding picks up a code added in the New dialog.
        this.InitBindGridView(typeID);
    }
    #endregion
}
