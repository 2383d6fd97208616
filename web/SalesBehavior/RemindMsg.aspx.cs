/*
 * Lists the current employee's reminders in a grid. A hidden field on each row marks the row as an
 * activity (1) or a memo (2). Row binding points each row's link at the matching detail dialog.
 * The clear button switches off that record's reminder flag and rebinds the grid, so the cleared
 * row disappears only if GetRemindList no longer returns it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;


public class SalesBehavior_RemindMsg : PageBase
{
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvActivity;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitMultiLanguage();
            BindGridView();
        }

    }

    /// <summary>
    /// 公共多语言控制
    /// </summary>
    private void InitMultiLanguage()
    {
        // The headers are set by column index, so they depend on the column order in the page
        // markup.
        gvActivity.Columns[0].HeaderText = GetMutillanguage("Studio_Title");
        gvActivity.Columns[1].HeaderText = GetMutillanguage("CustomerService_Date");
    }

    #region 绑定
    private void BindGridView()
    {
        // Runs on the first load and again after each clear, always for the logged-in employee.
        gvActivity.DataSource = new RemindBL().GetRemindList(UserInfo.EMP_EMP_NO);
        gvActivity.DataBind();

    }
    #endregion

    protected void gvActivity_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows are handled; controls are looked up by ID and skipped when absent, and
        // types other than 1 and 2 get no dialog.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lnkActKey = e.Row.FindControl("lnkActKey") as LinkButton;
            HiddenField hfReletaTypeCD = e.Row.FindControl("hfReletaTypeCD") as HiddenField;

            ImageButton ibtnClear = e.Row.FindControl("ibtnClear") as ImageButton;
            if (ibtnClear != null) ibtnClear.AlternateText = GetMutillanguage("Activity_ClearRemind");
            if (hfReletaTypeCD != null)
            {
                int reletaType = Lorrolio.CRMS.Common.Method.FixToInt(hfReletaTypeCD.Value);
                switch (reletaType)
                {
                    case 1:
                        if (lnkActKey != null)
                        {
                            ShowModalDialog2(lnkActKey, "SMENUFUNC_MENUTEXT_10003_10", "SalesBehavior/ActivityInfo.aspx?op=0&ACT_KEY=" + lnkActKey.CommandArgument, 750, 715);
                        }
                        break;
                    case 2:
                        if (lnkActKey != null)
                        {
                            ShowModalDialog2(lnkActKey, "Studio_Memo", "Studio/MemoInfo.aspx?op=0&key=" + lnkActKey.CommandArgument, 560, 340);
                        }
                        break;
                }

            }

        }
    }

    protected void gvActivity_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        if (e.CommandName.Equals("clear"))
        {
            // The row is reached as the button's grandparent, which assumes the button sits
            // directly in a cell of the row.
            GridViewRow gvr = (GridViewRow)((ImageButton)e.CommandSource).Parent.Parent;
            if (gvr != null)
            {
                LinkButton lnkActKey = gvr.FindControl("lnkActKey") as LinkButton;
                HiddenField hfReletaTypeCD = gvr.FindControl("hfReletaTypeCD") as HiddenField;
                // The link's CommandArgument holds the key of the activity or memo.
                string strCompanyKey = lnkActKey.CommandArgument;

                if (hfReletaTypeCD != null)
                {
                    // The record is loaded by type and its reminder flag cleared; a missing record
                    // is skipped, and the grid is rebound whenever the type field exists.
                    int reletaType = Lorrolio.CRMS.Common.Method.FixToInt(hfReletaTypeCD.Value);
                    switch (reletaType)
                    {
                        case 1:
                            ActivityBL bll = new ActivityBL();
                            Activity item = bll.GetModel(strCompanyKey);
                            if (item != null)
                            {
                                item.ActRemindFg = false;
                                bll.Update(item);
                            }
                            break;
                        case 2:
                            Lorrolio.CRMS.BLL.Studio.MemoBL memoBll = new Lorrolio.CRMS.BLL.Studio.MemoBL();
                            Lorrolio.CRMS.Entities.Studio.Memo memo = memoBll.GetModel(strCompanyKey);
                            if (memo != null)
                            {
                                memo.MEMO_RemindFg = false;
                                memoBll.Update(memo);
                            }
                            break;
                    }


                    BindGridView();
                }


            }
        }


    }
}
