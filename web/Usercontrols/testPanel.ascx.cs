/*
 * Declares Label1 and an empty Page_Load; the control adds no server-side logic.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

public class Usercontrols_testPanel : UserControl
{
	protected Label Label1;

	protected void Page_Load(object sender, EventArgs e)
	{

	}
}
