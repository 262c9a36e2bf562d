/*
 * A trace listener that decodes each incoming line with TraceLine and forwards the severity and
 * the message to the TalbeVia instance given at construction.
 */
using System;
using System.Diagnostics;
namespace Garranix.Classes
{
  public class LogTraceListener : TraceListener
  {
    public LogTraceListener()
    {
      // This constructor always throws, so the listener can only be built with a log.
      throw new NotSupportedException();
    }

    /// <summary>
    /// This field hides the static TheLog class inside this listener, so TheLog.WriteLine here
    /// calls the TalbeVia instance.
    /// </summary>
    private readonly TalbeVia TheLog;

    public LogTraceListener(TalbeVia theLog)
    {
      TheLog = theLog;
    }

    /// <summary>
    /// Wird overridden, schreibt diese Methode eine Meldung auf das <see cref="T:System.Diagnostics.TraceListener"/>.
    /// </summary>
    /// <param name="sLine">eine zu schreibende Meldung. </param>
    public override void Write(string sLine)
    {
      TraceLine traceLine = new TraceLine(sLine);
      TheLog.WriteLine(traceLine.LogType, traceLine.Message);
    }

    /// <summary>
    /// Wird overridden, schreibt diese Methode eine Meldung und einen nachfolgenden Zeilentrenner.
    /// </summary>
    /// <param name="sLine">Eine zu schreibende Ausgabe. </param>
    public override void WriteLine(string sLine)
    {
      TraceLine traceLine = new TraceLine(sLine);
      TheLog.WriteLine(traceLine.LogType, traceLine.Message);
    }
  }
}
