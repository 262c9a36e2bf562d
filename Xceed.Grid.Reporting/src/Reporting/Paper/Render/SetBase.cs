/*
 * Moves renderers through staged lists, one stage per lifecycle call, using Engine. Setup walks
 * SourceList: every renderer goes into RendererList, and those needing a render also go into the
 * setup list. Reset rebuilds the active list from the setup list. Prepare splits the active
 * renderers into rendering and rendered. Render and export move each renderer that finishes from
 * rendering to rendered. End render clears both pass lists and drops finished, conclusive
 * renderers from the active list. Cleanup empties every list except SourceList. The Add methods
 * let renderers join partway through, with or without the Engine stage calls.
 */
using System.Collections;
using System.Threading;

namespace Xceed.Reporting.Paper.Render
{
	internal abstract class SetBase : IRenderer
	{
		// Public constructors

		public SetBase()
		{
			// With this constructor, all five lists are new and owned by the set.
			this.Initialize( new RendererCollection(), new RendererCollection(), new RendererCollection(), new RendererCollection(), new RendererCollection() );
			return;
		}

		public SetBase( IList renderingRendererList )
		{
			// Here the rendering list is the caller's own list object, so changes made through the
			// set and through the caller's reference are seen by both.
			this.Initialize( new RendererCollection(), new RendererCollection(), new RendererCollection(), renderingRendererList, new RendererCollection() );
			return;
		}


		void Initialize( RendererCollection rendererList, RendererCollection setupRendererList, RendererCollection activeRendererList, IList renderingRendererList, RendererCollection renderedRendererList )
		{
			m_renderers = rendererList;
			m_setupRenderers = setupRendererList;
			m_activeRenderers = activeRendererList;
			m_renderingRenderers = renderingRendererList;
			m_renderedRenderers = renderedRendererList;
			// Owner defaults to the set itself. End render pushes it onto the environment's parent
			// list and compares it with each inconclusive renderer's master.
			this.Owner = this;
		}


		// Public methods

		public virtual bool SetupRender( Environment environment )
		{
			IList localSourceList = this.SourceList;
			IList localSetupRendererList = this.SetupRendererList;

			foreach( IRenderer renderer in localSourceList )
			{
				this.SetupRenderCore( environment, renderer );
			}

			// The count covers the whole setup list, so renderers added earlier through the Add
			// methods also make this return true.
			return ( localSetupRendererList.Count > 0 );
		}

		protected virtual bool SetupRenderCore( Environment environment, IRenderer renderer )
		{
			bool needRender;

			IList localRendererList = this.RendererList;
			IList localSetupRendererList = this.SetupRendererList;

			needRender = Engine.SetupRender( environment, renderer );
			if( needRender == true )
			{
				localSetupRendererList.Add( renderer );
			}

			// Every renderer reaches RendererList, even one that needs no render, so cleanup still
			// reaches it.
			localRendererList.Add( renderer );

			return needRender;
		}

		public virtual void ResetRender( Environment environment )
		{
			IList localSetupRendererList = this.SetupRendererList;
			IList localActiveRendererList = this.ActiveRendererList;

			// The active list is rebuilt from scratch, so a renderer dropped by an earlier end
			// render becomes active again if it is still in the setup list.
			localActiveRendererList.Clear();

			foreach( IRenderer renderer in localSetupRendererList )
			{
				this.ResetRenderCore( environment, renderer );
			}
		}

		protected virtual void ResetRenderCore( Environment environment, IRenderer renderer )
		{
			IList localActiveRendererList = this.ActiveRendererList;

			Engine.ResetRender( environment, renderer );

			localActiveRendererList.Add( renderer );
		}

		public virtual bool PrepareRender( Environment environment )
		{
			IList localActiveRendererList = this.ActiveRendererList;
			IList localRenderingRendererList = this.RenderingRendererList;
			IList localRenderedRendererList = this.RenderedRendererList;

			// Both outcome lists are emptied before the active renderers are split. A renderer
			// that needs no render in this pass counts as already rendered.
			localRenderingRendererList.Clear();
			localRenderedRendererList.Clear();

			foreach( IRenderer renderer in localActiveRendererList )
			{
				this.PrepareRenderCore( environment, renderer );
			}

			return ( localRenderingRendererList.Count > 0 );
		}

