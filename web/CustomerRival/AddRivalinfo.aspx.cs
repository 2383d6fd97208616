/*
 * Drives the add/edit form for a rival record. The main fields live in text boxes, while the
 * contact, product and activity lists are DataTables held in SessionState and shown in paged
 * grids. On first load, type=1 loads an existing record's four tables by ID; any other type gets a
 * new number and empty tables from addRivalInfoData. A see parameter makes the form read-only.
 * Dialog pages are bound to the add and edit buttons, and the matching click handlers rebind the
 * grids from SessionState. Deletions change only the session tables, and saving sends the main row
 * and all three child tables to cda.UpdateAll in one call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlTypes;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerRival;
using Lorrolio.CRMS.DAL.CustomerRival;
using Lorrolio.CRMS.BLL.SystemSetting;
public partial class CustomerRival_AddRivalinfo : PageBase
{
    /// <summary>
    /// Business-logic object, used to load the record's four tables (real ID) or their empty
    /// layouts ("-1").
    /// </summary>
    CustomerRivalBLL crb = new CustomerRivalBLL();
    /// <summary>
    /// Data-access object, used for the name-exists check, link-type lookup, delete and the
    /// combined save.
    /// </summary>
    CustomerRivalDA cda = new CustomerRivalDA();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative Expires makes the response expire at once, so the browser refetches the form
        // instead of showing a cached copy.
        Response.Expires = - 1;
        if (!IsPostBack)
        {
            // Hidden by default and shown only when an existing record is loaded, since a new
            // record has no create/edit history yet.
            ShowEditByInfo1.Visible = false;
            // Only the presence of "see" is tested, so any value turns on view mode: fields become
            // read-only and every add, delete and save button is hidden.
            if (Request["see"] != null)
            {
                txt_NO.ReadOnly = true;
                Txt_name.ReadOnly = true;
                Txt_Master.ReadOnly = true;
                Txt_introduction.ReadOnly = true;
                Txt_area.ReadOnly = true;
                Txt_trade.ReadOnly = true;
                but_deleRivallink.Visible = false;
                but_deletePro.Visible = false;
                but_delploy.Visible = false;
                but_NewPloyInfo.Visible = false;
                but_NewProduct.Visible = false;
                but_NewRivallink.Visible = false;
                But_save.Visible = false;
                confineLength.Visible = false;
            }            
            // Type "1" opens an existing record. Any other type value starts a new record.
            if (Request["type"].ToString().Equals("1"))
            {
                string id = Request["ID"].ToString();
                // The four tables are stored under fixed keys that every add, delete, paging and
                // save handler reads back on later postbacks, so these key names must stay in step
                // across the page.
                SessionState["RIVALIFO"] = crb.getRIVALIFODataTabl(id);
                SessionState["RIVALLINKD"] = crb.getRIVALLINKDataTabl(id);
                SessionState["RIVALPLOYD"] = crb.getRIVALPLOYDataTabl(id);
                SessionState["RIVALPRODD"] = crb.getRIVALPRODDataTabl(id);
                
                DataTable dt_ifo = this.SessionState["RIVALIFO"] as DataTable;
                DataTable dt_link = this.SessionState["RIVALLINKD"] as DataTable;
                DataTable dt_ploy = this.SessionState["RIVALPLOYD"] as DataTable;
                DataTable dt_produ = this.SessionState["RIVALPRODD"] as DataTable;
          
                // The record number comes from column 0 of the first main row. DataBindEdit and
                // the edit save read it from Session, so it is set before DataBindEdit runs.
                Session["Rival_NO"]=dt_ifo.Rows[0][0].ToString();

                ShowEditByInfo1.Visible = true;
                DataBindEdit();
                
                // The text boxes follow the main table's column order 0–5: number, name, master,
                // area, trade, introduction.
                txt_NO.Text = dt_ifo.Rows[0][0].ToString();
                Txt_name.Text = dt_ifo.Rows[0][1].ToString();
                Txt_Master.Text = dt_ifo.Rows[0][2].ToString();
                Txt_area.Text = dt_ifo.Rows[0][3].ToString();
                Txt_trade.Text = dt_ifo.Rows[0][4].ToString();
                Txt_introduction.Text = dt_ifo.Rows[0][5].ToString();
                // Columns 7 and 8 (create date and creator) are kept in ViewState so the edit save
                // can write them back unchanged.
                this.ViewState["RIVA_CREATE_DT"] = dt_ifo.Rows[0][7].ToString();
                this.ViewState["RIVA_CREATE_BY"] = dt_ifo.Rows[0][8].ToString();

                gr_Rivallink.DataSource = dt_link;
                gr_Rivallink.DataBind();
                // Each pager gets the full row count of its session table. The info text is
                // formatted from that count and the pager's page count.
                pagerItem1.RecordCount = dt_link.Rows.Count;
                pagerItem1.CustomInfoText = string.Format(
                            this.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT")
                            , pagerItem1.RecordCount, pagerItem1.PageCount);

                gr_ProductInfo.DataSource = dt_produ;
                gr_ProductInfo.DataBind();
                pagerItem2.RecordCount = dt_produ.Rows.Count;
                pagerItem2.CustomInfoText = string.Format(
                            this.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT")
                            , pagerItem2.RecordCount, pagerItem2.PageCount);

                gr_PloyInfo.DataSource = dt_ploy;
                gr_PloyInfo.DataBind();
                pagerItem3.RecordCount = dt_ploy.Rows.Count;
                pagerItem3.CustomInfoText = string.Format(
                            this.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT")
                            , pagerItem3.RecordCount, pagerItem3.PageCount);
            }
            else
            {
                addRivalInfoData();//初始化表头和空的数据表          
            } 

            // Each add button opens its dialog page with type=1. The edit links built in the
            // RowDataBound handlers use type=2 with a row index.
            string showUrl1 = "CustomerRival/UpdateRivallink.aspx?type=1";
            ShowModalDialog2(but_NewRivallink, "增加联系方式", showUrl1, 290, 270, true);

            string showUrl2 = "CustomerRival/UpdateRivalprod.aspx?type=1";
            ShowModalDialog2(but_NewProduct, "增加产品信息", showUrl2, 530, 600, true);
            
            string showUrl3 = "CustomerRival/UpdateRivalploy.aspx?type=1";
            ShowModalDialog2(but_NewPloyInfo, "增加活动信息", showUrl3, 500, 360, true);
        }
    }
   
    private void DataBindEdit()
    {
        // Points the edit-info control at the RIVALIFO table's create/maintain columns. The record
        // is keyed only by RIVA_NO, so the second key pair is left blank.
        ShowEditByInfo1.CreateBy = "RIVA_CREATE_BY";
        ShowEditByInfo1.CreateDate = "RIVA_CREATE_DT";
        ShowEditByInfo1.EditBy = "RIVA_LST_MAINT_BY";
        ShowEditByInfo1.EditDate = "RIVA_LST_MAINT_DT";
        ShowEditByInfo1.TableName = "RIVALIFO";
        ShowEditByInfo1.NoCombinationA = "RIVA_NO";
        // Depends on Session["Rival_NO"] already being set, which is why Page_Load assigns it
        // before calling this method.
        ShowEditByInfo1.NoCombinationAValue = Session["Rival_NO"].ToString();
        ShowEditByInfo1.NoCombinationB = "";
        ShowEditByInfo1.NoCombinationBValue = "";
    }
    /// <summary>
    /// 初始化表头和空的数据表
    /// </summary>
    protected void addRivalInfoData()
    {
        // A new record number from IDGenerator is shown in the form and also stored in
        // Session["Rival_NO"] below.
        txt_NO.Text = IDGenerator.GetID("G");
        DataTable dt = null;
        // The "-1" argument is used here to get each table's column layout. The four tables are
        // stored under the same keys that the edit path uses.
        dt = crb.getRIVALIFODataTabl("-1");
        SessionState["RIVALIFO"] = dt;
        DataTable dw = null;
        dw = crb.getRIVALPRODDataTabl("-1");
        SessionState["RIVALPRODD"] = dw;
        DataTable dr = null;
        dr = crb.getRIVALPLOYDataTabl("-1");
        SessionState["RIVALPLOYD"] = dr;
        DataTable dy = null;
        dy = crb.getRIVALLINKDataTabl("-1");
        SessionState["RIVALLINKD"] = dy;
        Session["Rival_NO"] = txt_NO.Text;
    }

    /// <summary>
    /// 将产品信息数据重新绑定到grv展示
    /// </summary>
    protected void but_NewProduct_Click(object sender, EventArgs e)
    {
        // Rebuilds the product grid from the session table after the add dialog, and moves both
        // the grid and its pager to the last page.
        DataTable dt = SessionState["RIVALPRODD"] as DataTable;
        int rowCount = dt.Rows.Count;
        int pageSize = gr_ProductInfo.PageSize;
        // Ceiling division gives the page count, so a record just added by the dialog lands on the
        // last page: 21 rows at page size 10 give 3 pages, grid index 2, pager page 3. With zero
        // rows this yields 0, and the grid index is kept at 0.
        int i = (rowCount % pageSize == 0 ? rowCount / pageSize : rowCount / pageSize + 1);//总页数
        gr_ProductInfo.PageIndex = Math.Max(i - 1, 0);//第i页
        pagerItem2.CurrentPageIndex = i;

        pagerItem2.RecordCount = dt.Rows.Count;
        pagerItem2.CustomInfoText = string.Format(
                    this.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT")
                    , pagerItem2.RecordCount, pagerItem2.PageCount);

        gr_ProductInfo.DataSource = dt;
        gr_ProductInfo.DataBind();
    }
    /// <summary>
    /// 删除选择的产品信息行
    /// </summary>
    protected void but_deletePro_Click(object sender, EventArgs e)
    {
        // Label3 holds the record number and Label6 the product ID in each product row. ckb_select
        // is the row's selection check box.
        deleteGRTempData(gr_ProductInfo, "Label3", "Label6", "ckb_select", "RIVALPRODD");
    }

    /// <summary>
    /// 删除未保存的数据
    /// </summary>
    /// <param name="grv">网格名</param>
    /// <param name="lbl_id_no">rivl no的值标识</param>
    /// <param name="lbl_id">rivp id的值标识</param>
    /// <param name="ck_id">控制复选框</param>
    /// <param name="tablename">session表名</param>
    private void deleteGRTempData(GridView grv, string lbl_id_no, string lbl_id, string ck_id, string tablename)
    {

        // Rebinding inside the loop replaces grv.Rows, so the rows are copied first and every
        // checked row is removed per click.
        GridViewRow[] rows = new GridViewRow[grv.Rows.Count];
        // Rows are copied from the grid before any delete, which rebinds it.
        grv.Rows.CopyTo(rows, 0);
        foreach (GridViewRow row in rows)
        {
            // Header, footer and pager rows are skipped, so only data rows can be deleted.
            if (row.RowType == DataControlRowType.DataRow)
            {
                CheckBox cb = (CheckBox)row.Cells[0].FindControl(ck_id);
                if (!object.Equals(cb, null) && cb.Checked == true)
                {
                    Label lbl_no = (Label)row.FindControl(lbl_id_no);
                    Label lbl_ids = (Label)row.FindControl(lbl_id);

                    // Both labels must be found for a delete. If either is missing, the user sees
                    // the failure message for that row.
                    if (!object.Equals(lbl_no, null) && !object.Equals(lbl_ids, null))
                    {
                        string value_no = lbl_no.Text;
                        string value_idss = lbl_ids.Text;
                        // The success message and rebind happen once per deleted row. A checked
                        // row with no matching session row is skipped without a message.
                        if (deleteTable(value_no, value_idss, tablename))
                        {
                            DisplayClientMessage("操作成功,请保存删除结果");
                            DataTable dt_temp = this.SessionState[tablename] as DataTable;
                            // Each session table has its own pager: RIVALLINKD uses pagerItem1,
                            // RIVALPRODD uses pagerItem2 and RIVALPLOYD uses pagerItem3. Any other
                            // table name updates no pager.
                            switch (tablename)
                            {
                                case "RIVALPRODD":
                                    pagerItem2.RecordCount = dt_temp.Rows.Count;
                                    pagerItem2.CustomInfoText = string.Format(
                                                this.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT")
                                                , pagerItem2.RecordCount, pagerItem2.PageCount);
                                    break;
                                case "RIVALLINKD":
                                    pagerItem1.RecordCount = dt_temp.Rows.Count;
                                    pagerItem1.CustomInfoText = string.Format(
                                                this.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT")
                                                , pagerItem1.RecordCount, pagerItem1.PageCount);
                                    break;
                                case "RIVALPLOYD":
                                    pagerItem3.RecordCount = dt_temp.Rows.Count;
                                    pagerItem3.CustomInfoText = string.Format(
                                                this.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT")
                                                , pagerItem3.RecordCount, pagerItem3.PageCount);
                                    break;
                            }
                            // The grid is rebound from the session table, which now lacks the
                            // deleted row.
                            grv.DataSource = dt_temp;
                            grv.DataBind();
                        }
                    }
                    else
                    {
                        this.DisplayClientMessage("删除不成功");
                    }
                }
            }
        }        
    }
    /// <summary>
    /// 删除符合条件的记录
    /// </summary>
    /// <param name="no">主记录ID</param>
    /// <param name="id">id</param>
    /// <param name="tablename">要删除的表名</param>
    private bool deleteTable(string no, string id, string tablename)
    {
        DataTable dt = this.SessionState[tablename] as DataTable;
        // A row matches when column 0 equals the record number and column 1 equals the child ID.
        // Only the first match is removed.
        foreach (DataRow row in dt.Rows)
        {
            if (row[0].ToString().Equals(no) && row[1].ToString().Equals(id))
            {
                // The method returns right after Remove, so the foreach never moves on over a
                // collection that has just changed, which would throw.
                dt.Rows.Remove(row);
                SessionState[tablename] = dt;
                return true;
            }
        }
        // False means no row matched, and deleteGRTempData then shows no message.
        return false;
    }

    #region 联系方式
    /// <summary>
    /// 将联系方式数据重新绑定到grv展示
    /// </summary>
    protected void but_NewRivallink_Click(object sender, EventArgs e)
    {
        // Same last-page placement as the product grid, here for the contact-method grid and
        // pagerItem1.
        DataTable dt = SessionState["RIVALLINKD"] as DataTable;
        int rowCount = dt.Rows.Count;
        int pageSize = gr_Rivallink.PageSize;
        int i = (rowCount % pageSize == 0 ? rowCount / pageSize : rowCount / pageSize + 1);//总页数
        gr_Rivallink.PageIndex = Math.Max(i - 1, 0);//第i页
        pagerItem1.CurrentPageIndex = i;

        pagerItem1.RecordCount = dt.Rows.Count;
        pagerItem1.CustomInfoText = string.Format(
                    this.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT")
                    , pagerItem1.RecordCount, pagerItem1.PageCount);

        gr_Rivallink.DataSource = dt;
        gr_Rivallink.DataBind();
    }
    protected void but_deleRivallink_Click(object sender, EventArgs e)
    {
        // Label2 holds the record number and Label5 the contact ID in each contact row.
        // ck_rivallink is the selection check box.
        deleteGRTempData(gr_Rivallink, "Label2", "Label5", "ck_rivallink", "RIVALLINKD");
    }
    #endregion

    #region 活动信息
    /// <summary>
    /// 将活动信息数据重新绑定到grv展示
    /// </summary>
    protected void but_NewPloyInfo_Click(object sender, EventArgs e)
    {
        // Same last-page placement as the product grid, here for the activity grid and pagerItem3.
        DataTable dt = SessionState["RIVALPLOYD"] as DataTable;
        int rowCount = dt.Rows.Count;
        int pageSize = gr_PloyInfo.PageSize;
        int i = (rowCount % pageSize == 0 ? rowCount / pageSize : rowCount / pageSize + 1);//总页数
        gr_PloyInfo.PageIndex = Math.Max(i - 1, 0);//第i页
        pagerItem3.CurrentPageIndex = i;

        pagerItem3.RecordCount = dt.Rows.Count;
        pagerItem3.CustomInfoText = string.Format(
                    this.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT")
                    , pagerItem3.RecordCount, pagerItem3.PageCount);

        gr_PloyInfo.DataSource = dt;
        gr_PloyInfo.DataBind();
    }
    protected void but_delploy_Click(object sender, EventArgs e)
    {
        // Label4 holds the record number and Label7 the activity ID in each activity row. chx_ploy
        // is the selection check box.
        deleteGRTempData(gr_PloyInfo, "Label4", "Label7", "chx_ploy", "RIVALPLOYD");
    }
    #endregion

    #region RowDateBound
    protected void gr_Rivallink_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton img = e.Row.FindControl("ImageButton1") as ImageButton;

            if (Request["see"] != null)
            {
                // In view mode the first two columns are hidden. The same setting is repeated for
                // each data row, with the same result.
                gr_Rivallink.Columns[0].Visible = false;
                gr_Rivallink.Columns[1].Visible = false;
            }

            // The edit dialog receives the row's index in the grid together with type=2.
            string showUrl = "CustomerRival/UpdateRivallink.aspx?index={0}&type=2";//修改
            string url = string.Format(showUrl, e.Row.RowIndex);

            if (!object.Equals(img, null))
            {
                ShowModalDialog2(img, "更新联系内容", url, 310, 280, true);
            }            
        }

        // Runs on every row event over the rows already in the grid. A cell longer than 15
        // characters is cut: 20 characters become the first 15 plus "...", 18 characters in all.
        for (int i = 0; i < gr_Rivallink.Rows.Count; i++)//实现显示长度控制
        {
            if (gr_Rivallink.Rows[i].Cells[2].Text.Length > 15)
            {
                gr_Rivallink.Rows[i].Cells[2].Text = gr_Rivallink.Rows[i].Cells[2].Text.Substring(0, 15) + "...";
            }
        }
        // The link-type table is read on each row event. When cell 3 equals a code in column 0,
        // cell 4 gets that code's text from column 1.
        DataTable dt=cda.getLinkType();
        for (int j = 0; j < gr_Rivallink.Rows.Count; j++)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (gr_Rivallink.Rows[j].Cells[3].Text == dt.Rows[i][0].ToString())
                {
                    gr_Rivallink.Rows[j].Cells[4].Text = dt.Rows[i][1].ToString();
                }
            }
        }
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // Rebinds the contact grid from the session table after the edit dialog.
        DataTable dt = SessionState["RIVALLINKD"] as DataTable;
        gr_Rivallink.DataSource = dt;
        gr_Rivallink.DataBind();
    }

    protected void But_save_Click(object sender, EventArgs e)
    {
        // An empty or all-space name stops the save with no message.
        if (Txt_name.Text.Trim().Length == 0)//判断同行名称不能为空
        {
            return;
        }
        // An introduction over 500 characters stops the save and sets Label1 to a too-long
        // message.
        if (Txt_introduction.Text.Length > 500)
        {
            Label1.Text = "内容过长";
            return;
        }
        Label1.Visible = false;
        // Type "1" means the record already exists, so its save runs addAllRivalinfos with the
        // kept creation fields. Other types save a new record through UpdateALLs.
        if (Request["type"].ToString().Equals("1"))//修改
        {
            // The duplicate check gets both the trimmed, filtered name and the record number.
            if (cda.IsExistsRivalinfo(Method.FilterChar(Txt_name.Text.Trim()), Method.FilterChar(txt_NO.Text)))
            {
                DisplayClientMessage("同行名称已存在");
                return;
            }
            addAllRivalinfos();
        }
        else//增加
        {
            UpdateALLs();
        }
    }
    /// <summary>
    /// 保存修改后的同行信息并关闭窗口
    /// </summary>
    private void addAllRivalinfos()
    {
        try
        {
            // A fresh empty table from the "-1" call receives a single new main row, so the
            // session copy of the main table is not used for this save.
            DataTable dt_rifo = crb.getRIVALIFODataTabl("-1");//空表拷贝新行
             
            DataRow dr = dt_rifo.NewRow();
            dr[0] = Session["Rival_NO"].ToString();
            dr[1] = Method.FilterChar(Txt_name.Text);
            dr[2] = Method.FilterChar(Txt_Master.Text);
            dr[3] = Method.FilterChar(Txt_area.Text);
            dr[4] = Method.FilterChar(Txt_trade.Text);
            dr[5] = Method.FilterChar(Txt_introduction.Text);
            // Column 6 is always written as the fixed text "无", the same as in a new-record save.
            dr[6] = "无";
            // Creation date and creator are carried over from ViewState. The maintain date and
            // user (columns 9 and 10) are set to now and to the current employee.
            dr[7] = ViewState["RIVA_CREATE_DT"].ToString();
            dr[8] = ViewState["RIVA_CREATE_BY"].ToString();
            dr[9] = DateTime.Now.ToString();
            dr[10] = base.UserInfo.EmployeeID;
            
            
            dt_rifo.Rows.Add(dr);

            DataTable dt_linkd = SessionState["RIVALLINKD"] as DataTable;
            DataTable dt_prodd = SessionState["RIVALPRODD"] as DataTable;
            DataTable dt_ployd = SessionState["RIVALPLOYD"] as DataTable;
            // The save uses the record number from Session together with the three child tables as
            // they are held in SessionState, including any session deletions.
            cda.UpdateAll(Session["Rival_NO"].ToString(), dt_rifo, dt_linkd, dt_prodd, dt_ployd);
            
            // On success the script reports it, sets returnValue to 1 for the opener and closes
            // the window. Any exception gives the failure message instead.
            Page.ClientScript.RegisterStartupScript(GetType(), "keyu", "<script>alert('更新成功 ');window.returnValue=1;window.close();</script>");
        }
        catch
        {
            this.DisplayClientMessage("更新不成功");
        }   
    }
    protected void gr_PloyInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton img = e.Row.FindControl("ImageButton2") as ImageButton;
            LinkButton linkview = e.Row.FindControl("LinkButton2") as LinkButton;
            Label lb = e.Row.FindControl("Label1") as Label;
            // View mode hides the first two activity columns, as in the contact grid.
            if (Request["see"] != null)
            {
                gr_PloyInfo.Columns[0].Visible = false;
                gr_PloyInfo.Columns[1].Visible = false;
            }

            string showUrl = "CustomerRival/UpdateRivalploy.aspx?index={0}&type=2";//修改
            // The view link uses the same dialog page with see=1 added, while the edit image uses
            // it without.
            string showUrl2 = "CustomerRival/UpdateRivalploy.aspx?index={0}&type=2&see=1";//查看
            string url = string.Format(showUrl, e.Row.RowIndex);
            string url2 = string.Format(showUrl2, e.Row.RowIndex);
            if (!object.Equals(img, null))
            {
                ShowModalDialog(img, "更新活动信息内容", url, 500, 390, true);
            }
            if (!object.Equals(linkview, null))
            {
                ShowModalDialog(linkview, "查看活动信息内容", url2, 500, 360, true);
            }

            // The label shows the RIVY_TEXT field cut to 5 characters plus "..": "abcdefgh" shows
            // as "abcde..".
            string content = DataBinder.Eval(e.Row.DataItem, "RIVY_TEXT").ToString();

            if (content.Length > 5)
            {
                lb.Text = content.Substring(0, 5) + "..";
            }
            else
            {
                lb.Text = content;
            }
            // Link text over 10 characters keeps its first 10 characters plus "..".
            if (linkview.Text.Length > 10)
            {
                linkview.Text = linkview.Text.Substring(0, 10) + "..";
            }
        }
        // Cells 4–8 over 10 characters are cut to their first 6 characters plus "..". A
        // 12-character value therefore shows as 8 characters.
        for (int i = 0; i < gr_PloyInfo.Rows.Count; i++)
        {
            if (gr_PloyInfo.Rows[i].Cells[4].Text.Length > 10)
            {
                gr_PloyInfo.Rows[i].Cells[4].Text = gr_PloyInfo.Rows[i].Cells[4].Text.Substring(0, 6) + "..";
            }
            if (gr_PloyInfo.Rows[i].Cells[5].Text.Length > 10)
            {
                gr_PloyInfo.Rows[i].Cells[5].Text = gr_PloyInfo.Rows[i].Cells[5].Text.Substring(0, 6) + "..";
            }
            if (gr_PloyInfo.Rows[i].Cells[6].Text.Length > 10)
            {
                gr_PloyInfo.Rows[i].Cells[6].Text = gr_PloyInfo.Rows[i].Cells[6].Text.Substring(0, 6) + "..";
            }
            if (gr_PloyInfo.Rows[i].Cells[7].Text.Length > 10)
            {
                gr_PloyInfo.Rows[i].Cells[7].Text = gr_PloyInfo.Rows[i].Cells[7].Text.Substring(0, 6) + "..";
            }
            if (gr_PloyInfo.Rows[i].Cells[8].Text.Length > 10)
            {
                gr_PloyInfo.Rows[i].Cells[8].Text = gr_PloyInfo.Rows[i].Cells[8].Text.Substring(0, 6) + "..";
            }
        }
    }
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        // Rebinds the activity grid from the session table after the edit dialog.
        DataTable dt = SessionState["RIVALPLOYD"] as DataTable;
        gr_PloyInfo.DataSource = dt;
        gr_PloyInfo.DataBind();
    }
    protected void gr_ProductInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton img = e.Row.FindControl("imgbut_Edit") as ImageButton;
            LinkButton linkview = e.Row.FindControl("LinkButton1") as LinkButton;
            if (Request["see"] != null)
            {
                gr_ProductInfo.Columns[0].Visible = false;
                gr_ProductInfo.Columns[1].Visible = false;
            }

            // Product edit and view dialogs follow the same URL pattern as the activity grid, with
            // the row index and type=2.
            string showUrl = "CustomerRival/UpdateRivalprod.aspx?index={0}&type=2";//修改
            string showUrl2 = "CustomerRival/UpdateRivalprod.aspx?index={0}&type=2&see=1";//查看
            string url = string.Format(showUrl, e.Row.RowIndex);
            string url2 = string.Format(showUrl2, e.Row.RowIndex);

            if (!object.Equals(img, null))
            {
                ShowModalDialog(img, "更新产品信息内容", url, 530, 635, true);
            }
            if (!object.Equals(linkview, null))
            {
                ShowModalDialog(linkview, "查看产品信息内容", url2, 530, 600, true);
            }                   

            // Product link text over 8 characters keeps its first 8 characters plus "..".
            if (linkview.Text.Length>8)
            {
                linkview.Text=linkview.Text.Substring(0,8)+"..";
            }            
        }
        // Product cells 3–5 use the same rule as the activity cells: longer than 10 characters
        // becomes the first 6 plus "..".
        for (int i = 0; i < gr_ProductInfo.Rows.Count; i++)//产品名称
        {
            if (gr_ProductInfo.Rows[i].Cells[3].Text.Length>10)
            {
                gr_ProductInfo.Rows[i].Cells[3].Text=gr_ProductInfo.Rows[i].Cells[3].Text.Substring(0,6)+"..";
            }
            if (gr_ProductInfo.Rows[i].Cells[4].Text.Length > 10)
            {
                gr_ProductInfo.Rows[i].Cells[4].Text = gr_ProductInfo.Rows[i].Cells[4].Text.Substring(0, 6) + "..";
            }
            if (gr_ProductInfo.Rows[i].Cells[5].Text.Length > 10)
            {
                gr_ProductInfo.Rows[i].Cells[5].Text = gr_ProductInfo.Rows[i].Cells[5].Text.Substring(0, 6) + "..";
            }           
        }       
    }
    protected void imgbut_Edit_Click(object sender, ImageClickEventArgs e)
    {
        // Rebinds the product grid from the session table after the edit dialog.
        DataTable dt = SessionState["RIVALPRODD"] as DataTable;
        gr_ProductInfo.DataSource = dt;
        gr_ProductInfo.DataBind();
    }

    #endregion

    /// <summary>
    /// 删除同行的全部信息
    /// </summary>
    /// <param name="rial_no">同行编号</param>
    private void deleteinfo(string rial_no)
    {
        // Deletes everything stored for the given record number through cda.clearAllRival. Only a
        // false result shows an alert.
        bool resu = cda.clearAllRival(rial_no);
        if (resu == false)
        {
            Page.ClientScript.RegisterStartupScript(GetType(), "keyd", "<script>alert('删除失败 ')</script>");
        }
    }
    private void UpdateALLs()
    {
        // The filtered name and number are checked before any row is built, so a duplicate leaves
        // the session tables untouched.
        if (cda.IsExistsRivalinfo(Method.FilterChar(Txt_name.Text), Method.FilterChar(txt_NO.Text)))
        {
            DisplayClientMessage("已存在的同行名称");
            return;
        }

        // The session main table is expected to hold only its column layout here, from
        // addRivalInfoData, so the form's values become its only row.
        DataTable dt_rifo = this.SessionState["RIVALIFO"] as DataTable;
        DataRow dr = dt_rifo.NewRow();
        dr[0] = Method.FilterChar(txt_NO.Text);
        dr[1] = Method.FilterChar(Txt_name.Text);
        dr[2] = Method.FilterChar(Txt_Master.Text);
        dr[3] = Method.FilterChar(Txt_area.Text);
        dr[4] = Method.FilterChar(Txt_trade.Text);
        dr[5] = Method.FilterChar(Txt_introduction.Text);
        dr[6] = "无";
        // A new record gets now as its creation date and the current employee as creator. The
        // maintain date is DBNull and the maintain user is empty.
        dr[7] = DateTime.Now.ToString();
        dr[8] = base.UserInfo.EmployeeID;
        dr[9] = DBNull.Value;
        dr[10] = "";
         
        dt_rifo.Rows.Add(dr);

        DataTable dt_linkd = this.SessionState["RIVALLINKD"] as DataTable;
        DataTable dt_prodd = this.SessionState["RIVALPRODD"] as DataTable;
        DataTable dt_ployd = this.SessionState["RIVALPLOYD"] as DataTable;
        
        try
        {
            // An empty first argument goes with the new record, while the edit path passes the
            // record number.
            cda.UpdateAll("", dt_rifo, dt_linkd, dt_prodd, dt_ployd);
            // The client script sets returnValue to 1 and asks whether to continue. Yes runs the
            // page's ClearAll('ZAll'), and no closes the window.
            RegisterStartupScript("", "<script>window.returnValue=1;if(confirm('保存成功,是否继续?')){ClearAll('ZAll');}else{window.close();}</script>");

            gr_PloyInfo.DataSource = null;
            gr_PloyInfo.DataBind();
            gr_ProductInfo.DataSource = null;
            gr_ProductInfo.DataBind();
            gr_Rivallink.DataSource = null;
            gr_Rivallink.DataBind();
            // Clears every session key this form uses, including RL_id, RY_id and RD_id, so
            // nothing from the saved record carries over.
            SessionState["RIVALIFO"] = null;
            SessionState["RIVALLINKD"] = null;
            SessionState["RIVALPRODD"] = null;
            SessionState["RIVALPLOYD"] = null;
            SessionState["RL_id"] = null;
            SessionState["RY_id"] = null;
            SessionState["RD_id"] = null;

            // The child tables are also emptied in place, since the local variables still point to
            // them after the session keys are cleared.
            dt_linkd.Clear();
            dt_prodd.Clear();
            dt_ployd.Clear();
            
            // Only a saved record clears the form: a fresh record number and empty tables prepare
            // it for the "continue" choice in the confirm dialog, while a failed save keeps the
            // number and the rows entered so the user can correct and save again.
            addRivalInfoData();
        }
        catch
        {
            RegisterStartupScript("", "<script>alert(' 保存失败 ');</script>");
        }
        finally
        {
            // The main row is built anew from the text boxes on every save, so it goes either way.
            dt_rifo.Clear();
        }
    }
    protected void pagerItem1_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        DataTable dt = SessionState["RIVALLINKD"] as DataTable;
        gr_Rivallink.DataSource = dt;
        // The pager counts pages from 1 and GridView from 0, so pager page 3 becomes grid
        // PageIndex 2.
        gr_Rivallink.PageIndex = e.NewPageIndex - 1;
        gr_Rivallink.DataBind();
        pagerItem1.CurrentPageIndex = e.NewPageIndex;
    }
    protected void pagerItem2_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Same paging step for the product grid and its session table.
        DataTable dt = SessionState["RIVALPRODD"] as DataTable;
        gr_ProductInfo.DataSource = dt;
        gr_ProductInfo.PageIndex = e.NewPageIndex - 1;
        gr_ProductInfo.DataBind();
        pagerItem2.CurrentPageIndex = e.NewPageIndex;
    }
    protected void pagerItem3_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Same paging step for the activity grid and its session table.
        DataTable dt = SessionState["RIVALPLOYD"] as DataTable;
        gr_PloyInfo.DataSource = dt;
        gr_PloyInfo.PageIndex = e.NewPageIndex - 1;
        gr_PloyInfo.DataBind();
        pagerItem3.CurrentPageIndex = e.NewPageIndex;
    }
}
