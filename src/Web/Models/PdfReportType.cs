/*
 * Lists PDF report types. Default, with value 0, is the only member.
 */
namespace Elvavex.Web.Models;

public enum PdfReportType { Default }
