/*
 * Shows who created and last edited a record, and when, in four labels. A page sets nine string
 * properties, which the control keeps in view state. Just before rendering, the control passes all
 * nine to the business layer's GetEditInfo and copies the first returned row into the labels.
 * Because binding happens at pre-render, values a page sets in its Load or postback event handlers
 * are already in place when the query runs.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerRival;
public class CustomerRival_Usercontrols_ShowEditByInfo : UserControlBase
{
    protected Label lblCreateBy;
    protected Label lblCreateDt;
    protected Label lblEditBy;
    protected Label lblEditDt;

    /// <summary>
    /// One business object per control instance; only DataBinder uses it.
    /// </summary>
    CustomerRivalBLL crBll = new CustomerRivalBLL();
    
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // Runs after base.OnPreRender, so values assigned earlier in the request, including in
        // event handlers, are the ones queried.
        DataBinder();
    }
    /// <summary>
    /// Each property stores its value in ViewState so it survives postbacks. An unset value reads
    /// as String.Empty rather than null, so GetEditInfo never receives null from these properties.
    /// </summary>
    public String CreateBy
    {
        get
        {
            if (this.ViewState["CreateBy"] != null)
            {
                return this.ViewState["CreateBy"].ToString();
            }
            else
            {
                return String.Empty;
            }
        }
        set
        {
            this.ViewState["CreateBy"] = value;
        }
    }
    public String CreateDate
    {
        get
        {
            if (this.ViewState["CreateDate"] != null)
            {
                return this.ViewState["CreateDate"].ToString();
            }
            else
            {
                return String.Empty;
            }
        }
        set
        {
            this.ViewState["CreateDate"] = value;
        }
    }
    public String EditBy
    {
        get
        {
            if (this.ViewState["EditBy"] != null)
            {
                return this.ViewState["EditBy"].ToString();
            }
            else
            {
                return String.Empty;
            }
        }
        set
        {
            this.ViewState["EditBy"] = value;
        }
    }
    public String EditDate
    {
        get
        {
            if (this.ViewState["EditDate"] != null)
            {
                return this.ViewState["EditDate"].ToString();
            }
            else
            {
                return String.Empty;
            }
        }
        set
        {
            this.ViewState["EditDate"] = value;
        }
    }
    
    public String TableName
    {
        get
        {
            if (this.ViewState["TableName"] != null)
            {
                return this.ViewState["TableName"].ToString();
            }
            else
            {
                return String.Empty;
            }
        }
        set
        {
            this.ViewState["TableName"] = value;
        }
    }
    /// <summary>
    /// The view state key drops the "No" prefix of the property name: NoCombinationAValue reads and
    /// writes key "CombinationAValue", and NoCombinationA uses "CombinationA".
    /// </summary>
    public String NoCombinationAValue
    {
        get
        {
            if (this.ViewState["CombinationAValue"] != null)
            {
                return this.ViewState["CombinationAValue"].ToString();
            }
            else
            {
                return String.Empty;
            }
        }
        set
        {
            this.ViewState["CombinationAValue"] = value;
        }
    }
    public String NoCombinationBValue
    {
        get
        {
            if (this.ViewState["CombinationBValue"] != null)
            {
                return this.ViewState["CombinationBValue"].ToString();
            }
            else
            {
                return String.Empty;
            }
        }
        set
        {
            this.ViewState["CombinationBValue"] = value;
        }
    }
    public String NoCombinationA
    {
        get
        {
            if (this.ViewState["CombinationA"] != null)
            {
                return this.ViewState["CombinationA"].ToString();
            }
            else
            {
                return String.Empty;
            }
        }
        set
        {
            this.ViewState["CombinationA"] = value;
        }
    }
    public String NoCombinationB
    {
        get
        {
            if (this.ViewState["CombinationB"] != null)
            {
                return this.ViewState["CombinationB"].ToString();
            }
            else
            {
                return String.Empty;
            }
        }
        set
        {
            this.ViewState["CombinationB"] = value;
        }
    }
    public void DataBinder()
    {
        // Arguments go in the order GetEditInfo declares them: the four creator and editor values,
        // the table name, the two combination names, and then their two values.
        DataTable dtResult = crBll.GetEditInfo(CreateBy,CreateDate,EditBy,EditDate,TableName,NoCombinationA,NoCombinationB, NoCombinationAValue, NoCombinationBValue);
        // Only the first row is shown and any further rows are ignored. A null or empty result
        // leaves the labels with whatever text they already hold.
        if (dtResult != null && dtResult.Rows.Count > 0)
        {
            // Each column read here must exist in the returned table, or the DataRow indexer
            // throws an ArgumentException.
            lblCreateBy.Text = dtResult.Rows[0]["CREATEBY"].ToString();
            lblCreateDt.Text = dtResult.Rows[0]["CREATEDT"].ToString();
            lblEditBy.Text = dtResult.Rows[0]["EDITBY"].ToString();
            // The edit date is read from the column named "EDIRDT", exactly as spelled.
            lblEditDt.Text = dtResult.Rows[0]["EDIRDT"].ToString();
        }
    }
}
