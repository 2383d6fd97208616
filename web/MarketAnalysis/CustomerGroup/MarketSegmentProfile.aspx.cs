/*
 * Shows one customer segment in a pop-up window and lets the user rename it, count the customers
 * it selects and page through them. The query string picks the source. ActionMode "DataBase" loads
 * the segment by key through CustomerGroupBA. ActionMode "Buffer" reads it from a segment list
 * kept in Session, where skey is a position in that list and SegmentType chooses which Session
 * list. Page_Load fills the fields and the grid on the first request, and every postback re-reads
 * the Session list because page fields are rebuilt for each request. After a successful rename,
 * Session["IsModify"] is set to "1" and the window closes itself.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.Entities.CustomerGroupData;
using Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.DAL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.Common;
using ValraLix;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;

/// <summary>
/// 功能描述：市场细分片段查看页面的逻辑代码； 
/// </summary>
public partial class MarketSegmentProfile : PageBase
{
    private CustomerGroupBA bal = new CustomerGroupBA();
    /// <summary>
    /// Customer rows for the grid. Every gvCustListBind call refills them and also copies them into
    /// ViewState["DataSource"].
    /// </summary>
    private DataTable dtCustData = null;//保存数据的DataTable

    /// <summary>
    /// The segment InitData displays. It is only loaded on the first request, so on postbacks it is
    /// a fresh empty object.
    /// </summary>
    private CustomerGroupData curMarketSegment = new CustomerGroupData();
    /// <summary>
    /// The Session-held segment list used in Buffer mode. It stays null when SegmentType is neither
    /// "1" nor "2" or the Session entry is missing; Buffer lookups then throw, and the catch blocks
    /// show the exception message.
    /// </summary>
    private colMarketSegment curSegments = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!Page.IsPostBack)
            {
                // The query values are copied into ViewState so postback handlers read the same
                // mode, key and segment type. SegmentType is read through Request[...], which also
                // searches form fields and cookies, and its ToString() throws if the value is
                // absent.
                ViewState["ActionMode"] = Request.QueryString["ActionMode"];
                ViewState["skey"] = Request.QueryString["skey"];
                ViewState["SegmentType"] = Request["SegmentType"].ToString();
                // Cleared on first load, so "1" later means btnUpdate_Click saved a change during
                // this visit.
                Session["IsModify"] = string.Empty;

                if (ViewState["SegmentType"].ToString() == "1")
                {
                    if (Session["globalSegments"] != null)
                    {
                        curSegments = (colMarketSegment)(Session["globalSegments"]);
                    }
                    else
                    {
                        curSegments = null;
                    }
                }
                else if (ViewState["SegmentType"].ToString() == "2")
                {
                    if (Session["globalSubSegments"] != null)
                    {
                        curSegments = (colMarketSegment)(Session["globalSubSegments"]);
                    }
                    else
                    {
                        curSegments = null;
                    }
                }

                // Example: ActionMode=Buffer&skey=2 takes the third segment of the chosen Session
                // list, while ActionMode=DataBase&skey=2 fetches the record whose key is "2". Any
                // other mode only queues a script that closes the window; InitData and the grid
                // binding still run on the empty segment.
                switch (ViewState["ActionMode"].ToString())
                {
                    case "Buffer":
                        curMarketSegment = curSegments[
                            Convert.ToInt32(ViewState["skey"].ToString())];
                        break;
                    case "DataBase":
                        curMarketSegment = bal.GetCustomerGroupbyKey(ViewState["skey"].ToString());
                        break;
                    default:
                        ClientScript.RegisterStartupScript(typeof(string), "close", "<script>window.close();</script>");
                        break;
                }
                InitData();
                gvCustListBind();
            }
            else
            {
                // Restores the Session list on each postback so that ExistsDesc, btnUpdate_Click
                // and GetSegmentSql can index into it.
                curSegments = (colMarketSegment)(ViewState["SegmentType"].ToString() == "1" ? Session["globalSegments"]
                    : ViewState["SegmentType"].ToString() == "2" ? Session["globalSubSegments"] : null);
            }
        }
        catch (Exception Ex)
        {
            DisplayClientMessage(Ex.Message);
        }
    }
    /// <summary>
    /// Copies the segment's description, expression and SQL into the text boxes. It also points the
    /// EdInfo control at the CUSTOMER_GROUP row by naming its key column, the key value and the
    /// creation and maintenance columns.
    /// </summary>
    public void InitData()
    {
        txtCustGrpDesc.Text = curMarketSegment.CgGrpDesc;
        txtExpression.Text = curMarketSegment.CgExpression;
        txtSQL.Text = curMarketSegment.CgSql;
        EdInfo.TableName = "CUSTOMER_GROUP";
        EdInfo.NoField = "CG_CUST_GRP_KEY";
        EdInfo.NoFieldValue = ViewState["skey"].ToString();
        EdInfo.CreateBy = "CG_CREATE_BY";
        EdInfo.CreateDate = "CG_CREATE_DT";
        EdInfo.EditBy = "CG_LAST_MAINT_BY";
        EdInfo.EditDate = "CG_LAST_MAINT_DT";
        EdInfo.RowType = RowType.Dimension;
        EdInfo.LabelStyle = "";
    }
    /// <summary>
    /// 绑定数据到显示的DataGrid上
    /// </summary>
    public void gvCustListBind()
    {
        try
        {
            // The mode decides the data source: a database query by segment key, or the business
            // layer working on the buffered list at index skey. Any other mode leaves dtCustData
            // null, so the Rows access throws and the catch shows the message.
            if (ViewState["ActionMode"].ToString() == "DataBase")
            {
                dtCustData = bal.GetCustbySegmentKey(Request["skey"]);
            }
            else if (ViewState["ActionMode"].ToString() == "Buffer")
            {
                dtCustData = bal.GetCustbySegmentIndex(curSegments,
                    Convert.ToInt32( Request["skey"].ToString()));
            }
            gvCustList.DataSource = dtCustData;
            gvCustList.DataBind();
            ViewState["DataSource"] = dtCustData;

            // The count label and the pager's record count use the full row total, not one page.
            // The pager takes the grid's page size so both split pages the same way.
            lblCount.Text = Convert.ToString(dtCustData.Rows.Count);

            pagerItem.PageSize = gvCustList.PageSize;
            pagerItem.RecordCount = dtCustData.Rows.Count;
        }
        catch (Exception Ex)
        {
            DisplayClientMessage(Ex.Message);
        }
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            // The empty check trims the text. The DataBase path saves the trimmed name, while the
            // Buffer path stores the text as typed.
            if (txtCustGrpDesc.Text.Trim() == string.Empty)
            {
                DisplayClientMessage("请输入名称!");
                txtCustGrpDesc.Focus();
                return;
            }
            if (ViewState["ActionMode"].ToString() == "DataBase")
            {
                if (bal.ExistsDesc(txtCustGrpDesc.Text.Trim(), ViewState["SegmentType"].ToString(),
                    ViewState["skey"].ToString()))
                {
                    DisplayClientMessage("该分割点名称已经存在!");
                    txtCustGrpDesc.Focus();
                    return;
                }
                bal.UpdateCustGroupByKey(txtCustGrpDesc.Text.Trim(), Request["skey"], UserInfo.EmployeeID);
            }
            else if (ViewState["ActionMode"].ToString() == "Buffer")
            {
                if (ExistsDesc(txtCustGrpDesc.Text,Convert.ToInt32(ViewState["skey"].ToString())))
                {
                    DisplayClientMessage("该分割点名称已经存在!");
                    txtCustGrpDesc.Focus();
                    return;
                }
                // Buffer mode changes only the object held in the Session list; nothing is written
                // to the database here.
                curSegments[Convert.ToInt32(Request["skey"].ToString())].CgGrpDesc = txtCustGrpDesc.Text;
            }
            Session["IsModify"] = "1";
            ClientScript.RegisterStartupScript(typeof(string), "close", "<script>window.close();</script>");
        }
        catch (Exception Ex)
        {
            DisplayClientMessage(Ex.Message);
        }
    }
    /// <summary>
    /// Returns true when a buffered segment at a position other than curKey already has exactly
    /// this name, compared case-sensitively and without trimming. Example: with names A, B, C and
    /// curKey 1, "B" returns false because position 1 is the segment being edited, while "A"
    /// returns true at position 0. With no Session list it returns false.
    /// </summary>
    protected bool ExistsDesc(string sDesc,int curKey)
    {
        if (curSegments == null)
        {
            return false;
        }
        int index = 0;
        foreach (CustomerGroupData data in curSegments)
        {
            if (index != curKey && sDesc == data.CgGrpDesc)
            {
                return true;
            }
            index++;
        }
        return false;
    }
    protected void btnCount_Click(object sender, EventArgs e)
    {
        // Counts customers by running the segment's stored SQL, not the text shown in txtSQL, so
        // edits to that box do not change the result.
        string segmentSql = GetSegmentSql();
        if (segmentSql == null || segmentSql.Trim() == string.Empty)
        {
            DisplayClientMessage("请先构造逻辑表达式!");
            return;
        }
        DisplayClientMessage("找到" + bal.GetCountBySQL(segmentSql).ToString() + "条记录!");
    }
    /// <summary>
    /// DataBase mode reloads the segment from the database on every call, and Buffer mode reads it
    /// from the Session list. Any other mode, or a missing list, yields an empty string, which
    /// btnCount_Click reports as a missing expression.
    /// </summary>
    private string GetSegmentSql()
    {
        if (ViewState["ActionMode"].ToString() == "DataBase")
        {
            return bal.GetCustomerGroupbyKey(ViewState["skey"].ToString()).CgSql;
        }
        if (ViewState["ActionMode"].ToString() == "Buffer" && curSegments != null)
        {
            return curSegments[Convert.ToInt32(ViewState["skey"].ToString())].CgSql;
        }
        return string.Empty;
    }
    protected void pagerItem_PageChanged(object src,PageChangedEventArgs e)
    {
        // The pager counts pages from 1 and the GridView from 0, so NewPageIndex 3 shows grid page
        // 2. The rows are fetched again because dtCustData is not kept between requests.
        pagerItem.CurrentPageIndex = e.NewPageIndex;
        gvCustList.PageIndex = e.NewPageIndex - 1;
        gvCustListBind();
    }
    /// <summary>
    /// 在行数据绑定时弹出客户信息
    /// </summary>
    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //客户编号
            string custKey = ((Label)e.Row.FindControl("lblCustKey")).Text;

            Label lblCustType = (Label)e.Row.FindControl("lblCustType");
            // Maps the row's localized customer-type text to the CustType "1" or "2" used in the
            // dialog URLs; any other text gives an empty CustType.
            string custType = lblCustType.Text == Resource.GetString("CUST_TYPE_PER") ?
                "1" : lblCustType.Text == Resource.GetString("CUST_TYPE_NON") ?
                "2" : "";
            LinkButton lCustName = ((LinkButton)e.Row.FindControl("lbtnCustomerName"));

            //联系人编号
            string conTManKey = ((Label)e.Row.FindControl("lblContactManKey")).Text;

            LinkButton lConTMan = ((LinkButton)e.Row.FindControl("lbtnContactManName"));

            ImageButton ibtnEdit = (ImageButton)e.Row.FindControl("ibtnEdit");

            // Each control is wired only if the row template contains it. The name link opens the
            // customer in browse mode and the edit button opens the same page in edit mode, both
            // 900 by 650.
            if (lCustName != null)
            {
                ShowModalDialog2(lCustName, "客户浏览", String.Format("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=browse", custKey, custType), 900, 650);
            }

            if (lConTMan != null)
            {
                ShowModalDialog(lConTMan, "联系人信息", String.Format("CustomerResource/ContactManManage/AddCustomerContact.aspx?mode=show&Lid={0}", conTManKey), 900, 650);
            }
            if (ibtnEdit != null)
            {
                ShowModalDialog(ibtnEdit, "CUST_Edit", String.Format("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=edit", custKey, custType), 900, 650);
            }
        }
    }

    #region Auto generated
    /// <summary>
    /// Profile属性。
    /// </summary>
    protected new global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            // Returns the current request's profile cast to the default profile type.
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Head1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    /// <summary>
    /// txtCustGrpDesc 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtCustGrpDesc;

    /// <summary>
    /// txtExpression 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtExpression;

    /// <summary>
    /// txtSQL 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtSQL;

    /// <summary>
    /// btnUpdate 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnUpdate;

    /// <summary>
    /// btnCount 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnCount;

    /// <summary>
    /// lblCount 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblCount;

    /// <summary>
    /// gvCustList 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.GridView gvCustList;

    /// <summary>
    /// pagerItem 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::ValraLix.AspNetPager pagerItem;

    /// <summary>
    /// EdInfo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Usercontrols_EditInfo EdInfo;

    /// <summary>
    /// form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
 
    /// <summary>
    /// ApplicationInstance 属性。
    /// </summary>
    protected new global::ASP.Global ApplicationInstance
    {
        get
        {
            // Returns the running application object cast to the site's Global class.
            return ((global::ASP.Global)(this.Context.ApplicationInstance));
        }
    }

    
    #endregion
}
