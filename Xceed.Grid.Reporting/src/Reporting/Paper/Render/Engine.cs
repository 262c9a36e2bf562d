using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;

using Xceed.Grid;
using Xceed.Reporting.Database;
using Xceed.UI;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Xceed.Reporting.Paper.Expressions;

namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// Provides methods and resources used by the renderer classes during the rendering process.
	/// </summary>
	internal class Engine
	{
		protected static BorderRecompiler BorderRecompiler = new BorderRecompiler();

		#region delegate declarations

		/// <summary>
		/// Delegate used during tree traversal to find a child area target.
		/// </summary>
		/// <param name="found">Value indicating if the target has been found.</param>
		/// <param name="current">The layoutable that is currently visited in the tree
		/// when this delegate is invoked.</param>
		/// <param name="child">The targeted layoutable that must be found in the tree.</param>
		/// <param name="level">Tree level of the currently visited layoutable. The level
		/// 0 has no child.</param>
		/// <param name="position">Position of the currently visited layoutable in its
		/// parent group when appropriate.</param>
		/// <param name="context">Context passed to FindChild.</param>
		public delegate void FindChildDelegate(
			ref bool found, 
			ILayoutable current, 
			ILayoutable child, 
			int level, 
			int position, 
			object context );
		#endregion delegate declarations
		#region nested type declarations

		[Flags]
		public enum InadequateSizeLimitsCauses
		{
			None = 0,
			HorizontalConstraints = (1 << 0),
			ParentHorizontalConstraints = (1 << 1),
			VerticalConstraints = (1 << 2),
			ParentVerticalConstraints = (1 << 3),
			Constraints = HorizontalConstraints | VerticalConstraints,
			ParentConstraints = ParentHorizontalConstraints | ParentVerticalConstraints
		}
		#endregion nested type declarations

		private Engine()
		{
		}

		#region SetupRender methods

		// Return false if any layoutable return false.
		// Also return false if no renderer has been added for the specified target.
		public static bool SetupRender( Environment environment, Report report, out ReportRenderer reportRenderer )
		{
			if( ( reportRenderer = environment.RendererFactory.CreateReportRenderer( report ) ) != null )
				return SetupRender( environment, reportRenderer );
			return false;
		}

		// Return false if any layoutable return false.
		// Also return false if no renderer has been added for the specified target.
		public static bool SetupRender( Environment environment, Page page, out PageRenderer pageRenderer )
		{
			if( ( pageRenderer = environment.RendererFactory.CreatePageRenderer( page ) ) != null )
				return SetupRender( environment, pageRenderer );
			return false;
		}

		// Return false if any layoutable return false.
		// Also return false if no renderer has been added for the specified target.
		public static bool SetupRender( Environment environment, Element element, out ILayoutableRenderer renderer )
		{
			if( ( renderer = environment.RendererFactory.CreateElementRenderer( element ) ) != null )
				return SetupRender( environment, renderer );
			return false;
		}

		// Return false if any layoutable return false.
		public static bool SetupRender( Environment environment, IRenderer renderer )
		{
			bool result = false;

			if( renderer == null )
				return false;

			ElementRenderer elementRenderer = renderer as ElementRenderer;
			IRendererEvents rendererEvents = renderer as IRendererEvents;
			IRendererResults rendererResults = renderer as IRendererResults;

			ResultRendererEventArgs eventArgs = null;

			if( rendererEvents != null )
			{
				eventArgs = new ResultRendererEventArgs( environment, true );
				rendererEvents.OnSetupRenderInvoked( eventArgs );
			}

			result = renderer.SetupRender( environment );

			if( elementRenderer != null )
			{
				if( elementRenderer.RenderCount == 0 )
					result = false;
			}

			if( rendererEvents != null )
			{
				eventArgs.Result = result;
				rendererEvents.OnSetupRenderCompleted( eventArgs );
				result = eventArgs.Result;
			}

			if( rendererResults != null )
			{
				rendererResults.SetupRenderResult = result;
				rendererResults.PrepareRenderResult = null;
				rendererResults.RenderResult = null;
				rendererResults.EndRenderResult = false;
			}

			return result;
		}

		#endregion SetupRender methods

		#region ResetRender methods

		public static void ResetRender( Environment environment, IRenderer renderer )
		{
			if( renderer == null )
				return;

			IRendererEvents rendererEvents = renderer as IRendererEvents;
			IRendererResults rendererResults = renderer as IRendererResults;

			RendererEventArgs eventArgs = null;

			if( rendererEvents != null )
			{
				eventArgs = new RendererEventArgs( environment );
				rendererEvents.OnResetRenderInvoked( eventArgs );
			}

			renderer.ResetRender( environment );

			if( rendererResults != null )
			{
				rendererResults.PrepareRenderResult = null;
				rendererResults.EndRenderResult = null;
			}

			if( rendererEvents != null )
				rendererEvents.OnResetRenderCompleted( eventArgs );
		}

		#endregion ResetRender methods

		#region PrepareRender methods

		public static bool PrepareRender( Environment environment, IRenderer renderer )
		{
			bool result = false;

			if( renderer == null )
				return false;

			IRendererResults rendererResults = renderer as IRendererResults;
			if( 
				( rendererResults != null )
				&& ( rendererResults.PrepareRenderResult != null )
				&& ( rendererResults.EndRenderResult != null )
				&& ( !rendererResults.EndRenderResult.Value ) )
			{
				rendererResults.PrepareRenderResult = false;
				return false;
			}

			ElementRenderer elementRenderer = renderer as ElementRenderer;
			IRendererEvents rendererEvents = renderer as IRendererEvents;

			ResultRendererEventArgs eventArgs = null;

			if( rendererEvents != null )
			{
				eventArgs = new ResultRendererEventArgs( environment, true );
				rendererEvents.OnPrepareRenderInvoked( eventArgs );
			}

			result = renderer.PrepareRender( environment );

			if( rendererResults != null )
			{
				rendererResults.RenderResult = null;
				rendererResults.EndRenderResult = null;
			}

			if( rendererEvents != null )
			{
				eventArgs.Result = result;
				rendererEvents.OnPrepareRenderCompleted( eventArgs );
				result = eventArgs.Result;
			}

			if( elementRenderer != null )
			{
				int renderCount = elementRenderer.RenderCount;
				if( renderCount == 0 )
					result = false;
			}

			if( rendererResults != null )
			{
				rendererResults.PrepareRenderResult = result;
			}

			return result;
		}
		#endregion PrepareRender methods

		#region Render methods

		public static bool Render( Environment environment, IRenderer renderer )
		{
			bool result = false;

			if( renderer == null )
				return false;

			ElementRenderer elementRenderer = renderer as ElementRenderer;
			ILayoutable layoutable = renderer as ILayoutable;
			IRendererEvents rendererEvents = renderer as IRendererEvents;
			IRendererResults rendererResults = renderer as IRendererResults;

			ResultRendererRenderEventArgs eventArgs = null;

			if( rendererEvents != null )
			{
				if( ( elementRenderer != null ) && ( elementRenderer.BorderRootRenderer != null ) )
				{
					eventArgs = new ResultRendererRenderEventArgs( 
						environment, 
						elementRenderer.Results.Bounds,
						elementRenderer.BorderRootRenderer.Results.Bounds, 
						false );
				}
				else if( layoutable != null )
				{
					eventArgs = new ResultRendererRenderEventArgs( 
						environment, 
						layoutable.Results.Bounds,
						layoutable.Results.Bounds, 
						false );
				}
				else
				{
					eventArgs = new ResultRendererRenderEventArgs( 
						environment, 
						Limits.InvalidBounds,
						Limits.InvalidBounds, 
						false );
				}
			}

			Graphics graphics = environment.Graphics;
			Region oldClip = null;
			if( ( elementRenderer != null ) && ( graphics != null ) )
			{
				oldClip = graphics.Clip;
				using( Region newClip = new Region( elementRenderer.Results.Bounds ) )
					graphics.Clip = newClip;
			}

			try
			{
				do
				{
					if( rendererEvents != null )
						rendererEvents.OnRenderInvoked( eventArgs );

					result = renderer.Render( environment );

					if( rendererEvents != null )
					{
						eventArgs.Result = result;
						rendererEvents.OnRenderCompleted( eventArgs );
						result = eventArgs.Result;
					}
				} while( result );
			}
			finally
			{
				if( ( elementRenderer != null ) && ( graphics != null ) )
				{
					graphics.Clip = oldClip;
					oldClip.Dispose();
				}
			}

			if( rendererResults != null )
			{
				rendererResults.RenderResult = result;
			}

			return result;
		}

		#region Export methods

		public static bool Export( Exporter exporter, Environment environment, IRenderer renderer )
		{
			bool result = false;

			if( renderer == null )
				return false;

			ElementRenderer elementRenderer = renderer as ElementRenderer;
			ILayoutable layoutable = renderer as ILayoutable;
			IRendererEvents rendererEvents = renderer as IRendererEvents;
			IRendererResults rendererResults = renderer as IRendererResults;

			ResultRendererRenderEventArgs eventArgs = null;

			if( rendererEvents != null )
			{
				if( ( elementRenderer != null ) && ( elementRenderer.BorderRootRenderer != null ) )
				{
					eventArgs = new ResultRendererRenderEventArgs( 
						environment, 
						elementRenderer.Results.Bounds,
						elementRenderer.BorderRootRenderer.Results.Bounds, 
						false );
				}
				else if( layoutable != null )
				{
					eventArgs = new ResultRendererRenderEventArgs( 
						environment, 
						layoutable.Results.Bounds,
						layoutable.Results.Bounds, 
						false );
				}
				else
				{
					eventArgs = new ResultRendererRenderEventArgs( 
						environment, 
						Limits.InvalidBounds,
						Limits.InvalidBounds, 
						false );
				}
			}

			do
			{
				if( rendererEvents != null )
					rendererEvents.OnExportInvoked( eventArgs );

				result = renderer.Export( exporter, environment );

				if( rendererEvents != null )
				{
					eventArgs.Result = result;
					rendererEvents.OnExportCompleted( eventArgs );
					result = eventArgs.Result;
				}
			} while( result );

			if( rendererResults != null )
			{
				rendererResults.ExportResult = result;
				rendererResults.RenderResult = result;
			}

			return result;
		}

		#endregion Export methods

		#endregion Render methods

		#region EndRender methods

		public static bool EndRender( Environment environment, IRenderer renderer )
		{
			bool inconclusive = false;
			return EndRender( environment, renderer, ref inconclusive );
		}

		public static bool EndRender( Environment environment, IRenderer renderer, ref bool inconclusive )
		{
			bool result;
			bool resetRender;

			if( renderer == null )
				return false;

			ElementRenderer elementRenderer = renderer as ElementRenderer;
			IRendererEvents rendererEvents = renderer as IRendererEvents;
			IRendererResults rendererResults = renderer as IRendererResults;
			IRepeatWithRenderer repeatWithRenderer = renderer as IRepeatWithRenderer;

			IRepeatWithRenderer effectiveMaster = null;
			if( rendererResults != null )
			{
				if( rendererResults.EndRenderResult != null )
				{
					inconclusive = rendererResults.EndRenderResultInconclusive;
					return rendererResults.EndRenderResult.Value;
				}

				if( repeatWithRenderer != null )
				{
					effectiveMaster = GetEffectiveMaster(
						repeatWithRenderer );
				}
			}

			int renderCount;
			if( elementRenderer != null )
			{
				renderCount = elementRenderer.RenderCount;
				if( renderCount == 0 )
				{
					result = false;
					inconclusive = false;

					if( rendererResults != null )
					{
						rendererResults.EndRenderResult = result;
						rendererResults.EndRenderResultInconclusive = inconclusive;
					}

					return result;
				}
			}
			else
			{
				renderCount = -1;
			}

			ResultResetRendererEventArgs eventArgs = null;

			if( rendererEvents != null )
			{
				eventArgs = new ResultResetRendererEventArgs(
					environment,
					false,
					false );
				rendererEvents.OnEndRenderInvoked( eventArgs );
			}

			result = renderer.EndRender( environment, ref inconclusive );

			if( rendererResults != null )
			{
				rendererResults.PrepareRenderResult = null;
			}

			if( elementRenderer != null )
			{
				renderCount = elementRenderer.DecrementRenderCount();
			}

			bool isSpanning = environment.SpanningList.Contains( renderer );
			bool isSpanned = environment.SpannedList.Contains( renderer );
			resetRender = false;

			if( effectiveMaster != null )
			{
				if( 
					( renderCount < 0 )
					|| ( renderCount > 0 ) )
				{
					if( ( resetRender = ( result == false ) )
						|| 
						( 
							isSpanning
							&& ( isSpanned == false ) ) )
					{
						if( effectiveMaster.EndRenderResult != null )
						{
							result = effectiveMaster.EndRenderResult.Value;
							inconclusive = effectiveMaster.EndRenderResultInconclusive;
							resetRender = result;
						}
						else if( SearchParent( effectiveMaster, environment.ParentList ) )
						{
							inconclusive = true;
						}
						else if( effectiveMaster.RenderResult != null )
						{
							result = Engine.EndRender( environment, effectiveMaster );
							inconclusive = effectiveMaster.EndRenderResultInconclusive;
						}
						else
						{
							result = true;
						}
					}
				}
			}

			if( isSpanning )
				result = false;

			if( rendererEvents != null )
			{
				eventArgs.Result = result;
				eventArgs.ResetRender = resetRender;
				rendererEvents.OnEndRenderCompleted( eventArgs );
				result = eventArgs.Result;
				resetRender = eventArgs.ResetRender;
			}

			if( resetRender )
				Engine.ResetRender( environment, renderer );

			if( inconclusive )
			{
				environment.InconclusiveRenderers.Add( renderer );
			}

			if( rendererResults != null )
			{
				rendererResults.EndRenderResult = result;
				rendererResults.EndRenderResultInconclusive = inconclusive;
			}

			return result;
		}

		#endregion EndRender methods

		#region CleanupRender methods

		public static void CleanupRender( Environment environment, IRenderer renderer )
		{
			if( renderer == null )
				return;

			ElementRenderer elementRenderer = renderer as ElementRenderer;
			IRendererEvents rendererEvents = renderer as IRendererEvents;

			RendererEventArgs eventArgs = null;

			if( rendererEvents != null )
			{
				eventArgs = new RendererEventArgs( environment );
				rendererEvents.OnCleanupRenderInvoked( eventArgs );
			}

			renderer.CleanupRender( environment );

			if( rendererEvents != null )
			{
				rendererEvents.OnCleanupRenderCompleted( eventArgs );
			}
		}

		#endregion CleanupRender methods

		#region Layout methods

		public static bool Layout(
			Environment environment,
			ILayoutable layoutable,
			RectangleD physicalBounds )
		{
			bool layoutDidSucceed;

			Layouter layouter = layoutable.Area.Layouter;
			AreaResults layoutableResults = layoutable.Results;
			SizeD neededSpace;

			if( ( layoutDidSucceed = layouter.AskMinMax( 
				environment, 
				layoutable, 
				physicalBounds.Size, 
				out neededSpace ) ) == true )
			{
				if( ( layoutableResults.AspectAxis != Axis.None ) 
					&& ( !environment.Cancel ) )
				{
					environment.ResolvingAspects = true;
					layoutDidSucceed = layouter.AskAspectSizeLimits(
						environment,
						layoutable,
						physicalBounds.Size,
						out neededSpace );

					environment.ResolvingAspects = false;
				}

				if( ( !environment.SimulatingRender ) && ( !environment.Cancel ) )
				{
					if( layoutDidSucceed )
					{
						if( environment.IsCurrentPageInfinite() )
						{
							const double INFINITE_LIMIT = 1610612735.25;
							if( physicalBounds.Width >= INFINITE_LIMIT )
								physicalBounds.Width = layoutableResults.SizeLimits.DefaultSize.Width;
							if( physicalBounds.Height >= INFINITE_LIMIT )
								physicalBounds.Height = layoutableResults.SizeLimits.DefaultSize.Height;
						}

						layoutDidSucceed = layouter.Layout( 
							environment,
							layoutable,
							physicalBounds );
					}
				}
			}

			return layoutDidSucceed;
		}
		#endregion Layout methods

		#region GetEffectiveMaster method

		/// <summary>
		/// Evaluates the effective master of the specified repeat with renderer.
		/// </summary>
		/// <param name="repeatWithRenderer">The repeat with renderer of which the effective
		/// master is returned or null.</param>
		/// <returns>The effective master of the specified repeat with renderer or null. Will
		/// return null if the repeatWithRenderer is null or if the effective master is null.</returns>
		public static IRepeatWithRenderer GetEffectiveMaster( IRepeatWithRenderer repeatWithRenderer )
		{
			if( ( repeatWithRenderer != null ) && ( repeatWithRenderer.RepeatWith != null ) )
			{
				do
				{
					repeatWithRenderer = repeatWithRenderer.RepeatWith;
				} while( repeatWithRenderer.RepeatWith != null );
			}
			else
			{
				repeatWithRenderer = null;
			}

			return repeatWithRenderer;
		}
		#endregion GetEffectiveMaster method

		#region SearchParent methods

		public static bool SearchParent( IRenderer targetParent, RendererCollection parentList )
		{
			int i = 0;
			int n = parentList.Count;
			for( ; ( i < n ) && ( parentList[ i ] != targetParent ); ++i );

			return ( i < n );
		}

		public static bool SearchParent( ILayoutable targetParent, LayoutableCollection parentList, ref int parentListIndex )
		{
			bool match;
			int i = parentListIndex;
			int n = parentList.Count;
			for( ; ( i < n ) && ( parentList[ i ] != targetParent ); ++i ) ;
			if( match = ( i < n ) )
				parentListIndex = i;
			return match;
		}

		public static bool SearchParent( Type targetParent, LayoutableCollection parentList )
		{
			int i = 0;
			int n = parentList.Count;
			for( ; i < n; ++i )
			{
				Type parentType = parentList[ i ].GetType();
				if( ( parentType == targetParent )
					|| ( parentType.IsSubclassOf( targetParent ) ) )
					break;
			}

			return ( i < n );
		}
		#endregion SearchParent methods

		#region FindChild methods

		/// <summary>
		/// Tests recursivly if a layoutable is a direct or indirect child of an other layoutable.
		/// </summary>
		/// <param name="child">The child layoutable.</param>
		/// <param name="root">The tree root layoutable and where we begin the search and
		/// of which we want to know if the child is part.</param>
		/// <returns>A value indicating if the child targetChild can be found into the tree 
		/// of which rootLayoutable is the root.</returns>
		public static bool FindChild( 
			ILayoutable child, 
			ILayoutable root )
		{
			int level = 0;
			int position = 0;

			return FindChild( child, root, null, ref level, ref position, null );
		}

		/// <summary>
		/// Tests recursivly if a layoutable is a direct or indirect child of an other layoutable.
		/// </summary>
		/// <param name="child">The child layoutable.</param>
		/// <param name="root">The tree root layoutable and where we begin the search and
		/// of which we want to know if the child is part.</param>
		/// <param name="level">Tree level of the root layoutable. The level 0 has no child.</param>
		/// <param name="position">Position of the root layoutable in its parent group.</param>
		/// <returns>A value indicating if the child targetChild can be found into the tree
		/// of which rootLayoutable is the root.</returns>
		public static bool FindChild(
			ILayoutable child,
			ILayoutable root,
			ref int level,
			ref int position )
		{
			return FindChild( child, root, null, ref level, ref position, null );
		}
		
		/// <summary>
		/// Tests recursivly if a layoutable is a direct or indirect child of an other layoutable
		/// while allowing a delegate called on every visited parts of the tree.
		/// </summary>
		/// <param name="child">The child layoutable.</param>
		/// <param name="root">The tree root layoutable and where we begin the search and
		/// of which we want to know if the child is part.</param>
		/// <param name="level">Depth level of the root layoutable. The level 0 has no child.</param>
		/// <param name="position">Position of the root layoutable in its parent group when
		/// applicable.</param>
		/// <param name="delegate">The delegate called upon finding the child.</param>
		/// <param name="context">Context information useful to the delegate code.</param>
		/// <returns>A value indicating if the child targetChild can be found into the tree
		/// of which rootLayoutable is the root.</returns>
		public static bool FindChild(
			ILayoutable child, 
			ILayoutable root,
			FindChildDelegate @delegate,
			ref int level, 
			ref int position,
			object context )
		{
			bool found = false;
			
			if( ( child == null ) || ( root == null ) )
			{
				found = false;
				if( @delegate != null )
					@delegate( ref found, root, child, level, position, context );
				return found; 
			}

			if( child == root )
				found = true;
			
			if( @delegate != null )
				@delegate( ref found, root, child, level, position, context );

			if( found )
				return found;

			GroupAreaResults parentResults;
			if( ( parentResults = root.Results as GroupAreaResults ) != null )
			{
				IList layoutables;
				if( ( layoutables = parentResults.Layoutables ) != null )
				{
					level++;
					int childPosition = 0;
					foreach( ILayoutable temp in layoutables )
					{
						if( FindChild( child, temp, @delegate, ref level, ref childPosition, context ) )
						{
							position = childPosition;
							found = true;
							break;
						}
						++childPosition;
					}
					
					if( !found )
						--level;
				}
			}

			return found;
		}
		#endregion FindChild methods
		#region IsPrimaryAxisCandidate methods
		/// <summary>
		/// Finds recursively backward in the parent list, the first non infinite measure axis and
		/// returns all the indexes of the element in the parent list since the target has
		/// been found. Target is usually infinite measure alone and the target might be directly the
		/// given layoutable.
		/// </summary>
		/// <param name="layoutable">The child layoutable starting the search and possibly
		/// holding the target axis.</param>
		/// <param name="parentList">The parent list of the child layoutable.</param>
		/// <returns>The axis of the primary axis.</returns>
		public static Axis FindPrimaryAxis( 
			ILayoutable layoutable, 
			LayoutableCollection parentList )
		{
			int primaryAxisIndex;
			return FindPrimaryAxis( layoutable, parentList, out primaryAxisIndex );
		}

		/// <summary>
		/// Finds recursively backward in the parent list, the first non infinite measure axis and
		/// returns all the indexes of the element in the parent list since the target has
		/// been found. Target is usually infinite measure alone and the target might be directly the
		/// given layoutable.
		/// </summary>
		/// <param name="layoutable">The child layoutable starting the search and possibly
		/// holding the target axis.</param>
		/// <param name="parentList">The parent list of the child layoutable.</param>
		/// <param name="primaryAxisIndex">The parent list index of when the primary axis target
		/// has been found.</param>
		/// <returns>The axis of the primary axis.</returns>
		public static Axis FindPrimaryAxis( 
			ILayoutable layoutable,
			LayoutableCollection parentList,
			out int primaryAxisIndex )
		{
			Axis axis;
			
			int i;
			ILayoutable parent = null;
			i = -1;

			{
				ILayoutable candidate = null;
				int candidateCount = -1;

				int parentListCount = parentList.Count;
				if( parentListCount > 0 )
				{
					i = 0;
					for( ; i < parentListCount; i++ )
					{
						parent = parentList[ i ];
					
						// Ignore this layoutable, because it is 
						// positioned in the page's area / margins.
						if( parent is PageBordersRenderer )
						{
							parent = candidate;
							i = candidateCount;
							break;
						}

						if( IsPrimaryAxisCandidate( parent, out axis ) )
						{
							candidate = parent;
							candidateCount = i;
						}
					}

					if( i >= parentListCount )
					{
						parent = candidate;
						i = candidateCount;
					}
				}
			}
			
			if( parent == null )
			{
				parent = layoutable;
				i = -1;
			}

			primaryAxisIndex = i;
			IsPrimaryAxisCandidate( parent, out axis );
			return axis;
		}

		/// <summary>
		/// Tells if a given layoutable is a valid candidate for the test as
		/// a primary axis target in the FindPrimaryAxis method.
		/// </summary>
		/// <param name="layoutable">The layoutable to test.</param>
		/// <param name="axis">The axis of the layoutable if it is a valid candidate
		/// and if not, Axis.None.</param>
		/// <returns>Returns true if the given layoutable is a valid primary axis
		/// candidate. A valid candidate is a layoutable that has one and only one
		/// finite dimension.</returns>
		private static bool IsPrimaryAxisCandidate(ILayoutable layoutable, out Axis axis)
		{
			bool isCandidate;
			Layouter layouter;

			BorderRootRenderer borderRootRenderer;
			if( ( borderRootRenderer = layoutable as BorderRootRenderer ) != null )
			{
				ILayoutableRenderer main = borderRootRenderer.MainElementRenderer;
				axis = main.Area.Layouter.ToAxis();
				// KEEPINSYNC, primary axe can be resolved only if the whole 
				// group is not infinite. Non-primary axe can be resolved
				// even if the main elements are infinite.
				if( ( axis != Axis.None ) && ( axis != Axis.Both ) )
				{
					layoutable = main;
				}
			}

			layouter = layoutable.Area.Layouter;
			axis = layouter.ToAxis();
			isCandidate = ( axis != Axis.None ) && ( axis != Axis.Both );

			return isCandidate;
		}
		#endregion IsPrimaryAxisCandidate methods
		#region IsFirstChildOnPage methods
		public static bool IsFirstEffectiveElementOnPage( ILayoutable source, SizeD neededSpace, LayoutableCollection parentList )
		{
			bool result;
			int parentListCount = parentList.Count;

			if( ( result = ( parentListCount == 0 ) ) == false )
			{
				Axis neededAxis = ToAxis( neededSpace );
				result = true;
				ILayoutable previousParent, parent;
				GroupArea parentArea;
				GroupAreaResults parentResults;
				IList children;

				int i = 0;
				for( ; i < parentListCount; ++i )
				{
					parent = parentList[ i ];
					if( ( parentResults = parent.Results as GroupAreaResults ) != null )
					{
						children = parentResults.Layoutables;
						if( ( parentArea = parent.Area as GroupArea ) != null )
						{
							previousParent = (ILayoutable) children[ 0 ];
							if( !( 
								( previousParent == source ) 
								|| ( parentArea.Header == source )
								|| ( ( parentArea.Footer == source )
									&& ( parentArea.Header != null )
									&& ( children.Contains( parentArea.Header ) ) )
								|| IsFirstEffectiveElementOnPage( parentArea, parentResults, children, source, parentList, i ) ) )
							{
								result = false;
								break;
							}
						}
						else
						{
							previousParent = (ILayoutable) children[ 0 ];
							if( previousParent != source )
							{
								result = false;
								break;
							}
						}
					}
					
					source = parent;
				}

				// The root is always considered to be the first element
				// on the first page.
				if( i >= parentListCount )
					result = true;
			}

			return result;
		}
		
		private static bool IsFirstEffectiveElementOnPage(
			GroupArea groupArea,
			GroupAreaResults groupAreaResults,
			IList layoutables,
			ILayoutable source,
			LayoutableCollection parentList,
			int parentListIndex )
		{
			bool result;

			GroupLayouter.LayoutableEnumerator enumerator = 
				new GroupLayouter.LayoutableEnumerator(
					groupArea,
					groupAreaResults );
			
			enumerator.Reset();
			result = true;
			while( enumerator.MoveNext() )
			{
				ILayoutable current = (ILayoutable) enumerator.Current;
				if( current == source )
					break;
				if( ( current == enumerator.SuppliedHeader )
					|| ( current == enumerator.SuppliedFooter ) )
					continue;

				IRepeatWithRenderer repeatWithRenderer = current as IRepeatWithRenderer;
				if( repeatWithRenderer != null )
				{
					IRepeatWithRenderer parent = GetEffectiveMaster( 
						repeatWithRenderer );
					IRepeatWithRenderer master = parent;
					if( ( parent != null )
						&& ( master is ElementRenderer ) )
					{
						if( SearchParent( master, parentList, ref parentListIndex ) )
							continue;
					}
				}

				result = false;
				break;
			}

			return result;
		}

		private static bool IsFirstItemInLayoutableList( 
			ILayoutable layoutable, 
			ILayoutable groupLayoutable )
		{
			bool result;
			
			GroupArea groupArea = groupLayoutable.Area as GroupArea;
			GroupAreaResults groupAreaResults = groupLayoutable.Results as GroupAreaResults;
			
			result = true;
			
			if( ( groupArea != null ) && ( groupAreaResults != null ) )
			{
				GroupLayouter.LayoutableEnumerator enumerator = 
					new GroupLayouter.LayoutableEnumerator(
					groupArea,
					groupAreaResults );
				ILayoutable first = null;
				enumerator.Reset();
				while( enumerator.MoveNext() )
				{
					ILayoutable current = (ILayoutable) enumerator.Current;
					if( first == null )
					{
						first = current;
						if( layoutable == first )
						{
							result = true;
							break;
						}
					}
					
					// Test the footer, header is always the first item of the list.
					if( current != groupArea.Footer )
					{
						groupArea = current.Area as GroupArea;
						groupAreaResults = current.Results as GroupAreaResults;
						if( ( groupArea != null ) && ( groupAreaResults != null ) )
						{
							GroupLayouter.LayoutableEnumerator tempEnumerator = 
								new GroupLayouter.LayoutableEnumerator(
								groupArea,
								groupAreaResults );
							tempEnumerator.Reset();
							if( tempEnumerator.MoveNext() )
							{
								result = false;
								break;
							}
						}
						else
						{
							result = false;
							break;
						}
					}
				}
			}
			
			return result;
		}

		#endregion
		#region NegotiationFailedEventHandler methods
		#region OnInadequateSizeLimitsPosted methods
		/// <summary>
		/// Called when a layoutable that have been layout, is not satisfied by the size allocated from
		/// its parents. Usually occurs when some parts of the layoutable could not be rendered or
		/// exported because there was not enough space on the page to do so. Analyzes the cause of
		/// the event and tries to promote some constraints of the layoutable if necessary.
		/// </summary>
		/// <param name="sender">Layoutable that is not satisfied by its parents.</param>
		/// <param name="eventArgs">Event argument, containing the space needed by the sender to
		/// complete its work. The space returned as axes can be altered to force the layoutable to
		/// reset by setting the NeededSpace size accordingly, the layoutable will consider this new
		/// value as the size it needs to work properly. SizeLimits and Constraints are used to evaluated
		/// the cause of the problem.</param>
		public static void OnInadequateSizeLimitsPosted(
			ILayoutable layoutable,
			AreaResults sender,
			SizeLimitsPostedEventArgs eventArgs )
		{
			Axis axes = SolveInadequateSizeLimits( layoutable, sender, eventArgs );
			if( axes != Axis.None )
			{
				axes &= eventArgs.NeededSpaceAxes;
				if( axes != 0 )
				{
					SizeLimits constraints = sender.Constraints;
					SizeLimits limits = eventArgs.SizeLimits;
					limits.ForceFit( constraints, axes );
					eventArgs.Fit = limits.DoesFit( constraints, out eventArgs.NeededSpace );
				}
			}
		}
		
		// KEEPINSYNC
		private static Axis SolveInadequateSizeLimits(
			ILayoutable layoutable, 
			AreaResults sender, 
			SizeLimitsPostedEventArgs eventArgs )
		{
			SizeD neededSpace = eventArgs.NeededSpace;
			Axis axes = eventArgs.NeededSpaceAxes;
			SizeLimits limits = eventArgs.SizeLimits;
			LayoutableCollection parentList = eventArgs.ParentList;
			SizeLimits constraints = layoutable.Results.Constraints;
			Environment environment = (Environment)eventArgs.Context;

			Axis otherAxes = InvertAxis( axes );

			int parentListCount = parentList.Count;
			if( ( otherAxes != Axis.Both )
				&& ( parentListCount == 0 ) )
			{
				// Handle cases that occurs when cutting off.
				otherAxes |= axes;
			}

			if( ((otherAxes & Axis.Horizontal) == 0) 
				&& ( limits.MinSize.Width > environment.MarginBounds.Width ) )
			{
				otherAxes |= Axis.Horizontal;
			}

			if( ((otherAxes & Axis.Vertical) == 0) 
				&& ( limits.MinSize.Height > environment.MarginBounds.Height ) )
			{
				otherAxes |= Axis.Vertical;
			}

			if( ( otherAxes != Axis.Both )
				&& ( parentListCount > 0 ) )
			{
				ILayoutable parent = eventArgs.ParentList[ 0 ];
				GroupArea parentGroupArea = parent.Area as GroupArea;
				bool treatEqualityAsFillIn = ( parentGroupArea != null )
					&& ( ( parentGroupArea.IsSizeLimitsInterpretation( SizeLimitsInterpretation.Box ) )
						|| ( parentGroupArea.IsSizeLimitsInterpretation( SizeLimitsInterpretation.Constraints ) ) );

				if( treatEqualityAsFillIn )
				{
					bool resolveAspects = environment.ResolvingAspects;
					SizeLimits parentSizeLimits = parent.Results.SizeLimits;
					Axis parentAxis = Engine.ToAxis( parent );

					if( ( otherAxes & Axis.Horizontal ) == 0 )
					{
						if(
							!resolveAspects
							&& constraints.IsWidthFixed() )
							otherAxes |= Axis.Horizontal;

						if(
							parentSizeLimits.IsWidthFixed()
							&& ( constraints.MaxSize.Width >= parentSizeLimits.MaxSize.Width ) )
						{
							otherAxes |= Axis.Horizontal;
						}
						else if(
							( parentAxis == Axis.Vertical )
							&& ( constraints.MaxSize.Width >= parentSizeLimits.MaxSize.Width )
							&& ( limits.MinSize.Width > parentSizeLimits.MaxSize.Width ) )
						{
							otherAxes |= Axis.Horizontal;
						}
					}

					if( ( otherAxes & Axis.Vertical ) == 0 )
					{
						if(
							!resolveAspects
							&& constraints.IsHeightFixed() )
							otherAxes |= Axis.Vertical;

						if(
							parentSizeLimits.IsHeightFixed()
							&& ( constraints.MaxSize.Height >= parentSizeLimits.MaxSize.Height ) )
						{
							otherAxes |= Axis.Vertical;
						}
						else if(
							( parentAxis == Axis.Horizontal )
							&& ( constraints.MaxSize.Height >= parentSizeLimits.MaxSize.Height )
							&& ( limits.MinSize.Height > parentSizeLimits.MaxSize.Height ) )
						{
							otherAxes |= Axis.Vertical;
						}
					}
				}
			}

			if( ( otherAxes != Axis.Both )
					&& ( IsFirstEffectiveElementOnPage( layoutable, neededSpace, parentList ) ) )
			{
				otherAxes = axes;
			}
			
			return otherAxes;
		}
		#endregion OnInadequateSizeLimitsPosted methods
		#region OnPartialChildrenSizeLimitsNotFit methods
		// KEEPINSYNC : search for processedUntilLine and LineGroupRendererProcessedUntilLine
		public static void OnPartialChildrenSizeLimitsPosted( 
			ILayoutable layoutable, 
			GroupAreaResults sender, 
			ChildrenSizeLimitsPostedEventArgs eventArgs )
		{
			if( 
				( layoutable is ElementContainerRenderer.IntermediateGroupRenderer )
				|| ( layoutable.Area.Layouter is I2DLayouter ) )
				return;

			if( 
				SearchParent( 
				typeof( ElementContainerRenderer.IntermediateGroupRenderer ), 
				eventArgs.ParentList ) )
			{
				if( eventArgs.CutOffPoint != null )
				{
					eventArgs.CutOffPoint.Results.ResetSizeLimitsFailureCount();
				}
				eventArgs.CutOffPoint = null;

				layoutable.Results.Fit = false;
				return;
			}

			Axis spanningAxis = eventArgs.NeededSpaceAxes;
			if( spanningAxis == 0 )
				return;

			IRepeatWithRenderer repeateWithRenderer;
			if( ( repeateWithRenderer = layoutable as IRepeatWithRenderer ) == null )
				return;
			
			LayoutableCollection parentList = eventArgs.ParentList;
			int lastPrimaryAxisIndex;
			Axis primaryAxis = Engine.FindPrimaryAxis( 
				repeateWithRenderer, 
				parentList,
				out lastPrimaryAxisIndex );

			if( ( spanningAxis & primaryAxis ) != 0 )
				return;
			
			Axis primaryAxisTest;
			int i;
			Axis groupRendererAxis;
			ILayoutable parent;
			groupRendererAxis = repeateWithRenderer.Area.Layouter.ToAxis();
			for( i = 0; i <= lastPrimaryAxisIndex; i++ )
			{
				parent = parentList[ i ];
				primaryAxisTest = parent.Area.Layouter.ToAxis();
			}
			
			if( ( i <= lastPrimaryAxisIndex ) && ( lastPrimaryAxisIndex >= 0 ) )
				return;

			// KEEPINSYNC
			// At this point, we know that there is a higher layoutable that is taller than current,
			// so we process current to spanning mode and exit gracefully.
			bool success;

			Environment environment = (Environment)eventArgs.Context;
			ILayoutableRenderer spanningTarget;
			spanningTarget = Engine.ComputeEffectiveSpanningTarget(
				repeateWithRenderer,
				groupRendererAxis,
				eventArgs.ParentList,
				environment );
			success = environment.SpanningList.AddUnique( spanningTarget, repeateWithRenderer ) >= 0;

			AreaResults results = repeateWithRenderer.Results;
			results.ResetSizeLimitsFailureCount();
			
			if( success )
			{
				environment.SpanningDirection |= spanningAxis;
			}

			if( ( spanningAxis & Axis.Horizontal ) != 0 )
			{
				eventArgs.NeededSpace.Width = 0;
			}

			if( ( spanningAxis & Axis.Vertical ) != 0 )
			{
				eventArgs.NeededSpace.Height = 0;
			}

			sender.KeepTogether = false;
		}
		#endregion OnPartialChildrenSizeLimitsNotFit methods
		#region ComputeInadequateSizeLimitsCause method
		public static InadequateSizeLimitsCauses ComputeInadequateSizeLimitsCause(
			ILayoutable layoutable,
			AreaResults sender, 
			SizeLimitsPostedEventArgs eventArgs )
		{
			InadequateSizeLimitsCauses causes;
			
			LayoutableCollection parentList = eventArgs.ParentList;
			SizeD neededSpace = eventArgs.NeededSpace;
			SizeLimits limits = eventArgs.SizeLimits;
			SizeLimits constraints = sender.Constraints;
			
			causes = InadequateSizeLimitsCauses.None;

			ILayoutable parentLayoutable;
			SizeLimits parentSizeLimits;
			
			if( parentList.Count > 0 )
			{
				parentLayoutable = parentList[ 0 ];
				parentSizeLimits = parentLayoutable.Results.SizeLimits;
			}
			else
			{
				parentLayoutable = null;
				parentSizeLimits = (SizeLimits) Limits.InfiniteSizeLimits;
			}

			if( neededSpace.Width > 0.0 )
			{
				if( limits.MinSize.Width > parentSizeLimits.MaxSize.Width )
				{
					causes |= InadequateSizeLimitsCauses.ParentHorizontalConstraints;
				}
				if( limits.MinSize.Width > constraints.MaxSize.Width )
				{
					causes |= InadequateSizeLimitsCauses.HorizontalConstraints;
				}
			}
			if( neededSpace.Height > 0.0 )
			{
				if( limits.MinSize.Height > parentSizeLimits.MaxSize.Height )
				{
					causes |= InadequateSizeLimitsCauses.ParentVerticalConstraints;
				}
				if( limits.MinSize.Height > constraints.MaxSize.Height )
				{
					causes |= InadequateSizeLimitsCauses.VerticalConstraints;
				}
			}

			return causes;
		}
		#endregion ComputeInadequateSizeLimitsCause method
		#region ComputeEffectiveSpanningTarget method
		private static ILayoutableRenderer ComputeEffectiveSpanningTarget(
			IRepeatWithRenderer renderer,
			Axis direction,
			LayoutableCollection parentList,
			Environment environment )
		{
			int i, n;
			ILayoutable parent;
			
			SpanGroupRenderer result = new SpanGroupRenderer( renderer );

			GroupArea groupArea = result.GroupArea;
			groupArea.Visible = false;
			groupArea.KeepTogether = false;
			groupArea.KeepUnderAutoLayoutControl = true;
			groupArea.Layouter = Layouters.LayeredLayouter;
			result.AddReadyMadeUpToPrepareRenderStage( environment, renderer );

			ArrayList borders = new ArrayList();

			n = parentList.Count;
			BorderGroupRenderer borderGroupRenderer;
			BorderRootRenderer borderRootRenderer;
			IRepeatWithRenderer previousBorderRootRenderer = result;
			IList borderElementRenderers;
			SpanningBorderRendererGroup lastBorderGroup = null;
			
			// KEEPINSYNC, first border provided with BorderGroupRenderer is the innermost border
			for( i = 0; i < n; ++i )
			{
				parent = parentList[ i ];

				if( parent is PageBordersRenderer )
					break;
				
				if( ( borderGroupRenderer = parent as BorderGroupRenderer ) != null )
				{
					IBorderMainRenderer borderMainRenderer = (IBorderMainRenderer) borderGroupRenderer.MainElementRenderer;
					borderRootRenderer = borderMainRenderer.BorderRootRenderer;
					borderElementRenderers = borderMainRenderer.BorderElementRenderers;

					SpanningBorderRendererGroup borderGroup = ComputeEffectiveSpanningTargetProcessBorderGroup(
						borderRootRenderer,
						borderElementRenderers,
						previousBorderRootRenderer,
						direction,
						borders,
						environment );
					if( borderGroup != null )
					{
						if( lastBorderGroup != null )
						{
							environment.SpanningRootList.Remove( lastBorderGroup.BorderRootRenderer );
							if( !environment.RemovedSpanningRootRenderers.Contains( lastBorderGroup.BorderRootRenderer ) )
								environment.RemovedSpanningRootRenderers.Add( lastBorderGroup.BorderRootRenderer );
						}

						previousBorderRootRenderer = borderGroup.BorderRootRenderer;
						lastBorderGroup = borderGroup;
					}

					// KEEPINSYNC for loop i will be incremented on loop
					SearchParent( borderRootRenderer, parentList, ref i );
				}
			}
			
			if( lastBorderGroup == null )
			{
				environment.SpanningRootList.Add( result );
			}
			else if ( ( !environment.SpanningRootList.Contains( lastBorderGroup.BorderRootRenderer ) )
				&& ( !environment.RemovedSpanningRootRenderers.Contains( lastBorderGroup.BorderRootRenderer ) ) )
			{
				environment.SpanningRootList.Add( lastBorderGroup.BorderRootRenderer );
			}

			return result;
		}

		private static SpanningBorderRendererGroup ComputeEffectiveSpanningTargetProcessBorderGroup(
			ILayoutableRenderer borderRootRenderer,
			IList borderElementRenderers,
			IRepeatWithRenderer previousBorderRootRenderer,
			Axis direction,
			IList borders,
			Environment environment )
		{
			SpanningBorderRendererGroup result = null;
			foreach( 
				SpanningBorderRendererGroup spanningBorderRendererGroup 
				in environment.SpanningBorderRendererGroups )
			{
				if( spanningBorderRendererGroup.OriginalBorderRootRenderer == borderRootRenderer )
				{
					result = spanningBorderRendererGroup;
					break;
				}
			}

			if( result == null )
			{					
					borders.Clear();
					ComputeEffectiveSpanningTargetRebuildBorderList( borderElementRenderers, direction, borders );
				
					if( borders.Count > 0 )
					{
						SpanningBorderRendererGroup spanningBorderRendererGroup =
							new SpanningBorderRendererGroup();
						
						spanningBorderRendererGroup.OriginalBorderRootRenderer = borderRootRenderer;

						spanningBorderRendererGroup.MainRenderers = new RendererWrapper();
						GroupArea innerGroupArea = spanningBorderRendererGroup.MainRenderers.GroupArea;
						innerGroupArea.Spacing = 0;
						spanningBorderRendererGroup.MainRenderers.AddReadyMadeUpToPrepareRenderStage(
							environment,
							previousBorderRootRenderer );

						spanningBorderRendererGroup.BorderRootRenderer = Engine.BorderRecompiler.CompileBorders(
							borders,
							spanningBorderRendererGroup.MainRenderers,
							environment );

						environment.SpanningBorderRendererGroups.Insert( 0, spanningBorderRendererGroup );

							result = spanningBorderRendererGroup;
					}
			}
			else
			{
				// In case we have spanning borders, each group of main representing
				// a repeat group in a spanning border is added to the core box
				// previous repeat border root renderer ( from current branch,
				// not the spanning one ).
				if( previousBorderRootRenderer != null )
				{
					if( !result.MainRenderers.Renderers.Contains( previousBorderRootRenderer ) )
					{
						result.MainRenderers.AddReadyMadeUpToPrepareRenderStage(
							environment,
							previousBorderRootRenderer );
					}
				}
			}

			return result;
		}

		private static void ComputeEffectiveSpanningTargetRebuildBorderList(
			IList borderElementRenderers, 
			Axis direction, 
			IList borders )
		{
			Border border;
			TopBorder topBorder;
			BottomBorder bottomBorder;
			Layer layer;

			foreach( ElementRenderer borderElementRenderer in borderElementRenderers )
			{
				border = borderElementRenderer.Border;
				
				// the layoutable border goes first, then if we add a border, it will go before its parent border.
				if( ( direction == Axis.Horizontal )
					&& ( border is IVerticalBorder ) )
				{
					if ( ( ( topBorder = border as TopBorder ) != null )
						&& ( border.SpanWithTreeBranch ) )
					{
						borders.Add( new BorderRecompiler.TopElementRendererBorder( topBorder, borderElementRenderer ) );
					}
					else if ( ( ( bottomBorder = border as BottomBorder) != null )
						&& ( border.SpanWithTreeBranch ) )
					{
						borders.Add( new BorderRecompiler.BottomElementRendererBorder( bottomBorder, borderElementRenderer ) );
					}
				}

				if( ( layer = border as Layer ) != null
					&& ( border.SpanWithTreeBranch ) )
				{
					borders.Add( new BorderRecompiler.LayerElementRendererBorder( layer, borderElementRenderer ) );
				}
			}
		}

		#endregion ComputeEffectiveSpanningTarget method
		#endregion NegotiationFailedEventHandler methods
		#region CutOffEventHandler methods
		public static void OnCutOffFromPage( 
			ILayoutable layoutable, 
			AreaResults sender,
			LayoutEventArgs eventArgs )
		{
			Environment environment = (Environment)eventArgs.Context;
			IRendererResults rendererResults = layoutable as IRendererResults;
			if( rendererResults != null )
			{
				rendererResults.PrepareRenderResult = null;
			}

		}
		#endregion CutOffEventHandler methods
		#region KeepTogetherFailedEventHandler methods
		public static void OnKeepTogetherFailed( 
			ILayoutable layoutable, 
			GroupAreaResults sender,
			KeepTogetherEventArgs eventArgs)
		{
			GroupAreaResults groupResults = sender;
			bool keepTogether = eventArgs.KeepTogether;
			Axis neededSpaceAxes = eventArgs.NeededSpaceAxes;

			if( ( keepTogether )
				&& ( eventArgs.FailureCount > 1 ) )
			{
				keepTogether = false;
			}

			if(
				keepTogether
				&& ( groupResults.AreaUsedAsConstraints ) )
			{
				if( 
					( ( neededSpaceAxes & Axis.Horizontal ) != 0 )
					&& ( groupResults.Constraints.IsWidthFixed() ) )
				{
					keepTogether = false;
				}

				if( 
					( ( neededSpaceAxes & Axis.Vertical ) != 0 )
					&& ( groupResults.Constraints.IsHeightFixed() ) )
				{
					keepTogether = false;
				}
			}
		
			if( keepTogether )
			{
				Layouter layouter = layoutable.Area.Layouter;

				// We do not keep together in current tree if layeredlayouter does not have
				// any cutoff layoutable
				if( ( layouter is ILayeredLayouter )
					&& ( sender.CutoffLayoutable ) == null )
				{
					keepTogether = false;
				}
				
				if( keepTogether )
				{
					bool fitLeaveComponentIdentical = true;
					LayoutableCollection parentList = eventArgs.ParentList;
					
					int n = parentList.Count;
					ILayoutable previousCurrent, current, parent = previousCurrent = layoutable;
					int i = 0;
					for( ; i < n; ++i )
					{
						current = parentList[ i ];
						if( ( current is PageBordersRenderer )
							|| ( AreaLayouter.IsAutoLayout( current ) == false ) )
							break;

						Layouter currentLayouter = current.Area.Layouter;
						if( !( currentLayouter is ILayeredLayouter ) )
						{
							if( ( fitLeaveComponentIdentical
								= IsFirstItemInLayoutableList( previousCurrent, current ) ) == false )
								break;
						}
						previousCurrent = current;
					}

					// Cancel keep together if layoutable is the first item in
					// all parent chain and that all of them are on the same
					// leaving border ( top, bottom, left, right )
					if( fitLeaveComponentIdentical )
						keepTogether = false;
				}
			}

			eventArgs.KeepTogether = keepTogether;
		}
		#endregion KeepTogetherFailedEventHandler methods

		#region AllChildrenCutOffEventHandler methods

		/// <summary>
		/// Handles the AllChildrenCutOff event of group area.
		/// </summary>
		/// <param name="layoutableRenderer">The renderer currently rendering data.</param>
		/// <param name="sender">The renderer results currently rendering data.</param>
		/// <param name="eventArgs">The event argument.</param>
		public static void OnAllChildrenCutOff(
			ILayoutableRenderer layoutableRenderer, 
			GroupAreaResults sender,
			LayoutEventArgs eventArgs )
		{
			Environment environment = (Environment)eventArgs.Context;
			bool isSpanning = environment.SpanningList.Contains( layoutableRenderer );

			sender.Fit = isSpanning;
		}

		#endregion AllChildrenCutOffEventHandler methods

		#region axis methods

		public static Axis ToAxis( SizeD space )
		{
			Axis axis = Axis.None;
			if( Limits.IsSizeValidAndPositive( space.Width ) )
				axis |= Axis.Horizontal;
			if( Limits.IsSizeValidAndPositive( space.Height ) )
				axis |= Axis.Vertical;

			return axis;
		}

		public static Axis ToAxis( ILayoutable layoutable )
		{
			Axis result;
			Layouter layouter = layoutable.Area.Layouter;

			result = layouter.ToAxis();

			return result;
		}

		public static Axis InvertAxis( Axis axis )
		{
			// We want to eliminate horizontal and vertical,
			// but keep both and none.
			axis = (Axis)( ( ~(int) axis ) & 0x3 );

			return axis;
		}
		#endregion axis methods
		#region SetZeroSpaceOnPrimaryAxis methods
		public static void SetZeroSpaceOnPrimaryAxis(
			SizeLimits sizeLimits, LayoutableCollection parentList )
		{
			ILayoutable parent = null;
			if( parentList.Count > 0 )
			{
				parent = parentList[ 0 ];
			}
			
			SetZeroSpaceOnPrimaryAxis( sizeLimits, parent );
		}

		public static void SetZeroSpaceOnPrimaryAxis(
			SizeLimits sizeLimits, ILayoutable parent )
		{
			sizeLimits.Clear();
			if( parent != null )
			{
				Axis primaryAxis = parent.Area.Layouter.ToAxis();
				if( ( primaryAxis & Axis.Horizontal ) != 0 )
					sizeLimits.MaxSize.Height = Double.PositiveInfinity;
				if( ( primaryAxis & Axis.Vertical ) != 0 )
					sizeLimits.MaxSize.Width = Double.PositiveInfinity;
			}
		}
		#endregion SetZeroSpaceOnPrimaryAxis methods
		#region IsSpanningCandidate method
		public static bool IsSpanningCandidate(
			ILayoutable layoutable, 
			SizeD neededSpace,
			LayoutableCollection parentList,
			int parentIndex )
		{
			bool result = false;

			Axis neededSpaceAxis = ToAxis( neededSpace );

			int primaryAxisIndex;
			Axis primaryAxis = FindPrimaryAxis( layoutable, parentList, out primaryAxisIndex );
			if( ( neededSpaceAxis & primaryAxis ) == 0 )
			{
				Axis layoutableAxis = layoutable.Area.Layouter.ToAxis();
				int i = parentIndex;
				ILayoutable parent;
				for( ; i <= primaryAxisIndex; ++i )
				{
					parent = parentList[ i ];
					Axis axis = parent.Area.Layouter.ToAxis();
					if( ( ( axis != Axis.Both )
						&& ( ( axis & layoutableAxis ) != 0 ) ) )
					{
						result = true;
						break;
					}
				}

				if( ( i > primaryAxisIndex )
					|| ( primaryAxisIndex < 0 ) )
				{
					result = true;
				}
			}

			return result;
		}					
		#endregion IsSpanningCandidate method
		#region MeasureString method
		public static SizeD MeasureString( 
			string text, 
			Font font, 
			SizeD layoutArea, 
			StringFormat format, 
			Graphics graphics )
		{
			SizeD result;
			if( ( text != null ) && ( !text.Equals( String.Empty ) ) )
			{
				SizeF layoutAreaF = layoutArea.ToSizeF();
				layoutAreaF = graphics.MeasureString( text, font, layoutAreaF, format );
				result = new SizeD( layoutAreaF );
			}
			else
				result = SizeD.Empty;

			return result;
		}
		#endregion MeasureString method

		#region EvaluateRendererExpressions and EvaluateExpression methods

		public static void EvaluateRendererExpressions( 
			ExpressionSchedule currentTime,
			ElementRenderer elementRenderer,
			Environment environment )
		{
			elementRenderer.EvaluateExpressions( currentTime, environment );
		}

		public static object EvaluateExpression( 
			Expression expression,
			ElementRenderer elementRenderer,
			Environment environment )
		{
			return null;
		}
		#endregion EvaluateRendererExpressions and EvaluateExpression methods
	}
}
