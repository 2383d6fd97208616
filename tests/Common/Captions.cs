using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Lorrolio.CRMS.Tests.Common
{
    /// <summary>
    /// What a page shows a user who works it by sight. Unlabelled lists the entry boxes (text, password,
    /// select, textarea; not hidden by their own style) that no text precedes since the previous box or the form's
    /// start, so a box stands without a caption; Unseen lists the image buttons and image links without alternate text.
    /// </summary>
    public static class Captions
    {
        private static readonly Regex Token = new Regex(
            "<script.*?</script>|<style.*?</style>|<option.*?</option>|<(input|select|textarea)\\b[^>]*>|<[^>]*>|[^<]+",
            RegexOptions.Singleline | RegexOptions.IgnoreCase);

        public static List<string> Unlabelled(string html)
        {
            List<string> bare = new List<string>();
            bool text = false;
            foreach (Match m in Token.Matches(html.Substring(System.Math.Max(0, html.IndexOf("<form")))))
            {
                string tag = m.Groups[1].Value.ToLower();
                if (tag == "")
                {
                    if (!m.Value.StartsWith("<") && Regex.Replace(m.Value, "\\s|&nbsp;", "") != "") text = true;
                    continue;
                }
                string type = Regex.Match(m.Value, "type=\"(\\w+)\"", RegexOptions.IgnoreCase).Groups[1].Value.ToLower();
                if (tag == "input" && type != "" && type != "text" && type != "password") continue;
                if (Regex.IsMatch(m.Value, "display:\\s*none", RegexOptions.IgnoreCase)) continue;
                if (!text) bare.Add(Regex.Match(m.Value, "(?:id|name)=\"([^\"]*)\"").Groups[1].Value);
                text = false;
            }
            return bare;
        }

        /// <summary>Fails, naming the page and the boxes or buttons, when the page has an uncaptioned box or an unnamed image button.</summary>
        public static void Check(string page, string html)
        {
            Xunit.Assert.True(Unlabelled(html).Count == 0, page + ": " + string.Join(", ", Unlabelled(html)));
            Xunit.Assert.True(Unseen(html).Count == 0, page + ": " + string.Join(", ", Unseen(html)));
        }

        public static List<string> Unseen(string html)
        {
            List<string> bare = new List<string>();
            foreach (Match m in Regex.Matches(html, "<input[^>]*type=\"image\"[^>]*>|<a\\b[^>]*>\\s*<img[^>]*>", RegexOptions.IgnoreCase))
                if (!Regex.IsMatch(m.Value, "alt=\"[^\"]+\"") && !Regex.IsMatch(m.Value, "title=\"[^\"]+\""))
                    bare.Add(Regex.Match(m.Value, "(?:name|id)=\"([^\"]*)\"").Groups[1].Value);
            return bare;
        }
    }
}
