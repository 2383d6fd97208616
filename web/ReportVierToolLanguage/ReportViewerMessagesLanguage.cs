/*
 * Supplies the text that the ReportViewer web control shows on its toolbar, prompts and messages,
 * by implementing the IReportViewerMessages interface. Part of the properties fetch their text on
 * every read from MutiLanguageHelper.GetMutillanguage, passing a key that begins with
 * "ReportView_". The rest return fixed literal strings, mostly Chinese, which stay the same
 * whatever language the helper serves. No state is kept, so the getters are independent and may be
 * read in any order or repeatedly.
 */
using Lorrolio.CRMS.Common;
using Microsoft.Reporting.WebForms;
namespace ReportVierToolLanguage
{
    /// <summary>
    /// The class has no fields or constructor logic, so any number of instances can be created and
    /// each one answers every property identically.
    /// </summary>
    public class ReportViewerMessagesLanguage : IReportViewerMessages
    {
        public string BackButtonToolTip
        {
            // The getter calls the helper anew on each access rather than storing a result, so
            // whatever the helper returns for this key at that moment is what the viewer receives.
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_BackButtonToolTip"); }
        }

        public string ChangeCredentialsText
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_ChangeCredentialsText"); }
        }

        public string ChangeCredentialsToolTip
        {
            get { return ""; }
        }

        public string CurrentPageTextBoxToolTip
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_CurrentPageTextBoxToolTip"); }
        }

        /// <summary>
        /// This getter and the other literal-returning ones ignore the language the helper serves.
        /// To make one of them follow it, return a GetMutillanguage call with its own "ReportView_"
        /// key, as the keyed properties do.
        /// </summary>
        public string DocumentMap
        {
            get { return "文档视图"; }
        }

        public string DocumentMapButtonToolTip
        {
            get { return "文档视图."; }
        }

        public string ExportButtonText
        {
            // The export button's caption and its tooltip each call the helper with a key of their
            // own, and they read the same key.
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_ExportButtonText"); }
        }

        public string ExportButtonToolTip
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_ExportButtonText"); }
        }

        public string ExportFormatsToolTip
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_ExportFormatsToolTip"); }
        }

        public string FalseValueText
        {
            get { return "不正确的值."; }
        }

        public string FindButtonText
        {
            get { return "查找 "; }
        }

        public string FindButtonToolTip
        {
            get { return "查找"; }
        }

        public string FindNextButtonText
        {
            get { return "下一个"; }
        }

        public string FindNextButtonToolTip
        {
            get { return "查找下一个"; }
        }

        public string FirstPageButtonToolTip
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_FirstPageButtonToolTip"); }
        }

        public string InvalidPageNumber
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_InvalidPageNumber"); }
        }

        public string LastPageButtonToolTip
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_LastPageButtonToolTip"); }
        }

        public string NextPageButtonToolTip
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_NextPageButtonToolTip"); }
        }

        public string NoMoreMatches
        {
            get { return "无匹配项"; }
        }

        public string NullCheckBoxText
        {
            get { return "空值"; }
        }

        public string NullValueText
        {
            get { return "空值"; }
        }

        public string PageOf
        {
            // The viewer's page counter shows this text next to the page numbers, so the value for
            // this key should read as the word that links the current page to the total.
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_PageOf"); ; }
        }

        public string ParameterAreaButtonToolTip
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_ParameterAreaButtonToolTip"); }
        }

        public string PasswordPrompt
        {
            get { return "PasswordPrompt"; }
        }

        public string PreviousPageButtonToolTip
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_PreviousPageButtonToolTip"); }
        }

        public string PrintButtonToolTip
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_PrintButtonToolTip"); }
        }

        public string ProgressText
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_ProgressText"); }
        }

        public string RefreshButtonToolTip
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_RefreshButtonToolTip"); }
        }


        public string SearchTextBoxToolTip
        {
            get { return "查找"; }
        }

        public string SelectAValue
        {
            get { return "SelectAValue"; }
        }

        public string SelectAll
        {
            get { return "全选"; }
        }

        public string SelectFormat
        {
            // This is the placeholder for the export format choice, which is separate from the
            // export button's own caption and tooltip.
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_SelectFormat"); }
        }

        public string TextNotFound
        {
            get { return "未找到"; }
        }

        public string TodayIs
        {
            get { return "TodayIs"; }
        }

        public string TrueValueText
        {
            get { return "TrueValueText"; }
        }

        public string UserNamePrompt
        {
            get { return "UserNamePrompt"; }
        }

        public string ViewReportButtonText
        {
            get { return "查看报表"; }
        }

        public string ZoomControlToolTip
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_ZoomControlToolTip"); ; }
        }

        public string ZoomToPageWidth
        {
            // This and the next property label the two fit-to-page options of the zoom control,
            // whose tooltip comes from the key above. Each option is looked up under its own key.
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_ZoomToPageWidth"); ; }
        }

        public string ZoomToWholePage
        {
            get { return MutiLanguageHelper.GetMutillanguage("ReportView_ZoomToWholePage"); ; }
        }

    }
}
