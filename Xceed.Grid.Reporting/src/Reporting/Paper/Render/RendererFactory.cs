/*
 * Builds renderer objects for reports, pages, elements and other sources, always passing the
 * source as the sole constructor argument. The renderer type comes from a type named on the page
 * or element if one is set, otherwise from a cache, otherwise from a DefaultRendererAttribute on
 * the source type or an ancestor. For elements, hooks may supply or replace the renderer, and the
 * result is recorded in the environment's renderer dictionary. Creation-time expressions are then
 * evaluated, and any borders are compiled into a BorderRootRenderer that wraps the element
 * renderer.
 */
using System;
using System.Reflection;
using System.Collections;

namespace Xceed.Reporting.Paper.Render
{

  internal class RendererFactory
  {
    private Environment m_environment;

    protected BorderCompiler BorderCompiler;
    /// <summary>
    /// Cache from source type to renderer type, filled by CreateObject and emptied by Clear.
    /// </summary>
    protected TypeToTypeDictionary Dictionary;

    public RendererFactory( Environment environment )
    {
      m_environment = environment;

      this.BorderCompiler = new BorderCompiler( this );

      this.Dictionary = new TypeToTypeDictionary();
    }

    /// <summary>
    /// Empties only the type cache, so later lookups scan for DefaultRendererAttribute again.
    /// </summary>
    public void Clear()
    {
      this.Dictionary.Clear();
    }

    public ReportRenderer CreateReportRenderer( Paper.Report report )
    {
      ReportRenderer renderer = null;

      if( report == null )
        return renderer;

      object source = report;

      object[] ctorArgs = new object[ 1 ];
      ctorArgs[ 0 ] = report;

      object myRenderer = this.CreateObject( source, ctorArgs );
      renderer = ( myRenderer as ReportRenderer );

      return renderer;
    }

    public PageRenderer CreatePageRenderer( Xceed.Reporting.Paper.Page page )
    {
      PageRenderer renderer = null;

      if( page == null )
        return renderer;

      object source = page;

      object[] ctorArgs = new object[ 1 ];
      ctorArgs[ 0 ] = page;

      System.Type rendererType = page.RendererType;

      // A RendererType set on the page wins over the cache and the attribute lookup. That type
      // must have a constructor taking the page, or CreateInstance throws.
      if( rendererType != null )
      {
        renderer = ( System.Activator.CreateInstance(
          rendererType, ctorArgs ) as PageRenderer );
      }
      else
      {
        object myRenderer = this.CreateObject( source, ctorArgs );
        renderer = ( myRenderer as PageRenderer );
      }

      return renderer;
    }

    public ILayoutableRenderer CreateElementRenderer( Xceed.Reporting.Paper.Element element )
    {
      ElementRenderer mainElementRenderer;
      return this.CreateElementRenderer( element, out mainElementRenderer );
    }

    /// <summary>
    /// Returns the outermost renderer: the BorderRootRenderer when the element renderer has
    /// borders, otherwise the element renderer itself. The element renderer is also handed back
    /// through mainElementRenderer, and both are null for a null element.
    /// </summary>
    public ILayoutableRenderer CreateElementRenderer(
      Xceed.Reporting.Paper.Element element, out ElementRenderer mainElementRenderer )
    {
      if( element == null )
      {
        mainElementRenderer = null;
        return null;
      }

      ElementRenderer renderer;

      Environment environment = this.Environment;
      RendererDictionary rendererDictionary = this.Environment.RendererDictionary;

      // The element may supply its own renderer; the type lookup below runs only when this returns
      // null.
      renderer = element.TriggerCreatingElementRenderer( environment );

      if( renderer == null )
      {
        object source = element;

        object[] ctorArgs = new object[ 1 ];
        ctorArgs[ 0 ] = element;

        System.Type rendererType = element.RendererType;

        if( rendererType != null )
        {
          renderer = ( System.Activator.CreateInstance(
            rendererType, ctorArgs ) as ElementRenderer );
        }
        else
        {
          renderer = ( this.CreateObject( source, ctorArgs ) as ElementRenderer );
        }
      }

			// Whichever path produced the renderer, the element may replace it or null it here.
			renderer = element.TriggerElementRendererCreated( renderer, environment );

      // Stored before borders are compiled, so the dictionary keeps the bare element renderer
      // rather than the border wrapper.
      rendererDictionary[ element ] = renderer;

      if( renderer != null )
        Engine.EvaluateRendererExpressions(
          ExpressionSchedule.OnCreation, renderer, environment );

      BorderCollection borders = ( renderer != null ) ? renderer.Borders : null;

      ILayoutableRenderer finalElementRenderer;
			if( renderer != null && borders != null && borders.Count > 0 )
      {
				// Reached only with at least one border; the collection the hook returns is the
				// one compiled, and it may differ from renderer.Borders.
				borders = element.TriggerCreatingBorderRenderers( renderer, environment );
        ILayoutableRenderer outsideBordersRenderer =
          this.BorderCompiler.CompileBorders(
          borders, renderer, this.Environment );

				// The hook's result must be a BorderRootRenderer or null, or the cast throws. It
				// is stored on the renderer and returned as the outer renderer.
				finalElementRenderer =
          renderer.BorderRootRenderer =
          ( BorderRootRenderer )element.TriggerBorderRenderersCreated(
          renderer, outsideBordersRenderer, environment );
      }
      else
      {
        finalElementRenderer = renderer;
      }

      mainElementRenderer = renderer;
      return finalElementRenderer;
    }

