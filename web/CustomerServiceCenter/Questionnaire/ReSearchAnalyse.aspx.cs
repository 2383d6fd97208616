/*
 * Shows an analysis of one questionnaire: how many customers took part within a date range, how
 * many belong to the chosen customer groups and status, and a grid of its questions. The
 * questionnaire comes from the invNo query string and can't be changed here. Customer groups are
 * added from a selection dialog through the session and removed from a list box. GetLong,
 * GetDivLong and GetWord are public helpers that turn counts into percentages, bar widths and
 * letters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Common;

using Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup;

using Lorrolio.CRMS.Entities.CustomerGroupData;

public partial class CustomerServiceCenter_Questionnaire_ReSearchAnalyse : PageBase
{
    QuestionnaireLogic logic = new Lorrolio.CRMS.BLL.CustomerServiceCenter.QuestionnaireLogic();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            InitControl();      
            Analyse();
        }
    }

    private void InitControl()
    {
        UIHelper.BindCodesToDdl(ddlCust, "CUS_STAT_CD", true);

        // The customer-group panel is shown only to users allowed to query customer groups.
        this.panelCustGroup.Visible = Authorization.Validate(User_ID, Function.SelectCustGroup, Operate.Query);
        ddlQues.DataSource = logic.GetQuesName();
        ddlQues.DataTextField = "INV_Name";
        ddlQues.DataValueField = "INV_ID";
        ddlQues.DataBind();
        if (Request.QueryString["invNo"] != null)
        {
            ddlQues.SelectedValue = Request.QueryString["invNo"];
            ShowModalDialog2(ibtnDetail, "详细问卷信息", "CustomerServiceCenter/Questionnaire/JoinCustList.aspx?invNo=" + Request.QueryString["invNo"], 600, 400, true);
        }
        ddlQues.Enabled = false;
        txtBeginTime.Attributes["onclick"] = "calendar()";
        txtEndTime.Attributes["onclick"] = "calendar()";

        ShowModalDialog(btnAdd, "选择客户群", "MarketAnalysis/CustomerGroup/SelectCustomerGroup.aspx", 800, 600, true);
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        lstCustGroupBind();
    }

    private void lstCustGroupBind()
    {
        // Nothing happens until the selection dialog has stored its groups in the session.
        if (this.Session["SelectedCustGroups"] == null)
        {
            return;
        }
        colCustGroup colgd = (colCustGroup)this.Session["SelectedCustGroups"];
        bool isExist = false;

        // Groups already in the list, matched by key, are skipped, so adding the same selection
        // twice still leaves one entry for each group.
        foreach (CustomerGroupData item in colgd)
        {
            isExist = false;
            foreach (ListItem lt in lstCustGroup.Items)
            {
                if (item.CgCustGrpKey.ToString() == lt.Value)
                {
                    isExist = true;
                    break;
                }
            }
            if (!isExist)
            {
                ListItem itm = new ListItem();
                itm.Value = item.CgCustGrpKey.ToString();
                itm.Text = item.CgGrpDesc;
                lstCustGroup.Items.Add(itm);
            }
        }
        if (lstCustGroup.Items.Count > 0)
        {
            btnDel.Enabled = true;
        }
        else
        {
            btnDel.Enabled = false;
        }
    }



    public decimal GetLong(string count, string total)
    {
        // Counts of zero or less give 0. Otherwise the result is count × 100 / total rounded to
        // two places, so 3 of 12 gives 25.00. A total of 0 with a positive count throws a
        // divide-by-zero error.
        if (int.Parse(count) <= 0)
        {
            return 0;
        }
        else
        {
            if (Convert.ToInt32(count) > 0)
            {
                return Math.Round(Convert.ToDecimal(count) * 100 / Convert.ToDecimal(total), 2);
            }
            return 0;
        }
    }
    //根据所得百分比作为标签的长度,因为一个百开止占2.
    public int GetDivLong(decimal divLong)
    {
        // The percentage is first rounded to a whole number, with halves going to the even
        // neighbour, and then doubled: 37.5 becomes 38 and then 76.
        return Convert.ToInt32(divLong) * 2;
    }
    /// <summary>
    /// 获取问题的序列名.依次为A、B、C.......
    /// </summary>
    public string GetWord(string seq)
    {
        // Adding 64 to the sequence maps 1 to 'A', 2 to 'B' and so on.
        return System.Convert.ToChar(Convert.ToInt32(seq) + 64).ToString();
    }

    protected void btnDel_Click(object sender, EventArgs e)
    {
        try
        {
            int iLen = this.lstCustGroup.Items.Count;
            int iDel = 0;
            // Each removal shifts the later items down by one, so i - iDel points at the item that
            // was originally at i. With A, B and C and the first two selected, index 0 is removed
            // twice and C is then checked at index 0.
            for (int i = 0; i < iLen; i++)
            {
                if (lstCustGroup.Items[i - iDel].Selected == true)
                {
                    lstCustGroup.Items.Remove(lstCustGroup.Items[i - iDel]);
                    iDel++;
                }
            }
            if (iDel == 0)
            {
                this.DisplayClientMessage("请选择要移除的项!");
            }
            //如果移除完,则设置按扭不可用.
            if (lstCustGroup.Items.Count == 0)
            {
                btnDel.Enabled = false;
            }
        }
        catch (Exception ex)
        {
            this.DisplayClientMessage(ex.Message);
        }
    }

    #region 得到指定问题的DataTable
    public DataTable GetDataSource(string quesID)
    {
        string _custKeys=string.Empty;
        foreach (ListItem lst in lstCustGroup.Items)
        {
            _custKeys = _custKeys + lst.Value.ToString() + ",";
        }
        // Keys are joined with commas and the trailing comma is dropped, so groups 5 and 7 give
        // "5,7"; with no groups the string stays empty.
        if (_custKeys.Length > 1)
        {
            _custKeys = _custKeys.Substring(0, _custKeys.Length - 1);
        }
        return logic.GetReSearchAnalyse(_custKeys, ddlCust.SelectedValue, quesID,
            txtBeginTime.Text, txtEndTime.Text);
    }

    #endregion
    protected void btnAnalyse_Click(object sender, EventArgs e)
    {
        Analyse();
    }

    private void Analyse()
    {
        string _custKeys=string.Empty;

        foreach (ListItem lst in lstCustGroup.Items)
        {
            _custKeys = _custKeys + lst.Value.ToString()+",";
        }
        if (_custKeys.Length > 1)
        {
            _custKeys = _custKeys.Substring(0, _custKeys.Length - 1);
        }

        // The participant count depends only on the questionnaire and the dates, while the related
        // count depends only on the groups and the customer status. The question grid ignores all
        // of these filters.
        this.lbJoinNum.Text = "参与调查的客户数量: <font size =4px,color=red > " + logic.GetJoinResearch(ddlQues.SelectedValue,
            txtBeginTime.Text, txtEndTime.Text) + "</font>";

        this.lbRelateToNum.Text = "涉及调查的客户数量:<font size =4px,color=red >" + logic.GetRelateResearch(_custKeys,
            ddlCust.SelectedValue) + "</font>";

        gvAnalyseList.DataSource = logic.GetQuesbyQuesAireID(ddlQues.SelectedValue);
        gvAnalyseList.DataBind();
    }
}
