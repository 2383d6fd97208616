/*
 * Adds or edits one RIVALPLOY row inside the DataTable kept in SessionState["RIVALPLOYD"], for the
 * rival number held in Session["Rival_NO"]. The query string picks the mode: type 1 adds a row,
 * type 2 edits the row at index, and see makes the fields read-only. Page_Load copies the chosen
 * row's keys and creation data into ViewState, and Button2_Click reads them back on postback. On
 * save it checks for duplicate titles, writes the row, stores the table back in session and closes
 * the window with a return value of 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.CustomerRival;
using Lorrolio.CRMS.BLL.CustomerRival;
using ValraLix;

public partial class CustomerRival_UpdateRivalploy : PageBase
{
    CustomerRivalDA cda = new CustomerRivalDA();
    CustomerRivalBLL cll = new CustomerRivalBLL();
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no rival number in session, a startup script shows an alert and closes the window,
        // but the rest of Page_Load still runs on the server.
        if (Session["Rival_NO"] == null)
        {

            this.RegisterStartupScript("", "<script>alert('对不起,您还没填写同行信息内容');window.close();</script>");

        }
        if (!IsPostBack)
        {
            ShowEditByInfo1.Visible = false;
            // Focusing the date box calls the client calendar() script.
            txt_dt.Attributes.Add("onfocus", "calendar();");
            // Any value of see, even an empty one, makes the form view-only and hides the
            // length-limit controls.
            if ((Request["see"]) != null)
            {
                txt_Title.ReadOnly = true;
                txt_dt.Enabled = false;
                txt_place.ReadOnly = true;
                txt_principal.ReadOnly = true;
                txt_calss.ReadOnly = true;
                txt_result.ReadOnly = true;
                txt_text.ReadOnly = true;
                Button2.Enabled = false;
                confineLength1.Visible = false;
                confineLength2.Visible = false;
            }
            // The mode is kept in ViewState so Button2_Click can read it on postback. The page
            // expects a type parameter here, because ToString is called on it directly.
            ViewState["type"] = Request["type"];
            if (ViewState["type"].ToString().Equals("2"))
            {
                // The index is a position in the session table, not a key.
                ViewState["index"] = Convert.ToInt32(Request["index"]);
                DataTable dt = SessionState["RIVALPLOYD"] as DataTable;
                DataRow row = dt.Rows[Convert.ToInt32(ViewState["index"])];
                // RIVY_NO and RIVY_ID together identify the row. They and the creation fields are
                // saved so the edited row can keep them.
                ViewState["NO"] = row["RIVY_NO"].ToString();
                ViewState["ID"] = row["RIVY_ID"].ToString();
                ViewState["RIVY_CREATE_DT"] = row["RIVY_CREATE_DT"].ToString();
                ViewState["RIVY_CREATE_BY"] = row["RIVY_CREATE_BY"].ToString();
                txt_Title.Text = row["RIVY_TITLE"].ToString();
                if (row["RIVY_DT"] != DBNull.Value)
                {
                    // The stored date is shown as a short date, so a full date-time value keeps
                    // only its date part, formatted in the server culture.
                    txt_dt.Text = Convert.ToDateTime(row["RIVY_DT"].ToString()).ToShortDateString(); 
                }
                txt_place.Text = row["RIVY_PLACE"].ToString();
                txt_principal.Text = row["RIVY_PRINCIPAL"].ToString();
                txt_calss.Text = row["RIVY_CLASS"].ToString();
                txt_result.Text = row["RIVY_RESULT"].ToString();
                txt_text.Text = row["RIVY_TEXT"].ToString();
                ShowEditByInfo1.Visible = true;
                DataBindEdit();
            }

        }
    }
    #region 填充编辑人时间信息
    /// <summary>
    /// Tells ShowEditByInfo1 which RIVALPLOY columns hold creator and editor data, and which two
    /// key columns and values locate the row. It reads ViewState NO and ID, so it can only run
    /// after Page_Load has set them.
    /// </summary>
    private void DataBindEdit()
    {
        ShowEditByInfo1.CreateBy = "RIVY_CREATE_BY";
        ShowEditByInfo1.CreateDate = "RIVY_CREATE_DT";
        ShowEditByInfo1.EditBy = "RIVY_LST_MAINT_BY";
        ShowEditByInfo1.EditDate = "RIVY_LST_MAINT_DT";
        ShowEditByInfo1.TableName = "RIVALPLOY";
        ShowEditByInfo1.NoCombinationA = "RIVY_NO";
        ShowEditByInfo1.NoCombinationAValue = ViewState["NO"].ToString();
        ShowEditByInfo1.NoCombinationB = "RIVY_ID";
        ShowEditByInfo1.NoCombinationBValue = ViewState["ID"].ToString();
    }
    #endregion
    protected void Button2_Click(object sender, EventArgs e)
    {
        // An empty or blank title returns without any message.
        if (txt_Title.Text.Trim().Length == 0)
        {
            return;            
        }
        // The 500-character limit is checked on the untrimmed text.
        if (txt_text.Text.Length>500)
        {
            alert.Text = "内容过长";
            return;
        }
        alert.Visible = false;
        DataTable dt = SessionState["RIVALPLOYD"] as DataTable;
       
        if (ViewState["type"].ToString().Equals("1"))
        {
            // A new row passes an empty ID to distinctValue, while the edit branch passes the
            // row's own ID.
            if (cll.distinctValue(dt, txt_Title.Text,""))
            {
                DisplayClientMessage("重复的活动名");
                return; 
            }
            // A second duplicate check is made through cll.IsExistsRivalployBLL with the rival
            // number and title.
            if (cll.IsExistsRivalployBLL(Session["Rival_NO"].ToString(), "", txt_Title.Text))
            {
                DisplayClientMessage("已存在重复的产品名,此产品名称可能被抢录");
                return;
            }
            DataRow row = dt.NewRow();
            row["RIVY_NO"] = Session["Rival_NO"].ToString();
            // The new ID comes from cll.IsExists, computed over the current session table.
            row["RIVY_ID"] = cll.IsExists(dt);
            row["RIVY_TITLE"] = Method.FilterChar(txt_Title.Text.Trim());
            if (txt_dt.Text.Trim().Length == 0)
            {
                row["RIVY_DT"] = DBNull.Value;
            }
            else
            {
                row["RIVY_DT"] = Method.FilterChar(txt_dt.Text.Trim());
            }
            row["RIVY_PLACE"] = txt_place.Text;
            row["RIVY_PRINCIPAL"] = Method.FilterChar(txt_principal.Text.Trim());
            row["RIVY_CLASS"] = Method.FilterChar(txt_calss.Text.Trim());
            row["RIVY_TEXT"] = Method.FilterChar(txt_text.Text.Trim());
            row["RIVY_RESULT"] = Method.FilterChar(txt_result.Text.Trim());
            // A new row gets its creation data now, and its maintenance fields stay empty until it
            // is edited.
            row["RIVY_CREATE_DT"] = DateTime.Now.ToString();
            row["RIVY_CREATE_BY"] = UserInfo.EmployeeID;
            row["RIVY_LST_MAINT_DT"] = DBNull.Value;
            row["RIVY_LST_MAINT_BY"] = DBNull.Value;
            dt.Rows.Add(row);
        }
        else
        {
            // The edit branch builds a fresh row rather than changing the old one in place.
            DataRow row = dt.NewRow();
            if (cll.distinctValue(dt, txt_Title.Text, ViewState["ID"].ToString()))
            {
                DisplayClientMessage("重复的活动名");
                return;
            }
            if (cll.IsExistsRivalployBLL(ViewState["NO"].ToString(), ViewState["ID"].ToString(), txt_Title.Text))
            {
                DisplayClientMessage("已存在重复的产品名,此产品名称可能被抢录");
                return;
            }
            // The old row is removed only after both duplicate checks pass, so a rejected edit
            // leaves the table unchanged. The replacement is added at the end, so after an edit
            // the row no longer sits at its old index.
            dt.Rows.RemoveAt(Convert.ToInt32(ViewState["index"]));
            row["RIVY_NO"] = ViewState["NO"].ToString();
            row["RIVY_ID"] = ViewState["ID"].ToString();
            row["RIVY_TITLE"] = Method.FilterChar(txt_Title.Text.Trim());
            // If assigning the date text throws, for example because the column cannot take that
            // text, the date falls back to DBNull.
            try
            {
                if (txt_dt.Text.Trim().Length == 0)
                {
                    row["RIVY_DT"] = DBNull.Value;
                }
                else
                {
                    row["RIVY_DT"] = txt_dt.Text;
                }
            }
            catch
            {
                 row["RIVY_DT"] = DBNull.Value;
            }
            row["RIVY_PLACE"] =  txt_place.Text;
            row["RIVY_PRINCIPAL"] = Method.FilterChar(txt_principal.Text.Trim());
            row["RIVY_CLASS"] = Method.FilterChar(txt_calss.Text.Trim());
            row["RIVY_TEXT"] = Method.FilterChar(txt_text.Text.Trim());
            row["RIVY_RESULT"] = Method.FilterChar(txt_result.Text.Trim());
     
            // Creation data is restored from the values saved in ViewState at load, so only the
            // maintenance fields change on edit.
            row["RIVY_CREATE_DT"] = ViewState["RIVY_CREATE_DT"].ToString();
            row["RIVY_CREATE_BY"] = ViewState["RIVY_CREATE_BY"].ToString();
            row["RIVY_LST_MAINT_DT"] = DateTime.Now.ToString();
            row["RIVY_LST_MAINT_BY"] = UserInfo.EmployeeID;
            dt.Rows.Add(row);
        }
        // The table is put back under the same session key for the calling page to read.
        SessionState["RIVALPLOYD"] = dt;
        // window.returnValue=1 tells the opener that a change was saved before the dialog closes.
        Page.ClientScript.RegisterStartupScript(GetType(), "key", "<script>window.returnValue=1;window.close();</script>");
    }  
}
