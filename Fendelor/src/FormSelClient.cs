/*
 * A client picker built on the general description browse form that lists client number and name,
 * sorted. By default it loads only clients eligible for a transfer request; setting ClientTable to
 * BlClient.RENTALCLIENT switches it to rental clients. Id and ClientType are stored as strings in
 * the base form's Properties and parsed again on every read. The chosen client's number and name
 * are read from DisplayMember.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LORROLIO.Support;

using StoreManApp.BusinessLayer;
using StoreManApp.PresentationLayer.Forms;


namespace StoreManApp
{
    public class FormSelClient : FormGeneralDescriptionBrowseForm
	{
        private System.ComponentModel.IContainer components = null;

        private StoreManApp.BusinessLayer.BlClient blClient;
        private string mClientNumber;
        private string mClientName;
        private int mId;
        private int mClientType;
        private int mClientTable;

		public FormSelClient()
		{
			InitializeComponent();
			mClientNumber = string.Empty;
			mClientName = string.Empty;
			blClient = new BlClient();
			mId = -1;
			mClientType = BlClient.TRANSFERREQUESTCLIENT;
            mClientTable = 1;

			this.BusinessObject = blClient;
			// The base form works from Properties, so Id and ClientType are stored there as
			// strings, with -1 as the starting Id.
			Properties["Id"] = mId.ToString();
			Properties["ClientType"] = mClientType.ToString();

			// Methode om klanten op te halen, hier worden alleen die klanten opgehaald die in
			// aanmerking komen voor het opvoeren van een doorvoeropdracht
			LoadMethod = new DataLoader(blClient.GetTransferRequestClients);
			this.Text = GetString("SELECTEEREENKLANT");
			DisplayMember["ClientNumber"] = null;
			FieldHeaders["ClientNumber"] = GetString("KLANTNUMMER");
			DisplayMember["ClientName"] = null;
			FieldHeaders["ClientName"] = GetString("NAAM");
			UseInSelection["ClientNumber"] = true;
			UseInSelection["ClientName"] = true;

			this.Sorted = true;
		}

		public int Id
		{
			get
			{
				// int.Parse throws if Properties["Id"] does not hold a whole number.
				mId = int.Parse(Properties["Id"].ToString());
				return mId;
			}
			set
			{
				mId = value;
				Properties["Id"] = mId.ToString();
			}
		}

		public int ClientType
		{
			get
			{
				mClientType = int.Parse(Properties["ClientType"].ToString());
				return mClientType;
			}
			set
			{
				mClientType = value;
				Properties["ClientType"] = mClientType.ToString();
			}
		}

        public int ClientTable
        {
            get
            {
                return mClientTable;
            }
            set
            {
                mClientTable = value;
                // Only RENTALCLIENT replaces the loader. Any other value just records the number
                // and keeps the current LoadMethod, so setting a different value afterwards does
                // not bring back the transfer-request loader.
                if (mClientTable == BlClient.RENTALCLIENT)
                {
                    LoadMethod = new DataLoader(blClient.GetRentalClients);
                }
            }

        }

		public string ClientNumber
		{
			get
			{
				// The value is re-read from DisplayMember on every get, so what the setter stored
				// is returned only while DisplayMember still holds it.
				mClientNumber = DisplayMember["ClientNumber"].ToString();
				return mClientNumber;
			}
			set
			{
				mClientNumber = value;
				DisplayMember["ClientNumber"] = mClientNumber;
			}
		}

		public string ClientName
		{
			get
			{
				mClientName = DisplayMember["ClientName"].ToString();
				return mClientName;
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// FormSelClient
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 326);
			this.Name = "FormSelClient";
			this.Load += new System.EventHandler(this.FormSelClient_Load);

		}
		#endregion

		#region Vertaaltekens
		private void FormSelClient_Load(object sender, System.EventArgs e)
		{
			this.Text = GetString("SELECTEEREENKLANT");
		}
        #endregion

    }
}
