/*
 * Drives rendering of a report page by page by holding an enumerator over the pages and the
 * renderer of the current page. SetupRender must run first because it creates the enumerator that
 * every other method uses. PrepareRender builds a renderer for the current page, skipping pages
 * whose setup fails, and Render and Export act on that renderer. EndRender either keeps the page
 * or disposes its renderer and advances, and returns whether work remains. CleanupRender drops the
 * enumerator, after which CurrentPage returns null.
 */
using System;
using System.Collections;
using Xceed.Reporting.Paper;

namespace Xceed.Reporting.Paper.Render
{
	#region ReportRenderer class

    internal class ReportRenderer : IRenderer
    {
        #region Constructors

		public ReportRenderer( Report report )
		{
			this.ReportInternal = report;
			// -1 means the total page count is not yet known.
			this.TotalNumberOfPages = -1;
		}

		#endregion

		public virtual bool SetupRender( Environment environment )
		{
			// Register this reportRenderer into the m_environment
			environment.ReportRenderer = this;

			m_pages = ReportInternal.Pages.GetEnumerator();
			// Rewinding before MoveNext places the enumerator on the first page; the result is
			// false only when the report has no pages.
			m_pages.Reset();

			return m_pages.MoveNext();
		}

		public virtual void ResetRender( Environment environment )
		{
			if( m_renderer != null )
				Engine.CleanupRender( environment, m_renderer );

			m_renderer = null;

			// ResetRender dereferences m_pages, so it needs a prior SetupRender.
			m_pages.Reset();
			//first page should have index 0
			m_pages.MoveNext();

		}

		public virtual bool PrepareRender( Environment environment )
		{
			bool page;
			if( m_renderer == null )
			{
				// Tries pages in order until one yields a renderer, giving each page the same
				// setup, reset and prepare sequence the report itself receives.
				while( true )
				{
					Page currentPage = m_pages.Current as Page;
				
					if( Engine.SetupRender( environment, currentPage, out m_renderer ) )
					{
						environment.PageRenderer = m_renderer;
						Engine.ResetRender( environment, m_renderer );

						page = Engine.PrepareRender( environment, m_renderer );
						break;
					}
					else
					{
						// A failed setup may still have produced a renderer, which is cleaned up
						// so it is not left attached to the environment.
						if( m_renderer != null )
						{
							Engine.CleanupRender( environment, m_renderer );
							m_renderer = null;
						}
						environment.PageRenderer = null;
					
						// Running out of pages returns false, which ends preparation.
						if( m_pages.MoveNext() )
							continue; // try the next page.
						else
						{
							page = false;
							break;
						}
					}
					// no break here, you must put break into if or else !
				}
			}
			else
			{
				// A renderer already exists for this page, so only the prepare step is repeated.
				page = Engine.PrepareRender( environment, m_renderer );
			}
			
			return page;
		}

		public virtual bool Render( Environment environment )
		{
			return Engine.Render( environment, m_renderer );
		}

		public virtual bool Export( Exporter exporter, Environment environment )
		{
			return Engine.Export( exporter, environment, m_renderer );
		}

		public virtual bool EndRender( Environment environment, ref bool inconclusive )
		{
			bool page;
			if( m_renderer != null )
			{
				// False from the page renderer means the page is finished, so its renderer is
				// released and the next page becomes current; the result is then whether another
				// page exists.
				if( !( page = Engine.EndRender( environment, m_renderer, ref inconclusive ) ) )
				{
					Engine.CleanupRender( environment, m_renderer );
					m_renderer = null;
				
					page = m_pages.MoveNext();
				}
			}
			else
			{
				// With no page renderer there is nothing to finish, so the report simply advances.
				page = m_pages.MoveNext();
			}
			
			return page;

		}

		public virtual void CleanupRender( Environment environment )
		{
			// Cleans up any page renderer and rewinds before dropping the enumerator.
			this.ResetRender( environment );

			m_pages = null;
		}

		#region Public Properties (providing access to protected fields)

		public Report Report
		{
			get
			{
				return this.ReportInternal;
			}
		}

		public PageRenderer CurrentPageRenderer
		{
			get
			{
				return m_renderer;
			}
		}

		public Page CurrentPage
		{
			get
			{
				if( m_pages != null )
					return (Page)m_pages.Current;
				else
					return null;
			}
		}

		public bool CalculateTotalNumberOfPages
		{
			get
			{
				return this.Report.CalculateTotalNumberOfPages;
			}
		}

		#endregion

		#region Fields

		protected Report ReportInternal;
		public int TotalNumberOfPages;

		protected System.Collections.IEnumerator m_pages;
		protected PageRenderer m_renderer;

		#endregion

	} // public class ReportRenderer : IRenderer

	#endregion
	
}
