/*
 * Loops over the rows of a DataSource while each row's break value equals the first one seen, so
 * the loop stops at the row where that value changes. The initializer prepares the reader and
 * resets the break value. The condition fetches the current row's value through the abstract
 * GetBreakValue and compares it. The iterator advances the reader. GenericDataSourceForExpression
 * computes the value from an Expression and lets event handlers supply or replace it.
 * ColumnDataSourceForExpression reads the value straight from a column index.
 */
using System;
using System.Data;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// The fields are public and writable so that handlers of either break-value event can set
	/// BreakValue, which GetBreakValue then returns.
	/// </summary>
	internal class BreakValueEventArgs : EventArgs
	{
		public IDataReader Reader;
		public ElementRenderer ElementRenderer;
		public Environment Environment;
		public object BreakValue;

		public BreakValueEventArgs( IDataReader reader, ElementRenderer elementRenderer, Environment environment, object breakValue )
		{
			Reader = reader;
			ElementRenderer = elementRenderer;
			Environment = environment;

			BreakValue = breakValue;
		}
	}

	internal abstract class DataSourceForExpression : ForExpression
	{
		public DataSourceForExpression( DataSource dataSource )
		{
			m_breakValue = null;
			// A null initial break value means the first row checked sets the value that later
			// rows must match.
			m_initialBreakValue = null;

			m_dataSource = dataSource;
		}

		public DataSourceForExpression( object initialBreakValue, DataSource dataSource )
		{
			m_breakValue = null;
			m_initialBreakValue = initialBreakValue;

			m_dataSource = dataSource;
		}

		/// <summary>
		/// Returns the value compared across rows. If it is null while no break value is set yet,
		/// the loop keeps running.
		/// </summary>
		protected abstract object GetBreakValue( IDataReader reader, ElementRenderer elementRenderer, Environment environment );

		public override ForExpression Clone()
		{
			// MemberwiseClone is shallow, so the copy shares the same DataSource and break value
			// objects as the original.
			DataSourceForExpression result = ( DataSourceForExpression )MemberwiseClone();

			return result;
		}

		protected override void EvaluateInitializerCore( ElementRenderer elementRenderer, Environment environment )
		{
			// When SetupDataReader returns false, the iterator step runs once, and this class's
			// iterator advances the reader before the first condition check.
			if( ! m_dataSource.SetupDataReader() )
				EvaluateIterator( elementRenderer, environment );

			// Resetting here means a rerun starts from the initial value rather than from the
			// value left by the previous run.
			m_breakValue = m_initialBreakValue;
		}

		protected override bool EvaluateConditionCore( ElementRenderer elementRenderer, Environment environment )
		{
			bool isRunning;

			IDataReader reader;

			// Each part assigns isRunning, so a null reader or a closed reader ends the loop
			// without reading a break value.
			if( ( isRunning = ( ( reader = m_dataSource.Reader ) != null ) ) && ( isRunning = ( ! reader.IsClosed ) ) )
			{
				object newBreakValue = GetBreakValue( reader, elementRenderer, environment );

				// With rows whose values are "A", "A", "B", the first row sets "A" and passes, the
				// second matches, and the third returns false.
				if( m_breakValue == null )
					m_breakValue = newBreakValue;

				// This uses the stored value's Equals, so the boxed types must match: an int 1
				// does not equal a long 1. If the stored value is still null, the loop keeps
				// running.
				if( m_breakValue != null )
					isRunning = m_breakValue.Equals( newBreakValue );
			}

			return isRunning;
		}

		protected override void EvaluateIteratorCore( ElementRenderer elementRenderer, Environment environment )
		{
			// Moves to the next row, which the following condition check reads.
			m_dataSource.ReaderReadNext();
		}

		/// <summary>
		/// Setting this during a loop changes the value that later rows must match.
		/// </summary>
		public object BreakValue
		{
			get
			{
				return m_breakValue;
			}
			set
			{
				m_breakValue = value;
			}
		}

		public object InitialBreakValue
		{
			get
			{
				return m_initialBreakValue;
			}
			set
			{
				m_initialBreakValue = value;
			}
		}

		public DataSource DataSource
		{
			get
			{
				return m_dataSource;
			}
		}

		protected object m_breakValue;
		protected object m_initialBreakValue;
		protected DataSource m_dataSource;
	}

	/// <summary>
	/// Gets the break value from an Expression. A GetBreakValueInvoked handler can supply the value
	/// in place of the expression, and a GetBreakValueCompleted handler can change the final
	/// result.
	/// </summary>
	internal class GenericDataSourceForExpression : DataSourceForExpression
	{
		public GenericDataSourceForExpression( DataSource dataSource )
			: base( dataSource )
		{
			Initialize( null );
		}

		public GenericDataSourceForExpression( object initialBreakValue, DataSource dataSource )
			: base( initialBreakValue, dataSource )
		{
			Initialize( null );
		}

		public GenericDataSourceForExpression( Expression breakValueExpression, DataSource dataSource )
			: base( dataSource )
		{
			Initialize( breakValueExpression );
		}

		public GenericDataSourceForExpression( object initialBreakValue, Expression breakValueExpression, DataSource dataSource )
			: base( initialBreakValue, dataSource )
		{
			Initialize( breakValueExpression );
		}

		/// <summary>
		/// Copies the initial break value, the data source and the expression. The current break
		/// value starts at null, and event subscribers are not carried over.
		/// </summary>
		public GenericDataSourceForExpression( GenericDataSourceForExpression genericDataSourceForExpression )
			: base( genericDataSourceForExpression.m_initialBreakValue, genericDataSourceForExpression.DataSource )
		{
			Initialize( genericDataSourceForExpression.m_breakValueExpression );
		}

		private void Initialize( Expression breakValueExpression )
		{
			m_breakValueExpression = breakValueExpression;
		}

		protected override object GetBreakValue( IDataReader reader, ElementRenderer elementRenderer, Environment environment )
		{
			// BreakValue starts as null so that the core evaluation runs unless a handler fills it
			// in.
			BreakValueEventArgs eventArgs = new BreakValueEventArgs( reader, elementRenderer, environment, null );

			OnGetBreakValueInvoked( eventArgs );

			// A null result can't be told apart from "no value supplied", so a handler cannot
			// force null before the core evaluation runs.
			if( eventArgs.BreakValue == null )
				eventArgs.BreakValue = GetBreakValueCore( reader, elementRenderer, environment );

			// Runs after the value is settled; whatever the handler leaves in BreakValue is what
			// the condition compares.
			OnGetBreakValueCompleted( eventArgs );

			return eventArgs.BreakValue;
		}

		protected virtual object GetBreakValueCore( IDataReader reader, ElementRenderer elementRenderer, Environment environment )
		{
			// Evaluates the expression against the renderer and environment. The reader passed in
			// is not used here.
			object result = Engine.EvaluateExpression( m_breakValueExpression, elementRenderer, environment );

			return result;
		}

		protected virtual void OnGetBreakValueInvoked( BreakValueEventArgs eventArgs )
		{
			if( GetBreakValueInvoked != null )
				GetBreakValueInvoked( this, eventArgs );
		}

		protected virtual void OnGetBreakValueCompleted( BreakValueEventArgs eventArgs )
		{
			if( GetBreakValueCompleted != null )
				GetBreakValueCompleted( this, eventArgs );
		}

		public Expression BreakValueExpression
		{
			get
			{
				return m_breakValueExpression;
			}
			set
			{
				m_breakValueExpression = value;
			}
		}

		public event BreakValueEventHandler GetBreakValueInvoked;
		public event BreakValueEventHandler GetBreakValueCompleted;

		protected Expression m_breakValueExpression;
	}

	internal class ColumnDataSourceForExpression : GenericDataSourceForExpression
	{
		/// <summary>
		/// The break value expression stays null here because GetBreakValueCore is overridden to
		/// read the column instead.
		/// </summary>
		public ColumnDataSourceForExpression( int breakValueColumn, DataSource dataSource )
			: base( dataSource )
		{
			m_breakValueColumn = breakValueColumn;
		}

		protected override object GetBreakValueCore( IDataReader reader, ElementRenderer elementRenderer, Environment environment )
		{
			// For a database null the IDataReader indexer returns DBNull.Value, not null. Such
			// rows therefore set and match a DBNull break value instead of leaving it unset.
			object result = reader[ m_breakValueColumn ];
			
			return result;
		}

		protected int m_breakValueColumn;
	}
}
