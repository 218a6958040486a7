/*
 * Holds report HTML in a settable string for IHtmlContent, starting empty.
 */
using Elvavex.Web.Services;

namespace Elvavex.Reports;

public class HtmlReport : IHtmlContent {
  public string Content { get; set; } = "";
}
