/*
 * Renders a report to PDF with PeachPDF and copies the finished document into the caller's stream.
 * Page size and margins come from ticket-sized defaults overlaid by the report's own settings,
 * converted from millimetres to points. In preview mode the report's HTML is wrapped in an HTML
 * report template and rendered as a portrait page. Otherwise the report's rows are bound and
 * turned into a data table, which only the default report type supports.
 */
using PeachPDF;
using Elvavex.Helpers;
using Elvavex.Web.Models;
using Elvavex.Web.Services;

using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace Elvavex.Core.Reports.PeachPdf;

public class ReportService : IReportService {
  #region constants
  /// <summary>
  /// Rounds to whole points, so 3 mm gives 3 × 72 / 25.4 ≈ 8.50, stored as 9.
  /// </summary>
  private static int MillimetersToPoints(double millimeters) {
    return (int)Math.Round(millimeters * PointsPerMillimeter);
  }

  // PeachPDF accepts manual page dimensions in PDF points.
  private const double PointsPerMillimeter = 72d / 25.4d;
  private const double DefaultTicketWidthMm = 80d;
  private const double DefaultTicketHeightMm = 297d;
  private const double DefaultMarginMm = 3d;
  #endregion

  #region fields
  #endregion

  #region interface implementations

  public async Task ReportAsPdf(
      Elvavex.Web.Services.ReportService reportManager,
      IReportConfig reportDefinition,
      object model, Stream outStream, bool preview)
  {
    // Settings are built before either branch, so both paths share the same page size and margins.
    PdfGenerateConfig cfg = GetPdfSettings(reportDefinition);
    PdfGenerator gen = new();
    PeachPdfDocument pdf;

    if (preview) {
      string html = reportManager
          .GetReportContent(reportDefinition, model)
          .GetAwaiter()
          .GetResult();

      Dictionary<string, object> dict = [];
      dict["Model"] = model;
      dict["Title"] = reportDefinition.Title;

      // The template type is created by name from the assembly running this code, and its Content
      // receives the report HTML before rendering.
      IHtmlContent report = Activator.CreateInstanceFrom(
          Assembly.GetExecutingAssembly().Location,
          "Elvavex.Reports.HtmlReport")
        .Unwrap() as IHtmlContent;

      report!.Content = html;

      html = await reportManager.RenderReport(dict, report)
        .ConfigureAwait(false);
      // Preview output is forced to portrait, whatever orientation the report settings give.
      cfg.PageOrientation = PeachPDF.PdfSharpCore.PageOrientation.Portrait;

      pdf = await gen.GeneratePdf(html, cfg).ConfigureAwait(false);
    } else {
      IList<object> rows = reportManager.GetReportData(reportDefinition, model);

      switch ((PdfReportType)reportDefinition.PdfReportType) {
        case PdfReportType.Default: {
          // Each public property of each row passes through the report bind attributes against the
          // model before the rows become a data table.
          foreach (object row in rows)
            foreach (PropertyInfo mi in row.GetType().GetProperties())
              ReportHelper.ApplyReportBindAttributes(model, row, mi);

          pdf = await gen.GeneratePdfDataTable(model,
            reportManager.GetDataTable(rows), cfg).ConfigureAwait(false);
          break;
        }
        default: {
          throw new Exception("Report type not supported");
        }
      }
    }

    using MemoryStream stream = new();
    pdf.Save(stream);

    stream.Position = 0;
    stream.WriteTo(outStream);
  }
  #endregion

  #region helpers
  private static PdfGenerateConfig GetPdfSettings(IReportConfig reportDefinition) {
    PdfGenerateConfig cfg = new();
    // The report's settings follow the defaults, so a report value with the same name is set later
    // and wins. Every name must match a PdfGenerateConfig property.
    foreach ((string name, object val) in new Dictionary<string, object> {
      ["ManualPageWidth"] = DefaultTicketWidthMm, ["ManualPageHeight"] = DefaultTicketHeightMm,
      ["MarginTop"] = DefaultMarginMm, ["MarginBottom"] = DefaultMarginMm,
      ["MarginLeft"] = DefaultMarginMm, ["MarginRight"] = DefaultMarginMm,
    }.Concat(reportDefinition.PdfSettings)) {
      PropertyInfo mi = typeof(PdfGenerateConfig).GetProperty(name)!;
      mi.SetValue(cfg, ConvertPdfSetting(mi, val));
    }
    return cfg;
  }

  private static object ConvertPdfSetting(MemberInfo mi, object val) {
    // Settings deserialized from JSON arrive as JsonElement and are unwrapped to plain values
    // first.
    if (val is JsonElement element)
      val = JsonHelper.GetValue(element);

    switch (mi.Name) {
      case "ManualPageWidth":
      case "ManualPageHeight":
        // Page dimensions are not rounded, so 80 mm becomes about 226.77 points.
        return Convert.ToDouble(val, CultureInfo.InvariantCulture) * PointsPerMillimeter;
      case "MarginTop":
      case "MarginBottom":
      case "MarginLeft":
      case "MarginRight":
        return MillimetersToPoints(Convert.ToDouble(val, CultureInfo.InvariantCulture));
      default: {
        Type? memberType = mi.MemberType switch {
          MemberTypes.Property => ((PropertyInfo)mi).PropertyType,
          MemberTypes.Field => ((FieldInfo)mi).FieldType,
          _ => null,
        };

        if (memberType is null) return val;

        // Nullable properties take their underlying type, and enums parse case-insensitively from
        // the value's text.
        memberType = Nullable.GetUnderlyingType(memberType) ?? memberType;

        return memberType.IsEnum
          ? Enum.Parse(memberType, val.ToString()!, true)
          : ReflectionHelper.ChangeType(val, memberType, null);
      }
    }
  }
  #endregion
}
