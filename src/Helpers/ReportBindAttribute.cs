/*
 * Marks a property to be copied from the model property named by ModelProperty.
 */
namespace Elvavex.Helpers;

public class ReportBindAttribute(string modelProperty) : Attribute {
  public string ModelProperty { get; } = modelProperty;
}
