/*
 * Any object carrying a readable and writable HTML string.
 */
namespace Elvavex.Web.Services;

public interface IHtmlContent {
  string Content { get; set; }
}
