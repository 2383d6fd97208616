/*
 * Drives the base-settings page and the parameter list on one logged-in client: parameters 3, 4
 * and 9 are read from the list, changed on the base page, checked on the list, then written back
 * through the list's edit rows. Row finds a parameter by its number cell and yields both its grid
 * row name and its shown value; Edit uses the row name to post that row's edit and save image
 * buttons. Controls on the base page are posted with the master page's prefix P.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The system parameters (SYSSLB): the base settings (SysBaseSetting, under set.master) and the
    /// parameter list (SysParaSetting), over HTTP.
    /// </summary>
    [Collection("site")]
    public class SystemParameterTests
    {
        private const string Base = "SystemSetting/SysBaseSetting.aspx?type=0";
        private const string List = "SystemSetting/SysParaSetting.aspx";
        /// <summary>
        /// Name prefix that set.master gives to controls inside ContentPlaceHolder1.
        /// </summary>
        private const string P = "ctl00$ContentPlaceHolder1$";
        private readonly SiteFixture site;

        public SystemParameterTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The list's row prefix (gvSysSetting$ctlNN$) and shown value of parameter no.</summary>
        private static Match Row(string html, int no)
        {
            // Group 1 is the row's ctlNN and group 2 the shown value; with no such row both are
            // empty strings.
            return Regex.Match(html, "<td>" + no + "</td><td>[^<]*</td><td><span id=\"gvSysSetting_(ctl\\d+)_lblParmValue\">([^<]*)");
        }

        /// <summary>Edits parameter no on the list and saves value.</summary>
        private static void Edit(WebFormsClient client, int no, string value)
        {
            client.Get(List);
            // Turns the id part into the posted name form, e.g. ctl05 gives gvSysSetting$ctl05$.
            string row = "gvSysSetting$" + Row(client.Html, no).Groups[1].Value + "$";
            client.Post(new Dictionary<string, string> { { row + "ibtnEdit.x", "1" }, { row + "ibtnEdit.y", "1" } });
            // Edit and save are image buttons, posted with .x and .y as a browser click; the page
            // returned by the save is left in client.Html for callers.
            client.Post(new Dictionary<string, string> { { row + "txtParmValue", value }, { row + "iibtnSave.x", "1" }, { row + "iibtnSave.y", "1" } });
        }

        [Fact]
        public void BaseSetting_SavesTheAmountAndOrderCheck_ShownOnTheList()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(List);
                // The three values are kept so the test can write them back at the end.
                string money = Row(client.Html, 3).Groups[2].Value, check = Row(client.Html, 4).Groups[2].Value, eff = Row(client.Html, 9).Groups[2].Value;

                client.Get(Base);
                Assert.Contains("class=\"level1 selected\" href=\"SysBaseSetting.aspx?type=0\"", client.Html);
                // The update button puts the form into edit mode; the ckCheck postback then fills
                // the order-effect list before the save.
                client.Post(new Dictionary<string, string> { { P + "btnUpate", "x" } });
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", P + "ckCheck" }, { P + "ckCheck", "on" } });
                client.Post(new Dictionary<string, string> { { P + "txtMoney", "800" }, { P + "ckCheck", "on" }, { P + "ddlOrderEffFlag", "1" }, { P + "btnSave", "x" } });
                // With orders not yet complete only the amount is saved.
                bool flow = client.Html.Contains("alert('更新工作室记录成功！')");
                // Either reply passes, with the page as the failure message; which one came
                // decides what the list must show next.
                Assert.True(flow || client.Html.Contains("订单流程不能改变"), client.Html);

                client.Get(List);
                Assert.Equal("800", Row(client.Html, 3).Groups[2].Value);
                // When the flow change was refused, parameters 4 and 9 keep their earlier values
                // and only the amount 800 is written.
                Assert.Equal(flow ? "Y" : check, Row(client.Html, 4).Groups[2].Value);
                Assert.Equal(flow ? "1" : eff, Row(client.Html, 9).Groups[2].Value);

                // Writes the original values back through the list so later tests see the
                // parameters as they were.
                Edit(client, 3, money);
                Edit(client, 4, check);
                Edit(client, 9, eff);
                Assert.Equal(money, Row(client.Html, 3).Groups[2].Value);
                Assert.Equal(check, Row(client.Html, 4).Groups[2].Value);
                Assert.Equal(eff, Row(client.Html, 9).Groups[2].Value);
            }
        }

        [Fact]
        public void BaseSetting_OrderCheckOffersCheckOrEffect()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Base);
                client.Post(new Dictionary<string, string> { { P + "btnUpate", "x" } });
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", P + "ckCheck" }, { P + "ckCheck", "on" } });
                // Cuts the select's markup from its id to its closing tag; Singleline lets .*? run
                // across lines.
                string options = Regex.Match(client.Html, "ddlOrderEffFlag\".*?</select>", RegexOptions.Singleline).Value;
                // With the check ticked, the list offers only the values 1 and 3, in that order.
                Assert.Equal(new[] { "1", "3" }, Regex.Matches(options, "value=\"(\\d)\"").Cast<Match>().Select(m => m.Groups[1].Value));
            }
        }

        [Fact]
        public void List_RefusesAValueOfTheWrongType()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(List);
                string before = Row(client.Html, 4).Groups[2].Value;
                // X is not a value parameter 4 takes, so the page shows the type error and the
                // list keeps the earlier value.
                Edit(client, 4, "X");
                Assert.Contains("输入类型不符，请参照说明填写。", client.Html);
                client.Get(List);
                Assert.Equal(before, Row(client.Html, 4).Groups[2].Value);
            }
        }
    }
}
