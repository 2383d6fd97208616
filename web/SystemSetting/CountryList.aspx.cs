/*
 * Lists countries in a paged grid, with one column per valid language plus a country code column.
 * It can delete checked rows, open new and edit dialogs, and move a row up or down in the sort
 * order. OnInit builds the language columns on every request and stores three strings in
 * ViewState: a SQL fragment of blank language columns, the comma-separated language IDs, and the
 * user's default language field. BindGridView reads these back, fetches the countries with the
 * fragment, fills each language column with the translated country name, binds the grid and
 * updates the pager. Permission checks decide which buttons show and whether rows get an edit
 * dialog.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Data;

public partial class SystemSetting_CountryList : PageBase
{
    /// <summary>
    /// 判断当前页是否排序集合的第一页或者最后一页
    /// 只有一页的时候为-1，第一页的时候为1
    /// 当是最后一页的时候，就为2
    /// </summary>
    public int FirstOrLastPage
    {
        get
        {
            // A single page returns -1 before the other checks, so a one-page list is never
            // reported as first or last. With 5 pages, page 1 gives 1, page 5 gives 2, and pages 2
            // to 4 give 0.
            if (this.pagerItem.PageCount.Equals(1))
            {
                return -1;
            }
            else if (this.pagerItem.CurrentPageIndex == 1)
            {
                return 1;
            }
            else if (this.pagerItem.CurrentPageIndex == this.pagerItem.PageCount)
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
        if (!IsPostBack)
        {
            // The top and bottom copy of each button always share the same visibility and the same
            // delete confirmation.
            AuthorizationReview(ConstantEnum.UserControl.CountryManage);
            this.btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CountryManage, ConstantEnum.Operate.Delete);
            this.btnDeleteUp.Visible = this.btnDelete.Visible;
            this.btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CountryManage, ConstantEnum.Operate.New);
            this.btnNewUp.Visible = this.btnNew.Visible;
            // The delete buttons call the client ShowConfirm with the grid's client ID and two
            // localized messages; a false return from it cancels the postback.
            this.btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gdvCountryList.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            this.btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('" + gdvCountryList.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            this.gdvCountryList.PageSize = UIHelper.DefaultPageSize;
            // The first load always shows page 1; later pages are bound through the pager event.
            BindGridView(1);
        }
        // These handlers are attached on every request, postbacks included, because handlers added
        // in code are not kept between requests and must exist before postback events are raised.
        this.ibtnUp.Click += new ImageClickEventHandler(ibtnUp_Click);
        this.ibtnDown.Click += new ImageClickEventHandler(ibtnDown_Click);
    }

    private void ibtnUp_Click(object sender, ImageClickEventArgs e)
    {
        string currentID = this.hfCurrentID.Value.Trim();
        AutoCompleteAsyn autoSave = new AutoCompleteAsyn();
        // The argument differs from the down handler only in its last part, 1 here and 0 there;
        // ChangeRegionSort interprets it.
        string argument = "1" + "," + currentID + "," + "1";

        autoSave.ChangeRegionSort(argument);
        // When hfRefeshGv is "1" and this is not page 1, the previous page is bound and the flag
        // is reset to "0", so the next click does not shift the page again. Example: on page 3
        // with the flag set, page 2 is bound.
        if (this.hfRefeshGv.Value == "1" && this.pagerItem.CurrentPageIndex != 1)
        {
            BindGridView(this.pagerItem.CurrentPageIndex - 1);
            this.hfRefeshGv.Value = "0";
        }
        else
        {
            BindGridView(this.pagerItem.CurrentPageIndex);
        }
        // After rebinding, the moved row's checkbox is ticked again so the same country stays
        // selected.
        sortJoin(currentID);
    }

    /// <summary>
    /// Ticks the checkbox of each row on the current page whose lblCountryID text equals the given
    /// ID. Rows without either control are skipped, and if the ID is not on this page nothing is
    /// ticked.
    /// </summary>
    private void sortJoin(string currentID)
    {
        foreach (GridViewRow gvr in gdvCountryList.Rows)
        {
            Label lblCountryID = gvr.FindControl("lblCountryID") as Label;
            CheckBox cbxSelected = gvr.FindControl("chkSelect") as CheckBox;
            if (lblCountryID != null && lblCountryID.Text == currentID && cbxSelected != null)
            {
                cbxSelected.Checked = true;
            }
        }
    }
    private void ibtnDown_Click(object sender, ImageClickEventArgs e)
    {
        string currentID = this.hfCurrentID.Value.Trim();
        AutoCompleteAsyn autoSave = new AutoCompleteAsyn();
        string argument = "1" + "," + currentID + "," + "0";

        autoSave.ChangeRegionSort(argument);
        // Mirrors the up case at the other end: with the flag set and not on the last page, the
        // next page is bound, for example page 2 of 4 goes to page 3.
        if (this.hfRefeshGv.Value == "1" && this.pagerItem.CurrentPageIndex != this.pagerItem.PageCount)
        {
            BindGridView(this.pagerItem.CurrentPageIndex + 1);
            this.hfRefeshGv.Value = "0";
        }
        else
        {
            BindGridView(this.pagerItem.CurrentPageIndex);
        }
        sortJoin(currentID);
    }
    private void BindGridView(int pageIndex)
    {
        string lan_IDStr = "";
        string langKeyStr = "";
        string lan_IDList = "";
        // pageIndex is 1-based: the grid's PageIndex gets pageIndex - 1, while the pager keeps the
        // 1-based value.
        gdvCountryList.PageIndex = pageIndex - 1;
        this.pagerItem.CurrentPageIndex = pageIndex;
        // These ViewState entries are written in OnInit; a missing entry leaves an empty string.
        if (!object.Equals(this.ViewState["LanSql"], null))
        {
            lan_IDStr = this.ViewState["LanSql"].ToString();
        }
        if (!object.Equals(this.ViewState["defaultLangField"], null))
        {
            langKeyStr = this.ViewState["defaultLangField"].ToString();
        }
        if (!object.Equals(this.ViewState["lan_IDList"], null))
        {
            lan_IDList = this.ViewState["lan_IDList"].ToString();
        }
        // The fragment built in OnInit makes the result carry one empty column per language ID,
        // which the loop below fills.
        DictCountryData countryDs = DictionaryHelper.GetAllCountry(lan_IDStr);
        string[] lan_IDArray = lan_IDList.Split(',');
        if (countryDs != null)
        {
            foreach (DataRow dr in countryDs.Tables[0].Rows)
            {
                // Every language column of each row is set to the country's translation in that
                // language. Example: with lan_IDList "1,2", dr["1"] and dr["2"] are filled from
                // the COUNTRY value.
                for (int index = 0; index < lan_IDArray.Length; index++)
                {
                    dr[lan_IDArray[index]] = MutiLanguageHelper.GetMutillanguage(dr["COUNTRY"].ToString(), Convert.ToInt32(lan_IDArray[index]));
                }
            }

            // The whole table is bound; the PageIndex set at the top decides which page of rows
            // the grid shows.
            DataView dv = countryDs.Tables["DICT_COUNTRIES"].DefaultView;

            this.gdvCountryList.DataSource = dv;
            this.gdvCountryList.DataBind();

            // Both delete buttons are enabled only when the bound grid has rows.
            if (this.gdvCountryList.Rows.Count > 0)
            {
                this.btnDelete.Enabled = true;
                this.btnDeleteUp.Enabled = true;
            }
            else
            {
                this.btnDelete.Enabled = false;
                this.btnDeleteUp.Enabled = false;
            }
        }
        else
        {
            this.btnDelete.Enabled = false;
        }
        this.pagerItem.PageSize = this.gdvCountryList.PageSize;
        // RecordCount is the row count of the whole table, or 0 when nothing came back; the info
        // text shows it together with the pager's page count.
        this.pagerItem.RecordCount = countryDs != null ? countryDs.Tables["DICT_COUNTRIES"].Rows.Count : 0;
        this.pagerItem.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), this.pagerItem.RecordCount, this.pagerItem.PageCount);
    }

    /// <summary>
    /// Columns are added here on every request, before view state is loaded, so the dynamic
    /// BoundFields exist when the grid restores its state on postback.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        #region 动态绑定列

        LanguageSetBA languageBLLObj = new LanguageSetBA();
        string err = "";
        DataSet lanDS = languageBLLObj.GetAllValidLanguage(ref err);
        //defaultLan_ID应该根据登录ID返回不同的语言
        string defaultLan_ID = UserInfo.LAN_ID;

        //动态绑定列  Sql语句行，defaultLangField语言field,lan_IDList
        string lan_IDStr = "", defaultLangField = "", lan_IDList = "", headerText = "";
        int cellIndex = 3;

        foreach (DataRow lanRowTemp in lanDS.Tables[0].Rows)
        {
            BoundField fieldTemp = new BoundField();

            // Each language adds a fragment such as '' as '2' to lan_IDStr with a leading comma,
            // and its ID to lan_IDList without one. Example with IDs 1 and 2: lan_IDStr is ",'' as
            // '1','' as '2'" and lan_IDList is "1,2".
            string lanSql = "'' as '" + lanRowTemp["Lan_ID"].ToString() + "'";


            //语言ID后续绑定用
            if (lan_IDList.Length > 0)
                lan_IDList = lan_IDList + "," + lanRowTemp["Lan_ID"].ToString();
            else
                lan_IDList = lanRowTemp["Lan_ID"].ToString();
            lan_IDStr += "," + lanSql;

            // The column binds to the column named by the language ID and shows the Lan_Name_Key
            // value as its header.
            fieldTemp.DataField = lanRowTemp["Lan_ID"].ToString();
            fieldTemp.HeaderText = lanRowTemp["Lan_Name_Key"].ToString();

            fieldTemp.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
            fieldTemp.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
            fieldTemp.HeaderStyle.Wrap = false;
            fieldTemp.ItemStyle.Wrap = false;
            fieldTemp.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            fieldTemp.ItemStyle.HorizontalAlign = HorizontalAlign.Left;

            //若是默认语言
            if (lanRowTemp["Lan_ID"].ToString().Equals(defaultLan_ID))
                defaultLangField = lanRowTemp["Lan_ID"].ToString();

            this.gdvCountryList.Columns.Add(fieldTemp);

            cellIndex++;
        }

        //固定列
        BoundField tempFix = new BoundField();
        tempFix.DataField = "COUNTRY_CODE";
        tempFix.HeaderText = GetMutillanguage("SystemSetting_CountryCode");

        tempFix.HeaderStyle.Width = 100;
        tempFix.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
        tempFix.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
        tempFix.HeaderStyle.Wrap = false;
        tempFix.ItemStyle.Wrap = false;
        tempFix.ItemStyle.VerticalAlign = VerticalAlign.Middle;
        tempFix.ItemStyle.HorizontalAlign = HorizontalAlign.Left;
        tempFix.HeaderStyle.BorderColor = Color.FromName("#eaeaea");

        this.gdvCountryList.Columns.Add(tempFix);

        #endregion

        #region 全局变量

        //全局变量传值给行绑定事件  
        this.ViewState["lan_IDList"] = lan_IDList;

        //事件 lanSql,  语言ID列表
        this.ViewState["LanSql"] = lan_IDStr;

        //默认语言名称
        this.ViewState["defaultLangField"] = defaultLangField;
        #endregion
        // The new buttons open CountryInfo.aspx in new mode with an empty key, in a 320 by 300
        // dialog.
        ShowModalDialog2(this.btnNew, "SystemSetting_Country", "SystemSetting/CountryInfo.aspx?op=new&key=", 320, 300);
        ShowModalDialog2(this.btnNewUp, "SystemSetting_Country", "SystemSetting/CountryInfo.aspx?op=new&key=", 320, 300);
    }
    protected void pagerItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager's new index is 1-based; the grid's PageIndex is that value minus one.
        gdvCountryList.PageIndex = e.NewPageIndex - 1;
        this.pagerItem.CurrentPageIndex = e.NewPageIndex;
        BindGridView(this.pagerItem.CurrentPageIndex);
    }

    protected void gdvCountryList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            // Edit permission is checked for each data row. Without it the button shows the
            // disabled image and gets no dialog.
            bool isAuthorizationEdit = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CountryManage, ConstantEnum.Operate.Edit);
            if (ibtnEdit != null)
            {
                if (!isAuthorizationEdit)
                {
                    ibtnEdit.ImageUrl = "~/images/disedit.png";
                }
                else
                {
                    string editUrl = "SystemSetting/CountryInfo.aspx?op=edit&key={0}";
                    Label lblCountryID = e.Row.FindControl("lblCountryID") as Label;
                    // The edit dialog URL carries the row's trimmed country ID as its key.
                    editUrl = string.Format(editUrl, lblCountryID.Text.Trim());
                    ShowModalDialog2(ibtnEdit, "SystemSetting_Country", editUrl, 320, 300);
                }
            }
        }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Checked rows are deleted one at a time through this single-element array. A row is
        // deleted only if the country exists and AllowDeleteCountry allows it. A failed delete or
        // a blocked country shows an alert and stops the loop, so later rows stay, while rows
        // already deleted remain deleted. Countries that no longer exist are skipped without a
        // message.
        int[] Ids = new int[1];
        foreach (GridViewRow gvr in gdvCountryList.Rows)
        {
            CheckBox cbxSelected = (CheckBox)gvr.FindControl("chkSelect");
            if (cbxSelected != null)
            {
                if (cbxSelected.Checked)
                {
                    int countryId = int.Parse(((Label)gvr.FindControl("lblCountryID")).Text);
                    Label countryLanID = gvr.FindControl("lblCountryLanID") as Label;
                    Ids[0] = countryId;
                    if (DictionaryHelper.ExistCountry(countryId))
                    {
                        if (DictionaryHelper.AllowDeleteCountry(countryId))
                        {
                            if (!DictionaryHelper.DeleteCountrys(Ids))
                            {
                                // The client script resizes the countryListHeader element and then
                                // shows the localized failure message.
                                ExecuteClientFunction("SetDivWidth('countryListHeader');alert('" + GetMutillanguageForScript("COMMON_Message_Delete_Failed") + "')");
                                break;
                            }
                            else
                            {
                                WriteBusinessLog(ConstantEnum.LogClass.DictionaryManage_CountryDelete, countryId.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.DeleteSql);
                            }
                        }
                        else
                        {
                            // The blocked-delete message is formatted with the translation of the
                            // row's lblCountryLanID text.
                            ExecuteClientFunction("SetDivWidth('countryListHeader');alert('" + string.Format(GetMutillanguageForScript("COMMON_Data_Reference_NotDelete"), GetMutillanguageForScript(countryLanID.Text)) + "')");
                            break;
                        }
                    }
                }
            }
        }
        // A pager index of 0 is treated as page 1; otherwise the current page is bound again so it
        // shows the remaining rows.
        if (pagerItem.CurrentPageIndex == 0)
        {
            BindGridView(1);
        }
        else
        {
            BindGridView(this.pagerItem.CurrentPageIndex);
        }
    }
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // After a country is added, the list is shown again from page 1.
        BindGridView(1);
    }
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {

        // After an edit, the current page is bound again so the changed values appear.
        BindGridView(pagerItem.CurrentPageIndex);
    }
}
