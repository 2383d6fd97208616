/*
 * The page class has an empty load handler, so the page itself holds all of its behaviour.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using System.Data.SqlClient;

public partial class SystemSetting_GeographicInfoList : System.Web.UI.Page {

    protected void Page_Load(object sender, EventArgs e) {

    }
}
