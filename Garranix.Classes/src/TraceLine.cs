/*
 * Holds a log message with its severity and converts it to and from a single string whose first
 * character is the severity's number. TheLog encodes messages this way for Trace, and the
 * listeners decode them again.
 */
using System;
namespace Garranix.Classes
{
  public class TraceLine
  {
    public LogType LogType;
    public string Message;
    public override string ToString()
    {
      // Example: Warning with "Disk full" gives "2Disk full".
      return (int) LogType + Message;
    }

    public TraceLine(string sLine)
    {
      try
      {
        // An empty line or a non-digit first character throws here, and the catch below handles
        // it.
        char logType = sLine[0];
        LogType = (LogType)int.Parse(logType + "");
        Message = sLine.Substring(1);
      }
      catch(Exception)
      {
        // Undecodable lines default to Info. Keywords are tested in order, so a line containing
        // both "warning" and "error" becomes Warning.
        LogType = LogType.Info;
        if (sLine.ToLower().Contains("warning"))
        {
          LogType = LogType.Warning;
        }
        else if (sLine.ToLower().Contains("error"))
        {
          LogType = LogType.Error;
        }
        else if (sLine.ToLower().Contains("fail"))
        {
          LogType = LogType.Error;
        }
        else if (sLine.ToLower().Contains("exception"))
        {
          LogType = LogType.Error;
        }
        else if (sLine.ToLower().Contains("msg:"))
        {
          LogType = LogType.Error;
        }
        Message = sLine;
      }
    }

    public TraceLine(LogType logType, string sMessage)
    {
      LogType = logType;
      Message = sMessage;
    }
  }
}
