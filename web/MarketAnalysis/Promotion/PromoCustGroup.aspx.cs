/*
 * Lets a user pick a customer group for a promotion and set its test percentage and test dates,
 * keeping all groups of the promotion in a DataTable under SessionState["PromoCustGroup"].
 * Page_Load reads PromoId, CustGrpKey and TestFlg from the request, and when CustGrpKey is given
 * it calls initCustGroupInfo to fill the form from the matching session row. A modal selection
 * dialog leaves its choice in Session["SelectedCustGroups"], and imgSelectCustGroup_Click copies
 * it into hidden fields. btnSave_Click writes the form into the row whose key equals the original
 * key, or appends a new row, and then stores the table back in session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.CustomerGroupData;
using Lorrolio.CRMS.DAL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup;

public partial class MarketAnalysis_Promotion_PromoCustGroup : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // An already-expired response makes the browser fetch the dialog again instead of reusing
        // a cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            // Control attributes are kept in view state, so the client-side handlers are attached
            // only on the first request.
            txtTestStartDT.Attributes.Add("onfocus", "calendar()");
            txtTestEndDT.Attributes.Add("onfocus", "calendar()");
            btnClose.Attributes.Add("onclick", "Close()");
            // Changing the percentage or the group name reruns the client-side calTestCustCnt
            // script.
            txtTestCustPec.Attributes.Add("onchange", "calTestCustCnt()");
            txtCustGroupName.Attributes.Add("onchange", "calTestCustCnt()");
            //选择客户群
            ShowModalDialog(imgSelectCustGroup, "选择客户群", "MarketAnalysis/CustomerGroup/SelectCustomerGroup.aspx?SelectMode=single", 800, 600, true);

            // btnSave_Click reads PromoId from ViewState to stamp PCGR_PROM_ID on new rows.
            if (!object.Equals(Request["PromoId"], null))
            {
                ViewState["PromoId"] = Request["PromoId"].ToString();
            }

            // hfOldCustGroup holds the key the dialog was opened for, and btnSave_Click matches
            // rows against it. When it is empty, the page is adding a group rather than editing
            // one.
            if (object.Equals(Request["CustGrpKey"], null))
            {
                hfOldCustGroup.Value = null;
            }
            else
            {
                //修改或查看详细信息时对应的客户群的初始化
                hfOldCustGroup.Value = Request["CustGrpKey"];
                this.initCustGroupInfo(Request["CustGrpKey"]);
            }

            // The validators are disabled along with the hidden rows so that empty, invisible test
            // fields do not block the save.
            if (!object.Equals(Request["TestFlg"], null) && Request["TestFlg"].ToString() == "0")
            {
                //不测试，则以下均不可见
                trTestCustCnt.Visible = false;
                trTestEndDT.Visible = false;
                trTestPec.Visible = false;
                trTestStartDT.Visible = false;
                rfvTestCustPec.Enabled = false;
                rfvTestEndDT.Enabled = false;
                rfvTestStartDT.Enabled = false;
                cvCustCnt.Enabled = false;
            }
        }
    }
    /// <summary>
    /// 修改/查看产品推广时对应的客户群的初始化
    /// </summary>
    /// <param name="CustGrpKey">客户群的key</param>
    private void initCustGroupInfo(string CustGrpKey)
    {
        // Scans the session table for the first row whose key matches, ignoring case. If no row
        // matches, the form keeps its defaults.
        DataTable dt = (DataTable)SessionState["PromoCustGroup"];
        foreach (DataRow dr in dt.Rows)
        {
            if (string.Equals(dr["PCGR_GRP_KEY"].ToString(), CustGrpKey, StringComparison.CurrentCultureIgnoreCase))
            {
                hfCustGroupKey.Value = CustGrpKey;
                hfCustGroupCustCnt.Value = dr["CG_CUST_GRP_CNT"].ToString();
                txtCustGroupName.Text = dr["CG_GRP_DESC"].ToString();
                // A null percentage shows as 0. Convert.ToInt32 rounds a decimal to the nearest
                // integer, with ties going to the even number, so 12.5 shows as 12 and 12.6 as 13.
                int pec = 0;
                if (!object.Equals(dr["PCGR_TEST_PCT"], DBNull.Value))
                {
                    pec = Convert.ToInt32(dr["PCGR_TEST_PCT"]);
                }
                //初始化为整数，避免老数据显示出小数位
                txtTestCustPec.Text = Convert.ToString(pec);
                txtTestCustCnt.Text = dr["PCGR_TEST_CNT"].ToString();
                txtStatus.Text = dr["PCGR_STATUS_FLG"].ToString();
                if (!object.Equals(dr["PCGR_TEST_SDT"], DBNull.Value))
                {
                    // The date is shown in the current culture's short format, and btnSave_Click
                    // later writes this text back to the row.
                    txtTestStartDT.Text = Convert.ToDateTime(dr["PCGR_TEST_SDT"]).ToShortDateString();
                }
                if (!object.Equals(dr["PCGR_TEST_EDT"], DBNull.Value))
                {
                    txtTestEndDT.Text = Convert.ToDateTime(dr["PCGR_TEST_EDT"]).ToShortDateString();
                }
                break;
            }
        }
    }
    /// <summary>
    /// Runs on the postback after the selection dialog closes. Nothing happens unless the dialog
    /// left a selection in session.
    /// </summary>
    protected void imgSelectCustGroup_Click(object sender, ImageClickEventArgs e)
    {
        // 选中客户群测完，返回选中的客户群
        if (this.Session["SelectedCustGroups"] != null)
        {
            colCustGroup mySelectCol = (colCustGroup)this.Session["SelectedCustGroups"];
            // bout is reset for each selected group and becomes true when the group's key is
            // already in the promotion's table.
            bool bout = false;
            //取回sessionstate里存储的DataTable,并做判断，看客户群是否已经添加过
            DataTable dt = (DataTable)SessionState["PromoCustGroup"];

            foreach (CustomerGroupData myCustGP in mySelectCol)
            {
                bout = false;
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["PCGR_GRP_KEY"].ToString() == myCustGP.CgCustGrpKey.ToString())
                    {
                        bout = true;
                        break;
                    }
                }
                if (!bout)
                {
                    // The fields always take the first selected entry, and the dialog is opened
                    // with SelectMode=single.
                    txtCustGroupName.Text = mySelectCol[0].CgGrpDesc;
                    hfCustGroupKey.Value = mySelectCol[0].CgCustGrpKey.ToString();
                    hfCustGroupCustCnt.Value = mySelectCol[0].CgCustGrpCnt.ToString();
                    hfCustGroupDesc.Value = mySelectCol[0].CgGrpDesc.ToString();
                }
                else
                {
                    // The duplicate warning is skipped when the selected description equals the
                    // value in hfOldCustGroup.
                    if (mySelectCol[0].CgGrpDesc != hfOldCustGroup.Value)
                    {
                        DisplayClientMessage("此客户群已经存在！");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Rejects an end date earlier than today. Otherwise it updates the first row keyed by the
    /// original group, or appends a row when none matches, then returns the table to session and
    /// closes the dialog.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        //取出session
        DataTable dt = (DataTable)SessionState["PromoCustGroup"];
        bool bout = false;
        //处理时间
        if (!String.Equals(txtTestEndDT.Text, String.Empty) && Convert.ToDateTime(txtTestEndDT.Text) < DateTime.Today)
        {
            DisplayClientMessage("测试结束日期不能小于当前日期！");
            return;
        }
        foreach (DataRow dr in dt.Rows)
        {
            // A row whose PCGR_GRP_KEY is DBNull converts to an empty string. Such a placeholder
            // row therefore matches an empty hfOldCustGroup and reaches the new-row branch below.
            if (dr["PCGR_GRP_KEY"].ToString() == hfOldCustGroup.Value.ToString())
            {
                // The existing row's customer count, or 0 when null, is the base for the test
                // count unless the group is replaced below.
                int custCount = object.Equals(dr["CG_CUST_GRP_CNT"], DBNull.Value) ? 0 : Convert.ToInt32(dr["CG_CUST_GRP_CNT"]);
                // The group was changed: the new key, description and count replace the old ones,
                // while the status and test flag stay as they are.
                if (dr["PCGR_GRP_KEY"].ToString() != hfCustGroupKey.Value.ToString() && !object.Equals(dr["PCGR_GRP_KEY"], DBNull.Value))
                {
                    dr["PCGR_GRP_KEY"] = hfCustGroupKey.Value.ToString();
                    dr["CG_GRP_DESC"] = hfCustGroupDesc.Value.ToString();
                    custCount = Convert.ToInt32(hfCustGroupCustCnt.Value);
                    dr["CG_CUST_GRP_CNT"] = custCount;
                }
                else if (object.Equals(dr["PCGR_GRP_KEY"], DBNull.Value))
                {
                    //如果是新添加的信息
                    dr["PCGR_PROM_ID"] = ViewState["PromoId"].ToString();
                    dr["PCGR_GRP_KEY"] = hfCustGroupKey.Value.ToString();
                    dr["CG_GRP_DESC"] = hfCustGroupDesc.Value.ToString();
                    custCount = Convert.ToInt32(hfCustGroupCustCnt.Value);
                    dr["CG_CUST_GRP_CNT"] = custCount;
                    dr["PCGR_STATUS_FLG"] = "新建";
                    dr["PCGR_TEST_FLG"] = 0;//新增修改的客户群默认字段置为未测试状态
                }
                //处理客户数
                if (txtTestCustPec.Text != "")
                {
                    int pct = Convert.ToInt32(txtTestCustPec.Text);
                    dr["PCGR_TEST_PCT"] = pct;
                    // The test count is the percentage of the group's customers, rounded to the
                    // nearest integer. For example, 15 percent of 333 gives 49.95, which becomes
                    // 50.
                    dr["PCGR_TEST_CNT"] = Convert.ToInt32((pct / 100.0f) * custCount);
                }
                else
                {
                    dr["PCGR_TEST_PCT"] = DBNull.Value;
                    dr["PCGR_TEST_CNT"] = DBNull.Value;
                }

                //处理时间
                if (String.Equals(txtTestStartDT.Text, String.Empty))
                    dr["PCGR_TEST_SDT"] = System.DBNull.Value;
                else
                    dr["PCGR_TEST_SDT"] = txtTestStartDT.Text;
                if (String.Equals(txtTestEndDT.Text, String.Empty))
                    dr["PCGR_TEST_EDT"] = System.DBNull.Value;
                else
                    dr["PCGR_TEST_EDT"] = txtTestEndDT.Text;
                // Marks the row as handled so that no new row is appended.
                bout = true;
                break;
            }
        }

        // No row matched the original key, so a row is built from the same form values, with the
        // same percentage, count and date handling.
        if (!bout)
        {
            //新增DataRow
            DataRow dr = dt.NewRow();
            int count = Convert.ToInt32(hfCustGroupCustCnt.Value);
            dr["PCGR_GRP_KEY"] = hfCustGroupKey.Value.ToString();
            dr["CG_GRP_DESC"] = hfCustGroupDesc.Value.ToString();
            dr["CG_CUST_GRP_CNT"] = count;

            if (txtTestCustPec.Text != "")
            {
                int pct = Convert.ToInt32(txtTestCustPec.Text);
                dr["PCGR_TEST_PCT"] = pct;
                dr["PCGR_TEST_CNT"] = Convert.ToInt32((pct / 100.0f) * count);
            }
            else
            {
                dr["PCGR_TEST_PCT"] = System.DBNull.Value;
                dr["PCGR_TEST_CNT"] = System.DBNull.Value;
            }
            if (String.Equals(txtTestStartDT.Text, String.Empty))
                dr["PCGR_TEST_SDT"] = System.DBNull.Value;
            else
                dr["PCGR_TEST_SDT"] = txtTestStartDT.Text;
            if (String.Equals(txtTestEndDT.Text, String.Empty))
                dr["PCGR_TEST_EDT"] = System.DBNull.Value;
            else
                dr["PCGR_TEST_EDT"] = txtTestEndDT.Text;

            //对于新添加的数据行系统默认"新建"数据表未添加这个字段.三个必须有的字段
            dr["PCGR_PROM_ID"] = ViewState["PromoId"].ToString();
            dr["PCGR_STATUS_FLG"] = "新建";
            dr["PCGR_TEST_FLG"] = 0;//新增修改的客户群默认字段置为未测试状态
            dt.Rows.Add(dr);
        }
        // Stores the table back under PromoCustGroup, the key every method here reads.
        SessionState["PromoCustGroup"] = dt;
        //返回父窗口
        ExecuteClientFunction("SaveClose()");
    }
}
