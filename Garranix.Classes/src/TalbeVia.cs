/*
 * Writes typed, timestamped entries to a log file and registers a LogTraceListener that holds this
 * instance. The full constructor stores the product details and calls InitializeLog, which creates
 * the folder, opens the file through OpenLog and writes the header. Each WriteLine opens the file
 * if needed and prints a fresh header when the day has changed. It formats every line through
 * CreateLogLine, flushes, and closes the file again unless it is kept open. _logOpened and
 * _logFileWriter are shared by all these methods, and CloseLog resets them. InitLog is the usual
 * entry point and builds an instance named after the running executable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Garranix.Classes
{
    public class TalbeVia : IDisposable
    {
        private readonly bool _keepLogOpen;
        private readonly bool _logOverwrite;
        private readonly string _logProdName;
        private readonly string _logProdVersion;
        private readonly DateTime _buildAt;
        /// <summary>
        /// Added to Trace.Listeners in the constructor; Dispose removes it.
        /// </summary>
        private readonly LogTraceListener _logTraceListener;
        private readonly bool _msTiming;
        /// <summary>
        /// Set by PrintHeader. WriteLine compares its date with today's to decide when to start a
        /// new header.
        /// </summary>
        private DateTime _dateOpenened;
        private bool _disposed;
        private bool _logEnabled;
        /// <summary>
        /// Starts as the requested path. OpenLog replaces it with the name it actually opened,
        /// which may carry a counter suffix, so LogFullName reports the file in use.
        /// </summary>
        private string _logFile;
        private StreamWriter _logFileWriter;
        private bool _logOpened;

        public bool LogEnabled
        {
            get { return _logEnabled; }
            set { _logEnabled = value; }
        }

        public string LogFullName
        {
            get { return _logFile; }
        }

        /// <summary>
        /// Leaves logging disabled with no listener or writer, so OpenLog returns false and
        /// WriteLine writes nothing. InitLog returns this when its setup fails.
        /// </summary>
        public TalbeVia()
        {
            _logEnabled = false;
        }

        public TalbeVia(string sLogProdName, string sLogProdVersion, DateTime buildAt, string sLogFile,
                      bool bLogOverwrite, bool bKeepLogOpen, bool bUseMsTiming = false)
        {
            // The listener is registered before InitializeLog runs, so it stays registered even if
            // InitializeLog then disables logging.
            _logTraceListener = new LogTraceListener(this);
            Trace.Listeners.Add(_logTraceListener);
            _logProdName = sLogProdName;
            _msTiming = bUseMsTiming;
            _keepLogOpen = bKeepLogOpen;
            _logEnabled = true;
            _logProdVersion = sLogProdVersion;
            _buildAt = buildAt;
            _logOverwrite = bLogOverwrite;
            _logFile = sLogFile;
            InitializeLog();
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        ~TalbeVia()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only an explicit Dispose closes the log. The finalizer path, with disposing false,
        /// leaves the writer untouched and only marks the instance disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
                if (disposing)
                {
                    CloseLog();
                    Trace.Listeners.Remove(_logTraceListener);
                }
            _disposed = true;
        }

        public bool WriteLine(string line, params object[] args)
        {
            return WriteLine(LogType.Info, line, args);
        }

        /// <summary>
        /// Tabs go through Tools.ReplaceTabs(line, 4) and trailing spaces are trimmed. With a
        /// header, the time, a space, the type name and padding come first. For "14:03:07" and
        /// Info, padCount = 20 - 8 - 4 - 1 = 7, so 8 + 1 + 4 + 7 = 20 characters come before the
        /// text.
        /// </summary>
        public string CreateLogLine(LogType logType, string line, bool bShowHeader = true)
        {
            line = Tools.ReplaceTabs(line, 4).TrimEnd(' ');
            if (bShowHeader)
            {
                string logTime = DateTime.Now.ToString("HH:mm:ss");
                if (_msTiming)
                {
                    logTime = DateTime.Now.ToString("HH:mm:ss.ffff");
                }
                string szLogType = logType.ToString();
                int padCount = 20 - logTime.Length - szLogType.Length - 1;

                return string.Format("{0} {1}{2}{3}", logTime, szLogType, Tools.Space(padCount), line);
            }
            // Continuation lines carry no time or type, only a blank indent in front of the text.
            return string.Format("{0} {1}", Tools.Space(20), line);
        }

        /// <summary>
        /// Returns true only when the text was written and flushed. It returns false when logging
        /// is disabled or the file cannot be opened. Any exception also returns false, after
        /// showing a message box that includes the last message.
        /// </summary>
        public bool WriteLine(LogType logType, string lines, params object[] args)
        {
            bool successfull = false;
            try
            {
                if (!OpenLog(false))
                    return false;

                if ((_logFileWriter != null) && _logOpened)
                {
                    // PrintHeader resets _dateOpenened, so this header appears once, on the first
                    // write after the date changes.
                    if (_dateOpenened.Date != DateTime.Now.Date)
                    {
                        PrintHeader();
                    }

                    // String.Format is applied only when args are given, so a plain message
                    // containing braces is written unchanged.
                    lines = args.Length > 0 ? string.Format(lines, args) : lines;

                    // Trailing line breaks are trimmed so they do not create empty continuation
                    // lines. Split with None keeps blank lines inside the text: "a\n\nb\n" gives
                    // a, an empty line and b, and only a gets the header.
                    lines = lines.TrimEnd('\r', '\n');

                    string[] splittedLines = lines.Split(new[]
                        {
                            "\r\n",
                            "\n"
                        }, StringSplitOptions.None);

                    // Split always returns at least one element, so one of these two branches
                    // always runs. An empty message still writes one header line with no text.
                    if (splittedLines.Length == 1)
                    {
                        _logFileWriter.WriteLine(CreateLogLine(logType, splittedLines[0]));
                    }
                    if (splittedLines.Length > 1)
                    {
                        _logFileWriter.WriteLine(CreateLogLine(logType, splittedLines[0]));

                        foreach (string t in splittedLines.Skip(1))
                        {
                            _logFileWriter.WriteLine(CreateLogLine(logType, t, false));
                        }
                    }
                    _logFileWriter.Flush();
                    successfull = true;
                }
                // When the log is not kept open, every write opens and closes the file. Each close
                // appends a dashed separator line.
                if (!_keepLogOpen)
                    CloseLog();
            }
            catch (Exception e)
            {
                string errMsg = string.Format("Eror writing to logfile {0}: {1}\r\nLast message: {2}", LogFullName,
                                              e.Message, lines);
                MessageBox.Show(errMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                successfull = false;
            }
            return successfull;
        }

        /// <summary>
        /// Reads the file named after the executable from the same fixed folder that InitLog uses,
        /// then shows it in a modal FrmLog.
        /// </summary>
        public static void ShowLog()
        {
            string sLogFileName = Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".log";
            string[] fileContents = ReadLogFile(Path.Combine("C:\\LORROLIO\\Logs\\", sLogFileName));
            using (var frmLog = new FrmLog(fileContents))
            {
                frmLog.ShowDialog();
            }
        }

        /// <summary>
        /// FileShare.ReadWrite allows reading while an instance still holds the file open for
        /// writing. StreamReader's byte-order-mark detection handles the UTF-16 encoding that
        /// OpenLog writes. RemoveEmptyEntries drops blank lines, so the header's spacer lines do
        /// not reach the viewer.
        /// </summary>
        public static string[] ReadLogFile(string sLogFile)
        {
            string[] fileContents;
            using (var fileStream = new FileStream(sLogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (var sr = new StreamReader(fileStream))
                {
                    string content = sr.ReadToEnd();

                    fileContents = content.Split(new[]
                        {
                            '\r',
                            '\n'
                        }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            return fileContents;
        }

        /// <summary>
        /// Counter 0 returns sFullName unchanged. Otherwise the counter goes before the extension
        /// of LogFullName, so "app.log" with counter 2 becomes "app(2).log" in the same folder.
        /// </summary>
        private string CreateFileName(string sFullName, int counter)
        {
            if (counter > 0)
            {
                string folderName = Path.GetDirectoryName(LogFullName);
                string fileName = Path.GetFileNameWithoutExtension(LogFullName);
                string extension = Path.GetExtension(LogFullName);
                return Path.Combine(folderName, fileName + "(" + counter + ")" + extension);
            }
            return sFullName;
        }

        /// <summary>
        /// Tries up to 50 names: counter 0 is _logFile itself, then "(1)" to "(49)". Any exception
        /// while opening moves on to the next name. An already open writer returns true at once.
        /// clearLog true truncates the file and false appends to it. After 50 failures, logging is
        /// disabled, so every later call returns false.
        /// </summary>
        public bool OpenLog(bool clearLog)
        {
            if (!_logEnabled)
                return false;

            for (int i = 0; i < 50; i++)
            {
                try
                {
                    if (!_logOpened)
                    {
                        string filename = CreateFileName(_logFile, i);
                        _logFileWriter = new StreamWriter(filename, !clearLog, Encoding.Unicode);
                        GC.SuppressFinalize(_logFileWriter);
                        _logOpened = true;
                        // _logFile is switched to the opened name, so LogFullName reports the file
                        // actually in use.
                        _logFile = filename;
                    }

                    return true;
                }
                catch (Exception)
                {
                    continue;
                }
            }

            string errMsg = string.Format("Error Opening Logfile <{0}>, Logging Disabled.", LogFullName);
            MessageBox.Show(errMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            _logOpened = false;
            _logEnabled = false;
            return false;
        }

        /// <summary>
        /// Does nothing when logging is disabled. An open writer gets a blank line and a dashed
        /// separator, then is closed and dropped. _logOpened is cleared even after an exception, so
        /// the next OpenLog creates a new writer. An ObjectDisposedException is ignored without a
        /// message.
        /// </summary>
        public void CloseLog()
        {
            if (!_logEnabled)
                return;

            try
            {
                if (_logOpened && (_logFileWriter != null))
                {
                    _logFileWriter.WriteLine();
                    _logFileWriter.WriteLine("-------------------------------------------------------");

                    _logFileWriter.Close();
                    _logFileWriter.Dispose();
                    _logFileWriter = null;
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception e)
            {
                string errMsg = string.Format("Error closing logfile {0}: {1}", LogFullName, e.GetType());
                MessageBox.Show(errMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            _logOpened = false;
        }

        /// <summary>
        /// An empty or null name disables logging before any file access. Otherwise the directory
        /// is created if missing, the file is opened with _logOverwrite deciding between truncate
        /// and append, and the header is written. A failure while writing the header closes the log
        /// and disables it.
        /// </summary>
        private void InitializeLog()
        {
            if (string.IsNullOrEmpty(LogFullName))
            {
                string errMsg =
                    string.Format("Empty or incorrect logname {0}. Logging disabled!",
                                  LogFullName);
                MessageBox.Show(errMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                LogEnabled = false;
                return;
            }

            // GetDirectoryName returns null for a root path, hence the null check.
            string path = Path.GetDirectoryName(LogFullName);
            if ((path != null) && !Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            if (!OpenLog(_logOverwrite))
                return;
            try
            {
                PrintHeader();

                if (!_keepLogOpen)
                    CloseLog();
            }
            catch (Exception e)
            {
                string errMsg = string.Format("Eror Initializing Logfile {0}: {1}", LogFullName, e.Message);
                MessageBox.Show(errMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                CloseLog();
                _logEnabled = false;
            }
        }

        /// <summary>
        /// Calls OpenLog with _logOverwrite. If the writer is already open, the call changes
        /// nothing, so truncation can only happen on a fresh open. The block is written when the
        /// name or the version differs from string.Empty, which a null value also does.
        /// </summary>
        private void PrintHeader()
        {
            if (!OpenLog(_logOverwrite))
                return;

            _dateOpenened = DateTime.Now;
            if ((_logProdName != string.Empty) || (_logProdVersion != string.Empty))
            {
                _logFileWriter.WriteLine();
                _logFileWriter.WriteLine(
                    "=========== {0} {1}({2:yyyy-MM-dd}) on {3} at {4} ================", _logProdName,
                    _logProdVersion,
                    _buildAt, DateTime.Now.ToString("dd/MM/yy"), DateTime.Now.ToString("HH:mm:ss"));
                _logFileWriter.WriteLine();
                _logFileWriter.WriteLine("(C) Garranix Software Development B.V. ©2005 - " + DateTime.Now.Year);
                _logFileWriter.WriteLine();
                _logFileWriter.WriteLine("=================================================================");
                _logFileWriter.WriteLine();
                _logFileWriter.Flush();
            }
        }

        /// <summary>
        /// Uses the executable's name for both the file and the product when none is given. The
        /// file always goes in the fixed log folder and is appended to. It is kept open, unless
        /// concurrent: then every line opens and closes it, so other processes can write to it
        /// between two lines. Any exception
        /// shows a message and returns a disabled default instance, so callers always get a
        /// non-null object.
        /// </summary>
        public static TalbeVia InitLog(bool writeToConsole = false, string sProductName = null, string sDescription = "",
                                     bool bUseMsTiming = false, string sLogFileName = null, bool concurrent = false)
        {
            try
            {
                if (sLogFileName == null)
                {
                    sLogFileName = Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".log";
                }
                if (string.IsNullOrEmpty(sProductName))
                {
                    sProductName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                }
                // Used as the fallback when the assembly version cannot be read.
                var assemblyVersion = new Version(1, 0, 0, 0);
                try
                {
                    assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
                }
                catch (Exception)
                {
                }
                // The build time is a fixed base date plus Build days and Revision times two
                // seconds. For example, Build 100 and Revision 1800 give the base date plus 100
                // days and 3600 seconds.
                DateTime buildDateTime = new DateTime(2000, 1, 1).AddDays(assemblyVersion.Build).AddSeconds(
                    assemblyVersion.Revision*2);

                TalbeVia talbeVia = new TalbeVia(sProductName, Application.ProductVersion, buildDateTime,
                                           Path.Combine("C:\\LORROLIO\\Logs\\", sLogFileName),
                                           false,
                                           !concurrent,
                                           bUseMsTiming);
                // An optional description is written as the first Info entry after the header.
                if (!string.IsNullOrEmpty(sDescription))
                {
                    talbeVia.WriteLine(sDescription);
                }
                if (writeToConsole)
                {
                    Trace.Listeners.Add(new ConsoleTraceListener2());
                }
                return talbeVia;
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to create logfile", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return new TalbeVia();
            }
        }
    }
}
