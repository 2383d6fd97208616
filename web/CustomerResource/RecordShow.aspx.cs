/*
 * On first load, checks that the user may view recordings, looks up the recording whose integer
 * key arrives in the re_Key query string, and writes an embedded player object pointed at its
 * stored file path into LiteralRecord. The path is kept in ViewState so BindMusic can rebuild the
 * markup from it without another lookup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class CustomerResource_RecordShow : PageBase
{
    RecordingBL recordBll = new RecordingBL();
    /// <summary>
    /// Runs the base-class authorization review for the Recording control, then validates Select
    /// permission for the current employee number; it is called before any recording data is read.
    /// </summary>
    private void AuthenticateUser()
    {
        ConstantEnum.UserControl RecordShow = ConstantEnum.UserControl.Recording;

        base.AuthorizationReview(RecordShow);
        Lorrolio.CRMS.Common.Authorization.Validate(this.UserInfo.EMP_EMP_NO, RecordShow, ConstantEnum.Operate.Select);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request loads the recording; postbacks skip the lookup.
        if (!this.IsPostBack)
        {
            AuthenticateUser();

            if (Request.QueryString["re_Key"] != null)
            {
                // int.Parse throws a FormatException when re_Key is not an integer, so the key
                // must be numeric.
                RECORDING recordModel = recordBll.GetModel(int.Parse(Request.QueryString["re_Key"].ToString()));
                string file_path = recordModel.RE_FILE_PATH.ToString();

                this.ViewState["file_path"] = file_path.ToString();
                BindMusic();
            }
        }

    }

    //加载录音
    public void BindMusic()
    {
        // Requires ViewState["file_path"] to be set first; when it is absent, ToString on null
        // throws a NullReferenceException.
        LiteralRecord.Text = GetFlashText(this.ViewState["file_path"].ToString());
    }

    /// <summary>
    /// Builds the object element markup in which only the URL parameter varies; the path is
    /// attribute-encoded so quotes in it cannot end the value attribute early.
    /// </summary>
    public static string GetFlashText(string url)
    {
        string str = "<object id='MediaPlayer' classid='clsid:6BF52A52-394A-11D3-B153-00C04F79FAA6' height='200' width='500'> \r\n" +
        "<param name='rate' value='1' /> \r\n" +
        "<param name='balance' value='0' /> \r\n" +
        "<param name='currentPosition' value='0' /> \r\n" +
        "<param name='defaultFrame' value='' /> \r\n" +
        "<param name='playCount' value='1' /> \r\n" +
        "<param name='autoStart' value='-1' /> \r\n" +
        "<param name='currentMarker' value='0' /> \r\n" +
        "<param name='invokeURLs' value='-1' /> \r\n" +
        "<param name='baseURL' value='' /> \r\n" +
        "<param name='volume' value='2' /> \r\n" +
        "<param name='mute' value='0' /> \r\n" +
        "<param name='uiMode' value='full' /> \r\n" +
        "<param name='stretchToFit' value='0' /> \r\n" +
        "<param name='windowlessVideo' value='0' /> \r\n" +
        "<param name='enabled' value='-1' /> \r\n" +
        "<param name='enableContextMenu' value='0' /> \r\n" +
        "<param name='fullScreen' value='0' /> \r\n" +
        "<param name='SAMIStyle' value='' /> \r\n" +
        "<param name='SAMILang' value='' /> \r\n" +
        "<param name='SAMIFilename' value='' /> \r\n" +
        "<param name='captioningID' value='' /> \r\n" +
        "<param name='enableErrorDialogs' value='0' /> \r\n" +
        "<param name='_cx' value='10742' /> \r\n" +
        "<param name='_cy' value='1799' /> \r\n" +
        "<param name='URL' value='" + HttpUtility.HtmlAttributeEncode(url) + "'/>" +
        "</object>";
        return str;

    }
}
