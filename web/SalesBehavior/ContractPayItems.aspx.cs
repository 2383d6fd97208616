/*
 * Lets the user add or edit one payment term of a contract in a dialog, working on the
 * payment-term DataTable that the calling page keeps in Session["ContractPatItems"]. Page_Load
 * prefills the form: for "new" it offers the amount not yet covered by live rows, and for "edit"
 * initControls loads the chosen row. btnSave_Click writes the form back into the same session
 * table, then closes the window with returnValue true. Rows with LOAD_STATUS 2 stay in the table
 * but count as deleted, so the "index" query value counts only the other rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CRMSetting;



public partial class SalesBehavior_ContractPayItems : PageBase
{
    #region 页面装载事件
    /// <summary>
    /// 装载页面事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            #region 设置付款条款列表


            // The "orderNo" query value is parsed as the contract total and kept in the ordertotal
            // field, which later steps read back.
            if (Request["orderNo"] != null)
            {
                ordertotal.Value = FormatManager.FormatCurrency(Method.FixToDec(Request["orderNo"]));

            }
            if (Request["op"].Trim() == "new")
            {
                DataTable dt = new DataTable();
                dt = (DataTable)Session["ContractPatItems"];

                //已记录的金额
                decimal paidAmt = 0;
                //合同总额
                decimal orderTatal = Method.FixToDec(ordertotal.Value);
                // Only rows not marked deleted (LOAD_STATUS 2) count as already planned; with no
                // session table the whole total is still open.
                if (dt != null)
                    paidAmt = Method.FixToDec(dt.Compute("SUM(SCP_PAY_AMT)", "LOAD_STATUS<>2"));


                //剩余金额
                decimal leftAmt = orderTatal - paidAmt;
                // Example: total 1000 with live rows summing 600 leaves 400, prefilled as amount
                // 400 and percent 40.00. When nothing is left, the fields stay empty.
                if (leftAmt > 0)
                {
                    decimal percent = 0;

                    txtPayAcount.Amount = leftAmt;
                    percent = leftAmt / orderTatal * 100;
                    txtPayPercent.Text = percent.ToString("f2");
                }
            }
            else if (Request["op"].Trim() == "edit")
            {
                initControls(Method.FixToInt(Request["index"].Trim()));
            }
            #endregion

            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);

            //货币格式化
            hfCurrencyPrecision.Value = FormatManager.GetSystemDigitNumForCurrency().ToString();

        }
    }
    #endregion

    #region 初始化控件事件
    /// <summary>
    /// 初始化要编辑的信息
    /// </summary>
    /// <param name="itemsindex"></param>
    private void initControls(int itemsindex)
    {
        DataTable dt = new DataTable();
        dt = (DataTable)Session["ContractPatItems"];

        if (dt != null)
        {
            // The requested index counts only visible rows, so each deleted row met on the way
            // moves the target one row further. Example: rows [live, deleted, live] with index 1
            // give i=1 deleted, so the index becomes 2, and i=2 stops the loop on row 2.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["LOAD_STATUS"].ToString() == "2")
                {
                    itemsindex++;
                }
                else
                {
                    if (itemsindex <= i)
                    {
                        break;
                    }

                }
            }

            txtPayDate.Text = Method.FixToDateTime(dt.Rows[itemsindex]["SCP_PAY_DT"].ToString()).ToShortDateString();
            txtPayPercent.Text = Method.FixToDec(dt.Rows[itemsindex]["SCP_PAY_PERC"].ToString()).ToString("f2");
            txtPayAcount.Amount = Convert.ToDecimal (Method.FixToDec(dt.Rows[itemsindex]["SCP_PAY_AMT"].ToString()));
        }
    }

    /// <summary>
    /// 保存付款条款事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        #region 得到datatable


        DataTable dt = new DataTable();
        dt = (DataTable)Session["ContractPatItems"];

        #endregion

        try
        {
            // An amount above this limit, or text that can't be parsed as a decimal, shows the
            // same too-big message and saves nothing.
            if (Convert.ToDecimal(txtPayAcount.Text.Trim()) > 922337203685476)
            {
                DisplayClientMessage(GetMutillanguageForScript("SalesBehavior_PayAcount") + " " + GetMutillanguageForScript("COMMON_TooBig"));
                return;
            }
        }
        catch
        {
            DisplayClientMessage(GetMutillanguageForScript("SalesBehavior_PayAcount") + " " + GetMutillanguageForScript("COMMON_TooBig"));
            return;
        }


        //付款额/总额*100
        decimal percent = 100;

        // The percentage is derived from the amount, and it stays 100 when the total is zero or
        // negative. Example: 250 of 1000 gives 25.00.
        if (Method.FixToDec(ordertotal.Value) > 0)
        {
            percent = Method.FixToDec(txtPayAcount.Text.Trim()) / Method.FixToDec(ordertotal.Value) * 100;

        }

        #region 添加

        if (Request["op"].Trim() == "new")
        {
            #region 添加进datatable
            if (dt != null)
            {
                // The first three columns are set by position as percent, amount and date, so this
                // depends on the column order of the session table. LOAD_STATUS 1 marks the row as
                // new.
                DataRow dr = dt.NewRow();


                dr[0] = percent.ToString("f2");
                dr[1] = txtPayAcount.Text.Trim();
                dr[2] = txtPayDate.Text.Trim();
                dr["LOAD_STATUS"] = 1;

                dt.Rows.Add(dr);

                //将付款项目信息表数据放入session
                Session["ContractPatItems"] = dt;
            }
            #endregion
        }

        #endregion


        #region 修改

        else if (Request["op"].Trim() == "edit")
        {
            int itemsindex = Method.FixToInt(Request["index"].Trim());
            if (dt != null)
            {
                #region 修改
                // Maps the visible index to the real row index, the same way initControls does, so
                // the row edited is the one that was loaded.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["LOAD_STATUS"].ToString() == "2")
                    {
                        itemsindex++;
                    }
                    else
                    {
                        if (itemsindex <= i)
                        {
                            break;
                        }

                    }
                }

                dt.Rows[itemsindex]["SCP_PAY_DT"] = Method.FixToDateTime(txtPayDate.Text.Trim()).ToShortDateString();
                dt.Rows[itemsindex]["SCP_PAY_PERC"] =Method.FixToDec(percent.ToString("f2"));
                dt.Rows[itemsindex]["SCP_PAY_AMT"] = FormatManager.FormatCurrency(Method.FixToDec(txtPayAcount.Text.Trim()));

                #endregion 修改
            }
            //将付款项目信息表数据放入session
            Session["ContractPatItems"] = dt;
        }


        #endregion 修改


        // Closes the dialog and sets returnValue true so the opener can tell that something was
        // saved.
        ExecuteClientFunction("window.returnValue=true;window.close()");
    }

    #endregion

}
