/*
 * Shows one quotation, looked up by the quotNo query-string value, with its form controls switched
 * off through UIHelper and its edit columns hidden. On first load, Page_Load calls
 * InitMutilLanguage, InitControl and BindData, then BindAttachments, in that order: BindData needs
 * the invoice-type list bound first, and later steps read hfQuotNo, which BindData sets. BindData
 * stores the loaded record in the quotation field, which ddlOpporBind reads while it filters
 * opportunities. Product items are cached in Session and attachments in ViewState, so both are
 * cleared on first load to force a fresh read.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Data;
using System.IO;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Common;

public partial class SalesBehavior_ViewQuotationInfo : PageBase
{
    /// <summary>
    /// Replaced by the GetModel result in BindData, so ddlOpporBind only sees the real record when
    /// it is called after that assignment in the same request.
    /// </summary>
    private QUOTION quotation = new QUOTION();
    private QuotationBL quotBl = new QuotationBL();
    private OpportunityBL refBl = new OpportunityBL();
    private AttachmentBl attBl = new AttachmentBl();
    private AuditFlowBLL auditBll = new AuditFlowBLL();

    /// 获取当前的Profile对象
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    /// 获取global对象
    protected ASP.Global ApplicationInstance
    {
        get { return (ASP.Global)this.Context.ApplicationInstance; }
    }

    /// <summary>
    /// Folder under the upload root, ending in a backslash, where CopyAttachments writes its temp
    /// copies.
    /// </summary>
    private string upLoadPath
    {
        get
        {
            return UploadMapPath + "\\Quotation\\";
        }
    }

    private string _quotNo;
    /// <summary>
    /// Cached per request. An empty value is re-read from the query string on each access, and a
    /// missing parameter yields null.
    /// </summary>
    public string QuotNo
    {
        get
        {
            if (string.IsNullOrEmpty(_quotNo))
            {
                _quotNo = Request.QueryString["quotNo"];
            }
            return _quotNo;
        }
    }

    /// <summary>
    /// Kept in ViewState so it survives postbacks; reads 0 until BindData sets it.
    /// </summary>
    private int QuotationStatus
    {
        set { ViewState["QuotationStatus"] = value; }
        get
        {
            if (ViewState["QuotationStatus"] != null)
            {
                return Convert.ToInt32(ViewState["QuotationStatus"]);
            }
            return 0;
        }
    }

    /// 绑定商机Dropdown控件
    private void ddlOpporBind(DataTable dataSource, string value)
    {
        // Keeps every INITRIAL opportunity, and a non-initial one only when its key equals
        // quotation.QUOT_REF_KEY. If the quotation has no ref key, all non-initial rows go. After
        // a removal j is not advanced, because the next row shifts into index j. Example: rows
        // A(initial), B(other, key = ref), C(other) give j=1 after A, j=2 after B, then C is
        // removed and count=2, leaving A and B. Rows are removed from the passed table itself.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            int count = dataSource.Rows.Count;
            int j = 0;
            while (j < count)
            {
                string opporKey = dataSource.Rows[j]["SRF_KEY"].ToString();
                // DBNull.ToString() gives an empty string, so a null status makes int.Parse throw
                // FormatException.
                int opporstatus = int.Parse(dataSource.Rows[j]["SRF_STATUS"].ToString());
                if (opporstatus != (int)ConstantEnum.SalesResourcesState.INITRIAL)
                {
                    if (quotation != null && !string.IsNullOrEmpty(quotation.QUOT_REF_KEY))
                    {
                        if (opporKey != quotation.QUOT_REF_KEY)
                        {
                            dataSource.Rows.Remove(dataSource.Rows[j]);
                            count--;
                        }
                        else
                        {
                            j++;
                        }
                    }
                    else
                    {
                        dataSource.Rows.Remove(dataSource.Rows[j]);
                        count--;
                    }
                }
                else
                {
                    j++;
                }

            }
        }
        // When no row survives, the dropdown is emptied and hidden and the text box is shown in
        // its place.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            ddlOppor.DataSource = dataSource;
            ddlOppor.DataTextField = "SRF_SUBJECT";
            ddlOppor.DataValueField = "SRF_KEY";
            ddlOppor.DataBind();
            // Must run after DataBind, because the items it selects are created by the bind.
            ddlOpporValue(value);

            ddlOppor.Visible = true;
            txtOppor.Visible = false;
        }
        else
        {
            ddlOppor.Items.Clear();
            ddlOppor.Visible = false;
            txtOppor.Visible = true;
        }
    }
    /// 对商机进行默认选中
    private void ddlOpporValue(string value)
    {
        // An empty or unmatched value leaves the list's default selection.
        foreach (ListItem listitem in ddlOppor.Items)
        {
            if (listitem.Value == value)
            {
                listitem.Selected = true;
            }
        }
    }

    #region 页面事件
    protected void Page_Load(object sender, EventArgs e)
    {
        // Loading and binding happen only on the first request; postbacks keep control state.
        if (!Page.IsPostBack)
        {
            // Drops any cached attachment list so BindAttachments reads from the database.
            ViewState.Remove("Attachments");
            imgFormat.Alt = GetMutillanguage("SalesBehavior_Format");
            HPFormat.HRef = "~/SystemSetting/DownloadFile.aspx?atId=LFMT&fileName=" + GetMutillanguageForScript("SalesBehavior_StandFormat");
            AuthorizationReview(ConstantEnum.UserControl.QUOTATIONVIEW);
            //清空存在Session里的商品列表
            Session.Remove("quotList");
            InitMutilLanguage();
            InitControl();
            // On false, BindData has already queued the message and the close script, so
            // attachment binding and dialog setup are skipped.
            if (!BindData())
            {
                return;//检查记录是否存在
            }
            //绑定附件
            BindAttachments();
            // Comma-separated, quoted control ids passed to the autocomplete setup.
            string query = "'txtCustName','hfcustKey','txtShipTo','txtContact','txtEmail','ddlSales','chanceid'";
            AutoCompleteAsyn.SetAttribute(txtCustName, "hfcustKey", "Required3", ConstantEnum.UserControl.QUOTATIONVIEW, "GetCustName", "CheckCustData", query);
            // Image and label open the same audit-record dialog. The URL uses hfQuotNo, which is
            // only filled once BindData has run.
            PageBase.ShowModalDialog2(imgHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + hfQuotNo.Value + "&type=" + (int)ConstantEnum.ApplyAuditType.Quotation, 620, 400, true);
            PageBase.ShowModalDialog2(lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + hfQuotNo.Value + "&type=" + (int)ConstantEnum.ApplyAuditType.Quotation, 620, 400, true);
        }
    }
    protected void gvQuotProduct_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }
    #endregion
    #region 初始化
    private void InitControl()
    {
        // Everything is switched off first, and the close button is switched back on below.
        UIHelper.ChangeControlsEnable(this, false);
        btnSearchCust.Enabled = false;
        ibtnOpporNew.Enabled = false;
        txtQuotationDate.Enabled = false;
        // Columns are addressed by index, so the indices must follow the column order in the
        // markup.
        gvQuotProduct.Columns[0].Visible = false;
        gvQuotProduct.Columns[1].Visible = false;
        gvAttachment.Columns[2].Visible = false;
        gvAttachment.Columns[1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
        trUpLoad.Visible = false;
        myFile.Enabled = false;
        btnClose.Enabled = true;
        ddlSales.Visible = false;
        txtSales.Visible = false;
        chkSendMail.Visible = false;
        chkSendAtt.Visible = false;
        //設定Btn關閉事件
        CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
    }
    #endregion

    #region 画面数据绑定
    private bool BindData()
    {
        string quotNo = this.QuotNo;
        quotation = quotBl.GetModel(quotNo);
        if (quotation != null)
        {
            #region 基本情報
            // DateTime.MinValue stands for "no date" and shows as an empty box.
            if (quotation.QUOT_DATE == DateTime.MinValue)
            {
                txtQuotationDate.Text = string.Empty;
            }
            else
            {
                txtQuotationDate.Text = quotation.QUOT_DATE.ToShortDateString();
            }
            txtQuotationNo.Text = quotation.QUOT_NO;
            hfQuotNo.Value = quotNo;
            hfSalesNo.Value = quotation.QUOT_SALES_NO;
            hfcustKey.Value = quotation.QUOT_CUST_KEY;
            txtCustName.Text = quotation.QUOT_CUST_NAME;
            txtContact.Text = quotation.QUOT_CONTACT_MAN;
            txtEmail.Text = quotation.QUOT_CCM_EMAIL;
            txtShipTo.Text = quotation.QUOT_ADDR;
            txtreport.Text = quotation.QUOT_CREATE_BY_NM;
            txtremark.Text = quotation.QUOT_REMARK;
            // Loads opportunities for this customer and salesperson. ddlOpporBind trims them and
            // preselects QUOT_REF_KEY.
            DataTable dt = refBl.GetOpperBySales(quotation.QUOT_CUST_KEY, quotation.QUOT_SALES_NO);
            ddlOpporBind(dt, quotation.QUOT_REF_KEY);

            // Overwritten by BindGrid, which recomputes the total from the items. A stored 100
            // with items summing to 90 shows 90.
            txttotal.Text = quotation.QUOT_TOTAL_AMT.ToString("#,##0.00");
            hfTotal.Value = quotation.QUOT_TOTAL_AMT.ToString();
            QuotationStatus = quotation.QUOT_AUDIT_STATUS;
            // The invoice-type list is bound in InitMutilLanguage, so it must already be filled
            // here. Setting a value the list lacks throws ArgumentOutOfRangeException.
            if (quotation.Quot_Invoice_Type != null)
            {
                drpInvoiceType.SelectedValue = quotation.Quot_Invoice_Type.Value.ToString();
            }

            UIHelper.BindSalesToDdl(ddlSales, quotation.QUOT_CUST_KEY);
            OpportunityData model = refBl.GetModel(quotation.QUOT_REF_KEY);
            if (model != null)
            {
                // Checked first so that an employee missing from the sales list does not make the
                // SelectedValue assignment throw.
                if (ddlSales.Items.FindByValue(model.SRF_EMP_NO) != null)
                {
                    ddlSales.SelectedValue = model.SRF_EMP_NO;
                }
                txtSales.Text = model.EMP_NAME;
            }
            #endregion

            //绑定商品
            BindGrid();
            return true;
        }
        else
        {
            base.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
    }

    private void BindGrid()
    {
        List<QUOT_ITEM> list = new List<QUOT_ITEM>();
        List<QUOT_ITEM> templist = new List<QUOT_ITEM>();
        decimal total = 0;
        //從DB讀取Item
        if (Session["quotList"] == null)
        {
            // First call after Page_Load reads from the database; later calls in the session reuse
            // this list.
            list = quotBl.GetQuotList(hfQuotNo.Value);
            Session["quotList"] = list;
        }
        else
        {
            list = Session["quotList"] as List<QUOT_ITEM>;
        }

        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                QUOT_ITEM item = list[i];
                // Items with status 3 are left out of both the grid and the total. Example:
                // amounts 50 (status 1), 30 (status 3) and 20 (status 1) give a total of 70.
                if (item.QUIT_STATUS != 3)
                {
                    templist.Add(item);
                    total = total + item.QUIT_AMT;
                }
            }
        }


        gvQuotProduct.DataSource = templist;
        gvQuotProduct.DataBind();
        hfTotal.Value = total.ToString();
        txttotal.Text = total.ToString("#,##0.00");
        // gvFlag records whether any product row was rendered: "1" if so, otherwise "0".
        if (gvQuotProduct.Rows.Count > 0)
        {
            gvFlag.Value = "1";
        }
        else
        {
            gvFlag.Value = "0";
        }
    }

    private void BindAttachments()
    {
        string module_key = hfQuotNo.Value;
        List<ATTACHMENT> itemList = new List<ATTACHMENT>();
        List<ATTACHMENT> templist = new List<ATTACHMENT>();
        // ViewState serializes the list, so ATTACHMENT objects must be serializable for this cache
        // to work.
        if (ViewState["Attachments"] == null)
        {
            itemList = attBl.GetModelList(module_key, (int)ConstantEnum.attachmentModel.SalesQuotation);
            ViewState["Attachments"] = itemList;
        }
        else
        {
            itemList = ViewState["Attachments"] as List<ATTACHMENT>;
        }
        if (itemList.Count > 0)
        {
            foreach (ATTACHMENT item in itemList)
            {
                // Attachments with status 2 stay in the cached list but are not displayed.
                if (item.AT_STATUS != 2)
                {
                    templist.Add(item);
                }
            }
        }
        gvAttachment.DataSource = templist;
        gvAttachment.DataBind();
    }

    /// <summary>
    /// Each attachment not in the Del state is copied to a new GUID-based name with a temp_ and
    /// employee-number prefix. Its URL is repointed to the copy and its status reset to init. A
    /// copy that fails with IOException is logged, and that item keeps its old URL and status.
    /// Unlike BindAttachments, the grid is rebound with the full list, including deleted items.
    /// </summary>
    private void CopyAttachments()
    {
        if (ViewState["Attachments"] != null)
        {
            List<ATTACHMENT> itemList = ViewState["Attachments"] as List<ATTACHMENT>;
            foreach (ATTACHMENT item in itemList)
            {
                string oldPath = UploadMapPath + "/" + item.AT_FILE_URL;
                if (item.AT_STATUS != (int)ConstantEnum.attachmentState.Del)
                {
                    string guid = Guid.NewGuid().ToString();
                    string en_filename = guid + Path.GetExtension(oldPath);
                    string newPath = upLoadPath + "/" + "temp_" + base.UserInfo.EMP_EMP_NO + "_" + en_filename;
                    try
                    {
                        File.Copy(oldPath, newPath);
                        item.AT_FILE_URL = "Quotation/temp_" + base.UserInfo.EMP_EMP_NO + "_" + en_filename;
                        item.AT_STATUS = (int)ConstantEnum.attachmentState.init;
                    }
                    catch (IOException ex)
                    {
                        LogHelper.WriteExceptionLog(ex);
                    }
                }
            }
            // Saved back so that later BindAttachments calls see the new URLs and states.
            ViewState["Attachments"] = itemList;
            gvAttachment.DataSource = itemList;
            gvAttachment.DataBind();
        }
    }
    #endregion

    /// 多语言初始化
    private void InitMutilLanguage()
    {
        // Headers are set by column index, so moving a column in the markup would mislabel it.
        hfMsg.Value = GetMutillanguage("COMMON_Message_IsSureToDelete");
        gvQuotProduct.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_QuotSN");
        gvQuotProduct.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_PartNumber");
        gvQuotProduct.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_ProductName");
        gvQuotProduct.Columns[5].HeaderText = GetMutillanguage("SystemSetting_ProductSize");
        gvQuotProduct.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_UnitPrice");
        gvQuotProduct.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_Unit");
        gvQuotProduct.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_Qty");
        gvQuotProduct.Columns[9].HeaderText = GetMutillanguage("SalesBehavior_TotalAmount");
        gvQuotProduct.Columns[10].HeaderText = GetMutillanguage("SalesBehavior_Instruction");
        gvAttachment.Columns[0].HeaderText = GetMutillanguage("COMMON_NO.");
        gvAttachment.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_AttachmentName");
        // Must run before BindData, which selects a value in this list.
        UIHelper.BindCodesToDdl(drpInvoiceType, "InvoiceType_CD", true);
    }

    /// <summary>
    /// Re-reads the record. Returns true only when QUOT_REF_STATUS is still INITRIAL; otherwise it
    /// shows a message, queues the close script and returns false.
    /// </summary>
    private bool CheckRecord()
    {
        QUOTION quot = quotBl.GetModel(hfQuotNo.Value);
        if (quot != null)
        {
            int Status = quot.QUOT_REF_STATUS;
            if (Status != (int)ConstantEnum.QuotationState.INITRIAL)
            {
                DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                ExecuteClientFunction("CloseWindow()");
                return false;
            }
            return true;
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
    }
    /// <summary>
    /// Copies the chosen salesperson into hfSalesNo and rebinds opportunities with nothing
    /// preselected. The opportunity list is only reloaded when both keys are present, but the
    /// new-opportunity dialog is wired regardless, even with empty keys.
    /// </summary>
    private void ChangeSales()
    {
        string custKey = hfcustKey.Value;
        string slaesKey = ddlSales.SelectedValue;
        hfSalesNo.Value = ddlSales.SelectedValue;

        if (!string.IsNullOrEmpty(custKey) && !string.IsNullOrEmpty(slaesKey))
        {
            DataTable dt = refBl.GetOpperBySales(custKey, slaesKey);
            ddlOpporBind(dt, "");
        }
        ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + custKey + "&saleskey=" + slaesKey, 630, 390, true);
    }
}
