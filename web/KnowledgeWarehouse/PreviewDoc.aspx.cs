/*
 * On the first request only, checks the current user's authorization for the knowledge preview
 * control; postbacks skip the check.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using ConstantEnum = Lorrolio.CRMS.Entities.ConstantEnum;
using ValraLix;
public partial class KnowledgeWarehouse_PreviewDoc : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.KnowledgeWarehouse_PreviewDoc);
        }
    }
   
}
