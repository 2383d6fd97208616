/*
 * Edits one cross-sell record of a promotion in a popup window. On the first load it fills the
 * status, offer method and reject reason dropdowns from code tables, then loads the record named
 * by the XSellID query value. The reject reason can be chosen only while the status is "1", a rule
 * applied both when loading and when the status changes. Saving sends the chosen values through
 * Promotion.UpdateXsell and closes the window on success.
 */
using System;
using System.Data;
using Lorrolio.CRMS.BLL.MarketAnalysis.Promotion;
using Lorrolio.CRMS.Common;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class MarketAnalysis_Promotion_PromoXsellDetail : PageBase
{
    Promotion promo = new Promotion();

    protected void Page_Load(object sender, EventArgs e)
    {
        // An Expires of -1 marks the response as already expired, so the browser fetches the page
        // again instead of using a cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            // Save stays hidden unless InitData finds a record, so a missing or unknown XSellID
            // leaves nothing to save.
            btnSave.Visible = false;
            UIHelper.BindCodesToDdl(ddlStatus, "AXS_STATUS_CD", false);
            UIHelper.BindCodesToDdl(ddlOfferMethod, "AXS_OFFER_METHOD", true);
            UIHelper.BindCodesToDdl(ddlRej, "AXS_REJ_REASON_CD", true);
            
            if (!object.Equals(Request["XSellID"], null))
            {
                string strXsellID = Request["XSellID"].ToString();
                InitData(strXsellID);
            }

            btnClose.Attributes.Add("onclick", "window.close()");
        }
    }

    private void InitData(string XSellID)
    {
        DataTable dtb = promo.GetXsellByID(XSellID);
        // btnSave_Click reads the ID from here on postback.
        ViewState["XSellID"] = XSellID;

        if ((!object.Equals(dtb, null)) && dtb.Rows.Count > 0)
        {
            DataRow dr = dtb.Rows[0];

            //设定基本信息
            tdPromoName.InnerText = dr["PRO_PROM_NM"].ToString(); ;
            tdProdName.InnerText = dr["PROD_SHORT_DESC"].ToString();
            tdStartDT.InnerText = dr["AXS_EFFECTIVE_DT"].ToString();
            tdEndDT.InnerText = dr["AXS_EXPIRATION_DT"].ToString();

            //绑定下拉框
            ddlStatus.SelectedValue = dr["AXS_STATUS_CD"].ToString();

            //在有效状态下才可以选择拒绝原因
            if (ddlStatus.SelectedValue != "1")
            {
                // Any status other than "1" resets the reason to the first item and locks it, so a
                // leftover reason is not saved.
                ddlRej.SelectedIndex = 0;
                ddlRej.Enabled = false;
            }
            else
            {
                ddlRej.Enabled = true;
                if (object.Equals(dr["AXS_REJ_REASON_CD"], System.DBNull.Value))
                {
                    ddlRej.SelectedIndex = 0;
                }
                else
                {
                    ddlRej.SelectedValue = dr["AXS_REJ_REASON_CD"].ToString();
                }
            }

            // A null offer method, like a null reject reason above, selects the first item instead
            // of assigning a value.
            if (object.Equals(dr["AXS_OFFER_METH_CD"], System.DBNull.Value))
            {
                ddlOfferMethod.SelectedIndex = 0;
            }
            else
            {
                ddlOfferMethod.SelectedValue = dr["AXS_OFFER_METH_CD"].ToString();
            }
            txtComment.Text = dr["AXS_COMMENT"].ToString();
            btnSave.Visible = true;
        }
    }

    protected void ddlStatus_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlStatus.SelectedValue == "1")
        {
            ddlRej.Enabled = true;
        }
        else
        {
            // This is the same rule InitData applies, here when the user changes the status.
            ddlRej.SelectedIndex = 0;
            ddlRej.Enabled = false;
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        //这里要保存用户修改后的相关数据信息
        string strXsellID = ViewState["XSellID"].ToString();
        string strStatus = ddlStatus.SelectedValue;
        string strRejreason = ddlRej.SelectedValue;
        string strOffermetho = ddlOfferMethod.SelectedValue;
        string strComment = txtComment.Text;
        if (promo.UpdateXsell(strXsellID
                        , strStatus
                        , strRejreason
                        , strOffermetho
                        , strComment))
        {
            DisplayClientMessage("保存成功！");
            // saveClose is a client script function. If the update fails, the window stays open so
            // the user can try again.
            ExecuteClientFunction("saveClose()");
        }
        else
        {
            DisplayClientMessage("保存出错！");
        }

    }
}
