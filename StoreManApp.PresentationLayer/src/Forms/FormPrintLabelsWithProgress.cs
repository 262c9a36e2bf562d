/*
 * Shows a small progress dialog while a print job generates its XML. On load, a 500 ms timer
 * starts. Its first tick stops the timer, subscribes to the job's progress event, calls
 * GenerateXml, unsubscribes, and closes the dialog with OK. Set the job through PrintJob before
 * the form loads. With no job, the dialog closes straight away.
 */
namespace StoreManApp.PresentationLayer.Forms
{
  using StoreManApp.BusinessLayer;
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  
  public class FormPrintLabelsWithProgress : PresentationLayer.Forms.StoreManFormDialogBase
  {
    private System.ComponentModel.IContainer components;
    private ProgressBar pbGenerateXml;
    private Timer timer1;

    BlPrintJob theJob;
    /// <summary>
    /// Last percentage shown on the bar, used to skip redundant redraws.
    /// </summary>
    int nCurrentPercent;

    protected override void Dispose( Boolean disposing )
    {
      if( disposing )
      {
        if (components != null) 
          components.Dispose();
      }
      base.Dispose( disposing );
    }
    
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.pbGenerateXml = new System.Windows.Forms.ProgressBar();
      this.timer1 = new System.Windows.Forms.Timer(this.components);
      this.SuspendLayout();
      // 
      // pbGenerateXml
      // 
      this.pbGenerateXml.Location = new System.Drawing.Point(-1, 0);
      this.pbGenerateXml.Name = "pbGenerateXml";
      this.pbGenerateXml.Size = new System.Drawing.Size(457, 23);
      this.pbGenerateXml.TabIndex = 0;
      // 
      // timer1
      // 
      this.timer1.Interval = 500;
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // FormPrintLabelsWithProgress
      // 
      this.ClientSize = new System.Drawing.Size(455, 23);
      this.ControlBox = false;
      this.Controls.Add(this.pbGenerateXml);
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormPrintLabelsWithProgress";
      this.Text = "Afdruk voortgang";
      this.Load += new System.EventHandler(this.FormPrintLabelsWithProgress_Load);
      this.ResumeLayout(false);
    }

    public StoreManApp.BusinessLayer.BlPrintJob PrintJob
    {
      set
      {
        theJob = value;
      }
      get
      {
        return theJob;
      }
    }

    public FormPrintLabelsWithProgress()
    {
      InitializeComponent();
      
      nCurrentPercent = 0;
      theJob = null;
    }

    private void FormPrintLabelsWithProgress_Load(object sender, EventArgs e)
    {
      Text = GetString("AFDRUKVOORTGANG");
      timer1.Start();  
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
      // Stopping first means the DoEvents calls in the progress handler cannot deliver a second
      // tick and start the job again.
      timer1.Stop();

      if (theJob != null)
      {
        theJob.OnGenerateXmlProgress += new BlPrintJob.GenerateXmlProgress(theJob_OnGenerateXmlProgress);
        theJob.GenerateXml();
        theJob.OnGenerateXmlProgress -= new BlPrintJob.GenerateXmlProgress(theJob_OnGenerateXmlProgress);
      }

      DialogResult = DialogResult.OK;
      Close();
    }

    private void theJob_OnGenerateXmlProgress(long nCurrentCount, long nMaxCount)
    {
      // For example, 25 of 200 items gives 12.5, which is truncated to 12.
      double progressVal = ((100.0 / (1.0 * nMaxCount)) * nCurrentCount);
      Int32 currentPercent = (Int32)progressVal;
      // The bar is redrawn only when the whole percentage changes, so it updates at most about 100
      // times however many items there are.
      if (currentPercent != nCurrentPercent)
      {
        if (InvokeRequired == true)
        {
          pbGenerateXml.Value = currentPercent;
          pbGenerateXml.Update();
          // DoEvents lets the window repaint while the tick handler is still busy.
          Application.DoEvents();
        }
        else
        {
          pbGenerateXml.Value = currentPercent;
          pbGenerateXml.Update();
          Application.DoEvents();
        }

        nCurrentPercent = currentPercent;
      }
    }
  }
}
