/*
 * Keeps a contract's payment rows in ViewState as a DataTable, shows them in gv_Payment, and keeps
 * sums of their amounts and percentages. Rows are loaded by contract number on first display. On
 * any rebind they are merged in from Session["PaymentMode"]. They are replaced from
 * Session["PaymentModeTable"] when the AddPaymentQuomodo1 child raises RefreashList. Both
 * GridViewDataBing overloads renumber SCP_SEQ and bind the grid, then either mask the placeholder
 * row or recompute CurrentTotal and Percent. Edit, add, delete and clear all end in a rebind, and
 * SetControlVisible hides MastSheet during an edit and passes that state to the host.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.MarketingManagement;

public partial class MarketingManagement_Usercontrols_PaymentQuomodo : UserControlBase
{
    #region 声明事件
    /// <summary>
    /// Raised by SetControlVisible with the same flag, so the host page can show or hide its own
    /// controls in step with MastSheet.
    /// </summary>
    public delegate void SetControlVisibleHandler(bool visible);
    public event SetControlVisibleHandler _SetControlVisible;
    #endregion

    #region 私有变量
    /// <summary>
    /// Rewritten by the PaymentMode getter on every read. It is true when ViewState holds no table
    /// and a fresh one was returned, and false otherwise. The binding methods read it after
    /// PaymentMode to decide whether to mask the grid's first row.
    /// </summary>
    private bool isNotPaymentData = true; 
    #endregion


    #region 公共属性
    /// <summary>
    /// 是否存在资料
    /// </summary>
    public bool IsNotPaymentData
    {
        get 
        {
            // Reads ViewState directly rather than isNotPaymentData, so it is correct even before
            // any binding has run in the request.
            return ViewState["PaymentMode"] == null;
        }
    }

    

    /// <summary>
    /// 当前DataTable
    /// </summary>
    public DataTable PaymentMode
    {
        get
        {
            // With nothing stored, the table from ContractBLL is returned without being saved.
            // Each such read therefore yields a new instance, and changes to it are lost unless
            // assigned back through the setter.
            if (ViewState["PaymentMode"] == null)
            {
                DataTable dt = ContractBLL.GetPaymentModeDataTable(true);
                isNotPaymentData = true;
                return dt;
            }
            else
            {
                isNotPaymentData = false;
                return ViewState["PaymentMode"] as DataTable;
            }
        }
        // Assigning null removes the stored table, so the next read falls back to a fresh table;
        // Clear relies on this.
        set { ViewState["PaymentMode"] = value; }
    }

    /// <summary>
    /// 控制新增控件的是否可用
    /// </summary>
    public bool AddControl
    {
        get
        {
            return btnAdd.Enabled;
        }
        set
        {
            btnAdd.Enabled = value;
        }
    }

    /// <summary>
    /// 合同总金额
    /// </summary>
    public decimal Total
    {
        get
        {
            // Defaults to 0 when never set. The setter also mirrors the value into Session under
            // the same key, but this getter reads only ViewState.
            if (ViewState["Total"] == null)
            {
                return 0.00m;
            }
            return (decimal)ViewState["Total"];
        }
        set
        {
            ViewState["Total"] = value;
            Session["Total"] = value;
        }
    }

    /// <summary>
    /// Sum of SCP_PAY_AMT over the stored rows, leaving out the row being edited. It is recomputed
    /// by every bind that has stored data, and is mirrored into Session like Total.
    /// </summary>
    public decimal CurrentTotal
    {
        get
        {
            if (ViewState["CurrentTotal"] == null)
            {
                return 0.00m;
            }
            return (decimal)ViewState["CurrentTotal"];
        }
        set
        {
            ViewState["CurrentTotal"] = value; ;
            Session["CurrentTotal"] = value;
        }
    }

    /// <summary>
    /// 当前的金额所占的总百分比
    /// </summary>
    public double Percent
    {
        // Sum of SCP_PAY_PERC over the same rows as CurrentTotal, defaulting to 0.
        get
        {
            if (ViewState["Percent"] == null)
            {
                return 0;
            }
            return (double)ViewState["Percent"];
        }
        set
        {
            ViewState["Percent"] = value;
            Session["Percent"] = value;
        }
    }
    #endregion

    #region 页面UI处理
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            OnInitialDisplay();
        }
        else
        {
            OnPostBack();
        }
        // MastSheet is reset to visible on every load. Event handlers run after Page_Load, so
        // ibtnEdit_Click can still hide it for the current response.
        MastSheet.Visible = true;
    }

    private void OnInitialDisplay()
    {
        string ContractNo = Request.QueryString["No"];
        // Saved so RefreashList can rebind by contract number on later postbacks. A missing "No"
        // is stored as null and leads to the no-argument overload. An empty string is stored as
        // non-null, and RefreashList then calls the overload that returns at once.
        ViewState["No"] = ContractNo;
        if (!string.IsNullOrEmpty(ContractNo))
        {
            this.GridViewDataBing(ContractNo);
        }
        else
        {
            this.GridViewDataBing();
        }
    }

    private void OnPostBack()
    {
        
    } 

    /// <summary>
    /// 建立事件
    /// </summary>
    /// <param name="e"></param>
    protected override void OnInit(EventArgs e)
    {
        // Wired in OnInit so the child's events have handlers on every request before its postback
        // events fire.
        base.OnInit(e);
        AddPaymentQuomodo1.RefreashList += new MarketingManagement_Usercontrols_AddPaymentQuomodo.RefreashListHandler(RefreashList);
        AddPaymentQuomodo1.SetControlVisible += new MarketingManagement_Usercontrols_AddPaymentQuomodo.SetControlVisibleHandler(SetControlVisible);
    }

    protected void btnAdd_Click(object sender, ImageClickEventArgs e)
    {
       
    }
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // Runs on every request after the event handlers. It passes btnAdd, the dialog title, the
        // CommonPage URL carrying the AddPaymentQuomodo.ascx path and a 500 by 500 size to
        // PageBase.ShowModalDialog.
        string urlcontrol = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/AddPaymentQuomodo.ascx";
        PageBase.ShowModalDialog(btnAdd, "增加付款条件", urlcontrol, 500, 500, true);
    }

    protected void btnDelete_Click(object sender, ImageClickEventArgs e)
    {
    }
    protected void chkSelectAll_CheckedChanged(object sender, EventArgs e)
    {
        // Copies the header checkbox state to each row's chkSelect; rows without that control are
        // skipped.
        CheckBox chkSelectAll = (CheckBox)sender;
        foreach (GridViewRow gdr in gv_Payment.Rows)
        {
            CheckBox chkSelect = gdr.Cells[0].FindControl("chkSelect") as CheckBox;
            if (chkSelect != null)
            {
                chkSelect.Checked = chkSelectAll.Checked;
            }
        }
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        string ContractNo = Request.QueryString["No"];
        if (!string.IsNullOrEmpty(ContractNo))
        {
            ImageButton ibtnEdit = (ImageButton)sender;
            // The button's parent's naming container is its GridViewRow, whose RowIndex is the
            // row's position in gv_Payment.
            GridViewRow GvrRow = (GridViewRow)ibtnEdit.Parent.NamingContainer;

            // RowIndex must be in Session before the rebind so the totals leave the edited row
            // out. For rows of 100, 200 and 300 with RowIndex 1, CurrentTotal becomes 400.
            Session["RowIndex"] = GvrRow.RowIndex;
            GridViewDataBing(ContractNo);
            Session["PaymentModeTable"] = this.PaymentMode;
            AddPaymentQuomodo1.SetValue();
            // Both keys are removed right after SetValue, so they last only for this bind and that
            // call, and later binds sum every row again.
            Session["PaymentModeTable"] = null;
            Session["RowIndex"] = null;

            DetailEdit.Visible = true;
            SetControlVisible(false);
        }
        else
        {
            ImageButton ibtnEdit = (ImageButton)sender;
            GridViewRow GvrRow = (GridViewRow)ibtnEdit.Parent.NamingContainer;

            Session["RowIndex"] = GvrRow.RowIndex;
            GridViewDataBing();
            Session["PaymentModeTable"] = this.PaymentMode;
            AddPaymentQuomodo1.SetValue();
            Session["PaymentModeTable"] = null;
            Session["RowIndex"] = null;

            DetailEdit.Visible = true;
            SetControlVisible(false);
        }
    }

    /// <summary>
    /// Acts only when the child left a table in Session["PaymentModeTable"]. That table replaces
    /// the stored one and is removed from Session, so it is taken only once.
    /// </summary>
    private void RefreashList()
    {
        if (Session["PaymentModeTable"] != null)
        {
            PaymentMode = Session["PaymentModeTable"] as DataTable;
            Session["PaymentModeTable"] = null;
            //刷新数据
            if (ViewState["No"] == null)
            {
                GridViewDataBing();
            }
            else
            {
                // Uses the number OnInitialDisplay saved in ViewState rather than the current
                // query string.
                string ContractNo = ViewState["No"].ToString();
                GridViewDataBing(ContractNo);
            }
        }
    }
    private void SetControlVisible(bool visible)
    {
        MastSheet.Visible = visible;
        if (_SetControlVisible != null)
        {
            _SetControlVisible(visible);
        }
    }
    #endregion

    #region 操作数据库方法

    /// <summary>
    /// 查询请款资料并绑定到网格
    /// </summary>
    private void GridViewDataBing()
    {
        DataTable dt = null;
        if (Session["PaymentMode"] != null)
        {
            //合并DataTable
            if (ViewState["PaymentMode"] == null)
            {
                // The first session table becomes the stored table itself. Later ones go through
                // DataTable.Merge, which appends rows or, when the table has a primary key,
                // updates rows with matching keys.
                ViewState["PaymentMode"] = Session["PaymentMode"];
                dt = (DataTable)ViewState["PaymentMode"];
            }
            else
            {
                dt = (DataTable)ViewState["PaymentMode"];
                dt.Merge((DataTable)Session["PaymentMode"]);
            }
            isNotPaymentData = true;//不是外界的数据
        }
        // Emptied on every call, so pending rows are merged only once.
        Session["PaymentMode"] = null;
        int count = 0;
        // SCP_SEQ is rewritten as 0, 1, 2… in table order, so it matches the row index that the
        // edit and delete handlers use.
        foreach (DataRow dr in PaymentMode.Rows)
        {
            dr["SCP_SEQ"] = count;
            count++;
        }

        gv_Payment.DataSource = PaymentMode;
        gv_Payment.DataBind();

        // At this point the flag holds what the last PaymentMode read set, so this branch runs
        // only when ViewState holds no table. Because gv_Payment.Rows[0] is read, the fresh table
        // needs at least one row.
        if (isNotPaymentData)
        {
            gv_Payment.Rows[0].Cells[0].FindControl("chkSelect").Visible = false;
            gv_Payment.Rows[0].Cells[1].FindControl("ibtnEdit").Visible = false;
            gv_Payment.Rows[0].Cells[2].Text = "";
            gv_Payment.HeaderRow.Cells[0].FindControl("chkSelectAll").Visible = false;
            btnDelete.Enabled = false;
        }
        else
        {
            btnDelete.Enabled = true;
            // Totals are rebuilt from zero on each bind. The casts unbox, so SCP_PAY_AMT must hold
            // decimal values and SCP_PAY_PERC must hold double values.
            CurrentTotal = 0.00m;
            Percent = 0;
            foreach (DataRow item in PaymentMode.Rows)
            {
                if (Session["RowIndex"] != null)
                {
                    int RIndex = Convert.ToInt32(Session["RowIndex"]);
                    if (PaymentMode.Rows[RIndex] != item)
                    {
                        CurrentTotal += (decimal)item["SCP_PAY_AMT"];
                        Percent += (double)item["SCP_PAY_PERC"];
                    }
                }
                else
                {
                    CurrentTotal += (decimal)item["SCP_PAY_AMT"];
                    Percent += (double)item["SCP_PAY_PERC"];
                }
                
            }
        }
    }

    /// <summary>
    /// 重载,根据ContractNo查询请款资料并绑定到网格
    /// </summary>
    /// <param name="ContractNo">合同编号</param>
    private void GridViewDataBing(string ContractNo)
    {
        DataTable dt = null;

        // An empty contract number returns without binding, leaving the grid and totals as they
        // were.
        if (string.IsNullOrEmpty(ContractNo))
        {
            return;
        }

        if (Session["PaymentMode"] != null)
        {
            //合并DataTable
            if (ViewState["PaymentMode"] == null)
            {
                ViewState["PaymentMode"] = Session["PaymentMode"];
                dt = (DataTable)ViewState["PaymentMode"];
            }
            else
            {
                dt = (DataTable)ViewState["PaymentMode"];
                dt.Merge((DataTable)Session["PaymentMode"]);
            }
            isNotPaymentData = true;//不是外界的数据
        }
        else
        {
            // Only the first display reads the database; postbacks without session rows use the
            // stored table as is. An empty result is not stored, so the fresh table is shown
            // instead.
            if (!IsPostBack)
            {
                dt = ContractBLL.GetContractPayMentDataByContractNo(ContractNo);
                if (dt.Rows.Count > 0)
                {
                    ViewState["PaymentMode"] = dt;
                }
            }
        }
        Session["PaymentMode"] = null;
        int count = 0;
        foreach (DataRow dr in PaymentMode.Rows)
        {
            dr["SCP_SEQ"] = count; 
            count++;
        }

        gv_Payment.DataSource = PaymentMode;
        gv_Payment.DataBind();

        if (isNotPaymentData)
        {
            gv_Payment.Rows[0].Cells[0].FindControl("chkSelect").Visible = false;
            gv_Payment.Rows[0].Cells[1].FindControl("ibtnEdit").Visible = false;
            gv_Payment.Rows[0].Cells[2].Text = "";
            gv_Payment.HeaderRow.Cells[0].FindControl("chkSelectAll").Visible = false;
            btnDelete.Enabled = false;
        }
        else
        {
            btnDelete.Enabled = true;
            CurrentTotal = 0.00m;
            Percent = 0;
            foreach (DataRow item in PaymentMode.Rows)
            {
                if (Session["RowIndex"] != null)
                {
                    int RIndex = Convert.ToInt32(Session["RowIndex"]);
                    if (PaymentMode.Rows[RIndex] != item)
                    {
                        CurrentTotal += (decimal)item["SCP_PAY_AMT"];
                        Percent += (double)item["SCP_PAY_PERC"];
                    }
                }
                else
                {
                    CurrentTotal += (decimal)item["SCP_PAY_AMT"];
                    Percent += (double)item["SCP_PAY_PERC"];
                }
            }
        }
    }
    #endregion
    #region 页面公共方法
    /// <summary>
    /// 清空Grid
    /// </summary>
    public void Clear()
    {
        // Removes the stored table and rebinds, so the grid shows the fresh table with its first
        // row masked and btnDelete disabled, unless rows are still pending in
        // Session["PaymentMode"].
        PaymentMode = null;
        GridViewDataBing();
    }
    #endregion

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // Rebinds so that rows waiting in Session["PaymentMode"] are merged into the grid.
        string ContractNo = Request.QueryString["No"];
        if (!string.IsNullOrEmpty(ContractNo))
        {
            GridViewDataBing(ContractNo);
        }
        else
        {
            GridViewDataBing();
        }
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        //需要删除的条目
        int i = 0;

        DataTable dt = this.PaymentMode;
        bool hasSelect = false;

        // Grid row i is table row i here. DataRow.Delete removes an Added row from the collection
        // at once, so walking backwards keeps the indices of rows still to be checked valid.
        for (i = gv_Payment.Rows.Count - 1; i >= 0; i--)
        {
            CheckBox chkSelect = gv_Payment.Rows[i].Cells[0].FindControl("chkSelect") as CheckBox;
            if (chkSelect != null && chkSelect.Checked)
            {
                if (dt.Rows[i] != null)
                {
                    dt.Rows[i].Delete();
                }
                hasSelect = true;
            }
        }

        if (hasSelect)
        {
            i = 0;

            // Deleted rows are skipped so the kept rows get consecutive SCP_SEQ values from 0.
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState != DataRowState.Deleted)
                {
                    dr["SCP_SEQ"] = i;
                    i++;
                }
            }
        }

        // AcceptChanges drops the rows marked Deleted before the table is saved back. If every row
        // was deleted, the stored table is empty but present, so the rebind masks nothing and
        // recomputes the totals as 0.
        dt.AcceptChanges();
        this.PaymentMode = dt;
        GridViewDataBing();
    }

}
