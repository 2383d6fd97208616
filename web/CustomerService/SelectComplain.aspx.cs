/*
 * Lists customer complaints for a saved custom search, with paging, column sorting, batch deletion
 * and picking one complaint for a calling dialog. Page_Load rebuilds the custom search controls on
 * every request, then binds page 1 on the first load. Search and dropdown events clear the cached
 * filter so that BindGrid rebuilds it through GetConditions. The WHERE fragment (Conditions) and
 * ORDER BY fragment (SortConditions) are kept in ViewState, so paging and sorting reuse them
 * across postbacks. Session["ListResult"] carries advanced search criteria, and only the advanced
 * search button keeps it alive.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.Services;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.CustomerService;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.Entities.CustomSearch;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomSearch;

    public partial class CustomerService_SelectComplain : PageBase
    {
        /// <summary>
        /// Module key passed to the custom search helpers, the condition builder and the hidden
        /// field hfModuleID.
        /// </summary>
        public int ModuleID = 20020;
        /// <summary>
        /// Shadows the base Profile with a typed view, which is null when the current profile is
        /// not a DefaultProfile.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get
            {
                return HttpContext.Current.Profile as DefaultProfile;
            }
        }
        protected new ASP.Global ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance as ASP.Global;
            }
        }

        /// <summary>
        /// Cached WHERE fragment; an empty value tells BindGrid to rebuild it with GetConditions.
        /// </summary>
        public String Conditions
        {
            get
            { 
                if (ViewState["Conditions"] != null)
                    return ViewState["Conditions"].ToString();
                return string.Empty;
            }
            set
            {
                this.ViewState["Conditions"] = value;
            }
        }

        /// <summary>
        /// Cached ORDER BY fragment such as "CLP_CREATE_DT DESC"; empty means the data layer's
        /// default order.
        /// </summary>
        public String SortConditions
        {
            get
            {
                if (ViewState["SortConditions"] != null)
                    return ViewState["SortConditions"].ToString();
                return string.Empty;
            }
            set
            {
                this.ViewState["SortConditions"] = value;
            }
        }

        /// <summary>
        /// Last sort expression seen by gvComplaint_Sorting, used only to detect a second click on
        /// the same column.
        /// </summary>
        private string PrevSortExpression
        {
            get
            {
                if (ViewState["PrevSortExpression"] == null)
                    return null;
                else
                    return (string)ViewState["PrevSortExpression"];
            }
            set
            {
                this.ViewState["PrevSortExpression"] = value;
            }
        }

        private string CurrentSortExpression
        {
            get
            {
                if (ViewState["CurrentSortExpression"] == null)
                    return null;
                else
                    return (string)ViewState["CurrentSortExpression"];
            }
            set
            {
                this.ViewState["CurrentSortExpression"] = value;
            }
        }
        /// <summary>
        /// Falls back to Ascending when nothing has been stored yet or after ResetSort nulls the
        /// entry.
        /// </summary>
        private SortDirection CurrentSortDirection
        {
            get
            {
                if (ViewState["CurrentSortDirection"] == null)
                    return SortDirection.Ascending;
                else
                    return (SortDirection)this.ViewState["CurrentSortDirection"];
            }
            set
            {
                this.ViewState["CurrentSortDirection"] = value;
            }
        }

        private ComplainBL complaintBl = new ComplainBL();

        /// <summary>
        /// Order matters: the search controls are rebuilt before any event handler runs, and the
        /// first-load setup ends by binding page 1.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A negative expiry marks the response as already expired, so the browser refetches
            // the list instead of showing a cached copy.
            Response.Expires = -1;

            // Runs on every request so that the generated search table exists when handlers read
            // GeneralSearchControl1.ListResult.
            InitializePageRelatedCustomSearch(this.ModuleID, this.drpAllSearch);
            BindSearchControl();

            if (!IsPostBack)
            {
                this.hfModuleID.Value = this.ModuleID.ToString();
                // A preselected saved search on first load discards advanced criteria left in the
                // session by earlier use.
                if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
                {
                    Session["ListResult"] = null;
                }
                SearchSelectedValue = null;

                AuthorizationReview(ConstantEnum.UserControl.CustomerServiceComplaintList);
                InitMuti();

                ShowModalDialog2(this.btnNew, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=new", 800, 700, true);
                ShowModalDialog2(this.btnNewUp, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=new", 800, 700, true);

                // The visibility is set from the Add permission here, but both new buttons are
                // hidden again further down on first load.
                this.btnNew.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerServiceComplaintList, ConstantEnum.Operate.Add);
                this.btnNewUp.Visible = this.btnNew.Visible;
                // The confirm script receives the grid id and localized texts; returning false
                // from onclick cancels the delete postback.
                btnDelete.Attributes["onclick"] = "return ShowConfirm('gvComplaint','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
                btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvComplaint','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
                if (Request.QueryString.Count != 0)//判断是不是从CTI进入的页面
                {
                    if (Request["type"] != null)//CTI工作台点击接入电话进入的页面,
                    {
                        ViewState["sortStr"] = " CLP_CREATE_DT ";//***为了可以运用在SQL语句中,prepareORDER函数生成的排序字段BUG,不加空格就会报错****
                        ViewState["sortcolunm"] = "CLP_CREATE_DT";
                        // Entry from the CTI workbench stores a filter for complaints with status
                        // 1 currently handled by this employee; btnSearch_Click removes it again.
                        string whereStr = " AND CLP_CURRENT_PROC_BY=N'" + base.UserInfo.EMP_EMP_NO+"' and CLP_STATUS = 1  ";
                        ViewState["strWhere"] = whereStr;
                    }
                }
                hfLoad.Value = "1";//加载页面标志
                BindGrid(1);
                // After the first bind, the new and delete buttons on both toolbars end hidden
                // whatever the permission checks gave.
                this.btnNewUp.Visible = this.btnNew.Visible = false;//初始化加载不显示
                this.btnDelete.Visible = this.btnDeleteUp.Visible = false;//初始化加载不显示
              
            }
            // Handlers attached in code are not persisted, so they are wired again on every
            // request.
            this.btnAdvancedSearch.Click += btnAdvancedSearch_Click;
            this.drpAllSearch.SelectedIndexChanged += drpAllSearch_SelectedIndexChanged;
            btnAdvancedSearch.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.CustomerOrAll);
        }

        /// <summary>
        /// Fixed column indexes 2 to 8 must match the grid's column order; columns 0 and 1 keep
        /// their markup headers.
        /// </summary>
        private void InitMuti()
        {
            gvComplaint.Columns[2].HeaderText = GetMutillanguage("CustomerService_ComplaintNo");
            gvComplaint.Columns[3].HeaderText = GetMutillanguage("CustomerResource_CustName");
            gvComplaint.Columns[4].HeaderText = GetMutillanguage("CustomerService_ComplainType");
            gvComplaint.Columns[5].HeaderText = GetMutillanguage("CustomerService_ComplaintObject");
            gvComplaint.Columns[6].HeaderText = GetMutillanguage("CustomerService_ComplaintTime");
            gvComplaint.Columns[7].HeaderText = GetMutillanguage("CustomerService_Status");
            gvComplaint.Columns[8].HeaderText = GetMutillanguage("CustomerService_AskCreator");
        }

        /// <summary>
        /// Reloads the saved search list and restores the remembered choice before searching,
        /// passing its own sender so the advanced criteria in session survive.
        /// </summary>
        private void btnAdvancedSearch_Click(object sender, EventArgs e)
        {
            this.BindDrpSearch();
            if (SearchSelectedValue != null)
            {
                // When the remembered value is missing, FindByValue gives null, IndexOf gives -1,
                // and the selection ends up cleared.
                this.drpAllSearch.SelectedIndex = this.drpAllSearch.Items.IndexOf(this.drpAllSearch.Items.FindByValue(SearchSelectedValue));
            }
            else
            {
                this.drpAllSearch.ClearSelection();
            }
            this.BindSearchControl();
            btnSearch_Click(sender, e);
        }

        private void BindDrpSearch()
        {
            CustomSearchManager.BindDrpSearch(UserInfo, ModuleID, SearchSelectedValue, drpAllSearch);
        }


        /// <summary>
        /// Picking an empty entry blanks and hides the grid instead of querying with no criteria.
        /// </summary>
        private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindSearchControl();
            if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
            {
                btnSearch_Click(sender, e);
            }
            else
            {
                gvComplaint.DataSource = null;
                gvComplaint.DataBind();
                gvComplaint.Visible = false;
            }
        }

        /// <summary>
        /// Builds the search input table for the selected saved query; a value that resolves to 0
        /// means no query is chosen, and nothing is built.
        /// </summary>
        private void BindSearchControl()
        {
            int queryID = Method.FixToInt(this.drpAllSearch.SelectedValue);
            if (queryID.Equals(0))
            {
                return;
            }
            UserQuery userQuery = (new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL()).GetUserQuery(queryID, this.ModuleID, false);
            if (userQuery != null)
            {
                // Stamps the current employee on the query before the table is generated.
                userQuery.EMP_NO = UserInfo.EMP_EMP_NO;
                GeneralSearchControl1.GenerateTable(userQuery);
            }
        }

        /// <summary>
        /// Binds one page of complaints using the cached filter and sort and refreshes the pager;
        /// if the condition length check fails, the grid keeps its previous data.
        /// </summary>
        private void BindGrid(int pageIndex)
        {
            int totalCount = 0;
            DataTable dt = new DataTable();
            if(string.IsNullOrEmpty(Conditions))
                this.Conditions = GetConditions();
            // Skipping the query here also leaves the pager untouched.
            if (!this.ConditionLengthIsValid(this.Conditions))
            {
                return;
            }

            // totalCount comes back by reference and drives the pager's record count.
            dt = this.complaintBl.Get_CLP_List(DefaultPageSize, pageIndex, ref totalCount, this.Conditions, "", "", this.SortConditions);

            gvComplaint.DataSource = dt;
            gvComplaint.DataBind();
            // Delete buttons are enabled from the rendered rows' chkSelect boxes, so this must
            // follow DataBind.
            btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvComplaint, "chkSelect");
            btnDeleteUp.Enabled = btnDelete.Enabled;
            pager.PageSize = DefaultPageSize;
            pager.CurrentPageIndex = pageIndex;
            pager.RecordCount = totalCount;
            // The localized format receives the record count and the page count the pager derives
            // from it.
            pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
        }

        /// <summary>
        /// Turns the active criteria into a WHERE fragment: session criteria from the advanced
        /// search win, otherwise the generated search table is used.
        /// </summary>
        private string GetConditions()
        {
            
            StringBuilder strWhere = new StringBuilder();
            UserQuery userQuery = new UserQuery();
          
            if (Session["ListResult"] != null)
            {
                userQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
            }
            else
            {
                if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
                {
                    // With no saved search selected, this always-false predicate makes the list
                    // come back empty; BindGrid caches it until the next search.
                    return " And 1=2 ";
                }
                userQuery.ListUserQueryDetail = this.GeneralSearchControl1.ListResult;
            }
            // GetCondition fills UQ_WhereString on the query object; an empty string leaves the
            // fragment empty.
            complaintBl.GetCondition(userQuery, ModuleID);
            if (userQuery != null)
            {
                if (!string.IsNullOrEmpty(userQuery.UQ_WhereString))
                {
                    strWhere.Append(userQuery.UQ_WhereString);
                }
            }
            Conditions = strWhere.ToString();
            return strWhere.ToString();
        }

        /// <summary>
        /// Refreshes the list after the new-complaint dialog, dropping any sort.
        /// </summary>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            ResetSort();
            BindGrid(1);
        }
        /// <summary>
        /// Clears the cached filter and sort so BindGrid rebuilds both, then shows page 1.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.hfLoad.Value = "1";
            this.ViewState.Remove("strWhere");
            this.hfIsSearch.Value = "1";
            this.ResetSort();
            this.Conditions = string.Empty;
            this.SortConditions = string.Empty;
            //防止高级查询重置
            bool removeSession = true;
            // Only the advanced search button keeps Session["ListResult"]; the dropdown's sender
            // is not a Button, so its change also clears it.
            if (sender is Button)
            {
                KYButton advancedSearch = sender as KYButton;
                if (advancedSearch != null && advancedSearch.ID == "btnAdvancedSearch")
                {
                    removeSession = false;
                }
            }
            if (removeSession)
            {
                Session.Remove("ListResult");
            }
            BindGrid(1);
        }

        /// <summary>
        /// Sets per-row actions: editing needs Update permission, and selecting for deletion needs
        /// Delete permission and ownership of the complaint.
        /// </summary>
        protected void gvComplain_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton btnImgEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
                CheckBox Chk = e.Row.FindControl("chkSelect") as CheckBox;
                LinkButton lbtnCLP = e.Row.Cells[2].FindControl("lbtnComplaintNo") as LinkButton;
                // Permissions are checked again for each data row rather than once per bind.
                bool result = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerServiceComplaintList, ConstantEnum.Operate.Update);
                bool result1 = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerServiceComplaintList, ConstantEnum.Operate.Delete);
                HiddenField hfStatus = e.Row.FindControl("hfStatus") as HiddenField;
                HiddenField hfEscOwner = e.Row.FindControl("hfEscOwner") as HiddenField;
                //鼠标单击点编辑图片打开详情窗口   

                if (result == false || hfStatus.Value == "2")
                {
                    btnImgEdit.Enabled = false;
                    btnImgEdit.ImageUrl = "~/images/disedit.png";
                }
                else
                {
                    // The edit dialog is keyed by the complaint number shown in the row's link.
                    ShowModalDialog2(btnImgEdit, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=edit&compKey=" + lbtnCLP.Text, 800, 700, true);
                }

                if (result1 == false || hfStatus.Value == "2")
                {
                    Chk.Enabled = false;
                }
                // Rows whose hfEscOwner is another employee cannot be ticked, even with Delete
                // permission.
                if (hfEscOwner.Value != this.UserInfo.EMP_EMP_NO)
                {
                    Chk.Enabled = false;
                }
            }
        }

        protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
        {
            this.ResetSort();
            BindGrid(1);
        }
        /// <summary>
        /// Deletes each ticked complaint after reloading it, so a status change since rendering is
        /// caught on the server.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            //批量删除客诉单
            Complaint cmpClaim = new Complaint();

            foreach (GridViewRow rows in this.gvComplaint.Rows)
            {
                CheckBox Chk = (CheckBox)rows.FindControl("chkSelect");
                // A row without the checkbox ends the handler before the rebind at the bottom.
                if (Chk == null)
                {
                    return;
                }
                if (Chk.Checked == true)
                {
                    LinkButton lbtnCLP = (LinkButton)rows.FindControl("lbtnComplaintNo");
                    cmpClaim = complaintBl.GetModel(lbtnCLP.Text);
                    if (cmpClaim != null)
                    {
                        // Status 2 rows cannot be deleted; the warning stops the loop, and
                        // complaints deleted in earlier rows stay deleted.
                        if (cmpClaim.CLP_STATUS != 2)
                        {
                            if (this.complaintBl.Delete(lbtnCLP.Text))
                            {
                                this.DelAttachments(lbtnCLP.Text);
                                this.WriteBusinessLog(ConstantEnum.LogClass.COMPLAINT, lbtnCLP.Text, ConstantEnum.LogEditType.Delete);
                            }
                        }
                        else
                        {
                            this.DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                            break;
                        }
                    }
                }
            }

            BindGrid(1);
        }
        /// <summary>
        /// Removes the attachment links for a complaint and deletes their files; failures are
        /// logged and not rethrown, so the batch delete continues.
        /// </summary>
        private void DelAttachments(string complaintno)
        {
            try
            {
                AttachmentBl bl = new AttachmentBl();
                // The rows are read before DeleteRel so that the stored file paths are still
                // available afterwards.
                System.Data.DataTable table = bl.GetItems(complaintno, 0x4e34);
                bl.DeleteRel(complaintno, 0x4e34);
                string path = "";
                if (table.Rows.Count > 0)
                {
                    for (int j = 0; j < table.Rows.Count; j++)
                    {
                        // Each stored relative URL is appended to the upload root; files already
                        // missing are skipped.
                        path = base.UploadMapPath + "/" + table.Rows[j]["AT_FILE_URL"].ToString();
                        if (System.IO.File.Exists(path))
                        {
                            System.IO.File.Delete(path);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                base.WriteExceptionLog(ex);
            }
        }

        /// <summary>
        /// Paging reuses the cached Conditions and SortConditions, so the filter and order are
        /// kept.
        /// </summary>
        protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
        {
            this.pager.CurrentPageIndex = e.NewPageIndex;
            this.BindGrid(this.pager.CurrentPageIndex);
        }
        /// <summary>
        /// Acts as a picker: the chosen complaint is stored in Session["Complaint"], and the dialog
        /// closes with a true return value.
        /// </summary>
        protected void lbtnComplaintNo_Click(object sender, EventArgs e)
        {
            LinkButton lbt = sender as LinkButton;
            Complaint complaint = complaintBl.GetModel(lbt.Text);
            // A complaint removed since the list was rendered leads to a refreshed list instead.
            if (complaint == null)
            {
                BindGrid(1);
                return;
            }
            Session["Complaint"] = complaint;
            ExecuteClientFunction("window.returnValue=true;window.close()");
        }

        /// <summary>
        /// Builds SortConditions from a column click, cycling direction through PrevSortExpression.
        /// </summary>
        protected void gvComplaint_Sorting(object sender, GridViewSortEventArgs e)
        {
            // Only expressions declared on a grid column, or an empty one, reach the ORDER BY
            // fragment.
            if (!string.IsNullOrEmpty(e.SortExpression) && !IsColumnSortExpression(e.SortExpression))
            {
                return;
            }
            //前多种排序切换到现在的1个排序，本次排序结果排序方向还是正常的，再排序2次就就变回原来的排序方向。
            if (PrevSortExpression == e.SortExpression)
            {
                // Example: the first click on CLP_CREATE_DT stores it and sorts in the direction
                // the GridView supplies; the second click forces "CLP_CREATE_DT DESC" and clears
                // the memory, so a third click starts over.
                e.SortDirection = SortDirection.Descending;
                PrevSortExpression = null;
            }
            else
            {
                PrevSortExpression = e.SortExpression;
            }

            CurrentSortDirection = e.SortDirection;
            CurrentSortExpression = e.SortExpression;

            // An empty expression leaves SortConditions empty, which returns to the default order.
            string order = (CurrentSortDirection == SortDirection.Ascending) ? "ASC" : "DESC";
            string strSearch = string.Empty;
            if (!string.IsNullOrEmpty(CurrentSortExpression))
            {
                strSearch = CurrentSortExpression + " " + order;
            }

            SortConditions = strSearch;
            ChangeHeaders();
            this.BindGrid(1);
        }

        /// <summary>
        /// Linear scan of the declared columns; it returns false when no column declares the
        /// expression.
        /// </summary>
        private bool IsColumnSortExpression(string sortExpression)
        {
            foreach (DataControlField column in gvComplaint.Columns)
            {
                if (!string.IsNullOrEmpty(column.SortExpression) && column.SortExpression == sortExpression)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Bolds only the header of the current sort column and unbolds the rest; this needs a
        /// bound header row.
        /// </summary>
        private void ChangeHeaders()
        {
            GridViewRow gridRow = gvComplaint.HeaderRow;

            for (int i = 0; i < gridRow.Cells.Count; i++)
            {
                if (gridRow.Cells[i] is DataControlFieldCell)
                {
                    DataControlField field = ((DataControlFieldCell)gridRow.Cells[i]).ContainingField;

                    if (field.SortExpression != null && field.SortExpression == CurrentSortExpression)
                    {

                        field.HeaderStyle.Font.Bold = true;
                    }
                    else
                    {
                        field.HeaderStyle.Font.Bold = false;
                    }
                }
            }
        }

        /// <summary>
        /// Unbolds the first header matching the current sort, then clears the expression, the
        /// direction and the sort fragment so the next bind uses the default order.
        /// </summary>
        private void ResetSort()
        {
            foreach (DataControlField column in gvComplaint.Columns)
            {
                if (column.SortExpression == CurrentSortExpression)
                {
                    column.HeaderStyle.Font.Bold = false;
                    break;
                }
            }
            this.CurrentSortExpression = null;
            this.ViewState["CurrentSortDirection"] = null;
            this.SortConditions = string.Empty;
        }

    }
