/*
 * The first request loads the link type list and, when editing, prefills the form from the chosen
 * row of the session table. The button applies the form to a new row or to the existing row and
 * stores the table back in SessionState. It then closes the dialog with a return value of 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.CustomerRival;
using Lorrolio.CRMS.BLL.CustomerRival;

/// <summary>
/// 同行联系方式 (AddRivalinfo 的对话框)：type=1 增加一行，type=2&amp;index=N 修改第 N 行；改的是 AddRivalinfo 保存时写入的 SessionState["RIVALLINKD"]
/// </summary>
public partial class CustomerRival_UpdateRivallink : PageBase
{
    CustomerRivalDA cda = new CustomerRivalDA();
    CustomerRivalBLL cll = new CustomerRivalBLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without Rival_NO in session, an alert-and-close script is registered, but the rest of
        // the load still runs.
        if (Session["Rival_NO"] == null)
        {
            RegisterStartupScript("", "<script>alert('对不起,您还没填写同行信息内容');window.close();</script>");
        }

        if (!IsPostBack)
        {
            ddl_Ltype.DataSource = cda.getLinkType();
            ddl_Ltype.DataTextField = "CDE_CODE_DESCR";
            ddl_Ltype.DataValueField = "CDE_CODE";
            ddl_Ltype.DataBind();
            // type is copied into view state so the click handler still knows the mode after
            // postback; a missing type makes the ToString call throw.
            ViewState["type"] = Request["type"];
            if (ViewState["type"].ToString().Equals("2"))
            {
                ViewState["index"] = Convert.ToInt32(Request["index"]);
                DataTable dt = SessionState["RIVALLINKD"] as DataTable;
                DataRow dr = dt.Rows[Convert.ToInt32(ViewState["index"])];
                // The stored type code is selected only if the list contains it; otherwise the
                // list keeps its first item selected.
                ListItem item = ddl_Ltype.Items.FindByValue(dr["RIVL_TYPE_CD"].ToString());
                if (item != null)
                {
                    ddl_Ltype.SelectedValue = item.Value;
                }
                txt_Lvalue.Text = dr["RIVL_VALUE"].ToString();
                // The default flag is stored as 是 or 否, so only 是 ticks the box.
                chk_default.Checked = dr["RIVL_DEFAULT"].ToString() == "是";
            }
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // An empty value returns without a message and leaves the dialog open.
        if (this.txt_Lvalue.Text.Trim().Length == 0)
        {
            return;
        }
        DataTable dt = SessionState["RIVALLINKD"] as DataTable;
        DataRow dr;
        // Any type other than 1 takes the edit path, using the index saved in view state on load.
        if (ViewState["type"].ToString().Equals("1"))
        {
            dr = dt.NewRow();
            dr["RIVL_NO"] = Session["Rival_NO"].ToString();
            dr["RIVL_ID"] = cll.IsExists(dt);
            dr["RIVL_CREATE_DT"] = DateTime.Now.ToString();
            dr["RIVL_CREATE_BY"] = UserInfo.EmployeeID;
            dr["RIVL_LST_MAINT_DT"] = System.DBNull.Value;
            dr["RIVL_LST_MAINT_BY"] = System.DBNull.Value;
            dt.Rows.Add(dr);
        }
        else
        {
            // 修改：其余栏位改写，建立人与时间不变
            dr = dt.Rows[Convert.ToInt32(ViewState["index"])];
            dr["RIVL_LST_MAINT_DT"] = DateTime.Now.ToString();
            dr["RIVL_LST_MAINT_BY"] = UserInfo.EmployeeID;
        }
        // These three fields are written for both new and edited rows.
        dr["RIVL_TYPE_CD"] = ddl_Ltype.SelectedValue;
        dr["RIVL_VALUE"] = Method.FilterChar(txt_Lvalue.Text.Trim());
        dr["RIVL_DEFAULT"] = chk_default.Checked ? "是" : "否";
        // Writes the table back to SessionState; the script then sets window.returnValue to 1 and
        // closes the dialog.
        SessionState["RIVALLINKD"] = dt;
        Page.ClientScript.RegisterStartupScript(GetType(), "key", "<script>window.returnValue=1;window.close();</script>");
    }
}
