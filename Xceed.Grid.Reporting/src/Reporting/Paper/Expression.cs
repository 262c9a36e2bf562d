using System;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// This class represents an expression that can be evaluated to allow
	///  dynamic element creation.
	/// </summary>
	abstract class Expression : ICloneable
	{
		public Expression()
		{
		}

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		public virtual Expression Clone()
		{
			return (Expression)this.MemberwiseClone();
		}

		/// <summary>
		/// Evaluates the expression by manually creating and registering the evaluation context.
		/// </summary>
		/// <param name="elementRenderer">The <see cref="ElementRenderer"/> requesting the expression to be evaluated. Cannot be null.</param>
		/// <param name="environment">The rendering environment. Cannot be null.</param>
		/// <returns>
		/// The value resulting from the evaluation of the expression. The return type is <see cref="object"/>
		/// or one of its derivative. Use it wisely!
		/// </returns>
		public object ManualEvaluate( ElementRenderer elementRenderer, Environment environment )
		{
			object result = Engine.EvaluateExpression( this, elementRenderer, environment );
			return result;
		}

		#region Errors Enum

		[Flags]
		protected enum Errors
		{
			NoError			= 0,
			BadFieldIndex	= 1,
			BadFieldName	= 2,
			NoDataSource	= 8,
			DataReaderNotReady = 4
		}

		#endregion

		#region Common helper methods for expressions using a Data Binding

		protected int GetFieldIndex( string fieldName, DataSource dataSource )
		{
			int fieldIndex = - 1;

			if( ( fieldName != null ) && ( dataSource != null ) && dataSource.IsReaderReady() )
			{
				System.Data.IDataReader reader = dataSource.Reader;

				// GetOrdinal throws an exception if the field does not exist.
				try
				{

					fieldIndex = reader.GetOrdinal( fieldName );
				}
				catch( IndexOutOfRangeException )
				{
					// This is most likely because the field does not exist.
				}

				if( ( fieldIndex < 0 ) || ( fieldIndex >= reader.FieldCount ) )
				{
					fieldIndex = - 1;
				}
			}

			return fieldIndex;
		}

		protected int GetFieldIndex( int fieldIndex, DataSource dataSource )
		{
			if( ( fieldIndex >= 0 ) && ( dataSource != null ) && dataSource.IsReaderReady() )
			{
				System.Data.IDataReader reader = dataSource.Reader;

				if( fieldIndex >= reader.FieldCount )
				{
					fieldIndex = - 1;
				}
			}
			else
				fieldIndex = - 1;

			return fieldIndex;
		}

		protected int GetFieldIndex( string fieldName, int fieldIndex, DataSource dataSource )
		{
			return ( fieldIndex >= 0 ) ? GetFieldIndex( fieldIndex, dataSource ) : GetFieldIndex( fieldName, dataSource );
		}

		protected object GetFieldValue( string fieldName, int fieldIndex, DataSource dataSource )
		{
			object value = null;

			// This line checks to see if the fieldIndex is really the right one.
			// In case the data source has changed, or if the cached values are
			// not good anymore.
			fieldIndex = GetFieldIndex( fieldName, fieldIndex, dataSource );

			// The field index might have been previously
			// cached while the dataset was different.
			// We must check to see if it is valid before
			// trying to use it.
			if( ( fieldIndex >= 0 ) && ( dataSource != null ) && dataSource.IsReaderReady() )
			{
				// We know it is valid, get the value.
				System.Data.IDataReader reader = dataSource.Reader;
				value = reader.GetValue( fieldIndex );
			}

			return value;
		}

		protected Errors GetFieldError( string fieldName, int fieldIndex, DataSource dataSource )
		{
			Errors errors = Errors.NoError;

			if( ( dataSource != null ) && dataSource.IsReaderReady() )
			{
				System.Data.IDataReader reader = dataSource.Reader;

				if( fieldIndex < 0 )
				{
					// GetOrdinal throws an exception if the field does not exist.
					try
					{
						fieldIndex = reader.GetOrdinal( fieldName );
					}
					catch( IndexOutOfRangeException )
					{
						// This is most likely because the field does not exist.
					}

					if( ( fieldIndex < 0 ) || ( fieldIndex >= reader.FieldCount ) )
					{
						fieldIndex = -1;
						errors |= Errors.BadFieldName;
					}
				}
				else if( fieldIndex >= reader.FieldCount )
				{
					fieldIndex = -1;
					errors |= Errors.BadFieldIndex;
				}
			}
			else if( dataSource == null )
			{
				errors |= Errors.NoDataSource;
			}
			else
			{
				errors |= Errors.DataReaderNotReady;
			}

			return errors;
		}
		#endregion

		public virtual ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return ExpressionSchedule.DontCare;
			}
		}
	}

	abstract class TypedExpression : Expression
	{
		public TypedExpression()
		{
		}
	}
}
