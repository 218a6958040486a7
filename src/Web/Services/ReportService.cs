/*
 * Builds report pieces. It fills a template's {Name} placeholders from model properties, puts a
 * title heading above the content, and reads a model's list member into a DataTable.
 */
using Elvavex.Web.Models;

using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Elvavex.Web.Services;

public class ReportService {
  public Task<string> GetReportContent(IReportConfig reportDefinition, object model) {
    // A placeholder that names no property becomes empty text. For example, "At {Shop}" with Shop
    // "Kiosk" gives "At Kiosk".
    return Task.FromResult(Regex.Replace(reportDefinition.Template, @"\{(\w+)\}",
      match => $"{model.GetType().GetProperty(match.Groups[1].Value)?.GetValue(model)}"));
  }

  public Task<string> RenderReport(Dictionary<string, object> parameters, IHtmlContent report) {
    return Task.FromResult($"<h1>{parameters["Title"]}</h1>{report.Content}");
  }

  public IList<object> GetReportData(IReportConfig reportDefinition, object model) {
    // The member must exist and hold reference-type items. A missing name or a null value throws.
    return ((IEnumerable<object>)model.GetType().GetProperty(reportDefinition.DataMember)!.GetValue(model)!)
      .ToList();
  }

  public DataTable GetDataTable(IList<object> rows) {
    DataTable table = new();
    // Columns come from the first row's runtime type. An empty list gives a table with no columns
    // or rows.
    PropertyInfo[] properties = rows.FirstOrDefault()?.GetType().GetProperties() ?? [];
    foreach (PropertyInfo property in properties)
      table.Columns.Add(property.Name);
    foreach (object row in rows)
      table.Rows.Add(properties.Select(property => property.GetValue(row)).ToArray());
    return table;
  }
}
