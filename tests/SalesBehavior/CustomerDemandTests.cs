/*
 * Tests customer demands over HTTP. Each test makes a customer on CreateCustomer, adds an owner on
 * its sales list, and posts demands with the customer's key and name as the search dialog would
 * leave them. Search reduces the list's rows to pipe-separated text so the assertions can check
 * the title, customer, urgency and state. The tests also cover file upload through the client's
 * own HttpClient, refusal of an empty form, and locking of demands whose customer belongs to
 * another employee.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// The customer demands: the new/edit dialog (AddCustomerDemand), the list with its search and
    /// delete (CustomerDemandGeneral) and the view dialog (ShowCustomerDemand). The customer is
    /// made on CreateCustomer and posted as the customer search dialog leaves it.
    /// </summary>
    [Collection("site")]
    public class CustomerDemandTests
    {
        private const string List = "SalesBehavior/CustomerDemand/CustomerDemandGeneral.aspx";
        private const string Form = "SalesBehavior/CustomerDemand/AddCustomerDemand.aspx";
        private readonly SiteFixture site;

        public CustomerDemandTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A customer entered on CreateCustomer and given to the employee on his owners' list ("1" is the administrator).</summary>
        private static string NewCustomer(WebFormsClient client, string name, string employee)
        {
            // The phone number is fixed; the name passed in keeps each customer apart.
            string key = CreateCustomerTests.NewCustomer(client, name, "0755-76");
            client.Get("CustomerResource/SalesList.aspx?custkey=" + key);
            SalesOwnerTests.Add(client, employee, "1");
            return key;
        }

        /// <summary>The new-demand dialog; the customer is the key and name the customer search leaves in hidEmployeeID and txtCustName.</summary>
        private static string Create(WebFormsClient client, string cust, string name, string urgency, string title)
        {
            client.Get(Form);
            // The new form's txtCustNo box is captured before saving; its value becomes the
            // demand's id.
            string key = Regex.Match(client.Html, "<input[^>]*id=\"txtCustNo\"[^>]*>").Value;
            client.Post(new Dictionary<string, string> { { "hidEmployeeID", cust }, { "txtCustName", name }, { "ddlUrgency", urgency }, { "txtQestionTheme", title }, { "txtDescript", title + "的描述" }, { "btnSave", "保存" } });
            Assert.Contains("alert('添加客户需求问题成功!')", client.Html);
            // The value is read from the captured tag, so it is the id the form offered, not
            // anything on the page after saving.
            return Regex.Match(key, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>The list searched by customer: the data rows' cells as text.</summary>
        private static List<string> Search(WebFormsClient client, string cust)
        {
            client.Get(List);
            client.Post(new Dictionary<string, string> { { "hidCustNo", cust }, { "ddlUrgency", "-1" }, { "btnSearch", "查询" } });
            List<string> rows = new List<string>();
            // Rows holding chkSelect are the data rows; header and pager rows are skipped.
            foreach (Match row in Regex.Matches(client.Html, "<tr>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains("chkSelect"))
                    rows.Add(Regex.Replace(Regex.Replace(row.Groups[1].Value, "<[^>]*>", "|"), "\\s+", ""));
            return rows;
        }

        [Fact]
        public void DemandsAreEnteredViewedResolvedAndDeleted()
        {
            string name = "客户" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewCustomer(client, name, "1");
                string first = Create(client, cust, name, "2", "交货期");
                string second = Create(client, cust, name, "1", "发票");
                List<string> rows = Search(client, cust);
                Assert.Equal(2, rows.Count);
                // Urgency "1" shows as 一般 and "2" as 紧急, so the row text also tells the two
                // demands apart by urgency.
                Assert.Contains(rows, r => r.Contains("|发票|||" + name + "||一般|"));
                // A new demand shows admin and the unresolved state.
                Assert.Contains(rows, r => r.Contains("|交货期|||" + name + "||紧急|") && r.Contains("|admin||未解决|"));
                Assert.Contains("linkPath=SalesBehavior/CustomerDemand/ShowCustomerDemand.aspx&amp;id=" + first, client.Html);

                client.Get("SalesBehavior/CustomerDemand/ShowCustomerDemand.aspx?id=" + first);
                Assert.Contains(">" + name + "</td>", client.Html);
                Assert.Contains(">交货期的描述</span>", client.Html);

                // Editing with a solve date resolves the demand; a resolved demand can no longer be edited or deleted.
                client.Get(Form + "?id=" + first);
                // A real solve date and a solve text turn the demand resolved. The saved dialog
                // answers with window.close.
                client.Post(new Dictionary<string, string> { { "ddlUrgency", "2" }, { "txtQestionTheme", "交货期" }, { "txtDescript", "交货期的描述" }, { "inpRealDate", "2030-01-10" }, { "txtSolveDecript", "已发货" }, { "btnSave", "保存" } });
                Assert.Contains("window.close();", client.Html);
                rows = Search(client, cust);
                int solved = rows.FindIndex(r => r.Contains("|交货期|"));
                Assert.Contains("|已解决|", rows[solved]);
                // GridView data rows start at ctl02, so list index 0 is ctl02 and index 1 is
                // ctl03. This only holds while there are fewer than eight rows.
                Assert.Matches("name=\"gvCustomerDemand\\$ctl0" + (solved + 2) + "\\$chkSelect\" disabled=\"disabled\"", client.Html);

                // 3 - solved gives the other row's control number: solved 0 gives ctl03, solved 1
                // gives ctl02. Only the unresolved demand is ticked for deletion.
                client.Post(new Dictionary<string, string> { { "hidCustNo", cust }, { "ddlUrgency", "-1" }, { "gvCustomerDemand$ctl0" + (3 - solved) + "$chkSelect", "on" }, { "btnDel", "删除" } });
                rows = Search(client, cust);
                Assert.Single(rows);
                Assert.Contains("|交货期|", rows[0]);
                // The deleted demand's id no longer appears in any link on the list.
                Assert.DoesNotContain("id=" + second, client.Html);
            }
        }

        [Fact]
        public void AFileUploadedOnTheFormIsKeptAndItsLinkGivesIt()
        {
            string name = "客户" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = Create(client, NewCustomer(client, name, "1"), name, "1", "附件");
                // The client's private HttpClient is read by reflection so the multipart post
                // shares its login cookies.
                HttpClient http = (HttpClient)typeof(WebFormsClient).GetField("http", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
                string url = site.BaseUrl + Form + "?id=" + key;
                // The form's current page, fetched again, supplies the fields for the multipart
                // post, which sends btnUpload with need.txt in fupFile.
                string html = Studio.SchemeAttachmentTests.Post(http, url, http.GetStringAsync(url).Result, new Dictionary<string, string> { { "btnUpload", "上传" } },
                    "need.txt", Encoding.ASCII.GetBytes("demand file"), "fupFile");
                Assert.Contains("文件上传成功", html);
                // The stored name keeps the file's base and extension with digits added, under
                // File/ relative to the demand pages.
                string link = Regex.Match(html, "<a href=(File/need_\\d+\\.txt) ").Groups[1].Value;
                Assert.NotEqual("", link);
                Assert.Equal("demand file", http.GetStringAsync(site.BaseUrl + "SalesBehavior/CustomerDemand/" + link).Result);
            }
        }

        [Fact]
        public void AnEmptyDemandIsNotSavedAndTheListStillOpens()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Form);
                client.Post(new Dictionary<string, string> { { "btnSave", "保存" } });
                Assert.DoesNotContain("添加客户需求问题成功", client.Html);
                // Saving an empty form leaves the demand unsaved and shows the red Req2 marker.
                Assert.Contains("<span id=\"Req2\" style=\"color:Red;\">*</span>", client.Html);
                client.Get(List);
                Assert.Equal(System.Net.HttpStatusCode.OK, client.Status);
            }
        }

        [Fact]
        public void ADemandOnAnotherEmployeesCustomerCannotBeEditedOrDeleted()
        {
            string name = "客户" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // A new employee's key; the customer below is put on that employee's list instead of
            // on admin's.
            string other = Lorrolio.CRMS.Tests.SystemSetting.EmployeeListTests.NewEmployee("Demand Seller");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewCustomer(client, name, other);
                Create(client, cust, name, "1", "他人客户");
                Assert.Single(Search(client, cust));
                // The only row, ctl02, has a disabled checkbox, so the demand cannot be deleted.
                Assert.Matches("name=\"gvCustomerDemand\\$ctl02\\$chkSelect\" disabled=\"disabled\"", client.Html);
                // The edit button shows the disedit image for the same row.
                Assert.Matches("name=\"gvCustomerDemand\\$ctl02\\$ibtnEdit\"[^>]*disedit.png", client.Html);
            }
        }
    }
}
