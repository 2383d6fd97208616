/*
 * Drives the site's start-up screens as a user would, through WebFormsClient sessions: logging in
 * and out, language choice, the frame and its dialogs, user-control hosting, the captcha, the
 * error page, SOAP services, address limits and the home page. Most tests open a client already
 * logged in as admin through WebFormsClient.LoggedIn. They compare the returned HTML with language
 * strings looked up through Lang. A few tests read or change the database directly through
 * SqlHelper, to find keys or to set a home-page style that they restore afterwards. Every test
 * shares the fixture of the xUnit "site" collection, so all of them run against one site.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Start
{
    /// <summary>
    /// The program's start: log in, the frame, log out, language, dialogs, user-control
    /// screens, captcha, error page and the web services, driven over HTTP like a user.
    /// </summary>
    [Collection("site")]
    public class StartTests
    {
        /// <summary>
        /// Gives BaseUrl, the site root from which every client and raw HTTP call is built.
        /// </summary>
        private readonly SiteFixture site;

        public StartTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Looks up a key in the 2052 strings. This is the default language that expected texts are
        /// compared in, unless a test picks another language at login.
        /// </summary>
        private static string Lang(string key)
        {
            return MutiLanguageHelper.GetMutillanguage(key, 2052);
        }

        [Fact]
        public void Login_WrongPassword_IsRefusedWithTheMessage()
        {
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("LoginPage.aspx");
                Assert.Contains(Lang("Header_Label_UnRegister"), client.Html);   // the title marks the install unregistered
                // A wrong password posted to the login page just fetched keeps the client on
                // LoginPage.aspx.
                client.Post(WebFormsClient.LoginForm("admin", "not-the-password"));
                Assert.EndsWith("/LoginPage.aspx", client.Location.AbsolutePath);
                // The message must be the label's whole text, because the pattern pins it between
                // the lblMsg tag's closing bracket and the next tag.
                Assert.Matches("id=\"lblMsg\"[^>]*>" + Regex.Escape(Lang("LoginPage_ErrorMsg_PasswordError")) + "<", client.Html);
            }
        }

        [Fact]
        public void Login_EmptyUserName_IsStoppedByItsValidator()
        {
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("LoginPage.aspx");
                // An empty user name brings the same page back, with the required-field validator
                // rendered.
                client.Post(WebFormsClient.LoginForm("", "admin"));
                Assert.EndsWith("/LoginPage.aspx", client.Location.AbsolutePath);
                Match validator = Regex.Match(client.Html, "<span[^>]*id=\"RequiredFieldValidator1\"[^>]*>([^<]*)</span>");
                Assert.True(validator.Success);
                Assert.Equal(Lang("LoginPage_ErrorMsg_UserNameNotBeNull"), validator.Groups[1].Value);
                // Spaces are removed first, so both "visibility: hidden" and "visibility:hidden"
                // are caught. A hidden validator would put the message in the markup without
                // showing it.
                Assert.DoesNotContain("visibility:hidden", validator.Value.Replace(" ", ""));
            }
        }

        [Fact]
        public void Login_OpensTheFrameWithItsMenuAndTheHomePage()
        {
            // LoggedIn returns a client whose Html is already the page the admin login lands on.
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = client.Html;
                Assert.Contains(Lang("SMENUFUNC_MENUTEXT_1"), html);              // top menu from MENU by the user's rights
                Assert.Contains("loadMainPage('TodayErrand.aspx',this)", html);   // its sub menu
                Assert.Contains("src=\"LeftPanelPage.aspx\"", html);
                Assert.Contains("src=\"TodayErrand.aspx\"", html);                // the home page for style 1
                Assert.Contains(Lang("Header_Label_UnRegister"), html);           // HeaderTop: not registered
            }
        }

        [Fact]
        public void Logout_SendsTheUserBackToTheLoginPage()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The exit image button is posted by its click coordinates, the .x and .y fields a
                // browser sends for an image input. Their values do not matter.
                client.Post(new Dictionary<string, string> { { "Header1$imgBtnExit.x", "3" }, { "Header1$imgBtnExit.y", "3" } });
                Assert.Matches("window.top.location.href='[^']*LoginPage.aspx'", client.Html);
                // The frame's refresh finds the user logged out and ends the session.
                client.Get("RefreshCache.aspx");
                Assert.Contains(Lang("COMMON_ForceLogout"), client.Html);
                client.Get("Default.aspx");
                // After logout the default page no longer accepts the session and redirects to the
                // login page.
                Assert.EndsWith("/LoginPage.aspx", client.Location.AbsolutePath);
            }
        }

        [Fact]
        public void LoginPage_PickedLanguage_IsTheSessionsLanguage()
        {
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("LoginPage.aspx");
                Assert.Contains("value=\"1033\"><img src=\"Images/language1033.gif\" />", client.Html);   // the language list
                using (HttpClient http = new HttpClient())                          // its rows' images name the languages: not 1x1 blanks
                    foreach (string lan in new[] { "2052", "1033", "1028" })
                        Assert.True(BitConverter.ToUInt16(http.GetByteArrayAsync(site.BaseUrl + "Images/language" + lan + ".gif").Result, 6) > 50);
                // the server checks no code (ValidateCtrl off): the code's row and its validator are off, the form posts none
                Assert.Matches("var ValidateCtrl='off'.*<tr id=\"trCode\">.*if \\(ValidateCtrl != 'on'\\) \\{\\s*document.getElementById\\('trCode'\\).style.display = 'none';"
                    + "\\s*document.getElementById\\('reqCode'\\).enabled = 'False';", client.Html.Replace("\n", " "));
                Dictionary<string, string> form = WebFormsClient.LoginForm("admin", "admin");
                // hdfCurrentLangKey carries the language picked on the login page, so 1033 logs in
                // with the 1033 strings.
                form["hdfCurrentLangKey"] = "1033";
                client.Post(form);
                Assert.EndsWith("/Default.aspx", client.Location.AbsolutePath);
                // The frame's language list comes back with 1033 selected, so the choice was kept
                // for the session.
                Assert.Matches("<option selected=\"selected\" value=\"1033\">", client.Html);
                // the frame's menu in English (the 1033 strings), not in the default language
                Assert.Contains("<div class=\"midst_en\" nowrap=\"nowrap\" >Workbench</div>", client.Html);
                Assert.Contains("nowrap=\"nowrap\" >Today</div>", client.Html);
                Assert.DoesNotContain(Lang("SMENUFUNC_MENUTEXT_1"), client.Html);
                // a screen's buttons, named in the markup by their language keys, in English too
                Assert.Contains("name=\"btSearch\" value=\"Search\"", client.Get("CustomerResource/ContactsInfoList.aspx"));
            }
        }

        [Fact]
        public void ATraditionalChineseLogin_OpensTheFrameWithItsPanelsAndReminders()
        {
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("LoginPage.aspx");
                Dictionary<string, string> form = WebFormsClient.LoginForm("admin", "admin");
                form["hdfCurrentLangKey"] = "1028";     // the times of this culture read 下午 11:59:59
                client.Post(form);
                Assert.EndsWith("/Default.aspx", client.Location.AbsolutePath);
                // Either attribute order of the frame's submit button is accepted.
                Assert.Matches("id=\"[^\"]*btnSubmit\"[^>]*value=\"確定\"|value=\"確定\"[^>]*btnSubmit", client.Html);   // the frame's language button
                // Each of these pages is fetched in the 1028 culture. A date it fails to convert
                // shows up as a status other than OK.
                foreach (string page in new[] { "LeftPanelPage.aspx", "RefreshCache.aspx", "RefreshCacheForDialog.aspx", "Studio/CareAndWake/RemindMsgList.aspx" })
                {
                    client.Get(page);
                    // On failure, the message names the page and quotes any SQL Server "Conversion
                    // failed" text from the response.
                    Assert.True(client.Status == System.Net.HttpStatusCode.OK, page + ": " + Regex.Match(client.Html, "Conversion failed[^<]*").Value);
                }
            }
        }

        [Fact]
        public void ATraditionalChineseLogin_SavesACustomersCommentAContactsCommentAndATask()
        {
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("LoginPage.aspx");
                Dictionary<string, string> form = WebFormsClient.LoginForm("admin", "admin");
                form["hdfCurrentLangKey"] = "1028";     // the dates these pages write into their SQL read 下午 11:59:59 in this culture
                client.Post(form);
                // NewCustomer, from the customer tests, creates a customer with a unique
                // Traditional Chinese name and returns its key.
                string cust = Tests.CustomerResource.CreateCustomerTests.NewCustomer(client, "繁" + Guid.NewGuid().ToString("N").Substring(0, 8), "0755-28");
                client.Get("CustomerResource/CustomerManage/NewCustomerComments.aspx?model=new&CustId=" + cust);
                client.Post(new Dictionary<string, string> { { "txtComments", "繁體意見" }, { "btnSave", "x" } });
                // The comment just saved is found as the highest CCO_KEY for this customer, so the
                // update form can be opened on it.
                string id = Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT MAX(CCO_KEY) FROM CUST_COMMENTS WHERE CCO_CUST_KEY = '" + cust + "'"));
                client.Get("CustomerResource/CustomerManage/NewCustomerComments.aspx?model=Update&CommId=" + id);
                client.Post(new Dictionary<string, string> { { "txtComments", "繁體意見改" }, { "btnSave", "x" } });
                // A saved update closes the dialog with a return value of true.
                Assert.Contains("window.returnValue = true;window.close();", client.Html);

                // SaveNew adds a contact to the customer and returns its key, which opens the
                // contact's comment dialog.
                string contact = Tests.CustomerResource.CustomerContactTests.SaveNew(client, cust, new Dictionary<string, string> { { "txtName", "繁體人" }, { "rblSex", "1" } });
                client.Get("CustomerResource/ContactManManage/NewLinkComment.aspx?LinkManId=" + contact);
                client.Post(new Dictionary<string, string> { { "txtComments", "聯繫人意見" }, { "btnSave", "x" } });
                Assert.Contains("window.returnValue = true;", client.Html);

                client.Get("Studio/MyPlanOrTask/AddPlanOrTask.aspx");
                client.Post(new Dictionary<string, string> { { "txtTheme", "繁體任務" }, { "txtStartDate", "2031-03-01" }, { "txtEndDate", "2031-12-31" }, { "ddlState", "0" }, { "ddlPriority", "1" }, { "btnSave", "x" } });
                // The prompt asking whether to add another task appears only after the save.
                Assert.Contains("AddContinueConfirm(", client.Html);
            }
        }

        [Fact]
        public void ModalDialogFrame_LoadsTheDialogWithItsTitle()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // linkPath names the page to load. title is a language key, not a text.
                client.Get("ModalDialogFrame.aspx?linkPath=About.aspx&title=Header_Label_ProductRegister&op=view");
                Assert.Matches("LoadPage\\('About\\.aspx\\?title=Header_Label_ProductRegister(&|\\\\u0026)op=view'\\)", client.Html);
                // The window title is the key's text in the default language.
                Assert.Matches("<title>\\s*" + Regex.Escape(Lang("Header_Label_ProductRegister")) + "\\s*</title>", client.Html);
            }
        }

        [Fact]
        public void CommonPage_ShowsTheUserControlItNames()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Val gives the virtual path of the user control to host, and PageTitle the
                // document title set by script.
                client.Get("CommonPage.aspx?Val=~/Usercontrols/test.ascx&PageTitle=T");
                Assert.Contains("<select", client.Html);                          // test.ascx: the department cell
                Assert.Contains("总部", client.Html);                               // the seeded department
                Assert.Contains("document.title='T'", client.Html);
            }
        }

        [Fact]
        public void Validate_GivesTheCaptchaImage()
        {
            using (HttpClient http = new HttpClient())
            {
                // The request is made without a session, so the captcha needs no login.
                HttpResponseMessage response = http.GetAsync(site.BaseUrl + "Validate.aspx").Result;
                byte[] image = response.Content.ReadAsByteArrayAsync().Result;
                Assert.Equal("image/gif", response.Content.Headers.ContentType.MediaType.ToLowerInvariant());
                // The first four bytes must be the GIF signature, checked in addition to the
                // content type.
                Assert.Equal("GIF8", Encoding.ASCII.GetString(image, 0, 4));
            }
        }

        [Fact]
        public void ErrorPage_ShowsTheLastError()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Asking CommonPage for a control that does not exist makes the request fail. The
                // error then stays in the session for ErrorPage.aspx to show.
                client.Get("CommonPage.aspx?Val=~/Usercontrols/NoSuchControl.ascx");
                Assert.NotEqual(System.Net.HttpStatusCode.OK, client.Status);
                client.Get("ErrorPage.aspx");
                // The first cell of the error table names the missing control file.
                Assert.Matches("<table id=\"messageInfo\"[^>]*>\\s*<tr>\\s*<td>[^<]*NoSuchControl.ascx", client.Html);
            }
        }

        [Fact]
        public void ErrorPage_WithoutLogin_GoesToTheLoginPage()
        {
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                // Without a login, the error page redirects to the login page instead of showing
                // anything.
                client.Get("ErrorPage.aspx");
                Assert.EndsWith("/LoginPage.aspx", client.Location.AbsolutePath);
            }
        }

        [Fact]
        public void WebServices_AnswerACall()
        {
            using (HttpClient http = new HttpClient())
            {
                Assert.Contains("<HelloWorldResult>Hello World</HelloWorldResult>", Soap(http, "TestService.asmx", "HelloWorld", ""));
                // CheckUserLogin expects the password already hashed. The MD5 hash of admin's
                // password answers 1, and any other text answers 0.
                string md5 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile("admin", "MD5");
                Assert.Contains("<CheckUserLoginResult>1</CheckUserLoginResult>",
                    Soap(http, "OutlookService.asmx", "CheckUserLogin", "<userID>admin</userID><userPWD>" + md5 + "</userPWD>"));
                Assert.Contains("<CheckUserLoginResult>0</CheckUserLoginResult>",
                    Soap(http, "OutlookService.asmx", "CheckUserLogin", "<userID>admin</userID><userPWD>x</userPWD>"));
            }
        }

        private string Soap(HttpClient http, string service, string method, string args)
        {
            // Builds a SOAP 1.1 envelope whose body element is the method, in the tempuri.org
            // namespace. args is inserted as raw XML, so callers pass ready-made child elements or
            // an empty string.
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + method + " xmlns=\"http://tempuri.org/\">" + args + "</" + method + "></soap:Body></soap:Envelope>";
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, site.BaseUrl + service);
            request.Content = new StringContent(envelope, Encoding.UTF8, "text/xml");
            // SOAP 1.1 routes the call by the quoted SOAPAction header, which must repeat the
            // namespace and method name.
            request.Headers.Add("SOAPAction", "\"http://tempuri.org/" + method + "\"");
            // Blocks on the async calls and returns the body whatever the status, so a SOAP fault
            // also comes back as text for the caller's checks.
            return http.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void Licence_ServerRefuses_InstallStaysUnregistered()
        {
            // Calls the registration business class in the test process rather than through the
            // site.
            RegisterClientBll register = new RegisterClientBll();
            int result;
            Assert.False(register.RegisterProduct("SN-1", "Company", RegisterClientBll.ConfigInfo.MachineCode, out result));
            Assert.Equal(1, result);                                              // refused
            Assert.Equal(1, register.LocalCheckRegCode("SN-1", "Company", RegisterClientBll.ConfigInfo.MachineCode, "ANY-CODE"));
            Assert.False(register.CheckRegisterInfoFromServer());
            // InitRegisterInfo reloads the registration state. After the refusals the install
            // stays unregistered, limited to the unregistered user count.
            register.InitRegisterInfo();
            Assert.False(RegisterClientBll.ConfigInfo.IsRegister);
            Assert.Equal(RegisterClientBll.UNREGISTERED_USER_COUNT, RegisterClientBll.ConfigInfo.UserCount);
        }

        [Fact]
        public void UserIP_LimitsLoginToTheGivenAddresses()
        {
            // IsAllowedIP is called directly, after both settings have been saved through the
            // pages.
            UserIPBL bl = new UserIPBL();
            string user;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // A fresh user has no address settings yet, so any address passes.
                user = NewUser(client, false);
                Assert.True(bl.IsAllowedIP("10.0.0.5", user));                       // no setting: no limit
                AddIP(client, user, "1", "10.0.0.1", "10.0.0.9");
                AddIP(client, user, "2", "192.168.*.*", null);
            }
            Assert.True(bl.IsAllowedIP("10.0.0.5", user));
            Assert.True(bl.IsAllowedIP("192.168.7.1", user));
            Assert.False(bl.IsAllowedIP("10.0.1.5", user));
        }

        /// <summary>An address setting of the user entered on UserIPInfo (the type chosen first, as its postback clears the boxes).</summary>
        private static void AddIP(WebFormsClient client, string user, string type, string start, string end)
        {
            client.Get("SystemSetting/UserIPInfo.aspx?op=new&userid=" + user);
            // Posting __EVENTTARGET as ddlIPType replays the list's auto-postback, so the form is
            // redrawn for the chosen type before the save.
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ddlIPType" }, { "ddlIPType", type } });
            // btnSave is sent with an empty value: its name alone marks the clicked button.
            Dictionary<string, string> form = new Dictionary<string, string> { { "ddlIPType", type }, { "txtIPStart", start }, { "btnSave", "" } };
            if (end != null) form["txtIPEnd"] = end;   // a range's end (the box shows for type 1 only)
            client.Post(form);
        }

        /// <summary>A user (password pw1), suspended or not, entered on EmployeeInfo; his login.</summary>
        private static string NewUser(WebFormsClient admin, bool suspended)
        {
            // The login "_u" plus ten hex digits of a new GUID keeps every run's users distinct.
            string login = "_u" + Guid.NewGuid().ToString("N").Substring(0, 10);
            admin.Get("SystemSetting/EmployeeInfo.aspx?op=1");
            Dictionary<string, string> form = new Dictionary<string, string> { { "txtEmpName", "E" + login }, { "txtTel", "021-5555" }, { "txtEmail", login + "@example.com" },
                { "txtLoginName", login }, { "txtPassword", "pw1" }, { "txtConfirmPassword", "pw1" }, { "ddlDept$hfdeptid", "1" }, { "ddlDept$divshow", "总公司" }, { "ddlGroup", "1" }, { "btnSave", "保存" } };
            // Like a browser, the form sends chkSuspend only when the box is ticked.
            if (suspended) form["chkSuspend"] = "on";
            // The page closes its window only on a successful save.
            Assert.Contains("CloseWindow()", admin.Post(form));
            return login;
        }

        [Fact]
        public void Login_Unregistered_AdmitsOnlyTheUsersTheLicenceAllows()
        {
            // A second user, suspended: refused with the suspension message.
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
            using (WebFormsClient other = new WebFormsClient(site.BaseUrl))
            {
                other.Get("LoginPage.aspx");
                // The suspended user is created through the admin client and tries to log in
                // through the second client.
                other.Post(WebFormsClient.LoginForm(NewUser(admin, true), "pw1"));
                Assert.Contains(Lang("LoginPage_ErrorMsg_UserSuspended"), other.Html);

                // A third, active, but the unregistered install admits one user at a time and admin is in.
                other.Get("LoginPage.aspx");
                other.Post(WebFormsClient.LoginForm(NewUser(admin, false), "pw1"));
                // Admin's session in the first client is what fills the only place, so both
                // clients must stay open together.
                Assert.EndsWith("/LoginPage.aspx", other.Location.AbsolutePath);
                Assert.Contains(Lang("LoginPage_Msg_LoginUserOverMax"), other.Html);
            }
        }

        [Fact]
        public void HomePage_ShowsTheUsersCustomersAndTodaysVisits()
        {
            // A unique key names the customer and is passed to the visit, so the matches below can
            // only come from this run.
            string key = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // the customer entered today and made his, a visit to him entered on AppointmentInfo for now
                SalesBehavior.AppointmentTests.NewAppointment(client, SalesBehavior.NewOrderTests.OwnedCustomer(client, "Cust-" + key), key, DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                client.Get("TodayErrand.aspx");
                // The customer shows as a link in the gvNewCust grid, whatever the row's control
                // number.
                Assert.Matches("id=\"gvNewCust_ctl\\d+_linknewcust\"[^>]*>Cust-" + key + "<", client.Html);
                // today's visit is a to-do of type APPOINTMENT, titled with its kind and the customer
                Assert.Contains(Lang("HandingEvent_Appointment") + "&nbsp;Cust-" + key, client.Html);
            }
        }

        [Fact]
        public void HomePageStyle2_TheSalesGoalPageNeedsAHigherEdition_UnregisteredStaysOnTodayErrand()
        {
            SqlHelper db = SqlHelper.GetInstance();
            // Employee 1's home-page style is set to 2 before the login reads it. The finally
            // block restores style 1 even when an assertion fails.
            db.ExecuteNonquery("UPDATE EMPLOYEE SET EMP_HOMEPAGE_STYLE_CD = 2 WHERE EMP_EMP_NO = N'1'");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // Even with style 2, the unregistered install's frame still loads
                    // TodayErrand.aspx and not the sales-goal page.
                    Assert.Contains("src=\"TodayErrand.aspx\"", client.Html);
                    Assert.DoesNotContain("src=\"SalesGoalErrand.aspx\"", client.Html);
                }
            }
            finally
            {
                db.ExecuteNonquery("UPDATE EMPLOYEE SET EMP_HOMEPAGE_STYLE_CD = 1 WHERE EMP_EMP_NO = N'1'");
            }
        }
    }
}
