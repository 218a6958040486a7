/*
 * Turns a JsonElement into a plain value. Strings become string, numbers become double and
 * booleans become bool; objects, arrays and null become their raw JSON text.
 */
using System.Text.Json;

namespace Elvavex.Helpers;

public static class JsonHelper {
  public static object GetValue(JsonElement element) {
    return element.ValueKind switch {
      JsonValueKind.String => element.GetString()!,
      JsonValueKind.Number => element.GetDouble(),
      JsonValueKind.True or JsonValueKind.False => element.GetBoolean(),
      _ => element.GetRawText(),
    };
  }
}
