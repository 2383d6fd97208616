/*
 * Hooks the ASP.NET application lifecycle events. At start-up it runs the registration check and
 * initialisation, then the customer follow-up-cycle check. Before each request handler runs, it
 * picks a culture and assigns it to the thread's CurrentCulture. It looks first in the session
 * cache, then the "MyCultureInfo" cookie (an LCID stored as text), then the browser's first
 * language, and finally PageBase.DefaultLanID. Session start resets PageBase.CurrenLanguageID to
 * 0, and session end clears the session.
 */
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using System;

namespace ASP
{
    public class Global : System.Web.HttpApplication
    {
        //启动应用程序时引发
        void Application_Start(object sender, EventArgs e) 
        {
            // Runs once per application start, before any request is served, with the server check
            // called before InitRegisterInfo.
            RegisterClientBll registerbll = new RegisterClientBll();
            bool checkStatus = registerbll.CheckRegisterInfoFromServer();
            registerbll.InitRegisterInfo();

            // Runs once at application start, not per request.
            CustBLL custbll = new CustBLL();
            custbll.CheckCustByFollowUpCycle();
        }
        
        //关闭应用程序时引发
        void Application_End(object sender, EventArgs e) 
        {

        }
            
        //处理请求时引发
        void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 处理globalization
        /// IIS中设置协议栈
        /// http://www.microsoft.com/china/technet/prodtechnol/winxppro/maintain/xptipoldchar.mspx
        /// </summary>
        void Application_PreRequestHandlerExecute(object sender, EventArgs e) 
        {
            System.Web.SessionState.HttpSessionState session = null;
            System.Web.HttpCookie cookie = System.Web.HttpContext.Current.Request.Cookies["MyCultureInfo"];    

            try
            {                
                // Any exception here is swallowed. If it happens before a missing cookie is
                // created, cookie stays null and the culture logic below is skipped for this
                // request.
                session = System.Web.HttpContext.Current.Session;
                if (cookie == null)//新增cookie
                {
                    // A new cookie has an empty value, so the branch below fills it from the
                    // browser language on this same request. The cookie lasts one year.
                    cookie = new System.Web.HttpCookie("MyCultureInfo");

                    cookie.Expires = DateTime.Now.AddYears(1);
                    System.Web.HttpContext.Current.Response.Cookies.Add(cookie);
                }
            }
            catch 
            { }

            if (cookie != null)
            {
                System.Globalization.CultureInfo cClientDefault = null;

                // An empty value means no culture has been chosen yet, so one is derived from the
                // first Accept-Language entry.
                if (cookie != null && string.IsNullOrEmpty(cookie.Value))
                {
                    try
                    {
                        string userLan = Request.UserLanguages[0].ToString();
                        cClientDefault = new System.Globalization.CultureInfo(userLan);
                        // Rebuilding from TextInfo.LCID gives the number that is stored in the
                        // cookie and read back by int.Parse later, for example "en-US" becomes
                        // 1033.
                        cClientDefault = new System.Globalization.CultureInfo(cClientDefault.TextInfo.LCID);
                    }
                    catch
                    {
                        // Reached when UserLanguages is null or empty, or when the tag is not a
                        // known culture.
                        cClientDefault = new System.Globalization.CultureInfo(PageBase.DefaultLanID);
                    }

                    cookie.Value = cClientDefault.TextInfo.LCID.ToString();
                }
                else
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(cookie.Value)
                             || (session != null && session["MySessiionCultureInfo"] != null))
                        {
                            // A culture cached in the session takes priority over the cookie
                            // value.
                            if (session != null && session["MySessiionCultureInfo"] != null)
                            {
                                // The as-cast yields null for a non-CultureInfo item, and the
                                // thread culture is then left unchanged.
                                cClientDefault = session["MySessiionCultureInfo"] as System.Globalization.CultureInfo;
                            }
                            else
                            {
                                // The parsed culture is cached in the session so later requests
                                // skip parsing.
                                cClientDefault = new System.Globalization.CultureInfo(int.Parse(cookie.Value));
                                session["MySessiionCultureInfo"] = cClientDefault;
                            }
                        }
                        else
                        {
                            cClientDefault = new System.Globalization.CultureInfo(PageBase.DefaultLanID);
                            session["MySessiionCultureInfo"] = cClientDefault;
                            cookie.Value = PageBase.DefaultLanID.ToString();
                        }
                    }
                    catch
                    {
                        // A non-numeric or unknown LCID in the cookie lands here with
                        // cClientDefault still null, so this default culture stands.
                        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(PageBase.DefaultLanID);
                    }
                }

                if (cClientDefault != null)
                {
                    // Only CurrentCulture, which drives formatting, is set here; CurrentUICulture
                    // is untouched.
                    System.Threading.Thread.CurrentThread.CurrentCulture = cClientDefault;
                }
            }       
        }
        
        //出现未处理的错误时引发
        void Application_Error(object sender, EventArgs e) 
        { 
            // Code that runs when an unhandled error occurs
            try
            {
                // Get the exception object.
                Exception exc = Server.GetLastError().GetBaseException();

                throw exc;
            }
            catch
            { }
        }

        //启动会话时引发
        void Session_Start(object sender, EventArgs e) 
        {
            // Each new session starts with language id 0.
            PageBase.CurrenLanguageID = 0;
        }
        
        //终止会话时引发
        void Session_End(object sender, EventArgs e) 
        {
            // Code that runs when a session ends. 
            // Note: The Session_End event is raised only when the sessionstate mode
            // is set to InProc in the Web.config file. If session mode is set to StateServer 
            // or SQLServer, the event is not raised.

            Session.RemoveAll();
        }
    }
}
