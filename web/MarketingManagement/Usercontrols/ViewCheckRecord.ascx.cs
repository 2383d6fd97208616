/*
 * Shows an order's review or approval opinions on first load, fetched through
 * OrderBLL.GetOrderOpinion with OrderNo and Type kept in ViewState, and hides the record block
 * when none are found.
 */
using System;
using System.Data;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.MarketingManagement;

public partial class MarketingManagement_Usercontrols_ViewCheckRecord : UserControlBase
{
    protected HtmlGenericControl ldrecord;
    protected DataList dlRecord;
    protected HtmlGenericControl fdRecord;

    OrderBLL order = new OrderBLL();

    public string OrderNo
    {
        // Returns an empty string when unset, so the query receives "" rather than null.
        get { if (ViewState["OrderNo"] != null) { return ViewState["OrderNo"].ToString(); } else { return ""; } }
        set { this.ViewState["OrderNo"] = value; }
    }

    public string Type
    {
        get { if (ViewState["Type"] != null) { return ViewState["Type"].ToString(); } else { return ""; } }
        set { this.ViewState["Type"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {

            DataTable dt = order.GetOrderOpinion(OrderNo,Type);
            dlRecord.DataSource = dt;
            dlRecord.DataBind();
            string title = "";
            if (dt.Rows.Count > 0)
            {
                // Type "0" titles the list 审核记录; any other value, an unset one included, gives
                // 审批记录.
                if (Type == "0")
                {
                    title += " 审核记录";
                }
                else
                {
                    title += " 审批记录";
                }
                ldrecord.InnerText = title;
            }
            else
            {
                fdRecord.Visible = false;
            }
        }
    }
}
