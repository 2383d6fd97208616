/*
 * Shows one customer's contacts in a grid and lets the user add, view, edit and delete contacts
 * through modal dialogs, and choose a new main contact from a drop-down. The customer key comes
 * from the query string on first load and is kept in view state. Each postback handler reads it
 * back and ends by calling BindGridView, which reloads both the grid and the drop-down. The
 * first-load permission check sets tdAction's visibility, and row binding reads that to decide
 * whether checkboxes and edit buttons are active. The grid's columns are rebuilt from the current
 * user's column settings in its Init handler, before any data is bound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class CustomerResource_MoreContactsList : PageBase
{
    CustContactManBLL contactManbll = new CustContactManBLL();
    SetWindowBL swbl = new SetWindowBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.AuthorizationReview(ConstantEnum.UserControl.CUST_CONTACT_COMMUNICAT);

            if (Request["custkey"]!=null)
            {
                ViewState["custkey"] = Request["custkey"].ToString();
                string figureLegnth = this.AuthorizationForCust();

                // Only the second character of the AuthorizationForCust result is used, so that
                // string must be at least two characters long or Substring throws.
                bool authorization = CheckCustAuth(figureLegnth.Substring(1, 1), Authorization.ValidateCustEsc(ViewState["custkey"].ToString(), UserInfo.EMP_EMP_NO));

                // gvContactList_RowDataBound reads tdAction.Visible, so this must be set before
                // BindGridView runs below.
                tdAction.Visible = authorization;

                ShowModalDialog2(btnNew, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=new&custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
                BindGridView(ViewState["custkey"].ToString());
            }
            // The confirm script gets the grid's client id and two localized messages; it is
            // attached on every first load, with or without a customer key.
            btnDel.Attributes["onclick"] = "return ShowConfirm('" + gvContactList.ClientID + "','"+                     
                                                                    base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") +"','"+
                                                                    base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        }
    }

    /// <summary>
    /// Fills the grid with all of the customer's contacts and the drop-down with every contact
    /// except the current main one, then sets which buttons are active; if the customer is not
    /// found, it closes the dialog through client script and binds nothing.
    /// </summary>
    private void BindGridView(string custkey)
    {
        Cust c = new Cust();
        // The lookup uses the view-state key, not the custkey argument; every caller passes that
        // same value.
        c = new Lorrolio.CRMS.BLL.CustomerResource.CustBLL().SearchCustByKey(ViewState["custkey"].ToString());

        if (c == null)
        {
            this.ExecuteClientFunction("CloseWindow2()");
            return;
        }

        DataTable dt = contactManbll.GetList(custkey);

        if (dt != null)
        {
            ddlContacts.DataTextField = "CCM_NAME";
            ddlContacts.DataValueField = "CCM_KEY";
            // The drop-down is bound to a separate copy, so removing the main contact from it
            // leaves the grid, bound to dt below, complete.
            DataTable copy = dt.DefaultView.ToTable();
            foreach (DataRow item in copy.Rows)
            {
                // Only the first row whose flag reads "true" in any letter case is removed, and
                // the break ends the foreach at once because the row collection has just changed.
                // Example: three contacts with the second one main leave two drop-down entries.
                if (item["CCM_CHIEFLY_FG"].ToString().ToLower() == "true")
                {
                    copy.Rows.Remove(item);
                    break;
                }
            }
            ddlContacts.DataSource = copy;
            ddlContacts.DataBind();
            btnConfirm.Enabled = copy.Rows.Count == 0 ? false : true;
        }

        // This follows the confirm button's visibility, not its enabled state, so an empty
        // drop-down stays enabled while btnConfirm is visible.
        ddlContacts.Enabled = btnConfirm.Visible;

        gvContactList.DataSource = dt;
        gvContactList.DataBind();

        btnDel.Enabled = UIHelper.CtrlDeleteBtnEnable(gvContactList, "chbSelect");
    }

    protected void gvContactList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chb = e.Row.FindControl("chbSelect") as CheckBox;
            Label lblCustKey = e.Row.FindControl("lblCustKey") as Label;
            LinkButton btnLink = e.Row.FindControl("lbtnName") as LinkButton;
            Label lblKey = e.Row.FindControl("lblKey") as Label;
            Label lblIsMaster = e.Row.FindControl("lblIsMaster") as Label;
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;

            bool auth = tdAction.Visible;

            chb.Enabled = auth;

            // The main contact's checkbox is always disabled, whatever the permission, so it
            // cannot be picked for deletion; the flag may arrive as "1" or as boolean text.
            if (lblIsMaster.Text == "1" ||lblIsMaster.Text.ToLower() == "true")
            {
                chb.Enabled = false;
            }

            // The view link is attached even without permission, with a fixed 730 by 710 size
            // instead of the PageWidthHeight values.
            ShowModalDialog2(btnLink, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + lblCustKey.Text.Trim() + "&key=" + lblKey.Text.Trim(), 730, 710, true);

            if (!auth)
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = auth;
            }
            else
            {
                ShowModalDialog2(ibtnEdit, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=edit&custkey=" + lblCustKey.Text.Trim() + "&key=" + lblKey.Text.Trim(), PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
            }
        }
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        if (ViewState["custkey"] != null)
        {
            
            BindGridView(ViewState["custkey"].ToString());
            this.RefreshCustInfo(ViewState["custkey"].ToString());
        }      
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        if (ViewState["custkey"] != null)
        {
            BindGridView(ViewState["custkey"].ToString());
            this.ExecuteClientFunction("window.returnValue = true;");//刷新父窗口
        }        
    }

    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        if (ddlContacts.SelectedValue.Trim() != "" && ViewState["custkey"] != null)
        {
            CustContactMan cc =new CustContactMan();
            // The contact is looked up again first; if it no longer exists, the user is told it
            // was deleted and the dialog closes.
            if (contactManbll.GetCustContactManByKey(ddlContacts.SelectedValue.Trim()) != null)
            {
                cc.CCM_KEY = ddlContacts.SelectedValue.Trim();
                cc.CCM_CUST_KEY = ViewState["custkey"].ToString().Trim();
                cc.CCM_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
                cc.CCM_LST_MAINT_DT = DateTime.Now;
                // When SetMainContactMan returns false, nothing is shown and the grid is not
                // rebound.
                if (contactManbll.SetMainContactMan(cc) == true)
                {
                    // The contact is read back after the update, and that stored copy goes into
                    // session under ContactManMaster, the same key DelCheck writes.
                    cc = contactManbll.GetCustContactManByKey(cc.CCM_KEY);
                    Session["ContactManMaster"] = cc;                    
                    this.RefreshCustInfo(ViewState["custkey"].ToString());
                    //记录系统日志
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CUST_MORE_CONTACT, cc.CCM_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
                    BindGridView(ViewState["custkey"].ToString());
                    
                }
            }
            else
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
            }
        }
    }

    /// <summary>
    /// Deletes checked contacts in grid order and stops at the first failed delete or referenced
    /// contact; rows already deleted stay deleted, and the grid is rebound in every case.
    /// </summary>
    protected void btnDel_Click(object sender, EventArgs e)
    {
        if (ViewState["custkey"] != null)
        {
            string custKey = ViewState["custkey"].ToString();

            foreach (GridViewRow gvr in gvContactList.Rows)
            {
                CheckBox chb = (CheckBox)gvr.FindControl("chbSelect");
                if (chb != null)
                {
                    if (chb.Checked == true)
                    {
                        
                        string ccm_Key = ((Label)gvr.FindControl("lblKey")).Text;
                        LinkButton lbcm = gvr.FindControl("lbtnName") as LinkButton;

                        // DelCheck re-reads the contact, so a row that has become the main contact
                        // or no longer exists is skipped, and the loop moves to the next row.
                        if (DelCheck(ccm_Key))
                        {
                            if (contactManbll.AllowDelete(ccm_Key, custKey))
                            {
                                // Fetched before the delete so the avatar file name is still known
                                // afterwards.
                                CustContactMan cm = contactManbll.GetCustContactManByKey(ccm_Key);	
                                if (contactManbll.Delete(ccm_Key, custKey) == false)
                                {
                                    DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                                    break;
                                }

                                if (cm != null && string.IsNullOrEmpty(cm.CCM_Avatar_URL) == false)
                                {
                                    //删除原头像
                                    DeleteOldAvatar(cm.CCM_Avatar_URL);
                                }
			                    //记录系统日志   
			                    WriteBusinessLog(ConstantEnum.LogClass.CUST_MORE_CONTACT, ccm_Key, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                            }
                            else
                            {
                                // The message is filled with the name link's CommandArgument, and
                                // later checked rows are left untouched.
                                DisplayClientMessage(string.Format(this.GetMutillanguageForScript("COMMON_Data_Reference_NotDelete"),lbcm.CommandArgument));
                                break;
                            }
                        }                     
                    }
                }
            }           
            BindGridView(custKey);
            this.RefreshCustInfo(ViewState["custkey"].ToString());
        }       
    }

    private void DeleteOldAvatar(string avatarURL)
    {
        try
        {
            string path = UploadMapPath + @"/Contact/" + avatarURL;
            System.IO.FileInfo file = new System.IO.FileInfo(path);
            if (file.Exists) file.Delete();   
        }
        catch (Exception ex)
        {
            // File errors are only logged, so a file that cannot be removed never stops the loop
            // in btnDel_Click.
            LogHelper.WriteExceptionLog(ex);
        }
    }

    /// <summary>
    /// Returns true only when the contact exists and is not the main contact; for a main contact it
    /// shows a state-changed message and stores that contact in session; a missing contact returns
    /// false with no message.
    /// </summary>
    private bool DelCheck(string ccmKey)
    {
        CustContactMan cc = new CustContactMan();
        cc = contactManbll.GetCustContactManByKey(ccmKey);

        if (cc != null)
        {
            if (cc.CCM_CHIEFLY_FG)
            {
                DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                Session["ContactManMaster"] = cc;
                return false;
            }
            else
            return true;
        }
        else
        {
            return false;
        }
    }

    protected void lbtnName_Click(object sender, EventArgs e)
    {
        if (ViewState["custkey"] != null)
        {
            BindGridView(ViewState["custkey"].ToString());
        }
    }

    /// <summary>
    /// Takes the template column at index 3 out, then walks the user's column settings in order: a
    /// CCM_NAME setting puts that column back under the setting's header, a CUS_NM_LINE setting is
    /// dropped, and every other setting becomes a BoundField.
    /// </summary>
    protected void gvContactList_Init(object sender, EventArgs e)
    {
        base.OnInit(e);
        //设置Gridview
        gvContactList.AutoGenerateColumns = false;

        //设置项目列表
        DataTable dtSchema = swbl.GetUserSetWindowList(((int)ConstantEnum.UserControl.CUST_CONTACTS_MAN).ToString(), UserInfo.USER_ID);

        //保存客户名称字段
        DataControlField custName = gvContactList.Columns[3];
        // The markup must have the contact-name column at index 3; removing it first lets all
        // configured columns be inserted in setting order from index 3.
        gvContactList.Columns.Remove(custName);

        int headCount = 0;
        foreach (DataRow dr in dtSchema.Rows)
        {
            headCount++;            
            
            //过滤客户名称
            if (dr["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CUS_NM_LINE")
            {
                // headCount counts only the settings that are kept, so a skipped setting leaves no
                // gap in the insert positions.
                headCount--; continue;
            }

            //联系人名称显示成链接按钮字段
            if (dr["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CCM_NAME")
            {
                //设置表头名称
                custName.HeaderText = dr["SW_NAME"].ToString();  
    
                // Example: settings CUS_NM_LINE, CCM_NAME and one other field give headCount 0, 1
                // and 2, so the name column returns to index 3 and the other field goes to index
                // 4.
                gvContactList.Columns.Insert(headCount + 2, custName);
                continue;
            }
            //其它可显示字段
            BoundField bdField = new BoundField();
            //设置表头名称
            bdField.HeaderText = dr["SW_NAME"].ToString();
            //作相应绑定
            bdField.DataField = dr["SW_FIELD_SHOW"].ToString();
            if (dr["SW_FIELD_FORMAT"].ToString().Trim() != string.Empty)
            {
                bdField.DataFormatString = dr["SW_FIELD_FORMAT"].ToString();
                bdField.HtmlEncode = false;
            }
            //设置内容对齐方式
            if (dr["SW_FIELD_HALIGN"].ToString().Trim().ToUpper() == "RIGHT")
            {
                bdField.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            }
            //栏位不被截取
            bdField.HeaderStyle.Wrap = false;
            bdField.ItemStyle.Wrap = false;
            bdField.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
            bdField.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;

            bdField.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            //向GridView添加列
                gvContactList.Columns.Insert(headCount + 2, bdField);
        }
        // 将最后一列的表头边框颜色改成统一的颜色
        gvContactList.Columns[gvContactList.Columns.Count - 1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
        
    }
}
