/*
 * Lists product promotions with server-side paging and filters. FilterData builds a Hashtable
 * whose keys pair an operator with a column ("like,PRO_PROM_NM") and whose values come from the
 * filter controls. It asks SearchPromotion for one page along with the total record and page
 * counts, then binds the grid and pager. Every refresh, after paging, searching, deleting or
 * closing a dialog, goes through FilterData with the current control values. Row binding uses each
 * promotion's status to decide which rows can be selected or edited.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.MarketAnalysis.Promotion;
using Lorrolio.CRMS.Common;
using System.Collections;
using ValraLix;

public partial class MarketAnalysis_Promotion_PromotionList : PageBase
{
    /// <summary>
    /// A new business object is created for each request.
    /// </summary>
    Promotion promoBl = new Promotion();

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        
        // Everything in this block, including the authorization check, runs only on first load.
        if (!IsPostBack)
        {
            AuthorizationReview(Function.PRODUCT_PROMOTION_SEARCH);

            //绑定事件的状态
            UIHelper.BindCodesToDdl(ddlPromStatCd, "PRO_STAT_CD", true);
            ShowModalDialog2(btnAdd, "新建产品推广", "MarketAnalysis/CreateOrEditPromotion.aspx?OP=NEW", 800, 600, true);
            // AutoFinishPromotion runs before the first FilterData, so any changes it makes appear
            // on the first page shown.
            promoBl.AutoFinishPromotion();

            //对于进行检索过滤
            FilterData(1);
            txtEndBeginDT.Attributes.Add("onfocus", "calendar()");
            txtEndEndDT.Attributes.Add("onfocus", "calendar()");
            txtStartBeginDT.Attributes.Add("onfocus", "calendar()");
            txtStartEndDT.Attributes.Add("onfocus", "calendar()");
            btnDel.Attributes.Add("onclick", "return ShowConfirm('gvPromotion')");
            ShowModalDialog2(btnPrint, "产品推广", "Print.aspx?reportID=" + ((int)Function.PRODUCT_PROMOTION_SEARCH).ToString(), 700, 500, true);

            SaveReportInformation();

            //新建权限
            if (!Authorization.Validate(UserInfo.UserID, Function.PRODUCT_PROMOTION_SEARCH, Operate.Add))
            {
                btnAdd.Enabled = false;
            }
            //删除权限
            if (!Authorization.Validate(UserInfo.UserID, Function.PRODUCT_PROMOTION_SEARCH, Operate.Delete))
            {
                btnDel.Enabled = false;
            }
        }
    }

    protected void ResetGridView()
    {
        DataTable dtb = promoBl.GetAllPromotion();
        gvPromotion.DataSource = dtb;
        gvPromotion.DataBind();
        pagerPromotion.PageSize = gvPromotion.PageSize;
        pagerPromotion.RecordCount = dtb.Rows.Count;
        pagerPromotion.CurrentPageIndex = (gvPromotion.PageIndex + 1);
        pagerPromotion.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), dtb.Rows.Count.ToString(), gvPromotion.PageCount.ToString());
        this.pagerPromotion.DataBind();
    }

    /// <summary>
    /// 对于现在的数据进行过滤
    /// </summary>
    /// <param name="page"></param>
    private void FilterData(int page)
    {
        //存储用于过滤的条件
        Hashtable hasFilter = new Hashtable();
        // The name filter value is "%" followed by FilterChar applied to the text plus "%", so the
        // leading wildcard is added after filtering and the trailing one before it.
        hasFilter.Add("like,PRO_PROM_NM", "%" + Method.FilterChar(txtPromoName.Text.Trim() + "%"));
        hasFilter.Add(">=,PRO_START_DT", Method.FilterChar(txtStartBeginDT.Value));
        hasFilter.Add("<=,PRO_START_DT", Method.FilterChar(txtEndBeginDT.Value));
        hasFilter.Add(">=,PRO_END_DT", Method.FilterChar(txtStartEndDT.Value));
        hasFilter.Add("<=,PRO_END_DT", Method.FilterChar(txtEndEndDT.Value));
        hasFilter.Add("=,PRO_STAT_CD", Method.FilterChar(ddlPromStatCd.SelectedValue));

        ViewState["Parms"] = hasFilter;
        int recordcount = 0;
        int pagecount = 0;
        DataTable dtb = promoBl.SearchPromotion(hasFilter, page, out recordcount, out pagecount);
        
        // A requested page of 0 is shown on the pager as page 1.
        if (page == 0)
        {
            page = 1;
        }
        // If the requested page is past the last page, the query runs again for the last page. For
        // example, asking for page 4 when only 3 pages remain after a delete shows page 3. The
        // pagecount > 0 check keeps an empty result from moving to page 0.
        if (page > pagecount && pagecount > 0)
        {
            page = pagecount;
            dtb = promoBl.SearchPromotion(hasFilter, page, out recordcount, out pagecount);
        }

        gvPromotion.DataSource = dtb;
        gvPromotion.DataBind();
        // The pager size is fixed at 10 here, and its info text is built here rather than taken
        // from the grid.
        pagerPromotion.PageSize = 10;
        pagerPromotion.RecordCount = recordcount;
        pagerPromotion.CurrentPageIndex = page;
        pagerPromotion.CustomInfoText = string.Format("共 {0} 项数据/共 {1} 页", recordcount, pagecount);
    }

    /// <summary>
    /// 行绑定事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvPromotion_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only status "0" rows get an enabled checkbox. Statuses "0", "1" and "2" get the edit
        // dialog, and other statuses get a greyed icon. The Update permission check comes last, so
        // a user without that permission loses edit on every row whatever the status.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton imgbtn = e.Row.FindControl("ibtnEdit") as ImageButton;
            DataRowView dv = e.Row.DataItem as DataRowView;
            
            //对于checkbox进行控制
            if (!object.Equals(dv, null))
            {
                CheckBox chk = (CheckBox)e.Row.FindControl("chkSingleSelect");
                if (!object.Equals(chk, null))
                {
                    if (dv["StatusValue"].ToString() == "0")
                    {
                        chk.Enabled = true;
                    }
                    else
                    {
                        chk.Enabled = false;
                    }
                }

                //对于连接
                string url = @"MarketAnalysis/CreateOrEditPromotion.aspx?PromotionID={0}&OP={1}";
                // The same URL template is used twice: with "EDIT" for the icon here, and with
                // "VIEW" for the promotion-id link below.
                string newUrl = string.Format(url, dv["PRO_PROM_ID"].ToString(), "EDIT");
                if (!object.Equals(imgbtn, null))
                {
                    if (dv["StatusValue"].ToString() == "0" ||
                        dv["StatusValue"].ToString() == "1" ||
                        dv["StatusValue"].ToString() == "2")
                    {
                        //新建状态，提交状态，修改状态
                        ShowModalDialog2(imgbtn, "编辑产品推广", newUrl, 800, 600, true);
                    }
                    else
                    {
                        //已取消，已完成状态下，将不再允许修改
                        imgbtn.ImageUrl = "~/Images/disedit.png";
                        imgbtn.Enabled = false;
                    }                    
                }


                /*******为了得到连接链表***/
                LinkButton lbtn = e.Row.FindControl("lbtnPromId") as LinkButton;
                if (!object.Equals(lbtn, null))
                {
                    newUrl = string.Format(url, dv["PRO_PROM_ID"].ToString(), "VIEW");
                    ShowModalDialog2(lbtn, "查看产品推广", newUrl, 800, 600, true);
                }

                //修改权限
                if (!Authorization.Validate(UserInfo.UserID, Function.PRODUCT_PROMOTION_SEARCH, Operate.Update))
                {
                    imgbtn.ImageUrl = "~/Images/disedit.png";
                    imgbtn.Enabled = false;
                }
            }
        }
        
    }
    
    /// <summary>
    /// The pager's one-based NewPageIndex is passed straight to FilterData, which also works with
    /// one-based pages.
    /// </summary>
    protected void pagerPromotion_PageChanged(object src, PageChangedEventArgs e)
    {
        FilterData(e.NewPageIndex);
    }

    /// <summary>
    /// After the edit dialog closes, this reloads the same page with the current filters.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        FilterData(pagerPromotion.CurrentPageIndex);
    }

    protected void lbtnPromId_Click(object sender, EventArgs e)
    {
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        FilterData(1);
        SaveReportInformation();
    }

    /// <summary>
    /// Each checked row is deleted on its own. Ids are collected into comma-terminated lists, and
    /// Substring drops the last comma: "12,15," becomes "12,15". Failures are reported before
    /// successes. When no row was checked, no message is shown and the grid is not reloaded.
    /// </summary>
    protected void btnDel_Click(object sender, EventArgs e)
    {
        string strsucFlag = "";
        string strerrFlag = "";
        foreach (GridViewRow gvr in gvPromotion.Rows)
        {
            if (gvr.RowType == DataControlRowType.DataRow)
            {
                CheckBox ck = (CheckBox)gvr.Cells[0].FindControl("chkSingleSelect");
                Label lblPromId = (Label)gvr.Cells[0].FindControl("lblPromId");
                if ((!object.Equals(ck, null)) && (!object.Equals(lblPromId, null)) && ck.Checked == true)
                {
                    string strPromId = lblPromId.Text;
                    if (promoBl.DeletePromotion(strPromId))
                    {
                        strsucFlag = strsucFlag + lblPromId.Text + ",";
                    }
                    else
                    {
                        strerrFlag = strerrFlag + lblPromId.Text + ",";
                    }
                }
            }
        }
        string result = "";
        if (strerrFlag.Length > 0)
        {
            result = "产品推广编号(" + strerrFlag.Substring(0, strerrFlag.Length - 1) + ")删除失败！";
        }
        if (strsucFlag.Length > 0)
        {
            result += "产品推广编号(" + strsucFlag.Substring(0, strsucFlag.Length - 1) + ")删除成功！";
        }

        if (result.Length > 0)
        {
            //提示相应的删除信息
            this.DisplayClientMessage(result);
            FilterData(pagerPromotion.CurrentPageIndex);
        }
    }

    /// <summary>
    /// After the create dialog closes, this reloads the current page.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        FilterData(pagerPromotion.CurrentPageIndex);
    }

    #region 保存轨迹打印信息
    /// <summary>
    /// The print header uses the promotion-id template column mapped to PRO_PROM_ID. Filters are
    /// cleared and then set again from the current controls, so the report matches what the grid
    /// shows after a search.
    /// </summary>
    private void SaveReportInformation()
    {
        string s = "";
        //保存报表打印信息
        //create a new service with user id, function id
        Service ser = new Service(this.User_ID, Function.PRODUCT_PROMOTION_SEARCH);

        //add head for each column here
        s = ser.BuildGridviewHead(gvPromotion, 2);
        //Build the template field
        s = ser.SetGridviewTemplateField("推广编号,PRO_PROM_ID", 2, s);
        //设置实际的标题
        ser.SetGridviewHead(s);

        //清除filter
        ser.ClearFilter();
        //设置检索条件，此处要求中文
        ser.SetFilter("方案名称", this.txtPromoName.Text);
        ser.SetFilter("开始时间>=", this.txtStartBeginDT.Value);
        ser.SetFilter("开始时间<=", this.txtEndBeginDT.Value);
        //取文本而不是VALUE
        ser.SetFilter("方案状态", this.ddlPromStatCd.SelectedItem.Text);
        ser.SetFilter("结束时间>=", this.txtStartEndDT.Value);
        ser.SetFilter("结束时间<=", this.txtEndEndDT.Value);
    }
    #endregion
}
