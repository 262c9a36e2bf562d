/*
 * Loops while a DataSource's reader is ready, and runs the initializers of a group of child
 * ForExpression objects when the loop starts. The nested collection type sets
 * SkipEvaluateInitializer on every child inserted into it. This class clears that flag only around
 * its own call, so each child's initializer runs here. The iterator is empty, so nothing in this
 * class moves the reader past the row it starts on.
 */
using System;
using System.Collections;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal class PassiveDataSourceForExpression : ForExpression
	{
		public DataSource DataSource;
		/// <summary>
		/// Always holds an instance of the nested collection type, so that inserted children get
		/// their skip flag set.
		/// </summary>
		protected ForExpressionCollection m_forExpressions;

		#region Constructors
		public PassiveDataSourceForExpression( DataSource dataSource )
		{
			Initialize( dataSource, null );
		}

		public PassiveDataSourceForExpression( ForExpression forExpression, DataSource dataSource )
		{
			Initialize( dataSource, new ForExpressionCollection( forExpression ) );
		}

		public PassiveDataSourceForExpression( DataSource dataSource, params ForExpression[] forExpressions )
		{
			Initialize( dataSource, new ForExpressionCollection( forExpressions ) );
		}

		private void Initialize( DataSource dataSource, ForExpressionCollection forExpressions )
		{
			// A null collection becomes an empty one so that the initializer loop never sees null.
			if( forExpressions == null )
				forExpressions = new ForExpressionCollection();

			DataSource = dataSource;
			m_forExpressions = forExpressions;
		}
		#endregion

		#region Abstract definitions
		protected override void EvaluateInitializerCore( ElementRenderer elementRenderer, Environment environment )
		{
			// Initialize before initializing for expressions.
			if( DataSource != null )
				if( ! DataSource.SetupDataReader() )
					DataSource.ReaderReadNext();

			bool skipEvaluateInitializer;

			foreach( ForExpression forExpression in m_forExpressions )
			{
				// Saves the child's flag, clears it for this call, then restores it, so the child
				// stays marked to skip when it is evaluated elsewhere.
				skipEvaluateInitializer = forExpression.SkipEvaluateInitializer;
				forExpression.SkipEvaluateInitializer = false;

				forExpression.EvaluateInitializer( elementRenderer, environment );

				forExpression.SkipEvaluateInitializer = skipEvaluateInitializer;
			}
		}

		protected override bool EvaluateConditionCore( ElementRenderer elementRenderer, Environment environment )
		{
			bool result;

			// There is no DataSource, the condition is false; otherwise the reader's readiness
			// decides.
			if( result = ( DataSource != null ) )
				result = DataSource.IsReaderReady();

			return result;
		}

		protected override void EvaluateIteratorCore( ElementRenderer elementRenderer, Environment environment )
		{ }
		#endregion

		#region Methods
		public override ForExpression Clone()
		{
			// The copy gets its own collection, but that collection holds the same child
			// instances, not copies. Because it is the nested type, the children are flagged
			// again.
			PassiveDataSourceForExpression result = ( PassiveDataSourceForExpression )MemberwiseClone();

			result.m_forExpressions = new ForExpressionCollection( ( ICollection )m_forExpressions );

			return result;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returned as the base collection type, but the instance is the nested type, so children
		/// added through Add or Insert are still flagged.
		/// </summary>
		public Xceed.Reporting.Paper.ForExpressionCollection ForExpressions
		{
			get
			{
				return m_forExpressions;
			}
		}
		#endregion

		#region Nested Types
		/// <summary>
		/// Sets SkipEvaluateInitializer on each item inserted through Add, AddRange or Insert.
		/// Replacing an item through the indexer raises CollectionBase's set hooks instead, so a
		/// replacement is not flagged, and removing an item leaves its flag as it was.
		/// </summary>
		protected class ForExpressionCollection : Xceed.Reporting.Paper.ForExpressionCollection
		{
			#region Constructors
			public ForExpressionCollection()
			{
			}

			public ForExpressionCollection( ICollection items )
				: base( items )
			{
			}

			public ForExpressionCollection( params ForExpression[] items )
				: base( items )
			{
			}
			#endregion

			protected override void OnInsertComplete( int index, object value )
			{
				base.OnInsertComplete( index, value );

				ForExpression expression = ( ForExpression )value;
				expression.SkipEvaluateInitializer = true;
			}
		}
		#endregion
	}
}
