// Stand-in for PeachPDF (see README.md): it writes each text run of the HTML as a line.
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using System.Text.RegularExpressions;

namespace PeachPDF;

public class PdfGenerateConfig {
  public PdfSharpCore.PageOrientation PageOrientation { get; set; }
  public double ManualPageWidth { get; set; }
  public double ManualPageHeight { get; set; }
  public int MarginTop { get; set; }
  public int MarginBottom { get; set; }
  public int MarginLeft { get; set; }
  public int MarginRight { get; set; }
}

public class PeachPdfDocument(PdfDocument document) {
  public void Save(Stream stream) {
    document.Save(stream);
  }
}

public class PdfGenerator {
  public Task<PeachPdfDocument> GeneratePdf(string html, PdfGenerateConfig config) {
    PdfDocument document = new();
    document.Options.CompressContentStreams = false;
    PdfPage page = document.AddPage();
    page.Width = config.ManualPageWidth;
    page.Height = config.ManualPageHeight;
    page.Orientation = (global::PdfSharpCore.PageOrientation)config.PageOrientation;
    XFont font = new("DejaVu Sans", 8, XFontStyle.Regular, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
    using XGraphics graphics = XGraphics.FromPdfPage(page);
    double y = config.MarginTop;
    // Each text run between tags becomes its own line at the left margin, unlike PeachPDF, which
    // lays out the HTML, tables included.
    foreach (string run in Regex.Split(html, "<[^>]*>")) {
      if (string.IsNullOrWhiteSpace(run)) continue;
      y += font.GetHeight();
      graphics.DrawString(run.Trim(), font, XBrushes.Black, config.MarginLeft, y);
    }
    return Task.FromResult(new PeachPdfDocument(document));
  }
}
