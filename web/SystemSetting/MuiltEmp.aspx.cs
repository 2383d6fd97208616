/*
 * Maintains a list of employees chosen for a relation class, relation key and select type taken
 * from the query string. The list lives in ViewState through SelectedList. It starts from the
 * session entry named by sessionName, or is loaded by msBl.GetSelectModels when that entry is
 * empty. Add merges the Hashtable in Session["SearchEmp"] into the list, skipping keys already
 * present, then sorts by name. Delete removes the checked rows. Confirm hands the list back
 * through Session["MultiSelect"] and closes the window. When op is "0" the page is view-only.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;

public partial class SystemSetting_MuiltEmp : PageBase
{
    private EmployeeBL empbll = new EmployeeBL();
    private MuiltSelectBL msBl = new MuiltSelectBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Clears any result left by an earlier use of this dialog, so the caller cannot read a
            // stale list before Confirm sets a new one.
            Session.Remove("MultiSelect");
            InitMutilLanguage();

            // View-only mode: hiding the three buttons and the checkbox column 0 leaves no way to
            // change the list.
            if (Request["op"] != null && Request["op"].ToString() == "0")
            {
                btnAdd.Visible = false;
                btnDel.Visible = false;
                btnConfirm.Visible = false;
                gvShow.Columns[0].Visible = false;
            }

            // Kept in hidden fields so they survive postbacks and can be stamped onto every entry
            // added later in btnAdd_Click.
            if (Request.QueryString["MsRalationClass"] != null)
            {
                hfMsRalationClass.Value = Request.QueryString["MsRalationClass"].ToUpper();
            }
            if (Request.QueryString["MsRalationKey"] != null)
            {
                hfMsRalationKey.Value = Request.QueryString["MsRalationKey"].ToUpper();
            }
            // A value of "0" is ignored, which leaves the hidden field at its markup default.
            if (Request.QueryString["MsSelectType"] != null && Request.QueryString["MsSelectType"] != "0")
            {
                hfMsSelectType.Value = Request.QueryString["MsSelectType"];
            }

            // Without sessionName, SelectedList stays null and the grid binds empty. A session
            // entry that is present is used even if it holds an empty list.
            if (Request.QueryString["sessionName"] != null)
            {
                string sessionName = Request.QueryString["sessionName"];
                if (Session[sessionName] != null)
                {
                    SelectedList = Session[sessionName] as List<MultiSelect>;
                }
                else
                {
                    SelectedList = msBl.GetSelectModels(hfMsRalationClass.Value, hfMsRalationKey.Value, Method.FixToInt(hfMsSelectType.Value));
                }
            }

            BindGrid();
            btnDel.Attributes["onclick"] = "return ShowConfirm('" + gvShow.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            // btnAdd_Click later reads Session["SearchEmp"], which this handler expects the
            // multi-select picker to fill.
            ShowModalDialog2(btnAdd, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee.aspx?SearchType=multi", 863, 650, true);
        }
    }

    private void BindGrid()
    {
        gvShow.DataSource = SelectedList;
        gvShow.DataBind();
        // Delete is enabled according to the grid's chbSelect checkboxes, so it is re-evaluated
        // after every rebind.
        btnDel.Enabled = UIHelper.CtrlDeleteBtnEnable(gvShow, "chbSelect");
    }

    private void InitMutilLanguage()
    {
        gvShow.Columns[1].HeaderText = GetMutillanguage("SystemSetting_EmpName");
        gvShow.Columns[2].HeaderText = GetMutillanguage("SystemSetting_EmpNo");
        gvShow.Columns[3].HeaderText = GetMutillanguage("SystemSetting_Dept");
    }

    /// <summary>
    /// Stored in ViewState, so the list round-trips with the page and MultiSelect must be
    /// serializable; it is null until first assigned.
    /// </summary>
    private List<MultiSelect> SelectedList
    {
        get
        {
            if (ViewState["SelectedList"] != null)
            {
                return ViewState["SelectedList"] as List<MultiSelect>;
            }
            return null;
        }
        set
        {
            ViewState["SelectedList"] = value;
        }
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        if (Session["SearchEmp"] != null)
        {
            bool isAdded = false;
            Hashtable searchEmp = Session["SearchEmp"] as Hashtable;
            if (SelectedList == null)
            {
                SelectedList = new List<MultiSelect>();
            }

            // Duplicates are found by comparing the hashtable key with MS_SELECT_KEY, which new
            // entries take from EMP_EMP_NO. Picking the same employee twice therefore adds them
            // once.
            foreach (DictionaryEntry item in searchEmp)
            {
                if (!SelectedList.Exists(m => m.MS_SELECT_KEY == item.Key.ToString()))
                {
                    EMPLOYEE emp = item.Value as EMPLOYEE;
                    MultiSelect ms = new MultiSelect();
                    ms.MS_RALATION_CLASS = hfMsRalationClass.Value;
                    ms.MS_RALATION_KEY = hfMsRalationKey.Value;
                    ms.MS_SELECT_TYPE = Convert.ToInt32(hfMsSelectType.Value);
                    ms.MS_SELECT_KEY = emp.EMP_EMP_NO;
                    ms.MS_SELECT_NM = emp.EMP_NAME;
                    ms.MS_SELECT_EMAIL = emp.EMP_EMAIL;
                    ms.MS_SELECT_DEPT = emp.EMP_DEPT_TEXT;
                    ms.MS_SELECT_STATE = emp.USER_STATE_CD;
                    SelectedList.Add(ms);
                    isAdded = true;
                }
            }

            if (isAdded)
            {
                // Sorting runs only when isAdded is true, so SelectedList[0] always exists here.
                // The comparer orders entries by MS_SELECT_NM ascending.
                Reverser<MultiSelect> reverser = new Reverser<MultiSelect>(SelectedList[0].GetType(), "MS_SELECT_NM", ReverserInfo.Direction.ASC);
                SelectedList.Sort(reverser);
                BindGrid();
            }

            // Removing the picker result means a later click with no new picks finds no session
            // entry and does nothing.
            Session.Remove("SearchEmp");
        }
    }

    protected void btnDel_Click(object sender, EventArgs e)
    {
        bool isDeleted = false;
        // Rows are matched to entries by the key in lblkey rather than by position, so removing
        // entries during the loop does not shift later matches.
        foreach (GridViewRow gvr in gvShow.Rows)
        {
            CheckBox chbSelect = gvr.FindControl("chbSelect") as CheckBox;
            if (chbSelect != null && chbSelect.Checked)
            {
                Label lblkey = gvr.FindControl("lblkey") as Label;
                if (lblkey != null)
                {
                    string empKey = lblkey.Text;
                    MultiSelect ms = SelectedList.Find(m => m.MS_SELECT_KEY == empKey);
                    SelectedList.Remove(ms);
                    isDeleted = true;
                }
            }
        }

        if (isDeleted)
        {
            BindGrid();
        }
    }

    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        // The caller receives the list through the session entry cleared on first load, and the
        // ViewState copy is dropped before the window closes.
        Session["MultiSelect"] = SelectedList;
        ViewState.Remove("SelectedList");
        ExecuteClientFunction("CloseWindow()");
    }
}
