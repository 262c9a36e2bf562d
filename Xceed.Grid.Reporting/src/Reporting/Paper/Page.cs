/*
 * Describes one report page: the root element laid out on it, page borders, synchronizers, paper
 * and printer settings, and colour and orientation choices. It is a designer component that holds
 * no resources: Site is just stored, Disposed handlers are dropped and Dispose does nothing.
 * Renderers drive it through two trigger methods that wrap their arguments in
 * PageBorderRenderersEventArgs, raise an event and return a value read back from those args.
 * Colour and orientation are three-state so that Auto can be told apart from an explicit false.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	#region · Class Page ·
	[
	Designer( "Xceed.Reporting.Design.PageDesigner, Xceed.Grid.Design,Version=3.7.8125.15060,Culture=neutral,PublicKeyToken=ba83ff368b7563c6" ),
	DefaultRenderer(typeof(Xceed.Reporting.Paper.Render.PageRenderer)),
	]
	internal class Page : IComponent, IDisposable
	{
		private ISite m_site;

		/// <summary>
		/// Initialize sets -1; the class only stores and returns it.
		/// </summary>
		protected int		MaxBreaksInternal;
		protected bool		ContinuousInternal;
		/// <summary>
		/// Auto, True or False. The bool properties read both Auto and False as false, so use
		/// IsUseColorAuto and IsLandscapeAuto to tell them apart.
		/// </summary>
		protected TriState	UseColorInternal;
		protected TriState	LandscapeInternal;

		/// <summary>
		/// Initialize sets these to null and nothing else in this class assigns them.
		/// </summary>
		public Margins              PaperMargins;
		public PaperSize            PaperSize;
		public PaperSource          PaperSource;
		public PrinterResolution    PrinterResolution;
		public PrinterSettings      PrinterSettings;
		public SynchronizerCollection SynchronizersInternal;

		protected PageBorderCollection BordersInternal;

		/// <summary>
		/// Created with the page so the obsolete Width and Height always have a PageSettings to
		/// reach; it is separate from the public paper fields above.
		/// </summary>
		protected PageSettings PageSettingsInternal = new PageSettings( );

		public Page( )
		{
			this.Initialize( null, null );
		}

		public Page( Element rootElement )
		{
			this.Initialize( rootElement, null );
		}

		/// <summary>
		/// The constructors always pass null borders, so each page starts with its own empty
		/// PageBorderCollection and SynchronizerCollection, Auto colour and orientation, MaxBreaks
		/// of -1 and Continuous true.
		/// </summary>
		private void Initialize( Element rootElement, PageBorderCollection borders )
		{
			if( borders == null )
			{
				borders = new PageBorderCollection( );
			}

			this.UseColorInternal   = TriState.Auto;
			this.LandscapeInternal  = TriState.Auto;

			this.PaperMargins       = null;
			this.PaperSize          = null;
			this.PaperSource        = null;
			this.PrinterResolution  = null;
			this.PrinterSettings    = null;

			this.RootElementInternal = rootElement;
			this.BordersInternal     = borders;
			this.MaxBreaksInternal   = -1;
			this.ContinuousInternal  = true;
			this.SynchronizersInternal = new SynchronizerCollection( );
		}

        /// <summary>
        /// Handlers are discarded on add, so Disposed is never raised.
        /// </summary>
        event EventHandler IComponent.Disposed
        {
            add {}
            remove {}
        }

        ISite IComponent.Site
        {
            set
            {
                this.m_site = value;
            }
            get
            {
                return this.m_site;
            }
        }

        /// <summary>
        /// Nothing is held that needs releasing, so explicit disposal is empty.
        /// </summary>
        void IDisposable.Dispose( )
        {
        }

		#region · Public Properties ·

		#region · MaxBreaks ·
		[
		DefaultValue( -1 ),
		]
		public int MaxBreaks
		{
			set
			{
				this.MaxBreaksInternal = value;
			}
			get
			{
				return this.MaxBreaksInternal;
			}
		}
		#endregion

		#region · Continuous ·

		public bool Continuous
		{
			set
			{
				this.ContinuousInternal = value;
			}
			get
			{
				return this.ContinuousInternal;
			}
		}
		#endregion

		#region   · PageSettings ·
		[
		System.ComponentModel.Browsable( false ),
		Obsolete( "This property is now a no-op and is here only to make the Designer compile. Please use the individual properties found in the Page class instead.", false ),
		]
		public PageSettings PageSettings
		{
			get
			{
				return this.PageSettingsInternal;
			}
			set
			{
				this.PageSettingsInternal = value;
			}
		}
		#endregion   · PageSettings ·

		#region   · Width  ·
		[
		Obsolete( "This property is now a no-op and is here only to make the Designer compile. Please use the individual properties found in the Page class instead.", false ),
		]
		public int Width
		{
			set
			{
				PaperSize size = this.PageSettingsInternal.PaperSize;
				this.PageSettingsInternal.PaperSize = new PaperSize( size.PaperName, value, size.Height );
			}
			get
			{
				return this.PageSettingsInternal.PaperSize.Width;
			}
		}
		#endregion   · Width ·

		#region   · Height ·
		[
		Obsolete( "This property is now a no-op and is here only to make the Designer compile. Please use the individual properties found in the Page class instead.", false ),
		]
		public int Height
		{
			set
			{
				PaperSize size = this.PageSettingsInternal.PaperSize;
				this.PageSettingsInternal.PaperSize = new PaperSize( size.PaperName, size.Width, value );
			}
			get
			{
				return this.PageSettingsInternal.PaperSize.Height;
			}
		}
		#endregion   · Height ·

		#region · UseColor ·

		public bool UseColor
		{
			set
			{
				// True and false map to TriState.True and TriState.False; only MakeUseColorAuto
				// brings back Auto.
				this.UseColorInternal = value ? TriState.True : TriState.False;
			}
			get
			{
				return this.UseColorInternal == TriState.True;
			}
		}

		public void MakeUseColorAuto( )
		{
			this.UseColorInternal = TriState.Auto;
		}

		public bool IsUseColorAuto( )
		{
			return this.UseColorInternal == TriState.Auto;
		}
		#endregion

		#region · Landscape ·

		public bool Landscape
		{
			set
			{
				this.LandscapeInternal = value ? TriState.True : TriState.False;
			}
			get
			{
				return this.LandscapeInternal == TriState.True;
			}
		}

		/// <summary>
		/// Puts orientation back to Auto, after which Landscape reads false and IsLandscapeAuto
		/// true.
		/// </summary>
		public void MakeLandspaceAuto( )
		{
			this.LandscapeInternal = TriState.Auto;
		}

		public bool IsLandscapeAuto( )
		{
			return this.LandscapeInternal == TriState.Auto;
		}
		#endregion

		#region · Synchronizers ·

		public SynchronizerCollection Synchronizers
		{
			set
			{
				this.SynchronizersInternal = value;
			}
			get
			{
				return this.SynchronizersInternal;
			}
		}
		#endregion

		#region   · Borders ·

		public PageBorderCollection Borders
		{
			set
			{
				this.BordersInternal = value;
			}
			get
			{
				return this.BordersInternal;
			}
		}

		/// <summary>
		/// Raises CreatingBorderRenderers with the page renderer and environment, then returns the
		/// Borders held by the args once every handler has run, so the caller gets whatever the
		/// handlers left there.
		/// </summary>
		public PageBorderCollection TriggerCreatingBorderRenderers( PageRenderer pageRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			PageBorderRenderersEventArgs eventArgs = new PageBorderRenderersEventArgs( pageRenderer, environment );

			this.OnCreatingBorderRenderers( eventArgs );

			return eventArgs.Borders;
		}

		/// <summary>
		/// Does nothing when no handler is attached; a subclass can override it to act around the
		/// event.
		/// </summary>
		protected virtual void OnCreatingBorderRenderers( PageBorderRenderersEventArgs eventArgs )
		{
			if( this.CreatingBorderRenderers != null )
			{
				this.CreatingBorderRenderers( this, eventArgs );
			}
		}

		public event PageBorderRenderersEventHandler CreatingBorderRenderers;

		/// <summary>
		/// Raises BorderRenderersCreated with the root renderer, then reads RootRenderer back from
		/// the args, so if a handler changes it, the caller continues with the changed renderer.
		/// </summary>
		public ILayoutableRenderer TriggerBorderRenderersCreated( PageRenderer pageRenderer, ILayoutableRenderer rootRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			PageBorderRenderersEventArgs eventArgs = new PageBorderRenderersEventArgs( pageRenderer, rootRenderer, environment );

			this.OnBorderRenderersCreated( eventArgs );

			return eventArgs.RootRenderer;
		}

		protected virtual void OnBorderRenderersCreated( PageBorderRenderersEventArgs eventArgs )
		{
			if( this.BorderRenderersCreated != null )
			{
				this.BorderRenderersCreated( this, eventArgs );
			}
		}

		public event PageBorderRenderersEventHandler BorderRenderersCreated;

		protected Element RootElementInternal;

		[
		DefaultValue( null ),
		]
		public Element RootElement
		{
			set
			{
				this.RootElementInternal = value;
			}
			get
			{
				return this.RootElementInternal;
			}
		}
		#endregion

		#region · Name ·

		public string NameInternal;

		public string Name
		{
			set
			{
				this.NameInternal = value;
			}
			get
			{
				return this.NameInternal;
			}
		}
		#endregion

		#region · RendererType Property ·

		/// <summary>
		/// Stored for callers; this class never reads it.
		/// </summary>
		protected System.Type RendererTypeInternal;

		[
		DefaultValue( null ),
		]
		public System.Type RendererType
		{
			set
			{
				this.RendererTypeInternal = value;
			}
			get
			{
				return this.RendererTypeInternal;
			}
		}
		#endregion
		#endregion
    }//fin de la classe Page
	#endregion
}//fin du namespace Xceed.Reporting.Paper
