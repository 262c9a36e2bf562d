/*
 * Keeps the paper Elements of a set alongside the renderers built from them. Elements are recorded
 * in PaperElements. SetupRender asks the environment's RendererFactory for one renderer per
 * element, appends each to SourceList (the Elements collection), and only then runs the base
 * setup. AddUpToPrepareRenderStage and AddUpToRenderStage add a single element later, build its
 * renderer and pass it to the matching base method to move it up to that stage. CleanupRender
 * empties the renderer collection but keeps PaperElements, so a later SetupRender can build the
 * renderers again.
 */
using System;
using System.Collections;
using Xceed.Utils.Collections;

namespace Xceed.Reporting.Paper.Render
{
  /// <summary>
  /// The base set of the all elements sets.
  /// </summary>
  internal abstract class ElementSetBase : SetBase
  {
    #region Constructors

    public ElementSetBase()
      : base()
    {
    }

    public ElementSetBase( RendererCollection renderingRendererList )
      : base( renderingRendererList )
    {
    }

    #endregion
  }

  internal class ElementSet : ElementSetBase
  {
    #region Constructors

    public ElementSet()
      : base()
    {
      m_paperElements = new ElementCollection();
      m_elements = new ElementRendererCollection();
    }

    public ElementSet( RendererCollection renderingRendererList )
      : base( renderingRendererList )
    {
      m_paperElements = new ElementCollection();
      m_elements = new ElementRendererCollection();
    }

    #endregion Constructors

    #region Overrides of BoolRenderer

    public override bool SetupRender( Environment environment )
    {
      ILayoutableRenderer renderer;
      RendererFactory factory;

      // SourceList is overridden below to return m_elements, so the renderers added here end up in
      // Elements.
      IList source = this.SourceList;
      factory = environment.RendererFactory;

      foreach( Element element in m_paperElements )
      {
        // When the factory returns null for an element, no renderer is added for it and it is
        // skipped without an error.
        if( ( renderer = factory.CreateElementRenderer( element ) ) != null )
        {
          source.Add( renderer );
        }
      }

      // The base setup runs after the list has been filled, so it sees every renderer created
      // above.
      return base.SetupRender( environment );
    }

    public override void CleanupRender( Environment environment )
    {
      base.CleanupRender( environment );

      // Runs after the base cleanup; only the renderers are cleared, while m_paperElements keeps
      // its elements.
      m_elements.Clear();
    }

    #endregion Overrides of BoolRenderer

    public bool AddUpToPrepareRenderStage( Element element, Environment environment )
    {
      bool success;
      IRenderer renderer;

      // The element is recorded before its renderer is created, so it stays in PaperElements even
      // if this method returns false, and a later SetupRender will try it again.
      this.m_paperElements.Add( element );

      RendererFactory factory = environment.RendererFactory;
      ILayoutableRenderer layoutableRenderer;
      // Both variables refer to the same object; the IRenderer-typed reference is the one passed
      // to the base.
      renderer = layoutableRenderer = factory.CreateElementRenderer( element );

      // The assignment inside the condition makes the method return false without calling the base
      // when the factory produced no renderer.
      if( success = ( layoutableRenderer != null ) )
      {
        success = base.AddUpToPrepareRenderStage( renderer, environment );
      }


      return success;
    }

    public bool AddUpToRenderStage( Element element, Environment environment )
    {
      bool success;
      IRenderer renderer;

      this.m_paperElements.Add( element );

      RendererFactory factory = environment.RendererFactory;
      ILayoutableRenderer layoutableRenderer;
      renderer = layoutableRenderer = factory.CreateElementRenderer( element );

      if( success = ( layoutableRenderer != null ) )
      {
        success = base.AddUpToRenderStage( renderer, environment );
      }

      return success;
    }

    public override IList SourceList
    {
      get
      {
        return this.m_elements;
      }
    }

    #region Properties

    public ElementCollection PaperElements
    {
      get
      {
        return this.m_paperElements;
      }
      set
      {
        this.m_paperElements = value;
      }
    }

    public ElementRendererCollection Elements
    {
      get
      {
        return m_elements;
      }
      set
      {
        this.m_elements = value;
      }
    }

    #endregion

    /// <summary>
    /// PaperElements and Elements can replace these collections, and SetupRender and SourceList
    /// then read the new instances.
    /// </summary>
    protected ElementCollection m_paperElements;
    protected ElementRendererCollection m_elements;
  }
}
