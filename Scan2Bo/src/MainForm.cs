/*
 * Imports one scanner data file at a time through one of several BlImportFile subclasses, running
 * a fixed sequence of steps and reporting progress in four checkboxes, a label and a progress bar.
 * The file comes from the text box, a browse dialog, command-line arguments or, when the box is
 * empty, from app settings and optionally the registry. butVerwerken_Click tries each importer's
 * CheckInputFile in turn and hands the one it keeps to ExecuteSteps, which calls ExecuteStep
 * repeatedly until it returns Stop. After startup a timer fires once, checks program and SQL
 * compatibility, and in command-line mode processes each argument before exiting. The fields
 * theFile, errorMessage and bStopProcessing are shared by the click handler, the step machine and
 * the database check.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using LORROLIO.Support.DataLayer.QueryManager;
using LORROLIO.Support.PresentationLayer;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools.LORROLIOException;
using LORROLIO.Support.Tools;
using System.Text;

namespace Scan2Bo {

  public class MainForm : LORROLIOFormBase {
    /// <summary>
    /// Filled by Main before the form is created. MainForm_Load and timer1_Elapsed treat a
    /// non-empty list as unattended mode.
    /// </summary>
    private static ArrayList CmdLineParameters;
    private System.Windows.Forms.ProgressBar progressBarProcessing;
    private System.Windows.Forms.Label lblActie;
    private System.Windows.Forms.CheckBox chkStep1;
    private System.Windows.Forms.CheckBox chkStep2;
    private System.Windows.Forms.CheckBox chkStep3;
    private System.Windows.Forms.CheckBox chkStep4;
    /// <summary>
    /// Set by CheckDbConnection when it catches a SqlException, and passed to MarkCompleted for
    /// failed connection, process and post-process steps. butVerwerken_Click declares a local
    /// variable with the same name that hides this field.
    /// </summary>
    private string errorMessage;
    /// <summary>
    /// Reset to false at the start of each click and set to true when the connection check fails.
    /// When one click runs two imports, the second import's Start step sees the flag and stops at
    /// once.
    /// </summary>
    private bool bStopProcessing;
    /// <summary>
    /// SynchronizingObject is set to the form, so Elapsed runs on the UI thread and can touch
    /// controls directly.
    /// </summary>
    private System.Timers.Timer timer1;
    private System.Windows.Forms.TextBox tbFileName;
    private System.Windows.Forms.Button btnBrowse;
    private System.Windows.Forms.GroupBox groupBox1;
    /// <summary>
    /// The importer currently being set up or run. Each detection attempt replaces it.
    /// </summary>
    private BlImportFile theFile;
    private System.Windows.Forms.Label lblStap1;
    private System.Windows.Forms.Label lblStap1Txt;
    private System.Windows.Forms.Label lblStap2Txt;
    private System.Windows.Forms.Label lblStap2;
    private System.Windows.Forms.Label lblStap3;
    private System.Windows.Forms.Label lblStap4;
    private System.Windows.Forms.Label lblStap3Txt;
    private System.Windows.Forms.Label lblStap4Txt;
    private System.Windows.Forms.Button butVerwerken;    
    private System.Windows.Forms.Label lblBestand;
    private System.Windows.Forms.Label lblVersie;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public string ErrorMessage{
      get {
        return errorMessage;
      }
    }

    /// <summary>
    /// States of the machine in ExecuteStep. Stop ends the loop in ExecuteSteps. Only CheckInput,
    /// CheckConnection, ProcessFile and Stopping have a checkbox in MarkCompleted.
    /// </summary>
    private enum ProcessingSteps{
      Start,
      CheckInput,
      CheckConnection,
      PreProcessFile,
      ProcessFile,
      PostProcessFile,
      BackupInputFiles,
      Stopping,
      Stop
    }

    /// <summary>
    /// Assigned to the importer's HTType. An empty HTType means "no input file" and makes the
    /// CheckInput step jump straight to PostProcessFile.
    /// </summary>
    public string HtTypeTelxon = "Telxon";
    public string HtTypeMS = "MobileStore/-Scan";
    public string HtTypeNavScan = "NavScan";

    /// <summary>
    /// Starting folder for the browse dialog. After each accepted choice it is replaced by the
    /// chosen file's folder.
    /// </summary>
    private string InitialDirectory = "C:\\LORROLIO";

    public MainForm() {
      theFile = null;
      bStopProcessing = false;
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if (components != null) 
          components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm) );
      this.progressBarProcessing = new System.Windows.Forms.ProgressBar();
      this.lblActie = new System.Windows.Forms.Label();
      this.lblStap1 = new System.Windows.Forms.Label();
      this.lblStap1Txt = new System.Windows.Forms.Label();
      this.lblStap2Txt = new System.Windows.Forms.Label();
      this.lblStap3Txt = new System.Windows.Forms.Label();
      this.lblStap2 = new System.Windows.Forms.Label();
      this.lblStap3 = new System.Windows.Forms.Label();
      this.lblStap4Txt = new System.Windows.Forms.Label();
      this.lblStap4 = new System.Windows.Forms.Label();
      this.chkStep1 = new System.Windows.Forms.CheckBox();
      this.chkStep2 = new System.Windows.Forms.CheckBox();
      this.chkStep3 = new System.Windows.Forms.CheckBox();
      this.chkStep4 = new System.Windows.Forms.CheckBox();
      this.butVerwerken = new System.Windows.Forms.Button();
      this.timer1 = new System.Timers.Timer();
      this.tbFileName = new System.Windows.Forms.TextBox();
      this.btnBrowse = new System.Windows.Forms.Button();
      this.lblBestand = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.lblVersie = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // progressBarProcessing
      // 
      this.progressBarProcessing.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.progressBarProcessing.Location = new System.Drawing.Point(0, 303);
      this.progressBarProcessing.Name = "progressBarProcessing";
      this.progressBarProcessing.Size = new System.Drawing.Size(480, 23);
      this.progressBarProcessing.TabIndex = 0;
      // 
      // lblActie
      // 
      this.lblActie.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.lblActie.Location = new System.Drawing.Point(0, 280);
      this.lblActie.Name = "lblActie";
      this.lblActie.Size = new System.Drawing.Size(480, 23);
      this.lblActie.TabIndex = 1;
      // 
      // lblStap1
      // 
      this.lblStap1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblStap1.Location = new System.Drawing.Point(8, 24);
      this.lblStap1.Name = "lblStap1";
      this.lblStap1.Size = new System.Drawing.Size(40, 23);
      this.lblStap1.TabIndex = 2;
      this.lblStap1.Text = "Stap 1";
      // 
      // lblStap1Txt
      // 
      this.lblStap1Txt.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblStap1Txt.Location = new System.Drawing.Point(48, 24);
      this.lblStap1Txt.Name = "lblStap1Txt";
      this.lblStap1Txt.Size = new System.Drawing.Size(264, 23);
      this.lblStap1Txt.TabIndex = 3;
      this.lblStap1Txt.Text = "Controleren of er gegevens zijn om te verwerken.";
      // 
      // lblStap2Txt
      // 
      this.lblStap2Txt.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblStap2Txt.Location = new System.Drawing.Point(48, 56);
      this.lblStap2Txt.Name = "lblStap2Txt";
      this.lblStap2Txt.Size = new System.Drawing.Size(264, 23);
      this.lblStap2Txt.TabIndex = 4;
      this.lblStap2Txt.Text = "Verbinden met de fendelor machine.";
      // 
      // lblStap3Txt
      // 
      this.lblStap3Txt.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblStap3Txt.Location = new System.Drawing.Point(48, 88);
      this.lblStap3Txt.Name = "lblStap3Txt";
      this.lblStap3Txt.Size = new System.Drawing.Size(264, 23);
      this.lblStap3Txt.TabIndex = 5;
      this.lblStap3Txt.Text = "Verwerken van de gegevens.";
      // 
      // lblStap2
      // 
      this.lblStap2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblStap2.Location = new System.Drawing.Point(8, 56);
      this.lblStap2.Name = "lblStap2";
      this.lblStap2.Size = new System.Drawing.Size(40, 23);
      this.lblStap2.TabIndex = 6;
      this.lblStap2.Text = "Stap 2";
      // 
      // lblStap3
      // 
      this.lblStap3.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblStap3.Location = new System.Drawing.Point(8, 88);
      this.lblStap3.Name = "lblStap3";
      this.lblStap3.Size = new System.Drawing.Size(40, 23);
      this.lblStap3.TabIndex = 7;
      this.lblStap3.Text = "Stap 3";
      // 
      // lblStap4Txt
      // 
      this.lblStap4Txt.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblStap4Txt.Location = new System.Drawing.Point(48, 120);
      this.lblStap4Txt.Name = "lblStap4Txt";
      this.lblStap4Txt.Size = new System.Drawing.Size(264, 23);
      this.lblStap4Txt.TabIndex = 8;
      this.lblStap4Txt.Text = "Opruimen van de tijdelijke bestanden.";
      // 
      // lblStap4
      // 
      this.lblStap4.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblStap4.Location = new System.Drawing.Point(8, 120);
      this.lblStap4.Name = "lblStap4";
      this.lblStap4.Size = new System.Drawing.Size(40, 23);
      this.lblStap4.TabIndex = 9;
      this.lblStap4.Text = "Stap 4";
      // 
      // chkStep1
      // 
      this.chkStep1.Enabled = false;
      this.chkStep1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.chkStep1.Location = new System.Drawing.Point(312, 24);
      this.chkStep1.Name = "chkStep1";
      this.chkStep1.Size = new System.Drawing.Size(128, 24);
      this.chkStep1.TabIndex = 10;
      // 
      // chkStep2
      // 
      this.chkStep2.Enabled = false;
      this.chkStep2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.chkStep2.Location = new System.Drawing.Point(312, 56);
      this.chkStep2.Name = "chkStep2";
      this.chkStep2.Size = new System.Drawing.Size(128, 24);
      this.chkStep2.TabIndex = 11;
      // 
      // chkStep3
      // 
      this.chkStep3.Enabled = false;
      this.chkStep3.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.chkStep3.Location = new System.Drawing.Point(312, 88);
      this.chkStep3.Name = "chkStep3";
      this.chkStep3.Size = new System.Drawing.Size(128, 24);
      this.chkStep3.TabIndex = 12;
      // 
      // chkStep4
      // 
      this.chkStep4.Enabled = false;
      this.chkStep4.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.chkStep4.Location = new System.Drawing.Point(312, 120);
      this.chkStep4.Name = "chkStep4";
      this.chkStep4.Size = new System.Drawing.Size(128, 24);
      this.chkStep4.TabIndex = 13;
      // 
      // butVerwerken
      // 
      this.butVerwerken.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.butVerwerken.Location = new System.Drawing.Point(376, 240);
      this.butVerwerken.Name = "butVerwerken";
      this.butVerwerken.Size = new System.Drawing.Size(96, 32);
      this.butVerwerken.TabIndex = 17;
      this.butVerwerken.Text = "&Verwerken";
      this.butVerwerken.Click += new System.EventHandler(this.butVerwerken_Click);
      // 
      // timer1
      // 
      this.timer1.Enabled = true;
      this.timer1.Interval = 500;
      this.timer1.SynchronizingObject = this;
      this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
      // 
      // tbFileName
      // 
      this.tbFileName.Location = new System.Drawing.Point(96, 192);
      this.tbFileName.Name = "tbFileName";
      this.tbFileName.Size = new System.Drawing.Size(280, 20);
      this.tbFileName.TabIndex = 18;
      this.tbFileName.TextChanged += new System.EventHandler(this.tbFileName_TextChanged);
      // 
      // btnBrowse
      // 
      this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btnBrowse.Location = new System.Drawing.Point(376, 192);
      this.btnBrowse.Name = "btnBrowse";
      this.btnBrowse.Size = new System.Drawing.Size(64, 23);
      this.btnBrowse.TabIndex = 19;
      this.btnBrowse.Text = "Zoeken...";
      this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
      // 
      // lblBestand
      // 
      this.lblBestand.Location = new System.Drawing.Point(16, 192);
      this.lblBestand.Name = "lblBestand";
      this.lblBestand.Size = new System.Drawing.Size(80, 23);
      this.lblBestand.TabIndex = 20;
      this.lblBestand.Text = "Bestand";
      this.lblBestand.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.lblStap1Txt);
      this.groupBox1.Controls.Add(this.lblStap2Txt);
      this.groupBox1.Controls.Add(this.lblStap3Txt);
      this.groupBox1.Controls.Add(this.lblStap4Txt);
      this.groupBox1.Controls.Add(this.chkStep4);
      this.groupBox1.Controls.Add(this.chkStep1);
      this.groupBox1.Controls.Add(this.chkStep2);
      this.groupBox1.Controls.Add(this.chkStep3);
      this.groupBox1.Controls.Add(this.lblStap4);
      this.groupBox1.Controls.Add(this.lblStap1);
      this.groupBox1.Controls.Add(this.lblStap2);
      this.groupBox1.Controls.Add(this.lblStap3);
      this.groupBox1.Location = new System.Drawing.Point(8, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(464, 160);
      this.groupBox1.TabIndex = 27;
      this.groupBox1.TabStop = false;
      // 
      // lblVersie
      // 
      this.lblVersie.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblVersie.Location = new System.Drawing.Point(423, 280);
      this.lblVersie.Name = "lblVersie";
      this.lblVersie.Size = new System.Drawing.Size(57, 23);
      this.lblVersie.TabIndex = 28;
      this.lblVersie.Text = "(Versie 2.0)";
      this.lblVersie.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // MainForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(480, 326);
      this.Controls.Add(this.lblVersie);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.lblBestand);
      this.Controls.Add(this.btnBrowse);
      this.Controls.Add(this.tbFileName);
      this.Controls.Add(this.butVerwerken);
      this.Controls.Add(this.lblActie);
      this.Controls.Add(this.progressBarProcessing);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "MainForm";
      this.Text = "Scan2Logistics";
      this.Load += new System.EventHandler(this.MainForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    public static void Main(string[] args) {
      // The handler is installed before the argument list and the form are created. Every argument
      // is copied in order.
      UnhandledExceptionManager.AddHandler();
      CmdLineParameters = new ArrayList();
      foreach (string param in args) {
        CmdLineParameters.Add(param);
      }
      Application.Run(new MainForm());
    }

    #region Button

    /// <summary>
    /// Runs the import on the typed file, or on the file(s) named in app settings when the box is
    /// empty. Command-line mode also calls this handler, once per argument.
    /// </summary>
    private void butVerwerken_Click(object sender, System.EventArgs e) {
      string readReg;
      string importFile;
      bool voorBogus = false;

      bStopProcessing =false;

      if (tbFileName.Text != string.Empty) {
        string errorMessage = string.Empty;

        // A file name that matches this pattern is refused before any importer is tried.
        System.Text.RegularExpressions.Regex regexpBUSGBU =
          new System.Text.RegularExpressions.Regex(NC(".[bB][Uu][0-9]$|.[sS][gG][0-9]$"));

        if (regexpBUSGBU.IsMatch(tbFileName.Text)) {
          errorMessage = NC(".BU* ") +
                         NC("en") +
                         NC(" .SG* ") +
                         GetString("s2bMesExt") + "\n" +
                         GetString("s2bMesActie") + "\n" +
                         GetString("s2bMesActie2");

          voorBogus = true;
        }

        // For a refused name, appends the configured default import file and shows the error. The
        // return skips the button reset at the end, so the button stays enabled.
        if (voorBogus) {
          readReg = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("UseMobileRegistry");
          if (readReg.ToUpper().Equals(NC("YES"))) {
            readReg = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("RegEntry");
            importFile = this.FileNameUitRegistry(readReg);
          }
          else
            importFile = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("MobileImportFile");

          errorMessage = errorMessage + NC("\n\n") +
                         GetString("s2bMesDefault") + importFile;

          MessageBox.Show(errorMessage,
                          GetString("s2bError"),
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);

          return;
        }

        // Detection chain: MobileX, then Telxon, then NavScan. The first whose CheckInputFile
        // returns true is kept. Each candidate gets the same file, ACARM, label and progress bar.
        theFile = new BlImportFileMobileX();
        theFile.FileName = tbFileName.Text;
        theFile.ACARM = ACARM;
        theFile.HTType = HtTypeMS;
        theFile.ProcessingLabel = lblActie;
        theFile.ProcessingProgressBar = progressBarProcessing;

        if (!theFile.CheckInputFile()) {
          theFile = new BlImportTelxon();
          theFile.FileName = tbFileName.Text;
          theFile.ACARM = ACARM;
          theFile.HTType = HtTypeTelxon;
          theFile.ProcessingLabel = lblActie;
          theFile.ProcessingProgressBar = progressBarProcessing;

          if (!theFile.CheckInputFile()) {
            theFile = new BlImportNavScan();
            theFile.FileName = tbFileName.Text;
            theFile.ACARM = ACARM;
            theFile.HTType = HtTypeNavScan;
            theFile.ProcessingLabel = lblActie;
            theFile.ProcessingProgressBar = progressBarProcessing;

            if (!theFile.CheckInputFile()) {
              MessageBox.Show(GetString("ONGELDIGOFGEENINVOERBESTAND"));

              // When no importer accepts the file, a MobileX importer with an empty HTType is
              // built. The run then only marks step 1 OK and goes on to post-processing.
              theFile = new BlImportFileMobileX();
              theFile.FileName = tbFileName.Text;
              theFile.ACARM = ACARM;
              theFile.HTType = "";
              theFile.ProcessingLabel = lblActie;
              theFile.ProcessingProgressBar = progressBarProcessing;
            }
          }
        }

        // The result of ExecuteSteps is not used here.
        this.ExecuteSteps(theFile);
      }
      else {
        // Bestand niet gekozen.
        readReg = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("ImportMobileXFiles");
        if (readReg.ToUpper().Equals(NC("YES"))) {
          readReg = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("UseMobileRegistry");

          if (readReg.ToUpper().Equals(NC("YES"))) {
            // Lees de registry settings voor MobileStore bestand:
            readReg = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("RegEntry");
            importFile = this.FileNameUitRegistry(readReg);
          }
          else
            importFile = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("MobileImportFile");

          // Assigning the text raises TextChanged, which clears the checkboxes before the run.
          // Read-only mode and the disabled browse button keep the user from changing the path
          // during the run.
          tbFileName.Text = importFile;
          tbFileName.ReadOnly = true;
          btnBrowse.Enabled = false;

          theFile = new BlImportFileMobileX();
          theFile.FileName = importFile;
          theFile.ACARM = ACARM;
          theFile.ProcessingLabel = lblActie;
          theFile.ProcessingProgressBar = progressBarProcessing;

          // A missing file gives an empty HTType, so the run skips checking, connecting and
          // processing.
          if (System.IO.File.Exists(importFile))
            theFile.HTType = HtTypeMS;
          else
            theFile.HTType = string.Empty;

          this.ExecuteSteps(theFile);
        }

        // Checked independently of the MobileX setting, so both imports can run in one click. They
        // share the same checkboxes, and a different path in the text box clears them again, so
        // only the Telxon results remain visible.
        readReg = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("ImportTelxonFiles");
        if (readReg.ToUpper().Equals(NC("YES"))) {
          importFile = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("TelxonImportFile");
          tbFileName.Text = importFile;
          tbFileName.ReadOnly = true;
          btnBrowse.Enabled = false;

          theFile = new BlImportTelxon();
          theFile.FileName = importFile;
          theFile.ACARM = ACARM;
          theFile.ProcessingLabel = lblActie;
          theFile.ProcessingProgressBar = progressBarProcessing;

          if (System.IO.File.Exists(importFile))
            theFile.HTType = HtTypeTelxon;
          else
            theFile.HTType = string.Empty;

          this.ExecuteSteps(theFile);
        }
      }

      // Stays disabled until the text box changes, because TextChanged re-enables it.
      butVerwerken.Enabled = false;
      tbFileName.Select(0, 0);
    }

    /// <summary>
    /// Runs the state machine for one importer. DoEvents after each step keeps the form responsive.
    /// It returns true only if every chkStep checkbox ends up checked. Example: with an empty
    /// HTType the path is Start, CheckInput, PostProcessFile, Stopping. Step 2 and step 3 are never
    /// marked, so the result is false.
    /// </summary>
    private bool ExecuteSteps(BlImportFile aFile) {
      bool checkResult = true;

      ProcessingSteps processingSteps = ProcessingSteps.Start;

      while (processingSteps != ProcessingSteps.Stop) {
        processingSteps = ExecuteStep(processingSteps, aFile);
        Application.DoEvents();
      }

      // Only checkboxes named with the chkStep prefix count. The first unchecked one decides the
      // result.
      foreach (Control contr in groupBox1.Controls) {
        if (contr.GetType() == typeof(CheckBox))
          if (!((CheckBox)contr).Checked)
            if (contr.Name.IndexOf(NC("chkStep")) >= 0) {
              checkResult = false;
              break;
            }
      }

      return checkResult;
    }

    /// <summary>
    /// Performs one step and returns the next. If PreProcessFile or BackupInputFiles fails,
    /// nextStep stays Stop. The loop then ends without the Stopping step, so ProcessingStopped is
    /// not called and step 4 is not updated.
    /// </summary>
    private ProcessingSteps ExecuteStep(ProcessingSteps step, BlImportFile theFile) {
      ProcessingSteps nextStep = ProcessingSteps.Stop;

      switch (step) {
        case ProcessingSteps.Start:
          // The flag can be left set by an earlier import in the same click, after its connection
          // check failed.
          if (bStopProcessing) {
            this.MarkCompleted(ProcessingSteps.CheckInput, false, GetString("OVERSLAAN"));
            nextStep = ProcessingSteps.Stop;
            break;
          }
          if (this.PrepareStart())
            nextStep = ProcessingSteps.CheckInput;
          else
            nextStep = ProcessingSteps.Stopping;

          break;
        case ProcessingSteps.CheckInput:
          // Geen invoerfile dus overslaan
          if (theFile.HTType == string.Empty) {
            this.MarkCompleted(step, true, NC("OK"));
            nextStep = ProcessingSteps.PostProcessFile;
          }
          else if (theFile.CheckInputFile()) {
            // The label and progress bar are attached again after the check succeeds.
            theFile.ProcessingLabel = lblActie;
            theFile.ProcessingProgressBar = progressBarProcessing;
            
            Application.DoEvents();

            this.MarkCompleted(step, true, NC("OK"));
            nextStep = ProcessingSteps.CheckConnection;

          }
          else {
            this.MarkCompleted(step, false, theFile.ErrorMessage);
            nextStep = ProcessingSteps.Stopping;
          }

          break;
        case ProcessingSteps.CheckConnection:
          if (this.CheckDbConnection()) {
            this.MarkCompleted(step, true, NC("OK"));
            nextStep = ProcessingSteps.PreProcessFile;
          }
          else {
            this.MarkCompleted(step, false, errorMessage);
            // Setting the flag makes any further import in the same click stop at its Start step.
            bStopProcessing = true;
            nextStep = ProcessingSteps.Stopping;
          }

          break;
        case ProcessingSteps.PreProcessFile:
          // MarkCompleted has no case for PreProcessFile, so marking it only adds the 100 ms
          // pause.
          if (theFile.PreProcessFile()) {
            nextStep = ProcessingSteps.ProcessFile;
            this.MarkCompleted(step, true, NC("OK"));
          }
          break;
        case ProcessingSteps.ProcessFile:
          if (theFile.ProcessFile()) {
            this.MarkCompleted(step, true, NC("OK"));
            nextStep = ProcessingSteps.PostProcessFile;
          }
          else {
            this.MarkCompleted(step, false, errorMessage);
            nextStep = ProcessingSteps.Stopping;
          }
          break;
        case ProcessingSteps.PostProcessFile:
          if (theFile.PostProcessFile()) {
            this.MarkCompleted(step, true, NC("OK"));
            // Backup is skipped when there was no input file.
            if (theFile.HTType != string.Empty)
              nextStep = ProcessingSteps.BackupInputFiles;
            else
              nextStep = ProcessingSteps.Stopping;

          }
          else {
            this.MarkCompleted(step, false, errorMessage);
            nextStep = ProcessingSteps.Stopping;
          }
          break;
        case ProcessingSteps.BackupInputFiles:
          if (theFile.BackupInputFiles()) {
            this.MarkCompleted(step, true, NC("OK"));
            nextStep = ProcessingSteps.Stopping;
          }
          break;
        case ProcessingSteps.Stopping:
          if (theFile.ProcessingStopped())
            this.MarkCompleted(step, true, NC("OK"));
          else
            this.MarkCompleted(step, false, NC("NOK"));

          // The machine stops after Stopping whether ProcessingStopped succeeded or not.
          nextStep = ProcessingSteps.Stop;

          break;
        default:
          MessageBox.Show(NC("Oeps foute code"));
          nextStep = ProcessingSteps.Stop;
          break;
      }

      return nextStep;
    }

    /// <summary>
    /// Always returns true, so Start moves to CheckInput unless bStopProcessing is set.
    /// </summary>
    private bool PrepareStart() {
      return true;
    }

    /// <summary>
    /// For an empty HTType, stores GetString("ONGELDIGOFGEENINVOERBESTAND") as the importer's error
    /// and returns false. Otherwise it returns the importer's own CheckInputFile result.
    /// </summary>
    private bool CheckInputFile(BlImportFile blImportFile) {
      bool result = false;

      if (blImportFile.HTType == string.Empty) {
        string formMessage = this.GetString("ONGELDIGOFGEENINVOERBESTAND");
        blImportFile.ErrorMessage = formMessage;
        result = false;
      }
      else {
        if (blImportFile.CheckInputFile())
          result = true;
      }
      return result;
    }

    /// <summary>
    /// Creates a query manager and makes one GetString(1000) call on it to force a connection. Only
    /// a SqlException is turned into a false result, with its message kept in errorMessage.
    /// </summary>
    private bool CheckDbConnection() {
      bool result = true;

      this.Cursor = Cursors.WaitCursor;

      try {
        XQueryManagerFormsDirect theQM = new XQueryManagerFormsDirect();
        theQM.GetString(1000); // Make some connection.
        theQM.Dispose();
      }
      catch (System.Data.SqlClient.SqlException LORROLIOEx) {
        errorMessage = LORROLIOEx.Message;
        result = false;
      }
      this.Cursor = Cursors.Default;

      return result;
    }

    /// <summary>
    /// Maps a step to its checkbox, sets the check state and text, and repaints it immediately with
    /// Update. Steps without a case change nothing on screen. Every call sleeps 100 ms.
    /// </summary>
    private void MarkCompleted(ProcessingSteps step, bool statusOK, string message) {
      switch (step) {
        case ProcessingSteps.CheckInput:
          chkStep1.Checked = statusOK;
          chkStep1.Text = message;
          chkStep1.Update();
          break;
        case ProcessingSteps.CheckConnection:
          chkStep2.Checked = statusOK;
          chkStep2.Text = message;
          chkStep2.Update();
          break;
        case ProcessingSteps.ProcessFile:
          chkStep3.Checked = statusOK;
          chkStep3.Text = message;
          chkStep3.Update();
          break;
        case ProcessingSteps.Stopping:
          chkStep4.Checked = statusOK;
          chkStep4.Text = message;
          chkStep4.Update();
          break;
      }
      System.Threading.Thread.Sleep(100);
    }

    /// <summary>
    /// Reads a registry value from a full path whose first segment names the hive and whose last
    /// segment names the value. Example: "HKEY_CURRENT_USER\Software\Vendor\Prog\File" gives 5
    /// entries. Software is opened from the hive, then Vendor and Prog in the loop (r = 2 to 3),
    /// and value File is read from Prog. An unknown hive returns "". A missing key or value returns
    /// string.Empty.
    /// </summary>
    private string FileNameUitRegistry(string regEntry) {
      string s = "";

      string sNwork = regEntry;

      ArrayList nEntries = new ArrayList();
      int r;

      // Splits on backslashes and drops empty segments, so doubled or trailing backslashes do not
      // produce empty key names.
      while ((r = sNwork.IndexOf(@"\")) >= 0) {
        string nextEntry;
        nextEntry = sNwork.Substring(0, r);
        if (nextEntry.Length > 0)
          nEntries.Add(nextEntry);

        sNwork = sNwork.Remove(0, r + 1);
      }

      if (sNwork.Length > 0)
        nEntries.Add(sNwork);

      int aantalEntries = nEntries.Count;

      ArrayList allRegistryKeys = new ArrayList();
      RegistryKey theRegistyKey;

      switch ((string)nEntries[0]) {
        case "HKEY_LOCAL_MACHINE":
          theRegistyKey = Microsoft.Win32.Registry.LocalMachine;
          break;
        case "HKEY_CURRENT_USER":
          theRegistyKey = Microsoft.Win32.Registry.CurrentUser;
          break;
        case "HKEY_CLASSES_ROOT":
          theRegistyKey = Microsoft.Win32.Registry.ClassesRoot;
          break;
        case "HKEY_USERS":
          theRegistyKey = Microsoft.Win32.Registry.Users;
          break;
        case "HKEY_CURRENT_CONFIG":
          theRegistyKey = Microsoft.Win32.Registry.CurrentConfig;
          break;
        default:
          return "";
      }

      allRegistryKeys.Add(theRegistyKey);

      // The second segment is opened with write access. Deeper keys are opened read-only.
      theRegistyKey = ((RegistryKey)allRegistryKeys[0]).OpenSubKey((string)nEntries[1], true);
      allRegistryKeys.Add(theRegistyKey);

      // Index r-1 in allRegistryKeys is the parent of segment r. The last entry is the value name
      // and is not opened as a key.
      for (r = 2; r <= aantalEntries-2; r++) {
        theRegistyKey = ((RegistryKey)allRegistryKeys[r-1]).OpenSubKey((string)nEntries[r]);
        if (theRegistyKey == null) {
          MessageBox.Show(GetString("INSTELLINGENNIETGEVONDEN"));
          s = "??";
          break;
        }
        
        allRegistryKeys.Add(theRegistyKey);
      }
      // "??" is the default for a missing value and doubles as the failure marker. It is mapped to
      // empty below.
      if (s!="??")
        s = (string)((RegistryKey)allRegistryKeys[aantalEntries-2]).GetValue((string)nEntries[aantalEntries-1], "??");

      if (s == "??")
        s = string.Empty;

      // After a full loop r equals the entry count minus 1, so r-- points at the last opened key.
      // In the 5-entry example that closes indexes 3, 2, 1 and 0, the hive included. After a
      // failed lookup r-- points at the last key that did open.
      r--;
      for (; r >= 0; r--)
        ((RegistryKey)allRegistryKeys[r]).Close();

      return s;
    }

    #endregion

    private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
      // Stopping first means the timer fires only once after startup.
      timer1.Stop();

      // Programma compatibiliteits check
      BlProgramCompatibility blProgramCompatibility = new BlProgramCompatibility();
      blProgramCompatibility.ACARM = ACARM;
      blProgramCompatibility.ProgramName = NC("Scan2Bo");
      
      // An incompatible program version or SQL version shows a message and ends the application.
      if (!(blProgramCompatibility.IsCompatibleSpecific)) {
        MessageBox.Show(blProgramCompatibility.GetErrorMessage());
        Application.Exit();
        return;
      }

      if (!(blProgramCompatibility.IsSqlVersionOK)) {
        StringBuilder errorMsg = new StringBuilder(
                  GetString("DITPROGRAMMAVEREIST"));
        errorMsg.Append(blProgramCompatibility.MinVersion);
        errorMsg.Append(GetString("UWVERSIEIS"));
        errorMsg.Append(blProgramCompatibility.CurrentVersion);
        errorMsg.Append(" ");
        errorMsg.Append(blProgramCompatibility.CurrentSP);
        errorMsg.Append(GetString("WAARSCHUWUWSYSTEEMBEHEERDERENOFVELRINIX"));

        MessageBox.Show(errorMsg.ToString());
        Application.Exit();
        return;
      }

      // Unattended mode: each argument in turn is put in the text box and processed through the
      // click handler with null event arguments, then the application exits.
      if (CmdLineParameters.Count > 0) {
        for (int i=0; i<CmdLineParameters.Count; i++) {
          tbFileName.Text = (string)CmdLineParameters[i];
          butVerwerken_Click(sender, null);
        }
        Application.Exit();
      }
    }

    /// <summary>
    /// Shows the product version, hides manual controls in command-line mode, and replaces the
    /// designer texts with GetString lookups.
    /// </summary>
    private void MainForm_Load(object sender, System.EventArgs e) {
      lblVersie.Text = Application.ProductVersion;

      if (CmdLineParameters.Count > 0) {
        this.butVerwerken.Visible = false;
        this.btnBrowse.Visible = false;
        this.tbFileName.ReadOnly = true;
        this.btnBrowse.Enabled = false;
      }
      butVerwerken.Text = GetString("s2bVerwerken");
      btnBrowse.Text = GetString("s2bZoeken");
      lblStap1.Text = GetString("s2blblStap1");
      lblStap2.Text = GetString("s2blblStap2");
      lblStap3.Text = GetString("s2blblStap3");
      lblStap4.Text = GetString("s2blblStap4");
      lblStap1Txt.Text = GetString("s2blblStap1Txt");
      lblStap2Txt.Text = GetString("s2blblStap2Txt");
      lblStap3Txt.Text = GetString("s2blblStap3Txt");
      lblStap4Txt.Text = GetString("s2blblStap4Txt");
      lblBestand.Text = GetString("s2bBestand");
    }

    private void tbFileName_TextChanged(object sender, System.EventArgs e) {
      KlaarVoorVerwerken();
    }

    /// <summary>
    /// Clears the action label and all chkStep checkboxes and re-enables the process button, so a
    /// new file starts from a clean state.
    /// </summary>
    private void KlaarVoorVerwerken() {
      lblActie.Text   = string.Empty;
      butVerwerken.Enabled = true;
      foreach( Control chkBox in groupBox1.Controls ) {
        if (chkBox.GetType() == typeof(CheckBox))
          if (chkBox.Name.IndexOf(NC("chkStep")) >= 0) {
						((CheckBox)chkBox).Checked = false;
						((CheckBox)chkBox).Text = string.Empty;
					}
      }
    }

    #region bestand zoeken

    /// <summary>
    /// Lets the user pick a file starting in the last used folder. On OK the path goes into the
    /// text box and the folder is remembered. Cancelling changes nothing.
    /// </summary>
    private void btnBrowse_Click(object sender, System.EventArgs e) {
      OpenFileDialog myOFileDialog = new OpenFileDialog();
      myOFileDialog.InitialDirectory = InitialDirectory;
      myOFileDialog.Filter = NC("*.TXT;*.DAT|*.txt;*.DAT|") +
                             NC("All files (*.*)|*.*");
      myOFileDialog.Title = GetString("s2bChooseFile");
      System.Windows.Forms.DialogResult result = myOFileDialog.ShowDialog();

      if (result == DialogResult.OK) {
        tbFileName.Text = myOFileDialog.FileName;
        KlaarVoorVerwerken();
        butVerwerken.Focus();
        butVerwerken.Select();
        System.IO.FileInfo theFileInfo = new System.IO.FileInfo(myOFileDialog.FileName);
        InitialDirectory = theFileInfo.DirectoryName;
      }

      // The dialog is disposed whether or not a file was chosen.
      myOFileDialog.Dispose();
    }
    
    #endregion
  }
}
