/*
 * Drives the customer-service process screens through a logged-in WebFormsClient against the
 * running site and checks both the returned HTML and the rows the screens write. Complaints are
 * created with HandedOver and found again with Search, which posts the wait-list filters and
 * flattens the matching table rows with Rows. Scalar reads the stored outcome straight from the
 * tables. The main test takes two complaints from handover through processing, execution and a
 * visit, in that order, because each dialog acts on the state the previous step left. The other
 * tests cover the process dialog's save guards, a visit dialog opened for a visit that matches no
 * row, and the standalone visit form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerServiceCenter
{
    /// <summary>
    /// The service process and visits: complaints handed to the administrator (the complaint dialog) wait in
    /// the process list, are processed (and, where execution is asked, executed) in its dialogs, then
    /// visited from the visit list. The customer with his contact is entered on the new-customer screen
    /// (the visit form's own customer CUST0047, a key no screen gives, as a row); so is the executor,
    /// whom the process dialog picks in the employee selector, not in the build either.
    /// </summary>
    [Collection("site")]
    public class ServiceProcessTests
    {
        /// <summary>
        /// The test compares this path with the address the service flow page passes to
        /// loadMainPage, so it must match the page's spelling exactly.
        /// </summary>
        private const string List = "CustomerServiceCenter/Process/WaitProcessList.aspx";
        /// <summary>
        /// Like List, this is compared with the loadMainPage target of the flow page's return
        /// button.
        /// </summary>
        private const string Visits = "CustomerServiceCenter/Process/UICustVisit.aspx";
        /// <summary>
        /// One SqlHelper is shared by every test of the class. It seeds rows no screen can create
        /// and reads back what the screens stored.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ServiceProcessTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A customer of the given key (no screen takes a key), with his contact 张三.</summary>
        internal static string NewCustomer(string key)
        {
            // The fixed phone 0755-8888 and the name 客户 followed by the key are what the
            // visit-form test expects on its page, so changing them here breaks those assertions.
            db.ExecuteNonqueryWithParam("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE, CUS_TYP_CD, CUS_STAT_CD, CUS_ADDR_LINE1, CUS_PHONE_NO) VALUES (@k, @n, 2, 1, N'深圳市', N'0755-8888')",
                new SqlParameter("@k", key), new SqlParameter("@n", "客户" + key));
            // The same @k value fills both CCM_KEY and CCM_CUST_KEY, so the contact's key equals
            // its customer's key, and CCM_CHIEFLY_FG is set to 1.
            db.ExecuteNonqueryWithParam("INSERT INTO CUST_CONTACTMAN (CCM_KEY, CCM_CUST_KEY, CCM_NAME, CCM_TEL, CCM_CHIEFLY_FG) VALUES (@k, @k, N'张三', N'0755-1234', 1)",
                new SqlParameter("@k", key));
            return key;
        }

        /// <summary>A complaint handed to the administrator in the complaint dialog: its number.</summary>
        internal static string HandedOver(WebFormsClient client, string cust, string content)
        {
            // The page generates the service number in add mode. It is read from the form before
            // the post, because the post's response is not searched for it.
            client.Get("CustomerServiceCenter/Complain/NewComplain.aspx?Action=ADD&CustKey=" + cust);
            // This takes the digits of the value attribute that directly precedes
            // name="txtServiceNo". If the page emitted its attributes in another order, the match
            // would be empty and the method would return "".
            string no = Regex.Match(client.Html, "value=\"(\\d+)\" name=\"txtServiceNo\"").Groups[1].Value;
            // A single post both fills the form and presses 处理. It selects radlProcessYes, puts
            // employee 1 in both hidden employee fields and takes the contact value from
            // ConsultationTests.Contact for the same customer.
            client.Post(new Dictionary<string, string> { { "ddlContact", ConsultationTests.Contact(cust) }, { "ddlUrgencyLevel", "2" }, { "hfCompEmployee", "1" }, { "Process", "radlProcessYes" }, { "hfToEmployee", "1" }, { "txtContent", content }, { "btnProcess", "处理" } });
            return no;
        }

        /// <summary>
        /// Each row that contains the marker is flattened into one string: every tag becomes | and
        /// then all whitespace is removed. For example, &lt;td&gt;投诉&lt;/td&gt;&lt;td&gt; 紧急
        /// &lt;/td&gt; gives |投诉||紧急|, which is why the expected strings have doubled bars between
        /// cells.
        /// </summary>
        private static List<string> Rows(string html, string marker)
        {
            List<string> rows = new List<string>();
            // Singleline lets . cross line breaks, and the lazy .*? ends each match at the first
            // </tr> that follows.
            foreach (Match row in Regex.Matches(html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(marker))
                    rows.Add(Regex.Replace(Regex.Replace(row.Groups[1].Value, "<[^>]*>", "|"), "\\s+", ""));
            return rows;
        }

        /// <summary>
        /// Returns the first row's columns joined with |. For example, True and 已修好 give
        /// "True|已修好", and a NULL column joins as an empty field, as in "False|". No row gives
        /// null, which lets the tests tell a missing record from an empty one.
        /// </summary>
        private static string Scalar(string sql, string key)
        {
            DataTable dt = null;
            // LoadData fills dt through the ref argument. dt is read only after the call.
            db.LoadData(CommandType.Text, sql, ref dt, new SqlParameter("@k", key));
            return dt.Rows.Count == 0 ? null : string.Join("|", dt.Rows[0].ItemArray);
        }

        /// <summary>
        /// Filters the wait list to one customer's complaints and returns the selectable rows,
        /// already flattened by Rows.
        /// </summary>
        private static List<string> Search(WebFormsClient client, string cust)
        {
            client.Get(List);
            // This first post changes only drp_ServiceClass, with __EVENTTARGET naming it as its
            // auto-postback would. The search post then runs with that class already applied on
            // the server.
            client.Post(new Dictionary<string, string> { { "drp_ServiceClass", "2" }, { "drp_ExecuteFG", "" }, { "drp_Urgency_Level", "" }, { "__EVENTTARGET", "drp_ServiceClass" } });
            // The customer filter is 客户 followed by the key, the name the rows display.
            client.Post(new Dictionary<string, string> { { "drp_ServiceClass", "2" }, { "drp_ExecuteFG", "" }, { "drp_Urgency_Level", "" }, { "txt_Customer", "客户" + cust }, { "btn_Search", "查询" } });
            // RadioButton1 appears only in rows that can be selected, so header rows are left out.
            return Rows(client.Html, "RadioButton1");
        }

        /// <summary>
        /// The steps must run in this order: two complaints are handed over, one is processed to
        /// completion, and the other is processed for execution, executed and then visited.
        /// </summary>
        [Fact]
        public void HandedOverComplaintsAreProcessedExecutedAndVisited()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = ConsultationTests.NewCustomer(client);
                // The service flow page's process link opens the list in the main frame.
                client.Get("CustServiceFlow.aspx");
                // Posting lbtnProcess makes the page answer with a loadMainPage script. The test
                // reads the target from that script.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "lbtnProcess" }, { "__EVENTARGUMENT", "" } });
                Assert.Equal(List, Regex.Match(client.Html, "loadMainPage\\('([^']*)'\\)").Groups[1].Value);
                // Both complaints belong to one fresh customer. answered is closed when it is
                // processed, and executed goes on through execution and the visit.
                string answered = HandedOver(client, cust, "上门迟到"), executed = HandedOver(client, cust, "打印机卡纸");
                List<string> rows = Search(client, cust);
                // Exactly two rows are expected, because the customer is new and only these two
                // complaints were handed over.
                Assert.Equal(2, rows.Count);
                Assert.Contains(rows, r => r.Contains("投诉编号:" + answered + "|||客户" + cust + "||投诉||紧急||未处理|"));
                // The radio value has four |-separated parts, with the complaint number and 2 in
                // the middle. This is the same shape the process URL below takes as TypeId.
                Assert.Matches("value=\"False\\|" + executed + "\\|2\\|False\"", client.Html);

                // Processed without execution: the complaint is finished.
                string process = "CustomerServiceCenter/Process/UIServicesProcess.aspx?TypeId=False|{0}|2|False";
                // {0} becomes the complaint number, which rebuilds the TypeId that the wait list's
                // radio value carries.
                client.Get(string.Format(process, answered));
                Assert.Contains("value=\"客户" + cust + "\"", client.Html);
                // With Execute set to rbt_No and chk_isCompleted on, the processing is saved as
                // final, so no solution or intended date is sent.
                client.Post(new Dictionary<string, string> { { "drp_Execute_Type", "1" }, { "txt_Process_Content", "已电话答复" }, { "Execute", "rbt_No" }, { "chk_isCompleted", "on" }, { "btn_Save", "保存" } });
                // top.Refresh(); in the response marks a successful save. The guard test relies on
                // its absence.
                Assert.Contains("top.Refresh();", client.Html);
                // The status is 3 once a complaint is processed without execution. The executed
                // complaint reaches the same value only after it is executed further down.
                Assert.Equal("3", Scalar("SELECT CCMP_STATUS_CD FROM CUST_COMPLAINTS WHERE CCMP_CCMP_NO = @k", answered));

                // Processed for execution by the executor, who then executes it (not on a later day).
                db.ExecuteNonqueryWithParam("UPDATE CUST_DEAL_SERVICE SET CDS_EXECUTE_EMP_NO = N'1' WHERE CDS_OBJECT_TYPE_CD = 2 AND CDS_OBJECT_NO = @k", new SqlParameter("@k", executed));
                // The executor was written into the complaint's CUST_DEAL_SERVICE row just above,
                // because the dialog picks the executor in the employee selector. The dialog then
                // shows admin.
                client.Get(string.Format(process, executed));
                Assert.Contains("value=\"admin\"", client.Html);
                // rbt_Yes is sent with a solution and today's date as the intended execution date.
                // The solution text reappears later in the execution dialog.
                client.Post(new Dictionary<string, string> { { "drp_Execute_Type", "2" }, { "txt_Process_Content", "安排上门" }, { "Execute", "rbt_Yes" }, { "txt_Solution", "更换配件" }, { "txt_Intending_Execute_DT", DateTime.Today.ToString("yyyy-MM-dd") }, { "chk_isCompleted", "on" }, { "btn_Save", "保存" } });
                // The status is 2 here, against 3 for the finished complaint, because this one
                // stays open until it is executed.
                Assert.Equal("2", Scalar("SELECT CCMP_STATUS_CD FROM CUST_COMPLAINTS WHERE CCMP_CCMP_NO = @k", executed));
                rows = Search(client, cust);
                // Rows are matched by complaint number, not by position: one should read 已处理未执行
                // and the other 完毕, both with admin.
                Assert.Contains(rows, r => r.Contains("投诉编号:" + executed + "|") && r.Contains("|已处理未执行||admin|"));
                Assert.Contains(rows, r => r.Contains("投诉编号:" + answered + "|") && r.Contains("|完毕||admin|"));
                // The execution dialog takes a TypeId of the same shape, with True in its first
                // and last parts.
                client.Get("CustomerServiceCenter/Process/UIServicesExecute.aspx?TypeId=True|" + executed + "|2|True");
                Assert.Contains("更换配件</textarea>", client.Html);
                // The first post dates the execution two days ahead, which the page refuses. The
                // same dictionary is then posted again with only the date changed.
                Dictionary<string, string> execute = new Dictionary<string, string> { { "txt_Execute_Content", "上门更换" }, { "txt_Execute_Result", "已修好" }, { "txt_real_Execute_DT", DateTime.Today.AddDays(2).ToString("yyyy-MM-dd") }, { "btn_Save", "保存" } };
                client.Post(execute);
                Assert.Contains("执行日期不能超过今日", client.Html);
                execute["txt_real_Execute_DT"] = DateTime.Today.ToString("yyyy-MM-dd");
                client.Post(execute);
                // After execution the deal row holds CDE_EXEC_STAT_FG True and the result text,
                // and the complaint's status moves from 2 to 3.
                Assert.Equal("True|已修好", Scalar("SELECT CDE_EXEC_STAT_FG, CDE_RESULT FROM CUST_DEAL_SERVICE WHERE CDS_OBJECT_TYPE_CD = 2 AND CDS_OBJECT_NO = @k", executed));
                Assert.Equal("3", Scalar("SELECT CCMP_STATUS_CD FROM CUST_COMPLAINTS WHERE CCMP_CCMP_NO = @k", executed));

                // The visit list: the executed complaint, visited in its dialog.
                client.Get("CustServiceFlow.aspx");
                // lbutreturn points the main frame at the visit list, checked the same way as the
                // process link.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "lbutreturn" }, { "__EVENTARGUMENT", "" } });
                Assert.Equal(Visits, Regex.Match(client.Html, "loadMainPage\\('([^']*)'\\)").Groups[1].Value);
                client.Get(Visits);
                // With drp_Service_Status 2 and this customer's name, only the executed complaint
                // is listed; the one finished without execution is not.
                client.Post(new Dictionary<string, string> { { "drp_Service_Status", "2" }, { "drp_Cust_Type", "" }, { "drp_Services_Type", "" }, { "txt_Customer", "客户" + cust }, { "btnSearch", "查询" } });
                rows = Rows(client.Html, "LinkButton1");
                Assert.Single(rows);
                Assert.Contains("客户" + cust + "|||客户" + cust + "||&nbsp;||投诉||已执行|", rows[0]);   // a new customer has no status yet
                // The regex captures the argument passed to ViewConsuInfo, which starts with the
                // complaint number and 2. It stops before the encoded quote, since [^&]* cannot
                // cross the &.
                string str = Regex.Match(client.Html, "ViewConsuInfo\\(&#39;(" + executed + "\\|2\\|[^&]*)&#39;\\)").Groups[1].Value;
                Assert.EndsWith("|2||True", str);
                client.Get("CustomerServiceCenter/Process/UICreateCustVisit.aspx?str=" + str);
                Assert.Contains("已修好</textarea>", client.Html);
                // The first visit date is tomorrow and is refused like the execution date. The
                // dictionary is then reposted with today.
                Dictionary<string, string> visit = new Dictionary<string, string> { { "drp_Satisfaction", "1" }, { "txt_Visit_DT", DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") }, { "txt_CV_Content", "客户认可" }, { "ckVisit", "on" }, { "btn_Save", "保存" } };
                client.Post(visit);
                Assert.Contains("回访日期不能超过今日", client.Html);
                visit["txt_Visit_DT"] = DateTime.Today.ToString("yyyy-MM-dd");
                client.Post(visit);
                // closed(); marks a saved visit. The complaint's CCMP_VISITED_FG is read back as
                // True.
                Assert.Contains("closed();", client.Html);
                Assert.Equal("True", Scalar("SELECT CCMP_VISITED_FG FROM CUST_COMPLAINTS WHERE CCMP_CCMP_NO = @k", executed));
                client.Get(Visits);
                // Changing the status posts back first, so the server applies status 3 before the
                // search post adds service type 2 and satisfaction 1.
                client.Post(new Dictionary<string, string> { { "drp_Service_Status", "3" }, { "drp_Cust_Type", "" }, { "drp_Services_Type", "" }, { "__EVENTTARGET", "drp_Service_Status" } });
                client.Post(new Dictionary<string, string> { { "drp_Service_Status", "3" }, { "drp_Cust_Type", "" }, { "drp_Services_Type", "2" }, { "drp_Satisfaction", "1" }, { "txt_Customer", "客户" + cust }, { "btnSearch", "查询" } });
                rows = Rows(client.Html, "LinkButton1");
                Assert.Single(rows);
                // The visited row shows 已回访, 满意 and admin, followed by the visit date, of which
                // only the year is checked.
                Assert.Contains("||投诉||已回访||满意||admin||" + DateTime.Today.ToString("yyyy"), rows[0]);
            }
        }

        /// <summary>
        /// A refused save must leave the deal row as it was. A blank content and an execution
        /// without a solution are both refused.
        /// </summary>
        [Fact]
        public void TheProcessDialogSavesNothingWithoutItsContent()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = ConsultationTests.NewCustomer(client);
                string no = HandedOver(client, cust, "无人处理");
                client.Get("CustomerServiceCenter/Process/UIServicesProcess.aspx?TypeId=False|" + no + "|2|False");
                // Content made of a single space is refused like an empty one, so no
                // top.Refresh(); follows.
                client.Post(new Dictionary<string, string> { { "drp_Execute_Type", "1" }, { "txt_Process_Content", " " }, { "Execute", "rbt_No" }, { "chk_isCompleted", "on" }, { "btn_Save", "保存" } });
                Assert.DoesNotContain("top.Refresh();", client.Html);
                // Execution asked without a solution: nothing saved either.
                client.Post(new Dictionary<string, string> { { "drp_Execute_Type", "1" }, { "txt_Process_Content", "处理中" }, { "Execute", "rbt_Yes" }, { "txt_Solution", "" }, { "chk_isCompleted", "on" }, { "btn_Save", "保存" } });
                Assert.DoesNotContain("top.Refresh();", client.Html);
                // After both refusals the deal row still has CDS_DEAL_FG False and no content,
                // which is what makes the joined string end at the bar.
                Assert.Equal("False|", Scalar("SELECT CDS_DEAL_FG, CDS_DEAL_CONTENT FROM CUST_DEAL_SERVICE WHERE CDS_OBJECT_TYPE_CD = 2 AND CDS_OBJECT_NO = @k", no));

                // The process screen shows the complaint with the complaint-side tabs (Type 4); its
                // consultation control, loaded in the hidden view too, needs a CCNNO (here none matches).
                client.Get("CustomerServiceCenter/Process/Process.aspx?Type=4&CMPNO=" + no + "&CCNNO=" + no);
                // The complaint text entered at handover is shown in the process screen's
                // textarea.
                Assert.Contains("无人处理</textarea>", client.Html);
                Assert.Contains("客户" + cust, client.Html);
            }
        }

        /// <summary>
        /// A visit string that matches no stored row must still render the dialog with status 200
        /// and its content field.
        /// </summary>
        [Fact]
        public void TheVisitDialogOpensForAVisitNoLongerStored()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The argument has the same six |-separated parts the visit list passes, with
                // values that match no stored row.
                client.Get("CustomerServiceCenter/Process/UICreateCustVisit.aspx?str=0|2|0|2|F0|True");
                Assert.Equal(System.Net.HttpStatusCode.OK, client.Status);
                Assert.Contains("name=\"txt_CV_Content\"", client.Html);
            }
        }

        /// <summary>
        /// CUST0047 is inserted only if it is absent. The DELETE at the end runs only when the
        /// using block completes.
        /// </summary>
        [Fact]
        public void TheVisitFormEntersAVisitForItsCustomer()
        {
            // The form visits the customer its code names (CUST0047).
            if (Scalar("SELECT CUST_KEY FROM CUST WHERE CUST_KEY = @k", "CUST0047") == null)
                NewCustomer("CUST0047");
            // The GUID suffix makes the content unique, so the queries below find only this run's
            // visit.
            string content = "例行回访" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerServiceCenter/Process/UICustVisitOP.aspx");
                // The name and phone that NewCustomer wrote show that the form loaded CUST0047.
                Assert.Contains("value=\"客户CUST0047\"", client.Html);
                Assert.Contains("value=\"0755-8888\"", client.Html);
                // A blank visit date is refused, so afterwards no CUST_VISIT row has this content.
                client.Post(new Dictionary<string, string> { { "drp_Satisfaction", "2" }, { "txt_Visit_DT", "" }, { "txt_Content", content }, { "btn_Save", "保存" } });
                Assert.Null(Scalar("SELECT CV_KEY FROM CUST_VISIT WHERE CV_CUST_KEY = N'CUST0047' AND CV_CONTENT = @k", content));
                client.Post(new Dictionary<string, string> { { "drp_Satisfaction", "2" }, { "txt_Visit_DT", DateTime.Today.ToString("yyyy-MM-dd") }, { "txt_Content", content }, { "btn_Save", "保存" } });
                Assert.Contains("top.Refresh();", client.Html);
                // Scalar joins the key, satisfaction and creator, but only the key's leading F is
                // checked.
                Assert.StartsWith("F", Scalar("SELECT CV_KEY, CV_SATISFACTION, CV_CREATE_BY FROM CUST_VISIT WHERE CV_CUST_KEY = N'CUST0047' AND CV_CONTENT = @k", content));
            }
            // the program numbers its customers: a lettered key left behind would break the lists that join customers by number
            db.ExecuteNonquery("DELETE FROM CUST WHERE CUST_KEY = N'CUST0047'");
        }
    }
}
