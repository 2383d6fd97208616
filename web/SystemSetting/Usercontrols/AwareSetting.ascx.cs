/*
 * Turns reminder type codes into display names and into a compact settings string for one reminder
 * record. Neither method keeps state: each call creates its own business-layer object, queries it
 * and returns a string. AwareType is only held for the page that hosts the control.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Entities.SystemSetting;

using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemSetting_Usercontrols_AwareSetting : System.Web.UI.UserControl
{
    #region Common
    #region Property
    private string _AwareType = string.Empty;
    /// <summary>
    /// 设置提醒的类型
    /// </summary>
    public string AwareType
    {
        get { return _AwareType; }
        set { _AwareType = value; }
    }
    #endregion
    #endregion

    #region Event
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    #endregion

    #region Method
    /// <summary>
    /// 得到提醒事件的名称
    /// </summary>
    /// <param name="awareTypeId"></param>
    /// <returns></returns>
    public string GetAwareNameByType(string awareTypeId)
    {
        string returnValue = string.Empty;

        CodeDescription objCode = new CodeDescription();
        // Looks the code up in the "RMD_TYPE_CD" code group, so only reminder type codes resolve
        // to a name.
        returnValue = objCode.GetCodeDescrName("RMD_TYPE_CD", awareTypeId);

        return returnValue;
    }

    /// <summary>
    /// 得到提醒事件的详细设置
    /// </summary>
    /// <param name="awareTypeID"></param>
    /// <returns></returns>
    public string GetAwareDetailByType(string awareTypeID)
    {
        string awareDetailReturn = string.Empty;
        try
        {            
            SetRemid remid = new SetRemid();
            SetRemidData data = new SetRemidData();
            // A non-numeric id makes int.Parse throw, and any failure in the lookup lands in the
            // empty catch, so the caller gets an empty string.
            DataTable dt = remid.GetRecordById(int.Parse(awareTypeID)).Tables["SETREMID"];
            if (dt.Rows.Count > 0)
            {
                // Only the first row is used, and the result has an empty second field, for
                // example flag 1, 3 days before and periodic 0 give "1,,3,0".
                awareDetailReturn = dt.Rows[0]["SR_FG"] + ",," + dt.Rows[0]["SR_BEF_DAY"] + "," + dt.Rows[0]["SR_PERIODCALLY"];
            }
        }
        catch 
        {
        }

        return awareDetailReturn;
    }
    #endregion
}
