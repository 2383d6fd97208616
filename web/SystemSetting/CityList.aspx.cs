/*
 * Lists cities in a paged grid filtered by the country and province dropdowns. The grid has one
 * translated name column for each valid language, plus area code and zip columns. OnInit rebuilds
 * the country list, the province list and the grid's added columns on every request, and stores
 * the language IDs and their select fragments in ViewState. BindGridView reads those back, loads
 * the filtered cities, fills each language column and syncs the pager. The dropdown, pager,
 * reorder, edit and delete handlers all rebind through BindGridView, and the Create, Delete and
 * Modify rights decide which buttons and edit dialogs appear.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using ValraLix;
public partial class SystemSetting_CityList : PageBase
{
    /// <summary>
    /// 是否为首页or尾页 0:中间页  1:首页  2:尾页
    /// </summary>
    public int FirstOrLastPage
    {
        // Returns -1 for a single page, and this is tested first, so a one-page list gives -1
        // rather than 1. Otherwise it returns 1 on the first page, 2 on the last and 0 in between;
        // with 5 pages, page 1 gives 1, page 5 gives 2 and page 3 gives 0.
        get
        {
            if (pagerItem.PageCount.Equals(1))
            {
                return -1;
            }
            else if (pagerItem.CurrentPageIndex.Equals(1))
            {
                return 1;
            }
            else if (pagerItem.CurrentPageIndex.Equals(pagerItem.PageCount))
            {
                return 2;
            }
            else
            {
                return 0;
            }
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Rights checks, button visibility, the delete-confirm scripts and the first bind run only
        // on the initial request.
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.SystemSetting_City);
            btnDelete.Visible = Authorization.Validate(
                UserInfo.USER_ID, ConstantEnum.UserControl.SystemSetting_City, ConstantEnum.Operate.Delete);
            btnDeleteUp.Visible = btnDelete.Visible;
            btnNew.Visible = Authorization.Validate(
                UserInfo.USER_ID, ConstantEnum.UserControl.SystemSetting_City, ConstantEnum.Operate.Create);
            btnNewUp.Visible = btnNew.Visible;
            // Both delete buttons call ShowConfirm on the client with the grid's client ID and two
            // localized messages; a false result cancels the postback.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gdvCityList.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('" + gdvCityList.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            gdvCityList.PageSize = UIHelper.DefaultPageSize;
            BindGridView(1);
        }
        // Handlers attached in code are not kept between requests, so they are attached on every
        // request, postbacks included; otherwise the clicks would not reach ibtnUp_Click and
        // ibtnDown_Click.
        ibtnUp.Click += new ImageClickEventHandler(ibtnUp_Click);
        ibtnDown.Click += new ImageClickEventHandler(ibtnDown_Click);
    }

    void ibtnUp_Click(object sender, ImageClickEventArgs e)
    {
        string currentID = hfCurrentID.Value.Trim();   
        
        AutoCompleteAsyn doMy = new AutoCompleteAsyn();
        // The argument joins the ID from hfCurrentID with a trailing 1, where the down handler
        // passes 0; ID 42 gives "3,42,1".
        string strArg = "3" + "," + currentID + "," + "1";
        doMy.ChangeRegionSort(strArg);
        // When hfRefeshGv is "1" and this is not page 1, the previous page is shown and the flag
        // is reset to "0". On page 1, or with any other flag value, the current page is rebound.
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
    /// <summary>
    /// Ticks the checkbox of the row whose lblCityID text exactly equals currentID, so the moved
    /// city stays selected after a rebind; if that city is not on the shown page, no row is ticked.
    /// </summary>
    private void sortJoin(string currentID)
    {
        foreach (GridViewRow row in gdvCityList.Rows)
        {
            Label lblCityID = row.FindControl("lblCityID") as Label;
            CheckBox chk = row.FindControl("chkSelect") as CheckBox;
            if (lblCityID != null && lblCityID.Text == currentID && chk!=null)
            {
                chk.Checked = true;
            }
        }
    }
    void ibtnDown_Click(object sender, ImageClickEventArgs e)
    {
        string currentID = hfCurrentID.Value.Trim();
        AutoCompleteAsyn doMy = new AutoCompleteAsyn();
        string strArg = "3" + "," + currentID + "," + "0";
        doMy.ChangeRegionSort(strArg);

        // Mirrors the up handler: when hfRefeshGv is "1" the next page is shown, unless this is
        // already the last page.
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
    /// <summary>
    /// Shows the previous page, or from page 1 the next page if there is one, then ticks the row
    /// matching hfCurrentID, compared without trimming.
    /// </summary>
    private void btnUp_Click(object sender, EventArgs e)
    {
        if (pagerItem.CurrentPageIndex != 1)
        {
            BindGridView(pagerItem.CurrentPageIndex - 1);
        }
        else if(pagerItem.CurrentPageIndex!=pagerItem.PageCount)
        {
            BindGridView(pagerItem.CurrentPageIndex + 1);
        }
        foreach (GridViewRow row in gdvCityList.Rows)
        {
            Label lblCityID = row.FindControl("lblCityID") as Label;
            CheckBox chk = row.FindControl("chkSelect") as CheckBox;
            if (lblCityID != null && lblCityID.Text==hfCurrentID.Value && chk != null)
            {
                chk.Checked = true;
            }
        }
    }
    #region 初始化、绑定方法

    /// <summary>
    /// pageIndex is 1-based, so page 3 sets the grid's PageIndex to 2. Any of the three ViewState
    /// strings that is missing stays empty.
    /// </summary>
    private void BindGridView(int pageIndex)
    {
        string langx = "";
        string langField = "";
        string langsql = "";
        string condition = "";
        gdvCityList.PageIndex = pageIndex - 1;
        pagerItem.CurrentPageIndex = pageIndex;
        if (!object.Equals(this.ViewState["LanSql"], null))
        {
            langx = this.ViewState["LanSql"].ToString();
        }
        if (!object.Equals(this.ViewState["defaultLangField"], null))
        {
            langField = this.ViewState["defaultLangField"].ToString();
        }
        if (!object.Equals(this.ViewState["lan_IDList"], null))
        {
            langsql = this.ViewState["lan_IDList"].ToString();
        }
        int countryID;
        int provinceID;
        // The province filter is added only inside the country branch, and only for values that
        // parse as integers. Country 5 with province 12 gives " AND COUNTRY_ID=5 AND
        // PROVINCE_ID=12", while an empty country adds no filter even if a province is selected.
        if (ddlCountry.SelectedValue.Trim() != "" && int.TryParse(ddlCountry.SelectedValue, out countryID))
        {
            condition = " AND COUNTRY_ID=" + countryID;
            if (ddlProvince.SelectedValue.Trim() != "" && int.TryParse(ddlProvince.SelectedValue, out provinceID))
            {
                condition = condition + " AND PROVINCE_ID=" + provinceID;
            }
        }
        DictCityData dictCityData = DictionaryHelper.GetAllCities(langx, condition);
        // Each entry of the comma-joined lan_IDList serves both as a column name and, through
        // Convert.ToInt32, as a language ID. Every entry must therefore be a numeric ID matching a
        // column in the loaded table.
        string[] values = langsql.Split(',');
        if (dictCityData != null)
        {
            foreach (DataRow row in dictCityData.Tables[0].Rows)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // With IDs "1,2", a row gets its CITY key translated for language 1 in column
                    // "1" and for language 2 in column "2".
                    row[values[i]] = MutiLanguageHelper.GetMutillanguage(row["CITY"].ToString(), Convert.ToInt32(values[i]));
                }
            }
            DataView dataView = dictCityData.Tables["DICT_CITIES"].DefaultView;
            gdvCityList.DataSource = dataView;
            gdvCityList.DataBind();

            // Delete is enabled only when the bound page shows at least one row; a null result
            // disables it too.
            if (gdvCityList.Rows.Count > 0)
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
        pagerItem.PageSize = gdvCityList.PageSize;
        // Counts every row returned for the filter, not just the shown page, so the page count
        // covers the whole filtered list; a null result gives 0.
        pagerItem.RecordCount = dictCityData != null ? dictCityData.Tables["DICT_CITIES"].Rows.Count : 0;
        pagerItem.CurrentPageIndex = pageIndex;
        pagerItem.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"),
            pagerItem.RecordCount, pagerItem.PageCount);
        // Both New buttons open CityInfo with an empty key and the current country and province
        // values in the query string.
        ShowModalDialog2(btnNew, "SystemSetting_City", "SystemSetting/CityInfo.aspx?key=&countryID=" + ddlCountry.SelectedValue + "&provinceID=" + ddlProvince.SelectedValue, 400, 380, true);
        ShowModalDialog2(btnNewUp, "SystemSetting_City", "SystemSetting/CityInfo.aspx?key=&countryID=" + ddlCountry.SelectedValue + "&provinceID=" + ddlProvince.SelectedValue, 400, 380, true);
    }

    /// <summary>
    /// Runs on every request before ViewState loads, so the added columns exist whenever the grid
    /// is restored. Provinces are bound for the country selected right after binding, which at that
    /// point is the first in the list.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // Bind Country list
        DictCountryData countryData = DictionaryHelper.GetAllCountry();
        GetMutillanguageDataTable(countryData, new string[] { "COUNTRY" });
        DataView dataView = countryData.Tables["DICT_COUNTRIES"].DefaultView;
        this.ddlCountry.DataSource = dataView;
        this.ddlCountry.DataTextField = "COUNTRY";
        this.ddlCountry.DataValueField = "COUNTRY_ID";
        this.ddlCountry.DataBind();

        // Bind Province list
        BindProvice(ddlCountry.SelectedValue);
        //for DataSource
        LanguageSetBA lanBA = new LanguageSetBA();
        string _defaultLanguage = "";
        DataSet lanDs = lanBA.GetAllValidLanguage(ref _defaultLanguage);
        // The default returned through ref is overwritten with "1033", so defaultLangField is set
        // only if a valid language has that Lan_ID and stays empty otherwise.
        _defaultLanguage = 1033.ToString();
        string strDefaultLangField = "";
        string lan_ID = "";
        string strLanguage = "";

        int ijj = 3;
        foreach (DataRow drLanguage in lanDs.Tables[0].Rows)
        {
            BoundField bField = new BoundField();
            // For IDs 1 and 2, strLanguage becomes ",'' as '1','' as '2'" and lan_ID becomes
            // "1,2".
            string strfdStatus = "'' as '" + drLanguage["Lan_ID"].ToString() + "'";
            if (lan_ID.Length > 0)
            {
                lan_ID += "," + drLanguage["Lan_ID"].ToString();
            }
            else
            {
                lan_ID = drLanguage["Lan_ID"].ToString();
            }
            strLanguage += "," + strfdStatus;
            bField.DataField = drLanguage["Lan_ID"].ToString();
            bField.HeaderText = drLanguage["Lan_Name_Key"].ToString();
            bField.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
            bField.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
            bField.HeaderStyle.Wrap = false;
            bField.ItemStyle.Wrap = false;
            bField.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            bField.ItemStyle.HorizontalAlign = HorizontalAlign.Left;
            if (drLanguage["Lan_ID"].ToString().Equals(_defaultLanguage))
            {
                strDefaultLangField = drLanguage["Lan_ID"].ToString();
            }
            gdvCityList.Columns.Add(bField);
            ijj = ijj + 1;
        }
        BoundField fieldAreaCode = new BoundField();
        fieldAreaCode.DataField = "AREA_CODE";
        fieldAreaCode.HeaderText = GetMutillanguage("SystemSetting_AreaCode");
        fieldAreaCode.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
        fieldAreaCode.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
        fieldAreaCode.HeaderStyle.Wrap = false;
        fieldAreaCode.ItemStyle.Wrap = false;
        fieldAreaCode.ItemStyle.VerticalAlign = VerticalAlign.Middle;
        fieldAreaCode.ItemStyle.HorizontalAlign = HorizontalAlign.Left;
        gdvCityList.Columns.Add(fieldAreaCode);

        BoundField fieldZipCode = new BoundField();
        fieldZipCode.DataField = "ZIP";
        fieldZipCode.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
        fieldZipCode.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
        fieldZipCode.HeaderStyle.Wrap = false;
        fieldZipCode.ItemStyle.Wrap = false;
        fieldZipCode.ItemStyle.VerticalAlign = VerticalAlign.Middle;
        fieldZipCode.ItemStyle.HorizontalAlign = HorizontalAlign.Left;
        fieldZipCode.HeaderStyle.BorderColor = System.Drawing.Color.FromName("#eaeaea");
        fieldZipCode.HeaderText = GetMutillanguage("SystemSetting_ZipCode");
        gdvCityList.Columns.Add(fieldZipCode);
        // These values are recomputed on every request, and BindGridView reads them later in the
        // same request.
        this.ViewState["lan_IDList"] = lan_ID;
        this.ViewState["LanSql"] = strLanguage;
        this.ViewState["defaultLangField"] = strDefaultLangField;
        
    }
    /// <summary>
    /// 绑定省份列表
    /// </summary>
    private void BindProvice(string countryID)
    {
        DictProvinceData dictProvinceData = DictionaryHelper.GetProvinceListByCountryID(countryID);
        GetMutillanguageDataTable(dictProvinceData, new string[] { "PROVINCE" });
        DataView dataView = dictProvinceData.Tables["DICT_PROVINCES"].DefaultView;
        this.ddlProvince.DataSource = dataView;
        this.ddlProvince.DataTextField = "PROVINCE";
        this.ddlProvince.DataValueField = "PROVINCE_ID";
        this.ddlProvince.DataBind();
        // New is enabled only when the country has at least one province; for a country with none,
        // both New buttons stay disabled until another country is chosen.
        if (ddlProvince.Items.Count > 0)
        {
            btnNew.Enabled = true;
            btnNewUp.Enabled = true;
        }
        else
        {
            btnNew.Enabled = false;
            btnNewUp.Enabled = false;
        }
    }
    #endregion
    #region 事件处理方法
    /// <summary>
    /// Provinces are rebound before the grid, so BindGridView filters by the new country's province
    /// list rather than a province of the old country.
    /// </summary>
    protected void ddlCountry_SelectedIndexChanged(object sender, EventArgs e)
    {
        gdvCityList.PageIndex = 0;
        pagerItem.CurrentPageIndex = 1;
        BindProvice(ddlCountry.SelectedValue);
        BindGridView(1);
    }
    protected void ddlProvince_SelectedIndexChanged(object sender, EventArgs e)
    {
        gdvCityList.PageIndex = 0;
        pagerItem.CurrentPageIndex = 1;
        BindGridView(1);
    }
    protected void pagerItem_PageChanged(object src, PageChangedEventArgs e)
    {
        // The pager is 1-based and the grid 0-based, so page 4 sets PageIndex to 3.
        gdvCityList.PageIndex = e.NewPageIndex - 1;
        pagerItem.CurrentPageIndex = e.NewPageIndex;
        BindGridView(pagerItem.CurrentPageIndex);
    }
    protected void gdvCityList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton editButton = e.Row.FindControl("ibtnEdit") as ImageButton;
            // Modify is checked once per data row. Without the right, the edit button gets the
            // disabled image and no dialog; with it, the button opens CityInfo keyed by the row's
            // trimmed lblCityID.
            bool visible = Authorization.Validate(
                UserInfo.USER_ID, ConstantEnum.UserControl.SystemSetting_City, ConstantEnum.Operate.Modify);
            if (editButton != null)
            {
                if (!visible)
                {
                    editButton.ImageUrl = "~/images/disedit.png";
                }
                else
                {
                    string url = "SystemSetting/CityInfo.aspx?key={0}";
                    Label lblCityID = e.Row.FindControl("lblCityID") as Label;
                    url = string.Format(url, lblCityID.Text.Trim());
                    ShowModalDialog2(editButton, "SystemSetting_City", url, 400, 380, true);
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
        // Deletes the checked rows one at a time, and an ID that no longer exists is skipped. A
        // city that AllowDeleteCity refuses triggers an alert and stops the loop, as does a failed
        // delete. Rows deleted before the stop stay deleted, and each is logged.
        foreach (GridViewRow gRow in gdvCityList.Rows)
        {
            CheckBox chkDelRes = (CheckBox)gRow.FindControl("chkSelect");
            if (chkDelRes != null)
            {
                if (chkDelRes.Checked)
                {
                    // int.Parse throws if lblCityID holds anything other than an integer.
                    int arrDelId = int.Parse(((Label)gRow.FindControl("lblCityID")).Text);
                    Label lblCityLanID = gRow.FindControl("lblCityLanID") as Label;
                    int[] arrStrDelId = new int[]{arrDelId};
                    if (DictionaryHelper.ExistCity(arrDelId))
                    {
                        if (DictionaryHelper.AllowDeleteCity(arrDelId))
                        {
                            if (!DictionaryHelper.DeleteCities(arrStrDelId))
                            {
                                ExecuteClientFunction(
                                    "SetDivWidth('cityListHeader');" +
                                    "alert('" + GetMutillanguageForScript(
                                    "COMMON_Message_Delete_Failed") + "')");
                                break;
                            }
                            WriteBusinessLog(ConstantEnum.LogClass.System_City, arrDelId.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                        }
                        else
                        {
                            ExecuteClientFunction(
                                   "SetDivWidth('cityListHeader');" +
                                    "alert('" + string.Format(GetMutillanguageForScript(
                                    "COMMON_Data_Reference_NotDelete")
                                    , GetMutillanguageForScript(lblCityLanID.Text))
                                    + "')");
                            break;
                        }
                    }
                }
            }
        }
        // A current page of 0 is treated as page 1; otherwise the same page is rebound, so deleted
        // rows disappear without leaving the page.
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
        BindGridView(pagerItem.CurrentPageIndex);
    }
    #endregion
}
