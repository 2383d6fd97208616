/*
 * Shows one saved customer consultation read-only, chosen by the CCNNO query-string value. On the
 * first request only, after a query-permission check, LoadSavedConsu reads the consultation and
 * fills labels from related customer, contact, employee, code-description and handling records.
 * DataBindEdit then points the EditInfo1 control at the same record. The consultation's answer
 * flag picks one of two client-side layouts through a startup script that calls showType.
 * Postbacks reload nothing, so the labels rely on view state.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;

/// <summary>
/// 查看客户已保存的咨询信息
/// </summary>
public partial class CustomerServiceCenter_Usercontrols_ConsulatinDetail : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Without query permission for the consultation function, the user gets a client
            // message and neither the record nor EditInfo1 is loaded.
            if (!Authorization.Validate(UserInfo.UserID, Function.CUST_CONSULTATION, Operate.Query))
            {
                DisplayClientMessage("您没有权限访问该模块!");
                return;
            }

            // Both calls read the same CCNNO value, so the details and the EditInfo1 panel
            // describe one record.
            LoadSavedConsu(Request.QueryString["CCNNO"]);
            DataBindEdit();
        }
    }


    /// <summary>
    /// 加载该条记录的所有信息
    /// </summary>
    protected void LoadSavedConsu(string ccnKey)
    {
        Lorrolio.CRMS.Entities.CustomerServiceCenter.CustConsultationData entityCust;
        CustConsultation bllCust = new CustConsultation();
        // GetModel returns a typed data set, and its CUST_CONSULTATION table is checked before any
        // field is read.
        entityCust = bllCust.GetModel(ccnKey);
        //判断是否有返回结果
        if (entityCust.Tables["CUST_CONSULTATION"].Rows.Count <= 0)
        {
            // With zero rows every label keeps its markup value, and no showType script is
            // registered.
            return;
        }
        //没有记录也不用查询了
        lblServiceNO.Text = entityCust.CcnConsNo;

        lblCustNO.Text = entityCust.CcnCustKey.ToString();
        // Any exception while reading or formatting the creation date is swallowed, and the time
        // label is left as it was.
        try
        {
            lbConsultionTime.Text = entityCust.CcnCreateDt.ToString();
        }
        catch
        {
        }
        LinkMan bllCon = new LinkMan();
        Lorrolio.CRMS.Entities.CustomerData.LinkManData entityCon = null;
        // The contact lookup is skipped when the consultation has no contact key, leaving
        // entityCon null so the contact labels below are blanked.
        if (!string.IsNullOrEmpty(entityCust.CcnCcmKey))
        {
            entityCon = bllCon.GetModel(entityCust.CcnCcmKey);
        }
        Lorrolio.CRMS.BLL.Customer bllCus = new Customer();
        Lorrolio.CRMS.Entities.CustomerData.CustData entityCus = bllCus.SearchCustomerByKey(entityCust.CcnCustKey);
        // Customer name and first address line come from the customer record; a null result or an
        // empty table blanks both labels.
        if (entityCus != null && entityCus.Tables[0].Rows.Count > 0)
        {
            lblCustName.Text = entityCus.CusNmLine;
            lblAddress.Text = entityCus.CusAddrLine1;
        }
        else
        {
            lblCustName.Text = string.Empty;
            lblAddress.Text = string.Empty;
        }
        //联系人姓名和联系人电话
        if (entityCon != null && entityCon.Tables[0].Rows.Count > 0)
        {
            lblContactName.Text = entityCon.CcmName;
            lblContactPhone.Text = entityCon.CcmTel;
        }
        else
        {
            lblContactName.Text = string.Empty;
            lblContactPhone.Text = string.Empty;
        }
        //咨询类型
        CodeDescription bllCodeDescr = new CodeDescription();
        // Consultation type and urgency codes become display text through the code-description
        // lookup, keyed by the code group name and the code value as a string.
        lblType.Text = bllCodeDescr.GetCodeDescrName("CCN_CONS_TYPE_CD", Convert.ToString(entityCust.CcnConsTypeCd)); 
        //紧急度
        lblEmer.Text = bllCodeDescr.GetCodeDescrName("CCN_EMER_CD", entityCust.CcnEmerCd.ToString());
        //咨询内容
        txtContent.Text = entityCust.CcnConsContent;
        //是否需要表示服务人员给予答复
        if (entityCust.CcnAnswerFg == true)
        {
            lblIsRequest.Text = "是";
        }
        else
        {
            lblIsRequest.Text = "否";
        }
        Employee bllEmp = new Employee();        
        string userId =string.Empty;
        string pwd = string.Empty;
        Lorrolio.CRMS.Entities.SystemSetting.EmployeeData entityEmp;
        // A true answer flag means a service person was asked to reply, so the answering employee
        // is shown and the result box is emptied. A false flag means the handling text is read
        // from the deal-service record.
        if (entityCust.CcnAnswerFg == true)
        {
            //处理结果
            txtProcessResult.Text = string.Empty;
            // Only the employee data set is used here; the values returned through the out
            // parameters are ignored.
            entityEmp = bllEmp.GetEmployeeById(entityCust.CcnAnswerEmpNo, out userId, out pwd);
            if (entityEmp != null && entityEmp.Tables[0].Rows.Count > 0)
            {
                lblToEnginer.Text = entityEmp.EmpName;
            }
            else
            {
                lblToEnginer.Text = string.Empty;
            }         
            
            // Both branches register under the same type and the key "HiddenLine", so one showType
            // call reaches the browser per request, '1' or '2' to match the answer flag.
            this.Page.ClientScript.RegisterStartupScript(typeof(string), "HiddenLine", "<script>showType('1');</script>");
        }
        else//如果不是答复
        {
            CustDealService bllDealSev = new CustDealService();
            Lorrolio.CRMS.Entities.CustomerServiceCenter.CustDealServiceData entityServeDeal = bllDealSev.GetModel("1", entityCust.CcnConsNo);
           
            //处理结果            
            if (entityServeDeal.Tables["CUST_DEAL_SERVICE"].Rows.Count > 0)
            {
                // When the deal-service table has no rows, the result box keeps its markup text.
                txtProcessResult.Text = entityServeDeal.CdsDealContent;
            }              
            this.Page.ClientScript.RegisterStartupScript(typeof(string), "HiddenLine", "<script>showType('2');</script>");
        }
        //坐席人员姓名
        entityEmp = bllEmp.GetEmployeeById(entityCust.CcnCreateBy, out userId, out pwd);
        if (entityEmp != null && entityEmp.Tables[0].Rows.Count > 0)
        {
            lblAgent.Text = entityEmp.EmpName;
        }
        else
        {
            lblAgent.Text = string.Empty;
        }
    } 

    /// <summary>
    /// Gives EditInfo1 the CUST_CONSULTATION table, its key column and the record number from
    /// CCNNO, plus the column names for creator, creation date, last editor and last edit date,
    /// with property-grid row layout. It runs even when LoadSavedConsu found no record.
    /// </summary>
    private void DataBindEdit()
    {
        //表单打包
        this.EditInfo1.CreateBy = "CCN_CREATE_BY";
        this.EditInfo1.CreateDate = "CCN_CREATE_DT";
        this.EditInfo1.EditBy = "CCN_LST_MAINT_BY";
        this.EditInfo1.EditDate = "CCN_LST_MAINT_DT";
        this.EditInfo1.TableName = "CUST_CONSULTATION";
        this.EditInfo1.NoField = "CCN_CONS_NO";
        this.EditInfo1.RowType = RowType.PropertyGrid;
        this.EditInfo1.NoFieldValue = Request.QueryString["CCNNO"].ToString();
    }

}
