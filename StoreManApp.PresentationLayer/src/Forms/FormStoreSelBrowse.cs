/*
 * Lets the user pick a store from a browse form filled by BlStore, then exposes the pick. The
 * constructor wires the business object, the row loader and two columns (store number and store
 * name) into the base form's keyed tables. StoreId and StoreNumber read the result back from the
 * base form's Properties and DisplayMember entries.
 */
namespace StoreManApp.PresentationLayer.Forms{

	using System;
	using LORROLIO.Support.Tools;
	using LORROLIO.Support.BusinessLayer;
	using LORROLIO.Support.DataLayer.QueryManager;
	using StoreManApp.BusinessLayer;
	
	/// <summary>
	/// Summary description for FormStoreSelBrowse.
	/// </summary>
	public class FormStoreSelBrowse : FormGeneralDescriptionBrowseForm{
		private int storeId; 
		private string storeNumber;
		private BlStore  blStore;
		private System.ComponentModel.IContainer components = null;

		public FormStoreSelBrowse(){
			InitializeComponent();
			// -1 is the starting id, seeded into Properties a few lines below before any store is
			// chosen.
			storeId = -1;
			storeNumber="";
			blStore = new BlStore();
			this.BusinessObject = blStore;
			this.Properties["StoreId"] = storeId;
			// Rows are fetched by blStore.GetBrowseFilialen, passed to the base form through its
			// DataLoader delegate.
			this.LoadMethod = new FormGeneralDescriptionBrowseForm.DataLoader(blStore.GetBrowseFilialen);
			this.Text =this.GetString("SELECTEEREENFILIAAL");

			this.DisplayMember["StoreNumber"] =null;
			this.FieldHeaders["StoreNumber"] = this.GetString("FILIAALNR");
			this.UseInSelection["StoreNumber"] = true;
			this.NumericSorting["StoreNumber"] = true;

			this.DisplayMember["StoreName"] =null;
			this.FieldHeaders["StoreName"] = this.GetString("FILIAALNAAM");
			this.UseInSelection["StoreName"] = true;

			this.Sorted = true;
			
		}
	
		public int StoreId{
			get{
				// Re-reads Properties on every get and parses its ToString text. This works for
				// both the int stored by the constructor and the string stored by the setter. A
				// non-numeric value makes int.Parse throw.
				storeId = int.Parse(this.Properties["StoreId"].ToString());
				return storeId;
			}
			set{
				storeId = value;
				this.Properties["StoreId"] = storeId.ToString();
			}
		}

		public string StoreNumber{
			get{
				// Uses the DisplayMember entry when it is non-null and caches it in storeNumber.
				// Otherwise it returns whatever storeNumber last held.
				if (this.DisplayMember["StoreNumber"] != null) storeNumber = this.DisplayMember["StoreNumber"].ToString();
				return storeNumber;
			}
			set{
				storeNumber = value;
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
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
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 326);
			this.Name = "FormStoreSelBrowse";
			this.Load += new System.EventHandler(this.FormStoreSelBrowse_Load);

		}

		#endregion

		private void FormStoreSelBrowse_Load(object sender, System.EventArgs e)
		{
			// Replaces the title set in the constructor once the form has loaded.
			this.Text = this.GetString("MAAKUWKEUZE");
		}


	}
}
