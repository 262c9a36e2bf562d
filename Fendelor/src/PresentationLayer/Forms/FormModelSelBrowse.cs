/*
 * Lets the user pick a model in a browse form built on FormGeneralDescriptionBrowseForm. The
 * constructor hands the base a BlModel and its GetModelDs loader. It also seeds the BrandId and
 * ModelId entries in Properties with -1 and sets up one sorted ModelName column. The public
 * properties read and write those Properties and DisplayMember entries, so the private fields only
 * mirror them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using LORROLIO.Support.PresentationLayer;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Summary description for FormModelSelBrowse.
	/// </summary>
	public class FormModelSelBrowse : FormGeneralDescriptionBrowseForm
	{
		#region Member Variables

		private System.ComponentModel.IContainer components;
		private int			nBrandId;
		private int			modelId;
		private string		modelName;
		private BlModel		blModel;

		#endregion

		#region Class Constructors

		public FormModelSelBrowse()
		{
			nBrandId	= -1;
			modelId		= -1;
			modelName	= string.Empty;

			blModel							= new BlModel();
			this.BusinessObject				= blModel;
			Properties["BrandId"]			= nBrandId;
			Properties["ModelId"]			= modelId;
			// The base form uses this delegate to fetch the model rows for the browse list.
			LoadMethod						= new DataLoader(blModel.GetModelDs);

			this.Text						= GetString("SELECTEEREENMODEL");

			DisplayMember["ModelName"]		= null;
			FieldHeaders["ModelName"]		= GetString("MODEL");
			Sorted							= true;

			//
			// Required designer variable.
			//
			InitializeComponent();
		}

		/// <summary>
		/// Runs the default constructor first, then replaces the -1 brand entry with the given
		/// brand.
		/// </summary>
		public FormModelSelBrowse(int Brand) : this()
		{
			nBrandId = Brand;
			Properties["BrandId"] = nBrandId;
		}

		#endregion

		#region Properties

		public int BrandId
		{
			get
			{
				// Reads the value back through its string form; int.Parse throws FormatException
				// if the entry is not an integer string.
				nBrandId = int.Parse(Properties["BrandId"].ToString());
				return nBrandId;
			}
			set
			{
				nBrandId		= value;
				Properties["BrandId"]	= nBrandId;
			}
		}

		public int ModelId
		{
			get
			{
				modelId = int.Parse(Properties["ModelId"].ToString());
				return modelId;
			}
			set
			{
				modelId		= value;
				Properties["ModelId"]	= modelId;
			}
		}

		public string ModelName
		{
			get
			{
				// Returns whatever the base form currently holds under the ModelName key.
				modelName = DisplayMember["ModelName"].ToString();
				return modelName;
			}
			set
			{
				modelName				= value;
				DisplayMember["ModelName"]	= modelName;
			}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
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
			this.Name = "FormModelSelBrowse";
			this.Load += new System.EventHandler(this.FormModelSelBrowse_Load);
		}
		#endregion

		#region FormModelSelBrowse_Load
		private void FormModelSelBrowse_Load(object sender, System.EventArgs e)
		{
			// Replaces the title that the constructor set from SELECTEEREENMODEL.
			this.Text = GetString("MAAKUWKEUZE");
		}
		#endregion
	}
}
