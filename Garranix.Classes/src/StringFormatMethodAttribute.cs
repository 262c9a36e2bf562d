/*
 * A marker attribute that names which parameter of a method holds a format string. TheLog's
 * overloads use it on sMessage. It has no behaviour of its own and only stores the name.
 */
using System;
namespace Garranix.Classes
{
  /// <summary>
  /// Indicates that the marked method builds string by format pattern and (optional) arguments. 
  /// Parameter, which contains format string, should be given in constructor. The format string 
  /// should be in <see cref="string.Format(IFormatProvider,string,object[])"/>-like form.
  /// </summary>
  [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method,
                  AllowMultiple = false, Inherited = true)]
  public sealed class StringFormatMethodAttribute : Attribute
  {
    /// <param name="formatParameterName">
    /// Specifies which parameter of an annotated method should be treated as format-string
    /// </param>
    public StringFormatMethodAttribute(string formatParameterName)
    {
      FormatParameterName = formatParameterName;
    }

    /// <summary>
    /// Set once by the constructor; the private setter keeps it read-only from outside.
    /// </summary>
    public string FormatParameterName { get; private set; }
  }
}
