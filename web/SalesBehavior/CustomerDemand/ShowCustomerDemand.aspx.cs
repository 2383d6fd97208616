/*
 * Shows one customer demand record read-only in a dialog, chosen by the id query value, together
 * with the customer's address, first contact, the dates and the list of attached files. On first
 * load, Page_Load checks the query right. GetInforBycustDemandKey then fills the labels and the
 * file grid, and DataBindEdit points EditInfo1 at the record's creation and maintenance columns.
 * Clicking an attachment name posts back to likFileName_Click, which streams that file from the
 * File folder as a download.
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
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerData;
using System.IO;
public partial class SalesBehavior_CustomerDemand_ShowCustomerDemand : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as already expired, so the dialog does not show a cached copy of the
        // record.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            AuthorizationReview(Lorrolio.CRMS.Common.Function.CUSTOMER_DEMAND_QUERY);
            if (Authorization.Validate(User_ID, Lorrolio.CRMS.Common.Function.CUSTOMER_DEMAND_QUERY, Lorrolio.CRMS.Common.Operate.QUERY) == false)//判断操作员是否有查询的权限；
            {
                DisplayClientMessage(string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_NO_AUTH"), "查询"));
                // Without query rights, a message is shown and a script closes the window; the
                // return skips loading the record.
                Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
                return;
            }
            // DataBindEdit runs only together with the load, because it reads the same id.
            if (Request.QueryString["id"].Trim() != "")//---得到用户窗体传递过来的id值
            {
                GetInforBycustDemandKey(Request.QueryString["id"].Trim());
                DataBindEdit();
            }
        }
    }
    private void DataBindEdit()
    {
        EditInfo1.CreateBy = "SCQ_CREATE_BY";
        EditInfo1.CreateDate = "SCQ_CREATE_DT";
        EditInfo1.EditBy = "SCQ_LST_MAINT_BY";
        EditInfo1.EditDate = "SCQ_LST_MAINT_DT";


        // Tells EditInfo1 which table and key column hold the audit fields; NoFieldValue is the
        // same id used to load the record.
        EditInfo1.TableName = "SALES_CUST_QUESTION";
        EditInfo1.NoField = "SCQ_KEY";
        EditInfo1.RowType = RowType.eNoRow;


        EditInfo1.NoFieldValue = Request.QueryString["id"].ToString();
    }
    /// <summary>
    /// 根据窗体传递过来的id得到信息并赋值到各个控件
    /// </summary>
    /// <param name="custDemandKey"></param>
    private void GetInforBycustDemandKey(string custDemandKey) //id参数
    {
        if (!string.IsNullOrEmpty(custDemandKey))
        {
            try
            {
                SalesCustQuestion custDemand = new SalesCustQuestion();
                SalesCustQuestionData custData = custDemand.GetListByDemandKey(custDemandKey);
                if (custData != null)
                {
                    tdCustDemandNo.InnerText = custData.ScqKey;
                    CustData custView = custDemand.GetCustomerByCustKey(custData.ScqCustKey);//查询客户基本信息
                    // The customer name is looked up separately; custView supplies only the
                    // address here.
                    tdCustName.InnerText = custDemand.GetCustomerNameByNo(custData.ScqCustKey.ToString());
                    tdCustAddr.InnerText = custView.CusAddrLine1.Trim();
                    using (DataTable dt = custDemand.GetCustRelationInfor(custData.ScqCustKey))
                    {
                        // Only the first contact row is shown; when there is none, the contact
                        // cells keep their markup content.
                        if (dt.Rows.Count > 0)
                        {
                            tdCustLinkMan.InnerText = dt.Rows[0]["CCM_NAME"].ToString();
                            tdLinkManTel.InnerText = dt.Rows[0]["CCM_TEL"].ToString();
                        }
                    }
                    // Placeholder dates are shown as blank: the ask date is checked against one
                    // placeholder, and the deal and result dates against another, compared as
                    // formatted strings.
                    tdAskDate.InnerText = custData.ScqQuestDt.ToString("yyyy-MM-dd") == "1900-01-01" ? "" : custData.ScqQuestDt.ToString("yyyy-MM-dd");
                    // Free text is HTML-encoded before it goes into label Text, which is rendered
                    // as markup; the InnerText cells are encoded by the control.
                    lbDescript.Text = HttpUtility.HtmlEncode(custData.ScqQuestContent.ToString());

                    tdLastDate.InnerText = custData.ScqLastDealDt.ToString("yyyy-MM-dd") == "9999-01-01" ? "" : custData.ScqLastDealDt.ToString("yyyy-MM-dd");
                    tdQestionTheme.InnerText = custData.ScqQuestTitle.ToString();
                    lbRealDate.Text = custData.ScqResultDt.ToString("yyyy-MM-dd") == "9999-01-01" ? "" : custData.ScqResultDt.ToString("yyyy-MM-dd");
                    lbSolveDecript.Text = HttpUtility.HtmlEncode(custData.ScqResultContent.ToString());
                    lbUrgency.Text = custDemand.GetDictionaryNameByNo(custData.ScqQuestLevelCd.ToString(), "urgency");

                    DataTable dtFile = custDemand.GetUpFilesBLL(custDemandKey);
                    if (dtFile != null)
                    {
                        gvShowFiles.DataSource = dtFile;
                        gvShowFiles.DataBind();
                    }
                }
            }
            catch (Exception ex)
            {
                // HandleException decides whether to rethrow; when it returns false, the page
                // shows whatever was filled before the failure.
                if (ExceptionManager.HandleException(ex, "CRMS"))
                    throw;
            }
        }
    }
    protected void gvShowFiles_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The first column shows a one-based row number: RowIndex 0 displays 1.
            e.Row.Cells[0].Text = Convert.ToString(e.Row.RowIndex + 1);
            LinkButton lik = e.Row.Cells[1].FindControl("likFileName") as LinkButton;
            TextBox urlName = e.Row.Cells[1].FindControl("txtScaURL") as TextBox;
            if (!object.Equals(lik, null) && !object.Equals(urlName, null))
            {
            }
        }
    }
    protected void likFileName_Click(object sender, EventArgs e)
    {
        LinkButton lik = sender as LinkButton;
        // The clicked link's row is found through its parent's naming container, and the stored
        // file name comes from that row's txtScaURL box.
        GridViewRow gvr = lik.Parent.NamingContainer as GridViewRow;
        TextBox urlName = gvr.Cells[1].FindControl("txtScaURL") as TextBox;
        string readURL = "";
        // The folder path is normalized to end in exactly one separator, so the prefix test below
        // cannot match a sibling folder whose name only starts the same way.
        string fileDir = Path.GetFullPath(Server.MapPath("File")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;//文件夹名称
        // GetFullPath resolves any relative segments in the stored name, so the StartsWith test
        // checks the real target; a path that resolves outside the File folder gets the not-found
        // alert.
        readURL = Path.GetFullPath(Path.Combine(fileDir, urlName.Text.Trim()));

        if (readURL.StartsWith(fileDir, StringComparison.OrdinalIgnoreCase) && System.IO.File.Exists(readURL))//判断是否存在
        {
            FileInfo fileInfo = new FileInfo(readURL);
            Response.Clear();
            Response.ClearHeaders();
            Response.Buffer = false;
            // The download name comes from the link text and is URL-encoded as UTF-8, so non-ASCII
            // names survive in the header.
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(System.IO.Path.GetFileName(Server.MapPath("File/" + lik.Text.Trim())), System.Text.Encoding.UTF8));
            Response.AppendHeader("Content-Length", fileInfo.Length.ToString());
            Response.ContentType = "application/octet-stream";
            Response.WriteFile(readURL);
            Response.Flush();
            // Ending the response stops page markup from being appended after the file bytes.
            Response.End();
        }
        else
        {
            Response.Write("<script langauge=javascript>alert('文件未找到!');</script>");
        }
    }
}
