/*
 * Adds one plan or task for the signed-in employee, along with the list of responsible colleagues.
 * On first load the status and priority drop-downs are filled from code tables. Colleagues chosen
 * in a client picker arrive as comma-separated names and numbers in two hidden fields, and a
 * postback copies them into the list box. Save builds one MY_TASK row and one MY_TASK_EMP_REL row
 * and passes both to myTask.Add, then clears the form so another entry can be made.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public class AddPlanOrTask : global::PageBase, IRequiresSessionState
{
    protected System.Web.UI.WebControls.TextBox txtTheme;
    protected System.Web.UI.HtmlControls.HtmlInputText txtStartDate;
    protected System.Web.UI.HtmlControls.HtmlInputText txtEndDate;
    protected System.Web.UI.WebControls.DropDownList ddlState;
    protected System.Web.UI.WebControls.DropDownList ddlPriority;
    protected System.Web.UI.WebControls.TextBox txtContent;
    protected System.Web.UI.WebControls.ListBox lib_ResponsMen;
    protected System.Web.UI.WebControls.TextBox txtMemo;
    protected System.Web.UI.HtmlControls.HtmlInputText txtResponsMen;
    protected System.Web.UI.WebControls.Button btnSelectMen;
    protected System.Web.UI.WebControls.Button btn_DelResponsMen;
    protected System.Web.UI.WebControls.ImageButton ibtnSeletEmp;
    protected System.Web.UI.HtmlControls.HtmlInputHidden inpHidEmpNo;
    protected System.Web.UI.HtmlControls.HtmlInputHidden inpHidEmpName;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

          /// <summary>
          /// Typed access to the request's profile and application object, both cast from the
          /// current HttpContext.
          /// </summary>
          protected new System.Web.Profile.DefaultProfile Profile
          {
              get
              {
                  return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
              }
          }
          
          protected ASP.Global ApplicationInstance
          {
              get
              {
                  return ((ASP.Global)(this.Context.ApplicationInstance));
              }
          }
          
#region 事件处理
    protected void Page_Load(object sender, EventArgs e)
    {
        //检查审核是否通过
        AuthorizationReview(Lorrolio.CRMS.Common.Function.STUD_MY_PLAN);
        // The append permission is checked only when an employee ID is present. A failed check
        // returns before the drop-downs are bound and before the save button gets its client
        // handler.
        if (!string.IsNullOrEmpty(this.UserInfo.EmployeeID))
        {
            if (!Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Lorrolio.CRMS.Common.Function.STUD_MY_PLAN, Lorrolio.CRMS.Common.Operate.APPEND))
            {
                return;
            }

        }
        if (!this.Page.IsPostBack)
        {
            ddlBind();
        }
        // Set on every request so the client CheckForm runs before each save postback; a false
        // return cancels the submit.
        this.btnSave.Attributes["onclick"] = "return CheckForm()";
    }
    #region 下拉框绑定
    private void ddlBind()
    {
        Lorrolio.CRMS.BLL.SystemSetting.CodeDescription code = new Lorrolio.CRMS.BLL.SystemSetting.CodeDescription();
        // Code descriptions are fetched in the current language; the displayed text is
        // CDE_CODE_DESCR and the stored value is CDE_CODE.
        this.ddlState.DataSource = code.GetCodeDescrByTypeID("STD_FINISH_STAT_CD", Lorrolio.CRMS.Common.MutiLanguageHelper.GetCurrentLangID());
        this.ddlState.DataTextField = "CDE_CODE_DESCR";
        this.ddlState.DataValueField = "CDE_CODE";
        this.ddlState.DataBind();
        this.ddlPriority.DataSource = code.GetCodeDescrByTypeID("STD_PRIORITY", Lorrolio.CRMS.Common.MutiLanguageHelper.GetCurrentLangID());
        this.ddlPriority.DataTextField = "CDE_CODE_DESCR";
        this.ddlPriority.DataValueField = "CDE_CODE";
        this.ddlPriority.DataBind();
    }
    #endregion
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string mtMaintBy = "";

        mtMaintBy = UserInfo.EmployeeID;
        // Permission is checked again at save time, so a postback without append rights does
        // nothing.
        if (Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Lorrolio.CRMS.Common.Function.STUD_MY_PLAN, Lorrolio.CRMS.Common.Operate.APPEND))
        {
            Lorrolio.CRMS.BLL.Studio.myTask task = new Lorrolio.CRMS.BLL.Studio.myTask();
            Lorrolio.CRMS.Entities.Studio.MyTaskData mtdata = new Lorrolio.CRMS.Entities.Studio.MyTaskData();
            DataRow savedRow = mtdata.Tables["MY_TASK"].NewRow();
            // The current employee is recorded as creator, owner and last maintainer, and the
            // dates are stored as the trimmed text typed in the inputs.
            savedRow["MT_CREATE_BY"] = mtMaintBy;
            savedRow["MT_BEGIN_DT"] = this.txtStartDate.Value.Trim();
            savedRow["MT_END_DT"] = this.txtEndDate.Value.Trim();
            savedRow["MT_REMARK"] = UIHelper.CorrectText(this.txtMemo.Text.ToString());
            savedRow["MT_TITLE"] = UIHelper.CorrectText(this.txtTheme.Text.ToString());
            savedRow["MT_STATUS_CD"] = this.ddlState.SelectedValue.ToString();
            savedRow["MT_LEVEL_CD"] = this.ddlPriority.SelectedValue.ToString();
            savedRow["MT_CONTENT"] = UIHelper.CorrectText(this.txtContent.Text.ToString());
            savedRow["MT_EMP_NO"] = mtMaintBy;
            savedRow["MT_CREATE_DT"] = DateTime.Now;
            savedRow["MT_LST_MAINT_BY"] = mtMaintBy;
            savedRow["MT_LST_MAINT_DT"] = DateTime.Now;
            mtdata.Tables["MY_TASK"].Rows.Add(savedRow);

            Lorrolio.CRMS.Entities.Studio.MyTaskEmpRelData mtERdata = new Lorrolio.CRMS.Entities.Studio.MyTaskEmpRelData();
            DataRow saveeaRow = mtERdata.Tables["MY_TASK_EMP_REL"].NewRow();
            string strRM = "";
            if (this.lib_ResponsMen.Items.Count != 0)
            {
                // Each responsible employee number is followed by a comma, so items E1 and E2 give
                // "E1,E2," and an empty list gives an empty string.
                for (int i = 0; i < this.lib_ResponsMen.Items.Count; i++)
                {
                    strRM = strRM + this.lib_ResponsMen.Items[i].Value + ",";
                }
            }
            saveeaRow["MTER_EMP_NO"] = strRM;
            // The relation row's task key comes from task.GetMaxId(), read while the rows are
            // being built and before task.Add is called.
            saveeaRow["MTER_MT_KEY"] = task.GetMaxId();
            mtERdata.Tables["MY_TASK_EMP_REL"].Rows.Add(saveeaRow);
            try
            {
                task.Add(mtdata, mtERdata);
                
           
                this.ExecuteClientFunction("AddContinueConfirm('计划或任务',2)");

                ClearControl();
            }
            catch (Exception ex)
            {
                // When the exception manager returns true the exception is rethrown; otherwise a
                // failure message is shown and the form keeps its input.
                if (Lorrolio.CRMS.Common.ExceptionManager.HandleException(ex, "CRMS"))
                    throw;
                this.DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_ADD_FAILURE"), "计划或任务"));
            }
        }
    }

    #region 清空重写
    private void ClearControl()
    {
        this.txtContent.Text = string.Empty;
        this.txtEndDate.Value = string.Empty;
        this.txtMemo.Text = string.Empty;
        this.txtStartDate.Value = string.Empty;
        this.txtTheme.Text = string.Empty;
       
        // SelectedIndex -1 clears the selection in both drop-downs. List items are removed from
        // the end so the earlier indexes stay valid.
        this.ddlPriority.SelectedIndex = -1;
        this.ddlState.SelectedIndex = -1;
        for (int i = this.lib_ResponsMen.Items.Count - 1; i >= 0; i--)
        {
            this.lib_ResponsMen.Items.RemoveAt(i);
        }
        // The hidden fields are emptied too, so a later picker postback starts with no colleagues
        // carried over from this entry.
        this.inpHidEmpName.Value = "";
        this.inpHidEmpNo.Value = "";
    }
    #endregion
    protected void ibtnSeletEmp_Click(object sender, ImageClickEventArgs e)
    {
        string hidEmpNo;
        string hidEmpName;
        string[] empArrName = new string[100];
        string[] empArrNo = new string[100];
        hidEmpName = this.inpHidEmpName.Value;
        hidEmpNo = this.inpHidEmpNo.Value;
        // Names and numbers are paired by position, so "NameA,NameB" with "E1,E2" yields two
        // items. An empty hidden field splits into one empty name, which the Text check skips.
        // Contains compares both text and value, so picking the same colleague again adds nothing.
        empArrName = hidEmpName.Split(',');
        empArrNo = hidEmpNo.Split(',');
        for (int i = 0; i < empArrName.Length; i++)
        {
            ListItem item = new ListItem();
            item.Text = empArrName[i].ToString();
            item.Value = empArrNo[i].ToString();
            if (item.Text != ""&&!lib_ResponsMen.Items.Contains(item))
            {
                lib_ResponsMen.Items.Add(item);
            }
        }
    }

    protected void btn_DelResponsMen_Click(object sender, EventArgs e)
    {
        // Each pass removes the first selected item, so a click with several items selected can
        // drop all of them.
        for (int i = 0; i < lib_ResponsMen.Items.Count; i++)
        {
            ListItem li = lib_ResponsMen.SelectedItem;
            lib_ResponsMen.Items.Remove(li);
        }
    }

    #region 责任人--------选择同事按钮

    /// <summary>
    /// Does the same as ibtnSeletEmp_Click: merges the picker's hidden-field lists into the
    /// responsible list box.
    /// </summary>
    protected void btnSelectMen_Click(object sender, EventArgs e)
    {
        string hidEmpNo;
        string hidEmpName;
        string[] empArrName = new string[100];
        string[] empArrNo = new string[100];
        hidEmpName = this.inpHidEmpName.Value;
        hidEmpNo = this.inpHidEmpNo.Value;
        empArrName = hidEmpName.Split(',');
        empArrNo = hidEmpNo.Split(',');
        for (int i = 0; i < empArrName.Length; i++)
        {
            ListItem item = new ListItem();
            item.Text = empArrName[i].ToString();
            item.Value = empArrNo[i].ToString();
            if (item.Text != ""&&!lib_ResponsMen.Items.Contains(item))
            {
                lib_ResponsMen.Items.Add(item);
                
            }
        }
    }
    #endregion
    #endregion
}
