/*
 * Lists a customer's other names in a paged grid and lets the user add, edit, view or delete them.
 * The customer key and the customer type from bl are kept in ViewState, and type "1" picks one
 * info page while any other type picks the other, both for adding and for each row's edit dialog.
 * ResetGridView reloads the whole list and resynchronises the pager after paging, add, edit and
 * delete. Rows whose CN_KEY is "0" cannot be selected, and they are also skipped when deleting.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerResource.Customer;

namespace UI
{
	public partial class CustomerResource_CustomerManage_CustOtherNameList : PageBase
	{
         
        CustOtherName bl = new CustOtherName();

		protected void Page_Load(object sender, System.EventArgs e)
		{

            Response.Expires = -1;
			if (!IsPostBack)
			{
                btnCancel.Attributes.Add("onclick", "Close();");
                // Request[...] looks in the query string, form, cookies and server variables; only
                // an empty value is rejected below.
                string strCustKey = Request["CustKey"].ToString();
                this.btnDel.Attributes.Add("onclick", "return ShowConform()");
                if (strCustKey == "")
                {
                    this.DisplayClientMessage("客户编号错误！");
                    this.ExecuteClientFunction("close()");
                    return;
                }

                string strCustType = bl.GetCustType(strCustKey);
                if (strCustType == "1")
                {
                    // The query key CUSTKEY differs in case from the edit URL's CustKey, but
                    // ASP.NET reads query keys without regard to case.
                    ShowModalDialog(btnAdd, "新建客户其它名称", "CustomerResource/CustomerManage/CustOtherNameInfo.aspx?CUSTKEY=" + EncodeUrlValue(strCustKey), 300, 300, true);
                }
                else
                {
                    ShowModalDialog(btnAdd, "新建客户其它名称", "CustomerResource/CustomerManage/CustNPOtherNameInfo.aspx?CUSTKEY=" + EncodeUrlValue(strCustKey), 300, 300, true);
                }
                
                this.ViewState["CustKey"] = strCustKey;
                // Both values are read again on postback by RowDataBound and ResetGridView, so
                // they must be stored before the first bind.
                this.ViewState["CustType"] = strCustType;
                System.Data.DataTable dt = bl.GetCustOtherNameList(strCustKey);
                this.gvCustOtherName.DataSource = dt;
                this.gvCustOtherName.PageIndex = 0;
                this.gvCustOtherName.DataBind();

                this.pagerCustOtherName.RecordCount = dt.Rows.Count;
                // The grid counts pages from 0 and the pager from 1, so grid page 0 is pager page
                // 1.
                this.pagerCustOtherName.CurrentPageIndex = this.gvCustOtherName.PageIndex + 1;
                this.pagerCustOtherName.CustomInfoText = string.Format("共{0}项数据", dt.Rows.Count);
                this.pagerCustOtherName.DataBind();
			}
		}

        #region 分页控件start
        protected void pagerCustOtherName_PageChanged(object src, ValraLix.PageChangedEventArgs e)
        {
            //用页码指示器设置要显示的页码并重新绑定数据.
            this.pagerCustOtherName.CurrentPageIndex = e.NewPageIndex;
            // Converts back from the pager's 1-based index; for example, pager page 3 shows grid
            // page 2.
            this.gvCustOtherName.PageIndex = e.NewPageIndex - 1;
            this.ResetGridView();
        }
        #endregion

        /// <summary>
        /// 重置GridView
        /// </summary>
        protected void ResetGridView()
        {
            int recordCount = 0;
            string strCustKey = this.ViewState["CustKey"].ToString();
            // The full list is reloaded each time, and the GridView itself cuts out the current
            // page.
            System.Data.DataTable dt = bl.GetCustOtherNameList(strCustKey);
            this.gvCustOtherName.DataSource = dt;
            this.gvCustOtherName.DataBind();
            recordCount = dt.Rows.Count;
            this.pagerCustOtherName.RecordCount = recordCount;
            // Copying the grid's page size lets the pager work out the same page count as the
            // grid.
            this.pagerCustOtherName.PageSize = this.gvCustOtherName.PageSize;
            this.pagerCustOtherName.CurrentPageIndex = this.gvCustOtherName.PageIndex + 1;
            this.pagerCustOtherName.CustomInfoText = string.Format("共 {0} 项数据", recordCount);
        }

        protected void gvCustOtherName_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
                DataRowView drvItem = e.Row.DataItem as DataRowView;
                string custKey = this.ViewState["CustKey"].ToString();

                // A key of "0" disables the row's checkbox, matching btnDel_Click, which skips
                // that key.
                if (drvItem["CN_KEY"].ToString() == "0")
                {
                    CheckBox chkSelect = e.Row.FindControl("chkSingleSelect") as CheckBox;
                    if (!object.Equals(chkSelect, null))
                    {
                        chkSelect.Enabled = false;
                    }
                }

                string strOpenUrl;
                if (this.ViewState["CustType"].ToString() == "1")
                {
                    strOpenUrl = "CustomerResource/CustomerManage/CustOtherNameInfo.aspx?Type=UPDATE&CNKEY=" + EncodeUrlValue(drvItem["CN_KEY"].ToString()) + "&CustKey=" + EncodeUrlValue(custKey);
                }
                else
                {
                    strOpenUrl = "CustomerResource/CustomerManage/CustNPOtherNameInfo.aspx?Type=UPDATE&CNKEY=" + EncodeUrlValue(drvItem["CN_KEY"].ToString()) + "&CustKey=" + EncodeUrlValue(custKey);
                }
                ShowModalDialog(ibtnEdit, "编辑客户名称", strOpenUrl, 300, 300, true);

                Label lblNameType = e.Row.FindControl("lblNameType") as Label;
                // CN_KEY and CUS_TYP_CD go into the script call unquoted, while the customer key
                // is string-encoded inside quotes.
                lblNameType.Attributes.Add("onclick", "ViewOtherName(" + drvItem["CN_KEY"].ToString() + "," + drvItem["CUS_TYP_CD"].ToString() + ",'" + HttpUtility.JavaScriptStringEncode(custKey) + "');");
            }
        }

        private static string EncodeUrlValue(string value)
        {
            // UrlEncode leaves apostrophes as they are, so they are replaced with %27 and the
            // encoded value carries no apostrophe.
            return HttpUtility.UrlEncode(value).Replace("'", "%27");
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Reloads the list from the store, so it shows the current rows after an add.
            ResetGridView();
        }

        /// <summary>
        /// 删除选中的多条记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            // Collects the CN_KEY text of each checked row, apart from key "0", for one delete
            // call.
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            //判断是否至少选择一条记录
            foreach (GridViewRow gr in this.gvCustOtherName.Rows)
            {
                //判断是否被选择
                CheckBox ch = (CheckBox)gr.Cells[0].FindControl("chkSingleSelect");
                if (ch.Checked)
                {
                    Label lb = (Label)gr.Cells[0].FindControl("CN_KEY");
                    if (lb.Text != "0")
                    {
                        //得到要删记录得id
                        al.Add(lb.Text.ToString());
                    }

                }
            }
            if (al.Count > 0)
            {
                //有选中的项
                int iRetu = bl.DeleteCustOtherName(al);
                // The success message appears only when the delete reports more than zero rows,
                // but the grid is reloaded either way.
                if (iRetu > 0)
                {
                    this.DisplayClientMessage("删除成功!");
                }
                ResetGridView();

            }
            else
            {
                // Shown when no row is checked or when only key-"0" rows were checked.
                this.DisplayClientMessage("未选择任何产品!");
            }

        }

        protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
        {

            // Reloads the list from the store, so it shows the current rows after an edit.
            ResetGridView();

        }
	}
}
