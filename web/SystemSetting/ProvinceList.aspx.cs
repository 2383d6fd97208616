/*
 * Lists provinces in a paged grid, filtered by the country chosen in ddlCountry, with one extra
 * column for each valid language showing the province name translated into that language. OnInit
 * runs on every request: it binds the country list, adds the language columns, and stores the
 * language SQL fragment and ID list in ViewState for BindGridView to read. BindGridView runs the
 * province query, fills each language column row by row, and refreshes the pager and the
 * New-button dialogs. The up and down image buttons reorder a province through AutoCompleteAsyn,
 * may move to the neighbouring page, and tick the moved row again.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

using ValraLix;

public partial class SystemSetting_ProvinceList : PageBase
{
    /// <summary>
    /// Returns -1 when there is a single page, 1 on the first page, 2 on the last and 0 otherwise;
    /// the single-page test comes first, so a one-page list gives -1 and not 1.
    /// </summary>
    public int FirstOrLastPage
    {
        get
        {
            if (pagerItem.PageCount.Equals(1))
            {
                return -1;
            }
            if (pagerItem.CurrentPageIndex == 1)
            {
                return 1;
            }
            if (pagerItem.CurrentPageIndex == pagerItem.PageCount)
            {
                return 2;
            }
            return 0;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            base.AuthorizationReview(ConstantEnum.UserControl.SETTING_PROVINCE_BUTTONLIST);
            // The top and bottom copies of the Delete and New buttons always share the same
            // visibility, which depends on the user's delete and add rights.
            btnDelete.Visible = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.SETTING_PROVINCE_BUTTONLIST, ConstantEnum.Operate.Delete);
            btnDeleteUp.Visible = btnDelete.Visible;
            btnNew.Visible = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.SETTING_PROVINCE_BUTTONLIST, ConstantEnum.Operate.Add);
            btnNewUp.Visible = btnNew.Visible;

            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gdvProvinceList.ClientID + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('" + gdvProvinceList.ClientID + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            gdvProvinceList.PageSize = UIHelper.DefaultPageSize;
            BindGridView(1);
        }

        // These handlers are attached in code and not only on the first load, because handlers
        // added in code must be attached again on every postback for the click to raise the event.
        ibtnUp.Click += new ImageClickEventHandler(ibtnUp_Click);
        ibtnDown.Click += new ImageClickEventHandler(ibtnDown_Click);
    }

    private void ibtnUp_Click(object sender, ImageClickEventArgs e)
    {
        string currentID = hfCurrentID.Value.Trim();
        AutoCompleteAsyn objAuto = new AutoCompleteAsyn();
        // The argument is a comma-joined string: the fixed value 2, the current province ID and a
        // direction flag, 1 here and 0 for the down button.
        string tablename = "2," + currentID + ",1";
        objAuto.ChangeRegionSort(tablename);
        // When hfRefeshGv is "1" and this is not the first page, the previous page is bound and
        // the flag is reset to "0"; otherwise the current page is bound again.
        if (hfRefeshGv.Value == "1" && pagerItem.CurrentPageIndex != 1)
        {
            BindGridView(pagerItem.CurrentPageIndex - 1);
            hfRefeshGv.Value = "0";
        }
        else
        {
            BindGridView(pagerItem.CurrentPageIndex);
        }
        sortJoin(currentID);
    }

    private void sortJoin(string currentID)
    {
        // The grid is rebound after the move, so ticking the row whose lblProvinceID matches
        // currentID again keeps the moved province selected for further moves.
        foreach (GridViewRow gr in gdvProvinceList.Rows)
        {
            Label lblSortJoinID = gr.FindControl("lblProvinceID") as Label;
            CheckBox chkSelect = gr.FindControl("chkSelect") as CheckBox;
            if (lblSortJoinID != null)
            {
                if (lblSortJoinID.Text == currentID && chkSelect != null)
                {
                    chkSelect.Checked = true;
                }
            }

        }

    }

    private void ibtnDown_Click(object sender, ImageClickEventArgs e)
    {
        string currentID = hfCurrentID.Value.Trim();
        AutoCompleteAsyn objAuto = new AutoCompleteAsyn();
        string tablename = "2," + currentID + ",0";
        objAuto.ChangeRegionSort(tablename);
        // Mirrors the up button: only when hfRefeshGv is "1" and the current page is not the last
        // is the next page bound.
        if (hfRefeshGv.Value == "1" && pagerItem.CurrentPageIndex != pagerItem.PageCount)
        {
            BindGridView(pagerItem.CurrentPageIndex + 1);
            hfRefeshGv.Value = "0";
        }
        else
        {
            BindGridView(pagerItem.CurrentPageIndex);
        }
        sortJoin(currentID);
    }

    private void BindGridView(int pageIndex)
    {
        string sLanSql = "";
        string sLanField = "";
        string sLanIDList = "";
        string sCondition = "";

        gdvProvinceList.PageIndex = pageIndex - 1;
        pagerItem.CurrentPageIndex = pageIndex;

        // These three values are written by OnInit; when one is missing it stays an empty string.
        if (!object.Equals(ViewState["LanSql"], null))
        {
            sLanSql = ViewState["LanSql"].ToString();
        }

        if (!object.Equals(ViewState["defaultLangField"], null))
        {
            sLanField = ViewState["defaultLangField"].ToString();
        }

        if (!object.Equals(ViewState["lan_IDList"], null))
        {
            sLanIDList = ViewState["lan_IDList"].ToString();
        }

        int countryID;
        // The country filter is added only when the selected value parses as an integer; otherwise
        // sCondition stays empty.
        if (this.ddlCountry.SelectedValue.Trim() != "" && int.TryParse(this.ddlCountry.SelectedValue.Trim(), out countryID))
        {
            sCondition = " AND COUNTRY_ID=" + countryID;
        }

        DictProvinceData dataset = DictionaryHelper.GetAllProvinder(sLanSql, sCondition);
        if (dataset != null)
        {
            string[] lan_IDs = sLanIDList.Split(',');
            foreach (DataRow dr in dataset.Tables[0].Rows)
            {
                for (int i = 0; i < lan_IDs.Length; i++)
                {
                    // Each language column is named by its language ID, so for IDs "1,2" every row
                    // gets dr["1"] and dr["2"] filled with the PROVINCE text translated into
                    // language 1 and language 2.
                    dr[lan_IDs[i]] = MutiLanguageHelper.GetMutillanguage(dr["PROVINCE"].ToString(), Convert.ToInt32(lan_IDs[i]));
                }
            }
            DataView dv = dataset.Tables["DICT_PROVINCES"].DefaultView;
            this.gdvProvinceList.DataSource = dv;
            this.gdvProvinceList.DataBind();

            // Delete stays disabled when the query returns nothing or the current page has no
            // rows.
            if (gdvProvinceList.Rows.Count > 0)
            {
                btnDelete.Enabled = true;
                btnDeleteUp.Enabled = true;
            }
            else
            {
                btnDelete.Enabled = false;
                btnDeleteUp.Enabled = false;
            }
        }
        else
        {
            btnDelete.Enabled = false;
            btnDeleteUp.Enabled = false;
        }


        this.pagerItem.PageSize = gdvProvinceList.PageSize;
        // A null dataset, which the block above allows, gives a record count of zero.
        pagerItem.RecordCount = dataset != null ? dataset.Tables["DICT_PROVINCES"].Rows.Count : 0;
        pagerItem.CustomInfoText = string.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"), pagerItem.RecordCount, pagerItem.PageCount);
        // The New dialogs carry the selected country ID with an empty key, so ProvinceInfo opens
        // for a new province in that country.
        PageBase.ShowModalDialog2(btnNew, "SystemSetting_Province", "SystemSetting/ProvinceInfo.aspx?key=&countryID=" + ddlCountry.SelectedValue, 400, 285, true);
        PageBase.ShowModalDialog2(btnNewUp, "SystemSetting_Province", "SystemSetting/ProvinceInfo.aspx?key=&countryID=" + ddlCountry.SelectedValue, 400, 285, true);
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        // The country list is bound in OnInit on every request, before any handler reads
        // ddlCountry.SelectedValue.
        DictCountryData cOuntryDbSet = DictionaryHelper.GetAllCountry();
        GetMutillanguageDataTable(cOuntryDbSet, new string[] { "COUNTRY" });
        DataView dv = cOuntryDbSet.Tables["DICT_COUNTRIES"].DefaultView;
        this.ddlCountry.DataSource = dv;
        ddlCountry.DataTextField = "COUNTRY";
        ddlCountry.DataValueField = "COUNTRY_ID";
        this.ddlCountry.DataBind();

        if (ddlCountry.Items.Count > 0)
        {
            btnNew.Enabled = true;
            btnNewUp.Enabled = true;
        }
        else
        {
            btnNew.Enabled = false;
            btnNewUp.Enabled = false;
        }

        LanguageSetBA lBA = new LanguageSetBA();

        string errorDesc = "";
        DataSet dataset = lBA.GetAllValidLanguage(ref errorDesc);
        // defaultLangField is set only for a language whose Lan_ID equals the string "1033".
        errorDesc = 1033.ToString();
        string defaultLangField = "";
        string lan_IDList = "";
        string sLanSql = "";

        // Counts the language columns being added, starting at 3, so the test below sees
        // columnIndex - 2 equal to the 1-based number of the language being processed.
        int columnIndex = 3;

        foreach (DataRow dr in dataset.Tables[0].Rows)
        {
            BoundField bf = new BoundField();
            // For languages 1 and 2 the loop builds sLanSql ",'' as '1','' as '2'" and lan_IDList
            // "1,2"; the leading comma lets BindGridView pass sLanSql straight to GetAllProvinder.
            string sLanSqlItem = "'' as '" + dr["Lan_ID"].ToString() + "'";
            if (lan_IDList.Length > 0)
            {
                lan_IDList = lan_IDList + "," + dr["Lan_ID"].ToString();
            }
            else
            {
                lan_IDList = dr["Lan_ID"].ToString();
            }

            sLanSql = sLanSql + "," + sLanSqlItem;
            bf.DataField = dr["Lan_ID"].ToString();
            bf.HeaderText = dr["Lan_Name_Key"].ToString();

            bf.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
            bf.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
            bf.HeaderStyle.Wrap = false;

            bf.ItemStyle.Wrap = false;
            bf.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            bf.ItemStyle.HorizontalAlign = HorizontalAlign.Left;
            // This is true only for the last language row, so only the last added column gets the
            // #eaeaea header border.
            if (dataset.Tables[0].Rows.Count == columnIndex - 2)
            {
                bf.HeaderStyle.BorderColor = System.Drawing.Color.FromName("#eaeaea");
            }

            if (dr["Lan_ID"].ToString().Equals(errorDesc))
            {
                defaultLangField = dr["Lan_ID"].ToString();
            }
            // The columns are added again on every request, because columns added in code are not
            // recreated by the grid on postback.
            this.gdvProvinceList.Columns.Add(bf);
            columnIndex++;

        }

        // These values are recomputed on every request, so BindGridView finds them in ViewState
        // during the same request.
        this.ViewState["lan_IDList"] = lan_IDList;
        this.ViewState["LanSql"] = sLanSql;
        this.ViewState["defaultLangField"] = defaultLangField;


    }

    protected void ddlCountry_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A new country resets paging to the first page, because the old page number may not exist
        // for the new filter.
        this.gdvProvinceList.PageIndex = 0;
        pagerItem.CurrentPageIndex = 1;
        BindGridView(1);
    }

    protected void pagerItem_PageChanged(object src, PageChangedEventArgs e)
    {
        this.gdvProvinceList.PageIndex = e.NewPageIndex - 1;
        this.pagerItem.CurrentPageIndex = e.NewPageIndex;
        BindGridView(pagerItem.CurrentPageIndex);
    }

    protected void gdvProvinceList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //如果没有编辑权限,改掉小笔
            ImageButton iBtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            // Edit rights are checked again for each data row; without them the pencil image is
            // replaced by a disabled one and no dialog is attached.
            bool editflag = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.SETTING_PROVINCE_BUTTONLIST, ConstantEnum.Operate.Modify);
            if (iBtnEdit != null)
            {
                if (!editflag)
                {
                    iBtnEdit.ImageUrl = "~/images/disedit.png";
                }
                else
                {
                    String provinceurl = "SystemSetting/ProvinceInfo.aspx?key={0}";
                    string provinceid = (e.Row.FindControl("lblProvinceID") as System.Web.UI.WebControls.Label).Text.Trim();
                    provinceurl = string.Format(provinceurl, provinceid);
                    PageBase.ShowModalDialog2(iBtnEdit, "SystemSetting_Province", provinceurl, 400, 285, true);
                }
            }
        }
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        BindGridView(1);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // The single-element array is reused, so DeleteProvinders is called once for each ticked
        // province.
        int[] ProviderIDs = new int[1];

        for (int i = 0; i < gdvProvinceList.Rows.Count; i++)
        {
            CheckBox chk = (CheckBox)this.gdvProvinceList.Rows[i].FindControl("chkSelect");
            if (chk != null && chk.Checked)
            {
                Int32 provinderid = int.Parse(((Label)(this.gdvProvinceList.Rows[i].FindControl("lblProvinceID"))).Text);
                Label lblLan = gdvProvinceList.Rows[i].FindControl("lblProvinceLanID") as Label;
                ProviderIDs[0] = provinderid;
                {
                    // A ticked province that no longer exists is skipped silently and the loop
                    // moves on.
                    if (DictionaryHelper.ExistProvince(provinderid))
                    {
                        if (DictionaryHelper.AllowDeleteProvince(provinderid))
                        {
                            if (DictionaryHelper.DeleteProvinders(ProviderIDs))
                            {
                                base.WriteBusinessLog(ConstantEnum.LogClass.SETiING_PROVINCE_List, provinderid.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                                continue;
                            }
                            else
                            {
                                //这个代表发生异常，中断下面的删除业务
                                base.ExecuteClientFunction("SetDivWidth('provinceListHeader');alert('" + base.GetMutillanguageForScript("COMMON_Message_Delete_Failed") + "')");
                                // A failed delete shows an alert and stops the loop, so later
                                // ticked rows are not deleted.
                                break;
                            }
                        }
                        else
                        {
                            // A province still referenced elsewhere is not deleted; the alert
                            // names it through lblProvinceLanID and the loop stops.
                            string msg = string.Format(base.GetMutillanguageForScript("COMMON_Data_Reference_NotDelete"), base.GetMutillanguageForScript(lblLan.Text));
                            base.ExecuteClientFunction("SetDivWidth('provinceListHeader');alert('" + msg + "')");
                            break;
                        }
                    }
                }
            }


        }

        // The grid is rebound after the loop so deleted rows disappear; a page index of 0 falls
        // back to page 1.
        if (pagerItem.CurrentPageIndex == 0)
        {
            BindGridView(1);
        }
        else
        {
            BindGridView(pagerItem.CurrentPageIndex);
        }

    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Rebinding the current page after the edit dialog shows the changed province data.
        BindGridView(pagerItem.CurrentPageIndex);
    }

}
