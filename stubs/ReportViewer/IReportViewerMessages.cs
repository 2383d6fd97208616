// Stands in for the Report Viewer's IReportViewerMessages (Microsoft.Reporting.WebForms): the texts
// a viewer shows on its toolbar and prompts, which a site hands in to replace the built-in ones
// (ReportViewerMessagesLanguage implements it). Only the interface is here: the stand-in viewer (ReportViewer.cs) has no toolbar or prompts.
namespace Microsoft.Reporting.WebForms
{
    public interface IReportViewerMessages
    {
        string BackButtonToolTip { get; }
        string ChangeCredentialsText { get; }
        string ChangeCredentialsToolTip { get; }
        string CurrentPageTextBoxToolTip { get; }
        string DocumentMap { get; }
        string DocumentMapButtonToolTip { get; }
        string ExportButtonText { get; }
        string ExportButtonToolTip { get; }
        string ExportFormatsToolTip { get; }
        string FalseValueText { get; }
        string FindButtonText { get; }
        string FindButtonToolTip { get; }
        string FindNextButtonText { get; }
        string FindNextButtonToolTip { get; }
        string FirstPageButtonToolTip { get; }
        string InvalidPageNumber { get; }
        string LastPageButtonToolTip { get; }
        string NextPageButtonToolTip { get; }
        string NoMoreMatches { get; }
        string NullCheckBoxText { get; }
        string NullValueText { get; }
        string PageOf { get; }
        string ParameterAreaButtonToolTip { get; }
        string PasswordPrompt { get; }
        string PreviousPageButtonToolTip { get; }
        string PrintButtonToolTip { get; }
        string ProgressText { get; }
        string RefreshButtonToolTip { get; }
        string SearchTextBoxToolTip { get; }
        string SelectAValue { get; }
        string SelectAll { get; }
        string SelectFormat { get; }
        string TextNotFound { get; }
        string TodayIs { get; }
        string TrueValueText { get; }
        string UserNamePrompt { get; }
        string ViewReportButtonText { get; }
        string ZoomControlToolTip { get; }
        string ZoomToPageWidth { get; }
        string ZoomToWholePage { get; }
    }
}
