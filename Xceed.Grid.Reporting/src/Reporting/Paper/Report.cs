/*
 * Holds an ordered collection of pages as a component, and its DefaultRenderer attribute names
 * ReportRenderer as the renderer. Every constructor passes through Initialize, so Pages is never
 * null. CalculateTotalNumberOfPages starts false and is read back by ReportRenderer.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.ComponentModel;
using System.ComponentModel.Design;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	#region Report class

	[Designer( "Xceed.Reporting.Design.ReportDesigner, Xceed.Grid.Design,Version=3.7.8125.15060,Culture=neutral,PublicKeyToken=ba83ff368b7563c6", typeof( IRootDesigner ) )]
	[DefaultRenderer( typeof( ReportRenderer ) )]
	[PropertyTab( "Xceed.Reporting.Design.NavigationTab, Xceed.Grid.Design,Version=3.7.8125.15060,Culture=neutral,PublicKeyToken=ba83ff368b7563c6", PropertyTabScope.Document )]
	internal class Report : Component
	{
		#region Fields

		protected PageCollection PagesInternal;
		public bool CalculateTotalNumberOfPages;
		public string NameInternal;

		#endregion

		#region Constructor

		public Report()
		{
			this.Initialize( null );
		}

		public Report( PageCollection pages )
		{
			this.Initialize( pages );
		}

		/// <summary>
		/// A single page is wrapped in a one-element collection.
		/// </summary>
		public Report( Page page )
		{
			this.Initialize( new PageCollection( new Page[] { page } ) );
		}

		public Report( Page[] pages )
		{
			this.Initialize( new PageCollection( pages ) );
		}

		private void Initialize( PageCollection pages )
		{
			// A null collection becomes an empty one, so Pages always returns a collection.
			if( pages == null )
				pages = new PageCollection();

			this.PagesInternal = pages;
			this.CalculateTotalNumberOfPages = false;
		}

		#endregion

		#region Public Properties

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public PageCollection Pages
		{
			get
			{
				return this.PagesInternal;
			}
		}

		public string Name
		{
			get
			{
				return this.NameInternal;
			}
			set
			{
				this.NameInternal = value;
			}
		}

		#endregion
	} // class Report

	#endregion
}
