/*
 * Lets a user create or edit one customer demand record, including its customer, contact, dates,
 * urgency, resolution and file attachments. On the first request Page_Load fills the urgency list,
 * loads an existing record when an id is in the query string, and otherwise prepares an empty
 * attachment list. Uploaded attachments are kept in a DataTable under
 * SessionState["SALES_CUST_ATTACHED"], changed by upload and row-select events, and written back
 * only when seveDate runs. seveDate builds one SALES_CUST_QUESTION row from the form, then calls
 * Update or Add depending on the id. It also updates or creates a reminder message keyed by the
 * demand number.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Entities.SalesBehavior;

using Lorrolio.CRMS.Entities.Studio;

public partial class SalesBehavior_CustomerDemand_AddCustomerDemand : PageBase
{
    /// <summary>
    /// One business object is shared by every handler on this page instance for reads, saves and
    /// attachment queries.
    /// </summary>
    SalesCustQuestion custQestBL = new SalesCustQuestion();
    /// <summary>
    /// Protected so the markup can read it; Page_Load overwrites it on the first request for both
    /// the edit and the new case.
    /// </summary>
    protected string pageTitle = "修改客户需求";

    /// <summary>
    /// All setup runs only on the first request; later postbacks rely on control state and the
    /// session attachment table built here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
         //重置过期时间
        Response.Expires = -1;
        // Inside this block the order matters: InitPage must bind the urgency list before
        // GetInforBycustDemandKey sets its SelectedValue, and the record must be loaded before the
        // button dialogs read hidEmployeeID.
        if (!Page.IsPostBack)
        {
            this.EditInfo1.Visible = false;
            AuthJug();

            // A fresh demand number is generated for every first load; in edit mode
            // GetInforBycustDemandKey then replaces it with the stored key.
            txtCustNo.Value = GetCustDemandNo();
            InitPage();

            ShowModalDialog(ibtnSearch, "CUST_SERCHE_CUST", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600, true);
            
            //判断客户需求ID是否为空
            if (Request.QueryString["id"] != null)
            {
                // Keeps the id in a hidden field so client script can still see it after
                // postbacks.
                hfRequest.Value = Request.QueryString["id"].ToString();
                pageTitle = "修改客户需求";
                GetInforBycustDemandKey(Request.QueryString["id"].Trim());
                EditInfo1.Visible = true;
                DataBindEdit();
                // Resolution date, resolution text and document rows are shown only in edit mode,
                // through inline display styles.
                tdSolveDate.Attributes["style"] = "display:''";
                trSolveScript.Attributes["style"] = "display:''";
                trDocument.Attributes["style"] = "display:''";
                tdSolveDateTxt.Attributes["style"] = "display:''";
                // A client-side confirm must return true before the delete postback is sent.
                lkDel.Attributes["onclick"] = "return confirm('确定要删除吗？')";

                //根据权限判断是否显示生成订单、报价和合同按钮
                if (Authorization.Validate(base.User_ID, Function.F50040, Operate.Create))
                {
                    btnOrder.Visible = true;
                    // hidEmployeeID already holds the loaded customer key here, so the new order
                    // dialog opens for the same customer.
                    ShowModalDialog2(btnOrder, "ORDER_CREATE", "MarketingManagement/Orders/CreateOrder.aspx?SaleCustNo=" + hidEmployeeID.Value, 800, 600, true);
                }
                if (Authorization.Validate(base.User_ID, Function.F50020, Operate.Create))
                {
                    btnAddPrice.Visible = true;
                    ShowModalDialog2(btnAddPrice, "QUOTATION_ADD", "CommonPage.aspx?Val=MarketingManagement/Usercontrols/Quotation.ascx?SaleCustNo=" + hidEmployeeID.Value, 800, 500, true);
                }
                if (Authorization.Validate(base.User_ID, Function.F50030, Operate.Create))
                {
                    btnBargain.Visible = true;
                    ShowModalDialog2(btnBargain, "新建合同", "CommonPage.aspx?Val=MarketingManagement/Usercontrols/NewContract.ascx&PageTitle=新建合同", 850, 600, true);
                }

            }
            else
            {
                // New demands have no stored file, so the single-file row is hidden and only the
                // attachment grid is used.
                trfile.Visible = false;
                pageTitle = "新建客户需求";
                iptAskDate.Value = UIHelper.ConverDate(DateTime.Now);//提问日期默认为当前系统日期
                //创建客户需求时，生成附件ID，目的是为了上传一次后，可再次添加。
                SessionState["SALES_CUST_ATTACHED"] = custQestBL.GetUpFilesBLL("-1");
            }
        }
    }

    /// <summary>
    /// Points the audit control at the create and maintenance columns of the SALES_CUST_QUESTION
    /// row whose SCQ_KEY equals the query id. It is only called in edit mode, because it reads
    /// Request.QueryString["id"] directly.
    /// </summary>
    private void DataBindEdit()
    {
        //信息审计
        EditInfo1.CreateBy = "SCQ_CREATE_BY";
        EditInfo1.CreateDate = "SCQ_CREATE_DT";
        EditInfo1.EditBy = "SCQ_LST_MAINT_BY";
        EditInfo1.EditDate = "SCQ_LST_MAINT_DT";
        EditInfo1.TableName = "SALES_CUST_QUESTION";
        EditInfo1.NoField = "SCQ_KEY";
        EditInfo1.RowType = RowType.AfterUpdate;
        EditInfo1.NoFieldValue = Request.QueryString["id"].ToString();
    }
    
    /// <summary>
    /// 判断当前用户操作权限
    /// </summary>
    private void AuthJug()
    {
        // AuthorizationReview runs first for the F30040 function; the Create check below then only
        // decides whether the no-permission message is shown.
        AuthorizationReview(Function.F30040);
        //权限判定
        if (!Authorization.Validate(User_ID, Function.F30040, Operate.Create))
        {
            DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
        }
    }
    /// <summary>
    /// 根据需求编号查找客户需求
    /// </summary>
    /// <param name="custDemandKey"></param>
    private void GetInforBycustDemandKey(string custDemandKey)
    {
        // An empty key leaves every field at its default value.
        if (!string.IsNullOrEmpty(custDemandKey))
        {
            try
            {
                //保持附件对象
                SalesCustQuestionData dt = custQestBL.GetListByDemandKey(custDemandKey);
                if (dt != null)
                {
                    // The stored key replaces the newly generated number, so a save in edit mode
                    // writes back to the same record.
                    txtCustNo.Value = dt.ScqKey.ToString();

                    CustData cust = custQestBL.GetCustomerByCustKey(dt.ScqCustKey);
                    txtCustName.Value = custQestBL.GetCustomerNameByNo(dt.ScqCustKey);
                    //返回联系人、联系人电话
                    using (DataTable l_dtCustRelation = custQestBL.GetCustRelationInfor(dt.ScqCustKey))
                    {
                        // Only the first contact row is used; a customer with no contacts leaves
                        // both contact fields as they are.
                        if (l_dtCustRelation.Rows.Count > 0)
                        {
                            txtCustLinkMan.Value = l_dtCustRelation.Rows[0]["CCM_NAME"].ToString();
                            txtLinkManTel.Value = l_dtCustRelation.Rows[0]["CCM_TEL"].ToString(); 
                        }
                    }
                    txtCustAddr.Value = cust.CusAddrLine1.Trim();
                    // hidEmployeeID holds the customer key; seveDate writes it to SCQ_CUST_KEY and
                    // the order and quotation dialogs pass it as SaleCustNo.
                    hidEmployeeID.Value = dt.ScqCustKey.Trim();
                    // 1900-01-01 is the value seveDate stores for an empty ask date, so it is
                    // shown as an empty box here.
                    iptAskDate.Value = dt.ScqQuestDt.ToString("yyyy-MM-dd") == "1900-01-01" ? "" : dt.ScqQuestDt.ToString("yyyy-MM-dd");
                    try
                    {
                        // The session table is the working attachment list that later uploads and
                        // deletions edit. The ViewState entry keeps the list as it was loaded, and
                        // seveDate passes both to UpdateUpFilesInfoBLL.
                        SessionState["SALES_CUST_ATTACHED"] = custQestBL.GetUpFilesBLL(custDemandKey);
                        ViewState["SALES_CUST_ATTACHED"] = SessionState["SALES_CUST_ATTACHED"];
                        DataTable l_table1 = SessionState["SALES_CUST_ATTACHED"] as DataTable;
                        if (l_table1 != null)
                        {
                            gvUpFiles.DataSource = l_table1;
                            gvUpFiles.DataBind();
                        }
                        if (dt.ScqAttachedFileUrl != null && dt.ScqAttachedFileUrl != string.Empty)
                        {
                            ViewState["fileName"] = "";
                            ViewState["filePath"] = "";
                            Upload(ViewState["fileName"].ToString());
                        }
                        else
                        {
                            Upload("");
                        }
                    }
                    catch
                    { }
                    txtDescript.Text = dt.ScqQuestContent.ToString(); ;
                    // 9999-01-01 is the save-side value for an empty date, so it is shown blank;
                    // the result date below uses the same rule.
                    txtLastDate.Value = dt.ScqLastDealDt.ToString("yyyy-MM-dd") == "9999-01-01" ? "" : dt.ScqLastDealDt.ToString("yyyy-MM-dd");
                    txtQestionTheme.Text = dt.ScqQuestTitle.ToString();
                    inpRealDate.Value = dt.ScqResultDt.ToString("yyyy-MM-dd") == "9999-01-01" ? "" : dt.ScqResultDt.ToString("yyyy-MM-dd");
                    txtSolveDecript.Text = dt.ScqResultContent.ToString();
                    this.ddlUrgency.SelectedValue = dt.ScqQuestLevelCd.ToString();
                }
            }
            catch (Exception ex)
            {
                // HandleException decides whether the error is rethrown or only handled.
                if (ExceptionManager.HandleException(ex, "CRMS"))
                    throw;
            }
        }
    }

    /// <summary>
    /// A non-empty name renders a link into the File folder, shows the delete link and hides the
    /// upload button. An empty or null name only shows the no-attachment text.
    /// </summary>
    protected void Upload(string fileName)
    {
        if (fileName != null && fileName.ToString() != string.Empty)
        {
            string tdInnerHtml = "";
            tdInnerHtml = "<a href=File/" + fileName + " target='_blank'>" + fileName + "</a> <br />";
            this.tdfile.InnerHtml = tdInnerHtml;

            this.lkDel.Text = " 删除";
            this.lkDel.Visible = true;
            btnUpload.Visible = false;
        }
        else
        {
             this.tdfile.InnerHtml = "没有附件";
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Failed validators stop the save; true asks seveDate to close the dialog after a
        // successful update.
        if (!Page.IsValid) return;
        seveDate(true);
    }

    /// <summary>
    /// 保存信息
    /// </summary> 
    protected void seveDate(bool isOpen)
    {
        SalesCustQuestionData dsScaData = new SalesCustQuestionData();
        DataRow dr = dsScaData.Tables["SALES_CUST_QUESTION"].NewRow();
        // Single-file fields are always written empty; attachments are saved through the
        // attachment table instead.
        dr["SCQ_ATTACHED_FILE_NAME"] = "";
        dr["SCQ_ATTACHED_FILE_URL"] = "";
        dr["SCQ_CCM_KEY"] = UIHelper.CorrectText(txtLinkManTel.Value.Trim());
        dr["SCQ_CREATE_BY"] = UserInfo.EmployeeID;
        dr["SCQ_CREATE_DT"] = DateTime.Now;
        dr["SCQ_CUST_KEY"] = hidEmployeeID.Value.Trim();
        dr["SCQ_DEFAULT"] = "";
        dr["SCQ_KEY"] = this.txtCustNo.Value.Trim();
        // Empty dates become sentinels: 9999-01-01 for the last deal date and 1900-01-01 for the
        // ask date. GetInforBycustDemandKey turns these back into empty boxes.
        dr["SCQ_LAST_DEAL_DT"] = txtLastDate.Value.Trim() == "" ? "9999-01-01" : UIHelper.CorrectText(txtLastDate.Value.Trim());
        dr["SCQ_LST_MAINT_BY"] = UserInfo.EmployeeID;
        dr["SCQ_LST_MAINT_DT"] = DateTime.Now;
        dr["SCQ_QUEST_CONTENT"] = UIHelper.CorrectText(txtDescript.Text.Trim());
        dr["SCQ_QUEST_DT"] = UIHelper.CorrectText(iptAskDate.Value.Trim()) == "" ? "1900-01-01" : UIHelper.CorrectText(iptAskDate.Value.Trim());
        dr["SCQ_QUEST_LEVEL_CD"] = UIHelper.CorrectText(ddlUrgency.SelectedValue.Trim());
        // Status follows the actual resolution date: empty gives "0", any text gives "1".
        dr["SCQ_QUEST_STATUS_CD"] = string.IsNullOrEmpty(inpRealDate.Value.Trim()) ? "0" : "1";
        dr["SCQ_QUEST_TITLE"] = UIHelper.CorrectText(txtQestionTheme.Text.Trim());
        dr["SCQ_REMARK"] = UIHelper.CorrectText("");
        dr["SCQ_REMIND_FG"] = false;
        if (Request.QueryString["id"] != null)
        {
            dr["SCQ_RESULT_CONTENT"] = UIHelper.CorrectText(txtSolveDecript.Text.Trim());
        }
        else
        {
            dr["SCQ_RESULT_CONTENT"] = "";
        }
        // New demands always store the 9999-01-01 sentinel and empty result text; only edit mode
        // below takes them from the form.
        dr["SCQ_RESULT_DT"] = Convert.ToDateTime("9999-01-01");
        if (Request.QueryString["id"] != null)
        {
            dr["SCQ_RESULT_DT"] = UIHelper.CorrectText(inpRealDate.Value.Trim()) == "" ? "9999-01-01" : UIHelper.CorrectText(inpRealDate.Value.Trim());
            dr["SCQ_RESULT_CONTENT"] = UIHelper.CorrectText(txtSolveDecript.Text.Trim())==""?"":UIHelper.CorrectText(txtSolveDecript.Text.Trim());
        }
        //保存客户需求附件对象到数据库中
        DataTable oldfileUpload = SessionState["SALES_CUST_ATTACHED"] as DataTable;
        // Stays null on a new demand, because only GetInforBycustDemandKey fills the ViewState
        // entry.
        DataTable deletefileUpload = null;
        if (ViewState["SALES_CUST_ATTACHED"] != null)
        {
            deletefileUpload = ViewState["SALES_CUST_ATTACHED"] as DataTable;
        }
        custQestBL.UpdateUpFilesInfoBLL(oldfileUpload, deletefileUpload, Server.MapPath("File"));
        // The row is added only after the attachment sync, so a failure in UpdateUpFilesInfoBLL
        // happens outside the try block and the record is not saved.
        dsScaData.Tables["SALES_CUST_QUESTION"].Rows.Add(dr);
        try
        {
            if (Request.QueryString["id"] != null)
            {
                // After the update, the NeedForDeal reminder keyed by this demand number gets a
                // new due date. An empty last deal date makes it due today.
                custQestBL.Update(dsScaData);
                //修改提醒消息达到日期
                SysRemind sysRemind = new SysRemind();
                SysRemindData sysRemindData = new SysRemindData();
                sysRemindData.NewRow();
                sysRemindData.RmdType = Convert.ToInt32(RemindMessageType.NeedForDeal);
                sysRemindData.RmdTrueDt = this.txtLastDate.Value.Trim() == string.Empty ? DateTime.Now.Date : Convert.ToDateTime(this.txtLastDate.Value);
                sysRemindData.RmdKey = this.txtCustNo.Value;
                sysRemind.UpdateTrueDate(sysRemindData);

                if (isOpen)
                {
                    // returnValue true tells the page that opened this dialog that the save
                    // succeeded, before the startup script closes the window.
                    Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = true;</script>");
                    DisplayClientMessage(string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS"), "客户需求问题"));
                    Page.RegisterStartupScript("close", "<script language=javascript>window.close();</script>");
                }
            }
            else
            {
                // Adding grants the same order, quotation and contract buttons that edit mode
                // shows, based on Create rights for F50040, F50020 and F50030.
                custQestBL.Add(dsScaData);
                //btnBargain btnOrder btnAddPrice 根据权限判断是否可用
                if (Authorization.Validate(base.User_ID, Function.F50040, Operate.Create))
                {
                    btnOrder.Visible = true;
                    ShowModalDialog2(btnOrder, "ORDER_CREATE", "MarketingManagement/Orders/CreateOrder.aspx?SaleCustNo=" + hidEmployeeID.Value, 800, 600, true);
                }
                if (Authorization.Validate(base.User_ID, Function.F50020, Operate.Create))
                {
                    btnAddPrice.Visible = true;
                    ShowModalDialog2(btnAddPrice, "QUOTATION_ADD", "CommonPage.aspx?Val=MarketingManagement/Usercontrols/Quotation.ascx?SaleCustNo=" + hidEmployeeID.Value, 800, 500, true);
                }
                if (Authorization.Validate(base.User_ID, Function.F50030, Operate.Create))
                {
                    btnBargain.Visible = true;
                    ShowModalDialog2(btnBargain, "新建合同", "CommonPage.aspx?Val=MarketingManagement/Usercontrols/NewContract.ascx&PageTitle=新建合同", 850, 600, true);
                }
                try
                {
                    // An empty last deal date falls back to today. The short date string is parsed
                    // back under the same culture, so only the date part is used.
                    string trueDate = this.txtLastDate.Value;
                    if (trueDate == string.Empty)
                    {
                        trueDate = DateTime.Now.ToShortDateString();
                    }
                    SysRemind sysRemind = new SysRemind();
                    string msg = "需求编号" + this.txtCustNo.Value + " 需要你去解决";
                    // The reminder is created for the current employee, keyed by the demand number
                    // and the customer key. A failure here only shows a message and does not undo
                    // the saved demand.
                    sysRemind.GenerateRemindMessage(RemindMessageType.NeedForDeal, Convert.ToDateTime(trueDate).Date, UserInfo.EmployeeID, this.txtCustNo.Value, msg, hidEmployeeID.Value);

                }
                catch
                {
                    DisplayClientMessage("消息提醒创建失败!");
                }
                Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript>alert('添加客户需求问题成功!'); window.returnValue = true;</script>");
                // Once added, the record is locked on this page: save, search, upload and grid
                // column 2 are hidden and the text inputs are disabled.
                btnSave.Visible = false;
                EnableControl();
                //隐藏搜索按钮
                ibtnSearch.Visible = false;
                gvUpFiles.Columns[2].Visible = false;
                btn_UpFiles.Visible = false;

            }

        }
        catch (Exception ex)
        {
            // returnValue false tells the opener the save failed; the exception is then rethrown
            // only if HandleException asks for it.
            Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = false;</script>");
            if (ExceptionManager.HandleException(ex, "CRMS"))
                throw;
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// 初始化下拉列表框
    /// </summary>
    private void InitPage()
    {
        // Fills the urgency list from the SCS_QUEST_LEVEL_CD codes in the current language.
        // CDE_CODE is the value that SCQ_QUEST_LEVEL_CD stores.
        CodeDescription cinfos = new CodeDescription();
        this.ddlUrgency.DataSource = cinfos.GetCodeDescrByTypeID("SCS_QUEST_LEVEL_CD", MutiLanguageHelper.GetCurrentLangID());
        this.ddlUrgency.DataTextField = "CDE_CODE_DESCR";
        this.ddlUrgency.DataValueField = "CDE_CODE";
        this.ddlUrgency.DataBind();
    }

    /// <summary>
    /// 重置
    /// </summary>
    private void RestForm()
    {
        txtCustName.Value = "";
        hidEmployeeID.Value = "";
        txtCustAddr.Value = "";
        txtCustLinkMan.Value = "";
        txtDescript.Text = "";
        txtLastDate.Value = "";
        txtLinkManTel.Value = "";
        txtQestionTheme.Text = "";
        txtSolveDecript.Text = "";
        iptAskDate.Value = "";
        txtCustNo.Value = this.GetCustDemandNo();
        //重置附件信息
        gvUpFiles.DataSource = null;
        gvUpFiles.DataBind();
        SessionState["SALES_CUST_ATTACHED"] = null;
    }
    /// <summary>
    /// Disables the server-side inputs, then calls the client EnableControl() function for the
    /// fields that script manages.
    /// </summary>
    private void EnableControl()
    {
        
        txtDescript.Enabled = false;
        txtQestionTheme.Enabled = false;
        txtSolveDecript.Enabled = false;
        ddlUrgency.Enabled = false;
        base.ExecuteClientFunction("EnableControl()");
    }


    private string GetCustDemandNo()
    {
        // Demand numbers come from the central ID generator under the CustomerRequirement type.
        return IDGenerator.GetID(Lorrolio.CRMS.Entities.ConstantEnum.AutoIDType.CustomerRequirement);

    }

    /// <summary>
    /// Fills the customer fields from CustomerInfoByKey after the search dialog. Nothing changes if
    /// it returns null, and contacts are only set when the customer has at least one contact row.
    /// </summary>
    protected void ibtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        CustomerDO custDO = CustomerInfoByKey;
        if (custDO != null)
        {
            //获取联系人、联系人电话、联系人地址
            SalesCustQuestion custQestion = new SalesCustQuestion();
            using (DataTable l_dtCustRelation = custQestion.GetCustRelationInfor(custDO.Custkey))
            {
                if (l_dtCustRelation.Rows.Count > 0)
                {
                    txtCustLinkMan.Value = l_dtCustRelation.Rows[0]["CCM_NAME"].ToString();
                    txtLinkManTel.Value = l_dtCustRelation.Rows[0]["CCM_TEL"].ToString();
                }
            }

            txtCustAddr.Value = custDO.CustAddress.Trim();
            txtCustName.Value = custDO.CustName.Trim();
            hidEmployeeID.Value = custDO.Custkey.Trim();
        }

    }
    protected void btnUpload_Click(object sender, EventArgs e)
    { 
    }

    /// <summary>
    /// Uploads are rejected when the last dot-separated part, lowercased, is one of these
    /// extensions. Both upload paths use this list.
    /// </summary>
    private static readonly string[] scriptExtensions = { "aspx", "asp", "ashx", "asmx", "axd", "svc", "cshtml", "vbhtml", "php", "jsp", "shtml", "stm", "rem", "soap" };

    /// <summary>
    /// Saves one file under the page's File folder with a timestamped name and records it in
    /// ViewState for Upload and ldDel_Click.
    /// </summary>
    protected void btnUpload_Click1(object sender, EventArgs e)
    {
        string fName = fupFile.FileName.Trim();
        string destin_folder = "";
        destin_folder = Server.MapPath("~/SalesBehavior/CustomerDemand/File");
        string filePathName = "";
        string pathName = "";
        string filePath = "";
        if (fName != "")
        {
            string[] arr = fName.Split('.');
            // A name with no dot gives one segment and is rejected together with the listed script
            // extensions.
            if (arr.Length == 1 || Array.IndexOf(scriptExtensions, arr[arr.Length - 1].ToLower()) >= 0)
            {
                DisplayClientMessage("无法识别的文件");
                return;
            }
            // All segments but the last are joined again with dots; Remove then drops the trailing
            // dot. For "report.v2.pdf" this gives "report.v2".
            for (int i = 0; i < arr.Length - 1; i++)
            {
                pathName = pathName + arr[i] + ".";
            }
            // Year, month, day, hour, minute and millisecond are added without zero padding or
            // seconds. Month 3, day 5, hour 9, minute 7 and millisecond 42 append 359742 after the
            // four-digit year, so two uploads can still produce the same name.
            filePath = pathName.Remove(pathName.Length - 1) + "_" + DateTime.Now.Year + DateTime.Now.Month.ToString()
                        + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString()
                        + DateTime.Now.Millisecond.ToString() + "." + arr[arr.Length - 1];

            filePathName = destin_folder + "\\" + filePath;
            if (System.IO.File.Exists(filePathName))
            {
                DisplayClientMessage("文件已经存在!");
                return;
            }
            // The 30-character limit applies to the original name, so names of 30 or more
            // characters are rejected even after the collision check has passed.
            if (fName.Length >= 30)
            {
                DisplayClientMessage("文件名长度不能超过30！");
                return;
            }
            System.IO.Directory.CreateDirectory(destin_folder);
            fupFile.SaveAs(filePathName);
            ViewState["fileName"] = filePath;
            ViewState["filePath"] = filePathName;
            Upload(filePath);
            ViewState["Upload"] = "OK";
            this.DisplayClientMessage("文件上传成功！");
        }
    }
    /// <summary>
    /// Deletes the single uploaded file from disk, clears its ViewState entries and then saves
    /// without closing the window. It does nothing unless a file path was recorded, and all errors
    /// are ignored.
    /// </summary>
    protected void ldDel_Click(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["filePath"] != null)
            {
                this.btnUpload.Visible = true;
                if (System.IO.File.Exists(ViewState["filePath"].ToString()))
                {
                    System.IO.File.Delete(ViewState["filePath"].ToString());
                }
                ViewState["fileName"] = null;
                ViewState["filePath"] = null;
                Upload("");
                seveDate(false);
            }
        }
        catch
        { }
    }

    /// <summary>
    /// 创建文件上传时的数据表
    /// </summary>
    /// <returns></returns>
    private DataTable FormationTB()
    {
        DataTable relateDt = new DataTable();
        DataColumn dcKey = new DataColumn("SCA_KEY", typeof(String));
        DataColumn dcFileName = new DataColumn("SCA_ATTACHED_FILE_NAME", typeof(String));
        DataColumn dcFileURL = new DataColumn("SCA_ATTACHED_FILE_URL", typeof(String));
        relateDt.Columns.Add(dcKey);
        relateDt.Columns.Add(dcFileName);
        relateDt.Columns.Add(dcFileURL);
        return relateDt;
    }

    /// <summary>
    /// Adds one attachment to the session list: checks the folder, size, extension and duplicate
    /// names, saves the file under a timestamped name, and rebinds the grid. Every rejection shows
    /// a message and returns without changing the list.
    /// </summary>
    private void FlaseUpFile()
    {
        DataTable oldt = SessionState["SALES_CUST_ATTACHED"] as DataTable;
        // fPath is not read anywhere below.
        string fPath = fileUpload.PostedFile.FileName;
        string fName = fileUpload.FileName.Trim();
        string destin_folder = Server.MapPath("File");

       try
       {
            //如果没有file文件夹，则创建该文件夹
           if (!System.IO.Directory.Exists(destin_folder))
           {
               System.IO.Directory.CreateDirectory(destin_folder); 
           }    
       }
       catch
       {
           DisplayClientMessage("没有权限上传文件,请给相应的文件夹添加可读写权限!");
           return;
       }
        string fname = "";
        string filePathName = "";
        string path = "";
        try
        {
            int rstfileLength = fileUpload.PostedFile.ContentLength;
            // The limit is in bytes: 5,120,000 or more is rejected with the 5MB message.
            if (rstfileLength < 5120000)
            {
                if (fName != "")
                {
                    string[] arr = fName.Split('.');
                    if (arr.Length == 1 || Array.IndexOf(scriptExtensions, arr[arr.Length - 1].ToLower()) >= 0)
                    {
                        DisplayClientMessage("无法识别的文件");
                        return;
                    }
                    if (oldt != null)
                    {
                        if (oldt.Rows.Count > 0)
                        {
                            for (int j = 0; j < oldt.Rows.Count; j++)
                            {
                                // Column 2 of the attachment table holds the original file name,
                                // so this blocks the same name twice in the unsaved list.
                                if (oldt.Rows[j][2].ToString() == fName)
                                {
                                    DisplayClientMessage("文件名已存在,请另起文件名");
                                    return;
                                }
                            }
                            
                        }
                    }
                    // Also rejects a name already stored for this demand number in the database.
                    if (custQestBL.IsExistFileBLL(txtCustNo.Value.Trim(), fName))
                    {
                        DisplayClientMessage("该文件名在文件库中已存在,请保存后再试");
                        return;
                    }
                    for (int i = 0; i < arr.Length - 1; i++)
                    {
                        path = path + arr[i] + ".";
                    }
                    fname = path.Remove(path.Length - 1) + "_" + DateTime.Now.Year + DateTime.Now.Month.ToString()
                            + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString()
                            + DateTime.Now.Millisecond.ToString() + "." + arr[arr.Length - 1];
                    // The timestamped stored name follows the same rule as in btnUpload_Click1.
                    filePathName = destin_folder + "\\" + fname;
                    if (System.IO.File.Exists(filePathName))
                    {
                        DisplayClientMessage("文件名重复,请再试一次");
                        return;
                    }
                    if (fName.Length >= 30)
                    {
                        DisplayClientMessage("文件名长度不能超过30！");
                        return;
                    }
                    if (fileUpload.HasFile)
                    {
                        fileUpload.SaveAs(filePathName);
                        // New rows use the table's own column order: 1 is the demand key, 2 the
                        // original name and 3 the stored file name that likFileName_Click later
                        // downloads.
                        DataRow dr = oldt.NewRow();
                        dr[1] = txtCustNo.Value.Trim();
                        dr[2] = fName;
                        dr[3] = fname;
                        oldt.Rows.Add(dr);
                        SessionState["SALES_CUST_ATTACHED"] = oldt;
                        BindUpGvFiles();
                    }
                    // These ViewState values are set even when HasFile is false and nothing was
                    // saved.
                    ViewState["fileName"] = fname;
                    ViewState["filePath"] = filePathName;
                    ViewState["Upload"] = "OK";
                }
            }
            else
            {
                DisplayClientMessage("文件大小请限定在5MB以内");
                return;
            }      
        }
        catch
        {
            DisplayClientMessage("文件上传失败");
        }
    }

    /// <summary>
    /// 绑定上传的附件文件
    /// </summary>
    private void BindUpGvFiles()
    {
        // With no session list the grid keeps whatever it last showed.
        if (SessionState["SALES_CUST_ATTACHED"] != null)
        {
            DataTable dt = SessionState["SALES_CUST_ATTACHED"] as DataTable;

            gvUpFiles.DataSource = dt;
            gvUpFiles.DataBind();
        }
    }


    protected void btn_UpFiles_Click(object sender, EventArgs e)
    {
        FlaseUpFile();
        // The upload message label is cleared after every attempt, whatever the result.
        this.lbupload.Text = "";
    }
    protected void gvUpFiles_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The first cell shows a 1-based row number: RowIndex 0 is shown as 1.
            e.Row.Cells[0].Text = Convert.ToString(e.Row.RowIndex + 1);
        }
    }

    /// <summary>
    /// Selecting a grid row removes that attachment from the session list only. The database and
    /// files change only through the next save, which passes this list on.
    /// </summary>
    protected void gvUpFiles_SelectedIndexChanged(object sender, EventArgs e)
    {
        TextBox txtSfaKey = gvUpFiles.SelectedRow.Cells[1].FindControl("txtScaKey") as TextBox;
        LinkButton lkFileName = gvUpFiles.SelectedRow.Cells[1].FindControl("likFileName") as LinkButton;


        if (!object.Equals(txtSfaKey, null) && !object.Equals(lkFileName, null))
        {
            // Both the key and the file name must be non-empty, because deleteTable matches on
            // both.
            if (txtSfaKey.Text == "") return;
            if (lkFileName.Text == "") return;

            deleteTable(txtSfaKey.Text, lkFileName.Text);
            BindUpGvFiles();
        }
    }

    /// <summary>
    /// 当删除gvUpFiles中的一行数据，相对应的session删除
    /// </summary>
    /// <param name="key"></param>
    /// <param name="name"></param>
    private bool deleteTable(String key, String name)
    {
        DataTable dt = SessionState["SALES_CUST_ATTACHED"] as DataTable;
        foreach (DataRow dr in dt.Rows)
        {
            if (dr[1].ToString().Equals(key) && dr[2].ToString().Equals(name))
            {
                // Returning right after Remove stops the foreach from moving on over the changed
                // collection.
                dt.Rows.Remove(dr);
                SessionState["SALES_CUST_ATTACHED"] = dt;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Streams one attachment as a download. The stored name from the hidden txtScaURL box locates
    /// the file, and the link text becomes the suggested file name.
    /// </summary>
    protected void likFileName_Click(object sender, EventArgs e)
    {
        LinkButton link = sender as LinkButton;
        GridViewRow row = link.Parent.NamingContainer as GridViewRow;
        TextBox txtSfaURL = row.Cells[1].FindControl("txtScaURL") as TextBox;

        string strFilePath;
        
        strFilePath = Server.MapPath("File/" + txtSfaURL.Text.Trim());
        if (System.IO.File.Exists(strFilePath))
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(strFilePath);

            Response.Clear();
            Response.ClearHeaders();
            Response.Buffer = false;
            // The suggested name is URL-encoded in UTF-8 so non-ASCII file names reach the browser
            // intact.
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(System.IO.Path.GetFileName(Server.MapPath("File/" + link.Text.Trim())), System.Text.Encoding.UTF8));
            Response.AppendHeader("Content-Length", fi.Length.ToString());
            Response.ContentType = "application/octet-stream";
            Response.WriteFile(strFilePath);
            Response.Flush();
            // Response.End stops page processing, so only the file bytes are sent.
            Response.End();
        }
        else
        {
            // A missing file produces only a script alert in the response.
            Response.Write("<script langauge=javascript>alert('文件未找到!');</script>");
        }
    }



}