		protected virtual bool PrepareRenderCore( Environment environment, IRenderer renderer )
		{
			bool needRender;

			IList localRenderedRendererList = this.RenderedRendererList;
			IList localRenderingRendererList = this.RenderingRendererList;

			needRender = Engine.PrepareRender( environment, renderer );

			if( needRender == true )
			{
				localRenderingRendererList.Add( renderer );
			}
			else
			{
				localRenderedRendererList.Add( renderer );
			}

			return needRender;
		}

		public virtual bool Render( Environment environment )
		{
			IList localRenderingRendererList = this.RenderingRendererList;
			RendererCollection localRenderedRendererList = this.RenderedRendererList;

			// When a renderer finishes, it is removed at the current index and the index is not
			// advanced, so the next renderer slides into that slot. For example, with [A, B, C],
			// where A and C finish and B does not: A is removed leaving [B, C], B moves the index
			// to 1, and C is removed leaving [B]. The result is then true.
			int currentIndex = 0;
			int rendererCount = localRenderingRendererList.Count;

			while( ( environment.Cancel == false ) && ( currentIndex < rendererCount ) )
			{
				IRenderer renderer = ( IRenderer )localRenderingRendererList[ currentIndex ];
				bool renderedAll = !Engine.Render( environment, renderer );

				if( renderedAll == true )
				{
					localRenderingRendererList.RemoveAt( currentIndex );
					localRenderedRendererList.Add( renderer );
					rendererCount = localRenderingRendererList.Count;
				}
				else
				{
					++currentIndex;
				}

				// Sleep(0) yields the rest of the thread's time slice after each renderer.
				Thread.Sleep( 0 );
			}

			// Last chance to bail if a cancel was requested.
			bool hasMore = ( ( environment.Cancel == false ) && ( localRenderingRendererList.Count > 0 ) );

			return hasMore;
		}

		/// <summary>
		/// Export walks the rendering list exactly as Render does, but calls Engine.Export for each
		/// renderer.
		/// </summary>
		public virtual bool Export( Exporter exporter, Environment environment )
		{
			IList localRenderingRendererList = this.RenderingRendererList;
			RendererCollection localRenderedRendererList = this.RenderedRendererList;

			int currentIndex = 0;
			int rendererCount = localRenderingRendererList.Count;

			while( ( environment.Cancel == false ) && ( currentIndex < rendererCount ) )
			{
				IRenderer renderer = ( IRenderer )localRenderingRendererList[ currentIndex ];
				bool renderedAll = !Engine.Export( exporter, environment, renderer );

				if( renderedAll == true )
				{
					localRenderingRendererList.RemoveAt( currentIndex );
					localRenderedRendererList.Add( renderer );
					rendererCount = localRenderingRendererList.Count;
				}
				else
				{
					++currentIndex;
				}

				Thread.Sleep( 0 );
			}

			// Last chance to bail if a cancel was requested.
			bool hasMore = ( ( environment.Cancel == false ) && ( localRenderingRendererList.Count > 0 ) );

			return hasMore;
		}

