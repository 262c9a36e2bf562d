/*
 * Reads the key/value settings of up to three XML config files in one installation folder, shows
 * them on a tabbed form and writes them back. Init finds the folder by trying the registry, then
 * fixed drive paths, then a folder dialog. It seeds the parallel lists kies, vals and cfgs with
 * defaults, and LeesConfigs merges each file's rows into them, reading the main file last so its
 * values win. The Vul* methods copy vals into the controls and the Lees* methods copy the controls
 * back into vals. Value_Changed runs the Lees* side on every edit, and Opslaan writes each file
 * from the entries flagged for it, after rotating five backups.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace FendelorConfig
{
	/// <summary>
	/// One Form subclass holds all the program's state. Main runs it, and every handler below reads
	/// and writes the same instance fields, so the setting lists, BoDir, dsConfig and the tracking
	/// flag are shared by all tabs, dialogs and the save path.
	/// </summary>
	public class FendelorConfig : System.Windows.Forms.Form
	{
		#region vars
		/// <summary>
		/// Installation folder, without a trailing backslash, used as the prefix of every config
		/// path. During the search "~" marks a folder that was not found or lacks the main config,
		/// and "" marks a cancelled folder dialog.
		/// </summary>
		private string BoDir;

		/// <summary>
		/// Relative folders that ZoekConfig appends to a drive letter and a colon. Each starts with
		/// a backslash, so the result is an absolute path.
		/// </summary>
		private string BoDirProgramFiles = "\\Program files\\LORROLIO\\Fendelor";
		/// <summary>
		/// Tried second on each drive, after BoDirProgramFiles. A hit here ends the search, so
		/// later drives are never probed.
		/// </summary>
		private string BoDirStoreman     = "\\FendeLor";
		/// <summary>
		/// Placeholder written into DsnUserId and DsnPassword when a trusted connection is chosen.
		/// It is also handed to the credentials dialog.
		/// </summary>
		private string undefinedValueString = "Undefined value";

		/// <summary>
		/// Holds the XML of the file read last. On save only its second table, the key/value rows,
		/// is rebuilt, and the first row of its first table serves as the parent of those rows.
		/// </summary>
		DataSet dsConfig = new DataSet();
		/// <summary>
		/// Container for components that are disposed with the form. toolTip1 is created inside it,
		/// so Dispose releases the tooltip too.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnSave;
		/// <summary>
		/// Status line. It shows the folder taken from the registry, or the full path of a config
		/// that was not found, and Init clears it before reading.
		/// </summary>
		private System.Windows.Forms.Label lblMelding;
		private System.Windows.Forms.DataGrid grdConfig;
		/// <summary>
		/// Read-only display of the main config path. LeesConfigs sets it only when that file
		/// exists, so after a failed load it still shows the previous path.
		/// </summary>
		private System.Windows.Forms.TextBox tbFnaam;
		private System.Windows.Forms.Button btnBrowse;
		/// <summary>
		/// One file dialog shared by the image, logo and command-file pickers. InitialDirectory and
		/// Filter stay set between uses, so each picker sets its own Filter before showing it.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog ofdConfig;
		/// <summary>
		/// One folder dialog shared by the installation-folder search and every folder picker on
		/// the tabs.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog fbdConfig;
		/// <summary>
		/// Disabled in the designer. LeesConfigs enables it only after a readable main config has
		/// been merged and every tab filled.
		/// </summary>
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpGrid;
		private System.Windows.Forms.TabPage tpDataBase;
		private System.Windows.Forms.TabPage tpTaal;
		private System.Windows.Forms.TabPage tpScanners;
		private System.Windows.Forms.TextBox tbWorkingDir;
		private System.Windows.Forms.Label lblWorkingDir;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox tbCmdProg;
		private System.Windows.Forms.Label lblCmdProg;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.TextBox tbStoreManLangResx;
		private System.Windows.Forms.TextBox tbVelriNixLangResx;
		/// <summary>
		/// Drop-down list whose items are the names in talen. VulTpTaal and LeesTpTaal translate
		/// between a selected name and the id stored in vals.
		/// </summary>
		private System.Windows.Forms.ComboBox cbTalen;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox tbServer;
		private System.Windows.Forms.TextBox tbDataBase;
		private System.Windows.Forms.TextBox tbTimeOut;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.TabPage tpRest;
		private System.Windows.Forms.TabPage tpView;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		/// <summary>
		/// Maps to the key "SingleInstanceScreens". It is distinct from ckbSingleInstance on the
		/// Other tab, which maps to "SingleInstanceApp".
		/// </summary>
		private System.Windows.Forms.CheckBox ckbSingleInstScr;
		private System.Windows.Forms.CheckBox ckbUseXPLook;
		private System.Windows.Forms.TextBox tbBackGrImage;
		private System.Windows.Forms.TextBox tbBackGrImSize;
		private System.Windows.Forms.TextBox tbBackGrColor;
		private System.Windows.Forms.CheckBox ckbSaveWindowState;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox tbFormNamesLen;
		private System.Windows.Forms.CheckBox ckbFormNames;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.GroupBox groupBox8;
		/// <summary>
		/// Its handler enables the working-directory and command controls before it tracks the
		/// change, so those fields are editable only while this box is checked.
		/// </summary>
		private System.Windows.Forms.CheckBox ckbTelxon;
		private System.Windows.Forms.TabPage tpPrinten;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.CheckBox ckbPreloadCR;
		private System.Windows.Forms.CheckBox ckbPosPrinter;
		private System.Windows.Forms.TextBox tbReportDir;
		private System.Windows.Forms.CheckBox ckbWindowsPrinter;
		private System.Windows.Forms.TextBox tbLPDir;
		private RichTextBox rtbInfoDefaultTaal;
		private RichTextBox rtbInfoLangResx;
		private RichTextBox rtbInfoViewDiv;
		private RichTextBox rtbInfoTelxon;
		private RichTextBox rtbInfoCR;
		private RichTextBox rtbInfoPrinters;
		private RichTextBox rtbInfoViewFormnames;
		private Label label21;
		private TextBox tbCrLogo;
		private RichTextBox rtbInfoScanners;
		private GroupBox groupBox1;
		private RichTextBox rtbInfoPrinters2;
		private RichTextBox rtbInfoCR3;
		private RichTextBox rtbInfoCR2;
		private RichTextBox rtbInfoBackground1;
		private RichTextBox rtbInfoBackground2;
		private RichTextBox rtbInfoBackground3;
		private RichTextBox rtbInfoBackground4;
		private RichTextBox rtbInfoViewDiv2;
		private RichTextBox rtbInfoViewDiv3;
		private Label label22;
		private Label label23;
		private Label label24;
		private Label label25;
		private Label label26;
		private TextBox tbSoundDir;
		private TextBox tbPlugInDir1;
		private RichTextBox rtbInfoSoundDir;
		private RichTextBox rtbInfoMMEvents;
		private RichTextBox rtbInfoPlugIn;
		private RichTextBox rtbInfoSingleInstance;
		private GroupBox groupBox2;
		private CheckBox ckbMMEvents;
		/// <summary>
		/// Maps to "SingleInstanceApp", stored as "true"/"false". Do not confuse it with
		/// ckbSingleInstScr on the View tab.
		/// </summary>
		private CheckBox ckbSingleInstance;
		private CheckBox ckbPlugIn;
		private GroupBox groupBox12;
		private CheckBox ckbNetworkCmd;
		private Label label27;
		private Label label28;
		private TextBox tbNetworkPort;
		private RichTextBox rtbInfoNetwork;
		/// <summary>
		/// Opens the credentials dialog for the three Dsn keys. Cred_CheckedChanged enables it only
		/// while standard authentication is selected.
		/// </summary>
		private Button btnDSNAuth;
		private Button btnCRAuth;
		private RichTextBox rtbInfoCred2;
		private RichTextBox rtbInfoDB2;
		private RichTextBox rtbInfoDB;
		private GroupBox groupBox11;
		private Label label9;
		/// <summary>
		/// Acts as Undo. It is disabled by the designer and after every load or save, and enabled
		/// by each tracked edit or changed credentials dialog.
		/// </summary>
		private Button btnReloadConfig;
		private CheckBox ckbMobileScan;
		private CheckBox ckbMobileStore;
		private ColorDialog colorDialog1; // To choose background color
		private Button btnKiesKleur;
		private Button btnBrowseSoundDir;
		private Button btnBrowseBGImage;
		private Button btnBrowseLPDir;
		private Button btnBrowseLogo;
		private Button btnBrowseReportDir;
		private Button btnBrowseTelxonProg;
		private Button btnBrowsePlugInDir;
		private Button btnBrowseTelxonDir;
		/// <summary>
		/// Init fills it with five style names. VulTpView selects one by matching the stored text
		/// without regard to case.
		/// </summary>
		private ComboBox cbBackGrImStyle;
		/// <summary>
		/// rbEmbCred and rbStandardAuth share Cred_CheckedChanged and together stand for the single
		/// key "UseEmbeddedCredentials".
		/// </summary>
		private RadioButton rbEmbCred;
		private RadioButton rbStandardAuth;
		private Label lblCR;
		private Label lblDSN;
		private RichTextBox rtbInfoCred;
		private TabPage tpScan2Bo;
		private TextBox tbMobileImportFile;
		private Label label7;
		/// <summary>
		/// Its handler moves focus to whichever text box the choice makes relevant, then tracks the
		/// change.
		/// </summary>
		private CheckBox ckbUseMobileRegistry;
		private CheckBox ckbImportMobileXFiles;
		private CheckBox ckbImportTelxonFiles;
		private TextBox tbPostProcFile;
		private Label label32;
		private TextBox tbScan2BoPostProc;
		private Label label31;
		private TextBox tbPostProcessor;
		private Label label30;
		private TextBox tbTelxonImportFile;
		private Label label29;
		private TextBox tbRegEntry;
		private Label label8;
		private RichTextBox rtbRegistry;
		private GroupBox groupBox13;
		private RichTextBox rtbRegEntry;
		private RichTextBox rtbMobileImportFile;
		private CheckBox ckbAutoCloseOnError;
		private GroupBox groupBox14;
		private CheckBox ckbAutoCloseOnSuccess;
		private RichTextBox rtbTelxon;
		private RichTextBox rtbAutoClose;
		private TabPage tpSelledor;
		private CheckBox ckbKillAppOnException;
		private CheckBox ckbIgnoreDebugErrors;
		private CheckBox ckbDisplayDialog;
		private CheckBox ckbLogToFile;
		private CheckBox ckbLogToEventLog;
		private CheckBox ckbEmailScreenshot;
		private CheckBox ckbTakeScreenshot;
		private CheckBox ckbSendEmail;
		private GroupBox groupBox15;
		private TextBox tbEMailServer;
		private TextBox tbEmailTo;
		private Label label34;
		private Label label33;
		/// <summary>
		/// LeesTpSelledor stores this value when the EmailTo box is left blank, and VulTpSelledor
		/// shows a stored value equal to it as blank.
		/// </summary>
		private const string DefaultEmailTo = "helpdesk@vendor.example";
		/// <summary>
		/// Plays the same blank-means-default role for the EMailServer key.
		/// </summary>
		private const string DefaultEMailServer = "mail.vendor.example";
		private RichTextBox rtbIgnoreDebugErrors;
		private RichTextBox rtbDisplayDialog;
		private RichTextBox rtbLogToFile;
		private RichTextBox rtbEmailScreenshot;
		private RichTextBox rtbLogToEventLog;
		private RichTextBox rtbTakeScreenshot;
		private RichTextBox rtbKillAppOnException;
		private RichTextBox rtbSendEmail;
		private RichTextBox rtbEmailTo;
		private RichTextBox rtbEMailServer;

		/// <summary>
		/// Identifies the three config files. TypeProps turns each member into a file name and a
		/// flag bit: slix 1, s2b 2, s2bpp 4.
		/// </summary>
		enum types
		{
			/// <summary>
			/// TypeProps assigns each member's bit explicitly, so reordering these members does not
			/// change the masks.
			/// </summary>
			slix,
			s2b,
			s2bpp
		}

		// Corresponding config-file types
		private string Cfg    = "Fendelor.exe.config";
		/// <summary>
		/// ZoekS2BConfigs reports the Scan2Bo files present only when both of these files exist in
		/// BoDir.
		/// </summary>
		private string CfgS2B = "Scan2Bo.exe.config";
		/// <summary>
		/// This file receives the mask-4 keys together with every mask-7 shared key when it is
		/// saved.
		/// </summary>
		private string CfgS2Bpp = "Scan2BoPostProc.exe.config";

		/// <summary>
		/// kies, vals and cfgs are parallel lists. Entry i holds a setting key, its value as text,
		/// and a bit mask of the files that carry it (1 main, 2 CfgS2B, 4 CfgS2Bpp, so 7 means all
		/// three). Entries are only ever added, never removed, so an index found with kies.IndexOf
		/// stays valid for the life of the form.
		/// </summary>
		private System.Collections.ArrayList kies;
		/// <summary>
		/// Values are kept as text, exactly as read or typed. Check boxes are converted to
		/// "true"/"false" or "yes"/"no" depending on the key.
		/// </summary>
		private System.Collections.ArrayList vals;
		/// <summary>
		/// Each element is a boxed int. LeesConfig ORs a file's bit into it, and DsOpnieuwVullen
		/// tests it with AND.
		/// </summary>
		private System.Collections.ArrayList cfgs;
		private ToolTip toolTip1;
		/// <summary>
		/// taalIds and talen are parallel lists. The combo shows the name from talen, and the
		/// config stores the id at the same index.
		/// </summary>
		private System.Collections.ArrayList taalIds;
		/// <summary>
		/// Display names. Their order must match taalIds, because the two lists are linked only by
		/// index.
		/// </summary>
		private System.Collections.ArrayList talen;
		/// <summary>
		/// Guards Value_Changed, so that filling controls from vals neither copies them straight
		/// back nor marks the form as changed.
		/// </summary>
		private bool Value_Changed_Enabled = false;
		/// <summary>
		/// True when both Scan2Bo config files exist in BoDir. It decides whether those files are
		/// read, whether their tab is shown, and whether they are saved.
		/// </summary>
		private bool Scan2BoAanwezig = false;

		#endregion vars

		/// <summary>
		/// Builds the designer controls, then the language table that VulTpTaal and LeesTpTaal use
		/// in both directions.
		/// </summary>
		public FendelorConfig()
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
			// create Language-arrays
			talen = new ArrayList();
			// The lists are filled in step, one Add pair per line, so a name's index equals its
			// id's index.
			taalIds = new ArrayList();
			// Index 0 is the fallback both ways. An unknown stored id shows the first name, and an
			// empty selection saves the first id.
			talen.Add("Dutch");    taalIds.Add("1043");
			talen.Add("English");  taalIds.Add("1033");
			talen.Add("French");   taalIds.Add("1036");
			talen.Add("German");   taalIds.Add("1031");
			talen.Add("Spanish");  taalIds.Add("3082");

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a managed dispose releases the container. The child controls are disposed by
			// the base Form through its Controls collection.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Always called, so the base class does its own cleanup on both the dispose and
			// finalizer paths.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.lblMelding = new System.Windows.Forms.Label();
			this.grdConfig = new System.Windows.Forms.DataGrid();
			this.tbFnaam = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.ofdConfig = new System.Windows.Forms.OpenFileDialog();
			this.fbdConfig = new System.Windows.Forms.FolderBrowserDialog();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpDataBase = new System.Windows.Forms.TabPage();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.tbTimeOut = new System.Windows.Forms.TextBox();
			this.tbDataBase = new System.Windows.Forms.TextBox();
			this.tbServer = new System.Windows.Forms.TextBox();
			this.rtbInfoDB2 = new System.Windows.Forms.RichTextBox();
			this.rtbInfoDB = new System.Windows.Forms.RichTextBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.rbStandardAuth = new System.Windows.Forms.RadioButton();
			this.rbEmbCred = new System.Windows.Forms.RadioButton();
			this.rtbInfoCred2 = new System.Windows.Forms.RichTextBox();
			this.btnCRAuth = new System.Windows.Forms.Button();
			this.lblCR = new System.Windows.Forms.Label();
			this.lblDSN = new System.Windows.Forms.Label();
			this.btnDSNAuth = new System.Windows.Forms.Button();
			this.rtbInfoCred = new System.Windows.Forms.RichTextBox();
			this.tpTaal = new System.Windows.Forms.TabPage();
			this.rtbInfoDefaultTaal = new System.Windows.Forms.RichTextBox();
			this.cbTalen = new System.Windows.Forms.ComboBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.tbVelriNixLangResx = new System.Windows.Forms.TextBox();
			this.tbStoreManLangResx = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.rtbInfoLangResx = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tpPrinten = new System.Windows.Forms.TabPage();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.btnBrowseLPDir = new System.Windows.Forms.Button();
			this.rtbInfoPrinters2 = new System.Windows.Forms.RichTextBox();
			this.rtbInfoPrinters = new System.Windows.Forms.RichTextBox();
			this.tbLPDir = new System.Windows.Forms.TextBox();
			this.ckbWindowsPrinter = new System.Windows.Forms.CheckBox();
			this.label20 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.ckbPosPrinter = new System.Windows.Forms.CheckBox();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.btnBrowseLogo = new System.Windows.Forms.Button();
			this.btnBrowseReportDir = new System.Windows.Forms.Button();
			this.rtbInfoCR2 = new System.Windows.Forms.RichTextBox();
			this.rtbInfoCR3 = new System.Windows.Forms.RichTextBox();
			this.tbCrLogo = new System.Windows.Forms.TextBox();
			this.label21 = new System.Windows.Forms.Label();
			this.rtbInfoCR = new System.Windows.Forms.RichTextBox();
			this.ckbPreloadCR = new System.Windows.Forms.CheckBox();
			this.tbReportDir = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.tpView = new System.Windows.Forms.TabPage();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.rtbInfoViewDiv3 = new System.Windows.Forms.RichTextBox();
			this.rtbInfoViewDiv2 = new System.Windows.Forms.RichTextBox();
			this.ckbSaveWindowState = new System.Windows.Forms.CheckBox();
			this.ckbSingleInstScr = new System.Windows.Forms.CheckBox();
			this.ckbUseXPLook = new System.Windows.Forms.CheckBox();
			this.rtbInfoViewDiv = new System.Windows.Forms.RichTextBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.label18 = new System.Windows.Forms.Label();
			this.tbFormNamesLen = new System.Windows.Forms.TextBox();
			this.ckbFormNames = new System.Windows.Forms.CheckBox();
			this.label17 = new System.Windows.Forms.Label();
			this.rtbInfoViewFormnames = new System.Windows.Forms.RichTextBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.cbBackGrImStyle = new System.Windows.Forms.ComboBox();
			this.btnKiesKleur = new System.Windows.Forms.Button();
			this.btnBrowseBGImage = new System.Windows.Forms.Button();
			this.rtbInfoBackground4 = new System.Windows.Forms.RichTextBox();
			this.rtbInfoBackground3 = new System.Windows.Forms.RichTextBox();
			this.rtbInfoBackground2 = new System.Windows.Forms.RichTextBox();
			this.rtbInfoBackground1 = new System.Windows.Forms.RichTextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.tbBackGrColor = new System.Windows.Forms.TextBox();
			this.tbBackGrImSize = new System.Windows.Forms.TextBox();
			this.tbBackGrImage = new System.Windows.Forms.TextBox();
			this.tpScanners = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ckbMobileScan = new System.Windows.Forms.CheckBox();
			this.ckbTelxon = new System.Windows.Forms.CheckBox();
			this.ckbMobileStore = new System.Windows.Forms.CheckBox();
			this.rtbInfoScanners = new System.Windows.Forms.RichTextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btnBrowseTelxonProg = new System.Windows.Forms.Button();
			this.btnBrowseTelxonDir = new System.Windows.Forms.Button();
			this.rtbInfoTelxon = new System.Windows.Forms.RichTextBox();
			this.tbWorkingDir = new System.Windows.Forms.TextBox();
			this.tbCmdProg = new System.Windows.Forms.TextBox();
			this.lblWorkingDir = new System.Windows.Forms.Label();
			this.lblCmdProg = new System.Windows.Forms.Label();
			this.tpRest = new System.Windows.Forms.TabPage();
			this.btnBrowseSoundDir = new System.Windows.Forms.Button();
			this.groupBox12 = new System.Windows.Forms.GroupBox();
			this.ckbNetworkCmd = new System.Windows.Forms.CheckBox();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.tbNetworkPort = new System.Windows.Forms.TextBox();
			this.rtbInfoNetwork = new System.Windows.Forms.RichTextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnBrowsePlugInDir = new System.Windows.Forms.Button();
			this.ckbPlugIn = new System.Windows.Forms.CheckBox();
			this.label24 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.tbPlugInDir1 = new System.Windows.Forms.TextBox();
			this.rtbInfoPlugIn = new System.Windows.Forms.RichTextBox();
			this.rtbInfoSingleInstance = new System.Windows.Forms.RichTextBox();
			this.rtbInfoMMEvents = new System.Windows.Forms.RichTextBox();
			this.rtbInfoSoundDir = new System.Windows.Forms.RichTextBox();
			this.ckbSingleInstance = new System.Windows.Forms.CheckBox();
			this.ckbMMEvents = new System.Windows.Forms.CheckBox();
			this.tbSoundDir = new System.Windows.Forms.TextBox();
			this.label26 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.tpGrid = new System.Windows.Forms.TabPage();
			this.tpSelledor = new System.Windows.Forms.TabPage();
			this.rtbKillAppOnException = new System.Windows.Forms.RichTextBox();
			this.rtbIgnoreDebugErrors = new System.Windows.Forms.RichTextBox();
			this.rtbDisplayDialog = new System.Windows.Forms.RichTextBox();
			this.rtbLogToFile = new System.Windows.Forms.RichTextBox();
			this.rtbEmailScreenshot = new System.Windows.Forms.RichTextBox();
			this.rtbLogToEventLog = new System.Windows.Forms.RichTextBox();
			this.rtbTakeScreenshot = new System.Windows.Forms.RichTextBox();
			this.rtbSendEmail = new System.Windows.Forms.RichTextBox();
			this.groupBox15 = new System.Windows.Forms.GroupBox();
			this.rtbEMailServer = new System.Windows.Forms.RichTextBox();
			this.rtbEmailTo = new System.Windows.Forms.RichTextBox();
			this.tbEMailServer = new System.Windows.Forms.TextBox();
			this.label33 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.tbEmailTo = new System.Windows.Forms.TextBox();
			this.ckbKillAppOnException = new System.Windows.Forms.CheckBox();
			this.ckbIgnoreDebugErrors = new System.Windows.Forms.CheckBox();
			this.ckbDisplayDialog = new System.Windows.Forms.CheckBox();
			this.ckbLogToFile = new System.Windows.Forms.CheckBox();
			this.ckbLogToEventLog = new System.Windows.Forms.CheckBox();
			this.ckbEmailScreenshot = new System.Windows.Forms.CheckBox();
			this.ckbTakeScreenshot = new System.Windows.Forms.CheckBox();
			this.ckbSendEmail = new System.Windows.Forms.CheckBox();
			this.tpScan2Bo = new System.Windows.Forms.TabPage();
			this.rtbAutoClose = new System.Windows.Forms.RichTextBox();
			this.ckbAutoCloseOnSuccess = new System.Windows.Forms.CheckBox();
			this.ckbAutoCloseOnError = new System.Windows.Forms.CheckBox();
			this.groupBox14 = new System.Windows.Forms.GroupBox();
			this.ckbUseMobileRegistry = new System.Windows.Forms.CheckBox();
			this.ckbImportMobileXFiles = new System.Windows.Forms.CheckBox();
			this.rtbRegEntry = new System.Windows.Forms.RichTextBox();
			this.tbRegEntry = new System.Windows.Forms.TextBox();
			this.rtbMobileImportFile = new System.Windows.Forms.RichTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.rtbRegistry = new System.Windows.Forms.RichTextBox();
			this.tbMobileImportFile = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.groupBox13 = new System.Windows.Forms.GroupBox();
			this.rtbTelxon = new System.Windows.Forms.RichTextBox();
			this.tbPostProcFile = new System.Windows.Forms.TextBox();
			this.tbTelxonImportFile = new System.Windows.Forms.TextBox();
			this.tbPostProcessor = new System.Windows.Forms.TextBox();
			this.tbScan2BoPostProc = new System.Windows.Forms.TextBox();
			this.label32 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.ckbImportTelxonFiles = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.btnReloadConfig = new System.Windows.Forms.Button();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.grdConfig)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tpDataBase.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tpTaal.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tpPrinten.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.tpView.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.tpScanners.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tpRest.SuspendLayout();
			this.groupBox12.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tpGrid.SuspendLayout();
			this.tpSelledor.SuspendLayout();
			this.groupBox15.SuspendLayout();
			this.tpScan2Bo.SuspendLayout();
			this.groupBox14.SuspendLayout();
			this.groupBox13.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.BackColor = System.Drawing.Color.AliceBlue;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(650, 392);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(61, 23);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = false;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.BackColor = System.Drawing.Color.AliceBlue;
			this.btnSave.Location = new System.Drawing.Point(579, 392);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(61, 23);
			this.btnSave.TabIndex = 0;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = false;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// lblMelding
			// 
			this.lblMelding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblMelding.Location = new System.Drawing.Point(8, 392);
			this.lblMelding.Name = "lblMelding";
			this.lblMelding.Size = new System.Drawing.Size(215, 23);
			this.lblMelding.TabIndex = 3;
			// 
			// grdConfig
			// 
			this.grdConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grdConfig.BackColor = System.Drawing.Color.AliceBlue;
			this.grdConfig.DataMember = "";
			this.grdConfig.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdConfig.Location = new System.Drawing.Point(0, 0);
			this.grdConfig.Name = "grdConfig";
			this.grdConfig.Size = new System.Drawing.Size(442, 295);
			this.grdConfig.TabIndex = 5;
			this.grdConfig.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdConfig_KeyDown);
			// 
			// tbFnaam
			// 
			this.tbFnaam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFnaam.BackColor = System.Drawing.SystemColors.HighlightText;
			this.tbFnaam.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbFnaam.Location = new System.Drawing.Point(72, 8);
			this.tbFnaam.Name = "tbFnaam";
			this.tbFnaam.ReadOnly = true;
			this.tbFnaam.Size = new System.Drawing.Size(293, 20);
			this.tbFnaam.TabIndex = 3;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBrowse.BackColor = System.Drawing.Color.AliceBlue;
			this.btnBrowse.Location = new System.Drawing.Point(367, 6);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(63, 23);
			this.btnBrowse.TabIndex = 4;
			this.btnBrowse.Text = "Browse";
			this.btnBrowse.UseVisualStyleBackColor = false;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControl1.Controls.Add(this.tpDataBase);
			this.tabControl1.Controls.Add(this.tpTaal);
			this.tabControl1.Controls.Add(this.tpPrinten);
			this.tabControl1.Controls.Add(this.tpView);
			this.tabControl1.Controls.Add(this.tpScanners);
			this.tabControl1.Controls.Add(this.tpRest);
			this.tabControl1.Controls.Add(this.tpGrid);
			this.tabControl1.Controls.Add(this.tpSelledor);
			this.tabControl1.Controls.Add(this.tpScan2Bo);
			this.tabControl1.Enabled = false;
			this.tabControl1.Location = new System.Drawing.Point(0, 48);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.ShowToolTips = true;
			this.tabControl1.Size = new System.Drawing.Size(716, 325);
			this.tabControl1.TabIndex = 2;
			// 
			// tpDataBase
			// 
			this.tpDataBase.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.tpDataBase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpDataBase.Controls.Add(this.groupBox11);
			this.tpDataBase.Controls.Add(this.groupBox5);
			this.tpDataBase.Location = new System.Drawing.Point(4, 25);
			this.tpDataBase.Name = "tpDataBase";
			this.tpDataBase.Size = new System.Drawing.Size(708, 296);
			this.tpDataBase.TabIndex = 1;
			this.tpDataBase.Text = "Database";
			this.tpDataBase.UseVisualStyleBackColor = true;
			// 
			// groupBox11
			// 
			this.groupBox11.Controls.Add(this.label5);
			this.groupBox11.Controls.Add(this.label4);
			this.groupBox11.Controls.Add(this.label6);
			this.groupBox11.Controls.Add(this.tbTimeOut);
			this.groupBox11.Controls.Add(this.tbDataBase);
			this.groupBox11.Controls.Add(this.tbServer);
			this.groupBox11.Controls.Add(this.rtbInfoDB2);
			this.groupBox11.Controls.Add(this.rtbInfoDB);
			this.groupBox11.Location = new System.Drawing.Point(4, 10);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(702, 100);
			this.groupBox11.TabIndex = 26;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "Database";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 44);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(104, 23);
			this.label5.TabIndex = 1;
			this.label5.Text = "DataBase";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(7, 19);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(104, 23);
			this.label4.TabIndex = 0;
			this.label4.Text = "Servername";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(9, 68);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(104, 23);
			this.label6.TabIndex = 2;
			this.label6.Text = "DataBase Timeout";
			// 
			// tbTimeOut
			// 
			this.tbTimeOut.Location = new System.Drawing.Point(115, 67);
			this.tbTimeOut.Name = "tbTimeOut";
			this.tbTimeOut.Size = new System.Drawing.Size(44, 20);
			this.tbTimeOut.TabIndex = 7;
			this.tbTimeOut.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tbDataBase
			// 
			this.tbDataBase.Location = new System.Drawing.Point(115, 43);
			this.tbDataBase.Name = "tbDataBase";
			this.tbDataBase.Size = new System.Drawing.Size(208, 20);
			this.tbDataBase.TabIndex = 6;
			this.tbDataBase.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tbServer
			// 
			this.tbServer.Location = new System.Drawing.Point(115, 18);
			this.tbServer.Name = "tbServer";
			this.tbServer.Size = new System.Drawing.Size(208, 20);
			this.tbServer.TabIndex = 5;
			this.tbServer.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// rtbInfoDB2
			// 
			this.rtbInfoDB2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoDB2.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoDB2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoDB2.Location = new System.Drawing.Point(332, 64);
			this.rtbInfoDB2.Name = "rtbInfoDB2";
			this.rtbInfoDB2.ReadOnly = true;
			this.rtbInfoDB2.Size = new System.Drawing.Size(367, 30);
			this.rtbInfoDB2.TabIndex = 25;
			this.rtbInfoDB2.Text = "";
			// 
			// rtbInfoDB
			// 
			this.rtbInfoDB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoDB.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoDB.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoDB.Location = new System.Drawing.Point(332, 17);
			this.rtbInfoDB.Name = "rtbInfoDB";
			this.rtbInfoDB.ReadOnly = true;
			this.rtbInfoDB.Size = new System.Drawing.Size(367, 46);
			this.rtbInfoDB.TabIndex = 24;
			this.rtbInfoDB.Text = "";
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.rbStandardAuth);
			this.groupBox5.Controls.Add(this.rbEmbCred);
			this.groupBox5.Controls.Add(this.rtbInfoCred2);
			this.groupBox5.Controls.Add(this.btnCRAuth);
			this.groupBox5.Controls.Add(this.lblCR);
			this.groupBox5.Controls.Add(this.lblDSN);
			this.groupBox5.Controls.Add(this.btnDSNAuth);
			this.groupBox5.Controls.Add(this.rtbInfoCred);
			this.groupBox5.Location = new System.Drawing.Point(4, 115);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(702, 134);
			this.groupBox5.TabIndex = 19;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Credentials";
			// 
			// rbStandardAuth
			// 
			this.rbStandardAuth.Location = new System.Drawing.Point(10, 43);
			this.rbStandardAuth.Name = "rbStandardAuth";
			this.rbStandardAuth.Size = new System.Drawing.Size(159, 24);
			this.rbStandardAuth.TabIndex = 32;
			this.rbStandardAuth.Text = "Standard authentication";
			this.rbStandardAuth.CheckedChanged += new System.EventHandler(this.Cred_CheckedChanged);
			// 
			// rbEmbCred
			// 
			this.rbEmbCred.Location = new System.Drawing.Point(10, 20);
			this.rbEmbCred.Name = "rbEmbCred";
			this.rbEmbCred.Size = new System.Drawing.Size(159, 24);
			this.rbEmbCred.TabIndex = 31;
			this.rbEmbCred.Text = "Use embedded credentials";
			this.rbEmbCred.CheckedChanged += new System.EventHandler(this.Cred_CheckedChanged);
			// 
			// rtbInfoCred2
			// 
			this.rtbInfoCred2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoCred2.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoCred2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoCred2.Location = new System.Drawing.Point(223, 97);
			this.rtbInfoCred2.Name = "rtbInfoCred2";
			this.rtbInfoCred2.ReadOnly = true;
			this.rtbInfoCred2.Size = new System.Drawing.Size(476, 30);
			this.rtbInfoCred2.TabIndex = 30;
			this.rtbInfoCred2.Text = "";
			// 
			// btnCRAuth
			// 
			this.btnCRAuth.BackColor = System.Drawing.Color.AliceBlue;
			this.btnCRAuth.Location = new System.Drawing.Point(121, 99);
			this.btnCRAuth.Name = "btnCRAuth";
			this.btnCRAuth.Size = new System.Drawing.Size(84, 23);
			this.btnCRAuth.TabIndex = 29;
			this.btnCRAuth.Text = "Authentication";
			this.btnCRAuth.UseVisualStyleBackColor = false;
			this.btnCRAuth.Click += new System.EventHandler(this.btnCRAuth_Click);
			// 
			// lblCR
			// 
			this.lblCR.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.lblCR.Location = new System.Drawing.Point(38, 99);
			this.lblCR.Name = "lblCR";
			this.lblCR.Size = new System.Drawing.Size(84, 23);
			this.lblCR.TabIndex = 28;
			this.lblCR.Text = "Crystal Reports";
			this.lblCR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDSN
			// 
			this.lblDSN.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.lblDSN.Location = new System.Drawing.Point(38, 73);
			this.lblDSN.Name = "lblDSN";
			this.lblDSN.Size = new System.Drawing.Size(84, 23);
			this.lblDSN.TabIndex = 27;
			this.lblDSN.Text = "DSN";
			this.lblDSN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnDSNAuth
			// 
			this.btnDSNAuth.BackColor = System.Drawing.Color.AliceBlue;
			this.btnDSNAuth.Location = new System.Drawing.Point(121, 73);
			this.btnDSNAuth.Name = "btnDSNAuth";
			this.btnDSNAuth.Size = new System.Drawing.Size(84, 23);
			this.btnDSNAuth.TabIndex = 26;
			this.btnDSNAuth.Text = "Authentication";
			this.btnDSNAuth.UseVisualStyleBackColor = false;
			this.btnDSNAuth.Click += new System.EventHandler(this.btnDSNAuth_Click);
			// 
			// rtbInfoCred
			// 
			this.rtbInfoCred.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoCred.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoCred.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoCred.Location = new System.Drawing.Point(223, 66);
			this.rtbInfoCred.Name = "rtbInfoCred";
			this.rtbInfoCred.ReadOnly = true;
			this.rtbInfoCred.Size = new System.Drawing.Size(476, 30);
			this.rtbInfoCred.TabIndex = 25;
			this.rtbInfoCred.Text = "";
			// 
			// tpTaal
			// 
			this.tpTaal.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.tpTaal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpTaal.Controls.Add(this.rtbInfoDefaultTaal);
			this.tpTaal.Controls.Add(this.cbTalen);
			this.tpTaal.Controls.Add(this.groupBox4);
			this.tpTaal.Controls.Add(this.label1);
			this.tpTaal.Location = new System.Drawing.Point(4, 25);
			this.tpTaal.Name = "tpTaal";
			this.tpTaal.Size = new System.Drawing.Size(708, 296);
			this.tpTaal.TabIndex = 3;
			this.tpTaal.Text = "Language";
			this.tpTaal.UseVisualStyleBackColor = true;
			// 
			// rtbInfoDefaultTaal
			// 
			this.rtbInfoDefaultTaal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoDefaultTaal.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoDefaultTaal.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoDefaultTaal.Location = new System.Drawing.Point(352, 15);
			this.rtbInfoDefaultTaal.Name = "rtbInfoDefaultTaal";
			this.rtbInfoDefaultTaal.ReadOnly = true;
			this.rtbInfoDefaultTaal.Size = new System.Drawing.Size(346, 29);
			this.rtbInfoDefaultTaal.TabIndex = 25;
			this.rtbInfoDefaultTaal.Text = "";
			// 
			// cbTalen
			// 
			this.cbTalen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTalen.Location = new System.Drawing.Point(101, 15);
			this.cbTalen.Name = "cbTalen";
			this.cbTalen.Size = new System.Drawing.Size(121, 21);
			this.cbTalen.TabIndex = 4;
			this.cbTalen.SelectedIndexChanged += new System.EventHandler(this.Value_Changed);
			// 
			// groupBox4
			// 
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox4.Controls.Add(this.tbVelriNixLangResx);
			this.groupBox4.Controls.Add(this.tbStoreManLangResx);
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Controls.Add(this.rtbInfoLangResx);
			this.groupBox4.Location = new System.Drawing.Point(4, 70);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(697, 100);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Recources";
			// 
			// tbVelriNixLangResx
			// 
			this.tbVelriNixLangResx.Location = new System.Drawing.Point(97, 60);
			this.tbVelriNixLangResx.Name = "tbVelriNixLangResx";
			this.tbVelriNixLangResx.Size = new System.Drawing.Size(241, 20);
			this.tbVelriNixLangResx.TabIndex = 4;
			this.tbVelriNixLangResx.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tbStoreManLangResx
			// 
			this.tbStoreManLangResx.Location = new System.Drawing.Point(97, 25);
			this.tbStoreManLangResx.Name = "tbStoreManLangResx";
			this.tbStoreManLangResx.Size = new System.Drawing.Size(241, 20);
			this.tbStoreManLangResx.TabIndex = 3;
			this.tbStoreManLangResx.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "StoreManLang";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(10, 57);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "VelriNix";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rtbInfoLangResx
			// 
			this.rtbInfoLangResx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoLangResx.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoLangResx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoLangResx.Location = new System.Drawing.Point(348, 25);
			this.rtbInfoLangResx.Name = "rtbInfoLangResx";
			this.rtbInfoLangResx.ReadOnly = true;
			this.rtbInfoLangResx.Size = new System.Drawing.Size(345, 53);
			this.rtbInfoLangResx.TabIndex = 26;
			this.rtbInfoLangResx.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(14, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(91, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Default language";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tpPrinten
			// 
			this.tpPrinten.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.tpPrinten.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpPrinten.Controls.Add(this.groupBox10);
			this.tpPrinten.Controls.Add(this.groupBox9);
			this.tpPrinten.Location = new System.Drawing.Point(4, 25);
			this.tpPrinten.Name = "tpPrinten";
			this.tpPrinten.Size = new System.Drawing.Size(708, 296);
			this.tpPrinten.TabIndex = 2;
			this.tpPrinten.Text = "Printing";
			this.tpPrinten.UseVisualStyleBackColor = true;
			// 
			// groupBox10
			// 
			this.groupBox10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox10.Controls.Add(this.btnBrowseLPDir);
			this.groupBox10.Controls.Add(this.rtbInfoPrinters2);
			this.groupBox10.Controls.Add(this.rtbInfoPrinters);
			this.groupBox10.Controls.Add(this.tbLPDir);
			this.groupBox10.Controls.Add(this.ckbWindowsPrinter);
			this.groupBox10.Controls.Add(this.label20);
			this.groupBox10.Controls.Add(this.label19);
			this.groupBox10.Controls.Add(this.label16);
			this.groupBox10.Controls.Add(this.ckbPosPrinter);
			this.groupBox10.Location = new System.Drawing.Point(4, 139);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(700, 116);
			this.groupBox10.TabIndex = 1;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "Printers";
			// 
			// btnBrowseLPDir
			// 
			this.btnBrowseLPDir.BackColor = System.Drawing.Color.AliceBlue;
			this.btnBrowseLPDir.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBrowseLPDir.Location = new System.Drawing.Point(392, 85);
			this.btnBrowseLPDir.Name = "btnBrowseLPDir";
			this.btnBrowseLPDir.Size = new System.Drawing.Size(25, 22);
			this.btnBrowseLPDir.TabIndex = 31;
			this.btnBrowseLPDir.Text = "...";
			this.btnBrowseLPDir.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnBrowseLPDir.UseVisualStyleBackColor = false;
			this.btnBrowseLPDir.Click += new System.EventHandler(this.btnBrowseLPDir_Click);
			// 
			// rtbInfoPrinters2
			// 
			this.rtbInfoPrinters2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoPrinters2.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoPrinters2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoPrinters2.Location = new System.Drawing.Point(420, 85);
			this.rtbInfoPrinters2.Name = "rtbInfoPrinters2";
			this.rtbInfoPrinters2.ReadOnly = true;
			this.rtbInfoPrinters2.Size = new System.Drawing.Size(276, 29);
			this.rtbInfoPrinters2.TabIndex = 29;
			this.rtbInfoPrinters2.Text = "";
			// 
			// rtbInfoPrinters
			// 
			this.rtbInfoPrinters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoPrinters.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoPrinters.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoPrinters.Location = new System.Drawing.Point(420, 20);
			this.rtbInfoPrinters.Name = "rtbInfoPrinters";
			this.rtbInfoPrinters.ReadOnly = true;
			this.rtbInfoPrinters.Size = new System.Drawing.Size(276, 64);
			this.rtbInfoPrinters.TabIndex = 28;
			this.rtbInfoPrinters.Text = "";
			// 
			// tbLPDir
			// 
			this.tbLPDir.Location = new System.Drawing.Point(99, 85);
			this.tbLPDir.Name = "tbLPDir";
			this.tbLPDir.Size = new System.Drawing.Size(290, 20);
			this.tbLPDir.TabIndex = 6;
			this.tbLPDir.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbWindowsPrinter
			// 
			this.ckbWindowsPrinter.Location = new System.Drawing.Point(99, 47);
			this.ckbWindowsPrinter.Name = "ckbWindowsPrinter";
			this.ckbWindowsPrinter.Size = new System.Drawing.Size(23, 24);
			this.ckbWindowsPrinter.TabIndex = 5;
			this.ckbWindowsPrinter.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(9, 85);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(86, 23);
			this.label20.TabIndex = 4;
			this.label20.Text = "LPDir";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(9, 48);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(86, 23);
			this.label19.TabIndex = 3;
			this.label19.Text = "Windowsprinter";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(9, 23);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(86, 23);
			this.label16.TabIndex = 2;
			this.label16.Text = "Pos printer";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ckbPosPrinter
			// 
			this.ckbPosPrinter.Location = new System.Drawing.Point(99, 22);
			this.ckbPosPrinter.Name = "ckbPosPrinter";
			this.ckbPosPrinter.Size = new System.Drawing.Size(23, 24);
			this.ckbPosPrinter.TabIndex = 4;
			this.ckbPosPrinter.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// groupBox9
			// 
			this.groupBox9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox9.Controls.Add(this.btnBrowseLogo);
			this.groupBox9.Controls.Add(this.btnBrowseReportDir);
			this.groupBox9.Controls.Add(this.rtbInfoCR2);
			this.groupBox9.Controls.Add(this.rtbInfoCR3);
			this.groupBox9.Controls.Add(this.tbCrLogo);
			this.groupBox9.Controls.Add(this.label21);
			this.groupBox9.Controls.Add(this.rtbInfoCR);
			this.groupBox9.Controls.Add(this.ckbPreloadCR);
			this.groupBox9.Controls.Add(this.tbReportDir);
			this.groupBox9.Controls.Add(this.label15);
			this.groupBox9.Controls.Add(this.label10);
			this.groupBox9.Location = new System.Drawing.Point(4, 8);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(699, 126);
			this.groupBox9.TabIndex = 0;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "Crystal Reports";
			// 
			// btnBrowseLogo
			// 
			this.btnBrowseLogo.BackColor = System.Drawing.Color.AliceBlue;
			this.btnBrowseLogo.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBrowseLogo.Location = new System.Drawing.Point(392, 86);
			this.btnBrowseLogo.Name = "btnBrowseLogo";
			this.btnBrowseLogo.Size = new System.Drawing.Size(25, 22);
			this.btnBrowseLogo.TabIndex = 34;
			this.btnBrowseLogo.Text = "...";
			this.btnBrowseLogo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnBrowseLogo.UseVisualStyleBackColor = false;
			this.btnBrowseLogo.Click += new System.EventHandler(this.btnBrowseLogo_Click);
			// 
			// btnBrowseReportDir
			// 
			this.btnBrowseReportDir.BackColor = System.Drawing.Color.AliceBlue;
			this.btnBrowseReportDir.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBrowseReportDir.Location = new System.Drawing.Point(392, 28);
			this.btnBrowseReportDir.Name = "btnBrowseReportDir";
			this.btnBrowseReportDir.Size = new System.Drawing.Size(25, 22);
			this.btnBrowseReportDir.TabIndex = 33;
			this.btnBrowseReportDir.Text = "...";
			this.btnBrowseReportDir.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnBrowseReportDir.UseVisualStyleBackColor = false;
			this.btnBrowseReportDir.Click += new System.EventHandler(this.btnBrowseReportDir_Click);
			// 
			// rtbInfoCR2
			// 
			this.rtbInfoCR2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoCR2.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoCR2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoCR2.Location = new System.Drawing.Point(421, 56);
			this.rtbInfoCR2.Name = "rtbInfoCR2";
			this.rtbInfoCR2.ReadOnly = true;
			this.rtbInfoCR2.Size = new System.Drawing.Size(276, 19);
			this.rtbInfoCR2.TabIndex = 32;
			this.rtbInfoCR2.Text = "";
			// 
			// rtbInfoCR3
			// 
			this.rtbInfoCR3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoCR3.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoCR3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoCR3.Location = new System.Drawing.Point(421, 76);
			this.rtbInfoCR3.Name = "rtbInfoCR3";
			this.rtbInfoCR3.ReadOnly = true;
			this.rtbInfoCR3.Size = new System.Drawing.Size(276, 46);
			this.rtbInfoCR3.TabIndex = 31;
			this.rtbInfoCR3.Text = "";
			// 
			// tbCrLogo
			// 
			this.tbCrLogo.Location = new System.Drawing.Point(99, 86);
			this.tbCrLogo.Name = "tbCrLogo";
			this.tbCrLogo.Size = new System.Drawing.Size(290, 20);
			this.tbCrLogo.TabIndex = 30;
			this.tbCrLogo.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(9, 85);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(86, 23);
			this.label21.TabIndex = 29;
			this.label21.Text = "Logo";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rtbInfoCR
			// 
			this.rtbInfoCR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoCR.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoCR.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoCR.Location = new System.Drawing.Point(421, 21);
			this.rtbInfoCR.Name = "rtbInfoCR";
			this.rtbInfoCR.ReadOnly = true;
			this.rtbInfoCR.Size = new System.Drawing.Size(276, 34);
			this.rtbInfoCR.TabIndex = 28;
			this.rtbInfoCR.Text = "";
			// 
			// ckbPreloadCR
			// 
			this.ckbPreloadCR.Location = new System.Drawing.Point(99, 57);
			this.ckbPreloadCR.Name = "ckbPreloadCR";
			this.ckbPreloadCR.Size = new System.Drawing.Size(24, 24);
			this.ckbPreloadCR.TabIndex = 3;
			this.ckbPreloadCR.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tbReportDir
			// 
			this.tbReportDir.Location = new System.Drawing.Point(99, 28);
			this.tbReportDir.Name = "tbReportDir";
			this.tbReportDir.Size = new System.Drawing.Size(290, 20);
			this.tbReportDir.TabIndex = 2;
			this.tbReportDir.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(9, 56);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(86, 23);
			this.label15.TabIndex = 1;
			this.label15.Text = "Preload";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(9, 27);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(86, 23);
			this.label10.TabIndex = 0;
			this.label10.Text = "ReportDir";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tpView
			// 
			this.tpView.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.tpView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpView.Controls.Add(this.groupBox8);
			this.tpView.Controls.Add(this.groupBox7);
			this.tpView.Controls.Add(this.groupBox6);
			this.tpView.Location = new System.Drawing.Point(4, 25);
			this.tpView.Name = "tpView";
			this.tpView.Size = new System.Drawing.Size(708, 296);
			this.tpView.TabIndex = 6;
			this.tpView.Text = "View";
			this.tpView.UseVisualStyleBackColor = true;
			// 
			// groupBox8
			// 
			this.groupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox8.Controls.Add(this.rtbInfoViewDiv3);
			this.groupBox8.Controls.Add(this.rtbInfoViewDiv2);
			this.groupBox8.Controls.Add(this.ckbSaveWindowState);
			this.groupBox8.Controls.Add(this.ckbSingleInstScr);
			this.groupBox8.Controls.Add(this.ckbUseXPLook);
			this.groupBox8.Controls.Add(this.rtbInfoViewDiv);
			this.groupBox8.Location = new System.Drawing.Point(323, 152);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(380, 136);
			this.groupBox8.TabIndex = 21;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Other";
			// 
			// rtbInfoViewDiv3
			// 
			this.rtbInfoViewDiv3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoViewDiv3.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoViewDiv3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoViewDiv3.Location = new System.Drawing.Point(152, 105);
			this.rtbInfoViewDiv3.Name = "rtbInfoViewDiv3";
			this.rtbInfoViewDiv3.ReadOnly = true;
			this.rtbInfoViewDiv3.Size = new System.Drawing.Size(225, 28);
			this.rtbInfoViewDiv3.TabIndex = 29;
			this.rtbInfoViewDiv3.Text = "";
			// 
			// rtbInfoViewDiv2
			// 
			this.rtbInfoViewDiv2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoViewDiv2.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoViewDiv2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoViewDiv2.Location = new System.Drawing.Point(152, 76);
			this.rtbInfoViewDiv2.Name = "rtbInfoViewDiv2";
			this.rtbInfoViewDiv2.ReadOnly = true;
			this.rtbInfoViewDiv2.Size = new System.Drawing.Size(225, 28);
			this.rtbInfoViewDiv2.TabIndex = 28;
			this.rtbInfoViewDiv2.Text = "";
			// 
			// ckbSaveWindowState
			// 
			this.ckbSaveWindowState.Location = new System.Drawing.Point(7, 17);
			this.ckbSaveWindowState.Name = "ckbSaveWindowState";
			this.ckbSaveWindowState.Size = new System.Drawing.Size(126, 24);
			this.ckbSaveWindowState.TabIndex = 13;
			this.ckbSaveWindowState.Text = "Save window state";
			this.ckbSaveWindowState.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbSingleInstScr
			// 
			this.ckbSingleInstScr.Location = new System.Drawing.Point(7, 79);
			this.ckbSingleInstScr.Name = "ckbSingleInstScr";
			this.ckbSingleInstScr.Size = new System.Drawing.Size(146, 24);
			this.ckbSingleInstScr.TabIndex = 6;
			this.ckbSingleInstScr.Text = "Single Instance Screens";
			this.ckbSingleInstScr.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbUseXPLook
			// 
			this.ckbUseXPLook.Location = new System.Drawing.Point(7, 108);
			this.ckbUseXPLook.Name = "ckbUseXPLook";
			this.ckbUseXPLook.Size = new System.Drawing.Size(146, 24);
			this.ckbUseXPLook.TabIndex = 7;
			this.ckbUseXPLook.Text = "Use XP-Look";
			this.ckbUseXPLook.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// rtbInfoViewDiv
			// 
			this.rtbInfoViewDiv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoViewDiv.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoViewDiv.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoViewDiv.Location = new System.Drawing.Point(152, 6);
			this.rtbInfoViewDiv.Name = "rtbInfoViewDiv";
			this.rtbInfoViewDiv.ReadOnly = true;
			this.rtbInfoViewDiv.Size = new System.Drawing.Size(225, 69);
			this.rtbInfoViewDiv.TabIndex = 27;
			this.rtbInfoViewDiv.Text = "";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.label18);
			this.groupBox7.Controls.Add(this.tbFormNamesLen);
			this.groupBox7.Controls.Add(this.ckbFormNames);
			this.groupBox7.Controls.Add(this.label17);
			this.groupBox7.Controls.Add(this.rtbInfoViewFormnames);
			this.groupBox7.Location = new System.Drawing.Point(4, 152);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(316, 136);
			this.groupBox7.TabIndex = 20;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Formnames";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(7, 50);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(65, 23);
			this.label18.TabIndex = 16;
			this.label18.Text = "Max. length";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbFormNamesLen
			// 
			this.tbFormNamesLen.Location = new System.Drawing.Point(76, 54);
			this.tbFormNamesLen.Name = "tbFormNamesLen";
			this.tbFormNamesLen.Size = new System.Drawing.Size(40, 20);
			this.tbFormNamesLen.TabIndex = 18;
			this.tbFormNamesLen.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbFormNames
			// 
			this.ckbFormNames.Location = new System.Drawing.Point(103, 24);
			this.ckbFormNames.Name = "ckbFormNames";
			this.ckbFormNames.Size = new System.Drawing.Size(16, 24);
			this.ckbFormNames.TabIndex = 19;
			this.ckbFormNames.CheckedChanged += new System.EventHandler(this.ckbFormNames_CheckedChanged);
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(9, 21);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(92, 23);
			this.label17.TabIndex = 15;
			this.label17.Text = "Show formnames";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rtbInfoViewFormnames
			// 
			this.rtbInfoViewFormnames.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoViewFormnames.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoViewFormnames.Location = new System.Drawing.Point(120, 7);
			this.rtbInfoViewFormnames.Name = "rtbInfoViewFormnames";
			this.rtbInfoViewFormnames.ReadOnly = true;
			this.rtbInfoViewFormnames.Size = new System.Drawing.Size(193, 99);
			this.rtbInfoViewFormnames.TabIndex = 28;
			this.rtbInfoViewFormnames.Text = "";
			// 
			// groupBox6
			// 
			this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox6.Controls.Add(this.cbBackGrImStyle);
			this.groupBox6.Controls.Add(this.btnKiesKleur);
			this.groupBox6.Controls.Add(this.btnBrowseBGImage);
			this.groupBox6.Controls.Add(this.rtbInfoBackground4);
			this.groupBox6.Controls.Add(this.rtbInfoBackground3);
			this.groupBox6.Controls.Add(this.rtbInfoBackground2);
			this.groupBox6.Controls.Add(this.rtbInfoBackground1);
			this.groupBox6.Controls.Add(this.label14);
			this.groupBox6.Controls.Add(this.label13);
			this.groupBox6.Controls.Add(this.label12);
			this.groupBox6.Controls.Add(this.label11);
			this.groupBox6.Controls.Add(this.tbBackGrColor);
			this.groupBox6.Controls.Add(this.tbBackGrImSize);
			this.groupBox6.Controls.Add(this.tbBackGrImage);
			this.groupBox6.Location = new System.Drawing.Point(4, 6);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(700, 144);
			this.groupBox6.TabIndex = 14;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Background";
			// 
			// cbBackGrImStyle
			// 
			this.cbBackGrImStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBackGrImStyle.Location = new System.Drawing.Point(72, 91);
			this.cbBackGrImStyle.Name = "cbBackGrImStyle";
			this.cbBackGrImStyle.Size = new System.Drawing.Size(123, 21);
			this.cbBackGrImStyle.TabIndex = 32;
			this.cbBackGrImStyle.SelectedIndexChanged += new System.EventHandler(this.Value_Changed);
			// 
			// btnKiesKleur
			// 
			this.btnKiesKleur.BackColor = System.Drawing.Color.AliceBlue;
			this.btnKiesKleur.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnKiesKleur.Location = new System.Drawing.Point(198, 20);
			this.btnKiesKleur.Name = "btnKiesKleur";
			this.btnKiesKleur.Size = new System.Drawing.Size(25, 22);
			this.btnKiesKleur.TabIndex = 31;
			this.btnKiesKleur.Text = "...";
			this.btnKiesKleur.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnKiesKleur.UseVisualStyleBackColor = false;
			this.btnKiesKleur.Click += new System.EventHandler(this.btnKiesKleur_Click);
			// 
			// btnBrowseBGImage
			// 
			this.btnBrowseBGImage.BackColor = System.Drawing.Color.AliceBlue;
			this.btnBrowseBGImage.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBrowseBGImage.Location = new System.Drawing.Point(288, 45);
			this.btnBrowseBGImage.Name = "btnBrowseBGImage";
			this.btnBrowseBGImage.Size = new System.Drawing.Size(25, 22);
			this.btnBrowseBGImage.TabIndex = 30;
			this.btnBrowseBGImage.Text = "...";
			this.btnBrowseBGImage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnBrowseBGImage.UseVisualStyleBackColor = false;
			this.btnBrowseBGImage.Click += new System.EventHandler(this.btnBrowseBGImage_Click);
			// 
			// rtbInfoBackground4
			// 
			this.rtbInfoBackground4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoBackground4.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoBackground4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoBackground4.Location = new System.Drawing.Point(316, 10);
			this.rtbInfoBackground4.Name = "rtbInfoBackground4";
			this.rtbInfoBackground4.ReadOnly = true;
			this.rtbInfoBackground4.Size = new System.Drawing.Size(382, 29);
			this.rtbInfoBackground4.TabIndex = 29;
			this.rtbInfoBackground4.Text = "";
			// 
			// rtbInfoBackground3
			// 
			this.rtbInfoBackground3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoBackground3.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoBackground3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoBackground3.Location = new System.Drawing.Point(316, 66);
			this.rtbInfoBackground3.Name = "rtbInfoBackground3";
			this.rtbInfoBackground3.ReadOnly = true;
			this.rtbInfoBackground3.Size = new System.Drawing.Size(382, 25);
			this.rtbInfoBackground3.TabIndex = 28;
			this.rtbInfoBackground3.Text = "";
			// 
			// rtbInfoBackground2
			// 
			this.rtbInfoBackground2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoBackground2.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoBackground2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoBackground2.Location = new System.Drawing.Point(316, 92);
			this.rtbInfoBackground2.Name = "rtbInfoBackground2";
			this.rtbInfoBackground2.ReadOnly = true;
			this.rtbInfoBackground2.Size = new System.Drawing.Size(382, 46);
			this.rtbInfoBackground2.TabIndex = 27;
			this.rtbInfoBackground2.Text = "";
			// 
			// rtbInfoBackground1
			// 
			this.rtbInfoBackground1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoBackground1.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoBackground1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoBackground1.Location = new System.Drawing.Point(316, 40);
			this.rtbInfoBackground1.Name = "rtbInfoBackground1";
			this.rtbInfoBackground1.ReadOnly = true;
			this.rtbInfoBackground1.Size = new System.Drawing.Size(382, 25);
			this.rtbInfoBackground1.TabIndex = 26;
			this.rtbInfoBackground1.Text = "";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 18);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(64, 23);
			this.label14.TabIndex = 4;
			this.label14.Text = "Color";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 66);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(64, 23);
			this.label13.TabIndex = 3;
			this.label13.Text = "Image Size";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 90);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(64, 23);
			this.label12.TabIndex = 2;
			this.label12.Text = "Image Style";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 43);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(64, 23);
			this.label11.TabIndex = 1;
			this.label11.Text = "Image";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBackGrColor
			// 
			this.tbBackGrColor.Location = new System.Drawing.Point(72, 20);
			this.tbBackGrColor.Name = "tbBackGrColor";
			this.tbBackGrColor.Size = new System.Drawing.Size(123, 20);
			this.tbBackGrColor.TabIndex = 11;
			this.tbBackGrColor.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tbBackGrImSize
			// 
			this.tbBackGrImSize.Location = new System.Drawing.Point(72, 68);
			this.tbBackGrImSize.Name = "tbBackGrImSize";
			this.tbBackGrImSize.Size = new System.Drawing.Size(123, 20);
			this.tbBackGrImSize.TabIndex = 10;
			this.tbBackGrImSize.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tbBackGrImage
			// 
			this.tbBackGrImage.Location = new System.Drawing.Point(72, 45);
			this.tbBackGrImage.Name = "tbBackGrImage";
			this.tbBackGrImage.Size = new System.Drawing.Size(215, 20);
			this.tbBackGrImage.TabIndex = 8;
			this.tbBackGrImage.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tpScanners
			// 
			this.tpScanners.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.tpScanners.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpScanners.Controls.Add(this.groupBox1);
			this.tpScanners.Location = new System.Drawing.Point(4, 25);
			this.tpScanners.Name = "tpScanners";
			this.tpScanners.Size = new System.Drawing.Size(708, 296);
			this.tpScanners.TabIndex = 4;
			this.tpScanners.Text = "Scanners";
			this.tpScanners.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.ckbMobileScan);
			this.groupBox1.Controls.Add(this.ckbTelxon);
			this.groupBox1.Controls.Add(this.ckbMobileStore);
			this.groupBox1.Controls.Add(this.rtbInfoScanners);
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Location = new System.Drawing.Point(4, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(699, 226);
			this.groupBox1.TabIndex = 29;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Installed";
			// 
			// ckbMobileScan
			// 
			this.ckbMobileScan.Location = new System.Drawing.Point(12, 15);
			this.ckbMobileScan.Name = "ckbMobileScan";
			this.ckbMobileScan.Size = new System.Drawing.Size(94, 24);
			this.ckbMobileScan.TabIndex = 1;
			this.ckbMobileScan.Text = "Mobile Scan";
			this.ckbMobileScan.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbTelxon
			// 
			this.ckbTelxon.Location = new System.Drawing.Point(12, 71);
			this.ckbTelxon.Name = "ckbTelxon";
			this.ckbTelxon.Size = new System.Drawing.Size(94, 24);
			this.ckbTelxon.TabIndex = 0;
			this.ckbTelxon.Text = "Telxon";
			this.ckbTelxon.CheckedChanged += new System.EventHandler(this.ckbTelxon_CheckedChanged);
			// 
			// ckbMobileStore
			// 
			this.ckbMobileStore.Location = new System.Drawing.Point(12, 43);
			this.ckbMobileStore.Name = "ckbMobileStore";
			this.ckbMobileStore.Size = new System.Drawing.Size(94, 24);
			this.ckbMobileStore.TabIndex = 2;
			this.ckbMobileStore.Text = "Mobile Store";
			this.ckbMobileStore.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// rtbInfoScanners
			// 
			this.rtbInfoScanners.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoScanners.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoScanners.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoScanners.Location = new System.Drawing.Point(321, 22);
			this.rtbInfoScanners.Name = "rtbInfoScanners";
			this.rtbInfoScanners.ReadOnly = true;
			this.rtbInfoScanners.Size = new System.Drawing.Size(374, 69);
			this.rtbInfoScanners.TabIndex = 28;
			this.rtbInfoScanners.Text = "";
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.btnBrowseTelxonProg);
			this.groupBox3.Controls.Add(this.btnBrowseTelxonDir);
			this.groupBox3.Controls.Add(this.rtbInfoTelxon);
			this.groupBox3.Controls.Add(this.tbWorkingDir);
			this.groupBox3.Controls.Add(this.tbCmdProg);
			this.groupBox3.Controls.Add(this.lblWorkingDir);
			this.groupBox3.Controls.Add(this.lblCmdProg);
			this.groupBox3.Location = new System.Drawing.Point(20, 103);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(679, 118);
			this.groupBox3.TabIndex = 11;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Telxon";
			// 
			// btnBrowseTelxonProg
			// 
			this.btnBrowseTelxonProg.BackColor = System.Drawing.Color.AliceBlue;
			this.btnBrowseTelxonProg.Enabled = false;
			this.btnBrowseTelxonProg.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBrowseTelxonProg.Location = new System.Drawing.Point(273, 63);
			this.btnBrowseTelxonProg.Name = "btnBrowseTelxonProg";
			this.btnBrowseTelxonProg.Size = new System.Drawing.Size(25, 22);
			this.btnBrowseTelxonProg.TabIndex = 32;
			this.btnBrowseTelxonProg.Text = "...";
			this.btnBrowseTelxonProg.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnBrowseTelxonProg.UseVisualStyleBackColor = false;
			this.btnBrowseTelxonProg.Click += new System.EventHandler(this.btnBrowseTelxonProg_Click);
			// 
			// btnBrowseTelxonDir
			// 
			this.btnBrowseTelxonDir.BackColor = System.Drawing.Color.AliceBlue;
			this.btnBrowseTelxonDir.Enabled = false;
			this.btnBrowseTelxonDir.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBrowseTelxonDir.Location = new System.Drawing.Point(273, 27);
			this.btnBrowseTelxonDir.Name = "btnBrowseTelxonDir";
			this.btnBrowseTelxonDir.Size = new System.Drawing.Size(25, 22);
			this.btnBrowseTelxonDir.TabIndex = 31;
			this.btnBrowseTelxonDir.Text = "...";
			this.btnBrowseTelxonDir.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnBrowseTelxonDir.UseVisualStyleBackColor = false;
			this.btnBrowseTelxonDir.Click += new System.EventHandler(this.btnBrowseTelxonDir_Click);
			// 
			// rtbInfoTelxon
			// 
			this.rtbInfoTelxon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoTelxon.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoTelxon.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoTelxon.Location = new System.Drawing.Point(301, 7);
			this.rtbInfoTelxon.Name = "rtbInfoTelxon";
			this.rtbInfoTelxon.ReadOnly = true;
			this.rtbInfoTelxon.Size = new System.Drawing.Size(376, 107);
			this.rtbInfoTelxon.TabIndex = 26;
			this.rtbInfoTelxon.Text = "";
			// 
			// tbWorkingDir
			// 
			this.tbWorkingDir.Enabled = false;
			this.tbWorkingDir.Location = new System.Drawing.Point(104, 27);
			this.tbWorkingDir.Name = "tbWorkingDir";
			this.tbWorkingDir.Size = new System.Drawing.Size(168, 20);
			this.tbWorkingDir.TabIndex = 7;
			this.tbWorkingDir.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tbCmdProg
			// 
			this.tbCmdProg.Enabled = false;
			this.tbCmdProg.Location = new System.Drawing.Point(104, 63);
			this.tbCmdProg.Name = "tbCmdProg";
			this.tbCmdProg.Size = new System.Drawing.Size(168, 20);
			this.tbCmdProg.TabIndex = 8;
			this.tbCmdProg.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// lblWorkingDir
			// 
			this.lblWorkingDir.Enabled = false;
			this.lblWorkingDir.Location = new System.Drawing.Point(6, 24);
			this.lblWorkingDir.Name = "lblWorkingDir";
			this.lblWorkingDir.Size = new System.Drawing.Size(96, 23);
			this.lblWorkingDir.TabIndex = 5;
			this.lblWorkingDir.Text = "Working directory";
			this.lblWorkingDir.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCmdProg
			// 
			this.lblCmdProg.Enabled = false;
			this.lblCmdProg.Location = new System.Drawing.Point(6, 60);
			this.lblCmdProg.Name = "lblCmdProg";
			this.lblCmdProg.Size = new System.Drawing.Size(96, 23);
			this.lblCmdProg.TabIndex = 6;
			this.lblCmdProg.Text = "Command prog";
			this.lblCmdProg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tpRest
			// 
			this.tpRest.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.tpRest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpRest.Controls.Add(this.btnBrowseSoundDir);
			this.tpRest.Controls.Add(this.groupBox12);
			this.tpRest.Controls.Add(this.groupBox2);
			this.tpRest.Controls.Add(this.rtbInfoSingleInstance);
			this.tpRest.Controls.Add(this.rtbInfoMMEvents);
			this.tpRest.Controls.Add(this.rtbInfoSoundDir);
			this.tpRest.Controls.Add(this.ckbSingleInstance);
			this.tpRest.Controls.Add(this.ckbMMEvents);
			this.tpRest.Controls.Add(this.tbSoundDir);
			this.tpRest.Controls.Add(this.label26);
			this.tpRest.Controls.Add(this.label23);
			this.tpRest.Controls.Add(this.label22);
			this.tpRest.Location = new System.Drawing.Point(4, 25);
			this.tpRest.Name = "tpRest";
			this.tpRest.Size = new System.Drawing.Size(708, 296);
			this.tpRest.TabIndex = 5;
			this.tpRest.Text = "Other";
			this.tpRest.UseVisualStyleBackColor = true;
			// 
			// btnBrowseSoundDir
			// 
			this.btnBrowseSoundDir.BackColor = System.Drawing.Color.AliceBlue;
			this.btnBrowseSoundDir.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBrowseSoundDir.Location = new System.Drawing.Point(329, 10);
			this.btnBrowseSoundDir.Name = "btnBrowseSoundDir";
			this.btnBrowseSoundDir.Size = new System.Drawing.Size(25, 22);
			this.btnBrowseSoundDir.TabIndex = 38;
			this.btnBrowseSoundDir.Text = "...";
			this.btnBrowseSoundDir.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnBrowseSoundDir.UseVisualStyleBackColor = false;
			this.btnBrowseSoundDir.Click += new System.EventHandler(this.btnBrowseSoundDir_Click);
			// 
			// groupBox12
			// 
			this.groupBox12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox12.Controls.Add(this.ckbNetworkCmd);
			this.groupBox12.Controls.Add(this.label27);
			this.groupBox12.Controls.Add(this.label28);
			this.groupBox12.Controls.Add(this.tbNetworkPort);
			this.groupBox12.Controls.Add(this.rtbInfoNetwork);
			this.groupBox12.Location = new System.Drawing.Point(4, 205);
			this.groupBox12.Name = "groupBox12";
			this.groupBox12.Size = new System.Drawing.Size(699, 77);
			this.groupBox12.TabIndex = 37;
			this.groupBox12.TabStop = false;
			this.groupBox12.Text = "Network command handling";
			// 
			// ckbNetworkCmd
			// 
			this.ckbNetworkCmd.Location = new System.Drawing.Point(112, 21);
			this.ckbNetworkCmd.Name = "ckbNetworkCmd";
			this.ckbNetworkCmd.Size = new System.Drawing.Size(20, 24);
			this.ckbNetworkCmd.TabIndex = 10;
			this.ckbNetworkCmd.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(8, 48);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(104, 23);
			this.label27.TabIndex = 4;
			this.label27.Text = "Networkport";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(8, 22);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(104, 23);
			this.label28.TabIndex = 3;
			this.label28.Text = "Network commands";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbNetworkPort
			// 
			this.tbNetworkPort.Location = new System.Drawing.Point(112, 49);
			this.tbNetworkPort.Name = "tbNetworkPort";
			this.tbNetworkPort.Size = new System.Drawing.Size(158, 20);
			this.tbNetworkPort.TabIndex = 9;
			this.tbNetworkPort.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// rtbInfoNetwork
			// 
			this.rtbInfoNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoNetwork.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoNetwork.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoNetwork.Location = new System.Drawing.Point(355, 7);
			this.rtbInfoNetwork.Name = "rtbInfoNetwork";
			this.rtbInfoNetwork.ReadOnly = true;
			this.rtbInfoNetwork.Size = new System.Drawing.Size(342, 67);
			this.rtbInfoNetwork.TabIndex = 23;
			this.rtbInfoNetwork.Text = "";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.btnBrowsePlugInDir);
			this.groupBox2.Controls.Add(this.ckbPlugIn);
			this.groupBox2.Controls.Add(this.label24);
			this.groupBox2.Controls.Add(this.label25);
			this.groupBox2.Controls.Add(this.tbPlugInDir1);
			this.groupBox2.Controls.Add(this.rtbInfoPlugIn);
			this.groupBox2.Location = new System.Drawing.Point(4, 122);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(700, 77);
			this.groupBox2.TabIndex = 36;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "PlugIn";
			// 
			// btnBrowsePlugInDir
			// 
			this.btnBrowsePlugInDir.BackColor = System.Drawing.Color.AliceBlue;
			this.btnBrowsePlugInDir.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBrowsePlugInDir.Location = new System.Drawing.Point(325, 47);
			this.btnBrowsePlugInDir.Name = "btnBrowsePlugInDir";
			this.btnBrowsePlugInDir.Size = new System.Drawing.Size(25, 22);
			this.btnBrowsePlugInDir.TabIndex = 36;
			this.btnBrowsePlugInDir.Text = "...";
			this.btnBrowsePlugInDir.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnBrowsePlugInDir.UseVisualStyleBackColor = false;
			this.btnBrowsePlugInDir.Click += new System.EventHandler(this.btnBrowsePlugInDir_Click);
			// 
			// ckbPlugIn
			// 
			this.ckbPlugIn.Location = new System.Drawing.Point(112, 21);
			this.ckbPlugIn.Name = "ckbPlugIn";
			this.ckbPlugIn.Size = new System.Drawing.Size(13, 24);
			this.ckbPlugIn.TabIndex = 35;
			this.ckbPlugIn.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(8, 22);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(95, 23);
			this.label24.TabIndex = 2;
			this.label24.Text = "PlugIn application";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(8, 49);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(96, 23);
			this.label25.TabIndex = 3;
			this.label25.Text = "PlugIn Dir 1";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPlugInDir1
			// 
			this.tbPlugInDir1.Location = new System.Drawing.Point(112, 49);
			this.tbPlugInDir1.Name = "tbPlugInDir1";
			this.tbPlugInDir1.Size = new System.Drawing.Size(212, 20);
			this.tbPlugInDir1.TabIndex = 9;
			this.tbPlugInDir1.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// rtbInfoPlugIn
			// 
			this.rtbInfoPlugIn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoPlugIn.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoPlugIn.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoPlugIn.Location = new System.Drawing.Point(355, 7);
			this.rtbInfoPlugIn.Name = "rtbInfoPlugIn";
			this.rtbInfoPlugIn.ReadOnly = true;
			this.rtbInfoPlugIn.Size = new System.Drawing.Size(342, 67);
			this.rtbInfoPlugIn.TabIndex = 34;
			this.rtbInfoPlugIn.Text = "";
			// 
			// rtbInfoSingleInstance
			// 
			this.rtbInfoSingleInstance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoSingleInstance.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoSingleInstance.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoSingleInstance.Location = new System.Drawing.Point(359, 77);
			this.rtbInfoSingleInstance.Name = "rtbInfoSingleInstance";
			this.rtbInfoSingleInstance.ReadOnly = true;
			this.rtbInfoSingleInstance.Size = new System.Drawing.Size(342, 46);
			this.rtbInfoSingleInstance.TabIndex = 35;
			this.rtbInfoSingleInstance.Text = "";
			// 
			// rtbInfoMMEvents
			// 
			this.rtbInfoMMEvents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoMMEvents.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoMMEvents.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoMMEvents.Location = new System.Drawing.Point(359, 41);
			this.rtbInfoMMEvents.Name = "rtbInfoMMEvents";
			this.rtbInfoMMEvents.ReadOnly = true;
			this.rtbInfoMMEvents.Size = new System.Drawing.Size(342, 35);
			this.rtbInfoMMEvents.TabIndex = 33;
			this.rtbInfoMMEvents.Text = "";
			// 
			// rtbInfoSoundDir
			// 
			this.rtbInfoSoundDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbInfoSoundDir.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfoSoundDir.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbInfoSoundDir.Location = new System.Drawing.Point(359, 4);
			this.rtbInfoSoundDir.Name = "rtbInfoSoundDir";
			this.rtbInfoSoundDir.ReadOnly = true;
			this.rtbInfoSoundDir.Size = new System.Drawing.Size(342, 36);
			this.rtbInfoSoundDir.TabIndex = 32;
			this.rtbInfoSoundDir.Text = "";
			// 
			// ckbSingleInstance
			// 
			this.ckbSingleInstance.Location = new System.Drawing.Point(116, 85);
			this.ckbSingleInstance.Name = "ckbSingleInstance";
			this.ckbSingleInstance.Size = new System.Drawing.Size(19, 24);
			this.ckbSingleInstance.TabIndex = 10;
			this.ckbSingleInstance.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbMMEvents
			// 
			this.ckbMMEvents.Location = new System.Drawing.Point(116, 48);
			this.ckbMMEvents.Name = "ckbMMEvents";
			this.ckbMMEvents.Size = new System.Drawing.Size(19, 24);
			this.ckbMMEvents.TabIndex = 7;
			this.ckbMMEvents.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tbSoundDir
			// 
			this.tbSoundDir.Location = new System.Drawing.Point(116, 12);
			this.tbSoundDir.Name = "tbSoundDir";
			this.tbSoundDir.Size = new System.Drawing.Size(212, 20);
			this.tbSoundDir.TabIndex = 6;
			this.tbSoundDir.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(12, 86);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(97, 23);
			this.label26.TabIndex = 4;
			this.label26.Text = "Single Instance";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(12, 49);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(97, 23);
			this.label23.TabIndex = 1;
			this.label23.Text = "Multimedia Events";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(12, 9);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(97, 23);
			this.label22.TabIndex = 0;
			this.label22.Text = "Sound Directory";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tpGrid
			// 
			this.tpGrid.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.tpGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpGrid.Controls.Add(this.grdConfig);
			this.tpGrid.Location = new System.Drawing.Point(4, 25);
			this.tpGrid.Name = "tpGrid";
			this.tpGrid.Size = new System.Drawing.Size(708, 296);
			this.tpGrid.TabIndex = 0;
			this.tpGrid.Text = "All";
			this.tpGrid.UseVisualStyleBackColor = true;
			// 
			// tpSelledor
			// 
			this.tpSelledor.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.tpSelledor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpSelledor.Controls.Add(this.rtbKillAppOnException);
			this.tpSelledor.Controls.Add(this.rtbIgnoreDebugErrors);
			this.tpSelledor.Controls.Add(this.rtbDisplayDialog);
			this.tpSelledor.Controls.Add(this.rtbLogToFile);
			this.tpSelledor.Controls.Add(this.rtbEmailScreenshot);
			this.tpSelledor.Controls.Add(this.rtbLogToEventLog);
			this.tpSelledor.Controls.Add(this.rtbTakeScreenshot);
			this.tpSelledor.Controls.Add(this.rtbSendEmail);
			this.tpSelledor.Controls.Add(this.groupBox15);
			this.tpSelledor.Controls.Add(this.ckbKillAppOnException);
			this.tpSelledor.Controls.Add(this.ckbIgnoreDebugErrors);
			this.tpSelledor.Controls.Add(this.ckbDisplayDialog);
			this.tpSelledor.Controls.Add(this.ckbLogToFile);
			this.tpSelledor.Controls.Add(this.ckbLogToEventLog);
			this.tpSelledor.Controls.Add(this.ckbEmailScreenshot);
			this.tpSelledor.Controls.Add(this.ckbTakeScreenshot);
			this.tpSelledor.Controls.Add(this.ckbSendEmail);
			this.tpSelledor.Location = new System.Drawing.Point(4, 25);
			this.tpSelledor.Name = "tpSelledor";
			this.tpSelledor.Size = new System.Drawing.Size(708, 296);
			this.tpSelledor.TabIndex = 8;
			this.tpSelledor.Text = "Exception handling";
			this.tpSelledor.ToolTipText = "Selledor";
			this.tpSelledor.UseVisualStyleBackColor = true;
			// 
			// rtbKillAppOnException
			// 
			this.rtbKillAppOnException.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbKillAppOnException.BackColor = System.Drawing.SystemColors.Info;
			this.rtbKillAppOnException.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbKillAppOnException.Location = new System.Drawing.Point(173, 169);
			this.rtbKillAppOnException.Name = "rtbKillAppOnException";
			this.rtbKillAppOnException.ReadOnly = true;
			this.rtbKillAppOnException.Size = new System.Drawing.Size(462, 28);
			this.rtbKillAppOnException.TabIndex = 40;
			this.rtbKillAppOnException.TabStop = false;
			this.rtbKillAppOnException.Text = "";
			// 
			// rtbIgnoreDebugErrors
			// 
			this.rtbIgnoreDebugErrors.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbIgnoreDebugErrors.BackColor = System.Drawing.SystemColors.Info;
			this.rtbIgnoreDebugErrors.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbIgnoreDebugErrors.Location = new System.Drawing.Point(173, 139);
			this.rtbIgnoreDebugErrors.Name = "rtbIgnoreDebugErrors";
			this.rtbIgnoreDebugErrors.ReadOnly = true;
			this.rtbIgnoreDebugErrors.Size = new System.Drawing.Size(462, 28);
			this.rtbIgnoreDebugErrors.TabIndex = 39;
			this.rtbIgnoreDebugErrors.TabStop = false;
			this.rtbIgnoreDebugErrors.Text = "";
			// 
			// rtbDisplayDialog
			// 
			this.rtbDisplayDialog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbDisplayDialog.BackColor = System.Drawing.SystemColors.Info;
			this.rtbDisplayDialog.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbDisplayDialog.Location = new System.Drawing.Point(173, 118);
			this.rtbDisplayDialog.Name = "rtbDisplayDialog";
			this.rtbDisplayDialog.ReadOnly = true;
			this.rtbDisplayDialog.Size = new System.Drawing.Size(462, 19);
			this.rtbDisplayDialog.TabIndex = 38;
			this.rtbDisplayDialog.TabStop = false;
			this.rtbDisplayDialog.Text = "";
			// 
			// rtbLogToFile
			// 
			this.rtbLogToFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbLogToFile.BackColor = System.Drawing.SystemColors.Info;
			this.rtbLogToFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbLogToFile.Location = new System.Drawing.Point(173, 97);
			this.rtbLogToFile.Name = "rtbLogToFile";
			this.rtbLogToFile.ReadOnly = true;
			this.rtbLogToFile.Size = new System.Drawing.Size(462, 19);
			this.rtbLogToFile.TabIndex = 37;
			this.rtbLogToFile.TabStop = false;
			this.rtbLogToFile.Text = "";
			// 
			// rtbEmailScreenshot
			// 
			this.rtbEmailScreenshot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbEmailScreenshot.BackColor = System.Drawing.SystemColors.Info;
			this.rtbEmailScreenshot.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbEmailScreenshot.Location = new System.Drawing.Point(173, 55);
			this.rtbEmailScreenshot.Name = "rtbEmailScreenshot";
			this.rtbEmailScreenshot.ReadOnly = true;
			this.rtbEmailScreenshot.Size = new System.Drawing.Size(462, 19);
			this.rtbEmailScreenshot.TabIndex = 36;
			this.rtbEmailScreenshot.TabStop = false;
			this.rtbEmailScreenshot.Text = "";
			// 
			// rtbLogToEventLog
			// 
			this.rtbLogToEventLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbLogToEventLog.BackColor = System.Drawing.SystemColors.Info;
			this.rtbLogToEventLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbLogToEventLog.Location = new System.Drawing.Point(173, 76);
			this.rtbLogToEventLog.Name = "rtbLogToEventLog";
			this.rtbLogToEventLog.ReadOnly = true;
			this.rtbLogToEventLog.Size = new System.Drawing.Size(462, 19);
			this.rtbLogToEventLog.TabIndex = 35;
			this.rtbLogToEventLog.TabStop = false;
			this.rtbLogToEventLog.Text = "";
			// 
			// rtbTakeScreenshot
			// 
			this.rtbTakeScreenshot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbTakeScreenshot.BackColor = System.Drawing.SystemColors.Info;
			this.rtbTakeScreenshot.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbTakeScreenshot.Location = new System.Drawing.Point(173, 34);
			this.rtbTakeScreenshot.Name = "rtbTakeScreenshot";
			this.rtbTakeScreenshot.ReadOnly = true;
			this.rtbTakeScreenshot.Size = new System.Drawing.Size(462, 19);
			this.rtbTakeScreenshot.TabIndex = 34;
			this.rtbTakeScreenshot.TabStop = false;
			this.rtbTakeScreenshot.Text = "";
			// 
			// rtbSendEmail
			// 
			this.rtbSendEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbSendEmail.BackColor = System.Drawing.SystemColors.Info;
			this.rtbSendEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbSendEmail.Location = new System.Drawing.Point(173, 13);
			this.rtbSendEmail.Name = "rtbSendEmail";
			this.rtbSendEmail.ReadOnly = true;
			this.rtbSendEmail.Size = new System.Drawing.Size(462, 19);
			this.rtbSendEmail.TabIndex = 33;
			this.rtbSendEmail.TabStop = false;
			this.rtbSendEmail.Text = "";
			// 
			// groupBox15
			// 
			this.groupBox15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox15.Controls.Add(this.rtbEMailServer);
			this.groupBox15.Controls.Add(this.rtbEmailTo);
			this.groupBox15.Controls.Add(this.tbEMailServer);
			this.groupBox15.Controls.Add(this.label33);
			this.groupBox15.Controls.Add(this.label34);
			this.groupBox15.Controls.Add(this.tbEmailTo);
			this.groupBox15.Location = new System.Drawing.Point(13, 203);
			this.groupBox15.Name = "groupBox15";
			this.groupBox15.Size = new System.Drawing.Size(622, 88);
			this.groupBox15.TabIndex = 14;
			this.groupBox15.TabStop = false;
			this.groupBox15.Text = "Overrulable settings";
			// 
			// rtbEMailServer
			// 
			this.rtbEMailServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbEMailServer.BackColor = System.Drawing.SystemColors.Info;
			this.rtbEMailServer.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbEMailServer.Location = new System.Drawing.Point(253, 42);
			this.rtbEMailServer.Name = "rtbEMailServer";
			this.rtbEMailServer.ReadOnly = true;
			this.rtbEMailServer.Size = new System.Drawing.Size(363, 40);
			this.rtbEMailServer.TabIndex = 42;
			this.rtbEMailServer.TabStop = false;
			this.rtbEMailServer.Text = "";
			// 
			// rtbEmailTo
			// 
			this.rtbEmailTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbEmailTo.BackColor = System.Drawing.SystemColors.Info;
			this.rtbEmailTo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbEmailTo.Location = new System.Drawing.Point(253, 20);
			this.rtbEmailTo.Name = "rtbEmailTo";
			this.rtbEmailTo.ReadOnly = true;
			this.rtbEmailTo.Size = new System.Drawing.Size(363, 20);
			this.rtbEmailTo.TabIndex = 41;
			this.rtbEmailTo.TabStop = false;
			this.rtbEmailTo.Text = "";
			// 
			// tbEMailServer
			// 
			this.tbEMailServer.Location = new System.Drawing.Point(87, 53);
			this.tbEMailServer.Name = "tbEMailServer";
			this.tbEMailServer.Size = new System.Drawing.Size(161, 20);
			this.tbEMailServer.TabIndex = 1;
			this.tbEMailServer.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(6, 24);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(75, 13);
			this.label33.TabIndex = 9;
			this.label33.Text = "E-mail address";
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(6, 56);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(67, 13);
			this.label34.TabIndex = 10;
			this.label34.Text = "E-mail server";
			// 
			// tbEmailTo
			// 
			this.tbEmailTo.Location = new System.Drawing.Point(87, 21);
			this.tbEmailTo.Name = "tbEmailTo";
			this.tbEmailTo.Size = new System.Drawing.Size(161, 20);
			this.tbEmailTo.TabIndex = 0;
			this.tbEmailTo.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbKillAppOnException
			// 
			this.ckbKillAppOnException.AutoSize = true;
			this.ckbKillAppOnException.Location = new System.Drawing.Point(13, 174);
			this.ckbKillAppOnException.Name = "ckbKillAppOnException";
			this.ckbKillAppOnException.Size = new System.Drawing.Size(157, 17);
			this.ckbKillAppOnException.TabIndex = 7;
			this.ckbKillAppOnException.Text = "Kill application on exception";
			this.ckbKillAppOnException.UseVisualStyleBackColor = true;
			this.ckbKillAppOnException.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbIgnoreDebugErrors
			// 
			this.ckbIgnoreDebugErrors.AutoSize = true;
			this.ckbIgnoreDebugErrors.Location = new System.Drawing.Point(13, 144);
			this.ckbIgnoreDebugErrors.Name = "ckbIgnoreDebugErrors";
			this.ckbIgnoreDebugErrors.Size = new System.Drawing.Size(118, 17);
			this.ckbIgnoreDebugErrors.TabIndex = 6;
			this.ckbIgnoreDebugErrors.Text = "Ignore debug errors";
			this.ckbIgnoreDebugErrors.UseVisualStyleBackColor = true;
			this.ckbIgnoreDebugErrors.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbDisplayDialog
			// 
			this.ckbDisplayDialog.AutoSize = true;
			this.ckbDisplayDialog.Location = new System.Drawing.Point(13, 122);
			this.ckbDisplayDialog.Name = "ckbDisplayDialog";
			this.ckbDisplayDialog.Size = new System.Drawing.Size(91, 17);
			this.ckbDisplayDialog.TabIndex = 5;
			this.ckbDisplayDialog.Text = "Display dialog";
			this.ckbDisplayDialog.UseVisualStyleBackColor = true;
			this.ckbDisplayDialog.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbLogToFile
			// 
			this.ckbLogToFile.AutoSize = true;
			this.ckbLogToFile.Location = new System.Drawing.Point(13, 101);
			this.ckbLogToFile.Name = "ckbLogToFile";
			this.ckbLogToFile.Size = new System.Drawing.Size(72, 17);
			this.ckbLogToFile.TabIndex = 4;
			this.ckbLogToFile.Text = "Log to file";
			this.ckbLogToFile.UseVisualStyleBackColor = true;
			this.ckbLogToFile.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbLogToEventLog
			// 
			this.ckbLogToEventLog.AutoSize = true;
			this.ckbLogToEventLog.Location = new System.Drawing.Point(13, 80);
			this.ckbLogToEventLog.Name = "ckbLogToEventLog";
			this.ckbLogToEventLog.Size = new System.Drawing.Size(100, 17);
			this.ckbLogToEventLog.TabIndex = 3;
			this.ckbLogToEventLog.Text = "Log to eventlog";
			this.ckbLogToEventLog.UseVisualStyleBackColor = true;
			this.ckbLogToEventLog.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbEmailScreenshot
			// 
			this.ckbEmailScreenshot.AutoSize = true;
			this.ckbEmailScreenshot.Location = new System.Drawing.Point(13, 59);
			this.ckbEmailScreenshot.Name = "ckbEmailScreenshot";
			this.ckbEmailScreenshot.Size = new System.Drawing.Size(109, 17);
			this.ckbEmailScreenshot.TabIndex = 2;
			this.ckbEmailScreenshot.Text = "E-mail screenshot";
			this.ckbEmailScreenshot.UseVisualStyleBackColor = true;
			this.ckbEmailScreenshot.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbTakeScreenshot
			// 
			this.ckbTakeScreenshot.AutoSize = true;
			this.ckbTakeScreenshot.Location = new System.Drawing.Point(13, 38);
			this.ckbTakeScreenshot.Name = "ckbTakeScreenshot";
			this.ckbTakeScreenshot.Size = new System.Drawing.Size(115, 17);
			this.ckbTakeScreenshot.TabIndex = 1;
			this.ckbTakeScreenshot.Text = "Take a screenshot";
			this.ckbTakeScreenshot.UseVisualStyleBackColor = true;
			this.ckbTakeScreenshot.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbSendEmail
			// 
			this.ckbSendEmail.AutoSize = true;
			this.ckbSendEmail.Location = new System.Drawing.Point(13, 17);
			this.ckbSendEmail.Name = "ckbSendEmail";
			this.ckbSendEmail.Size = new System.Drawing.Size(81, 17);
			this.ckbSendEmail.TabIndex = 0;
			this.ckbSendEmail.Text = "Send e-mail";
			this.ckbSendEmail.UseVisualStyleBackColor = true;
			this.ckbSendEmail.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tpScan2Bo
			// 
			this.tpScan2Bo.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.tpScan2Bo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpScan2Bo.Controls.Add(this.rtbAutoClose);
			this.tpScan2Bo.Controls.Add(this.ckbAutoCloseOnSuccess);
			this.tpScan2Bo.Controls.Add(this.ckbAutoCloseOnError);
			this.tpScan2Bo.Controls.Add(this.groupBox14);
			this.tpScan2Bo.Controls.Add(this.groupBox13);
			this.tpScan2Bo.Location = new System.Drawing.Point(4, 25);
			this.tpScan2Bo.Name = "tpScan2Bo";
			this.tpScan2Bo.Size = new System.Drawing.Size(708, 296);
			this.tpScan2Bo.TabIndex = 7;
			this.tpScan2Bo.Text = "Scan2Bo";
			this.tpScan2Bo.UseVisualStyleBackColor = true;
			// 
			// rtbAutoClose
			// 
			this.rtbAutoClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbAutoClose.BackColor = System.Drawing.SystemColors.Info;
			this.rtbAutoClose.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbAutoClose.Location = new System.Drawing.Point(450, 274);
			this.rtbAutoClose.Name = "rtbAutoClose";
			this.rtbAutoClose.ReadOnly = true;
			this.rtbAutoClose.Size = new System.Drawing.Size(246, 18);
			this.rtbAutoClose.TabIndex = 37;
			this.rtbAutoClose.Text = "";
			// 
			// ckbAutoCloseOnSuccess
			// 
			this.ckbAutoCloseOnSuccess.AutoSize = true;
			this.ckbAutoCloseOnSuccess.Location = new System.Drawing.Point(153, 276);
			this.ckbAutoCloseOnSuccess.Name = "ckbAutoCloseOnSuccess";
			this.ckbAutoCloseOnSuccess.Size = new System.Drawing.Size(131, 17);
			this.ckbAutoCloseOnSuccess.TabIndex = 36;
			this.ckbAutoCloseOnSuccess.Text = "AutoClose on success";
			this.ckbAutoCloseOnSuccess.UseVisualStyleBackColor = true;
			this.ckbAutoCloseOnSuccess.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// ckbAutoCloseOnError
			// 
			this.ckbAutoCloseOnError.AutoSize = true;
			this.ckbAutoCloseOnError.Location = new System.Drawing.Point(19, 276);
			this.ckbAutoCloseOnError.Name = "ckbAutoCloseOnError";
			this.ckbAutoCloseOnError.Size = new System.Drawing.Size(113, 17);
			this.ckbAutoCloseOnError.TabIndex = 35;
			this.ckbAutoCloseOnError.Text = "AutoClose on error";
			this.ckbAutoCloseOnError.UseVisualStyleBackColor = true;
			this.ckbAutoCloseOnError.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// groupBox14
			// 
			this.groupBox14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox14.Controls.Add(this.ckbUseMobileRegistry);
			this.groupBox14.Controls.Add(this.ckbImportMobileXFiles);
			this.groupBox14.Controls.Add(this.rtbRegEntry);
			this.groupBox14.Controls.Add(this.tbRegEntry);
			this.groupBox14.Controls.Add(this.rtbMobileImportFile);
			this.groupBox14.Controls.Add(this.label7);
			this.groupBox14.Controls.Add(this.rtbRegistry);
			this.groupBox14.Controls.Add(this.tbMobileImportFile);
			this.groupBox14.Controls.Add(this.label8);
			this.groupBox14.Location = new System.Drawing.Point(10, 3);
			this.groupBox14.Name = "groupBox14";
			this.groupBox14.Size = new System.Drawing.Size(688, 131);
			this.groupBox14.TabIndex = 34;
			this.groupBox14.TabStop = false;
			this.groupBox14.Text = "MobileX";
			// 
			// ckbUseMobileRegistry
			// 
			this.ckbUseMobileRegistry.AutoSize = true;
			this.ckbUseMobileRegistry.Location = new System.Drawing.Point(21, 48);
			this.ckbUseMobileRegistry.Name = "ckbUseMobileRegistry";
			this.ckbUseMobileRegistry.Size = new System.Drawing.Size(123, 17);
			this.ckbUseMobileRegistry.TabIndex = 2;
			this.ckbUseMobileRegistry.Text = "Use entry in Registry";
			this.ckbUseMobileRegistry.UseVisualStyleBackColor = true;
			this.ckbUseMobileRegistry.CheckedChanged += new System.EventHandler(this.ckbUseMobileRegistry_CheckedChanged);
			// 
			// ckbImportMobileXFiles
			// 
			this.ckbImportMobileXFiles.AutoSize = true;
			this.ckbImportMobileXFiles.Location = new System.Drawing.Point(9, 13);
			this.ckbImportMobileXFiles.Name = "ckbImportMobileXFiles";
			this.ckbImportMobileXFiles.Size = new System.Drawing.Size(117, 17);
			this.ckbImportMobileXFiles.TabIndex = 1;
			this.ckbImportMobileXFiles.Text = "Import MobileX files";
			this.ckbImportMobileXFiles.UseVisualStyleBackColor = true;
			this.ckbImportMobileXFiles.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// rtbRegEntry
			// 
			this.rtbRegEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbRegEntry.BackColor = System.Drawing.SystemColors.Info;
			this.rtbRegEntry.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbRegEntry.Location = new System.Drawing.Point(440, 67);
			this.rtbRegEntry.Name = "rtbRegEntry";
			this.rtbRegEntry.ReadOnly = true;
			this.rtbRegEntry.Size = new System.Drawing.Size(246, 28);
			this.rtbRegEntry.TabIndex = 32;
			this.rtbRegEntry.Text = "";
			// 
			// tbRegEntry
			// 
			this.tbRegEntry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbRegEntry.Location = new System.Drawing.Point(128, 71);
			this.tbRegEntry.Name = "tbRegEntry";
			this.tbRegEntry.Size = new System.Drawing.Size(307, 20);
			this.tbRegEntry.TabIndex = 6;
			this.tbRegEntry.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// rtbMobileImportFile
			// 
			this.rtbMobileImportFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbMobileImportFile.BackColor = System.Drawing.SystemColors.Info;
			this.rtbMobileImportFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbMobileImportFile.Location = new System.Drawing.Point(440, 97);
			this.rtbMobileImportFile.Name = "rtbMobileImportFile";
			this.rtbMobileImportFile.ReadOnly = true;
			this.rtbMobileImportFile.Size = new System.Drawing.Size(246, 28);
			this.rtbMobileImportFile.TabIndex = 31;
			this.rtbMobileImportFile.Text = "";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(37, 100);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(86, 13);
			this.label7.TabIndex = 3;
			this.label7.Text = "MobileImport File";
			// 
			// rtbRegistry
			// 
			this.rtbRegistry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbRegistry.BackColor = System.Drawing.SystemColors.Info;
			this.rtbRegistry.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbRegistry.Location = new System.Drawing.Point(352, 10);
			this.rtbRegistry.Name = "rtbRegistry";
			this.rtbRegistry.ReadOnly = true;
			this.rtbRegistry.Size = new System.Drawing.Size(334, 55);
			this.rtbRegistry.TabIndex = 30;
			this.rtbRegistry.Text = "";
			// 
			// tbMobileImportFile
			// 
			this.tbMobileImportFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbMobileImportFile.Location = new System.Drawing.Point(128, 97);
			this.tbMobileImportFile.Name = "tbMobileImportFile";
			this.tbMobileImportFile.Size = new System.Drawing.Size(307, 20);
			this.tbMobileImportFile.TabIndex = 4;
			this.tbMobileImportFile.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(37, 75);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(71, 13);
			this.label8.TabIndex = 5;
			this.label8.Text = "Registry-entry";
			// 
			// groupBox13
			// 
			this.groupBox13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox13.Controls.Add(this.rtbTelxon);
			this.groupBox13.Controls.Add(this.tbPostProcFile);
			this.groupBox13.Controls.Add(this.tbTelxonImportFile);
			this.groupBox13.Controls.Add(this.tbPostProcessor);
			this.groupBox13.Controls.Add(this.tbScan2BoPostProc);
			this.groupBox13.Controls.Add(this.label32);
			this.groupBox13.Controls.Add(this.label29);
			this.groupBox13.Controls.Add(this.label31);
			this.groupBox13.Controls.Add(this.label30);
			this.groupBox13.Controls.Add(this.ckbImportTelxonFiles);
			this.groupBox13.Location = new System.Drawing.Point(10, 138);
			this.groupBox13.Name = "groupBox13";
			this.groupBox13.Size = new System.Drawing.Size(688, 120);
			this.groupBox13.TabIndex = 33;
			this.groupBox13.TabStop = false;
			this.groupBox13.Text = "Telxon";
			// 
			// rtbTelxon
			// 
			this.rtbTelxon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbTelxon.BackColor = System.Drawing.SystemColors.Info;
			this.rtbTelxon.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbTelxon.Location = new System.Drawing.Point(440, 29);
			this.rtbTelxon.Name = "rtbTelxon";
			this.rtbTelxon.ReadOnly = true;
			this.rtbTelxon.Size = new System.Drawing.Size(246, 85);
			this.rtbTelxon.TabIndex = 33;
			this.rtbTelxon.Text = "";
			// 
			// tbPostProcFile
			// 
			this.tbPostProcFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbPostProcFile.Location = new System.Drawing.Point(189, 94);
			this.tbPostProcFile.Name = "tbPostProcFile";
			this.tbPostProcFile.Size = new System.Drawing.Size(246, 20);
			this.tbPostProcFile.TabIndex = 14;
			this.tbPostProcFile.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tbTelxonImportFile
			// 
			this.tbTelxonImportFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbTelxonImportFile.Location = new System.Drawing.Point(189, 28);
			this.tbTelxonImportFile.Name = "tbTelxonImportFile";
			this.tbTelxonImportFile.Size = new System.Drawing.Size(246, 20);
			this.tbTelxonImportFile.TabIndex = 8;
			this.tbTelxonImportFile.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tbPostProcessor
			// 
			this.tbPostProcessor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbPostProcessor.Location = new System.Drawing.Point(189, 50);
			this.tbPostProcessor.Name = "tbPostProcessor";
			this.tbPostProcessor.Size = new System.Drawing.Size(246, 20);
			this.tbPostProcessor.TabIndex = 10;
			this.tbPostProcessor.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// tbScan2BoPostProc
			// 
			this.tbScan2BoPostProc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbScan2BoPostProc.Location = new System.Drawing.Point(189, 72);
			this.tbScan2BoPostProc.Name = "tbScan2BoPostProc";
			this.tbScan2BoPostProc.Size = new System.Drawing.Size(246, 20);
			this.tbScan2BoPostProc.TabIndex = 12;
			this.tbScan2BoPostProc.TextChanged += new System.EventHandler(this.Value_Changed);
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(39, 97);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(66, 13);
			this.label32.TabIndex = 13;
			this.label32.Text = "PostProcFile";
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(39, 31);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(84, 13);
			this.label29.TabIndex = 7;
			this.label29.Text = "TelxonImportFile";
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(39, 75);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(94, 13);
			this.label31.TabIndex = 11;
			this.label31.Text = "Scan2BoPostProc";
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(39, 53);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(75, 13);
			this.label30.TabIndex = 9;
			this.label30.Text = "PostProcessor";
			// 
			// ckbImportTelxonFiles
			// 
			this.ckbImportTelxonFiles.AutoSize = true;
			this.ckbImportTelxonFiles.Location = new System.Drawing.Point(9, 11);
			this.ckbImportTelxonFiles.Name = "ckbImportTelxonFiles";
			this.ckbImportTelxonFiles.Size = new System.Drawing.Size(111, 17);
			this.ckbImportTelxonFiles.TabIndex = 0;
			this.ckbImportTelxonFiles.Text = "Import Telxon files";
			this.ckbImportTelxonFiles.UseVisualStyleBackColor = true;
			this.ckbImportTelxonFiles.CheckedChanged += new System.EventHandler(this.Value_Changed);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(11, 7);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(58, 23);
			this.label9.TabIndex = 10;
			this.label9.Text = "Config-file";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnReloadConfig
			// 
			this.btnReloadConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnReloadConfig.BackColor = System.Drawing.Color.AliceBlue;
			this.btnReloadConfig.Enabled = false;
			this.btnReloadConfig.Location = new System.Drawing.Point(463, 392);
			this.btnReloadConfig.Name = "btnReloadConfig";
			this.btnReloadConfig.Size = new System.Drawing.Size(103, 23);
			this.btnReloadConfig.TabIndex = 5;
			this.btnReloadConfig.Text = "Undo all changes";
			this.btnReloadConfig.UseVisualStyleBackColor = false;
			this.btnReloadConfig.Click += new System.EventHandler(this.btnReloadConfig_Click);
			// 
			// toolTip1
			// 
			this.toolTip1.AutomaticDelay = 100;
			this.toolTip1.AutoPopDelay = 3000;
			this.toolTip1.InitialDelay = 100;
			this.toolTip1.ReshowDelay = 20;
			this.toolTip1.ShowAlways = true;
			// 
			// FendelorConfig
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.ClientSize = new System.Drawing.Size(716, 422);
			this.Controls.Add(this.btnReloadConfig);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.tbFnaam);
			this.Controls.Add(this.lblMelding);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSave);
			this.Name = "FendelorConfig";
			this.Text = "Fendelor config";
			this.Shown += new System.EventHandler(this.FendelorConfig_Shown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FendelorConfig_Closing);
			this.Load += new System.EventHandler(this.FendelorConfig_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdConfig)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tpDataBase.ResumeLayout(false);
			this.groupBox11.ResumeLayout(false);
			this.groupBox11.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.tpTaal.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.tpPrinten.ResumeLayout(false);
			this.groupBox10.ResumeLayout(false);
			this.groupBox10.PerformLayout();
			this.groupBox9.ResumeLayout(false);
			this.groupBox9.PerformLayout();
			this.tpView.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.tpScanners.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tpRest.ResumeLayout(false);
			this.tpRest.PerformLayout();
			this.groupBox12.ResumeLayout(false);
			this.groupBox12.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tpGrid.ResumeLayout(false);
			this.tpSelledor.ResumeLayout(false);
			this.tpSelledor.PerformLayout();
			this.groupBox15.ResumeLayout(false);
			this.groupBox15.PerformLayout();
			this.tpScan2Bo.ResumeLayout(false);
			this.tpScan2Bo.PerformLayout();
			this.groupBox14.ResumeLayout(false);
			this.groupBox14.PerformLayout();
			this.groupBox13.ResumeLayout(false);
			this.groupBox13.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the form on the single-threaded apartment thread that Windows Forms common
			// dialogs, such as the folder browser, require.
			Application.Run(new FendelorConfig());
		}

		/// <summary>
		/// Close raises the Closing event, where pending changes are offered for saving before the
		/// form goes away.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Load runs before Shown, so the grid tab is already gone when the Shown handler selects
		/// the first page.
		/// </summary>
		private void FendelorConfig_Load(object sender, EventArgs e)
		{
			// Delete sheet containing all parameters
			tabControl1.TabPages.Remove(tpGrid);
		}

		/// <summary>
		/// Setup runs once the form is visible, so the search's message boxes and folder dialog
		/// appear over it. Init fails only when the folder search is cancelled, and that ends the
		/// application.
		/// </summary>
		private void FendelorConfig_Shown(object sender, EventArgs e)
		{
			// Application.Exit returns to this handler, so the selection line below still runs
			// after a cancelled search.
			if (!Init())
				Application.Exit();
			// Selects the first page, which is the database tab because the grid tab was removed
			// in Load.
			tabControl1.SelectedIndex = 0;
		}
			
		/// <summary>
		/// Returns false only when the folder dialog is cancelled. Every other path ends with a
		/// folder that holds the main config and a completed LeesConfigs.
		/// </summary>
		private bool Init()
		{
			// Fill kies vals cfg for alle parameters
			VulDefaults();
			// Fill tooltip textfields
			VulComments();

			// The combo items must exist before VulTabs selects entries by value in VulTpTaal and
			// VulTpView.
			cbTalen.Items.Clear() ;
			// Names are added in talen order, so the combo's item order matches both language
			// lists.
			foreach (string s in talen)
			{
				cbTalen.Items.Add(s) ;
			}

			// Cleared first so the combo holds exactly these five entries.
			cbBackGrImStyle.Items.Clear() ;
			// These texts are matched case-insensitively against BackgroundImageStyle. A stored
			// "TOPLEFT" therefore selects "TopLeft" and is saved back in that casing.
			cbBackGrImStyle.Items.Add("Standard");
			cbBackGrImStyle.Items.Add("Scaled");
			cbBackGrImStyle.Items.Add("ScaledNoAspect");
			cbBackGrImStyle.Items.Add("Tile");
			cbBackGrImStyle.Items.Add("TopLeft");

			// Test if installation option was selected in Add/remove progs
			// This location is the most up to date
			BoDir = BepaalBoDirAhvRegistry();
			// The drive search runs when the registry value is absent ("~"), or when its folder
			// lacks the main config. In the second case CheckConfigAanw has already shown a
			// message box for it.
			if ( (BoDir == "~") || !CheckConfigAanw(BoDir) )
				BoDir = ZoekConfig();
			
			// Repeats the folder dialog until the user picks a folder that holds the main config
			// or cancels. A pick without the config returns "~" and loops again.
			while(BoDir == "~")
				BoDir = BrowseConfigDir();

			// An empty string means the dialog was cancelled, and the Shown handler answers that
			// by exiting.
			if (BoDir == "")
			{
				// Nothing was read, so nothing is pending: Save is still enabled as the designer
				// left it, and the Closing handler would otherwise ask to save on the way out.
				btnSave.Enabled = false;
				return false;
			}
			

			// Clears the status text that the registry lookup or a failed check left behind before
			// the files are read.
			lblMelding.Text = "";
			// LeesConfigs calls VulDefaults again, so the lists seeded at the top of Init are
			// replaced before any file is merged.
			LeesConfigs();
			return true;
		}

		// Do we have scan2bo
		private bool ZoekS2BConfigs()
		{
			// Both file paths are built from the current BoDir. If only one file exists, the
			// Scan2Bo settings are neither read nor written.
			string cfgS2B = BoDir + "\\" + CfgS2B;
			string cfgS2Bpp = BoDir + "\\" + CfgS2Bpp;
			// FileInfo.Exists is false for a missing file and also for a folder of the same name,
			// so either case counts as absent.
			FileInfo fiS2B = new FileInfo(cfgS2B);
			FileInfo fiS2Bpp = new FileInfo(cfgS2Bpp);
			if (!fiS2B.Exists || !fiS2Bpp.Exists)
				return false;

			return true;
		}

		/// <summary>
		/// Reads the "path" value under the App paths entry for the main executable in the
		/// local-machine hive. It returns "~" when the value is missing.
		/// </summary>
		private string BepaalBoDirAhvRegistry()
		{
			// Ends up holding either the registry folder, without a trailing backslash, or the
			// marker "~".
			string boDir;
			// Open registry
			Microsoft.Win32.RegistryKey RegLocalMachine = Microsoft.Win32.Registry.LocalMachine;
			// Each level is opened read-only; a missing key ends the chain with null.
			Microsoft.Win32.RegistryKey regKeyPrograms = RegLocalMachine.OpenSubKey("Software");
			Microsoft.Win32.RegistryKey regKeyMicrosoft = regKeyPrograms?.OpenSubKey("microsoft") ;
			Microsoft.Win32.RegistryKey regKeyWindows = regKeyMicrosoft?.OpenSubKey("Windows") ;
			Microsoft.Win32.RegistryKey regKeyCurrentVersion = regKeyWindows?.OpenSubKey("CurrentVersion") ;
			Microsoft.Win32.RegistryKey regKeyAppPaths = regKeyCurrentVersion?.OpenSubKey("App paths") ;
			Microsoft.Win32.RegistryKey regKeyFendeLor = regKeyAppPaths?.OpenSubKey("Fendelor.exe") ;

			// GetValue returns the supplied default "unknown" when the value is absent, as does a
			// missing key. The cast expects a string value.
			boDir = (string) (regKeyFendeLor?.GetValue("path","unknown") ?? "unknown") ;
			if (boDir == "unknown")
				boDir = "~";
			else
			{
				// Strips one trailing backslash, so "D:\App\" becomes "D:\App". Paths built as
				// BoDir + "\\" + name then get a single separator.
				if (boDir.EndsWith("\\"))
					boDir = boDir.Remove(boDir.LastIndexOf("\\"),1);
				// Shows where BoDir came from. Init clears this text before LeesConfigs runs.
				lblMelding.Text = "(Registry) " + boDir ;
			}

			// dispose used obs.
			regKeyFendeLor?.Close();
			// Keys are closed from the deepest level up, and each ?. skips a level that was never
			// opened.
			regKeyAppPaths?.Close();
			regKeyCurrentVersion?.Close();
			regKeyWindows?.Close();
			regKeyMicrosoft?.Close();
			regKeyPrograms?.Close();
			// The hive handle from Registry.LocalMachine is closed last.
			RegLocalMachine.Close();
	
			return boDir;
		}

		/// <summary>
		/// Probes drive C and then D. On each drive BoDirProgramFiles is tried before
		/// BoDirStoreman, and the first folder holding Cfg wins; the result is "~" when none does.
		/// </summary>
		private string ZoekConfig()
		{
			// Stays "~" unless one of the four probes finds the main config. For example, with the
			// file only under D: + BoDirStoreman, both C paths miss, drv becomes 'D', the first D
			// path misses, and the second is returned.
			string boDir = "~";

			// Try Program Files and Storeman folders/drives
			char drv = 'C';
			do
			{
				// On drive C this builds "C:" + BoDirProgramFiles + "\" + Cfg, an absolute path
				// because the folder text starts with a backslash.
				string s = drv + ":" + BoDirProgramFiles + "\\" + Cfg;
				FileInfo fi = new FileInfo(s);
				if (fi.Exists)
				{
					// The stored folder leaves out the file name and has no trailing backslash,
					// matching the form of the registry result.
					boDir = drv + ":" + BoDirProgramFiles ;
					break;
				}

				s = drv + ":" + BoDirStoreman + "\\" + Cfg;
				FileInfo fi2 = new FileInfo(s);
				if (fi2.Exists)
				{
					boDir = drv + ":" + BoDirStoreman ;
					break;
				}
				
				// Ends the walk after D: a C advances to D, and any other letter stops the loop.
				if (drv == 'C') drv = 'D';
				else break;

			}while(true);

			return boDir;
		}

		/// <summary>
		/// Returns whether dir holds the main config. On failure it also shows a message box and
		/// disables Undo. On success it clears the status label.
		/// </summary>
		private bool CheckConfigAanw(string dir)
		{
			string cfg = dir + "\\" + Cfg;
			FileInfo fi = new FileInfo(cfg);
			if (!fi.Exists)
			{
				// The status label and the message box carry the same text, so the missing path
				// stays visible after the box is closed.
				lblMelding.Text = cfg + " niet gevonden" ;
				MessageBox.Show( cfg + " niet gevonden." );
				// Undo is turned off here even when the lists still hold values from an earlier
				// load.
				btnReloadConfig.Enabled = false;
				return false;
			}

			lblMelding.Text = "" ;
			return true;
		}

		/// <summary>
		/// Loads one file into dsConfig and merges its key/value rows into the parallel lists, with
		/// typeVal as that file's flag bit.
		/// </summary>
		private void LeesConfig(int typeVal, string fnaam)
		{
			// The code relies on the second inferred table holding the key and value columns. A
			// row whose value is missing fails the string cast.
			dsConfig.ReadXml(fnaam, XmlReadMode.Auto);
			// Rows are walked in document order, so a key repeated within one file ends with its
			// last occurrence.
			for(int i=0 ; i<dsConfig.Tables[1].Rows.Count ; i++)
			{
				string k = (string) dsConfig.Tables[1].Rows[i]["key"];
				string v = (string) dsConfig.Tables[1].Rows[i]["value"];
				// A known key takes this file's value and gains its bit. ServerName with mask 7
				// stays 7, while a mask-2 key that also appears in the main file becomes 3 and is
				// then written to both files.
				int n = kies.IndexOf(k);
				if (n >= 0)
				{
					// Overwrites the default, or the value from a file read earlier in the same
					// LeesConfigs pass.
					vals[n] = v;
					int fg = (int) cfgs[n];
					fg |= typeVal;
					cfgs[n] = fg ;
				}
				else
				{
					// A key without a default is kept with only this file's bit, so settings
					// unknown to the tabs survive a save of the file they came from.
					kies.Add(k);
					vals.Add(v);
					cfgs.Add(typeVal);
				}
			}
		}

		/// <summary>
		/// Rebuilds the merged settings from disk: the lists are reset to the defaults, the Scan2Bo
		/// files overwrite them first, and the main file overwrites last.
		/// </summary>
		private void LeesConfigs()
		{
			// VulDefaults creates new lists. Keys that came only from an earlier load, and edits
			// not yet saved, are therefore discarded.
			VulDefaults();
			// Do we have scan2bo configs?
			Scan2BoAanwezig = ZoekS2BConfigs();

			// Tracking stays off until the tabs are filled. On the early return below it stays
			// false, so later edits are not tracked.
			Value_Changed_Enabled = false ;

			string s = "";
			string cfgname = "";
			int typeVal = 0;
			// A fresh DataSet for each load, so its tables are inferred from the files read now.
			dsConfig = new DataSet();

			// First read in defaults....
			if (Scan2BoAanwezig)
			{
				// Clear removes the previous file's rows but keeps the inferred tables, and the
				// next ReadXml adds its rows to the same structure.
				dsConfig.Clear();
				// TypeProps returns the bit for cfgs and sets the file name in one call.
				typeVal = TypeProps(types.s2b, out cfgname);
				s = BoDir + "\\" + cfgname; 
				// The mask-2 file is merged before the mask-4 file, so a key present in both ends
				// with the mask-4 file's value.
				LeesConfig(typeVal, s);

				dsConfig.Clear();
				typeVal = TypeProps(types.s2bpp, out cfgname);
				s = BoDir + "\\" + cfgname; 
				LeesConfig(typeVal, s);
			}

			// Read FendeLor config last to get precedence which is...
			dsConfig.Clear();
			typeVal = TypeProps(types.slix, out cfgname);
			s = BoDir + "\\" + cfgname;
			// The main file is checked here because the Scan2Bo files were read only after
			// ZoekS2BConfigs confirmed they exist.
			FileInfo fi = new FileInfo(s);
			// Without the main config the tabs, Save and Undo are disabled. The lists still hold
			// the defaults and any values from the Scan2Bo files.
			if (!fi.Exists)
			{
				// The message names the full path that was tried.
				lblMelding.Text = s + " niet gevonden" ;
				tabControl1.Enabled = false;
				btnReloadConfig.Enabled = false;
				btnSave.Enabled = false;
				return;
			}
			else
				tbFnaam.Text = s;
			LeesConfig(typeVal, s);


			// The controls are filled only after all files are merged, so each control shows the
			// winning value.
			VulTabs();
			// This is the only place the tabs are enabled, and it is reached only after a
			// successful merge.
			tabControl1.Enabled = true;
			// Initialized so set some buttons
			btnReloadConfig.Enabled = false;
			// A fresh load counts as unchanged, so closing right away asks nothing.
			btnSave.Enabled = false;
			Value_Changed_Enabled = true ;
		}

		/// <summary>
		/// Copies vals into every tab with tracking off, so the Checked and Text assignments do not
		/// trigger LeesTabs.
		/// </summary>
		private void VulTabs()
		{
			Value_Changed_Enabled = false ;
			
			VulTpDataBase();
			VulTpScanners();
			VulTpTaal();
			VulTpView();
			VulTpPrinten();
			VulTpSelledor();
			VulTpRest();
			if (Scan2BoAanwezig)
			{
				// The Scan2Bo page is appended at the end of the tabs when the files appear after
				// a folder change. It is removed when they are missing.
				if (!tabControl1.TabPages.Contains(tpScan2Bo))
					tabControl1.TabPages.Add(tpScan2Bo);
				VulTpScan2Bo();
			}
			else
				tabControl1.TabPages.Remove(tpScan2Bo);

			// Tracking resumes here, so any later control event copies the tabs back into vals.
			Value_Changed_Enabled = true ;
		}

		/// <summary>
		/// Copies every control back into vals. The Scan2Bo page is skipped when its files are
		/// absent, which leaves those keys unchanged.
		/// </summary>
		private void LeesTabs()
		{
			// Each Lees* call writes only the keys its own tab owns, so the order of these calls
			// does not change the result.
			LeesTpDataBase();
			LeesTpScanners();
			LeesTpTaal();
			LeesTpView();
			LeesTpPrinten();
			LeesTpSelledor();
			LeesTpRest();
			if (Scan2BoAanwezig)
				LeesTpScan2Bo();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			Opslaan() ;
		}

		private void Opslaan()
		{
			// Save to dataset, make sure last tabevent reflected
			LeesTabs();

			string s = "";
			string cfgname = "";
			int typeVal = 0;

			// First FendeLor....
			typeVal = TypeProps(types.slix, out cfgname);
			// Each file gets only the entries whose mask includes its bit. The existing file is
			// then rotated into the backups before it is overwritten.
			DsOpnieuwVullen(typeVal);
			// The main file is written first. If a later backup or write throws, the main file has
			// already been replaced.
			s = BoDir + "\\" + cfgname;
			BackupFile(s);
			// dsConfig keeps the structure of the main file, which was read last. Its first
			// table's row is the parent for the rows of every file written here.
			dsConfig.WriteXml(s);

			// Scan2BoAanwezig comes from the last load, so Scan2Bo files that appeared since then
			// are not written.
			if (Scan2BoAanwezig)
			{
				typeVal = TypeProps(types.s2b, out cfgname);
				DsOpnieuwVullen(typeVal);
				s = BoDir + "\\" + cfgname;
				BackupFile(s);
				dsConfig.WriteXml(s);

				typeVal = TypeProps(types.s2bpp, out cfgname);
				DsOpnieuwVullen(typeVal);
				s = BoDir + "\\" + cfgname;
				BackupFile(s);
				dsConfig.WriteXml(s);

			}
			// Nothing is pending after writing, so the Closing handler will not ask again.
			btnReloadConfig.Enabled = false;
			btnSave.Enabled = false;
		}

		/// <summary>
		/// Keeps up to five copies named file + "sav1" to "sav5", with the newest in sav1. With
		/// sav1 to sav5 present, old sav5 is dropped, sav5 gets old sav4, and so on down to sav2,
		/// which gets old sav1; sav1 then gets the current file. It always returns true, and the
		/// final CopyTo throws when the file itself does not exist.
		/// </summary>
		public bool BackupFile(string fnaam)
		{
			string pad1="", pad2 ="";
			// fi is created before the rotation but used only at the end, after sav1 has been
			// copied to sav2.
			FileInfo fi = new FileInfo(fnaam);

			// parameter means history of n saves
			for(int i=5; i>=2; i--)
			{
				// Counting down from 5 frees each slot before the next older copy moves into it.
				pad1 = fnaam + "sav" + (i-1); 
				pad2 = fnaam + "sav" + (i);
				FileInfo fi2 = new FileInfo(pad2);
				FileInfo fi1 = new FileInfo(pad1);

				// Deleting the slot first lets the CopyTo below run without overwrite.
				if (fi2.Exists) 
					fi2.Delete();
				// A missing older slot is skipped, so gaps are allowed. For example, with only
				// sav1 present, the passes for 5, 4 and 3 do nothing and the last pass copies sav1
				// to sav2.
				if (fi1.Exists) 
					fi1.CopyTo(pad2);
			}
			pad2 = fnaam + "sav" + (1);
			// Overwrite is allowed because sav1 was copied to sav2 and still exists.
			fi.CopyTo( pad2, true );
			return true;
		}


		/// <summary>
		/// Replaces the key/value rows in dsConfig with those for one file. An entry qualifies when
		/// its mask has the typeVal bit: with typeVal 2, masks 2, 3, 6 and 7 pass, while 1 and 4 do
		/// not.
		/// </summary>
		private void DsOpnieuwVullen(int typeVal)
		{
			// Only the second table's rows are replaced. The first table, which holds the parent
			// row, is written unchanged.
			dsConfig.Tables[1].Rows.Clear();
			// Every new row is attached to the first row of the first table, so the XML nests all
			// keys under that one parent element.
			DataRow pr = dsConfig.Tables[0].Rows[0];

			// Rows follow kies order: the VulDefaults entries first, then keys first met in the
			// files, in the order they were read.
			for(int i=0 ; i<kies.Count ; i++)
			{
				int fg = (int) cfgs[i];
				if ( (fg & typeVal) == typeVal )
				{
					// Values go in as the strings held in vals, so every setting is written as
					// text.
					DataRow dr = dsConfig.Tables[1].NewRow();
					dr.SetParentRow(pr);
					dr["key"] = kies[i];
					dr["value"] = vals[i];
					dsConfig.Tables[1].Rows.Add(dr) ;
				}
			}
		}

		/// <summary>
		/// The bits are distinct powers of two, so cfgs masks can combine them with OR and test
		/// them with AND.
		/// </summary>
		private int TypeProps(types type, out string cfgname)
		{
			cfgname = "" ;
			int typeVal = 0;
			// A value outside the three members leaves cfgname empty and returns 0. With mask 0,
			// the test (fg & 0) == 0 in DsOpnieuwVullen would pass for every entry.
			switch(type)
			{
				case(types.slix): 
					cfgname = Cfg;
					typeVal = 1;
					break;
				case(types.s2b): 
					cfgname = CfgS2B;
					typeVal = 2;
					break;
				case(types.s2bpp): 
					cfgname = CfgS2Bpp;
					typeVal = 4;
					break;
			}
			return typeVal;
		}

		/// <summary>
		/// A cancelled dialog, or a folder without the main config, changes nothing. Otherwise the
		/// result replaces BoDir and the files are reloaded.
		/// </summary>
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			string boDir = BrowseConfigDir();
			if (boDir != "" && boDir != "~")
			{
				// The previous folder is replaced only now, after BrowseConfigDir has confirmed
				// that the main config exists.
				BoDir = boDir;
				// Reloading rebuilds the lists from disk without asking, so any unsaved edits are
				// dropped.
				LeesConfigs();
			}
		}
		/// <summary>
		/// Returns the chosen folder when it holds the main config, "~" when it does not, and "" on
		/// cancel. The dialog opens at the current BoDir.
		/// </summary>
		private string BrowseConfigDir()
		{
			string boDir = "";

			fbdConfig.ShowNewFolderButton = false;
			fbdConfig.RootFolder = System.Environment.SpecialFolder.MyComputer;
			// During Init's loop BoDir is still the marker "~" here, so the dialog receives that
			// text as its start path.
			fbdConfig.SelectedPath = BoDir;
			fbdConfig.Description = "Browse for Fendelor-folder";
			DialogResult fbdResult = fbdConfig.ShowDialog();
			if (fbdResult ==DialogResult.OK)
			{
				string dir = fbdConfig.SelectedPath;
				// For a folder without the main config, CheckConfigAanw shows its own message box
				// before "~" is returned.
				if (!CheckConfigAanw(dir))
				{
					boDir = "~";
				}
				else
				{
					// Empties dsConfig's rows before the caller reloads. LeesConfigs then replaces
					// the DataSet with a new one in any case.
					dsConfig.Clear();
					boDir = dir;
				}
					
			}
			else
			{
				boDir = "";
			}
			return boDir;
		}

		/// <summary>
		/// A key press in the grid enables Save directly, without passing through Value_Changed.
		/// </summary>
		private void grdConfig_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			btnSave.Enabled = true;
		}

		private void grdConfig_Enter(object sender, System.EventArgs e)
		{
			btnSave.Enabled = true;
		}

		/// <summary>
		/// Fills the read-only info boxes beside the controls. The e-mail texts embed
		/// DefaultEmailTo and DefaultEMailServer, so they follow those constants.
		/// </summary>
		private void VulComments()
		{
			rtbInfoDB.Text		= "\nServername and Database are shared for Fendelor and CrystalReports." ; 
			rtbInfoDB2.Text		= "Command Timeout for SQL commands. Value of 0 indicates no timeout. Good for production environments. " ;
			rtbInfoCred.Text	= "Credentials for program database connection, should match CrystalReports-credentials in normal circumstances." ;
			rtbInfoCred2.Text	= "If userId and password not set, Crystal assumes integrated logon. Credentials for program database connection. Only used if EmbeddedCredentials not used."  ;
			rtbInfoNetwork.Text	= "Via the StoreManCmd program commands can be send to clients. Clients listen on this network port. It must be consistently used in one organisation to be able to use this program. Commands available to the administrator are: \nSend a message to all connected clients\t\nSend a warning message to clients to leave the application \nForce all clients to close with a specified amount of time. (counting down...) \nSet to true or false. False disables listening for commands on the network. If set to true the windows firewall may popup at start-time to ask to unblock this port. Warn users to click 'yes'."  ;

			rtbInfoDefaultTaal.Text = "The default language, used for the logon screen."  ; 
			rtbInfoLangResx.Text = "Language resource names...\nDo Not Change. Translations require correct settings!"  ;

			rtbInfoBackground1.Text = "BackgroundImage for the Applicaton";
			// The style names described here are the five combo items that Init adds.
			rtbInfoBackground2.Text	= "The drawstyle of the image\n   Scaled or Standard: image is resised to fit the bounds, keeping aspect ratio \n   ScaledNoAspect: scaled to fit the client rectangle \n   Tile: image is tiled after sizing to ImageSize below \n   TopLeft: image is drawn top-left in original size, filled with background";
			rtbInfoBackground3.Text	= "The Size at which the image will be drawn (future release)";
			rtbInfoBackground4.Text = "The background color of the client area\nCan be known color names or RGB separated with , like 240,255,240";

			rtbInfoViewFormnames.Text= "Formnames can be shown. This is considered an helpdesk option. It can be toggled via the menu. This setting determines the default, startup setting.Limit the formname to a maximum of this length. If it is too long, typename of left part is preceded by ellipsis." ; 
			rtbInfoViewDiv.Text	= "Store Windows Positions and content.\nIf the app is unstable because of saved state, change entry to false and reset the windows state via the userinterface Then switch it back on." ; 
			rtbInfoViewDiv2.Text = "A main screen can only be started once. No MDI screen clutter!" ;
			rtbInfoViewDiv3.Text = "Use XP Style controls or old Windows2000 look" ;
			
			rtbInfoScanners.Text	= "Scanner support.\nMenuoptions will be affected by this setting. In the installation of mobilescan and mobilestore this file must be searched for and optionally change the settings." ; 
			rtbInfoTelxon.Text	= "If Telxon is installed these settings give the telxon working directory and the command file to start. dctelxon must be of a special kind. \n  @echo off\n  @dttelxon -ptelxon.par\n  e:\\storeMan\\StoreMan\\Scan2Bo\\bin\\Debug\\Scan2Bo.exe e:\\telxon\\dcinput.txt\n  cd e:\\telxon"  ; 

			rtbInfoCR.Text	= "\nThe path to the directory where reports reside." ; 
			rtbInfoCR2.Text	= "Preload crystal reports during startup phase." ; 
			rtbInfoCR3.Text	= "The logo to use in reports. The default should be : ReportDir (see above) \\WhitePixel.jpg \nSo if no logo is defined, a white pixel is taken" ; 

			rtbInfoPrinters.Text	= "\nPOS Line Printer Support on this computer"  ; 
			rtbInfoPrinters2.Text	= "POS Receipt Printer output path"  ; 

			this.rtbSendEmail.Text = "Send an e-mail if an unhandled exception occurs." ;
			this.rtbTakeScreenshot.Text = "Try to take a screenshot of the desktop on error." ;
			this.rtbEmailScreenshot.Text = "Also e-mail the screenshot (if <Send e-mail> is checked)." ;
			this.rtbLogToEventLog.Text = "Write the error in the application event log." ;
			this.rtbLogToFile.Text = "Log the error to a file. The file is named <appl.exe>.UnhandledExceptionLog.txt." ;
			this.rtbDisplayDialog.Text = "Display a neat dialog to the user explaining what happened and what he needs to do.";
			this.rtbIgnoreDebugErrors.Text = "When running in the debugger (development), skip the error handler registration if true. If false, handler is called after first chance is thrown to the debugger. Do continue to enter handler.";
			this.rtbKillAppOnException.Text = "Kill the application on exception or try to continue. In our case, always kill. Continuing might result in dataloss further on.";
			// Built by concatenation, so the text always names the current value of the constant.
			this.rtbEmailTo.Text = "E-mailaddress if other then " + DefaultEmailTo;
			this.rtbEMailServer.Text = "If other SMTP mail delivery server (port 25 outgoing blocked by isa etc)\nDefault: mail.vendor.example. Remember if EmailTo is not vendor.example, " + DefaultEMailServer + " does not relay, so other server is also required!" ;

			// Rest
			this.rtbInfoSoundDir.Text = "\nThe directory with soundevents"  ; 
			this.rtbInfoMMEvents.Text = "\nEnable optional sounds (like 'please logon')"  ; 
			this.rtbInfoSingleInstance.Text = "\nSingle Instance Application Check. Application can only be started once."  ; 
			// The text tells the user that only PlugInDir1 has a control on this tab.
			this.rtbInfoPlugIn.Text = "\nPlugIn directory.\nWill look for variable PlugInDir1\n(If more than 1 needed, edit Config-file yourself)";

			// Scan2Bo
			this.rtbRegistry.Text = "Mobile Scan/Input settings for Symbol datafiles.\n\nWe can read the MobileStore- or MobileScan-filename in the registry \nor in this Config-file."  ; 
			this.rtbMobileImportFile.Text = "Only used if 'Use entry in Registry' NOT is checked."  ; 
			this.rtbRegEntry.Text = "If 'Use entry in Registry' is checked this entry must be filled." ;
			this.rtbTelxon.Text  = "\n\n\nTelxon-info"  ; 
			this.rtbAutoClose.Text = "AutoClose feature"  ; 
		}

		/// <summary>
		/// Seeds kies, vals and cfgs with every key the tabs and credential dialogs use, each with
		/// a fallback value and its file mask. All lookups depend on these entries, so a new
		/// setting needs a line here for its control to be filled and saved. Values read from the
		/// files later replace these defaults.
		/// </summary>
		private void VulDefaults()
		{
			// New lists rather than Clear. Every method reaches the lists through these fields, so
			// the replacement is seen everywhere.
			kies = new ArrayList();
			cfgs = new ArrayList();
			vals = new ArrayList();

			// Mask 1: the key belongs to the main file only.
			cfgs.Add(1);
			kies.Add("SaveWindowState");
			vals.Add("true");

			// Mask 7: the key is shared by all three files, so one edit is written to each of
			// them.
			cfgs.Add(7);
			// A mask-7 entry is written to every file that is present at save time.
			kies.Add("ServerName");
			vals.Add("dbserver.example");

			cfgs.Add(7);
			kies.Add("Database");
			vals.Add("fendelor_new");

			// Its text decides which credentials radio button VulTpDataBase checks. Only the exact
			// "true" selects embedded credentials.
			cfgs.Add(1);
			kies.Add("UseEmbeddedCredentials");
			vals.Add("true");

			// Userid and Password hold the report credentials that btnCRAuth_Click edits. Lookups
			// are case-sensitive, so the key must stay spelled "Userid".
			cfgs.Add(1);
			kies.Add("Userid");
			vals.Add("userdefinedvalue");

			cfgs.Add(1);
			kies.Add("Password");
			vals.Add("userdefinedvalue");

			// The three Dsn keys have no control on any tab. Only btnDSNAuth_Click and
			// Cred_CheckedChanged change them, so LeesTabs never overwrites them.
			cfgs.Add(1);
			kies.Add("DsnTrustedConnection");
			vals.Add("true");

			cfgs.Add(1);
			kies.Add("DsnUserId");
			vals.Add("userdefinedvalue");

			cfgs.Add(1);
			kies.Add("DsnPassword");
			vals.Add("userdefinedvalue");

			cfgs.Add(1);
			kies.Add("ReportDir");
			vals.Add("C:\\StoreMan\\StoreMan\\Reports");

			cfgs.Add(1);
			kies.Add("CrLogo");
			vals.Add("c:\\temp\\fashion.jpg");

			// Stored as text and never parsed in this class, so whatever is typed is written as
			// is.
			cfgs.Add(7);
			kies.Add("DatabaseTimeout");
			vals.Add("0");

			// This default equals taalIds[0], the same id LeesTpTaal falls back to when nothing is
			// selected.
			cfgs.Add(7);
			kies.Add("DefLanguage");
			vals.Add("1043");

			cfgs.Add(7);
			kies.Add("StoreManLangResource");
			vals.Add("StoreMan.strings");

			cfgs.Add(7);
			kies.Add("VelriNixLangResource");
			vals.Add("VelriNix.strings");

			cfgs.Add(1);
			kies.Add("NetworkPort");
			vals.Add("14531");

			cfgs.Add(1);
			kies.Add("NetworkCommands");
			vals.Add("true");

			// Unlike most flags, FormNames uses "yes"/"no", and VulTpView and LeesTpView both
			// follow that form.
			cfgs.Add(7);
			kies.Add("FormNames");
			vals.Add("yes");

			cfgs.Add(7);
			kies.Add("FormNamesMaxLen");
			vals.Add("50");

			cfgs.Add(7);
			kies.Add("SoundDirectory");
			vals.Add("Sounds");

			cfgs.Add(7);
			kies.Add("MultimediaEvents");
			vals.Add("no");

			// VulTpRest parses this value with int.Parse, so it must stay numeric.
			cfgs.Add(1);
			kies.Add("PlugInDirs");
			vals.Add("1");

			cfgs.Add(1);
			kies.Add("PlugInDir1");
			vals.Add("C:\\StoreMan\\StoreMan\\PlugInOne\\bin\\Debug");

			cfgs.Add(1);
			kies.Add("MobileScanAvailable");
			vals.Add("false");

			cfgs.Add(1);
			kies.Add("MobileStoreAvailable");
			vals.Add("false");

			cfgs.Add(1);
			kies.Add("TelxonAvailable");
			vals.Add("false");

			cfgs.Add(1);
			kies.Add("TelxonWorkingDir");
			vals.Add("c:\\telxon");

			cfgs.Add(1);
			kies.Add("TelxonCmdProg");
			vals.Add("c:\\telxon\\DCBoTelxon.bat");

			cfgs.Add(1);
			kies.Add("SingleInstanceApp");
			vals.Add("true");

			cfgs.Add(1);
			kies.Add("SingleInstanceScreens");
			vals.Add("true");

			cfgs.Add(1);
			kies.Add("BackgroundImage");
			vals.Add("c:\\StoreMan\\StoreMan\\StoreMan\\garranix.jpg");

			cfgs.Add(1);
			kies.Add("BackgroundImageStyle");
			vals.Add("TOPLEFT");

			// Kept as text, and no code in this class splits it into width and height.
			cfgs.Add(1);
			kies.Add("BackgroundImageSize");
			vals.Add("800,600");

			// A colour name such as this is the form btnKiesKleur_Click writes for a known colour.
			cfgs.Add(1);
			kies.Add("BackgroundColor");
			vals.Add("White");

			cfgs.Add(1);
			kies.Add("UseXPLook");
			vals.Add("true");

			cfgs.Add(1);
			kies.Add("PreloadCrystal");
			vals.Add("false");

			cfgs.Add(1);
			kies.Add("PosReceiptPrinter");
			vals.Add("true");

			cfgs.Add(1);
			kies.Add("WindowsPrinter");
			vals.Add("true");

			cfgs.Add(1);
			kies.Add("LPDir");
			vals.Add("\\\\dbserver.example\\OPOS_Printer2");

			cfgs.Add(7);
			kies.Add("SendEmail");
			vals.Add("true");

			cfgs.Add(7);
			kies.Add("TakeScreenshot");
			vals.Add("true");

			cfgs.Add(7);
			kies.Add("EmailScreenshot");
			vals.Add("true");

			cfgs.Add(7);
			kies.Add("LogToEventLog");
			vals.Add("true");

			cfgs.Add(7);
			kies.Add("LogToFile");
			vals.Add("true");

			cfgs.Add(7);
			kies.Add("DisplayDialog");
			vals.Add("true");

			cfgs.Add(7);
			kies.Add("IgnoreDebugErrors");
			vals.Add("true");

			cfgs.Add(7);
			kies.Add("KillAppOnException");
			vals.Add("true");

			// Empty defaults. VulTpSelledor shows them as empty, and LeesTpSelledor turns empty
			// into DefaultEmailTo and DefaultEMailServer on the next edit or save.
			cfgs.Add(7);
			kies.Add("EmailTo");
			vals.Add("");

			cfgs.Add(7);
			kies.Add("EMailServer");
			vals.Add("");


			// Mask-2 keys belong to CfgS2B only. Their controls are read and saved only when
			// Scan2BoAanwezig is true.
			cfgs.Add(2);
			kies.Add("ImportTelxonFiles");
			vals.Add("no");

			cfgs.Add(2);
			kies.Add("ImportMobileXFiles");
			vals.Add("no");

			// Scan2Bo flags use "yes"/"no". VulTpScan2Bo checks a box only for the exact "yes".
			cfgs.Add(2);
			kies.Add("UseMobileRegistry");
			vals.Add("yes");

			cfgs.Add(2);
			kies.Add("MobileImportFile");
			vals.Add("C:\\temp\\export.txt");

			cfgs.Add(2);
			kies.Add("RegEntry");
			vals.Add("\\HKEY_LOCAL_MACHINE\\Software\\LORROLIO\\MobileStore\\ExportFile");

			cfgs.Add(2);
			kies.Add("TelxonImportFile");
			vals.Add("C:\\temp\\dcinput.txt");

			cfgs.Add(2);
			kies.Add("PostProcessor");
			vals.Add("C:\\lorrolio\\ms\\dtms.exe");

			cfgs.Add(2);
			kies.Add("Scan2BoPostProc");
			vals.Add("C:\\Program Files\\LORROLIO\\fendelor\\Scan2BoPostProc.EXE");

			cfgs.Add(2);
			kies.Add("PostProcFile");
			vals.Add("C:\\lorrolio\\ms\\msexport.txt");

			// Mask-4 keys belong to CfgS2Bpp only.
			cfgs.Add(4);
			kies.Add("AutoCloseOnError");
			vals.Add("no");

			cfgs.Add(4);
			kies.Add("AutoCloseOnSuccess");
			vals.Add("yes");
		}

		/// <summary>
		/// Clears the text boxes and check boxes first, so a missing key leaves a control blank
		/// rather than showing the previous load. It also fills the network controls placed on the
		/// Other tab.
		/// </summary>
		private void VulTpDataBase()
		{
			tbServer.Text = "";
			tbDataBase.Text = "";
			tbTimeOut.Text = "";
			ckbNetworkCmd.Checked = false;
			tbNetworkPort.Text = "";

			// The lookups are guarded, but after VulDefaults every key read here is present, so
			// each guard succeeds.
			int n = kies.IndexOf("ServerName");
			if ( n >= 0 )
				tbServer.Text	= (string) vals[n];
			
			n = kies.IndexOf("Database");
			if ( n >= 0 )
				tbDataBase.Text	= (string) vals[n];

			n = kies.IndexOf("DatabaseTimeout");
			if ( n >= 0 )
				tbTimeOut.Text	= (string) vals[n];

			n = kies.IndexOf("UseEmbeddedCredentials");
			if ( n >= 0 )
			{
				// Only the exact text "true" selects embedded credentials; any other value selects
				// standard authentication. Setting these buttons can raise Cred_CheckedChanged
				// even with tracking off, so loading "true" also resets the credential values in
				// vals.
				rbEmbCred.Checked = (string) vals[n] == "true";
				// Both buttons sit in groupBox5, so checking one clears the other, and the second
				// line settles the same state explicitly.
				rbStandardAuth.Checked = (string) vals[n] != "true" ;
			}

			n = kies.IndexOf("NetworkCommands");
			// NetworkCommands uses "true"/"false", and only the exact "true" checks the box.
			if ( n >= 0 )
				ckbNetworkCmd.Checked = (string) vals[n] == "true";

			n = kies.IndexOf("NetworkPort");
			if ( n >= 0 )
				tbNetworkPort.Text = (string) vals[n] ;
		}

		/// <summary>
		/// Stores the texts verbatim, without trimming or number checks, so a timeout typed as
		/// "abc" is saved as "abc".
		/// </summary>
		private void LeesTpDataBase()
		{
			int n = kies.IndexOf("ServerName");
			if ( n >= 0 )
				vals[n] = tbServer.Text;

			n = kies.IndexOf("Database");
			if ( n >= 0 )
				vals[n] = tbDataBase.Text;

			n = kies.IndexOf("DatabaseTimeout");
			if ( n >= 0 )
				vals[n] = tbTimeOut.Text;

			n = kies.IndexOf("UseEmbeddedCredentials");
			// The radio pair is stored as one flag. Standard authentication is implied whenever
			// rbEmbCred is unchecked.
			if ( n >= 0 )
				vals[n] = (rbEmbCred.Checked ? "true" : "false");
			
			n = kies.IndexOf("NetworkCommands");
			if ( n >= 0 )
				vals[n] = (ckbNetworkCmd.Checked ? "true" : "false");
			
			n = kies.IndexOf("NetworkPort");
			if ( n >= 0 )
				vals[n] = tbNetworkPort.Text ;
		}

		/// <summary>
		/// Setting ckbTelxon.Checked also runs ckbTelxon_CheckedChanged, which enables or disables
		/// the working-directory and command controls to match.
		/// </summary>
		private void VulTpScanners()
		{
			// Unchecking ckbTelxon disables its path fields, and they are enabled again only when
			// "TelxonAvailable" loads as "true".
			ckbMobileStore.Checked = false;
			ckbMobileScan.Checked  = false;
			ckbTelxon.Checked      = false;
			tbWorkingDir.Text = "";
			tbCmdProg.Text    = "";

			// Only the lowercase "true" checks a box. "True" or "yes" loads as unchecked and is
			// saved back as "false".
			int n = kies.IndexOf("MobileStoreAvailable");
			if ( n >= 0 )
				ckbMobileStore.Checked	= (string) vals[n] == "true";
			
			n = kies.IndexOf("MobileScanAvailable");
			if ( n >= 0 )
				ckbMobileScan.Checked		= (string) vals[n] == "true";

			n = kies.IndexOf("TelxonAvailable");
			if ( n >= 0 )
				ckbTelxon.Checked = (string) vals[n] == "true";
			
			// The paths are filled even when the box is off. The disabled boxes still hold the
			// text, and LeesTpScanners still saves it.
			n = kies.IndexOf("TelxonWorkingDir");
			if ( n >= 0 )
				tbWorkingDir.Text = (string)vals[n];

			n = kies.IndexOf("TelxonCmdProg");
			if ( n >= 0 )
				tbCmdProg.Text = (string)vals[n];
		}

		private void LeesTpScanners()
		{
			int n = kies.IndexOf("MobileStoreAvailable");
			if ( n >= 0 )
				vals[n] = (ckbMobileStore.Checked ? "true" : "false");
			
			n = kies.IndexOf("MobileScanAvailable");
			if ( n >= 0 )
				vals[n] = (ckbMobileScan.Checked ? "true" : "false");
			
			n = kies.IndexOf("TelxonAvailable");
			if ( n >= 0 )
				vals[n] = (ckbTelxon.Checked ? "true" : "false");
			
			// Disabled text boxes are copied as well, so the paths survive a save with the box
			// unchecked.
			n = kies.IndexOf("TelxonWorkingDir");
			if ( n >= 0 )
				vals[n] = tbWorkingDir.Text ;
			
			n = kies.IndexOf("TelxonCmdProg");
			if ( n >= 0 )
				vals[n] = tbCmdProg.Text ;
		}

		/// <summary>
		/// Shows the language name for the stored id, and shows talen[0] for an id not in taalIds.
		/// For example, "1033" sits at index 1 of taalIds, so talen[1] is selected.
		/// </summary>
		private void VulTpTaal()
		{
			tbStoreManLangResx.Text	= "";
			tbVelriNixLangResx.Text = "";

			// The combo is not cleared first, so it keeps its previous selection when DefLanguage
			// is absent.
			int n = kies.IndexOf("DefLanguage");
			if ( n >= 0 )
			{
				string s = (string) vals[n] ;
				// ArrayList.IndexOf compares strings by value, so a stored "1033" finds the "1033"
				// entry in taalIds.
				int idx = taalIds.IndexOf(s);
				if (idx >= 0)
					cbTalen.SelectedItem = (string) talen[idx] ;
				else
					cbTalen.SelectedItem = (string) talen[0] ;
			}

			n = kies.IndexOf("StoreManLangResource");
			if ( n >= 0 )
				tbStoreManLangResx.Text = (string) vals[n] ;

			n = kies.IndexOf("VelriNixLangResource");
			if ( n >= 0 )
				tbVelriNixLangResx.Text	= (string) vals[n];
		}

		/// <summary>
		/// Reverses VulTpTaal. With no selection SelectedItem is null, IndexOf finds nothing, and
		/// taalIds[0] is stored.
		/// </summary>
		private void LeesTpTaal()
		{

			int n = kies.IndexOf("DefLanguage");
			// Read before the key check. The cast accepts a null selection, which then matches
			// nothing in talen.
			string s = (string) cbTalen.SelectedItem ;
			if ( n >= 0 )
			{
				int idx = talen.IndexOf(s) ;
				if (idx >= 0)
					vals[n] = (string) taalIds[idx] ;
				else
					vals[n] = (string) taalIds[0] ;
			}

			n = kies.IndexOf("StoreManLangResource");
			if ( n >= 0 )
				vals[n] = tbStoreManLangResx.Text ;
			
			n = kies.IndexOf("VelriNixLangResource");
			if ( n >= 0 )
				vals[n] = tbVelriNixLangResx.Text ;
		}

		/// <summary>
		/// ckbFormNames, tbFormNamesLen and the style combo are not cleared with the others, so
		/// they keep earlier content when their keys are absent.
		/// </summary>
		private void VulTpView()
		{
			ckbSaveWindowState.Checked	= false;
			ckbSingleInstScr.Checked	= false;
			ckbUseXPLook.Checked		= false;
			tbBackGrImage.Text			= "";
			tbBackGrImSize.Text			= "";
			tbBackGrColor.Text			= "";

			int n = kies.IndexOf("SaveWindowState");
			if ( n >= 0 )
				ckbSaveWindowState.Checked	= (string) vals[n] == "true" ;

			n = kies.IndexOf("SingleInstanceScreens");
			if ( n >= 0 )
				ckbSingleInstScr.Checked = (string) vals[n] == "true";

			// The image path, size and colour are copied as plain text, without checking that the
			// file exists or the colour parses.
			n = kies.IndexOf("BackgroundImage");
			if ( n >= 0 )
				tbBackGrImage.Text = (string) vals[n] ;

			n = kies.IndexOf("BackgroundImageSize");
			if ( n >= 0 )
				tbBackGrImSize.Text = (string) vals[n];

			n = kies.IndexOf("BackgroundColor");
			if ( n >= 0 )
				tbBackGrColor.Text = (string) vals[n] ;

			n = kies.IndexOf("UseXPLook");
			if ( n >= 0 )
				ckbUseXPLook.Checked = (string) vals[n] == "true";

			n = kies.IndexOf("FormNames");
			// FormNames uses "yes"/"no" rather than "true"/"false". Setting the box also enables
			// or disables the length box through ckbFormNames_CheckedChanged.
			if ( n >= 0 )
				ckbFormNames.Checked = (string) vals[n] == "yes";

			n = kies.IndexOf("FormNamesMaxLen");
			if ( n >= 0 )
				tbFormNamesLen.Text = (string) vals[n] ;

			// Cleared first, so a missing or unmatched style leaves the combo empty.
			cbBackGrImStyle.SelectedItem = null;
			n = kies.IndexOf("BackgroundImageStyle");
			if ( n >= 0 )
			{
				string s = (string) vals[n] ;
				// An exact match selects directly. Otherwise the loop compares the upper-cased
				// texts and stops at the first match.
				cbBackGrImStyle.SelectedItem = s ;
				if (cbBackGrImStyle.SelectedItem == null)
				{
					foreach(object o in cbBackGrImStyle.Items)
					{
						string t = (string) o;
						if (s.ToUpper() == t.ToUpper())
						{
							cbBackGrImStyle.SelectedItem = o;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// BackgroundImageStyle takes the combo's selected text; an empty combo keeps the value read
		/// for that key.
		/// </summary>
		private void LeesTpView()
		{
			int n = kies.IndexOf("SaveWindowState");
			if ( n >= 0 )
				vals[n] = (ckbSaveWindowState.Checked ? "true" : "false") ;
			
			n = kies.IndexOf("SingleInstanceScreens");
			if ( n >= 0 )
				vals[n] = (ckbSingleInstScr.Checked ? "true" : "false") ;

			n = kies.IndexOf("BackgroundImage");
			if ( n >= 0 )
				vals[n] = tbBackGrImage.Text ;

			n = kies.IndexOf("BackgroundImageSize");
			if ( n >= 0 )
				vals[n] = tbBackGrImSize.Text ;

			n = kies.IndexOf("BackgroundColor");
			if ( n >= 0 )
				vals[n] = tbBackGrColor.Text ;

			n = kies.IndexOf("UseXPLook");
			if ( n >= 0 )
				vals[n] = (ckbUseXPLook.Checked ? "true" : "false") ;

			// Written as "yes"/"no", the same form VulTpView reads for this key.
			n = kies.IndexOf("FormNames");
			if ( n >= 0 )
				vals[n] = (ckbFormNames.Checked ? "yes" : "no") ;

			// The length is stored even while its box is disabled because form names are off.
			n = kies.IndexOf("FormNamesMaxLen");
			if ( n >= 0 )
				vals[n] = tbFormNamesLen.Text ;

			// The cast applies to SelectedItem before ?? is evaluated, so a null selection falls
			// through to the current vals[n].
			n = kies.IndexOf("BackgroundImageStyle");
			if ( n >= 0 )
				vals[n] = (string) cbBackGrImStyle.SelectedItem ?? vals[n] ;
		}

		/// <summary>
		/// ckbPosPrinter maps to the PosReceiptPrinter key. All three printer flags use
		/// "true"/"false".
		/// </summary>
		private void VulTpPrinten()
		{
			ckbPreloadCR.Checked		= false;
			ckbPosPrinter.Checked		= false;
			ckbWindowsPrinter.Checked	= false;
			tbReportDir.Text			= "";
			tbCrLogo.Text				= "";
			tbLPDir.Text				= "";

			// Each text box takes the stored path as is. A folder or file chosen with a picker
			// reaches vals through the box's TextChanged event.
			int n = kies.IndexOf("ReportDir");
			if ( n >= 0 )
				tbReportDir.Text = (string) vals[n] ;
			
			n = kies.IndexOf("CrLogo");
			if ( n >= 0 )
				tbCrLogo.Text = (string) vals[n] ;
			
			n = kies.IndexOf("PreloadCrystal");
			if ( n >= 0 )
				ckbPreloadCR.Checked = (string) vals[n] == "true";

			n = kies.IndexOf("PosReceiptPrinter");
			if ( n >= 0 )
				ckbPosPrinter.Checked = (string) vals[n] == "true";

			n = kies.IndexOf("WindowsPrinter");
			if ( n >= 0 )
				ckbWindowsPrinter.Checked = (string) vals[n] == "true";

			n = kies.IndexOf("LPDir");
			if ( n >= 0 )
				tbLPDir.Text = (string) vals[n] ;
		}

		private void LeesTpPrinten()
		{
			// Paths are stored as typed, with no trimming and no check that the folder exists.
			int n = kies.IndexOf("ReportDir");
			if ( n >= 0 )
				vals[n] = tbReportDir.Text ;

			n = kies.IndexOf("CrLogo");
			if ( n >= 0 )
				vals[n] = tbCrLogo.Text ;
			
			n = kies.IndexOf("PreloadCrystal");
			if ( n >= 0 )
				vals[n] = (ckbPreloadCR.Checked ? "true" : "false") ;
			
			n = kies.IndexOf("PosReceiptPrinter");
			if ( n >= 0 )
				vals[n] = (ckbPosPrinter.Checked ? "true" : "false");
			
			n = kies.IndexOf("WindowsPrinter");
			if ( n >= 0 )
				vals[n] = (ckbWindowsPrinter.Checked ? "true" : "false");

			n = kies.IndexOf("LPDir");
			if ( n >= 0 )
				vals[n] = tbLPDir.Text  ;
		}

		private void VulTpRest()
		{
			// All five Other-tab controls are reset first, so a missing key shows blank or
			// unchecked.
			tbSoundDir.Text = "";
			ckbMMEvents.Checked = false ;
			ckbSingleInstance.Checked = false ;
			ckbPlugIn.Checked = false ;
			tbPlugInDir1.Text = "";
			
			int n = kies.IndexOf("SoundDirectory");
			if ( n >= 0 )
				tbSoundDir.Text = (string) vals[n] ;

			n = kies.IndexOf("MultimediaEvents");
			// MultimediaEvents uses "yes"/"no", unlike SingleInstanceApp below, which uses
			// "true"/"false".
			if ( n >= 0 )
				ckbMMEvents.Checked = (string) vals[n] == "yes" ;
			
			// SingleInstanceApp checks its box only for the exact "true", while MultimediaEvents
			// above needs "yes".
			n = kies.IndexOf("SingleInstanceApp");
			if ( n >= 0 )
				ckbSingleInstance.Checked = (string) vals[n] == "true";

			n = kies.IndexOf("PlugInDirs");
			// PlugInDirs is parsed as a count, and any value above zero checks the box. A
			// non-numeric value makes int.Parse throw. Saving keeps the count while the box stays
			// checked, writes "1" when it is newly checked and "0" when it is cleared.
			if ( n >= 0 )
				ckbPlugIn.Checked = int.Parse((string) vals[n]) > 0;
			
			n = kies.IndexOf("PlugInDir1");
			if ( n >= 0 )
				tbPlugInDir1.Text = (string) vals[n] ;
		}

		private void LeesTpRest()
		{
			int n = kies.IndexOf("SoundDirectory");
			if ( n >= 0 )
				vals[n] = tbSoundDir.Text ;

			// Written back as "yes"/"no", matching how VulTpRest reads MultimediaEvents.
			n = kies.IndexOf("MultimediaEvents");
			if ( n >= 0 )
				vals[n] = (ckbMMEvents.Checked ? "yes" : "no") ;
			
			n = kies.IndexOf("SingleInstanceApp");
			if ( n >= 0 )
				vals[n] = (ckbSingleInstance.Checked ? "true" : "false");
			
			n = kies.IndexOf("PlugInDirs");
			// Only PlugInDir1 has a control here; further plug-in directory keys read from a file
			// stay in the lists unchanged, and a checked box keeps a count above one.
			if ( n >= 0 )
				vals[n] = (ckbPlugIn.Checked ? (int.Parse((string) vals[n]) > 0 ? vals[n] : "1") : "0");
			
			n = kies.IndexOf("PlugInDir1");
			if ( n >= 0 )
				vals[n] = tbPlugInDir1.Text ;
		}

		private void VulTpSelledor()
		{
			// All eight check boxes and both text boxes are reset first, so a missing key shows
			// unchecked or blank.
			ckbSendEmail.Checked = false ;
			ckbTakeScreenshot.Checked = false ;
			ckbEmailScreenshot.Checked = false ;
			ckbLogToEventLog.Checked = false ;
			ckbLogToFile.Checked = false ;
			ckbDisplayDialog.Checked = false ;
			ckbIgnoreDebugErrors.Checked = false ;
			ckbKillAppOnException.Checked = false ;
			tbEmailTo.Text = "";
			tbEMailServer.Text = "";
			
			int n = kies.IndexOf("SendEmail");
			if ( n >= 0 )
				ckbSendEmail.Checked = (string) vals[n] == "true";

			n = kies.IndexOf("TakeScreenshot");
			if ( n >= 0 )
				ckbTakeScreenshot.Checked  = (string) vals[n] == "true" ;
			
			n = kies.IndexOf("EmailScreenshot");
			if ( n >= 0 )
				ckbEmailScreenshot.Checked = (string) vals[n] == "true";

			n = kies.IndexOf("LogToEventLog");
			if ( n >= 0 )
				ckbLogToEventLog.Checked = (string) vals[n] == "true";
			
			n = kies.IndexOf("LogToFile");
			if ( n >= 0 )
				ckbLogToFile.Checked = (string) vals[n] == "true";

			n = kies.IndexOf("DisplayDialog");
			if ( n >= 0 )
				ckbDisplayDialog.Checked  = (string) vals[n] == "true";
		
			n = kies.IndexOf("IgnoreDebugErrors");
			if ( n >= 0 )
				ckbIgnoreDebugErrors.Checked  = (string) vals[n] == "true";

			n = kies.IndexOf("KillAppOnException");
			if ( n >= 0 )
				ckbKillAppOnException.Checked  = (string) vals[n] == "true";

			n = kies.IndexOf("EmailTo");
			if ( n >= 0 )
			{
				// A value equal to the default shows as an empty box, so the box only ever
				// displays an override.
				if ((string) vals[n] == DefaultEmailTo)
					tbEmailTo.Text = "" ;
				else
					tbEmailTo.Text = (string) vals[n] ;
			}

			n = kies.IndexOf("EMailServer");
			if ( n >= 0 )
			{
				// Applies the same rule as EmailTo: a stored value equal to DefaultEMailServer
				// shows as a blank box.
				if ((string) vals[n] == DefaultEMailServer)
					tbEMailServer.Text = "" ;
				else
					tbEMailServer.Text = (string) vals[n] ;
			}
				
		}

		private void LeesTpSelledor()
		{ 
			// Each of the eight flags is written as "true"/"false", the form VulTpSelledor reads.
			int n = kies.IndexOf("SendEmail");
			if ( n >= 0 )
				vals[n] = (ckbSendEmail.Checked ? "true" : "false");

			n = kies.IndexOf("TakeScreenshot");
			if ( n >= 0 )
				vals[n] = (ckbTakeScreenshot.Checked ? "true" : "false");
			
			n = kies.IndexOf("EmailScreenshot");
			if ( n >= 0 )
				vals[n] = (ckbEmailScreenshot.Checked ? "true" : "false");

			n = kies.IndexOf("LogToEventLog");
			if ( n >= 0 )
				vals[n] = (ckbLogToEventLog.Checked ? "true" : "false");
			
			n = kies.IndexOf("LogToFile");
			if ( n >= 0 )
				vals[n] = (ckbLogToFile.Checked ? "true" : "false");
			
			n = kies.IndexOf("DisplayDialog");
			if ( n >= 0 )
				vals[n] = (ckbDisplayDialog.Checked ? "true" : "false");

			n = kies.IndexOf("IgnoreDebugErrors");
			if ( n >= 0 )
				vals[n] = (ckbIgnoreDebugErrors.Checked ? "true" : "false");

			n = kies.IndexOf("KillAppOnException");
			if ( n >= 0 )
				vals[n] = (ckbKillAppOnException.Checked ? "true" : "false");

			n = kies.IndexOf("EmailTo");
			if ( n >= 0 )
			{
				// Assigning the trimmed text raises TextChanged only when spaces were removed.
				// With tracking on, that nests one extra LeesTabs pass, after which the text no
				// longer changes.
				tbEmailTo.Text = tbEmailTo.Text.Trim();
				// Empty after trimming stores the default, so "  " becomes DefaultEmailTo.
				if (tbEmailTo.Text == string.Empty)
					vals[n] = DefaultEmailTo;
				else
					vals[n] = tbEmailTo.Text ;
			}

			n = kies.IndexOf("EMailServer");
			if ( n >= 0 )
			{
				// Uses the same trim-and-default rule as EmailTo: a box that is blank after
				// trimming stores DefaultEMailServer.
				tbEMailServer.Text = tbEMailServer.Text.Trim();
				if (tbEMailServer.Text == string.Empty)
					vals[n] = DefaultEMailServer;
				else
					vals[n] = tbEMailServer.Text ;
			}
		}

		/// <summary>
		/// Only ckbImportMobileXFiles and tbMobileImportFile are cleared first. The other Scan2Bo
		/// controls keep their previous content when a key is missing.
		/// </summary>
		private void VulTpScan2Bo()
		{
			ckbImportMobileXFiles.Checked	= false;
			tbMobileImportFile.Text				= "";

			// Only the exact "yes" checks the box. Any other stored text loads as unchecked and is
			// saved back as "no".
			int n = kies.IndexOf("ImportMobileXFiles");
			if ( n >= 0 )
				ckbImportMobileXFiles.Checked		= (string) vals[n] == "yes";
			
			n = kies.IndexOf("UseMobileRegistry");
			// Setting this box runs ckbUseMobileRegistry_CheckedChanged, which moves focus to
			// tbRegEntry or tbMobileImportFile.
			if ( n >= 0 )
				ckbUseMobileRegistry.Checked = (string) vals[n] == "yes";

			n = kies.IndexOf("MobileImportFile");
			if ( n >= 0 )
				tbMobileImportFile.Text = (string) vals[n] ;
			
			n = kies.IndexOf("RegEntry");
			if ( n >= 0 )
				tbRegEntry.Text = (string) vals[n] ;

			n = kies.IndexOf("ImportTelxonFiles");
			if ( n >= 0 )
				ckbImportTelxonFiles.Checked = (string) vals[n] == "yes";

			n = kies.IndexOf("TelxonImportFile");
			if ( n >= 0 )
				tbTelxonImportFile.Text = (string) vals[n] ;
			
			n = kies.IndexOf("PostProcessor");
			if ( n >= 0 )
				tbPostProcessor.Text = (string) vals[n] ;
	
			n = kies.IndexOf("Scan2BoPostProc");
			if ( n >= 0 )
				tbScan2BoPostProc.Text = (string) vals[n] ;
			
			n = kies.IndexOf("PostProcFile");
			if ( n >= 0 )
				tbPostProcFile.Text = (string) vals[n] ;

			// The two auto-close keys carry mask 4, so they are read from and written to CfgS2Bpp
			// only.
			n = kies.IndexOf("AutoCloseOnError");
			if ( n >= 0 )
				ckbAutoCloseOnError.Checked = (string) vals[n] == "yes";
			
			n = kies.IndexOf("AutoCloseOnSuccess");
			if ( n >= 0 )
				ckbAutoCloseOnSuccess.Checked = (string) vals[n] == "yes";
		}

		/// <summary>
		/// All Scan2Bo flags are saved as "yes"/"no", matching how VulTpScan2Bo reads them.
		/// </summary>
		private void LeesTpScan2Bo()
		{
			// Text boxes are copied verbatim, and each flag becomes "yes" or "no".
			int n = kies.IndexOf("ImportMobileXFiles");
			if ( n >= 0 )
				vals[n] = (ckbImportMobileXFiles.Checked ? "yes" : "no") ;

			n = kies.IndexOf("UseMobileRegistry");
			if ( n >= 0 )
				vals[n] = (ckbUseMobileRegistry.Checked ? "yes" : "no");

			n = kies.IndexOf("MobileImportFile");
			if ( n >= 0 )
				vals[n] = tbMobileImportFile.Text ;
			
			n = kies.IndexOf("RegEntry");
			if ( n >= 0 )
				vals[n] = tbRegEntry.Text  ;

			n = kies.IndexOf("ImportTelxonFiles");
			if ( n >= 0 )
				vals[n] = (ckbImportTelxonFiles.Checked ? "yes" : "no");

			n = kies.IndexOf("TelxonImportFile");
			if ( n >= 0 )
				vals[n] = tbTelxonImportFile.Text ;
			
			n = kies.IndexOf("PostProcessor");
			if ( n >= 0 )
				vals[n] = tbPostProcessor.Text ;
	
			n = kies.IndexOf("Scan2BoPostProc");
			if ( n >= 0 )
				vals[n] = tbScan2BoPostProc.Text ;
			
			n = kies.IndexOf("PostProcFile");
			if ( n >= 0 )
				vals[n] = tbPostProcFile.Text ;

			n = kies.IndexOf("AutoCloseOnError");
			if ( n >= 0 )
				vals[n] = (ckbAutoCloseOnError.Checked ? "yes" : "no");
			
			n = kies.IndexOf("AutoCloseOnSuccess");
			if ( n >= 0 )
				vals[n] = (ckbAutoCloseOnSuccess.Checked ? "yes" : "no");
		}

		/// <summary>
		/// Enables the working-directory and command controls only while the box is checked, then
		/// tracks the change like any other control.
		/// </summary>
		private void ckbTelxon_CheckedChanged(object sender, EventArgs e)
		{
			tbWorkingDir.Enabled		= ckbTelxon.Checked ;
			tbCmdProg.Enabled			= ckbTelxon.Checked ;
			lblWorkingDir.Enabled		= ckbTelxon.Checked ;
			lblCmdProg.Enabled			= ckbTelxon.Checked ;
			btnBrowseTelxonProg.Enabled = ckbTelxon.Checked ;
			btnBrowseTelxonDir.Enabled  = ckbTelxon.Checked ;
			// While VulTpScanners fills the box, tracking is off and this call does nothing. Only
			// user clicks are tracked.
			this.Value_Changed(sender, e);
		}

		/// <summary>
		/// The length box is editable only while form names are shown.
		/// </summary>
		private void ckbFormNames_CheckedChanged(object sender, System.EventArgs e)
		{
			tbFormNamesLen.Enabled = ckbFormNames.Checked ;
			// Like the Telxon box, this enables the dependent field first and then tracks the
			// change.
			this.Value_Changed(sender, e);
		}

		/// <summary>
		/// An enabled Save button is the pending-changes flag. Yes saves and No closes without
		/// saving; the close itself is never cancelled.
		/// </summary>
		private void FendelorConfig_Closing(object sender, CancelEventArgs e)
		{
			if (btnSave.Enabled == true)
			{
				// The box offers only Yes and No, so the user cannot stay on the form from this
				// prompt.
				DialogResult dr = MessageBox.Show("Save changes?", "Save" , MessageBoxButtons.YesNo) ;
				if (dr == DialogResult.Yes)
					Opslaan() ;
			}
		}

		/// <summary>
		/// Passes the DSN keys to FormCredentials and writes them back only on OK. The kies.IndexOf
		/// lookups always succeed because VulDefaults adds these keys and entries are never
		/// removed.
		/// </summary>
		private void btnDSNAuth_Click(object sender, EventArgs e)
		{
			// A new dialog is created each time, and its fields always start from vals rather than
			// from an earlier dialog.
			FormCredentials dlg = new FormCredentials();
			dlg.Type = "DSN";
			// Only the exact "true" turns WinAuth on. Any other stored text opens the dialog with
			// it off.
			dlg.WinAuth = (string) vals[kies.IndexOf("DsnTrustedConnection")] == "true";
			dlg.UserId = (string) vals[kies.IndexOf("DsnUserId")];
			dlg.PassWord = (string) vals[kies.IndexOf("DsnPassword")];
			dlg.UndefinedValueString = this.undefinedValueString;
			// Cancel leaves all three Dsn keys untouched.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// vals is written on every OK, even when Wijz is false. Such values are saved by
				// the next save but do not by themselves enable Save.
				vals[kies.IndexOf("DsnTrustedConnection")] = (dlg.WinAuth ? "true" : "false");
				// With a trusted connection, the user id and password are replaced by
				// undefinedValueString rather than kept.
				if (dlg.WinAuth)
				{
					vals[kies.IndexOf("DsnUserId")] = this.undefinedValueString;
					vals[kies.IndexOf("DsnPassword")] = this.undefinedValueString;
				}
				else
				{
					vals[kies.IndexOf("DsnUserId")] = dlg.UserId;
					vals[kies.IndexOf("DsnPassword")] = dlg.PassWord;
				}
				// Only a dialog that reports Wijz marks the form changed. Value_Changed then also
				// copies the tabs into vals.
				if (dlg.Wijz)
				{
					this.btnSave.Enabled = true;
					this.btnReloadConfig.Enabled = true;
					// Value_Changed runs LeesTabs, which does not touch the Dsn keys, so the
					// values set above remain.
					this.Value_Changed(sender, e);
				}
				// Moves focus on to the report credentials button as the next step.
				this.btnCRAuth.Select();
			}
		}

		/// <summary>
		/// The report credentials have no trusted flag of their own. Empty user id and password
		/// mean WinAuth, and choosing WinAuth stores both as empty strings.
		/// </summary>
		private void btnCRAuth_Click(object sender, EventArgs e)
		{
			FormCredentials dlg = new FormCredentials();
			dlg.Type = "CR";
			dlg.UserId = (string) vals[kies.IndexOf("Userid")];
			dlg.PassWord = (string) vals[kies.IndexOf("Password")];
			// WinAuth is derived, not stored. For example, Userid "" and Password "" open the
			// dialog with WinAuth on, while any non-empty pair opens it off.
			dlg.WinAuth = ( (dlg.UserId == "") && (dlg.PassWord == "") );
			dlg.UndefinedValueString = this.undefinedValueString;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				if (dlg.WinAuth)
				{
					vals[kies.IndexOf("Userid")] = "";
					vals[kies.IndexOf("Password")] = "";
				}
				else
				{
					vals[kies.IndexOf("Userid")] = dlg.UserId;
					vals[kies.IndexOf("Password")] = dlg.PassWord;
				}
				// As with the DSN dialog, only Wijz marks the form changed, but focus is not moved
				// afterwards here.
				if (dlg.Wijz)
				{
					this.btnSave.Enabled = true;
					this.btnReloadConfig.Enabled = true;
					this.Value_Changed(sender, e);
				}
			}

		}

		/// <summary>
		/// After confirmation, re-reads the files into the existing lists. Keys absent from the
		/// files keep their current values.
		/// </summary>
		private void btnReloadConfig_Click(object sender, EventArgs e)
		{
			// Cancel keeps every edit. OK rebuilds the lists through LeesConfigs, which also
			// disables Save and Undo.
			if (MessageBox.Show("All changes will be lost!", "Warning", MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				this.LeesConfigs();
			}

		}

		/// <summary>
		/// Every tracked edit copies all tabs into vals, so vals matches the screen and Save only
		/// has to write. The flag keeps programmatic fills from doing this.
		/// </summary>
		private void Value_Changed(object sender, EventArgs e)
		{
			if (this.Value_Changed_Enabled)
			{
				// LeesTabs copies every tab, not only the sender's, so a single keystroke
				// refreshes every vals entry that has a control.
				LeesTabs();
				this.btnSave.Enabled = true;
				this.btnReloadConfig.Enabled = true;
			}
		}

		/// <summary>
		/// Limits the dialog to its basic palette. A known colour is stored by name, such as
		/// "White", and any other as "R,G,B", such as "240,255,240"; these are the two forms the
		/// info text allows.
		/// </summary>
		private void btnKiesKleur_Click(object sender, EventArgs e)
		{
			colorDialog1.SolidColorOnly = true;
			colorDialog1.AnyColor = false;
			colorDialog1.AllowFullOpen = false;
			colorDialog1.FullOpen = false;
			
			// Setting tbBackGrColor.Text raises TextChanged, which records the new colour through
			// Value_Changed.
			if (colorDialog1.ShowDialog() == DialogResult.OK)
			{
				Color c = colorDialog1.Color;
				if (c.IsKnownColor)
					tbBackGrColor.Text = c.ToKnownColor().ToString();
				else
					tbBackGrColor.Text = c.R.ToString() + "," + c.G.ToString() + "," + c.B;
			}
		}

		private void btnBrowseBGImage_Click(object sender, EventArgs e)
		{
			string dir = tbBackGrImage.Text;
			// The initial folder is the text up to the last backslash, so "c:\temp\fashion.jpg"
			// opens "c:\temp". With no backslash the dialog keeps its previous folder.
			int i = dir.LastIndexOf("\\");
			if (i >= 0)
			{
				dir = dir.Substring(0, i);
				ofdConfig.InitialDirectory = dir;
			}
			// The filter is set on every use because ofdConfig is shared. FilterIndex is not
			// reset, so the last chosen type can carry over between pickers.
			ofdConfig.Filter = "Jpeg-files (*.jpg)|*.jpg|BMP-files (*.bmp)|*.bmp";

			DialogResult ofdResult = ofdConfig.ShowDialog();
			// Writing the text box raises TextChanged, so Value_Changed records the new path
			// without an explicit call.
			if (ofdResult ==DialogResult.OK)
				tbBackGrImage.Text = ofdConfig.FileName;
		}

		private void btnBrowseSoundDir_Click(object sender, EventArgs e)
		{
			// All folder pickers share fbdConfig, so each one resets the options before showing
			// the dialog.
			fbdConfig.ShowNewFolderButton = false;
			fbdConfig.RootFolder = System.Environment.SpecialFolder.MyComputer;
			// The dialog starts at the current text. A cancel leaves the box, and therefore vals,
			// unchanged.
			fbdConfig.SelectedPath = tbSoundDir.Text;
			fbdConfig.Description = "Browse for Sound directory";
			DialogResult fbdResult = fbdConfig.ShowDialog();
			if (fbdResult ==DialogResult.OK)
				tbSoundDir.Text = fbdConfig.SelectedPath ;
		}

		private void btnBrowseTelxonDir_Click(object sender, EventArgs e)
		{
			// Reachable only while ckbTelxon is checked, because its handler enables this button.
			fbdConfig.ShowNewFolderButton = false;
			fbdConfig.RootFolder = System.Environment.SpecialFolder.MyComputer;
			fbdConfig.SelectedPath = tbWorkingDir.Text;
			fbdConfig.Description = "Browse for Telxon Working directory";
			DialogResult fbdResult = fbdConfig.ShowDialog();
			if (fbdResult ==DialogResult.OK)
				tbWorkingDir.Text = fbdConfig.SelectedPath ;

		}

		private void btnBrowseTelxonProg_Click(object sender, EventArgs e)
		{
			// Starts the file dialog in the folder of the current command file, as the image and
			// logo pickers do.
			string dir = tbCmdProg.Text;
			int i = dir.LastIndexOf("\\");
			if (i >= 0)
			{
				dir = dir.Substring(0, i);
				ofdConfig.InitialDirectory = dir;
			}
			// Bat files are listed first, with all files as the second choice.
			ofdConfig.Filter = "Bat-files (*.bat)|*.bat|All files (*.*)|*.*";

			DialogResult ofdResult = ofdConfig.ShowDialog();
			if (ofdResult ==DialogResult.OK)
				tbCmdProg.Text = ofdConfig.FileName;
		}

		private void btnBrowseReportDir_Click(object sender, EventArgs e)
		{
			fbdConfig.ShowNewFolderButton = false;
			fbdConfig.RootFolder = System.Environment.SpecialFolder.MyComputer;
			fbdConfig.SelectedPath = tbReportDir.Text;
			// The chosen folder replaces the ReportDir text, which TextChanged then copies into
			// vals.
			fbdConfig.Description = "Browse for Fendelor-folder";
			DialogResult fbdResult = fbdConfig.ShowDialog();
			if (fbdResult ==DialogResult.OK)
				tbReportDir.Text = fbdConfig.SelectedPath ;
		}

		private void btnBrowseLogo_Click(object sender, EventArgs e)
		{
			// Uses the same folder-of-current-file start as the image picker, and shares its image
			// filter.
			string dir = tbCrLogo.Text;
			int i = dir.LastIndexOf("\\");
			if (i >= 0)
			{
				dir = dir.Substring(0, i);
				ofdConfig.InitialDirectory = dir;
			}
			ofdConfig.Filter = "Jpeg-files (*.jpg)|*.jpg|BMP-files (*.bmp)|*.bmp";

			DialogResult ofdResult = ofdConfig.ShowDialog();
			if (ofdResult ==DialogResult.OK)
				tbCrLogo.Text = ofdConfig.FileName;
		}

		private void btnBrowseLPDir_Click(object sender, EventArgs e)
		{
			fbdConfig.ShowNewFolderButton = false;
			// This picker alone is rooted at the desktop folder rather than My Computer.
			fbdConfig.RootFolder = System.Environment.SpecialFolder.DesktopDirectory;
			fbdConfig.SelectedPath = tbLPDir.Text;
			fbdConfig.Description = "Browse for Fendelor-folder";
			DialogResult fbdResult = fbdConfig.ShowDialog();
			if (fbdResult ==DialogResult.OK)
				tbLPDir.Text = fbdConfig.SelectedPath ;
		}

		private void btnBrowsePlugInDir_Click(object sender, EventArgs e)
		{
			fbdConfig.ShowNewFolderButton = false;
			fbdConfig.RootFolder = System.Environment.SpecialFolder.MyComputer;
			// Only PlugInDir1 is set from here. Other plug-in directory keys are left as they were
			// read.
			fbdConfig.SelectedPath = tbPlugInDir1.Text;
			fbdConfig.Description = "Browse for Fendelor-folder";
			DialogResult fbdResult = fbdConfig.ShowDialog();
			if (fbdResult ==DialogResult.OK)
				tbPlugInDir1.Text = fbdConfig.SelectedPath ;
		}

		/// <summary>
		/// Fires for both radio buttons, so one click runs it once for the button that is cleared
		/// and once for the one that is set. Standard authentication enables the DSN and report
		/// credential buttons. Embedded credentials set the DSN to trusted with
		/// undefinedValueString placeholders, and set the report user id and password to empty
		/// strings.
		/// </summary>
		private void Cred_CheckedChanged(object sender, EventArgs e)
		{
			lblDSN.Enabled = rbStandardAuth.Checked;
			lblCR.Enabled = rbStandardAuth.Checked;
			btnDSNAuth.Enabled = rbStandardAuth.Checked;
			btnCRAuth.Enabled = rbStandardAuth.Checked;
			// This branch writes vals directly, so it also runs while VulTpDataBase loads "true"
			// with tracking off.
			if (rbEmbCred.Checked)
			{
				vals[kies.IndexOf("DsnTrustedConnection")] = "true";
				vals[kies.IndexOf("DsnUserId")] = this.undefinedValueString;
				vals[kies.IndexOf("DsnPassword")] = this.undefinedValueString;
				vals[kies.IndexOf("Userid")] = "";
				vals[kies.IndexOf("Password")] = "";
			}
			else
			{
				// With standard authentication, focus moves to the DSN button as the first
				// credential to set.
				this.btnDSNAuth.Select();
			}
			// LeesTabs never writes the five credential keys set above, so the tracking pass
			// leaves them in place.
			this.Value_Changed(sender, e);
		}

		private void ckbUseMobileRegistry_CheckedChanged(object sender, EventArgs e)
		{
			// Moves focus to the field that this choice makes relevant: the registry entry or the
			// import file.
			if (ckbUseMobileRegistry.Checked)
				this.tbRegEntry.Focus();
			else
				this.tbMobileImportFile.Focus();

			// Focus moves even while VulTpScan2Bo fills the box, but with tracking off this call
			// then does nothing.
			this.Value_Changed(sender, e);
		}

	}
}
