// Fendelor's logon retry, password change, user administration and code generator against the database
// (stubs/SqlServer/start.sh), with the program's own build/Fendelor.exe.config. Start data:
// beheer/storeman holds every function (also 5, change password), kassa/kassa is another employee.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.PresentationLayer;
using Xunit;

namespace StoreMan.Tests.Fendelor
{
    /// <summary>
    /// Each test runs its probe in a new AppDomain whose configuration file is the program's
    /// Fendelor.exe.config. The program's configuration reads then see Fendelor's settings instead
    /// of the test host's.
    /// </summary>
    public class FendelorAdminTests
    {
        /// <summary>A wrong password shows FormLogon's message in the same dialog, which then logs on.</summary>
        [Fact]
        public void LogonAsksAgainInTheSameDialog()
        {
            // The result is Logon's bool, a bar, and then the message read on the second show. The
            // message has no "another dialog: " prefix only when the retry came through the same
            // FormLogon instance.
            RunWithFendelorConfig(probe => Assert.Equal("True|Gebruiker of wachtwoord is onjuist.", probe.LogonWrongThenRight()));
        }

        /// <summary>The own password needs the current one, also with function 5; another user's does not.</summary>
        [Fact]
        public void PasswordChangeNeedsTheCurrentPassword()
        {
            // With employee 1 logged on, the four tries run in this order: beheer with an empty
            // password, beheer with a wrong one, beheer with the right one, and kassa's account
            // with an empty one. Only a business-logic exception counts as refused.
            RunWithFendelorConfig(probe => Assert.Equal("refused refused accepted accepted", probe.ChangePasswords()));
        }

        /// <summary>Gebruikers, Wijzigen on the own account, Nieuw: the current password is asked and the new one logs on.</summary>
        [Fact]
        public void OwnPasswordChangeThroughUserAddForm()
        {
            // The password goes from storeman to nieuw and then back. The second "True" shows that
            // beheer/storeman logs on again afterwards.
            RunWithFendelorConfig(probe => Assert.Equal("True True", probe.OwnPasswordThroughUserAddForm()));
        }

        /// <summary>Gebruikers, Wijzigen on the first row while the grid edits it: the new first name is stored.</summary>
        [Fact]
        public void FirstRowChangeIsStored()
        {
            // The first name is set to Anna and read back, then set to StoreMan and read back. The
            // second value shows that a later change on the same row is stored too.
            RunWithFendelorConfig(probe => Assert.Equal("Anna StoreMan", probe.FirstRowFirstName()));
        }

        /// <summary>Bestand, Code genereren on SkuPrice: numeric and timestamp columns are read as decimal and DateTime, not cast to string.</summary>
        [Fact]
        public void CodeGeneratorReadsEachColumnAsItsOwnType()
        {
            // Only lines holding a cast straight before myReader["column"] are collected, in the
            // order of the columns passed.
            RunWithFendelorConfig(probe => Assert.Equal(
                "nskuid = (int)myReader[\"skuid\"]; ssellingprice = (decimal)myReader[\"sellingprice\"]; sdiscountfrom = (DateTime)myReader[\"discountfrom\"];",
                probe.GeneratedReads("SkuPrice", "skuid", "sellingprice", "discountfrom")));
        }