		public virtual bool EndRender( Environment environment, ref bool inconclusive )
		{
			bool hasMore;

			IList localActiveRendererList = this.ActiveRendererList;
			IList localRenderingRendererList = m_renderingRenderers;
			IList localRenderedRendererList = m_renderedRenderers;

			hasMore = false;
			int inconclusiveCount = 0;
			// While the end stage runs, Owner sits at the front of the environment's parent list,
			// and it is removed after both loops.
			environment.ParentList.Insert( 0, this.Owner ); // for inconclusives to have a reference to the renderer set

			// Both still-rendering and already-rendered renderers are ended. Each inconclusive
			// result is counted and also ORed into the caller's flag.
			foreach( IRenderer renderer in localRenderingRendererList )
			{
				bool inconclusiveResult = false;

				this.EndRenderCore( environment, renderer, ref inconclusiveResult );
				inconclusiveCount += ( ( inconclusiveResult == true ) ? 1 : 0 );

				inconclusive |= inconclusiveResult;
			}

			foreach( IRenderer renderer in localRenderedRendererList )
			{
				bool inconclusiveResult = false;

				this.EndRenderCore( environment, renderer, ref inconclusiveResult );
				inconclusiveCount += ( ( inconclusiveResult == true ) ? 1 : 0 );

				inconclusive |= inconclusiveResult;
			}

			localRenderingRendererList.Clear();
			localRenderedRendererList.Clear();
			environment.ParentList.RemoveAt( 0 ); // remove reference before proceeding



			// EndRenderCore has already removed finished, conclusive renderers from the active
			// list. For example, with 3 active renderers, if one finishes and one is inconclusive,
			// the count drops to 2 and 2 minus 1 leaves 1 remaining. The result is then true and
			// the caller's inconclusive flag is cleared.
			int renderersRemaining = localActiveRendererList.Count - inconclusiveCount;

			hasMore = ( renderersRemaining > 0 );

			if( hasMore == true )
			{
				inconclusive = false;
			}
			else if( inconclusiveCount > 0 )
			{
				// Now is the time to discard the inconclusive renderers that belonged to our master.
				IList inconclusives = environment.InconclusiveRenderers;
				// The list is walked backwards, so removing an entry does not shift the entries
				// still to be checked. The flag stays set only if some counted inconclusive
				// renderers did not match this Owner.
				int i = inconclusives.Count - 1;

				for( ; i >= 0; i-- )
				{
					IRepeatWithRenderer irenderer = inconclusives[ i ] as IRepeatWithRenderer;
					if( Engine.GetEffectiveMaster( irenderer ) == this.Owner )
					{
						// Let's leave the non-eligible renderers in, scheduling them again is ok.
						inconclusiveCount--;
						inconclusives.RemoveAt( i );
					}
				}

				inconclusive = ( inconclusiveCount > 0 );
			}

			return hasMore;
		}

		protected virtual bool EndRenderCore( Environment environment, IRenderer renderer, ref bool inconclusive )
		{
			bool hasMore;

			IList localActiveRendererList = this.ActiveRendererList;

			hasMore = Engine.EndRender( environment, renderer, ref inconclusive );
			// Only renderers that are both done and conclusive leave the active list. Inconclusive
			// ones stay and count toward the renderers still remaining.
			if( ( hasMore == false ) && ( inconclusive == false ) )
				localActiveRendererList.Remove( renderer );

			return hasMore;
		}

		public virtual void CleanupRender( Environment environment )
		{
			IList localRendererList = this.RendererList;
			IList localSetupRendererList = this.SetupRendererList;
			IList localActiveRendererList = this.ActiveRendererList;
			IList localRenderingRendererList = this.RenderingRendererList;
			IList localRenderedRendererList = this.RenderedRendererList;

			// Cleanup reaches every renderer that was ever set up. SourceList is left as it is.
			foreach( IRenderer renderer in localRendererList )
			{
				Engine.CleanupRender( environment, renderer );
			}

			localRenderedRendererList.Clear();
			localRenderingRendererList.Clear();
			localActiveRendererList.Clear();
			localSetupRendererList.Clear();
			localRendererList.Clear();
		}


		// Pre-initialize a renderer set.

		public void AddReadyMadeUpToPrepareRenderStage( Environment environment, IRenderer renderer )
		{
			this.AddReadyMadeUpToPrepareRenderStage( environment, renderer, true );
			return;
		}

		/// <summary>
		/// The renderer is assumed to be already set up and reset: no Engine calls are made and the
		/// environment is not used. With addToTail false, the renderer goes to the front of all
		/// four lists. The rendering list is not touched.
		/// </summary>
		public void AddReadyMadeUpToPrepareRenderStage( Environment environment, IRenderer renderer, bool addToTail )
		{
			IList localRendererList = this.RendererList;
			IList localSetupRendererList = this.SetupRendererList;
			IList localActiveRendererList = this.ActiveRendererList;

			if( addToTail == true )
			{
				this.SourceList.Add( renderer );
				localSetupRendererList.Add( renderer );
				localRendererList.Add( renderer );
				localActiveRendererList.Add( renderer );
			}
			else
			{
				this.SourceList.Insert( 0, renderer );
				localSetupRendererList.Insert( 0, renderer );
				localRendererList.Insert( 0, renderer );
				localActiveRendererList.Insert( 0, renderer );
			}



			return;
		}

