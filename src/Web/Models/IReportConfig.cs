/*
 * Describes one report: title, HTML template, data member, PDF type and settings.
 */
namespace Elvavex.Web.Models;

public interface IReportConfig {
  string Title { get; }
  string Template { get; }
  string DataMember { get; }
  int PdfReportType { get; }
  IDictionary<string, object> PdfSettings { get; }
}
