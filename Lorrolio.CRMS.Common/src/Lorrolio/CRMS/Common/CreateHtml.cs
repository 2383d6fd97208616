/*
 * Writes static HTML questionnaire pages into the application's CustomerServiceCenter/Files folder
 * and returns the file name for callers to link to. Both public methods build the same page from a
 * Questionnaire: a head with the stylesheet and DevJsFunction.js, a form posting to Result.aspx,
 * and one block per question. Each block holds radio buttons, checkboxes or a textarea, chosen by
 * InvQustTypeCd. PopulateHtml writes the blank form under InvId, while PopulateHemlWithAnswer
 * writes under employeeKey and appends scripts that refill stored answers. Both pass the finished
 * text to Create_html, and both need HttpContext.Current because the path is resolved with
 * Server.MapPath.
 */
using System;
using System.Text;
using System.Web;
using System.IO;
namespace Lorrolio.CRMS.Common
{
    public class CreateHtml
    {
        public CreateHtml()
        {
        }
        private static string ToJsStringContent(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (char.IsLetterOrDigit(c) || c == ' ' || c == '.' || c == '_' || c == '-')
                    sb.Append(c);
                else
                    sb.AppendFormat("\\u{0:x4}", (int)c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// FileMode.Create truncates an existing file, so regenerating a page replaces the old
        /// copy. The text is written with Encoding.Default and ends with a newline. Closing the
        /// writer also closes the underlying FileStream.
        /// </summary>
        private void Create_html(string allfilename, string htmlcode)
        {
            FileStream fs = new FileStream(allfilename, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs, Encoding.Default);
            sw.WriteLine(htmlcode);
            sw.Close();
        }
        /// <summary>
        /// Returns only the file name, InvId plus .html, not the physical path. Questions appear in
        /// array order, and the number shown beside each comes from InvQuesSeq rather than its
        /// position.
        /// </summary>
        public string PopulateHtml(Questionnaire ques)
        {
            // strTmp is empty at this point, so the page title is empty; the variable is reused
            // further down for the physical file path.
            String strTmp = "";
            String strCharset = "<html><head>";
            strCharset += "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=gb2312\">";
            strCharset += "<meta http-equiv=\"Expires\" content=\"0\">";
            strCharset += "<title>" + strTmp + "</title>";
            strCharset += "<link href=\"../../App_Themes/BlueTheme/Default.css\" rel=\"stylesheet\" type=\"text/css\" />";
            strCharset += "<script language='javascript' type='text/javascript' src='../../Javascripts/DevJsFunction.js'></script>";
            strCharset += "</head>";
            strCharset += "<body topmargin=0>";

            // The action URL is relative to the generated file's folder and carries the
            // questionnaire id in the invNo query string.
            strCharset += "<form method='post' action='../Questionnaire/Result.aspx?invNo=" + ques.InvId + "'>";

            strCharset += "<fieldset><legend>问卷调查</legend>";
            strCharset += "<table width='100%' valign=top border=0 cellspacing=0 cellpadding=3 align=center>";
            strCharset += "<tr><td>";
            strCharset += HttpUtility.HtmlEncode(ques.InvName);
            strCharset += "</td></tr>";
            strCharset += "</table>";

            // Collects the ids of required questions as a comma-terminated list, which is handed
            // to ValidateMustFill. For example, if questions 3 and 7 are required, the list is
            // 3,7, with a trailing comma.
            string strId = "";
            string strContext = "<table width='100%'>";
            for (int i = 0; i <= ques.Questions.Length - 1; i++)
            {
                strContext += "<tr><td colspan=2>&nbsp;</td></tr>";
                strContext += "<tr><td colspan=2>";

                // For required questions, the opening and closing font tags come from two separate
                // checks of the same flag, so only the sequence number turns red, not the question
                // text.
                if (ques.Questions[i].InvQustMust)
                {
                    strId += ques.Questions[i].InvQustId + ",";
                    strContext += "<font color=red>";
                }
                strContext += "(" + ques.Questions[i].InvQuesSeq.ToString() + ") &nbsp; ";
                if (ques.Questions[i].InvQustMust)
                {
                    strContext += "</font>";
                }
                strContext += HttpUtility.HtmlEncode(ques.Questions[i].InvQustText);
                strContext += "</td></tr>";
                // Casting the QuestionType members to short lets them serve as case labels against
                // the short type code. Any code not listed renders the question text with no
                // inputs. The Single and Multi branches cast to the matching subclass to reach
                // Options.
                switch (ques.Questions[i].InvQustTypeCd)
                {
                    case (short)QuestionType.Single:
                        SingleQuestion sQust = ques.Questions[i] as SingleQuestion;
                        for (int j = 0; j <= sQust.Options.Length - 1; j++)
                        {
                            strContext += "<tr><td style='width:30px'></td>";
                            strContext += "<td>";
                            String strItem = "<input id='{0}' name='{1}' type='radio' value='{2}'/>";
                            // All radios of one question share the question id as their name, so
                            // the browser allows one choice, and each posts its InvQustItemSeq.
                            // For example, question 4 with item id 12 and sequence 2 yields id
                            // rad12, name 4 and value 2.
                            strItem = String.Format(strItem, "rad" + sQust.Options[j].InvQustItemId, sQust.InvQustId, sQust.Options[j].InvQustItemSeq);
                            strContext += strItem;
                            strContext += HttpUtility.HtmlEncode(sQust.Options[j].InvQustItemText);
                            strContext += "</td></tr>";
                        }
                        break;
                    case (short)QuestionType.Multi:
                        MultiQuestion mQust = ques.Questions[i] as MultiQuestion;
                        for (int j = 0; j <= mQust.Options.Length - 1; j++)
                        {
                            strContext += "<tr><td style='width:30px'></td>";
                            strContext += "<td>";
                            String strItem = "<input id='{0}' name='{1}' type='checkbox' value='{2}'/>";
                            // The checkboxes also share the question id as their name, so the form
                            // post sends one value under that name for each ticked box. Their ids
                            // use the chk prefix.
                            strItem = String.Format(strItem, "chk" + mQust.Options[j].InvQustItemId, mQust.InvQustId, mQust.Options[j].InvQustItemSeq);
                            strContext += strItem;
                            strContext += HttpUtility.HtmlEncode(mQust.Options[j].InvQustItemText);
                            strContext += "</td></tr>";
                        }
                        break;
                    case (short)QuestionType.Text:
                        strContext += "<tr><td style='width:30px'></td>";
                        strContext += "<td>";
                        // Text answers use the question id for both id and name, so the posted
                        // field name matches the one used by the choice inputs.
                        strContext += "<textarea id='" + ques.Questions[i].InvQustId + "' name='" + ques.Questions[i].InvQustId + "' rows='6' cols='6' style='width: 360px'></textarea>";
                        strContext += "</td></tr>";
                        break;
                    default:
                        break;
                }
            }
            strContext += "</table></fieldset>";
            // The button that calls ValidateMustFill with the required-id list is emitted only
            // when InvStateCd is 1. In any other state the page has just the print button.
            if (ques.InvStateCd == 1)
            {
                strContext += "<input id='button1' type='button' value=' 提 交 ' onclick='ValidateMustFill(\"" + strId + "\")' /> ";
            }
            strContext += "<input id='btnPrint' type='button' value=' 打 印 ' onclick='window.print();' />";
            strContext += "</form></body></html>";
            string strHtmlfilename = ques.InvId + ".html";
            // FileStream does not create directories, so this folder must already exist and be
            // writable by the process.
            strTmp = HttpContext.Current.Server.MapPath("~/CustomerServiceCenter/Files/" + strHtmlfilename);
            Create_html(strTmp, strCharset + strContext);
            return strHtmlfilename;
        }

        /// <summary>
        /// Renders the same question markup as PopulateHtml, never adds the ValidateMustFill
        /// button, and names the file after employeeKey. Each key therefore has its own page, which
        /// the next call for that key overwrites. A change to the input markup must be made in both
        /// methods, because the fill scripts target the same ids and names.
        /// </summary>
        public string PopulateHemlWithAnswer(
            Questionnaire ques,
            System.Data.DataTable dtAnswer,
            string employeeKey)
        {
            String strTmp = "";
            String strCharset = "<html><head>";
            strCharset += "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=gb2312\">";
            strCharset += "<meta http-equiv=\"Expires\" content=\"0\">";
            strCharset += "<title>" + strTmp + "</title>";
            strCharset += "<link href=\"../../App_Themes/BlueTheme/Default.css\" rel=\"stylesheet\" type=\"text/css\" />";
            strCharset += "<script language='javascript' type='text/javascript' src='../../Javascripts/DevJsFunction.js'></script>";
            strCharset += "</head>";
            strCharset += "<body topmargin=0>";

            strCharset += "<form method='post' action='../Questionnaire/Result.aspx?invNo=" + ques.InvId + "'>";

            strCharset += "<fieldset><legend>问卷调查</legend>";
            strCharset += "<table width='100%' valign=top border=0 cellspacing=0 cellpadding=3 align=center>";
            strCharset += "<tr><td>";
            strCharset += HttpUtility.HtmlEncode(ques.InvName);
            strCharset += "</td></tr>";
            strCharset += "</table>";

            string strId = "";
            string strContext = "<table width='100%'>";
            for (int i = 0; i <= ques.Questions.Length - 1; i++)
            {
                strContext += "<tr><td colspan=2>&nbsp;</td></tr>";
                strContext += "<tr><td colspan=2>";

                if (ques.Questions[i].InvQustMust)
                {
                    strId += ques.Questions[i].InvQustId + ",";
                    strContext += "<font color=red>";
                }
                strContext += "(" + ques.Questions[i].InvQuesSeq.ToString() + ") &nbsp; ";
                if (ques.Questions[i].InvQustMust)
                {
                    strContext += "</font>";
                }
                strContext += HttpUtility.HtmlEncode(ques.Questions[i].InvQustText);
                strContext += "</td></tr>";
                switch (ques.Questions[i].InvQustTypeCd)
                {
                    case (short)QuestionType.Single:
                        SingleQuestion sQust = ques.Questions[i] as SingleQuestion;
                        for (int j = 0; j <= sQust.Options.Length - 1; j++)
                        {
                            strContext += "<tr><td style='width:30px'></td>";
                            strContext += "<td>";
                            String strItem = "<input id='{0}' name='{1}' type='radio' value='{2}'/>";
                            strItem = String.Format(strItem, "rad" + sQust.Options[j].InvQustItemId, sQust.InvQustId, sQust.Options[j].InvQustItemSeq);
                            strContext += strItem;
                            strContext += HttpUtility.HtmlEncode(sQust.Options[j].InvQustItemText);
                            strContext += "</td></tr>";
                        }
                        break;
                    case (short)QuestionType.Multi:
                        MultiQuestion mQust = ques.Questions[i] as MultiQuestion;
                        for (int j = 0; j <= mQust.Options.Length - 1; j++)
                        {
                            strContext += "<tr><td style='width:30px'></td>";
                            strContext += "<td>";
                            String strItem = "<input id='{0}' name='{1}' type='checkbox' value='{2}'/>";
                            strItem = String.Format(strItem, "chk" + mQust.Options[j].InvQustItemId, mQust.InvQustId, mQust.Options[j].InvQustItemSeq);
                            strContext += strItem;
                            strContext += HttpUtility.HtmlEncode(mQust.Options[j].InvQustItemText);
                            strContext += "</td></tr>";
                        }
                        break;
                    case (short)QuestionType.Text:
                        strContext += "<tr><td style='width:30px'></td>";
                        strContext += "<td>";
                        strContext += "<textarea id='" + ques.Questions[i].InvQustId + "' name='" + ques.Questions[i].InvQustId + "' rows='6' cols='6' style='width: 360px'></textarea>";
                        strContext += "</td></tr>";
                        break;
                    default:
                        break;
                }
            }
            strContext += "</table></fieldset>";

            // Each answer row becomes its own script element that calls FillDataToItems with the
            // row's first three columns as strings, in column order. The scripts follow the closed
            // fieldset, so the inputs they fill already exist when the browser runs them. An empty
            // table adds no scripts.
            foreach (System.Data.DataRow dr in dtAnswer.Rows)
            {
                strContext += "<script>";
                strContext += "FillDataToItems('" + ToJsStringContent(dr[0].ToString()) + "','";
                strContext += ToJsStringContent(dr[1].ToString()) + "','";
                strContext += ToJsStringContent(dr[2].ToString()) + "')";
                strContext += "</script>";
            }

            strContext += "<input id='btnPrint' type='button' value=' 打 印 ' onclick='window.print();' />";
            strContext += "</form></body></html>";
            string strHtmlfilename = employeeKey + ".html";
            strTmp = HttpContext.Current.Server.MapPath("~/CustomerServiceCenter/Files/" + strHtmlfilename);
            Create_html(strTmp, strCharset + strContext);
            return strHtmlfilename;
        }
    }
}
