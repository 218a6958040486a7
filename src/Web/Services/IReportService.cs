/*
 * The contract for writing a report as a PDF into a stream, with a preview flag.
 */
using Elvavex.Web.Models;

namespace Elvavex.Web.Services;

public interface IReportService {
  Task ReportAsPdf(ReportService reportManager, IReportConfig reportDefinition, object model,
    Stream outStream, bool preview);
}
