/*
 * Builds a new bulletin from the form and saves it, then stores one reader row per chosen
 * recipient when the bulletin targets specific people. Page_Load checks insert permission on the
 * first request and wires client-side validation onto the save button. btnSave_Click checks
 * permission again, validates recipients, builds a MY_AFFICHE row and saves it. It then reads the
 * key assigned on insert and passes it to AddAfficheReaderReceive. The picker handlers fill
 * lib_ResponsMen from two comma-separated hidden fields, and ClearControl resets every input so
 * another bulletin can be entered.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;

public partial class MyStudio_Bulletin_AddBulletin : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // 检查用户权限
        this.AuthorizationReview(Function.STUDIO_AFFICHE);
        // The permission check here runs only on the first request; postbacks are guarded by the
        // same check at the top of btnSave_Click.
        if (!Page.IsPostBack && !Authorization.Validate(User_ID, Function.STUDIO_AFFICHE, Operate.INSERT))
        {
            DisplayClientMessage(string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_NO_AUTH"), "新建"));
            this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
            return;
        }
        // FormCheck runs in the browser before the postback, and returning false from onclick
        // cancels the submit.
        btnSave.Attributes["onclick"] = "return FormCheck();";
       
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!Authorization.Validate(User_ID, Function.STUDIO_AFFICHE, Operate.INSERT))
        {
            DisplayClientMessage(string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_NO_AUTH"), "新建"));
            this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
            return;
        }

        //添加人信息验证
        if (rblType.SelectedValue.Trim() == "1")
        {
            // Type "1" needs recipients, and both the hidden id field and the visible list must be
            // non-empty; otherwise the alert is shown and nothing is saved.
            if (hidEmployeeIds.Value.Trim() == string.Empty)
            {
                this.ClientScript.RegisterStartupScript(typeof(string), "al", "<script lanuaguage = javascript>alert('请选择指定人');</script>");
                return;
            }
            if (lib_ResponsMen.Items.Count == 0)
            {
                this.ClientScript.RegisterStartupScript(typeof(string), "al", "<script lanuaguage = javascript>alert('请选择指定人');</script>");
                return;
            }
        }

        //获取信息接收人ID组
        ArrayList arrReceive = new ArrayList();
        // Each list item's Value is its employee number, so arrReceive holds those numbers in
        // display order.
        for (int i = 0; i < lib_ResponsMen.Items.Count; i++)
        {
            arrReceive.Add(lib_ResponsMen.Items[i].Value);
        }

        string empId = this.UserInfo.EmployeeID;

        // "9999-1-1" stands for "no expiry" and is written when the date box is blank; the edit
        // and show pages test for this value when reading the row back.
        string effDate = "9999-1-1";
        if (txtLeaveDay.Value.Trim() != string.Empty)
        {
            effDate = txtLeaveDay.Value.Trim();
        }
        MyAffiche affiche = new MyAffiche();
        MyAfficheData afficheDS = new MyAfficheData();
        int status = 0;
        // Status 1 means the issue box was ticked, and only then is MA_ISSUE_DT filled.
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
        // The selected type value is parsed as an int, so the radio list values must be numeric.
        dr["MA_TYPE_CD"] = int.Parse(rblType.SelectedValue.ToString());
        dr["MA_LST_MAINT_BY"] = empId;
        dr["MA_LST_MAINT_DT"] = DateTime.Now;

        afficheDS.Tables["MY_AFFICHE"].Rows.Add(dr);

        try
        {
            affiche.AddAffiche(afficheDS);
            // MA_KEY is read from the same row after AddAffiche returns, so the key assigned on
            // insert must already be in dr before this line runs.
            int affichId = int.Parse(dr["MA_KEY"].ToString());
            AddAfficheReaderReceive(affichId, int.Parse(rblType.SelectedValue.ToString()), arrReceive);
            // window.returnValue tells the opening window whether the save succeeded: true here,
            // false in the catch block.
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = true;</script>");
            this.ExecuteClientFunction("AddContinueConfirm('公告',1)");
            ClearControl();
        }
        catch (Exception ex)
        {
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = false;</script>");
            // When HandleException returns true the exception is rethrown; otherwise it is
            // swallowed after returnValue is set to false.
            if (ExceptionManager.HandleException(ex, "CRMS"))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Writes reader rows only for type 1; type 0 and any other value write nothing. Each non-null
    /// recipient gets its own MyAfficheReaderRelData holding one row, saved by a separate
    /// AddAfficheReceive call, so three recipients make three calls.
    /// </summary>
    private void AddAfficheReaderReceive(int affichId, int reciveType, ArrayList arrRecive)
    {
        switch (reciveType)
        {
            case 0:
                {
                    break;
                }
            case 1:
                {
                    MyAffiche affiche = new MyAffiche();
                    if (arrRecive.Count != 0)
                    {
                        for (int i = 0; i < arrRecive.Count; i++)
                        {
                            if (arrRecive[i] != null)
                            {
                                MyAfficheReaderRelData affichRecive = new MyAfficheReaderRelData();
                                DataRow dr = affichRecive.Tables["MY_AFFICHE_READER_REL"].NewRow();
                                dr["MARR_MA_KEY"] = affichId;
                                dr["MARR_EMP_NO"] = arrRecive[i].ToString();
                                affichRecive.Tables["MY_AFFICHE_READER_REL"].Rows.Add(dr);
                                affiche.AddAfficheReceive(affichRecive);
                            }
                        }
                    }
                    break;
                }
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        ClearControl();
    }

    //点击取消时清空控件的数据
    private void ClearControl()
    {
        rblType.SelectedIndex = 0;
        txtContent.Text = string.Empty;
        txtLeaveDay.Value = string.Empty;
        txtTheme.Text = string.Empty;
        cboxIssue.Checked = false;
        // Items are removed from the end so that each removal does not shift the indexes still to
        // be visited.
        for (int i = lib_ResponsMen.Items.Count - 1; i >= 0 ; i--)
        {
            lib_ResponsMen.Items.RemoveAt(i);
        }
        // Both hidden fields are blanked so the next picker postback does not re-add the previous
        // recipients.
        hidEmployeeIds.Value = "";
        hidEmployeeNOs.Value = "";
    }

    protected void rblType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The first option hides the recipient panel and any other option shows it.
        if (rblType.Items[0].Selected)
        {
            pnlSelRen.Visible = false;
        }
        else
        {
            pnlSelRen.Visible = true;
        }
    }

    //选择人员
    protected void ibtnSearch_Click(Object sender, ImageClickEventArgs e)
    {
        // The two arrays are paired by position: the entry from hidEmployeeIds becomes the item
        // text and the matching entry from hidEmployeeNOs becomes its value. For "x,y," the split
        // gives "x", "y", "", and the empty last entry is skipped by the text check.
        string[] hidId=new string[100];
        string[] hidNO = new string[100];
        hidId = this.hidEmployeeIds.Value.Split(',');
        hidNO = this.hidEmployeeNOs.Value.Split(',');

        for (int i = 0; i < hidId.Length; i++)
        {
            ListItem li = new ListItem();
            li.Text = hidId[i].ToString();
            li.Value = hidNO[i].ToString();
            if (li.Text != "")
            {
                // Contains matches on both text and value, so a pair that is already listed is not
                // added again.
                if (!lib_ResponsMen.Items.Contains(li))
                    lib_ResponsMen.Items.Add(li);
            }

        }
    }

    //移除指定人
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Each pass removes whatever SelectedItem returns at that moment. Count is read again on
        // every pass, so the loop ends once i reaches the shrinking count.
        for (int i = 0; i < this.lib_ResponsMen.Items.Count; i++)
        {
            ListItem li = this.lib_ResponsMen.SelectedItem;
            lib_ResponsMen.Items.Remove(li);
        }
    }

    protected void btnSelectMen_Click(object sender, EventArgs e)
    {
        // Does the same work as ibtnSearch_Click: it pairs the hidden id and number lists by
        // position and adds each new non-blank pair.
        string[] hidId = new string[100];
        string[] hidNO = new string[100];
        hidId = this.hidEmployeeIds.Value.Split(',');
        hidNO = this.hidEmployeeNOs.Value.Split(',');

        for (int i = 0; i < hidId.Length; i++)
        {
            ListItem li = new ListItem();
            li.Text = hidId[i].ToString();
            li.Value = hidNO[i].ToString();
            if (li.Text != "")
            {
                if (!lib_ResponsMen.Items.Contains(li))
                    lib_ResponsMen.Items.Add(li);
            }

        }
    }
}
