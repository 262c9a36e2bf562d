// StoreManCmd job: each of the five commands is sent as one frame
// ##@StoreMan:1.0~Cmd~Secs~Text~ to the address and port of StoreManCmd.exe.config.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace StoreMan.Tests.CommandSender
{
	public class CommandSenderTests
	{
		[Fact]
		public void EachCommandSendsItsFrameToTheConfiguredAddressAndPort()
		{
			// Port 0 lets the system pick a free loopback port; the 10-second ReceiveTimeout makes
			// Receive throw instead of hanging when a frame never arrives.
			using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				listener.Client.ReceiveTimeout = 10000;
				int port = ((IPEndPoint)listener.Client.LocalEndPoint).Port;

				// The shipped config with only the port moved to the free one bound above
				// (CodeBase: the build folder, not xunit's shadow copy).
				string exe = new Uri(typeof(global::StoreManCmd.MainForm).Assembly.CodeBase).LocalPath;
				// The edited copy goes to a temp file, so the shipped config stays untouched; a
				// missing NetworkPort key would make the cast below throw.
				XmlDocument config = new XmlDocument();
				config.Load(exe + ".config");
				((XmlElement)config.SelectSingleNode("//appSettings/add[@key='NetworkPort']")).SetAttribute("value", port.ToString());
				string configFile = Path.GetTempFileName();
				config.Save(configFile);

				// A separate AppDomain lets the program read the edited temp config as its own
				// configuration, with the exe's folder as base so its assemblies resolve.
				AppDomainSetup setup = new AppDomainSetup();
				setup.ApplicationBase = Path.GetDirectoryName(exe);
				setup.ConfigurationFile = configFile;
				AppDomain domain = AppDomain.CreateDomain("StoreManCmd", null, setup);
				try
				{
					// FormDriver derives from MarshalByRefObject, so the unwrapped object is a
					// proxy and SendAll runs inside the new domain.
					FormDriver driver = (FormDriver)domain.CreateInstanceFromAndUnwrap(new Uri(typeof(FormDriver).Assembly.CodeBase).LocalPath, typeof(FormDriver).FullName);
					// Sending runs on a background thread while this thread receives; a stuck
					// sender cannot keep the test process alive.
					Thread sender = new Thread(driver.SendAll);
					sender.IsBackground = true;
					sender.Start();

					// Same order as the radio buttons in SendAll; one frame is expected per
					// command.
					string[] expected = { "~VersionCheck~0~NA~", "~Message~0~", "~NiceLogoff~40~", "~CancelLogoff~0~", "~ForceLogoff~5~" };
					foreach (string cmd in expected)
					{
						IPEndPoint from = null;
						string frame = Encoding.ASCII.GetString(listener.Receive(ref from));
						Assert.StartsWith("##@StoreMan:1.0" + cmd, frame);
						// The version check carries NA in place of the text, so only the other
						// four frames must end with the text typed into the form.
						if (cmd != "~VersionCheck~0~NA~")
						{
							Assert.EndsWith("): Kassa 3 sluit~", frame);
						}
					}
					// SendAll must finish within 10 seconds once all five frames have arrived.
					Assert.True(sender.Join(10000));
				}
				finally
				{
					// Unloading the domain releases the form's assembly; the temp config is
					// deleted even when an assertion fails.
					AppDomain.Unload(domain);
					File.Delete(configFile);
				}
			}
		}

		/// <summary>Chooses each command on the program's form and presses Uitvoeren.</summary>
		public class FormDriver : MarshalByRefObject
		{
			/// <summary>
			/// Sets the text and the time once, then for each radio button checks it and calls the
			/// private click handler by reflection, which has the same effect as pressing
			/// Uitvoeren.
			/// </summary>
			public void SendAll()
			{
				using (global::StoreManCmd.MainForm form = new global::StoreManCmd.MainForm())
				{
					Field<TextBox>(form, "textZenden").Text = "Kassa 3 sluit";
					Field<NumericUpDown>(form, "numTijd").Value = 40;
					MethodInfo click = form.GetType().GetMethod("butUitvoeren_Click", BindingFlags.NonPublic | BindingFlags.Instance);
					foreach (string rb in new string[] { "rbVersie", "rbTextBericht", "rbUitlogAankond", "rbUitlogAankWeg", "rbUitlogNu" })
					{
						Field<RadioButton>(form, rb).Checked = true;
						click.Invoke(form, new object[] { this, EventArgs.Empty });
					}
				}
			}

			/// <summary>
			/// Reads a private instance field by name; a name that does not exist makes GetField
			/// return null, and the call throws.
			/// </summary>
			private static T Field<T>(object form, string name)
			{
				return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			}
		}
	}
}
