namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustCommunicationBL (客户的联络记录 CUST_COMMUNICATION)
    /// </summary>
    public class CustCommunicationBL
    {
    }
}
