/*
 * Supplies the import help page with text listings of code dictionary entries in the current
 * language, each written as description(code) followed by three non-breaking spaces.
 * bindDictCUS_ORIGIN_CD builds the same listing but passes each code through a RegisterClientBll
 * check first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;

using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common.Controls;

public partial class ImportDict : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Set only on first load; the button closes the window in the browser without posting
            // back.
            KYbtnNext.Attributes.Add("onclick", "window.close();");
        }
    }
    protected string bindDict(string codeType)
    {
        string items = "";

        CodeDescription cd = new CodeDescription();

        Lorrolio.CRMS.Entities.SystemSetting.CodeDescrData info = cd.GetCodeDescrByTypeID(codeType, Lorrolio.CRMS.Common.MutiLanguageHelper.GetCurrentLangID());

        foreach (System.Data.DataRow dr in info.CodeDescrTable.Rows)
        {
            // For a row with description "Web" and code "01" this appends
            // "Web(01)&nbsp;&nbsp;&nbsp;"; a table with no rows returns an empty string.
            items += dr["cde_code_descr"].ToString() + "(" + dr["cde_code"].ToString() + ")&nbsp;&nbsp;&nbsp;";
        }
        return items;
    }

    protected string bindDictCUS_ORIGIN_CD(string codeType)
    {
        string items = "";

        CodeDescription cd = new CodeDescription();

        Lorrolio.CRMS.Entities.SystemSetting.CodeDescrData info = cd.GetCodeDescrByTypeID(codeType, Lorrolio.CRMS.Common.MutiLanguageHelper.GetCurrentLangID());

        foreach (System.Data.DataRow dr in info.CodeDescrTable.Rows)
        {
            // Rows for which this check returns false are left out of the listing.
            if (RegisterClientBll.CheckProductVerRemoveOriginCode(dr["cde_code"].ToString()))
            {
                items += dr["cde_code_descr"].ToString() + "(" + dr["cde_code"].ToString() + ")&nbsp;&nbsp;&nbsp;";
            }
        }
        return items;
    }
}
