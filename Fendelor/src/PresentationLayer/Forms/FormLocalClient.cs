/*
 * Edits one walk-in client in an embedded ClientDetailCtrl, and creates a new one while
 * LocalClientId is still -1. The caller sets LocalClientId, and ReadOnly or ChgOnly if needed,
 * before showing the form. On Load the form either draws a new client number or copies the stored
 * client's fields into the control. The control ends the dialog through its OnAfsluiten event.
 * After OK, the caller reads the client's id back from LocalClientId.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Xceed.Grid;
using System.Resources;
using StoreManApp.BusinessLayer;
using LORROLIO.Support.PresentationLayer;

namespace StoreManApp.PresentationLayer.Forms {
	/// <summary>
	/// Summary description for FormLocalClient.
	/// </summary>
	public class FormLocalClient : StoreManBaseForm{
		private System.ComponentModel.IContainer components = null;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private int localClientId;
    private int localClientNr;
		private int transferRequestId;
		private bool	readOnly;
        private System.Windows.Forms.Panel pnlClientDetail;
        private ClientDetailCtrl DetailCtrl;
        private bool chgOnly;

        public bool ReadOnly {
			set{
				readOnly = value;
				DetailCtrl.ReadOnly  = readOnly;
			}
		}

        public bool ChgOnly {
            set {
                chgOnly = value;
                DetailCtrl.ChgOnly = chgOnly;
            }
        }

		public int TransferRequestId{
			get{return transferRequestId;}
			set{transferRequestId = value;}
		}
		public int LocalClientId{
			get{return localClientId;}
			set{localClientId = value;}
		}
    public string UILocalClientNr {
      get { return DetailCtrl.ClientNr; }
    }

		public FormLocalClient(){
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This must come after InitializeComponent, which sets ClientType to -1. A
			// localClientId of -1 means a new client.
			DetailCtrl.ClientType = BlClient.LOCALCLIENT;
			if(!this.DesignMode) HasState = true;
			this.localClientId = -1;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.pnlClientDetail = new System.Windows.Forms.Panel();
            DetailCtrl = new StoreManApp.PresentationLayer.Forms.ClientDetailCtrl();
            DetailCtrl.ResourceManager = rcManager;
           ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.pnlClientDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlClientDetail
            // 
            this.pnlClientDetail.Controls.Add(DetailCtrl);
            this.pnlClientDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientDetail.Location = new System.Drawing.Point(0, 0);
            this.pnlClientDetail.Name = "pnlClientDetail";
            this.pnlClientDetail.Size = new System.Drawing.Size(416, 268);
            this.pnlClientDetail.TabIndex = 24;
            // 
            // DetailCtrl
            // 
            DetailCtrl.BlClientObject = null;
            DetailCtrl.BlockedReason = null;
            DetailCtrl.ClientId = -1;
            DetailCtrl.ClientNr = "";
            DetailCtrl.ClientType = -1;
            DetailCtrl.CountryName = "";
            DetailCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            DetailCtrl.Email = "";
            DetailCtrl.FirstName = "";
            DetailCtrl.IdCardNumber = null;
            DetailCtrl.IsBlocked = false;
            DetailCtrl.LastName = "";
            DetailCtrl.Location = new System.Drawing.Point(0, 0);
            DetailCtrl.MinimumSize = new System.Drawing.Size(323, 220);
            DetailCtrl.Name = "DetailCtrl";
            DetailCtrl.PhoneNumber = "";
            DetailCtrl.PostalCode = "";
            DetailCtrl.RentalMode = false;
            DetailCtrl.SalutationId = -1;
            DetailCtrl.Size = new System.Drawing.Size(416, 268);
            DetailCtrl.StreetName = "";
            DetailCtrl.StreetNo = "";
            DetailCtrl.TabIndex = 0;
            DetailCtrl.UILocalClientNr = "";
            DetailCtrl.OnAfsluiten += new StoreManApp.PresentationLayer.Forms.ClientDetailCtrl.Afsluiten(this.DetailCtrl_OnAfsluiten);
            // 
            // FormLocalClient
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(416, 268);
            this.Controls.Add(this.pnlClientDetail);
            this.Name = "FormLocalClient";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Incidentele klant";
            this.Load += new System.EventHandler(this.FormLocalClient_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.pnlClientDetail.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void FormLocalClient_Load(object sender, System.EventArgs e){
			this.Text = GetString("INCIDENTELEKLANT");
			BlLocalClient localClient = new BlLocalClient();
			if(localClientId == -1){
                string newLocalClientNr;
                // The returned number is kept in localClientNr, while the out string is what the
                // control shows.
                localClientNr = BlLocalClient.MakeLocalClientNr(out newLocalClientNr);
                DetailCtrl.ClientNr = newLocalClientNr;
                DetailCtrl.Nieuw = true;
			}else{
				if(!localClient.LoadById(localClientId)){
					MessageBox.Show(GetString("ONBEKENDEKLANT"));
					// Returning here leaves the control with its blank defaults and skips both
					// VulClientData and the Enter/Esc button wiring.
					return;
				}
				
                DetailCtrl.ClientId =  localClientId;
                DetailCtrl.ClientNr = localClient.UILocalClientNr;
                DetailCtrl.LastName = localClient.LastName;
                DetailCtrl.FirstName = localClient.FirstName;
                DetailCtrl.PhoneNumber = localClient.PhoneNumber;
                DetailCtrl.StreetName = localClient.StreetName;
                DetailCtrl.StreetNo = localClient.StreetNo;
                DetailCtrl.CountryName = localClient.CountryName;
                DetailCtrl.CityId = localClient.CityId;
                DetailCtrl.Email = localClient.Email;
                DetailCtrl.PostalCode = localClient.PostalCode;
                DetailCtrl.Nieuw = false;
			}
			// Runs for new and loaded clients alike, after all fields are set.
			DetailCtrl.VulClientData();
        // Enter and Esc on the form press the control's own OK and Cancel buttons.
        base.AcceptButton = DetailCtrl.ClientDetailCtrlBtnOk;
        base.CancelButton  = DetailCtrl.ClientDetailCtrlBtnCancel;
        }
        private void DetailCtrl_OnAfsluiten ( System.Windows.Forms.DialogResult result ) {
            this.DialogResult = result;
            // The id is copied back only on OK, so after Cancel LocalClientId keeps its old value,
            // which is -1 for a new client.
            if ( result == DialogResult.OK )
                localClientId = DetailCtrl.ClientId;
            this.Close();
        }
	}
}
