/*
 * Copies bound model values onto row objects, and turns a DataTable into an HTML table that
 * PdfGenerator renders as a PDF.
 */
using PeachPDF;

using System.Data;
using System.Reflection;

namespace Elvavex.Helpers;

public static class ReportHelper {
  public static void ApplyReportBindAttributes(object model, object row, PropertyInfo mi) {
    // Properties without ReportBind are left unchanged. For a marked property, the named model
    // property must exist, or the null-forgiven GetProperty result throws.
    if (mi.GetCustomAttribute<ReportBindAttribute>() is ReportBindAttribute bind)
      mi.SetValue(row, model.GetType().GetProperty(bind.ModelProperty)!.GetValue(model));
  }

  public static Task<PeachPdfDocument> GeneratePdfDataTable(this PdfGenerator gen, object model,
      DataTable table, PdfGenerateConfig cfg) {
    string html = "<table><tr>"
      + string.Concat(table.Columns.Cast<DataColumn>().Select(column => $"<th>{column}</th>"));
    // Each row closes the previous tr, so with one row the HTML is
    // <table><tr><th>…</th></tr><tr><td>…</td></tr></table>.
    foreach (DataRow row in table.Rows)
      html += "</tr><tr>" + string.Concat(row.ItemArray.Select(value => $"<td>{value}</td>"));
    return gen.GeneratePdf(html + "</tr></table>", cfg);
  }
}
