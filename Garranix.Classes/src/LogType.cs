/*
 * Severity levels. Their integer values, 0 to 3, form the first character of encoded trace lines.
 */
namespace Garranix.Classes
{
  public enum LogType
  {
    Debug,
    Info,
    Warning,
    Error
  }
}
