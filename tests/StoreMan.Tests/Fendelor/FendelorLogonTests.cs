// Fendelor's logon and secured main menu against the database (stubs/SqlServer/start.sh, which
// loads Database/), with the program's own build/Fendelor.exe.config. Start data: beheer/storeman
// holds every function; kassa/kassa's role lacks 4 (log on) and the settings 20, 600, 610, 620.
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
    /// Like the admin tests, each test except the image-list one runs its probe in a new AppDomain
    /// configured with build/Fendelor.exe.config.
    /// </summary>
    public class FendelorLogonTests
    {
        [Fact]
        public void LogonNeedsTheRightPasswordAndFunction4()
        {
            RunWithFendelorConfig(probe =>
            {
                Assert.True(probe.Logon("beheer", "storeman"));
                // The account name is matched regardless of case.
                Assert.True(probe.Logon("BEHEER", "storeman"));
                Assert.False(probe.Logon("beheer", "wrong"));
                Assert.False(probe.Logon("nobody", "storeman"));
                // kassa's password is right, but the start data gives its role no function 4, so
                // the logon fails.
                Assert.False(probe.Logon("kassa", "kassa"));
            });
        }

        [Fact]
        public void MainMenuIsSecuredByTheEmployeesFunctions()
        {
            RunWithFendelorConfig(probe =>
            {
                // Menu texts include their & mnemonics, as Text returns them.
                Assert.Equal("&Info:True I&nstellingen:True &Rollen:True &Rapportencentrum:True", probe.Menus(1));
                // Employee 2 keeps Info and the report centre but loses Instellingen and its
                // Rollen item.
                Assert.Equal("&Info:True I&nstellingen:False &Rollen:False &Rapportencentrum:True", probe.Menus(2));
            });
        }

        /// <summary>The report centre's InitializeComponent names 6 images of its list; the form's resources go by its class name.</summary>
        [Fact]
        public void ReportCentreFindsItsImageList()
        {
            // ComponentResourceManager looks up the .resources keyed by the form's type. The image
            // stream must be stored under that type's name.
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(StoreManApp.PresentationLayer.Forms.ReportCenterForm));
            using (var images = new ImageList())
            {
                images.ImageStream = (ImageListStreamer)resources.GetObject("RepImages.ImageStream");
                // The image list must load all six images the report centre uses.
                Assert.Equal(6, images.Images.Count);
            }
        }

        static void RunWithFendelorConfig(Action<Probe> test)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = FendelorConfig() };
            AppDomain domain = AppDomain.CreateDomain("fendelor-config", null, setup);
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
            /// <summary>FormLogon's own check (a subclass in this assembly would not find FormLogon's picture).</summary>
            public bool Logon(string user, string password)
            {
                // The logon form is only constructed and disposed, never shown; the private
                // CheckUserid gives the bool.
                using (var logon = new FormLogon())
                    return (bool)typeof(FormLogon).GetMethod("CheckUserid", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(logon, new object[] { user, password });
            }

            /// <summary>Enabled state of some menus after fendelor secures them for the employee.</summary>
            public string Menus(int employeeId)
            {
                SecurityCache cache = SecurityCache.GetInstance();
                // The singleton cache is set first because SecureMenu reads the logged-on employee
                // from the cache passed to it.
                cache.EmployeeId = employeeId;
                using (var main = new StoreManApp.fendelor())
                {
                    MenuStrip menu = main.MainMenuStrip;
                    typeof(StoreManApp.fendelor).GetMethod("SecureMenu", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(main, new object[] { menu.Items, cache });
                    // Menus are picked by position: Items[1] is Info and Items[5] is Instellingen.
                    // Within them, Rollen is the third and Rapportencentrum the first drop-down
                    // item.
                    var info = (ToolStripMenuItem)menu.Items[1];
                    var settings = (ToolStripMenuItem)menu.Items[5];
                    return info.Text + ":" + info.Enabled + " " + settings.Text + ":" + settings.Enabled + " "
                        + settings.DropDownItems[2].Text + ":" + settings.DropDownItems[2].Enabled + " "
                        + info.DropDownItems[0].Text + ":" + info.DropDownItems[0].Enabled;
                }
            }
        }
    }
}
