/*
 * Drives the competitor form and its product and contact dialogs over HTTP and checks what reaches
 * RIVALIFO, RIVALPROD and RIVALLINK. Dialog saves the client's current page and address, posts a
 * dialog in the same session and then puts the form page back, so what the dialogs keep is saved
 * when the form is posted. The tests cover new and edited products and contacts, a save the
 * database refuses and then accepts under the same number, duplicate product and competitor names,
 * and an overlong introduction. Form, Prod and Link build the posted fields, Value reads an input
 * by id, and Products and Rows load result tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerRival
{
    /// <summary>
    /// The competitor form (AddRivalinfo) with its product and contact dialogs (UpdateRivalprod, UpdateRivallink): a new
    /// competitor with its products or contacts kept in the session until the form is saved, then opened again to edit.
    /// </summary>
    [Collection("site")]
    public class RivalFormTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public RivalFormTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void NewCompetitorWithTwoProductsIsSavedThenEdited()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string name = "R" + Guid.NewGuid().ToString("N").Substring(0, 10);
                // The menu opens the form as a dialog with type=2, the mode these tests use for a
                // new competitor, while type=1 with ID opens an existing one. The & is written
                // &amp; in the href.
                Assert.Contains("linkPath=CustomerRival/AddRivalinfo.aspx&amp;type=2", client.Get("MarketFlow.aspx"));   // its dialog link
                client.Get("CustomerRival/AddRivalinfo.aspx?type=2");
                // The form shows the next number when it opens; the number is kept so the saved
                // rows can be found afterwards.
                string no = Value(client.Html, "txt_NO");
                Assert.Matches("^G\\d{6}$", no);
                // window.returnValue=1 in the dialog's reply marks an accepted product; P-A is
                // priced 12.5 and ticked as main.
                Assert.Contains("window.returnValue=1", Dialog(client, "CustomerRival/UpdateRivalprod.aspx?type=1", Prod("P-A", "12.5", true)));
                Dialog(client, "CustomerRival/UpdateRivalprod.aspx?type=1", Prod("P-B", "", false));
                // but_NewProduct posts the form so it redraws its product grid from what the
                // dialogs kept, which is where P-A and P-B first appear.
                client.Post(new Dictionary<string, string> { { "but_NewProduct", "x" } });
                Assert.Contains(">P-A<", client.Html);
                Assert.Contains(">P-B<", client.Html);
                client.Post(Form(name, "short", "But_save"));
                Assert.Contains("保存成功,是否继续?", client.Html);
                // After a save the form offers to continue with another competitor, so its number
                // box no longer holds the saved number.
                Assert.NotEqual(no, Value(client.Html, "txt_NO"));   // a fresh number for the next competitor
                Assert.Equal(name, db.ExecuteScalar("SELECT RIVA_NAME FROM RIVALIFO WHERE RIVA_NO = '" + no + "'"));
                // Ordered by RIVP_ID, the rows come back with P-A first and P-B second, which the
                // index checks below rely on.
                DataTable prods = Products(no);
                Assert.Equal(2, prods.Rows.Count);
                Assert.Equal(12.5m, Convert.ToDecimal(prods.Rows[0]["RIVP_PRICE"]));
                Assert.Equal(true, prods.Rows[0]["RIVP_MAIN"]);
                Assert.Equal(0m, Convert.ToDecimal(prods.Rows[1]["RIVP_PRICE"]));   // a blank price is stored as 0

                // Edit: the form shows the stored competitor and who created it; a product is changed in
                // its dialog, the other deleted from the grid, and all is saved together.
                client.Get("CustomerRival/AddRivalinfo.aspx?type=1&ID=" + no);
                Assert.Equal(name, Value(client.Html, "Txt_name"));
                // The page shows admin as the creator, while the stored creator reads as 1 in the
                // checks below.
                Assert.Matches("id=\"ShowEditByInfo1_lblCreateBy\">admin<", client.Html);
                // index=0 with type=2 opens P-A for change. Only the price and the main box are
                // posted, so its name stays the same.
                string edit = Dialog(client, "CustomerRival/UpdateRivalprod.aspx?index=0&type=2", new Dictionary<string, string> { { "txt_Pprice", "20" }, { "chk_ismain", "on" }, { "Button1", "x" } });
                Assert.Contains("window.returnValue=1", edit);
                // Finds the grid row holding P-B to tick its checkbox. The deletion is only kept
                // once the form is saved, as the page's message says.
                string row = Regex.Match(client.Html, "<tr[^>]*>(?:(?!</tr>).)*>P-B<.*?</tr>", RegexOptions.Singleline).Value;
                client.Post(new Dictionary<string, string> { { Regex.Match(row, "name=\"([^\"]*ckb_select)\"").Groups[1].Value, "on" }, { "but_deletePro", "x" } });
                Assert.Contains("操作成功,请保存删除结果", client.Html);
                client.Post(Form(name + "x", "edited", "But_save"));
                Assert.Contains("更新成功", client.Html);
                // After both the create and the update, the creator and the last maintainer both
                // read as 1.
                DataTable rival = Rows("SELECT RIVA_NAME, RIVA_CREATE_BY, RIVA_LST_MAINT_BY FROM RIVALIFO WHERE RIVA_NO = '" + no + "'");
                Assert.Equal(name + "x", rival.Rows[0]["RIVA_NAME"]);
                Assert.Equal("1", rival.Rows[0]["RIVA_CREATE_BY"]);
                Assert.Equal("1", rival.Rows[0]["RIVA_LST_MAINT_BY"]);
                // Only P-A remains, with the price from its edit dialog and RIVP_LST_MAINT_BY
                // written by the update.
                prods = Products(no);
                Assert.Single(prods.Rows);
                Assert.Equal("P-A", prods.Rows[0]["RIVP_NAME"]);
                Assert.Equal(20m, Convert.ToDecimal(prods.Rows[0]["RIVP_PRICE"]));
                Assert.Equal(true, prods.Rows[0]["RIVP_MAIN"]);
                Assert.Equal("1", prods.Rows[0]["RIVP_LST_MAINT_BY"]);
            }
        }

        [Fact]
        public void NewCompetitorWithTwoContacts_OneEdited_IsSaved()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string name = "L" + Guid.NewGuid().ToString("N").Substring(0, 10);
                client.Get("CustomerRival/AddRivalinfo.aspx?type=2");
                string no = Value(client.Html, "txt_NO");
                // A contact without its value is refused; two are added, the first then changed in its edit dialog.
                Assert.DoesNotContain("window.returnValue=1", Dialog(client, "CustomerRival/UpdateRivallink.aspx?type=1", Link("1", "")));
                Assert.Contains("window.returnValue=1", Dialog(client, "CustomerRival/UpdateRivallink.aspx?type=1", Link("1", "0755-1")));
                Dialog(client, "CustomerRival/UpdateRivallink.aspx?type=1", Link("4", "a@b.c"));
                // The form page is kept by hand because the edit dialog below is opened directly
                // rather than through Dialog, so that its reply can be checked.
                string form = client.Html;
                Uri at = client.Location;
                // The first contact opens with its value and with the type list, including the
                // e-mail option. Posting type 2 with 138 replaces both.
                Assert.Contains("value=\"0755-1\"", client.Get("CustomerRival/UpdateRivallink.aspx?index=0&type=2"));
                Assert.Contains(">电子邮件</option>", client.Html);
                Assert.Contains("window.returnValue=1", client.Post(Link("2", "138")));
                typeof(WebFormsClient).GetProperty("Html").SetValue(client, form);
                typeof(WebFormsClient).GetProperty("Location").SetValue(client, at);
                // The introduction is empty here. The save writes both contacts under the
                // competitor's number.
                client.Post(Form(name, "", "But_save"));
                Assert.Contains("保存成功,是否继续?", client.Html);
                DataTable links = Rows("SELECT RIVL_ID, RIVL_TYPE_CD, RIVL_VALUE, RIVL_DEFAULT, RIVL_CREATE_BY, RIVL_LST_MAINT_BY FROM RIVALLINK WHERE RIVL_NO = '" + no + "' ORDER BY RIVL_ID");
                Assert.Equal(2, links.Rows.Count);
                // The edited first contact keeps the first place with type 2 and value 138. Its
                // default flag is stored as 是, and its creator and maintainer read 1.
                Assert.Equal("2 138 是 1 1", string.Join(" ", links.Rows[0]["RIVL_TYPE_CD"], links.Rows[0]["RIVL_VALUE"], links.Rows[0]["RIVL_DEFAULT"], links.Rows[0]["RIVL_CREATE_BY"], links.Rows[0]["RIVL_LST_MAINT_BY"]));
                // The second contact keeps type 4 and its address; it was also posted as default,
                // but only the first contact's flag is checked.
                Assert.Equal("4 a@b.c", links.Rows[1]["RIVL_TYPE_CD"] + " " + links.Rows[1]["RIVL_VALUE"]);
                client.Get("CustomerRival/AddRivalinfo.aspx?type=1&ID=" + no);
                Assert.Contains(">138<", client.Html);
            }
        }

        [Fact]
        public void ANewCompetitorRefusedByTheDatabaseKeepsItsNumberAndContact()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string name = "F" + Guid.NewGuid().ToString("N").Substring(0, 10);
                client.Get("CustomerRival/AddRivalinfo.aspx?type=2");
                string no = Value(client.Html, "txt_NO");
                Dialog(client, "CustomerRival/UpdateRivallink.aspx?type=1", Link("1", "0755-2"));
                Dictionary<string, string> form = Form(name, "", "But_save");
                form["Txt_Master"] = new string('m', 51);   // longer than RIVA_PRINCIPAL holds
                client.Post(form);
                Assert.Contains("保存失败", client.Html);
                // The refused save leaves the same number in the form, and the contact added
                // before it is kept for the retry.
                Assert.Equal(no, Value(client.Html, "txt_NO"));
                // The retry posts a short principal and saves under the same number, together with
                // the contact added before the failure.
                client.Post(Form(name, "", "But_save"));
                Assert.Contains("保存成功,是否继续?", client.Html);
                Assert.Equal(name, db.ExecuteScalar("SELECT RIVA_NAME FROM RIVALIFO WHERE RIVA_NO = '" + no + "'"));
                Assert.Equal("0755-2", db.ExecuteScalar("SELECT RIVL_VALUE FROM RIVALLINK WHERE RIVL_NO = '" + no + "'"));
            }
        }

        private static Dictionary<string, string> Link(string type, string value)
        {
            // Fields of the contact dialog: the type code, the value, the default box ticked, and
            // Button1 to accept.
            return new Dictionary<string, string> { { "ddl_Ltype", type }, { "txt_Lvalue", value }, { "chk_default", "on" }, { "Button1", "x" } };
        }

        [Fact]
        public void DuplicateNamesAndTooLongTextAreRefused()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string name = "D" + Guid.NewGuid().ToString("N").Substring(0, 10);
                client.Get("CustomerRival/AddRivalinfo.aspx?type=2");
                string first = Value(client.Html, "txt_NO");
                client.Post(Form(name, "", "But_save"));
                // A second competitor is opened. Nothing is stored under its number until a save
                // passes the checks below.
                client.Get("CustomerRival/AddRivalinfo.aspx?type=2");
                string second = Value(client.Html, "txt_NO");
                // The same product name twice in one competitor.
                Dialog(client, "CustomerRival/UpdateRivalprod.aspx?type=1", Prod("P", "", false));
                // The same product name twice in one competitor's list is refused at the dialog
                // itself.
                Assert.Contains("alert('已存在重复产品名称')", Dialog(client, "CustomerRival/UpdateRivalprod.aspx?type=1", Prod("P", "", false)));
                // An introduction of 501 characters is refused with the label 内容过长 before the
                // duplicate name is tried.
                client.Post(Form(name + "2", new string('x', 501), "But_save"));
                Assert.Matches("id=\"Label1\">内容过长<", client.Html);
                client.Post(Form(name, "", "But_save"));
                Assert.Contains("alert('已存在的同行名称')", client.Html);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM RIVALIFO WHERE RIVA_NO = '" + second + "'")));
                // The second competitor is saved under a different name and then reopened for the
                // rename check.
                client.Post(Form(name + "2", "", "But_save"));
                // Renaming the second to the first's name is refused as well.
                client.Get("CustomerRival/AddRivalinfo.aspx?type=1&ID=" + second);
                client.Post(Form(name, "", "But_save"));
                Assert.Contains("alert('同行名称已存在')", client.Html);
                // The refused rename leaves both stored names as they were.
                Assert.Equal(name + "2", db.ExecuteScalar("SELECT RIVA_NAME FROM RIVALIFO WHERE RIVA_NO = '" + second + "'"));
                Assert.Equal(name, db.ExecuteScalar("SELECT RIVA_NAME FROM RIVALIFO WHERE RIVA_NO = '" + first + "'"));
            }
        }

        [Fact]
        public void AnEditRefusedForADuplicateNameKeepsTheProduct()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerRival/AddRivalinfo.aspx?type=2");
                string no = Value(client.Html, "txt_NO");
                Dialog(client, "CustomerRival/UpdateRivalprod.aspx?type=1", Prod("P-A", "", false));
                Dialog(client, "CustomerRival/UpdateRivalprod.aspx?type=1", Prod("P-B", "", false));
                // Renaming P-A to P-B's name in the edit dialog is refused, so the save below
                // still writes both products.
                Assert.Contains("alert('已存在重复产品名称')", Dialog(client, "CustomerRival/UpdateRivalprod.aspx?index=0&type=2", new Dictionary<string, string> { { "txt_Pname", "P-B" }, { "Button1", "x" } }));
                client.Post(Form("K" + Guid.NewGuid().ToString("N").Substring(0, 10), "", "But_save"));
                Assert.Equal(2, Products(no).Rows.Count);
            }
        }

        internal static Dictionary<string, string> Form(string name, string intro, string button)
        {
            // Fields of the competitor form. The button key picks the action and is posted with
            // any value; every caller here uses But_save.
            return new Dictionary<string, string> { { "Txt_name", name }, { "Txt_Master", "m" }, { "Txt_area", "a" }, { "Txt_trade", "t" }, { "Txt_introduction", intro }, { button, "x" } };
        }

        private static Dictionary<string, string> Prod(string name, string price, bool main)
        {
            Dictionary<string, string> form = new Dictionary<string, string> { { "txt_Pname", name }, { "txt_Pprice", price }, { "Button1", "x" } };
            // chk_ismain is only sent when the product is main, as an unticked box is left out of
            // a browser's post.
            if (main) form["chk_ismain"] = "on";
            return form;
        }

        /// <summary>Opens a dialog of the current form in the same session, posts it, and returns to the
        /// form as the browser does when the dialog closes; gives the dialog's answer.</summary>
        internal static string Dialog(WebFormsClient client, string url, Dictionary<string, string> values)
        {
            // The form's page and address are taken before the dialog visit replaces them.
            string html = client.Html;
            Uri location = client.Location;
            client.Get(url);
            // The dialog's reply is what callers check for window.returnValue=1 or an alert.
            string answer = client.Post(values);
            // Puts the form back through reflection, so the next Post acts on the form again.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, html);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, location);
            return answer;
        }

        internal static string Value(string html, string id)
        {
            // Finds the input by id rather than by name. The value is HTML-decoded, so text with &
            // or quotes compares as typed, and the result is an empty string when the id is not
            // found.
            Match m = Regex.Match(html, "<input[^>]*id=\"" + id + "\"[^>]*>");
            return WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }

        private static DataTable Products(string no)
        {
            // Ordered by RIVP_ID, so the row indexes used by the tests are stable from one call to
            // the next.
            return Rows("SELECT RIVP_NAME, RIVP_PRICE, RIVP_MAIN, RIVP_LST_MAINT_BY FROM RIVALPROD WHERE RIVP_NO = '" + no + "' ORDER BY RIVP_ID");
        }

        private static DataTable Rows(string sql)
        {
            DataTable dt = new DataTable();
            // LoadData fills the table passed by ref, and that same table is returned.
            db.LoadData(sql, ref dt);
            return dt;
        }
    }
}
