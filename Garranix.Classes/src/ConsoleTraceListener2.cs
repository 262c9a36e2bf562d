/*
 * A trace listener that decodes each incoming line with TraceLine and prints the severity name and
 * the message on the console.
 */
using System;
using System.Diagnostics;
namespace Garranix.Classes
{
  /// <summary>
  /// Zeigt Meldungen auf der Dos-Console an
  /// </summary>
  public class ConsoleTraceListener2 : TraceListener
  {
    public ConsoleTraceListener2()
    {
    }

    #region Overrides of TraceListener
    /// <summary>
    /// Wenn overridden, schreibt diese Methode eine Meldung auf das <see cref="T:System.Diagnostics.TraceListener"/>.
    /// </summary>
    /// <param name="sLine">eine zu schreibende Meldung. </param>
    public override void Write(string sLine)
    {
      // Write and WriteLine behave the same, and both end the output with a newline. For example,
      // "1Ready" prints as "Info Ready".
      TraceLine traceLine = new TraceLine(sLine);
      Console.WriteLine(traceLine.LogType + " " + traceLine.Message);
    }

    /// <summary>
    /// Wenn overridden, schreibt diese Methode eine Meldung und einen nachfolgenden Zeilentrenner.
    /// </summary>
    /// <param name="sLine">Eine zu schreibende Ausgabe. </param>
    public override void WriteLine(string sLine)
    {
      TraceLine traceLine = new TraceLine(sLine);
      Console.WriteLine(traceLine.LogType + " " + traceLine.Message);
    }
    #endregion
  }
}