		// Pre-initialize a renderer set.

		public void AddReadyMadeUpToPrepareRenderStage( Environment environment, IEnumerable rendererList )
		{
			IList localRendererList = this.RendererList;
			IList localSetupRendererList = this.SetupRendererList;
			IList localActiveRendererList = this.ActiveRendererList;

			// This overload always appends, with the same assumption that each renderer is already
			// set up and reset.
			foreach( IRenderer renderer in rendererList )
			{
				this.SourceList.Add( renderer );
				localSetupRendererList.Add( renderer );
				localRendererList.Add( renderer );
				localActiveRendererList.Add( renderer );
			}
		}

		// Add a single renderer and advance it up to the prepare render stage (setup, reset).
		public bool AddUpToPrepareRenderStage( IRenderer renderer, Environment environment )
		{
			// SetupRenderCore adds the renderer to RendererList whatever the outcome. Reset
			// follows only when setup reports that a render is needed, and the setup result is
			// returned.
			this.SourceList.Add( renderer );

			bool needRender;
			needRender = this.SetupRenderCore( environment, renderer );

			if( needRender != true )
				return needRender;

			this.ResetRenderCore( environment, renderer );
			return needRender;
		}

		public void AdvanceSourceRenderersUpToPrepareRenderStage( Environment environment )
		{
			IList localSourceList = this.SourceList;
			IList localSetupRendererList = this.SetupRendererList;
			IList localRendererList = this.RendererList;
			IList localActiveRendererList = this.ActiveRendererList;

			// The renderers already in SourceList are copied into RendererList, the setup list and
			// the active list with no Engine calls.
			foreach( IRenderer renderer in localSourceList )
			{
				localRendererList.Add( renderer );
				localSetupRendererList.Add( renderer );
				localActiveRendererList.Add( renderer );
			}

		}

		/// <summary>
		/// Adds a renderer to the set and advances it up to the render stage.
		/// </summary>
		/// <param name="renderer"></param>
		/// <param name="environment"></param>
		/// <returns></returns>
		public bool AddUpToRenderStage( IRenderer renderer, Environment environment )
		{
			// After setup and reset, prepare places the renderer in the rendering list (returning
			// true) or the rendered list (returning false). If setup returns false, the renderer
			// stops at setup and that false is returned.
			this.SourceList.Add( renderer );

			bool needRender;
			needRender = this.SetupRenderCore( environment, renderer );

			if( needRender != true )
				return needRender;

			this.ResetRenderCore( environment, renderer );

			// GetUpToRenderStage.
			needRender = this.PrepareRenderCore( environment, renderer );

			return needRender;
		}

		public bool IsEmpty()
		{
			// Emptiness is judged only by SourceList, not by the stage lists.
			return ( this.SourceList.Count <= 0 );
		}

		// Members
		public IRenderer Owner;
		protected RendererCollection m_renderers;
		protected RendererCollection m_setupRenderers;
		protected RendererCollection m_activeRenderers;
		protected IList m_renderingRenderers;
		protected RendererCollection m_renderedRenderers;


		// Public Properties 

		public RendererCollection RendererList
		{
			get
			{
				return m_renderers;
			}
		}

		public RendererCollection SetupRendererList
		{
			get
			{
				return m_setupRenderers;
			}

			set
			{
				// Replacing the setup list changes what the next reset makes active.
				m_setupRenderers = value;
				return;
			}
		}

		public RendererCollection ActiveRendererList
		{
			get
			{
				return m_activeRenderers;
			}
		}

		public IList RenderingRendererList
		{
			get
			{
				return m_renderingRenderers;
			}

			set
			{
				// Replacing this list also changes the object that prepare, render, export and end
				// render clear and fill.
				m_renderingRenderers = value;
				return;
			}
		}

		public RendererCollection RenderedRendererList
		{
			get
			{
				return m_renderedRenderers;
			}
		}

		/// <summary>
		/// Setup iterates this list, and every Add method appends to it.
		/// </summary>
		public abstract IList SourceList
		{
			get;
		}
	}

}
