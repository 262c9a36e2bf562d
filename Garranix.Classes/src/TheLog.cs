/*
 * The entry point for writing log messages. Each overload formats the text, encodes it with its
 * severity through TraceLine and passes the line to Trace, where the registered listeners decode
 * it.
 */
namespace Garranix.Classes
{
  public static class TheLog
  {
    [StringFormatMethod("sMessage")]
    public static void WriteLine(LogType logType, string sMessage, params object[] args)
    {
      // Formatting is skipped when there are no arguments, so braces in a plain message pass
      // through unchanged.
      string sLine = new TraceLine(logType, args.Length == 0 ? sMessage : string.Format(sMessage, args)).ToString();
      System.Diagnostics.Trace.WriteLine(sLine);
    }
    public static void WriteLine()
    {
      string sLine = new TraceLine(LogType.Info, "").ToString();
      System.Diagnostics.Trace.WriteLine(sLine);
    }

    [StringFormatMethod("sMessage")]
    public static void WriteLine(string sMessage, params object[] args)
    {
      string sLine = new TraceLine(LogType.Info, args.Length == 0 ? sMessage : string.Format(sMessage, args)).ToString();
      System.Diagnostics.Trace.WriteLine(sLine);
    }
  }
}
