/*
 * Helpers shared by the feature installers: an enumeration wrapper that turns exceptions from
 * MoveNext into a callback and a clean stop, a locator for the native System32 folder, and a
 * process runner that logs the output and returns the exit code. Dism, PkgMgr and Sysocmgr launch
 * their tools from the folder Get64bitSystem32Folder returns through RunProcess, and
 * GetFeaturesFromWMI wraps its WMI collection in TryForEach.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Garranix.Classes
{
    internal static partial class Tools
    {
        /// <summary>
        /// Yields items up to the first failing MoveNext, then passes the exception to executeCatch
        /// and ends as if the sequence were complete. Only the callback shows that a list was cut
        /// short.
        /// </summary>
        public static IEnumerable<T> TryForEach<T>(this IEnumerable<T> list, Action<Exception> executeCatch)
        {
            if (list == null)
            {
                // A null source is reported through the callback as an ArgumentNullException and
                // yields nothing. Being an iterator, this happens on the first MoveNext, not when
                // TryForEach is called.
                executeCatch(new ArgumentNullException("list"));
                yield break;
            }

            using (var enumerator = list.GetEnumerator())
            {
                bool result = false;
                while (true)
                {
                    try
                    {
                        result = enumerator.MoveNext();
                    }
                    catch (Exception ex)
                    {
                        executeCatch(ex);
                        result = false;
                    }
                    if (!result)
                        break;

                    // Only MoveNext is guarded, so an exception from Current or from the caller's
                    // loop body escapes normally.
                    yield return enumerator.Current;
                }
            }
        }

        public static string Get64bitSystem32Folder()
        {
            var sFolder = Environment.ExpandEnvironmentVariables("%windir%\\system32\\");
            // sysnative exists only for a 32-bit process on 64-bit Windows, where it maps to the
            // real System32. Elsewhere the system32 path is kept.
            var sFolder64 = Environment.ExpandEnvironmentVariables("%windir%\\sysnative\\");
            if (Directory.Exists(sFolder64))
            {
                sFolder = sFolder64;
            }
            return sFolder;
        }

        public static int RunProcess(string sProcess, string sArguments)
        {
            TheLog.WriteLine("Running process: " + sProcess + " " + sArguments);
            int exitCode = 0;
            var pInfo = new ProcessStartInfo(sProcess, sArguments);
            pInfo.UseShellExecute = false;
            pInfo.RedirectStandardError = true;
            pInfo.RedirectStandardOutput = true;
            pInfo.CreateNoWindow = true;

            var p = Process.Start(pInfo);
            // Stderr is read in the background while stdout is read, so neither pipe can fill
            // and block both processes.
            var errTask = p.StandardError.ReadToEndAsync();
            var sOut = p.StandardOutput.ReadToEnd();
            var sError = errTask.Result;

            // Both streams have already been read to their end, which happens only when the
            // process closes its pipes, so this wait follows the output rather than racing it.
            p.WaitForExit();
            try
            {
                exitCode = p.ExitCode;
                if (exitCode == -2146234327) exitCode = 0;
            }
            catch (Exception)
            {
                TheLog.WriteLine("Failed to retreive exit code, defaulting to 0");
                // An unreadable exit code becomes 0, which each installer here treats as success.
                exitCode = 0;
            }
            p.Close();

            // Output is logged only after the process has exited, as one block per stream.
            if (!string.IsNullOrEmpty(sOut))
                TheLog.WriteLine(LogType.Info, sOut);
            if (!string.IsNullOrEmpty(sError))
                TheLog.WriteLine(LogType.Error, sError);
            TheLog.WriteLine("Process returned: " + exitCode);

            return exitCode;
        }
    }
}
