/*
 * Exercises the shortcut-function page through its two grids: gvUnsettingMenu for functions not
 * yet chosen and gvShutCutMenu for the user's shortcuts. The helpers scrape the page so posts can
 * tick rows by their text. Grid cuts out one table, Texts reads the function names in row order,
 * and Box finds the check box belonging to a named row. One test sets two functions, moves one
 * down and removes both. The other fills more than a page, checks that a row can move across the
 * page boundary, and unsets every chosen shortcut in its finally block.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The user's shortcut functions (SystemSetting/SetCommonFunc): set two, move one, take them off again, over HTTP.
    /// </summary>
    [Collection("site")]
    public class SetCommonFuncTests
    {
        private const string Page = "SystemSetting/SetCommonFunc.aspx";
        private readonly SiteFixture site;

        public SetCommonFuncTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Grid(string html, string id)
        {
            // Lazy, Singleline match from the table with this id to its first closing table tag;
            // it returns an empty string when the id is absent.
            return Regex.Match(html, "<table[^>]*id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;
        }

        /// <summary>The texts of a grid's rows, in order.</summary>
        private static List<string> Texts(string grid)
        {
            List<string> texts = new List<string>();
            // A row's text is the plain cell right after a closed cell, so the check-box cell is
            // skipped; cells with markup inside them do not match.
            foreach (Match m in Regex.Matches(grid, "</td><td>([^<]*)</td>"))
                texts.Add(m.Groups[1].Value);
            return texts;
        }

        /// <summary>The name of the check box in the row of the given text.</summary>
        private static string Box(string grid, string text)
        {
            // The tempered (?:(?!name=).)*? keeps the capture on the last name attribute before
            // the row's text, so that row's box is returned and not an earlier one; the text is
            // escaped before it goes into the pattern.
            return Regex.Match(grid, "name=\"([^\"]*)\"(?:(?!name=).)*?</td><td>" + Regex.Escape(text) + "</td>", RegexOptions.Singleline).Groups[1].Value;
        }

        [Fact]
        public void SetMoveAndUnset_KeepsTheUsersOrder()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                string unset = Grid(client.Html, "gvUnsettingMenu");
                // The first page's first two functions (the parts' menu rows decide which they are).
                List<string> offered = Texts(unset);
                // Indexing throws ArgumentOutOfRangeException when the unset grid offers fewer
                // than two functions.
                string a = offered[0], b = offered[1];

                // Both boxes go in one post with the set button, and the assertion expects them in
                // the unset grid's order.
                client.Post(new Dictionary<string, string> { { Box(unset, a), "on" }, { Box(unset, b), "on" }, { "btnSetShutCutMenu", "x" } });
                List<string> set = Texts(Grid(client.Html, "gvShutCutMenu"));
                Assert.Equal(new[] { a, b }, set);
                Assert.DoesNotContain(a, Texts(Grid(client.Html, "gvUnsettingMenu")));
                Assert.Contains("RefreshLeftWind(1)", client.Html);

                // An image-button click reaches the server as name.x and name.y; here the down
                // move swaps a below b.
                client.Post(new Dictionary<string, string> { { "ibtnDown.x", "1" }, { "ibtnDown.y", "1" } });
                Assert.Equal(new[] { b, a }, Texts(Grid(client.Html, "gvShutCutMenu")));
                Assert.Contains("id=\"ibtnUp\"", client.Html);

                string shortcuts = Grid(client.Html, "gvShutCutMenu");
                // Unsetting both returns the user's shortcuts to how they were before the test.
                client.Post(new Dictionary<string, string> { { Box(shortcuts, a), "on" }, { Box(shortcuts, b), "on" }, { "btnUnsetShutCutMenu", "x" } });
                Assert.DoesNotContain(b, Texts(Grid(client.Html, "gvShutCutMenu")));
                Assert.Contains(b, Texts(Grid(client.Html, "gvUnsettingMenu")));
            }
        }

        [Fact]
        public void TheLastShortcutOfAFullPage_MovesDownToTheNextPage()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                List<string> chosen = new List<string>();
                try
                {
                    // Eleven shortcuts: a full first page of ten and one on the second.
                    while (chosen.Count < 11)
                    {
                        // Each round ticks offered functions until eleven are chosen; if one page
                        // of the unset grid holds fewer, the loop posts again and picks from the
                        // refreshed grid.
                        string unset = Grid(client.Html, "gvUnsettingMenu");
                        Dictionary<string, string> form = new Dictionary<string, string> { { "btnSetShutCutMenu", "x" } };
                        foreach (string text in Texts(unset))
                            if (chosen.Count < 11)
                            {
                                form[Box(unset, text)] = "on";
                                chosen.Add(text);
                            }
                        client.Post(form);
                    }
                    // The shortcut grid shows ten rows a page, so only the first ten chosen
                    // appear.
                    Assert.Equal(chosen.GetRange(0, 10), Texts(Grid(client.Html, "gvShutCutMenu")));

                    // The first moved down to the last row of the first page can still move on to the second page.
                    for (int i = 0; i < 9; i++)
                        client.Post(new Dictionary<string, string> { { "ibtnDown.x", "1" }, { "ibtnDown.y", "1" } });
                    // Nine down moves carry the first shortcut from index 0 to index 9, the last
                    // row of the page.
                    Assert.Equal(chosen[0], Texts(Grid(client.Html, "gvShutCutMenu"))[9]);
                    Assert.Contains("id=\"ibtnDown\"", client.Html);
                    client.Post(new Dictionary<string, string> { { "ibtnDown.x", "1" }, { "ibtnDown.y", "1" } });
                    // One more move takes it past the page, and the grid then shows the second
                    // page, holding only that shortcut.
                    Assert.Equal(new[] { chosen[0] }, Texts(Grid(client.Html, "gvShutCutMenu")));
                }
                finally
                {
                    // Two rounds, since one page of the shortcut grid can leave chosen rows on
                    // another; only chosen texts are ticked, so shortcuts the user already had
                    // stay.
                    for (int i = 0; i < 2; i++)
                    {
                        string shortcuts = Grid(client.Get(Page), "gvShutCutMenu");
                        Dictionary<string, string> form = new Dictionary<string, string> { { "btnUnsetShutCutMenu", "x" } };
                        foreach (string text in Texts(shortcuts))
                            if (chosen.Contains(text))
                                form[Box(shortcuts, text)] = "on";
                        client.Post(form);
                    }
                }
            }
        }
    }
}
