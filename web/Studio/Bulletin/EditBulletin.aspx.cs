/*
 * Loads an existing bulletin into the edit form and saves changes back together with its recipient
 * list. On the first request Page_Load checks update permission, then GetListByUserId fills every
 * control from the row whose key is the "id" query value, including the recipient list for type 1.
 * btnSave_Click validates the input and rebuilds the bulletin row with MA_KEY set to that id. It
 * also builds one reader row holding all recipient values joined by commas, and passes both
 * datasets to UpdateAffiche in a single call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;

public partial class Studio_Bulletin_EditBulletin : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry tells the browser not to cache the page, so reopening it shows current
        // data.
        Response.Expires = -1;
        // 检查用户权限
        this.AuthorizationReview(Function.STUDIO_AFFICHE);

        // Data loads only on the first request, so a postback does not overwrite what the user has
        // typed.
        if (!Page.IsPostBack && !string.IsNullOrEmpty(this.User_ID))
        {
            if (!Authorization.Validate(User_ID, Function.STUDIO_AFFICHE, Operate.UPDATE))
            {
                DisplayClientMessage(string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_NO_AUTH"), "修改"));
                this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
                return;
            }

            if (Request.QueryString["id"].ToString() != "")
            {
                GetListByUserId(int.Parse(Request.QueryString["id"].ToString()));
            }
        }
        btnSave.Attributes["onclick"] = "return FormCheck();";
    }

    private void GetListByUserId(int affichId)
    {
        MyAffiche myAffiche =new MyAffiche() ;
        MyAfficheData query = new MyAfficheData();
        query = myAffiche.GetRealByAfficheId(affichId);
        // If GetRealByAfficheId returns null the form stays blank. Otherwise only the first row is
        // used.
        if (query != null)
        {
            DataRow dr = query.Tables["MY_AFFICHE"].Rows[0];
            txtContent.Text = dr["MA_CONTENT"].ToString();
            // The date box is filled only when the stored date is not the no-expiry value written
            // on save, so "no expiry" appears as an empty box.
            if (dr["MA_EFF_DT"].ToString() != "9999-1-1 0:00:00")
            {
                txtLeaveDay.Value = DateTime.Parse(dr["MA_EFF_DT"].ToString()).ToShortDateString();
            }
            // The type code is used directly as the radio list index, so code 0 selects the first
            // option and code 1 the second.
            rblType.SelectedIndex = int.Parse(dr["MA_TYPE_CD"].ToString());
            cboxIssue.Checked = dr["MA_STATUS_CD"].ToString() == "1";
            txtTheme.Text = dr["MA_TITLE"].ToString();
            inpLstEditDate.Value = DateTime.Parse(dr["MA_LST_MAINT_DT"].ToString()).ToString("yyyy-MM-dd");
            if (dr["MA_TYPE_CD"].ToString() == "1") 
            {
                pnlSelRen.Visible = true;
                // The returned string holds names and ids separated by ';', each side
                // comma-separated. For "A,B;1,2" the list gets A with value 1 and B with value 2,
                // and blank names are skipped.
                string empNameKeyList = myAffiche.GetAfficheReceiveByEmpNameIDList(int.Parse(dr["MA_KEY"].ToString()));
                string empNamelist = empNameKeyList.Split(';')[0].Trim();
                string empKeylist = empNameKeyList.Split(';')[1].Trim();
                string[] empName = empNamelist.Split(',');
                string[] empID = empKeylist.Split(',');
                for (int i = 0; i < empName.Length; i++)
                {                    
                    ListItem li = new ListItem();
                    li.Value = empID[i].ToString();
                    li.Text = empName[i].ToString();
                    if (li.Text != "")
                        lib_ResponsMen.Items.Add(li);
                }
                // hidEmployeeIds is seeded from the stored recipients so that later picker
                // postbacks start from this list.
                hidEmployeeIds.Value = myAffiche.GetAfficheReceiveNameIDList(int.Parse(dr["MA_KEY"].ToString()));
            }
            else
            {
                pnlSelRen.Visible = false;
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!Authorization.Validate(User_ID, Function.STUDIO_AFFICHE, Operate.UPDATE))
        {
            DisplayClientMessage(string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_NO_AUTH"), "修改"));
            this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
            return;
        }
        
        // Type 1 with an empty recipient list is rejected before anything is built.
        if (rblType.SelectedValue.Trim() == "1" && lib_ResponsMen.Items.Count == 0)
        {
            this.ClientScript.RegisterStartupScript(typeof(string), "al", "<script lanuaguage = javascript>alert('请选择指定人');</script>");
            return;
        }

        if (txtLeaveDay.Value != string.Empty)
        {
            // Today is rebuilt from its short date string, which gives midnight, so an entered
            // date equal to today passes and only earlier dates are refused.
            if (Convert.ToDateTime(txtLeaveDay.Value) < Convert.ToDateTime(DateTime.Now.ToShortDateString()))
            {
                DisplayClientMessage("有效日期不能小于当前日期!");
                return;
            }
        }

        string empId = this.UserInfo.EmployeeID;

        int affichId = int.Parse(Request.QueryString["id"].ToString());

        string effDate = "9999-1-1";
        if (txtLeaveDay.Value.Trim() != string.Empty)
        {
            effDate = txtLeaveDay.Value.Trim();
        }
        MyAffiche affiche = new MyAffiche();
        MyAfficheData afficheDS = new MyAfficheData();
        int status = 0;
        if (cboxIssue.Checked)
        {
            status = 1;
        }
        DataRow dr = afficheDS.Tables["MY_AFFICHE"].NewRow();
        dr["MA_CONTENT"] = UIHelper.CorrectText(txtContent.Text.Trim());
        dr["MA_CREATE_BY"] = empId;
        dr["MA_CREATE_DT"] = DateTime.Now;
        dr["MA_EFF_DT"] = effDate;
        if (status == 1)
        {
            dr["MA_ISSUE_DT"] = DateTime.Now;
        }
        dr["MA_STATUS_CD"] = status;
        dr["MA_TITLE"] = UIHelper.CorrectText(txtTheme.Text.Trim());
        dr["MA_TYPE_CD"] = int.Parse(rblType.SelectedValue.ToString());
        dr["MA_LST_MAINT_BY"] = this.UserInfo.EmployeeID;
        dr["MA_LST_MAINT_DT"] = DateTime.Now;
        // MA_KEY comes from the query string, which tells UpdateAffiche which existing bulletin to
        // overwrite.
        dr["MA_KEY"] = int.Parse(Request.QueryString["id"].ToString());

        afficheDS.Tables["MY_AFFICHE"].Rows.Add(dr);

        MyAfficheReaderRelData mydConfirm = new MyAfficheReaderRelData();
        DataRow Confirmdr = mydConfirm.Tables["MY_AFFICHE_READER_REL"].NewRow();
        Confirmdr["MARR_MA_KEY"] = Request.QueryString["id"].ToString();
        string mynews = "";
        // Every listed value is appended with a trailing comma, so two recipients 1 and 2 give
        // "1,2," in one MARR_EMP_NO field.
        for (int i = 0; i < lib_ResponsMen.Items.Count; i++)
        {
            mynews = mynews + lib_ResponsMen.Items[i].Value + ",";
        }
        Confirmdr["MARR_EMP_NO"] = mynews;
        mydConfirm.Tables["MY_AFFICHE_READER_REL"].Rows.Add(Confirmdr);

        try
        {
            // The bulletin row and the reader row are passed together, so one call updates both.
            affiche.UpdateAffiche(afficheDS, mydConfirm);
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = true;</script>");
            DisplayClientMessage(string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS"), "公告"));
            this.Page.RegisterStartupScript("close", "<script language=javascript>window.close();</script>");
        }
        catch (Exception ex)
        {
            // As in the add page, a true result from HandleException means the exception is
            // rethrown; otherwise it is swallowed.
            if (ExceptionManager.HandleException(ex, "CRMS"))
            {
                throw;
            }
        }

    }

    private void AddAfficheReaderReceive(int affichId, int reciveType, string reciveList)
    {
        switch (reciveType)
        {
            case 1:
                {
                   string[] strReceives = reciveList.Split(',');
                   for (int i = 0; i < strReceives.Length - 1; i++)
                   {
                       MyAfficheReaderRelData affichRecive = new MyAfficheReaderRelData();
                       MyAffiche affiche = new MyAffiche();
                       DataRow dr = affichRecive.Tables["MY_AFFICHE_READER_REL"].NewRow();
                       dr["MARR_MA_KEY"] = affichId;
                       dr["MARR_EMP_NO"] = reciveList;
                       affichRecive.Tables["MY_AFFICHE_READER_REL"].Rows.Add(dr);
                       affiche.AddAfficheReceive(affichRecive);
                   }
                            
                    break;
                }
        }
    }

    //获取指定对象姓名列表
    private string GetResponseMenName(int affchichId)
    {
        // Returns the recipient name list that GetAfficheReceiveNameList builds for the given
        // bulletin key.
        MyAffiche affiche = new MyAffiche();
        return affiche.GetAfficheReceiveNameList(affchichId);
    }
    
    //选择指定人员
    protected void rblType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if(rblType.Items[0].Selected)
        {
            pnlSelRen.Visible = false;
        }
        else
        {
            pnlSelRen.Visible = true;
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Cancel saves nothing and only closes the window.
        this.Page.RegisterStartupScript("close", "<script language=javascript>window.close();</script>");
    }

    //选择人员 
    protected void ibtnSearch_Click(Object sender, ImageClickEventArgs e)
    {

          string[] hidId;
          string[] hidName;
          // Names from hidEmpName become item text and ids from hidEmployeeIds become values,
          // paired by position. The loop runs over the name count, and blank names are skipped.
          hidId=this.hidEmployeeIds.Value.Split(',');
          hidName=this.hidEmpName.Value.Split(',');

          for (int i = 0; i < hidName.Length; i++)
          {
              ListItem li = new ListItem();
              li.Text = hidName[i].ToString(); 
              li.Value = hidId[i].ToString();
              if (li.Text != "")
              {
                  // Contains matches on both text and value, so a pair that is already listed is
                  // not added twice.
                  if (!lib_ResponsMen.Items.Contains(li))
                      lib_ResponsMen.Items.Add(li);
              } 

          }
    }

    //移除指定人
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Each pass removes the currently selected item, and the bound is re-read as the list
        // shrinks.
        for (int i = 0; i < this.lib_ResponsMen.Items.Count; i++)
        {
            ListItem li = this.lib_ResponsMen.SelectedItem;
            lib_ResponsMen.Items.Remove(li);
        }
    }

    protected void btnSelectMen_Click(object sender, EventArgs e)
    {

        // Repeats ibtnSearch_Click: it pairs the hidden names and ids by position and adds the new
        // non-blank pairs.
        string[] hidId;
        string[] hidName;
        hidId = this.hidEmployeeIds.Value.Split(',');
        hidName = this.hidEmpName.Value.Split(',');

        for (int i = 0; i < hidName.Length; i++)
        {
            ListItem li = new ListItem();
            li.Text = hidName[i].ToString();
            li.Value = hidId[i].ToString();
            if (li.Text != "")
            {
                if (!lib_ResponsMen.Items.Contains(li))
                    lib_ResponsMen.Items.Add(li);
            }

        }
    }
}
