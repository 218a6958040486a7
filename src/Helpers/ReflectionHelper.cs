/*
 * Converts a value to a given type, using a format provider, through Convert.ChangeType.
 */
namespace Elvavex.Helpers;

public static class ReflectionHelper {
  public static object ChangeType(object val, Type type, IFormatProvider? provider) {
    return Convert.ChangeType(val, type, provider);
  }
}
