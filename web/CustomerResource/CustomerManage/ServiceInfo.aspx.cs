/*
 * Builds the service tab of a customer page, keyed by the CustKey and Status query values, with
 * five grids: service processing, trace contacts, consultations, complaints and communications.
 * Page_Load reads the key, checks the user's rights for each grid and binds them. It stores two of
 * those rights in ViewState so the row-binding handlers can read them when a grid is bound again
 * on postback. Each create, edit and delete button either opens a modal dialog or posts back to a
 * handler that deletes the checked rows and rebinds the grid from the BLL ServiceInfo object. For
 * the service-processing grid, generated client scripts copy the chosen row's packed fields into
 * Hidden2 and open ModalDialogFrame.aspx with them.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;

public class CustomerResource_CustomerManage_ServiceInfo : PageBase, System.Web.SessionState.IRequiresSessionState {
    
    protected global::System.Web.UI.WebControls.GridView grServicesProcessList;
    
    protected global::System.Web.UI.WebControls.Button btn_Process;
    
    protected global::System.Web.UI.WebControls.Button btn_Execute;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
    
    protected global::System.Web.UI.WebControls.Panel pnlFW;
    
    protected global::System.Web.UI.WebControls.GridView gvResult;
    
    protected global::System.Web.UI.WebControls.Button btnCreate;
    
    protected global::System.Web.UI.WebControls.Button btnDelete;
    
    protected global::System.Web.UI.WebControls.Panel pnlJC;
    
    protected global::System.Web.UI.WebControls.GridView gvZX;
    
    protected global::System.Web.UI.WebControls.Button btnNew;
    
    protected global::System.Web.UI.WebControls.Button Button1;
    
    protected global::System.Web.UI.WebControls.Panel pnlZX;
    
    protected global::System.Web.UI.WebControls.GridView grList;
    
    protected global::System.Web.UI.WebControls.Button btnAdd;
    
    protected global::System.Web.UI.WebControls.Button btnDel;
    
    protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    
    protected global::System.Web.UI.WebControls.Panel pnlTS;
    
    protected global::System.Web.UI.WebControls.GridView gvGT;
    
    protected global::System.Web.UI.WebControls.Button btnCreateGT;
    
    protected global::System.Web.UI.WebControls.Button btnDeleteGT;
    
    protected global::System.Web.UI.WebControls.Panel pnlGT;
    
    protected global::System.Web.UI.WebControls.Button btnQuestion;
    
    /// <summary>
    /// Set from the query string at the start of every request, so each event handler that reloads
    /// a grid uses the key that Page_Load read first.
    /// </summary>
    public string MCustKey = "";
    
    public string MStatus = "";
    
    /// <summary>
    /// Supplies every list shown on this page. A new instance is made with each page object, so
    /// nothing is kept between requests.
    /// </summary>
    private Lorrolio.CRMS.BLL.CustomerResource.ServiceInfo service = new Lorrolio.CRMS.BLL.CustomerResource.ServiceInfo();
    
    /// <summary>
    /// Used only to delete communication records in btnDeleteGT_Click.
    /// </summary>
    private Lorrolio.CRMS.BLL.CustomerResource.Customer.CustCommunication bal = new Lorrolio.CRMS.BLL.CustomerResource.Customer.CustCommunication();

    protected void Page_Load(object sender, EventArgs e) {
        // Marks the response as already expired, so the browser fetches the page again rather than
        // reusing a cached copy.
        this.Page.Response.Expires = -1;
        MCustKey = Request.QueryString["CustKey"];
        MStatus = Request.QueryString["Status"];
        Lorrolio.CRMS.BLL.Customer cust = new Lorrolio.CRMS.BLL.Customer();
        // The customer is looked up on every request, including postbacks, and stored in
        // CurrentCust before any control is set up.
        Lorrolio.CRMS.Entities.CustomerData.CustomerDO custDO =
            cust.GetCustomerInfoByCustKey(MCustKey);
        CurrentCust = custDO;
        
        #region 权限控制
        
        btnQuestion.Visible = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200030201,Lorrolio.CRMS.Common.Operate.INQUERY);
        PageBase.ShowModalDialog2(btnQuestion as WebControl, "问卷调查", "CustomerServiceCenter/Questionnaire/QuestionnireList.aspx?init=cust&type=service",
                800, 500, true);
        // The master page must contain each of these hyperlinks. If one is missing, the cast
        // leaves the variable null and the Attributes assignment throws.
        HyperLink lCustInfoLink = Master.FindControl("lbtnCustInfo") as HyperLink;
        // ScriptUrlArg encodes the key and status before they go inside the single-quoted script
        // string, so a value with spaces or quotes cannot break out of that string.
        lCustInfoLink.Attributes["onClick"] = "document.location.href='CustomerInfoNew.aspx?CustKey="+ScriptUrlArg(MCustKey)+"&Status="+ScriptUrlArg(MStatus)+"&CustType=1'";
        HyperLink lbtnLinkMan = Master.FindControl("lbtnLinkMan") as HyperLink;
        lbtnLinkMan.Attributes["onClick"] = "document.location.href='CustomerLinkMan.aspx?CustKey=" + ScriptUrlArg(MCustKey) + "&Status=" + ScriptUrlArg(MStatus) + "'";
        HyperLink lbtnService = Master.FindControl("lbtnService") as HyperLink;
        lbtnService.Attributes["onClick"] = "document.location.href='ServiceInfo.aspx?CustKey=" + ScriptUrlArg(MCustKey) + "&Status=" + ScriptUrlArg(MStatus) + "'";
        HyperLink lbtnBusiness = Master.FindControl("lbtnBusiness") as HyperLink;
        lbtnBusiness.Attributes["onClick"] = "document.location.href='SalesInfo.aspx?CustKey=" + ScriptUrlArg(MCustKey) + "&Status=" + ScriptUrlArg(MStatus) + "'";
        // Gives the service link its own style, which sets it apart from the other master menu
        // links.
        lbtnService.CssClass = "CustomerMenu";
        
        #endregion

        // The block below runs only on the first request. The grids keep their rows in view state
        // on postback, and the handlers rebind them after each change.
        if (!Page.IsPostBack)
        {
            PageBase.ShowModalDialog(btnNew, "客户咨询",
                  "CustomerServiceCenter/Consultation/NewConsulatin.aspx?Action=ADD&CustKey=" + MCustKey, 500, 390, true);

            PageBase.ShowModalDialog(btnAdd, "客户投诉",
                 "CustomerServiceCenter/Complain/NewComplain.aspx?Action=ADD&CustKey=" + MCustKey, 480, 480, true);


            #region 服务跟踪_客户咨询
            
            // Each section below reads one function code. INQUERY shows or hides the whole panel,
            // while NEW, DELETE and UPDATE enable the matching buttons.
            pnlZX.Visible = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020101,Lorrolio.CRMS.Common.Operate.INQUERY);
            btnNew.Enabled= Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020101,Lorrolio.CRMS.Common.Operate.NEW);
            Button1.Enabled= Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020101,Lorrolio.CRMS.Common.Operate.DELETE);
            this.gvZX.DataSource = service.GetConsultationInfoList(MCustKey);
            this.gvZX.DataBind();
            
            #endregion

            #region 服务跟踪_客户投诉  
                        
            pnlTS.Visible = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020201,Lorrolio.CRMS.Common.Operate.INQUERY);
            btnAdd.Enabled= Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020201,Lorrolio.CRMS.Common.Operate.NEW);
            btnDel.Enabled= Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020201,Lorrolio.CRMS.Common.Operate.DELETE);
            this.grList.DataSource = service.GetComplainInfoList(MCustKey);
            this.grList.DataBind();
            
            #endregion

            #region 服务跟踪_跟踪接触
            
            pnlJC.Visible = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F300030,Lorrolio.CRMS.Common.Operate.INQUERY);
            // Must be stored before gvResult is bound below, because gvResult_RowDataBound casts
            // this entry to bool. A later rebind on postback reads the same stored value.
            ViewState["AllowUpdate"] = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F300030,Lorrolio.CRMS.Common.Operate.UPDATE);

            PageBase.ShowModalDialog2(btnCreate, "新建跟踪接触",
                "SalesBehavior/Track/TrackInfo.aspx?operate=Create&SaleCustNo=" + MCustKey,
                700, 500, true);
            gvResult.DataSource = service.GetTraceInfoList(MCustKey);
            gvResult.DataBind();
            btnCreate.Enabled= Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F300030,Lorrolio.CRMS.Common.Operate.NEW);
            btnDelete.Enabled= Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F300030,Lorrolio.CRMS.Common.Operate.DELETE);
            // The delete button asks for client confirmation against the trace grid before it
            // posts back to btnDelete_Click.
            btnDelete.Attributes.Add("onclick", "return ShowConfirm('" + gvResult.ClientID + "')");
            
            #endregion

            #region 客户沟通

            PageBase.ShowModalDialog(btnCreateGT, "新建客户沟通",
                "CustomerServiceCenter/Communication/NewCommunication.aspx?CustKey=" + MCustKey,
                750, 480, true);
            pnlGT.Visible = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020801,Lorrolio.CRMS.Common.Operate.INQUERY);
            btnCreateGT.Enabled= Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020801,Lorrolio.CRMS.Common.Operate.NEW);
            btnDeleteGT.Enabled= Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020801,Lorrolio.CRMS.Common.Operate.DELETE);
            // Stored before gvGT is bound, because gvGT_RowDataBound reads this flag for every
            // row, both here and on each later rebind.
            this.ViewState["GTEdit"] = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020801,Lorrolio.CRMS.Common.Operate.UPDATE);
            this.gvGT.DataSource = service.GetCustCommunicationInfoList(MCustKey);
            this.gvGT.DataBind();
            
            #endregion

        }


        #region 服务跟踪_服务处理
        
        // This section runs on every request. Its buttons, scripts and grid binding are rebuilt
        // each time, and registered startup scripts are not kept across postbacks.
        pnlFW.Visible = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020301,Lorrolio.CRMS.Common.Operate.INQUERY);
        // The generated functions decide whether the click may post back. They return false on a
        // failed check, and otherwise return whether the dialog's return value was 1.
        btn_Execute.Attributes["onclick"] = "return openModalDialog2();";
        btn_Process.Attributes.Add("onclick", "return openModalDialog();");
        btn_Execute.Enabled=Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020301,Lorrolio.CRMS.Common.Operate.AUDIT);            
        btn_Process.Enabled=Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,Lorrolio.CRMS.Common.Function.F200020301,Lorrolio.CRMS.Common.Operate.AUDIT);
        // Registers MoveChecked, which the radio buttons in grServicesProcessList call to fill
        // Hidden2.
        ClientScript.RegisterStartupScript(PageBase.CurrentPage.GetType(),
                               "common", AddClientScript());

       

        // Both dialog functions read Hidden2, so the row chosen with MoveChecked is what they pass
        // on.
        ClientScript.RegisterStartupScript(PageBase.CurrentPage.GetType(), "ServicesProcess",
                                         AddClickOnProcess(btn_Process, "服务处理",
                                        "CustomerServiceCenter/Process/UIServicesProcess.aspx",
                                         620, 630, true));

        ClientScript.RegisterStartupScript(PageBase.CurrentPage.GetType(), "ServicesExecute",
                                         AddClickOnExecute(btn_Execute, "服务执行",
                                        "CustomerServiceCenter/Process/UIServicesExecute.aspx",
                                        620, 680, true));
                                        
        // Binding on every load means the list is rebuilt even on postbacks, before any click
        // handler runs.
        grServicesProcessList.DataSource = service.GetServiceInfoList(MCustKey);
        grServicesProcessList.DataBind();
        
        #endregion
    }

    /// <summary>
    /// For each trace row, the last cell holds the lead number used in both dialog URLs, and cell 5
    /// opens the read-only view. Edit is wired only when updates are allowed and cell 6 is empty,
    /// which renders as "&amp;nbsp;". In every other case the edit button and the row checkbox are
    /// both disabled.
    /// </summary>
    protected void gvResult_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
            CheckBox cbSingleSelect = e.Row.Cells[0].FindControl("chkSingleSelect") as CheckBox;
            string editUrl = "SalesBehavior/Track/TrackInfo.aspx?operate=Edit&leadNo=" + e.Row.Cells[e.Row.Cells.Count-1].Text;
            string viewUrl = "SalesBehavior/Track/TrackView.aspx?leadNo=" + e.Row.Cells[e.Row.Cells.Count-1].Text;


            PageBase.ShowModalDialog2(e.Row.Cells[5], "SB_VIEW_TRACK", viewUrl, 700, 550,true);
            if (ibtnEdit != null)
            {
                if ((bool)this.ViewState["AllowUpdate"])
                {
                    //加上销售记录过滤，如果存在则不出现编辑和删除按钮
                    if(e.Row.Cells[6].Text=="&nbsp;")    
                    {
                        PageBase.ShowModalDialog2(ibtnEdit,
                            "SB_UPDATE_TRACK", editUrl, 650, 600, true);
                        // Returning here skips the disabling steps below, so only an editable row
                        // keeps its button and checkbox enabled.
                        return;
                    }
                }
               
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = @"~/images/disedit.png";
                cbSingleSelect.Enabled = false;
            }
        }
    }
    /// <summary>
    /// Collects the lead numbers of the checked rows into a quoted, comma-separated list. It then
    /// appends "''", which closes the trailing comma. For example, checking L1 and L2 gives
    /// "'L1','L2',''", and checking nothing gives "''". On success the message is shown and the
    /// grid is reloaded.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        Lorrolio.CRMS.BLL.SalesBehavior.TrackLogic trackInfo = new Lorrolio.CRMS.BLL.SalesBehavior.TrackLogic();
        string sLeadNo = "";
        CheckBox cbSingleSelect;
        foreach (GridViewRow row in gvResult.Rows)
        {
            cbSingleSelect = (CheckBox)row.Cells[0].FindControl("chkSingleSelect");
            if (cbSingleSelect.Checked)
                sLeadNo = sLeadNo + "'" + row.Cells[row.Cells.Count-1].Text + "',";
        }
        sLeadNo = sLeadNo + "''";
        // The grid is rebound only on success. On failure the rows stay as they were and only a
        // message is shown.
        if (trackInfo.DeleteTrack(sLeadNo))
        {
            DisplayClientMessageByKey("COMMON_MESSAGE_DELETE");
            gvResult.DataSource = service.GetTraceInfoList(MCustKey);
            gvResult.DataBind();
        }
        else
        {
            DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_FAILED");
        }
     }
    /// <summary>
    /// Runs after the create dialog returns, and reloads the trace rows so a new record shows up.
    /// </summary>
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        gvResult.DataSource = service.GetTraceInfoList(MCustKey);
        gvResult.DataBind();
    }
    protected void gvResult_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Only the EditBind command is handled. It reloads the rows after the edit dialog.
        if (e.CommandName == "EditBind")
        {
            gvResult.DataSource = service.GetTraceInfoList(MCustKey);
            gvResult.DataBind();
        }
    }
    /// <summary>
    /// The consultation rules depend on CCN_STATUS_CD. If it is DBNull, the row's controls are left
    /// as the markup made them. The checkbox is enabled only when the status is "0" and the current
    /// employee created the record. The edit button is enabled only when the status is "0" and the
    /// user holds UPDATE on the consultation function. Otherwise its image is swapped for the
    /// disabled icon.
    /// </summary>
    protected void gvZX_RowDataBound(object sender, GridViewRowEventArgs e)//客户咨询
    {
        string itemName = "cbItem";

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = e.Row.DataItem as DataRowView;
            ImageButton ibtn = e.Row.FindControl("imgEditZX") as ImageButton;
            CheckBox cb = e.Row.FindControl(itemName) as CheckBox;
            if (!Convert.IsDBNull(drv["CCN_STATUS_CD"]))
            {
                string status = drv["CCN_STATUS_CD"].ToString();
                string createBy = drv["CCN_CREATE_BY"].ToString();
                if (cb != null)
                {
                    // Status "0" is the only status under which a row can be selected. Any other
                    // status disables the checkbox, even for the record's creator.
                    if (status == "0")
                    {
                        if (createBy == this.UserInfo.EmployeeID)
                            cb.Enabled = true;
                        else
                            cb.Enabled = false;
                    }
                    else
                        cb.Enabled = false;
                }
                if (ibtn != null)
                {
                    if (status == "0")
                    {
                        // This check uses UserInfo.UserID, while Page_Load uses User_ID.
                        if (Authorization.Validate(this.UserInfo.UserID,Lorrolio.CRMS.Common.Function.F200020101,Lorrolio.CRMS.Common.Operate.UPDATE))
                        {
                            ibtn.Enabled = true;
                            // The edit dialog is keyed by CCN_CONS_NO from the bound row.
                            ShowModalDialog2(ibtn, "咨询编辑", string.Format("CustomerServiceCenter/Consultation/NewConsulatin.aspx?Action=EDIT&CCNNO={0}", Convert.ToString(drv["CCN_CONS_NO"])), 500, 500, true);
                        }
                        else
                        {
                            ibtn.Enabled = false;
                            ibtn.ImageUrl = "~/Images/disedit.png";
                        }
                    }
                    else
                    {
                        ibtn.Enabled = false;
                        ibtn.ImageUrl = "~/Images/disedit.png";
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// 绑定客户咨询
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Reloads the consultation rows after a dialog changes them.
        gvZX.DataSource = service.GetConsultationInfoList(MCustKey);
        gvZX.DataBind();
    }
    /// <summary>
    /// 批量删除客户咨询信息
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Builds a quoted list from the lblNO labels of the checked rows and strips the last
        // comma, so checking C1 and C2 gives "'C1','C2'". A row without the label is skipped. Each
        // row must hold a cbItem checkbox, or reading Checked throws.
        StringBuilder sb = new StringBuilder();
        string itemName = "cbItem";

        foreach (GridViewRow gr in this.gvZX.Rows)
        {
            CheckBox cb = gr.FindControl(itemName) as CheckBox;
            if (cb.Checked)
            {
                Label lb = gr.FindControl("lblNO") as Label;
                if (lb != null)
                    sb.AppendFormat("'{0}',", lb.Text.Trim());
            }
        }
        // With no row checked the builder is still empty, so a warning is shown and nothing is
        // deleted.
        if (sb.Length > 0)
            sb.Remove(sb.Length - 1, 1);
        else
        {
            DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("COMMON_MESSAGE_DELETE_WARN"));
            return;
        }
        Lorrolio.CRMS.BLL.CustomerServiceCenter.CustConsultation cci
            = new Lorrolio.CRMS.BLL.CustomerServiceCenter.CustConsultation();
        try
        {
            // Any exception from Delete becomes the failure message, and the grids are not
            // reloaded.
            cci.Delete(sb);
        }
        catch
        {
            DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_FAILED");
            return;
        }
        DisplayClientMessageByKey("COMMON_MESSAGE_DELETE");
        gvZX.DataSource = service.GetConsultationInfoList(MCustKey);
        gvZX.DataBind();
        //更新服务列表
        grServicesProcessList.DataSource = service.GetServiceInfoList(MCustKey);
        grServicesProcessList.DataBind();
    }
    /// <summary>
    /// 绑定咨询信息
    /// </summary>
    protected void imgEditZX_Click(object sender, ImageClickEventArgs e)
    {
        gvZX.DataSource = service.GetConsultationInfoList(MCustKey);
        gvZX.DataBind();
    }
    /// <summary>
    /// 绑定投诉
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // Reloads the complaint rows after a dialog changes them.
        grList.DataSource = service.GetComplainInfoList(MCustKey);
        grList.DataBind();
    }
    /// <summary>
    /// 批量删除客户投诉信息
    /// </summary>
    protected void btnDel_Click(object sender, EventArgs e)
    {
        // Works like Button3_Click but on the complaint grid, whose checkboxes are named cbItems.
        // For example, checking P1 gives "'P1'" after the last comma is removed.
        StringBuilder sb = new StringBuilder();
        string itemName = "cbItems";

        foreach (GridViewRow gr in this.grList.Rows)
        {
            CheckBox cb = gr.FindControl(itemName) as CheckBox;
            if (cb.Checked)
            {
                Label lb = gr.FindControl("lblNO") as Label;
                if (lb != null)
                    sb.AppendFormat("'{0}',", lb.Text.Trim());
            }
        }
        if (sb.Length > 0)
            sb.Remove(sb.Length - 1, 1);
        else
        {
            DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("COMMON_MESSAGE_DELETE_WARN"));
            return;
        }
        Lorrolio.CRMS.BLL.CustomerServiceCenter.CustComplaint cci
            = new Lorrolio.CRMS.BLL.CustomerServiceCenter.CustComplaint();
        try
        {
            cci.Delete(sb);
        }
        catch
        {
            DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_FAILED");
            return;
        }
        // Here the success text is fetched directly from the resource manager, while other
        // handlers use DisplayClientMessageByKey.
        DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("COMMON_MESSAGE_DELETE"));
        grList.DataSource = service.GetComplainInfoList(MCustKey);
        grList.DataBind();
        //更新服务列表
        grServicesProcessList.DataSource = service.GetServiceInfoList(MCustKey);
        grServicesProcessList.DataBind();
    }
    /// <summary>
    /// 绑定投诉
    /// </summary>
    protected void imgEdit_Click(object sender, ImageClickEventArgs e)
    {
        grList.DataSource = service.GetComplainInfoList(MCustKey);
        grList.DataBind();
    }
    /// <summary>
    /// Applies the same row rules as gvZX_RowDataBound, using the CCMP_* columns and the complaint
    /// function code. The edit dialog is keyed by CCMP_CCMP_NO.
    /// </summary>
    protected void grList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        string itemName = "cbItems";

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = e.Row.DataItem as DataRowView;
            ImageButton ibtn = e.Row.FindControl("imgEdit") as ImageButton;
            CheckBox cb = e.Row.FindControl(itemName) as CheckBox;
            if (!Convert.IsDBNull(drv["CCMP_STATUS_CD"]))
            {
                string status = drv["CCMP_STATUS_CD"].ToString();
                string createBy = drv["CCMP_CREATE_BY"].ToString();
                if (cb != null)
                {
                    if (status == "0")
                    {
                        if (createBy == this.UserInfo.EmployeeID)
                            cb.Enabled = true;
                        else
                            cb.Enabled = false;
                    }
                    else
                        cb.Enabled = false;
                }
                if (ibtn != null)
                {
                    if (status == "0")
                    {
                        if (Authorization.Validate(this.UserInfo.UserID,Lorrolio.CRMS.Common.Function.F200020201,Lorrolio.CRMS.Common.Operate.UPDATE))
                        {
                            ibtn.Enabled = true;
                            ShowModalDialog2(ibtn, "投诉编辑", string.Format("CustomerServiceCenter/Complain/NewComplain.aspx?Action=EDIT&CMPNO={0}", Convert.ToString(drv["CCMP_CCMP_NO"])), 480, 560, true);
                        }
                        else
                        {
                            ibtn.Enabled = false;
                            ibtn.ImageUrl = "~/Images/disedit.png";
                        }
                    }
                    else
                    {
                        ibtn.Enabled = false;
                        ibtn.ImageUrl = "~/Images/disedit.png";
                    }
                }
            }
        }
    }

    #region 服务处理
    /// <summary>
    /// 服务处理相关
    /// </summary>
    protected void grServicesProcessList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Packs four row fields into the row's Hidden1 as "execute|object no|object type|deal",
        // for example "True|S01|2|False". MoveChecked later copies this string into Hidden2.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            HtmlInputHidden hy = e.Row.FindControl("Hidden1") as HtmlInputHidden;
            hy.Value = DataBinder.Eval(e.Row.DataItem, "CDS_EXECUTE_FG") + "|" +
           DataBinder.Eval(e.Row.DataItem, "CDS_OBJECT_NO") + "|" +
           DataBinder.Eval(e.Row.DataItem, "CDS_OBJECT_TYPE_CD1") + "|" +
           DataBinder.Eval(e.Row.DataItem, "CDS_DEAL_FG");

            RadioButton rb = e.Row.FindControl("RadioButton1") as RadioButton;
            // Every radio button calls MoveChecked with the grid and Hidden2 IDs, so only one row
            // stays selected.
            rb.Attributes.Add("onclick", "MoveChecked('" + grServicesProcessList.ClientID + "','" + Hidden2.ClientID + "');");

            HyperLink link = e.Row.FindControl("HyperLink1") as HyperLink;
            DataRowView drv = (DataRowView)e.Row.DataItem;
            // A type of "1" opens the consultation viewer. Any other value opens the complaint
            // viewer, and both are given CDS_OBJECT_NO.
            if (drv["type"].ToString() == "1")
                link.Attributes.Add("onclick", "ViewConsuInfo('" + DataBinder.Eval(e.Row.DataItem, "CDS_OBJECT_NO") + "')");
            else
                link.Attributes.Add("onclick", "ViewCompInfo2('" + DataBinder.Eval(e.Row.DataItem, "CDS_OBJECT_NO") + "')");
        }
    }



    /// <summary>
    /// Reloads the list after the processing dialog returns. Both buttons are then enabled only if
    /// rows exist. This handler runs after Page_Load, so its setting replaces the one Page_Load
    /// made from the AUDIT check.
    /// </summary>
    protected void btn_Process_Click(object sender, EventArgs e)
    {
        grServicesProcessList.DataSource = service.GetServiceInfoList(MCustKey);
        grServicesProcessList.DataBind();
        if(grServicesProcessList.Rows.Count>0)
        {
            btn_Process.Enabled=true;
            btn_Execute.Enabled=true;
        }else
        {
            btn_Process.Enabled=false;
            btn_Execute.Enabled=false;
        }
    }

    /// <summary>
    /// Does the same as btn_Process_Click, after the execute dialog returns.
    /// </summary>
    protected void btn_Execute_Click(object sender, EventArgs e)
    {
        grServicesProcessList.DataSource = service.GetServiceInfoList(MCustKey);
        grServicesProcessList.DataBind();
        if (grServicesProcessList.Rows.Count > 0)
        {
            btn_Process.Enabled = true;
            btn_Execute.Enabled = true;
        }
        else
        {
            btn_Process.Enabled = false;
            btn_Execute.Enabled = false;
        }
    }

    #endregion
    
    /// <summary>
    /// 添加点击事件
    /// </summary>
    /// <param name="col">控件</param>
    /// <param name="title">标题名</param>
    /// <param name="linkPath">超链接</param>
    /// <param name="width">宽</param>
    /// <param name="height">高</param>
    /// <returns></returns>
    private string AddClickOnExecute(WebControl col, string title, string linkPath, int width, int height, bool beforePostback)
    {
        // Generates openModalDialog2. Hidden2 holds "&TypeId=" plus the packed fields, so field 0
        // is split again on "=". For example, "&TypeId=True|S01|2|True" gives exec "True" and proc
        // "True", and the dialog opens. An exec of "False" stops with an alert, and so does a proc
        // of "False".
        StringBuilder sb = new StringBuilder("<script language=javascript>");
        sb.Append("function openModalDialog2()");
        sb.Append("{");

        //参数值
        sb.Append("var txt = document.getElementById('" + Hidden2.ClientID + "').value;");
        sb.Append("if(txt.length==0)");
        sb.Append("{alert('请选择一个服务..');return false;");
        sb.Append("}");
        sb.Append("else { var exec=(txt.split('|')[0]).split('=')[1];");
        sb.Append("var objId=txt.split('|')[1];");
        sb.Append("var objType=txt.split('|')[2];");

        sb.Append("var proc=(txt.split('|')[3]);");
        sb.Append("if(exec=='False')");
        sb.Append("{alert('此服务不需执行....');return false;");
        sb.Append("}");
        sb.Append("else if(exec=='True'){ ");

        sb.Append("if(proc=='False'){ alert('此服务未被处理.不能执行...');return false;} ");


            

       
        //键值对
        sb.Append(" var url='?title="+title+"&linkPath="+linkPath+"'+document.getElementById('" + Hidden2.ClientID + "').value;");

        string localUrl = GetHttpHostPath(@"/ModalDialogFrame.aspx");
        sb.Append("var local='" + localUrl + "'+url;");
        // The dialog's return value decides the postback: 1 gives true, and anything else gives
        // false, which cancels the button's submit.
        sb.Append("return window.showModalDialog(local,window,'dialogWidth:" + width.ToString() + "px;dialogHeight:" + height.ToString() + "px;') == 1 ? true : false");
        sb.Append("}");
        sb.Append("}");
        sb.Append("}");
        sb.Append("</script>");
        return sb.ToString();
    }

       /// <summary>
       /// Generates openModalDialog for the processing button. It checks only that a row was
       /// chosen, with no checks on the execute or deal flags, then opens the same frame with the
       /// same query string.
       /// </summary>
       private string AddClickOnProcess(WebControl col, string title, string linkPath, int width, int height, bool beforePostback)
    {
        StringBuilder sb = new StringBuilder("<script language=javascript>");
        sb.Append("function openModalDialog()");
        sb.Append("{");

        //参数值
        sb.Append("var txt = document.getElementById('" + Hidden2.ClientID + "').value;");
        sb.Append("if(txt.length==0)");
        sb.Append("{alert('请选择一个服务..');return false;");
        sb.Append("}");
        sb.Append("else { var exec=(txt.split('|')[0]);");
        sb.Append("var objId=txt.split('|')[1];");
        sb.Append("var objType=txt.split('|')[2];");

        sb.Append("var proc=(txt.split('|')[3]);");
        
        

            

       
        //键值对
        sb.Append("var url='?title=" + title + "&linkPath=" + linkPath + "'+document.getElementById('" + Hidden2.ClientID + "').value;");

        string localUrl = GetHttpHostPath(@"/ModalDialogFrame.aspx");
        sb.Append("var local='" + localUrl + "'+url;");
        sb.Append("return window.showModalDialog(local,window,'dialogWidth:" + width.ToString() + "px;dialogHeight:" + height.ToString() + "px;') == 1 ? true : false");
        sb.Append("}");
        sb.Append("}");
        sb.Append("</script>");
        return sb.ToString();
    }



    /// <summary>
    /// URL-encodes first so the value fits in a query string, then escapes it for a JavaScript
    /// string literal. For example, "A B" becomes "A+B".
    /// </summary>
    private static string ScriptUrlArg(string value)
    {
        return System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(value));
    }

    /// <summary>
    /// Generates MoveChecked. The first loop starts at row 1 to skip the header and clears the
    /// first input in cell 0 of each row. Then it checks the clicked element. The second loop
    /// copies the checked row's second input, its hidden field, into the target as "&amp;TypeId="
    /// plus that value.
    /// </summary>
    private string AddClientScript()
    {
        StringBuilder sb = new StringBuilder("<script language=javascript>");
        sb.Append("function MoveChecked(gridviewId,hiddenId)");
        sb.Append("{");
        sb.Append("var gvServices=document.getElementById(gridviewId);");

        sb.Append("for(i=1;i<gvServices.rows.length;i++)");
        sb.Append("{");
        sb.Append("var obj=gvServices.rows[i].cells[0].getElementsByTagName('INPUT')[0];");
        sb.Append("obj.checked=false;");
        sb.Append("}");
        sb.Append("event.srcElement.checked=true;");
        sb.Append("for(i=1;i<gvServices.rows.length;i++)");
        sb.Append("{");
        sb.Append("var obj=gvServices.rows[i].cells[0].getElementsByTagName('INPUT')[0];");
        sb.Append("var hidden2=gvServices.rows[i].cells[0].getElementsByTagName('INPUT')[1];");

        sb.Append("if(obj.checked==true)");
        sb.Append("{document.getElementById(hiddenId).value='&TypeId='+hidden2.value;}");
        sb.Append("}");
        sb.Append("}");
        sb.Append("</script>");
        return sb.ToString();
    }

	/// <summary>
	/// The header checkbox calls showChecked. Each data row opens its communication in view mode,
	/// keyed by lbtnKey's text. Cells 7 and 8 are cut to 20 characters plus "...", so a
	/// 25-character text keeps 20. Only the record's creator can select it or, with the GTEdit
	/// right, edit it. Every other row shows the disabled edit icon.
	/// </summary>
	protected void gvGT_RowDataBound(object sender, GridViewRowEventArgs e)//客户沟通
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            CheckBox chkHeader = e.Row.FindControl("chkHeader") as CheckBox;
            if (chkHeader != null)
            {
                chkHeader.Attributes["onClick"] = "showChecked(this)";
            }
        }
        if (e.Row.RowType == DataControlRowType.DataRow)//如果操作员ID不是沟通记录的创建人，则不能删除
        {
            CheckBox cbSelect = e.Row.FindControl("chkSelect") as CheckBox;
            LinkButton lbtnKey = e.Row.FindControl("lbtnKey") as LinkButton;
            Label lblCreateby=e.Row.FindControl("lblCreateby") as Label;
            ImageButton imgEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            PageBase.ShowModalDialog(lbtnKey, "客户沟通信息", "CustomerServiceCenter/Communication/CommunicationDetail.aspx?sKey="+lbtnKey.Text+"&IsView=1",
                750, 480, true);//查看客户沟通信息
            if (e.Row.Cells[7].Text.Length > 20)
                e.Row.Cells[7].Text = e.Row.Cells[7].Text.Substring(0, 20) + "...";
            if (e.Row.Cells[8].Text.Length > 20)
                e.Row.Cells[8].Text = e.Row.Cells[8].Text.Substring(0, 20) + "...";
            // When the creator label is missing, the checkbox keeps its markup state.
            if ((lblCreateby != null) && (!UserInfo.EmployeeID.Equals(lblCreateby.Text)))
                cbSelect.Enabled = false;
            if((bool)this.ViewState["GTEdit"])
            {
                if ((imgEdit != null)&&(lblCreateby != null))
                {
                    if (UserInfo.EmployeeID.Equals(lblCreateby.Text))//只有当前操作员创建的才能对其进行编辑操作
                    {
                        // The edit URL passes the checkbox's Enabled state as it stands at this
                        // point.
                        string strUrl = "CustomerServiceCenter/Communication/CommunicationDetail.aspx?sKey=" + lbtnKey.Text + "&Enabled=" + cbSelect.Enabled;
                        PageBase.ShowModalDialog(imgEdit, "客户沟通信息", strUrl,
                        750, 480, true);
                    }
                    else
                    {
                        imgEdit.ImageUrl = @"~/images/disedit.png";
                        imgEdit.Enabled = false;
                    }
                }
            }
            else
            {
                // When GTEdit is false, imgEdit must exist in every row, or this line throws.
                imgEdit.ImageUrl = @"~/images/disedit.png";
                imgEdit.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Reloads communications after the create dialog returns.
    /// </summary>
    protected void btnCreateGT_Click(object sender, EventArgs e)
    {
        this.gvGT.DataSource = service.GetCustCommunicationInfoList(MCustKey);
        this.gvGT.DataBind();
    }

    /// <summary>
    /// Gathers the lbtnKey text of the checked rows into a list for the delete call, and into a
    /// comma-joined string for the message, for example "G1,G2". If any row has no chkSelect, the
    /// handler returns before deleting anything. The finally block reloads the grid whether the
    /// delete succeeds or throws.
    /// </summary>
    protected void btnDeleteGT_Click(object sender, EventArgs e)
    {
        ArrayList list = new ArrayList();
        int count = 0;
        string sCommuncationNo = string.Empty;
        CheckBox chkSelect;
        LinkButton lbkKey;
        foreach (GridViewRow gr in gvGT.Rows)
        {
            chkSelect = (CheckBox)gr.FindControl("chkSelect");
            if (chkSelect == null)  return;
            if (chkSelect.Checked)
            {
                lbkKey = gr.FindControl("lbtnKey") as LinkButton;
                list.Add(lbkKey.Text);
                sCommuncationNo += string.Equals(sCommuncationNo, string.Empty) ? lbkKey.Text : "," + lbkKey.Text;
                count++;
            }
        }
        // No checked rows means a warning and an early return. That return happens before the try,
        // so the grid is not reloaded.
        if (count<=0)
        {
            DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("COMMON_MESSAGE_DELETE_WARN"));
            return;
        }
        try
        {
            bal.DeleteCommunications(list);
            if (!string.Equals(sCommuncationNo, string.Empty))
                DisplayClientMessage(string.Format("客户沟通({0})删除成功!", sCommuncationNo));
        }
        catch (Exception ex)
        {
            // On failure the exception's own message is shown to the user.
            DisplayClientMessage(ex.Message);
        }
        finally
        {
            this.gvGT.DataSource = service.GetCustCommunicationInfoList(MCustKey);
            this.gvGT.DataBind();
        }
    }

    /// <summary>
    /// Reloads communications after the edit dialog returns.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        this.gvGT.DataSource = service.GetCustCommunicationInfoList(MCustKey);
        this.gvGT.DataBind();
    }
}
