/*
 * Holds the mutable state that renderers share during one layout or rendering pass. This includes
 * cancellation and mode flags, the drawing and measuring Graphics, page geometry and number, and
 * the current report and page renderers. It also holds the renderer factory and dictionary, plus
 * the collections that track parent chains and spanning renderers. Every constructor goes through
 * Initialize, which creates any missing factory or dictionary, allocates the collections and then
 * calls Reset, so a new environment starts with cleared state. Reset can be called again to reuse
 * the same object for another pass.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Xceed.Reporting.Paper.Render
{
    internal class Environment
    {
        public bool                         Cancel;
        public bool                         SimulatingRender;
        public bool                         ResolvingAspects;

        public Graphics                     MeasurementGraphics;
        public Graphics                     Graphics;

        public Rectangle                    MarginBounds;
        public Rectangle                    PageBounds;
        public PageSettings                 PageSettings;

        public ReportRenderer               ReportRenderer;
        public PageRenderer                 PageRenderer;
        public int                          PageNumber;

        public RendererCollection           ParentList;
        public RendererCollection           InconclusiveRenderers;
        public SpanningLayoutableRendererCollection     SpanningList;
        public SpanningLayoutableRendererCollection     SecondarySpanningList;
        public System.Collections.ArrayList             SpanningRootList;
        public System.Collections.ArrayList             RemovedSpanningRootRenderers;
        public System.Collections.ArrayList             SpanningBorderRendererGroups;
        public SpanningLayoutableRendererCollection     SpannedList;
        public Axis                                     SpanningDirection;

        public RendererFactory              RendererFactory;
        public RendererDictionary           RendererDictionary;


        public Environment()
        {
            this.Initialize( null, null );
        }

        public Environment( RendererFactory factory )
        {
            this.Initialize( factory, null );
        }

        /// <summary>
        /// The copy shares the other environment's factory and dictionary instances rather than
        /// creating new ones. Because Initialize ends in Reset, which clears both, building a copy
        /// also empties them for the source environment.
        /// </summary>
        public Environment( Environment environment )
        {
            this.Initialize( environment.RendererFactory, environment.RendererDictionary );
        }

        private void Initialize( Xceed.Reporting.Paper.Render.RendererFactory factory,
            Xceed.Reporting.Paper.Render.RendererDictionary dictionary )
        {
            // The factory and dictionary are created with this environment before its collections
            // exist, so their constructors receive a partly initialized object.
            if( factory == null )
                factory = new RendererFactory( this );

            if( dictionary == null )
                dictionary = new RendererDictionary( this);

            this.RendererFactory = factory;
            this.RendererDictionary = dictionary;

            this.ParentList               = new RendererCollection();

            this.InconclusiveRenderers    = new RendererCollection();
            this.SpanningList             = new SpanningLayoutableRendererCollection();
            this.SpanningRootList         = new System.Collections.ArrayList();
            this.RemovedSpanningRootRenderers = new System.Collections.ArrayList();
            this.SecondarySpanningList    = new SpanningLayoutableRendererCollection();
            this.SpannedList              = new SpanningLayoutableRendererCollection();
            this.SpanningBorderRendererGroups = new System.Collections.ArrayList();

            // Reset is virtual and runs from the base constructor, so a derived override executes
            // before the derived class's own constructor body.
            this.Reset();
        }


        public virtual void Reset()
        {
            this.ReportRenderer = null;
            this.PageRenderer   = null;
            this.PageNumber     = 0;

            this.MeasurementGraphics = null;
            this.Graphics = null;

            this.MarginBounds = Rectangle.Empty;
            this.PageBounds = Rectangle.Empty;
            this.PageSettings = null;

            this.Cancel = false;
            this.SimulatingRender = false;

            this.ResolvingAspects = false;

            this.RendererFactory.Clear();
            this.RendererDictionary.Clear();

            this.ParentList.Clear();
            this.InconclusiveRenderers.Clear();

            this.SpanningList.Clear();
            this.SecondarySpanningList.Clear();
            this.SpanningRootList.Clear();
            this.RemovedSpanningRootRenderers.Clear();
            this.SpannedList.Clear();
            this.SpanningBorderRendererGroups.Clear();
            this.SpanningDirection = Axis.None;
        }

        /// <summary>
        /// Rectangle sizes are ints, so &gt;= Int32.MaxValue holds only when a dimension equals
        /// Int32.MaxValue. A page counts as infinite only if both width and height are at that
        /// value, not just one of them.
        /// </summary>
        public bool IsCurrentPageInfinite()
        {
            bool pageInfiniteWidth  = ( this.PageBounds.Width >= System.Int32.MaxValue );
            bool pageInfiniteHeight = ( this.PageBounds.Height >= System.Int32.MaxValue );

            return ( pageInfiniteWidth && pageInfiniteHeight );
        }

        public bool IsCurrentPageSpanned()
        {
            // A page counts as spanned as soon as any renderer is in SpannedList.
            return !this.SpannedList.IsEmpty;
        }
    }
}