        /// <summary>
        /// ApplicationBase stays the test directory, so the new domain loads the same assemblies.
        /// Only the configuration file differs.
        /// </summary>
        static void RunWithFendelorConfig(Action<Probe> test)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = FendelorConfig() };
            AppDomain domain = AppDomain.CreateDomain("fendelor-admin", null, setup);
            try
            {
                // Probe derives from MarshalByRefObject, so the unwrapped object is a proxy and
                // every call on it runs inside the new domain.
                test((Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName));
            }
            finally
            {
                // Unloading in finally drops the domain's static state, such as the SecurityCache
                // instance, even when the test fails. The next test therefore starts clean.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Walks up from the test's base directory and returns the nearest ancestor's
        /// build/Fendelor.exe.config. Example: from bin/Debug it checks bin/Debug/build, then
        /// bin/build, and so on up to the root.
        /// </summary>
        static string FendelorConfig()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string config = Path.Combine(dir.FullName, "build", "Fendelor.exe.config");
                if (File.Exists(config))
                    return config;
            }
            // Reached only when no ancestor, the root included, holds the file.
            throw new FileNotFoundException("build/Fendelor.exe.config");
        }

        /// <summary>
        /// Its methods return strings and bools, which cross back to the calling domain by value.
        /// </summary>
        public class Probe : MarshalByRefObject
        {
            /// <summary>
            /// Reads a private instance field, such as a designer control, by name. A name the
            /// runtime type does not declare makes GetField return null, so the call throws
            /// NullReferenceException.
            /// </summary>
            static object Field(object o, string name)
            {
                return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
            }

            /// <summary>
            /// UserAdminForm's Wijzigen on its first row (beheer, the own account), which a click on its
            /// current cell puts in an edit; a timer answers UserAddForm with answer, ChangePassword with
            /// the passwords, and closes a message.
            /// </summary>
            static void ChangeFirstRow(Action<Form> answer, string current, string newPassword)
            {
                // Employee 1 becomes the logged-on user, so the first row (beheer) is the own
                // account.
                SecurityCache.GetInstance().EmployeeId = 1;
                using (var admin = new StoreManApp.PresentationLayer.Forms.UserAdminForm())
                using (var timer = new Timer { Interval = 200 })
                {
                    // Each tick handles at most one visible, unanswered form and marks it through
                    // its Tag so later ticks skip it. The Windows Forms timer keeps ticking while
                    // btnChange_Click's dialogs run their message loops.
                    timer.Tick += delegate
                    {
                        foreach (Form form in Application.OpenForms)
                        {
                            // The admin form and forms already marked are left alone. So is any
                            // form not yet visible, which a later tick answers.
                            if (!form.Visible || form == admin || form.Tag != null)
                                continue;
                            form.Tag = "answered";
                            var password = form as StoreManApp.ChangePassword;
                            // BeginInvoke runs the answer's clicks from the message loop after
                            // this tick returns. A ChangePassword dialog they open is filled by a
                            // later tick.
                            if (form is StoreManApp.PresentationLayer.Forms.UserAddForm)
                                form.BeginInvoke(new MethodInvoker(delegate { answer(form); }));
                            else if (password == null)
                                form.Close();
                            else
                            {
                                // The old password is typed only when the dialog asks for it. In
                                // FirstRowFirstName both passwords are null.
                                if (password.txtPasswordOld.Enabled)
                                    password.txtPasswordOld.Text = current;
                                password.txtPasswordNew.Text = password.txtPasswordNew2.Text = newPassword;
                                // Setting DialogResult on a modal dialog closes it with OK.
                                password.DialogResult = DialogResult.OK;
                            }
                            // One form per tick; any other open form waits for the next tick.
                            return;
                        }
                    };
                    // Show is not modal, so the test goes on to reach into the grid and click
                    // Wijzigen itself.
                    admin.Show();
                    // grdUsers is a container; the DataGridView is its first child control.
                    var grid = (DataGridView)((Control)Field(admin, "grdUsers")).Controls[0];
                    // Puts the current cell, the first row's after Show, into edit mode.
                    grid.BeginEdit(true);
                    grid.EndEdit(); // the cell's edit ends as the grid loses the focus, the row's stays
                    // Started only now, so the timer cannot act before btnChange_Click opens its
                    // forms.
                    timer.Start();
                    // The private handler is invoked with a null sender. It returns once the timer
                    // has answered the forms it opened.
                    admin.GetType().GetMethod("btnChange_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(admin, new object[] { null, EventArgs.Empty });
                }
            }

            /// <summary>
            /// PerformClick raises Click only when the button can be selected, so a hidden or
            /// disabled button does nothing.
            /// </summary>
            static void Click(Form form, string button)
            {
                ((Button)Field(form, button)).PerformClick();
            }

            /// <summary>
            /// Uses the business-layer Security to check beheer with the given password against the
            /// database.
            /// </summary>
            static bool LogsOn(string password)
            {
                return new Security { Account = "beheer", Password = password }.ValidateAccount();
            }

            public string OwnPasswordThroughUserAddForm()
            {
                // Clicks btnWwToekennen, whose password dialog the timer fills, and then btnOK on
                // UserAddForm.
                Action<Form> newPassword = delegate(Form form) { Click(form, "btnWwToekennen"); Click(form, "btnOK"); };
                ChangeFirstRow(newPassword, "storeman", "nieuw");
                bool changed = LogsOn("nieuw");
                // Puts the start password back with nieuw as the current one.
                ChangeFirstRow(newPassword, "nieuw", "storeman");
                return changed + " " + LogsOn("storeman");
            }

            /// <summary>
            /// The global-qualified name selects the data-layer Security; a bare Security here
            /// means the business-layer one.
            /// </summary>
            static string FirstName()
            {
                var user = new global::LORROLIO.Support.DataLayer.Security { Account = "beheer" };
                user.LoadByAccount();
                return user.FirstName;
            }

            public string FirstRowFirstName()
            {
                string names = "";
                foreach (string name in new[] { "Anna", "StoreMan" })
                {
                    // No passwords are passed: this change only sets tbVoornaam and saves with
                    // btnOK.
                    ChangeFirstRow(delegate(Form form) { ((TextBox)Field(form, "tbVoornaam")).Text = name; Click(form, "btnOK"); }, null, null);
                    names += (names.Length > 0 ? " " : "") + FirstName();
                }
                return names;
            }

            /// <summary>fendelor's own Logon; a timer types into the dialog each time it is shown.</summary>
            public string LogonWrongThenRight()
            {
                // first keeps the dialog of the first show, so the second show can be compared
                // with it by reference.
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
                            // The Tag on the OK button marks a show already typed into. It is
                            // cleared after the click so a reshow of the same dialog is typed into
                            // again.
                            if (logon == null || !logon.Visible || ((Button)Field(logon, "btnOK")).Tag != null)
                                continue;
                            ((Button)Field(logon, "btnOK")).Tag = "typed";
                            shown++;
                            ((TextBox)Field(logon, "txtUser")).Text = "beheer";
                            // The first show gets the wrong password. The second reads the label
                            // Logon filled and types the right one.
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
                    // Started before Logon so the timer is running when the dialog appears.
                    timer.Start();
                    // The private Logon is called through reflection on a form that is never
                    // shown.
                    bool ok = (bool)typeof(StoreManApp.fendelor).GetMethod("Logon", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                    return ok + "|" + message;
                }
            }

            public string GeneratedReads(string table, params string[] columns)
            {
                // A folder named by a fresh GUID keeps the generated files of separate runs apart.
                string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                Directory.CreateDirectory(dir);
                try
                {
                    using (var form = new CodeGenForm())
                    {
                        ((TextBox)Field(form, "txtTableName")).Text = table;
                        ((TextBox)Field(form, "txtOutputDir")).Text = dir;
                        // The private generate handler runs on a form that is never shown; only
                        // the two text boxes are filled.
                        form.GetType().GetMethod("butGenerate_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                    }
                    // The file name drops the table name's first two characters: for SkuPrice,
                    // "Dl" + "uPrice" gives DluPrice.cs. A name shorter than two characters
                    // throws.
                    string dl = File.ReadAllText(Path.Combine(dir, "Dl" + table.Substring(2) + ".cs"));
                    string reads = "";
                    // Columns form the outer loop, so the result follows the order of the
                    // arguments, not of the file. A column found on several lines adds every one
                    // of them.
                    foreach (string column in columns)
                        foreach (string line in dl.Split('\n'))
                            if (line.Contains(")myReader[\"" + column + "\"]"))
                                reads += (reads.Length > 0 ? " " : "") + line.Trim();
                    return reads;
                }
                finally
                {
                    // Recursive delete in finally removes the folder even when generation or
                    // reading throws.
                    Directory.Delete(dir, true);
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
                    // The account is passed twice, with "nieuw" as both the new password and its
                    // repeat. Any exception other than LORROLIOBusinessLogicException escapes and
                    // fails the test.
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
