/*
 * Exposes two SOAP web methods: HelloWorld returns a fixed greeting, which shows the service
 * answers, and GetLock passes both id strings unchanged to LockBA.GetLock and returns its Lock
 * result.
 */
using System.Web;
using System.Web.Services;
using Lorrolio.CRMS.BLL.Protection;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;

/// <summary>
/// TestService 的摘要说明
/// </summary>
[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class TestService : System.Web.Services.WebService
{
    public TestService()
    {
    }

    [WebMethod]
    public string HelloWorld()
    {
        return "Hello World";
    }

    [WebMethod]
    public Lorrolio.CRMS.Entities.Protection.Lock GetLock(string heightId, string lowId)
    {
        Lorrolio.CRMS.Entities.Protection.Lock temp = null;
        LockBA LockBLL = new LockBA();
        temp = LockBLL.GetLock(heightId, lowId);
        return temp;
    }
}
