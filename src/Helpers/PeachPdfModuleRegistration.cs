/*
 * Registers the PeachPDF report service as transient, both as itself and as the IReportService
 * implementation.
 */
using Microsoft.Extensions.DependencyInjection;

using Elvavex.Web.Services;

namespace Elvavex.Helpers;

public static class PeachPdfModuleRegistration {
  public static IServiceCollection AddPeachPdfReports(
      this IServiceCollection services) {
    services.AddTransient<Elvavex.Core.Reports.PeachPdf.ReportService>();
    services.AddTransient<IReportService, Elvavex.Core.Reports.PeachPdf.ReportService>();
    return services;
  }
}
