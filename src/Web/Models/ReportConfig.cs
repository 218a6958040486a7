/*
 * A positional record whose constructor supplies every IReportConfig value.
 */
namespace Elvavex.Web.Models;

public record ReportConfig(string Title, string Template, string DataMember, int PdfReportType,
  IDictionary<string, object> PdfSettings) : IReportConfig;
