/*
 * Builds header or footer text on each page by replacing %name% or %name format=...% placeholders
 * in a text format with the page number, total page count, report title or a custom variable, and
 * "%%" with one percent sign. Each value is formatted here, then handed to the report's
 * QueryVariableText event, and the event args' VariableText is what gets appended.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;

using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
	class HeaderFooterTextExpression : StringExpression
	{
		private Report m_report;
		private string m_textFormat;
		private IFormatProvider m_formatProvider;

		public HeaderFooterTextExpression( Report report, System.IFormatProvider formatProvider, string textFormat )
		{
			m_report		= report;
			m_textFormat	= textFormat;
			m_formatProvider = formatProvider;
		}

		public override ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return ExpressionSchedule.EveryPage;
			}
		}

		/// <summary>
		/// Exposes the same compiled pattern used to parse the text between two percent signs.
		/// </summary>
		public static Regex VariableRegEx
		{
			get
			{
				return s_regex;
			}
		}

        protected override string EvaluateStringCore( ElementRenderer elementRenderer, Environment environment )
		{
            // for each match found, add the prefix (text before the match), the variable's
			// value, and the postfix (text after the match).


			int variableStartIndex       = 0;
			// Starts at the first opening percent; each loop turn copies the literal text before
			// it, finds the closing percent, then looks for the next opening one.
			int variableEndIndex         = m_textFormat.IndexOf( '%' );

            // No variable found.
			if( variableEndIndex == -1 )
			{
				return m_textFormat;
			}

			System.Text.StringBuilder str = new System.Text.StringBuilder( m_textFormat.Length );

			while( variableEndIndex != -1 )
			{
				// Append the text before the variable.
				str.Append( m_textFormat.Substring( variableStartIndex, variableEndIndex - variableStartIndex ) );

				variableStartIndex = variableEndIndex + 1;
				variableEndIndex   = m_textFormat.IndexOf( '%', variableStartIndex );

				if( variableEndIndex == -1 )
				{
					// An opening percent with no closing one, e.g. "Page %page", makes the whole
					// format invalid.
					throw new GridInternalException
						( "The TextFormat property value of one of the HeaderFooter element is set to an " +
						"unexpected value : " + m_textFormat + "." );
				}

				if( variableEndIndex == variableStartIndex )
				{
					// This is not a variable, append a single percent and continue.
					str.Append( '%' );
				}
				else
				{
					string variable = m_textFormat.Substring( variableStartIndex, variableEndIndex - variableStartIndex );

					// Text that does not match, such as "%a b%", appends nothing, so that
					// placeholder vanishes from the output.
					Match match = VariableRegEx.Match( variable );

					if( match.Success )
					{
						// Uppercased with the invariant culture so "page", "Page" and "PAGE"
						// compare equal; custom variables are also looked up by this uppercased
						// name.
						string functionName = match.Result( "${FctName}" ).ToUpper( CultureInfo.InvariantCulture );
						string functionFormat = match.Result( "${Format}" );

						string result = String.Empty;

						if( functionName == "PAGE" )
						{
							if( m_formatProvider != null )
							{
								if( functionFormat.Length > 0 )
								{
									// Example: "%page format="000"%" on page 7 builds "{0:000}"
									// and gives "007"; with no format, "g" gives "7". Without a
									// provider, the current culture's number format is used
									// instead.
									result = String.Format( m_formatProvider, "{0:" + functionFormat + "}", environment.PageNumber );
								}
								else
								{
									result = String.Format( m_formatProvider, "{0:g}", environment.PageNumber );
								}
							}
							else
							{
								if( functionFormat.Length > 0 )
								{
									result = String.Format( CultureInfo.CurrentCulture.NumberFormat, "{0:" + functionFormat + "}", environment.PageNumber );
								}
								else
								{
									result = String.Format( CultureInfo.CurrentCulture.NumberFormat, "{0:g}", environment.PageNumber );
								}
							}
						}
						else if( functionName == "TOTALPAGES" )
						{
							if( m_report.CalculateTotalPages )
							{
								if( m_formatProvider != null )
								{
									if( functionFormat.Length > 0 )
									{
										result = String.Format( m_formatProvider, "{0:" + functionFormat + "}", environment.ReportRenderer.TotalNumberOfPages );
									}
									else
									{
										result = String.Format( m_formatProvider, "{0:g}", environment.ReportRenderer.TotalNumberOfPages );
									}
								}
								else
								{
									if( functionFormat.Length > 0 )
									{
										result = String.Format( CultureInfo.CurrentCulture.NumberFormat, "{0:" + functionFormat + "}", environment.ReportRenderer.TotalNumberOfPages );
									}
									else
									{
										result = String.Format( CultureInfo.CurrentCulture.NumberFormat, "{0:g}", environment.ReportRenderer.TotalNumberOfPages );
									}
								}
							}
							else
							{
								// When total pages are not calculated, the placeholder shows "..."
								// in place of a count.
								result = "...";
							}
						}
						else if( functionName == "TITLE" )
						{
							// Get the report title.
							result = m_report.GridControl.ReportSettings.Title;
						}
						else
						{
							
							// Get the value of the variable from the Grid.
							string customVariableValue = m_report.GridControl.ReportSettings.CustomVariables[ functionName ];

							// An unknown name with no matching custom variable leaves the value
							// empty before the event runs.
							if( customVariableValue != null )
							{
								result = customVariableValue;
							}
						}

						// The event always receives the page number and total page count,
						// whichever variable is being expanded.
						QueryVariableTextEventArgs e = new QueryVariableTextEventArgs( m_formatProvider, functionFormat, environment.PageNumber, environment.ReportRenderer.TotalNumberOfPages, functionName, result );

						m_report.InvokeQueryVariableText( e );

						str.Append( e.VariableText );
					}
				}

				variableStartIndex = variableEndIndex + 1;
                variableEndIndex   = m_textFormat.IndexOf( '%', variableStartIndex );
			}

			// Copies everything after the last closing percent; "Page %page% of %totalpages%" on
			// page 2 of 5 gives "Page 2 of 5" unless a handler changes a value.
			str.Append( m_textFormat.Substring( variableStartIndex ) );

			return str.ToString();
		}

		/// <summary>
		/// IgnoreCase lets "FORMAT=" match; a quoted format may hold spaces, an unquoted one only
		/// word characters.
		/// </summary>
		private static Regex s_regex = new Regex( "^\\s*(?<FctName>\\w+)(\\s+format\\s*=\\s*((\\\"(?<Format>.+?)\\\")|(?<Format>\\w+)))*\\s*$", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant );
	}
}
