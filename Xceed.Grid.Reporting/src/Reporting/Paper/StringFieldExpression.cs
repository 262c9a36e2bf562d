/*
 * Produces text from one field of a DataSource's current row, located by name or by index, and can
 * cut it to a substring. When the field cannot be resolved, the text becomes a message chosen by
 * the error that GetFieldError reports. The expression declares the OnSetup evaluation schedule.
 */
using System;
using System.Data;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal class StringFieldExpression : StringExpression
	{
		/// <summary>
		/// A null name or an index of -1 marks that way of locating the field as unused.
		/// </summary>
		protected StringFieldExpression( string fieldName, int fieldIndex, DataSource dataSource )
		{
			FieldName = fieldName;
			FieldIndex = fieldIndex;

			DataSource = dataSource;
		}

		public StringFieldExpression( string fieldName, DataSource dataSource )
			: this( fieldName, -1, dataSource )
		{
		}

		public StringFieldExpression( int fieldIndex, DataSource dataSource )
			: this( null, fieldIndex, dataSource )
		{
		}

		public StringFieldExpression( DataSource dataSource )
			: this( null, -1, dataSource )
		{
		}

		protected override string EvaluateStringCore( ElementRenderer elementRenderer, Environment environment )
		{
			string text;

			int fieldIndex = GetFieldIndex( FieldName, FieldIndex, DataSource );

			if( fieldIndex >= 0 )
			{
				// Stores the resolved index in FieldIndex, which is passed to GetFieldIndex again
				// on the next evaluation.
				FieldIndex = fieldIndex;

				IDataReader reader = DataSource.Reader;

				// A database null gives null text, and the substring settings are not applied.
				if( reader.IsDBNull( fieldIndex ) )
					text = null;
				else
				{
					text = reader.GetString( fieldIndex );

					// A negative setting means "not used", and both settings are clamped to the
					// text. For "Hello", index 3 with length 10 starts at 3 with length min(10, 2)
					// and gives "lo". Index 7 starts at 5 and gives "". Length 2 alone gives "He".
					if( ( SubStringIndex >= 0 ) || ( SubStringLength >= 0 ) )
					{
						if( SubStringIndex >= 0 )
						{
							if( SubStringLength >= 0 )
								text = text.Substring( Math.Min( SubStringIndex, text.Length ), Math.Min( SubStringLength, text.Length - Math.Min( SubStringIndex, text.Length ) ) );
							else
								text = text.Substring( Math.Min( SubStringIndex, text.Length ) );
						}
						else
							text = text.Substring( 0, Math.Min( SubStringLength, text.Length ) );
					}
				}
			}
			else
			{
				// The message text becomes the field's output, so a failed lookup shows up in the
				// rendered text.
				switch( GetFieldError( FieldName, FieldIndex, DataSource ) )
				{
					case Errors.NoDataSource:
						text = "No data source";
						break;

					case Errors.DataReaderNotReady:
						text = "Not ready: " + DataSource.ToString();
						break;

					case Errors.BadFieldName:
						text = string.Format( "Bad field name: {0}", FieldName );
						break;

					case Errors.BadFieldIndex:
						text = string.Format( "Bad field index: {0}", FieldIndex );
						break;

					default:
						text = "Unknown error";
						break;
				}
			}

			return text;
		}

		public override ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return ExpressionSchedule.OnSetup;
			}
		}

		public string FieldName;
		public int FieldIndex;
		/// <summary>
		/// Both start at -1, so no substring is taken unless one of them is set to zero or more.
		/// </summary>
		public int SubStringIndex = -1;
		public int SubStringLength = -1;

		public DataSource DataSource;
	}
}
