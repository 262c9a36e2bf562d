// Fendelor's logon retry and password change against the database (stubs/SqlServer/start.sh), with
// the program's own build/Fendelor.exe.config. Start data: beheer/storeman holds every function
// (also 5, change password), kassa/kassa is another employee.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.PresentationLayer;
using Xunit;

namespace StoreMan.Tests.Fendelor
{
    public class FendelorAdminTests
    {
        /// <summary>A wrong password shows FormLogon's message in the same dialog, which then logs on.</summary>
        [Fact]
        public void LogonAsksAgainInTheSameDialog()
        {
            RunWithFendelorConfig(probe => Assert.Equal("True|Gebruiker of wachtwoord is onjuist.", probe.LogonWrongThenRight()));
        }

        /// <summary>The own password needs the current one, also with function 5; another user's does not.</summary>
        [Fact]
        public void PasswordChangeNeedsTheCurrentPassword()
        {
            RunWithFendelorConfig(probe => Assert.Equal("refused refused accepted accepted", probe.ChangePasswords()));
        }

        static void RunWithFendelorConfig(Action<Probe> test)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = FendelorConfig() };
            AppDomain domain = AppDomain.CreateDomain("fendelor-admin", null, setup);
            try
            {
                test((Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        static string FendelorConfig()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string config = Path.Combine(dir.FullName, "build", "Fendelor.exe.config");
                if (File.Exists(config))
                    return config;
            }
            throw new FileNotFoundException("build/Fendelor.exe.config");
        }

        public class Probe : MarshalByRefObject
        {
            static object Field(object o, string name)
            {
                return typeof(FormLogon).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
            }

            /// <summary>fendelor's own Logon; a timer types into the dialog each time it is shown.</summary>
            public string LogonWrongThenRight()
            {
                FormLogon first = null;
                string message = null;
                int shown = 0;
                using (var main = new StoreManApp.fendelor())
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += delegate
                    {
                        foreach (Form form in Application.OpenForms)
                        {
                            var logon = form as FormLogon;
                            if (logon == null || !logon.Visible || ((Button)Field(logon, "btnOK")).Tag != null)
                                continue;
                            ((Button)Field(logon, "btnOK")).Tag = "typed";
                            shown++;
                            ((TextBox)Field(logon, "txtUser")).Text = "beheer";
                            if (shown == 1)
                            {
                                first = logon;
                                ((TextBox)Field(logon, "txtPassword")).Text = "wrong";
                            }
                            else
                            {
                                message = (first == logon ? "" : "another dialog: ") + ((Label)Field(logon, "lblMes")).Text;
                                ((TextBox)Field(logon, "txtPassword")).Text = "storeman";
                            }
                            // lets the next show be typed into again
                            logon.BeginInvoke(new MethodInvoker(delegate { ((Button)Field(logon, "btnOK")).PerformClick(); ((Button)Field(logon, "btnOK")).Tag = null; }));
                            return;
                        }
                    };
                    timer.Start();
                    bool ok = (bool)typeof(StoreManApp.fendelor).GetMethod("Logon", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                    return ok + "|" + message;
                }
            }

            public string ChangePasswords()
            {
                SecurityCache.GetInstance().EmployeeId = 1;
                string result = Try("beheer", "") + " " + Try("beheer", "wrong") + " " + Try("beheer", "storeman") + " " + Try("kassa", "");
                return result;
            }

            static string Try(string account, string current)
            {
                try
                {
                    new Security().GetNewPassword(account, account, current, "nieuw", "nieuw");
                    return "accepted";
                }
                catch (LORROLIOBusinessLogicException)
                {
                    return "refused";
                }
            }
        }
    }
}
