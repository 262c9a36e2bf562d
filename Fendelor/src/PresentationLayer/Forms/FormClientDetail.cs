/*
 * Dialog that shows one client, new or existing, through an embedded ClientDetailCtrl. The caller
 * sets BlClientObject and the mode flags before showing it. On Load the form sets its title by
 * whether the client is new, gives the state service a sub-name per mode, fills the control and
 * sizes itself. The control ends the dialog by raising OnAfsluiten, whose result becomes the
 * form's DialogResult. On OK the form also copies the client id back from the control, so the
 * caller can read it from ClientId.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.PresentationLayer;
using LORROLIO.Support.Tools;
using LORROLIO.Support.DataLayer;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	#region FormClientDetail

	/// <summary>
	/// Formulier voor het wijzigen van klantgegevens binnen de klant-
	/// service-database
	/// </summary>
	public class FormClientDetail : StoreManApp.PresentationLayer.Forms.StoreManBaseForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlClientDetail;
		private StoreManApp.PresentationLayer.Forms.ClientDetailCtrl DetailCtrl;
		
		private int clientId;
		private string clientNr;
		private int transferRequestId;
		private bool readOnly;
		private bool chgOnly;
		private int nLanguageId;
		private StoreManApp.BusinessLayer.BlClient blClient;
		private bool rentalMode;

		/// <summary>
		/// Formulier voor het wijzigen van klantgegevens binnen de klant-service-database
		/// </summary>
		public FormClientDetail() 
		{
			InitializeComponent();

			rentalMode = false;
			if (!DesignMode)
			{
				HasState = false;
			}

			// Stays -1 until a client is assigned through BlClientObject or ClientId, or until
			// Load reads it from blClient.
			clientId = -1;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.pnlClientDetail = new System.Windows.Forms.Panel();
			this.DetailCtrl = new StoreManApp.PresentationLayer.Forms.ClientDetailCtrl();
			  this.DetailCtrl.ResourceManager = this.rcManager; 
			this.pnlClientDetail.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlClientDetail
			// 
			this.pnlClientDetail.Controls.Add(this.DetailCtrl);
			this.pnlClientDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlClientDetail.Location = new System.Drawing.Point(0, 0);
			this.pnlClientDetail.Name = "pnlClientDetail";
			this.pnlClientDetail.Size = new System.Drawing.Size(388, 337);
			this.pnlClientDetail.TabIndex = 24;
			// 
			// DetailCtrl
			// 
			this.DetailCtrl.CityId = -1;
			this.DetailCtrl.BlClientObject = null;
			this.DetailCtrl.BlockedReason = null;
			this.DetailCtrl.ClientId = -1;
			this.DetailCtrl.ClientNr = "";
			this.DetailCtrl.ClientType = -1;
			this.DetailCtrl.CountryName = "";
			this.DetailCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DetailCtrl.Email = "";
			this.DetailCtrl.FirstName = "";
			this.DetailCtrl.IdCardNumber = null;
			this.DetailCtrl.IsBlocked = false;
			this.DetailCtrl.LastName = "";
			this.DetailCtrl.Location = new System.Drawing.Point(0, 0);
			this.DetailCtrl.MinimumSize = new System.Drawing.Size(323, 220);
			this.DetailCtrl.Name = "DetailCtrl";
			this.DetailCtrl.PhoneNumber = "";
			this.DetailCtrl.PostalCode = "";
			this.DetailCtrl.RentalMode = true;
			this.DetailCtrl.SalutationId = -1;
			this.DetailCtrl.Size = new System.Drawing.Size(388, 337);
			this.DetailCtrl.StreetName = "";
			this.DetailCtrl.StreetNo = "";
			this.DetailCtrl.TabIndex = 0;
			this.DetailCtrl.UILocalClientNr = "";
			this.DetailCtrl.OnAfsluiten += new ClientDetailCtrl.Afsluiten(DetailCtrl_OnAfsluiten);
			// 
			// FormClientDetail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(388, 337);
			this.Controls.Add(this.pnlClientDetail);
			this.Name = "FormClientDetail";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Klantgegevens";
			this.Load += new System.EventHandler(this.FormClientDetail_Load);
			this.pnlClientDetail.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Verhuur mode of alleen standaard
		/// </summary>
		public bool RentalMode
		{
			get { return rentalMode; }
			set { rentalMode = value; }
		}
		
		/// <summary>
		/// De te tonen klant
		/// </summary>
		public StoreManApp.BusinessLayer.BlClient BlClientObject
		{
			get { return blClient; }
			set 
			{ 
				blClient = value;
				// value must not be null, because its id and number are copied here and the
				// control receives the same object at once.
				clientId = blClient.ClientId;
				clientNr = blClient.ClientNr;
				DetailCtrl.BlClientObject = blClient;
			}
		}

		/// <summary>
		/// Is de pagina ReadOnly?
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				readOnly = value;
				// DetailCtrl already exists from the constructor onwards, so the flag reaches the
				// control immediately rather than at Load.
				DetailCtrl.ReadOnly = readOnly;
			}
		}

		/// <summary>
		/// Mag er alleen gewisseld worden, is de default daarvoor
		/// </summary>
		public bool ChgOnly
		{
			set
			{
				chgOnly = value;
				DetailCtrl.ChgOnly = chgOnly;
			}
		}

		/// <summary>
		/// De actuele transferRequestId
		/// </summary>
		public int TransferRequestId
		{
			get { return transferRequestId; }
			set { transferRequestId = value; }
			
		}

		/// <summary>
		/// De actuele clientid
		/// </summary>
		public int ClientId
		{
			set
			{
				clientId = value;
			}
			get
			{
				return clientId;
			}
		}

		/// <summary>
		/// Het klantnummer
		/// </summary>
		public string ClientNr
		{
			set
			{
				clientNr = value;
			}
			get
			{
				return clientNr;
			}
		}

		/// <summary>
		/// De taal van het systeem
		/// </summary>
		public int LanguageId
		{
			set
			{
				nLanguageId = value;
			}
		}

		private void FormClientDetail_Load(object sender, System.EventArgs e)
		{
			// Repeats the assignment from InitializeComponent, this time using rcManager as it is
			// at load time.
			DetailCtrl.ResourceManager = this.rcManager;

			// blClient must be set before the form is shown, because Load dereferences it.
			if (blClient.IsNewClient)
			{
				this.Text = GetString("NIEUWEKLANT");
			}
			else
				this.Text = GetString("KLANTGEGEVENS");
			
			// Each mode gets its own sub-name with the state service, so rental and standard mode
			// are kept apart.
			if (RentalMode)
				this.stateSVC.SubName = this.NC("RentalMode");
			else
				this.stateSVC.SubName = this.NC("StandardMode");
			
			clientId = blClient.ClientId;
			DetailCtrl.ClientType = 1;//CLIENTTYPE_EIGENAAR
			DetailCtrl.BlClientObject = blClient;
			DetailCtrl.RentalMode = rentalMode;
			// The control is filled only after the client, type and mode have been passed to it,
			// so it builds its fields from those values.
			DetailCtrl.VulClientData();

			//Buttons
			this.AcceptButton = DetailCtrl.ClientDetailCtrlBtnOk;
			this.CancelButton = DetailCtrl.ClientDetailCtrlBtnCancel;
			SetInitialState();
		}

		private void DetailCtrl_OnAfsluiten(DialogResult result)
		{
			this.DialogResult = result;
			if (result == DialogResult.OK)
			{
				// The id is taken back from the control only on OK; a cancelled dialog keeps the
				// id it had.
				clientId = DetailCtrl.ClientId;
			}
			Close();
		}

		/// <summary>
		/// Bepaal de initiele groottes
		/// </summary>
		public override void SetInitialState()
		{
			this.WindowState = FormWindowState.Normal;
			// de maten van het ontwerp, geschaald zoals de lettertypes de klantgegevens schaalden (de OK-knop is 75 x 23 in het ontwerp)
			float x = DetailCtrl.ClientDetailCtrlBtnOk.Width / 75f, y = DetailCtrl.ClientDetailCtrlBtnOk.Height / 23f;
			if (RentalMode)
				this.Size = new Size((int)(396 * x), (int)(371 * y));
			else
				this.Size = new Size((int)(396 * x), (int)(310 * y));
		}
	}

	#endregion
}
