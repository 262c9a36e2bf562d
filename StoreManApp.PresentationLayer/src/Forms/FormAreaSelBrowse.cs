/*
 * Configures the shared browse dialog to pick an area by using BlArea as the business object and
 * its GetAreaDs as the loader. AreaId is the key column copied back from the chosen row, and
 * AreaName and IPUCountryCode are the displayed columns. Only AreaName takes part in the quick
 * filter. After the dialog closes, the three properties read the chosen values back out of the
 * base form's bags, and setting AreaName looks up the matching id through blArea.
 */
using System;
using System.Windows.Forms;
using StoreManApp.BusinessLayer;
using LORROLIO.Support.Tools;

namespace StoreManApp.PresentationLayer.Forms
{
    /// <summary>
    /// Summary description for FormAreaSelBrowse.
    /// </summary>
    public class FormAreaSelBrowse : FormGeneralDescriptionBrowseForm
    {
        private System.ComponentModel.IContainer components;

        private BlArea blArea;
        private int mAreaId;
        private string mAreaName;
        private string mIPUCountryCode;

        public FormAreaSelBrowse()
        {
            InitializeComponent();

            // -1 is the starting id; as a string in Properties it is pushed onto blArea before
            // loading and used to find a row to preselect.
            mAreaId = -1;
            mAreaName = string.Empty;
            mIPUCountryCode = string.Empty;

            blArea = new BlArea();
            BusinessObject = blArea;

            // The "AreaId" key makes this column both a value set on the business object before
            // the load and a value copied back from the chosen row.
            Properties["AreaId"] = mAreaId.ToString();
            LoadMethod = new DataLoader(blArea.GetAreaDs);

            Text = GetString("SELECTEEREENWOONPLAATS");

			// A null value only registers the key, because the base form shows just the columns
			// named in DisplayMember and fills in their values on selection.
			DisplayMember["AreaName"] = null;
			FieldHeaders["AreaName"] = GetString("WOONPLAATS");

 			DisplayMember["IPUCountryCode"] = null;
			FieldHeaders["IPUCountryCode"] = GetString("LAND");


			// Only entries set to true are OR'ed into the filter expression, so the country code
			// is shown but never matched against the typed text.
			UseInSelection["AreaName"] = true;
			UseInSelection["IPUCountryCode"] = false;
           
			// With Sorted set, the first displayed column is sorted ascending and becomes the
			// quick-filter field.
			Sorted = true;
		}
        
		public int AreaId 
		{
            get
            {
                // After a selection the bag holds the chosen row's cell value, so the id is
                // re-read through its text form.
                mAreaId = int.Parse(Properties["AreaId"].ToString());
                return mAreaId;
            }
            set
            {
                mAreaId = value;
                Properties["AreaId"] = mAreaId.ToString();
            }
        }

        public string AreaName
        {
            get
            {
                // A null entry means no row has been chosen yet, and in that case the last
                // assigned name is returned.
                if (DisplayMember["AreaName"] != null)
                    mAreaName = DisplayMember["AreaName"].ToString();
                return mAreaName;
            }

            set
            {
                mAreaName = value.ToString();
                // Resolving the id here lets the next load preselect the row for this name.
                mAreaId = blArea.LoadAreaIdByName(mAreaName);

                Properties["AreaId"] = mAreaId.ToString();
                DisplayMember["AreaName"] = mAreaName;
            }
        }

        public string IPUCountryCode
        {

            get
            {
                if (DisplayMember["IPUCountryCode"] != null)
                    mIPUCountryCode = DisplayMember["IPUCountryCode"].ToString();
                return mIPUCountryCode;
            }

            set
            {
                mIPUCountryCode = value.ToString();
                DisplayMember["IPUCountryCode"] = mIPUCountryCode;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>

        protected override void Dispose( bool disposing )
		{
		    if( disposing )
			{
				if (components != null) 
				{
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
			// 
			// FormAreaSelBrowse
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 326);
			this.Name = "FormAreaSelBrowse";
			this.Load += new System.EventHandler(this.FormAreaSelBrowse_Load);
		}
		#endregion

		#region Event Handlers

        private void FormAreaSelBrowse_Load(object sender, System.EventArgs e)
        {
            // This handler was subscribed after the base form's own Load handler, so it runs
            // second and replaces the generic title that handler sets.
            Text = GetString("SELECTEEREENWOONPLAATS");
        }

        #endregion
	}
}
