/*
 * Manages one warnings file at a fixed path, which can be created empty, checked for, read,
 * appended to and removed. Appending only succeeds after CreateWarningFile has made the file. Most
 * failures are caught and reported through TheLog, but ReadWarningFile lets exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
namespace Garranix.Classes
{
  public static class TORLADORWarnings
  {
    private const string WarningFile = @"c:\lorrolio\logs\Garranix Warnings.log";

    /// <summary>
    /// Returns true when the file was deleted or never existed, and false when deletion threw.
    /// </summary>
    public static bool TryRemoveFile(string sWarningFile)
    {
      try
      {
        if(File.Exists(sWarningFile))
        {
          File.Delete(sWarningFile);
        }
        return true;
      }
      catch(Exception ex)
      {
        TheLog.WriteLine(LogType.Warning, "Failed to delete file {0}: {1}", sWarningFile, ex.ToString());
      }
      return false;
    }

    public static void RemoveWarningFile()
    {
      // Makes up to five attempts and waits two seconds after each failed one, so a locked file
      // can delay the caller by about ten seconds before it gives up without an error.
      int count = 0;
      while(File.Exists(WarningFile) && count < 5)
      {
        TryRemoveFile(WarningFile);
        count++;
        if(File.Exists(WarningFile))
        {
          Thread.Sleep(2000);
        }
      }
    }

    public static bool WarningFileExists()
    {
      try
      {
        return File.Exists(WarningFile);
      }
      catch(Exception)
      {
        return false;
      }
    }
    

    public static void CreateWarningFile()
    {
      try
      {
        // File.Create truncates an existing file to empty, and the using block closes the stream
        // at once.
        using(File.Create(WarningFile))
        {
        }
      }
      catch(Exception ex)
      {
        TheLog.WriteLine("Unable to create Warning File: " + ex.Message);
      }
    }

    public static string ReadWarningFile()
    {
      if(File.Exists(WarningFile))
      {
        // The contents are trimmed, and a missing file yields an empty string.
        return File.ReadAllText(WarningFile).Trim();
      }
      return "";
    }

    public static bool AddLineToWarningFile(string sMessage)
    {
      var list = new List<string>();
      list.Add(sMessage);

      return AddLineToWarningFile(list);
    }

    public static bool AddLineToWarningFile(IEnumerable<string> messages)
    {
      try
      {
        // The file is never created here, so the method returns false when it is absent.
        if(File.Exists(WarningFile))
        {
          TheLog.WriteLine("Updating TORLADORUpdater warning file");
          File.AppendAllLines(WarningFile, messages);
          return true;
        }

        TheLog.WriteLine("Garranix Warning file not found.");
        return false;
      }
      catch(Exception ex)
      {
        TheLog.WriteLine(LogType.Warning, ex.Message);
        return false;
      }
    }
  }
}
