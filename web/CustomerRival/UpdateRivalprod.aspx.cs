/*
 * Adds or edits one competitor product row in a DataTable kept in SessionState under "RIVALPRODD";
 * this page does not write to the database itself. On the first request, Page_Load reads the
 * "type" query value: "2" loads the row at "index" into the form and keeps its key and creation
 * fields in ViewState, and a "see" value makes the form read-only. Button1_Click validates the
 * input and runs the duplicate-name checks in CustomerRivalBLL. It then appends a new row (type
 * "1") or replaces the edited row, stores the table back and closes the window with returnValue 1.
 * The calling page must set Session["Rival_NO"] and pass "type".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.DAL.CustomerRival;
using Lorrolio.CRMS.BLL.CustomerRival;

public partial class CustomerRival_UpdateRivalprod : PageBase
{
    CustomerRivalDA cda = new CustomerRivalDA();
    /// <summary>
    /// Business object used for the duplicate-name checks and for generating RIVP_ID for new rows.
    /// </summary>
    CustomerRivalBLL cll = new CustomerRivalBLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The alert and close run in the browser, so the rest of Page_Load still executes on the
        // server for this request.
        if (Session["Rival_NO"] == null)
        {
            RegisterStartupScript("", "<script>alert('对不起,您还没填写同行信息内容');window.close();</script>");
        }

        // Field values and ViewState are only filled on the first request, so a postback keeps
        // what the user typed.
        if (!IsPostBack)
        {
            this.txt_Pmarketdate.Attributes.Add("onfocus", "calendar();");
            ShowEditByInfo1.Visible = false;
            // Any value for "see", even an empty one, puts the page into view-only mode with
            // saving disabled.
            if (Request["see"] != null)
            {
                txt_Pname.ReadOnly = true;
                txt_Ptype.ReadOnly = true;
                txt_Pspec.ReadOnly = true;
                txt_Pmode.ReadOnly = true;
                txt_Punit.ReadOnly = true;
                txt_Pprice.ReadOnly = true;
                txt_Pmerit.ReadOnly = true;
                txt_Pdefect.ReadOnly = true;
                txt_Pintro.ReadOnly = true;
                txt_Pmarketdate.Enabled = false;
                txt_Pnowcircs.ReadOnly = true;
                chk_ismain.Enabled = false;
                Button1.Enabled = false;
                this.Label1.Visible = false;
                confineLength1.Visible = false;
                confineLength2.Visible = false;
                confineLength3.Visible = false;
            }
            // Kept in ViewState so Button1_Click can tell adding ("1") from editing ("2") on
            // postback; the caller must supply it or the ToString on the next line fails.
            ViewState["type"] = Request["type"];
            if (ViewState["type"].ToString().Equals("2"))
            {
                // Position of the row in the session table; the click handler removes the row at
                // this same position.
                ViewState["index"] = Convert.ToInt32(Request["index"]);
                System.Data.DataTable dt = SessionState["RIVALPRODD"] as DataTable;
                DataRow dr = dt.Rows[Convert.ToInt32(ViewState["index"])];
                // RIVP_NO and RIVP_ID together identify the row; DataBindEdit and the edit-time
                // duplicate checks read them back from ViewState.
                ViewState["NO"] = dr["RIVP_NO"].ToString();
                ViewState["ID"] = dr["RIVP_ID"].ToString();
                // Creation stamp and author are kept so that an edit writes them back unchanged.
                ViewState["RIVP_CREATE_DT"] = dr["RIVP_CREATE_DT"].ToString();
                ViewState["RIVP_CREATE_BY"] = dr["RIVP_CREATE_BY"].ToString();
                txt_Pname.Text = dr["RIVP_NAME"].ToString();
                ViewState["RIVP_NAME"] = dr["RIVP_NAME"].ToString();
                txt_Ptype.Text = dr["RIVP_CLASS"].ToString();
                txt_Pspec.Text = dr["RIVP_SPEC"].ToString();
                txt_Pmode.Text = dr["RIVP_TYPE"].ToString();
                txt_Punit.Text = dr["RIVP_UNIT"].ToString();
                // The price is shown with two decimals, so 12.5 appears as "12.50".
                txt_Pprice.Text = Convert.ToDecimal(dr["RIVP_PRICE"]).ToString("0.00");
                txt_Pmerit.Text = dr["RIVP_MERIT"].ToString();
                txt_Pdefect.Text = dr["RIVP_FLAW"].ToString();
                txt_Pintro.Text = dr["RIVP_INTRO"].ToString();
                // The market date is optional; a DBNull value leaves the box empty, and otherwise
                // the date is shown in the current culture's short form.
                if (dr["RIVP_COME_DT"] != System.DBNull.Value)
                {
                    txt_Pmarketdate.Text = Convert.ToDateTime(dr["RIVP_COME_DT"].ToString()).ToShortDateString();
                }
                txt_Pnowcircs.Text = dr["RIVP_CUR_INTRO"].ToString();
                // The column holds one of two marker strings, the same pair Button1_Click writes
                // back.
                chk_ismain.Checked = dr["RIVP_MAIN"].ToString() == "是" ? true : false;

                ShowEditByInfo1.Visible = true;
                DataBindEdit();
            }
        }
    }

    /// <summary>
    /// Tells the ShowEditByInfo1 control which RIVALPROD columns hold the audit fields and which
    /// two key columns and values find the row; it needs ViewState NO and ID to be set first.
    /// </summary>
    private void DataBindEdit()
    {
        ShowEditByInfo1.CreateBy = "RIVP_CREATE_BY";
        ShowEditByInfo1.CreateDate = "RIVP_CREATE_DT";
        ShowEditByInfo1.EditBy = "RIVP_LST_MAINT_BY";
        ShowEditByInfo1.EditDate = "RIVP_LST_MAINT_DT";
        ShowEditByInfo1.TableName = "RIVALPROD";
        ShowEditByInfo1.NoCombinationA = "RIVP_NO";
        ShowEditByInfo1.NoCombinationAValue = ViewState["NO"].ToString();
        ShowEditByInfo1.NoCombinationB = "RIVP_ID";
        ShowEditByInfo1.NoCombinationBValue = ViewState["ID"].ToString();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {

        // An empty name ends the click silently, with no message and no save.
        if (this.txt_Pname.Text.Trim().Length == 0)
        {
            return;
        }

        // A blank price is stored as "0".
        if (this.txt_Pprice.Text.Trim().Length == 0)
        {
            txt_Pprice.Text = "0";
        }

        // The length is measured before trimming; over 500 characters the message appears in
        // Label1 and nothing is saved.
        if (txt_Pintro.Text.Length > 500)
        {
            Label1.Text = "内容过长";
            return;
        }
        else
        {
            Label1.Visible = false;
        }
        // Changes apply only to this in-memory session table, which the opening page reads after
        // the window closes.
        DataTable dt = SessionState["RIVALPRODD"] as DataTable;
        DataRow dr;
        if (ViewState["type"].ToString().Equals("1"))
        {
            // The check runs against the session table with an empty id for a new row; the
            // following check is given the rival number and the name. A true result from either
            // one stops the save with a message.
            if (cll.distinctValue(dt, Lorrolio.CRMS.Common.Method.FilterChar(txt_Pname.Text.Trim()), ""))
            {
                DisplayClientMessage("已存在重复产品名称");
                return;
            }
            //抢录
            if (cll.IsExistsRivalprodBLL(Session["Rival_NO"].ToString(), "", Lorrolio.CRMS.Common.Method.FilterChar(txt_Pname.Text.Trim())))
            {
                DisplayClientMessage("已存在重复的产品名,此产品名称可能被抢录");
                return;
            }
            dr = dt.NewRow();
            dr["RIVP_NO"] = Session["Rival_NO"].ToString();
            // The new row's id is computed from the rows already in the table.
            dr["RIVP_ID"] = cll.IsExists(dt);

            dr["RIVP_NAME"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pname.Text.Trim());
            dr["RIVP_CLASS"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Ptype.Text.Trim());
            dr["RIVP_SPEC"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pspec.Text.Trim());
            dr["RIVP_TYPE"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pmode.Text.Trim());
            dr["RIVP_UNIT"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Punit.Text.Trim());
            dr["RIVP_PRICE"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pprice.Text.Trim());
            dr["RIVP_MERIT"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pmerit.Text.Trim());
            dr["RIVP_FLAW"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pdefect.Text.Trim());
            dr["RIVP_INTRO"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pintro.Text.Trim());
            // If the column rejects the entered text as a value, the catch stores DBNull so the
            // row can still be added.
            try
            {
                if (txt_Pmarketdate.Text.Trim().Length == 0)
                {
                    dr["RIVP_COME_DT"] = System.DBNull.Value;
                }
                else
                {
                    dr["RIVP_COME_DT"] = txt_Pmarketdate.Text;
                }
            }
            catch
            {
                dr["RIVP_COME_DT"] = System.DBNull.Value;
            }
            dr["RIVP_CUR_INTRO"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pnowcircs.Text.Trim());
            dr["RIVP_MAIN"] = chk_ismain.Checked ? "是" : "否";
            // A new row gets a creation stamp and the current employee, and its last-maintenance
            // fields are null.
            dr["RIVP_CREATE_DT"] = DateTime.Now.ToString();
            dr["RIVP_CREATE_BY"] = UserInfo.EmployeeID;
            dr["RIVP_LST_MAINT_DT"] = System.DBNull.Value;
            dr["RIVP_LST_MAINT_BY"] = System.DBNull.Value;
            dt.Rows.Add(dr);
        }
        else
        {
            dr = dt.NewRow();
            // Here the raw, untrimmed and unfiltered text is checked, and the row's own id is
            // passed along with the name.
            if (cll.distinctValue(dt, txt_Pname.Text, ViewState["ID"].ToString()))
            {
                DisplayClientMessage("已存在重复产品名称");
                return;
            }
            //抢录
            if (cll.IsExistsRivalprodBLL(ViewState["NO"].ToString(), ViewState["ID"].ToString(), txt_Pname.Text))
            {
                DisplayClientMessage("已存在重复的产品名,此产品名称已被抢录");
                return;
            }
            // The old row is removed and the rebuilt row is appended, so an edited product moves
            // to the end of the table under the same NO and ID.
            dt.Rows.RemoveAt(Convert.ToInt32(ViewState["index"]));
            dr["RIVP_NO"] = ViewState["NO"].ToString();
            dr["RIVP_ID"] = ViewState["ID"].ToString();
            dr["RIVP_NAME"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pname.Text.Trim());
            dr["RIVP_CLASS"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Ptype.Text.Trim());
            dr["RIVP_SPEC"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pspec.Text.Trim());
            dr["RIVP_TYPE"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pmode.Text.Trim());
            dr["RIVP_UNIT"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Punit.Text.Trim());
            dr["RIVP_PRICE"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pprice.Text.Trim());
            dr["RIVP_MERIT"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pmerit.Text.Trim());
            dr["RIVP_FLAW"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pdefect.Text.Trim());
            dr["RIVP_INTRO"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pintro.Text.Trim());
            try
            {
                if (txt_Pmarketdate.Text.Trim().Length == 0)
                {
                    dr["RIVP_COME_DT"] = System.DBNull.Value;
                }
                else
                {
                    dr["RIVP_COME_DT"] = txt_Pmarketdate.Text;
                }
            }
            catch
            {
                dr["RIVP_COME_DT"] = System.DBNull.Value;
            }
            dr["RIVP_CUR_INTRO"] = Lorrolio.CRMS.Common.Method.FilterChar(txt_Pnowcircs.Text.Trim());
            dr["RIVP_MAIN"] = chk_ismain.Checked ? "是" : "否";
            dr["RIVP_CREATE_DT"] = ViewState["RIVP_CREATE_DT"].ToString(); ;
            dr["RIVP_CREATE_BY"] = ViewState["RIVP_CREATE_BY"].ToString();
            // An edit records the current time and employee as last maintenance.
            dr["RIVP_LST_MAINT_DT"] = DateTime.Now.ToString();
            dr["RIVP_LST_MAINT_BY"] = UserInfo.EmployeeID;
            dt.Rows.Add(dr);
        }
        SessionState["RIVALPRODD"] = dt;
        // returnValue 1 is what the opening window receives as the dialog result after a
        // successful save.
        Page.ClientScript.RegisterStartupScript(GetType(), "key", "<script>window.returnValue=1;window.close();</script>");

    }
}
