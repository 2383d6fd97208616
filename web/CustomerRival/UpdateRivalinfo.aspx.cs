/*
 * Shows every row of RIVALIFO in a grid with a pager. Selecting a row fills three detail grids
 * with the RIVALLINK, RIVALPROD and RIVALPLOY rows for that row's RIVA_NO key. The first load and
 * each page change both re-query the whole table, and the GridView does the paging through
 * PageIndex. After each bind, color() adds client-side hover and double-click handlers, so it must
 * run after DataBind, once gr_rival.Rows is filled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;

using Lorrolio.CRMS.DAL.CustomerRival;
using Lorrolio.CRMS.BLL.CustomerRival;

public partial class CustomerRival_UpdateRivalinfo : PageBase
{   
    private CustomerRivalBLL crb = new CustomerRivalBLL();
    private CustomerRivalDA cda = new CustomerRivalDA();
    private SqlHelper database = SqlHelper.GetInstance();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DataTable dt = null;
            string sql = "select * from RIVALIFO";
            database.LoadData(sql, ref dt);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Column 5, by position, is cut to its first 10 characters plus "..", so a
                // 14-character value becomes 12 characters. Only the bound in-memory table
                // changes.
                if (dt.Rows[i][5].ToString().Length > 10)
                {
                    dt.Rows[i][5] = dt.Rows[i][5].ToString().Substring(0, 10) + "..";
                }
            }
            this.gr_rival.DataSource = dt;
            this.gr_rival.DataKeyNames = new string[] { "RIVA_NO" };
            this.gr_rival.DataBind();
            // The pager is given the count of all rows, while the grid holds every row and shows
            // only the current page.
            int RecordsNumber = dt.Rows.Count;
            this.pagerItem.RecordCount = RecordsNumber;
            this.pagerItem.CustomInfoText = String.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerItem.RecordCount, pagerItem.PageCount);
            color();
        }
    }
    private void color()
    {
        foreach (GridViewRow Row in gr_rival.Rows)
        {
            Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#00ffff'");
            Row.Attributes.Add("onmouseout", "this.style.backgroundColor='#ffffff'");
            // Double-clicking a row passes the text of its second cell to the page's seletValue
            // script. Encoding keeps quotes in that text from breaking the string literal.
            Row.Attributes.Add("ondblclick", "seletValue('" + HttpUtility.JavaScriptStringEncode(Row.Cells[1].Text) + "')");
        }
    }
    protected void gr_rival_SelectedIndexChanged(object sender, EventArgs e)
    {
        // SelectedDataKey reads RIVA_NO because DataKeyNames is set to it on every bind.
        string no = gr_rival.SelectedDataKey.Value.ToString();
        DataTable dtLink = cda.getRIVALLINK(no);
        DataTable dtProd = cda.getRIVALPROD(no);
        DataTable dtPloy = cda.getRIVALPLOY(no);
        
        gr_rivallink.DataSource = dtLink;
        gr_rivallink.DataBind();
        gr_rivalprod.DataSource = dtProd;
        gr_rivalprod.DataBind();
        gr_rivalploy.DataSource = dtPloy;
        gr_rivalploy.DataBind();

    }
    protected void pagerItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {          
        string sql = "select * from RIVALIFO";
        DataSet MakerSet = new DataSet();
        // This reload binds the DataSet as loaded, so column 5 is not shortened here as it is on
        // the first load.
        database.LoadData(sql, MakerSet, "RIVALIFO");        

        gr_rival.DataSource = MakerSet;
        gr_rival.DataKeyNames = new string[] { "RIVA_NO" };
        // The pager counts pages from 1 and the GridView from 0, so page 3 from the pager becomes
        // PageIndex 2.
        gr_rival.PageIndex = e.NewPageIndex - 1;
        gr_rival.DataBind();
        pagerItem.CurrentPageIndex = e.NewPageIndex;
        color();
    }
}