    public IRenderer CreateRenderer( object source )
    {
      IRenderer renderer = null;

      if( source == null )
        return renderer;

      object[] ctorArgs = new object[ 1 ];
      ctorArgs[ 0 ] = source;

      object myRenderer = this.CreateObject( source, ctorArgs );
      renderer = ( myRenderer as IRenderer );

      return renderer;
    }

    public ILayoutableRenderer CreateBorderRenderers(
      IList borders, IRepeatWithRenderer mainElementRenderer )
    {
      return this.BorderCompiler.CompileBorders(
        borders, mainElementRenderer, this.Environment );
    }

    protected object CreateObject( object source )
    {
      object targetType = null;

      if( source == null )
        return targetType;

      object[] ctorArgs = new object[ 1 ];
      ctorArgs[ 0 ] = source;

      targetType = this.CreateObject( source, ctorArgs );

      return targetType;
    }

    protected object CreateObject( object source, object[] ctorArgs )
    {
      object objectInstance = null;

      if( source == null )
        return objectInstance;

      objectInstance = this.CreateObject( source.GetType(), ctorArgs );

      return objectInstance;
    }

    /// <summary>
    /// Instantiates the resolved type with ctorArgs, or with its parameterless constructor when
    /// ctorArgs is null. Returns null when sourceType is null or no renderer type is found.
    /// </summary>
    protected object CreateObject( System.Type sourceType, object[] ctorArgs )
    {
      object objectInstance = null;

      if( sourceType == null )
        return objectInstance;

      // Use our dictionary to determine our Target :
      System.Type targetType = this.Dictionary[ sourceType ];

      // If the Element sourceType wasn't found in the Dictionary, look for
      // a DefaultRendererAttribute attributes through the ancestors :
      if( targetType == null )
      {
        // Walks from sourceType up through its base types, and the first attribute found wins.
        // Because GetCustomAttributes is called with inherit true, an attribute declared on an
        // ancestor may already be reported on the first pass.
        do
        {
          object[] attributes = sourceType.GetCustomAttributes(
            typeof( DefaultRendererAttribute ), true );

          if( attributes.Length > 0 )
          {
            DefaultRendererAttribute attribute = ( DefaultRendererAttribute )attributes[ 0 ];

            targetType = attribute.RendererType;
          }
          else
          {
            sourceType = sourceType.BaseType;
          }
        }
        while( targetType == null && sourceType != null );

        // The mapping is cached under the type at which the search stopped. When no type up to the
        // root carries the attribute, nothing is cached and null is returned.
        if( targetType != null )
          this.Dictionary[ sourceType ] = targetType;
        else
          return objectInstance;
      }

      if( ctorArgs != null )
        objectInstance = System.Activator.CreateInstance( targetType, ctorArgs );
      else
        objectInstance = System.Activator.CreateInstance( targetType );


      return objectInstance;
    }

    public Environment Environment
    {
      get
      {
        return m_environment;
      }
    }

    /// <summary>
    /// Hashtable-backed map; the getter returns null for a type with no entry, which CreateObject
    /// treats as a cache miss.
    /// </summary>
    protected class TypeToTypeDictionary : DictionaryBase
    {
      public System.Type this[ System.Type type ]
      {
        get
        {
          System.Type targetType;

          if( ( targetType = ( System.Type )this.Dictionary[ type ] ) == null )
          {
            type = type.BaseType;
          }
          return targetType;
        }

        set
        {
          this.Dictionary[ type ] = value;
        }
      }
    }
  }
}
