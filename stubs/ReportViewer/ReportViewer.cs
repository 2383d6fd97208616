// Stands in for the Report Viewer web control (Microsoft.Reporting.WebForms.ReportViewer) with a
// local report: the members the screens call. It draws no report definition (.rdlc) and no
// charts: it renders each data source the code hands it as a plain HTML table (its columns and rows).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public class ReportViewer : WebControl
    {
        private readonly LocalReport localReport = new LocalReport();

        public LocalReport LocalReport { get { return localReport; } }

        /// <summary>Kept, not drawn: the stand-in has no export or document-map toolbar.</summary>
        public bool ShowExportControls { get; set; }

        public bool ShowDocumentMapButton { get; set; }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (ReportDataSource source in localReport.DataSources)
            {
                DataTable table = source.Value;
                writer.Write("<table border=\"1\" data-source=\"" + HttpUtility.HtmlAttributeEncode(source.Name) + "\"><tr>");
                foreach (DataColumn column in table.Columns)
                    writer.Write("<th>" + HttpUtility.HtmlEncode(column.ColumnName) + "</th>");
                writer.Write("</tr>");
                foreach (DataRow row in table.Rows)
                {
                    writer.Write("<tr>");
                    foreach (DataColumn column in table.Columns)
                        writer.Write("<td>" + HttpUtility.HtmlEncode(System.Convert.ToString(row[column])) + "</td>");
                    writer.Write("</tr>");
                }
                writer.Write("</table>");
            }
        }
    }

    /// <summary>The viewer's local report: its data sources; the report definition's path is kept but not read.</summary>
    public class LocalReport
    {
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();

        public ReportDataSourceCollection DataSources { get { return dataSources; } }

        public string ReportPath { get; set; }

        /// <summary>The report's parameters (its title and column captions); kept, not drawn.</summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            this.parameters = new List<ReportParameter>(parameters);
        }

        private List<ReportParameter> parameters = new List<ReportParameter>();

        /// <summary>The viewer renders its data sources as the page renders; nothing is kept to refresh.</summary>
        public void Refresh() { }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }
    }

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource> { }

    public class ReportDataSource
    {
        public ReportDataSource(string name, DataTable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        public DataTable Value { get; set; }
    }
}
