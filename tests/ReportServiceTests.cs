/*
 * Resolves the report service from a container built by AddPeachPdfReports. Renders a fixed model
 * with configs deserialized from JSON, then matches text and page size in the raw PDF bytes.
 */
using Elvavex.Helpers;
using Elvavex.Web.Models;
using Elvavex.Web.Services;
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json;
using Xunit;

namespace Elvavex.Tests;

public class ReportServiceTests {
  /// <summary>
  /// ReportBind fills Shop from the model's Shop, so each row is expected to show Kiosk.
  /// </summary>
  public record Line(string Item, [property: ReportBind("Shop")] string? Shop = null);

  private static readonly ServiceProvider Services =
    new ServiceCollection().AddPeachPdfReports().BuildServiceProvider();

  private static async Task<string> Render(string json, bool preview) {
    using MemoryStream pdf = new();
    await Services.GetRequiredService<IReportService>().ReportAsPdf(new ReportService(),
      JsonSerializer.Deserialize<ReportConfig>(json)!,
      new { Shop = "Kiosk", Lines = new[] { new Line("Tea"), new Line("Jam") } }, pdf, preview);
    // Latin1 maps each byte to one char, so PDF text operators can be matched with a regex.
    return System.Text.Encoding.Latin1.GetString(pdf.ToArray());
  }

  [Fact]
  public void RegistersTransientServices() {
    Assert.NotSame(Services.GetRequiredService<IReportService>(), Services.GetRequiredService<IReportService>());
    // GetRequiredService throws if the type is not registered, so resolving it is the assertion.
    Services.GetRequiredService<Core.Reports.PeachPdf.ReportService>();
  }

  [Fact]
  public async Task PreviewFillsTemplateOnPortraitPage() {
    // JSON fields that are left out take defaults, so DataMember is null and PdfReportType is 0.
    string pdf = await Render(
      """{"Title": "Daily", "Template": "<p>At {Shop}</p>", "PdfSettings": {"PageOrientation": "Landscape"}}""", true);
    Assert.Matches(@"(?s)\(Daily\).*\(At Kiosk\)", pdf);
    Assert.Contains("/MediaBox [0 0 226.772 841.89]", pdf);
  }

  [Fact]
  public async Task TableListsRowsOfDefaultTypeOnConfiguredPage() {
    string pdf = await Render(
      """{"DataMember": "Lines", "PdfSettings": {"ManualPageWidth": 210, "PageOrientation": "landscape"}}""", false);
    Assert.Matches(@"(?s)\n9 [\d.]+ Td \(Item\).*\(Tea\).*\(Kiosk\).*\(Jam\)", pdf);
    Assert.Contains("/MediaBox [0 0 841.89 595.276]", pdf);
    // Type 1 is outside PdfReportType, which defines only Default, so it must throw.
    Assert.Equal("Report type not supported", (await Assert.ThrowsAsync<Exception>(
      () => Render("""{"DataMember": "Lines", "PdfReportType": 1, "PdfSettings": {}}""", false))).Message);
  }
}
