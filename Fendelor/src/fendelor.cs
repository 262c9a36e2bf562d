/*
 * The StoreMan main window: an MDI container with the main menu and the status strip, both handed
 * to GlobalSettings. At load it shows the splash (database and version check), then the logon
 * until it succeeds or is cancelled, secures every menu item by its SecurityCache function id,
 * loads the plug-ins and, when NetworkCommands is on, listens on NetworkPort for the frames that
 * StoreManCmd sends: ##@StoreMan:1.0~Cmd~Secs~Text~
 */
namespace StoreManApp
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	using LORROLIO.Dynamic;
	using LORROLIO.Support;
	using LORROLIO.Support.BusinessLayer;
	using LORROLIO.Support.LORROLIOSecurityExtenderInterface;
	using LORROLIO.Support.PresentationLayer;
	using LORROLIO.Support.PresentationLayer.PI;
	using LORROLIO.Support.Tools;
	using StoreManApp.BusinessLayer;
	using StoreManApp.PresentationLayer.Forms;
	using SF = LORROLIO.Support.BusinessLayer.SecurityCache.SecurityFunctions;

	/// <summary>
	/// Plug-ins call Register while LoadPlugIns runs. They get Init after the menu merge and
	/// ShutDown in OnFormClosed.
	/// </summary>
	public class fendelor : Form, IPlugInHost
	{
		private MenuStrip mainMenu;
		private StatusStrip statusStrip;
		/// <summary>
		/// Holds each menu item's function id, set by Menu and Item. SecureMenu reads it back after
		/// each logon.
		/// </summary>
		private SecurityDescriptor securityDescriptor;
		private PopupMessageHandler popupMessages;
		private System.Windows.Forms.Timer logoffTimer;
		private PlugInAppHelper plugInHelper;
		private ArrayList plugIns = new ArrayList();
		/// <summary>
		/// Stays null unless StartListener bound the port. Closing it in OnFormClosed makes the
		/// blocking Receive in Listen throw, which ends that thread.
		/// </summary>
		private UdpClient listener;
		/// <summary>
		/// Countdown state for a network logoff. HandleCommand sets it on the UI thread, and
		/// logoffTimer_Tick counts it down.
		/// </summary>
		private int logoffSecondsLeft;
		private string logoffText;
		private ToolStripMenuItem screenNames;
		/// <summary>
		/// Kept so that Logon can disable terminal read-out when no terminal is found.
		/// </summary>
		private ToolStripMenuItem termCommunicate;

		public fendelor()
		{
			IsMdiContainer = true;
			Text = "StoreMan";
			Name = "fendelor";
			WindowState = FormWindowState.Maximized;
			securityDescriptor = new SecurityDescriptor();
			popupMessages = new PopupMessageHandler();
			logoffTimer = new System.Windows.Forms.Timer();
			// One tick per second, so logoffSecondsLeft counts seconds.
			logoffTimer.Interval = 1000;
			logoffTimer.Tick += new EventHandler(logoffTimer_Tick);

			statusStrip = new StatusStrip();
			statusStrip.Items.Add(new ToolStripStatusLabel(string.Empty));
			mainMenu = new MenuStrip();
			// Lets the plug-in helper and MDI child menus merge their items into this strip.
			mainMenu.AllowMerge = true;
			BuildMenu();
			Controls.Add(statusStrip);
			Controls.Add(mainMenu);
			MainMenuStrip = mainMenu;
		}

		private void BuildMenu()
		{
			// A function id of 0 leaves a menu outside the rights check, because SecureMenu skips
			// id 0. The menus and items built with 0 stay enabled for every user.
			ToolStripMenuItem file = Menu("&Bestand", 0,
				Item("&Wachtwoord wijzigen", SF.ADMIN_CHANGE_PASSWORD, delegate { ChangeOwnPassword(); }),
				Item("&Afmelden", SF.LOGOFF, delegate { Logoff(); }),
				Item("&Code genereren", SF.GEN_CODE, delegate { using (Form f = new CodeGenForm()) f.ShowDialog(this); }),
				Item("A&fsluiten", SF.CLOSE_APP, delegate { Close(); }));
			ToolStripMenuItem info = Menu("&Info", SF.INFO,
				Item("&Rapportencentrum", SF.INFO_REP_CENTER, delegate { ShowChild(typeof(ReportCenterForm)); }),
				Item("Artikel &zoeken", SF.INFO_SEARCH_ARTICLE, delegate { ShowChild(typeof(FormSearchSku)); }),
				Item("&Aanvuloverzicht verkopen", SF.INFO_STOCKREFILL, delegate { ShowChild(typeof(FormSalesReplenishment)); }));
			ToolStripMenuItem stock = Menu("&Voorraad", SF.STOCKINFO,
				Item("&Inventarisatie", SF.INVENTORY, delegate { ShowChild(typeof(FormInventoryMain)); }),
				Item("&Etiketten afdrukken", SF.INFO_STOCK_INFO, delegate { PrintLabels(); }));
			ToolStripMenuItem goods = Menu("&Goederenstroom", 0,
				Item("&Externe ontvangsten", SF.LEVTRANS, delegate { ShowChild(typeof(FormReceiptExtMain)); }),
				Item("&Interne ontvangsten", SF.FILTRAN_RECEIPT, delegate { ShowChild(typeof(FormReceiptIntMain)); }),
				Item("Interne &verzendingen", SF.FILTRAN_SHIP, delegate { ShowChild(typeof(FormShipmentMain)); }),
				Item("&Doorvoeropdrachten", 0, delegate { ShowChild(typeof(FormTransferReqMain)); }),
				Item("Ve&rhuur", 0, delegate { ShowChild(typeof(PresentationLayer.FormRentalMain)); }),
				Item("Verhuur&retour", 0, delegate { ShowChild(typeof(FormRentalReturnMain)); }),
				Item("Lijst openstaande verh&uur", 0, delegate { ShowChild(typeof(FormRentalReport)); }));
			ToolStripMenuItem term = Menu("&Terminal", SF.TERM,
				Item("Scan&overzicht", SF.TERM_REPORT, delegate { ShowChild(typeof(FormScanOverview)); }),
				Item("Scan&correctie", SF.TERM_CORRECT, delegate { ShowChild(typeof(FormScan2BoCorrectDocNumbers)); }),
				termCommunicate = Item("Terminals &uitlezen", SF.TERM_COMMUNICATE, delegate { ReadOutTerminals(); }));
			ToolStripMenuItem settings = Menu("I&nstellingen", SF.SETTING,
				Item("&Bedrijfsopties", SF.SETTING_ALL, delegate { using (Form f = new StoreManInst()) f.ShowDialog(this); }),
				Item("&Gebruikers", SF.SETTING_USERS, delegate { ShowChild(typeof(UserAdminForm)); }),
				Item("&Rollen", SF.SETTING_ROLES, delegate { ShowChild(typeof(RoleForm)); }),
				Item("&Schermen herstellen", SF.ADMIN_RIGHT_RESET_SCREEN_FOR_OTHER, delegate { using (Form f = new FormResetState()) f.ShowDialog(this); }));
			ToolStripMenuItem window = Menu("V&enster", SF.WINDOW,
				Item("&Trapsgewijs", SF.WINDOW_LARGE, delegate { LayoutMdi(MdiLayout.Cascade); }),
				Item("&Naast elkaar", SF.WINDOW_TILE, delegate { LayoutMdi(MdiLayout.TileVertical); }),
				Item("&Pictogrammen schikken", SF.WINDOW_SMALL, delegate { LayoutMdi(MdiLayout.ArrangeIcons); }));
			ToolStripMenuItem help = Menu("&Help", SF.HELP,
				screenNames = Item("&Schermnamen", SF.HELP_SCREENNAMES, delegate(object s, EventArgs e) {
					ToolStripMenuItem mi = (ToolStripMenuItem)s;
					mi.Checked = !mi.Checked;
					GlobalSettings.GetInstance().UpdateShowFormNames(mi.Checked);
				}),
				Item("&Over StoreMan", SF.HELP_ABOUT, delegate { using (Form f = new FrmSpash2()) f.ShowDialog(this); }));
			// The Window menu gets the list of open MDI children appended to it.
			mainMenu.MdiWindowListItem = window;
			mainMenu.Items.AddRange(new ToolStripItem[] { file, info, stock, goods, term, settings, window, help });
		}

		/// <summary>
		/// Accepts an object so both a literal 0 and an SF value convert to the stored int.
		/// </summary>
		private ToolStripMenuItem Menu(string text, object functionId, params ToolStripItem[] items)
		{
			ToolStripMenuItem menu = new ToolStripMenuItem(text);
			menu.DropDownItems.AddRange(items);
			securityDescriptor.SetSecurityDescriptor(menu, Convert.ToInt32(functionId));
			return menu;
		}

		private ToolStripMenuItem Item(string text, SF functionId, EventHandler onClick)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text, null, onClick);
			securityDescriptor.SetSecurityDescriptor(item, (int)functionId);
			return item;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			GlobalSettings settings = GlobalSettings.GetInstance();
			settings.MdiMainWindow = this;
			settings.StatusBar = statusStrip;
			// A missing FormNames setting counts as off.
			settings.UpdateShowFormNames(IsTrue(GlobalSettings.GetAppSetting("FormNames"), false));
			screenNames.Checked = settings.ShowFormNames == 1;

			using (FrmSplash splash = new FrmSplash())
			{
				if (splash.ShowDialog(this) == DialogResult.Abort)
				{
					// Close is posted to run after OnLoad has returned, not inside it.
					BeginInvoke(new MethodInvoker(Close));
					return;
				}
			}
			if (!Logon())
			{
				BeginInvoke(new MethodInvoker(Close));
				return;
			}
			// Background, plug-ins and the listener start only after a successful logon.
			ShowBackground();
			LoadPlugIns();
			if (IsTrue(GlobalSettings.GetAppSetting("NetworkCommands"), false))
			{
				StartListener();
			}
		}

		/// <summary>
		/// FormLogon closes with Retry after a wrong logon, so the same dialog, with its message,
		/// is shown again until OK or Cancel.
		/// </summary>
		private bool Logon()
		{
			DialogResult result;
			using (FormLogon logon = new FormLogon())
			{
				do
				{
					result = logon.ShowDialog(this);
				} while (result == DialogResult.Retry);
			}

			// Cancel, or any result other than OK and Retry, ends the logon as failed.
			if (result != DialogResult.OK)
			{
				return false;
			}
			SecurityCache cache = SecurityCache.GetInstance();
			GlobalSettings.GetInstance().EmployeeId = cache.EmployeeId;
			// Rights are applied to the whole menu tree on each logon, so a Logoff followed by a
			// new logon re-secures the menu for the new user.
			SecureMenu(mainMenu.Items, cache);
			// Runs after SecureMenu, which would otherwise overwrite it. Read-out stays enabled
			// only when the right is granted and at least one terminal is found.
			termCommunicate.Enabled = termCommunicate.Enabled && AvailableTerminals().Count > 0;
			GlobalSettings.GetInstance().StatusBarText = Text;
			return true;
		}

		/// <summary>
		/// Walks the tree depth first. A disabled parent still has its children processed, but they
		/// can't be reached through it. Items that are not menu items, such as separators, are
		/// skipped.
		/// </summary>
		private void SecureMenu(ToolStripItemCollection items, SecurityCache cache)
		{
			foreach (ToolStripItem item in items)
			{
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				if (menuItem == null)
				{
					continue;
				}
				int functionId = securityDescriptor.GetSecurityDescriptor(menuItem);
				if (functionId != 0)
				{
					menuItem.Enabled = cache.HasAccess2(functionId);
				}
				SecureMenu(menuItem.DropDownItems, cache);
			}
		}

		private void Logoff()
		{
			// Children are closed before the cache is invalidated. If the user cancels the new
			// logon, the whole application closes.
			foreach (Form child in MdiChildren)
			{
				child.Close();
			}
			SecurityCache.GetInstance().InvalidateCache();
			if (!Logon())
			{
				Close();
			}
		}

		private void ChangeOwnPassword()
		{
			SecurityCache cache = SecurityCache.GetInstance();
			LORROLIO.Support.DataLayer.Security user = new LORROLIO.Support.DataLayer.Security();
			// LoadByAccount loads by login name, so the logged-on user's LogName is first found by
			// scanning all employees for a matching id.
			foreach (DataRow row in user.GetUpdatableDataSet(cache.LanguageId, false).Tables["BoEmployee"].Rows)
			{
				if ((int)row["EmployeeId"] == cache.EmployeeId)
				{
					user.Account = (string)row["LogName"];
				}
			}
			user.LoadByAccount();
			using (ChangePassword dialog = new ChangePassword())
			{
				// Shows the id, last name and login, separated by ". ".
				dialog.lblGebruiker.Text = user.EmployeeId + ". " + user.LastName + ". " + user.Account;
				dialog.AskCurrentPassword = true;
				// OK is checked before the dialog closes: a refused change shows its message and
				// leaves the dialog open.
				dialog.FormClosing += delegate(object sender, FormClosingEventArgs e)
				{
					if (dialog.DialogResult != DialogResult.OK)
					{
						return;
					}
					try
					{
						// The new password text goes through GetNewPassword, and its return value
						// is what UpdateUser stores. A refused change comes back as
						// LORROLIOBusinessLogicException.
						string password = new Security().GetNewPassword(user.Account, user.Account,
							dialog.txtPasswordOld.Text, dialog.txtPasswordNew.Text, dialog.txtPasswordNew2.Text);
						new LORROLIO.Support.DataLayer.Security().UpdateUser(user.EmployeeId, user.LanguageId,
							user.LastName, user.FirstName, user.Account, password, user.EmployeeId.ToString());
						// The cache keeps the plain new text, not the value returned by
						// GetNewPassword.
						cache.Password = dialog.txtPasswordNew.Text;
					}
					catch (LORROLIOBusinessLogicException ex)
					{
						MessageBox.Show(ex.Message);
						// Cancelling the close keeps the dialog open after the message, so the
						// user can correct the fields.
						e.Cancel = true;
					}
				};
				dialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// A label job: article numbers one by one (until Annuleren or an empty number), the label
		/// options, then the job's labels as XML files in the print group's spool folder.
		/// </summary>
		private void PrintLabels()
		{
			ArrayList serials = new ArrayList();
			using (FormEnterSkuNumber enter = new FormEnterSkuNumber())
			{
				// A number that LoadBySkuNumber can't load is skipped without a message. A number
				// entered twice adds its serial twice.
				while (enter.ShowDialog(this) == DialogResult.OK && enter.SkuNumber.Length > 0)
				{
					BusinessLayer.BlSkuSerial serial = new BusinessLayer.BlSkuSerial();
					serial.SkuNumber = enter.SkuNumber;
					if (serial.LoadBySkuNumber())
						serials.Add(serial.SkuSerialId);
					// The same dialog is reused, so its field is cleared before the next number.
					enter.SkuNumber = string.Empty;
				}
			}
			if (serials.Count == 0)
				return;
			using (FormLabelPrintOptions options = new FormLabelPrintOptions())
			{
				// A print group id of -1 ends here, before any job is created.
				if (options.ShowDialog(this) != DialogResult.OK || options.PrintGroupId == -1)
					return;
				BusinessLayer.BlPrintJob job = new BusinessLayer.BlPrintJob();
				job.PrintJobEmployee = SecurityCache.GetInstance().EmployeeId;
				job.PrintJobDesc = job.Description = options.PrintDescription;
				// The auto-release flag is stored as "T" or "F".
				job.PrintJobAutorelease = options.PrintAutoRelease ? "T" : "F";
				job.PrintGroupId = options.PrintGroupId;
				// If creating the job fails, no serials are added and nothing prints.
				if (!job.CreateNew())
					return;
				foreach (int serialId in serials)
					job.AddSkuSerial(serialId, options.PrintsPerLabel);
				int[] labelTypes = options.GetSelectedLabelTypeIds();
				// The filter closes over the selected ids and ignores the label code. With types 3
				// and 7 selected, type 7 passes and type 5 is left out.
				job.LabelTypeFilter = delegate(int labelTypeId, string labelCode) { return Array.IndexOf(labelTypes, labelTypeId) >= 0; };
				using (FormPrintLabelsWithProgress progress = new FormPrintLabelsWithProgress())
				{
					progress.PrintJob = job;
					progress.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// With SingleInstanceScreens on, a screen that is already open is brought forward instead
		/// of being opened a second time.
		/// </summary>
		private void ShowChild(Type formType)
		{
			if (IsTrue(GlobalSettings.GetAppSetting("SingleInstanceScreens"), false))
			{
				foreach (Form child in MdiChildren)
				{
					// Only an exact type match counts; a subclass of formType opens a new screen.
					if (child.GetType() == formType)
					{
						child.Activate();
						return;
					}
				}
			}
			// CreateInstance needs a public parameterless constructor on formType.
			Form form = (Form)Activator.CreateInstance(formType);
			form.MdiParent = this;
			form.Show();
		}

		private static bool IsTrue(string value, bool defaultValue)
		{
			if (string.IsNullOrEmpty(value))
			{
				return defaultValue;
			}
			// FendelorConfig writes some switches as yes/no (FormNames).
			return value.ToUpper() == "TRUE" || value.ToUpper() == "YES";
		}

		/// <summary>
		/// The MDI area shows BackgroundColor (a colour name or R,G,B) and BackgroundImage drawn by
		/// BackgroundImageStyle: Standard/Scaled keep the aspect ratio, ScaledNoAspect fills the
		/// area, Tile tiles the image sized to BackgroundImageSize, TopLeft draws it as it is.
		/// </summary>
		private void ShowBackground()
		{
			// The MdiClient is the area that IsMdiContainer created. Its colour and image are set
			// here, not on the form.
			MdiClient area = null;
			foreach (Control control in Controls)
			{
				if (control is MdiClient)
				{
					area = (MdiClient)control;
				}
			}
			string color = GlobalSettings.GetAppSetting("BackgroundColor");
			string file = GlobalSettings.GetAppSetting("BackgroundImage");
			try
			{
				if (!string.IsNullOrEmpty(color))
				{
					// Accepts a colour name or "R, G, B". Bad text throws into the catch below,
					// and the image is still tried because it has its own try.
					area.BackColor = (System.Drawing.Color)new System.Drawing.ColorConverter().ConvertFromInvariantString(color);
				}
			}
			catch (Exception ex)
			{
				GlobalSettings.GetInstance().StatusBarText = ex.Message;
			}
			try
			{
				if (string.IsNullOrEmpty(file))
				{
					return;
				}
				System.Drawing.Image image = System.Drawing.Image.FromFile(file);
				// Appending string.Empty turns a missing style into "", which falls to the default
				// case, where the image is drawn unscaled at the top left.
				switch ((GlobalSettings.GetAppSetting("BackgroundImageStyle") + string.Empty).ToUpper())
				{
					case "STANDARD":
					case "SCALED":
						area.BackgroundImageLayout = ImageLayout.Zoom;
						break;
					case "SCALEDNOASPECT":
						area.BackgroundImageLayout = ImageLayout.Stretch;
						break;
					case "TILE":
						// BackgroundImageSize is "width,height": "64,48" gives a 64 by 48 tile. A
						// missing or malformed size throws, and no image is set.
						string[] size = GlobalSettings.GetAppSetting("BackgroundImageSize").Split(',');
						image = new System.Drawing.Bitmap(image, int.Parse(size[0]), int.Parse(size[1]));
						area.BackgroundImageLayout = ImageLayout.Tile;
						break;
					default:
						area.BackgroundImageLayout = ImageLayout.None;
						break;
				}
				area.BackgroundImage = image;
			}
			catch (Exception ex)
			{
				GlobalSettings.GetInstance().StatusBarText = ex.Message;
			}
		}

		#region Handheld terminals
		/// <summary>
		/// The terminals that BlHandheldTerminal.IsAvailable finds (settings and registry).
		/// </summary>
		private ArrayList AvailableTerminals()
		{
			ArrayList available = new ArrayList();
			// Fresh instances are checked on each call. The read-out uses the terminals found at
			// click time, which may differ from those found at logon.
			foreach (BlHandheldTerminal terminal in new BlHandheldTerminal[] {
				new BlTelxon(), new BlMobileScan(), new BlMobileStore(), new BlNavScan() })
			{
				if (terminal.IsAvailable())
				{
					available.Add(terminal);
				}
			}
			return available;
		}

		private void ReadOutTerminals()
		{
			foreach (BlHandheldTerminal terminal in AvailableTerminals())
			{
				terminal.LeegLezen();
			}
		}
		#endregion

		#region Plug-ins
		public string Version
		{
			get { return Application.ProductVersion; }
		}

		public bool Register(IPlugIn ipi)
		{
			plugIns.Add(ipi);
			return true;
		}

		private void LoadPlugIns()
		{
			int count;
			// A missing or non-numeric PlugInDirs loads nothing and creates no helper.
			if (!int.TryParse(GlobalSettings.GetAppSetting("PlugInDirs"), out count))
			{
				return;
			}
			plugInHelper = new PlugInAppHelper();
			plugInHelper.RealHost = this;
			plugInHelper.SharedMenu = mainMenu;
			plugInHelper.GlobalSettings = GlobalSettings.GetInstance();
			// Settings are numbered from 1: a count of 2 reads PlugInDir1 and PlugInDir2. An empty
			// entry, or a folder that does not exist, is skipped.
			for (int i = 1; i <= count; i++)
			{
				string dir = GlobalSettings.GetAppSetting("PlugInDir" + i);
				if (!string.IsNullOrEmpty(dir) && System.IO.Directory.Exists(dir))
				{
					plugInHelper.PlugInDir = dir;
					plugInHelper.LoadPlugIns(this, EventArgs.Empty);
				}
			}
			// The menu is re-merged once, after all folders. Init then runs on each plug-in
			// registered so far.
			plugInHelper.MenuReMerge();
			foreach (IPlugIn plugIn in plugIns)
			{
				plugIn.Init();
			}
		}
		#endregion

		#region Network commands
		private void StartListener()
		{
			int port;
			if (!int.TryParse(GlobalSettings.GetAppSetting("NetworkPort"), out port))
			{
				return;
			}
			try
			{
				// Binding fails with a SocketException, for example when the port is in use. The
				// message goes to the status bar, and no thread is started.
				listener = new UdpClient(port);
			}
			catch (SocketException ex)
			{
				GlobalSettings.GetInstance().StatusBarText = ex.Message;
				return;
			}
			Thread thread = new Thread(new ThreadStart(Listen));
			// A background thread doesn't keep the process alive after the window closes.
			thread.IsBackground = true;
			thread.Start();
		}

		private void Listen()
		{
			IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
			while (true)
			{
				byte[] data;
				try
				{
					// Any receive error, including the one from closing the socket, ends the loop
					// and the thread.
					data = listener.Receive(ref from);
				}
				catch (Exception)
				{
					return;
				}
				// "##@StoreMan:1.0~Message~0~Hi~" splits into five parts: header, "Message", "0",
				// "Hi" and "". A text that holds '~' is cut at its first '~'.
				string[] parts = Encoding.ASCII.GetString(data).Split('~');
				if (parts.Length >= 4 && parts[0] == "##@StoreMan:1.0" && IsHandleCreated)
				{
					// BeginInvoke moves the command to the UI thread. A frame that arrives before
					// the handle exists is dropped.
					BeginInvoke(new Action<string, string, string>(HandleCommand), parts[1], parts[2], parts[3]);
				}
			}
		}

		private void HandleCommand(string command, string seconds, string text)
		{
			int secs;
			// A seconds part that is not a number leaves secs at 0.
			int.TryParse(seconds, out secs);
			// Unknown commands are ignored. NiceLogoff and ForceLogoff act the same.
			switch (command)
			{
				case "Message":
					ShowMessage(text);
					break;
				case "VersionCheck":
					BlProgramCompatibility compatibility = new BlProgramCompatibility();
					compatibility.ACARM = new LORROLIOResourceManager(GetType().Assembly);
					ShowMessage(compatibility.IsCompatible ? text : compatibility.GetErrorMessage());
					break;
				case "NiceLogoff":
				case "ForceLogoff":
					logoffText = text;
					logoffSecondsLeft = secs;
					ShowMessage(text);
					logoffTimer.Start();
					break;
				case "CancelLogoff":
					// The count is left as it is; a later logoff command sets it again.
					logoffTimer.Stop();
					ShowMessage(text);
					break;
			}
		}

		private void ShowMessage(string text)
		{
			GlobalSettings.GetInstance().StatusBarText = text;
			popupMessages.AddMessage(text);
		}

		private void logoffTimer_Tick(object sender, EventArgs e)
		{
			// With 30 seconds, the first tick shows "29 s:" and the window closes on the 30th
			// tick. With 0 it closes on the first tick.
			logoffSecondsLeft--;
			GlobalSettings.GetInstance().StatusBarText = logoffSecondsLeft + " s: " + logoffText;
			if (logoffSecondsLeft <= 0)
			{
				logoffTimer.Stop();
				Close();
			}
		}
		#endregion

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Closing the socket stops Listen before the plug-ins are shut down.
			if (listener != null)
			{
				listener.Close();
			}
			logoffTimer.Stop();
			foreach (IPlugIn plugIn in plugIns)
			{
				plugIn.ShutDown();
			}
			base.OnFormClosed(e);
		}
	}
}
